/*
 * Runs an equipment screen with three linked areas: a scrolling list of owned part items (tab 1),
 * the equipment slots of the selected hero (tab 2) and a row of active-hero buttons (tab 3). A
 * compare popup sets a candidate item beside the one already worn in the same slot. Awake caches
 * child UI components and localized strings, Start subscribes to network events and builds
 * everything once, and each later server event rebuilds the list and slots from UserDataManager.
 * Clicks on hero, slot, image and list buttons all go to OnClickEvent, which routes by GameObject
 * name and updates the shared selection fields that the rebuild and popup methods read. Equip and
 * dismount clicks only send requests; the screen changes when the matching server event arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

public class EquipmentItemTab : MonoBehaviour
{
    //array
    private UIPanel[] _panels;
    /// <summary>
    /// The plain popup and the jewel popup are two variants of the compare popup.
    /// Config.Update_Jewelry decides which one is shown, and most name, image and arrow writes go
    /// to both.
    /// </summary>
    private UIPanel _equipPopup;
    private UIPanel _equipJewelPopup;
    /// <summary>
    /// _lbs holds every label under this object. _lbsN and _lbsJ hold the labels of the plain and
    /// jewel popups. _lbsUse and _lbsNew are the worn-item and candidate-item halves of whichever
    /// popup Awake picks by Config.Update_Jewelry. _lbsDesc holds the labels under the SetItemDESP
    /// panel.
    /// </summary>
    private UILabel[] _lbs, _lbsN, _lbsJ, _lbsUse, _lbsNew, _lbsDesc;
    /// <summary>
    /// Every filled sprite under this object; Awake picks the hero portrait out of it by name.
    /// </summary>
    private UIFilledSprite[] _fsps;
    private UIFilledSprite _heroImage;
    /// <summary>
    /// Sprite arrays built the same way as the label arrays: all sprites, each popup's sprites, and
    /// the worn and candidate halves of the flagged popup.
    /// </summary>
    private UISprite[] _sps, _spsN, _spsJ, _spsUse, _spsNew;
    //list
    private List<VoUdItem> _itemList;
    //grid
    private UIGrid _tab1Grid;
    //panel
    private GameObject _tab1ScrollPanel;
    /// <summary>
    /// _tab1Panel is the fixed parent. _tab1ScrollPanel and _tab1Grid are destroyed and recreated
    /// under it on every SetTab1 call, so references to them go stale after each rebuild.
    /// </summary>
    private UIPanel _tab1Panel;
    //list
    private List<VBtnEquipItemList> _itemBtnList;
    //btn
    private VBtnHeroTab[] _t3HeroBtns;
    /// <summary>
    /// Slot buttons of tab 2. Worn items are matched to them only by the button name
    /// EquipmentButton plus the part type id, so renaming a button breaks both placement and click
    /// routing.
    /// </summary>
    private VBtnEquipItem[] _t2ItemBtn;
    //image btn
    private UIImageButton[] _imgBtns;
    //local param
    private float _ttmpY = 0;
    private bool _reqNextPage = false;
    /// <summary>
    /// Re-read from UserDataManager on each item-list event. Its order decides which hero button
    /// gets which hero, and its first entry becomes the selected hero.
    /// </summary>
    private List<VoUdHero> _activeHerosData;
    //Game data
    private VBtnHeroTab _selectHeroBtn;
    /// <summary>
    /// The current hero, slot and list selections. They must be set before the methods that read
    /// them run: SetTab3 assigns the hero before SetTab2 uses it, and OnClickEvent assigns
    /// _selectItemBtn just before OpenEquipmentPop.
    /// </summary>
    private VBtnEquipItem _selEquitItemBtn;
    private VBtnEquipItemList _selectItemBtn;
    /// <summary>
    /// Selection highlight found by a scene-wide name lookup in Awake. A slot click moves it onto
    /// that slot, and a hero pick hides it.
    /// </summary>
    private GameObject _ItemSelAni;

    //multimap language
    private string lb_UI_MATRIX_ARMS;
    /// <summary>
    /// Localized templates fetched once in Awake and filled with hero or item values each time tab
    /// 2 or the popup is drawn.
    /// </summary>
    private string lb_UI_MATRIX_TROOPS;
    private string strEquip_Limit;
    private string strITEM_LEVEL_LABLE;

    /// <summary>
    /// Filter passed to GetPartsItem when tab 1 is built. It is 0 at start and after a hero pick,
    /// and 1 to 6 after a slot click (1 weapon, 2 armor, 3 horse, 4 cape, 5 ring, 6 flag, per the
    /// slot comments and popup icons).
    /// </summary>
    private int _partsType = 0;

    /// <summary>
    /// The four rows SetItemDESP1 to SetItemDESP4. ShowSetItemDesp fills them from index 0 upward,
    /// one row for each set tier reached.
    /// </summary>
    private GameObject[] setItemDesc;

    /// <summary>
    /// Caches child components once and finds popups, labels and sprites by name through CommonUtil
    /// lookups, so the hierarchy names used here and in every later method must match the prefab.
    /// Awake runs before Start, so all arrays exist before the first rebuild.
    /// </summary>
    private void Awake()
    {
        _panels = this.gameObject.GetComponentsInChildren<UIPanel>();
        _equipPopup = Util.CommonUtil.GetInstance().GetPanel(_panels, "EquipmentPopup");
        _equipJewelPopup = Util.CommonUtil.GetInstance().GetPanel(_panels, "EquipmentJewelPopup");
        _tab1Panel = Util.CommonUtil.GetInstance().GetPanel(_panels, "Tap1");
        _t3HeroBtns = this.gameObject.GetComponentsInChildren<VBtnHeroTab>();
        _t2ItemBtn = this.gameObject.GetComponentsInChildren<VBtnEquipItem>();
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        // transform.Find resolves only direct child paths, so both popup objects must exist under
        // this object even though only one is ever shown.
        _lbsJ = this.transform.Find("EquipmentJewelPopup").GetComponentsInChildren<UILabel>();
        _lbsN = this.transform.Find("EquipmentPopup").GetComponentsInChildren<UILabel>();

        // Only the flagged popup's NewEquipment and UesEquipment halves feed _lbsUse, _lbsNew,
        // _spsUse and _spsNew. Writes through those arrays therefore land in one popup only, while
        // writes through _lbsJ, _lbsN, _spsJ and _spsN reach both.
        if (Config.Update_Jewelry)
        {
            Transform NewEquipment = this.transform.Find("EquipmentJewelPopup/NewEquipment");
            Transform UesEquipment = this.transform.Find("EquipmentJewelPopup/UesEquipment");
            _lbsUse = UesEquipment.GetComponentsInChildren<UILabel>();
            _lbsNew = NewEquipment.GetComponentsInChildren<UILabel>();
            _spsNew = NewEquipment.GetComponentsInChildren<UISprite>();
            _spsUse = UesEquipment.GetComponentsInChildren<UISprite>();
        }
        else
        {
            Transform NewEquipment = this.transform.Find("EquipmentPopup/NewEquipment");
            Transform UesEquipment = this.transform.Find("EquipmentPopup/UesEquipment");
            _lbsUse = UesEquipment.GetComponentsInChildren<UILabel>();
            _lbsNew = NewEquipment.GetComponentsInChildren<UILabel>();
            _spsNew = NewEquipment.GetComponentsInChildren<UISprite>();
            _spsUse = UesEquipment.GetComponentsInChildren<UISprite>();
        }
        _imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();

        // Localizes the static labels of the whole tab and both popups up front. Dynamic text
        // written later replaces what SetLang put on those labels.
        GameDataManager.GetInstance().SetLang(_lbs);
        GameDataManager.GetInstance().SetLang(_lbsN);
        GameDataManager.GetInstance().SetLang(_lbsJ);

        //멀티언어
        lb_UI_MATRIX_ARMS = GameDataManager.GetInstance().GetLang("UI_MATRIX_ARMS");
        lb_UI_MATRIX_TROOPS = GameDataManager.GetInstance().GetLang("UI_MATRIX_TROOPS");
        strITEM_LEVEL_LABLE = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_LABLE");
        strEquip_Limit = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE");

        // Filled sprites and sprites are gathered after the popup labels. The jewel and plain
        // popup sprite sets are separate arrays, so arrow and image updates must be written to
        // both.
        _fsps = this.gameObject.GetComponentsInChildren<UIFilledSprite>();
        _sps = this.gameObject.GetComponentsInChildren<UISprite>();
        _spsN = this.transform.Find("EquipmentPopup").GetComponentsInChildren<UISprite>();
        _spsJ = this.transform.Find("EquipmentJewelPopup").GetComponentsInChildren<UISprite>();
        _heroImage = Util.CommonUtil.GetInstance().GetFillSprite(_fsps, "EquipmentHeroImage");
        // GameObject.Find searches the whole scene and returns only an active object, so the
        // highlight must be active and uniquely named when Awake runs. It is hidden straight away
        // until a slot is clicked.
        _ItemSelAni = GameObject.Find("AnimatedSprite");
        _ItemSelAni.gameObject.SetActive(false);

        //Jewelry language
        Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "Use_JewelryType1").text = GameDataManager.GetInstance().GetLang("UI_EQUIPMENT_JEWELY_1");
        Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "Use_JewelryType2").text = GameDataManager.GetInstance().GetLang("UI_EQUIPMENT_JEWELY_1");
        Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "Use_JewelryType3").text = GameDataManager.GetInstance().GetLang("UI_EQUIPMENT_JEWELY_1");
        Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "Use_JewelryType4").text = GameDataManager.GetInstance().GetLang("UI_EQUIPMENT_JEWELY_1");

        // The set-tier effect sprites start hidden. ShowSetItemAbility turns one on only when the
        // matching piece count is reached.
        Util.CommonUtil.GetInstance().GetSprite(_sps, "spNewSetEffect2").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_sps, "spNewSetEffect3").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_sps, "spNewSetEffect5").gameObject.SetActive(false);

        Util.CommonUtil.GetInstance().GetSprite(_sps, "spUseSetEffect2").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_sps, "spUseSetEffect3").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_sps, "spUseSetEffect5").gameObject.SetActive(false);
        // The SetItemDESP panel is looked up by name here and again inside the loop for each row.
        _lbsDesc = Util.CommonUtil.GetInstance().GetPanel(_panels, "SetItemDESP").GetComponentsInChildren<UILabel>();
        setItemDesc = new GameObject[4];
        // Caches rows SetItemDESP1 to SetItemDESP4 and hides them, so no set bonus shows until
        // ShowSetItemDesp decides which tiers apply.
        for (int i = 0; i < 4; i++)
        {
            string findTransform = "SetItemDESP" + (i + 1);
            setItemDesc[i] = Util.CommonUtil.GetInstance().GetPanel(_panels, "SetItemDESP").transform.Find(findTransform).gameObject;
            setItemDesc[i].SetActive(false);
        }
    }

    /// <summary>
    /// _itemBtnList must exist before OnScItemListEvent runs, because SetTab1 appends to it.
    /// AddEvent runs first, so handlers are in place before the first build.
    /// </summary>
    void Start()
    {
        // Starts with no slot filter and both compare popups hidden, whatever state the prefab was
        // saved in.
        _partsType = 0;
        _equipPopup.gameObject.SetActive(false);
        _equipJewelPopup.gameObject.SetActive(false);

        _itemBtnList = new List<VBtnEquipItemList>();

        AddEvent();
        OnScItemListEvent();
    }

    /// <summary>
    /// Both item-list events share one handler, which also re-reads the hero list. The equip event
    /// and the two dismount events rebuild only tabs 1 and 2 and keep the current hero. Hero, slot
    /// and image buttons are wired once here; list buttons are wired in SetTab1 because they are
    /// recreated.
    /// </summary>
    private void AddEvent()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScEquipItemListEvent += OnScItemListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemListEvent += OnScItemListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemEquipEvent += ScItemEquipEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemAddDismountEvent += ScItemAddDismountEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDismountEvent += ScItemDismountEvent;

        for (int i = 0; i < _t3HeroBtns.Length; i++)
        {
            UIEventListener.Get(_t3HeroBtns[i].gameObject).onClick += OnClickEvent;
        }

        for (int i = 0; i < _t2ItemBtn.Length; i++)
        {
            UIEventListener.Get(_t2ItemBtn[i].gameObject).onClick += OnClickEvent;
        }

        // Image buttons cover the fixed action buttons (equip, dismount, dismount all, change,
        // close). OnClickEvent tells them apart by exact name.
        for (int i = 0; i < _imgBtns.Length; i++)
        {
            UIEventListener.Get(_imgBtns[i].gameObject).onClick += OnClickEvent;
        }
    }

    /// <summary>
    /// SetTab3 must run before SetTab2, because SetTab3 assigns _selectHeroBtn to the first active
    /// hero and SetTab2 then draws that hero. As a result, every item-list event resets the
    /// selection to the first hero. SetTab1 reads only _partsType and does not depend on this
    /// order.
    /// </summary>
    private void OnScItemListEvent()
    {
        _activeHerosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();

        SetTab1();
        SetTab3();
        SetTab2();
    }

    /// <summary>
    /// After an equip response the lists are rebuilt and then the compare popup is closed, so the
    /// comparison drawn before the equip does not stay on screen.
    /// </summary>
    private void ScItemEquipEvent()
    {
        SetTab1();
        SetTab2();
        CloseEquipmentPop();
    }
    
    /// <summary>
    /// Dismount responses rebuild the list and the slots but leave the popup and the hero selection
    /// as they are.
    /// </summary>
    private void ScItemAddDismountEvent()
    {
        SetTab1();
        SetTab2();
    }

    private void ScItemDismountEvent()
    {
        SetTab1();
        SetTab2();
    }

    void Update()
    {

    }

    //장비 착용 팝업
    private void OpenEquipmentPop()
    {
        //이미지 비교 오픈 초기화
        Util.CommonUtil.GetInstance().GetSprite(_spsJ, "mainStatArrowImage").gameObject.SetActive(true);
        // Each opening first makes both arrows visible again and hides all six set-effect sprites,
        // since the previous opening may have hidden arrows for equal stats or lit some tiers. The
        // rest of the method then turns on only what the new comparison needs.
        Util.CommonUtil.GetInstance().GetSprite(_spsJ, "subStatArrowImage").gameObject.SetActive(true);
        Util.CommonUtil.GetInstance().GetSprite(_spsN, "mainStatArrowImage").gameObject.SetActive(true);
        Util.CommonUtil.GetInstance().GetSprite(_spsN, "subStatArrowImage").gameObject.SetActive(true);
        Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect2").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect3").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect5").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect2").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect3").gameObject.SetActive(false);
        Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect5").gameObject.SetActive(false);
        // Only one popup variant is shown, but most text below goes to both the _lbsJ and _lbsN
        // copies. Switching Config.Update_Jewelry therefore needs no change in those writes.
        if (Config.Update_Jewelry)
            _equipJewelPopup.gameObject.SetActive(true);
        else
            _equipPopup.gameObject.SetActive(true);

        // oldItem is the item the selected hero already wears in the candidate's part slot. Null
        // means the slot is empty, and the left half shows placeholders instead of a comparison.
        VoUdItem oldItem = UserDataManager.GetInstance().Item.GetOwnerUseItem(_selectHeroBtn.UserHeroData.OwnerHeroID, _selectItemBtn.GameItemData.EPartsTypeID);
        //기존 장착 아이템이 없는 경우
        VoGdPartsItem voGdPartsItem;
        if (oldItem == null)
        {
            // Empty-slot case: the worn name and ability lines are blanked, and the level labels
            // show only their captions with no value.
            Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "lb_equpmentPopItemName").text = string.Empty;
            Util.CommonUtil.GetInstance().GetLabel(_lbsN, "lb_equpmentPopItemName").text = string.Empty;
            Util.CommonUtil.GetInstance().GetLabel(_lbsN, "lb_ItemAddAbility").text = string.Empty;
            Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "lb_ItemAddAbility").text = string.Empty;
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_LEVEL_REQUIRE").text = strEquip_Limit; //착용레벨
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_LEVEL_LABLE").text = strITEM_LEVEL_LABLE;//장비강화레벨
            // The set-name template gets an empty set name, so only its surrounding text remains.
            Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "SetItemName").text = GameDataManager.GetInstance().GetLang("Use_SetItemName").Replace("{1}", string.Empty);
            Util.CommonUtil.GetInstance().GetLabel(_lbsN, "SetItemName").text = GameDataManager.GetInstance().GetLang("Use_SetItemName").Replace("{1}", string.Empty);
            // With no worn item, the stat labels show the candidate's stat names with an empty
            // value passed to ConvTagMsg. The key is built by appending the id, e.g. stat type 3
            // gives ITEM_ADDEFFECT2_0003.
            string strStatName = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + _selectItemBtn.GameItemData.MainEItemStatTypeID);
            string strStatName2 = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + _selectItemBtn.GameItemData.SubEItemStatTypeID);
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2").text = Util.CommonUtil.GetInstance().ConvTagMsg(strStatName, string.Empty);
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2_0007").text = Util.CommonUtil.GetInstance().ConvTagMsg(strStatName2, string.Empty);
            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "spPopItemImage").gameObject.SetActive(false);
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "spPopItemImage").gameObject.SetActive(false);
            // All four worn-socket labels, found through _lbs, return to the placeholder text used
            // in Awake.
            for (int i = 0; i < 4; i++)
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_EQUIPMENT_JEWELY_1");
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility4");
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility5");
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility6");

            // The part type chooses the empty-slot silhouette. The if blocks are independent, and
            // a type outside 1 to 6 leaves spriteAdd empty, so the sprite name becomes blank.
            string spriteAdd = string.Empty;
            if (_selectItemBtn.GameItemData.EPartsTypeID == 1)
            {
                spriteAdd = "equip_sword";
            }
            if (_selectItemBtn.GameItemData.EPartsTypeID == 2)
            {
                spriteAdd = "equip_armor";
            }
            if (_selectItemBtn.GameItemData.EPartsTypeID == 4)
            {
                spriteAdd = "equip_cape";
            }
            if (_selectItemBtn.GameItemData.EPartsTypeID == 6)
            {
                spriteAdd = "equip_flag";
            }
            if (_selectItemBtn.GameItemData.EPartsTypeID == 3)
            {
                spriteAdd = "equip_horse";
            }
            if (_selectItemBtn.GameItemData.EPartsTypeID == 5)
            {
                spriteAdd = "equip_ring";
            }
            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "WeaponTypeImage").spriteName = spriteAdd;
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "WeaponTypeImage").spriteName = spriteAdd;
            // arrow04 is also the sprite used below when the candidate's stat is higher, so an
            // empty slot shows every candidate stat as a gain.
            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "mainStatArrowImage").spriteName = "arrow04";
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "mainStatArrowImage").spriteName = "arrow04";
            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "subStatArrowImage").spriteName = "arrow04";
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "subStatArrowImage").spriteName = "arrow04";
        }
        //기존 장착 아이템이 있는 경우
        else
        {
            // Worn-item case: the worn image is shown again, since the empty-slot case may have
            // hidden it on an earlier opening.
            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "spPopItemImage").gameObject.SetActive(true);
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "spPopItemImage").gameObject.SetActive(true);
            // Game data for the worn item gives its grade, name, image, wear level and stat types.
            // The user item oldItem gives its enhancement level, rolled stats, abilities and
            // sockets.
            voGdPartsItem = GameDataManager.GetInstance().GetPartItemData(oldItem.GetEItemID());
            // The grade colour tag is put in front of the localized name, and the result goes to
            // both popup variants.
            Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "lb_equpmentPopItemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(voGdPartsItem.EGradeID) + GameDataManager.GetInstance().GetLang(voGdPartsItem.Name);
            Util.CommonUtil.GetInstance().GetLabel(_lbsN, "lb_equpmentPopItemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(voGdPartsItem.EGradeID) + GameDataManager.GetInstance().GetLang(voGdPartsItem.Name);

            Util.CommonUtil.GetInstance().GetSprite(_spsJ, "spPopItemImage").spriteName = voGdPartsItem.ImageName;
            Util.CommonUtil.GetInstance().GetSprite(_spsN, "spPopItemImage").spriteName = voGdPartsItem.ImageName;

            // The wear level and enhancement level are each put into a template with the FFF200
            // highlight colour tag before the value.
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_LEVEL_REQUIRE").text = strEquip_Limit + " " + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL"), "[FFF200]" + voGdPartsItem.WearLevel); //착용레벨
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_LEVEL_LABLE").text = strITEM_LEVEL_LABLE + " " + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("lb_ITEM_LEVEL_LABLE"), "[fff200]" + oldItem.GetLevel()); //장비강화레벨
            //능력치
            if (voGdPartsItem.MainEItemStatTypeID == 7)
            {
                // Stat type 7 has its own template, with the value inserted by ConvTagMsg. Every
                // other type is written as its localized name followed by the value in highlight
                // colour.
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), oldItem.GetMainStat());
            }
            else
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2").text = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + voGdPartsItem.MainEItemStatTypeID) + " [FFF200]" + oldItem.GetMainStat();
            }
            if (voGdPartsItem.SubEItemStatTypeID == 7)
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2_0007").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), oldItem.GetSubStat());
            }
            else
            {
                // The sub stat follows the same split as the main stat. The label named
                // ITEM_ADDEFFECT2_0007 is the sub stat line whatever the stat type is.
                string statName2 = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + voGdPartsItem.SubEItemStatTypeID);
                statName2 = statName2 + "[fff200] " + oldItem.GetSubStat();
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "ITEM_ADDEFFECT2_0007").text = statName2;
            }

            //추가 스킬
            string strAddAbilityType = string.Empty;
            // Builds one line from up to three extra abilities in slots 1 to 3. For example, grade
            // 5 with abilities in slots 1 and 2 gives "A, B", each with its value put into {1}. A
            // ", " goes before each present entry after slot 1.
            for (int i = 0; i < 3; i++)
            {
                string tmpStr = string.Empty;

                // Grade below 4 ends the loop at once with the grey None text, whatever abilities
                // the item holds.
                if (voGdPartsItem.EGradeID < 4)//장비 등급 4이상부터 추가 스킬 발동
                {
                    strAddAbilityType = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
                    break;
                }
                else if (oldItem.GetAddAbility(i + 1) == null && i == 0)
                {
                    // A grade 4 or higher item with nothing in slot 1 shows the None2 text and
                    // stops, so later slots are not checked in that case.
                    strAddAbilityType = GameDataManager.GetInstance().GetLang("ItemAddAbility_None2");
                    break;
                }

                if (oldItem.GetAddAbility(i + 1) != null)
                {
                    if (i > 0)
                    {
                        strAddAbilityType += ", ";
                    }
                    tmpStr = GameDataManager.GetInstance().GetLang(oldItem.GetAddAbility(i + 1).Name);
                    double statValue = oldItem.GetAddAbilityValue(i + 1);
                    // Values below 0.1 are scaled by 100 for display: 0.05 shows as 5, while 0.2
                    // and 12 are shown as stored.
                    if (statValue < 0.1f)
                        statValue *= 100;
                    strAddAbilityType += (tmpStr.Replace("{1}", statValue.ToString()));
                }
            }
            Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "lb_ItemAddAbility").text = strAddAbilityType;
            // The default isUseItem true sends ShowSetItemAbility to the worn-half branch, which
            // writes the set name and tier lines to _lbsUse.
            ShowSetItemAbility(_lbsUse, voGdPartsItem);
            //능력치 상세 비교
            if (oldItem.GetMainStat() < _selectItemBtn.UserItemData.GetMainStat())
            {
                // Main and sub stats are compared on their own: arrow04 when the candidate is
                // higher, arrow03 when it is lower, and the arrow hidden when they are equal. For
                // example, worn main 120 against candidate 150 gives arrow04, and worn sub 40
                // against candidate 40 hides the sub arrow.
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "mainStatArrowImage").spriteName = "arrow04";
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "mainStatArrowImage").spriteName = "arrow04";
            }
            if (oldItem.GetSubStat() < _selectItemBtn.UserItemData.GetSubStat())
            {
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "subStatArrowImage").spriteName = "arrow04";
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "subStatArrowImage").spriteName = "arrow04";
            }
            if (oldItem.GetMainStat() > _selectItemBtn.UserItemData.GetMainStat())
            {
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "mainStatArrowImage").spriteName = "arrow03";
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "mainStatArrowImage").spriteName = "arrow03";
            }
            if (oldItem.GetSubStat() > _selectItemBtn.UserItemData.GetSubStat())
            {
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "subStatArrowImage").spriteName = "arrow03";
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "subStatArrowImage").spriteName = "arrow03";
            }
            if (oldItem.GetMainStat() == _selectItemBtn.UserItemData.GetMainStat())
            {
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "mainStatArrowImage").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "mainStatArrowImage").gameObject.SetActive(false);
            }
            if (oldItem.GetSubStat() == _selectItemBtn.UserItemData.GetSubStat())
            {
                Util.CommonUtil.GetInstance().GetSprite(_spsJ, "subStatArrowImage").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsN, "subStatArrowImage").gameObject.SetActive(false);
            }

            //old item jewelry
            for (int i = 0; i < oldItem.EJewelryID.Length; i++)
            {
                // Each socket entry is a gem id. A negative id shows the SOCKET2 text, 0 shows the
                // SOCKET1 text (no gem set), and a positive id is looked up as a gem. Labels
                // Use_JewelryType1 to 4 follow the socket index.
                int jewelryID = oldItem.EJewelryID[i];
                if (jewelryID < 0)
                {
                    Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET2");
                    continue;
                }
                else if (jewelryID == 0)//장착한 보석 없음
                {
                    Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET1");
                    continue;
                }
                // The gem's stat type chooses the template, and {1} and {2} take the gem level and
                // its stat value.
                VoGdJewelry vo = GameDataManager.GetInstance().GetJewelry(jewelryID);
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_JewelryType" + (i + 1)).text =
                    GameDataManager.GetInstance().GetLang("UI_GEM_TYPE_" + vo.EItemStatTypeID).Replace("{1}", vo.Level.ToString()).Replace("{2}", vo.StatValue.ToString());
            }
        }
        // From here the right half always describes the candidate, whether or not a worn item
        // exists. voGdPartsItem is reloaded from the candidate's EItemID, so the stat types, wear
        // level and grade below belong to the candidate.
        voGdPartsItem = GameDataManager.GetInstance().GetPartItemData(_selectItemBtn.UserItemData.EItemID);
        VoGdItemStatType vo2 = GameDataManager.GetInstance().GetEItemStatType(voGdPartsItem.SubEItemStatTypeID);
        // The name colour comes from the candidate's GameItemData grade, and the image from its
        // ImageName.
        Util.CommonUtil.GetInstance().GetLabel(_lbsJ, "lb_new_equpmentPopItemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(_selectItemBtn.GameItemData.EGradeID) + GameDataManager.GetInstance().GetLang(_selectItemBtn.GameItemData.Name);
        Util.CommonUtil.GetInstance().GetLabel(_lbsN, "lb_new_equpmentPopItemName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(_selectItemBtn.GameItemData.EGradeID) + GameDataManager.GetInstance().GetLang(_selectItemBtn.GameItemData.Name);
        
        Util.CommonUtil.GetInstance().GetSprite(_spsJ, "spNewPopItemImage").spriteName = _selectItemBtn.GameItemData.ImageName;
        Util.CommonUtil.GetInstance().GetSprite(_spsN, "spNewPopItemImage").spriteName = _selectItemBtn.GameItemData.ImageName;

        // The candidate's wear level and enhancement level use the same templates as the worn
        // half.
        Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_LEVEL_REQUIRE").text = strEquip_Limit + " " + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL"), "[FFF200]" + voGdPartsItem.WearLevel);
        Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_LEVEL_LABLE").text = strITEM_LEVEL_LABLE + " " + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("lb_ITEM_LEVEL_LABLE"), "[FFF200]" + _selectItemBtn.UserItemData.GetLevel());
        // The same stat-type-7 split as the worn half, written to the candidate labels. The
        // candidate's sub stat goes to ITEM_new_ADDEFFECT2_0007.
        if (voGdPartsItem.MainEItemStatTypeID == 7)
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_ADDEFFECT2").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), _selectItemBtn.UserItemData.GetMainStat());
        }
        else
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_ADDEFFECT2").text = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + voGdPartsItem.MainEItemStatTypeID) + "[fff200] " + _selectItemBtn.UserItemData.GetMainStat();
        }
        if (voGdPartsItem.SubEItemStatTypeID == 7)
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_new_ADDEFFECT2_0007").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), _selectItemBtn.UserItemData.GetSubStat());
        }
        else
        {
            string statName2 = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + voGdPartsItem.SubEItemStatTypeID);
            statName2 = statName2 + "[fff200] " + _selectItemBtn.UserItemData.GetSubStat(); ;
            Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "ITEM_new_ADDEFFECT2_0007").text = statName2;
        }

        //추가 스킬
        string strAddAbilityType2 = string.Empty;
        // Same rules as the worn-item ability loop: grade below 4 gives the grey None text, an
        // empty slot 1 gives None2, and values below 0.1 are scaled by 100.
        for (int i = 0; i < 3; i++)
        {
            string tmpStr = string.Empty;

            if (voGdPartsItem.EGradeID < 4)//장비 등급 4이상부터 추가 스킬 발동
            {
                strAddAbilityType2 = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
                break;
            }
            else if (_selectItemBtn.UserItemData.GetAddAbility(i + 1) == null && i == 0)
            {
                strAddAbilityType2 = GameDataManager.GetInstance().GetLang("ItemAddAbility_None2");
                break;
            }
            if (_selectItemBtn.UserItemData.GetAddAbility(i + 1) != null)
            {
                if (i > 0)
                {
                    strAddAbilityType2 += ", ";
                }
                tmpStr = GameDataManager.GetInstance().GetLang(_selectItemBtn.UserItemData.GetAddAbility(i + 1).Name);
                double statValue = _selectItemBtn.UserItemData.GetAddAbilityValue(i + 1);
                if (statValue < 0.1f)
                    statValue *= 100;
                strAddAbilityType2 += (tmpStr.Replace("{1}", statValue.ToString()));
            }
        }
        Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_lb_ItemAddAbility").text = strAddAbilityType2;
        // isUseItem false sends ShowSetItemAbility to the candidate branch, which previews the set
        // count as if the candidate were worn.
        ShowSetItemAbility(_lbsNew, voGdPartsItem, false);
        //new item jewelry
        for (int i = 0; i < _selectItemBtn.UserItemData.EJewelryID.Length; i++)
        {
            // Candidate sockets follow the same negative, zero and positive id rules. Their
            // labels, New_JewelryType1 to 4, are found in _lbs, the label set of the whole tab.
            int jewelryID = _selectItemBtn.UserItemData.EJewelryID[i];
            if (jewelryID < 0)
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "New_JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET2");
                continue;
            }
            else if (jewelryID == 0)//장착한 보석 없음
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "New_JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET1");
                continue;
            }
            VoGdJewelry vo = GameDataManager.GetInstance().GetJewelry(jewelryID);
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "New_JewelryType" + (i + 1)).text =
                GameDataManager.GetInstance().GetLang("UI_GEM_TYPE_" + vo.EItemStatTypeID).Replace("{1}", vo.Level.ToString()).Replace("{2}", vo.StatValue.ToString());
        }
    }
    /// <summary>
    /// Lists the set bonuses in effect from the selected hero's worn items in the setItemDesc rows.
    /// It counts worn pieces per set id, then, for each set with at least two pieces, fills one row
    /// per tier reached (2, 3 and 5 pieces), in the dictionary's enumeration order. For example, 3
    /// pieces of one set enumerated before 2 of another give rows 1 and 2 for the first set and row
    /// 3 for the second.
    /// </summary>
    void ShowSetItemDesp()
    {
        // Reads the worn items again from UserDataManager instead of the slot buttons, so it
        // matches tab 2 only while both come from the same data.
        List<VoUdItem> ownerItem = UserDataManager.GetInstance().Item.GetOwnerHeroItem(_selectHeroBtn.UserHeroData.OwnerHeroID);
        Dictionary<int, int> _setItemData = new Dictionary<int, int>();
        if (ownerItem.Count < 0 || ownerItem == null)
            return;

        for (int i = 0; i < ownerItem.Count; i++)
        {
            VoGdPartsItem voGdPartsItem = GameDataManager.GetInstance().GetPartItemData(ownerItem[i].EItemID);
            // Items with set id 0 or less do not belong to a set and are not counted.
            if (voGdPartsItem.ESetItemID <= 0)
                continue;
            // The first piece of a set adds the key with count 1, and each later piece raises it
            // by one.
            if (!_setItemData.ContainsKey(voGdPartsItem.ESetItemID))
            {
                _setItemData.Add(voGdPartsItem.ESetItemID, 1);
            }
            else
            {
                _setItemData[voGdPartsItem.ESetItemID]++;
            }
        }
        // All rows are hidden first, so rows left over from the previous hero disappear when fewer
        // tiers apply.
        for (int i = 0; i < setItemDesc.Length; i++)
        {
            setItemDesc[i].SetActive(false);
        }
        // k is the next free row and also the number shown in the row header through SetItemDESP.
        int k = 0;
        foreach (KeyValuePair<int, int> elem in _setItemData)
        {
            // Sets with fewer than two pieces add no row.
            if (elem.Value < 2)
                continue;
            setItemDesc[k].SetActive(true);
            setItemDesc[k].transform.Find("SetItemDESP").GetComponent<UILabel>().text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("SetItemDESP"),(k + 1));
            // The two-piece tier's ability type id and value come from the set's game data.
            int setEffect = GameDataManager.GetInstance().GetESetItemData(elem.Key).EItemAddAbilityTypeID2;
            double addValue = GameDataManager.GetInstance().GetESetItemData(elem.Key).AddValue2;
            // Values below 1 are treated as fractions and shown as percent: 0.15 becomes 15 and
            // prints as "15" with format ##.#, and 0.125 becomes 12.5.
            if (addValue < 1)
                addValue = addValue * 100;
            // The ability type's Name is first used as a template filled with the value. That
            // result is then passed to GetLang and filled again with the same value, giving the
            // row text.
            string effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect).Name, addValue.ToString("##.#")).ToString();
            effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(effectDesp), addValue.ToString("##.#"));
            setItemDesc[k].transform.Find("Itemaddability").GetComponent<UILabel>().text = effectDesp;
            k++;
            // A count of 3 or more adds the three-piece row after the two-piece row, and 5 or more
            // adds the five-piece row. A four-piece count shows two rows, as there is no
            // four-piece tier.
            if (elem.Value >= 3)
            {
                setItemDesc[k].SetActive(true);
                setItemDesc[k].transform.Find("SetItemDESP").GetComponent<UILabel>().text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("SetItemDESP"), (k + 1));
                setEffect = GameDataManager.GetInstance().GetESetItemData(elem.Key).EItemAddAbilityTypeID3;
                addValue = GameDataManager.GetInstance().GetESetItemData(elem.Key).AddValue3;
                if (addValue < 1)
                    addValue = addValue * 100;
                effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect).Name, addValue.ToString("##.#")).ToString();
                effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(effectDesp), addValue.ToString("##.#"));
                setItemDesc[k].transform.Find("Itemaddability").GetComponent<UILabel>().text = effectDesp;
                k++;
            }
            if (elem.Value >= 5)
            {
                setItemDesc[k].SetActive(true);
                setItemDesc[k].transform.Find("SetItemDESP").GetComponent<UILabel>().text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("SetItemDESP"), (k + 1));
                setEffect = GameDataManager.GetInstance().GetESetItemData(elem.Key).EItemAddAbilityTypeID5;
                addValue = GameDataManager.GetInstance().GetESetItemData(elem.Key).AddValue5;
                if (addValue < 1)
                    addValue = addValue * 100;
                effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect).Name, addValue.ToString("##.#")).ToString();
                effectDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(effectDesp), addValue.ToString("##.#"));
                setItemDesc[k].transform.Find("Itemaddability").GetComponent<UILabel>().text = effectDesp;
                k++;
            }
        }
    }
    /// <summary>
    /// Fills the set-bonus block of one popup half. isUseItem true writes the worn half (_lbsUse,
    /// _spsUse), and false writes the candidate half (_lbsNew, _spsNew); each branch uses its own
    /// fixed arrays. Each tier line turns green, with its effect sprite shown, once the piece count
    /// reaches 2, 3 or 5; otherwise it shows in plain text.
    /// </summary>
    void ShowSetItemAbility(UILabel[] lb, VoGdPartsItem voGdPartsItem, bool isUseItem = true)
    {
        // voGdPartsItem_tmp is the candidate's part data. In the candidate call it describes the
        // same item as voGdPartsItem, so the set-id test below holds there.
        VoGdPartsItem voGdPartsItem_tmp = GameDataManager.GetInstance().GetPartItemData(_selectItemBtn.UserItemData.EItemID);
        if (isUseItem == false)
        {
            // wearCount is the number of pieces of this set the selected hero wears now, as
            // UserDataManager counts them.
            int wearCount = UserDataManager.GetInstance().GetCheckSetItemWearNumber(_selectHeroBtn.UserHeroData.OwnerHeroID, voGdPartsItem.ESetItemID);
            // Set id 0 means no set: the three tier lines get their no-set texts, all three effect
            // sprites are hidden and the set name is blank.
            if (voGdPartsItem.ESetItemID == 0)
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility1").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility4");
                Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility2").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility5");
                Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility3").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility6");
                Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect2").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect3").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect5").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemName").text = GameDataManager.GetInstance().GetLang("New_SetItemName").Replace("{1}", string.Empty);
            }
            else
            {
                // If the clicked item is not already worn by this hero and does not replace a worn
                // piece of the same set, it adds one piece to the preview. For example, 2 worn plus
                // this one gives 3, which lights the 3-piece tier.
                VoUdItem slotItem = UserDataManager.GetInstance().Item.GetOwnerUseItem(_selectHeroBtn.UserHeroData.OwnerHeroID, _selectItemBtn.GameItemData.EPartsTypeID);
                bool slotSameSet = slotItem != null && GameDataManager.GetInstance().GetPartItemData(slotItem.GetEItemID()).ESetItemID == voGdPartsItem.ESetItemID;
                if (voGdPartsItem.ESetItemID == voGdPartsItem_tmp.ESetItemID && !UserDataManager.GetInstance().IsWearingItem(_selectHeroBtn.UserHeroData.OwnerHeroID, _selectItemBtn.UserItemData.EItemID) && !slotSameSet)
                    wearCount++;
                // The set name is wrapped in the candidate's grade colour tag, closed with [-],
                // and put into the New_SetItemName template.
                string setItemName = string.Empty;
                setItemName = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).Name;
                setItemName = Util.CommonUtil.GetInstance().GetItemGradeColer(voGdPartsItem.EGradeID) + GameDataManager.GetInstance().GetLang(setItemName) + "[-]";
                setItemName = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("New_SetItemName"), setItemName);
                Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemName").text = setItemName;
                string setDesp = string.Empty;
                int setEffect;
                double addValue2 = 0;
                double addValue3 = 0;
                double addValue5 = 0;
                // Each tier's text is built the same way as in ShowSetItemDesp: the ability type's
                // Name is filled with the value, the result goes through GetLang, and it is filled
                // again, with fractions below 1 scaled to percent first.
                VoGdItemAddAbilityType voGdItemAddAbilityType = new VoGdItemAddAbilityType();
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID2;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue2 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue2;
                if (addValue2 < 1)
                    addValue2 = addValue2 * 100;
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue2.ToString("##.#")).ToString();
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue2.ToString("##.#"));
                // For example, wearCount 3 lights the two- and three-piece lines with their
                // sprites and leaves the five-piece line plain with its sprite hidden.
                if (wearCount >= 2)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect2").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility1").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("New_SetItemAbility1").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect2").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility1").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility1").Replace("{1}", setDesp);
                }
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID3;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue3 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue3;
                if (addValue3 < 1)
                    addValue3 = addValue3 * 100;
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue3.ToString("##.#")).ToString();
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue3.ToString("##.#"));
                if (wearCount >= 3)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect3").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility2").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("New_SetItemAbility2").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect3").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility2").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility2").Replace("{1}", setDesp);
                }
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID5;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue5 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue5;
                if (addValue5 < 1)
                    addValue5 = addValue5 * 100;
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue5.ToString("##.#")).ToString();
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue5.ToString("##.#"));
                if (wearCount >= 5)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect5").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility3").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("New_SetItemAbility3").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsNew, "spNewSetEffect5").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsNew, "New_SetItemAbility3").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility3").Replace("{1}", setDesp);
                }
            }
        }
        else
        {
            // The worn half uses the stored count unchanged; no candidate piece is added here.
            int wearCount = UserDataManager.GetInstance().GetCheckSetItemWearNumber(_selectHeroBtn.UserHeroData.OwnerHeroID, voGdPartsItem.ESetItemID);
            // With no set, the worn half shows the set-name template with an empty name, the
            // no-set tier texts, and all three effect sprites hidden.
            if (voGdPartsItem.ESetItemID == 0)
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemName").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Use_SetItemName"), string.Empty);
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility4");
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility5");
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility6");
                //UI off
                Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect2").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect3").gameObject.SetActive(false);
                Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect5").gameObject.SetActive(false);
            }
            else
            {
                // Placeholder tier texts are written first, and each is then overwritten below by
                // its filled, green or plain form.
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility1");
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility2");
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility3");
                string SetItemName = string.Empty;
                SetItemName = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).Name;
                // The worn set name uses the worn item's grade colour, closed with [-], inside the
                // Use_SetItemName template.
                SetItemName = Util.CommonUtil.GetInstance().GetItemGradeColer(voGdPartsItem.EGradeID) + GameDataManager.GetInstance().GetLang(SetItemName) + "[-]";
                SetItemName = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Use_SetItemName"), SetItemName);
                Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemName").text = SetItemName;
                string setDesp = string.Empty;
                int setEffect;
                double addValue2 = 0;
                double addValue3 = 0;
                double addValue5 = 0;
                VoGdItemAddAbilityType voGdItemAddAbilityType = new VoGdItemAddAbilityType();
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID2;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue2 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue2;
                if (addValue2 < 1)
                    addValue2 = addValue2 * 100;
                // The worn branch builds each tier text with the same two-pass ConvTagMsg as the
                // candidate branch.
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue2.ToString("##.#"));
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue2.ToString("##.#"));
                // The thresholds match the candidate branch: 2, 3 and 5 pieces. Only the count
                // differs, because this branch adds no candidate piece.
                if (wearCount >= 2)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect2").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility1").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("Use_SetItemAbility1").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect2").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility1").Replace("{1}", setDesp);
                }
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID3;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue3 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue3;
                if (addValue3 < 1)
                    addValue3 = addValue3 * 100;
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue3.ToString("##.#"));
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue3.ToString("##.#"));
                if (wearCount >= 3)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect3").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility2").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("Use_SetItemAbility2").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect3").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility2").Replace("{1}", setDesp);
                }
                setEffect = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).EItemAddAbilityTypeID5;
                voGdItemAddAbilityType = GameDataManager.GetInstance().GetEItemAbilityTypeData(setEffect);
                addValue5 = GameDataManager.GetInstance().GetESetItemData(voGdPartsItem.ESetItemID).AddValue5;
                if (addValue5 < 1)
                    addValue5 = addValue5 * 100;
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(voGdItemAddAbilityType.Name, addValue5.ToString("##.#"));
                setDesp = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(setDesp), addValue5.ToString("##.#"));
                if (wearCount >= 5)
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect5").gameObject.SetActive(true);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility3").text = "[5DFF00]" + GameDataManager.GetInstance().GetLang("Use_SetItemAbility3").Replace("{1}", setDesp);
                }
                else
                {
                    Util.CommonUtil.GetInstance().GetSprite(_spsUse, "spUseSetEffect5").gameObject.SetActive(false);
                    Util.CommonUtil.GetInstance().GetLabel(_lbsUse, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility3").Replace("{1}", setDesp);
                }
            }
        }
    }

    //장비 착용 창 닫기
    private void CloseEquipmentPop()
    {
        // Both variants are hidden whichever one is open, so callers need not check
        // Config.Update_Jewelry.
        _equipPopup.gameObject.SetActive(false);
        _equipJewelPopup.gameObject.SetActive(false);
    }

    //테브 1 ( 전반적인 보유장비 리스트 )
    private void SetTab1()
    {
        // Rebuilds the list from scratch on every call. Old buttons and the scroll panel are
        // destroyed, and a fresh Tab1ScrollPanel prefab is made under _tab1Panel, so the scroll
        // position is not kept between rebuilds.
        RemoveTab1Btn();

        _tab1ScrollPanel = Instantiate(Resources.Load("Prefabs/Popup/LargePopup/EquipmentTap/Tab1ScrollPanel")) as GameObject;
        _tab1Grid = _tab1ScrollPanel.GetComponentInChildren<UIGrid>();

        // Parenting resets the instance's local scale and position to fixed values under
        // _tab1Panel.
        _tab1ScrollPanel.transform.parent = _tab1Panel.transform;
        _tab1ScrollPanel.transform.localScale = new Vector3(1, 1, 1);
        _tab1ScrollPanel.transform.localPosition = new Vector3(246.6847f, -109.2163f, -1);

        // _partsType decides which items UserDataManager returns. It is 0 after a hero pick and 1
        // to 6 after a slot click.
        _itemList = UserDataManager.GetInstance().Item.GetPartsItem(_partsType);
        _tab1Grid.repositionNow = true;
        for (int i = 0; i < _itemList.Count; i++)
        {
            VoGdPartsItem voGdPartsItem = GameDataManager.GetInstance().GetPartItemData(_itemList[i].EItemID);
            // Items whose part data has IsComposition 1 are left out of the list.
            if (voGdPartsItem.IsComposition == 1)
                continue;

            GameObject btn = Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/EquipmentItemBtn")) as GameObject;
            btn.transform.parent = _tab1Grid.transform;
            btn.transform.localScale = new Vector3(1, 1, 1);
            btn.transform.localPosition = new Vector3(0, 0, -1);
            // In NGUI, sharing radioButtonRoot makes the list buttons act as one radio group, so
            // checking one unchecks the others.
            btn.GetComponent<UICheckbox>().radioButtonRoot = _tab1ScrollPanel.transform;
            // Names use the index into _itemList, so skipped items leave gaps in the numbering.
            // OnClickEvent only tests that the name contains EquipmentItemBtn, so gaps do not
            // affect routing.
            btn.name = "EquipmentItemBtn" + (i + 1);
            // Skipped items add no button, so the button for this item is always the last entry of
            // _itemBtnList, which is why the code below indexes with Count - 1.
            _itemBtnList.Add(btn.GetComponent<VBtnEquipItemList>());
            // Hero data is attached only to items a hero wears (owner id above 0). SetHeroName is
            // called again below for every button, with or without a hero.
            if (_itemList[i].GetOwnerHeroID() > 0)
            {
                VoUdHero voHero = UserDataManager.GetInstance().Hero.GetHero(_itemList[i].GetOwnerHeroID());
                _itemBtnList[_itemBtnList.Count - 1].UserHeroData = voHero;
                _itemBtnList[_itemBtnList.Count - 1].GameHeroData = GameDataManager.GetInstance().GetHeroData(voHero.EHeroID);
                _itemBtnList[_itemBtnList.Count - 1].SetHeroName();
            }
            _itemBtnList[_itemBtnList.Count - 1].UserItemData = _itemList[i];
            // The item's game data is looked up a second time here by GetEItemID, separately from
            // the IsComposition check above.
            _itemBtnList[_itemBtnList.Count - 1].GameItemData = GameDataManager.GetInstance().GetPartItemData(_itemList[i].GetEItemID());
            _itemBtnList[_itemBtnList.Count - 1].SetHeroName();
            _itemBtnList[_itemBtnList.Count - 1].SetItemName();
            _itemBtnList[_itemBtnList.Count - 1].SetEquipIcon();
            // Each new button is wired to OnClickEvent here. RemoveTab1Btn removes this handler
            // before destroying the button.
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;

        }
        // Reposition lays the grid out at once with all buttons in place, instead of waiting for
        // the flag set above.
        _tab1Grid.repositionNow = true;
        _tab1Grid.Reposition();
    }
    private void RemoveTab1Btn()
    {
        // Returns early when no list buttons exist yet, as on the first build.
        if (_itemBtnList == null || _itemBtnList.Count == 0)
            return;

        // Unity delays Destroy until the end of the frame, so the buttons stay in the hierarchy
        // until then, although the list is already cleared.
        for (int i = 0; i < _itemBtnList.Count; i++)
        {
            UIEventListener.Get(_itemBtnList[i].gameObject).onClick -= OnClickEvent;
            Destroy(_itemBtnList[i].gameObject);
        }

        _itemBtnList.Clear();

        // The scroll panel and grid references are cleared so SetTab1 always makes new ones.
        if (_tab1ScrollPanel != null)
        {
            Destroy(_tab1ScrollPanel.gameObject);
            _tab1ScrollPanel = null;
            _tab1Grid = null;
        }
    }

    //탭 2 ( 선택한 장수의 장비 )
    private void SetTab2()
    {
        // Re-reads the hero by OwnerHeroID so its level and soldier count match the latest data,
        // then stores the result back on the selected button.
        VoUdHero voHero = UserDataManager.GetInstance().Hero.GetHero(_selectHeroBtn.UserHeroData.OwnerHeroID);
        _selectHeroBtn.UserHeroData = voHero;

        _heroImage.spriteName = _selectHeroBtn.GameHeroData.ImageName;
        // ShowSetItemDesp reads _selectHeroBtn, which was just refreshed above.
        ShowSetItemDesp();
        // The awakening level chooses the background: 1 gives decobg02, any higher level gives
        // decobg03, and 0 or below gives decobg01.
        if (_selectHeroBtn.GameHeroData.AwakeningLevel == 1)
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg02";
        else if (_selectHeroBtn.GameHeroData.AwakeningLevel > 1)
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg03";
        else
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg01";

        // Adding string.Empty turns the numeric level into text.
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_EquipmentSelectHeroLevel").text = _selectHeroBtn.UserHeroData.Level + string.Empty;
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_EquipmentSelectHeroName").text = GameDataManager.GetInstance().GetLang(_selectHeroBtn.GameHeroData.Name);

        // The troops label fills two tags: the current soldier count formatted by ConvNumToStr,
        // and the maximum from GetMaxSoldierCount(false).
        string[] converter = new string[]{Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroBtn.UserHeroData.SoldierCount), _selectHeroBtn.UserHeroData.GetMaxSoldierCount(false).ToString()};
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MATRIX_TROOPS").text = Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_MATRIX_TROOPS, converter);            
        // The arms label shows the localized name of the hero's soldier type.
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_MATRIX_ARMS").text = 
            Util.CommonUtil.GetInstance().ConvTagMsg(lb_UI_MATRIX_ARMS, GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(_selectHeroBtn.GameHeroData.ESoldierID).Name));


        List<VoUdItem> ownerItem = UserDataManager.GetInstance().Item.GetOwnerHeroItem(_selectHeroBtn.UserHeroData.OwnerHeroID);
        //Reset
        foreach (VBtnEquipItem btn in _t2ItemBtn)
        {
            // Every slot is emptied first, so slots whose items were removed since the last draw
            // show as empty.
            btn.SetEmptyItem();
            btn.UserItemData = null;
        }

        // Each worn item goes to the slot button named EquipmentButton plus its part type id; for
        // example, part type 4 goes to EquipmentButton4. An item whose type matches no button is
        // not shown.
        if (ownerItem.Count > 0 )
        {
            for (int i = 0; i < ownerItem.Count; i++)
            {
                VoGdPartsItem voGdPartsItem = GameDataManager.GetInstance().GetPartItemData(ownerItem[i].GetEItemID());
                int EPartType = voGdPartsItem.EPartsTypeID; 

                foreach (VBtnEquipItem btn in _t2ItemBtn)
                {
                    if (btn.name == "EquipmentButton" + EPartType)
                    {
                        btn.UserItemData = ownerItem[i];
                        btn.SetEquipItem(voGdPartsItem.ImageName);
                    }
                }
            }
        }
    }

    //탭3
    private void SetTab3()
    {
        // Gives active heroes, in order, to the hero buttons and hides the buttons beyond the hero
        // count; for example, 3 heroes and 5 buttons hide buttons 4 and 5. Button order is the
        // GetComponentsInChildren order from Awake, which follows the hierarchy.
        for (int i = 0; i < _t3HeroBtns.Length; i++)
        {
            VBtnHeroTab vBtn = _t3HeroBtns[i].GetComponent<VBtnHeroTab>();
            // Each button's data and name are cleared before it is filled or hidden, so a hidden
            // button keeps no hero from the last refresh.
            vBtn.UserHeroData = null;
            vBtn.GameHeroData = null;
            vBtn.SetHeroName(string.Empty);

            if (_activeHerosData.Count > i)
            {
                VoGdHero vo = GameDataManager.GetInstance().GetHeroData(_activeHerosData[i].EHeroID);
                vBtn.UserHeroData = _activeHerosData[i];
                vBtn.GameHeroData = vo;
                vBtn.SetHeroName(GameDataManager.GetInstance().GetLang(vo.Name));
                vBtn.gameObject.SetActive(true);

                // Whenever at least one hero exists, the first button becomes the selection and
                // replaces any earlier pick.
                if (i == 0)
                {
                    _selectHeroBtn = vBtn;
                }
            }
            else
            {
                vBtn.gameObject.SetActive(false);
            }
        }
    }

    //온클릭 이벤트
    private void OnClickEvent(GameObject go)
    {
        // Routes by the clicked GameObject's name using separate if blocks, so a name that matched
        // several tests would run each of them. The click sound plays first for every click.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        //하단 장비,장수 계열
        if (go.name.Contains("HeroSelectBtn"))
        {
            // A hero pick clears the slot filter and hides the highlight, but refreshes only tab
            // 2. Tab 1 keeps its previous list until a slot is clicked.
            _selectHeroBtn = go.GetComponent<VBtnHeroTab>();
            _ItemSelAni.gameObject.SetActive(false);
            _partsType = 0;
            SetTab2();
        }

        if (go.name.Contains("EquipmentButton"))
        {
            // A slot click moves the highlight onto the slot and remembers the slot, so the single
            // dismount button knows which item to remove.
            _ItemSelAni.gameObject.SetActive(true);
            _ItemSelAni.transform.localPosition = go.transform.localPosition;
            _selEquitItemBtn = go.GetComponent<VBtnEquipItem>();
            //무기
            if (go.name == "EquipmentButton1")
            {
                _partsType = 1;
            }
            //갑옷
            if (go.name == "EquipmentButton2")
            {
                _partsType = 2;
            }
            //말
            if (go.name == "EquipmentButton3")
            {
                _partsType = 3;
            }
            //망토
            if (go.name == "EquipmentButton4")
            {
                _partsType = 4;
            }
            //반지
            if (go.name == "EquipmentButton5")
            {
                _partsType = 5;
            }
            //깃발
            if (go.name == "EquipmentButton6")
            {
                _partsType = 6;
            }
            // Rebuilds tab 1 filtered to the part type of the clicked slot.
            SetTab1();
        }

        //탭1
        if (go.name.Contains("EquipmentItemBtn"))
        {
            // The clicked list button becomes the candidate, and the popup compares it with what
            // the selected hero wears in that part slot.
            _selectItemBtn = go.GetComponent<VBtnEquipItemList>();
            OpenEquipmentPop();
        }

        //장비전체해제
        if (go.name == "EquipmentAllOffBtn")
        {
            // Dismount-all is requested only when the inventory has room for every worn piece. For
            // example, a maximum of 100 with 95 in the inventory and 6 worn needs 101, so
            // ERROR_180103 is shown instead. Nothing happens when the hero wears nothing.
            List<VoUdItem> equipItems = UserDataManager.GetInstance().Item.GetOwnerHeroItem(_selectHeroBtn.UserHeroData.OwnerHeroID);
            if (equipItems.Count > 0)
            {
                if (UserDataManager.GetInstance().Item.GetMaxInventoryCount() >= (UserDataManager.GetInstance().Item.GetInventoryItemCount() + equipItems.Count))
                {
                    SMSendManager.GetInstance().RequestItemAllDismount(_selectHeroBtn.UserHeroData.OwnerHeroID);
                }
                else
                {
                    string str = GameDataManager.GetInstance().GetLang("ERROR_180103");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, str, string.Empty, null);
                }
            }
        }

        //장비해제
        if (go.name == "EquipmentOffBtn")
        {
            // Needs a slot that is selected and holds an item; otherwise the ERROR_180102 message
            // is shown.
            if (_selEquitItemBtn == null || _selEquitItemBtn.UserItemData == null)
            {
                string str = GameDataManager.GetInstance().GetLang("ERROR_180102");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, str, string.Empty, null);
            }
            else
            {
                List<VoUdItem> equipItems = UserDataManager.GetInstance().Item.GetOwnerHeroItem(_selectHeroBtn.UserHeroData.OwnerHeroID);
                // Single dismount needs room for one more inventory item. For example, 100 of 100
                // used shows ERROR_180103.
                if (equipItems.Count > 0)
                {
                    if (UserDataManager.GetInstance().Item.GetMaxInventoryCount() >= UserDataManager.GetInstance().Item.GetInventoryItemCount() + 1)
                    {
                        SMSendManager.GetInstance().SendItem.CsItemDismount(_selEquitItemBtn.UserItemData.GetOwnerItemID());
                    }
                    else
                    {
                        string str = GameDataManager.GetInstance().GetLang("ERROR_180103");
                        PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, str, string.Empty, null);
                    }
                }
            }
        }

        //장비 장착 팝업
        if (go.name == "EquipBtn")
        {
            // The equip request is refused for an item some hero already wears, and for an item
            // whose wear level is above the player's level. Each refusal closes the popup before
            // showing its message.
            if (_selectItemBtn.UserItemData.GetOwnerHeroID() > 0)
            {
                CloseEquipmentPop();
                string str = GameDataManager.GetInstance().GetLang("ERROR_180107");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, str, string.Empty, null);
            }
            else if (_selectItemBtn.GameItemData.WearLevel > UserDataManager.GetInstance().Player.GetLevel())
            {
                CloseEquipmentPop();
                string str = GameDataManager.GetInstance().GetLang("ERROR_180101");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, str, string.Empty, null);
            }
            else
            {
                // On success the popup stays open here; ScItemEquipEvent closes it after the
                // rebuild.
                SMSendManager.GetInstance().SendItem.CsItemEquip(_selectHeroBtn.UserHeroData.OwnerHeroID, _selectItemBtn.UserItemData.GetOwnerItemID());
            }
        }

        //장비 변경
        if (go.name == "ItemChangeBtn")
        {
            // Opens another large popup by its id and closes the compare popup.
            PopupEventDispatcher.GetInstance().OpenLargePopAction(61);
            CloseEquipmentPop();
        }

        //장비 착용 창 닫기
        if (go.name == "CloseBtn")
        {
            // Closes whichever popup variant is open without sending anything.
            CloseEquipmentPop();
        }
    }

    /// <summary>
    /// Disabling the tab destroys its GameObject, so this component is never simply re-enabled;
    /// OnDestroy then runs and removes the network handlers.
    /// </summary>
    void OnDisable()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Removes the five handlers added in AddEvent, so later network events no longer call into
    /// this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScEquipItemListEvent -= OnScItemListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemListEvent -= OnScItemListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemEquipEvent -= ScItemEquipEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemAddDismountEvent -= ScItemAddDismountEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDismountEvent -= ScItemDismountEvent;

        // Cached component arrays and selections are nulled once the object is being destroyed.
        _panels = null;
        _equipPopup = null;
        _equipJewelPopup = null;
        _lbs = null;
        _lbsJ = null;
        _lbsN = null;
        _fsps = null;
        _heroImage = null;
        _sps = null;
        _spsJ = null;
        _spsN = null;
        _itemList = null;
        _tab1Grid = null;
        _tab1ScrollPanel = null;
        _itemBtnList = null;
        _t3HeroBtns = null;
        _t2ItemBtn = null;
        _imgBtns = null;
        _activeHerosData = null;
        _selectHeroBtn = null;
        _selEquitItemBtn = null;
        _selectItemBtn = null;
        _ItemSelAni = null;
    }
}
