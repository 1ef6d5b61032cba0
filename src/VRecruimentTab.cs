/*
 * Drives a hero recruitment screen with three linked areas: a fixed row of active-hero slots (tab
 * 1), a paged, scrollable list of waiting heroes built from a prefab (tab 2), and a detail panel
 * for the selected hero (tab 3). Awake caches child widgets and asks the server for the first page
 * of waiting heroes. Start runs init, which wires clicks and network events and draws tabs 1 and
 * 3. Server replies for list, recruit, fire and slot-add redraw the affected tabs from
 * UserDataManager. Update watches the scroll spring to request further pages. Recruit and dismiss
 * requests go through confirmation popups before anything is sent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;

public class VRecruimentTab : MonoBehaviour
{
	/// <summary>
	/// Child widgets are collected once in Awake; later lookups search these arrays by object name
	/// through CommonUtil.
	/// </summary>
	private UIButton[] _btns;
    private UIImageButton[] _imgBtns;
	private UILabel[] _lbs;
    private UIFilledSprite[] _fillSprites;
    private UIFilledSprite _heroImage;

    /// <summary>
    /// Every VBtnHeroTab under this object. Only those whose name contains "T1HeroSelectBtn" are
    /// copied into _t1HeroBtns, while _t2HeroBtns holds only buttons instantiated at runtime by
    /// SetTab2.
    /// </summary>
    private VBtnHeroTab[] _tabBtns;
    private List<VBtnHeroTab> _t1HeroBtns;
    private List<VBtnHeroTab> _t2HeroBtns;
    private List<VoUdHero> _activeHerosData;
    private List<VoUdHero> _waitHerosData;
    private UIGrid _t2Grid;
    private GameObject _t2ScrollPanel;
    /// <summary>
    /// The hero shown in tab 3; recruit, dismiss, info and tooltip actions all act on it.
    /// </summary>
    private VoUdHero _selectHeroData;

    private string _strHeroCnt;
    
    private UILabel _lbHeroCnt;
    private UILabel _lbAddHeroCnt;

    /// <summary>
    /// Paging state for the waiting list: _pageStartOffset advances by _limitCnt for each extra
    /// page requested, _reqNextPage blocks repeat requests during one scroll bounce, and _ttmpY is
    /// the panel's local y recorded after the list was last rebuilt.
    /// </summary>
    private int _pageStartOffset = 0;
    private int _limitCnt;
    private bool _reqNextPage = false;
    private float _ttmpY = 0.0f;

    private UIImageButton _btnGetHero;
    private UIImageButton _btnOutHero;
    private UIImageButton _btnAddHero;

	/// <summary>
	/// Coin cost of the selected hero; SetTab3 sets it to 0 for heroes that are already recruited.
	/// </summary>
	private int _needCoin;
	private string _strNeedCoinMsg;
	private string _strHeroOutMsg;
	private string _strHeroGetMsg;
	private string _strlb_UI_AddHeroBtn;

    private VoGdPlayerTitle _playerTitle;

    public GameObject SkillDescGO;
    public GameObject SkillDescTextGo;
    public GameObject SkillDescBGGo;

    public GameObject ArmyDescGO;
    public GameObject ArmyDescTextGo;
    public GameObject ArmyDescBGGo;

    /// <summary>
    /// Widest tooltip background allowed; text wider than this wraps at 20 units less.
    /// </summary>
    private float maxLineWidth = 514;

    void Awake()
    {
        this._btns = this.gameObject.GetComponentsInChildren<UIButton>();
        this._lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        this._imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
        this._tabBtns = this.gameObject.GetComponentsInChildren<VBtnHeroTab>();
        this._fillSprites = this.gameObject.GetComponentsInChildren<UIFilledSprite>();

        this._heroImage = Util.CommonUtil.GetInstance().GetFillSprite(this._fillSprites, "RecruitmentHeroImage");
        this._t2Grid = GameObject.Find("T2ScrollButton").GetComponent<UIGrid>();
        this._t2ScrollPanel = GameObject.Find("T2ScrollPanel");

        this._strHeroCnt = GameDataManager.GetInstance().GetLang("UI_GETHERO_MYHERONUMBER");
        this._lbHeroCnt = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_getheroCnt");

        this._strNeedCoinMsg = GameDataManager.GetInstance().GetLang("UI_GETHERO_NEED");
        this._strHeroOutMsg = GameDataManager.GetInstance().GetLang("UI_GETHERO_CONFIRM_DISMISS");
        this._strHeroGetMsg = GameDataManager.GetInstance().GetLang("UI_GETHERO_CONFIRM_RECRUIT");

        this._strlb_UI_AddHeroBtn = GameDataManager.GetInstance().GetLang("UI_AddHeroBtn");
        this._lbAddHeroCnt = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_UI_AddHeroBtn");

        //Request Page
        this._pageStartOffset = 0;
        this._limitCnt = 6;
        this._reqNextPage = false;
        SMSendManager.GetInstance().SendHero.CsHeroList(0, this._pageStartOffset, this._limitCnt);

        // Holding the skill or army label shows a tooltip, and releasing it hides it; both
        // tooltips start hidden.
        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroSkillType").gameObject).onPress += OnPressSkill;
        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroArmyType").gameObject).onPress += OnPressArmy;
        SkillDescGO.SetActive(false);
        ArmyDescGO.SetActive(false);
    }

    /// <summary>
    /// With _limitCnt 6, successive calls move the offset 0, 6, 12 and so on.
    /// </summary>
    void SetNextPageOffset()
    {
        this._pageStartOffset = this._pageStartOffset + this._limitCnt;
    }

    /// <summary>
    /// Runs from Start. It requires at least one active hero, because the first active hero becomes
    /// the initial selection.
    /// </summary>
    void init()
    {
        this._playerTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());

        this._t1HeroBtns = new List<VBtnHeroTab>();
        this._t2HeroBtns = new List<VBtnHeroTab>();

        for (int i = 0; i < this._tabBtns.Length; i++)
        {
            // Slot buttons are recognised by name, and OnClickEvent routes clicks by the same name
            // fragments.
            if (this._tabBtns[i].name.Contains("T1HeroSelectBtn"))
            {
                this._t1HeroBtns.Add(this._tabBtns[i]);
            }

            // Every tab button, including any that are not tab-1 slots, reports clicks to
            // OnClickEvent.
            UIEventListener.Get(this._tabBtns[i].gameObject).onClick += this.OnClickEvent;
        }

        for (int i = 0; i < this._btns.Length; i++)
        {
            UIEventListener.Get(this._btns[i].gameObject).onClick += this.OnClickEvent;
        }

        this._btnGetHero = Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "GetHeroBtn");
        this._btnOutHero = Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "OutHeroBtn");

        UIEventListener.Get(this._btnGetHero.gameObject).onClick += this.OnClickEvent;
        UIEventListener.Get(this._btnOutHero.gameObject).onClick += this.OnClickEvent;
        NetworkEventDispatcher.GetInstance().ScAddTrainingSlotEvent += this.ScAddTrainingSlotEvent;
        this._btnAddHero = Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "AddHeroBtn");
        // The add-slot button may be absent from the layout, so it is only wired when found.
        if (this._btnAddHero != null)
        {
            UIEventListener.Get(this._btnAddHero.gameObject).onClick += this.OnClickEvent;
        }

        this._activeHerosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        this._selectHeroData = this._activeHerosData[0];

        // These server events are removed again in OnDestroy.
        NetworkEventDispatcher.GetInstance().ScHeroListEvent += this.OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScHeroRecruitEvent += this.OnScHeroRecruitEvent;
        NetworkEventDispatcher.GetInstance().ScHeroFireEvent += this.OnScHeroFireEvent;

        this.SetTab1();
        this.SetTab3();
    }

    void ScAddTrainingSlotEvent()
    {
        this.SetTab1();
    }

    /// <summary>
    /// After a recruit, the active and waiting lists have both changed, so every tab is redrawn and
    /// the selection goes back to the first active hero.
    /// </summary>
    void OnScHeroRecruitEvent()
    {
        this._activeHerosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        this._selectHeroData = this._activeHerosData[0];

        this.SetTab1();
        this.SetTab2();
        this.SetTab3();
    }

    /// <summary>
    /// Same refresh as after a recruit; the dismiss button only confirms while more than one hero
    /// is active, so an active hero remains to select here.
    /// </summary>
    void OnScHeroFireEvent()
    {
        this._activeHerosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        this._selectHeroData = this._activeHerosData[0];

        this.SetTab1();
        this.SetTab2();
        this.SetTab3();
    }

    void OnScHeroListEvent()
    {
        this.SetTab2();
    }

    void Start()
    {
        this.init();
        GameDataManager.GetInstance().SetLang(this._lbs);
    }

    /// <summary>
    /// Loads the next page when the list is pulled past its end. A request is made only when the
    /// panel has risen above the y recorded at the last rebuild, while the spring is running and
    /// targeting a lower y than the current one, and no request is pending from this bounce.
    /// Example: 6 heroes loaded and WaittingHeroCnt 10 moves the offset to 6 and asks for 6 more.
    /// With 6 of 6 loaded, nothing is sent, but the flag is still set.
    /// </summary>
    void Update()
    {
        if (this._t2ScrollPanel.GetComponent<SpringPanel>() != null)
        {
            var tmpY = this._t2ScrollPanel.GetComponent<SpringPanel>().target.y;
            var flg = this._t2ScrollPanel.GetComponent<SpringPanel>().enabled;

            if (this._ttmpY < this._t2ScrollPanel.transform.localPosition.y)
            {
                if (tmpY < this._t2ScrollPanel.transform.localPosition.y && this._reqNextPage == false && flg == true)
                {
                    this._reqNextPage = true;

                    if (UserDataManager.GetInstance().Hero.WaittingHeroCnt > this._waitHerosData.Count)
                    {
                        this.SetNextPageOffset();
                        SMSendManager.GetInstance().SendHero.CsHeroList(0, this._pageStartOffset, this._limitCnt);
                    }
                }
            }

            // The flag clears once the spring stops, so the next pull can request again.
            if (this._reqNextPage == true && flg == false)
            {
                this._reqNextPage = false;
            }
        }
    }

    /// <summary>
    /// Resets isChecked on every visible button in the list and shows or hides its check sprite and
    /// controlled target. OnClickEvent calls it with true for the list the click came from and
    /// false for the other, so only that list shows selection marks.
    /// </summary>
    void EnableSelectCheckBox(List<VBtnHeroTab> list, bool flg)
    {
        foreach (VBtnHeroTab vbtn in list)
        {
            if (vbtn.gameObject.activeSelf == false) continue;

            vbtn.GetComponent<UICheckbox>().isChecked = false;
            vbtn.GetComponent<UICheckbox>().checkSprite.gameObject.SetActive(flg);
            vbtn.GetComponent<UICheckboxControlledComponent>().target.gameObject.SetActive(flg);
        }
    }

    /// <summary>
    /// Fills the fixed slots in order from the active hero list: slot i shows hero i, and unused
    /// slots are cleared and hidden. Example: 3 active heroes and 5 slots leaves slots 3 and 4
    /// inactive.
    /// </summary>
    void SetTab1()
    {
        for (int i = 0; i < this._t1HeroBtns.Count; i++)
        {
            VBtnHeroTab tmp = this._t1HeroBtns[i].GetComponent<VBtnHeroTab>();
            tmp.UserHeroData = null;
            tmp.GameHeroData = null;
            tmp.SetHeroName(string.Empty);

            if (this._activeHerosData.Count > i)
            {
                // When the first active hero is the selection, its checkbox is drawn as checked.
                if (i == 0 && this._selectHeroData == this._activeHerosData[i])
                {
                    this._selectHeroData = this._activeHerosData[i];

                    this._t1HeroBtns[i].GetComponent<UICheckbox>().isChecked = true;
                    this._t1HeroBtns[i].GetComponent<UICheckbox>().checkSprite.gameObject.SetActive(true);
                    this._t1HeroBtns[i].GetComponent<UICheckboxControlledComponent>().target.gameObject.SetActive(true);
                }

                // Static hero data is looked up by the hero's id to get its localised name.
                VoGdHero gameHeroData = GameDataManager.GetInstance().GetHeroData(this._activeHerosData[i].EHeroID);

                tmp.UserHeroData = this._activeHerosData[i];
                tmp.GameHeroData = gameHeroData;
                tmp.SetHeroName(GameDataManager.GetInstance().GetLang(gameHeroData.Name));

                tmp.gameObject.SetActive(true);
            }
            else
            {
                tmp.gameObject.SetActive(false);
            }
        }

        // Shows active count against capacity, where capacity is the title's HeroCount plus the
        // player's extra recruit count. Example: 3 active, HeroCount 5 and extra 2 passes "3" and
        // "7" to the template.
        this._lbHeroCnt.text = Util.CommonUtil.GetInstance().ConvTagMsg(this._strHeroCnt, this._activeHerosData.Count + string.Empty, (this._playerTitle.HeroCount + UserDataManager.GetInstance().Player.GetMaxRecruitHeroCount()) + string.Empty);
        
        VoGdVIP vipCurData = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
        int vipCurLevel = UserDataManager.GetInstance().Player.GetMaxRecruitHeroCount();
        // The add-slot label gets the player's current extra recruit count and the AddRecruitCount
        // of the player's VIP level.
        this._lbAddHeroCnt.text = Util.CommonUtil.GetInstance().ConvTagMsg(this._strlb_UI_AddHeroBtn, vipCurLevel, vipCurData.AddRecruitCount);
    }

    void RemoveTab2Btn()
    {
        if (this._t2HeroBtns == null && this._t2HeroBtns.Count == 0) return;

        // Each runtime button is unhooked from OnClickEvent before it is destroyed, and the list
        // is then emptied for SetTab2 to refill.
        for (int i = 0; i < this._t2HeroBtns.Count; i++)
        {
            UIEventListener.Get(this._t2HeroBtns[i].gameObject).onClick -= this.OnClickEvent;
            UnityEngine.Object.Destroy(this._t2HeroBtns[i].gameObject);
        }
        this._t2HeroBtns.Clear();
    }

    /// <summary>
    /// Rebuilds tab 2 from scratch from every waiting hero UserDataManager currently holds, not
    /// just the page that arrived. With no waiting heroes the grid is only flagged for
    /// repositioning and left empty.
    /// </summary>
    void SetTab2()
    {
        this.RemoveTab2Btn();

        this._waitHerosData = UserDataManager.GetInstance().Hero.GetAllWaittingHeros();
        this._t2Grid.repositionNow = true;

        if (this._waitHerosData.Count == 0)
        {
            return;
        }

        for (int i = 0; i < this._waitHerosData.Count; i++)
        {
            // One prefab instance per waiting hero, parented to the grid at unit scale. The grid
            // sets its final position when Reposition runs.
            GameObject obj = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/Popup/LargePopup/buttons/T2HeroSelectBtn1")) as GameObject;
            obj.transform.parent = this._t2Grid.transform;
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            obj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
            // Setting the scroll panel as the radio root makes these checkboxes act as one group.
            obj.GetComponent<UICheckbox>().radioButtonRoot = this._t2ScrollPanel.transform;
            // The name prefix is what OnClickEvent tests to treat this as a tab-2 selection; the
            // index starts at 1.
            obj.name = "T2HeroSelectBtn" + (i + 1);

            this._t2HeroBtns.Add(obj.GetComponent<VBtnHeroTab>());
            UIEventListener.Get(obj).onClick += this.OnClickEvent;

            VoGdHero gameHeroData = GameDataManager.GetInstance().GetHeroData(this._waitHerosData[i].EHeroID);
            this._t2HeroBtns[i].UserHeroData = this._waitHerosData[i];
            this._t2HeroBtns[i].GameHeroData = gameHeroData;
            this._t2HeroBtns[i].SetHeroName(GameDataManager.GetInstance().GetLang(gameHeroData.Name));
        }

        this._t2Grid.repositionNow = true;
        this._t2Grid.Reposition();
        // Records the list position after layout as the baseline Update compares against when
        // deciding to fetch more.
        this._ttmpY = this._t2ScrollPanel.transform.localPosition.y;
    }

    /// <summary>
    /// Draws the detail panel for _selectHeroData. Stats come from the user hero record, and names,
    /// soldier type, skill, image and cost come from the static data for its hero id.
    /// </summary>
    void SetTab3()
    {
        VoGdHero gameHeroData = GameDataManager.GetInstance().GetHeroData(this._selectHeroData.EHeroID);

        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroATK").text = this._selectHeroData.GetTotalLeadership(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroINT").text = this._selectHeroData.GetTotalIntellect(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroMAG").text = this._selectHeroData.GetTotalBrave(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroSoldier").text = Util.CommonUtil.GetInstance().ConvNumToStr(this._selectHeroData.SoldierCount);
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroSoldierMax").text = this._selectHeroData.GetMaxSoldierCount(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroLevel").text = string.Empty + this._selectHeroData.Level;
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(this._selectHeroData.ESoldierTitleID).Name);

        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroName").text = GameDataManager.GetInstance().GetLang(gameHeroData.Name);

        // Level 1 shows raw Exp. Higher levels subtract GetTotalExp for the previous level, so the
        // value is progress inside the current level. Example: level 3, Exp 650 and GetTotalExp(2)
        // 500 shows 150 against GetHeroExpData(3).Exp.
        if (this._selectHeroData.Level == 1)
        {
            Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(this._selectHeroData.Exp);
        }
        else
        {
            int befLevelExp = GameDataManager.GetInstance().GetTotalExp(this._selectHeroData.Level - 1);
            Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(this._selectHeroData.Exp - befLevelExp);
        }
        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroNeedPerMax").text = Util.CommonUtil.GetInstance().ConvNumToStr(GameDataManager.GetInstance().GetHeroExpData(this._selectHeroData.Level).Exp);

        Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(gameHeroData.ESoldierID).Name);

        VoGdSkill skillGameData = GameDataManager.GetInstance().GetSkillData(gameHeroData.ESkillID);
        // A hero with no skill data keeps whatever skill text the label already had.
        if (skillGameData != null)
        {
            Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroSkillType").text = GameDataManager.GetInstance().GetLang(skillGameData.Name);
        }

        this._heroImage.spriteName = gameHeroData.ImageName;

        // Picks the decoration frame from AwakeningLevel: 0 or below uses decobg01, 1 uses
        // decobg02, and 2 or more uses decobg03.
        if (gameHeroData.AwakeningLevel == 1)
        {
            Util.CommonUtil.GetInstance().GetFillSprite(this._fillSprites, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg02";
        }
        else if (gameHeroData.AwakeningLevel > 1)
        {
            Util.CommonUtil.GetInstance().GetFillSprite(this._fillSprites, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg03";
        }
        else
        {
            Util.CommonUtil.GetInstance().GetFillSprite(this._fillSprites, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg01";
        }

		// The cost and its label are cleared first, so a recruited hero shows no cost and a later
		// confirmation cannot reuse a previous hero's price.
		this._needCoin = 0;
		Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_gethero_need_point").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_btn_RecruitmentSelectHeroName").text = GameDataManager.GetInstance().GetLang(gameHeroData.Name);

        // A recruited hero gets the dismiss button. Otherwise the cost is shown and the recruit
        // button appears in its place.
        if (this._selectHeroData.IsRecruit > 0)
        {
            this._btnOutHero.gameObject.SetActive(true);
            this._btnGetHero.gameObject.SetActive(false);
        }
        else
        {
            this._needCoin = gameHeroData.NeedCoin;
            Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_gethero_need_point").text = Util.CommonUtil.GetInstance().ConvTagMsg(this._strNeedCoinMsg, Util.CommonUtil.GetInstance().ConvNumToStr(this._needCoin));

            this._btnOutHero.gameObject.SetActive(false);
            this._btnGetHero.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the skill description while pressed, for skills with ESkillTypeID 1 only. The text key
    /// is the skill name plus "_DESP". The label is measured unwrapped first, then the background
    /// is sized to it.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress)
    {
        if (bPress)
        {
            VoGdHero gameHeroData = GameDataManager.GetInstance().GetHeroData(this._selectHeroData.EHeroID);
            VoGdSkill skillGameData = GameDataManager.GetInstance().GetSkillData(gameHeroData.ESkillID);
            if (skillGameData != null)
            {
                int skillType = skillGameData.ESkillTypeID;

                if (skillType == 1)
                {
                    string name = skillGameData.Name + "_DESP";
                    string desc = GameDataManager.GetInstance().GetLang(name);

                    SkillDescGO.SetActive(true);

                    SkillDescTextGo.GetComponent<UILabel>().lineWidth = 0;
                    SkillDescTextGo.GetComponent<UILabel>().text = desc;
                    float labelWidth = SkillDescTextGo.GetComponent<UILabel>().relativeSize.x;

                    // Width estimate is labelWidth × 20 + 20. Example: labelWidth 10 gives 220,
                    // which fits, so the background is 220 by 31. labelWidth 30 gives 620, so
                    // lineCount is ceil(620 / 514) = 2, text wraps at 494 and the background is
                    // 494 by 62.
                    int lineCount = Mathf.CeilToInt((labelWidth * 20 + 20) / maxLineWidth);
                    if ((labelWidth * 20 + 20) > maxLineWidth)
                    {
                        SkillDescTextGo.GetComponent<UILabel>().lineWidth = (int)maxLineWidth - 20;
                        SkillDescBGGo.transform.localScale = new Vector3(maxLineWidth - 20, lineCount * 31, 1);
                    }
                    else
                    {
                        SkillDescBGGo.transform.localScale = new Vector3((labelWidth * 20 + 20), 31, 1);
                    }
                }
            }
        }
        else
        {
            SkillDescGO.SetActive(false);
        }
    }

    /// <summary>
    /// Same tooltip sizing as OnPressSkill, applied to the soldier type's "_DESP" text, with no
    /// type filter.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress)
    {
        if (bPress)
        {
            VoGdHero gameHeroData = GameDataManager.GetInstance().GetHeroData(this._selectHeroData.EHeroID);
            ArmyDescGO.SetActive(true);
            ArmyDescTextGo.GetComponent<UILabel>().lineWidth = 0;
            string armyName = GameDataManager.GetInstance().GetSolderData(gameHeroData.ESoldierID).Name;
            string name = armyName + "_DESP";
            string desc = GameDataManager.GetInstance().GetLang(name);

            ArmyDescTextGo.GetComponent<UILabel>().text = desc;
            float labelWidth = ArmyDescTextGo.GetComponent<UILabel>().relativeSize.x;

            int lineCount = Mathf.CeilToInt((labelWidth * 20 + 20) / maxLineWidth);
            if ((labelWidth * 20 + 20) > maxLineWidth)
            {
                ArmyDescTextGo.GetComponent<UILabel>().lineWidth = (int)maxLineWidth - 20;
                ArmyDescBGGo.transform.localScale = new Vector3(maxLineWidth - 20, lineCount * 31, 1);
            }
            else
            {
                ArmyDescBGGo.transform.localScale = new Vector3((labelWidth * 20 + 20), 31, 1);
            }
        }
        else
        {
            ArmyDescGO.SetActive(false);
        }
    }

    /// <summary>
    /// Single handler for every button. Tab-1 and tab-2 clicks match on name fragments and reselect
    /// the hero, while action buttons match exact names. The click sound plays for all of them.
    /// </summary>
    void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // The clicked button carries its hero record, so selection needs no index lookup.
        if (go.name.Contains("T1HeroSelectBtn") || go.name.Contains("T2HeroSelectBtn"))
        {
            this._selectHeroData = go.GetComponent<VBtnHeroTab>().UserHeroData;
            this.SetTab3();
        }

        if (go.name.Contains("T1HeroSelectBtn"))
        {
            this.EnableSelectCheckBox(this._t2HeroBtns, false);
            this.EnableSelectCheckBox(this._t1HeroBtns, true);
        }

        if (go.name.Contains("T2HeroSelectBtn"))
        {
            this.EnableSelectCheckBox(this._t1HeroBtns, false);
            this.EnableSelectCheckBox(this._t2HeroBtns, true);
        }

		// Recruiting is offered only while the active count is below the same capacity shown in
		// tab 1. Otherwise an error popup appears and nothing is sent.
		if (go.name == "GetHeroBtn")
		{
			string msgStr;
            int heroMaxCnt = this._playerTitle.HeroCount + UserDataManager.GetInstance().Player.GetMaxRecruitHeroCount();
            if (heroMaxCnt > this._activeHerosData.Count)
            {
                msgStr = Util.CommonUtil.GetInstance().ConvTagMsg(this._strHeroGetMsg, this._needCoin + string.Empty);
                // Coins are checked only after the player confirms, in HeroGetCallbackFunc.
                PopupEventDispatcher.OnClickOK okHandler = () =>
                {
                    this.HeroGetCallbackFunc();
                };
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, msgStr, string.Empty, okHandler);
            }
            else
            {
                msgStr = GameDataManager.GetInstance().GetLang("ERROR_170006");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msgStr);
            }
		}

		if (go.name == "OutHeroBtn")
		{
            string msgStr;
            // Dismissing is refused when only one hero is active. The confirmation names the hero
            // using the label text SetTab3 wrote.
            if (this._activeHerosData.Count > 1)
            {
                string name = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroName").text;
                msgStr = Util.CommonUtil.GetInstance().ConvTagMsg(this._strHeroOutMsg, name);
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, msgStr, string.Empty, HeroOutCallbackFunc);
            }
            else
            {
                msgStr = GameDataManager.GetInstance().GetLang("ERROR_170204");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msgStr);
            }
		}

        if (go.name == "HeroInfoBtn")
        {
            // The description field is a language key and is translated before it is shown.
            string desc = GameDataManager.GetInstance().GetHeroData(this._selectHeroData.EHeroID).Desc;
			string text = GameDataManager.GetInstance().GetLang(desc);
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(text, true);
        }

        if (go.name == "AddHeroBtn")
        {
            // Adding a slot is left entirely to Check; the label refreshes when
            // ScAddTrainingSlotEvent calls SetTab1.
            Check.GetInstance().CheckHeroCountAdd();
        }
    }

    /// <summary>
    /// Runs only from the dismiss confirmation. The screen refreshes when the server raises
    /// ScHeroFireEvent.
    /// </summary>
    void HeroOutCallbackFunc()
    {
        SMSendManager.GetInstance().RequestHeroFire(this._selectHeroData.OwnerHeroID);
    }

    /// <summary>
    /// Sends the recruit request only if the player's coins exceed the cost; otherwise an error
    /// popup appears. The redraw waits for ScHeroRecruitEvent.
    /// </summary>
    void HeroGetCallbackFunc()
    {
        if (UserDataManager.GetInstance().Player.GetCoin() > this._needCoin)
        {
            SMSendManager.GetInstance().SendHero.CsHeroRecruit(this._selectHeroData.OwnerHeroID);
        }
        else
        {
            string msgStr = GameDataManager.GetInstance().GetLang("ERROR_110001");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msgStr);
        }
    }

    /// <summary>
    /// Disabling the screen destroys it, which runs OnDestroy. A hidden tab is therefore never
    /// reused and must be created again.
    /// </summary>
    void OnDisable()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Removes this component's handlers from the long-lived dispatcher so server events no longer
    /// reach a destroyed object, then drops cached references.
    /// </summary>
    void OnDestroy()
    {
        NetworkEventDispatcher.GetInstance().ScHeroRecruitEvent -= OnScHeroRecruitEvent;
        NetworkEventDispatcher.GetInstance().ScHeroFireEvent -= OnScHeroFireEvent;
        NetworkEventDispatcher.GetInstance().ScHeroListEvent -= OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScAddTrainingSlotEvent -= ScAddTrainingSlotEvent;

        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(this._lbs, "lb_RecruitmentSelectHeroSkillType").gameObject).onPress -= OnPressSkill;

        this._btns = null;
        this._imgBtns = null;
        this._lbs = null;
        this._fillSprites = null;
        this._heroImage = null;
        this._tabBtns = null;
        this._t1HeroBtns = null;
        this._t2HeroBtns = null;
        this._activeHerosData = null;
        this._waitHerosData = null;
        this._t2Grid = null;
        this._t2ScrollPanel = null;
        this._selectHeroData = null;

        this._lbHeroCnt = null;

        this._btnGetHero = null;
        this._btnOutHero = null;
		
        this._playerTitle = null;

        this.SkillDescGO = null;
        this.SkillDescTextGo = null;
        this.SkillDescBGGo = null;

        this.ArmyDescGO = null;
        this.ArmyDescBGGo = null;
        this.ArmyDescTextGo = null;
    }
}
