/*
 * Runs a popup for one colony city, showing its name, description and art, and four action
 * buttons: plunder, scan, move and entering the city's colony list. Awake caches the child labels,
 * sprites and image buttons by name and subscribes to colony dispatcher events. OnClick stores the
 * selected city and the player's colony record, then setLabel, setButtons and setBG fill the view.
 * Button clicks go through OnClickEvent, which runs checkGet, checkScan or checkMove before
 * raising an action, opening a confirm popup or sending a request. Update counts down the scan
 * timer, and an added UpdateObject drives the plunder countdown through OnTick and OnFinished.
 */
using UnityEngine;
using Model.UserData.vo;
using Model.GameData.vo;
using System;
public class VColonyPopup : MonoBehaviour
{
	private UILabel[] _lbs;
	private UISprite[] _sprs;
	private UIImageButton[] _btns;

	private UILabel _txtBtn1;
	private UILabel _txtBtn2;
	private UILabel _txtBtn3;
	private UILabel _txtBtn4;
	
	private UIImageButton _btn1;
	private UIImageButton _btn2;
	private UIImageButton _btn3;
	private UIImageButton _btn4;

	private UILabel _txtMsg;
	private UILabel _txtDesc;

	private UISprite _mainImage;

	/// <summary>
	/// Time of the last refresh of the daily reset label; Update refreshes that label once at least
	/// one second has passed since this value.
	/// </summary>
	private float _timeB = 1f;



	/// <summary>
	/// Selected city, set only by OnClick; Update, OnTick and every check method read it, along
	/// with _uData.
	/// </summary>
	private VoUdColonyCity _data;
	/// <summary>
	/// Daily plunder limit from the colony config; checkGet rejects plundering once _getCount
	/// reaches it.
	/// </summary>
	private int _maxGetCount;

	private VoGdColonyCity _gCityData;
	private VoGdColonyType _gTypeData;
	private VoUdPlayerColony _uData;

	/// <summary>
	/// Seconds left before the selected city can be plundered again, read from PlunderTime in
	/// setButtons and handed to the UpdateObject coroutine.
	/// </summary>
	private float _getRemainTime = 0;

	private int _getCount = 0;

	/// <summary>
	/// False while a plunder cooldown is running, which makes checkGet show ERROR_640701;
	/// setButtons, OnFinished and the else branch of OnReciveColonyScan set it back to true.
	/// </summary>
	private bool bGet = true;


	private UpdateObject update;

    private string _strUI_SETTLEMENT_TEAM_SCAN;
    private string _strUI_COLONY_P_COUNT;

	/// <summary>
	/// Time of the last one-second decrement of the scan timer in Update.
	/// </summary>
	private float _timeA;

	/// <summary>
	/// True while OnTick still sees plunder time left; clicks on btn1 are ignored during that time.
	/// </summary>
	private bool _isWaitting = false;
	/// <summary>
	/// Number of carts needed to clear the move cooldown; convMoveStr sets it and OnYesMove2 reads
	/// it.
	/// </summary>
	private int _needCount = 0;

    void Awake()
    {
		_timeA = Time.time;

		// Collected once; the CommonUtil GetLabel, GetSprite and GetImgButton calls below look up
		// children by name within these arrays.
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
        _sprs = gameObject.GetComponentsInChildren<UISprite>();
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();

		update = gameObject.AddComponent<UpdateObject>();

		GameObject.Find("FastAnimation").SetActive (false);

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_OCCUPY").gameObject.SetActive(false);
		_txtMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_DESP");
		_txtDesc = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_SETTLEMENT01");

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TITLE").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_TIME").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_TOWN_TIME").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_YIELD").text = string.Empty;
		
		_mainImage = Util.CommonUtil.GetInstance().GetSprite(_sprs, "MainImage");
		
		_txtBtn1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_Resbtn1Name");
		_txtBtn2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn2");
		_txtBtn3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn3");
		_txtBtn4 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_btn4");
		
		_btn1 = Util.CommonUtil.GetInstance().GetImgButton(_btns, "btn1");
		_btn2 = Util.CommonUtil.GetInstance().GetImgButton(_btns, "btn2");
		_btn3 = Util.CommonUtil.GetInstance().GetImgButton(_btns, "btn3");
		_btn4 = Util.CommonUtil.GetInstance().GetImgButton(_btns, "btn4");
		

		
		// Every image button under the popup, btn1 to btn4 included, sends its click to
		// OnClickEvent, which branches on the button's GameObject name.
		foreach (UIImageButton btn in _btns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}

		ColonyEventDispatcher.GetInstance().OnClickColonyCity += OnClick;
		ColonyEventDispatcher.GetInstance().OnReciveColonyMoveTime += OnInitMoveTime;
        ColonyEventDispatcher.GetInstance().OnReciveColonyScan += OnReciveColonyScan;

        _maxGetCount = GameDataManager.GetInstance().GetColonyConfig().MaxPlunder;

        _strUI_SETTLEMENT_TEAM_SCAN = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_SCAN");
        _strUI_COLONY_P_COUNT = GameDataManager.GetInstance().GetLang("UI_COLONY_P_COUNT");

    }


    void Start()
    {
    }



	void Update(){

		// ScanEndTime is indexed by city ID minus one, so city 1 uses entry 0.
		int time = _uData.ScanEndTime[_data.EColonyCityID - 1];

		if (time > 0) {


			// The stored entry itself is decremented, so the shared player colony record counts
			// down too; the label shows the value read before the decrement, so with 5 stored the
			// label shows 5 seconds and the entry becomes 4.
			if(Time.time - _timeA > 1f){
				_uData.ScanEndTime[_data.EColonyCityID - 1]--;
		        _txtBtn2.text = Util.CommonUtil.GetInstance().SecondToString(time);
				_timeA = Time.time;
			}


		}

		// While the entry is 0, the scan text and normal sprites are written again on every frame.
		if (time == 0) {
			_txtBtn2.text = _strUI_SETTLEMENT_TEAM_SCAN;
			_btn2.normalSprite = "img_UI_botten_01";
			_btn2.pressedSprite = "img_UI_botten_02";
			_btn2.hoverSprite = "img_UI_botten_02";
			_btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
		}

		if (Time.time - _timeB >= 1f) {
			GetRemainTime();
			_timeB = Time.time;
		}

	}

	
	/// <summary>
	/// The UpdateObject is added in Awake, which Unity runs before OnEnable, so update is set here;
	/// unsubscribing in OnDisable keeps hidden popups from receiving ticks.
	/// </summary>
	void OnEnable()
	{
		update.onTick += OnTick;
		update.onFinishedUpdate += OnFinished;
	}

	void OnDisable()
	{

		update.onTick -= OnTick;
		update.onFinishedUpdate -= OnFinished;
	}

    /// <summary>
    /// Called after a scan reply: a positive remaining time shows the countdown with the greyed 03
    /// sprites, and otherwise the scan button is restored and bGet is reset.
    /// </summary>
    void OnReciveColonyScan()
    {

		int time = _uData.ScanEndTime[_data.EColonyCityID - 1];

		if (time > 0) {
			_txtBtn2.text = Util.CommonUtil.GetInstance().SecondToString(time);
			_btn2.normalSprite = "img_UI_botten_03";
			_btn2.pressedSprite = "img_UI_botten_03";
			_btn2.hoverSprite = "img_UI_botten_03";
			_btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_03";

		} else {
			bGet = true;
			_txtBtn2.text = _strUI_SETTLEMENT_TEAM_SCAN;
			_btn2.normalSprite = "img_UI_botten_01";
			_btn2.pressedSprite = "img_UI_botten_02";
			_btn2.hoverSprite = "img_UI_botten_02";
			_btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
		}
    }


    /// <summary>
    /// The dispatcher is a singleton that outlives this popup, so every handler added in Awake is
    /// removed here to stop events from reaching a destroyed object.
    /// </summary>
    void OnDestroy()
    {
		ColonyEventDispatcher.GetInstance().OnClickColonyCity -= OnClick;
        ColonyEventDispatcher.GetInstance().OnReciveColonyScan -= OnReciveColonyScan;

        foreach (UIImageButton btn in _btns)
		{
			UIEventListener.Get(btn.gameObject).onClick -= OnClickEvent;
		}

		ColonyEventDispatcher.GetInstance().OnReciveColonyMoveTime -= OnInitMoveTime;
		
		_lbs = null;
		_sprs = null;
		_btns = null;
		
		_txtMsg = null;
		_txtDesc = null;
		
		_mainImage = null;
		
		_txtBtn1 = null;
		_txtBtn2 = null;
		_txtBtn3 = null;
		_txtBtn4 = null;
		
		_btn1 = null;
		_btn2 = null;
		_btn3 = null;
		_btn4 = null;
    }

	/// <summary>
	/// Handles OnReciveColonyMoveTime by running checkMove again and, if it passes, sending the
	/// move request directly without a confirmation popup.
	/// </summary>
	public void OnInitMoveTime(){
		if (checkMove ()) {
			SMSendManager.GetInstance ().RequestMoveColonyCity (_data.EColonyCityID);
			
		}
		
	}

    /// <summary>
    /// Order matters: the idx-4 branch decides visibility first, then setLabel may hide btn2 or
    /// btn4 further, and setButtons depends on _uData and _gTypeData set here.
    /// </summary>
    public void OnClick(VoUdColonyCity data)
    {
		_data = data;

		_gCityData = GameDataManager.GetInstance().GetColonyCity(_data.EColonyCityID);
		_gTypeData = GameDataManager.GetInstance().GetColonyCityType(_gCityData.EColonyTypeID);

		_uData = UserDataManager.GetInstance().Colony.GetPlayerColony();

		// For idx 4 only btn1 stays visible.
		if(_gCityData.idx == 4){
			_btn2.gameObject.SetActive(false);
			_btn3.gameObject.SetActive(false);
			_btn4.gameObject.SetActive(false);
		} else {
			_btn2.gameObject.SetActive(true);
			_btn3.gameObject.SetActive(true);
			_btn4.gameObject.SetActive(true);
		}

		setLabel();
		setButtons();
		setBG();

    }

	/// <summary>
	/// Every click plays the button sound before the name switch, including clicks on btn1 that are
	/// ignored while waiting.
	/// </summary>
	public void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		switch (go.name) {
			
			case "btn1":

			if(_isWaitting) {
				return;
			}
				if (checkGet()) {

					ColonyEventDispatcher.GetInstance().OnClickColonyGetAction(_data);

				}
				break;
			
			case "btn2":
					if(_gCityData.idx != 4){
						if (checkScan()) {
							// In the confirm text, {1} becomes the scan point cost from the config
							// and {2} becomes the player's current points; OnYesScan sends the
							// request only after the player confirms.
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CAN_SCAN").Replace("{1}", GameDataManager.GetInstance().GetColonyConfig().NeedScanPoint.ToString()).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())), string.Empty, OnYesScan);
						}
					}
					
					break;
			
			case "btn3":
					if(_gCityData.idx != 4){
						if (checkMove ()) {
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_MOVEQ"), string.Empty, OnYesMove);
						}
					}
							
				break;
			case "btn4":

					if(_gCityData.idx != 4){
						// The page is set to 1, but the request sends colonyPage - 1, which is
						// page index 0; ScreenChange 14 is set before the list request is sent.
						UIEventDispatcher.GetInstance().colonyPage = 1;
						UserDataManager.GetInstance().currentColonyId = _data.EColonyCityID;
						GameDataManager.GetInstance().ScreenChange = 14; 
						SMSendManager.GetInstance().RequestColonyList(_data.EColonyCityID, UIEventDispatcher.GetInstance().colonyPage - 1);
					}

				break;
		}
		
	}
	
	public void OnYesScan(){
		SMSendManager.GetInstance().RequestScanColonyCity(_data.EColonyCityID);
	}

	public void OnYesMove(){
		SMSendManager.GetInstance().RequestMoveColonyCity (_data.EColonyCityID);
	}

	/// <summary>
	/// Called on each UpdateObject tick; PlunderTime is indexed by city ID minus four, and
	/// checkTick bounds that index first, so cities below 4 always take the else branch.
	/// </summary>
	public void OnTick(float delat){

		if (checkTick(_data.EColonyCityID)) {
			_isWaitting = true;
			_txtBtn1.text =  Util.CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[_data.EColonyCityID - 4]);
		} else {
			_isWaitting = false;
			_btn1.normalSprite = "img_UI_botten_01";
			_btn1.pressedSprite = "img_UI_botten_02";
			_btn1.hoverSprite = "img_UI_botten_02";
			_btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
			_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET");
		}
	}


	/// <summary>
	/// Runs when the UpdateObject countdown ends and restores the plunder button to its usable
	/// state.
	/// </summary>
	public void OnFinished(){
		_isWaitting = false;
		bGet = true;
		_btn1.normalSprite = "img_UI_botten_01";
		_btn1.pressedSprite = "img_UI_botten_02";
		_btn1.hoverSprite = "img_UI_botten_02";
		_btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
		_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET");

	}



	/// <summary>
	/// The scan button is hidden for city IDs 1 to 3, and btn4 is hidden for those cities unless
	/// the ID equals the player's country type ID; otherwise btn4 is shown unless idx is 4.
	/// </summary>
	private void setLabel(){
		if (_data.EColonyCityID < 4) {
			_btn2.gameObject.SetActive(false);
			
			
		}

		if (_data.EColonyCityID != UserDataManager.GetInstance().Player.GetEcountryTypeID () && _data.EColonyCityID < 4) {
			_btn4.gameObject.SetActive(false);
		} else if(_gCityData.idx != 4){
			_btn4.gameObject.SetActive(true);
		}


		// A country type of 0 gets the type name plus the fixed SETTLEMENT08 description, with no
		// country line and no plunder count.
		if (_data.ECountryTypeID == 0) {
			
			_txtMsg.text = GameDataManager.GetInstance().GetLang(_gTypeData.Name);
			_txtDesc.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_SETTLEMENT08");
			
		} else {

			// The country key is built by appending the ID to "FORCE_000", so ID 2 gives
			// FORCE_0002_NAME.
			_txtMsg.text = GameDataManager.GetInstance().GetLang(_gTypeData.Name) + "\n" + GameDataManager.GetInstance().GetLang("FORCE_000" + _data.ECountryTypeID + "_NAME");

			string cityIdx = string.Empty;
			
			// Pads the ID to two digits for the description key: city 7 gives SETTLEMENT07 and
			// city 12 gives SETTLEMENT12.
			if(_data.EColonyCityID < 10){
				cityIdx = "0" + _data.EColonyCityID;
			} else {
				cityIdx = _data.EColonyCityID.ToString();
			}
			
			string desc =  GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_SETTLEMENT" + cityIdx);
			string getCount = string.Empty;
			
			if(_gTypeData.IsPlunder == 1){
				// Plunder-type cities also show today's count against the daily maximum; the
				// _getCount stored here is the one checkGet compares.
				_getCount = UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderCount[_data.EColonyCityID - 4];
				getCount = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLONY_P_COUNT, _getCount, _maxGetCount);
				desc = desc + "\n" + getCount;
			}
			
			_txtDesc.text = desc;
		}
	}

	/// <summary>
	/// Shows the time left until the daily reset as HH:MM:SS, so 3h 5m 9s gives 03:05:09;
	/// TimeSpan.Hours excludes whole days.
	/// </summary>
	private void GetRemainTime() {

		string converRemainTime = string.Empty;
		

		TimeSpan remainTimeReset = GameTime.GetInstance().GetremainTimeDaily(1, 0, true, 0, 0);

		converRemainTime = remainTimeReset.Hours.ToString("00") + ":" + remainTimeReset.Minutes.ToString("00") + ":" + remainTimeReset.Seconds.ToString("00");
		
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MSGBOX_RES_Level").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("lb_UI_MSGBOX_RES_Level_GL"), converRemainTime);

	}

	/// <summary>
	/// The per-city cooldown state is reset before the timers are read, so values from the last
	/// city shown don't carry over to this one.
	/// </summary>
	private void setButtons()
	{
		_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET");

		_txtBtn3.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_MOVE");

		_txtBtn4.text =  GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GOIN");


		_getRemainTime = 0;
		_getCount = 0;
		bGet = true;
		_isWaitting = false;

		int time = _uData.ScanEndTime[_data.EColonyCityID - 1];

		// Same two button states as OnReciveColonyScan: a countdown with greyed sprites, or the
		// scan text with normal sprites.
		if (time > 0) {
			_txtBtn2.text = Util.CommonUtil.GetInstance().SecondToString(time);
			_btn2.normalSprite = "img_UI_botten_03";
			_btn2.pressedSprite = "img_UI_botten_03";
			_btn2.hoverSprite = "img_UI_botten_03";
			_btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_03";
		} else {
			_txtBtn2.text = _strUI_SETTLEMENT_TEAM_SCAN;
			_btn2.normalSprite = "img_UI_botten_01";
			_btn2.pressedSprite = "img_UI_botten_02";
			_btn2.hoverSprite = "img_UI_botten_02";
			_btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
		}

		if(_gTypeData.IsPlunder == 1){
			_getRemainTime = UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[_data.EColonyCityID - 4];
			_getCount = UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderCount[_data.EColonyCityID - 4];
			// A positive plunder time disables plunder through bGet, shows the countdown and
			// starts the UpdateObject coroutine, which then calls OnTick and finally OnFinished.
			if(_getRemainTime > 0){
				bGet = false;
				_txtBtn1.text = Util.CommonUtil.GetInstance().SecondToString(_getRemainTime);
				_btn1.normalSprite = "img_UI_botten_03";
				_btn1.pressedSprite = "img_UI_botten_03";
				_btn1.hoverSprite = "img_UI_botten_03";
				_btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_03";
				update.StartUpdateCoroutine(_getRemainTime);
			} else {
				_btn1.normalSprite = "img_UI_botten_01";
				_btn1.pressedSprite = "img_UI_botten_02";
				_btn1.hoverSprite = "img_UI_botten_02";
				_btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_01";
				_txtBtn1.text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET");
			}

		} else {
			// Non-plunder types get the greyed sprites but keep the GET text; checkGet then shows
			// ERROR_640703 when the button is clicked.
			_btn1.normalSprite = "img_UI_botten_03";
			_btn1.pressedSprite = "img_UI_botten_03";
			_btn1.hoverSprite = "img_UI_botten_03";
			_btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "img_UI_botten_03";
		}


	
	}

	/// <summary>
	/// Picks the background by colony type; type 1 chooses by idx 1 to 3, and any other idx or type
	/// leaves the previous sprite in place.
	/// </summary>
	private void setBG()
	{
		VoGdColonyCity  cityData = GameDataManager.GetInstance().GetColonyCity(_data.EColonyCityID);


		switch(cityData.EColonyTypeID){
			
            case 1:
                if (cityData.idx == 1) {
                    _mainImage.spriteName = "cocity05";
                } else if (cityData.idx == 2) {
                    _mainImage.spriteName = "cocity03";
                } else if (cityData.idx == 3) {
                    _mainImage.spriteName = "cocity04";
                }
                break;
			case 2:
				_mainImage.spriteName = "cocity01";
				break;
			case 3:
				_mainImage.spriteName = "cocity00";
				break;
			case 4:
				_mainImage.spriteName = "cocity02";
				break;
		}
		
	}

	/// <summary>
	/// Plundering is allowed only on the player's current city or one of its six MoveCity
	/// neighbours. The checks run in order: active cooldown, player located in cities 1 to 3,
	/// non-plunder type, daily limit reached, then country ownership. Each failure shows its own
	/// popup and returns false.
	/// </summary>
	private bool checkGet() {
        

		VoGdColonyCity data = GameDataManager.GetInstance().GetColonyCity(_uData.EColonyCityID);

		if ((_data.EColonyCityID == _uData.EColonyCityID) || (data.MoveCity1 == _data.EColonyCityID) || (data.MoveCity2 == _data.EColonyCityID) || (data.MoveCity3 == _data.EColonyCityID)
		    || (data.MoveCity4 == _data.EColonyCityID) || (data.MoveCity5 == _data.EColonyCityID) || (data.MoveCity6 == _data.EColonyCityID)) {
			if(!bGet){
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_640701"), string.Empty, null);
				return false;
			}

			if(_uData.EColonyCityID == 1 || _uData.EColonyCityID == 2 || _uData.EColonyCityID == 3){
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("UI_SETTLEMENT_TEAM_SETTLEMENT_CANNOT_ROB_DESP"), string.Empty, null);
				return false;
			}

			if(_gTypeData.IsPlunder == 0){
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_640703"), string.Empty, null);
				return false;
				
			}

			if(_getCount >= _maxGetCount){
				// The limit message embeds the time left until the daily reset, taken from the
				// same GetremainTimeDaily call used for the label.
				string time = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(1, 0, true, 0, 0), "ERROR_640704_GL", false);
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, time, string.Empty, null);
				return false;
			}

			// When Special_Event is positive, city 4 skips the country ownership check that
			// follows.
			if(Config.Special_Event > 0 && _data.EColonyCityID == 4){
				return true;
			}


			if (_data.ECountryTypeID != UserDataManager.GetInstance ().Player.GetEcountryTypeID ()) {
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_640702"), string.Empty, null);
				return false;	
			}


			return true;

			
		} else
		    if (_data.EColonyCityID == 1 || _data.EColonyCityID == 2 || _data.EColonyCityID == 3) {
                //나와 위치가 다르고 코랑 인접하지 않음
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_640702"), string.Empty, null);
			} else if(_gTypeData.IsPlunder == 0){
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_640703"), string.Empty, null);
			} else {
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance ().GetLang ("ERROR_460123"), string.Empty, null);
			} 
		

		return false;
		
	}

	/// <summary>
	/// Moving requires the target to be one of the six MoveCity neighbours of the player's current
	/// city; the current city itself doesn't count.
	/// </summary>
	private bool checkMove() {
        
		VoGdColonyCity data = GameDataManager.GetInstance().GetColonyCity(_uData.EColonyCityID);

		if ((data.MoveCity1 == _data.EColonyCityID) || (data.MoveCity2 == _data.EColonyCityID) || (data.MoveCity3 == _data.EColonyCityID) 
		    || (data.MoveCity4 == _data.EColonyCityID) || (data.MoveCity5 == _data.EColonyCityID) || (data.MoveCity6 == _data.EColonyCityID)) {

			// A running move cooldown opens a confirm popup offering to clear it with carts and
			// returns false; OnYesMove2 handles the player's answer.
			if(_uData.MoveRemainTime > 0){
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, convMoveStr(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CLEAN_MOVECDFIRST")), string.Empty, OnYesMove2);
				
				return false;
			}
			
			// Cities 1 to 3 accept only the player's own country, and other cities also accept
			// country type 0.
			if(_data.EColonyCityID == 1 || _data.EColonyCityID == 2 || _data.EColonyCityID == 3){
				if(_data.ECountryTypeID == UserDataManager.GetInstance().Player.GetEcountryTypeID()){
					return true;
				} else {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_460402"), string.Empty, null);
					return false;
				}
			} else {
				if(_data.ECountryTypeID == UserDataManager.GetInstance().Player.GetEcountryTypeID() || _data.ECountryTypeID == 0){
					return true;
				} else {
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_460402"), string.Empty, null);
					
					return false;
				}

			}


		} else {
		
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_460404"), string.Empty, null);
			
			return false;
		} 
		
	}

	/// <summary>
	/// Relies on _needCount from the convMoveStr call that built the confirm text. With enough
	/// carts it asks the server to reset the move wait; otherwise it offers OnBuyCart.
	/// </summary>
	public void OnYesMove2(){
		int _cCart = _uData.Cart;
		if(_needCount <= _cCart){
			SMSendManager.GetInstance().RequestInitMoveWaitTime();
		} else {
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, convMoveStr(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CLEAN_MOVECD")), string.Empty, OnBuyCart);
		}
	}
	
	public void OnBuyCart()
	{
		PopupEventDispatcher.GetInstance ().OpenLargePopAction (44);
	}

	private void buyGold(){
		PopupEventDispatcher.GetInstance().OpenLargePopAction (36);
	}

	private string convMoveStr(string str) {
        
		VoGdColonyItem data = GameDataManager.GetInstance().GetColonyItem(9);
		VoGdColonyConfig colonyConfig = GameDataManager.GetInstance().GetColonyConfig();
		
		// The cart count is the remaining move time divided by MigrationCart, rounded up: 250
		// remaining with 100 per cart gives 2.5, which becomes 3.
		_needCount = (int)Math.Ceiling((double)((float)_uData.MoveRemainTime / (float)colonyConfig.MigrationCart));
		
		string[] param = new string[]{_needCount.ToString()};
		
		string msg = Util.CommonUtil.GetInstance().ConvTagMsg(str, param);
		
		return msg;
	}

	/// <summary>
	/// Scanning is refused for country type 0 and while the city's scan timer is still positive.
	/// </summary>
	private bool checkScan() {

		if(_data.ECountryTypeID == 0){
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_461002"), string.Empty, null);
			return false;
		}


		if (_uData.ScanEndTime[_data.EColonyCityID - 1] > 0) {
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_461001"), string.Empty, null);
			return false;
		}
		
		return true;
		
	}

	private bool checkTick(int index) {
		
		// Maps city IDs to PlunderTime indexes starting at city 4, so city 4 gives 0; city 3 gives
		// -1 and a city past the array's end both return false.
		if (index - 4 < 0 || index - 4 >= UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime.Length) {
			
			return false;
		}
		
		return UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[index - 4] > 0f;
	}
}
