/*
 * Runs the summer event battle map: a pannable, pinch-zoomable panel that spawns one castle button
 * per event city and turns button and city taps into server requests. Server results arrive
 * through EventBattleEventDispatcher handlers, which redraw the buttons and show popups. Awake
 * sets the zoom limits and caches localized strings, and Start pans to the player's country city.
 * Init must then load the city lists, subscribe the handlers and build the buttons. _arrCityData,
 * _arrCityGameData and _arrCitys are read side by side by index, and _isSkill with
 * _selectedSkillIndex holds the skill-targeting state shared by the skill buttons, the city click
 * handler and the server replies.
 */
using System.Collections.Generic;
using System;
using Util;
using Model.UserData.vo;
using UnityEngine;

public class VMEventBattle : DragablePanel {
	/// <summary>
	/// Per-city user state, read by index alongside _arrCityGameData and _arrCitys; fetched once in
	/// Init.
	/// </summary>
	private List<VoUdSummerEventCity> _arrCityData;
	private List<VoGdSummerEventCity> _arrCityGameData;
	/// <summary>
	/// Castle button objects created by setCity, in the same order as _arrCityGameData; created
	/// empty in Awake so removeCity in OnDestroy works even when Init never ran.
	/// </summary>
	private List<GameObject> _arrCitys;
	/// <summary>
	/// Skill chosen for city targeting (1 to 3 from VBtnSkill2 to VBtnSkill4); only meaningful
	/// while _isSkill is true.
	/// </summary>
	private int _selectedSkillIndex;
	private bool _isSkill;
	private string _strEventBattleMessag5;
	private string _strSkillName1;
	private string _strSkillName2;
	private string _strSkillName3;
	private string _strSkillName4;
	/// <summary>
	/// Skill slot (0 to 3) offered for purchase by the last skill button tap, or -1 after any other
	/// button; read later by buyEventSkill.
	/// </summary>
	private int _buySkillIdx;
	/// <summary>
	/// Price shown in the last skill purchase popup, checked again by buyEventSkill when the player
	/// confirms.
	/// </summary>
	private int _buySkillPrice;

	private void Awake() { 
		// Starts zoomed in with no pinch in progress; Update switches between the two zoom states.
		ScrollSpeed = 0.003f;
		IsZoomIn = true;
		isScale = false;
		float int_posy = base.transform.Find("EventBattleBG").localScale.y;
		float int_posx = base.transform.Find("EventBattleBG").localScale.x;

		// 640 is the reference screen height in UI units, and the reference width follows the
		// screen aspect ratio.
		float ory_int_posy = 640;
		float ory_int_posx = 640 * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height);
		// Zoom-in pan limits are half of how far the background overhangs the screen on each axis,
		// e.g. a 1600x1000 background on a 16:9 screen (reference width about 1137.8) gives x
		// about 231 and y 180.
		_yZoomInTempRange = (int_posy - ory_int_posy) * 0.5f;
		_xZoomInTempRange = (int_posx - ory_int_posx) * 0.5f;
		// Takes the larger of the two shrink ratios, so the zoomed-out background still covers the
		// screen on both axes; in the example 640/1000 = 0.64 and 1137.8/1600 = 0.711, so 0.711 is
		// chosen.
		float base_camera = ((ory_int_posy / int_posy > ory_int_posx / int_posx)) ? (ory_int_posy / int_posy) : (ory_int_posx / int_posx);
		// Zoom-out limits use the background scaled by that factor, giving y (711 - 640) * 0.5 =
		// 35.5 and x about 0 in the example, so the axis that sets the scale has no room to pan.
		_yZoomOutTempRange = (int_posy * base_camera - 640) * 0.5f;
		_xZoomOutTempRange = (int_posx * base_camera - 640 * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height)) * 0.5f;
		ScaleX = base_camera;
		ScaleY = base_camera;
		// The active pan limits start at the zoom-in values to match IsZoomIn being true.
		_xRange = _xZoomInTempRange;
		_yRange = _yZoomInTempRange;
		DragPanel = GameObject.Find ("EventBattleBG");
		// Drags on the background feed the base class drag handling; setCity adds the same handler
		// to every castle so drags that start on a castle also pan.
		UIEventListener.Get(DragPanel).onDrag += OnDragEvent;

		_arrCitys = new List<UnityEngine.GameObject>();
		// Localized strings for the skill purchase popup are cached once here and reused by every
		// skill button tap.
		_strEventBattleMessag5 = GameDataManager.GetInstance().GetLang("EventBattleMessag5");
		_strSkillName1 = GameDataManager.GetInstance().GetLang("SkillName1");
		_strSkillName2 = GameDataManager.GetInstance().GetLang("SkillName2");
		_strSkillName3 = GameDataManager.GetInstance().GetLang("SkillName3");
		_strSkillName4 = GameDataManager.GetInstance().GetLang("SkillName4");
	}

	private void Start() {
		initCamera();
	}

	public void initCamera() {
		// Pans toward the player's own country city; initCameraLocation finds the castle by the
		// name setCity gives it, so the buttons must exist by this point.
		initCameraLocation(UserDataManager.GetInstance().Player.GetEcountryTypeID());
	}

	private void Update() {
		// A pinch compares the distance between the first two touches with the distance stored on
		// the previous frame.
		if (Input.touchCount > 1) {
			isScale = true;
			// Fingers moving apart switch to the zoomed-in state, and only when not already zoomed
			// in.
			if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > InitTouchDist) {
				TouchStatus = "Magnifying";
				// Zoom in 
				if (!IsZoomIn) {
					ZoomIn();
				}
			}else if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < InitTouchDist) {
				// Zoom out 
				if(IsZoomIn){
					ZoomOut();
				}
				TouchStatus = "Reducing";
			}
			// Stores this frame's distance so the next frame compares against it, making the check
			// frame to frame.
			InitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position); 
		}else {
			// Fewer than two touches ends the pinch state.
			isScale = false;
			TouchStatus = "Idle";
		}
	}

	private void OnDestroy() {
		// Tears down in reverse of setup: the background drag listener, then the castle buttons
		// and their listeners, then the dispatcher subscriptions.
		UIEventListener.Get(DragPanel).onDrag -= OnDragEvent;
		DragPanel = null;
		removeCity();
		_arrCitys = null;
		removeEvent();
	}

	public void Init() {
		// Both lists are fetched once and kept, and every later redraw pairs them by index with
		// the buttons.
		this._arrCityData = UserDataManager.GetInstance().SummerEvent.GetEventCity();
		this._arrCityGameData = GameDataManager.GetInstance().GetSummerEventCity();
		// Handlers are subscribed before the buttons are built; each subscription here is removed
		// in removeEvent on destroy.
		addEvent();
		setCity();
	}

	/// <summary>
	/// Tweens this panel over 0.3 seconds so the castle for the given city id is in view; ids other
	/// than 1, 2 and 3 do nothing.
	/// </summary>
	private void initCameraLocation(int contryType) {
		switch (contryType) {
		case 1:
			GameObject go = GameObject.Find ("EventBattle(Clone)/EventBattleBG");
			GameObject go2 = GameObject.Find ("BtnSummerEventCity_1");
			// Half of how far the background, scaled by its parent, overhangs the screen width in
			// 640-high units; this is the furthest the panel can move on x.
			float x = (go.transform.localScale.x * go.transform.parent.localScale.x - 640 * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height)) * 0.5f;
			float y = (go.transform.localScale.y * go.transform.parent.localScale.y - 640) * 0.5f;
			// City 1 clamps x from below and y from above, e.g. with a limit of 231 and the castle
			// at x -400, x becomes -231 and the panel moves to x 231.
			x = (-x < go2.transform.localPosition.x) ? (go2.transform.localPosition.x) : (-x);
			y = (y < go2.transform.localPosition.y) ? (y) : (go2.transform.localPosition.y);

			// The castle's parent is this panel (setCity parents every castle to it), so moving it
			// by the negated position brings the castle toward the screen centre.
			TweenPosition.Begin(go2.transform.parent.gameObject, 0.3f, new Vector3(-x, -y, go2.transform.parent.localPosition.z));
			break;
		case 2:
			go = GameObject.Find ("EventBattle(Clone)/EventBattleBG");
			go2 = GameObject.Find ("BtnSummerEventCity_2");
			x = (go.transform.localScale.x * go.transform.parent.localScale.x - 640 * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height)) * 0.5f;
			y = (go.transform.localScale.y * go.transform.parent.localScale.y - 640) * 0.5f;
			x = (-x < go2.transform.localPosition.x) ? (go2.transform.localPosition.x) : (-x);
			// City 2 clamps both axes from below.
			y = (-y < go2.transform.localPosition.y) ? (go2.transform.localPosition.y) : (-y);
			
			TweenPosition.Begin(go2.transform.parent.gameObject, 0.3f, new Vector3(-x, -y, go2.transform.parent.localPosition.z));
			break;
		case 3:
			go = GameObject.Find ("EventBattle(Clone)/EventBattleBG");
			go2 = GameObject.Find ("BtnSummerEventCity_3");
			x = (go.transform.localScale.x * go.transform.parent.localScale.x - 640 * ((float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height)) * 0.5f;
			y = (go.transform.localScale.y * go.transform.parent.localScale.y - 640) * 0.5f;
			// City 3 clamps both axes from above, keeping the panel from moving past the limits in
			// the positive direction.
			x = (x < go2.transform.localPosition.x) ? (x) : (go2.transform.localPosition.x);
			y = (y < go2.transform.localPosition.y) ? (y) : (go2.transform.localPosition.y);
			TweenPosition.Begin(go2.transform.parent.gameObject, 0.3f, new Vector3(-x, -y, go2.transform.parent.localPosition.z));
			break;
		}
	}

	private void addEvent() {
		EventBattleEventDispatcher.GetInstance().OnClickEventBattleUI += OnClickUIBrn;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdate += OnReceiveEventBattleUpdate;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventScan += OnReceiveEventScan;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleExit +=OnReceiveEventBattleExit;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleBuff += OnReceiveEventBattleBuff;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleEnd += OnReceiveEventBattleEnd;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMove += OnReceiveEventBattleMove;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunder += OnReceiveEventBattlePlunder;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleSoldierCountSkill += OnReceiveEventBattleSoldierCountSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMoveSkill += OnReceiveEventBattleMoveSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunderTimeSkill += OnReceiveEventBattlePlunderTimeSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackSkill += OnReceiveEventBattleAttackSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackedSkill += OnReceiveEventBattleAttackedSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttacked += OnReceiveEventBattleAttacked;
		EventBattleEventDispatcher.GetInstance().OnReceiveScEventFailSkillEvent += OnReceiveEventSkillFail;
	}

	private void removeEvent() {
		EventBattleEventDispatcher.GetInstance().OnClickEventBattleUI -= OnClickUIBrn;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdate -= OnReceiveEventBattleUpdate;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventScan -= OnReceiveEventScan;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleExit -=OnReceiveEventBattleExit;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleBuff -= OnReceiveEventBattleBuff;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleEnd -= OnReceiveEventBattleEnd;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMove -= OnReceiveEventBattleMove;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunder -= OnReceiveEventBattlePlunder;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleSoldierCountSkill -= OnReceiveEventBattleSoldierCountSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleMoveSkill -= OnReceiveEventBattleMoveSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattlePlunderTimeSkill -= OnReceiveEventBattlePlunderTimeSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackSkill -= OnReceiveEventBattleAttackSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttackedSkill -= OnReceiveEventBattleAttackedSkill;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttacked -= OnReceiveEventBattleAttacked;
		EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleAttack -= OnReceiveEventBattleAttack;
		EventBattleEventDispatcher.GetInstance().OnReceiveScEventFailSkillEvent -= OnReceiveEventSkillFail;
	}

	/// <summary>
	/// A failed skill request drops targeting mode, removes the highlights from every castle, and
	/// asks the rest of the UI to refresh.
	/// </summary>
	public void OnReceiveEventSkillFail() {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("EventBattle_Fail"), false);
		this._isSkill = false;
		showSkillEffect();
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}
	
	public void OnReceiveEventScan() {
		// Scan is treated as active while the remaining scan time is above zero.
		bool _flagScan = UserDataManager.GetInstance().SummerEvent.GetScanTime() > 0;
		int count = this._arrCitys.Count;
		for (int i = 0 ; i < count; ++i) {
			// Redraws each button from the lists taken in Init, pairing them with the buttons by
			// index.
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
		}
	}
	
	public void OnReceiveEventBattleAttack(string name, bool flag) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		// The flag picks between two localized messages, and ConvTagMsg fills in the other
		// player's name.
		if(flag) {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag10"), name), false);
		}else {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag11"), name), false);
		}
	}
	
	public void OnReceiveEventBattleAttacked(string name, bool flag) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		if(flag) {
		}else {
			// On a failed defence, the player's current city id decides both the message and
			// whether the camera moves.
			int cityIdx = UserDataManager.GetInstance().SummerEvent.GetEventUser().GetCityid();
			// Ids below 4 are passed straight to initCameraLocation, so ids 1 to 3 pan to that
			// city.
			if(cityIdx < 4) {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag9"), name), false);
				this.initCameraLocation(cityIdx);
			}else {
 				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag8"), name), false);
			}
		}
	}
	
	public void OnReceiveEventBattleAttackedSkill(string name) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag17"), name), false);
	}
	
	public void OnReceiveEventBattleSoldierCountSkill() {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("EventBattleMessag13"), false);
		// Clears targeting mode without redrawing the castle highlights, and only the dispatcher
		// refresh follows.
		this._isSkill = false;
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}
	
	/// <summary>
	/// After the move skill, targeting mode is cleared and the buttons are redrawn from the current
	/// data, with no alarm sound.
	/// </summary>
	public void OnReceiveEventBattleMoveSkill() {
		bool _flagScan = UserDataManager.GetInstance().SummerEvent.GetScanTime() > 0;
		this._isSkill = false;
		int count = this._arrCitys.Count;
		for (int i = 0 ; i < count; ++i) {
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
		}
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}
	
	public void OnReceiveEventBattlePlunderTimeSkill(string name) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		this._isSkill = false;
		showSkillEffect();
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag12"), name), false);
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}

	/// <summary>
	/// Type 2 selects message 12 on success and the other types select message 10; message 11 is
	/// used on failure for every type.
	/// </summary>
	public void OnReceiveEventBattleAttackSkill(int type, bool flag, string name) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_1);
		this._isSkill = false;
		if(type == 2) {
			if(flag) {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag12"), name), false);
			}else {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag11"), name), false);
			}
		}else {
			if(flag) {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag10"), name), false);
			}else {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag11"), name), false);
			}
		}
		showSkillEffect();
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}
	
	public void OnReceiveEventBattlePlunder(int coin, int food, int exploit) {
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.ALARM_2);
		// Looks up the VIP row for the player's VIP level to see if plunder gains are multiplied.
		VoGdVIP gameData = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		string vipBonusMsg = string.Empty;
		// The VIP bonus line is only prefixed when the multiplier is above 1; otherwise the popup
		// shows the three gains alone.
		if(gameData.SummerEventPN > 1) {
			vipBonusMsg = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIP_BONUS1"), gameData.Level.ToString(),gameData.SummerEventPN.ToString());
		}
		// The three gains are formatted and passed as an array, so ConvTagMsg fills them into the
		// message tags in the order coin, food, exploit.
		string[] strArr = {CommonUtil.GetInstance().ConvNumToStr(coin), CommonUtil.GetInstance().ConvNumToStr(food), CommonUtil.GetInstance().ConvNumToStr(exploit)};
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(vipBonusMsg + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag7"), strArr), false);
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
	}
	
	public void OnReceiveEventBattleUpdate() {
		// Fires the dispatcher refresh before redrawing the castles.
		EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
		bool _flagScan = UserDataManager.GetInstance().SummerEvent.GetScanTime() > 0;
		int count = this._arrCitys.Count;
		// While targeting, the current skill highlight is set again on each button after its data,
		// so it stays shown through the update.
		if(this._isSkill) {
			for (int i = 0 ; i < count; ++i) {
				this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
				this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
				this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetSkillEffect(this._selectedSkillIndex,this._isSkill);
			}
		}else {
			for (int i = 0 ; i < count; ++i) {
				this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
				this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
			}
		}
	}
	
	public void OnReceiveEventBattleMove() {
		bool _flagScan = UserDataManager.GetInstance().SummerEvent.GetScanTime() > 0;
		int count = this._arrCitys.Count;
		for (int i = 0 ; i < count; ++i) {
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
		}
	}
	
	public void OnReceiveEventBattleExit() {
		// Leaving drops the player's event state locally and sets ScreenChange to 0, the same
		// value set when the event ends.
		UserDataManager.GetInstance().SummerEvent.DeleteEventUser();
		GameDataManager.GetInstance().ScreenChange = 0;
	}
	
	public void OnReceiveEventBattleEnd() {
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag15"), string.Empty, null);
		GameDataManager.GetInstance().ScreenChange = 0;
	}
	
	public void OnReceiveEventBattleBuff(bool success) {
		// A granted buff only needs a UI refresh; a refused one shows message 22.
		if(success) {
			EventBattleEventDispatcher.GetInstance().OnRefreshEventBattleUIAction();
		}else {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("EventBattleMessag22"), false);
		}
	}

	private void buyGold() {
		// Opens large popup 36; used as the callback when the player lacks points.
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}

	public void OnClickUIBrn(string name) {
		// Reset first so that non-skill buttons leave no old slot for a later buyEventSkill call.
		_buySkillIdx = -1;
		switch(name) {
		case "VBtnGoldBuff":
			// Buffs are refused only when both attack and defence buffs are at 50 or more; either
			// one below 50 lets the purchase go on.
			if(UserDataManager.GetInstance().SummerEvent.GetAttackBuff() >= 50 && UserDataManager.GetInstance().SummerEvent.GetDefenceBuff() >= 50) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag20"), string.Empty, null);
				return;
			}
			int needGold = GameDataManager.GetInstance().GetSummerEventConfig().NeedBuffGold;
			if(checkGold(needGold)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_2);
				// The cost fills the message tag, then "{2}" is replaced with the player's current
				// points so the popup shows cost and balance.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag2"), needGold).Replace("{2}",CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())),string.Empty,OnBuffGold);
			}else {
				// Not enough points offers buyGold as the confirm action.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"),string.Empty,buyGold);
			}
			break;
		case "VBtnExBuff":
			if(UserDataManager.GetInstance().SummerEvent.GetAttackBuff() >= 50 && UserDataManager.GetInstance().SummerEvent.GetDefenceBuff() >= 50) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag20"), string.Empty, null);
				return;
			}
			// Exploit cost grows with player level, e.g. ExploitPN 20 at level 15 costs 300.
			int needExploit = GameDataManager.GetInstance().GetSummerEventConfig().ExploitPN * UserDataManager.GetInstance().Player.GetLevel();
			if(checkExploit(needExploit)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag3"), needExploit).Replace("{2}",CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetExploit())),string.Empty,OnBuffEx);
			}else {
				// Missing exploit shows a notice with no follow-up action.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_210001"),string.Empty,null);
			}
			break;
		case "VBtnPlunder":
			if(this.checkPlunder()) {
				// Plunder needs a zero plunder timer and a current city id of 4 or above; ids
				// below 4 get message 14.
				if(UserDataManager.GetInstance().SummerEvent.GetEventUser().GetCityid() < 4) {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag14"), string.Empty, null);
				}else {
					EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
					SMSendManager.GetInstance().RequestSEventPlunder();
				}
			}else {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("EventBattleMessag1"), string.Empty, null);
			}
			break;
		case "VBtnScan":
			int needGold1 = GameDataManager.GetInstance().GetSummerEventConfig().ScanPrice;
			if(checkGold(needGold1)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_2);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EventBattleMessag4"), needGold1),string.Empty,OnScanGold);
			}else {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_20001"),string.Empty,null);
			}
			break;
		case "VBtnCity":
			EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
			// Leaving the event is requested at once, with no confirmation popup.
			SMSendManager.GetInstance().RequestSEventExit();
			break;
		case "VBtnSkill1":
			_buySkillIdx = 0;
			// Skill 0 is used straight away after a confirmation, with no city target.
			if(this.checkSkill(0)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("EventBattleMessag16"), string.Empty, OnSkill1);
			}else {
				int point = UserDataManager.GetInstance().Player.GetPoint();
				_buySkillPrice = GameDataManager.GetInstance().GetSummerEventConfig().SkillPrice1;
				// A locked skill offers a purchase popup showing skill name, price and current
				// points; buyEventSkill reads the stored slot and price.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(_strEventBattleMessag5, new string[] { _strSkillName1, _buySkillPrice.ToString(), point.ToString() }), string.Empty, buyEventSkill);
			}
			break;
		case "VBtnSkill2":
			_buySkillIdx = 1;
			if(this.checkSkill(1)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				// Skills 1 to 3 enter or leave targeting mode instead of sending a request, and a
				// city tap then picks the target.
				this._selectedSkillIndex = 1;
				// The flag is toggled whatever skill was active, so tapping skill 3 while skill 2
				// is targeting sets index 2 and turns targeting off.
				this._isSkill = !this._isSkill;
				showSkillEffect();
			}else {
				int point = UserDataManager.GetInstance().Player.GetPoint();
				_buySkillPrice = GameDataManager.GetInstance().GetSummerEventConfig().SkillPrice2;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(_strEventBattleMessag5, new string[] { _strSkillName2, _buySkillPrice.ToString(), point.ToString() }), string.Empty, buyEventSkill);
			}
			break;
		case "VBtnSkill3":
			_buySkillIdx = 2;
			if(this.checkSkill(2)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				this._selectedSkillIndex = 2;
				this._isSkill = !this._isSkill;
				showSkillEffect();
			}else {
				int point = UserDataManager.GetInstance().Player.GetPoint();
				_buySkillPrice = GameDataManager.GetInstance().GetSummerEventConfig().SkillPrice3;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(_strEventBattleMessag5, new string[] { _strSkillName3, _buySkillPrice.ToString(), point.ToString() }), string.Empty, buyEventSkill);
			}
			break;
		case "VBtnSkill4":
			_buySkillIdx = 3;
			if(this.checkSkill(3)) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				this._selectedSkillIndex = 3;
				this._isSkill = !this._isSkill;
				showSkillEffect();
			}else {
				int point = UserDataManager.GetInstance().Player.GetPoint();
				_buySkillPrice = GameDataManager.GetInstance().GetSummerEventConfig().SkillPrice4;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance().ConvTagMsg(_strEventBattleMessag5, new string[] { _strSkillName4, _buySkillPrice.ToString(), point.ToString() }), string.Empty, buyEventSkill);
			}
			break;
		}
	}

	public void buyEventSkill() {
		int point = UserDataManager.GetInstance().Player.GetPoint();
		// Points are checked again on confirm, against the price stored when the popup opened.
		if(point >= _buySkillPrice) {
			SMSendManager.GetInstance().RequestSEventBuySkill(_buySkillIdx);
		} else {
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, buyGold);
		}
	}

	public void OnSkill1() {
		// -1 stands for no target city for skill 0.
		SMSendManager.GetInstance().RequestSEventSkill(0, -1);
	}
	
	public void OnBuffGold() {
		// Buff type 0 is paid with points and type 1 with exploit, matching the two buff buttons.
		SMSendManager.GetInstance().RequestSEventBuff(0);
	}
	
	public void OnBuffEx() {
		SMSendManager.GetInstance().RequestSEventBuff(1);
	}

	public void OnScanGold() {
		SMSendManager.GetInstance().RequestSEventScan();
	}

	/// <summary>
	/// Pushes the selected skill and the on or off flag to every castle; called with _isSkill false
	/// to clear the highlights.
	/// </summary>
	private void showSkillEffect() {
		int count = this._arrCitys.Count;
		for(int i = 0 ; i < count ; ++i) {
			this._arrCitys[i].GetComponent<VBtnEventBattleObject>().SetSkillEffect(this._selectedSkillIndex,this._isSkill);
		}
	}

	private void setCity() {
		// Button count follows the game data list; _arrCityData is read with the same index, so it
		// must hold at least that many entries in the same order.
		int count = this._arrCityGameData.Count;
		bool _flagScan = UserDataManager.GetInstance().SummerEvent.GetScanTime() > 0;
		for(int i = 0 ; i < count ; ++i) {
			GameObject mod = (GameObject)Instantiate(Resources.Load("Prefabs/EventBattle/EventBattleCastle"));
			// The name carries the city id so initCameraLocation can find the castle with
			// GameObject.Find.
			mod.name = "BtnSummerEventCity_" + _arrCityGameData[i].idx;
			// Parenting to this panel makes the castles move with it when dragged or tweened.
			mod.transform.parent = base.transform;
			mod.transform.localScale = new Vector3(1.4f, 1.4f, 1f);
			mod.GetComponent<VBtnEventBattleObject>().SetData(this._arrCityData[i],this._arrCityGameData[i]);
			mod.GetComponent<VBtnEventBattleObject>().SetScan(_flagScan);
			UIEventListener.Get(mod).onClick += OnClickSummerCity;
			// Drags that start on a castle are forwarded to the panel drag handler, so the map
			// still pans.
			UIEventListener.Get(mod).onDrag += OnDragEvent;
			this._arrCitys.Add(mod);
		}
	}

	private void removeCity() {
		int count = this._arrCitys.Count;
		for(int i = 0; i < count ; ++i) {
			// Listeners are removed before each object is destroyed, and the list is then cleared
			// so later loops see no entries.
			UIEventListener.Get(_arrCitys[i]).onClick -= OnClickSummerCity;
			UIEventListener.Get(_arrCitys[i]).onDrag -= OnDragEvent;
			DestroyImmediate(_arrCitys[i]);
			_arrCitys[i] = null;
		}
		_arrCitys.Clear();
	}

	public void OnClickSummerCity(GameObject go) {
		VBtnEventBattleObject script = go.GetComponent<VBtnEventBattleObject>();
		// Attack and move eligibility are read from the tapped castle before the branch.
		bool _flag1 = script.IsAttack();
		bool _flag2 = script.IsMove();
		
		// In targeting mode the tap picks the skill target, and outside it the tap moves or
		// attacks; skill index values other than 1 to 3 send nothing.
		if(_isSkill) {
			switch (_selectedSkillIndex) {
			case 1:
				// Skill 1 needs a castle of the player's own country, a finished move timer, and a
				// castle the player does not own.
				if(script.GetContry() == UserDataManager.GetInstance().Player.GetEcountryTypeID() &&
				   this.checkMove() && !script.IsOwner()) {
					EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
					SMSendManager.GetInstance().RequestSEventSkill(_selectedSkillIndex, script.GetData().idx);
				}
				break;
			case 2:
				// Skill 2 needs an attackable castle, attacks left with no move pending, and a
				// castle the player does not own.
				if(script.IsAttack() && this.checkAttack() && !script.IsOwner()) {
					EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
					SMSendManager.GetInstance().RequestSEventSkill(_selectedSkillIndex, script.GetData().idx);
				}	
				break;
			case 3:
				// Skill 3 needs a city id above 3 that belongs to some country (not -1) other than
				// the player's, plus attack readiness.
				if(this.checkAttack() && script.GetData().idx > 3 && script.GetContry() != -1 &&
				   script.GetContry() != UserDataManager.GetInstance().Player.GetEcountryTypeID() && !script.IsOwner()) {
					EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
					SMSendManager.GetInstance().RequestSEventSkill(_selectedSkillIndex, script.GetData().idx);
				}
				break;
			}
		}else {
			// Attacking is sent as a move request to the target city.
			if(_flag1 && this.checkAttack() && !script.IsOwner()) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				SMSendManager.GetInstance().RequestSEventMove(script.GetData().idx);
			}
			
			if(_flag2 && this.checkMove() && !script.IsOwner()) {
				EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
				SMSendManager.GetInstance().RequestSEventMove(script.GetData().idx);
			}
		}
	}

	private bool checkAttack() {
		// An attack needs at least one attack left and a move timer at zero.
		return UserDataManager.GetInstance().SummerEvent.GetAttackCount() > 0 && UserDataManager.GetInstance().SummerEvent.GetMoveTime() == 0;
	}
	
	private bool checkMove() {
		return UserDataManager.GetInstance().SummerEvent.GetMoveTime() == 0;
	}
	
	private bool checkPlunder() {
		// Plunder is ready only once its timer reaches zero.
		return UserDataManager.GetInstance().SummerEvent.GetPlunderTime() == 0;
	}
	
	private bool checkGold(int needGold) {
		// Points are the currency for buffs, scans and skill purchases.
		return (UserDataManager.GetInstance().Player.GetPoint() >= needGold);
	}
	
	private bool checkExploit(int needExploit) {
		return (UserDataManager.GetInstance().Player.GetExploit() >= needExploit);
	}
	
	private bool checkSkill(int index) {
		// Index is the skill slot 0 to 3; false means the skill must be bought first.
		return UserDataManager.GetInstance().SummerEvent.GetEnableSkill(index);
	}
}
