/*
 * Runs the hero training tab: it caches the NGUI panels, buttons, labels and checkboxes under its
 * object, then draws a hero list, a detail panel for the selected hero, and either a training-time
 * picker or a training-type picker. Awake caches the child components. Start fills the button
 * lists in Init, binds clicks and NetworkEventDispatcher events in AddEvent, and then draws the
 * first view through OnScHeroListEvent. Network events and clicks redraw through SetTab1 to
 * SetTab4. _aniName records which of two animations last played and decides whether Update ticks
 * the training timer. _selectHeroData, _selectTrainTimeData and _selectTrainTypeData hold the
 * current choices, which the click handlers and popup callbacks read when they send requests
 * through SMSendManager.
 */
using UnityEngine;
using System.Collections.Generic;

using EventDispatcher;

using Model;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// Every widget this class uses is found among its own child components by the string keys passed
/// to CommonUtil. The exceptions are TrainingHeroImage, which is looked up scene-wide, and the
/// tooltip objects held in the public fields.
/// </summary>
public class VTrainingTab : MonoBehaviour
{
	//[######]  패널  [######]	
	private UIPanel[] _panels;
	/// <summary>
	/// Panel under the "GoldSpeedPopup" key. It is hidden in Awake, shown by TrainingExpADDBtn2,
	/// and hidden again by CloseBtn or once AddTrainingExpByGold passes its level checks.
	/// </summary>
	private UIPanel _gsPopupl;
		
	//[######]  버튼  [######]
	private UIImageButton[] _imgBtns;
	/// <summary>
	/// Plain buttons, which include the hero buttons and the training-type buttons that Init sorts
	/// out of this array.
	/// </summary>
	private UIButton[] _btns;
	private UILabel[] _lbs;
	private UICheckbox[] _checkboxs;
	
	/// <summary>
	/// SetTrainingWaittingTime shows exactly one of these two buttons at a time, depending on the
	/// first training wait entry.
	/// </summary>
	private UIImageButton _exploitbtn;
	private UIImageButton _fastbtn;
	
	//[######]  데이터  [######]	
	private List<VoUdHero> _herosData       = null;
	/// <summary>
	/// After SetTab1 runs, button i shows _herosData[i].
	/// </summary>
	private List<UIButton> _heroBtns        = null;
	/// <summary>
	/// Filled in Init from the checkboxes that carry VBtnHeroTrainingTimeSelect; SetTab3 pairs
	/// entry i with _tTimeData[i].
	/// </summary>
	private List<UICheckbox> _tTimeSelBtns    = null; // 훈련 시간 선택하는 버튼들.	
	/// <summary>
	/// Filled in Init from the buttons that carry VBtnHeroTrainingTypeSelect; SetTab4 pairs entry i
	/// with _tTypeData[i].
	/// </summary>
	private List<UIButton> _tTypeSelBtns    = null; // 훈련 방식 선택	
	
	private UILabel _training_desp;         // 훈련 설명.
	/// <summary>
	/// Rewritten every frame by Update while the type view is shown and the selected hero has time
	/// left.
	/// </summary>
	private UILabel _timer; 				// 훈련 남은시간 타이머.
	private UILabel _training_type; 		// 훈련 방식
	private UILabel _waittingtimer; 		// 훈련 대기 시간 타이머
	
	//[######]  대기  [######]
	private string _timerMsg          = string.Empty;
	/// <summary>
	/// Tag template that Update fills with the remaining wait time each frame.
	/// </summary>
	private string _waittingtimerMsg  = string.Empty;
	private List<VoGdTrainingTime> _tTimeData = null; // 전체 훈련시간 데이터.
	/// <summary>
	/// SetTab4 loops over this list and indexes _tTypeSelBtns by the same position, so there must
	/// be at least as many type buttons as entries.
	/// </summary>
	private List<VoGdTrainingType> _tTypeData = null; // 전체 훈련타입 데이터.
	/// <summary>
	/// After the first OnScHeroListEvent this holds either "TapAnimation" (type view) or
	/// "TapAnimation_Back" (time picker). While it is still empty, Update skips the hero timer.
	/// </summary>
	private string _aniName                   = string.Empty;
	
	/// <summary>
	/// SetTab3 sets this to the first time button, and clicks on TrainingRadioBtn change it;
	/// TrainingStartButton reads its costs and data.
	/// </summary>
	private VBtnHeroTrainingTimeSelect _selectTrainTimeData = null;
	/// <summary>
	/// Set only when a TrainingModeRadioBtn click passes its null checks; ChangeTrainingMode reads
	/// it later as the popup's OK callback.
	/// </summary>
	private VBtnHeroTrainingTypeSelect _selectTrainTypeData = null;
		
	/// <summary>
	/// First training wait entry seen by SetTrainingWaittingTime. Update counts it down on screen
	/// and clears it when RemainTime runs out.
	/// </summary>
	private VoUdWaittingTime _trainingwaittingtime    = null;
	/// <summary>
	/// Selected hero. It starts as the first active hero and changes on HeroSelectBtn clicks.
	/// </summary>
	private VoUdHero         _selectHeroData          = null;
	
	private int              _CostPoint               = 0;  
	private double           _OwnerWaittingTimeId     = 0;  
	
	//[######]  그외  [######]		
	private string _msg = string.Empty;
    /// <summary>
    /// Skill tooltip root, text label and background; Awake hides the root, and OnPressSkill shows
    /// and sizes it.
    /// </summary>
    public GameObject SkillDescGO;
    public GameObject SkillDescTextGo;
    public GameObject SkillDescBGGo;
    /// <summary>
    /// Army tooltip root, text label and background, used the same way by OnPressArmy.
    /// </summary>
    public GameObject ArmyDescGO;
    public GameObject ArmyDescTextGo;
    public GameObject ArmyDescBGGo;



    //	====================================================================================================
    //	수퍼클래스
    //	====================================================================================================
    private void Awake()
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so anything
        // inactive at this point never enters these arrays and no later lookup can find it.
        _panels = this.gameObject.GetComponentsInChildren<UIPanel>();
        _imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
        _btns = this.gameObject.GetComponentsInChildren<UIButton>();
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _checkboxs = this.gameObject.GetComponentsInChildren<UICheckbox>();

        // The popup is deactivated only after the arrays are gathered, so its own buttons are
        // already in _btns or _imgBtns and receive OnClickEvent from AddEvent.
        _gsPopupl = Util.CommonUtil.GetInstance().GetPanel(_panels, "GoldSpeedPopup");
        _gsPopupl.gameObject.SetActive(false);

        // Cached once so SetTrainingWaittingTime can toggle them without a lookup each time.
        _exploitbtn = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TrainingExpADDBtn1");
        _fastbtn = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TrainingExpFastBtn2");

        // Kept null so Update draws no wait timer until SetTrainingWaittingTime finds an entry.
        _trainingwaittingtime = null;

        // Holding either label shows its tooltip and releasing hides it.
        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSkillType").gameObject).onPress += OnPressSkill;
        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroArmyType").gameObject).onPress += OnPressArmy;

        // Both tooltips stay hidden until a press.
        SkillDescGO.SetActive(false);
        ArmyDescGO.SetActive(false);
    }

    private void Start()
    {
        // Init must run before AddEvent, because AddEvent binds clicks on _tTimeSelBtns, which
        // Init fills. Both must finish before OnScHeroListEvent, which draws using those lists.
        Init();
        AddEvent();

        // Localized text is applied to the cached labels before the tab writes its own dynamic
        // label text below.
        GameDataManager.GetInstance().SetLang(_lbs);
        // Called directly to draw the first view; later the hero list and equipment list events
        // call the same handler.
        OnScHeroListEvent();
    }
    
    //	====================================================================================================
    //	생명주기 함수
    //	====================================================================================================
    private void Init()
    {
        // Templates read once here; Update fills them with times every frame.
        _timerMsg = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_TIME");
        _training_desp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_desp");
        _timer = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HERO_TRAN_TRAN_TIME"); ;
        _training_type = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_type");
        _waittingtimer = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_time");
        _waittingtimerMsg = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_TIME");

        // Cleared so the first OnScHeroListEvent loads the hero list and selects its first hero.
        _herosData = null;
        _selectHeroData = null;

        // SetTab3 pairs _tTimeSelBtns[i] with _tTimeData[i], so this list needs at least as many
        // entries as there are time buttons.
        _tTimeData = GameDataManager.GetInstance().GetAllTrainingTimeData();
        _tTypeData = GameDataManager.GetInstance().GetSpendPointTrainingTypeData();
        
        _tTimeSelBtns = new List<UICheckbox>();
        _tTypeSelBtns = new List<UIButton>();
        _heroBtns = new List<UIButton>();

        // Buttons are sorted by the view script they carry; a button carrying both scripts would
        // land in both lists.
        foreach (UIButton uIButton in _btns)
        {
            if (uIButton.GetComponent<VBtnHeroTab>() != null)
            {
                _heroBtns.Add(uIButton);
            }
            if (uIButton.GetComponent<VBtnHeroTrainingTypeSelect>() != null)
            {
                _tTypeSelBtns.Add(uIButton);
            }
        }
        foreach(UICheckbox checkbox in _checkboxs)
        {
            if (checkbox.GetComponent<VBtnHeroTrainingTimeSelect>() != null)
            {
                _tTimeSelBtns.Add(checkbox);
            }
        }
    }
    
    //	====================================================================================================
    //	initialize 관련함수
    //	====================================================================================================
    private void AddEvent()
    {
        // Every image button, plain button and time checkbox routes to OnClickEvent, which decides
        // what to do from the clicked object's name.
        foreach (UIImageButton imgBtn in _imgBtns)
        {
            UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
        }
        // This also binds the training-type buttons, which SetTab4 later unbinds and binds again
        // only when the rules there allow it.
        foreach (UIButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        foreach (UICheckbox btn in _tTimeSelBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
        //  event
        NetworkEventDispatcher.GetInstance().ScEquipItemListEvent += OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScHeroListEvent += OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingStartEvent += OnScHeroTrainingStartEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingEndEvent += OnScHeroTrainingEndEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingTypeEvent += OnScHeroTrainingTypeEvent;
        NetworkEventDispatcher.GetInstance().ScHeroAddExpEvent += OnScHeroAddExpEvent;
        NetworkEventDispatcher.GetInstance().HeroTrainingEndEvent += OnHeroTrainingEndEvent;
        NetworkEventDispatcher.GetInstance().ScAddTrainingSlotEvent += OnAddTrainingSlotEvent;
        NetworkEventDispatcher.GetInstance().ScHeroCheckEvent += OnScHeroCheckEventEvent;
    }

    /// <summary>
    /// Redraws only the selected hero's detail panel.
    /// </summary>
    private void OnScHeroCheckEventEvent()
    {
        SetTab2();    
    }
    /// <summary>
    /// The hero list is loaded only once, so later calls keep the current selection and only
    /// redraw. The list must hold at least one active hero, because _herosData[0] is read
    /// unconditionally.
    /// </summary>
    private void OnScHeroListEvent()
    {
        if (_herosData == null)
        {
            _herosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
            _selectHeroData = _herosData[0];
        }

        SetTab1();
        SetTab2();

        // A positive ETrainingTimeID shows the type view with TapAnimation; zero or less shows the
        // time picker with TapAnimation_Back. Unlike the click handler, this path always replays
        // the animation.
        if (0 < _selectHeroData.ETrainingTimeID)
        {
            _aniName = "TapAnimation";
            SetTab4();
            transform.animation.Play(_aniName);
        }
        else
        {
            _aniName = "TapAnimation_Back";
            SetTab3();
            transform.animation.Play(_aniName);
        }
    }
    //	====================================================================================================
    //	set 셋팅함수
    //	====================================================================================================
    private void SetTab1()
    {
        // Every hero button is hidden first, so buttons beyond the hero count stay hidden; then
        // one button is shown per hero. The hero count must not exceed _heroBtns.Count.
        foreach (UIButton btn in _heroBtns)
        {
            btn.gameObject.SetActive(false);
        }

        if (_herosData == null)
            return;

        for (int i = 0; i < _herosData.Count; i++)
        {
            _heroBtns[i].gameObject.SetActive(true);

            VBtnHeroTab btnTab = _heroBtns[i].GetComponent<VBtnHeroTab>();
            btnTab.UserHeroData = _herosData[i];

            VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(_herosData[i].EHeroID);
            btnTab.GameHeroData = heroData;
            btnTab.SetHeroName(GameDataManager.GetInstance().GetLang(heroData.Name));

            // A positive type id builds a localized key from that id (type 3 reads
            // UI_HERO_TRAN_NOW_3); any other value leaves the label blank.
            if (0 < _herosData[i].ETrainingTypeID)
            {
                string trainingtype = "UI_HERO_TRAN_NOW_" + _herosData[i].ETrainingTypeID;
                btnTab.SetTrainingType(GameDataManager.GetInstance().GetLang(trainingtype));
            }
            else
            {
                btnTab.SetTrainingType(string.Empty);
            }
        }

        SetLbTrainingCnt();
    }    
    
    /// <summary>
    /// Writes trained heroes over the player's maximum, for example "2 / 5". OnAddTrainingSlotEvent
    /// calls this alone, so buying a slot updates only this label.
    /// </summary>
    private void SetLbTrainingCnt()
    {
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hiroTrainCnt").text = UserDataManager.GetInstance().Hero.GetCountTrainHero()
                                                                              + " / "
                                                                              + UserDataManager.GetInstance().Player.GetMaxHeroTrainingCount()
                                                                              + string.Empty ;        
    }
    
    // 선택된 영웅 셋팅
    private void SetTab2()
    {
        // Rebuilds the detail panel from the user hero and its static record. It dereferences
        // _selectHeroData without a check, so a hero must be selected first.
        VoGdHero selectHeroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TraininglaSecTitleText").text = GameDataManager.GetInstance().GetLang(selectHeroData.Name);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(_selectHeroData.ESoldierTitleID).Name);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroLevel").text = _selectHeroData.Level + string.Empty;
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(selectHeroData.ESoldierID).Name);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroATK").text = _selectHeroData.GetTotalLeadership(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroINT").text = _selectHeroData.GetTotalIntellect(false).ToString();
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroMAG").text = _selectHeroData.GetTotalBrave(false).ToString();

        // Shows experience within the current level. At level 1 this is the raw Exp; otherwise it
        // is Exp minus GetTotalExp(level - 1). For example, level 3 with Exp 1500 and
        // GetTotalExp(2) = 1200 shows 300, against the maximum from GetHeroExpData(level).
        if (_selectHeroData.Level == 1)
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp);
        }
        else
        {
            int level = GameDataManager.GetInstance().GetTotalExp(_selectHeroData.Level - 1);
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp - level);
        }
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroNeedPerMax").text = Util.CommonUtil.GetInstance().ConvNumToStr(GameDataManager.GetInstance().GetHeroExpData(_selectHeroData.Level).Exp);

        // A hero with no skill record gets a blank skill label.
        VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(selectHeroData.ESkillID);
        if (null != skillData)
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSkillType").text = GameDataManager.GetInstance().GetLang(skillData.Name); ;
        }
        else
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSkillType").text = string.Empty;
        }
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSoldier").text = Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.SoldierCount);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSoldierMax").text = _selectHeroData.GetMaxSoldierCount(false).ToString();

        // GameObject.Find searches the whole scene, not only this tab's children, and takes the
        // first object it finds with that name.
        GameObject.Find("TrainingHeroImage").GetComponent<UIFilledSprite>().spriteName = selectHeroData.ImageName;
        //스프라이트 변경
        if (selectHeroData.AwakeningLevel == 1)
        {
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg02";
        }
        else if (selectHeroData.AwakeningLevel > 1)
        {
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg03";
        }
        else
        {
            this.transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg01";
        }

        // Every caller of SetTab2 also refreshes the wait timer, the button pair and the
        // experience cost labels through this call.
        SetTrainingWaittingTime();
    }

    /// <summary>
    /// Shows the skill tooltip only for skills whose ESkillTypeID is 1; other types or a missing
    /// skill show nothing. Releasing always hides it.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero selectHeroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
            VoGdSkill skillData = GameDataManager.GetInstance().GetSkillData(selectHeroData.ESkillID);
            if (null != skillData)
            {
                int skillType = skillData.ESkillTypeID;
                if (skillType == 1)
                {
                    SkillDescGO.SetActive(true);

                    string SkillDescText = GameDataManager.GetInstance().GetLang(skillData.Name + "_DESP");
                    SkillDescTextGo.GetComponent<UILabel>().text = SkillDescText;

                    // The background width follows the text width: fx * 20 + 20, so a
                    // relativeSize.x of 6 gives a scale of 140 by 31.
                    float fx = SkillDescTextGo.GetComponent<UILabel>().relativeSize.x;
                    SkillDescBGGo.transform.localScale = new Vector3(fx * 20f + 20f, 31f, 1f);
                }
            }             
        }
        else
        {
            SkillDescGO.SetActive(false);
        }
    }

    /// <summary>
    /// Same as the skill tooltip but with no type filter: it reads the soldier name plus "_DESP"
    /// and always shows while pressed.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress)
    {
        if (bPress == true)
        {
            VoGdHero selectHeroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
            ArmyDescGO.SetActive(true);
            
            string Army = GameDataManager.GetInstance().GetSolderData(selectHeroData.ESoldierID).Name;
            string ArmyDescText = GameDataManager.GetInstance().GetLang(Army + "_DESP");
            ArmyDescTextGo.GetComponent<UILabel>().text = ArmyDescText;

            float fx = ArmyDescTextGo.GetComponent<UILabel>().relativeSize.x;
            // Width follows the same rule as the skill tooltip: a relativeSize.x of 4 gives 100 by
            // 31.
            ArmyDescBGGo.transform.localScale = new Vector3(fx * 20f + 20f, 31f, 1f);
        }
        else
        {
            ArmyDescGO.SetActive(false);
        }        
    }

    /// <summary>
    /// Returns without changes when no hero is selected. Otherwise it toggles the button pair,
    /// stores the wait entry for Update, and rewrites the experience cost labels for the selected
    /// hero.
    /// </summary>
    public void SetTrainingWaittingTime()
    {
        if (_selectHeroData == null)
            return;

        // Only the first training timer (type 4) is read. With no entry, or one not on cooldown, the
        // merit button shows. While waiting (IsWait == 1), the speed-up button shows instead.
        List<VoUdWaittingTime> datas = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList((int)Enums.WaittingTimeType.Training);
        if (datas.Count == 0)
        {
            _exploitbtn.gameObject.SetActive(true);
            _fastbtn.gameObject.SetActive(false);

            _trainingwaittingtime = null;
        }
        else
        {
            if (datas[0].IsWait == 1)
            {
                _exploitbtn.gameObject.SetActive(false);
                _fastbtn.gameObject.SetActive(true);
            }
            else
            {
                _exploitbtn.gameObject.SetActive(true);
                _fastbtn.gameObject.SetActive(false);
            }

            _trainingwaittingtime = datas[0];
        }

        //초기화
        _waittingtimer.text = string.Empty;
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_time").text = string.Empty;

        // 경험치 증가량.
        int addExp = HeroExpTimerController.GetInstance().GetFastExp(_selectHeroData);
        int expbook = UserDataManager.GetInstance().Player.GetExpBook();
        if (0 < expbook)
        {
            string expLabel = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_LINGCOST");
            expLabel = Util.CommonUtil.GetInstance().ConvTagMsg(expLabel, Util.CommonUtil.GetInstance().ConvNumToStr(addExp));
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_ling").text = expLabel;

            string expGivelLabel = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_LING");
            expGivelLabel = Util.CommonUtil.GetInstance().ConvTagMsg(expGivelLabel, Util.CommonUtil.GetInstance().ConvNumToStr(expbook));
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_lingcost").text = expGivelLabel;

        }
        else
        {
            VoGdTrainingNeedResource data = GameDataManager.GetInstance().GetTrainingNeedRes(UserDataManager.GetInstance().Player.GetLevel());
            int needexploit = data.NeedExploit;

            string expLabel = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_TIPS");

            string[] temp = new string[2] { needexploit + string.Empty, addExp + string.Empty };

            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_ling").text = string.Empty;
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_lingcost").text = string.Empty;

            Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_hero_tran_tufei_tips").text = Util.CommonUtil.GetInstance().ConvTagMsg(expLabel, temp);
        }
    }
    
    // 훈련시간 셋팅
    private void SetTab3()
    {
        // Each time button gets its data and is enabled only when the player's VIP id is at least
        // the entry's EVIPID. A locked button also loses its click handler here, and nothing in
        // this class adds it back.
        for (int i = 0; i < _tTimeSelBtns.Count; i++)
        {
            _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().TrainingTimeData = _tTimeData[i];
            _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetLbTime(_tTimeData[i].Name);

            if (_tTimeData[i].EVIPID <= UserDataManager.GetInstance().Player.GetEVIPID())
            {
                _tTimeSelBtns[i].enabled = true;
                _tTimeSelBtns[i].GetComponent<UICheckboxControlledComponent>().enabled = true;
                _tTimeSelBtns[i].GetComponent<UICheckbox>().enabled = true;
                _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetVisible(false);
            }
            else
            {
                _tTimeSelBtns[i].enabled = false;
                _tTimeSelBtns[i].GetComponent<UICheckboxControlledComponent>().enabled = false;
                _tTimeSelBtns[i].GetComponent<UICheckbox>().enabled = false;
                _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetVisible(true);

                UIEventListener.Get(_tTimeSelBtns[i].gameObject).onClick -= OnClickEvent;
            }

            // The first button is checked and selected on every call, replacing any earlier choice
            // of time.
            if (i == 0)
            {
                _tTimeSelBtns[i].GetComponent<UICheckbox>().isChecked = true;
                _selectTrainTimeData = _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>();
            }

            // Entries with a VIP id show a point price and the VIP label. Other entries show a
            // coin price: the level's NeedCoin times NeedCoinPN, rounded. For example, 1000 × 1.5
            // gives 1500. Math.Round rounds halves to even, so 2.5 becomes 2.
            if (0 < _tTimeData[i].EVIPID)
            {
                _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetLbPoint(_tTimeData[i].NeedPoint + string.Empty);
                _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetLbVIPID();
            }
            else
            {
                float times        = _tTimeData[i].NeedCoinPN;
                int NeedResDataCoin = GameDataManager.GetInstance().GetTrainingNeedRes(UserDataManager.GetInstance().Player.GetLevel()).NeedCoin;
                _tTimeSelBtns[i].GetComponent<VBtnHeroTrainingTimeSelect>().SetLbCoin((System.Math.Round(NeedResDataCoin * times)) + string.Empty);
            }
        }
    }
    
    // 훈련 방식 셋팅
    private void SetTab4()
    {
        // Every type button is unbound first, so the += below never stacks a second handler on one
        // button across repeated calls.
        for (int i = 0; i < _tTypeSelBtns.Count; i++)
        {
            UIEventListener.Get(_tTypeSelBtns[i].gameObject).onClick -= OnClickEvent;
        }

        // The loop runs over the type data, not the buttons, so _tTypeSelBtns must hold at least
        // _tTypeData.Count buttons.
        for (int i = 0; i < _tTypeData.Count; i++)
        {
            UIButton button = _tTypeSelBtns[i];

            if (_tTypeSelBtns != null)
            {
                button.GetComponent<VBtnHeroTrainingTypeSelect>().TrainingTypeData = null;
            }

            button.GetComponent<VBtnHeroTrainingTypeSelect>().TrainingTypeData = _tTypeData[i];
            button.GetComponent<VBtnHeroTrainingTypeSelect>().SetLbPoint(_tTypeData[i].NeedPoint + string.Empty);
            button.GetComponent<VBtnHeroTrainingTypeSelect>().SetLbVIPID();

            // These two labels depend only on the selected hero, so each pass writes the same
            // text. For type 2 they read UI_HERO_TRAN_TRANMODE_2 and UI_HERO_TRAN_TRANMODE_DESP_2.
            _training_type.text = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TRANMODE_" + _selectHeroData.ETrainingTypeID);
            _training_desp.text = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TRANMODE_DESP_" + _selectHeroData.ETrainingTypeID);

            // Every button starts unchecked and hidden before the rules below apply.
            button.GetComponent<VBtnHeroTrainingTypeSelect>().SetCheck(false);
            button.GetComponent<VBtnHeroTrainingTypeSelect>().SetVisible(false);

            // A type id above 1 disables every button and checks the one whose idx matches. A type
            // of exactly 1 shows and binds the buttons the player's VIP id allows and disables the
            // rest. Zero or less leaves every button hidden and unbound.
            if (1 < _selectHeroData.ETrainingTypeID)
            {
                if (_selectHeroData.ETrainingTypeID == button.GetComponent<VBtnHeroTrainingTypeSelect>().TrainingTypeData.idx)
                {
                    button.GetComponent<VBtnHeroTrainingTypeSelect>().SetCheck(true);
                }
                button.GetComponent<UIButtonScale>().enabled = false;
                button.enabled = false;
            }

            if (_selectHeroData.ETrainingTypeID == 1)
            {
                if (_tTypeData[i].EVIPID <= UserDataManager.GetInstance().Player.GetEVIPID())
                {
                    button.GetComponent<VBtnHeroTrainingTypeSelect>().SetVisible(true);
                    UIEventListener.Get(button.gameObject).onClick += OnClickEvent;
                }
                else
                {
                    button.GetComponent<UIButtonScale>().enabled = false;
                    button.enabled = false;
                    button.GetComponent<VBtnHeroTrainingTypeSelect>().SetVisible(false);
                }
            }

        }
    }

    //	====================================================================================================
    //	Network Event
    //	====================================================================================================
    // 훈련 시작을 했을 때 호출.
    private void OnScHeroTrainingStartEvent()
    {
        // Always switches to the type view and replays TapAnimation. SetTab4 draws from the
        // current selection, not from whichever hero started.
        _aniName = "TapAnimation";
        transform.animation.Play(_aniName);
        SetTab4();
        SetTab1();
    }
    //훈련 끝났을 때.
    private void OnScHeroTrainingEndEvent()
    {
        SetTab1();
        SetTab2();

        if (_aniName != "TapAnimation_Back")
        {
            _aniName = "TapAnimation_Back";
            transform.animation.Play(_aniName);
            SetTab3();
        }
    }
    // 훈련 방식을 변경했을 때
    private void OnScHeroTrainingTypeEvent()
    {
        // A type change can affect the list label, the detail panel and which type buttons are
        // checked, so all three are redrawn.
        SetTab1();
        SetTab2();
        SetTab4();
    }
    // 경험치 추가 됐을 때
    private void OnScHeroAddExpEvent()
    {
        SetTab2();
    }
    // 훈련 종료됐을 때
    private void OnHeroTrainingEndEvent(double ownerheroid)
    {
        // The hero list always redraws. The detail panel and the view switch only when the
        // finished hero's OwnerHeroID matches the selected hero.
        SetTab1();

        if (_selectHeroData.OwnerHeroID == ownerheroid)
        {
            SetTab2();
            if (_aniName != "TapAnimation_Back")
            {
                _aniName = "TapAnimation_Back";
                transform.animation.Play(_aniName);
                SetTab3();
            }
        }
    }
    public void OnAddTrainingSlotEvent()
    {
        SetLbTrainingCnt();
    }
    //	====================================================================================================
    //	event 핸들러
    //	====================================================================================================
    private void OnClickEvent(GameObject go)
    {
        if (go.name.Contains("TrainingRadioBtn"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            // Only records the chosen time; the checkbox keeps its own checked state.
            _selectTrainTimeData = go.GetComponent<VBtnHeroTrainingTimeSelect>();
        }
        //영웅 선택.
        if (go.name.Contains("HeroSelectBtn"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            _selectHeroData = go.GetComponent<VBtnHeroTab>().UserHeroData;
            SetTab2();
            // Same view choice as OnScHeroListEvent, but the animation plays only when the view
            // changes. Picking another training hero inside the type view still redraws SetTab4.
            // Picking a non-training hero while the picker already shows leaves SetTab3 untouched.
            if (0 < _selectHeroData.ETrainingTimeID)
            {
                if (_aniName != "TapAnimation")
                {
                    _aniName = "TapAnimation";
                    transform.animation.Play(_aniName);
                    SetTab4();
                }
                else
                {
                    _aniName = "TapAnimation";                    
                    SetTab4();
                }
            }
            else
            {
                if (_aniName != "TapAnimation_Back")
                {
                    _aniName = "TapAnimation_Back";
                    transform.animation.Play(_aniName);
                    SetTab3();
                }
            }
        }
        if (go.name == "CloseBtn")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            _gsPopupl.gameObject.SetActive(false);
        }
        if (go.name == "TrainingStartButton")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            // Refused once the current count reaches the maximum, for example 3 of 3.
            if (UserDataManager.GetInstance().Player.GetMaxHeroTrainingCount() <= UserDataManager.GetInstance().Player.GetCurHeroTrainingCount())
            {
                string errormsg = GameDataManager.GetInstance().GetLang("ERROR_110005");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errormsg);
                return;
            }

            // A time with a VIP id costs points; otherwise it costs coins. The balance must be
            // strictly greater than the price, so a balance of exactly 100 against a price of 100
            // is refused. Only the points failure offers the gold purchase popup.
            if (0 < _selectTrainTimeData.TrainingTimeData.EVIPID)
            {
                if (UserDataManager.GetInstance().Player.GetPoint() > _selectTrainTimeData.SpPoint)
                {
                    StartHeroTraining();
                }
                else
                {
                    string errormsg = GameDataManager.GetInstance().GetLang("ERROR_110002");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, errormsg, string.Empty, buyGold);
                }
            }
            else
            {
                if (UserDataManager.GetInstance().Player.GetCoin() > _selectTrainTimeData.SpCoin)
                {
                    StartHeroTraining();
                }
                else
                {
                    string errormsg = GameDataManager.GetInstance().GetLang("ERROR_110001");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errormsg);
                }
            }
            return;
        }
        if (go.name.Contains("TrainingModeRadioBtn"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            // Ignores the click when the object lacks the type script or its data. Otherwise it
            // asks for confirmation with the type name, its point cost and the player's points,
            // and ChangeTrainingMode runs on OK.
            _selectTrainTypeData = go.GetComponent<VBtnHeroTrainingTypeSelect>();
            if (_selectTrainTypeData == null)
            {
                return;
            }
            if (_selectTrainTypeData.TrainingTypeData == null)
            {
                return;
            }

            string msg = GameDataManager.GetInstance().GetLang("UI_HERO_TRAIN_TYPE");

            string[] temp = { GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_NOW_" + _selectTrainTypeData.TrainingTypeData.idx),
                          _selectTrainTypeData.TrainingTypeData.NeedPoint + string.Empty,
                          Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()) };
            string temp2 = Util.CommonUtil.GetInstance().ConvTagMsg(msg, temp);

            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, temp2, string.Empty, ChangeTrainingMode);
        }
        else if (go.name.Contains("TrainingEndButton"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);

            // The player's points replace the literal {1} directly rather than going through
            // ConvTagMsg.
            string finallmsg = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_MSGBOX_STOP_TRAN").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, finallmsg, string.Empty, TrainingEnd);
        }
        else if (go.name == "TrainingExpADDBtn1")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            AddTrainingExpByExploit();
        }
        else if (go.name == "TrainingExpADDBtn2")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
            if (_selectHeroData == null)
            {
                string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110009");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
                return;
            }
            if (_selectHeroData.ETrainingTimeID <= 0)
            {
                string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110303");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
                return;
            }

            // Opens the gold popup for a hero that is training. Its second option shows ten times
            // the experience of the first, matching the 10 that GlodExpBtn2 passes to
            // AddTrainingExpByGold against the 1 from GlodExpBtn1.
            _gsPopupl.gameObject.SetActive(true);
            string desp = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_GLODEXP");
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HERO_BTN_ADD_GlodExpFirst_COST").text = "2" + desp;
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HERO_BTN_ADD_GlodExpSecond_COST").text = "15" + desp;

            string tempunit = GameDataManager.GetInstance().GetLang("UI_HERO_TRAN_TUFEI_GLODFIRST");
            // If one speed-up gives 500, the first label shows 500 and the second 5000.
            int _ExpGivel = HeroExpTimerController.GetInstance().GetFastExp(_selectHeroData);
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HERO_TRAN_TUFEI_GLODFIRST").text = Util.CommonUtil.GetInstance().ConvTagMsg(tempunit, Util.CommonUtil.GetInstance().ConvNumToStr(_ExpGivel));
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HERO_TRAN_TUFEI_GLODSECOND").text = Util.CommonUtil.GetInstance().ConvTagMsg(tempunit, Util.CommonUtil.GetInstance().ConvNumToStr(_ExpGivel * 10));
        }
        else if (go.name.Contains("GlodExpBtn1"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            AddTrainingExpByGold(1);
        }
        else if (go.name.Contains("GlodExpBtn2"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            AddTrainingExpByGold(10);
        }
        else if (go.name.Contains("TrainingExpFastBtn2"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            // Hands the first training wait entry to Check, if there is one.
            InitWaittingTime();
        }
        else if (go.name.Contains("TrainingAddBtn"))
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

            // Delegates the slot purchase; the slot label updates later through
            // OnAddTrainingSlotEvent.
            Check.GetInstance().CheckAddTrainingSlot();
        }
    }
    
    //	====================================================================================================
    //	핸들러
    //	====================================================================================================
    
    //
    // 영웅 훈련을 시작할 때 사용한다.
    //
    public void StartHeroTraining()
    {
        // The local training count rises before the request is answered, so a second press checks
        // TrainingStartButton against the higher count.
        int temp = UserDataManager.GetInstance().Player.GetCurHeroTrainingCount() + 1;
        UserDataManager.GetInstance().Player.UpdateCurHeroTrainingCount(temp);
        // Sends the selected hero and the idx of the chosen time; the view changes later through
        // OnScHeroTrainingStartEvent.
        SMSendManager.GetInstance().SendHero.CsTrainingStart(_selectHeroData.OwnerHeroID, _selectTrainTimeData.TrainingTimeData.idx);
    }

    // 공적으로 영웅 경험치 추가.
    public void AddTrainingExpByExploit()
    {
        // Checks run in this order: a hero is selected, it is training, one speed-up would not
        // pass the player's level, it is not already at that level's experience cap, no wait timer
        // is running, and there is either an experience book or enough exploit. Any failure shows
        // an error popup and sends nothing.
        if (_selectHeroData == null)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110009");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }
        if (_selectHeroData.ETrainingTimeID <= 0)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110303");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }

        // 영웅 경험치 추가 검증 : 다 찼는지.
        int nextlv = HeroExpTimerController.GetInstance().GetLevelAddExp(_selectHeroData, 1);

        if (UserDataManager.GetInstance().Player.GetLevel() < nextlv)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110307");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }

        VoGdHeroExp plrExp = GameDataManager.GetInstance().GetHeroExpData(UserDataManager.GetInstance().Player.GetLevel());
        // Also refused when nextlv is at least the player level and the hero's Exp already reaches
        // that level's TotlaExp.
        if (UserDataManager.GetInstance().Player.GetLevel() <= nextlv && plrExp.TotlaExp <= _selectHeroData.Exp)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110307");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }

        int plrLevel = UserDataManager.GetInstance().Player.GetLevel();

        // 영웅 경험치 추가 검증 : 경험치 촉진 이미 진행중.
        List<VoUdWaittingTime> data = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList((int)Enums.WaittingTimeType.Training);
        // Only the first wait entry is checked; IsWait 1 means a speed-up is still cooling down.
        if (0 < data.Count && data[0].IsWait == 1)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110304");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }

        // 영웅 경험치 추가 검증 : 경험치의 서 있는지 확인.
        if (0 < UserDataManager.GetInstance().Player.GetExpBook())
        {
        }
        else
        {
            // 영웅 경험치 추가 검증 : 전투력이 충분한지.
            VoGdTrainingNeedResource resData = GameDataManager.GetInstance().GetTrainingNeedRes(plrLevel);
            int needexploit = resData.NeedExploit;
            if (UserDataManager.GetInstance().Player.GetExploit() < needexploit)
            {
                string errmsg = GameDataManager.GetInstance().GetLang("ERROR_NO_EXP");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
                return;
            }
        }
        SMSendManager.GetInstance().RequestExploitAddExp(_selectHeroData.OwnerHeroID);
    }

    // 골드로 영웅 경험치 추가.
    public void AddTrainingExpByGold(int needpoint)
    {
        // needpoint serves both as the multiplier passed to GetLevelAddExp and as the point price
        // sent with the request. The popup closes only after the level checks pass, so a level
        // error leaves it open.
        int nextlv = HeroExpTimerController.GetInstance().GetLevelAddExp(_selectHeroData, needpoint);

        if (UserDataManager.GetInstance().Player.GetLevel() < nextlv)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110307");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }

        VoGdHeroExp plrExp = GameDataManager.GetInstance().GetHeroExpData(UserDataManager.GetInstance().Player.GetLevel());
        if (UserDataManager.GetInstance().Player.GetLevel() <= nextlv && plrExp.TotlaExp <= _selectHeroData.Exp)
        {
            string errmsg = GameDataManager.GetInstance().GetLang("ERROR_110307");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, errmsg);
            return;
        }
        
        _gsPopupl.gameObject.SetActive(false);

        // Unlike the training-start check, an exact balance passes here: 10 points against a price
        // of 10 is sent.
        if (UserDataManager.GetInstance().Player.GetPoint() < needpoint)
        {
            string errormsg = GameDataManager.GetInstance().GetLang("ERROR_150102");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, errormsg, string.Empty, buyGold);
            return;
        }
        SMSendManager.GetInstance().RequestPointAddExp(_selectHeroData.OwnerHeroID, needpoint);
    }
    private void buyGold()
    {
        // OK callback of the not-enough-points popups; it opens the gold purchase popup.
        PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
    }
    //
    // 선택된 영웅의 훈련방식을 변경하고자 할 때.
    //
    public void ChangeTrainingMode()
    {
        // Reads the type chosen by the last TrainingModeRadioBtn click; the view updates later
        // through OnScHeroTrainingTypeEvent.
        int clickradioId = _selectTrainTypeData.TrainingTypeData.idx;
        SMSendManager.GetInstance().SendHero.CsChangeTrainingType(_selectHeroData.OwnerHeroID, clickradioId);
    }
    
    //
    // 훈련을 끝낼 때.
    //
    public void TrainingEnd()
    {
        // Stops training for the selected hero; the view updates when the end events arrive.
        SMSendManager.GetInstance().SendHero.CsTrainingEnd(_selectHeroData.OwnerHeroID);
    }
    
    //
    // 대기시간 증감 => 훈련 대기중인지 체크 후 경험치 증감 팝업으로 이동
    //
    public void InitWaittingTime()
    {
        // Does nothing when no training wait entry exists.
        List<VoUdWaittingTime> WaittimeList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList((int)Enums.WaittingTimeType.Training);
        if (0 < WaittimeList.Count)
        {    
            Check.GetInstance().CheckExpAccTraining(WaittimeList[0]);
        }
    }
    
    private void Update()
    {
        // Runs only in the type view: while the selected hero has RemainTime left, it refreshes
        // the in-level experience (same formula as SetTab2) and the remaining time every frame.
        // Once RemainTime reaches zero, the last text stays as it was.
        if (_aniName == "TapAnimation")
        {   
            if (_selectHeroData != null && 0 < _selectHeroData.RemainTime)
            {
                if (_selectHeroData.Level == 1)
                {
                    Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp);
                }
                else
                {
                    int level = GameDataManager.GetInstance().GetTotalExp(_selectHeroData.Level - 1);
                    Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroNeedPer").text = Util.CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp - level);
                }
                _timer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_timerMsg, GameTime.GetInstance().ConvertSecToMin(_selectHeroData.RemainTime) + string.Empty);
            }
        }

        // While IsWait is 1 the wait time gets a red color tag; otherwise it is plain. When
        // RemainTime runs out, the entry is dropped and SetTab2 runs once, which reloads the wait
        // list and the button pair.
        if (_trainingwaittingtime == null)
            return;
        if (0 < _trainingwaittingtime.RemainTime)
        {
            if (_trainingwaittingtime.IsWait == 1)
            {
                _waittingtimer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_waittingtimerMsg, "[FF0000]" + GameTime.GetInstance().ConvertSecToMin(_trainingwaittingtime.RemainTime));
            }
            else
            {
                _waittingtimer.text = Util.CommonUtil.GetInstance().ConvTagMsg(_waittingtimerMsg, GameTime.GetInstance().ConvertSecToMin(_trainingwaittingtime.RemainTime) + string.Empty);
            }
        }
        else
        {   
            _trainingwaittingtime = null;
            SetTab2();
        }
    }

    private void OnDisable()
    {
        // Disabling the tab destroys its whole object, which then leads to OnDestroy.
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        // Removes the press handler added in Awake, then clears the cached references.
        UIEventListener.Get(Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TrainingHeroSkillType").gameObject).onPress -= OnPressSkill;

        _herosData = null;
        _imgBtns = null;
        _lbs = null;
        _panels = null;

        SkillDescGO = null;
        SkillDescBGGo = null;
        SkillDescTextGo = null;

        // Unsubscribes from the dispatcher singleton so it stops calling this destroyed view.
        NetworkEventDispatcher.GetInstance().ScEquipItemListEvent -= OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScHeroListEvent -= OnScHeroListEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingStartEvent -= OnScHeroTrainingStartEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingEndEvent -= OnScHeroTrainingEndEvent;
        NetworkEventDispatcher.GetInstance().ScHeroTrainingTypeEvent -= OnScHeroTrainingTypeEvent;
        NetworkEventDispatcher.GetInstance().ScHeroAddExpEvent -= OnScHeroAddExpEvent;
        NetworkEventDispatcher.GetInstance().HeroTrainingEndEvent -= OnHeroTrainingEndEvent;
        NetworkEventDispatcher.GetInstance().ScAddTrainingSlotEvent -= OnAddTrainingSlotEvent;
        NetworkEventDispatcher.GetInstance().ScHeroCheckEvent -= OnScHeroCheckEventEvent;

        ArmyDescGO = null;
        ArmyDescBGGo = null;
        ArmyDescTextGo = null;

    }
}
