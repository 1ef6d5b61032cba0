/*
 * Shows one page of castle buttons for the city in _cityId on a background that can be panned and
 * pinch-zoomed. ShowMapPageIndex loads the city data and requests the area list. The ScAreaList
 * network event then runs ShowList, which rebuilds the buttons from the user occupation list.
 * Clicking a button requests its owner's info, and the ScAreaCityInfor reply picks a popup type.
 * Page buttons on the title bar request other pages; its VUIAreaTitle component is added in Start
 * and destroyed in OnDestroy.
 */
using Model.GameData;
using Model.UserData;
using Model.UserData.vo;
using System.Collections.Generic;
using UnityEngine;

public class VMArea : DragablePanel {
	/// <summary>
	/// Must be set before ShowMapPageIndex, which reads it to load _cityData and request the list;
	/// the page handlers reuse it.
	/// </summary>
	public int _cityId;

	VoGdCity              _cityData = null;
	public int            _curPageNum;
	List<VoUdOccupation>  _listOccupation;
	List<GameObject>      _btnList = null;
	GameObject            _resTitle = null;
	VUIAreaTitle          UIAreaTitle = null;
	/// <summary>
	/// The player's own city, compared with _cityData by LevelLimit and idx when a popup type is
	/// chosen.
	/// </summary>
	VoGdCity              _userCityData = null;

	/// <summary>
	/// Pan ranges are half of how far the VAreaBG background overhangs a UI 640 units tall, whose
	/// width follows the screen aspect. Example: a 1280 x 1000 background on a 16:9 screen gives
	/// uiW of about 1137.8. The zoomed-in ranges are then y 180 and x about 71.1. f is the larger
	/// of 0.64 and 0.889, and the zoomed-out ranges become y about 124.4 and x 0. So f is the
	/// smallest scale at which the background still covers the UI in both axes.
	/// </summary>
	void Awake() {
		ScrollSpeed = 0.003f;
		IsZoomIn = true;
		isScale = false;

		float mapH = this.transform.Find("VAreaBG").localScale.y;
		float mapW = this.transform.Find("VAreaBG").localScale.x;
		float uiH = 640;
		float uiW = 640 * ((float)Screen.width / (float)Screen.height);

		_yZoomInTempRange = (mapH - uiH)*0.5f;
		_xZoomInTempRange = (mapW - uiW)*0.5f;

		float f = (uiH / mapH) > (uiW / mapW) ? (uiH / mapH) : (uiW / mapW);
		_yZoomOutTempRange = (mapH * f - uiH)*0.5f;
		_xZoomOutTempRange = (mapW * f - (640 * ((float)Screen.width / (float)Screen.height)))*0.5f;
		ScaleX = f;
		ScaleY = f;

		_xRange = _xZoomInTempRange;
		_yRange = _yZoomInTempRange;
		
		InitGameObject();
		AddEvent();

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaList             += ShowList;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaCityInfor        += ScAreaCityInfor;
		EventDispatcher.AreaEventDispatcher.GetInstance().CityRefreshEvent          += OnRefresh;
		
		UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickEvent						+= OnTitleUIBackPageBtnClickEvent;
		UIEventDispatcher.GetInstance().TitleUINextPageBtnClickEvent						+= OnTitleUINextPageBtnClickEvent;
		
		this._btnList       = new List<GameObject>();
		this._userCityData  = GameDataManager.GetInstance().GetCity(UserDataManager.GetInstance().Player.GetECityId());
	}

	void Start() {
		this._resTitle = GameObject.Find("UITitle");
		// Requires a scene object named UITitle. The resource title behaviour is switched off
		// while the area title added next drives the same object.
		if (this._resTitle.GetComponent<VUIResourceTitle>()) {
			this._resTitle.GetComponent<VUIResourceTitle>().enabled = false;
		}
		this.UIAreaTitle = this._resTitle.AddComponent<VUIAreaTitle>();

	}
	
	/// <summary>
	/// Compares the current two-finger distance with the one stored on the previous frame.
	/// Spreading zooms in and pinching zooms out, each only if not already in that state. With
	/// fewer than two touches the scale flag is cleared.
	/// </summary>
	void Update() {
		if (Input.touchCount > 1) {
			isScale = true;
			if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > InitTouchDist) {
				TouchStatus = "Magnifying";
				if (!IsZoomIn) {
					ZoomIn();
				}
			} else if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < InitTouchDist) {
				if (IsZoomIn) {
					ZoomOut();
				}
				TouchStatus = "Reducing";
			}
			InitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		} else {
			isScale = false;
			TouchStatus = "Idle";
		}
	}

	/// <summary>
	/// Detaches the dispatcher handlers attached in Awake so the singletons no longer call into
	/// this object, and removes the title component added in Start.
	/// </summary>
	void OnDestroy() {
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaList             -= ShowList;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaCityInfor        -= ScAreaCityInfor;
		EventDispatcher.AreaEventDispatcher.GetInstance().CityRefreshEvent          -= OnRefresh;
		UIEventListener.Get(DragPanel).onDrag   -= OnDragEvent;
		UIEventListener.Get(DragPanel).onPress  -= OnDragPanelPressEvent;

		UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickEvent						-= OnTitleUIBackPageBtnClickEvent;
		UIEventDispatcher.GetInstance().TitleUINextPageBtnClickEvent						-= OnTitleUINextPageBtnClickEvent;
		
		Destroy(this.UIAreaTitle);

		this.UIAreaTitle        = null;
		this._resTitle          = null;
		this.DragPanel          = null;
	}

	void InitGameObject() {
		this.DragPanel = GameObject.Find("VAreaBG");
	}

	void AddEvent() {
		UIEventListener.Get(DragPanel).onDrag += OnDragEvent;
	}
	
	/// <summary>
	/// A button whose VBtnArea has no data sends nothing; otherwise the owner lookup comes back
	/// through ScAreaCityInfor.
	/// </summary>
	public void OnClickEvent(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		VoUdOccupation data = go.GetComponent<VBtnArea>().GetData();
		if (data != null) {
			SMSendManager.GetInstance().RequestAreaPlayerInfo(data.OwnerPlayerID);
		}
	}
	
	/// <summary>
	/// Relies on _cityData from ShowMapPageIndex. Example: take an allied city in the same level
	/// range, owned by someone else, with city level 35 and player level 40. It passes the under-31
	/// test and falls to ALLY_CITY_TYPE_1. If either level were 30, it would get ALLY_CITY_TYPE_3.
	/// </summary>
	public void ScAreaCityInfor(VoUdOccupation data) {
		VAreaPopup.AreaPopupType popupId = VAreaPopup.AreaPopupType.OWNER_CITY;
		if (data.ECountryTypeID == UserDataManager.GetInstance().Player.GetEcountryTypeID()) {                    // 봉록지간 아군성
			if (this._cityData.LevelLimit == this._userCityData.LevelLimit) {  //  봉록지간 아군과 같은 레벨범위
				if (data.OwnerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID()) {
					popupId = VAreaPopup.AreaPopupType.OWNER_CITY;
				} else if (data.Level < 31 || UserDataManager.GetInstance().Player.GetLevel() < 31) {
					popupId = VAreaPopup.AreaPopupType.ALLY_CITY_TYPE_3;
				} else if (UserDataManager.GetInstance().Player.GetLevel() < 30) {
					popupId = VAreaPopup.AreaPopupType.ALLY_CITY_TYPE_2;
				} else {
					popupId = VAreaPopup.AreaPopupType.ALLY_CITY_TYPE_1;
				}
			} else {                                                                // 봉록지간 아군과 다른 레벨범위
				if (data.Level < 31 || UserDataManager.GetInstance().Player.GetLevel() < 31) {
					popupId = VAreaPopup.AreaPopupType.ALLY_CITY_TYPE_3;
				} else {
					popupId = VAreaPopup.AreaPopupType.ALLY_CITY_TYPE_2;
				}
			}
		} else {
			// For enemy cities the player's own city is checked first; there a country type of 0
			// gets ENEMY_CITY_TYPE_1, the same as the same-level-range case.
			if (this._cityData.idx == this._userCityData.idx) {
				if (data.ECountryTypeID == 0) popupId = VAreaPopup.AreaPopupType.ENEMY_CITY_TYPE_1;
				else							popupId = VAreaPopup.AreaPopupType.ENEMY_CITY_TYPE_3;
			} else if (this._cityData.LevelLimit == this._userCityData.LevelLimit) {          // 현재지역
				popupId = VAreaPopup.AreaPopupType.ENEMY_CITY_TYPE_1;
			} else {                                                                // 봉록지간 적성
				popupId = VAreaPopup.AreaPopupType.ENEMY_CITY_TYPE_2;
			}
		}
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		EventDispatcher.AreaEventDispatcher.GetInstance().OnTouchCity(popupId, data);
	}
	
	/// <summary>
	/// Needs UIAreaTitle from Start. The old buttons are removed before the new list is built, so
	/// no button from the previous page remains.
	/// </summary>
	public void ShowList() {
		UIAreaTitle.SetPageNum(this._curPageNum);
		this._listOccupation = UserDataManager.GetInstance().Occupation.GetOccupationList();
		removeCity();
		addCity();
	}

	/// <summary>
	/// Only buttons owned by the player change: their data takes the player's protect time as
	/// SuspensionTime and is passed back through SetData.
	/// </summary>
	public void OnRefresh() {
		foreach (GameObject btnGo in this._btnList) {
			VoUdOccupation data = btnGo.GetComponent<VBtnArea>().GetData();
			if (data.OwnerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID()) {
				data.SuspensionTime = UserDataManager.GetInstance().Player.GetProtectTime();
				btnGo.GetComponent<VBtnArea>().SetData(data);
			}
		}
	}
	
	/// <summary>
	/// Both page handlers take the page number supplied by the title bar and request the list
	/// again; the reply arrives through ShowList.
	/// </summary>
	private void OnTitleUIBackPageBtnClickEvent(int pNum) {
		this._curPageNum = pNum;

		SMSendManager.GetInstance().RequestAreaList(_cityId, _curPageNum);
	}

	private void OnTitleUINextPageBtnClickEvent(int pNum) {
		this._curPageNum = pNum;

		SMSendManager.GetInstance().RequestAreaList(_cityId, _curPageNum);
	}

	public void ShowMapPageIndex(int pageIndex) {
		this._curPageNum = pageIndex;
		this._cityData = GameDataManager.GetInstance().GetCity(_cityId);
		SMSendManager.GetInstance().RequestAreaList(_cityId, this._curPageNum);
	}

	/// <summary>
	/// Creates one CastleBtn prefab per occupation entry, named VBtnCastle1, VBtnCastle2 and so on,
	/// at unit scale under this panel. Press and drag are hooked as well as click, so a drag that
	/// starts on a button still reaches the panel's drag handler.
	/// </summary>
	private void addCity() {
		if(this._btnList == null) this._btnList = new List<GameObject>();

		GameObject btnGo = null;
		for(int i = 0; i < this._listOccupation.Count; i++) {
			btnGo = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Area/CastleBtn"));
			btnGo.name = "VBtnCastle"+(i+1).ToString();
			btnGo.transform.parent = this.transform;
			btnGo.transform.localScale = new Vector3(1f, 1f, 1f);
			btnGo.GetComponent<VBtnArea>().SetData(this._listOccupation[i]);
			
			UIEventListener.Get(btnGo.gameObject).onPress += OnPressEvent;
			UIEventListener.Get(btnGo.gameObject).onClick += OnClickEvent;
			UIEventListener.Get(btnGo.gameObject).onDrag += OnDragEvent;
			
			this._btnList.Add(btnGo);
		}
	}
	
	/// <summary>
	/// Unhooks each button's handlers before destroying it, then empties the list ready for
	/// addCity.
	/// </summary>
	private void removeCity() {
		if(this._btnList == null) return;


		foreach (GameObject btnGo in this._btnList) {
			UIEventListener.Get(btnGo.gameObject).onPress -= OnPressEvent;
			UIEventListener.Get(btnGo.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(btnGo.gameObject).onDrag -= OnDragEvent;

			Destroy(btnGo.gameObject);
		}
		this._btnList.Clear();
	}
}
