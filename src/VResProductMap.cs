/*
 * Shows one page of the player's farms or mines for a city as buttons over a draggable background,
 * and opens a detail popup when a button is clicked. Awake picks the city and subscribes to list,
 * info and page events, and SetData then picks farm or mine mode and sends the first list request.
 * Each list response rebuilds the buttons through AddObj. A click sends an info request, and the
 * matching info handler applies the image index saved in _selResType before raising the popup and
 * click events.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.GameData.vo;
using EventDispatcher;

public class VResProductMap : DragablePanel
{
	/// <summary>
	/// 1 selects farms and 0 selects mines; every branch below tests only these two values.
	/// </summary>
	private int _type;
	private int _cityId;
	private VoGdCity _cityData;
    private List<VoGdResourceProduct> _resProductList;

    private List<VoUdFarm> _farmList;
    private List<VoUdMine> _mineList;

	private List<GameObject> _btnList;
	
	private GameObject _resTitle;
	private int _curPageNum;
	
	/// <summary>
	/// Image index of the last clicked button, saved in OnClickEvent and read by the info handlers;
	/// a second click before the first reply arrives overwrites it.
	/// </summary>
	private int _selResType;
	
	private void Awake()
	{
		// When the previous screen index is 0, the city comes from the player and is stored in
		// currentArerIndex, so later openings from other screens reuse that city.
		if(GameDataManager.GetInstance().OldScreenIndex == 0) {
			_cityId = UserDataManager.GetInstance().Player.GetECityId();
            _cityData = GameDataManager.GetInstance().GetCity(_cityId);
			UserDataManager.GetInstance().currentArerIndex = _cityId;
		} else {
			_cityId = UserDataManager.GetInstance().currentArerIndex;
            _cityData = GameDataManager.GetInstance().GetCity(_cityId);
		}		
		_resProductList = GameDataManager.GetInstance().GetResourceProduct();
		
		
		// These inherited drag settings must be set before any drag arrives.
		_xRange = 1f;
		_yRange = 60f;
		ScrollSpeed = 0.003f;
		
		_curPageNum = 1;
		
		NetworkEventDispatcher.GetInstance().ScFarmListEvent += OnScFarmListEvent;
		NetworkEventDispatcher.GetInstance().ScMineListEvent += OnScMineListEvent;
		NetworkEventDispatcher.GetInstance().ScFarmInfoEvent += OnScFarmInfoEvent;
		NetworkEventDispatcher.GetInstance().ScMineInfoEvent += OnScMineInfoEvent;
		
		UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickEvent += OnTitleUIBackPageBtnClickEvent;
		UIEventDispatcher.GetInstance().TitleUINextPageBtnClickEvent += OnTitleUINextPageBtnClickEvent;
	}
	
	private void OnScFarmInfoEvent(VoUdFarm obj)
	{
		// The reply is used only for its id; the data passed on is the stored farm record, whose
		// FarmType is then set from the clicked button's image index.
		VoUdFarm data = UserDataManager.GetInstance().ResourceProduct.GetFarm(obj.OwnerFarmID);
		
		data.FarmType = _selResType;
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		ResourceProductEventDispatcher.GetInstance().FarmClickAction(data);
	}
	
	private void OnScMineInfoEvent(VoUdMine obj)
	{
		VoUdMine data = UserDataManager.GetInstance().ResourceProduct.GetMine(obj.OwnerMineID);
		
		data.MineType = _selResType;
		
		PopupEventDispatcher.GetInstance().OpenSmallPopEventAction();
		ResourceProductEventDispatcher.GetInstance().MineClickAction(data);
	}
	
	private void OnTitleUIBackPageBtnClickEvent(int pNum)
	{
		// This page number is replaced by currResourcePage when the list reply arrives.
		_curPageNum = pNum;
		if(_type == 1)
		{
			SMSendManager.GetInstance().RequestFarmList(_cityId, pNum);
		}
		if(_type == 0)
		{
			SMSendManager.GetInstance().RequestMineList(_cityId, pNum );
		}
	}
	
	private void OnTitleUINextPageBtnClickEvent(int pNum)
	{
		_curPageNum = pNum;
		
		if(_type == 1)
		{
			SMSendManager.GetInstance().RequestFarmList(_cityId, pNum);
		}
		if(_type == 0 )
		{
			SMSendManager.GetInstance().RequestMineList(_cityId, pNum);
		}
	}
	
	private void OnScFarmListEvent()
	{
		_curPageNum = UserDataManager.GetInstance().currResourcePage;
		_farmList = UserDataManager.GetInstance().ResourceProduct.GetFarmList(_curPageNum);
		AddObj();
		// This runs on every list response, and AddEvent drops the earlier onDrag and onPress
		// handlers first, so DragPanel holds one of each for OnDestroy to remove.
		AddEvent();
	}
	
	private void OnScMineListEvent()
	{
		_curPageNum = UserDataManager.GetInstance().currResourcePage;
		_mineList = UserDataManager.GetInstance().ResourceProduct.GetMineList(_curPageNum);
		AddObj();
		AddEvent();
	}

	/// <summary>
	/// Must follow Awake, which sets _cityId for the first request; buttons appear only later, when
	/// the list reply arrives.
	/// </summary>
	public void SetData(int type)
	{
		_type = type;
		
		if(_type == 1) {
			DragPanel = Instantiate(Resources.Load("Prefabs/Area/FarmBG")) as GameObject;
			
			_curPageNum = UserDataManager.GetInstance().currResourcePage;
			SMSendManager.GetInstance().RequestFarmList(_cityId, _curPageNum);
		}
		if(_type == 0) {
			DragPanel =  Instantiate(Resources.Load("Prefabs/Area/MineBG")) as GameObject;
			
			_curPageNum = UserDataManager.GetInstance().currResourcePage;
			SMSendManager.GetInstance().RequestMineList(_cityId, _curPageNum);
		}
		DragPanel.transform.parent = transform;			
		DragPanel.transform.localPosition = new Vector3(0, 0, 0);
		// The BoxCollider below has unit size, so this scale makes it cover a 1170 by 773 area on
		// which presses and drags are caught.
		DragPanel.transform.localScale = new Vector3(1170 * 1, 773 * 1, 1);
		
		DragPanel.AddComponent<BoxCollider>().size = new Vector3(1,1,1);
	}
	
	/// <summary>
	/// Linear search that returns the first entry whose idx matches, or null when none does.
	/// </summary>
	private VoGdResourceProduct GetResFarmImageType(int resproductid)
	{
		foreach(VoGdResourceProduct obj in _resProductList) {
			if(obj.idx == resproductid) return obj;
		}
		
		return null;
	}
	
	private void AddObj()
	{
		// Old buttons are destroyed and unhooked before a new page is built, so only one page is
		// shown at a time.
		RemoveObj();
		_btnList = new List<GameObject>();
		GameObject obj = null;
		VoGdResourceProduct resIndex = null;
		
		if(_type == 1) {
			
			for(int i = 0; i < _farmList.Count; ++i)
			{
				// Entries for other cities are skipped; the name below uses the list index, so
				// skipped entries leave gaps in the numbering.
				if(_farmList[i].ECityID != _cityId)
				continue;
				obj = Instantiate(Resources.Load("Prefabs/Area/FarmBtn")) as GameObject;
				
				obj.name = "VBtnFarm" + (i + 1).ToString();
				
				obj.transform.parent = transform;
				obj.transform.localScale = new Vector3(1, 1, 1);
				// This may be null when no product entry matches, and it is passed unchecked to
				// the button.
				resIndex = GetResFarmImageType(_farmList[i].EResourceProductID);
				
				obj.GetComponent<VBtnFarm>().SetData(_farmList[i],resIndex);

			    UIEventListener.Get(obj.gameObject).onPress += OnPressEvent;
			    UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;
			    UIEventListener.Get(obj.gameObject).onDrag += OnDragEvent;
				_btnList.Add(obj);
			}
		}
		
		if(_type == 0 )	{
			for(int i = 0; i < _mineList.Count; ++i) {
				if(_mineList[i].ECityID != _cityId)
					continue;
				obj = Instantiate(Resources.Load("Prefabs/Area/MineBtn")) as GameObject;

				obj.transform.parent = transform;
				obj.transform.localScale = new Vector3(1, 1, 1);
				resIndex = GetResFarmImageType(_mineList[i].EResourceProductID);
				
				obj.GetComponent<VBtnMine>().SetData(_mineList[i],resIndex);
				
			    UIEventListener.Get(obj.gameObject).onPress += OnPressEvent;
			    UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;
			    UIEventListener.Get(obj.gameObject).onDrag += OnDragEvent;
				_btnList.Add(obj);
			}
		}
	}
	
	public void OnClickEvent(GameObject go)
	{
		// A release that ends a drag also counts as a click, so clicks are ignored while the panel
		// is being dragged.
		if(_isPanelDrag == true) return;
		if(_type == 1 && go.GetComponent<VBtnFarm>() != null ) 
		{	
			_selResType = go.GetComponent<VBtnFarm>().GetResourceProductData().FarmImagIndex;
			SMSendManager.GetInstance().RequestFarmInfo(go.GetComponent<VBtnFarm>().GetFarmData().OwnerFarmID);
		}
		
		if(_type == 0 && go.GetComponent<VBtnMine>() != null )
		{
			_selResType = go.GetComponent<VBtnMine>().GetResourceProductData().MineImageIndex;
			SMSendManager.GetInstance().RequestMineInfo(go.GetComponent<VBtnMine>().GetMineData().OwnerMineID);
		}
	}
	
	private void RemoveObj()
	{
		// Null before the first list reply is built, and again after each removal.
		if(_btnList == null) return;
		
		foreach(GameObject obj in _btnList) {
		    UIEventListener.Get(obj.gameObject).onPress -= OnPressEvent;
		    UIEventListener.Get(obj.gameObject).onClick -= OnClickEvent;
		    UIEventListener.Get(obj.gameObject).onDrag -= OnDragEvent;
			Destroy(obj.gameObject);
		}
		
		_btnList.Clear();
		_btnList = null;
	}
	
	private void AddEvent()
	{
		UIEventListener.Get(DragPanel).onDrag -= OnDragEvent;
		UIEventListener.Get(DragPanel).onPress -= OnDragPanelPressEvent;
		UIEventListener.Get(DragPanel).onDrag += OnDragEvent;
		UIEventListener.Get(DragPanel).onPress += OnDragPanelPressEvent;
	}
	
	private void Start()
	{
		_resTitle = GameObject.Find("UITitle");
		
		// Reuses a title component already on the shared UITitle object, enabling it, or adds one
		// if none exists.
		if(_resTitle.GetComponent<VUIResourceTitle>() == null)
		_resTitle.AddComponent<VUIResourceTitle>();
		else
		_resTitle.GetComponent<VUIResourceTitle>().enabled = true;
		
		_resTitle.GetComponent<VUIResourceTitle>().SetPageNum(UserDataManager.GetInstance().currResourcePage);
	}
	
	private void Update()
	{
	}
	
	/// <summary>
	/// Unsubscribes every handler added in Awake and AddEvent from the shared dispatchers.
	/// </summary>
	private void OnDestroy()
	{
		NetworkEventDispatcher.GetInstance().ScFarmListEvent -= OnScFarmListEvent;
		NetworkEventDispatcher.GetInstance().ScMineListEvent -= OnScMineListEvent;
		NetworkEventDispatcher.GetInstance().ScFarmInfoEvent -= OnScFarmInfoEvent;
		NetworkEventDispatcher.GetInstance().ScMineInfoEvent -= OnScMineInfoEvent;
		UIEventListener.Get(DragPanel).onDrag -= OnDragEvent;
    	UIEventListener.Get(DragPanel).onPress -= OnDragPanelPressEvent;
		UIEventDispatcher.GetInstance().TitleUIBackPageBtnClickEvent -= OnTitleUIBackPageBtnClickEvent;
		UIEventDispatcher.GetInstance().TitleUINextPageBtnClickEvent -= OnTitleUINextPageBtnClickEvent;
		_resTitle = null;
		DragPanel = null;
	}
}
