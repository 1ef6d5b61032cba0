/*
 * Keeps the top status bar in step with player data. It shows army, coin, food, level, military
 * command, nickname, point and the stat labelled Publicly, and shows or hides five buff icons.
 * Awake looks up labels and scene objects by name, wires click, press and network update handlers,
 * and loads localized tip texts. OnEnable and Start redraw every label from UserDataManager.
 * Network events later redraw single labels through udtStat; when a value drops while a "UICommon"
 * object exists, the label first blinks red and white. The command-add button runs a confirm, buy
 * and top-up popup chain.
 */
using System.Collections;
using UnityEngine;
using Model.GameData.vo;

public class VUICommon : MonoBehaviour {
	
	// Message
	private UIButton[] _btns;
	private UIImageButton[] _imgBtns;
	private UILabel[] _labels;
	
	
	/// <summary>
	/// Set by WaitingBtnChange and UpdateUserLevelEvent respectively and not read elsewhere in this
	/// class.
	/// </summary>
	private	UIButton _tweenTargetBtn;
	private	UILabel _tweenTargetLb;
	/// <summary>
	/// Cached by GameObject name in Awake. OnPressTip and udtStat also branch on these same object
	/// names, so renaming a label object in the scene silently drops its tip and its update branch.
	/// </summary>
	private UILabel _lb_UIArmy;
	private UILabel _lb_UICoin;
	private UILabel _lb_UIFood;
	private UILabel _lb_UILevel;
	private UILabel _lb_UIMCommand;
	private UILabel _lb_UInickname;
	private UILabel _lb_UIPoint;
	private UILabel _lb_UIPublicly;
	
	/// <summary>
	/// Five buff icons; index i maps to "VBuff0(i+1)" and to character i of the player's game-buff
	/// string.
	/// </summary>
	private UnityEngine.GameObject[] _buff; 
	private UnityEngine.GameObject _goCoin;
	private UnityEngine.GameObject _goCallshop;
	
	/// <summary>
	/// Toggled by each click on "VbtnUIWaiting"; WaitingBtnChange reads it to pick the open or
	/// close direction.
	/// </summary>
	private bool _isWaitingPopOpen;	
	
	public bool IsWaitingPopOpen
	{
		get
		{
			return _isWaitingPopOpen;
		}
		
		set
		{
			_isWaitingPopOpen = value;
		}
	}
	
	
	/// <summary>
	/// Inspector-assigned. Awake, OnPressTip and OnDestroy all dereference them, so each must be
	/// set.
	/// </summary>
	public GameObject Tip1GO;
	public GameObject Tip2GO;
	public GameObject Tip3GO;
	public GameObject Tip4GO;
	public GameObject Tip5GO;
	public GameObject Tip6GO;
	public GameObject TipGO;
	
	/// <summary>
	/// Localized tip texts, loaded once in Awake and shown by OnPressTip.
	/// </summary>
	string _str_MAIN_UI_DESP1;
	string _str_MAIN_UI_DESP2;
	string _str_MAIN_UI_DESP3;
	string _str_MAIN_UI_DESP4;
	string _str_MAIN_UI_DESP5;


	private UIImageButton	_commandAddBtn;
	/// <summary>
	/// Captured when the buy-command confirm popup opens and read later by mcBuy, so the point
	/// check uses the point value from the time of the click.
	/// </summary>
	private int _costPoint;
	private int _curPoint;

	/// <summary>
	/// Lookups must come before AddEvent, because AddEvent subscribes on _goCoin, _goCallshop,
	/// _commandAddBtn and the cached labels.
	/// </summary>
	void Awake() {
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_labels = gameObject.GetComponentsInChildren<UILabel>();
	
		_commandAddBtn = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "CommandAddBtn");
		_isWaitingPopOpen = false;
		
		_lb_UIArmy = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UIArmy");
		_lb_UICoin = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UICoin");
		_lb_UIFood = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UIFood");
		_lb_UILevel = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UILevel");
		_lb_UIMCommand = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UIMCommand");
		_lb_UInickname = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UInickname");
		_lb_UIPoint = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UIPoint");
		_lb_UIPublicly = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UIPublicly");
		
		_buff = new UnityEngine.GameObject[5];
		_buff[0] = GameObject.Find("VBuff01");
		_buff[1] = GameObject.Find("VBuff02");
		_buff[2] = GameObject.Find("VBuff03");
		_buff[3] = GameObject.Find("VBuff04");
		_buff[4] = GameObject.Find("VBuff05");
		
		_goCoin = GameObject.Find("VCoin");
		// The click target is the object that holds the BoxCollider under "CallshopIcon", not the
		// icon root.
		_goCallshop = GameObject.Find("CallshopIcon").GetComponentInChildren<BoxCollider>().gameObject;
		AddEvent();
		// Runs here, so buff icons reflect player data before the first frame; later changes
		// arrive through UpdateGameBuffEvent.
		SetBuff();
		
		_str_MAIN_UI_DESP1 = GameDataManager.GetInstance().GetLang("MAIN_UI_DESP1");
		_str_MAIN_UI_DESP2 = GameDataManager.GetInstance().GetLang("MAIN_UI_DESP2");
		_str_MAIN_UI_DESP3 = GameDataManager.GetInstance().GetLang("MAIN_UI_DESP3");
		_str_MAIN_UI_DESP4 = GameDataManager.GetInstance().GetLang("MAIN_UI_DESP4");
		_str_MAIN_UI_DESP5 = GameDataManager.GetInstance().GetLang("MAIN_UI_DESP5");

		// Applies localization to every child label in one pass, after the stat labels were found
		// by name.
		GameDataManager.GetInstance().SetLang(_labels);

		// Tips start hidden; OnPressTip shows Tip6GO only while its target is pressed.
		Tip1GO.SetActive(false);
		Tip2GO.SetActive(false);
		Tip3GO.SetActive(false);
		Tip4GO.SetActive(false);
		Tip5GO.SetActive(false);
		Tip6GO.SetActive(false);
	}


	void OnDisable()
	{
	}

	/// <summary>
	/// Redraws on each re-enable. Unity calls OnEnable before Start, so the first activation fills
	/// the labels twice.
	/// </summary>
	void OnEnable()
	{
		InitUserData();
	}
	
	/// <summary>
	/// Reads the buff flags fresh on each call. A '0' at index i hides icon i, any other character
	/// shows it. The string needs at least five characters.
	/// </summary>
	private void SetBuff()
	{
		for (int i = 0; i < 5; i++)
		{
			
			// GetGameBuff is called once per iteration, so all five reads see the same data only
			// if it does not change mid-loop.
			if(UserDataManager.GetInstance().Player.GetGameBuff()[i] == '0')
			{
				_buff[i].SetActive(false);
			}
			else
			{
				_buff[i].SetActive(true);
			}
		}
	}
	
	// Use this for initialization
	void Start() {
		InitUserData();
	}
	
	/// <summary>
	/// Builds each label from current player data, colouring army, coin and food by how full they
	/// are against their limits.
	/// </summary>
	private void InitUserData() {
		int soldLimit = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
		int soldCnt = UserDataManager.GetInstance().Player.GetSoldierCount();
		int tmpLimit;

		// The army cap comes from the level of building 13 through the save-limit table; a level
		// of 0 or less falls back to a cap of 10.
		if (soldLimit > 0) {
			tmpLimit = GameDataManager.GetInstance().GetSaveLimitData(soldLimit).MaxSoldierCount;
		} else {
			tmpLimit = 10;
		}
		// With a cap of 100: 100 or more shows red, 71 to 99 shows orange (70 is not above 70.0),
		// and 70 or less uses the label's default colour.
		if (soldCnt >= tmpLimit) {
			_lb_UIArmy.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetSoldierCount());
		} else if (soldCnt > tmpLimit * 0.7) {
			_lb_UIArmy.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetSoldierCount());
		} else {
			_lb_UIArmy.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetSoldierCount());
		}
				
		// soldCnt and tmpLimit are reused for coin and food; the same red and orange thresholds
		// apply against GetMaxCoin and GetMaxFood.
		soldCnt = UserDataManager.GetInstance().Player.GetCoin();
		tmpLimit = UserDataManager.GetInstance().Player.GetMaxCoin();
		if (soldCnt >= tmpLimit) {
			_lb_UICoin.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetCoin());
		} else if (soldCnt > tmpLimit * 0.7) {
			_lb_UICoin.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetCoin());
		} else {
			_lb_UICoin.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetCoin());
		}

		soldCnt = UserDataManager.GetInstance().Player.GetFood();
		tmpLimit = UserDataManager.GetInstance().Player.GetMaxFood();
		if (soldCnt >= tmpLimit) {
			_lb_UIFood.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetFood());
		} else if (soldCnt > tmpLimit * 0.7) {
			_lb_UIFood.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetFood());
		} else {
			_lb_UIFood.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetFood());
		}
		
		// Level and nickname are shown without number formatting or colour.
		_lb_UILevel.text = UserDataManager.GetInstance().Player.GetLevel() + "";
		_lb_UIMCommand.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetMilitaryCommand());
		_lb_UInickname.text = UserDataManager.GetInstance().Player.GetNickName();
		_lb_UIPoint.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetPoint());
		_lb_UIPublicly.text = Util.CommonUtil.GetInstance().ConvNumToStr1(UserDataManager.GetInstance().Player.GetExploit());		
	}

	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// Each stat label gets a press handler for tips, and buttons get the shared click handler that
	/// dispatches on object name.
	/// </summary>
	private void AddEvent() {
		foreach(UIButton tmpBtn in _btns) {
			UIEventListener.Get(tmpBtn.gameObject).onClick += OnButtonClick;
		}
		UIEventListener.Get(_goCoin).onClick += OnButtonClick;
		UIEventListener.Get(_goCallshop).onClick += OnButtonClick;
		UIEventListener.Get(_commandAddBtn.gameObject).onClick += OnButtonClick;
		
		///////////	SET EVENT DELEGATE	///////////
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCoinUpdateEvent += new EventDispatcher.NetworkEventDispatcher.UpdateCoinEventDelegate(UpdateCoinEvent);
		// Each dispatcher subscription in this block has a matching removal in OnDestroy; the Max
		// events only recolour, while the value events may blink.
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateFoodUpdateEvent += new EventDispatcher.NetworkEventDispatcher.UpdateFoodEventDelegate(UpdateFoodEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateUserLevelEvent += new EventDispatcher.NetworkEventDispatcher.UpdateUserLevelEventDelegate(UpdateUserLevelEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePointEvent += new EventDispatcher.NetworkEventDispatcher.UpdatePointEventDelegate(UpdatePointEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateGameBuffEvent += new EventDispatcher.NetworkEventDispatcher.UpdateGameBuffEventDelegate(UpdateGameBuffEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePubliclyEvent += new EventDispatcher.NetworkEventDispatcher.UpdatePubliclyEventDelegate(UpdatePubliclyEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateSolderEvent += new EventDispatcher.NetworkEventDispatcher.UpdateSolderEventDelegate(UpdateSolderEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCommendEvent += new EventDispatcher.NetworkEventDispatcher.UpdateCommendEventDelegate(UpdateCommendEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxFoodUpdateEvent += new EventDispatcher.NetworkEventDispatcher.UpdateMaxFoodEventDelegate(UpdateMaxFoodEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxSolderEvent += new EventDispatcher.NetworkEventDispatcher.UpdateMaxSolderEventDelegate(UpdateMaxSolderEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxCoinUpdateEvent += new EventDispatcher.NetworkEventDispatcher.UpdateMaxCoinEventDelegate(UpdateMaxCoinEvent);

		// TipGO takes the same press handler as the labels, so pressing it also clears every tip.
		UIEventListener.Get(_lb_UIArmy.gameObject).onPress += OnPressTip;
		UIEventListener.Get(_lb_UICoin.gameObject).onPress += OnPressTip;
		UIEventListener.Get(_lb_UIFood.gameObject).onPress += OnPressTip;
		UIEventListener.Get(_lb_UIPoint.gameObject).onPress += OnPressTip;
		UIEventListener.Get(_lb_UIPublicly.gameObject).onPress += OnPressTip;
		UIEventListener.Get(TipGO.gameObject).onPress += OnPressTip;
	}

	/// <summary>
	/// Runs on press and on release. All six tips are hidden first, so releasing always clears
	/// them, and a press then opens the alarm popup or tip matched to the pressed object's name.
	/// </summary>
	public void OnPressTip(GameObject go, bool bPress) {
		Tip1GO.SetActive(false);
		Tip2GO.SetActive(false);
		Tip3GO.SetActive(false);
		Tip4GO.SetActive(false);
		Tip5GO.SetActive(false);
		Tip6GO.SetActive(false);

		if(bPress) {
			switch(go.name) {
			case "lb_UIArmy":
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_str_MAIN_UI_DESP4, false);
				break;
			case "lb_UICoin":
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_str_MAIN_UI_DESP1, false);
				break;
			case "lb_UIFood":
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_str_MAIN_UI_DESP2, false);
				break;
			case "lb_UIPoint":
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_str_MAIN_UI_DESP5, false);
				break;
			case "lb_UIPublicly":
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_str_MAIN_UI_DESP3, false);
				break;
			// Only an object named exactly "Boxcollider" shows Tip6GO; any other unmatched name
			// shows nothing.
			case "Boxcollider":
				Tip6GO.SetActive(true);
				break;

			}
		}
	}

	/// <summary>
	/// The event carries no data; SetBuff rereads the flags from the player.
	/// </summary>
	private void UpdateGameBuffEvent() {
		SetBuff();
	}
	
	/// <summary>
	/// Parses the value currently shown and compares it with the new one. Only a decrease, with a
	/// "UICommon" object present in the scene, plays the blink before settling. Any other case
	/// writes directly.
	/// </summary>
	private void UpdatePubliclyEvent(int val) {
		int _curVal = getStatVal(_lb_UIPublicly.text);
		if (GameObject.Find("UICommon") != null && _curVal > val) {
			StartCoroutine(chStatVal(_lb_UIPublicly, _curVal, val, 0));
		} else {
			udtStat(_lb_UIPublicly, val);
		}
	}
	
	/// <summary>
	/// Only the cap changed, so the current count is redrawn to recompute its colour; no blink.
	/// </summary>
	private void UpdateMaxSolderEvent() {
		udtStat(_lb_UIArmy, UserDataManager.GetInstance().Player.GetSoldierCount());
	}

	private void UpdateSolderEvent(int val) {
		int _curVal = getStatVal(_lb_UIArmy.text);
		if (GameObject.Find("UICommon") != null && _curVal > val) {
			StartCoroutine(chStatVal(_lb_UIArmy, _curVal, val, 0));
		} else {
			udtStat(_lb_UIArmy, val);
		}
	}
	
	/// <summary>
	/// Written directly, without the decrease check or colour, unlike the other value events.
	/// </summary>
	private void UpdateCommendEvent(int val) {
		_lb_UIMCommand.text = Util.CommonUtil.GetInstance().ConvNumToStr1(val);
	}
	
	private void UpdatePointEvent(int pt) {
		int _curVal = getStatVal(_lb_UIPoint.text);
		if (GameObject.Find("UICommon") != null && _curVal > pt) {
			StartCoroutine(chStatVal(_lb_UIPoint, _curVal, pt, 0));
		} else {
			udtStat(_lb_UIPoint, pt);
		}
	}
	

	private void UpdateCoinEvent(int coin) {
		int _curVal = getStatVal(_lb_UICoin.text);
		if (GameObject.Find("UICommon") != null && _curVal > coin) {
			StartCoroutine(chStatVal(_lb_UICoin, _curVal, coin, 0));
		} else {
			udtStat(_lb_UICoin, coin);
		}
	}
	
	private void UpdateMaxCoinEvent() {
		udtStat(_lb_UICoin, UserDataManager.GetInstance().Player.GetCoin());
	}
	
	private void UpdateMaxFoodEvent() {
		udtStat(_lb_UIFood, UserDataManager.GetInstance().Player.GetFood());
	}
	
	private void UpdateFoodEvent(int food) {
		int _curVal = getStatVal(_lb_UIFood.text);
		if (GameObject.Find("UICommon") != null && _curVal > food) {
			StartCoroutine(chStatVal(_lb_UIFood, _curVal, food, 0));
		} else {
			udtStat(_lb_UIFood, food);
		}
	}

	/// <summary>
	/// The label is fetched again by name here rather than through _lb_UILevel; both resolve to
	/// "lb_UILevel" in _labels.
	/// </summary>
	private void UpdateUserLevelEvent(int level) {
		_tweenTargetLb = Util.CommonUtil.GetInstance().GetLabel(_labels, "lb_UILevel");
		int _curVal = getStatVal(_tweenTargetLb.text);
		if (GameObject.Find("UICommon") != null && _curVal > level) {
			StartCoroutine(chStatVal(_tweenTargetLb, _curVal, level, 0));
		} else {
			// For this label udtStat ignores level and reads GetUserLevel from the player instead.
			udtStat(_tweenTargetLb, level);
		}
		
	}
	
	/// <summary>
	/// Recovers the number a label shows. Commas are removed, then anything up to the first "]" (a
	/// colour prefix) is dropped. For example "[FF6900]1,234" becomes "1234" and then 1234.
	/// int.Parse throws on any leftover non-digit text.
	/// </summary>
	private int getStatVal(string sv) {
		string cSv;
		int rs;
		sv = sv.Replace(",", string.Empty);
		int i = sv.IndexOf("]");
		if (i < 0) {
			rs = int.Parse(sv);
		} else {
			cSv = sv.Substring(i+1);
			rs = int.Parse(cSv);
		}
		return rs;
	}
	
	/// <summary>
	/// Each call advances chkCnt by one. Starting from 0, steps 1 and 3 show red and steps 2 and 4
	/// show white, each for 0.1 s, with the old value. Step 5 writes the new value through udtStat,
	/// so the whole blink takes about 0.4 s.
	/// </summary>
	private IEnumerator chStatVal(UILabel lblName, int preStat, int nextStat, int chkCnt) {
		chkCnt ++;
		if (chkCnt < 5) {
			if (chkCnt % 2 == 0) {				
				lblName.text = "[FFFFFF]" + Util.CommonUtil.GetInstance().ConvNumToStr1(preStat);
			} else {
				lblName.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(preStat);				
			}
			yield return new UnityEngine.WaitForSeconds(0.1f);
			// The next step runs as a new coroutine started after the wait, rather than as a loop
			// inside this one.
			StartCoroutine(chStatVal(lblName, preStat, nextStat, chkCnt));
		} else {
			udtStat(lblName, nextStat);
		}
	}
	
	/// <summary>
	/// Writes a value by label name. The army, coin and food branches recolour against their caps
	/// and assign to the cached fields. Names it does not match are left unchanged.
	/// </summary>
	public void udtStat(UILabel lblName, int nextStat) {
		if (lblName.name == "lb_UIPublicly") {
			lblName.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
		} else if (lblName.name == "lb_UIArmy") {
			// Same cap rule as InitUserData: building 13's level, or 10 when that level is 0 or
			// less.
			int soldLimit = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
			int soldCnt = nextStat;
			int tmpLimit;
			
			if (soldLimit > 0) {
				tmpLimit = GameDataManager.GetInstance().GetSaveLimitData(soldLimit).MaxSoldierCount;
			} else {
				tmpLimit = 10;
			}
			if (soldCnt >= tmpLimit) {
				_lb_UIArmy.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else if (soldCnt > tmpLimit * 0.7) {
				_lb_UIArmy.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else {
				_lb_UIArmy.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			}
		} else if (lblName.name == "lb_UIMCommand") {
			lblName.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
		} else if (lblName.name == "lb_UIPoint") {
			lblName.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
		} else if (lblName.name == "lb_UICoin") {
			int soldCnt = nextStat;
			int tmpLimit = UserDataManager.GetInstance().Player.GetMaxCoin();
			if (soldCnt >= tmpLimit) {
				_lb_UICoin.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else if (soldCnt > tmpLimit * 0.7) {
				_lb_UICoin.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else {
				_lb_UICoin.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			}
		} else if (lblName.name == "lb_UIFood") {
			int soldCnt = nextStat;
			int tmpLimit = UserDataManager.GetInstance().Player.GetMaxFood();
			if (soldCnt >= tmpLimit) {
				_lb_UIFood.text = "[FF0000]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else if (soldCnt > tmpLimit * 0.7) {
				_lb_UIFood.text = "[FF6900]" + Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			} else {
				_lb_UIFood.text = Util.CommonUtil.GetInstance().ConvNumToStr1(nextStat);
			}
		}
		
		// Checked separately from the chain above, and it ignores nextStat, rereading the player's
		// user level.
		if (lblName.name == "lb_UILevel") {
			lblName.text = UserDataManager.GetInstance().Player.GetUserLevel() + "";
		}
	} 

	/// <summary>
	/// The button sound plays for every click. The name checks are independent ifs, so an object
	/// matching none of them only plays the sound.
	/// </summary>
	private void OnButtonClick(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		if (go.name == "VbtnUIWaiting") {
			// Flipped before WaitingBtnChange, which reads the new state.
			_isWaitingPopOpen = !_isWaitingPopOpen;
			WaitingBtnChange(go.GetComponent<UIButton>());
		}

		if (go.name == "VCoin") {
			PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
		}

		// Both fields are reset first, so mcBuy never sees a cost left over from an earlier click
		// on the paths that open no confirm popup.
		if (go.name == "CommandAddBtn") {

			_costPoint = 0;
			_curPoint = 0;

			// The VIP row for the player's level caps how many command purchases are allowed;
			// GetMCBuyCount is the number already made.
			int maxCommand = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).MaxBuyMilitaryCommand;
			int commandCost = UserDataManager.GetInstance().Player.GetMCBuyCount();
			_curPoint = UserDataManager.GetInstance().Player.GetPoint();

			// A cap of 0 or less, or purchases that have reached the cap (for example 3 of 3),
			// shows the limit message with no callback.
			if(maxCommand > 0) {
				if(maxCommand > commandCost) {

					string str = GameDataManager.GetInstance().GetLang("UI_BUY_ORDER_COMFIRM1");
					// The price comes from the spend row for the next purchase: with 1 purchase
					// made, row 2.
					VoGdSpendTable data = GameDataManager.GetInstance().GetSpendData(UserDataManager.GetInstance().Player.GetMCBuyCount() + 1);
					_costPoint = data.MilitaryCommandGold;
					
					str = str.Replace("{1}", _costPoint.ToString()).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
					_curPoint = UserDataManager.GetInstance().Player.GetPoint();
					
					// A confirm popup whose callback mcBuy runs only if the player accepts.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, str, string.Empty, mcBuy);
					
				} else {
					string str = GameDataManager.GetInstance().GetLang("UI_BUY_ORDER_COMFIRM2");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
				}
			} else {
				string str = GameDataManager.GetInstance().GetLang("UI_BUY_ORDER_COMFIRM2");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);										
			}
		}

		if (go.name == "CSbackground") {
			AndroidBridge.Instance.GoGooglePlayStore(Config.CallShopURL_icon);
		}

	}

	/// <summary>
	/// Compares the point value captured at click time with the cost. If there are enough points
	/// the purchase request goes out; otherwise an error popup offers buyGold.
	/// </summary>
	private void mcBuy() {
		if(_curPoint >= _costPoint) {
			SMSendManager.GetInstance().RequestBuyMilitaryCommand();
		} else {
			string str = GameDataManager.GetInstance().GetLang("ERROR_130204");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, str, string.Empty, buyGold);
		}
	}

	/// <summary>
	/// Opens the same large popup (36) as clicking VCoin.
	/// </summary>
	private void buyGold() {
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	
	/// <summary>
	/// Opening rotates the button to -90 degrees over 0.3 s and requests server time.
	/// </summary>
	private void WaitingBtnChange(UIButton btn) {
		// Closing rotates back to 0 degrees and closes the waiting popup, with no server request.
		_tweenTargetBtn = btn;
		if (_isWaitingPopOpen) {
			SMSendManager.GetInstance().SendPlayer.CsServerTime();
			TweenRotation.Begin(btn.gameObject, 0.3f, Quaternion.Euler(new Vector3(0f, 0f, -90f)));
			UIEventDispatcher.GetInstance().OpenWaitingPopAction();
		} else {
			TweenRotation.Begin(btn.gameObject, 0.3f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			UIEventDispatcher.GetInstance().CloseWaitingPopAction();
		}
	}

	/// <summary>
	/// Removes the dispatcher and press subscriptions made in AddEvent, so the singleton dispatcher
	/// no longer calls into this destroyed component.
	/// </summary>
	void OnDestroy() {
		UIEventListener.Get(_goCoin).onClick -= OnButtonClick;
		UIEventListener.Get(_goCallshop).onClick -= OnButtonClick;
		///////////	SET EVENT DELEGATE	///////////
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCoinUpdateEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateCoinEventDelegate(UpdateCoinEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateFoodUpdateEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateFoodEventDelegate(UpdateFoodEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateUserLevelEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateUserLevelEventDelegate(UpdateUserLevelEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePointEvent -= new EventDispatcher.NetworkEventDispatcher.UpdatePointEventDelegate(UpdatePointEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateGameBuffEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateGameBuffEventDelegate(UpdateGameBuffEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdatePubliclyEvent -= new EventDispatcher.NetworkEventDispatcher.UpdatePubliclyEventDelegate(UpdatePubliclyEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateSolderEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateSolderEventDelegate(UpdateSolderEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateCommendEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateCommendEventDelegate(UpdateCommendEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxFoodUpdateEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateMaxFoodEventDelegate(UpdateMaxFoodEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxSolderEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateMaxSolderEventDelegate(UpdateMaxSolderEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxCoinUpdateEvent -= new EventDispatcher.NetworkEventDispatcher.UpdateMaxCoinEventDelegate(UpdateMaxCoinEvent);

		UIEventListener.Get(_lb_UIArmy.gameObject).onPress -= OnPressTip;
		UIEventListener.Get(_lb_UICoin.gameObject).onPress -= OnPressTip;
		UIEventListener.Get(_lb_UIFood.gameObject).onPress -= OnPressTip;
		UIEventListener.Get(_lb_UIPoint.gameObject).onPress -= OnPressTip;
		UIEventListener.Get(_lb_UIPublicly.gameObject).onPress -= OnPressTip;
		UIEventListener.Get(TipGO.gameObject).onPress -= OnPressTip;
		// Tip references are cleared after their press handler is removed from TipGO.
		TipGO = null;
		Tip1GO = null;
		Tip2GO = null;
		Tip3GO = null;
		Tip4GO = null;
		Tip5GO = null;
		Tip6GO = null;
	}
}
