/*
 * Drives a four-tab store popup: it builds a paged, scrollable list of item buttons for the active
 * tab, fills a detail panel for the selected item, and sends buy and storage-expansion clicks on
 * as server requests. The coin tab is built straight from game data in Start or on its tab click.
 * The three cash tabs only send a list request, and they are rebuilt when the server answers
 * through OnScCashItemListEvent. _tabState is the shared switch: SetTab1 picks its source list
 * from it, SetTab2 picks the price shown, and OnClickEvent picks the purchase path. Every rebuild
 * runs RemoveItems, then CreateGrid, then adds the item buttons, so the scroll objects and the
 * selection are recreated each time.
 */
using System;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;
using UnityEngine;
using Util;
using EventDispatcher;

public class StoreTab : MonoBehaviour
{
    /// <summary>
    /// Items per grid page; CreateGrid rounds the item count up to whole pages of this size, and
    /// the SetTab1 overloads fill each page with up to this many buttons.
    /// </summary>
    const int ITEM_MAX_COUNT = 9;
    /// <summary>
    /// Tab states stored in _tabState. Only the coin tab reads game-data shop items; the other
    /// three read the user's cash item lists.
    /// </summary>
    const int STATE_COIN_PARTS = 1;
    /// <summary>
    /// For the cash tabs, OnClickEvent sends the state minus one to RequestCashItemList, so these
    /// three states become request values 1, 2 and 3.
    /// </summary>
    const int STATE_CASH_TIME = 2;
    const int STATE_CASH_PARTS = 3;
    const int STATE_CASH_TREASUREBOX = 4;

    /// <summary>
    /// Filled once in Awake from the children present at that time. Item buttons created later are
    /// not in these arrays, so SetTab1 registers their clicks one by one and RemoveItems
    /// unregisters them.
    /// </summary>
    private UIButton[] _btns;
    private UIImageButton[] _imgBtns;
    private UILabel[] _lbs;
    private UISprite[] _sps;
    
    /// <summary>
    /// One ItemSlot grid per page, parented to _scrollPanel; both lists are null between
    /// RemoveItems and the next CreateGrid.
    /// </summary>
    private List<GameObject> _itemGrids;
    private List<GameObject> _btnItems;
    private UIPanel _tab1Panel;
    private GameObject _scrollPanel;
    private GameObject _scrollBar;
    /// <summary>
    /// Point cost of the next storage expansion, set on a StoragePlusBtn click and read again by
    /// AddStorageCountConform when the popup is confirmed.
    /// </summary>
    private int _addStorageCoundPoint;
    /// <summary>
    /// Shows the ratio of used to maximum inventory, written by CreateGrid and
    /// OnScIncreaseInventorySlotEvent.
    /// </summary>
    private UISlider _slider;

    /// <summary>
    /// Item whose details SetTab2 shows and whose data the buy paths read; RemoveItems clears it,
    /// and SetTab1 then selects the first built item, if there is one.
    /// </summary>
    private VBtnStorageItem _SelectedItem;

    private int _tabState;

    /// <summary>
    /// Localized templates looked up once in Awake and reused later in ConvTagMsg calls and label
    /// texts.
    /// </summary>
    private string lb_UI_WAREHOUSE_GRID;
    private string lb_UI_VIPSHOP_CHEST_NONE;
    private string lb_ITEM_LEVEL_REQUIRE_LEVEL;

    /// <summary>
    /// Scene object whose UIDragPanelContents is pointed at each new scroll panel, so drags on it
    /// scroll the current list.
    /// </summary>
    private GameObject _child;

    /// <summary>
    /// Caches child widgets and localized strings, subscribes the network and click handlers, then
    /// sets the fixed label texts. StoreTap1 and stChild are found by name across the whole scene,
    /// so both must exist and be active when this runs.
    /// </summary>
    void Awake()
    {
        GameDataManager.GetInstance();
        _btns = gameObject.GetComponentsInChildren<UIButton>();
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _sps = gameObject.GetComponentsInChildren<UISprite>();
        _slider = gameObject.GetComponentInChildren<UISlider>();
        _tab1Panel = GameObject.Find("StoreTap1").GetComponent<UIPanel>();

        _SelectedItem = null;

        lb_UI_WAREHOUSE_GRID = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GRID");
        lb_UI_VIPSHOP_CHEST_NONE = GameDataManager.GetInstance().GetLang("UI_VIPSHOP_CHEST_NONE");
        lb_ITEM_LEVEL_REQUIRE_LEVEL = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL");

        _child = GameObject.Find("stChild");

        // AddEvent iterates _btns and _imgBtns, so it has to run after they are filled above.
        AddEvent();

        CommonUtil.GetInstance().GetLabel(_lbs, "UI_STORAGE_LABEL2").text = GameDataManager.GetInstance().GetLang("UI_STORAGE_LABEL2");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_WAREHOUSE_BTN_WEAPON_ITEM").text = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_BTN_WEAPON_ITEM");

        CommonUtil.GetInstance().GetLabel(_lbs, "Store_label1").text = GameDataManager.GetInstance().GetLang("Store_label1");
        CommonUtil.GetInstance().GetLabel(_lbs, "Store_label2").text = GameDataManager.GetInstance().GetLang("Store_label2");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_WAREHOUSE_BTN_BOX_ITEM").text = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_BTN_BOX_ITEM");
    }

    /// <summary>
    /// Only records the tab; the callers rebuild the lists.
    /// </summary>
    public void SetState(int state)
    {
        this._tabState = state;
    }

    // Use this for initialization
    void Start()
    {
        // The coin tab is the default and is built at once from local game data, with no server
        // round trip.
        SetState(STATE_COIN_PARTS);
        List<VoGdShopItem> _itemList = GameDataManager.GetInstance().GetShopItemList();
        SetTab1(_itemList);
        SetTab2();
    }
 
    private void AddEvent()
    {
        // These subscriptions are undone in OnDestroy; without that, the dispatcher would keep
        // calling into this component after it is gone.
        NetworkEventDispatcher.GetInstance().ScCashItemListEvent += OnScCashItemListEvent;
		NetworkEventDispatcher.GetInstance().ScItemBuyEvent += OnScItemBuyEvent;
		NetworkEventDispatcher.GetInstance().ScIncreaseInventorySlotEvent += OnScIncreaseInventorySlotEvent;

        foreach (UIButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        foreach (UIImageButton imgBtn in _imgBtns)
        {
            UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
        }
        
    }

    /// <summary>
    /// Refreshes the storage meter after an expansion or a purchase. Example: 45 items out of 60
    /// gives a slider value of 0.75, and the label template gets "45" and "60" for its tags.
    /// </summary>
    private void OnScIncreaseInventorySlotEvent()
    {
        float total = (float)UserDataManager.GetInstance().Item.GetInventoryItemCount();
        float max = (float)UserDataManager.GetInstance().Item.GetMaxInventoryCount();
		string[] msgarr = new string[]{ total + string.Empty, max + string.Empty };
        float result = total / max;
        _slider.sliderValue = result;
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_WAREHOUSE_GRID").text = CommonUtil.GetInstance().ConvTagMsg(lb_UI_WAREHOUSE_GRID, msgarr);
    }
    /// <summary>
    /// Reply to RequestCashItemList. It is ignored on the coin tab, because SetTab1() has no list
    /// for that state. On a cash tab it rebuilds the list from the user data just received and
    /// refreshes the detail panel.
    /// </summary>
    public void OnScCashItemListEvent()
    {
        if (_tabState == STATE_COIN_PARTS)
            return;
        SetTab1(); 
        SetTab2();
    }


    /// <summary>
    /// After a purchase only the meter and the detail panel are refreshed, for example the
    /// remaining count; the list itself is not rebuilt.
    /// </summary>
    public void OnScItemBuyEvent(VoUdItem obj)
    {
        this.OnScIncreaseInventorySlotEvent();
        SetTab2();            
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Tears down everything CreateGrid and SetTab1 built. Each item button loses its click handler
    /// before it is destroyed, and null entries are skipped. The selection is cleared, so a rebuild
    /// starts with no item selected.
    /// </summary>
    private void RemoveItems()
    {
        if (_btnItems != null)
        {
            foreach (GameObject btn in _btnItems)
            {
                if (btn != null)
                {
                    UIEventListener.Get(btn).onClick -= OnClickEvent;
                    Destroy(btn);
                }

            }
            _btnItems.Clear();
        }
        _btnItems = null;

        if (_itemGrids != null)
        {
            foreach (GameObject grid in _itemGrids)
            {
                Destroy(grid);
            }
            _itemGrids.Clear();
        }
        _itemGrids = null;

        Destroy(_scrollBar);
        _scrollBar = null;
        Destroy(_scrollPanel);
        _scrollPanel = null;
        _SelectedItem = null;
    }

    /// <summary>
    /// Creates the scroll panel, the scroll bar and empty page grids for count items, refreshes the
    /// storage label and slider, and returns the number of pages. It must follow RemoveItems,
    /// because it overwrites the lists and object fields without destroying the old ones.
    /// </summary>
    private int CreateGrid(int count)
    {
        _itemGrids = new List<GameObject>();
        _btnItems = new List<GameObject>();

        //Create ScrollPanel
        _scrollPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/StorageItemPanel"));
        _scrollPanel.transform.parent = _tab1Panel.transform;
        _scrollPanel.transform.localScale = new Vector3(1f, 1f, 1f);
        _scrollPanel.transform.localPosition = new Vector3(-327f, 78f, -1f);

        //Create ScrollBar
        _scrollBar = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ScrollBar"));
        _scrollBar.transform.parent = this.transform;
        _scrollBar.transform.localScale = new Vector3(1f, 0.5f, 1f);
        _scrollBar.transform.localPosition = new Vector3(-447f, -231f, 0f);

        _scrollPanel.AddComponent<UICenterOnChild>().AddCenter = new Vector2(-120, 11);
        //Create Grids
        int gridCount = count / ITEM_MAX_COUNT;
        if (count % ITEM_MAX_COUNT > 0)
            gridCount++;

        for (int i = 0; i < gridCount; i++)
        {
            GameObject _itemGrid = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ItemSlot"));
            _itemGrid.transform.parent = _scrollPanel.transform;
            _itemGrid.transform.localScale = new Vector3(1f, 1f, 1f);
            _itemGrid.transform.localPosition = new Vector3(0f, 0f, -1f);
            _itemGrid.name = "ItemSlot" + (i + 1);

            _itemGrids.Add(_itemGrid);
        }
        // Lays out the new pages inside the panel.
        _scrollPanel.GetComponent<UIGrid>().Reposition();

        float total = (float)UserDataManager.GetInstance().Item.GetInventoryItemCount();
        float max = (float)UserDataManager.GetInstance().Item.GetMaxInventoryCount();
		string[] msgarr = new string[]{ total + string.Empty, max + string.Empty };
        float result = total / max;
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_WAREHOUSE_GRID").text = CommonUtil.GetInstance().ConvTagMsg(lb_UI_WAREHOUSE_GRID, msgarr);
        // Links the drag panel to the new scroll bar so the bar follows horizontal scrolling.
        _scrollPanel.GetComponent<UIDraggablePanel>().horizontalScrollBar = _scrollBar.GetComponent<UIScrollBar>();
        _slider.sliderValue = result;      

        return gridCount;
    }

    /// <summary>
    /// Rebuilds the list for a cash tab. It is only called from OnScCashItemListEvent, which
    /// returns on the coin tab; for any state other than 2, 3 or 4, _itemList stays null and the
    /// Count read below would throw.
    /// </summary>
    private void SetTab1()
    {
        RemoveItems();

        // make list
        List<VoUdCashItem> _itemList = null;
        if (	_tabState == STATE_CASH_TIME)
        {
            _itemList = UserDataManager.GetInstance().CashItem.GetTimeItemList();
        }
        else if (_tabState == STATE_CASH_PARTS)
        {
            _itemList = UserDataManager.GetInstance().CashItem.GetPartsItemList();
        }
        else if (_tabState == STATE_CASH_TREASUREBOX)
        {
            _itemList = UserDataManager.GetInstance().CashItem.GetTreasureBoxItemList();
        }

		// Keeps entries that carry cash data and whose VIP requirement the player meets; a player
		// at EVIPID 2 sees items requiring 0 to 2. Entries with EItemID 1013 or 1014 are dropped
		// while Config.Update_Jewelry is off.
		List<VoUdCashItem> itemList = new List<VoUdCashItem>();
		for(int e = 0; e < _itemList.Count; ++e)
		{
        	if(_itemList[e] != null && _itemList[e]._cashItem != null && UserDataManager.GetInstance().Player.GetEVIPID() >= _itemList[e]._cashItem.EVIPID)
            {
				if((_itemList[e].EItemID == 1014 || _itemList[e].EItemID == 1013) && !Config.Update_Jewelry)
					continue;
				
            	itemList.Add(_itemList[e]);	
            }    	
		}
		
		// Pages are sized from the filtered list, so every page except possibly the last is full.
		int gridCount = CreateGrid(itemList.Count);
        int idxCount = 0;
        for (int g = 0; g < gridCount; g++)
        {
            // idxCount always equals g, so page g covers indices g*9 to g*9+8; with 20 items, page
            // 2 gets only indices 18 and 19.
            for (int i = idxCount * ITEM_MAX_COUNT; i < (idxCount + 1) * ITEM_MAX_COUNT; i++)
            {
                if (i < itemList.Count)
                {
                    GameObject _item = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/Item"));
                    _item.transform.parent = _itemGrids[g].transform;
                    _item.transform.localScale = new Vector3(1f, 1f, 1f);
                    _item.transform.localPosition = new Vector3(0f, 0f, -1f);
                    // The "Item" prefix is what OnClickEvent matches to treat a click as an item
                    // selection.
                    _item.name = "Item" + (i + 1);

                    _item.GetComponent<VBtnStorageItem>().SetItemData(itemList[i]);
                    UIEventListener.Get(_item.gameObject).onClick += OnClickEvent;
                    _btnItems.Add(_item);
                }
            }
            idxCount++;
        }
        // When items exist, the first one becomes selected and highlighted. When there are none,
        // the selection is null, which SetTab2 shows as an empty detail panel.
        if(_SelectedItem != null)
        {
            _SelectedItem.PlaySelectAni();
        }
        else if ( 0 < _btnItems.Count)
        {
            _SelectedItem = _btnItems[0].GetComponent<VBtnStorageItem>();
            _SelectedItem.PlaySelectAni();
        }
        else
        {
            _SelectedItem = null;
        }

        // Points stChild's drag contents at the new panel, since RemoveItems destroyed the
        // previous one.
        _child.GetComponent<UIDragPanelContents>().draggablePanel = _scrollPanel.GetComponent<UIDraggablePanel>();
        _scrollPanel.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Rebuilds the list for the coin tab from game-data shop items.
    /// </summary>
    private void SetTab1(List<VoGdShopItem> _itemList)
    {
        RemoveItems();
        // Pages are sized from the full list, but items whose ShowBuildingLevel exceeds the
        // player's level are skipped below without shifting later ones. A hidden item therefore
        // leaves a gap on its page, and a page can end up empty.
        int gridCount = CreateGrid(_itemList.Count);
        int idxCount = 0;
        for (int g = 0; g < gridCount; g++)
        {
            for (int i = idxCount * ITEM_MAX_COUNT; i < (idxCount + 1) * ITEM_MAX_COUNT; i++)
            {
                if (i < _itemList.Count)
                {
                    if(UserDataManager.GetInstance().Player.GetLevel() < _itemList[i].ShowBuildingLevel)
                        continue;
                    GameObject _item = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/Item"));
                    _item.transform.parent = _itemGrids[g].transform;
                    _item.transform.localScale = new Vector3(1f, 1f, 1f);
                    _item.transform.localPosition = new Vector3(0f, 0f, -1f);
                    // Names keep the list index, so the numbering skips where items are hidden.
                    _item.name = "Item" + (i + 1);

                    _item.GetComponent<VBtnStorageItem>().SetItemData(_itemList[i]);
                    UIEventListener.Get(_item.gameObject).onClick += OnClickEvent;
                    _btnItems.Add(_item);
                }
            }
            idxCount++;
        }
        if(_SelectedItem != null)
        {
            _SelectedItem.PlaySelectAni();
        }
        else if ( 0 < _btnItems.Count)
        {
            _SelectedItem = _btnItems[0].GetComponent<VBtnStorageItem>();
            _SelectedItem.PlaySelectAni();
        }
        else
        {
            _SelectedItem = null;
        }

        _child.GetComponent<UIDragPanelContents>().draggablePanel = _scrollPanel.GetComponent<UIDraggablePanel>();
    }

    /// <summary>
    /// Fills the detail panel from _SelectedItem. The branch is chosen by which data the item
    /// carries, checked in this order: normal, treasure box, then parts. If the item carries none
    /// of the three, only the button texts and the image visibility change.
    /// </summary>
    private void SetTab2()
    {
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BTN_BUY").text = GameDataManager.GetInstance().GetLang("UI_SHOP_BTN_BUY");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_NEED").text = GameDataManager.GetInstance().GetLang("UI_SHOP_BUY_NEED");
        // The item image is hidden when nothing is selected.
        if (_SelectedItem == null)
        {
            CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").gameObject.SetActive(false);
        }
        else
        {
            CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").gameObject.SetActive(true);
        }
        
        if (_SelectedItem == null)
        {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemCount").text = string.Empty;
            CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").spriteName = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Reinforcement").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ReinforcementValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_MONEY").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "UI_VIPSHOP_COUNT").text = string.Empty;
        }
        else //!= null
        {
            // This branch reads _cashItemData for its price and count, as normal items are bought
            // for points on the time tab.
            if (_SelectedItem._NormalItemData != null)
            {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = GameDataManager.GetInstance().GetLang(_SelectedItem._NormalItemData.Name);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemCount").text = string.Empty;
                CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").spriteName = _SelectedItem._NormalItemData.ImageName;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_Reinforcement").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ReinforcementValue").text = string.Empty;
                string Msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GOLDCOST");
                CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_MONEY").text = CommonUtil.GetInstance().ConvTagMsg(Msg, _SelectedItem._cashItemData._cashItem.NeedPoint);
                // Shows the count against the daily limit, such as "3/5"; OnClickEvent treats a
                // Count of 0 as sold out.
                CommonUtil.GetInstance().GetLabel(_lbs, "UI_VIPSHOP_COUNT").text = _SelectedItem._cashItemData.Count + "/" + _SelectedItem._cashItemData._cashItem.GetDayLimitCount();
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(_SelectedItem._NormalItemData.ItemDesc);
            }
            else if (_SelectedItem._TBoxItemData != null)
            {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = GameDataManager.GetInstance().GetLang(_SelectedItem._TBoxItemData.Name);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemCount").text = string.Empty;
                CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").spriteName = _SelectedItem._TBoxItemData.ImageName;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_CHEST");
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = string.Empty;
                // A positive OpenEItemTypeID means the box names a normal item by OpenEItemID, and
                // that item's localized name is shown; otherwise the "none" text loaded in Awake
                // is shown.
                if (_SelectedItem._TBoxItemData.OpenEItemTypeID > 0)
                {
                    string strType = GameDataManager.GetInstance().GetNormalItemData(_SelectedItem._TBoxItemData.OpenEItemID).Name;
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_Reinforcement").text = GameDataManager.GetInstance().GetLang(strType);
                }
                else
                {
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_Reinforcement").text = lb_UI_VIPSHOP_CHEST_NONE;
                }

                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ReinforcementValue").text = string.Empty;

                string Msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GOLDCOST");
                CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_MONEY").text = CommonUtil.GetInstance().ConvTagMsg(Msg, _SelectedItem._cashItemData._cashItem.NeedPoint);
                CommonUtil.GetInstance().GetLabel(_lbs, "UI_VIPSHOP_COUNT").text = _SelectedItem._cashItemData.Count + "/" + _SelectedItem._cashItemData._cashItem.GetDayLimitCount();
                string desCode = _SelectedItem._TBoxItemData.ItemDesc;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(desCode);
				// With the jewelry update on, a second localized text, keyed by the description
				// code plus "_GEM", is appended.
				if (Config.Update_Jewelry)
				{
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text += GameDataManager.GetInstance().GetLang(_SelectedItem._TBoxItemData.ItemDesc+"_GEM");
				}
            }
            else if (_SelectedItem._PartsItemData != null)
            {
                // The grade colour prefix from GetItemGradeColer comes before the localized name.
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = 
                    CommonUtil.GetInstance().GetItemGradeColer(_SelectedItem._PartsItemData.EGradeID) + 
                    GameDataManager.GetInstance().GetLang(_SelectedItem._PartsItemData.Name);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemCount").text = string.Empty;
                CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").spriteName = _SelectedItem._PartsItemData.ImageName;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = "+" + _SelectedItem._PartsItemData.MainDefaultStat;
                
                // The stat type ID is appended to a fixed prefix, so type 5 gives the key
                // "ITEM_EFFECT3_0005". Its localized text is then filled with the default stat
                // value.
                string tag = "ITEM_EFFECT3_000" + _SelectedItem._PartsItemData.MainEItemStatTypeID;

                tag = GameDataManager.GetInstance().GetLang(tag);

                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text =
                    CommonUtil.GetInstance().ConvTagMsg(tag, _SelectedItem._PartsItemData.MainDefaultStat);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = string.Empty;

                // The sub stat line is shown only for a positive sub stat type.
                if (_SelectedItem._PartsItemData.SubEItemStatTypeID > 0)
                {
                    string tag2 = "ITEM_EFFECT3_000" + _SelectedItem._PartsItemData.SubEItemStatTypeID;
                    tag2 = GameDataManager.GetInstance().GetLang(tag2);
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = CommonUtil.GetInstance().ConvTagMsg(tag2, _SelectedItem._PartsItemData.SubDefaultStat);
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
                }
                else
                {
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;
                    CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
                }

                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text =
                    GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE");
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text =
                    CommonUtil.GetInstance().ConvTagMsg(lb_ITEM_LEVEL_REQUIRE_LEVEL, _SelectedItem._PartsItemData.WearLevel + string.Empty);

                CommonUtil.GetInstance().GetLabel(_lbs, "lb_Reinforcement").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_LABLE");
                // The level line always shows level 1 through the ITEM_LEVEL_REQUIRE_LEVEL
                // template.
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ReinforcementValue").text =
                    CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL"), 1);

                CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(_SelectedItem._PartsItemData.Desc);
                // Parts are sold on both the coin tab and the cash parts tab. Coin prices come
                // from _shopItemData with no count shown; cash prices and the remaining count come
                // from _cashItemData.
                if(_tabState == STATE_COIN_PARTS)
                {
                    string Msg = GameDataManager.GetInstance().GetLang("UI_SHOP_BUY_MONEY");
                    CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_MONEY").text = CommonUtil.GetInstance().ConvTagMsg(Msg, _SelectedItem._shopItemData.NeedCoin);
                    CommonUtil.GetInstance().GetLabel(_lbs, "UI_VIPSHOP_COUNT").text = string.Empty;
                }
                else
                {
                    string Msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_GOLDCOST");
                    CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHOP_BUY_MONEY").text = CommonUtil.GetInstance().ConvTagMsg(Msg, _SelectedItem._cashItemData._cashItem.NeedPoint);
                    CommonUtil.GetInstance().GetLabel(_lbs, "UI_VIPSHOP_COUNT").text = _SelectedItem._cashItemData.Count + "/" + _SelectedItem._cashItemData._cashItem.GetDayLimitCount();
                }
                
            }
        }
    }

    /// <summary>
    /// Single click handler for both the fixed buttons and the item buttons, dispatched by
    /// GameObject name. The buy-button test must come before the Contains("Item") test, because
    /// "StorageItemDownBtn" also contains "Item".
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);        

        // The coin tab rebuilds at once; the cash tabs below only request data and wait for
        // OnScCashItemListEvent.
        if (go.name == "StoreTabbtn1")
        {
            SetState(STATE_COIN_PARTS);
            List<VoGdShopItem> _itemList = GameDataManager.GetInstance().GetShopItemList();
            SetTab1(_itemList);
            SetTab2();
        }
        else if (go.name == "StoreTabbtn2")
        {
            // Sends 1, 2 or 3 for the three cash tabs. The state is set after the request, and the
            // reply handler reads it to choose the list.
            SMSendManager.GetInstance().RequestCashItemList(STATE_CASH_TIME-1);
            SetState(STATE_CASH_TIME);
        }
        else if (go.name == "StoreTabbtn3")
        {
            SMSendManager.GetInstance().RequestCashItemList(STATE_CASH_PARTS-1);
            SetState(STATE_CASH_PARTS);
            
        }
        else if (go.name == "StoreTabbtn4")
        {
            SMSendManager.GetInstance().RequestCashItemList(STATE_CASH_TREASUREBOX-1);
            SetState(STATE_CASH_TREASUREBOX);
        }
        else if (go.name.Equals("StorageItemDownBtn"))
        {

            // Buy button: with nothing selected there is nothing to buy.
            if(_SelectedItem == null)
            {
                return;
            }

            if (_tabState == STATE_COIN_PARTS)
            {
                // Coin purchases are refused here when storage is full, for example 60 out of 60.
                float total = (float)UserDataManager.GetInstance().Item.GetInventoryItemCount();
                float max = (float)UserDataManager.GetInstance().Item.GetMaxInventoryCount();
                if (total >= max)
                {
                    string Msg = GameDataManager.GetInstance().GetLang("ERROR_170201");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Msg, string.Empty, null);
                    return;
                }
                // The coin path sends the parts idx with 0, while buyItem1 to buyItem3 send 1.
                SMSendManager.GetInstance().RequestItemBuy(_SelectedItem._PartsItemData.idx, 0);
            }
            else if (_tabState == STATE_CASH_TIME)
            {
                string Msg = string.Empty;
                // A positive Count opens a confirm popup whose template gets the price for {1},
                // the item name for {2} and the current points for {3}; confirming calls buyItem1.
                // A Count of 0 shows the sold-out message with the remaining time from GameTime
                // instead.
                if(_SelectedItem._cashItemData.Count > 0)
                {
                    Msg = GameDataManager.GetInstance().GetLang("UI_USE_GOLD")
                                            .Replace("{1}", _SelectedItem._cashItemData._cashItem.NeedPoint.ToString())
                                            .Replace("{2}", GameDataManager.GetInstance().GetLang(_SelectedItem._NormalItemData.Name))
                                            .Replace("{3}", UserDataManager.GetInstance().Player.GetPoint().ToString());
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyItem1);
                }
                else
                {
                    Msg = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(22, 0, true, 0, 0), "UI_VIPSHOP_SALE_OUT_GL", false);
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Msg, string.Empty, null);
                }
            }
            else if (_tabState == STATE_CASH_PARTS)
            {
                string Msg = string.Empty;
                // Same flow as the time tab, using the parts item name and buyItem2.
                if(_SelectedItem._cashItemData.Count > 0)
                {
                    Msg = GameDataManager.GetInstance().GetLang("UI_USE_GOLD")
                                            .Replace("{1}", _SelectedItem._cashItemData._cashItem.NeedPoint.ToString())
                                            .Replace("{2}", GameDataManager.GetInstance().GetLang(_SelectedItem._PartsItemData.Name))
                                            .Replace("{3}", UserDataManager.GetInstance().Player.GetPoint().ToString());
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyItem2);
                }
                else
                {
                    Msg = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(22, 0, true, 0, 0), "UI_VIPSHOP_SALE_OUT_GL", false);
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Msg, string.Empty, null);
                }
            }
            else if (_tabState == STATE_CASH_TREASUREBOX)
            {
                string Msg = string.Empty;
                // Same flow again, using the treasure box name and buyItem3.
                if(_SelectedItem._cashItemData.Count > 0)
                {
                    Msg = GameDataManager.GetInstance().GetLang("UI_USE_GOLD")
                                            .Replace("{1}", _SelectedItem._cashItemData._cashItem.NeedPoint.ToString())
                                            .Replace("{2}", GameDataManager.GetInstance().GetLang(_SelectedItem._TBoxItemData.Name))
                                            .Replace("{3}", UserDataManager.GetInstance().Player.GetPoint().ToString());
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyItem3);
                }
                else
                {
                    Msg = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(22, 0, true, 0, 0), "UI_VIPSHOP_SALE_OUT_GL", false);
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Msg, string.Empty, null);
                }
            }
        }
        else if (go.name.Contains("Item"))
        {
            // Any other name containing "Item" counts as an item button only if it has
            // VBtnStorageItem. The highlight then moves to it and the detail panel is refreshed.
            VBtnStorageItem item = go.GetComponent<VBtnStorageItem>();
            if (item != null)
            {
                StopSelAni();
                go.GetComponent<VBtnStorageItem>().PlaySelectAni();
                _SelectedItem = item;
                SetTab2();
            }
        }
        // A separate if, outside the chain above; this name matches none of the earlier branches,
        // so only one path runs per click.
        if (go.name == "StoragePlusBtn")
        {
            // The expansion cost is read from the spend data entry one above the current maximum,
            // so a maximum of 60 looks up entry 61. The cost is kept for the confirm step.
            _addStorageCoundPoint = GameDataManager.GetInstance().GetSpendData(UserDataManager.GetInstance().Item.GetMaxInventoryCount() + 1).AddInventoryCount;

            // A cost of zero or less is treated as no further expansion, and an error is shown
            // instead.
            if (_addStorageCoundPoint > 0)
            {
                string Msg = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_MSGBOX_ADD_CELL");
                Msg = CommonUtil.GetInstance().ConvTagMsg(Msg, _addStorageCoundPoint + string.Empty);
                string Title = GameDataManager.GetInstance().GetLang("ERROR_TITLE1");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, Title, AddStorageCountConform);
            }
            else
            {
                string Msg = GameDataManager.GetInstance().GetLang("ERROR_ADD_INVEN");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Msg, string.Empty, null);
                return;
            }
        }
    }

    /// <summary>
    /// Runs when a time-tab purchase is confirmed. Points are checked again at this moment. If they
    /// fall short, a popup offers the gold purchase window through buyGold; otherwise the buy
    /// request is sent, and its reply arrives in OnScItemBuyEvent.
    /// </summary>
    private void buyItem1()
    {
        int total = UserDataManager.GetInstance().Player.GetPoint();
        int need = _SelectedItem._cashItemData._cashItem.NeedPoint;

        if (total < need)
        {
            string Msg = GameDataManager.GetInstance().GetLang("ERROR_20001");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyGold);
            return;
        }

        SMSendManager.GetInstance().RequestItemBuy(_SelectedItem._NormalItemData.idx, 1);
    }

    /// <summary>
    /// Same check as buyItem1 for the cash parts tab, buying by the parts item idx.
    /// </summary>
    private void buyItem2()
    {
        int total = UserDataManager.GetInstance().Player.GetPoint();
        int need = _SelectedItem._cashItemData._cashItem.NeedPoint;

        if (total < need)
        {
            string Msg = GameDataManager.GetInstance().GetLang("ERROR_20001");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyGold);
            return;
        }

        SMSendManager.GetInstance().RequestItemBuy(_SelectedItem._PartsItemData.idx, 1);
    }
    /// <summary>
    /// Same check for the treasure box tab, buying by the box item idx.
    /// </summary>
    private void buyItem3()
    {
        int total = UserDataManager.GetInstance().Player.GetPoint();
        int need = _SelectedItem._cashItemData._cashItem.NeedPoint;

        if (total < need)
        {
            string Msg = GameDataManager.GetInstance().GetLang("ERROR_20001");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyGold);
            return;
        }

        SMSendManager.GetInstance().RequestItemBuy(_SelectedItem._TBoxItemData.idx, 1);
    }

    /// <summary>
    /// Confirm action of the insufficient-points popups; opens the large gold purchase popup.
    /// </summary>
    private void buyGold()
    {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
    }

    /// <summary>
    /// Runs when the expansion popup is confirmed. The request is sent only if the player's points
    /// cover the stored cost, and the reply arrives through OnScIncreaseInventorySlotEvent.
    /// </summary>
    private void AddStorageCountConform()
    {
        if (_addStorageCoundPoint <= UserDataManager.GetInstance().Player.GetPoint())
            SMSendManager.GetInstance().RequestIncreaseInventorySlot();
        else
        {
            string Msg = GameDataManager.GetInstance().GetLang("ERROR_20001");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, Msg, string.Empty, buyGold);
        }
    }

    /// <summary>
    /// Clears the highlight on every current item button before a new one is highlighted. This
    /// relies on _btnItems having been built, which holds whenever an item button can be clicked.
    /// </summary>
    private void StopSelAni()
    {
        foreach (GameObject item in _btnItems)
        {
            item.GetComponent<VBtnStorageItem>().StopSelectAni();
        }
    }

    /// <summary>
    /// Disabling the tab destroys it, so it is never reused after being hidden; OnDestroy then
    /// unsubscribes.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the three network handlers added in AddEvent, then drops the cached references.
    /// </summary>
    void OnDestroy()
    {
        NetworkEventDispatcher.GetInstance().ScCashItemListEvent -= OnScCashItemListEvent;
		NetworkEventDispatcher.GetInstance().ScItemBuyEvent -= OnScItemBuyEvent;
		NetworkEventDispatcher.GetInstance().ScIncreaseInventorySlotEvent -= OnScIncreaseInventorySlotEvent;
        _btns = null;
        _imgBtns = null;
        _lbs = null;
        _sps = null;
        _itemGrids = null;
        _btnItems = null;
        _tab1Panel = null;
        _scrollBar = null;
    }
}
