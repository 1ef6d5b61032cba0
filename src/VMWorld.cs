using UnityEngine;
using Model.GameData.vo;
using System.Collections.Generic;
using EventDispatcher;

public class VMWorld : DragablePanel {
	
	public enum WorldMapType {
		NORAML = 0,
		BATTLE
	}
	
	private WorldMapType _type;
	
	private List<VoUdCity> _cityList;
	
	private List<GameObject> _arrCity;
	private List<GameObject> _arrPort;
	
	private GameObject _goCountrySelect;
	private int _countryId;
	
	private VoGdHarbor _currentPortdata;
	
	private void Awake()
	{
		ScrollSpeed = 0.003f;
		IsZoomIn = true;
		isScale = false;
		float height = this.transform.Find("WorldBG").localScale.y;
		float width = this.transform.Find("WorldBG").localScale.x;
	
		float height2 = 640f;
		float width2 = 640f * ((float)Screen.width / (float)Screen.height);
		
		// 确定地图被操控的范围
		_yZoomInTempRange = (height - height2) * 0.5f;
		_xZoomInTempRange = (width - width2) * 0.5f;
		
		// 由于宽高比的差别 算出最大的拉伸比例
		float maxTempScale = height2/height > width2/width ? height2/height : width2/width;
		
		_yZoomOutTempRange = (height * maxTempScale - 640f) * 0.5f;
		_xZoomOutTempRange = (width * maxTempScale - 640f*((float)Screen.width/(float)Screen.height ))*0.5f;
		
		ScaleX = maxTempScale;
		ScaleY = maxTempScale;
		
		_xRange = _xZoomInTempRange;
		_yRange = _yZoomInTempRange;
		
		InitGameObject();
		AddEvent();

		if(UserDataManager.GetInstance().Player.GetECityId() >= 21) {
			_type = WorldMapType.BATTLE;
		} else {
			_type = WorldMapType.NORAML;
		}
		
		SMSendManager.GetInstance().ReqeustCityList((int)_type);
		
		WorldEventDispatcher.GetInstance().SwitchWorldMapPage += new WorldEventDispatcher.SwitchWorldMapPageDelegate(OnSwitchPage);
		WorldEventDispatcher.GetInstance().WorldMapCityMigrationSuccess += new WorldEventDispatcher.WorldMapCityMigrationSuccessDelegate(OnSuccesMigration);
		
		WorldEventDispatcher.GetInstance().OnReceivePortInfor += new WorldEventDispatcher.OnReceivePortInforDelegate(OnReceivePortInfor);
		
		_arrCity = new List<GameObject>();
		_arrPort = new List<GameObject>();
	}
	
	private void Start() {
		if(!GameObject.Find("tutoBoxCollider")) {
			OpenCountrySelect();
		}
	}
	
	private void Update()
	{
		#if !UNITY_EDITOR && UNITY_ANDROID
		
		// 若手指按住了两个点
		if(Input.touchCount > 1) {
	        isScale = true;
			if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > InitTouchDist) {
				
				TouchStatus = "Magnifying";
				
				if (!IsZoomIn){
					ZoomIn();
				}
			} else if (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < InitTouchDist){
				if (IsZoomIn){
					ZoomOut();
				}
				
				TouchStatus = "Reducing";
			}
			
			InitTouchDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		} else {
			isScale = false;
			TouchStatus = "Idle";
		}
	
		#endif
	}
	
	private void OnDestroy()
	{
		UIEventListener.Get(DragPanel).onDrag -= OnDragEvent;
		WorldEventDispatcher.GetInstance().SwitchWorldMapPage -= OnSwitchPage;
		WorldEventDispatcher.GetInstance().WorldMapCityMigrationSuccess -= OnSuccesMigration;
		
		NetworkEventDispatcher.GetInstance().ScCityList -= OnCityList;
		
		WorldEventDispatcher.GetInstance().OnReceivePortInfor -= OnReceivePortInfor;
		
		removeCity();
		removePort();
		_arrCity = null;
		_arrPort = null;
		DragPanel = null;
		
		_goCountrySelect = null;
	}
	
	// ----------------------------------------------------------------
	// 初始化部分
	// ----------------------------------------------------------------
	
	private void InitGameObject()
	{
		DragPanel = GameObject.Find("WorldBG");
	}
	
	private void AddEvent()
	{
		UIEventListener.Get(DragPanel).onDrag += OnDragEvent;
		NetworkEventDispatcher.GetInstance().ScCityList += OnCityList;
	}
	
	// ------------------------------------------
	// 事件处理函数
	// ------------------------------------------
	
	private void OnClickEvent(GameObject go)
	{
		VBtnWorld tData = go.GetComponent<VBtnWorld>();
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		VoGdCity data = tData.GetData();
		VoUdCity uData = tData.GetUserData();
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		WorldEventDispatcher.GetInstance().WorldMapCityClickAction(data, uData);
	}
	
	private void OnClickPortEvent(GameObject go) {

		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		
		_currentPortdata = go.GetComponent<VBtnPort>().GetData();
		
		SMSendManager.GetInstance().RequestHarborInfo(_currentPortdata.idx);
	}
	
	public void OnReceivePortInfor() {
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		WorldEventDispatcher.GetInstance().WorldMapPortClickAction(_currentPortdata);
	}
	
	private void OnSuccesMigration(int cityId)
	{
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		if(_goCountrySelect) CloseCountrySelect();
		
		switch( cityId ) {
		case 3:
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(441 - ((float)Screen.width / (float)Screen.height - 1.5f) * 430, -229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				0, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_HIETROY_Y_DES"),
				string.Empty,
				null);
			break;
		case 4:
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(-439 + ((float)Screen.width / (float)Screen.height - 1.5f) * 430, 229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				0, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_HIETROY_B_DES"),
				string.Empty,
				null);
			break;
		case 5:
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(-439 + ((float)Screen.width / (float)Screen.height - 1.5f) * 430, -229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				0, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_HIETROY_X_DES"),
				string.Empty,
				null);
			break;
		}
		
		// remove city
		removeCity();
		// 显示城池
		showCity();
		if(UserDataManager.GetInstance().Player.GetEcountryTypeID() != 0) {
			GameDataManager.GetInstance().IncAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 0);
		}
	}
	
	private void OnSwitchPage()
	{
		removeCity();
		removePort();
		
		switch (_type)
		{
		case WorldMapType.NORAML:
			_type = WorldMapType.BATTLE;
			break;
		case WorldMapType.BATTLE:
			_type = WorldMapType.NORAML;
			break;
		}
		
		SMSendManager.GetInstance().ReqeustCityList((int)_type);
	}
	
	// ----------------------------------------------------------------
	// 控件事件
	// ----------------------------------------------------------------
	
	private void OnCityList()
	{
		_cityList = UserDataManager.GetInstance().City.GetCityList();
		showCity();
		showPort();
	}
	
	private void showCity()
	{
		for(int i = 0; i < _cityList.Count; ++i) {
			VoUdCity city = _cityList[i];
            VoGdCity cityData = GameDataManager.GetInstance().GetCity(city.ECityID);
			
			// 不是帝国的玩家 不显示米卡与日出之国城池
			if (UserDataManager.GetInstance().Player.GetEcountryTypeID() != 0 && (city.ECityID == 1 || city.ECityID == 2)) {
				continue;
			}

            GameObject cityObj = Instantiate(Resources.Load("Prefabs/World/WorldMapObject")) as GameObject;
            cityObj.transform.parent = transform;
            cityObj.transform.localScale = new Vector3(1, 1, 1);
			
            cityObj.GetComponent<VBtnWorld>().SetData(cityData, city);
            cityObj.name = cityData.Name;
            UIEventListener.Get(cityObj.gameObject).onPress += OnPressEvent;
            UIEventListener.Get(cityObj.gameObject).onClick += OnClickEvent;
            UIEventListener.Get(cityObj.gameObject).onDrag += OnDragEvent;
			
			_arrCity.Add(cityObj);
		}
	}
	
	private void showPort() {
		List<VoGdHarbor> list = GameDataManager.GetInstance().GetHarborList();
		
		for(int i = 0; i < list.Count; ++i)
		{
			VoGdHarbor port = list[i];
			
			//貫통여부
			if( UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear((int)port.ShowEBattleArmyID) == 1 )
			{
	            GameObject harborObj = Instantiate(Resources.Load("Prefabs/World/HarborLong")) as GameObject;
	            harborObj.transform.parent = transform;
	            harborObj.transform.localScale = new Vector3(1, 1, 1);
				
				harborObj.name = port.Name;
				
	            UIEventListener.Get(harborObj.gameObject).onPress += OnPressEvent;
	            UIEventListener.Get(harborObj.gameObject).onClick += OnClickPortEvent;
	            UIEventListener.Get(harborObj.gameObject).onDrag += OnDragEvent;
				
				VBtnPort tVBtnPort = harborObj.AddComponent<VBtnPort>();
				tVBtnPort.SetData(port);
				
				_arrPort.Add(harborObj);
			}
		}
	}
	
	private void removeCity()
	{
		for(int i = 0 ; i < _arrCity.Count; ++i) {
            UIEventListener.Get(_arrCity[i]).onPress -= OnPressEvent;
            UIEventListener.Get(_arrCity[i]).onClick -= OnClickEvent;
            UIEventListener.Get(_arrCity[i]).onDrag -= OnDragEvent;
			GameObject.Destroy(_arrCity[i]);
			_arrCity[i] = null;
		}
		_arrCity.Clear();
	}
	
	private void removePort()
	{
		for(int i = 0 ; i < _arrPort.Count; ++i) {
            UIEventListener.Get(_arrPort[i]).onPress -= OnPressEvent;
            UIEventListener.Get(_arrPort[i]).onClick -= OnClickPortEvent;
            UIEventListener.Get(_arrPort[i]).onDrag -= OnDragEvent;
			GameObject.Destroy(_arrPort[i]);
			_arrPort[i] = null;
		}
		_arrPort.Clear();
	}
	
	private void OnClickBtn(GameObject go) {
		
		_countryId = 0;
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		
		if(go.name == "Country1Btn") {
			_countryId = 1;
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(-439 + ((float)Screen.width / (float)Screen.height - 1.5f) * 430, 229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				1, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_B_ORIGIN"),
				string.Empty,
				OnClickYes);
		
		} else if(go.name == "Country2Btn") {
			_countryId = 2;
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(441 - ((float)Screen.width / (float)Screen.height - 1.5f) * 430, -229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				1, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_Y_ORIGIN"),
				string.Empty,
				OnClickYes);
		} else if(go.name == "Country3Btn") {
			_countryId = 3;
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(-439 + ((float)Screen.width / (float)Screen.height - 1.5f) * 430, -229, 0));
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				1, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_X_ORIGIN"),
				string.Empty,
				OnClickYes);
		} else if(go.name == "Country4Btn") {
			_countryId = 99;
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				1, 
				GameDataManager.GetInstance().GetLang("UI_FAMILY_HIETROY_R_DES"),
				string.Empty,
				OnClickYes);
		} else {
			CloseCountrySelect();
		}
	}
	
	private void OnClickYes() {
		SMSendManager.GetInstance().RequestSelectCountryTypeID(_countryId);
	}
	
	public void OpenCountrySelect() {
		// 未选择国家 且 一章3话通关状态时
		if(UserDataManager.GetInstance().Player.GetEcountryTypeID() == 0 && GameDataManager.GetInstance().IsAllBattleMapCheckClear(49)) {
			_goCountrySelect = Instantiate(Resources.Load("Prefabs/Popup/MediumPopup/CountrySelectPopup")) as GameObject;
			_goCountrySelect.transform.parent = transform.parent;
			_goCountrySelect.transform.localScale = new Vector3(1f, 1f, 1f);
			_goCountrySelect.transform.localPosition = new Vector3(0f, 0f, -25f);
			UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country1Btn").gameObject).onClick += OnClickBtn;
			UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country2Btn").gameObject).onClick += OnClickBtn;
			UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country3Btn").gameObject).onClick += OnClickBtn;
			UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country4Btn").gameObject).onClick += OnClickBtn;
			UIEventListener.Get(_goCountrySelect.transform.Find("CloseBtn").gameObject).onClick += OnClickBtn;
		}
	}
	private void CloseCountrySelect() {
		UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country1Btn").gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country2Btn").gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country3Btn").gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_goCountrySelect.transform.Find("Button/Country4Btn").gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_goCountrySelect.transform.Find("CloseBtn").gameObject).onClick -= OnClickBtn;
		Destroy(_goCountrySelect);
	}
}
