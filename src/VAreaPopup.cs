/*
 * Drives the small popup shown when a city on the area map is clicked. Awake caches child labels,
 * buttons and sprites by name and subscribes to the city-click and trade-result dispatchers.
 * OnCityClick stores the popup type and occupation data, then calls setData, which fills the
 * labels and then calls setButton to reveal the buttons for that type. Every frame, Update keeps
 * either a suspension countdown or the owner's protection-timer button current. All buttons,
 * including those of a truce popup created on demand, share OnClickEvent, which branches on the
 * clicked object's name and the current type.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;

public class VAreaPopup : MonoBehaviour
{
	
	/// <summary>
	/// Selects which labels setData fills, which buttons setButton reveals and what each button
	/// does in OnClickEvent; members take the implicit values 0 through 6 in declaration order.
	/// </summary>
	public enum AreaPopupType : int
	{
		OWNER_CITY = 0,
		ENEMY_CITY_TYPE_1,
		ENEMY_CITY_TYPE_2,
		ENEMY_CITY_TYPE_3,
		ALLY_CITY_TYPE_1,
		ALLY_CITY_TYPE_2,
		ALLY_CITY_TYPE_3,
	}

	/// <summary>
	/// Localized templates read once in Awake; the _none variants replace the lord or vassal lines
	/// when there is nothing to list, and the others are filled through ConvTagMsg.
	/// </summary>
	private string _strTemplateMsg1 = string.Empty;
	private string _strTemplateMsg2 = string.Empty;
	private string _strTemplateMsg2_none = string.Empty;
	private string _strTemplateMsg3 = string.Empty;
	private string _strTemplateMsg3_none = string.Empty;
	private string _strTemplateMsg4 = string.Empty;
	private string _strTemplateMsg5 = string.Empty;
	/// <summary>
	/// Label text that Update puts back on btn4 once the player's protection time has run out.
	/// </summary>
	private string _strUI_MSGBOX_TOWN_BTN_AVOID = string.Empty;

	/// <summary>
	/// Holds the owner layout until OnCityClick sets the real type.
	/// </summary>
	private AreaPopupType _type = AreaPopupType.OWNER_CITY;
	
	/// <summary>
	/// Every component of each kind under this popup, gathered in Awake; the named lookups search
	/// these arrays, and removeButton shrinks every entry of _imgBtns.
	/// </summary>
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	private UISprite[] _sprites;

	private UISprite _mainImage;
	
	private UILabel _txtTitle;
	private UILabel _txtLevel;
	private UILabel _txtMsg;
	private UILabel _txtLordPlayer;
	private UILabel _txtLiegePlayer;
	private UILabel _txtSuspensionTime;
	
	private UIImageButton _btn1;
	private UIImageButton _btn2;
	private UIImageButton _btn3;
	private UIImageButton _btn4;

	private UILabel _txtBtn1;
	private UILabel _txtBtn2;
	private UILabel _txtBtn3;
	private UILabel _txtBtn4;
	
	/// <summary>
	/// Countdown base: _spTime is the last seen SuspensionTime in seconds and _startTime the
	/// Time.time when it was seen, so remaining seconds are that value minus whole seconds elapsed
	/// since _startTime.
	/// </summary>
	private float _startTime;
	private int _spTime;

	/// <summary>
	/// Occupation data for the clicked city, set by OnCityClick; Start, Update, setData and the
	/// click branches all read it.
	/// </summary>
	private VoUdOccupation _data;

	/// <summary>
	/// Components of the truce popup, filled only when that popup is first created from the owner's
	/// btn4.
	/// </summary>
	private UILabel[] _suspensionLbs;
	private UICheckbox[] _suspensionCboxs;
	/// <summary>
	/// The truce popup instance, null until first requested and afterwards reused by toggling its
	/// active state.
	/// </summary>
	private GameObject _goSuspension;

	/// <summary>
	/// Truce option checkboxes Type1 to Type4, assigned only when the truce popup is created; OkBtn
	/// maps them in that order to suspension ids 0 to 3.
	/// </summary>
	private UICheckbox _check1;
	private UICheckbox _check2;
	private UICheckbox _check3;
	private UICheckbox _check4;

	/// <summary>
	/// True while the player's protection time was positive on the last owner-type frame, so Update
	/// restores btn4 only on the change from protected to unprotected.
	/// </summary>
	private bool _isProtect = false;

	// Use this for initialization
	void Awake ()
	{
		// This overload of GetComponentsInChildren skips inactive children, so every control
		// looked up by name below must be active when Awake runs.
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_sprites = gameObject.GetComponentsInChildren<UISprite>();
		_strTemplateMsg1 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_TIME");
		_strTemplateMsg2 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MASTER");
		_strTemplateMsg2_none = GameDataManager.GetInstance().GetLang("UI_MSGBOX_NONE_MASTER");
		_strTemplateMsg3 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_SLAVE");
		_strTemplateMsg3_none = GameDataManager.GetInstance().GetLang("UI_MSGBOX_NONE_SLAVE");
		_strTemplateMsg4 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_NPC_LEVEL");
		_strTemplateMsg5 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_HOSTILITY");
		_strUI_MSGBOX_TOWN_BTN_AVOID = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_AVOID");
		
		// CommonUtil lookups search the cached arrays by object name; the names must match the
		// prefab exactly.
		_mainImage = Util.CommonUtil.GetInstance().GetSprite(_sprites, "MainImage");

		_txtTitle = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TITLE");
		_txtLevel = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level");
		_txtMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_DESP");
		_txtLordPlayer = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD");
		_txtLiegePlayer = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TIME");
		_txtSuspensionTime = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_TOWN_TIME");

		// Clears one label and hides another that nothing else in this class sets.
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_SETTLEMENT01").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").gameObject.SetActive(false);

		_txtBtn1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name");
		_txtBtn2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn2");
		_txtBtn3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn3");
		_txtBtn4 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn4");

		_btn1 = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn1");
		_btn2 = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn2");
		_btn3 = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn3");
		_btn4 = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn4");

		// Every button shares one handler, and OnClickEvent tells them apart by GameObject name,
		// so renaming a button in the prefab changes what it does.
		foreach(UIImageButton btn in _imgBtns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}

		GameObject.Find("FastImage").SetActive(false);
		// OnCityClick is the entry point that gives this popup its data; OnDestroy removes both
		// subscriptions with new delegates of the same target and method, which C# delegate
		// removal treats as equal to these.
		EventDispatcher.AreaEventDispatcher.GetInstance().CityClickEvent += new EventDispatcher.AreaEventDispatcher.CityClickEventDelegate(OnCityClick);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScTradeSendResult += new EventDispatcher.NetworkEventDispatcher.ScTradeSendResultDelegate(OnResultTradeSend);
		_goSuspension = null;
	}
	// Use this for initialization
	void Start ()
	{
		// Starts the countdown from the data present at the first frame; Update restarts it
		// whenever SuspensionTime changes.
		_startTime = Time.time;
		_spTime = _data.SuspensionTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A changed SuspensionTime means new data arrived, so the countdown restarts from the new
		// value at the current time.
		if(_spTime != _data.SuspensionTime)
		{
			_spTime = _data.SuspensionTime;
			_startTime = Time.time;
		}

		if(_type == AreaPopupType.OWNER_CITY)
		{
			_txtSuspensionTime.text = string.Empty;
		
			// Protection time is in seconds, as passed to ConvertSecToMin; while it is positive
			// btn4 shows the remaining time and stays disabled.
			int protectTime = UserDataManager.GetInstance().Player.GetProtectTime();
		
			if(protectTime > 0)
			{
				_txtBtn4.text = GameTime.GetInstance().ConvertSecToMin(protectTime);
				_btn4.isEnabled = false;
				_isProtect = true;
			}
			else
			{
				// The label is restored and the button enabled only on the frame protection ends,
				// not on every unprotected frame.
				if(_isProtect)
				{
					_txtBtn4.text = _strUI_MSGBOX_TOWN_BTN_AVOID;
					_btn4.isEnabled = true;
				}
				_isProtect = false;
			}
		}
		else
		{
			// Example: SuspensionTime 300 and 12.7 s since _startTime give 300 - 12 = 288 seconds,
			// formatted into the template; after 300 or more elapsed seconds the label is cleared.
			if(_data.SuspensionTime > 0 && _data.SuspensionTime - (int)(Time.time - _startTime) > 0)	
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime - (int)(Time.time - _startTime)));
			else
				_txtSuspensionTime.text = string.Empty;
		}
	}

	void OnDestroy()
	{
		// Unsubscribes the same OnClickEvent that Awake attached to each button.
		foreach(UIImageButton btn in _imgBtns)
		{
			UIEventListener.Get(btn.gameObject).onClick -= OnClickEvent;
		}
		_lbs = null;
		_imgBtns = null;
		_sprites = null;
		_strTemplateMsg1 = null;
		_strTemplateMsg2 = null;
		_strTemplateMsg3 = null;
		_strTemplateMsg4 = null;
		_strTemplateMsg5 = null;
		
		_mainImage = null;
		
		_txtTitle = null;
		_txtLevel = null;
		_txtMsg = null;
		_txtLordPlayer = null;
		_txtLiegePlayer = null;
		_txtSuspensionTime = null;
		
		_txtBtn1 = null;
		_txtBtn2 = null;
		_txtBtn3 = null;
		_txtBtn4 = null;
		
		_btn1 = null;
		_btn2 = null;
		_btn3 = null;
		_btn4 = null;

		EventDispatcher.AreaEventDispatcher.GetInstance().CityClickEvent -= new EventDispatcher.AreaEventDispatcher.CityClickEventDelegate(OnCityClick);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScTradeSendResult -= new EventDispatcher.NetworkEventDispatcher.ScTradeSendResultDelegate(OnResultTradeSend);
		// The truce popup is parented beside this object rather than under it, so its button
		// handlers are removed here as well.
		if(_goSuspension != null)
		{
			UIEventListener.Get(_goSuspension.transform.Find("CloseBtn").gameObject).onClick -= OnClickEvent;;
			UIEventListener.Get(_goSuspension.transform.Find("OkBtn").gameObject).onClick -= OnClickEvent;;
			_goSuspension = null;
		}
	}

	/// <summary>
	/// Closes this small popup before opening the popup OpenSolderPopupAction requests.
	/// </summary>
	private void BuySolder()
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		PopupEventDispatcher.GetInstance().OpenSolderPopupAction();
	}

	private void OnClickEvent(GameObject go)
	{
		// Every click plays the button sound first, including clicks on truce popup buttons.
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

		switch(go.name)
		{
		// Truce confirm: the first checked box in Type1..Type4 order decides the request; option 0
		// needs no points, while options 1 to 3 compare the player's points with that option's
		// NeedPoint and show ERROR_20001 instead when short.
		case "OkBtn":
			if(_goSuspension != null)
			{
				if(_check1.isChecked == true)
				{
					SMSendManager.GetInstance().RequestPlayerSuspension(0);
				}
				else if(_check2.isChecked == true)
				{
					VoGdSuspension vgs = GameDataManager.GetInstance().GetSuspension(1);
					if(UserDataManager.GetInstance().Player.GetPoint() < vgs.NeedPoint)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, CloseSuspensionPopup);
					}
					else
					SMSendManager.GetInstance().RequestPlayerSuspension(1);
				}
				else if(_check3.isChecked == true)
				{
					VoGdSuspension vgs = GameDataManager.GetInstance().GetSuspension(2);
					if(UserDataManager.GetInstance().Player.GetPoint() < vgs.NeedPoint)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, CloseSuspensionPopup);
					}
					else
					SMSendManager.GetInstance().RequestPlayerSuspension(2);
				}
				else if(_check4.isChecked == true)
				{
					VoGdSuspension vgs = GameDataManager.GetInstance().GetSuspension(3);
					if(UserDataManager.GetInstance().Player.GetPoint() < vgs.NeedPoint)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, CloseSuspensionPopup);
					}
					else
					SMSendManager.GetInstance().RequestPlayerSuspension(3);
				}

				// The truce popup is hidden after any confirm, including when no box is checked or
				// the points check failed.
				_goSuspension.SetActive(false);
			}
			break;

		case "CloseBtn":
			if(_goSuspension != null)
			{
				_goSuspension.SetActive(false);
			}
			break;


		default:
			// Main popup buttons close the small popup after their action, except owner btn4,
			// which opens the truce popup over it; branches that return early also leave it open.
			bool isClose = true;

			if(_type == AreaPopupType.OWNER_CITY && go.name == "btn4")
			{
				isClose = false;
			}

			switch(_type)
			{
			case AreaPopupType.OWNER_CITY:
				if(go.name == "btn1")
				{
					GameDataManager.GetInstance().ScreenChange = 0;
				}
				else if(go.name == "btn2")
				{
					// The player's current message seeds the input popup, and OnChangeNotice
					// receives the edited text.
					string msg = UserDataManager.GetInstance().Player.GetMessge();
					PopupEventDispatcher.GetInstance().InputMsgPopupOpenAction(GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_TITLE"), msg, OnChangeNotice);
				}
				else if(go.name == "btn3")
				{
					PopupEventDispatcher.GetInstance().OpenLargePopAction(4);
				}
				else if(go.name == "btn4")
				{
					// No truce popup while protection is active; Update also keeps btn4 disabled
					// then.
					if(_isProtect) return;
					if(_goSuspension == null)
					{
						// Created lazily once, placed beside this popup at unit scale and z -25;
						// later clicks only reactivate the existing instance.
						_goSuspension = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/MediumPopup/TrucePopup"));
						_goSuspension.transform.parent = this.transform.parent;
						_goSuspension.transform.localScale = new Vector3(1f, 1f, 1f);
						_goSuspension.transform.localPosition = new Vector3(0f, 0f, -25f);
						_suspensionLbs = _goSuspension.GetComponentsInChildren<UILabel>();
						_suspensionCboxs = _goSuspension.GetComponentsInChildren<UICheckbox>();

						Util.CommonUtil.GetInstance().GetLabel(_suspensionLbs, "UI_CREATEGROUP_BTN_CANCEL").text = GameDataManager.GetInstance().GetLang("UI_CREATEGROUP_BTN_CANCEL");
						Util.CommonUtil.GetInstance().GetLabel(_suspensionLbs, "UI_CREATEGROUP_BTN_COMFIRE").text = GameDataManager.GetInstance().GetLang("UI_CREATEGROUP_BTN_COMFIRE");
						Util.CommonUtil.GetInstance().GetLabel(_suspensionLbs, "UI_TRUCE_TITLE").text = GameDataManager.GetInstance().GetLang("UI_TRUCE_TITLE");
						
						_check1 = Util.CommonUtil.GetInstance().GetCheckbox(_suspensionCboxs, "Type1");
						_check2 = Util.CommonUtil.GetInstance().GetCheckbox(_suspensionCboxs, "Type2");
						_check3 = Util.CommonUtil.GetInstance().GetCheckbox(_suspensionCboxs, "Type3");
						_check4 = Util.CommonUtil.GetInstance().GetCheckbox(_suspensionCboxs, "Type4");

						List<VoGdSuspension> listSus = GameDataManager.GetInstance().GetSuspensionList();
						
						// Option labels are keyed UI_TRUCE_TPYE1 onward by list position, and cost
						// labels are set only from the second entry, so for i = 1 the label
						// lb_UI_TRUCE_TYPE1_USEGOLD2 shows listSus[1].NeedPoint.
						for(int i = 0; i < listSus.Count; i++)
						{
							Util.CommonUtil.GetInstance().GetLabel(_suspensionLbs, "UI_TRUCE_TPYE" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_TRUCE_TPYE" + (i + 1));
							if(i > 0)
							{
								string msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GOLDCOST");									               
								Util.CommonUtil.GetInstance().GetLabel(_suspensionLbs, "lb_UI_TRUCE_TYPE1_USEGOLD" + (i + 1)).text = Util.CommonUtil.GetInstance().ConvTagMsg(msg, listSus[i].NeedPoint);
							}
						}
						
						// Cancel and confirm route back into this same handler through the
						// CloseBtn and OkBtn cases.
						UIEventListener.Get(_goSuspension.transform.Find("CloseBtn").gameObject).onClick += OnClickEvent;;
						UIEventListener.Get(_goSuspension.transform.Find("OkBtn").gameObject).onClick += OnClickEvent;;
					}

					_goSuspension.SetActive(true);
				}
				break;

			case AreaPopupType.ENEMY_CITY_TYPE_1:
				if(go.name == "btn1")
				{
					// Attack is refused while the countdown, computed as in Update, is still
					// positive, and the early return keeps the popup open.
					if(_data.SuspensionTime > 0 && _data.SuspensionTime - (int)(Time.time - _startTime) > 0)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_240404"), string.Empty, null);
						return;
					}
					else
					{
						Check.GetInstance().CheckBattleTimeAcc(2, _data.OwnerPlayerID, null);
					}
				}
				break;

			case AreaPopupType.ENEMY_CITY_TYPE_2:
				break;

			case AreaPopupType.ENEMY_CITY_TYPE_3:
				if(go.name == "btn1")
				{
					// This type checks the stored SuspensionTime alone, without subtracting the
					// time elapsed since _startTime.
					if(_data.SuspensionTime > 0)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_240404"), string.Empty, null);
						return;
					}
					else
					{
						Check.GetInstance().CheckBattleTimeAcc(2, _data.OwnerPlayerID, null);
					}						
				}
				else if(go.name == "btn2")
				{
					// checkAttack shows a message and blocks the request when the lord is the
					// player; a city with no lord passes.
					if(checkAttack(_data._lordPlayer))
						Check.GetInstance().CheckBattleTimeAcc(4, _data.OwnerPlayerID, null);
				}
				break;

			case AreaPopupType.ALLY_CITY_TYPE_1:
				if(go.name == "btn1")
				{
					UIEventDispatcher.GetInstance().OnShowSendMailPopupAction(_data.NickName, string.Empty, string.Empty);
				}
				else if(go.name == "btn2")
				{
					// When checkTradeCount returns false, ALLY_CITY_TYPE_1 shows a time-span
					// message built from GetremainTimeDaily, while ALLY_CITY_TYPE_2 shows the
					// plain ERROR_130001 text.
					if(checkTradeCount())
					{
						SMSendManager.GetInstance().RequestTradeSend(_data.OwnerPlayerID);
					}
					else
					{
						string msg = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5,0,true,0,0), "ERROR_130001_GL", false);
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					}
				}
				else if(go.name == "btn3")
				{
					if(checkAttack(_data._lordPlayer))
						Check.GetInstance().CheckBattleTimeAcc(4, _data.OwnerPlayerID, null);
				}
				break;

			case AreaPopupType.ALLY_CITY_TYPE_2:
				if(go.name == "btn1")
				{
					UIEventDispatcher.GetInstance().OnShowSendMailPopupAction(_data.NickName, string.Empty, string.Empty);
				}
				else if(go.name == "btn2")
				{
					if(checkTradeCount())
					{
						SMSendManager.GetInstance().RequestTradeSend(_data.OwnerPlayerID);
					}
					else
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_130001"), string.Empty, null);
					}
				}
				break;

			case AreaPopupType.ALLY_CITY_TYPE_3:
				if(go.name == "btn1")
				{
					UIEventDispatcher.GetInstance().OnShowSendMailPopupAction(_data.NickName, string.Empty, string.Empty);
				}
				break;
			}

			if(isClose == true)
				PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
			break;
		}
	}

	private void OnResultTradeSend()
	{

	}

	/// <summary>
	/// Callback for the message input popup opened by owner btn2; passes the entered text to
	/// RequestChangePlayerMessage.
	/// </summary>
	public void OnChangeNotice(string msg)
	{
		SMSendManager.GetInstance().RequestChangePlayerMessage(msg);
	}

	/// <summary>
	/// Requests suspension option 0, the same free option the truce popup's Type1 box sends, then
	/// closes the small popup.
	/// </summary>
	public void OnCeasefire()
	{
		SMSendManager.GetInstance().RequestPlayerSuspension(0);
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
	}

	/// <summary>
	/// Passed as the close callback of the not-enough-points message, hiding the truce popup if it
	/// exists.
	/// </summary>
	private void CloseSuspensionPopup()
	{
		if(_goSuspension != null)
		{
			_goSuspension.SetActive(false);
		}
	}

	/// <summary>
	/// Called through the city-click dispatcher; type and data are stored before setData because
	/// every branch of it reads both.
	/// </summary>
	public void OnCityClick(AreaPopupType type, VoUdOccupation data)
	{
		_type = type;
		_data = data;
		setData();
	}

	/// <summary>
	/// Returns false when the building with id 20 is below level 1; otherwise it looks up trade
	/// data for that building level and returns whether its TraderCount is at most the player's
	/// SendCount.
	/// </summary>
	private bool checkTradeCount()
	{
		if(UserDataManager.GetInstance().Building.GetBuildingLevel(20) < 1) 
		{
			return false;
		}
		
		VoGdTrade vot = GameDataManager.GetInstance().GetTrade(UserDataManager.GetInstance().Building.GetBuildingLevel(20));
		
		return vot.TraderCount <= UserDataManager.GetInstance().Trade.GetTrade().SendCount;
	}
	
	private void setData()
	{
		// Title, level and message are set for every type; the owner branch then replaces the
		// message.
		_txtTitle.text = _data.NickName;
		_txtLevel.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg4, _data.Level.ToString());
		_txtMsg.text = _data.Message;

		string lord = string.Empty;
		
		// The lord name stays empty when there is no lord; ALLY_CITY_TYPE_2 shows this raw name,
		// while other types wrap it in a template or show the none text.
		if(_data._lordPlayer != null)
		{
			Debug.Log(_data._lordPlayer.NickName);
			lord = _data._lordPlayer.NickName;
		}
		
		switch(_type)
		{
		case AreaPopupType.OWNER_CITY: // 내공장
		{
			// Seeds the player's stored message from the occupation data only when none exists,
			// then shows the stored one so edits made through owner btn2 are kept.
			if(UserDataManager.GetInstance().Player.GetMessge() == null)
			{
				UserDataManager.GetInstance().Player.UpdateMessge(_data.Message);
			}

			_txtMsg.text = UserDataManager.GetInstance().Player.GetMessge();

			_txtLordPlayer.text = _data._lordPlayer == null ? _strTemplateMsg2_none : Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg2, lord);

			_txtSuspensionTime.gameObject.SetActive(false);
	
			_txtLiegePlayer.gameObject.SetActive(true);
			
			// Null and empty vassal lists both show the none template; otherwise returnString
			// joins the nicknames into the template.
			if(_data._listLiegePlayer == null || _data._listLiegePlayer.Count == 0)
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = _strTemplateMsg3_none;
			}
			else
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg3, returnString());
			}

			// Initial suspension text only; Update rewrites or clears this label from the next
			// frame on.
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}

		}
			break;
		case AreaPopupType.ENEMY_CITY_TYPE_1: // 적공장 1
		{
			// Enemy types show a hostility line keyed by EHostilityID, for example id 2 reads
			// UI_TOWN_ENEMYLEVEL_2, and hide the vassal line.
			_txtLordPlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg5, GameDataManager.GetInstance().GetLang("UI_TOWN_ENEMYLEVEL_" + _data.EHostilityID.ToString()));

			_txtLiegePlayer.gameObject.SetActive(false);
			
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}
			break;
		case AreaPopupType.ENEMY_CITY_TYPE_2: // 적공장 2
		{
			_txtLordPlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg5, GameDataManager.GetInstance().GetLang("UI_TOWN_ENEMYLEVEL_" + _data.EHostilityID.ToString()));

			_txtLiegePlayer.gameObject.SetActive(false);
			
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}
			break;
		case AreaPopupType.ENEMY_CITY_TYPE_3: // 적공장 3
		{
			_txtLordPlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg5, GameDataManager.GetInstance().GetLang("UI_TOWN_ENEMYLEVEL_" + _data.EHostilityID.ToString()));

			_txtLiegePlayer.gameObject.SetActive(false);
			
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}
			break;
		case AreaPopupType.ALLY_CITY_TYPE_1:
		{
			_txtLordPlayer.text = _data._lordPlayer == null ? _strTemplateMsg2_none : Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg2, lord);
			
			_txtLiegePlayer.gameObject.SetActive(true);

			_txtSuspensionTime.gameObject.SetActive(false);

			if(_data._listLiegePlayer == null || _data._listLiegePlayer.Count == 0)
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = _strTemplateMsg3_none;
			}
			else
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg3, returnString());
			}

			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}
			break;
		case AreaPopupType.ALLY_CITY_TYPE_2:
		{
			_txtLordPlayer.text = lord;
			
			_txtLiegePlayer.gameObject.SetActive(true);
			
			_txtSuspensionTime.gameObject.SetActive(false);

			if(_data._listLiegePlayer == null || _data._listLiegePlayer.Count == 0)
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = _strTemplateMsg3_none;
			}
			else
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg3, returnString());
			}
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}

		break;
		case AreaPopupType.ALLY_CITY_TYPE_3:
		{
			_txtLordPlayer.text = _data._lordPlayer == null ? _strTemplateMsg2_none : Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg2, lord);
			
			_txtLiegePlayer.gameObject.SetActive(true);
			
			_txtSuspensionTime.gameObject.SetActive(false);


			if(_data._listLiegePlayer == null || _data._listLiegePlayer.Count == 0)
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = _strTemplateMsg3_none;
			}
			else
			{
				_txtLiegePlayer.text = string.Empty;
				_txtLiegePlayer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg3, returnString());
			}
			if(_data.SuspensionTime > 0)
			{
				_txtSuspensionTime.gameObject.SetActive(true);
				_txtSuspensionTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strTemplateMsg1, GameTime.GetInstance().ConvertSecToMin(_data.SuspensionTime));
			}
			else
			{
				_txtSuspensionTime.gameObject.SetActive(false);
			}
		}
			break;
		}
		
		// Image and buttons are set after the labels, from the same _type and _data.
		setCityImg(_data.ECountryTypeID);
		setButton();
	}
	
	/// <summary>
	/// Example: nicknames A and B give " A, B", where the leading space comes from the first entry;
	/// the shown callers only call this for a non-empty list.
	/// </summary>
	private string returnString()
	{
		string tmp = string.Empty;
		
		foreach(VoUdOccupationPlayer vop in _data._listLiegePlayer)
		{
			if(tmp.Length == 0)
			{
				tmp = " " + vop.NickName;
			}
			else
			{
				tmp = tmp + ", " + vop.NickName;
			}
		}
		
		return tmp;
	}

	private void setButton()
	{
		// Every button is shrunk first, so only the ones rescaled below stay visible for this
		// type.
		removeButton();
		// 버튼 갯수 정해지는
		switch(_type)
		{
		case AreaPopupType.OWNER_CITY:
			{
				// Below player level 30 the owner gets three buttons and btn3 stays shrunk.
				if(UserDataManager.GetInstance().Player.GetLevel() < 30)
				{
					_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					_btn2.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					_btn4.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

					_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_GOTO");
					_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_MESSAGE");
					_txtBtn4.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_AVOID");
				}
				else
				{
					_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					_btn2.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					_btn3.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					_btn4.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

					_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_GOTO");
					_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_MESSAGE");
					_txtBtn3.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_VASSALS");
					_txtBtn4.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_AVOID");
				}
			}
			break;
			
		case AreaPopupType.ENEMY_CITY_TYPE_1:
			{
				_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_ATTACK");
			}
			break;
			
		// ENEMY_CITY_TYPE_2 leaves all buttons shrunk, matching its empty click branch.
		case AreaPopupType.ENEMY_CITY_TYPE_2:
			{
				
			}
			break;
			
		case AreaPopupType.ENEMY_CITY_TYPE_3:
			{
				_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				_btn2.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_ATTACK");
				_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_CONQUEST");
			}
			break;
			
		case AreaPopupType.ALLY_CITY_TYPE_1:
			{
				_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				_btn2.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				_btn3.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_MSG");
				_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_CARAVAN");
				_txtBtn3.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_CONQUEST");
			}
			break;
		case AreaPopupType.ALLY_CITY_TYPE_2:
			{
				_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				_btn2.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_MSG");
				_txtBtn2.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_CARAVAN");
			}
			break;
		case AreaPopupType.ALLY_CITY_TYPE_3:
			{
				_btn1.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_TOWN_BTN_MSG");
			}
			break;
		}	
	}
	
	/// <summary>
	/// Hides each button by scaling it to 0.01 rather than deactivating it; setButton brings the
	/// chosen ones back to scale 1.
	/// </summary>
	private void removeButton()
	{
		foreach(UIImageButton btn in _imgBtns)
		{
			btn.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		}
	}
	
	/// <summary>
	/// Builds the sprite name by appending the number as text: type 3 gives area_city03, type 12
	/// gives area_city012.
	/// </summary>
	private void setCityImg(int type)
	{
		_mainImage.spriteName = "area_city0" + type.ToString();
	}

	/// <summary>
	/// A null lord leaves nothing to compare, so conquest is allowed; the player is matched by
	/// nickname, not by id.
	/// </summary>
	private bool checkAttack(VoUdOccupationPlayer loadPlayer)
	{
		if(loadPlayer ==  null) return true;
		if(loadPlayer.NickName == UserDataManager.GetInstance().Player.GetNickName())
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MSGBOX_BUTTON_NONE_CONQUEST"),string.Empty, null);
			return false;
		}
		return true;
	}
}
