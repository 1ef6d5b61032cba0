/*
 * Drives an arena hero stat investment panel. Awake subscribes three arena dispatcher events,
 * wires click handlers on ten arrow sprites and an apply button, and finds every label and input
 * by child path. Hero selection or a stat update event runs initHero, which loads the hero's ten
 * invested values into _heroStat and refreshes the labels. Arrow clicks raise one input by one
 * after checking the point budget and that stat's limit. Apply validates all ten inputs, snapshots
 * them into _addStat, and opens a confirm popup whose OK runs UpdateStat. CheckSumStatPoint and
 * UpdateStat read _curHero, so initHero must run before either is used.
 */
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;
using System;
using UnityEngine;

public class ArenaSettingStat : MonoBehaviour
{
    //hero stat config
    private VoGdSoldierStatConfig _soldierConfig;
    private VoGdColosseumConfig _arenaConfig;
    /// <summary>
    /// Values are array indices into _heroStat, _addStat and _statUp, so StatUP1 to StatUP10 in the
    /// hierarchy line up with 0 to 9 here.
    /// </summary>
    private enum StatType
    {
        leadership = 0,
        brave = 1,
        intellect = 2,
        soldierCount = 3,
        normalAttack = 4,
        normalDefence = 5,
        skillAttack = 6,
        skillDefence = 7,
        magicAttack = 8,
        magicDefence = 9
    }

    private VoUdHero _ownerHero;
    private VoUdHero _curHero;

    /// <summary>
    /// Cap on total invested points across all ten stats, from MaxStatPoint; a value of zero or
    /// less turns the cap check in OnClickEvent off.
    /// </summary>
    private int _maxStat;
    /// <summary>
    /// Sum of the ten invested values of the current hero, recomputed in initHero and used for the
    /// cap check.
    /// </summary>
    private int _curStat;
    private int _needGold;

    private double _heroid;
    /// <summary>
    /// Invested points of the current hero, indexed by StatType and rebuilt on each initHero.
    /// </summary>
    private int[] _heroStat;
    /// <summary>
    /// Snapshot of the ten input values taken on the last Apply click; UpdateStat sends these, not
    /// the live input text.
    /// </summary>
    private int[] _addStat;
    private VoGdHero _hero;
    /// <summary>
    /// One row object per stat, in StatType order, each holding an arrow sprite, an input and two
    /// labels.
    /// </summary>
    GameObject[] _statUp;
    GameObject _apply;

    //popup
    private GameObject _statPopup;
    private GameObject _popClose;
    private GameObject _popCube;
    private GameObject _popApply;
    private GameObject _arrow1;
    private GameObject _arrow2;
    private GameObject _arrow3;

    private UILabel[] _lbs;
    //curr stat
    private UILabel _lb_currStat_leadership;
    private UILabel _lb_currStat_brave;
    private UILabel _lb_currStat_intellect;
    private UILabel _lb_currStat_soldierCount;
    private UILabel _lb_currStat_normalATK;
    private UILabel _lb_currStat_normalDF;
    private UILabel _lb_currStat_skillATK;
    private UILabel _lb_currStat_skillDF;
    private UILabel _lb_currStat_magicATK;
    private UILabel _lb_currStat_magicDF;

    private UILabel _lb_invested_leadership;
    private UILabel _lb_invested_brave;
    private UILabel _lb_invested_intellect;
    private UILabel _lb_invested_soldierCount;
    private UILabel _lb_invested_normalATK;
    private UILabel _lb_invested_normalDF;
    private UILabel _lb_invested_skillATK;
    private UILabel _lb_invested_skillDF;
    private UILabel _lb_invested_magicATK;
    private UILabel _lb_invested_magicDF;

    private UIInput _lb_investPoint_Leadership;
    private UIInput _lb_investPoint_Intellect;
    private UIInput _lb_investPoint_Brave;
    private UIInput _lb_investPoint_MaxSoldierCount;
    private UIInput _lb_investPoint_NormalAttack;
    private UIInput _lb_investPoint_NormalDefence;
    private UIInput _lb_investPoint_SkillAttack;
    private UIInput _lb_investPoint_SkillDefence;
    private UIInput _lb_investPoint_MagicAttack;
    private UIInput _lb_investPoint_MagicDefence;

    private string _str_error_OverPoint;

    /// <summary>
    /// Cost in the player's StatPoint balance for one invested point. As a field initializer it is
    /// read once when the component object is constructed, before Awake runs.
    /// </summary>
    int pointPerStat = GameDataManager.GetInstance().ArenaConfig().HPPoint;

    /// <summary>
    /// Every child path below must exist in the prefab; a missing one makes Find return null and
    /// the following .gameObject or GetComponent call throw, stopping the rest of Awake.
    /// </summary>
    private void Awake()
    {
        ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent += tabEvent;
        ArenaEventDispatcher.GetInstance().OnArenaSettingStatEvent += statEvent;
        ArenaEventDispatcher.GetInstance().OnArenaSettingApplyEvent += statApply;
        // Hero ability text set
            _lbs = GetComponentsInChildren<UILabel>();
        GameDataManager.GetInstance().SetLang(_lbs);

        _statUp = new GameObject[10];

        // Arrow sprites are named with a two-digit suffix, so row 0 gets "Sprite (arrow01)" and
        // row 9 gets "Sprite (arrow10)"; OnArrowEvent dispatches on exactly these names and
        // OnDestroy rebuilds them to unsubscribe.
        for (int i = 0; i < _statUp.Length; i++)
        {
            _statUp[i] = this.transform.Find("StatPlusPanel/StatUP" + (i + 1)).gameObject;
            UIEventListener.Get(_statUp[i].transform.Find("Sprite (arrow" + (i + 1).ToString("00") + ")").gameObject).onClick += this.OnArrowEvent;
        }

        _apply = this.transform.Find("ApplyBtn").gameObject;
        UIEventListener.Get(_apply).onClick += this.OnClickEvent;

        // Fills the ten row titles with localized text; the third row's label object is named
        // UI_HERO_MAG but takes the UI_HERO_INT string.
        _statUp[0].transform.Find("Stat/UI_HERO_ATK").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK");
        _statUp[1].transform.Find("Stat/UI_HERO_SKILL").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL");
        _statUp[2].transform.Find("Stat/UI_HERO_MAG").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT");
        _statUp[3].transform.Find("Stat/UI_HERO_HP").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP");

        _statUp[4].transform.Find("Stat/UI_HERO_NA").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_NA");
        _statUp[5].transform.Find("Stat/UI_HERO_ND").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ND");
        _statUp[6].transform.Find("Stat/UI_HERO_SA").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SA");
        _statUp[7].transform.Find("Stat/UI_HERO_SD").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SD");
        _statUp[8].transform.Find("Stat/UI_HERO_MA").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_MA");
        _statUp[9].transform.Find("Stat/UI_HERO_MD").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_MD");

        // The {1} placeholder in the PointInfor text is replaced with the per-point cost, the same
        // HPPoint value held in pointPerStat.
        this.transform.Find("HeroInformation/PointInfor").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("PointInfor").Replace("{1}", GameDataManager.GetInstance().ArenaConfig().HPPoint.ToString());

        // Takes the first UIInput under each row; these are the editable fields whose text
        // CheckSumStatPoint, OnArrowEvent and OnClickEvent parse with addStat.
        _lb_investPoint_Leadership = _statUp[0].GetComponentInChildren<UIInput>();
        _lb_investPoint_Brave = _statUp[1].GetComponentInChildren<UIInput>();
        _lb_investPoint_Intellect = _statUp[2].GetComponentInChildren<UIInput>();
        _lb_investPoint_MaxSoldierCount = _statUp[3].GetComponentInChildren<UIInput>();
        _lb_investPoint_NormalAttack = _statUp[4].GetComponentInChildren<UIInput>();
        _lb_investPoint_NormalDefence = _statUp[5].GetComponentInChildren<UIInput>();
        _lb_investPoint_SkillAttack = _statUp[6].GetComponentInChildren<UIInput>();
        _lb_investPoint_SkillDefence = _statUp[7].GetComponentInChildren<UIInput>();
        _lb_investPoint_MagicAttack = _statUp[8].GetComponentInChildren<UIInput>();
        _lb_investPoint_MagicDefence = _statUp[9].GetComponentInChildren<UIInput>();

        // Labels showing the hero's effective stat values, filled in initHero.
        _lb_currStat_leadership = transform.Find("StatPlusPanel/StatUP1/Stat/UI_HERO_ATK_POINT").GetComponent<UILabel>();
        _lb_currStat_brave = transform.Find("StatPlusPanel/StatUP2/Stat/UI_HERO_SKILL_POINT").GetComponent<UILabel>();
        _lb_currStat_intellect = transform.Find("StatPlusPanel/StatUP3/Stat/UI_HERO_MAG_POINT").GetComponent<UILabel>();
        _lb_currStat_soldierCount = transform.Find("StatPlusPanel/StatUP4/Stat/UI_HERO_HP_POINT").GetComponent<UILabel>();
        _lb_currStat_normalATK = transform.Find("StatPlusPanel/StatUP5/Stat/UI_HERO_NA_POINT").GetComponent<UILabel>();
        _lb_currStat_normalDF = transform.Find("StatPlusPanel/StatUP6/Stat/UI_HERO_ND_POINT").GetComponent<UILabel>();
        _lb_currStat_skillATK = transform.Find("StatPlusPanel/StatUP7/Stat/UI_HERO_SA_POINT").GetComponent<UILabel>();
        _lb_currStat_skillDF = transform.Find("StatPlusPanel/StatUP8/Stat/UI_HERO_SD_POINT").GetComponent<UILabel>();
        _lb_currStat_magicATK = transform.Find("StatPlusPanel/StatUP9/Stat/UI_HERO_MA_POINT").GetComponent<UILabel>();
        _lb_currStat_magicDF = transform.Find("StatPlusPanel/StatUP10/Stat/UI_HERO_MD_POINT").GetComponent<UILabel>();

        // Labels showing the raw invested point counts from _heroStat.
        _lb_invested_leadership = transform.Find("StatPlusPanel/StatUP1/Stat2/UI_HERO_ATK_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_brave = transform.Find("StatPlusPanel/StatUP2/Stat2/UI_HERO_SKILL_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_intellect = transform.Find("StatPlusPanel/StatUP3/Stat2/UI_HERO_MAG_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_soldierCount = transform.Find("StatPlusPanel/StatUP4/Stat2/UI_HERO_HP_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_normalATK = transform.Find("StatPlusPanel/StatUP5/Stat2/UI_HERO_NA_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_normalDF = transform.Find("StatPlusPanel/StatUP6/Stat2/UI_HERO_ND_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_skillATK = transform.Find("StatPlusPanel/StatUP7/Stat2/UI_HERO_SA_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_skillDF = transform.Find("StatPlusPanel/StatUP8/Stat2/UI_HERO_SD_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_magicATK = transform.Find("StatPlusPanel/StatUP9/Stat2/UI_HERO_MA_ACCRUEPOINT").GetComponent<UILabel>();
        _lb_invested_magicDF = transform.Find("StatPlusPanel/StatUP10/Stat2/UI_HERO_MD_ACCRUEPOINT").GetComponent<UILabel>();

        _str_error_OverPoint = GameDataManager.GetInstance().GetLang("ArenaSetting_Max_Error");

        _soldierConfig = GameDataManager.GetInstance().GetSolderStatConfig();
        _arenaConfig = GameDataManager.GetInstance().ArenaConfig();
        // Config objects are cached here and later dropped in OnDestroy; _maxStat is copied once,
        // so a later config change is not seen.
        _maxStat = _arenaConfig.MaxStatPoint;
    }

    // Use this for initialization
    void Start()
    {
        // _addStat is allocated here rather than in Awake, so it exists only after Start;
        // OnClickEvent and UpdateStat write and read it.
        _addStat = new int[10];
    }
    /// <summary>
    /// Picks the active hero whose EHeroID equals the tab's id; if none matches, the panel keeps
    /// showing the previous hero.
    /// </summary>
    private void tabEvent(int heroid)
    {
        var heros = UserDataManager.GetInstance().Hero.GetAllActiveHeros();

        foreach (var temphero in heros)
        {
            if (temphero.EHeroID == heroid)
            {
                initHero(temphero);
                break;
            }
        }
    }
    /// <summary>
    /// Like tabEvent but matches on OwnerHeroID against a double id; the first matching active hero
    /// is reloaded so the labels reflect the stats just applied.
    /// </summary>
    private void statApply(double hid)
    {
        var heros = UserDataManager.GetInstance().Hero.GetAllActiveHeros();

        foreach (var temphero in heros)
        {
            if (temphero.OwnerHeroID == hid)
            {
                initHero(temphero);
                break;
            }
        }
    }
    private void initStatPopup(VoUdHero tempHero)
    {
    }
    /// <summary>
    /// Sets _curHero, _heroid and _hero together, then rebuilds _heroStat and _curStat and
    /// refreshes every hero label; the inputs themselves are not reset here.
    /// </summary>
    private void initHero(VoUdHero hero)
    {
        _curHero = hero;
        _heroid = hero.OwnerHeroID;
        _hero = GameDataManager.GetInstance().GetHeroData(hero.EHeroID);

        // A fresh array each call, so no value from the previously shown hero carries over.
        _heroStat = new int[10];
        _heroStat[(int)StatType.leadership] = hero.ColoLeaderShip;
        _heroStat[(int)StatType.brave] = hero.ColoBrave;
        _heroStat[(int)StatType.intellect] = hero.ColoIntellect;
        _heroStat[(int)StatType.soldierCount] = hero.ColoSoldierCount;
        _heroStat[(int)StatType.normalAttack] = hero.ColoNormalAttack;
        _heroStat[(int)StatType.normalDefence] = hero.ColoNormalDefence;
        _heroStat[(int)StatType.skillAttack] = hero.ColoSkillAttack;
        _heroStat[(int)StatType.skillDefence] = hero.ColoSkillDefence;
        _heroStat[(int)StatType.magicAttack] = hero.ColoMagicAttack;
        _heroStat[(int)StatType.magicDefence] = hero.ColoMagicDefence;
        // Running total of invested points, e.g. values 3, 2, 0, 5 and six zeros give _curStat 10,
        // which OnClickEvent compares with _maxStat.
        _curStat = 0;
        foreach (var stat in _heroStat)
        {
            _curStat += stat;
        }

        this.transform.Find("HeroInformation/HeroImage").GetComponent<UISprite>().spriteName = _hero.ImageName;
        // Chooses the frame sprite from awakening level: 1 gives decobg02, anything above 1 gives
        // decobg03, and 0 or below gives decobg01.
        if (_hero.AwakeningLevel == 1)
        {
            this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg02";
        }
        else if (_hero.AwakeningLevel > 1)
        {
            this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg03";
        }
        else
        {
            this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg01";
        }

        this.transform.Find("HeroInformation/HeroName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(_hero.Name);
        this.transform.Find("HeroInformation/UI_HERO_SOLDIERTYPE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SOLDIERTYPE").Replace("{1}",GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(_hero.ESoldierID).Name));
        this.transform.Find("HeroInformation/UI_ARENA_HAVEPOINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_HAVEPOINT").Replace("{1}", UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint.ToString());

        // The first four values come from the hero's own total methods, each called with false;
        // the next six are computed here.
        _lb_currStat_leadership.text = hero.GetTotalLeadership(false).ToString();
        _lb_currStat_brave.text = hero.GetTotalBrave(false).ToString();
        _lb_currStat_intellect.text = hero.GetTotalIntellect(false).ToString();
        _lb_currStat_soldierCount.text = hero.GetMaxSoldierCount(false).ToString();
        // Effective value is invested points times the per-point factor from the soldier stat
        // config, e.g. 4 invested with a NormalAttack factor of 5 shows 20.
        _lb_currStat_normalATK.text =  (_heroStat[(int)StatType.normalAttack] * _soldierConfig.NormalAttack).ToString();
        _lb_currStat_normalDF.text =  (_heroStat[(int)StatType.normalDefence] * _soldierConfig.NormalDefence).ToString();
        _lb_currStat_skillATK.text =  (_heroStat[(int)StatType.skillAttack] * _soldierConfig.SkillAttack).ToString();
        _lb_currStat_skillDF.text = (_heroStat[(int)StatType.skillDefence] * _soldierConfig.SkillDefence).ToString();
        _lb_currStat_magicATK.text = (_heroStat[(int)StatType.magicAttack] * _soldierConfig.MagicAttack).ToString();
        _lb_currStat_magicDF.text = (_heroStat[(int)StatType.magicDefence] * _soldierConfig.MagicDefence).ToString();

        // Shows the plain invested counts for all ten stats.
        _lb_invested_leadership.text = _heroStat[(int)StatType.leadership].ToString();
        _lb_invested_brave.text = _heroStat[(int)StatType.brave].ToString();
        _lb_invested_intellect.text = _heroStat[(int)StatType.intellect].ToString();
        _lb_invested_soldierCount.text = _heroStat[(int)StatType.soldierCount].ToString();
        _lb_invested_normalATK.text = _heroStat[(int)StatType.normalAttack].ToString();
        _lb_invested_normalDF.text = _heroStat[(int)StatType.normalDefence].ToString();
        _lb_invested_skillATK.text = _heroStat[(int)StatType.skillAttack].ToString();
        _lb_invested_skillDF.text = _heroStat[(int)StatType.skillDefence].ToString();
        _lb_invested_magicATK.text = _heroStat[(int)StatType.magicAttack].ToString();
        _lb_invested_magicDF.text = _heroStat[(int)StatType.magicDefence].ToString();
    }

    /// <summary>
    /// Checks one stat against its own limit: returns true when the configured limit is zero or
    /// less, or when the hero's stored points plus the parsed input (plus one for an arrow click)
    /// do not exceed it.
    /// </summary>
    private bool CheckSumStatPoint(int typeId, bool isArrowEvent = false)
    {
        // Ids outside 0 to 9 fail rather than falling through with zero values.
        if (typeId < 0 || typeId > 9)
        {
            return false;
        }

        // All three stay zero if no case matches, which only the range check above prevents.
        int oriStatPoint = 0;
        int newStatPoint = 0;
        int statLimit = 0;
        switch (typeId)
        {
            case (0):
                oriStatPoint = _curHero.ColoLeaderShip;
                newStatPoint = addStat(_lb_investPoint_Leadership.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitLeadershipPoint;
                break;
            case (1):
                oriStatPoint = _curHero.ColoBrave;
                newStatPoint = addStat(_lb_investPoint_Brave.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitBravePoint;
                break;
            case (2):
                oriStatPoint = _curHero.ColoIntellect;
                newStatPoint = addStat(_lb_investPoint_Intellect.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitIntellectPoint;
                break;
            case (3):
                oriStatPoint = _curHero.ColoSoldierCount;
                newStatPoint = addStat(_lb_investPoint_MaxSoldierCount.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitSoldierPoint;
                break;
            case (4):
                oriStatPoint = _curHero.ColoNormalAttack;
                newStatPoint = addStat(_lb_investPoint_NormalAttack.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitNormalAttackPoint;
                break;
            case (5):
                oriStatPoint = _curHero.ColoNormalDefence;
                newStatPoint = addStat(_lb_investPoint_NormalDefence.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitNormalDefencePoint;
                break;
            case (6):
                oriStatPoint = _curHero.ColoSkillAttack;
                newStatPoint = addStat(_lb_investPoint_SkillAttack.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitSkillAttackPoint;
                break;
            case (7):
                oriStatPoint = _curHero.ColoSkillDefence;
                newStatPoint = addStat(_lb_investPoint_SkillDefence.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitSkillDefencePoint;
                break;
            case (8):
                oriStatPoint = _curHero.ColoMagicAttack;
                newStatPoint = addStat(_lb_investPoint_MagicAttack.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitMagicAttackPoint;
                break;
            case (9):
                oriStatPoint = _curHero.ColoMagicDefence;
                newStatPoint = addStat(_lb_investPoint_MagicDefence.text);
                statLimit = GameDataManager.GetInstance().ArenaConfig().LimitMagicDefencePoint;
                break;
            default:
                break;
        }
        // An arrow click is checked as if the input were already one higher, since the increment
        // happens only after this returns true.
        if (isArrowEvent)
        {
            newStatPoint++;            
        }
        // A limit of zero or less means that stat has no individual limit.
        if (statLimit <= 0)
        {
            return true;
        }
        // Example: stored 5, input 3, arrow click gives 4, limit 9, and 9 does not exceed 9 so it
        // passes; on the next click the input is 4, giving 10, and it fails.
        if (oriStatPoint + newStatPoint > statLimit)
        {
            return false;
        }
        else
        {
            return true; 
        }
    }

    /// <summary>
    /// Raises one row's input by one. The global budget is checked first and fails silently; the
    /// per-stat limit is checked second and shows an error popup.
    /// </summary>
    private void OnArrowEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        // Sums every row's input, not only the clicked one, because the budget covers the whole
        // allocation.
        int statCount = 0;
        for (int i = 0; i < _statUp.Length; i++)
        {
            int tempCount = addStat(_statUp[i].GetComponentInChildren<UIInput>().text);
            statCount += tempCount;
        }
        // Example: pointPerStat 10, inputs total 4, StatPoint 45: (4 + 1) * 10 = 50 exceeds 45, so
        // the click does nothing.
        if ((statCount + 1) * pointPerStat > UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint)
        {
            return;
        }
        // Each branch handles one row; the index passed to CheckSumStatPoint and used in _statUp
        // must match the arrow's number minus one.
        if (go.name == "Sprite (arrow01)")
        {
            if (!CheckSumStatPoint(0, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            // Re-parses the current text so a non-numeric entry counts as 0 and becomes 1.
            var count = addStat(_statUp[0].GetComponentInChildren<UIInput>().text);
            _statUp[0].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow02)")
        {
            if (!CheckSumStatPoint(1, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[1].GetComponentInChildren<UIInput>().text);
            _statUp[1].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow03)")
        {
            if (!CheckSumStatPoint(2, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[2].GetComponentInChildren<UIInput>().text);
            _statUp[2].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow04)")
        {
            if (!CheckSumStatPoint(3, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[3].GetComponentInChildren<UIInput>().text);
            _statUp[3].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow05)")
        {
            if (!CheckSumStatPoint(4, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[4].GetComponentInChildren<UIInput>().text);
            _statUp[4].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow06)")
        {
            if (!CheckSumStatPoint(5, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[5].GetComponentInChildren<UIInput>().text);
            _statUp[5].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow07)")
        {
            if (!CheckSumStatPoint(6, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[6].GetComponentInChildren<UIInput>().text);
            _statUp[6].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow08)")
        {
            if (!CheckSumStatPoint(7, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[7].GetComponentInChildren<UIInput>().text);
            _statUp[7].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow09)")
        {
            if (!CheckSumStatPoint(8, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[8].GetComponentInChildren<UIInput>().text);
            _statUp[8].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
        else if (go.name == "Sprite (arrow10)")
        {
            if (!CheckSumStatPoint(9, true))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, string.Empty, null);
                return;
            }
            var count = addStat(_statUp[9].GetComponentInChildren<UIInput>().text);
            _statUp[9].GetComponentInChildren<UIInput>().text = (count + 1).ToString();
        }
    }
    /// <summary>
    /// Sends a request for the current hero keyed by OwnerHeroID; _curHero must be set by initHero
    /// first.
    /// </summary>
    private void NewStatsUpdate()
    {
        SMSendManager.GetInstance().RequestColosseumSetRandomStat(_curHero.OwnerHeroID);
    }
    /// <summary>
    /// Runs the Apply checks in this order: nothing or a negative entered, total cap, point cost,
    /// per-stat limits; the first failure shows its popup and stops.
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

        if (go.name == "ApplyBtn")
        {
            int statCount = 0;
            bool hasNegative = false;
            // _addStat is filled during this loop even when a later check rejects the request, so
            // it always holds the last Apply attempt.
            for (int i = 0; i < _statUp.Length; i++)
            {
                int tempCount = addStat(_statUp[i].GetComponentInChildren<UIInput>().text);
                statCount += tempCount;
                _addStat[i] = tempCount;
                if (tempCount < 0)
                {
                    hasNegative = true;
                }
            }
            // The balance is read at click time, so the confirm text shows the current value.
            int havePoint = UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint;
            string title = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGETITLE1");
            string Massage;
            // Also rejects any negative entry, since addStat passes negative numbers through.
            if (statCount <= 0 || hasNegative)
            {
                Massage = GameDataManager.GetInstance().GetLang("UI_ARENA_NONSTAT");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, Massage, title, null);
                return;
            }


            // Example: _curStat 40, statCount 15, _maxStat 50 gives 55 over 50 and is rejected;
            // when _maxStat is zero or less this check is skipped.
            if ((_curStat + statCount > _maxStat) && (_maxStat > 0))
            {
                Massage = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGE3").Replace("{1}", _curStat.ToString()).Replace("{2}", _maxStat.ToString());
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, Massage, title, null);
                return;
            }

            // Cost is points times pointPerStat, e.g. 6 points at 10 each needs at least 60.
            if (statCount * pointPerStat > havePoint)
            {
                Massage = GameDataManager.GetInstance().GetLang("ERROR_280404");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, Massage, title, null);
                return;
            }
            // Short-circuits on the first stat over its limit; these calls use the typed values
            // without the arrow increment.
            if (!CheckSumStatPoint(0) || !CheckSumStatPoint(1) || !CheckSumStatPoint(2) || !CheckSumStatPoint(3) || !CheckSumStatPoint(4) || !CheckSumStatPoint(5) || !CheckSumStatPoint(6) || !CheckSumStatPoint(7) || !CheckSumStatPoint(8) || !CheckSumStatPoint(9))
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _str_error_OverPoint, title, null);
                return;
            }
            Massage = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGE1").Replace("{1}", (statCount * pointPerStat).ToString()).Replace("{2}", (havePoint).ToString());
            // Only the OK button runs UpdateStat; cancel leaves _addStat filled but sends nothing.
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, Massage, title, UpdateStat);
        }
    }

    /// <summary>
    /// Opens the large buy-gold popup through the popup dispatcher.
    /// </summary>
    private void buyGold()
    {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
    }
    /// <summary>
    /// Sends the _addStat snapshot for _heroid, so it depends on OnClickEvent having run for this
    /// hero.
    /// </summary>
    private void UpdateStat()
    {
        // Argument order puts soldier count first, then leadership, brave and intellect, which
        // differs from StatType order; the same soldier-first order is used for statList in
        // statEvent.
        SMSendManager.GetInstance().RequestColosseumSetHeroStat(_heroid, _addStat[(int)StatType.soldierCount],
            _addStat[(int)StatType.leadership], _addStat[(int)StatType.brave], _addStat[(int)StatType.intellect], _addStat[(int)StatType.normalAttack], _addStat[(int)StatType.normalDefence],
            _addStat[(int)StatType.skillAttack], _addStat[(int)StatType.skillDefence], _addStat[(int)StatType.magicAttack], _addStat[(int)StatType.magicDefence]);
    }
        
    /// <summary>
    /// Converts input text to an int: "7" gives 7, "-3" gives -3, and "", "abc" or a value outside
    /// int range give 0.
    /// </summary>
    private int addStat(string stat)
    {
        int statValue;
        bool tryParseStatus = int.TryParse(stat, out statValue);
        if (tryParseStatus)
        {
            return statValue;
        }
        return 0;
    }

    /// <summary>
    /// Handles a stat update for a hero: clears the inputs, writes the incoming values onto the
    /// hero record and redraws the panel from it.
    /// </summary>
    private void statEvent(double ownerHero, int[] statList)
    {
        for (int i = 0; i < _statUp.Length; i++)
        {
            // Inputs are cleared first so the pending allocation does not remain after the new
            // stats arrive.
            _statUp[i].GetComponentInChildren<UIInput>().text = "0";
        }
        _ownerHero = UserDataManager.GetInstance().Hero.GetHero(ownerHero);
        // statList is read in soldier-first order, indices 0 to 9, so it needs at least ten
        // entries; these writes change the hero object returned by GetHero rather than a local
        // copy.
        _ownerHero.ColoSoldierCount = statList[0];
        _ownerHero.ColoLeaderShip  = statList[1];
        _ownerHero.ColoBrave = statList[2];
        _ownerHero.ColoIntellect = statList[3];
        _ownerHero.ColoNormalAttack = statList[4];
        _ownerHero.ColoNormalDefence = statList[5];
        _ownerHero.ColoSkillAttack = statList[6];
        _ownerHero.ColoSkillDefence = statList[7];
        _ownerHero.ColoMagicAttack = statList[8];
        _ownerHero.ColoMagicDefence = statList[9];
        initHero(_ownerHero);
    }

    /// <summary>
    /// Removes the click handlers before destroying the row objects, rebuilding the arrow names
    /// with the same two-digit format used in Awake.
    /// </summary>
    private void OnDestroy()
    {
        _soldierConfig = null;
        _arenaConfig = null;
        _ownerHero = null;
        _curHero = null;
        _hero = null;
        _statPopup = null;
        // Destroys each stat row object after unhooking its arrow.
        for (int i = 0; i < _statUp.Length; i++)
        {
            UIEventListener.Get(_statUp[i].transform.Find("Sprite (arrow" + (i + 1).ToString("00") + ")").gameObject).onClick -= this.OnArrowEvent;
            Destroy(_statUp[i]);
        }
        _statUp = null;
        _heroStat = null;
        _addStat = null;

        UIEventListener.Get(_apply).onClick -= this.OnClickEvent;

        //curr stat
        _lb_currStat_leadership = null;
        _lb_currStat_brave = null;
        _lb_currStat_intellect = null;
        _lb_currStat_soldierCount = null;
        _lb_currStat_normalATK = null;
        _lb_currStat_normalDF = null;
        _lb_currStat_skillATK = null;
        _lb_currStat_skillDF = null;
        _lb_currStat_magicATK = null;
        _lb_currStat_magicDF = null;

        _lb_invested_leadership = null;
        _lb_invested_brave = null;
        _lb_invested_intellect = null;
        _lb_invested_soldierCount = null;
        _lb_invested_normalATK = null;
        _lb_invested_normalDF = null;
        _lb_invested_skillATK = null;
        _lb_invested_skillDF = null;
        _lb_invested_magicATK = null;
        _lb_invested_magicDF = null;

        _lb_investPoint_Leadership = null;
        _lb_investPoint_Intellect = null;
        _lb_investPoint_Brave = null;
        _lb_investPoint_MaxSoldierCount = null;

        _str_error_OverPoint = null;
      
        _apply = null;
        // The dispatcher is a singleton that outlives this component, so without these removals it
        // would keep calling handlers on a destroyed object.
        ArenaEventDispatcher.GetInstance().OnArenaSettingApplyEvent -= statApply;
        ArenaEventDispatcher.GetInstance().OnArenaSettingStatEvent -= statEvent;
        ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent -= tabEvent;
    }
}
