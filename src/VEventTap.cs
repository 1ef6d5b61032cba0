using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;

/// <summary>
/// The event tab (large popup 26, Prefabs/Popup/LargePopup/EventTap, found by NetReciveEvent as
/// "EventTap(Clone)"). Two events run side by side, A and B (EEventType), one per tab button. The
/// tab asks the server for the shown event (Event.INFO with its type); the reply handler stores it
/// and calls tabStart, which draws the event's name, description, remaining time, the player's
/// points and rank and the top ten of the standings. The award button asks for the reward
/// (Event.REQUITAL with the type) while it is not yet received; the reply handler calls
/// ReceiveEnd. The remaining time counts down here, once a second; VMController takes the time
/// spent in the background off it through GetEventTime / SetEventTime.
/// </summary>
public class VEventTap : MonoBehaviour
{
	private const int RANK_ROWS = 10;

	private int _type;
	private int _eventTime;
	private float _tick;

	private GameObject _tabBtnA;
	private GameObject _tabBtnB;
	private GameObject _getBtn;

	private UILabel _lbName;
	private UILabel _lbDesc;
	private UILabel _lbTime;
	private UILabel _lbPoint;
	private UILabel _lbRank;
	private UILabel _lbRequital;

	/// <summary>Per standings row: UserName, UserPoint, UserRank.</summary>
	private UILabel[][] _rankLbs;

	private bool _bound;

	void Awake()
	{
		Bind();
	}

	void Start()
	{
		_type = (int)EEventType.A;
		Clear();
		SMSendManager.GetInstance().RequestEventInfo(_type);
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;

		_tabBtnA = FindGo("TapBtn/EventTabbtn1");
		_tabBtnB = FindGo("TapBtn/EventTabbtn2");
		_getBtn = FindGo("Tap2/GetawardBtn");

		_lbName = FindLabel("Tap2/LabelSystem/lb_EventName");
		_lbDesc = FindLabel("Tap2/LabelSystem/lb_EventDesc");
		_lbTime = FindLabel("Tap2/LabelSystem/lb_EventTime");
		_lbPoint = FindLabel("Tap2/LabelSystem/lb_EventPoint");
		_lbRank = FindLabel("Tap2/LabelSystem/lb_EventRank");
		_lbRequital = FindLabel("Tap2/LabelSystem/lb_EventRequital");

		_rankLbs = new UILabel[RANK_ROWS][];
		for (int i = 0; i < RANK_ROWS; i++)
		{
			string row = "Tap1/RankingPanel/Slot/Ranker" + i + "/";
			_rankLbs[i] = new UILabel[3];
			_rankLbs[i][0] = FindLabel(row + "UserName");
			_rankLbs[i][1] = FindLabel(row + "UserPoint");
			_rankLbs[i][2] = FindLabel(row + "UserRank");
		}

		if (_tabBtnA != null) UIEventListener.Get(_tabBtnA).onClick += OnClickEvent;
		if (_tabBtnB != null) UIEventListener.Get(_tabBtnB).onClick += OnClickEvent;
		if (_getBtn != null)
		{
			UIEventListener.Get(_getBtn).onClick += OnClickEvent;
			_getBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Redraws the tab from the stored event of the shown type; called by the EVENT_INFO reply
	/// handler while the tab is open.
	/// </summary>
	public void tabStart()
	{
		Bind();
		DaoUdEvent dao = UserDataManager.GetInstance().Event;
		VoUdEvent ev = dao.getEvent();

		string name = null;
		string desc = null;
		int remain = 0;
		bool received = false;
		bool hasEvent = false;
		List<VoUdEventPlayer> players;
		if (_type == (int)EEventType.B)
		{
			hasEvent = ev.bEvent != null;
			if (hasEvent)
			{
				name = ev.bEvent.Name;
				desc = ev.bEvent.Desc;
			}
			remain = ev.bEventRemainTime;
			received = ev.bEventIsReceive;
			players = dao.getPlayerB();
		}
		else
		{
			hasEvent = ev.aEvent != null;
			if (hasEvent)
			{
				name = ev.aEvent.Name;
				desc = ev.aEvent.Desc;
			}
			remain = ev.aEventRemainTime;
			received = ev.aEventIsReceive;
			players = dao.getPlayerA();
		}

		SetText(_lbName, hasEvent ? Lang(name) : string.Empty);
		SetText(_lbDesc, hasEvent ? Lang(desc) : string.Empty);
		SetText(_lbPoint, hasEvent ? Util.CommonUtil.GetInstance().ConvNumToStr(dao.CurrentPoint) : string.Empty);

		// The player's own line in the standings gives the rank; not listed shows "-".
		int myRank = 0;
		double me = UserDataManager.GetInstance().Player.GetOwnerPlayerID();
		if (players != null)
		{
			foreach (VoUdEventPlayer p in players)
			{
				if (p != null && p.OwnerID == me) myRank = p.Ranking;
			}
		}
		SetText(_lbRank, !hasEvent ? string.Empty : (myRank > 0 ? myRank.ToString() : "-"));

		// A: the coins of the rank reward table for the player's rank; B: points against the
		// points the reward needs.
		string requital = string.Empty;
		if (hasEvent)
		{
			if (_type == (int)EEventType.B)
			{
				requital = dao.CurrentPoint + "/" + ev.bEvent.RequitalNeedPN;
			}
			else if (myRank > 0)
			{
				requital = Util.CommonUtil.GetInstance().ConvNumToStr(GameDataManager.GetInstance().GetEventVal(myRank));
			}
		}
		SetText(_lbRequital, requital);

		ClearRanking();
		if (players != null)
		{
			int row = 0;
			foreach (VoUdEventPlayer p in players)
			{
				if (row >= RANK_ROWS) break;
				if (p == null) continue;
				SetText(_rankLbs[row][0], p.NickName ?? string.Empty);
				SetText(_rankLbs[row][1], Util.CommonUtil.GetInstance().ConvNumToStr(p.Point));
				SetText(_rankLbs[row][2], p.Ranking.ToString());
				row++;
			}
		}

		// The reward can be asked for once per event; the server decides whether it is earned.
		if (_getBtn != null) _getBtn.SetActive(hasEvent && !received);

		SetEventTime(hasEvent ? remain : 0);
	}

	/// <summary>Called by the EVENT_REQUITAL reply handler once the reward is stored.</summary>
	public void ReceiveEnd()
	{
		tabStart();
	}

	/// <summary>Remaining event time in seconds.</summary>
	public int GetEventTime()
	{
		return _eventTime;
	}

	public void SetEventTime(int seconds)
	{
		Bind();
		_eventTime = seconds > 0 ? seconds : 0;
		_tick = 0f;
		ShowTime();
	}

	void Update()
	{
		if (_eventTime <= 0) return;
		_tick += Time.deltaTime;
		if (_tick < 1f) return;
		int elapsed = (int)_tick;
		_tick -= elapsed;
		_eventTime = _eventTime > elapsed ? _eventTime - elapsed : 0;
		ShowTime();
	}

	private void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		if (go == _tabBtnA || go == _tabBtnB)
		{
			int type = go == _tabBtnB ? (int)EEventType.B : (int)EEventType.A;
			_type = type;
			Clear();
			SMSendManager.GetInstance().RequestEventInfo(_type);
			return;
		}
		if (go == _getBtn)
		{
			SMSendManager.GetInstance().RequestReceiveRequital(_type);
		}
	}

	private void ShowTime()
	{
		SetText(_lbTime, GameTime.GetInstance().ConvertSecToMin(_eventTime));
	}

	/// <summary>Empties the tab while the shown event is asked for.</summary>
	private void Clear()
	{
		Bind();
		SetText(_lbName, string.Empty);
		SetText(_lbDesc, string.Empty);
		SetText(_lbPoint, string.Empty);
		SetText(_lbRank, string.Empty);
		SetText(_lbRequital, string.Empty);
		ClearRanking();
		if (_getBtn != null) _getBtn.SetActive(false);
		SetEventTime(0);
	}

	private void ClearRanking()
	{
		for (int i = 0; i < RANK_ROWS; i++)
		{
			for (int c = 0; c < 3; c++)
			{
				SetText(_rankLbs[i][c], string.Empty);
			}
		}
	}

	private GameObject FindGo(string path)
	{
		Transform t = transform.Find(path);
		return t != null ? t.gameObject : null;
	}

	private UILabel FindLabel(string path)
	{
		Transform t = transform.Find(path);
		return t != null ? t.GetComponent<UILabel>() : null;
	}

	private static void SetText(UILabel lb, string text)
	{
		if (lb != null) lb.text = text;
	}

	private static string Lang(string key)
	{
		string s = GameDataManager.GetInstance().GetLang(key);
		return s ?? string.Empty;
	}

	/// <summary>Disabling the popup destroys the tab, as the other large-popup tabs do.</summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (_tabBtnA != null) UIEventListener.Get(_tabBtnA).onClick -= OnClickEvent;
		if (_tabBtnB != null) UIEventListener.Get(_tabBtnB).onClick -= OnClickEvent;
		if (_getBtn != null) UIEventListener.Get(_getBtn).onClick -= OnClickEvent;
		_tabBtnA = null;
		_tabBtnB = null;
		_getBtn = null;
		_lbName = null;
		_lbDesc = null;
		_lbTime = null;
		_lbPoint = null;
		_lbRank = null;
		_lbRequital = null;
		_rankLbs = null;
	}
}
