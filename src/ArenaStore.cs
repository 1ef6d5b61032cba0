/*
 * Builds and runs an arena shop popup. Awake caches panel references and hooks click, press and
 * purchase events. Start then fills a paged grid with one button per shop entry and shows the
 * first entry's details. Clicking a button reads its 1-based index from its name and shows that
 * entry in a detail panel, which switches between a hero view and an item view by TypeID and
 * remembers the entry in _aitemp. The buy button checks the player's arena points or gold against
 * the price and opens a confirmation popup whose OK sends a purchase request; the purchase event
 * later reports the result and redraws the details.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArenaStore : MonoBehaviour {
    /// <summary>
    /// 1-based position of the last clicked shop button, parsed from its name. Starting at 1 points
    /// it at the first entry, the one SetTab1 shows, so OnBuyItem redraws that entry when a
    /// purchase completes before any click.
    /// </summary>
    int aidx = 1;
    /// <summary>
    /// Number of item buttons placed in each slot page of the grid; CreateGrid and SetTab1 both
    /// page by this value.
    /// </summary>
    const int ITEM_MAX_COUNT = 9;
    /// <summary>
    /// Width cap for the tooltip background in OnPressSkill and OnPressArmy; wider text is wrapped
    /// and the background grows in height instead.
    /// </summary>
    float maxLineWidth = 514f;
    /// <summary>
    /// Shop entries in display order; a button named ItemN shows entry N-1.
    /// </summary>
    private List<Model.GameData.vo.VoGdColosseumShopItem> _arenaShop;
    /// <summary>
    /// Item definitions searched by getArenaItem for entries whose TypeID is not 1.
    /// </summary>
    private List<Model.GameData.vo.VoGdColosseumItem> _arenaItemList;
    private List<GameObject> _itemGrids;
    private List<GameObject> _btnItems;
    private GameObject _tab2Hero;
    private GameObject _tab2Item;
    private GameObject _buyBtn;
    private GameObject _scrollPanel;
    private GameObject _scrollBar;
    private UIScrollBar _slider;

    /// <summary>
    /// Button that currently plays the select animation; when SetTab1 runs with one already set, it
    /// is re-animated rather than replaced.
    /// </summary>
    private VBtnStorageItem _SelectedItem;

    private Model.GameData.vo.VoGdHero _selectHero;

    private UILabel _tab2Title;
    private GameObject _desp1;
    private GameObject _desp2;

    /// <summary>
    /// Shop entry shown in the detail panel. The buy button, the tooltips and BuyItem all read it,
    /// and the buy button does nothing while it is null.
    /// </summary>
    private Model.GameData.vo.VoGdColosseumShopItem _aitemp;

    /// <summary>
    /// Caches panels and wires handlers before Start runs, because SetTab1 and SetTab2 use these
    /// references. The purchase event and the button handlers added here are removed again in
    /// OnDestroy.
    /// </summary>
    void Awake() {
        transform.Find("VArenaStoreTap/TapBtn/StoreTabbtn1").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENASTORE"); ;
        _arenaShop = GameDataManager.GetInstance().ArenaShop();
        _arenaItemList = GameDataManager.GetInstance().ArenaItemList();
        _tab2Item = transform.Find("Tap2/ITEMPANEL").gameObject;
        _tab2Hero = transform.Find("Tap2/HEROITEMPANEL").gameObject;
        transform.Find("Tap2/LabelSystem/UI_SETTLEMENT_TEAM_CONVERT_REQUIRY").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CONVERT_REQUIRY");
        _buyBtn = transform.Find("Tap2/Button/StorageItemDownBtn").gameObject;
        _buyBtn.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_CONVERT");
        UIEventListener.Get(_buyBtn).onClick += OnClickEvent;
        UIEventListener.Get(_tab2Hero.transform.Find("HeroInfoBtn").gameObject).onClick += OnClickEvent;
        _tab2Title = transform.Find("Tap2/Label/lb_ItemName").GetComponent<UILabel>();

        _SelectedItem = null;

        // Purchase results arrive through this event after BuyItem's request, not as a return
        // value.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnBuyArenaItemEvent += OnBuyItem;
        _desp1 = transform.Find("Tap2/HEROITEMPANEL/HeroDESP1").gameObject;
        _desp2 = transform.Find("Tap2/HEROITEMPANEL/HeroDESP2").gameObject;
        // Both tooltips stay hidden until their label is pressed.
        _desp1.SetActive(false);
        _desp2.SetActive(false);
        UIEventListener.Get(transform.Find("Tap2/HEROITEMPANEL/lb_Graed").gameObject).onPress += OnPressArmy;
        UIEventListener.Get(transform.Find("Tap2/HEROITEMPANEL/lb_Graed2").gameObject).onPress += OnPressSkill;
    }

    /// <summary>
    /// True when the shown entry is priced in arena points (ColoPoint above zero), false when it is
    /// priced in gold; SetTab2 sets it and the buy button reads it.
    /// </summary>
    private bool _ispoint = false;

    /// <summary>
    /// Hides the item detail panel; SetTab1 then builds the grid, and SetTab2 turns on whichever
    /// detail panel fits the first entry.
    /// </summary>
    void Start() {
        _tab2Item.SetActive(false);
        _tab2Item.SetActive(false);
        SetTab1();
    }

    /// <summary>
    /// Linear search that returns the first item whose idx matches, or null when none does. Callers
    /// use the result without a null check, so each non-hero shop entry needs a matching item.
    /// </summary>
    private Model.GameData.vo.VoGdColosseumItem getArenaItem(int idx) {
        foreach (Model.GameData.vo.VoGdColosseumItem i in _arenaItemList) {
            if (i.idx == idx) {
                return i;
            }
        }
        return null;
    }

    /// <summary>
    /// Creates the scroll panel, its scroll bar and enough empty slot pages for count buttons, then
    /// returns the page count. It also replaces both button lists, so it must run before SetTab1
    /// adds buttons to them.
    /// </summary>
    int CreateGrid(int count) {
        _itemGrids = new List<GameObject>();
        _btnItems = new List<GameObject>();

        _scrollPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/StorageItemPanel"));
        _scrollPanel.transform.parent = transform.Find("VArenaStoreTap/BoxCollider");
        _scrollPanel.transform.localScale = new Vector3(1, 1, 1);
        _scrollPanel.transform.localPosition = new Vector3(0, 0, -1);

        _scrollBar = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ScrollBar"));
        _scrollBar.transform.parent = transform;
        _scrollBar.transform.localScale = new Vector3(1, 0.5f, 1);
        _scrollBar.transform.localPosition = new Vector3(-447, -231, 0);

        // Takes the first UIScrollBar found under this object; the scroll bar instantiated just
        // above is parented here.
        _slider = gameObject.GetComponentInChildren<UIScrollBar>();

        _scrollPanel.AddComponent<UICenterOnChild>().AddCenter = new Vector2(-120, 11);

        // Ceiling division: 20 entries give 20 / 9 = 2 with remainder 2, so 3 pages; 18 entries
        // give exactly 2; 0 entries give none.
        int panelcount = count / ITEM_MAX_COUNT;
        if (count % ITEM_MAX_COUNT > 0) {
            panelcount++;
        }

        for (int x = 0; x < panelcount; x++) {
            GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ItemSlot"));
            go.transform.parent = _scrollPanel.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, -1);
            go.name = "ItemSlot" + (x + 1);

            _itemGrids.Add(go);
        }

        // Lays the slot pages out in the grid once all of them are parented.
        _scrollPanel.GetComponent<UIGrid>().Reposition();

        float trunk = UserDataManager.GetInstance().Item.GetInventoryItemCount();
        float maxTrunk = UserDataManager.GetInstance().Item.GetMaxInventoryCount();

        string[] test = new string[2];
        test[0] = trunk + "";
        test[1] = maxTrunk + "";

        _scrollPanel.GetComponent<UIDraggablePanel>().horizontalScrollBar = _scrollBar.GetComponent<UIScrollBar>();
        // The starting scroll position is the inventory item count over the maximum inventory
        // count; for example, 30 of 120 gives 0.25.
        float jpos = trunk / maxTrunk;
        _slider.scrollValue = (float)jpos;

        return panelcount;
    }

    /// <summary>
    /// Fills each slot page with up to ITEM_MAX_COUNT buttons, picks a button to animate as
    /// selected, and shows the first entry's details.
    /// </summary>
    void SetTab1() {
        int panelCount = CreateGrid(_arenaShop.Count);
        int idx = 0;
        for (int countIdx = 0; countIdx < panelCount; countIdx++) {
            // Page countIdx covers entries countIdx*9 through countIdx*9+8. With 20 entries the
            // third page gets only entries 18 and 19, because the bound check below skips the
            // rest.
            for (int i = idx * ITEM_MAX_COUNT; i < (idx + 1) * ITEM_MAX_COUNT; i++) {
                if (i < _arenaShop.Count) {
                    GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/Item"));
                    go.transform.parent = _itemGrids[countIdx].transform;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.transform.localPosition = new Vector3(0, 0, -1);
                    // The 1-based number in this name is how OnClickEvent finds the entry again;
                    // for example, Item12 is entry 11, on the second page.
                    go.name = "Item" + (i + 1);
                    // TypeID 1 means a hero, whose icon is taken from the hero atlas by hero id.
                    // Other types keep the prefab's own atlas and use the arena item's icon.
                    if (_arenaShop[i].TypeID == 1) {
                        Model.GameData.vo.VoGdHero sti = GameDataManager.GetInstance().GetHeroData(_arenaShop[i].SellItemID);
                        go.transform.Find("spStItem").GetComponent<UISprite>().atlas = Resources.Load("atlas/AHeroImage", typeof(UIAtlas)) as UIAtlas;
                        go.transform.Find("spStItemMask").GetComponent<UISprite>().atlas = Resources.Load("atlas/AHeroImage", typeof(UIAtlas)) as UIAtlas;

                        go.transform.Find("spStItem").GetComponent<UISprite>().spriteName = sti.ImageName;
                        go.transform.Find("spStItemMask").GetComponent<UISprite>().spriteName = sti.ImageName;
                    } else {

                        Model.GameData.vo.VoGdColosseumItem sti = this.getArenaItem(_arenaShop[i].SellItemID);
                        go.transform.Find("spStItem").GetComponent<UISprite>().spriteName = sti.IconName;
                        go.transform.Find("spStItemMask").GetComponent<UISprite>().spriteName = sti.IconName;
                    }

                    UIEventListener.Get(go.gameObject).onClick += OnClickEvent;

                    _btnItems.Add(go);
                }

            }
            idx++;
        }

        // An existing selection is only re-animated. Otherwise the first button is selected, or
        // none when the shop is empty.
        if (_SelectedItem != null) {
            _SelectedItem.PlaySelectAni();
        }
        else if (_btnItems.Count > 0) {
            _SelectedItem = _btnItems[0].GetComponent<VBtnStorageItem>();
            _SelectedItem.PlaySelectAni();
        }
        else {
            _SelectedItem = null;
        }
        // Always shows the first shop entry, independent of which button got the select animation
        // above; nothing is shown when the list is empty.
        if (_arenaShop.Count > 0) {
            SetTab2(_arenaShop[0]);
        }
    }
    /// <summary>
    /// Shows one shop entry in the detail panel. Hero entries fill the hero panel from hero data,
    /// and item entries fill the item panel from getArenaItem; the balance and price labels are
    /// then set by currency. Each text comes from GetLang, with {1} replaced by the value.
    /// </summary>
    private void SetTab2(Model.GameData.vo.VoGdColosseumShopItem ai) {
        // Stored first so the buy button and the tooltips act on this entry.
        _aitemp = ai;
        if (ai.TypeID == 1) {
            _tab2Item.SetActive(false);
            _tab2Hero.SetActive(true);
            Model.GameData.vo.VoGdHero selcctHero = GameDataManager.GetInstance().GetHeroData(ai.SellItemID);
            // Kept for the hero info button, which shows this hero's description.
            _selectHero = selcctHero;
            _tab2Title.text = GameDataManager.GetInstance().GetLang(selcctHero.Name);
            _tab2Hero.transform.Find("HEROIMAGE/HeroImage").GetComponent<UISprite>().spriteName = selcctHero.ImageName;
            _tab2Hero.transform.Find("HeroInfoBtn/lb_btn_HeroName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(selcctHero.Name); ;
            _tab2Hero.transform.Find("lb_Graed").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SOLDIERTYPE").Replace("{1}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(selcctHero.ESoldierID).Name));
            _tab2Hero.transform.Find("lb_Graed2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILLTYPE").Replace("{1}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSkillData(selcctHero.ESkillID).Name));

            _tab2Hero.transform.Find("lb_STATATK").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", selcctHero.LeaderShip.ToString());
            _tab2Hero.transform.Find("lb_STATSKILL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", selcctHero.Brave.ToString());
            _tab2Hero.transform.Find("lb_STATMAG").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT_2").Replace("{1}", selcctHero.Intellect.ToString());
        } else {
            _tab2Hero.SetActive(false);
            _tab2Item.SetActive(true);
            Model.GameData.vo.VoGdColosseumItem selectItem = getArenaItem(ai.SellItemID);
            _tab2Title.text = GameDataManager.GetInstance().GetLang(selectItem.Name);
            _tab2Item.transform.Find("Image/ItemImage").GetComponent<UISprite>().spriteName = selectItem.IconName;
            _tab2Item.transform.Find("lb_Desc").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(selectItem.IconDesc);
            _tab2Item.transform.Find("lb_Graed").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_ITEMGRADE").Replace("{1}", selectItem.EColosseumItemGrade.ToString());
            _tab2Item.transform.Find("lb_STATATK").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", selectItem.LeaderShip.ToString());
            _tab2Item.transform.Find("lb_STATSKILL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", selectItem.Brave.ToString());
            _tab2Item.transform.Find("lb_STATMAG").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT_2").Replace("{1}", selectItem.Intellect.ToString());
            _tab2Item.transform.Find("lb_STATHP").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP_2").Replace("{1}", selectItem.SoldierCount.ToString());
        }
        // Picks the price currency: points when ColoPoint is above zero, otherwise the CashPoint
        // price in gold. An entry with both prices therefore uses points.
        _ispoint = _aitemp.ColoPoint > 0 ? true : false;
        if (_ispoint) {
            transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_HAVEPOINT").Replace("{1}", UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint + ""); ;
            transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_USEPOINT").Replace("{1}", ai.ColoPoint + "");
        } else {
            transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_GOLD_WORD").Replace("{1}", "[ffd200]" + UserDataManager.GetInstance().Player.GetPoint());
            transform.Find("Tap2/LabelSystem/lb_UI_SETTLEMENT_TEAM_CONVERT_REQUIRYVALUE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_USEGOLD").Replace("{1}", ai.CashPoint + "");
        }
    }

    /// <summary>
    /// Runs only as the confirm popup's OK action and sends the purchase for the shown entry by its
    /// idx; the result comes back through OnBuyItem.
    /// </summary>
    private void BuyItem() {
        SMSendManager.GetInstance().RequestColosseumBuyItem(_aitemp.idx);
    }

    /// <summary>
    /// Shared click handler that branches on the clicked object's name: the buy button, the hero
    /// info button, or a shop button whose name contains Item.
    /// </summary>
    void OnClickEvent(GameObject go) {
        // With no entry shown, the buy button does nothing.
        if (go.name == "StorageItemDownBtn" && _aitemp != null) {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
            // The balance is checked here only to choose the popup. With enough funds, the
            // OK_CANCEL popup's text carries the price and the balance, and OK calls BuyItem.
            if (_ispoint) {
                if (UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint >= _aitemp.ColoPoint) {
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("UI_ARENASTORE_MASSAGE1").Replace("{1}", _aitemp.ColoPoint + "").Replace("{2}", UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint + ""), string.Empty, BuyItem);
                } else {
                    // Too few points: an OK-only popup with no action, so nothing is bought.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("ERROR_280404"), string.Empty, null);
                }
            } else {
                if (UserDataManager.GetInstance().Player.GetPoint() >= _aitemp.CashPoint) {
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("UI_ARENASTORE_MASSAGE2").Replace("{1}", _aitemp.CashPoint + "").Replace("{2}", UserDataManager.GetInstance().Player.GetPoint() + ""), string.Empty, BuyItem);
                } else {
                    // Too little gold: the popup's OK leads to the gold purchase popup through
                    // buyGold instead of buying.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, buyGold);
                }
            }
        }
        else if (go.name == "HeroInfoBtn") {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(_selectHero.Desc));
        } else if (go.name.Contains("Item")) {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            VBtnStorageItem sBtn = go.GetComponent<VBtnStorageItem>();
            if (sBtn != null) {
                // Stops every button's animation first, so only the clicked one plays it.
                StopSelAni();
                go.GetComponent<VBtnStorageItem>().PlaySelectAni();

                _SelectedItem = sBtn;

                // Strips the four letters of Item and parses the rest, so Item7 sets aidx to 7 and
                // shows entry 6. If parsing fails, the detail panel keeps its current entry.
                bool ret = Int32.TryParse(go.name.Substring(4), out aidx);
                if (ret) {
                    SetTab2(_arenaShop[aidx - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Action of the not-enough-gold popup; opens the large gold purchase popup.
    /// </summary>
    private void buyGold() {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
    }

    /// <summary>
    /// Called before a newly clicked button starts its animation, so no other button keeps playing
    /// one.
    /// </summary>
    private void StopSelAni() {
        foreach (GameObject it in _btnItems) {
            it.GetComponent<VBtnStorageItem>().StopSelectAni();
        }
    }


    /// <summary>
    /// Handles the purchase result event. Type 1 announces the hero by its language name; other
    /// types announce the arena item name followed by x1. SetTab2 then redraws the entry at aidx -
    /// 1, which reads the player's balance labels again.
    /// </summary>
    void OnBuyItem(int type, int id) {
        if (type == 1) {
            Model.GameData.vo.VoGdHero selHero = GameDataManager.GetInstance().GetHeroData(id);
            string outputTxt = GameDataManager.GetInstance().GetLang("FB_HERO_GET").Replace("{1}",
                GameDataManager.GetInstance().GetLang(selHero.Name));
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(outputTxt);
        } else {
            Model.GameData.vo.VoGdColosseumItem selectItem = getArenaItem(id);
            string stName = GameDataManager.GetInstance().GetLang(selectItem.Name);
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(stName +" x1");
        }
        SetTab2(_arenaShop[aidx - 1]);
    }
    
    /// <summary>
    /// Shows the skill tooltip while the skill label is held and hides it on release; it appears
    /// only for skills whose ESkillTypeID is 1. The hero comes from _aitemp.SellItemID, which holds
    /// a hero id while a hero entry is shown, the only time this label is visible.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress) {
        if (bPress) {
            Model.GameData.vo.VoGdHero selcctHero = GameDataManager.GetInstance().GetHeroData(_aitemp.SellItemID);
            Model.GameData.vo.VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(selcctHero.ESkillID);
            if (skillData != null && skillData.ESkillTypeID == 1) {
                string descLang = GameDataManager.GetInstance().GetLang(skillData.Name + "_DESP");
                _desp1.SetActive(true);
                // A line width of 0 lets the label lay out on one line, so relativeSize.x measures
                // the full text before the background is sized.
                _desp1.GetComponentInChildren<UILabel>().lineWidth = 0;
                _desp1.GetComponentInChildren<UILabel>().text = descLang;
                float len = _desp1.GetComponentInChildren<UILabel>().relativeSize.x;
                // Example: len 30 gives 30*20+20 = 620, which is above 514, so the label wraps at
                // 494, multi = ceil(620/514) = 2, and the background is 514 by 62. Len 20 gives
                // 420, so the background is 420 by 31 on one line.
                int multi = Mathf.CeilToInt((len * 20f + 20f)/maxLineWidth);
                if (len * 20f + 20f > maxLineWidth) {
                    _desp1.GetComponentInChildren<UILabel>().lineWidth = 494;
                    _desp1.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31 * multi, 1);
                } else {
                    _desp1.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(len * 20f + 20f, 31, 1);
                }
            }
        } else {
            _desp1.SetActive(false);
        }
    }

    /// <summary>
    /// Same tooltip logic as OnPressSkill, but for the soldier type and with no type condition; the
    /// text key is the soldier name key with _DESP appended.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress) {
        if (bPress) {
            Model.GameData.vo.VoGdHero selcctHero = GameDataManager.GetInstance().GetHeroData(_aitemp.SellItemID);
            _desp2.SetActive(true);
            _desp2.GetComponentInChildren<UILabel>().lineWidth= 0;
            string solderIdLang = GameDataManager.GetInstance().GetSolderData(selcctHero.ESoldierID).Name;
            string descLang = GameDataManager.GetInstance().GetLang(solderIdLang + "_DESP");
            _desp2.GetComponentInChildren<UILabel>().text = descLang;
            float len = _desp2.GetComponentInChildren<UILabel>().relativeSize.x;
            int multi = Mathf.CeilToInt((len * 20f + 20f) / maxLineWidth);
            if (len * 20f + 20f > maxLineWidth) {
                _desp2.GetComponentInChildren<UILabel>().lineWidth = 494;
                _desp2.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31 * multi, 1);
            }
            else {
                _desp2.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(len * 20f + 20f, 31, 1);
            }
        } else {
            _desp2.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the popup whenever it is disabled, which triggers OnDestroy and removes the
    /// handlers.
    /// </summary>
    void OnDisable() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the handlers added in Awake. lb_Graed and lb_Graed2 are found through _tab2Hero, the
    /// HEROITEMPANEL object whose children Awake used, so the same listeners are removed.
    /// </summary>
    void OnDestroy() {
        UIEventListener.Get(_tab2Hero.transform.Find("lb_Graed2").gameObject).onPress -= OnPressSkill;
        UIEventListener.Get(_tab2Hero.transform.Find("lb_Graed").gameObject).onPress -= OnPressArmy;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnBuyArenaItemEvent -= OnBuyItem;
        UIEventListener.Get(_tab2Hero.transform.Find("HeroInfoBtn").gameObject).onClick -= OnClickEvent; ;
        UIEventListener.Get(_buyBtn).onClick -= OnClickEvent;
    }
}
