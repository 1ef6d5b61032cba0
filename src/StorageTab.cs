/*
 * Drives a storage window with four item tabs. It builds a paged grid of item buttons for the
 * active category, shows the selected item's details, and turns button clicks into server requests
 * or message popups. SetTab1 rebuilds the grid from user data and picks the first item, then
 * SetTab2 fills the detail area and button states from that selection, so the two run in that
 * order after tab switches and after each item-related network event. _itemType and _selectItem
 * are the state every method reads. Update counts down the selected temporary item and rebuilds
 * when a listed temporary item expires, and OnDestroy detaches the handlers that Awake and
 * AddEvent attach.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

public class StorageTab : MonoBehaviour {
			/// <summary>
			/// Number of item buttons placed on each slot page of the grid; SetTab1 divides the
			/// filtered item list by it to get the page count.
			/// </summary>
			private const int ITEM_MAX_COUNT = 9;
			
			/// <summary>
			/// Button, label and sprite components gathered from this object's hierarchy in Awake;
			/// named lookups through Util.CommonUtil take these arrays, so they must be filled
			/// before SetTab1 or SetTab2 runs.
			/// </summary>
			private UIButton[]			_btns;
			private UIImageButton[]		_imgBtns;
			private UILabel[] 			_lbs;
			private UISprite[]			_sps;
			

	/// <summary>
	/// Items of the active tab after SetTab1 has dropped zero-count entries and, on tab 4, expired
	/// ones; Update scans it while tab 4 is shown.
	/// </summary>
	private List<VoUdItem>		_itemList;
	/// <summary>
	/// Slot page objects created by each SetTab1 call and destroyed by RemoveItems.
	/// </summary>
	private List<GameObject>	_itemGrids;
	/// <summary>
	/// Item button objects in the same order as _itemList; the button at index 0 becomes the
	/// default selection after each rebuild.
	/// </summary>
	private List<GameObject>	_btnItems;
	private UIPanel				_patrsLabelPanel;
	private UIPanel				_tBoxLabelPanel;
	private UIPanel				_tab1Panel;
	private UISprite 			_spStorageItemDetail;
	/// <summary>
	/// Selected item button, or null when the tab is empty; SetTab2, Update and most click branches
	/// read its _UserItemData.
	/// </summary>
	private VBtnStorageItem		_selectItem;
	
	/// <summary>
	/// Active tab category, set to 1 to 4 by the tab buttons; it chooses the data query in SetTab1,
	/// the countdown in SetTab2 and the visible action buttons in SetImageButton.
	/// </summary>
	private int			_itemType = 0;
	
	/// <summary>
	/// Localized templates cached once in Awake; their tags are filled through ConvTagMsg each time
	/// the detail area or slot label is drawn.
	/// </summary>
	private  string lb_UI_STORAGE_LABEL4 = string.Empty;
	private  string lb_UI_STORAGE_LABEL5 = string.Empty;
	private  string lb_ITEM_LEVEL_REQUIRE_LEVEL = string.Empty;
	private  string lb_UI_VIPSHOP_CHEST_NONE = string.Empty;
	private  string lb_UI_WAREHOUSE_GRID = string.Empty;
	private  string lb_UI_WAREHOUSE_EXPIRE = string.Empty;
	private  string _strUI_ITEMSELLCHECK = string.Empty;

	private Vector3 _initTab1ScrollPanel;
	private	UILabel		_lbTime;		//나머지 시간
	
	/// <summary>
	/// Written when StoragePlusBtn is clicked and compared with the player's points in
	/// AddStorageCountConform, so the click must come before the confirmation callback.
	/// </summary>
	private int	_addStorageCoundPoint = 0; //저장소 증가 포인트
	
	/// <summary>
	/// Set by Update when the expired temporary item is the selected one; SetTab1 clears it on the
	/// next rebuild, so it affects only that one rebuild.
	/// </summary>
	private bool _removeSelectTempItem = false;
	
		void Awake(){
			// Removed again in OnDestroy; OpenCong places the congratulation popup each time the
			// dispatcher raises this event.
			PopupEventDispatcher.GetInstance ().OpenCongPopEvent += OpenCong; //오픈 팝업
			// Tab 1 is the default view that Start builds first.
			_itemType = 1;
			_btns = gameObject.GetComponentsInChildren<UIButton>();
			_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
			
			// Inventory fill bar; SetTab1 sets its value to the used slot count divided by the
			// maximum.
			_slider = gameObject.GetComponentInChildren<UISlider>();

			_lbs = gameObject.GetComponentsInChildren<UILabel>();
			// Remaining-time label found by name among the gathered labels; SetTab2 clears it and
			// writes the countdown on tab 4, and Update rewrites it every frame for temporary
			// items.
			_lbTime = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_WAREHOUSE_EXPIRE");
			// GameObject.Find searches only active objects, so these named objects must exist and
			// be active in the scene when Awake runs.
			_spStorageItemDetail = GameObject.Find("spStorageItemDeatil").GetComponent<UISprite>();
			
			_patrsLabelPanel = GameObject.Find("PartsLabelSystem").GetComponent<UIPanel>();
			_tBoxLabelPanel = GameObject.Find("TBoxLabelSystem").GetComponent<UIPanel>();
			_tab1Panel = GameObject.Find("StorageTap1").GetComponent<UIPanel>();

			lb_ITEM_LEVEL_REQUIRE_LEVEL = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL");
			lb_UI_STORAGE_LABEL4 = GameDataManager.GetInstance().GetLang("UI_STORAGE_LABEL4");
			lb_UI_STORAGE_LABEL5 = GameDataManager.GetInstance().GetLang("UI_STORAGE_LABEL5");
			lb_UI_VIPSHOP_CHEST_NONE = GameDataManager.GetInstance().GetLang("UI_VIPSHOP_CHEST_NONE");
			lb_UI_WAREHOUSE_GRID = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GRID");
			lb_UI_WAREHOUSE_EXPIRE = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_EXPIRE");
			
			_strUI_ITEMSELLCHECK = GameDataManager.GetInstance().GetLang("UI_ITEMSELLCHECK");
			
			// Localizes all gathered labels in one call; the templates above are kept separately
			// because SetTab2 later overwrites several of these labels with filled-in text.
			GameDataManager.GetInstance().SetLang(_lbs);
			
			_removeSelectTempItem = false;
			
			// Holder whose UIDragPanelContents SetTab1 points at each newly created scroll panel.
			_child = GameObject.Find("Child");
		}
		
		
		// Use this for initialization
		private void Start () {
			// Handlers are attached before the first build so later network events refresh the
			// view; SetTab1 must run before SetTab2 because it picks _selectItem.
			AddEvent();
			SetTab1();
			SetTab2();
		
		}
				
		#region EVENT START
		
		/// <summary>
		/// Each of these network handlers rebuilds the grid and then the detail area, since counts,
		/// slots or list contents may have changed.
		/// </summary>
		private void OnScIncreaseInventorySlotEvent()
		{
			SetTab1();
			SetTab2();
		}
		
		private void OnScItemListEvent() {
			SetTab1();
			SetTab2();
		}
	
		/// <summary>
		/// Only the detail area is redrawn; the grid and _selectItem stay as they are, so SetTab2
		/// redraws the same button's item.
		/// </summary>
		private void OnScItemDowngradeEvent() {
			SetTab2();
		}	
		
		private void OnScItemSellEvent() {
			SetTab1();
			SetTab2();
		}
		
		/// <summary>
		/// 보물상자 아이템 사용 성공 Event
		/// </summary>
		private void OnScTreasureBoxOpenEvent() {
			SetTab1();
			SetTab2();
		}
		
		private void OnScItemRegisterEvent() {
			SetTab1();
			SetTab2();
		}
		
		#endregion
			
		private void AddEvent(){
			
			// Handlers on the shared network dispatcher singleton; each is removed in OnDestroy so
			// the dispatcher does not keep calling into a destroyed component.
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemListEvent				+= OnScItemListEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDowngradeEvent			+= OnScItemDowngradeEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemSellEvent				+= OnScItemSellEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScTreasureBoxOpenEvent			+= OnScTreasureBoxOpenEvent;		
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemRegisterEvent			+= OnScItemRegisterEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScIncreaseInventorySlotEvent	+= OnScIncreaseInventorySlotEvent;
					
			// Every static button and image button routes to OnClickEvent, which dispatches on the
			// clicked object's name.
			foreach(UIButton item in _btns){
				UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
			}
			foreach(UIImageButton item in _imgBtns){
				
				UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
			}
			
		}
		
		void Update(){
			// With nothing selected there is no countdown to show, and the expiry scan below is
			// skipped too because it reads _selectItem.
			if(_selectItem == null){
				return;
			}
			if (_selectItem != null) {
				if (_selectItem._UserItemData != null) {
					// Only temporary items (IsTempItem 1) show a countdown, rebuilt every frame
					// from GetRemainTime through ConvertSecToMin.
					if (_selectItem._UserItemData.IsTempItem == 1) {
						_lbTime.text = lb_UI_WAREHOUSE_EXPIRE + GameTime.GetInstance().ConvertSecToMin(_selectItem._UserItemData.GetRemainTime());
					}
				}
			}
		
			#region 임시 아이템 리스트 자동갱신
			
			// On the temporary bag tab, any listed item whose RemainTime has reached zero or below
			// triggers a full rebuild, and SetTab1 then filters it out.
			if(_itemType == 4){
				// Walks the list backwards; a hit rebuilds both tabs, which replaces _itemList and
				// drops expired entries, so the loop stops after the first hit.
				for(int i = (_itemList.Count - 1); i >= 0; i--){
					VoUdItem tempData = _itemList[i];
				
					if(tempData.RemainTime <= 0){
						// If the expired item is the selected one, the flag tells SetTab1 that the
						// selection went away with it.
						if(_selectItem._UserItemData.GetOwnerItemID() == tempData.GetOwnerItemID()){
							_removeSelectTempItem = true;
						}
						SetTab1();
						SetTab2();
						break;
					}
				}
			}
			
			#endregion
		}
		
		private void RemoveItems() {

			// Each button's click handler is removed before the button is destroyed; the lists are
			// then cleared and nulled so SetTab1 starts from fresh ones.
			if ( _btnItems != null ) {
				foreach ( GameObject item in _btnItems ) {
					UIEventListener.Get(item).onClick -= OnClickEvent;
					Destroy(item);
				}
				_btnItems.Clear();
			}
			
			_btnItems = null;

			if ( _itemGrids != null ) {
				foreach ( GameObject item in _itemGrids ){
					Destroy(item);
				}
				_itemGrids.Clear();
			}
			
			_itemGrids = null;	

			// Scroll bar and panel are recreated by every SetTab1 call; nulling the selection here
			// means the caller must pick a new one.
			Destroy(_scrollBar);
			_scrollBar = null;

			Destroy( _scrollPanel );
			_scrollPanel = null;

			_selectItem = null;
		}
		
		/// <summary>
		/// Scroll bar created by SetTab1 under this object and attached as the scroll panel's
		/// horizontal bar.
		/// </summary>
		private GameObject	_scrollBar = null;
		private UISlider	_slider;
		
		
				
		private GameObject	_child;
		private GameObject	_scrollPanel;
		
		//탭1 셋팅
		private void SetTab1(){
			// Each rebuild first destroys the previous grid, so repeated calls do not stack
			// panels, pages or buttons.
			RemoveItems();
			
			_itemGrids = new List<GameObject>();
			_btnItems = new List<GameObject>();
			
			_scrollPanel =  (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/StorageItemPanel" ));
			_scrollPanel.transform.parent = _tab1Panel.transform;
			_scrollPanel.transform.localScale = new Vector3(1,1,1);
			_scrollPanel.transform.localPosition = new Vector3(-327, 78,-1);

			_scrollBar = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ScrollBar" ));
			_scrollBar.transform.parent = transform;
			_scrollBar.transform.localScale = new Vector3(1,0.5f,1);
			_scrollBar.transform.localPosition = new Vector3(-447,-231,0);
						
			_scrollPanel.AddComponent<UICenterOnChild>().AddCenter = new Vector2(-120f, 11f);
						
			
			//tap1 타입별 리스트 세팅
			if(_itemType == 2){
				// Tab 2 reads storage items by type, tab 4 reads the temporary item data, and tabs
				// 1 and 3 read items by type.
				_itemList = UserDataManager.GetInstance().Item.GetStorageItemType( _itemType );
			}else if(_itemType == 4){
				//임시가방
				_itemList = UserDataManager.GetInstance().Item.GetTempItemData();
			}else{
				_itemList = UserDataManager.GetInstance().Item.GetItemType( _itemType );
			}
			
			if(_itemList.Count > 0){
				// Walks backwards so removing entry i does not shift any index the loop has yet to
				// visit; zero-count items are dropped on every tab, and items with RemainTime zero
				// or less only on tab 4.
				for(int i = (_itemList.Count - 1); i >= 0; i--){
					if(_itemList[i].GetCount() == 0 || (_itemType == 4 && _itemList[i].RemainTime <= 0)){
						_itemList.Remove(_itemList[i]);
					}
				}
						
			}			
					
			// Counts are taken after filtering. Pages are the item count divided by
			// ITEM_MAX_COUNT, rounded up: 20 items give 20 / 9 = 2 with remainder 2, so 3 pages;
			// 18 items give exactly 2; an empty list gives none.
			int itemListCout = _itemList.Count;
			int slotCout = _itemList.Count / ITEM_MAX_COUNT;
			
			if( (_itemList.Count % ITEM_MAX_COUNT) > 0 ){
				slotCout ++;
			}
			
			for ( int i = 0; i < slotCout; i ++ ) {				
				GameObject itemGrid =  (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ItemSlot" ));
				itemGrid.transform.parent = _scrollPanel.transform;
				itemGrid.transform.localScale = new Vector3(1,1,1);
				itemGrid.transform.localPosition = new Vector3(0,0,-1);
				
				// Page numbers below 10 get a leading zero, giving ItemSlot01 to ItemSlot09 and
				// then ItemSlot10, so the names sort alphabetically in page order.
				itemGrid.name = "ItemSlot" + (i + 1 < 10 ? "0": "") + (i + 1);
				_itemGrids.Add( itemGrid );
			}
			
			int newCount = 0;
			
			for ( int i =0; i < slotCout; i ++ ) {
				
				// newCount advances together with i, so page i takes list indexes i*9 to i*9+8;
				// with 20 items, page 2 gets indexes 18 and 19, and the j < itemListCout test
				// skips the rest of that page.
				for(int j = newCount * ITEM_MAX_COUNT; j < (newCount + 1) * ITEM_MAX_COUNT; j ++){
					if(j < itemListCout){
						GameObject item =  (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/Item" ));
						item.transform.parent = _itemGrids[i].transform;
						item.transform.localScale = new Vector3(1,1,1);
						item.transform.localPosition = new Vector3(0,0,-1);
						// Names use 1-based list positions; each button gets its VoUdItem and a
						// click handler, and is recorded so RemoveItems can release it.
						item.name = "Item" + (j+ 1);
						
						VBtnStorageItem btnStorageItem = item.GetComponent<VBtnStorageItem>();
						btnStorageItem.SetUserItemData(_itemList[j]);
						
						UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
						
						_btnItems.Add( item );
					}
				}
							
				newCount ++;
			}

			// On either path the first button, if any, becomes the selection with its animation
			// played, and an empty grid leaves nothing selected; on tab 4 the expiry flag is also
			// cleared here.
			if(_itemType == 4 && _removeSelectTempItem){
				if(_btnItems.Count > 0){
					_selectItem = _btnItems[0].GetComponent<VBtnStorageItem>();
					_selectItem.PlaySelectAni();
				}else{
				_selectItem = null;
					
				}
				_removeSelectTempItem = false;
			}else{
				if( _btnItems.Count > 0 ){
					_selectItem = _btnItems[0].GetComponent<VBtnStorageItem>();
					_selectItem.PlaySelectAni();
				}else{
					_selectItem = null;
				}
			}

			
			// The drag contents, and below the scroll bar, are pointed at the new panel, since
			// RemoveItems destroyed the previous one.
			_child.GetComponent<UIDragPanelContents>().draggablePanel = _scrollPanel.GetComponent<UIDraggablePanel>();
			
			// Lays out the slot pages on the new panel's grid.
			_scrollPanel.GetComponent<UIGrid>().Reposition();
			
			// Slot usage label and slider: for example, 30 used of 50 fills the template tags with
			// "30" and "50" and sets the slider to 0.6.
			float nowInvenCount = UserDataManager.GetInstance().Item.GetInventoryItemCount();
			float maxInvenCount = UserDataManager.GetInstance().Item.GetMaxInventoryCount();
			string[] str = { nowInvenCount + "", maxInvenCount +"" };
			float sliderPoint = (float)nowInvenCount / (float)maxInvenCount;

			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_warehouseGrid").text = Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_WAREHOUSE_GRID, str);
			_scrollPanel.GetComponent<UIDraggablePanel>().horizontalScrollBar = _scrollBar.GetComponent<UIScrollBar>();
			_slider.sliderValue = sliderPoint;
			
		}
		
		/// <summary>
		/// Stops the select animation on every item button, so only the button clicked next shows
		/// it.
		/// </summary>
		private void StopSelAni(){
			foreach(GameObject item in _btnItems){
				item.GetComponent<VBtnStorageItem>().StopSelectAni();
			}
		}
		
		/// <summary>
		/// Public entry that sends a button object through the same handling as a real click.
		/// </summary>
		public void itemClick(GameObject go) {
			OnClickEvent(go);
		}
		
		private void OnClickEvent(GameObject go){
			
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
			
			// Reset on every click; only the high-grade sell confirmation sets it, and SellItem
			// reads it when the popup calls back.
			sellCount = 0;
			
			// Item buttons carry VBtnStorageItem; clicking one moves the selection animation to it
			// and redraws the details. Their names (Item1, Item2 and so on) match none of the
			// button names checked below.
			if( go.GetComponent<VBtnStorageItem>() != null ) {
				StopSelAni();
				
				go.GetComponent<VBtnStorageItem>().PlaySelectAni();
				_selectItem = go.GetComponent<VBtnStorageItem>();
				
				SetTab2();
			}
			
			
			
			//탭 이동
			if(go.name == "StorageTabbtn1") {
				// Tab buttons clear the selection and switch category before rebuilding; SetTab1
				// then selects the first item of the new list.
				_selectItem = null;
				_itemType = 1;
				SetTab1();
				SetTab2();
			}
			else if(go.name == "StorageTabbtn2") {
				_selectItem = null;
				_itemType = 2;
				SetTab1();
				SetTab2();
			}
			else if(go.name == "StorageTabbtn3") {
				_selectItem = null;
				_itemType = 3;
				SetTab1();
				SetTab2();
			}
			else if(go.name == "StorageTabbtn4") {
				_selectItem = null;
				_itemType = 4;
				
				// Until temporary items are loaded, this branch only requests list 4 and does not
				// rebuild; the grid changes when ScItemListEvent reaches OnScItemListEvent.
				if(GameDataManager.GetInstance().IsTempItemLoadComp == false){
					SMSendManager.GetInstance().RequestItemList(4, false);
				}else{
					SetTab1();
					SetTab2();
				}
			}
			
			if(go.name == "StorageItemMaxNumBtn" ){
				// Fills the quantity field with the selected stack's full count.
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = _selectItem._UserItemData.Count.ToString();
			}
			
			if(go.name == "StorageItemDownBtn" ){
				
				string msg = string.Empty;
				
				// Level 1 items only get a message. Higher levels open a confirmation popup with
				// StorageItemDownOk, which checks the level again before it sends the downgrade
				// request.
				if(_selectItem._UserItemData.GetLevel() == 1){
					//하급으로 내려갈수 없습니다.
					msg = GameDataManager.GetInstance().GetLang("ERROR_90303");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					return;
				}else{
					//장착중인 부품을 하급으로 내릴 수 없습니다.
					msg = GameDataManager.GetInstance().GetLang("ERROR_90307");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, StorageItemDownOk);
					
					return;
				}
				
			}
			
			if(go.name == "StorageItemGetBtn" ){
				
				// Does nothing without a selection, or for an item whose RemainTime is zero or
				// less.
				if( _selectItem == null || _selectItem._UserItemData.RemainTime <= 0 ){
					return;
				}
				
				int nowInvenCount 	= UserDataManager.GetInstance().Item.GetInventoryItemCount();
				int maxInvenCount 	= UserDataManager.GetInstance().Item.GetMaxInventoryCount();
				
				// Registering needs a free inventory slot: 49 used of 50 sends CsItemRegister with
				// the item's owner ID, while 50 of 50 shows ERROR_170201 instead.
				if( maxInvenCount > nowInvenCount){
					SMSendManager.GetInstance().SendItem.CsItemRegister( _selectItem._UserItemData.GetOwnerItemID() );
				}else{
					//인벤토리 아이템 슬롯이 모자랍니다.
					string msg = GameDataManager.GetInstance().GetLang("ERROR_170201");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					return;
				}
			}
			
			if(go.name == "StorageItemSellBtn" ){
				
				// _selItemPrice comes from SetTab2; it is 0 when nothing is selected or the item's
				// price is 0, and then the sale stops with a message.
				if(_selItemPrice == 0){
					string msg = GameDataManager.GetInstance().GetLang("UI_STORE_SELL_ZERO_ERROR");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					return;
				}
				
				int sellNum = 0;
				
				// The quantity is parsed from the number label. Empty text, non-integer text and
				// values of 0 or less each show ERROR_80106 and reset the field to "1".
				if(Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text !=  string.Empty){
					bool isBool = int.TryParse(Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text, out sellNum );
					
					if(isBool){
						if(sellNum > 0){
							// The quantity may not exceed the stack: with 5 owned, entering 6
							// shows ERROR_80104 and resets the field to "1".
							if(_selectItem._UserItemData.GetCount() >= sellNum){
								
								// Only level 1 items go on to sale; higher levels show ERROR_80102
								// and reset the field.
								if(_selectItem._UserItemData.GetLevel() > 1){
									//개당 판매물품이 잘못 되어있을 경우임
									string msg = GameDataManager.GetInstance().GetLang("ERROR_80102");
									PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
									Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
									return;
								}else if(_selectItem._UserItemData.GetLevel() == 1){
									
									//부품일경우만 물어보기
									if(_selectItem._PartsItemData != null){
									
										//장비에 보석 홈이 있을경우 판매 불가
										bool jlIDExistCheck = false;
										// Any jewel ID above zero in EJewelryID blocks the sale of
										// a part.
										foreach( int i in _selectItem._UserItemData.EJewelryID ) {
											if ( i > 0 ) {
												jlIDExistCheck = true;
												break;
											}
										}
										
										if(jlIDExistCheck){
											string msg = GameDataManager.GetInstance().GetLang("ERROR_80109");
											PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
											return;
											
										}else if(_selectItem._PartsItemData.EGradeID > 3) {
											// Parts above grade 3 need confirmation: the quantity
											// is kept in sellCount for SellItem to send when the
											// popup calls back. Grade 3 and below sell at once.
											sellCount = sellNum;
											
											
											//UI_ITEMSELLCHECK
											string temp = GameDataManager.GetInstance().GetLang(_selectItem._PartsItemData.Name);
											// Fills the sell-check template with the part's
											// localized name.
											string msg = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_ITEMSELLCHECK, temp);
											PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, SellItem);
											return;
										}else {
											SMSendManager.GetInstance().SendItem.CsItemSell(_selectItem._UserItemData.GetOwnerItemID(), sellNum);
										}
									}else{
										// Items without parts data skip the jewel and grade checks
										// and sell at once with the entered quantity.
										SMSendManager.GetInstance().SendItem.CsItemSell(_selectItem._UserItemData.GetOwnerItemID(), sellNum);
									}
								}
								
							}else{
								//판매 아이템이 가방에 있는 개수보다 입력값이 많습니다.
								string msg = GameDataManager.GetInstance().GetLang("ERROR_80104");
								PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
								Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
								return;
							}
							
						}else{
							string msg = GameDataManager.GetInstance().GetLang("ERROR_80106");
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
							Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
							return;
							
						}
						
						
					}else{
						string msg = GameDataManager.GetInstance().GetLang("ERROR_80106");
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
						Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
						return;
					}
				}else{
					string msg = GameDataManager.GetInstance().GetLang("ERROR_80106");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
					return;
				}
				
			}			
			
			if(go.name == "StorageItemUseBtn" ) {
				// Boxes with OpenEItemTypeID above zero need the key item data.OpenEItemID and are
				// opened right here. Keyless boxes must pass the data.PlayerLevel check and are
				// opened by the send at the end.
				VoGdTreasureBoxItem data = GameDataManager.GetInstance().GetTreasureBoxItemIData(_selectItem._UserItemData.EItemID);
				if(data.OpenEItemTypeID > 0) {
					//키 아이템 체크 해서 있으면 보물상자풀어주기
					if(UserDataManager.GetInstance().Item.CheckKeyItem(data.OpenEItemID)) {
						SMSendManager.GetInstance().SendItem.CsItemOpen( _selectItem._UserItemData.GetOwnerItemID() );
					}else{
						string msg = GameDataManager.GetInstance().GetLang("ERROR_80204");
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
						return;
					}
				}else{
					if(data.PlayerLevel > UserDataManager.GetInstance().Player.GetLevel()){
						//보물상자 오픈 렙제한
						string msg = GameDataManager.GetInstance().GetLang("ERROR_80203");
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
						return;
					}
				}
				
				// Only keyless boxes reach this send; keyed boxes were either already sent above
				// or stopped with ERROR_80204.
				if(data.OpenEItemTypeID == 0){
					SMSendManager.GetInstance().SendItem.CsItemOpen( _selectItem._UserItemData.GetOwnerItemID() );
				}
			}
			
			if(go.name == "StoragePlusBtn" ) {
				// The expansion cost is looked up by the next slot count; for example, a maximum
				// of 40 reads spend data entry 41. A positive AddInventoryCount opens a
				// confirmation calling AddStorageCountConform, while zero or less means the bag
				// cannot grow further.
				_addStorageCoundPoint = GameDataManager.GetInstance().GetSpendData(UserDataManager.GetInstance().Item.GetMaxInventoryCount() + 1).AddInventoryCount;
				if(_addStorageCoundPoint > 0){
					string msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_MSGBOX_ADD_CELL");
					msg = Util.CommonUtil.GetInstance().ConvTagMsg(msg, _addStorageCoundPoint + "");
					string title = GameDataManager.GetInstance().GetLang("ERROR_TITLE1");
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, title, AddStorageCountConform);
				}else{
					// 가방은 더이상 확장할 수 없습니다.
					string msg = GameDataManager.GetInstance().GetLang("ERROR_ADD_INVEN");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					return;
				}
				
			}
			
		}
		
		/// <summary>
		/// Quantity held between the high-grade sell confirmation and SellItem.
		/// </summary>
		int sellCount = 0;
		/// <summary>
		/// Popup callback that sells the still-selected item with the stored quantity.
		/// </summary>
		private void SellItem(){
			SMSendManager.GetInstance().SendItem.CsItemSell(_selectItem._UserItemData.GetOwnerItemID(), sellCount);
		}
		
		private void StorageItemDownOk(){
			if(_selectItem._UserItemData.GetLevel() > 1){
				SMSendManager.GetInstance().RequestItemDowngrade(_selectItem._UserItemData.GetOwnerItemID(), true);
			}
		}
		
		/// <summary>
		/// Unit price of the selected item, set by SetTab2 for every item type and reset to 0 with
		/// no selection; the sell button checks it first.
		/// </summary>
		private int	_selItemPrice = 0; //가격
		
		private void AddStorageCountConform(){
			// Points are compared before the slot increase is requested. For example, a cost of
			// 100 with 80 points opens the ERROR_20001 popup, whose callback buyGold opens the
			// gold purchase window.
			if(_addStorageCoundPoint <= UserDataManager.GetInstance().Player.GetPoint()){
				SMSendManager.GetInstance().RequestIncreaseInventorySlot();
			}else{
				string msg = GameDataManager.GetInstance().GetLang("ERROR_20001");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, buyGold);
			}
		}
		
		private void buyGold(){
			PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
		}
		
		/// <summary>탭 2 셋팅</summary>
		private void SetTab2() {

			// Each redraw first hides the parts and treasure box panels and the added-ability
			// labels and clears the countdown; only the branch for the selected item type turns
			// its own parts back on.
			_tBoxLabelPanel.gameObject.SetActive(false);
			_patrsLabelPanel.gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ItemAddAbility").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemAddAbility").gameObject.SetActive(false);
			
			_lbTime.text = string.Empty;
			
			// Empty selection: details cleared, price tag shown as 0, _selItemPrice zeroed, and
			// the quantity field set to "0" with its button collider off and the max button
			// hidden.
			if(_selectItem == null){
				
				_spStorageItemDetail.gameObject.SetActive(false);
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemCount").text = string.Empty;
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemName").text = string.Empty;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemDesc").text = string.Empty;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL5").text = Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_STORAGE_LABEL5, "0");
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL4").text = string.Empty;
				_selItemPrice = 0;
                // Button states are set before the early return so they match the empty selection.
                SetImageButton();
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "0";
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemNumberBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemMaxNumBtn").gameObject.SetActive(false);
				
				return;
			}
			
			_spStorageItemDetail.gameObject.SetActive(true);

				
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemCount").text = "X " + Util.CommonUtil.GetInstance().ConvNumToStr(_selectItem._UserItemData.Count);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
			
			// EItemTypeID 2 reads parts data, 1 normal item data and 3 treasure box data; each
			// branch sets the sprite, name, description, price text and _selItemPrice.
			if(_selectItem._UserItemData.EItemTypeID == 2) {
				
				_patrsLabelPanel.gameObject.SetActive(true);
				
				VoGdPartsItem itemData = GameDataManager.GetInstance().GetPartItemData(_selectItem._UserItemData.EItemID);
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "ItemAddAbility").gameObject.SetActive(true);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemAddAbility").gameObject.SetActive(true);
				
				string str 		= string.Empty;
				string itemSubStr = string.Empty;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemAddAbility").text = string.Empty;
				
				// Builds the added-ability line. Grades below 4 show the "[D4D4D4]" none text and
				// stop. Otherwise a missing first ability shows the second none text and stops,
				// and each present ability of the three is appended, with ", " before any past
				// index 0; abilities at 1 and 3 give "A, C".
				for ( int i = 0; i < 3 ; i++ ) {
					itemSubStr = string.Empty;
					if ( itemData.EGradeID < 4 ){
						
						str = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
						
						break;
					}else{
						
						if ( _selectItem._UserItemData.GetAddAbility( i + 1 ) == null && i == 0 ) {
							
							str = GameDataManager.GetInstance().GetLang("ItemAddAbility_None2");
							break;
						}if(_selectItem._UserItemData.GetAddAbility( i + 1 ) != null){
							if ( i > 0 ) {
								str += ", ";
							}
							
							itemSubStr = GameDataManager.GetInstance().GetLang(_selectItem._UserItemData.GetAddAbility( i + 1 ).Name);
							
							double endValue = _selectItem._UserItemData.GetAddAbilityValue( i + 1 );

							// Values under 0.1 are multiplied by 100 before they replace "{1}" in
							// the ability text, so 0.05 is shown as 5 while 3 stays 3.
							if(endValue < 0.1f){
								endValue = endValue * 100; 
							}

							str += itemSubStr.Replace("{1}", endValue.ToString()); 
						}
					}
				}
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemAddAbility").text = str;
				
				_spStorageItemDetail.spriteName = itemData.ImageName;
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(itemData.EGradeID)
					+ GameDataManager.GetInstance().GetLang(itemData.Name);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemDesc").text = GameDataManager.GetInstance().GetLang(itemData.Desc);
				
				// Stat label keys are built by appending the stat type ID, so ID 3 gives
				// "ITEM_EFFECT2_0003". The main value comes from the user item, the sub value from
				// GetItemSubStat at the item's level, and the sub line stays empty when
				// SubEItemStatTypeID is 0 or less.
				string mainSkill = "ITEM_EFFECT2_000" + itemData.MainEItemStatTypeID + "";
				mainSkill = GameDataManager.GetInstance().GetLang(mainSkill);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainSkill").text = Util.CommonUtil.GetInstance().ConvTagMsg(mainSkill, Util.CommonUtil.GetInstance().ConvNumToStr(_selectItem._UserItemData.GetMainStat()));
				
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubSkill").text = string.Empty;
				if(itemData.SubEItemStatTypeID > 0) {
					string subSkill = "ITEM_EFFECT2_000" + itemData.SubEItemStatTypeID + "";
					subSkill = GameDataManager.GetInstance().GetLang(subSkill);
					Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubSkill").text 
					= Util.CommonUtil.GetInstance().ConvTagMsg(subSkill, GameDataManager.GetInstance().GetItemSubStat(itemData, _selectItem._UserItemData.Level));
				}
				
				// The refund amount is shown only for items above level 1, in line with the level
				// rule on the downgrade button.
				int downGredeRefundCoin = Check.GetInstance().GetDownGradeRefundCoin(_selectItem._UserItemData, true);
				
				_selItemPrice = itemData.Price;
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL5").text = Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_STORAGE_LABEL5, Util.CommonUtil.GetInstance().ConvNumToStr(itemData.Price));
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemStrengthenLevel").text
					= Util.CommonUtil.GetInstance().ConvTagMsg( GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL"), _selectItem._UserItemData.GetLevel() );

                Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_useLevel").text
					= Util.CommonUtil.GetInstance().ConvTagMsg(lb_ITEM_LEVEL_REQUIRE_LEVEL, itemData.WearLevel + "");
				
				if(_selectItem._UserItemData.GetLevel() > 1) {
                    Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL4").text
						= Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_STORAGE_LABEL4, Util.CommonUtil.GetInstance().ConvNumToStr(downGredeRefundCoin));
				}else {
					Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL4").text = string.Empty;
				}
			}
			
			if(_selectItem._UserItemData.EItemTypeID == 1) {
				VoGdNormalItem itemData = GameDataManager.GetInstance().GetNormalItemData(_selectItem._UserItemData.EItemID);
				
				_selItemPrice = itemData.Price;
				_spStorageItemDetail.spriteName = itemData.ImageName;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(1)
					+ GameDataManager.GetInstance().GetLang(itemData.Name);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemDesc").text = GameDataManager.GetInstance().GetLang(itemData.ItemDesc);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL5").text
					= Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_STORAGE_LABEL5, itemData.Price + "");
			}
			
			if(_selectItem._UserItemData.EItemTypeID == 3) {

				_tBoxLabelPanel.gameObject.SetActive(true);
				
				VoGdTreasureBoxItem itemData = GameDataManager.GetInstance().GetTreasureBoxItemIData(_selectItem._UserItemData.EItemID);
				
				_selItemPrice = itemData.Price;
				_spStorageItemDetail.spriteName = itemData.ImageName;
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(1)
					+ GameDataManager.GetInstance().GetLang(itemData.Name);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemDesc").text = GameDataManager.GetInstance().GetLang(itemData.ItemDesc);
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_STORAGE_LABEL5").text
					= Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_STORAGE_LABEL5, itemData.Price + "");
				
				if(itemData.OpenEItemTypeID > 0) {
					// Keyed chests show the key item's localized name, others the cached none
					// text.
					string keyName = GameDataManager.GetInstance().GetNormalItemData(itemData.OpenEItemID).Name;
					Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_WAREHOUSE_CHEST_DESC").text = GameDataManager.GetInstance().GetLang(keyName);
				}else{
					Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_WAREHOUSE_CHEST_DESC").text = lb_UI_VIPSHOP_CHEST_NONE;
				}
				
			}
			
			// Tab 4 shows the countdown at once; Update keeps it current afterwards.
			if(_itemType == 4){
				_lbTime.text = lb_UI_WAREHOUSE_EXPIRE + GameTime.GetInstance().ConvertSecToMin(_selectItem._UserItemData.GetRemainTime());
			}
			
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StorageItemNumber").text = "1";
			// The quantity field starts at "1"; its button and the max button work only for stacks
			// above 1.
			if (_selectItem._UserItemData.Count == 1)
            {
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemNumberBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
                Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemMaxNumBtn").gameObject.SetActive(false);
            }
			
			if (_selectItem._UserItemData.Count > 1) {
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemNumberBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "StorageItemMaxNumBtn").gameObject.SetActive(true);
			
			}
			// Button states come last, once _selectItem and _itemType are settled.
			SetImageButton();
				
		}
				
		/// <summary> 버튼 설정 </summary>
		private void SetImageButton() {
			// Leaves tab, quantity, max and plus buttons as they are and hides every other image
			// button; the tab blocks below then show their own action buttons through
			// SetImgBtnDisable, which always activates them.
			foreach( UIImageButton imgBtn in _imgBtns ){

				if( imgBtn.name.Contains("StorageTabbtn") 
					|| imgBtn.name == "StorageItemNumberBtn" || imgBtn.name == "StorageItemMaxNumBtn" || imgBtn.name == "StoragePlusBtn" ) {
				}else{
					imgBtn.gameObject.SetActive(false);
				}
			}
			
			// Tab 2 shows sell and downgrade. Downgrade is usable only for a selected item above
			// level 1, and sell for any selection.
			if(_itemType == 2) {
				foreach(UIImageButton imgBtn in _imgBtns) {
					//아이템 선택 안했을 경우
					if( imgBtn.name == "StorageItemSellBtn" || imgBtn.name == "StorageItemDownBtn") {
						
						imgBtn.gameObject.SetActive(true);
						
						if(imgBtn.name == "StorageItemDownBtn"){
							//하급으로 내리기 부분
							if(_selectItem != null){
								if(_selectItem._UserItemData.GetLevel() == 1){
									SetImgBtnDisable(false, imgBtn);
								}
								if(_selectItem._UserItemData.GetLevel() > 1){
									SetImgBtnDisable(true, imgBtn);
								}
							}else{
								SetImgBtnDisable(false, imgBtn);
							}
						}else{
							//판매하기 부분
							if(_selectItem == null){
								SetImgBtnDisable(false, imgBtn);
							}else{
								SetImgBtnDisable(true, imgBtn);
							}
						}
					}
				}
			}
						
			// Tab 1 shows sell, tab 3 sell and use, and tab 4 get and sell; each is usable only
			// when an item is selected.
			if(_itemType == 1) {
				//아이템 선택 안했을 경우
				foreach(UIImageButton imgBtn in _imgBtns) {
					if(imgBtn.name == "StorageItemSellBtn") {
						
						if(_selectItem == null){
							SetImgBtnDisable(false, imgBtn);
						}else{
							SetImgBtnDisable(true, imgBtn);
						}
					}
				}
			}
			
			if(_itemType == 3) {
				//아이템 선택 안했을 경우
				foreach(UIImageButton imgBtn in _imgBtns) {
					if(imgBtn.name == "StorageItemSellBtn" || imgBtn.name == "StorageItemUseBtn") {
						
						if(_selectItem == null){
							SetImgBtnDisable(false, imgBtn);
						}else{
							SetImgBtnDisable(true, imgBtn);
						}
					}
				}
			}
			
			if(_itemType == 4) {
				//아이템 선택 안했을 경우
				foreach(UIImageButton imgBtn in _imgBtns) {
					if(imgBtn.name == "StorageItemGetBtn" || imgBtn.name == "StorageItemSellBtn") {
						
						if(_selectItem == null){
							SetImgBtnDisable(false, imgBtn);
						}else{
							SetImgBtnDisable(true, imgBtn);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// True makes the button clickable with the img_UI_botten_01 sprite set; false disables its
		/// collider and component and shows img_UI_botten_03. The sell button keeps its own sprite
		/// fields, and only the first UISprite found on it or its children is swapped.
		/// </summary>
		private void SetImgBtnDisable(bool flg, UIImageButton imgBtn){
			
			imgBtn.gameObject.SetActive(true);
			
			if ( flg ) {
				imgBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
				
				if(imgBtn.name != "StorageItemSellBtn"){
					imgBtn.normalSprite = "img_UI_botten_01";
					imgBtn.hoverSprite = "img_UI_botten_02";
					imgBtn.pressedSprite = "img_UI_botten_02";
				}
								
				imgBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_01";
				imgBtn.enabled = true;
			}
			else {
				
				imgBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
				
				if(imgBtn.name != "StorageItemSellBtn"){
					imgBtn.normalSprite = "img_UI_botten_03";
					imgBtn.hoverSprite = "img_UI_botten_03";
					imgBtn.pressedSprite = "img_UI_botten_03";
				}
				
				imgBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_03";
				imgBtn.enabled = false;
			}
			
		}

		public void OpenCong() {

			// Creates the congratulation popup under VMLargePopup at a fixed scale and position
			// each time the event fires; nothing here keeps or destroys it.
			GameObject prefab = Instantiate(Resources.Load ("Prefabs/Popup/SmallPopup/CongratulationPopup_Camera")) as GameObject;
			prefab.transform.parent = GameObject.Find ("VMLargePopup").transform;
			prefab.transform.localScale = new Vector3 (480, 480, 480);
			prefab.transform.localPosition = new Vector3 (-100f, 565f, -65);	
		}
		
		void OnDisable(){
			// Hiding this window destroys it, so the component does not outlive being disabled,
			// and OnDestroy then detaches its handlers.
			Destroy(gameObject);
		}
		
		void OnDestroy(){
			// Mirrors Awake and AddEvent by removing every subscription from the same singletons,
			// then drops the cached references.
			PopupEventDispatcher.GetInstance ().OpenCongPopEvent -= OpenCong;

			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemListEvent				-= OnScItemListEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDowngradeEvent			-= OnScItemDowngradeEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemSellEvent				-= OnScItemSellEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScTreasureBoxOpenEvent			-= OnScTreasureBoxOpenEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemRegisterEvent			-= OnScItemRegisterEvent;
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScIncreaseInventorySlotEvent	-= OnScIncreaseInventorySlotEvent;
		
			_btns = null;
			_imgBtns = null;
			_lbs = null;
			_sps = null;
			
			_itemList = null;
			_itemGrids = null;
			_btnItems = null;
			_patrsLabelPanel = null;
			_tBoxLabelPanel = null;
			_tab1Panel = null;
			_spStorageItemDetail = null;
			_selectItem = null;
			
			_lbTime = null;		//나머지 시간
			
			_scrollBar = null;
			_slider = null;
		}

	}
