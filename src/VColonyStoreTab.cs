/*
 * Shows the medal shop: it requests the item list from the server on wake, builds paged slots of
 * item buttons when the list arrives, and fills a detail area for the chosen item. The list event
 * runs SetTab1 and then SetTab2. SetTab1 rebuilds every button and selects the first one, and
 * SetTab2 reads that selection, so it must run second. Clicking an item button changes the
 * selection. Clicking the buy button checks medals and remaining count, asks for confirmation and
 * sends a buy request. The buy event then refreshes only the detail area. Disabling the object
 * destroys it, and OnDestroy detaches the network handlers.
 */
using UnityEngine;
using System.Collections.Generic;

using Util;

public class VColonyStoreTab : MonoBehaviour {
    /// <summary>
    /// Items per slot; SetTab1 creates one ItemSlot for every nine items or part of nine.
    /// </summary>
    const int ITEM_MAX_COUNT = 9;


    UIButton[] _btns;
    UIImageButton[] _imgBtns;
    UILabel[] _lbs;
    UISprite[] _sps;

    List<GameObject> _itemGrids;
    List<GameObject> _btnItems;
    UIPanel _tab1Panel;
    /// <summary>
    /// Item whose details SetTab2 shows and whose data a purchase uses. SetTab1 sets it to the
    /// first button, item clicks change it, and RemoveItems clears it.
    /// </summary>
    private VMedalStoreItem _selectedItem;
    GameObject _scrollBar;
    GameObject _scrollPanel;
    /// <summary>
    /// Shop entries from the last list event, after the jewelry filter; entry i feeds the button
    /// named Item(i+1).
    /// </summary>
    List<Model.GameData.vo.VoGdMedalShopItem> _mItemList;

    UISprite _itemImage;
    /// <summary>
    /// Language templates fetched once in Awake and filled with values by ConvTagMsg in SetTab2 and
    /// OnClickEvent.
    /// </summary>
    string _str_UI_VIPSHOP_CHEST_NONE;
    string _str_ITEM_LEVEL_REQUIRE_LEVEL;
    string _str_UI_SETTLEMENT_BUY_TOKEN1_TODAY;
    string _str_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL;
    string _str_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE;


    /// <summary>
    /// Caches child widgets and text, wires click handlers on the child image buttons, then sends
    /// the list request. Nothing is drawn until the reply arrives through the event hooked in
    /// Start.
    /// </summary>
    void Awake() {
        _btns = gameObject.GetComponentsInChildren<UIButton>();
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();

        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _sps = gameObject.GetComponentsInChildren<UISprite>();

        // GameObject.Find searches the whole scene by name; if nothing named VColonyStoreTap
        // exists, GetComponent is called on null and throws.
        _tab1Panel = GameObject.Find("VColonyStoreTap").GetComponent<UIPanel>();

        _itemImage = CommonUtil.GetInstance().GetSprite(_sps, "ItemImage");

        _str_UI_VIPSHOP_CHEST_NONE = GameDataManager.GetInstance().GetLang("UI_VIPSHOP_CHEST_NONE");
        _str_ITEM_LEVEL_REQUIRE_LEVEL = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL");
        _str_UI_SETTLEMENT_BUY_TOKEN1_TODAY = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_TODAY");
        _str_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL");
        _str_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE");

        // Localizes all cached child labels; SetTab2 later overwrites the detail labels.
        GameDataManager.GetInstance().SetLang(_lbs);

        _selectedItem = null;

        foreach (UIImageButton btn in _imgBtns)
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;

        SMSendManager.GetInstance().SendColony.CsMadalShopItemList(1);

    }

    /// <summary>
    /// Full rebuild. SetTab1 must come first because it sets _selectedItem, which SetTab2
    /// dereferences.
    /// </summary>
    void OnScMedalShopListEvent() {
        SetTab1();
        SetTab2();
    }
    /// <summary>
    /// A purchase changes counts and medals but not the list, so only the details of the current
    /// selection are redrawn.
    /// </summary>
    void OnScBuyMedalShopItemEvent() {
        SetTab2();
    }

    /// <summary>
    /// Tears down the previous build, then rebuilds the paged grid from the current list and
    /// selects the first button.
    /// </summary>
    void SetTab1() {
        RemoveItems();

        _mItemList = GameDataManager.GetInstance().GetMedalShopItem();

        // With the flag off, entries with EItemID 1013 or 1014 are dropped. n-- retests the same
        // index because RemoveAt shifts the next entry into it.
        if (!Config.Update_Jewelry) {
            for (int n = 0; n < _mItemList.Count; n++) {
                if (_mItemList[n].EItemID == 1014 ||
                    _mItemList[n].EItemID == 1013) {
                    Debug.Log("[" + n + "] : " + _mItemList[n].EItemID);
                    _mItemList.RemoveAt(n);
                    n--;
                }
            }
        }

        // Ceiling division: 20 items give 20 / 9 = 2 with remainder 2, so 3 slots.
        int maxItemCount = _mItemList.Count;
        int maxGridCount = (_mItemList.Count / ITEM_MAX_COUNT);
        if (_mItemList.Count % ITEM_MAX_COUNT > 0)
            maxGridCount += 1;

        _itemGrids = new List<GameObject>();
        _btnItems = new List<GameObject>();

        // The item panel is parented to the tab panel, while the scroll bar is parented to this
        // object.
        _scrollPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/StorageItemPanel"));
        _scrollPanel.transform.parent = _tab1Panel.transform;
        _scrollPanel.transform.localScale = new Vector3(1, 1, 1);
        _scrollPanel.transform.localPosition = new Vector3(-327, 78, -1);

        _scrollBar = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ScrollBar"));
        _scrollBar.transform.parent = transform;
        _scrollBar.transform.localScale = new Vector3(1, 0.5f, 1);
        _scrollBar.transform.localPosition = new Vector3(-447, -231, 0);

        _scrollPanel.AddComponent<UICenterOnChild>().AddCenter = new Vector2(-120, 11);

        for (int i = 0; i < maxGridCount; i++) {
            GameObject newItemGrid = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ItemSlot"));
            newItemGrid.transform.parent = _scrollPanel.transform;
            newItemGrid.transform.localScale = new Vector3(1, 1, 1);
            newItemGrid.transform.localPosition = new Vector3(0, 0, -1);
            newItemGrid.name = "ItemSlot" + (i + 1);
            _itemGrids.Add(newItemGrid);
        }

        int nextIndex = 0;
        // nextIndex always equals i, so slot i holds list indices i*9 to i*9+8, clipped to the
        // item count. With 20 items, the third slot gets indices 18 and 19.
        for (int i = 0; i < maxGridCount; i++) {
            for (int index = (nextIndex * ITEM_MAX_COUNT); index < ((nextIndex + 1) * ITEM_MAX_COUNT); index++) {
                if (index < maxItemCount) {
                    GameObject newItemButton = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/MedalItem"));
                    newItemButton.transform.parent = _itemGrids[i].transform;
                    newItemButton.transform.localScale = new Vector3(1, 1, 1);
                    newItemButton.transform.localPosition = new Vector3(0, 0, -1);
                    newItemButton.name = "Item" + (index + 1);
                    newItemButton.GetComponent<VMedalStoreItem>().SetItemData(_mItemList[index]);
                    // Item buttons share OnClickEvent with the static image buttons; the handler
                    // tells them apart by their VMedalStoreItem component.
                    UIEventListener.Get(newItemButton.gameObject).onClick += OnClickEvent;
                    _btnItems.Add(newItemButton);
                }
            }
            nextIndex++;
        }

        // Preselects the first item so SetTab2 has data. An empty list leaves _btnItems empty, and
        // this index throws.
        _selectedItem = _btnItems[0].gameObject.GetComponent<VMedalStoreItem>();
        _selectedItem.GetComponent<VMedalStoreItem>().PlaySelectAni();

        // Lays out the slots once all are created, then links the scroll bar for horizontal
        // paging.
        _scrollPanel.GetComponent<UIGrid>().Reposition();
        _scrollPanel.GetComponent<UIDraggablePanel>().horizontalScrollBar = _scrollBar.GetComponent<UIScrollBar>();
    }

    /// <summary>
    /// Fills the detail labels from _selectedItem, which must be non-null. The three counter labels
    /// are always set; the rest depend on which item data is non-null. If more than one is
    /// non-null, the later block's writes win.
    /// </summary>
    void SetTab2() {
        // Shows the current count against the limit, then the player's medals, then this item's
        // medal price.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_TODAY").text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_BUY_TOKEN1_TODAY, _selectedItem.GdMedalItemData.GetCurrentCount(), _selectedItem.GdMedalItemData.GetCount());
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL").text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerMedal()));
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE").text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE, CommonUtil.GetInstance().ConvNumToStr(_selectedItem.GdMedalItemData.NeedMedal));

        // Time item: name, image and description are shown. Level and stat labels are blanked so
        // text from a previously shown item doesn't remain.
        if (_selectedItem.GdTimeItemData != null) {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = GameDataManager.GetInstance().GetLang(_selectedItem.GdTimeItemData.Name);
            _itemImage.spriteName = _selectedItem.GdTimeItemData.ImageName;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(_selectedItem.GdTimeItemData.ItemDesc);
        }

        if (_selectedItem.GdPartsItemData != null) {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = CommonUtil.GetInstance().GetItemGradeColer(_selectedItem.GdPartsItemData.EGradeID) + GameDataManager.GetInstance().GetLang(_selectedItem.GdPartsItemData.Name);
            CommonUtil.GetInstance().GetSprite(_sps, "ItemImage").spriteName = _selectedItem.GdPartsItemData.ImageName;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = "+" + _selectedItem.GdPartsItemData.MainDefaultStat;

            // The stat type ID is appended to a fixed prefix, so type 2 gives ITEM_EFFECT3_0002.
            // The localized text is then used as the template for the stat value.
            string langKey = "ITEM_EFFECT3_000" + _selectedItem.GdPartsItemData.MainEItemStatTypeID;
            langKey = GameDataManager.GetInstance().GetLang(langKey);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = CommonUtil.GetInstance().ConvTagMsg(langKey, _selectedItem.GdPartsItemData.MainDefaultStat);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStatValue").text = string.Empty;

            // The sub stat is shown only when its type ID is above zero; otherwise both sub stat
            // labels are blanked.
            if (_selectedItem.GdPartsItemData.SubEItemStatTypeID > 0) {
                string subConfigeKey = "ITEM_EFFECT3_000" + _selectedItem.GdPartsItemData.SubEItemStatTypeID;
                subConfigeKey = GameDataManager.GetInstance().GetLang(subConfigeKey);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = CommonUtil.GetInstance().ConvTagMsg(subConfigeKey, _selectedItem.GdPartsItemData.SubDefaultStat);
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
            } else {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;
            }

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE");
            // WearLevel + string.Empty turns the level number into the string the template
            // receives.
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = CommonUtil.GetInstance().ConvTagMsg(_str_ITEM_LEVEL_REQUIRE_LEVEL, _selectedItem.GdPartsItemData.WearLevel + string.Empty);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(_selectedItem.GdPartsItemData.Desc);
        }

        if (_selectedItem.GdTreasureBoxItemData != null) {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemName").text = GameDataManager.GetInstance().GetLang(_selectedItem.GdTreasureBoxItemData.Name);
            _itemImage.spriteName = _selectedItem.GdTreasureBoxItemData.ImageName;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MainStat").text = GameDataManager.GetInstance().GetLang("UI_WAREHOUSE_CHEST");
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStat").text = string.Empty;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevelValue").text = string.Empty;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SubStatValue").text = string.Empty;

            // If an opening item type is set, the required item's localized name goes into the
            // level label; otherwise the "none" text does. Either way, the blank written above is
            // overwritten.
            if (_selectedItem.GdTreasureBoxItemData.OpenEItemTypeID > 0)
            {
                string needItemName = GameDataManager.GetInstance().GetNormalItemData(_selectedItem.GdTreasureBoxItemData.OpenEItemID).Name;
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = GameDataManager.GetInstance().GetLang(needItemName);
            } else
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_LimitLevel").text = _str_UI_VIPSHOP_CHEST_NONE;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Desc").text = GameDataManager.GetInstance().GetLang(_selectedItem.GdTreasureBoxItemData.ItemDesc);
        }
    }


    /// <summary>
    /// Destroys the buttons, slots, scroll bar and panel from the last build and clears the
    /// selection. On the first call both lists are null, and their loops are skipped.
    /// </summary>
    void RemoveItems() {
        if (_btnItems != null) {
            foreach (GameObject itemButton in _btnItems) {
                // Detaches the click handler added in SetTab1 before the button is destroyed.
                UIEventListener.Get(itemButton).onClick -= OnClickEvent;
                Destroy(itemButton);
            }
            _btnItems.Clear();
        }
        _btnItems = null;

        if (_itemGrids != null) {
            foreach (GameObject itemGrid in _itemGrids) {
                Destroy(itemGrid);
            }
            _itemGrids.Clear();
        }
        _itemGrids = null;

        Destroy(_scrollBar);
        _scrollBar = null;

        Destroy(_scrollPanel);
        _scrollPanel = null;

        _selectedItem = null;
    }

    /// <summary>
    /// Stops the selection animation on every item button so only the clicked one plays afterwards.
    /// </summary>
    void StopSelAni() {
        foreach (GameObject ga in _btnItems) {
            ga.GetComponent<VMedalStoreItem>().StopSelectAni();
        }
    }

    /// <summary>
    /// Handles both item buttons and the static image buttons; the click sound plays for every
    /// click.
    /// </summary>
    void OnClickEvent(GameObject go) {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // On an item button, the highlight moves to it, it becomes the selection, and the details
        // are redrawn.
        if (go.GetComponent<VMedalStoreItem>() != null) {
            StopSelAni();
            go.GetComponent<VMedalStoreItem>().PlaySelectAni();

            _selectedItem = go.GetComponent<VMedalStoreItem>();
            SetTab2();
        }
        // Buy button: checks run in order, first enough medals and then a nonzero current count.
        // Each failure shows a message popup and returns before any request is sent.
        if (go.name == "StorageItemDownBtn") {
            int playerMedal = UserDataManager.GetInstance().Colony.GetPlayerMedal();
            int needMedal = _selectedItem.GdMedalItemData.NeedMedal;
            int currentCount = _selectedItem.GdMedalItemData.GetCurrentCount();

            string str;
            if (needMedal > playerMedal) {
                str = GameDataManager.GetInstance().GetLang("ERROR_461701");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
                return;
            }

            if (currentCount == 0) {
                // The message is built by ConvTimeSpan from the time span GameTime returns and the
                // ERROR_461702_GL text.
                str = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(10, 0, false, 22, 0), "ERROR_461702_GL", false);
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str, string.Empty, null);
                return;
            }

            // Both checks passed, so an OK/Cancel popup shows the price and takes OnItemBuyEvent
            // as its callback.
            str = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_MADELSTORE_CONVERT_COST_ASK");
            str = CommonUtil.GetInstance().ConvTagMsg(str, needMedal);
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, str, string.Empty, OnItemBuyEvent);
        }
    }

    /// <summary>
    /// Sends the purchase by the selected item's idx; the details are redrawn when
    /// ScBuyMedalShopItemEvent fires.
    /// </summary>
    void OnItemBuyEvent() {
        SMSendManager.GetInstance().SendColony.CsBuyMadalShopItem(_selectedItem.GdMedalItemData.idx);
    }

    /// <summary>
    /// Handlers are added here, after Awake has already sent the list request; OnDestroy removes
    /// them.
    /// </summary>
    void Start() {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScMedalShopListEvent += OnScMedalShopListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyMedalShopItemEvent += OnScBuyMedalShopItemEvent;
    }

    /// <summary>
    /// Closing the tab destroys it, so reopening needs a new instance, which sends a fresh list
    /// request in Awake.
    /// </summary>
    void OnDisable() {
        Destroy(this.gameObject);
    }

    void OnDestroy() {

        // Removes the handlers so the shared dispatcher no longer calls into this destroyed tab.
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScMedalShopListEvent -= OnScMedalShopListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyMedalShopItemEvent -= OnScBuyMedalShopItemEvent;

        _btns = null;
        _imgBtns = null;
        _lbs = null;
        _sps = null;

        _itemGrids = null;
        _btnItems = null;

        _tab1Panel = null;
        _selectedItem = null;
        _scrollBar = null;
        _scrollPanel = null;

        _mItemList = null;
    }
}
