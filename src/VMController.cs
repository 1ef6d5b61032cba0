/*
 * Runs the main in-game screen. Awake finds and hides the shared popups, subscribes handlers to
 * the dispatcher singletons and tells the server the game has started. Start sets the tutorial
 * step from the player's level and opens the tutorial prompt or the start popup. Later, each
 * screen change swaps the one live scene object in GoScene, and popups open and close through
 * dispatcher events. The back key or right mouse button closes the top popup or steps back a
 * screen. When the app resumes from pause, every local countdown is wound down by the seconds
 * spent away.
 */
using UnityEngine;
using System;
using System.Collections;
using DataEnum;
using Util;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;
using Model.UserData;
using Model.GameData;
using EventDispatcher;

/// <summary>
/// Each popup field is looked up by object name in InitGameObject, so a value set in the Inspector
/// is replaced at load, except GoScene, GoVmCity and GoSeasonPopup.
/// </summary>
public class VMController : MonoBehaviour {
	public GameObject GoSolderPopup;
	public GameObject GoVmSmallPopup;

	public GameObject GoVmMsgPopup;
	public GameObject GoVMLargePopup;

	public GameObject GoVmCity;
	
	public GameObject GoAlarmPopup;

	public GameObject GoVmLoading;

	public GameObject GoInputMsgPopup;
	public GameObject GoVBattleReportPopup;

	public GameObject GoVmMainUI;
	public GameObject GoScene;
	public GameObject GoSeasonPopup;

	public GameObject GoTutorialPopup;
	/// <summary>
	/// Tutorial step read from GameConfig in Start and again on each City screen build. TutoStart
	/// passes it on, so it holds the value from before Start rewrote the config.
	/// </summary>
	private int _tutoIdx;
	public GameObject GoOptionPopup;
	public GameObject GoHelpPopup;

	//백버튼 누르면 종료 메시지
	private GameObject endPopup;

	/// <summary>
	/// Side-menu battle buttons. eventChk shows, hides or re-skins them, and their shared parent
	/// grid is repositioned after each change.
	/// </summary>
	private GameObject _areaBattle;
	private GameObject _eventBattle;
	private GameObject _worldBattle;
	private GameObject _guildBattle;
	private GameObject _autumnBattle;

	/// <summary>
	/// Only ever set to false here, in InitGameObject.
	/// </summary>
	private bool _isOpenBattleMapMovePopup;

	/// <summary>
	/// Value of Time.realtimeSinceStartup when the app was paused. The resume branch of
	/// OnApplicationPause subtracts it to get the seconds spent away.
	/// </summary>
	private float dTime = 0;

	private GameObject _porttestpanel;

	/// <summary>
	/// Callback target that only writes the received text to the Unity log.
	/// </summary>
	public void OnNativeExceptionReceivedFromSDK(string message){
		Debug.Log("SponsorPayExceptionMessage : " + message);
	}

	/// <summary>
	/// Order matters here. The popup references must be found before AddEvent wires handlers that
	/// use them, and the timers and game-start request run only after the screen is set up.
	/// </summary>
	void Awake(){
		
		string signUpType = UserDataManager.GetInstance().Player.GetOwnerPlayerID() + ":" + UserDataManager.GetInstance().SelectChannel;
		// The login connection object is destroyed, so from here on network access goes through
		// NetWorkManager and SMSendManager.
		UnityEngine.Object.Destroy(SmartFoxConnection_Login.getInstance().gameObject);
		// An AudioListener is added to this object so the sound managers created next have a
		// listener in the scene.
		gameObject.AddComponent<AudioListener>().enabled = true;
		// These GetInstance calls are made only to create the singletons early; their return
		// values are not used.
		EffectSoundManager.GetInstance();
		BGMSoundManager.GetInstance();
		UserDataManager.GetInstance();
		GameDataManager.GetInstance();

		InitGameObject();
		AddEvent();

		TimerController.GetInstance();
		HeroExpTimerController.GetInstance();
		TempItemTimerController.GetInstance();
		SeasonTimer.GetInstance();
		// Sends the game-start packet with the channel index the user picked at login.
		SMSendManager.GetInstance().SendPlayer.CsGameStart(UserDataManager.GetInstance().UserChannelIdx);
	}

	/// <summary>
	/// Unity's GameObject.Find returns only active objects. So each popup is found while it is
	/// still active and deactivated afterwards, and later code reaches it only through the stored
	/// field. SeasonPopup is found through transform.Find instead, which also searches inactive
	/// children of this object.
	/// </summary>
	private void InitGameObject(){
		GoVmSmallPopup = GameObject.Find("VMSmallPopup");
		GoVmMsgPopup = GameObject.Find("VMMsgPopup");
		GoVMLargePopup = GameObject.Find("VMLargePopup");
		GoAlarmPopup = GameObject.Find("VMAlarmPopup");
		GoVmLoading = GameObject.Find("VMLoading");
		GoInputMsgPopup = GameObject.Find("VMMsgInputPopup");
		GoVBattleReportPopup = GameObject.Find("VBattleReportPopup");
		GoVmMainUI = GameObject.Find("VMMainUI");
		GoSolderPopup = GameObject.Find("SoliderPopup");

		// The five side battle buttons. Each gets its caption from the language table, keyed
		// UI_RIGHTCENTER_TYPE_n.
		_areaBattle = GameObject.Find("VBtAreaBattle");
		_eventBattle = GameObject.Find("VBtEventBattle");
		_worldBattle = GameObject.Find("VBtWorldBattle");
		_guildBattle = GameObject.Find("VBtGuildBattle");
		_autumnBattle = GameObject.Find("VBtArousalBattle");

		_areaBattle.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_RIGHTCENTER_TYPE_7");
		_eventBattle.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_RIGHTCENTER_TYPE_1");
		_worldBattle.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_RIGHTCENTER_TYPE_6");
		_guildBattle.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_RIGHTCENTER_TYPE_3");
		_autumnBattle.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_RIGHTCENTER_TYPE_8");

		// transform.Find makes this a path relative to this controller, unlike the scene-wide name
		// lookups above.
		GoSeasonPopup = transform.Find("SeasonPopup").gameObject;

		//heroimg
		heroImgChk();

		//튜토리얼 팝업
		GoTutorialPopup = GameObject.Find("TutorialPopup");
		//배경 사이즈 변경
		GoTutorialPopup.transform.Find("Anchor/BackGround").localScale = new Vector3((GoTutorialPopup.transform.Find("Anchor/BackGround").localScale.x * ((float)Screen.width / (float)Screen.height / 1.5f)), GoTutorialPopup.transform.Find("Anchor/BackGround").localScale.y,GoTutorialPopup.transform.Find("Anchor/BackGround").localScale.z);
		//라벨 글자 길이 변경
		GoTutorialPopup.transform.Find("Anchor/TutorialLabel").GetComponent<UILabel>().lineWidth = GoTutorialPopup.transform.Find("Anchor/TutorialLabel").GetComponent<UILabel>().lineWidth + (int)(GoTutorialPopup.transform.Find("Anchor/TutorialLabel").GetComponent<UILabel>().lineWidth * ((float)Screen.width / (float)Screen.height - 1.5f));
		// The tutorial background above is widened by the aspect ratio divided by 1.5, and the
		// label's line width grows by the same excess. For 1920x1080 the ratio is about 1.778, so
		// the background scale x becomes about 1.185 and a 600 line width becomes 600 + (int)(600
		// × 0.278) = 766. At a 3:2 screen both stay unchanged.
		GoTutorialPopup.SetActive(false);

		//옵션 팝업
		GoOptionPopup = GameObject.Find("OptionPopup");
		// Deactivated right after lookup. OnOptionPopOpenEvent reaches it later through this
		// field.
		GoOptionPopup.SetActive(false);

		//헬프 팝업
		GoHelpPopup = GameObject.Find("HelpPopup");
		GoHelpPopup.SetActive(false);

		// The message, alarm, loading, input, report and soldier popups are hidden at startup.
		// Their own Open methods show them again when a dispatcher event arrives.
		GoVmMsgPopup.SetActive(false);

		GoAlarmPopup.SetActive(false);
		GoVmLoading.SetActive(false);
		GoInputMsgPopup.SetActive(false);
		GoVBattleReportPopup.SetActive(false);
		GoSolderPopup.SetActive(false);

		_isOpenBattleMapMovePopup = false;

		// Both top message labels start fully transparent. TopMessage treats alpha 0 as a first
		// click.
		GameObject.Find("ItemMessage").GetComponent<UILabel>().alpha = 0;
		GameObject.Find("GMMessage").GetComponent<UILabel>().alpha = 0;

		// Each player flag drives one battle button through eventChk: 1 and 0 pick one of two
		// icons and -1 hides it. The guild button is passed -1 and so is always hidden here.
		eventChk("event", UserDataManager.GetInstance().Player._eventFlg);
		eventChk("area", UserDataManager.GetInstance().Player._winterFlg);//겨울 이벤트
		eventChk("world", UserDataManager.GetInstance().Player._worldFlg);
		eventChk("autumn", UserDataManager.GetInstance().Player._autumnFlg);
		eventChk("guild", -1);

		// The bar-visit popup is built once from its prefab, placed at z -30 under this
		// controller, given its VBarVisitPopup component and left hidden. OnBarVisitOpen and
		// OnBarVisitClose then only toggle it.
		_barPopupGo = Instantiate(Resources.Load("Prefabs/Popup/MediumPopup/PupTap")) as GameObject;
		_barPopupGo.transform.parent = transform;
		_barPopupGo.transform.localPosition = new Vector3(0f, 0f, -30.0f);
		_barPopupGo.transform.localScale = new Vector3(1f, 1f, 1f);
		_barPopupGo.AddComponent<VBarVisitPopup>();
		_barPopupGo.SetActive(false);
	}

    /// <summary>
    /// Dispatches a click by the clicked object's name. "open" sends the harbor-open request and
    /// "start" the harbor-start request, both with argument 1. Any other name does nothing.
    /// </summary>
    private void OnClickEvent(GameObject go){

        if (go.name == "open")
        {
            SMSendManager.GetInstance().RequestHarborOpen(1);
        }

        if (go.name == "start")
        {
            SMSendManager.GetInstance().RequestHarborStart(1);
        }

	}

	/// <summary>
	/// Swaps the hero portrait for the player's tutorial character. The scene sprite is authored as
	/// 397, so for 396, 398 or 400 the "397" in its sprite name is replaced and its position (and,
	/// for 396, scale) is moved. 397 and any other value leave it untouched.
	/// </summary>
	private void heroImgChk(){
		int TU = UserDataManager.GetInstance().Player.GetTutorialChar();
		UISprite _uiSpr = GameObject.Find("Hero_397").GetComponent<UISprite>();

		if(TU == 396){
			_uiSpr.spriteName = _uiSpr.spriteName.Replace("397", TU.ToString());
			_uiSpr.gameObject.transform.localPosition = new Vector3(-340f, 7f, 0f);
			_uiSpr.gameObject.transform.localScale = new Vector3(281f, 309f, 1f);
		}else if(TU == 397){
		}else if(TU == 398){
			_uiSpr.spriteName = _uiSpr.spriteName.Replace("397", TU.ToString());
			_uiSpr.gameObject.transform.localPosition = new Vector3(-310f, 35f, 0f);
		}else if(TU == 400){
			_uiSpr.spriteName = _uiSpr.spriteName.Replace("397", TU.ToString());
			_uiSpr.gameObject.transform.localPosition = new Vector3(-310f, 35f, 0f);
		}
	}

    /// <summary>
    /// Maps player level to a tutorial step in GameConfig. Level 1 gives 1. Level 2 with a step
    /// under 99 gives 100000. Any level above 2 gives 111111. A level 2 player with a step of 99 or
    /// more keeps the stored value.
    /// </summary>
    void Start()
    {
		string signUpType = UserDataManager.GetInstance().LoginUserIdx + "";

        if (UserDataManager.GetInstance().Player.GetLevel() == 1)
        {
            GameConfig.GetInstance().Tutorial = 1;
        }
        else if (GameConfig.GetInstance().Tutorial < 99 && UserDataManager.GetInstance().Player.GetLevel() == 2)
        {
            GameConfig.GetInstance().Tutorial = 100000;
        }
        else if (UserDataManager.GetInstance().Player.GetLevel() > 2)
        {
            GameConfig.GetInstance().Tutorial = 111111;
        }

        // Marks the current screen as City before any tutorial or popup logic reads ScreenChange.
        GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.City;

        // 튜토리얼 시작
        _tutoIdx = GameConfig.GetInstance().Tutorial;

		// 튜토리얼이 남아 있으면...
        if (_tutoIdx > 0 && _tutoIdx < 99)
        {
            // The stored step moves to 100000 before the prompt is shown, so declining the prompt
            // does not bring it back on the next start. TutoStart sets it back to 1 if the player
            // accepts.
            GameConfig.GetInstance().Tutorial = 100000;
            string msg = GameDataManager.GetInstance().GetLang("Messege_tutorial_option");
			// Type 2 message popup. Its OK callback is TutoStart, which starts the tutorial.
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (2, msg, string.Empty, TutoStart);
        }
        else
        {
			// With no tutorial pending, the social-account popup flow runs instead.
			startPopup();
        }
		// Opens help popup type 0 on every start, tutorial or not.
		PopupEventDispatcher.GetInstance().OpenHelpPopClickAction(0);


		// 튜토리얼 깜빡임 생성

		if(_tutoIdx % 10000 < 999 && _tutoIdx > 99999){
			// The blinking hint on the battle button is shown when the step is above 99999 and its
			// last four digits are below 999. For 100000, 0 < 999 shows it. For 111111, 1111
			// fails, and a level 1 player's step of 1 fails the first test. Only the child parts
			// named 2, 4 and the rest not listed stay visible.
			GameObject tuto = Instantiate(Resources.Load("Prefabs/Effect/tutoani04")) as GameObject;
			tuto.transform.parent = GameObject.Find("VBtBattle").transform;
			tuto.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			tuto.transform.localPosition = new Vector3(-7f, -4f, 7f);
			tuto.transform.Find("1").gameObject.SetActive(false);
			tuto.transform.Find("3").gameObject.SetActive(false);
			tuto.transform.Find("5").gameObject.SetActive(false);
			tuto.transform.Find("6").gameObject.SetActive(false);
			tuto.transform.Find("Point").gameObject.SetActive(false);
		}

		// A second hint is placed on the coin display only for exactly 100000, so a level 2 player
		// restarting the tutorial sees both hints.
		if(_tutoIdx == 100000){
			GameObject tuto = Instantiate(Resources.Load("Prefabs/Effect/tutoani04")) as GameObject;
			tuto.transform.parent = GameObject.Find("VCoin").transform;
			tuto.transform.localScale = new Vector3(1f, 1f, 1f);
			tuto.transform.localPosition = new Vector3(0f, 0f, 2f);
			tuto.transform.Find("Point").gameObject.SetActive(false);
		}

		// 팝업창 사이즈 조정
		GoVMLargePopup.transform.Find("backgroundimg").localScale = new Vector3((float)Screen.width / (float)Screen.height / 1.5f,1f,1f);

		// The large popup's background is scaled by the aspect ratio over 1.5 on the line above,
		// then at most one pending timed-event message is shown.
		OutputTimeEventMsg();
    }

	/// <summary>
	/// OK callback of the tutorial prompt. It rebuilds the city with only the tutorial building set
	/// and hides the season popup so it cannot cover the tutorial. It then opens the tutorial popup
	/// at the step captured in Start, which is 1 for a new player.
	/// </summary>
	void TutoStart() {
		Config.isTutorial = true;
		GameConfig.GetInstance().Tutorial = 1;
        GoScene.GetComponent<VMCity>().InitBuilding((int)BuildingCode.BUILDING_CODE_TUTORIAL);
		GoSeasonPopup.SetActive(false);

		UIEventDispatcher.GetInstance().OpenTutoPopClickAction(_tutoIdx);
	}

	/// <summary>
	/// Shows one queued timed-event message per call. Pop removes it from the player's list whether
	/// or not it is shown. An empty string is dropped silently, and a null or empty list returns at
	/// once.
	/// </summary>
	public void OutputTimeEventMsg(){
		if(UserDataManager.GetInstance().Player.GetTimeEventMsgList() == null){
			return;
		}else if(UserDataManager.GetInstance().Player.GetTimeEventMsgList().Count == 0){
			return;
		}
		string _msg = UserDataManager.GetInstance().Player.GetTimeEventMsgList().Pop();
		// The message text fills the {1} slot of the TIMEEVENTMESSAGE language string.
		if(_msg.Length > 0){
			string msgString = GameDataManager.GetInstance().GetLang("TIMEEVENTMESSAGE").Replace("{1}", _msg);
			string titleString = GameDataManager.GetInstance().GetLang("TIMEEVENTTITLE");

			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msgString, titleString);
		}
	}

    /// <summary>
    /// When the player has stored package data, the purchase popup is built from the gdPoint passed
    /// in, not from the stored value. Otherwise any pending reward list is shown as a message.
    /// </summary>
    public void OpenEventPackageItemPopup(VoGdPoint gdPoint)
    {
        VoGdPoint _gdPoint = UserDataManager.GetInstance().Player._eventPackageData;

        if (_gdPoint != null)
        {
            CreatePackagePopupObj(gdPoint);
        }
        else
        {
            OpenPackageRewardPopup();
        }
    }

    private GameObject _eventPackageItemPopup;
    /// <summary>
    /// Each call instantiates a new purchase popup at z -25 and overwrites the field.
    /// CloseEventPackagePopup destroys whichever instance the field last held.
    /// </summary>
    public void CreatePackagePopupObj(VoGdPoint pointData)
    {
        _eventPackageItemPopup = Instantiate(Resources.Load("Prefabs/login/EverydayPurchasePopup")) as GameObject;
        _eventPackageItemPopup.transform.parent = transform;
        _eventPackageItemPopup.transform.localPosition = new Vector3(0.0f, 0.0f, -25.0f);
        _eventPackageItemPopup.transform.localScale = new Vector3(1f, 1f, 1f);
        _eventPackageItemPopup.GetComponent<VEverydayPurchasePopup>().SetPointData(pointData);
    }

    /// <summary>
    /// Turns the pending reward lists in UserDataManager into one comma-separated line and shows it
    /// in an OK popup. The id, type and count arrays are read as parallel arrays indexed together,
    /// and their length comes from the id array. Types other than parts, time and treasure items
    /// are skipped without text.
    /// </summary>
    public void OpenPackageRewardPopup()
    {
        // A null type list means no reward is pending. Clearing the lists below is what makes a
        // second call return here.
        if (UserDataManager.GetInstance().GetItemListType == null)
            return;

        string _msg = string.Empty;
        string _title = string.Empty;

        int[] _getItemId = UserDataManager.GetInstance().GetItemListId;
        int[] _getItemType = UserDataManager.GetInstance().GetItemListType;
        int[] _getItemCount = UserDataManager.GetInstance().GetItemListCount;

        for (int i = 0; i < _getItemId.Length; ++i)
        {
            if (_getItemType[i] == (int)Enums.ItemType.PartsItem)
            {
                // A separator goes in once some text exists, so the first item has no leading
                // comma.
                if (_msg.Length > 1)
                    _msg += ", ";

                VoGdPartsItem _item = GameDataManager.GetInstance().GetPartItemData(_getItemId[i]);
                // The grade colour code opens an NGUI colour span and "[-]" closes it, so only the
                // item name is tinted. The count fills the {1} slot of BattleResultNumber.
                _msg += Util.CommonUtil.GetInstance().GetItemGradeColer(_item.EGradeID) + GameDataManager.GetInstance().GetLang(_item.Name) + "[-] " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _getItemCount[i].ToString());
            }
            else if (_getItemType[i] == (int)Enums.ItemType.TimeItem)
            {
                if (_msg.Length > 1)
                    _msg += ", ";

                VoGdNormalItem _item = GameDataManager.GetInstance().GetNormalItemData(_getItemId[i]);
                _msg += GameDataManager.GetInstance().GetLang(_item.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _getItemCount[i].ToString());
            }
            else if (_getItemType[i] == (int)Enums.ItemType.TreasureItem)
            {
                if (_msg.Length > 1)
                    _msg += ", ";

                VoGdTreasureBoxItem _item = GameDataManager.GetInstance().GetTreasureBoxItemIData(_getItemId[i]);
                _msg += GameDataManager.GetInstance().GetLang(_item.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _getItemCount[i].ToString());
            }

        }

        // The lists are cleared before the popup opens, so the same rewards are not listed again.
        UserDataManager.GetInstance().GetItemListId = null;
        UserDataManager.GetInstance().GetItemListType = null;
        UserDataManager.GetInstance().GetItemListCount = null;

        _title = GameDataManager.GetInstance().GetLang("UI_EverydayPurchasePopup_Title");
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _msg, _title);
    }

    /// <summary>
    /// Safe to call when nothing is open. It returns on a null field and nulls the field after
    /// destroying the popup.
    /// </summary>
    public void CloseEventPackagePopup()
    {
        if (_eventPackageItemPopup == null)
            return;

        Destroy(_eventPackageItemPopup);
        _eventPackageItemPopup = null;
    }

	/// <summary>
	/// Every subscription here has a matching removal in RemoveEvent, which OnDestroy calls. Adding
	/// a handler here without removing it there leaves the singleton dispatcher calling into a
	/// destroyed controller.
	/// </summary>
	void AddEvent()
	{
		PopupEventDispatcher.GetInstance().OpenSmallPopEvent += OnSPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseSmallPopEvent += OnSPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenMsgPopupEvent += OnMsgPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseMsgPopupEvent += OnMsgPopCloseEvent;
		
		PopupEventDispatcher.GetInstance().OpenLargePopEvent += OnLargePopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseLargePopEvent += OnLargePopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenAlarmPopEvent += OnOpenAlarmPopEvent;
		PopupEventDispatcher.GetInstance().CloseAlarmPopEvent += OnCloseAlarmPopEvent;

		PopupEventDispatcher.GetInstance().OpenBReportPopEvent += OnOpenBReportPopEvent;
		PopupEventDispatcher.GetInstance().CloseBReportPopEvent += OnCloseBReportPopEvent;

		NetworkEventDispatcher.GetInstance().LoadingOpenEvent += OnOpenLoadingEvent;
		NetworkEventDispatcher.GetInstance().LoadingCloseEvent += OnCloseLoadingEvent;
		
		UIEventDispatcher.GetInstance().ChangeScreenEvent += OnChangeScreenEvent;

		UIEventDispatcher.GetInstance().OpenTutoPopEvent += OnTutoPopOpenEvent;
		UIEventDispatcher.GetInstance().CloseTutoPopEvent += OnTutoPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenOptionPopEvent += OnOptionPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseOptionPopEvent += OnOptionPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenHelpPopEvent += OnHelpPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseHelpPopEvent += OnHelpPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenInputMsgPopupEvent += OnOpenInputMsgPopup;
		PopupEventDispatcher.GetInstance().CloseInputMsgPopupEvent += OnCloseMsgInputPopup;

		ColonyEventDispatcher.GetInstance().OnReciveColonyInfor += OnReciveColonyInforData;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleJoin += OnReceiveEventBattleJoin;

		UIEventDispatcher.GetInstance().OnShowLoadChangeScene += OnChangeScene;

		PopupEventDispatcher.GetInstance().OpenSolderPoupEvent += OnOpenSolderPoupEvent;
		PopupEventDispatcher.GetInstance().CloseSolderPoupEvent += OnCloseSolderPoupEvent;

		MailEventDispatcher.GetInstance().OnReplayMail += OnChangeLargePopup;
		ArenaEventDispatcher.GetInstance().OnColosseumBattle += OnChangeLargePopup;

		BarVisitEventDispatcher.GetInstance().OpenBarVisitPopupEvent += OnBarVisitOpen;
		BarVisitEventDispatcher.GetInstance().CloseBarVisitPopupEvent += OnBarVisitClose;

		PopupEventDispatcher.GetInstance().OpenEventPackageItemPopupEvent += OpenEventPackageItemPopup;
		PopupEventDispatcher.GetInstance().CloseEventPackageItemPopupEvent += CloseEventPackagePopup;
	}

	/// <summary>
	/// Destroys the current screen object, if any, and forgets it so the next screen can take its
	/// place. Unity's Destroy takes effect at the end of the frame.
	/// </summary>
	private void ClearViewManager(){
		if(GoScene != null){
			Destroy(GoScene);
			GoScene = null;
		}
	}

	/// <summary>
	/// Reactivates the pre-built bar popup if it is hidden and reinitialises its content on each
	/// open.
	/// </summary>
	public void OnBarVisitOpen(){
		if (_barPopupGo != null) {
			if (!_barPopupGo.activeInHierarchy) {
				_barPopupGo.SetActive (true);
			}
		}

		_barPopupGo.GetComponent<VBarVisitPopup> ().InitPopup ();
	}

	/// <summary>
	/// Hides the bar popup only if it exists and is currently active.
	/// </summary>
	public void OnBarVisitClose(){
		if(_barPopupGo != null){
			if(_barPopupGo.activeInHierarchy){
				_barPopupGo.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only the summer battle event needs a server round trip before showing. The join request is
	/// sent here, and OnReceiveEventBattleJoin sets ScreenChange when the reply arrives. Other
	/// indexes are ignored.
	/// </summary>
	public void OnChangeScene(int idx)
	{
		if ((int)Enums.ScType.SummerBattleEvent == idx)
		{
			SMSendManager.GetInstance().RequestSEventJoin();
		}
	}

	/// <summary>
	/// Builds the screen for idx. Transient popups are hidden and the main UI is shown, then the
	/// matching branch picks background music, destroys the previous GoScene and instantiates the
	/// new screen prefab as a child of this controller. An idx that matches no branch keeps the old
	/// scene but still hides the popups.
	/// </summary>
	void OnChangeScreenEvent(int idx)
	{
		GoVmMsgPopup.SetActive(false);
		GoAlarmPopup.SetActive(false);
		GoVmLoading.SetActive(false);
		GoVBattleReportPopup.SetActive(false);

		GoVmMainUI.gameObject.SetActive(true);

		// The area map opens on the stored area index and map page from UserDataManager.
		if ((int)Enums.ScType.Local == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();

			GoScene = Instantiate(Resources.Load("Prefabs/Area/VMArea")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			GoScene.GetComponent<VMArea>()._cityId	= UserDataManager.GetInstance().currentArerIndex;
			GoScene.GetComponent<VMArea>().ShowMapPageIndex(UserDataManager.GetInstance().currentAreaPageIndex);
			ChangeSceneEffect(GoScene);
		}
		else if ((int)Enums.ScType.World == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/world/VMWorld")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			VoGdCity _city =  GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
			// The world map is offset to the camera coordinates of the player's city, so the view
			// starts centred there.
			GoScene.transform.localPosition = new Vector3(_city.camX , _city.camY , 0f);
			ChangeSceneEffect(GoScene);
		}
		else if ((int)Enums.ScType.City == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/VMCity")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			GoScene.GetComponent<VMCity>().InitBuilding((int)BuildingCode.BUILDING_CODE_ALL);

			// The step is re-read here because it may have changed since Start.
			_tutoIdx = GameConfig.GetInstance().Tutorial;
			// 튜토리얼 훈련소 배경
			if(_tutoIdx % 100 < 9 && _tutoIdx > 99999 && GameObject.Find ("VBuild2-1") && _tutoIdx != 1){

				// The training-yard overlay is added when the step is above 99999, not 1, has last
				// two digits under 9 and the VBuild2-1 object exists. For 100000, 0 < 9 adds it.
				// For 100010, 10 fails.
				GameObject Bg1 = Instantiate(Resources.Load("Prefabs/Area/TutoBuilding1")) as GameObject;
				Bg1.transform.parent = GameObject.Find("VBuild2-1").transform;
				Bg1.transform.localPosition = new Vector3(0f, 0f, -1f);
				Bg1.transform.localScale = new Vector3(330f, 330f, 1f);
			}

			// The second overlay on VBuild7 needs the last digit to be 0. 100000 passes and 111111
			// does not.
			if(_tutoIdx % 10 == 0 && _tutoIdx > 99999 && GameObject.Find ("VBuild7") && _tutoIdx != 1){
				GameObject Bg = Instantiate(Resources.Load("Prefabs/Area/TutoBuilding2")) as GameObject;
				Bg.transform.parent = GameObject.Find("VBuild7").transform;
				Bg.transform.localPosition = new Vector3(-3f, 0f, -1f);
				Bg.transform.localScale = new Vector3(330f, 330f, 1f);
			}
		}
		else if((int)Enums.ScType.Battle == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/Battle/VMBattleMap")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			ChangeSceneEffect(GoScene);	
		}
		else if((int)Enums.ScType.SingleBattlePlay == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			// Battle play screens take the whole view, so the main UI and the small popup are
			// switched off.
			GoVmMainUI.gameObject.SetActive(false);
			GoVmSmallPopup.gameObject.SetActive(false);

			// The four play modes share the VMBattlePlay prefab and differ only by the component
			// added. backKeyEvt finds the instance by its "VMBattlePlay(Clone)" name, so the
			// prefab name and these component types must stay in step with it.
			GoScene = Instantiate(Resources.Load("Prefabs/Battle/BattleScene/VMBattlePlay")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,-20f);
			GoScene.AddComponent<VSingleBattle>();
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.NPCMultyBattlePlay == idx)
		{
			UIEventDispatcher.GetInstance().OnWebviewDestroyAction();

			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoVmMainUI.gameObject.SetActive(false);
			GoVmSmallPopup.gameObject.SetActive(false);

			GoScene = Instantiate(Resources.Load("Prefabs/Battle/BattleScene/VMBattlePlay")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,-20f);
			GoScene.AddComponent<VNPCMultiBattle>();
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.HarborBattleWaitting == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoVmMainUI.gameObject.SetActive(false);
			GoVmSmallPopup.gameObject.SetActive(false);

			GoScene = Instantiate(Resources.Load("Prefabs/Battle/BattleScene/VMBattlePlay")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,-3f);
			// The harbor waiting and start screens sit at z -3 and -40 and skip ChangeSceneEffect,
			// unlike the other battle screens.
			GoScene.AddComponent<VGuildBattleWaitting>();
		}
		else if((int)Enums.ScType.HarborBattleStart == idx)
		{
			UIEventDispatcher.GetInstance().OnWebviewDestroyAction();

			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoVmMainUI.gameObject.SetActive(false);
			GoVmSmallPopup.gameObject.SetActive(false);

			GoScene = Instantiate(Resources.Load("Prefabs/Battle/BattleScene/VMBattlePlay")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,-40f);
			GoScene.AddComponent<VGuildBattleStart>();
		}
		else if((int)Enums.ScType.FarmProductMap == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/Area/VMResourceProductMap")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			// Farm and mine share one map prefab. SetData gets 1 for farms and 0 for mines.
			GoScene.GetComponent<VResProductMap>().SetData(1);
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.MineProductMap == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/Area/VMResourceProductMap")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			GoScene.GetComponent<VResProductMap>().SetData(0);
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.Colony == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/Colony/Colony")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			GoScene.GetComponent<VMColony>().Init();
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.ColonyList == idx)
		{
			BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.CITY);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/Colony/ColonyList")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,-12f);
			// The colony list opens on the colony id stored in UserDataManager.
			GoScene.GetComponent<VMColonyList>().Init(UserDataManager.GetInstance().currentColonyId);
			ChangeSceneEffect(GoScene);
		}
		else if((int)Enums.ScType.SummerBattleEvent == idx)
		{
            BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);
			ClearViewManager();
			GoScene = Instantiate(Resources.Load("Prefabs/EventBattle/EventBattle")) as GameObject;
			GoScene.transform.parent = transform;
			GoScene.transform.localScale = new Vector3(1f, 1f, 1f);
			GoScene.transform.localPosition = new Vector3(0f ,0f ,0f);
			GoScene.GetComponent<VMEventBattle>().Init();
			ChangeSceneEffect(GoScene);
		}

        // After any screen change the right-side panel recounts quests, if that panel exists.
        if (GameObject.Find("VMMainUI/UIRight") != null)
        {
            GameObject.Find("VMMainUI/UIRight").GetComponent<VUIRight>().questCnt();
        }
	}

	private void ChangeSceneEffect(GameObject go){
	}

	/// <summary>
	/// Handler for the colony-info reply. It writes the Colony screen index into ScreenChange.
	/// </summary>
	public void OnReciveColonyInforData(){
		GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.Colony;	
	}

	/// <summary>
	/// Handler for the event-battle join reply sent by OnChangeScene. It writes the summer event
	/// screen index into ScreenChange.
	/// </summary>
	public void OnReceiveEventBattleJoin()
	{
		GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.SummerBattleEvent;
	}

	void OnOpenBReportPopEvent(List<VoUdBattleReplayInfo> list)
	{
		GoVBattleReportPopup.GetComponent<VBattleReportPopup>().Open(list);
	}

	void OnCloseBReportPopEvent()
	{
		GoVBattleReportPopup.GetComponent<VBattleReportPopup>().Close();
	}

	void OnOpenLoadingEvent()
	{
		GoVmLoading.GetComponent<VMLoading>().OpenLoading();
	}

	void OnCloseLoadingEvent()
	{
		GoVmLoading.GetComponent<VMLoading>().CloseLoading();
	}

	void OnOpenAlarmPopEvent(string msg, bool flg = false)
	{
		GoAlarmPopup.GetComponent<VMAlarmPopup>().AlarmPopupOpen(msg, flg);
	}

	void OnCloseAlarmPopEvent()
	{
		GoAlarmPopup.GetComponent<VMAlarmPopup>().AlarmPopupClose();

	}

	/// <summary>
	/// Opening a large popup also closes the small popup. It stays open for the MY_INFO popup, or
	/// whenever the current screen is the summer battle event.
	/// </summary>
	void OnLargePopOpenEvent(int idx)
	{
		GoVMLargePopup.GetComponent<VMLargePopup>().OpenLargePopup(idx);

		if (GameDataManager.GetInstance().ScreenChange == (int)Enums.ScType.SummerBattleEvent) return;

		if (idx !=  Enums.LARGE_POPUP_EVENT.MY_INFO)
			OnSPopCloseEvent();
	}

	void OnLargePopCloseEvent()
	{
		GoVMLargePopup.GetComponent<VMLargePopup>().CloseLargePopup();
	}

	/// <summary>
	/// The popup is opened first, then given its callback, button type, message and title. func
	/// runs from the popup's own OK handling.
	/// </summary>
	void OnMsgPopOpenEvent(int type, string msg, string title , PopupEventDispatcher.OnClickOK func)
	{
		GoVmMsgPopup.GetComponent<VMMsgPopup>().OpenMsgPopup();
		GoVmMsgPopup.GetComponent<VMMsgPopup>().CallBackFunc = func;
		GoVmMsgPopup.GetComponent<VMMsgPopup>().SetButtonType( type );
		GoVmMsgPopup.GetComponent<VMMsgPopup>().SetMessage( msg );
		GoVmMsgPopup.GetComponent<VMMsgPopup>().SetTitle( title );
	}

	void OnMsgPopCloseEvent()
	{
		GoVmMsgPopup.GetComponent<VMMsgPopup>().CloseMsgPopup();
	}

	void OnSPopOpenEvent()
	{
		GoVmSmallPopup.GetComponent<VMSmallPopup>().OpenSmallPopup();
	}

	void OnSPopCloseEvent()
	{
		GoVmSmallPopup.GetComponent<VMSmallPopup>().CloseSmallPopup();
	}

	/// <summary>
	/// The input popup is opened and then filled. onclick receives the text the user enters.
	/// </summary>
	void OnOpenInputMsgPopup(string title, string msg, PopupEventDispatcher.OnClickOKWithMsg onclick)
	{
		VInputMsgPopup popupInfo = GoInputMsgPopup.GetComponent<VInputMsgPopup>();
		popupInfo.OpenMsgPopup();
		popupInfo.SetTitle(title);
		popupInfo.SetMsg(msg);
		popupInfo.CallBackFunc = onclick;
	}

	/// <summary>
	/// Closes the input popup only when it exists and is itself active, so an extra close event
	/// does nothing.
	/// </summary>
	void OnCloseMsgInputPopup()
	{
		if (GoInputMsgPopup != null)
		{
			if (GoInputMsgPopup.activeSelf)
				GoInputMsgPopup.GetComponent<VInputMsgPopup>().CloseMsgPopup();
		}
	}

	/// <summary>
	/// Mirror of AddEvent, called from OnDestroy.
	/// </summary>
	void RemoveEvent()
	{
		PopupEventDispatcher.GetInstance().OpenSmallPopEvent -= OnSPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseSmallPopEvent -= OnSPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenMsgPopupEvent -= OnMsgPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseMsgPopupEvent -= OnMsgPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenLargePopEvent -= OnLargePopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseLargePopEvent -= OnLargePopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenAlarmPopEvent -= OnOpenAlarmPopEvent;
		PopupEventDispatcher.GetInstance().CloseAlarmPopEvent -= OnCloseAlarmPopEvent;

		PopupEventDispatcher.GetInstance().OpenBReportPopEvent -= OnOpenBReportPopEvent;
		PopupEventDispatcher.GetInstance().CloseBReportPopEvent -= OnCloseBReportPopEvent;

		NetworkEventDispatcher.GetInstance().LoadingOpenEvent -= OnOpenLoadingEvent;
		NetworkEventDispatcher.GetInstance().LoadingCloseEvent -= OnCloseLoadingEvent;

		UIEventDispatcher.GetInstance().ChangeScreenEvent -= OnChangeScreenEvent;

		UIEventDispatcher.GetInstance().OpenTutoPopEvent -= OnTutoPopOpenEvent;
		UIEventDispatcher.GetInstance().CloseTutoPopEvent -= OnTutoPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenOptionPopEvent -= OnOptionPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseOptionPopEvent -= OnOptionPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenHelpPopEvent -= OnHelpPopOpenEvent;
		PopupEventDispatcher.GetInstance().CloseHelpPopEvent -= OnHelpPopCloseEvent;

		PopupEventDispatcher.GetInstance().OpenInputMsgPopupEvent -= OnOpenInputMsgPopup;
		PopupEventDispatcher.GetInstance().CloseInputMsgPopupEvent -= OnCloseMsgInputPopup;

		ColonyEventDispatcher.GetInstance().OnReciveColonyInfor -= OnReciveColonyInforData;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleJoin -= OnReceiveEventBattleJoin;

		UIEventDispatcher.GetInstance().OnShowLoadChangeScene -= OnChangeScene;

		PopupEventDispatcher.GetInstance().OpenSolderPoupEvent -= OnOpenSolderPoupEvent;
		PopupEventDispatcher.GetInstance().CloseSolderPoupEvent -= OnCloseSolderPoupEvent;

		MailEventDispatcher.GetInstance().OnReplayMail -= OnChangeLargePopup;
		ArenaEventDispatcher.GetInstance().OnColosseumBattle -= OnChangeLargePopup;

		BarVisitEventDispatcher.GetInstance().OpenBarVisitPopupEvent -= OnBarVisitOpen;
		BarVisitEventDispatcher.GetInstance().CloseBarVisitPopupEvent -= OnBarVisitClose;

        PopupEventDispatcher.GetInstance().OpenEventPackageItemPopupEvent -= OpenEventPackageItemPopup;
        PopupEventDispatcher.GetInstance().CloseEventPackageItemPopupEvent -= CloseEventPackagePopup;
	}

	/// <summary>
	/// Back handling runs in priority order. An active tutorial collider sends the key to the
	/// tutorial. An active loading screen swallows it. A battle play screen gets its own handler.
	/// An open popup from PopupList is hidden. Otherwise the screen steps back.
	/// </summary>
	void backKeyEvt(){
		
		if (GameObject.Find("tutoBoxCollider")) {
			GoTutorialPopup.GetComponent<TutorialPopup>().OnClickBackKey();
			return;
		}

		// Back presses are ignored while loading, so a screen change cannot start during a network
		// wait.
		if(GoVmLoading.GetComponent<VMLoading>().IsLoading()){
			return;
		}

		switch(GameDataManager.GetInstance().ScreenChange){
			case (int)Enums.ScType.SingleBattlePlay:
				transform.Find("VMBattlePlay(Clone)").GetComponent<VSingleBattle>().BackKeyEvent();
				return;
			case (int)Enums.ScType.NPCMultyBattlePlay:
				transform.Find("VMBattlePlay(Clone)").GetComponent<VNPCMultiBattle>().BackKeyEvent();
				return;
			case (int)Enums.ScType.HarborBattleWaitting:
				transform.Find("VMBattlePlay(Clone)").GetComponent<VGuildBattleWaitting>().BackKeyEvent();
				return;
			case (int)Enums.ScType.HarborBattleStart:
				transform.Find("VMBattlePlay(Clone)").GetComponent<VGuildBattleStart>().BackKeyEvent();
				return;
		}

		//팝업 닫기
		int _cnt = UIEventDispatcher.GetInstance().PopupList.Count;
		// Only the most recently added popup in PopupList is hidden per press.
		if(_cnt > 0){
			UIEventDispatcher.GetInstance().PopupList[_cnt - 1].SetActive(false);
		}else{
			//씬 이동
			switch(GameDataManager.GetInstance().ScreenChange){
				// On the City screen, back toggles the exit confirmation instead of changing
				// screens.
				case (int)Enums.ScType.City:
					endPopupOpen();
					break;
				case (int)Enums.ScType.ColonyList:
					GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.Colony;
					break;
				case (int)Enums.ScType.Local:
					// From the area map, back goes to City only if the previous screen was City,
					// resetting the footer's city flag. From anywhere else it goes to the World
					// map.
					if(GameDataManager.GetInstance().OldScreenIndex != (int)Enums.ScType.City){
						GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.World;
					}else{
						GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.City;
						transform.Find("VMMainUI/UIFooter").GetComponent<VUIFooter>().SetCityFlagInit();
					}
					break;
				default:
					GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.City;
					transform.Find("VMMainUI/UIFooter").GetComponent<VUIFooter>().SetCityFlagInit();
					break;
			}
		}

	}

	/// <summary>
	/// The first call builds the exit popup at z -175 and marks it open. Later calls toggle the
	/// shared endPopOpened flag and match the popup's visibility to it, so repeated back presses
	/// show and hide it in turn.
	/// </summary>
	void endPopupOpen(){
		if(endPopup != null){
			UIEventDispatcher.GetInstance().endPopOpened = !UIEventDispatcher.GetInstance().endPopOpened;
			endPopup.SetActive(UIEventDispatcher.GetInstance().endPopOpened);
		}else{
			endPopup = Instantiate(Resources.Load("Prefabs/Popup/SysPopup/EndMsgPopup")) as GameObject;
			endPopup.transform.parent = transform;
			endPopup.transform.localScale = new Vector3(1f, 1f, 1f);
			endPopup.transform.localPosition = new Vector3(0, 0, -175f);
			endPopup.GetComponent<EndMsgPopup>().SetType(true);

			UIEventDispatcher.GetInstance().endPopOpened = true;
		}
	}


	/// <summary>
	/// Escape is the Android back key, so Android uses it and every other platform uses the right
	/// mouse button for the same back action.
	/// </summary>
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown (KeyCode.Escape)) {
				backKeyEvt();
			}
		}else{
			if (Input.GetMouseButtonDown (1)) {
				backKeyEvt();
			}
		}
	}



	/// <summary>
	/// Drops two references and unsubscribes all dispatcher handlers.
	/// </summary>
	void OnDestroy()
	{
		GoVmSmallPopup = null;
		GoVmCity = null;
		RemoveEvent();
	}


	/// <summary>
	/// Mail replay and colosseum battle events call this to show or hide the large popup directly,
	/// without going through its open and close methods.
	/// </summary>
	void OnChangeLargePopup(bool active)
	{
		GoVMLargePopup.SetActive(active);
	}

	void OnOpenSolderPoupEvent()
	{
		GoSolderPopup.SetActive(true);
		GoSolderPopup.GetComponent<VMSolderPopup>().InitSolderPopup();
	}

	void OnCloseSolderPoupEvent()
	{
		GoSolderPopup.SetActive(false);
	}

	void OnTutoPopOpenEvent(int idx){
		GoTutorialPopup.GetComponent<TutorialPopup>().OpenTutoPop(idx);
	}


	void OnTutoPopCloseEvent(){
		GoTutorialPopup.GetComponent<TutorialPopup>().CloseTutoPop();
	}

	void OnOptionPopOpenEvent(){
		GoOptionPopup.GetComponent<VOptionPopup>().OpenOptionPop();
	}

	void OnOptionPopCloseEvent(){
		GoOptionPopup.GetComponent<VOptionPopup>().CloseOptionPop();
	}

	void OnHelpPopOpenEvent(int type){
		GoHelpPopup.GetComponent<VHelpPopup>().OpenHelpPop(type);
	}

	void OnHelpPopCloseEvent(){
		GoHelpPopup.GetComponent<VHelpPopup>().CloseHelpPop();
	}

	/// <summary>
	/// Disconnects the socket client if it is connected, clears NetWorkManager's reference, then
	/// quits through endChk.
	/// </summary>
	public void appEnd(){
		if(NetWorkManager.GetInstance.smartFox != null){
			if(NetWorkManager.GetInstance.smartFox.IsConnected){
				NetWorkManager.GetInstance.smartFox.Disconnect();
			}
			NetWorkManager.GetInstance.smartFox = null;
		}
		StartCoroutine(endChk());
	}

	/// <summary>
	/// Waits half a second before unbinding the in-app billing service and quitting.
	/// </summary>
	IEnumerator endChk(){
		yield return new WaitForSeconds(0.5f);
		GoogleIAB.unbindService();
		Application.Quit();
	}

	float Temptime;

	/// <summary>
	/// On pause the real time is stored. On resume, Temptime is the seconds spent away. A lost
	/// connection, or an absence over 900 seconds (15 minutes), shows the disconnection message
	/// with appEnd as its OK callback and skips all timer updates. Otherwise each local timer is
	/// wound down so the client matches the time that passed while suspended.
	/// </summary>
	public void OnApplicationPause(bool paused)
	{
		if(paused)
		{
			dTime = Time.realtimeSinceStartup;
		}
		else
		{
			Temptime = Time.realtimeSinceStartup - dTime;

			if(!NetWorkManager.GetInstance.smartFox.IsConnected)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_UI_SERVER_DISCONNECTION_MSG, string.Empty, appEnd);
				return;
			}
			else if(Temptime > 900)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_UI_SERVER_DISCONNECTION_MSG, string.Empty, appEnd);
				return;
			}
			else
			{
				int _time = 0;
				float _time2 = 0;
				// Only heroes returned by GetTrainHero whose training type is not NONE are
				// advanced.
				List<VoUdHero> _activeHeroList = UserDataManager.GetInstance().Hero.GetTrainHero();

				foreach (VoUdHero __arrydata in _activeHeroList)
                {
					if(__arrydata.ETrainingTypeID == (int)DefaultTrainingValue.NONE)
					{
						continue;
					}

					// Finished training goes through TimerController's reset. Unfinished training
					// keeps its remaining time and gains one minute's exp for each whole elapsed
					// minute. For 150 s away, (int)(150 / 60) = 2 ticks of GetPerMinuteExp are
					// added before the level-up check.
					_time = __arrydata.RemainTime - (int)Temptime;
					
					if (_time <= 0)
					{
						TimerController.GetInstance().InitHeroTrainingState(__arrydata);

					}
					else
					{
						__arrydata.RemainTime = _time;
						int tempCount = (int)(Temptime / 60);
						for(int i = 0; i < tempCount;i++)
						{
							int temp = HeroExpTimerController.GetInstance().GetPerMinuteExp(__arrydata);
							__arrydata.Exp += temp;
						}

						HeroExpTimerController.GetInstance().LevelUpCheck(__arrydata);
					}
				}

				// Harbor time is reduced by the whole elapsed seconds with no clamping at this
				// point.
				UserDataManager.GetInstance().Harbor.remaintime = UserDataManager.GetInstance().Harbor.remaintime - (int)Temptime;

				// The float bound makes the season timer update run ceil(Temptime) times. For 2.3
				// s away it runs at i = 0, 1, 2, so three times, once per elapsed second rounded
				// up.
				for(int i = 0; i < Temptime; i++){
					SeasonTimer.GetInstance().UpdateCheckData();
				}

				// Temporary items use the same rule as most timers below: subtract (int)Temptime
				// and clamp at 0.
				List<VoUdItem> _arryExchangeMachine = UserDataManager.GetInstance().Item.GetTempItemData();
				
				foreach (VoUdItem _arrydata in _arryExchangeMachine){
					_time = _arrydata.RemainTime - (int)Temptime;
					
					if (_time <= 0){
						_arrydata.RemainTime = 0;
					}else{
						_arrydata.RemainTime = _time;
					}
				}

				List<VoUdWaittingTime> _arryWaittingTime = UserDataManager.GetInstance().WaittingTime.GetAllWaittingTimeList();
				List<VoUdHero> _arryHero = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
				
				List<VoUdFarm> _arryFarm = UserDataManager.GetInstance().ResourceProduct.GetFarmList();
				List<VoUdMine> _arryMine = UserDataManager.GetInstance().ResourceProduct.GetMineList();

                // The donation, protection, investment, migration, workshop, summer-event and
                // conscription timers are reduced only when above 0, so an idle timer is not
                // pushed below zero. Investment, migration and plunder times use the float
                // Temptime, and the others use its whole seconds.
                int donationTime = UserDataManager.GetInstance().Player.GetDoationRemainTime();
				if (0 < donationTime)
				{
					_time = donationTime - (int)Temptime;
					if (_time <= 0)
						UserDataManager.GetInstance().Player.UpdateDonationRemainTime(0);
					else
						UserDataManager.GetInstance().Player.UpdateDonationRemainTime(_time);
				}
				
				if(_arryWaittingTime != null)
				{
					// Waiting times that are already 0 are skipped. The rest count down and stop
					// at 0.
					for (int i = _arryWaittingTime.Count - 1; i >= 0; i--)
					{
						if(_arryWaittingTime[i].RemainTime > 0)
						{
							_time = _arryWaittingTime[i].RemainTime - (int)Temptime;
							
							if (_time <= 0){
								_arryWaittingTime[i].RemainTime = 0;
							}else{
								_arryWaittingTime[i].RemainTime = _time;
							}
						}
					}
				}

				
				if(_arryFarm != null)
				{
					for (int i = _arryFarm.Count - 1; i >= 0; i--)
					{
						if(_arryFarm[i].RemainTime > 0)
						{
							_time = _arryFarm[i].RemainTime - (int)Temptime;
							
							if (_time <= 0)
							{
								_arryFarm[i].RemainTime = 0;
								// Server Data Check
								if(_arryFarm[i].OwnerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID())
								{
									// A farm the player owns that expires sends a check request to
									// the server with its farm id.
									SMSendManager.GetInstance().SendResourceProduct.CsFarmCheck(_arryFarm[i].OwnerFarmID);
								}
								else
								{
									VoGdCity _city =  GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
									VoGdBattleNPC _ai =  GameDataManager.GetInstance().GetBattleNpc(_city.ResourceEBattleArmyID);
									// An owner ID of -1 and a guild ID of -1 mark the farm as
									// NPC-held, with no mark, no country and RemainTime 0, as
									// TimerController resets them.
									_arryFarm[i].OwnerPlayerID = -1;
									_arryFarm[i].Name = _ai.Name;
									_arryFarm[i].Level = _ai.NPCLevel;
									_arryFarm[i].OwnerGuildID = -1;
									_arryFarm[i].EGuildMarkID = (int)ERebelIconTypeInfo.NONE;
									_arryFarm[i].ECountryTypeID = (int)VnCountryTypeInfo.NONE;
									_arryFarm[i].RemainTime = (int)DataEnum.ModelPVE.PVP_DEFAULT_VALUE;
								}

							}
							else
							{
								_arryFarm[i].RemainTime = _time;
							}
						}
					}
				}
				
				// Mines follow the same rules as farms: an owned mine sends CsMineCheck with its
				// mine id, and any other mine reverts to the NPC army of the player's city.
				if(_arryMine != null)
				{
					for (int i = _arryMine.Count - 1; i >= 0; i--)
					{
						if(_arryMine[i].RemainTime > 0)
						{
							_time = _arryMine[i].RemainTime - (int)Temptime;
							
							if (_time <= 0){
								_arryMine[i].RemainTime = 0;
								// Server Data Check
								if(_arryMine[i].OwnerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID())
								{
									SMSendManager.GetInstance().SendResourceProduct.CsMineCheck(_arryMine[i].OwnerMineID);
								}
								else
								{
									VoGdCity _city =  GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
									VoGdBattleNPC _ai =  GameDataManager.GetInstance().GetBattleNpc(_city.ResourceEBattleArmyID);
									_arryMine[i].OwnerPlayerID = -1;
									_arryMine[i].Name = _ai.Name;
									_arryMine[i].Level = _ai.NPCLevel;
									_arryMine[i].OwnerGuildID = -1;
									_arryMine[i].EGuildMarkID = (int)ERebelIconTypeInfo.NONE;
									_arryMine[i].ECountryTypeID = (int)VnCountryTypeInfo.NONE;
									_arryMine[i].RemainTime = (int)DataEnum.ModelPVE.PVP_DEFAULT_VALUE;
								}
							}else{
								_arryMine[i].RemainTime = _time;
							}
						}
					}
				}
				
				// Occupation suspension times count down the same way and stop at 0.
				List<VoUdOccupation> _arryOccupation = UserDataManager.GetInstance().Occupation.GetOccupationList();
				for(int i=0;i<_arryOccupation.Count;i++){
					if(_arryOccupation[i].SuspensionTime > 0){
						_time = _arryOccupation[i].SuspensionTime - (int)Temptime;
						
						if (_time <= 0){
							_arryOccupation[i].SuspensionTime = 0;
						}
						else{
							_arryOccupation[i].SuspensionTime = _time;
						}
					}
				}

				int Protect = UserDataManager.GetInstance().Player.GetProtectTime();
				if(Protect > 0)
				{
					_time = Protect - (int)Temptime;

					if (_time <= 0)
						UserDataManager.GetInstance().Player.UpdateProtectTime(0);
					else
						UserDataManager.GetInstance().Player.UpdateProtectTime(_time);
				}

				float _time3 = UserDataManager.GetInstance().Player.GetInvestmentRemainTime();
				if(_time3 > 0)
				{
					_time2 = _time3 - Temptime;
					
					if (_time2 <= 0)
						UserDataManager.GetInstance().Player.UpdateInvestmentRemainTime(0);
					else
						UserDataManager.GetInstance().Player.UpdateInvestmentRemainTime(_time2);
				}

				float _time4 = UserDataManager.GetInstance().Player.GetMigrationTime();
				if(_time4 > 0)
				{
					_time2 = _time4 - Temptime;
					
					if (_time2 <= 0)
						UserDataManager.GetInstance().Player.UpdateMigrationTime(0);
					else
						UserDataManager.GetInstance().Player.UpdateMigrationTime(_time2);
				}

				if(UserDataManager.GetInstance().Colony.GetPlayerColony() != null)
				{
					// The player's colony holds four plunder slots, indexes 0 to 3. Each non-zero
					// slot counts down and stops at 0.
					for(int i=0; i<4; i++)
					{
						if(UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] > 0)
						{
							_time2 = UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] - Temptime;
							
							if (_time2 <= 0)
							 	UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] = 0;
							else
								UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] = _time2;
						}
					}
				}

				int releaseTime = UserDataManager.GetInstance().WorkShop.GetWaittingTime();
				if(releaseTime > 0)
				{
					_time = releaseTime - (int)Temptime;
					
					if (_time <= 0)
						UserDataManager.GetInstance().WorkShop.SetWaittingTime(0);
					else
						UserDataManager.GetInstance().WorkShop.SetWaittingTime(_time);
				}


				/******************************************
				 * summer event
				 * ***************************************/
				int summerEventPlunder = UserDataManager.GetInstance().SummerEvent.GetPlunderTime();
				// Each summer event timer that expires while away also fires the event-battle
				// update action, so open views refresh. A timer still running is only reduced.
				if(summerEventPlunder > 0)
				{
					_time = summerEventPlunder - (int)Temptime;
					
					if (_time <= 0){
						UserDataManager.GetInstance().SummerEvent.SetPlunderTime(0);
						EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
					} else{
						UserDataManager.GetInstance().SummerEvent.SetPlunderTime(_time);
					}
				}

				int summerEventMove = UserDataManager.GetInstance().SummerEvent.GetMoveTime();
				if(summerEventMove > 0)
				{
					_time = summerEventMove - (int)Temptime;
					
					if (_time <= 0){
						UserDataManager.GetInstance().SummerEvent.SetMoveTime(0);
						EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
					} else{
						UserDataManager.GetInstance().SummerEvent.SetMoveTime(_time);
					}
				}

				int summerEventScan = UserDataManager.GetInstance().SummerEvent.GetScanTime();
				if(summerEventScan > 0)
				{
					_time = summerEventScan - (int)Temptime;
					
					if (_time <= 0){
						UserDataManager.GetInstance().SummerEvent.SetScanTime(0);
						EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
					} else{
						UserDataManager.GetInstance().SummerEvent.SetScanTime(_time);
					}
				}

				int recrui = UserDataManager.GetInstance().Player.ConscriptionFreeRemainTime();
				if(recrui > 0)
				{
					_time = recrui - (int)Temptime;

					if (_time <= 0)
						UserDataManager.GetInstance().Player.UpdateConscriptionFreeRemainTime(0);
					else
						UserDataManager.GetInstance().Player.UpdateConscriptionFreeRemainTime(_time);
				}

				GameObject eventGo;
				// The assignment inside the condition uses Unity's object truth test. The event
				// tab's countdown is adjusted only if an EventTab clone is open.
				if(eventGo = GameObject.Find("EventTap(Clone)")){
					int EventTime = eventGo.GetComponent<VEventTap>().GetEventTime();
					if(EventTime > 0)
					{
						_time = EventTime - (int)Temptime;
						if (_time <= 0){
							eventGo.GetComponent<VEventTap>().SetEventTime(0);
						}else{
							eventGo.GetComponent<VEventTap>().SetEventTime(_time);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows a top message label for about three seconds, then fades it. GMMessage uses _alphaTime
	/// and every other label uses _alphaTime2. A label at alpha 0 starts the count at once. A label
	/// mid-fade has its tween removed and its count restarted. A fully visible label gets its
	/// counter set to -1, which ends the running chain, and delayTime restarts it 0.2 s later.
	/// </summary>
	public void TopMessage(UILabel ul){
		if(ul.alpha != 0){ //여러번 클릭 했을때
			if(ul.alpha != 1){
				UnityEngine.Object.Destroy(ul.GetComponent<TweenAlpha>());
				ul.alpha = 1;
				if(ul.name == "GMMessage"){
					_alphaTime = 0.1f;
				}else{
					_alphaTime2 = 0.1f;
				}
				StartCoroutine(messagePop(ul));
			}else{
				if(ul.name == "GMMessage"){
					// -1 makes the pending messagePop step add 0.1 to a negative counter, so the
					// coroutine it starts sees a value not above 0 and ends. The restart comes
					// from delayTime.
					_alphaTime = -1f;
				}else{
					_alphaTime2 = -1f;
				}
				StartCoroutine(delayTime(ul));
			}
		}else{ //처음 클릭 했을때
			ul.alpha = 1;
			if(ul.name == "GMMessage"){
				_alphaTime = 0.1f;
			}else{
				_alphaTime2 = 0.1f;
			}
			StartCoroutine(messagePop(ul));
		}
	}

	/// <summary>
	/// Per-label visibility counters in seconds. Above 0 means a messagePop chain is counting, and
	/// above 3 means the fade starts.
	/// </summary>
	private float _alphaTime = 0f;
	private float _alphaTime2 = 0f;
	/// <summary>
	/// Restarts the display count 0.2 s after a click on a fully visible label, so the chain
	/// stopped by the -1 has ended first.
	/// </summary>
	IEnumerator delayTime(UILabel ul){
		yield return new WaitForSeconds(0.2f);
		ul.alpha = 1;
		if(ul.name == "GMMessage"){
			_alphaTime = 0.1f;
		}else{
			_alphaTime2 = 0.1f;
		}
		StartCoroutine(messagePop(ul));
	}

	/// <summary>
	/// Each pass waits 0.1 s. If the counter is at most 3, it adds 0.1 and starts the next pass.
	/// Past 3 it begins a 1 second tween to alpha 0. Starting from 0.1, that takes about 30 passes,
	/// roughly three seconds. A counter at or below 0 ends the chain with no wait.
	/// </summary>
	IEnumerator messagePop(UILabel ul){
		if(ul.name == "GMMessage"){
			if(_alphaTime > 0){
				yield return new WaitForSeconds(0.1f);
				if (_alphaTime > 3)
				{
					TweenAlpha.Begin(ul.gameObject, 1.0f, 0);
				}
				else{
					_alphaTime = _alphaTime + 0.1f;
					StartCoroutine(messagePop(ul));
				}
			}
		}else{
			if(_alphaTime2 > 0){
				yield return new WaitForSeconds(0.1f);
				if (_alphaTime2 > 3)
				{
					TweenAlpha.Begin(ul.gameObject, 1.0f, 0);
				}
				else{
					_alphaTime2 = _alphaTime2 + 0.1f;
					StartCoroutine(messagePop(ul));
				}
			}
		}
	}

	/// <summary>
	/// st picks the button and chk its state: 1 and 0 choose between two icon sprites and -1 hides
	/// the button. Any other chk or an unknown st leaves the buttons as they are. For "guild" only
	/// -1 has an effect.
	/// </summary>
	public void eventChk(string st, int chk){
		switch(st){
		case "area" :
			if(chk == 1){
				_areaBattle.SetActive(true);
				_areaBattle.transform.Find("spAreaBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_14";
			}else if(chk == 0){
				_areaBattle.SetActive(true);
				_areaBattle.transform.Find("spAreaBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_16";
			}else if(chk == -1){
				_areaBattle.SetActive(false);
			}
			break;
		case "event" :
			if(chk == 1){
				_eventBattle.SetActive(true);
				_eventBattle.transform.Find("spEventBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_18";
			}else if(chk == 0){
				_eventBattle.SetActive(true);
				_eventBattle.transform.Find("spEventBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_19";
			}else if(chk == -1){
				_eventBattle.SetActive(false);
			}
			break;
		case "world" :
			if(chk == 1){
				_worldBattle.SetActive(true);
				_worldBattle.transform.Find("spWorldBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_15";
			}else if(chk == 0){
				_worldBattle.SetActive(true);
				_worldBattle.transform.Find("spWorldBattleIcon").GetComponent<UISlicedSprite>().spriteName = "img_bottenniv_17";
			}else if(chk == -1){
				_worldBattle.SetActive(false);
			}
			break;
		case "guild" :
			if(chk == -1){
				_guildBattle.SetActive(false);
			}
			break;
		case "autumn" :
			if(chk == 1){
				_autumnBattle.SetActive(true);
				_autumnBattle.transform.Find("spArousalBattleIcon").GetComponent<UISlicedSprite>().spriteName = "ArousalIcon";
			}else if(chk == 0){
				_autumnBattle.SetActive(true);
				_autumnBattle.transform.Find("spArousalBattleIcon").GetComponent<UISlicedSprite>().spriteName = "ArousalIcon2";
			}else if(chk == -1){
				_autumnBattle.SetActive(false);
			}
			break;
		}

		// The grid holding the world button is repositioned after every call, so hidden buttons
		// leave no gaps.
		_worldBattle.transform.parent.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Shows one of the social popups unless the user is a game master. State 1 opens the second
	/// popup. Otherwise the first opens when btnChk is true or the stored FBTime is earlier than
	/// the local time now.
	/// </summary>
	public void startPopup(bool btnChk = false){
		if(UserDataManager.GetInstance().IsGameMaster > 0){
			return;
		}

        int state = UserDataManager.GetInstance().Player.GetFaceBookState();
        if (state == 1)
        {
            fbPop2();
        }
        else if (btnChk || GameConfig.GetInstance().FBTime < System.DateTime.Now)
        {
            fbPop1();
        }
	}

	public void fbPop1(){

		// The lookup by clone name keeps a second copy from being stacked if the popup is already
		// open. It is placed at z -77 under this controller.
		if(!GameObject.Find("FacebookPopup(Clone)")){
			GameObject pop = Instantiate(Resources.Load("Prefabs/login/FacebookPopup")) as GameObject;
			pop.transform.parent = transform;
			pop.transform.localPosition = new Vector3(0f,0f,-77f);
			pop.transform.localScale = new Vector3(1f,1f,1f);
		}
	}

	public void fbPop2(){
		if(!GameObject.Find("FacebookPopup2(Clone)")){
			GameObject pop = Instantiate(Resources.Load("Prefabs/login/FacebookPopup2")) as GameObject;
			pop.transform.parent = transform;
			pop.transform.localPosition = new Vector3(0f,0f,-77f);
			pop.transform.localScale = new Vector3(1f,1f,1f);
		}
	}

	/// <summary>
	/// Destroys the first popup by its clone name if it is present. delfbPop2 does the same for the
	/// second.
	/// </summary>
	public void delfbPop1(){
		if(GameObject.Find("FacebookPopup(Clone)")){
			UnityEngine.Object.Destroy(GameObject.Find("FacebookPopup(Clone)"));
		}
	}

	public void delfbPop2(){
		if(GameObject.Find("FacebookPopup2(Clone)")){
			UnityEngine.Object.Destroy(GameObject.Find("FacebookPopup2(Clone)"));
		}
	}

	/// <summary>
	/// Built once in InitGameObject and toggled by the bar-visit handlers.
	/// </summary>
	private GameObject _barPopupGo;
	private UIButton[] _btns;
}
