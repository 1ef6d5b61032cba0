/*
 * Manages the item sockets of the hero currently chosen in the arena settings. Through
 * ArenaEventDispatcher, a tab event brings a hero id and refills every VArenaItemSlot from that
 * hero's EColosseumItemID array. An item event stores the item picked in the list, and equip or
 * popup-close events clear that pick and redraw. Clicking an empty slot offers to open it for stat
 * points, and clicking a filled slot while an item is picked opens the equip popup.
 * Double-clicking a filled slot requests its release, and the back button offers a paid slot
 * reset, with server calls sent through SMSendManager after a balance check.
 */
using Model.UserData.vo;
using UnityEngine;

public class ArenaSettingInchant : MonoBehaviour
{
    /// <summary>
    /// Child "EquipmentPopup", whose VColosseumItemEquipPopup is opened by ItemEquipment.
    /// </summary>
    private GameObject inchantPopup;

    GameObject _ckSprite;

    /// <summary>
    /// Collected once in Awake; ItemSetting assigns slot index i the slot number i+1.
    /// </summary>
    VArenaItemSlot[] _itemSlot;
    VoUdHero _selectHeroData;
    UIImageButton _SlotBackBtn;
    /// <summary>
    /// Id of the item picked in the list, where 0 means none; set by itemEvent and cleared after an
    /// equip or popup close.
    /// </summary>
    int _selectItemId;
    int _selectslotNo;
    int _ehero;
    /// <summary>
    /// Costs captured when a confirm popup opens and read later by its callback: _nStat in stat
    /// points for buySlot, and _nPoint in points for initSlot.
    /// </summary>
    int _nStat;
    int _nPoint;

    string _strUI_COLOSSEUM_ITEM_NOT_SELECT;
    string _strUI_COLOSSEUM_SOCKET;
    string _strUI_COLOSSEUM_STAT_POINT_ERROR;
    string _strUI_REANA_MASSAGE2;

    private void Awake()
    {
        inchantPopup = transform.Find("EquipmentPopup").gameObject;
        // Hierarchy order of the found slots decides which array index, and so which slot number,
        // each slot receives.
        _itemSlot = gameObject.GetComponentsInChildren<VArenaItemSlot>();
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent += tabEvent;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingItemEvent += itemEvent;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItemPopupClose += OnScColosseumEquipItemPopupClose;

        // The first UIImageButton under this object is taken as the back button; OnClick
        // recognises it by the name "SlotBackBtn".
        _SlotBackBtn = GetComponentInChildren<UIImageButton>();
        UIEventListener.Get(_SlotBackBtn.gameObject).onClick += OnClick;

        foreach (VArenaItemSlot v in _itemSlot)
        {
            UIEventListener.Get(v.gameObject).onClick += OnClick;
            UIEventListener.Get(v.gameObject).onDoubleClick += onDoubleClick;
        }

        // Localized messages are looked up once here and reused in the popups.
        _strUI_COLOSSEUM_ITEM_NOT_SELECT = GameDataManager.GetInstance().GetLang("UI_COLOSSEUM_ITEM_NOT_SELECT");
        _strUI_COLOSSEUM_SOCKET = GameDataManager.GetInstance().GetLang("UI_COLOSSEUM_SOCKET");
        _strUI_COLOSSEUM_STAT_POINT_ERROR = GameDataManager.GetInstance().GetLang("UI_COLOSSEUM_STAT_POINT_ERROR");
        _strUI_REANA_MASSAGE2 = GameDataManager.GetInstance().GetLang("UI_REANA_MASSAGE2");

        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItem += ResetItem;

        UILabel lb_title = transform.Find("LabelSystem").GetComponentInChildren<UILabel>();
        lb_title.text = GameDataManager.GetInstance().GetLang(lb_title.name);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Clears the picked item and redraws the slots for the hero last shown.
    /// </summary>
    private void OnScColosseumEquipItemPopupClose()
    {
        _selectItemId = 0;
        tabEvent(_ehero);
    }

    private void ResetItem()
    {
        _selectItemId = 0;
        tabEvent(_ehero);
    }

    /// <summary>
    /// Stores the hero id, resets every slot, then fills them from the active hero with that id. If
    /// no hero matches, the slots stay reset and _selectHeroData keeps the previous hero.
    /// </summary>
    private void tabEvent(int heroid)
    {
        _ehero = heroid;
        foreach (VArenaItemSlot v in _itemSlot)
        {
            v.InitSlot();
        }
        foreach (VoUdHero v in UserDataManager.GetInstance().Hero.GetAllActiveHeros())
        {
            if (v.EHeroID == heroid)
            {
                _selectHeroData = v;
                ItemSetting(v);
            }
        }
    }


    /// <summary>
    /// Confirm callback for opening a slot: it sends the request for _selectslotNo only if stat
    /// points cover _nStat, otherwise it shows an error popup with no follow-up.
    /// </summary>
    void buySlot()
    {
        if (UserDataManager.GetInstance().Colosseum.GetStatPoint() >= _nStat)
        {
            SMSendManager.GetInstance().RequestColosseumOpenSlot(_selectHeroData.OwnerHeroID, _selectslotNo);
        }
        else
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_COLOSSEUM_STAT_POINT_ERROR, string.Empty, null);
        }
    }

    /// <summary>
    /// Confirm callback for resetting slots: with too few points it shows a popup whose confirm
    /// action is buyGold.
    /// </summary>
    void initSlot()
    {
        if (UserDataManager.GetInstance().Player.GetPoint() >= _nPoint)
        {
            SMSendManager.GetInstance().RequestColosseumInitSlot(_selectHeroData.OwnerHeroID);
        }
        else
        {
            string lb_desc = GameDataManager.GetInstance().GetLang("ERROR_130204");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lb_desc, string.Empty, buyGold);
        }
    }

    private void buyGold()
    {
        // Opens large popup 36.
        PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
    }

    /// <summary>
    /// itemCnt counts the hero's EColosseumItemID entries that are 0 or more, and it drives both
    /// the reset rule and the slot-opening price below.
    /// </summary>
    private void OnClick(GameObject go)
    {
        int itemCnt = 0;
        foreach (int i in _selectHeroData.EColosseumItemID)
        {
            if (i >= 0) itemCnt++;
        }
        // SlotBackBtn클릭

        if (go.name == "SlotBackBtn")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
            // A hero with at most one counted entry cannot be reset; a message is shown and
            // nothing is sent.
            if (itemCnt <= 1)
            {
                string strMsg = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGE6");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, strMsg, string.Empty, null);
                return;
            }

            _nPoint = GameDataManager.GetInstance().ArenaConfig().InitHeroSlot;
            string lb_desc = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_REANA_MASSAGE2, _nPoint.ToString(), UserDataManager.GetInstance().Player.GetPoint().ToString());
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lb_desc, string.Empty, initSlot);
        }
        // _itemSlot클릭
        else
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
            VArenaItemSlot tempSlot = go.GetComponent<VArenaItemSlot>();

            // Every slot is deselected before the clicked one is selected, so at most one shows as
            // selected.
            foreach (VArenaItemSlot v in _itemSlot)
            {
                v.NotSelItem();
            }

            if (tempSlot.IsEmptySlot)
            {
                _selectslotNo = tempSlot.SlotNo;
                // Price tier by count: 1 uses NeedPointOpenSlot2 up to 4 using NeedPointOpenSlot5,
                // so a hero with 2 counted entries pays NeedPointOpenSlot3. Any other count keeps
                // the _nStat from an earlier click.
                if (itemCnt == 1)
                {
                    _nStat = GameDataManager.GetInstance().ArenaConfig().NeedPointOpenSlot2;
                }
                if (itemCnt == 2)
                {
                    _nStat = GameDataManager.GetInstance().ArenaConfig().NeedPointOpenSlot3;
                }
                if (itemCnt == 3)
                {
                    _nStat = GameDataManager.GetInstance().ArenaConfig().NeedPointOpenSlot4;
                }
                if (itemCnt == 4)
                {
                    _nStat = GameDataManager.GetInstance().ArenaConfig().NeedPointOpenSlot5;
                }

                string strMsg = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLOSSEUM_SOCKET, _nStat.ToString(), UserDataManager.GetInstance().Colosseum.GetStatPoint().ToString());
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, strMsg, string.Empty, buySlot);
            }
            // The clicked slot is marked selected even when it is empty and the open-slot popup
            // was shown.
            tempSlot.SelItem();
            // The equip popup opens only when an item is picked and the clicked slot is not empty;
            // every other case returns.
            if ((_selectItemId > 0) && (!tempSlot.IsEmptySlot))
            {
                if (_selectItemId > 0)
                {
                    ItemEquipment(tempSlot.SlotNo, _selectItemId);
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// A release is requested only for a slot holding an item (itemNo above 0) and only once a hero
    /// is loaded.
    /// </summary>
    void onDoubleClick(GameObject go)
    {
        VArenaItemSlot tempSlot = go.GetComponent<VArenaItemSlot>();
        if (tempSlot != null)
        {
            if (tempSlot.itemNo > 0)
            {
                if (_selectHeroData != null)
                {
                    SMSendManager.GetInstance().RequestColosseumItemRelease(_selectHeroData.OwnerHeroID, tempSlot.SlotNo);
                }
            }
        }
    }

    /// <summary>
    /// Slot i shows itemIds[i] and gets slot number i+1, so the numbers sent to the server are
    /// 1-based.
    /// </summary>
    void ItemSetting(VoUdHero ch)
    {
        int[] itemIds = ch.EColosseumItemID;
        for (int i = 0; i < itemIds.Length; i++)
        {
            _itemSlot[i].SlotSetting(itemIds[i]);
            _itemSlot[i].SlotNo = i + 1;
        }
    }

    /// <summary>
    /// Stores the picked item, then calls CheckM on every slot.
    /// </summary>
    void itemEvent(int itemid)
    {
        _selectItemId = itemid;
        foreach (VArenaItemSlot v in _itemSlot)
        {
            v.CheckM();
        }
    }

    /// <summary>
    /// Passes the slot number, the item id and the current hero to the equip popup.
    /// </summary>
    void ItemEquipment(int sNo, int itemNo)
    {
        inchantPopup.GetComponent<VColosseumItemEquipPopup>().Open(sNo, itemNo, _selectHeroData);
    }

    /// <summary>
    /// Detaches every dispatcher event attached in Awake, so a destroyed panel no longer receives
    /// tab, item or equip events.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItemPopupClose -= OnScColosseumEquipItemPopupClose;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItem -= ResetItem;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent -= tabEvent;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingItemEvent -= itemEvent;

        inchantPopup = null;
        _ckSprite = null;
        _itemSlot = null;
        _selectHeroData = null;
        _SlotBackBtn = null;
    }
}
