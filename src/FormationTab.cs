/*
 * Drives a formation screen built from NGUI widgets: Awake collects child buttons, labels and
 * sprites, and Start loads the user's active heroes and then calls AddEvent and
 * ScFormationInfoEvent to fill every panel. Three parts are kept in step: SetTab1 lists heroes and
 * check-marks those in the shown formation, SetTab2HeroInfo and SetTab2HeroPosition show the
 * chosen hero and the slot grid, and SetTab3 shows the owned formations. Slot and select clicks
 * send requests through SMSendManager, and the network dispatcher's info, arrange and select
 * events redraw the panels. _isSelectHero links a hero-button click to the next slot click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;

public class FormationTab : MonoBehaviour
{
    /// <summary>
    /// Every UILabel under this object, gathered once in Awake; labels are then found in it by the
    /// name strings used throughout this class.
    /// </summary>
    private UILabel[] _lbs;
    private UIImageButton[] _imgBtns;
    /// <summary>
    /// SetTab1 pairs button i with _herosData[i], so the order of these components decides which
    /// button shows which hero.
    /// </summary>
    private VBtnHeroFormation[] _heroBtns;
    /// <summary>
    /// Slot buttons whose GameObject names end in a slot index; SetTab2HeroPosition matches them by
    /// that name.
    /// </summary>
    private VBtnHeroFormationPosition[] _heroPositionBtn;
    private VBtnFormation[] _formationBtn;
    /// <summary>
    /// Active heroes read once in Start; none of the network events reload this list.
    /// </summary>
    private List<VoUdHero> _herosData;
    /// <summary>
    /// Hero shown in the info panel: the first active hero after Start, then set by clicking a hero
    /// button or an occupied slot.
    /// </summary>
    private VoUdHero _selectHeroData;
    private UISprite[] _sps;
    private UISprite _sprFormationHeroImg;
    /// <summary>
    /// Formation whose slots and texts are shown; ScFormationInfoEvent sets it to the user's
    /// selected formation, and clicking a formation button replaces it locally.
    /// </summary>
    private VoUdBattleFormation _selectBFData;
    private List<VoUdBattleFormation> _userBfList;

    /// <summary>
    /// True from a hero-button click until the next click on a usable slot, which then places that
    /// hero instead of only showing the slot's hero.
    /// </summary>
    private bool _isSelectHero;

    /// <summary>
    /// Level text template read once in Awake and filled with the formation level in SetTab3.
    /// </summary>
    private String lb_UI_FOMATION_LEVEL;

    public GameObject SkillDescGO;
    public GameObject SkillDescTextGo;
    public GameObject SkillDescBGGo;
    public GameObject ArmyDescGO;
    public GameObject ArmyDescTextGo;
    public GameObject ArmyDescBGGo;

    private void Awake()
    {
        // GetComponentsInChildren without includeInactive skips inactive children, so only widgets
        // active when Awake runs end up in these arrays.
        this._heroBtns = gameObject.GetComponentsInChildren<VBtnHeroFormation>();
        this._heroPositionBtn = gameObject.GetComponentsInChildren<VBtnHeroFormationPosition>();
        this._formationBtn = gameObject.GetComponentsInChildren<VBtnFormation>();
        this._imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();

        this._lbs = gameObject.GetComponentsInChildren<UILabel>();
        this._sps = gameObject.GetComponentsInChildren<UISprite>();
        this._sprFormationHeroImg=CommonUtil.GetInstance().GetSprite(this._sps, "FormationHeroImage");

        // Localized texts are applied to the labels before the lookups below read them.
        GameDataManager.GetInstance().SetLang(this._lbs);

        this.lb_UI_FOMATION_LEVEL = GameDataManager.GetInstance().GetLang("UI_FOMATION_LEVEL");


        // Pressing and releasing these two labels shows and hides the description popups, which
        // start hidden.
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(this._lbs, "lb_FormationSelectHeroSkillType").gameObject).onPress += OnPressSkill;
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(this._lbs, "lb_FormationSelectHeroArmyType").gameObject).onPress += OnPressArmy;
        SkillDescGO.SetActive(false);
        ArmyDescGO.SetActive(false);

    }

    private void Start()
    {
        // Runs after Awake, so the widget arrays are filled; with no active heroes _selectHeroData
        // stays null and SetTab2HeroInfo returns early.
        this._herosData=UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        if (this._herosData != null && this._herosData.Count > 0)
        {
            this._selectHeroData = this._herosData[0];
        }

        // All hero and formation buttons start hidden; SetTab1 and SetTab3 reactivate only those
        // given data.
        foreach (VBtnHeroFormation obj in this._heroBtns)
        {
            obj.gameObject.SetActive(false);
        }

        foreach (VBtnFormation btn in this._formationBtn)
        {
            btn.gameObject.SetActive(false);
        }

        // Handlers are wired before the first refresh, which draws from data already held by
        // UserDataManager.
        AddEvent();
        ScFormationInfoEvent();
    }

    private void AddEvent()
    {
        foreach (VBtnFormation btn in this._formationBtn)
        {
            // Every button kind is routed to OnClickEvent, which tells them apart by GameObject
            // name.
            UIEventListener.Get(btn.gameObject).onClick += this.OnClickEvent;
        }


        foreach (VBtnHeroFormation btn in this._heroBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick += this.OnClickEvent;
        }

        foreach (VBtnHeroFormationPosition btn in this._heroPositionBtn)
        {
            // Slot buttons also take a double click, which sends a request to clear that slot.
            UIEventListener.Get(btn.gameObject).onDoubleClick += this.OnDoubleClickEvent;
            UIEventListener.Get(btn.gameObject).onClick += this.OnClickEvent;
        }

        foreach (UIImageButton obj in this._imgBtns)
        {
            UIEventListener.Get(obj.gameObject).onClick += this.OnClickEvent;
        }

        // These three subscriptions are removed again in OnDestroy.
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationInfoEvent += this.ScFormationInfoEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationArrangeEvent += this.ScFormationArrangeEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationSelectEvent += this.ScFormationSelectEvent;
    }

    private void ScFormationInfoEvent()
    {
        // Full refresh: rereads the formation list and selected formation first, because every
        // SetTab method below reads _selectBFData or _userBfList.
        this._userBfList = UserDataManager.GetInstance().BattleFormation.GetBattleFormationList();
        this._selectBFData = UserDataManager.GetInstance().GetSelectedBFormation();

        SetTab1();
        SetTab2HeroInfo();
        SetTab2HeroPosition();
        SetTab3();
    }

    /// <summary>
    /// A select changes which formation is marked and which slots show; the hero list and info
    /// panel are left unchanged.
    /// </summary>
    private void ScFormationSelectEvent()
    {
        SetTab2HeroPosition();
        SetTab3();
    }


    /// <summary>
    /// After an arrange the check marks and slot contents are redrawn and the slot highlight
    /// animations are all stopped.
    /// </summary>
    private void ScFormationArrangeEvent()
    {
        SetTab1();
        SetTab2HeroPosition();
        SetTab2HeroCheckAni(false);
    }

    /// <summary>
    /// Only an occupied slot sends a request, with -1 in place of a hero id for that slot of the
    /// shown formation; the grid changes when the arrange event arrives.
    /// </summary>
    private void OnDoubleClickEvent(GameObject go)
    {
        if (go.GetComponent<VBtnHeroFormationPosition>().UserHeroData != null)
        {
            SMSendManager.GetInstance().SendBattleFormation.CsBattleFormationArrange(_selectBFData.GetOwnerBattleFormationID(), -1, go.GetComponent<VBtnHeroFormationPosition>().SlotIndex);
        }

    }

    /// <summary>
    /// The name checks below are separate ifs, not else-ifs, so every check whose text appears in
    /// the clicked object's name runs.
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

        // Choosing a hero from the list shows it and highlights empty slots; the next usable slot
        // click completes the placement.
        if (go.name.Contains("HeroSelectBtn"))
        {
            _isSelectHero = true;

            this._selectHeroData = go.GetComponent<VBtnHeroFormation>().UserHeroData;

            SetTab2HeroInfo();
            SetTab2HeroCheckAni(true);
        }


        if (go.name.Contains("FormationHeroBtn"))
        {
            // Locked slots ignore clicks, leaving a pending hero pick in place.
            if (go.GetComponent<VBtnHeroFormationPosition>().IsNotUseSlot)
                return;

            // Without a pending hero pick, clicking an occupied slot only shows that hero.
            if (go.GetComponent<VBtnHeroFormationPosition>().UserHeroData != null && !_isSelectHero)
            {
                this._selectHeroData = go.GetComponent<VBtnHeroFormationPosition>().UserHeroData;
                SetTab2HeroInfo();
            }

            if (_isSelectHero)
            {
                // Sends a request when the slot is empty or holds another hero, compared by game
                // hero idx; placing a hero onto the slot it already holds sends nothing and just
                // redraws locally through ScFormationArrangeEvent.
                if (go.GetComponent<VBtnHeroFormationPosition>().IsEmpty || GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID).idx != go.GetComponent<VBtnHeroFormationPosition>().GameHeroData.idx)
                {
                    SMSendManager.GetInstance().SendBattleFormation.CsBattleFormationArrange(_selectBFData.GetOwnerBattleFormationID(), _selectHeroData.OwnerHeroID, go.GetComponent<VBtnHeroFormationPosition>().SlotIndex);

                }else
                {
                    ScFormationArrangeEvent();
                }
                // Cleared in both cases, so later slot clicks go back to only viewing heroes.
                _isSelectHero = false;

            }

        }

        if (go.name.Contains("FormationBtn"))
        {
            // Switching formation here only changes the local display; the server is told only
            // when FormationSelectBtn is clicked.
            this._selectBFData = go.GetComponent<VBtnFormation>().UserFormationData;


            // Each slot is reset with InitBtn before SetTab2HeroPosition fills the grid from the
            // new formation.
            foreach (VBtnHeroFormationPosition btn in this._heroPositionBtn)
            {
                btn.InitBtn();
            }

            SetTab1();
            SetTab2HeroPosition();
            SetTab3();

        }

        // Exact name match, unlike the substring checks above.
        if (go.name == "FormationSelectBtn")
        {
            SMSendManager.GetInstance().SendBattleFormation.CsBattleFormationSelect(_selectBFData.GetOwnerBattleFormationID());
        }

    }

    private void Update()
    {

    }


    private void SetTab1()
    {

        // Returns when no hero list was loaded; an empty list leaves all hero buttons hidden.
        if (this._herosData == null)
            return;

        

        // selectHeroCount stays 0 when the formation lists no heroes, so no check marks are set.
        int selectHeroCount = 0;
        if (_selectBFData.ListHero != null && _selectBFData.ListHero.Count > 0)
            selectHeroCount = _selectBFData.ListHero.Count;

        // Needs at least as many hero buttons as active heroes, since button i is indexed for hero
        // i.
        for (int i = 0; i < this._herosData.Count; i++)
        {
            (this._heroBtns[i]).gameObject.SetActive(true);

            this._heroBtns[i].SetVCheckMark(false);

            // Linear search of the formation's hero ids; a match marks the hero as placed in the
            // shown formation.
            for (int j = 0; j < selectHeroCount; j++)
            {
                if (_selectBFData.ListHero[j] == this._herosData[i].OwnerHeroID)
                {
                    this._heroBtns[i].SetVCheckMark(true);
                    break;
                }
            }

            this._heroBtns[i].UserHeroData = this._herosData[i];

            VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(this._herosData[i].EHeroID);
            this._heroBtns[i].GameHeroData = heroData;

            this._heroBtns[i].SetHeroName(GameDataManager.GetInstance().GetLang(heroData.Name));
        }
    }

    private void SetTab2HeroInfo()
    {
        // Nothing is drawn without a selected hero, e.g. when the user has no active heroes.
        if (_selectHeroData == null)
            return;

        VoGdHero herosData = GameDataManager.GetInstance().GetHeroData((_selectHeroData.EHeroID));

        // The army level label comes from the user hero's soldier title id, while the army type
        // label below comes from the game hero's soldier id.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(_selectHeroData.ESoldierTitleID).Name);

        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(herosData.ESoldierID).Name);

        // ATK, INT and MAG labels show the leadership, intellect and brave totals, each queried
        // with false.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroATK").text = _selectHeroData.GetTotalLeadership(false).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroINT").text = _selectHeroData.GetTotalIntellect(false).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroMAG").text = _selectHeroData.GetTotalBrave(false).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroLevel").text = _selectHeroData.Level + "";
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroName").text = GameDataManager.GetInstance().GetLang(herosData.Name);

        VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(herosData.ESkillID);

        // A hero without skill data gets an empty skill label.
        if (skillData != null)
        {
            int ESkillTypeId=skillData.ESkillTypeID;

            CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").text = GameDataManager.GetInstance().GetLang(skillData.Name);
        }
        else
        {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").text = string.Empty;
        }
        


        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSoldier").text = CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.SoldierCount);

        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSoldierMax").text = _selectHeroData.GetMaxSoldierCount(false) + "";
        this._sprFormationHeroImg.spriteName = herosData.ImageName;

        // Frame by awakening level: 1 uses decobg02, above 1 uses decobg03, and 0 or below uses
        // decobg01.
        if(herosData.AwakeningLevel == 1)
        {
            CommonUtil.GetInstance().GetSprite(this._sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg02";
        }
        else if(herosData.AwakeningLevel > 1)
        {
            CommonUtil.GetInstance().GetSprite(this._sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg03";
        }
        else
        {
            CommonUtil.GetInstance().GetSprite(this._sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg01";
        }
    }
    /// <summary>
    /// Only skills of type id 1 open a popup, whose text key is the skill name key plus _DESP;
    /// release hides it.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
            VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(heroData.ESkillID);

            if (skillData != null &&  skillData.ESkillTypeID == 1)
            {
                string desc = GameDataManager.GetInstance().GetLang(skillData.Name+"_DESP");
                
                SkillDescGO.SetActive(true);
                SkillDescTextGo.GetComponent<UILabel>().text = desc;
                float realWidth = SkillDescTextGo.GetComponent<UILabel>().relativeSize.x;
                // Background width follows the label's relative width: a relative width of 5 gives
                // 5 * 20 + 20 = 120, with height fixed at 31.
                SkillDescBGGo.transform.localScale = new Vector3(realWidth* 20 + 20, 31, 1);

                
            }
        }
        else
        {
            // Release hides the popup even if the press did not show one.
            SkillDescGO.SetActive(false);
        }
    }
    /// <summary>
    /// Unlike the skill popup, this one opens on every press, using the soldier name key plus _DESP
    /// and the same width formula.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero herosData = GameDataManager.GetInstance().GetHeroData((_selectHeroData.EHeroID));
            ArmyDescGO.SetActive(true);

            string name_key = GameDataManager.GetInstance().GetSolderData(herosData.ESoldierID).Name;

            string desc = GameDataManager.GetInstance().GetLang(name_key+"_DESP");
            ArmyDescTextGo.GetComponent<UILabel>().text = desc;
            float realWidth = ArmyDescTextGo.GetComponent<UILabel>().relativeSize.x;
            ArmyDescBGGo.transform.localScale = new Vector3(realWidth * 20 + 20, 31, 1);


        }
        else
        {
            ArmyDescGO.SetActive(false);
        }

    }

    /// <summary>
    /// Maps the formation's five open slot indices onto buttons named FormationHeroBtn plus that
    /// index. Slot k is usable once the formation level reaches ResearchLevelk and then shows hero
    /// position k-1. E.g. OpenSlotIndex2 = 7, ResearchLevel2 = 3, level 2: FormationHeroBtn7 gets
    /// SlotIndex 7 but is locked.
    /// </summary>
    private void SetTab2HeroPosition()
    {

        VoGdBattleFormaion battleFormationdata = GameDataManager.GetInstance().GetBattleFormationData(this._selectBFData.GetEBattleFormationID());
        int formationLevel = this._selectBFData.GetLevel();

        string name="FormationHeroBtn";

        for (int i = 0; i < this._heroPositionBtn.Length; i++)
        {
            if ((name + battleFormationdata.OpenSlotIndex1) == this._heroPositionBtn[i].name)
            {
                this._heroPositionBtn[i].SlotIndex = battleFormationdata.OpenSlotIndex1;

                if (formationLevel >= battleFormationdata.ResearchLevel1)
                {
                    // Hero ids are doubles; 0 or below means the position holds no hero.
                    double heroId = _selectBFData.GetOwnerHeroID(0);
                    if (heroId <= 0)
                    {
                        this._heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        this._heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(heroId);
                        this._heroPositionBtn[i].UseSlot();
                    }


                }
                else
                {
                    this._heroPositionBtn[i].NotUseSlot();
                }
            }
            else if ((name + battleFormationdata.OpenSlotIndex2) == this._heroPositionBtn[i].name)
            {
                this._heroPositionBtn[i].SlotIndex = battleFormationdata.OpenSlotIndex2;

                if (formationLevel >= battleFormationdata.ResearchLevel2)
                {
                  
                    double heroId = _selectBFData.GetOwnerHeroID(1);
                    if (heroId <= 0)
                    {
                        this._heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        this._heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(heroId);
                        this._heroPositionBtn[i].UseSlot();
                    }
                    
                }
                else
                {
                    this._heroPositionBtn[i].NotUseSlot();
                }
            }
            else if ((name + battleFormationdata.OpenSlotIndex3) == this._heroPositionBtn[i].name)
            {
                this._heroPositionBtn[i].SlotIndex = battleFormationdata.OpenSlotIndex3;

                if (formationLevel >= battleFormationdata.ResearchLevel3)
                {
                    double heroId = _selectBFData.GetOwnerHeroID(2);
                    if (heroId <= 0)
                    {
                        this._heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        this._heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(heroId);
                        this._heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    this._heroPositionBtn[i].NotUseSlot();
                }
            }
            else if ((name + battleFormationdata.OpenSlotIndex4) == this._heroPositionBtn[i].name)
            {
                this._heroPositionBtn[i].SlotIndex = battleFormationdata.OpenSlotIndex4;

                if (formationLevel >= battleFormationdata.ResearchLevel4)
                {
                    double heroId = _selectBFData.GetOwnerHeroID(3);
                    if (heroId <= 0)
                    {
                        this._heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        this._heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(heroId);
                        this._heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    this._heroPositionBtn[i].NotUseSlot();
                }
            }
            else if ((name + battleFormationdata.OpenSlotIndex5) == this._heroPositionBtn[i].name)
            {
                this._heroPositionBtn[i].SlotIndex = battleFormationdata.OpenSlotIndex5;

                if (formationLevel >= battleFormationdata.ResearchLevel5)
                {
                    double heroId = _selectBFData.GetOwnerHeroID(4);
                    if (heroId <= 0)
                    {
                        this._heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        this._heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(heroId);
                        this._heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    this._heroPositionBtn[i].NotUseSlot();
                }
            }
            else
            {
                this._heroPositionBtn[i].NotUseSlot();
            }
        }
    }

    /// <summary>
    /// Stops every slot animation first, then when flg is true restarts it only on empty slots; a
    /// false call just clears them all.
    /// </summary>
    private void SetTab2HeroCheckAni(bool flg)
    {
        for (int i = 0; i < this._heroPositionBtn.Length; i++)
        {
            this._heroPositionBtn[i].PlayCheckAni(false);

            if(flg && _heroPositionBtn[i].IsEmpty)
            {
                this._heroPositionBtn[i].PlayCheckAni(true);
            }
        }

    }
    
    /// <summary>
    /// A formation button is shown when its name is FormationBtn plus the formation's game id and
    /// the user's level for it is above 0; e.g. id 2 at level 1 activates FormationBtn2. Level-0
    /// formations leave their buttons untouched.
    /// </summary>
    private void SetTab3()
    {
        string name="FormationBtn";

        for (int i = 0; i < this._userBfList.Count; i++)
        {
            foreach (VBtnFormation formation in this._formationBtn)
            {
                if (formation.name == (name + this._userBfList[i].GetEBattleFormationID()) && this._userBfList[i].GetLevel() > 0)
                {
                    formation.gameObject.SetActive(true);
                    formation.UserFormationData = this._userBfList[i];
                    formation.GameFormationData = GameDataManager.GetInstance().GetBattleFormationData(this._userBfList[i].GetEBattleFormationID());
                    formation.SetPosition();
                    // The selected mark follows the server flag, not a formation picked locally
                    // with a click.
                    if (this._userBfList[i].GetIsSelected() == 1)
                    {
                        formation.SetSelcted(true);

                    }
                    else
                    {
                        formation.SetSelcted(false);
                    }

                }
            }

        }

        // Keys are built as UI_FOMATION_000 plus the id, so id 3 gives UI_FOMATION_0003_NAME and
        // id 12 gives UI_FOMATION_00012_NAME.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_0001_NAME").text = GameDataManager.GetInstance().GetLang("UI_FOMATION_000" + this._selectBFData.GetEBattleFormationID() + "_NAME");
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_0001_DESP").text = GameDataManager.GetInstance().GetLang("UI_FOMATION_000" + this._selectBFData.GetEBattleFormationID() + "_DESP");
        // Fills the level template read in Awake with the shown formation's level as text.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_LEVEL").text = CommonUtil.GetInstance().ConvTagMsg(this.lb_UI_FOMATION_LEVEL, this._selectBFData.GetLevel() + "");
    }


    /// <summary>
    /// Disabling destroys the whole GameObject, so this screen is never hidden and shown again;
    /// OnDestroy then runs its cleanup.
    /// </summary>
    private void OnDisable()
    {
        Destroy(this.gameObject);

    }

    /// <summary>
    /// Removes the three network handlers added in AddEvent, so the dispatcher stops calling this
    /// component once it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationInfoEvent -= this.ScFormationInfoEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationSelectEvent -= this.ScFormationSelectEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScFormationArrangeEvent -= this.ScFormationArrangeEvent;

        // 스킬 설명
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(this._lbs, "lb_FormationSelectHeroSkillType").gameObject).onPress -= OnPressSkill;

        // Drops references held by the component and its inspector fields.
        this._lbs=null;
        this._heroBtns = null;
        this._herosData=null;
        this._selectHeroData = null;
        this._sps = null;
        this._sprFormationHeroImg = null;
        this.SkillDescGO = null;
        this.SkillDescTextGo = null;
        this.SkillDescBGGo = null;
        this.ArmyDescGO = null;
        this.ArmyDescBGGo = null;
        this.ArmyDescTextGo = null;

    }
}
