/*
 * Runs an arena settings screen with hero buttons, colosseum item slots and three switchable tab
 * panels. Awake localizes the static labels, hooks the tab buttons and dispatcher events, and asks
 * the server for colosseum hero info. When the dispatcher reports that info, heroInfo builds the
 * hero and item buttons from the user data, which then opens tab 2. Clicks on heroes, items and
 * tabs update the current hero and tab and pass them on through ArenaEventDispatcher. OnDestroy
 * undoes the listeners and destroys the created buttons, and disabling the object destroys it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.UserData.vo;

public class ArenaSetting : MonoBehaviour {

    /// <summary>
    /// Panels for tab indices 2, 3 and 4; the Tap1 panel with the hero and item lists is never
    /// toggled here.
    /// </summary>
    GameObject _tab2;
    GameObject _tab3;
    GameObject _tab4;

    GameObject _tbtn1;
    GameObject _tbtn2;
    GameObject _tbtn3;

    /// <summary>
    /// Parallel to _heroList and _itemList: the button at index i shows the data at the same index.
    /// </summary>
    GameObject[] _heroGO;
    GameObject[] _itemGO;

    VoUdHero[] _heroList;
    VoUdColosseumItem[] _itemList;

    /// <summary>
    /// 0 until the first TabChange, then 2, 3 or 4.
    /// </summary>
    int _curTab = 0;
    /// <summary>
    /// Holds an EHeroID, not a list index; 0 when there are no active heroes.
    /// </summary>
    int _curHero = 0;

    UILabel[] _lbs;

    void Awake()
    {
        // The handlers are attached before the request is sent, so a reply raised through the
        // dispatcher reaches heroInfo.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingInfoEvent += heroInfo;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItem += ResetItem;
        SMSendManager.GetInstance().RequestColosseumHeroInfo();

        _tab2 = transform.Find("Tap2").gameObject;
        _tab3 = transform.Find("Tap3").gameObject;
        _tab4 = transform.Find("Tap4").gameObject;

        _tbtn1 = transform.Find("TapBtn/ARENATabbtn1").gameObject;
        _tbtn2 = transform.Find("TapBtn/ARENATabbtn2").gameObject;
        _tbtn3 = transform.Find("TapBtn/ARENATabbtn3").gameObject;

        _tbtn1.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_SETTINGTAP1") ;
        _tbtn2.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_SETTINGTAP2") ;
        _tbtn3.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_SETTINGTAP3") ;

        SetLabels();

        UIEventListener.Get(_tbtn1).onClick += OnClickEvent;
        UIEventListener.Get(_tbtn2).onClick += OnClickEvent;
        UIEventListener.Get(_tbtn3).onClick += OnClickEvent;

        // The title label's GameObject name doubles as its language key.
        transform.Find("Tap1/UI_BILLBOARD_DISPLAY_CONTEXT_HERO_TITLE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(transform.Find("Tap1/UI_BILLBOARD_DISPLAY_CONTEXT_HERO_TITLE").GetComponent<UILabel>().name);

        // Captures every UILabel under this object at this point, including those set above, and
        // passes them to SetLang.
        _lbs = this.GetComponentsInChildren<UILabel>();
        GameDataManager.GetInstance().SetLang(_lbs);
    }

    void SetLabels()
    {
        _tab2.transform.Find("Button/SlotBackBtn/ArenaSetting_label1").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("ArenaSetting_label1");

        _tab3.transform.Find("LabelSystem/ArenaSetting_label2").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("ArenaSetting_label2");
        _tab3.transform.Find("LabelSystem/ArenaSetting_label3").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("ArenaSetting_label3");

        _tab4.transform.Find("Button/GoldChangeBtn/ArenaSetting_label4").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("ArenaSetting_label4");
        _tab4.transform.Find("Button/NomalChangeBtn/ArenaSetting_label5").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("ArenaSetting_label5");

        _tab4.transform.Find("ArenaPopup/CloseBtn/UI_MSGBOX_STD_BTN_CANCEL").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("UI_MSGBOX_STD_BTN_CANCEL");
        _tab4.transform.Find("ArenaPopup/OkBtn/UI_MSGBOX_STD_BTN_OK").GetComponent<UILabel>().text =
            GameDataManager.GetInstance().GetLang("UI_MSGBOX_STD_BTN_OK");
    }
    void ResetItem()
    {
        ReLoadItemList();
    }
    void heroInfo()
    {
        // Heroes come first because HeroListInit ends in tabStart, which opens tab 2 before the
        // item slots exist.
        HeroListInit();
        ItemListInit();
    }

    void HeroListInit()
    {
        List<VoUdHero> heros = UserDataManager.GetInstance().Hero.GetAllActiveHeros();

        _heroGO = new GameObject[heros.Count];
        _heroList = new VoUdHero[heros.Count];

        int index = 0;
        foreach (VoUdHero v in heros)
        {
            _heroList[index] = v;
            _heroGO[index] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/HeroSelectBtn"));

            // Parenting each button to Tap1/Button and using that same parent as radioButtonRoot
            // makes all hero buttons one radio group.
            _heroGO[index].transform.parent = transform.Find("Tap1/Button");
            _heroGO[index].transform.localPosition = new Vector3(0, 0, -1);
            _heroGO[index].transform.localScale = new Vector3(0.9f, 0.9f, 1);

            _heroGO[index].GetComponent<UICheckbox>().radioButtonRoot = _heroGO[index].transform.parent;

            // Names are 1-based and OnClickList parses the number back out, so button
            // "HeroSelectBtn3" maps to _heroList[2].
            _heroGO[index].name = "HeroSelectBtn" + (index + 1);

            _heroGO[index].transform.Find("HeroLavel").GetComponent<UILabel>().text = string.Empty;
            _heroGO[index].transform.Find("Sprite (img_UI_lvss_font14)").gameObject.SetActive(false);
            _heroGO[index].transform.Find("HeroImage").GetComponent<UISprite>().spriteName = GameDataManager.GetInstance().GetHeroData(v.EHeroID).ImageName;


            // Awakening level 1 uses decobg02, any higher level uses decobg03, and lower levels
            // keep the prefab's sprite.
            if (GameDataManager.GetInstance().GetHeroData(v.EHeroID).AwakeningLevel == 1)
            {
                _heroGO[index].transform.Find("Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg02";
            }
            else if (GameDataManager.GetInstance().GetHeroData(v.EHeroID).AwakeningLevel > 1)
            {
                _heroGO[index].transform.Find("Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg03";
            }

            _heroGO[index].transform.Find("txtHeroName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( GameDataManager.GetInstance().GetHeroData(v.EHeroID).Name);

            // Only the first hero starts checked, matching tabStart, which picks _heroList[0] as
            // the current hero.
            if (index == 0)
            {
                _heroGO[index].GetComponent<UICheckbox>().startsChecked = true;
            }
            else
            {
                _heroGO[index].GetComponent<UICheckbox>().startsChecked = false;
            }
            index++;
        }
        // The grid is reached through the first button's parent, so it is only reached when at
        // least one hero exists.
        if (_heroGO.Length > 0)
            _heroGO[0].transform.parent.GetComponent<UIGrid>().Reposition();

        for (int i = 0; i < _heroGO.Length; i++)
        {
            UIEventListener.Get(_heroGO[i]).onClick += OnClickList;
        }
        // Called even with no active heroes; tabStart then opens the tabs without a current hero.
        tabStart();
    }

    void tabStart()
    {
        // With heroes whose IDs are 7 and 12 in that order, _curHero becomes 7.
        _curHero = _heroList.Length > 0 ? _heroList[0].EHeroID : 0;
        _curTab = 2;
        TabChange(_curTab);
    }

    /// <summary>
    /// All three panels are hidden first, so an index other than 2, 3 or 4 leaves none shown.
    /// </summary>
    void TabChange(int idx)
    {
        _tab2.SetActive(false);
        _tab3.SetActive(false);
        _tab4.SetActive(false);

        if (idx == 2)
        {
            _tab2.SetActive(true);
        }
        else if (idx == 3)
        {
            _tab3.SetActive(true);
        }
        else if (idx == 4)
        {
            _tab4.SetActive(true);
        }
        // Every tab change, including the first one from tabStart, broadcasts the current hero ID,
        // which may be 0.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabAction(_curHero);
    }

    void ItemListInit()
    {
        List<VoUdColosseumItem> items = UserDataManager.GetInstance().Colosseum._listitems;

        _itemGO = new GameObject[items.Count];
        _itemList = new VoUdColosseumItem[items.Count];

        int index = 0;
        foreach (VoUdColosseumItem v in items)
        {
            _itemList[index] = v;
            _itemGO[index] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ArenaItem"));

            // Same radio setup as the hero buttons, with ItemSlot1 as both parent and group root.
            _itemGO[index].transform.parent = transform.Find("Tap1/ItemPanel/ItemSlot1");
            _itemGO[index].transform.localScale = new Vector3(1, 1, 1);
            _itemGO[index].transform.localPosition = new Vector3(0, 0, -1);


            _itemGO[index].GetComponent<UICheckbox>().radioButtonRoot = _itemGO[index].transform.parent;

            _itemGO[index].name = "ArenaItem" + (index + 1);

            _itemGO[index].transform.Find("lb_itemCnt").GetComponent<UILabel>().text = v.Count.ToString();
            _itemGO[index].transform.Find("spStItem").GetComponent<UISprite>().spriteName = GameDataManager.GetInstance().ArenaItem(v.EColosseumItemID).IconName;
            _itemGO[index].transform.Find("spStItemMask").GetComponent<UISprite>().spriteName = GameDataManager.GetInstance().ArenaItem(v.EColosseumItemID).IconName;
            _itemGO[index].transform.Find("JewImage1").gameObject.SetActive(false);
            _itemGO[index].transform.Find("JewImage2").gameObject.SetActive(false);
            _itemGO[index].transform.Find("JewImage3").gameObject.SetActive(false);
            _itemGO[index].transform.Find("JewImage4").gameObject.SetActive(false);
            index++;
        }

        // The item name and count labels start on the first item even if its count is 0 and
        // ReLoadItemList later hides its slot.
        if (_itemGO.Length > 0)
        {
            _itemGO[0].transform.parent.GetComponent<UIGrid>().Reposition();

            transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().ArenaItem(_itemList[0].EColosseumItemID).Name) ;
            transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text = " x" + _itemList[0].Count;
        }
        for (int i = 0; i < _itemGO.Length; i++)
        {
            UIEventListener.Get(_itemGO[i]).onClick += OnClickList;
        }
        // Hides empty slots right after they are built.
        ReLoadItemList();
    }

    /// <summary>
    /// Reads Count again from the stored _itemList entries, so only items present when ItemListInit
    /// ran get slots; it is also run on OnScColosseumEquipItem.
    /// </summary>
    void ReLoadItemList()
    {

        for (int i = 0; i < _itemList.Length; i++)
        {
            // Each slot is re-enabled before the check, so an item whose count rises above 0 shows
            // again.
            _itemGO[i].SetActive(true);

                _itemGO[i].transform.Find("lb_itemCnt").GetComponent<UILabel>().text = _itemList[i].Count.ToString();
                if (_itemList[i].Count == 0)
                {
                    _itemGO[i].SetActive(false);
                }
        }
        // repositionNow asks the grid to lay out again, now that slots have been shown or hidden.
        transform.Find("Tap1/ItemPanel/ItemSlot1").GetComponent<UIGrid>().repositionNow = true;
    }

    void OnClickList(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        if (go.name.IndexOf("HeroSelectBtn") == 0)
        {
            // "HeroSelectBtn" has 13 characters, so "HeroSelectBtn4" gives 4 and _heroList[3];
            // renaming the buttons breaks this parse.
            int val = int.Parse(go.name.Substring(13));
            _curHero = _heroList[val - 1].EHeroID;
            EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabAction(_curHero);
        }
        else if (go.name.IndexOf("ArenaItem") == 0)
        {
            // "ArenaItem" has 9 characters, so "ArenaItem2" gives 2 and _itemList[1].
            int val = int.Parse(go.name.Substring(9));

            transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().ArenaItem(_itemList[val - 1].EColosseumItemID).Name);
            transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text = " x" + _itemList[val - 1].Count;
            // The labels change on any tab, but the item is only broadcast while tab 2 is open.
            if (_curTab == 2)
            {
                EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingItemAction(_itemList[val - 1].EColosseumItemID);
            }
        }
    }

    void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // Tab buttons 1 to 3 map to tab indices 2 to 4, the numbers in the Tap panel names.
        if (go.name == "ARENATabbtn1")
        {
            _curTab = 2;
            TabChange(_curTab);
        }
        else if (go.name == "ARENATabbtn2")
        {
            _curTab = 3;
            TabChange(_curTab);
        }
        else if (go.name == "ARENATabbtn3")
        {
            _curTab = 4;
            TabChange(_curTab);
        }
    }

    void OnDisable()
    {
        // Disabling the screen destroys it, so hiding it closes it and OnDestroy's cleanup runs.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        _heroList = null;
        _itemList = null;

        // If the screen is destroyed before the server answers, _itemGO and _heroGO are still null
        // here, so the loops skip them.
        for (int i = 0; _itemGO != null && i < _itemGO.Length; i++)
        {
            // Listeners are removed before each button is destroyed.
            UIEventListener.Get(_itemGO[i]).onClick -= OnClickList;
            Destroy(_itemGO[i]);
        }
        _itemGO = null;

        for (int i = 0; _heroGO != null && i < _heroGO.Length; i++)
        {
            UIEventListener.Get(_heroGO[i]).onClick -= OnClickList;
            Destroy(_heroGO[i]);
        }
        _heroGO = null;


        UIEventListener.Get(_tbtn1).onClick -= OnClickEvent;
        UIEventListener.Get(_tbtn2).onClick -= OnClickEvent;
        UIEventListener.Get(_tbtn3).onClick -= OnClickEvent;

        _tbtn1 = null;
        _tbtn2 = null;
        _tbtn3 = null;

        _tab2 = null;
        _tab3 = null;
        _tab4 = null;

        // Unsubscribing keeps the dispatcher instance from calling heroInfo or ResetItem on this
        // destroyed component.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingInfoEvent -= heroInfo;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItem -= ResetItem;
    }
}
