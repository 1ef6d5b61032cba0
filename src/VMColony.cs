/*
 * Builds one colony-city button per entry of the user data's colony list under this object, keeps
 * those buttons in step with colony dispatcher events, and counts the player's move wait time down
 * on a label. Awake subscribes four dispatcher handlers and OnDestroy removes the same ones. Init,
 * move and attack events rebuild every button from a fresh list, while the update event refreshes
 * existing buttons in place when it can. updateTimer must run before Update counts anything, since
 * it finds the label and loads the wait time.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.UserData.vo;
using Util;

public class VMColony : MonoBehaviour
{

	private List<GameObject> _colonys;
	private List<VoUdColonyCity> _dataList;
	private UILabel _moveLbl;
	private int _remainTime = 0;

	/// <summary>
	/// Starts at 1.0 so the first countdown tick fires on the first frame after updateTimer.
	/// </summary>
	double _delayTime = 1.0;

	void Awake()
	{
		_colonys = new List<GameObject>();
		ColonyEventDispatcher.GetInstance().OnReciveColonyMove += OnMoveComplete;
		ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked += OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked += OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyUpdate += OnReciveColonyUpdate;
	}

	void Start()
	{

	}

	public void updateTimer()
	{
		// Resets the label to all-zero hours, minutes and seconds before the count starts.
		_moveLbl = GameObject.Find("UIColonyLeftBottom/UI_SETTLEMENT_TEAM_GOTONEXT").GetComponent<UILabel>();
		_moveLbl.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GOTONEXT").Replace("{1}", "00").Replace("{2}", "00").Replace("{3}", "00");

		_remainTime = UserDataManager.GetInstance().Colony.GetPlayerMoveWaitTime();
		_delayTime = 1.0;
	}

	void Update()
	{
		if (_remainTime > 0)
		{
			_delayTime += Time.deltaTime;
			if (_delayTime >= 1.0)
			{
				// Subtracting one second keeps the leftover fraction, so ticks do not drift; for
				// example 1.03 becomes 0.03.
				_delayTime--;
				int hour = 0;
				int min = 0;
				int sec = 0;
				
				if (_remainTime > 0)
				{
					// Uses the value before the decrement below; for example 3725 gives hour 1,
					// min 2, sec 5.
					hour = _remainTime / 3600;
					min = (_remainTime % 3600) / 60;
					sec = _remainTime % 60;
				}
				
				// When this reaches 0, which includes a tick that started at 1, the else branch
				// shows zeros and clears the player colony's MoveRemainTime.
				_remainTime--;

				if (_remainTime > 0)
				{
					// The color tag prefix is added only while time remains.
					_moveLbl.text = "[FF0000]" + GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GOTONEXT")
						.Replace("{1}", hour < 10 ? "0" + hour : hour.ToString())
						.Replace("{2}", min < 10 ? "0" + min : min.ToString())
						.Replace("{3}", sec < 10 ? "0" + sec : sec.ToString());
				}
				else
				{
					_moveLbl.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GOTONEXT").Replace("{1}", "00").Replace("{2}", "00").Replace("{3}", "00");
					UserDataManager.GetInstance().Colony._playercolony.MoveRemainTime = 0;
				}
			}
		}
	}

	void OnDestroy()
	{
		ColonyEventDispatcher.GetInstance().OnReciveColonyMove -= OnMoveComplete;
		ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked -= OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked -= OnReciveAttacked;
		ColonyEventDispatcher.GetInstance().OnReciveColonyUpdate -= OnReciveColonyUpdate;

		// Runs before _colonys is nulled, because removeObject iterates that list.
		removeObject();
		_colonys = null;
	}

	public void Init()
	{
		_dataList = UserDataManager.GetInstance().Colony.GetColonyCity();
		setConoly();
	}

	public void OnReciveColonyUpdate()
	{
		_dataList = UserDataManager.GetInstance().Colony.GetColonyCity();
		updateColony();
	}

	public void OnMoveComplete()
	{
		// Old buttons and their click handlers are removed before setConoly adds a new set, so
		// none are duplicated.
		removeObject();

		_dataList = UserDataManager.GetInstance().Colony.GetColonyCity();
		setConoly();
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
	}

	public void OnReciveAttacked(string userName, int defence, int flag)
	{
		// Flags 1 to 3 show a fixed message and rebuild the buttons. Any other flag only shows a
		// message filled with userName and defence.
		if (flag == 1 || flag == 2 || flag == 3)
		{
			UILabel _messageLbl = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			_messageLbl.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_ATTACK_GIVE_DEFENCE");
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(_messageLbl);

			removeObject();
			_dataList = UserDataManager.GetInstance().Colony.GetColonyCity();

			setConoly();
		}
		else
		{
			UILabel _messageLbl = GameObject.Find("ItemMessage").GetComponent<UILabel>();

			_messageLbl.text = CommonUtil.GetInstance().ConvTagMsg(
				GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_ATTACK_DEMAGED"), userName, defence.ToString());

			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(_messageLbl);
		}
	}

	public void OnClickColony(GameObject go)
	{
		VoUdColonyCity data = go.GetComponent<VBtnColonyCity>().GetData();
		// A button reacts only if it has data, and setConoly attaches this handler only when a
		// player colony exists.
		if (data != null)
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
			ColonyEventDispatcher.GetInstance().OnClickColonyCityAction(data);
		}
	}

	private void setConoly()
	{
		int size = _dataList.Count;

		for (int i = 0; i < size; i++)
		{
			// Every button is tracked, but it gets data and a click handler only when a player
			// colony exists.
			GameObject btnObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Colony/ColonyObject"));
			btnObj.name = "BtnColony_" + _dataList[i].EColonyCityID;
			btnObj.transform.parent = this.transform;
			btnObj.transform.localScale = new Vector3(1, 1, 1);

			if (UserDataManager.GetInstance().Colony.GetPlayerColony() != null)
			{
				btnObj.GetComponent<VBtnColonyCity>().SetData(_dataList[i], UserDataManager.GetInstance().Colony.GetPlayerColony());

				UIEventListener.Get(btnObj).onClick += OnClickColony;
			}
			_colonys.Add(btnObj);
		}
	}

	private void updateColony()
	{
		// Indexes _colonys by position; the buttons are redrawn when the counts differ or there is
		// no player colony.
		int size = _dataList.Count;

		if (_colonys.Count != size || UserDataManager.GetInstance().Colony.GetPlayerColony() == null)
		{
			removeObject();
			setConoly();
			return;
		}

		for (int i = 0; i < size; i++)
		{
			// Pairs each button with the list entry at the same index, so this relies on the list
			// order staying the same between calls.
			_colonys[i].GetComponent<VBtnColonyCity>().SetData(_dataList[i], UserDataManager.GetInstance().Colony.GetPlayerColony());
		}
	}

	private void removeObject()
	{
		int size = _colonys.Count;

		for (int i = 0; i < size; i++)
		{
			// Each handler is detached before its button is destroyed, and Clear then empties the
			// list for the next setConoly.
			UIEventListener.Get(_colonys[i]).onClick -= OnClickColony;
			Destroy(_colonys[i]);
			_colonys[i] = null;
		}
		_colonys.Clear();
	}
}
