/*
 * Runs an arena formation tab. It lists the user's active heroes, shows the details of one picked
 * hero, lays out the slots of the battle formation being viewed, and lists the formations the user
 * owns. Start loads the heroes, then either draws everything from formation data already loaded or
 * asks the server for it. Server replies arrive through three network events, and each one redraws
 * only the parts it affects. A single click handler routes by GameObject name, and
 * _selectHeroData, _isSelectHero and _selectBFData carry state between clicks and server replies.
 */
using UnityEngine;
using Util;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;
using EventDispatcher;
using Model;

public class ArenaFormationTab : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// All child labels of the tab, looked up later by object name through CommonUtil.GetLabel.
    /// </summary>
    private UILabel[]                _lbs;
    private UIImageButton[]          _imgBtns;
    private VBtnHeroFormation[]      _heroBtns;
    private VBtnHeroFormationPosition[]      _heroPositionBtn;
    private VBtnColosseumFormation[] _formationBtn;
    
    /// <summary>
    /// Active heroes in list order; index i is shown on _heroBtns[i] in SetTab1.
    /// </summary>
    private List<VoUdHero> _herosData;
    /// <summary>
    /// Hero shown in the details panel: the first active hero at Start, then whichever hero or
    /// occupied slot was last tapped.
    /// </summary>
    private VoUdHero _selectHeroData;
    private UISprite[]  _sps;
    private UISprite    _sprFormationHeroImg ;
    
    /// <summary>
    /// Formation currently viewed, which may differ from the server-selected one; arrange and
    /// select requests are sent for this formation's id.
    /// </summary>
    private VoUdColosseumBattleFormation    _selectBFData;
    private List<VoUdColosseumBattleFormation> _userBfList;
    /// <summary>
    /// True after a hero button is tapped and before the next slot tap; while true, a slot tap
    /// places the hero instead of just showing it.
    /// </summary>
    private bool        _isSelectHero;
    
    /// <summary>
    /// Localized level template cached in Awake; SetTab3 fills its tag on each redraw.
    /// </summary>
    private string lb_UI_FOMATION_LEVEL;
    
    /// <summary>
    /// Popup objects assigned in the inspector, hidden in Awake and shown only while the skill or
    /// army label is held down.
    /// </summary>
    public GameObject SkillDescGO;
    public GameObject SkillDescTextGo;
    public GameObject SkillDescBGGo;
    public GameObject ArmyDescGO;
    public GameObject ArmyDescTextGo;
    public GameObject ArmyDescBGGo;

    void Awake()
    {
        // GetComponentsInChildren without includeInactive only finds children active at Awake, so
        // every button must start active for these arrays to hold it.
        _heroBtns = gameObject.GetComponentsInChildren<VBtnHeroFormation>();
        _heroPositionBtn = gameObject.GetComponentsInChildren<VBtnHeroFormationPosition>();
        _formationBtn = gameObject.GetComponentsInChildren<VBtnColosseumFormation>();
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
        _lbs    = gameObject.GetComponentsInChildren<UILabel>();
        _sps    = gameObject.GetComponentsInChildren<UISprite>();
        _sprFormationHeroImg = CommonUtil.GetInstance().GetSprite(_sps, "FormationHeroImage");
        
        // Localizes every label of the tab once before the dynamic labels below are overwritten.
        GameDataManager.GetInstance().SetLang(_lbs);
        
        lb_UI_FOMATION_LEVEL = GameDataManager.GetInstance().GetLang("UI_FOMATION_LEVEL");
        
        // Holding the skill or army type label shows its description popup and releasing hides it;
        // see OnPressSkill and OnPressArmy.
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").gameObject).onPress += OnPressSkill;
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroArmyType").gameObject).onPress += OnPressArmy;
        
        SkillDescGO.SetActive(false);
        ArmyDescGO.SetActive(false);
    }
    
    void Start()
    {
        // With no active heroes, _selectHeroData stays null and SetTab2HeroInfo returns without
        // drawing.
        _herosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        if (_herosData != null && _herosData.Count > 0)
        {
            _selectHeroData = _herosData[0];
        }
        
        // Hides all hero and formation buttons; SetTab1 and SetTab3 re-enable only the ones that
        // get data, so spare buttons stay hidden.
        foreach(VBtnHeroFormation btn in _heroBtns)
            btn.gameObject.SetActive(false);
        foreach(VBtnColosseumFormation btn in _formationBtn)
            btn.gameObject.SetActive(false);
        
        
        // Subscribes to the network events before the request below, so the reply has a handler.
        AddEvent();
        
        // Cached formation data is drawn at once; otherwise the reply raises
        // ScColosseumFormationInfoEvent, which runs the same redraw.
        if (GameDataManager.GetInstance().IsColosseumBattleFormationLoadComp == true)
        {
            ScFormationInfoEvent();
        }
        else
        {
            SMSendManager.GetInstance().RequestColosseumBattleFormationInfo();
        }
    }

    #region Add Event
    private void AddEvent()
    {

        foreach (VBtnColosseumFormation btn in _formationBtn)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        
        foreach (VBtnHeroFormation btn in _heroBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        
        foreach (VBtnHeroFormationPosition btn in _heroPositionBtn)
        {
            // Slot buttons take a double-click to clear the slot as well as a click to show or
            // place a hero.
            UIEventListener.Get(btn.gameObject).onDoubleClick += OnDoubleClickEvent;
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        
        foreach (UIImageButton btn in _imgBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        
        // These subscriptions on the singleton dispatcher are removed in OnDestroy.
        NetworkEventDispatcher.GetInstance().ScColosseumFormationInfoEvent += ScFormationInfoEvent;
        NetworkEventDispatcher.GetInstance().ScColosseumHeroArrangeEvent += ScFormationArrangeEvent;
        NetworkEventDispatcher.GetInstance().ScColosseumSelectFormationEvent += ScFormationSelectEvent;
        
    }
    #endregion
    
    #region Server Event
    /// <summary>
    /// Full redraw: it reloads the owned formations and resets _selectBFData to the server-selected
    /// formation, so a formation only being viewed is replaced.
    /// </summary>
    private void ScFormationInfoEvent()
    {
        _userBfList = UserDataManager.GetInstance().Colosseum.GetBattleFormationList();
        _selectBFData = UserDataManager.GetInstance().GetSelectedColosseumBFormation();
        
        SetTab1();
        SetTab2HeroInfo();
        SetTab2HeroPosition();
        SetTab3();
    }    
    
    /// <summary>
    /// After a selection reply, only the slots and the formation list change; hero check marks are
    /// left as they were.
    /// </summary>
    private void ScFormationSelectEvent()
    {
        SetTab2HeroPosition();
        SetTab3();
    }
    
    /// <summary>
    /// After an arrange reply, the check marks and slots are redrawn and the blinking of empty
    /// slots stops.
    /// </summary>
    private void ScFormationArrangeEvent()
    {
        SetTab1();
        SetTab2HeroPosition();
        SetTab2HeroCheckAni(false);
    }
    #endregion
    
    #region ClickEvent
    /// <summary>
    /// Clearing sends hero id -1 for this slot's index; the slot changes on screen only when the
    /// server reply raises ScColosseumHeroArrangeEvent.
    /// </summary>
    private void OnDoubleClickEvent(GameObject go)
    {
        if (go.GetComponent<VBtnHeroFormationPosition>().UserHeroData != null)
        {
            SMSendManager.GetInstance().RequestColosseumArrangeHero(_selectBFData.EBattleFormationID, -1, go.GetComponent<VBtnHeroFormationPosition>().SlotIndex);
        }
    }
    
    /// <summary>
    /// Dispatches on substrings of the clicked object's name; the checks are separate ifs, so a
    /// name that matched several would run each matching block.
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        
        #region 영웅 버튼
        if (go.name.Contains("HeroSelectBtn"))
        {
            // Enters placing mode: the next tap on a usable slot tries to put this hero there.
            _isSelectHero = true;
            _selectHeroData = go.GetComponent<VBtnHeroFormation>().UserHeroData;
            
            SetTab2HeroInfo();
            SetTab2HeroCheckAni(true);
        }
        #endregion
        
        #region 포진 정보 버튼
        if (go.name.Contains("FormationHeroBtn"))
        {
            // Locked slots ignore taps entirely, and placing mode stays on.
            if (go.GetComponent<VBtnHeroFormationPosition>().IsNotUseSlot == true)
                return;
            
            // Without a pending pick, tapping an occupied slot only shows that hero's details.
            if (go.GetComponent<VBtnHeroFormationPosition>().UserHeroData != null && _isSelectHero == false)
            {
                _selectHeroData = go.GetComponent<VBtnHeroFormationPosition>().UserHeroData;
                
                SetTab2HeroInfo();
            }
            
            if (_isSelectHero == true)
            {
                Debug.Log(GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID).ImageName);
                Debug.Log(go.transform.Find("RecruitmentHeroImage").GetComponent<UISprite>().spriteName);
                Debug.Log(go.GetComponent<VBtnHeroFormationPosition>().IsEmpty);
                
                // If the slot is empty, the || short-circuits and GameHeroData is not read. A
                // request is sent only when the slot is empty or holds a different game hero
                // (compared by idx); tapping a slot that already holds the picked hero sends
                // nothing and just clears the blinking locally.
                if (go.GetComponent<VBtnHeroFormationPosition>().IsEmpty == true ||
                    GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID).idx != go.GetComponent<VBtnHeroFormationPosition>().GameHeroData.idx)
                {
                    SMSendManager.GetInstance().RequestColosseumArrangeHero(_selectBFData.EBattleFormationID,
                                                                                _selectHeroData.OwnerHeroID,
                                                                                go.GetComponent<VBtnHeroFormationPosition>().SlotIndex);
                }
                else
                {
                    ScFormationArrangeEvent();
                }
                
                // Placing mode ends after any tap on a usable slot, whether or not a request was
                // sent.
                _isSelectHero = false;
                
            }
        }
        #endregion

        #region 포메션 버튼
        if (go.name.Contains("FormationBtn"))
        {
            // Switches the viewed formation on the client only; InitBtn resets every slot so
            // SetTab2HeroPosition can redraw it for the new layout. The server learns of the
            // change only through FormationSelectBtn.
            _selectBFData = go.GetComponent<VBtnColosseumFormation>().UserFormationData;
            foreach (VBtnHeroFormationPosition btn in _heroPositionBtn)
            {
                btn.InitBtn();
            }
            
            SetTab1();
            SetTab2HeroPosition();
            SetTab3();
        }
        #endregion
        
        #region 선택 버튼
        // Exact name match; it asks the server to make the viewed formation the selected one, and
        // the reply raises ScColosseumSelectFormationEvent.
        if (go.name == "FormationSelectBtn")
        {
            SMSendManager.GetInstance().RequestColosseumSelectFormationInfo(_selectBFData.EBattleFormationID);
        }
        #endregion
    }
    #endregion
    
    void Update()
    {
        
    }
    
    #region Tab1
    /// <summary>
    /// Shows one button per active hero and sets a check mark when the hero's OwnerHeroID is in the
    /// viewed formation's ListHero. For example, with ListHero {101, 205}, only the hero with
    /// OwnerHeroID 205 or 101 gets checked.
    /// </summary>
    private void SetTab1()
    {
        if (_herosData == null)
            return;
        
        int selectCount = 0;
        if (_selectBFData.ListHero != null && _selectBFData.ListHero.Count > 0)
        {
            selectCount = _selectBFData.ListHero.Count;
        }
            
        // Indexes _heroBtns by hero position, so there must be at least as many hero buttons as
        // active heroes.
        for(int i = 0; i < _herosData.Count; i++)
        {
            _heroBtns[i].gameObject.SetActive(true);
            _heroBtns[i].SetVCheckMark(false);
            
            for(int j = 0; j < selectCount; j++)
            {
                if (_selectBFData.ListHero[j] == _herosData[i].OwnerHeroID)
                {
                    _heroBtns[i].SetVCheckMark(true);
                }
            }
            _heroBtns[i].UserHeroData = _herosData[i];

            VoGdHero gameData =  GameDataManager.GetInstance().GetHeroData(_herosData[i].EHeroID);
            _heroBtns[i].GameHeroData = gameData;
            _heroBtns[i].SetHeroName(GameDataManager.GetInstance().GetLang(gameData.Name));
        }
        
    }
    #endregion
    
    #region Tab2
    /// <summary>
    /// Fills the details panel from both user data (totals via the false-argument getters) and the
    /// matching game data. The skill label is emptied when the hero's skill has no data.
    /// </summary>
    private void SetTab2HeroInfo()
    {
        if (_selectHeroData == null)
            return;
        VoGdHero gameData =  GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
        
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(_selectHeroData.ESoldierTitleID).Name);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(gameData.ESoldierID).Name);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroATK").text = (_selectHeroData.GetTotalLeadership(false)).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroINT").text = (_selectHeroData.GetTotalIntellect(false)).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroMAG").text = (_selectHeroData.GetTotalBrave(false)).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroLevel").text = _selectHeroData.Level + string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroName").text = GameDataManager.GetInstance().GetLang(gameData.Name);
        
        VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(gameData.ESkillID);
        if (skillData != null)
        {   
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").text
                            = GameDataManager.GetInstance().GetLang(skillData.Name);
        }
        else
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").text = string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSoldier").text = CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.SoldierCount);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSoldierMax").text = _selectHeroData.GetMaxSoldierCount(false).ToString();
        
        
        _sprFormationHeroImg.spriteName = gameData.ImageName;
        
        // The decoration sprite is found by its object name, which stays fixed while only its
        // spriteName changes. Awakening level 1 picks decobg02, any level above 1 picks decobg03,
        // and level 0 or below picks decobg01.
        if (gameData.AwakeningLevel == 1)
        {
            CommonUtil.GetInstance().GetSprite(_sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg02";
        }
        else
        //  각성단계가 1단계 이상이면
        if (gameData.AwakeningLevel > 1)
        {
            CommonUtil.GetInstance().GetSprite(_sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg03";
        }
        else
        {
            CommonUtil.GetInstance().GetSprite(_sps, "FilledSprite (FPhero_decobg01)").spriteName = "FPhero_decobg01";
        }
    }
    
    /// <summary>
    /// On press, the popup appears only for skills whose ESkillTypeID is 1; other skill types, or a
    /// hero without skill data, show nothing. Release always hides it.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero gameData =  GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
            VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(gameData.ESkillID);
            
            if (skillData != null)
            {
                if (skillData.ESkillTypeID != 1)
                    return;
                // The description key is the skill name key with "_DESP" appended.
                string Desc = GameDataManager.GetInstance().GetLang(skillData.Name + "_DESP");
                SkillDescGO.SetActive(true);
                SkillDescTextGo.GetComponent<UILabel>().text = (Desc);
                float length = SkillDescTextGo.GetComponent<UILabel>().relativeSize.x;
                // The background width follows the text width: relativeSize.x of 5 gives 5 * 20 +
                // 20 = 120; the height is fixed at 31.
                SkillDescBGGo.transform.localScale = new Vector3((float)length * 20.0f + 20.0f, 31.0f, 1f);
            }
        }
        else
        {
            SkillDescGO.SetActive(false);
        }
    }
    /// <summary>
    /// Same popup scheme as OnPressSkill, but without a type filter; the key is the soldier name
    /// key plus "_DESP".
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero gameData =  GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);

            ArmyDescGO.SetActive(true);
            string SolderName = GameDataManager.GetInstance().GetSolderData(gameData.ESoldierID).Name;
            string Desc = GameDataManager.GetInstance().GetLang(SolderName + "_DESP");
            ArmyDescTextGo.GetComponent<UILabel>().text = (Desc);
            float length = ArmyDescTextGo.GetComponent<UILabel>().relativeSize.x;
            ArmyDescBGGo.transform.localScale = new Vector3((float)length * 20.0f + 20.0f, 31.0f, 1f);
        }
        else
        {
            ArmyDescGO.SetActive(false);
        }
    }

    /// <summary>
    /// The formation's game data names up to five open slot indices. The button named
    /// "FormationHeroBtn" plus OpenSlotIndexN takes that slot index and shows the user's hero at
    /// position N-1. For example, if OpenSlotIndex2 is 7, "FormationHeroBtn7" shows
    /// GetOwnerHeroID(1). Buttons matching no open slot are locked.
    /// </summary>
    private void SetTab2HeroPosition()
    {
        VoGdBattleFormaion gameData =
                GameDataManager.GetInstance().GetBattleFormationData(_selectBFData.EBattleFormationID);
        
        // The rank is fixed at 10, so a slot is locked only when its ResearchLevel is above 10.
        int userColosseumRank = 10;
        string targetName       = "FormationHeroBtn";
        for (int i = 0; i < _heroPositionBtn.Length; i++ )
        {
            // The chain is else-if, so a button takes the first open slot whose name matches it.
            if (targetName + gameData.OpenSlotIndex1 + string.Empty == _heroPositionBtn[i].name)
            {
                _heroPositionBtn[i].SlotIndex = gameData.OpenSlotIndex1;
                if (userColosseumRank >= gameData.ResearchLevel1)
                {
                    double userHeroID   = _selectBFData.GetOwnerHeroID(0);
                    // An owner hero id of 0 or below means no hero is in that position, and the
                    // slot is drawn empty.
                    if (userHeroID <= 0)
                    {
                        _heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        _heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(userHeroID);
                        _heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    _heroPositionBtn[i].NotUseSlot();
                }
            }
            else
            if (targetName + gameData.OpenSlotIndex2 + string.Empty == _heroPositionBtn[i].name)
            {
                _heroPositionBtn[i].SlotIndex = gameData.OpenSlotIndex2;
                if (userColosseumRank >= gameData.ResearchLevel2)
                {
                    double userHeroID   = _selectBFData.GetOwnerHeroID(1);
                    if (userHeroID <= 0)
                    {
                        _heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        _heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(userHeroID);
                        _heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    _heroPositionBtn[i].NotUseSlot();
                }
            }
            else
            if (targetName + gameData.OpenSlotIndex3 + string.Empty == _heroPositionBtn[i].name)
            {
                _heroPositionBtn[i].SlotIndex = gameData.OpenSlotIndex3;
                if (userColosseumRank >= gameData.ResearchLevel3)
                {
                    double userHeroID   = _selectBFData.GetOwnerHeroID(2);
                    if (userHeroID <= 0)
                    {
                        _heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        _heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(userHeroID);
                        _heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    _heroPositionBtn[i].NotUseSlot();
                }
            }
            else
            if (targetName + gameData.OpenSlotIndex4 + string.Empty == _heroPositionBtn[i].name)
            {
                _heroPositionBtn[i].SlotIndex = gameData.OpenSlotIndex4;
                if (userColosseumRank >= gameData.ResearchLevel4)
                {
                    double userHeroID   = _selectBFData.GetOwnerHeroID(3);
                    if (userHeroID <= 0)
                    {
                        _heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        _heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(userHeroID);
                        _heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    _heroPositionBtn[i].NotUseSlot();
                }
            }
            else
            if (targetName + gameData.OpenSlotIndex5 + string.Empty == _heroPositionBtn[i].name)
            {
                _heroPositionBtn[i].SlotIndex = gameData.OpenSlotIndex5;
                if (userColosseumRank >= gameData.ResearchLevel5)
                {
                    double userHeroID   = _selectBFData.GetOwnerHeroID(4);
                    if (userHeroID <= 0)
                    {
                        _heroPositionBtn[i].EmpeySlot();
                    }
                    else
                    {
                        _heroPositionBtn[i].UserHeroData = UserDataManager.GetInstance().Hero.GetHero(userHeroID);
                        _heroPositionBtn[i].UseSlot();
                    }
                }
                else
                {
                    _heroPositionBtn[i].NotUseSlot();
                }
            }
            else
                _heroPositionBtn[i].NotUseSlot();
        }
        
    }
    /// <summary>
    /// Stops the check animation on every slot; with flg true it then restarts it only on slots
    /// whose IsEmpty is true, marking where a picked hero can go.
    /// </summary>
    private void SetTab2HeroCheckAni(bool flg)
    {
        for(int i =0 ; i < _heroPositionBtn.Length; i++)
        {
            _heroPositionBtn[i].PlayCheckAni(false);
            if (flg == true)
            {
                if (_heroPositionBtn[i].IsEmpty == true)
                {
                    _heroPositionBtn[i].PlayCheckAni(true);
                }
            }
        }
    }
    
    /// <summary>
    /// Each owned formation is matched to the button named "FormationBtn" plus its id, which is
    /// then shown, bound to its data and marked selected when IsSelected is 1. Buttons of
    /// formations the user does not own stay hidden from Start.
    /// </summary>
    private void SetTab3()
    {
        string targetName       = "FormationBtn";
        for(int i = 0; i < _userBfList.Count; i++)
        {
            foreach (VBtnColosseumFormation btn in _formationBtn)
            {
                if (btn.name == targetName + _userBfList[i].EBattleFormationID + string.Empty)
                {
                    btn.gameObject.SetActive(true);
                    btn.UserFormationData = _userBfList[i];
                    btn.GameFormationData = GameDataManager.GetInstance().GetBattleFormationData(_userBfList[i].EBattleFormationID);
                    btn.SetPosition();
                    
                    if (_userBfList[i].IsSelected == 1)
                    {
                        btn.SetSelcted(true);
                    }
                    else
                    {
                        btn.SetSelcted(false);
                    }
                }
            }
        }
        
        // Keys are built by plain concatenation: id 3 gives "UI_FOMATION_0003_NAME", while id 12
        // gives "UI_FOMATION_00012_NAME".
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_0001_NAME").text =
                                    GameDataManager.GetInstance().GetLang("UI_FOMATION_000" + _selectBFData.EBattleFormationID + "_NAME");
        
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_0001_DESP").text =
                                    GameDataManager.GetInstance().GetLang("UI_FOMATION_000" + _selectBFData.EBattleFormationID + "_DESP");
        
        // Fills the level template's tag with the fixed value 10, the same value
        // SetTab2HeroPosition uses for unlocking.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_FOMATION_LEVEL").text =
                CommonUtil.GetInstance().ConvTagMsg(lb_UI_FOMATION_LEVEL, 10 + string.Empty);
    }
    
    #endregion
    
    /// <summary>
    /// Disabling the tab destroys it, so it cannot be shown again by re-enabling; a new instance
    /// must be created, and OnDestroy runs next.
    /// </summary>
    void OnDisable()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Unsubscribes from the singleton dispatcher so later server replies do not call into this
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        NetworkEventDispatcher.GetInstance().ScColosseumFormationInfoEvent -= ScFormationInfoEvent;
        NetworkEventDispatcher.GetInstance().ScColosseumHeroArrangeEvent -= ScFormationArrangeEvent;
        NetworkEventDispatcher.GetInstance().ScColosseumSelectFormationEvent -= ScFormationSelectEvent;
        
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_FormationSelectHeroSkillType").gameObject).onPress -= OnPressSkill;

        // Drops references to the cached components, hero data and popup objects.
        _lbs  = null;
        _heroBtns = null;
        _herosData = null;
        _selectHeroData = null;
        _sps = null;
        _sprFormationHeroImg = null;

        SkillDescGO =null;
        SkillDescTextGo =null;
        SkillDescBGGo =null;
        ArmyDescGO =null;
        ArmyDescBGGo =null;
        ArmyDescTextGo = null;
    }
    
}
