using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Util;

/// <summary>
/// Event tab of the large popup: events A and B with their standings, reward and remaining time.
/// </summary>
public class VEventTap : MonoBehaviour
{
	private UILabel _lbName;
	private UILabel _lbDesc;
	private UILabel _lbTime;
	private UILabel _lbPoint;
	private UILabel _lbRank;
	private UILabel _lbRequital;
	private UILabel[][] _slotLbl;
	private GameObject _getBtn;
	private int _type;
	private int _eventTime;
	private float _tick;

	void Awake()
	{
		_lbName = transform.Find("Tap2/LabelSystem/lb_EventName").GetComponent<UILabel>();
		_lbDesc = transform.Find("Tap2/LabelSystem/lb_EventDesc").GetComponent<UILabel>();
		_lbTime = transform.Find("Tap2/LabelSystem/lb_EventTime").GetComponent<UILabel>();
		_lbPoint = transform.Find("Tap2/LabelSystem/lb_EventPoint").GetComponent<UILabel>();
		_lbRank = transform.Find("Tap2/LabelSystem/lb_EventRank").GetComponent<UILabel>();
		_lbRequital = transform.Find("Tap2/LabelSystem/lb_EventRequital").GetComponent<UILabel>();

		_slotLbl = new UILabel[10][];
		for (int i = 0; i < 10; i++)
		{
			Transform row = transform.Find("Tap1/RankingPanel/Slot/Ranker" + i);
			_slotLbl[i] = new UILabel[3];
			_slotLbl[i][0] = row.Find("UserName").GetComponent<UILabel>();
			_slotLbl[i][1] = row.Find("UserPoint").GetComponent<UILabel>();
			_slotLbl[i][2] = row.Find("UserRank").GetComponent<UILabel>();
		}

		_getBtn = transform.Find("Tap2/GetawardBtn").gameObject;
		UIEventListener.Get(_getBtn).onClick += OnClickEvent;
		UIEventListener.Get(transform.Find("TapBtn/EventTabbtn1").gameObject).onClick += OnClickEvent;
		UIEventListener.Get(transform.Find("TapBtn/EventTabbtn2").gameObject).onClick += OnClickEvent;
	}

	void Start()
	{
		_type = (int)EEventType.A;
		clearTab();
		SMSendManager.GetInstance().RequestEventInfo(_type);
	}

	/// <summary>
	/// Redraws the tab from the stored event of the shown type; an event not running leaves it
	/// empty but for the standings.
	/// </summary>
	public void tabStart()
	{
		clearTab();
		DaoUdEvent dao = UserDataManager.GetInstance().Event;
		VoUdEvent ev = dao.getEvent();
		List<VoUdEventPlayer> players = _type == (int)EEventType.B ? dao.getPlayerB() : dao.getPlayerA();

		// The player's own line in the standings gives the rank.
		int myRank = 0;
		for (int i = 0; i < players.Count; i++)
		{
			if (players[i].OwnerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID())
				myRank = players[i].Ranking;
			if (i < 10)
			{
				_slotLbl[i][0].text = players[i].NickName;
				_slotLbl[i][1].text = CommonUtil.GetInstance().ConvNumToStr(players[i].Point);
				_slotLbl[i][2].text = players[i].Ranking.ToString();
			}
		}

		int remain;
		bool received;
		if (_type == (int)EEventType.A && ev.aEvent != null)
		{
			_lbName.text = GameDataManager.GetInstance().GetLang(ev.aEvent.Name);
			_lbDesc.text = GameDataManager.GetInstance().GetLang(ev.aEvent.Desc);
			// A rewards the coins of the rank reward table.
			if (myRank > 0)
				_lbRequital.text = CommonUtil.GetInstance().ConvNumToStr(GameDataManager.GetInstance().GetEventVal(myRank));
			remain = ev.aEventRemainTime;
			received = ev.aEventIsReceive;
		}
		else if (_type == (int)EEventType.B && ev.bEvent != null)
		{
			_lbName.text = GameDataManager.GetInstance().GetLang(ev.bEvent.Name);
			_lbDesc.text = GameDataManager.GetInstance().GetLang(ev.bEvent.Desc);
			// B rewards reaching the points it needs.
			_lbRequital.text = dao.CurrentPoint + "/" + ev.bEvent.RequitalNeedPN;
			remain = ev.bEventRemainTime;
			received = ev.bEventIsReceive;
		}
		else
		{
			return;
		}

		_lbPoint.text = CommonUtil.GetInstance().ConvNumToStr(dao.CurrentPoint);
		_lbRank.text = myRank > 0 ? myRank.ToString() : "-";
		// The reward can be asked for once per event; the server decides whether it is earned.
		_getBtn.SetActive(!received);
		SetEventTime(remain);
	}

	public void ReceiveEnd()
	{
		tabStart();
	}

	// Seconds; VMController takes the time spent in the background off it.
	public int GetEventTime()
	{
		return _eventTime;
	}

	public void SetEventTime(int seconds)
	{
		_eventTime = seconds;
		_tick = 0f;
		_lbTime.text = GameTime.GetInstance().ConvertSecToMin(_eventTime);
	}

	void Update()
	{
		if (_eventTime <= 0) return;
		_tick += Time.deltaTime;
		if (_tick < 1f) return;
		// Whole seconds come off the remaining time; the fraction is kept.
		int elapsed = (int)_tick;
		_tick -= elapsed;
		_eventTime = _eventTime > elapsed ? _eventTime - elapsed : 0;
		_lbTime.text = GameTime.GetInstance().ConvertSecToMin(_eventTime);
	}

	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		if (go.name == "GetawardBtn")
		{
			SMSendManager.GetInstance().RequestReceiveRequital(_type);
			return;
		}
		// EventTabbtn1 shows event A, EventTabbtn2 event B.
		_type = go.name == "EventTabbtn2" ? (int)EEventType.B : (int)EEventType.A;
		clearTab();
		SMSendManager.GetInstance().RequestEventInfo(_type);
	}

	void clearTab()
	{
		_lbName.text = string.Empty;
		_lbDesc.text = string.Empty;
		_lbPoint.text = string.Empty;
		_lbRank.text = string.Empty;
		_lbRequital.text = string.Empty;
		for (int i = 0; i < 10; i++)
		{
			for (int c = 0; c < 3; c++)
			{
				_slotLbl[i][c].text = string.Empty;
			}
		}
		_getBtn.SetActive(false);
		SetEventTime(0);
	}

	/// <summary>
	/// Disabling the popup destroys the tab, as the other large-popup tabs do.
	/// </summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
