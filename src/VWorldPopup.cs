/*
 * Drives a world-map popup that shows either a city panel or a port panel, filled from static game
 * data and the player's user data. WorldEventDispatcher events open it: the city handler stores
 * the city records and works out the battle and invest flags, the port handler stores the harbor
 * records, and both then call show, which fills background, labels and buttons for the shared
 * _type. Button clicks go through OnTouchButton or OnTouchPortButton, whose check methods either
 * open an error popup and return false or let a server request or event go out. While an
 * investment or migration cooldown runs, an UpdateObject component added at runtime calls OnTick,
 * which refreshes the countdown labels and restores the buttons once both timers reach zero.
 */
using UnityEngine;

using Model.GameData.vo;
using Model.UserData.vo;

public class VWorldPopup : MonoBehaviour
{
	/// <summary>
	/// Chooses which sub-panel is active and which branch of setBackGround, setLabel and setButton
	/// runs.
	/// </summary>
	public enum VWorldPopupType
	{
		CITY,
		PORT,
	}
	
	/// <summary>
	/// Stays PORT until one of the open handlers sets it, so show must only run after a handler has
	/// stored the matching data.
	/// </summary>
	private VWorldPopupType _type = VWorldPopupType.PORT;
	
	/// <summary>
	/// Collected once in Awake from every child of this object; each named lookup below searches
	/// these arrays.
	/// </summary>
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	private UISprite[] _sprites;
	
	private UISprite _sprAreaImg;
	
	// City
	private UILabel _txtAreaName;
	private UILabel _txtAreaDesc;
	private UILabel _txtPoint1;
	private UILabel _txtPoint2;
	private UILabel _txtArearType;
	private UILabel _txtlevelLimit;
	private UILabel _txtPoint3;
	private UILabel _txtPortName;
	private UILabel _txxPortDesc;
	private UILabel _txtPortLeftTime;
	private UILabel _txtPortFood;
	private UILabel _txtCityBonus;
	
	private UILabel _txtPortRes1;
	private UILabel _txtPortRes2;
	private UILabel _txtPortRes3;
	private UILabel _txtPortRes4;
	private UILabel _txtPortOwer;
	
	private UIImageButton _btnInvest;
	private UIImageButton _btnMove;
	private UIImageButton _btnEnter;
	private UIImageButton _btnBattle;
	private UIImageButton _btnPortDe;
	private UIImageButton _btnPortCom;
	private UIImageButton _btnPortGiveUp;
	
	private VoGdCity _data;
	private VoUdCity _userData;
	private VoGdHarbor _portData;
	
	/// <summary>
	/// Set by OnOpenCityPopup from the city's type and investment rules, then read by setButton and
	/// the check methods.
	/// </summary>
	private bool _bInvest;
	private bool _bMove;
	/// <summary>
	/// Only set in OnOpenCityPopup, where it is false for city type IDs 2 and 7.
	/// </summary>
	private bool _bBattle;
	
	/// <summary>
	/// Localized templates with tags, filled with ConvTagMsg each time setLabel runs.
	/// </summary>
	private string _templeteStr01;
	private string _templeteStr02;
	private string _templeteStr03;
	private string _templeteStr04;
	private string _templeteStr05;
	private string _templeteStr06;
	private string _templeteStr07;
	private string _templeteStr08;
	
	/// <summary>
	/// Roots of the two sub-panels; only one is active at a time, toggled by the open handlers.
	/// </summary>
	private GameObject _goCity;
	private GameObject _goPort;
	
	/// <summary>
	/// Stays null until setButton finds a running cooldown, and goes back to null after OnTick
	/// stops it.
	/// </summary>
	private UpdateObject update;
	private UILabel _txtRemainInvestTime;
	private UILabel _txtRemainMoveTime;
	private VoUdHarbor _currentPortData;
	
	/// <summary>
	/// True once the invest countdown has ended and the invest button has been restored, so OnTick
	/// restores it only once.
	/// </summary>
	private bool checkTime = false;
	/// <summary>
	/// The same flag for the move countdown; when both are true OnTick stops the ticker.
	/// </summary>
	private bool checkTime2 = false;
	
	private void Awake()
	{
		// GameObject.Find only finds active objects, so both panels must be active when Awake runs
		// or these stay null and the open handlers throw.
		_goCity = GameObject.Find("WorldPopup");
		_goPort = GameObject.Find("WorldProtPopup");
		
		// GetComponentsInChildren without includeInactive skips inactive children, so any widget
		// looked up by name must be active at this point.
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_sprites = gameObject.GetComponentsInChildren<UISprite>();
		
		_sprAreaImg = (UISprite)Util.CommonUtil.GetInstance().GetSprite(_sprites, "MainImage");
		//
		_txtAreaName = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "CITY_0001");
		_txtAreaDesc = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "CITY_0001_DESP");
		_txtPoint1 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_CITYINFO_OCCUPY");
		_txtPoint2 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_CITYINFO_GUSY");
		_txtArearType = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_CITYINFO_FEATURES");
		_txtlevelLimit = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_LEVELLIMIT");
		_txtPoint3 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_LOSS");
		//
		_txtRemainInvestTime = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_CITY_BTN_INVEST");
		_txtRemainMoveTime = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_CITY_BTN_MOVE");
		_txtCityBonus = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_CITYBONUS");
		
		_btnInvest = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn4");
		_btnMove = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn3");
		_btnEnter = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn1");
		_btnBattle = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn2");
		// Hidden from the start; setButton never shows it again, so the battle case in
		// OnTouchButton is not reachable through this button.
		_btnBattle.gameObject.SetActive(false);
		
		// All four city buttons share one handler, which tells them apart by GameObject name, so
		// renaming btn1 to btn4 in the scene breaks the routing.
		UIEventListener.Get(_btnBattle.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnInvest.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnMove.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnEnter.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchButton);
		
		// port
		_txtPortName = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_InputBuildingName");
		_txxPortDesc = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "PORT_ID_0001_DESP");
		_txtPortLeftTime = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_PORTWAR_LEFTTIMES");
		_txtPortFood = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_PRODUCT");
		
		_txtPortRes1 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_PRODUCT3");
		_txtPortRes2 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_PRODUCT5");
		_txtPortRes3 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_PRODUCT2");
		_txtPortRes4 = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_PRODUCT4");
		
		_txtPortOwer = (UILabel)Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_PORT_OWER");
		_btnPortDe = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn5");
		_btnPortCom = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn6");
		_btnPortGiveUp = (UIImageButton)Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "btn7");
		UIEventListener.Get(_btnPortDe.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchPortButton);
		UIEventListener.Get(_btnPortCom.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchPortButton);
		UIEventListener.Get(_btnPortGiveUp.gameObject).onClick += new UIEventListener.VoidDelegate(OnTouchPortButton);
		
		//
		_templeteStr01 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITYINFO_OCCUPY");
		_templeteStr02 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITYINFO_GUSY");
		_templeteStr03 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITYINFO_FEATURES");
		_templeteStr04 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_LEVELLIMIT");
		_templeteStr05 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_LOSS");
		_templeteStr06 = GameDataManager.GetInstance().GetLang("UI_PORTWAR_LEFTTIMES");
		_templeteStr07 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_PORT_PRODUCT");
		_templeteStr08 = GameDataManager.GetInstance().GetLang("UI_MSGBOX_PORT_OWER");
		
		GameDataManager.GetInstance().SetLang(_lbs);
	
		// The dispatcher is a singleton that outlives this popup, so OnDestroy must remove each of
		// these handlers.
		WorldEventDispatcher.GetInstance().WorldMapCityClick += new WorldEventDispatcher.WorldMapCityClickDelegate(OnOpenCityPopup);
		WorldEventDispatcher.GetInstance().WorldMapPortClick += new WorldEventDispatcher.WorldMapPortClickDelegate(OnOpenPortPopup);
		WorldEventDispatcher.GetInstance().OnReceivePortTransPort += new WorldEventDispatcher.OnReceivePortTransPortDelegate(OnReceivePortTransPort);
		WorldEventDispatcher.GetInstance().OnReceivePortGiveUp += new WorldEventDispatcher.OnReceivePortGiveUpDelegate(OnReceivePortGiveUp);
	}
	
	private void Start()
	{
	}
	
	void Update()
	{
	}
	
	private void OnDestroy()
	{
		// A new delegate for the same method and target compares equal, so this removes the
		// handler added in Awake.
		WorldEventDispatcher.GetInstance().WorldMapCityClick -= new WorldEventDispatcher.WorldMapCityClickDelegate(OnOpenCityPopup);
		WorldEventDispatcher.GetInstance().WorldMapPortClick -= new WorldEventDispatcher.WorldMapPortClickDelegate(OnOpenPortPopup);
		WorldEventDispatcher.GetInstance().OnReceivePortTransPort -= new WorldEventDispatcher.OnReceivePortTransPortDelegate(OnReceivePortTransPort);
		WorldEventDispatcher.GetInstance().OnReceivePortGiveUp -= new WorldEventDispatcher.OnReceivePortGiveUpDelegate(OnReceivePortGiveUp);
		
		UIEventListener.Get(_btnBattle.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnInvest.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnMove.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnEnter.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchButton);
		UIEventListener.Get(_btnPortDe.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchPortButton);
		UIEventListener.Get(_btnPortCom.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchPortButton);
		UIEventListener.Get(_btnPortGiveUp.gameObject).onClick -= new UIEventListener.VoidDelegate(OnTouchPortButton);
		
		// Drops the widget references.
		_lbs = null;
		_imgBtns = null;
		_sprites = null;
		
		_sprAreaImg = null;
		
		_txtAreaName = null;
		_txtAreaDesc = null;
		_txtPoint1 = null;
		_txtPoint2 = null;
		_txtArearType = null;
		_txtlevelLimit = null;
		_txtPoint3 = null;
		
		_txtRemainInvestTime = null;
		_txtRemainMoveTime = null;
		
		_btnInvest = null;
		_btnMove = null;
		_btnEnter = null;
		_btnBattle = null;
		
		_txtPortName = null;
		_txxPortDesc = null;
		_txtPortLeftTime = null;
		_txtPortFood = null;
		_txtPortOwer = null;
		
		_btnPortDe = null;
		_btnPortCom = null;
		_btnPortGiveUp = null;
	}
	
	private void OnOpenCityPopup(VoGdCity data, VoUdCity userData)
	{
		_type = VWorldPopupType.CITY;
		
		_goCity.SetActive(true);
		_goPort.SetActive(false);
		
		_data = data;
		_userData = userData;
		
		// Type IDs 2 and 7 turn battle off; every other city type allows it.
		if (_data.ECityTypeID == 2 || _data.ECityTypeID == 7)
		{
			_bBattle = false;
		}
		else
		{
			_bBattle = true;
		}
		
		// && binds tighter than ||, so investing is allowed when the city is investable and is the
		// player's own city, or when its NPC army is cleared and its type ID is 4. Example: a type
		// 4 city with a cleared army allows investing even if it is not the player's city.
		if (_data.IsInvestment == 1 && _data.idx == UserDataManager.GetInstance().Player.GetECityId() || UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(_data.EBattleArmyID) != 0 && _data.ECityTypeID == 4)
		{
			_bInvest = true;
		}
		else
		{
			_bInvest = false;
		}
		
		show();
	}
	
	private void OnOpenPortPopup(VoGdHarbor data)
	{
		_portData = data;
		// Read from user data each time a port opens; the port check methods and the conquest
		// request read this, not _portData.
		_currentPortData = UserDataManager.GetInstance().Harbor.GetPortData();
		
		_type = VWorldPopupType.PORT;
		
		_goCity.SetActive(false);
		_goPort.SetActive(true);
		
		show();
	}
	
	public void OnTouchButton(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		switch (go.name)
		{
			// Sets the area index and page 1 before switching the screen, so the local screen
			// opens on this city.
			case "btn1" : 
				// enter
				
				PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
				
				UserDataManager.GetInstance().currentArerIndex = _userData.ECityID;
				UserDataManager.GetInstance().currentAreaPageIndex = 1;
				GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.Local;
				
				break;
			
			case "btn2" : 
				// checkBattle only returns _bBattle; this branch sends nothing.
				if (checkBattle())
				{
					// battle
				}
				
				break;
			
			case "btn3" : 
				// move
				if (checkMove())
				{
					// City IDs 3, 4 and 5 get a city-specific confirmation from showPopup instead
					// of the generic migration message.
					if (_userData.ECityID == 3)
					{
						showPopup();
					}
					else if (_userData.ECityID == 4)
					{
						showPopup();
					}
					else if (_userData.ECityID == 5)
					{
						showPopup();
					}
					else
					{
						string str = string.Empty;
						
						// A running migration cooldown reaches here only when checkMove passed,
						// which needs PageIndex 1, and the player is offered a paid reset of the
						// timer.
						if (UserDataManager.GetInstance().Player.GetMigrationTime() > 0)
						{
							if(UserDataManager.GetInstance().City.GetCity(_data.idx).PageIndex == 1)
							{
								// Cost is MigrationTimePoint times the remaining time in minutes,
								// rounded up. Example: rate 2 with 61 remaining gives 2 × 1.0167 =
								// 2.03, rounded up to 3.
								int time = Mathf.CeilToInt(GameDataManager.GetInstance().GetWorldConfig().MigrationTimePoint * (UserDataManager.GetInstance().Player.GetMigrationTime() / 60f));
								str = GameDataManager.GetInstance().GetLang("MIGRATION_CONFIRM_MESSAGE1");
								str = Util.CommonUtil.GetInstance().ConvTagMsg(str, time.ToString(), UserDataManager.GetInstance().Player.GetPoint().ToString());
								
								PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 
									1, 							
									str, 
									string.Empty, 
									new PopupEventDispatcher.OnClickOK(this.migratcTimeInitConfirm)
								);
							}
						}
						else
						{
							// No cooldown: asks for a plain migration confirmation, then closes
							// the small popup right after opening the message.
							str = GameDataManager.GetInstance().GetLang("MIGRATION_CONFIRM_MESSAGE");
							
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 
								1, 							
								str, 
								string.Empty, 
								new PopupEventDispatcher.OnClickOK(this.migratcConfirm)
							);
							
							PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
						}
					}
				}
				
				break;
			
			case "btn4" : 
				// invest
				if (checkInvest())
				{
					// Investing itself is handled by a listener of this event, which gets the
					// city's user data.
					WorldEventDispatcher.GetInstance().WorldMapCityInvestClickAction(_userData);
				}
				
				break;
		}
	}
	
	/// <summary>
	/// OK callback for the plain migration confirmation; asks the server to move to the shown city.
	/// </summary>
	private void migratcConfirm()
	{
		SMSendManager.GetInstance().ReqeustCityMigration(_userData.ECityID);
	}
	
	/// <summary>
	/// OK callback for the paid reset offer; asks the server to reset the migration timer.
	/// </summary>
	private void migratcTimeInitConfirm()
	{
		SMSendManager.GetInstance().ReqeustInitMigrationTime();
	}
	
	/// <summary>
	/// Port buttons share one handler, routed by GameObject name like the city buttons.
	/// </summary>
	public void OnTouchPortButton(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		switch (go.name)
		{
			case "btn5" : 
				// 징수
				if (checkTransport())
				{
					SMSendManager.GetInstance().RequestHarborTransport();
				}
				
				break;
			
			case "btn6" : 
				// 점령
				if (checkCon())
				{
					// Uses the harbor id from _currentPortData, so a port popup must have been
					// opened first.
					SMSendManager.GetInstance().RequestHarborConquest(_currentPortData.EHarbor.idx);
				}
				break;
			
			case "btn7" : 
				// 포기
				if (checkGiveup())
				{
					SMSendManager.GetInstance().RequestHarborGiveUp();
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Returns true only when the player has a guild, that guild owns the current port, and the
	/// transport count is not zero. Each failure opens its own error popup.
	/// </summary>
	private bool checkTransport()
	{
		//서버 가이어 없으면 팝업 메시지
		if (UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Error_NotCorps_Port"), string.Empty, null);
			
			return false;
		}
		
		// 자기 가이어가 아니면 에러
		if (_currentPortData.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID())
		{
			//시간체크
			if (UserDataManager.GetInstance().Guild.GetCurrentTransportCount() == 0)
			{
				string timeMessage = Util.CommonUtil.GetInstance().ConvTimeSpan(
								GameTime.GetInstance().GetremainTimeDaily(0, 0, true), 
								"ERROR_350502_GL", 
								false 
								);
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, timeMessage, string.Empty, null);
				return false;
			}
		}
		else
		{
			// Reached when the port belongs to another guild or to none.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350606"), string.Empty, null);
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Allows conquest only when the player has a guild id above zero, that guild does not already
	/// own the port, and every battle map for the harbor's ReceiveEBattleArmyID is cleared.
	/// </summary>
	private bool checkCon()
	{
		//소속 가이어 없으면 팝업 메시지
		if (UserDataManager.GetInstance().Player.GetOwnerGuildID() <= 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350203"), string.Empty, null);
			
			return false;
		}
		
		// 자기 가이어가 일리면 에러
		if (_currentPortData.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID())
		{
			// The player's guild already owns this port, so the request is dropped with no
			// message.
			return false;
		}
		
		//PVE Check
		if (!GameDataManager.GetInstance().IsAllBattleMapCheckClear(_currentPortData.EHarbor.ReceiveEBattleArmyID))
		{
			//PVE error
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350205"), string.Empty, null);
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The server's give-up reply closes the popup.
	/// </summary>
	public void OnReceivePortGiveUp()
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
	}
	
	/// <summary>
	/// Server reply to a transport request: plays an alarm sound and shows the five amounts in an
	/// alarm popup.
	/// </summary>
	public void OnReceivePortTransPort(int food, int coint, int ex, int fram, int gold)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2);
		
		VoGdVIP vip = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		string strMsgVip = string.Empty;
		
		// A VIP multiplier above 1 adds a bonus line with the VIP level and multiplier in front of
		// the harvest message.
		if (vip.HarborRequitalPN > 1)
		{
			strMsgVip = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIP_BONUS1"), vip.Level.ToString(), vip.HarborRequitalPN.ToString());
		}
		
		string str = GameDataManager.GetInstance().GetLang("UI_PORTWAR_HARVEST_SUCCESS");
		// Order must match the tag order in the UI_PORTWAR_HARVEST_SUCCESS template: food, coin,
		// exploit, fame, gold.
		string[] strs = new string[]{food.ToString(), coint.ToString(), ex.ToString(), fram.ToString(), gold.ToString()};
		
		str = Util.CommonUtil.GetInstance().ConvTagMsg(str, strs);
		
		str = strMsgVip+str;
		
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(str, false);
		
		// Refreshes the labels so the transport count shown drops after the harvest.
		setLabel();
	}
	
	/// <summary>
	/// Giving up is allowed only for a member of the guild that owns the port whose guild title ID
	/// is 7. A member of the owning guild with another title gets ERROR_350605; anyone else gets
	/// ERROR_350604.
	/// </summary>
	private bool checkGiveup()
	{
		if (UserDataManager.GetInstance().Player.GetOwnerGuildID() > 0)
		{
			// 포기하기는 길드장만 가능함
			if (_currentPortData.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID())
			{
				var memberData = UserDataManager.GetInstance().Guild.GetPlayerGuildMember();
				if (memberData.EGuildTitleID == 7) //길드단장만 패배 가능
				{
					return true;
				}
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350605"), string.Empty, null);
				return false;
			}
		}
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_350604"), string.Empty, null);
		return false;
	}
	
	/// <summary>
	/// Called by UpdateObject while a countdown runs. Each timer either shows its remaining time
	/// or, once it reaches zero, restores its button a single time through its flag.
	/// </summary>
	public void OnTick(float delta)
	{
		if (checkInvestTime(delta))
		{
			_txtRemainInvestTime.text = Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Player.GetInvestmentRemainTime());
			Debugger.GetInstance().Log("UserDataManager.GetInstance().Player.GetInvestmentRemainTime() : " + UserDataManager.GetInstance().Player.GetInvestmentRemainTime());
		}
		else
		{
			if (!checkTime)
			{
				// Puts back the normal invest sprite and label once the cooldown ends.
				_btnInvest.normalSprite = "img_UI_botten_01";
				_btnInvest.pressedSprite = "img_UI_botten_01";
				_btnInvest.hoverSprite = "img_UI_botten_01";
				var _sprEnter = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn4_bg");
				_sprEnter.spriteName = "img_UI_botten_01";
				
				_txtRemainInvestTime.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITY_BTN_INVEST");
				
				
				checkTime = true;
			}
		}
		
		if (checkMoveTime(delta))
		{
			_txtRemainMoveTime.text = Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Player.GetMigrationTime());
			Debugger.GetInstance().Log("UserDataManager.GetInstance().Player.GetMigrationTime() : " + UserDataManager.GetInstance().Player.GetMigrationTime());
		}
		else
		{
			if (!checkTime2)
			{
				_btnMove.normalSprite = "img_UI_botten_01";
				_btnMove.pressedSprite = "img_UI_botten_01";
				_btnMove.hoverSprite = "img_UI_botten_01";
				var _sprClose = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn3_bg");
				_sprClose.spriteName = "img_UI_botten_01";
				
				// Hides the animation that setButton turns on for the paid reset offer.
				_btnMove.transform.Find("FastAnimation").gameObject.SetActive(false);
				_btnMove.transform.Find("FastAnimation").GetComponent<Animation>().enabled = false;
				
				_txtRemainMoveTime.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITY_BTN_MOVE");
				
				checkTime2 = true;
			}
		}
		
		// 시간체크 무한루프 멈춤 체크
		if (checkTime && checkTime2)
		{
			checkTime = false;
			checkTime2 = false;
			// StopUpdate destroys the component, which then compares equal to null, so setButton
			// adds a fresh one for a later countdown.
			update.StopUpdate();
		}
	}
	
	private void showPopup()
	{
		// Each origin city ID opens its own localized confirmation, and all of them confirm
		// through OnClickYes. Any other ID opens nothing.
		switch (_userData.ECityID)
		{
			case 3: 
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
						1, 
						GameDataManager.GetInstance().GetLang("UI_FAMILY_Y_ORIGIN"),
						string.Empty, 
						new PopupEventDispatcher.OnClickOK(this.OnClickYes)
						);
				break;
			case 4: 
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
						1, 
						GameDataManager.GetInstance().GetLang("UI_FAMILY_B_ORIGIN"),
						string.Empty, 
						new PopupEventDispatcher.OnClickOK(this.OnClickYes)
						);
				break;
			case 5: 
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
						1, 
						GameDataManager.GetInstance().GetLang("UI_FAMILY_X_ORIGIN"),
						string.Empty, 
						new PopupEventDispatcher.OnClickOK(this.OnClickYes)
						);
				break;
		}
	}
	
	//Cancel Popup을 위한 함수
	public void OnClickYes()
	{
		SMSendManager.GetInstance().ReqeustCityMigration(_userData.ECityID);
	}	
		
	/// <summary>
	/// Fills background, labels and buttons in that order from the data stored by the last open
	/// handler.
	/// </summary>
	private void show()
	{
		setBackGround();
		setLabel();
		setButton();
	}
	
	private void setBackGround()
	{	
		switch (_type)
		{
			case VWorldPopupType.CITY:
				// The sprite name is built from the country type. Example: country type 2 gives
				// "world_city02". The scale is fixed for every city image.
				_sprAreaImg.spriteName = "world_city0" + _userData.ECountryTypeID.ToString();
				_sprAreaImg.gameObject.transform.localScale = new Vector3(110, 119, 0);
				break;
			
			// The port keeps whatever image the panel already has.
			case VWorldPopupType.PORT:
				break;
		}
	}
	
	private void setLabel()
	{
		switch (_type)
		{
			case VWorldPopupType.CITY:
				_txtAreaName.text = GameDataManager.GetInstance().GetLang(_data.Name);
				// Description keys follow the rule name plus "_DESP", the same rule the port
				// branch uses.
				_txtAreaDesc.text = GameDataManager.GetInstance().GetLang(_data.Name+"_DESP");
				_txtPoint1.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr01, _userData.ShareRate.ToString());
				_txtPoint2.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr02, _userData.Prosperity.ToString());
				_txtArearType.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr03, GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCityType(_data.ECityTypeID).Name));
				_txtlevelLimit.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr04, _data.LevelLimit.ToString());
				
				// The rate is shown as a percentage. Example: 0.25 becomes "25%".
				_txtPoint3.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr05, (_data.BattleLossRate * 100) + "%");
				
				// Without a feature key the bonus label is cleared.
				if (_data.FeatureKey != string.Empty)
				{
					_txtCityBonus.text = GameDataManager.GetInstance().GetLang(_data.FeatureKey);
				}
				else
				{
					_txtCityBonus.text = string.Empty;
				}
				
				break;
			
			case VWorldPopupType.PORT:
				_txtPortName.text = GameDataManager.GetInstance().GetLang(_portData.Name);
				_txxPortDesc.text = GameDataManager.GetInstance().GetLang(_portData.Name+"_DESP");
				
				// Shows the current transport count against the guild's maximum.
				_txtPortLeftTime.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr06, UserDataManager.GetInstance().Guild.GetCurrentTransportCount().ToString(), UserDataManager.GetInstance().Guild.GetMaxTransportCount().ToString());
				
				//VIP Level에 따른 채집추가 배율 처리
				VoGdVIP vip = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
				// Each reward is player level × the harbor's per-level rate × the VIP multiplier,
				// truncated to int. Example: level 7, rate 1, multiplier 1.5 gives 10.5, shown as
				// 10.
				int foodValue = (int)(UserDataManager.GetInstance().Player.GetLevel() * _portData.FoodPN * vip.HarborRequitalPN);
				int coinValue = (int)(UserDataManager.GetInstance().Player.GetLevel() * _portData.CoinPN * vip.HarborRequitalPN);
				int exValue = (int)(UserDataManager.GetInstance().Player.GetLevel() * _portData.ExploitPN * vip.HarborRequitalPN);
				int fameValue = (int)(UserDataManager.GetInstance().Player.GetLevel() * _portData.FamePN * vip.HarborRequitalPN);
				
				_txtPortFood.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr07, foodValue);
				
				// These labels take their template from the localized text keyed by their own
				// GameObject names. Res2 shows the harbor's Point without the level or VIP
				// scaling.
				_txtPortRes1.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(_txtPortRes1.name), exValue);
				
				_txtPortRes2.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(_txtPortRes2.name), _portData.Point.ToString());
				
				_txtPortRes3.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(_txtPortRes3.name), coinValue);
				_txtPortRes4.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(_txtPortRes4.name), fameValue);
				
				_txtPortOwer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_templeteStr08, UserDataManager.GetInstance().Harbor.GetPortOwnerName());
				break;
		}
	}
	
	private void setButton()
	{
		switch (_type)
		{
			case VWorldPopupType.CITY:
				// The invest button is shown only when OnOpenCityPopup allowed investing.
				if (_bInvest)
				{
					_btnInvest.gameObject.SetActive(true);
					// A running investment cooldown greys the button, shows the remaining time and
					// starts the ticker if none exists yet, so only one UpdateObject drives both
					// countdowns.
					if (UserDataManager.GetInstance().Player.GetInvestmentRemainTime() > 0)
					{
						_btnInvest.normalSprite = "img_UI_botten_03";
						_btnInvest.pressedSprite = "img_UI_botten_03";
						_btnInvest.hoverSprite = "img_UI_botten_03";
						var _sprEnter = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn4_bg");
						_sprEnter.spriteName = "img_UI_botten_03";
						
						_txtRemainInvestTime.text = Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Player.GetInvestmentRemainTime());
						
						checkTime = false;
						
						if (update == null)
						{
							update = this.gameObject.AddComponent<UpdateObject>();
							update.onTick += OnTick;
							update.StartUpdateCoroutine();
						}
					}
					else
					{
						// No cooldown: marks the invest timer done and shows the ready button and
						// label.
						checkTime = true;
						_btnInvest.normalSprite = "img_UI_botten_01";
						_btnInvest.pressedSprite = "img_UI_botten_02";
						_btnInvest.hoverSprite = "img_UI_botten_02";
						var _sprEnter = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn4_bg");
						_sprEnter.spriteName = "img_UI_botten_01";
						
						_txtRemainInvestTime.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITY_BTN_INVEST");
					}
				}
				else
				{
					_btnInvest.gameObject.SetActive(false);
				}
				
				// Static data of the player's current city, used to compare level limits.
				VoGdCity userCity = GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
				
				// Moving is offered when the city type ID is 6, or when its NPC army is cleared
				// and its level limit is at least the current city's, and the player's country
				// type ID is 0 or the same as the target city's. Example: a player of country 1
				// looking at a cleared country 1 city with limit 20, from a city with limit 10,
				// gets the button.
				if (_data.ECityTypeID == 6
					|| (UserDataManager.GetInstance().Player.GetEcountryTypeID() == 0
					&& UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(_data.EBattleArmyID) == 1
					&& _data.LevelLimit >= userCity.LevelLimit)
					|| (UserDataManager.GetInstance().Player.GetEcountryTypeID() == _userData.ECountryTypeID
					&& UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(_data.EBattleArmyID) == 1
					&& _data.LevelLimit >= userCity.LevelLimit))
				{
					_btnMove.gameObject.SetActive(true);
					if (UserDataManager.GetInstance().Player.GetMigrationTime() > 0)
					{
						checkTime2 = false;
						// On page 1 the cooldown can be skipped for a cost, so the cash sprite and
						// animation mark the button, matching the paid reset branch in
						// OnTouchButton.
						if(UserDataManager.GetInstance().City.GetCity(_data.idx).PageIndex == 1)
						{
							_btnMove.normalSprite = "button_cash01";
							_btnMove.pressedSprite = "button_cash02";
							_btnMove.hoverSprite = "button_cash02";
							var _sprClose = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn3_bg");
							_sprClose.spriteName = "button_cash01";
							
							_btnMove.transform.Find("FastAnimation").gameObject.SetActive(true);
							_btnMove.transform.Find("FastAnimation").GetComponent<Animation>().enabled = true;
						}
						else
						{
							// Any other page shows a greyed button while the cooldown runs, and
							// checkMove rejects the click with ERROR_70702.
							_btnMove.normalSprite = "img_UI_botten_03";
							_btnMove.pressedSprite = "img_UI_botten_03";
							_btnMove.hoverSprite = "img_UI_botten_03";
							var _sprEnter = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn3_bg");
							_sprEnter.spriteName = "img_UI_botten_03";
						}
						
						_txtRemainMoveTime.text = Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Player.GetMigrationTime());
						
						if (update == null)
						{
							update = this.gameObject.AddComponent<UpdateObject>();
							update.onTick += OnTick;
							update.StartUpdateCoroutine();
						}
					}
					else
					{
						checkTime2 = true;
						_btnMove.normalSprite = "img_UI_botten_01";
						_btnMove.pressedSprite = "img_UI_botten_02";
						_btnMove.hoverSprite = "img_UI_botten_02";
						var _sprClose = Util.CommonUtil.GetInstance().GetSprite(_sprites, "btn3_bg");
						_sprClose.spriteName = "img_UI_botten_01";
						
						_txtRemainMoveTime.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CITY_BTN_MOVE");
						
						// 사용자 도시면 이동을 막음
						if (_data.idx == UserDataManager.GetInstance().Player.GetECityId())
						{
							_btnMove.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					_btnMove.gameObject.SetActive(false);
				}
				
				break;
			
			case VWorldPopupType.PORT:
				// Conquest is hidden while the player owns a harbor; the other two port buttons
				// stay as they are.
				_btnPortCom.gameObject.SetActive(!UserDataManager.GetInstance().Player._ownHarbor);
				
				break;
		}
	}
	
	//===========================
	// Check
	//===========================
	
	private bool checkMove()
	{
		// During a cooldown only cities on page 1 pass, and these lead to the paid reset offer.
		// Other pages get an error popup.
		if (UserDataManager.GetInstance().Player.GetMigrationTime() > 0)
		{
			if (UserDataManager.GetInstance().City.GetCity(_data.idx).PageIndex == 1)
			{
				return true;
			}
			
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_70702"), string.Empty, null);
			return false;
		}
		
		//사용자 도시면 이동을 막음
		if (_data.idx == UserDataManager.GetInstance().Player.GetECityId())
		{
			return false;
		}
		
		// Without a cooldown, moving needs the city's NPC army cleared; this sets _bMove, which is
		// then returned.
		if (UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(_data.EBattleArmyID) == 1)
		{
			_bMove = true;
		}
		
		return _bMove;
	}
	
	private bool checkBattle()
	{
		return _bBattle;
	}
	
	private bool checkInvest()
	{
		// At 3 or more investments the click is refused, with a message built from the time
		// GetremainTimeDaily reports, formatted into the ERROR_70805_GL text.
		if (UserDataManager.GetInstance().Player.GetInvestmentCount() >= 3)
		{
			string timeMessage = Util.CommonUtil.GetInstance().ConvTimeSpan(
							GameTime.GetInstance().GetremainTimeDaily(5, 0, true), 
							"ERROR_70805_GL", 
							false 
							);
			
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, timeMessage, string.Empty, null);
			return false;
		}
		
		// A running investment cooldown refuses the click without a message.
		if (UserDataManager.GetInstance().Player.GetInvestmentRemainTime() > 0)
		{
			return false;
		}
		
		// Unity's bool conversion on an Object is false once the button is destroyed or missing,
		// so the click is refused then.
		return _btnInvest ? true : false;
	}
	
	/// <summary>
	/// True while the investment cooldown is above zero; OnTick uses it to choose between updating
	/// the countdown and restoring the button.
	/// </summary>
	private bool checkInvestTime(float delta)
	{
		if (UserDataManager.GetInstance().Player.GetInvestmentRemainTime() <= 0)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// True while the migration cooldown is above zero, used by OnTick the same way for the move
	/// button.
	/// </summary>
	private bool checkMoveTime(float delta)
	{
		if (UserDataManager.GetInstance().Player.GetMigrationTime() <= 0)
		{
			return false;
		}
		
		return true;
	}
}
