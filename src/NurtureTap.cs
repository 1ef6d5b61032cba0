/*
 * Runs a hero nurture panel with three parts: a row of hero buttons, a detail view of the selected
 * hero with a rebirth button, and a stat-reset area with paid reset options. Awake caches the
 * child labels and buttons. Start subscribes to network events and fills every part, and each hero
 * list event again selects the first hero and the first reset option. Clicks are routed by
 * GameObject name through one handler, which changes the selection, opens a popup or sends a
 * request. Server replies arrive as dispatcher events that set the selected hero's pending-reset
 * flag and redraw the detail and stat views.
 */
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;
using UnityEngine;

public class NurtureTap : MonoBehaviour
{
    /// <summary>
    /// Every UILabel under this panel, cached once; labels are later found in it by GameObject name
    /// through CommonUtil.GetLabel, so the scene names must match the strings used here.
    /// </summary>
    private UILabel[] _lbs;
    /// <summary>
    /// Hero selection buttons, filled by index against the active hero list in SetTab1.
    /// </summary>
    private VBtnHeroTab[] _t1HeroBtns;
    /// <summary>
    /// Reset option buttons, bound to reset data by their names NurtureLvBtn1 to NurtureLvBtn4 in
    /// SetTab3.
    /// </summary>
    private VBtnHeroResetStat[] _t3HeroResetStatBtns;
    private UIImageButton[] _imgBtns;
    private List<VoUdHero> _activeHerosData;
    /// <summary>
    /// The hero that every detail and stat refresh reads and every request targets; it is set to
    /// the first active hero on each hero list event and changed by clicking a hero button.
    /// </summary>
    private VoUdHero _selectHeroData;
    private List<VoGdEHeroResetStat> _heroResetStatData;
    /// <summary>
    /// Holds the exploit cost from the last SetTab3 call, which is user level times the first reset
    /// option's ExploitPN; it is checked only when the option with idx 0 is selected.
    /// </summary>
    private int _costExploit;
    /// <summary>
    /// Overwritten on each change click with the selected option's NeedPoint before being compared
    /// with the player's points.
    /// </summary>
    private int _costPoint;
    /// <summary>
    /// Chosen reset option, which defaults to the first entry of the reset data.
    /// </summary>
    private VoGdEHeroResetStat _selectHeroResetStat;
    private GameObject _spArrow;
    public GameObject SkillDescGO;
    public GameObject SkillDescTextGo;
    public GameObject SkillDescBGGo;
    public GameObject ArmyDescGO;
    public GameObject ArmyDescTextGo;
    public GameObject ArmyDescBGGo;
    /// <summary>
    /// Localized template that ConvTagMsg fills with each paid option's NeedPoint to build the cost
    /// text.
    /// </summary>
    private string _strPoint;
    private GameObject _replaceBtn;
    /// <summary>
    /// True when the pending reset would lower at least one of the three stats; it makes the
    /// replace button ask for confirmation first.
    /// </summary>
    private bool statChk = false;


    /// <summary>
    /// Runs before Start, so the caches and tooltip handlers exist before any data is shown. The
    /// parameterless GetComponentsInChildren skips inactive children, so objects hidden at this
    /// point are not in these arrays.
    /// </summary>
    private void Awake()
    {
        // Found by path rather than from _imgBtns so GetRepBtn can hand it out.
        _replaceBtn = transform.Find("Tap3/Button/GowupREPLACEBtn").gameObject;
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _t1HeroBtns = gameObject.GetComponentsInChildren<VBtnHeroTab>();
        _t3HeroResetStatBtns = gameObject.GetComponentsInChildren<VBtnHeroResetStat>();
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
        _strPoint = GameDataManager.GetInstance().GetLang("UI_GROUPINFORMATION_GOLD");

        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroSkillType").gameObject).onPress += OnPressSkill;
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroArmyType").gameObject).onPress += OnPressArmy;

        // Tooltips start hidden and are shown only while their label is held down.
        SkillDescGO.SetActive(false);
        ArmyDescGO.SetActive(false);

    }

    /// <summary>
    /// Localizes labels, subscribes, then calls the hero list handler directly so the panel is
    /// filled without waiting for a server event.
    /// </summary>
    void Start()
    {

        GameDataManager.GetInstance().SetLang(_lbs);
        AddEvent();
        OnScHeroListEvent();
    }

    /// <summary>
    /// Returns the replace button found in Awake.
    /// </summary>
    public GameObject GetRepBtn()
    {
        return _replaceBtn;
    }

    /// <summary>
    /// Registers the four server reply handlers and routes clicks from all three button groups to
    /// OnClickEvent; OnDestroy removes the same set.
    /// </summary>
    private void AddEvent()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroListEvent += OnScHeroListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScChangeStatEvent += ScChangeStatEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScResetStatEvent += ScResetStatEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroRebirthEvent += ScHeroRebirthEvent;

        foreach (VBtnHeroTab tmpBtn in _t1HeroBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick += OnClickEvent;
        }

        foreach (VBtnHeroResetStat tmpBtn in _t3HeroResetStatBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick += OnClickEvent;
        }

        foreach (UIImageButton tmpBtn in _imgBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick += OnClickEvent;
        }
    }

    /// <summary>
    /// Reloads heroes and reset options and indexes both at 0, so it needs at least one active hero
    /// and one reset entry. Any earlier selection is lost on each call.
    /// </summary>
    private void OnScHeroListEvent()
    {
        _activeHerosData = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
        _selectHeroData = _activeHerosData[0];
        _heroResetStatData = GameDataManager.GetInstance().GetHeroResetStatData();
        _selectHeroResetStat = _heroResetStatData[0];
        _spArrow = GameObject.Find("spNurtureTapAarrow");

        SetTab1();
        SetTab2();
        SetTab3();
        SetTab3Stat();
    }
    /// <summary>
    /// The server applied a new stat roll: the pending flag is cleared and both views are redrawn,
    /// because the totals in the detail view change too.
    /// </summary>
    private void ScChangeStatEvent()
    {
        _selectHeroData.WaittingResetStat = false;
        SetTab2();
        SetTab3Stat();
    }
    /// <summary>
    /// The server returned a new roll: only the stat view is redrawn, where the flag makes the
    /// replace and reverse buttons and the new values appear.
    /// </summary>
    private void ScResetStatEvent()
    {
        _selectHeroData.WaittingResetStat = true;
        SetTab3Stat();
    }
    /// <summary>
    /// After rebirth the hero's RebirthValue moves the level threshold, so the detail view is
    /// rebuilt along with the stats.
    /// </summary>
    private void ScHeroRebirthEvent()
    {
        SetTab2();
        SetTab3Stat();
    }
    /// <summary>
    /// OK action of the not-enough-points popup.
    /// </summary>
    private void buyGold()
    {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
    }

    /// <summary>
    /// Handles every cached button. The name tests run in order, so each name must match only one
    /// branch of the else-if chain.
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        // Kept outside the else-if chain; picking a hero redraws the detail and stat views but
        // keeps the chosen reset option.
        if (go.name.Contains("HeroSelectBtn"))
        {
            _selectHeroData = go.GetComponent<VBtnHeroTab>().UserHeroData;
            SetTab2();
            SetTab3Stat();

        }

        // Choosing a reset option only stores it; nothing is sent until the change button is
        // clicked.
        if (go.name.Contains("NurtureLvBtn"))
        {
            _selectHeroResetStat = go.GetComponent<VBtnHeroResetStat>().HeroResetStatData;
        }
        else if (go.name == "NurtureGrowupBtn")
        {
            // With RebirthValue 0 the threshold is 51, so a level 50 hero gets the error popup and
            // no request is sent.
            if (_selectHeroData.Level < GetNextRebirthLevel())
            {
                string tmpMsg = GameDataManager.GetInstance().GetLang("ERROR_300033");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, tmpMsg, string.Empty, null);
                return;
            }
            else
            {
                string tmpMsg = GameDataManager.GetInstance().GetLang("UI_GROWUP_REBORN_TIPS2");
                // The rebirth request goes out only if the player confirms, through the
                // DoingHeroRebirth callback.
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, tmpMsg, string.Empty, DoingHeroRebirth);

            }
        }
        else if (go.name == "GowupChangeBtn")
        {
            // Option idx 0 is paid in exploit and any other option in points; a shortfall returns
            // before the request is sent.
            if (_selectHeroResetStat.idx == 0)
            {
                if (_costExploit > UserDataManager.GetInstance().Player.GetExploit())
                {
                    string tmpMsg = GameDataManager.GetInstance().GetLang("ERROR_210001");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, tmpMsg, string.Empty, null);
                    return;
                }
            }
            else
            {
                _costPoint = _selectHeroResetStat.NeedPoint;
                if (_costPoint > UserDataManager.GetInstance().Player.GetPoint())
                {
                    string tmpMsg = GameDataManager.GetInstance().GetLang("ERROR_150102");
                    // OK_CANCEL, so confirming leads to the gold purchase popup.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, tmpMsg, string.Empty, buyGold);
                    return;
                }
            }
            // The reply arrives as ScResetStatEvent, which marks the hero as having a pending
            // roll.
            SMSendManager.GetInstance().RequestHeroResetStat(_selectHeroData.OwnerHeroID, _selectHeroResetStat.idx);
        }
        else if (go.name == "GowupRESERSEBtn")
        {
            // Reverse drops the pending roll on the client only by clearing the flag and
            // redrawing; no message is sent here.
            _selectHeroData.WaittingResetStat = false;
            SetTab3Stat();
        }
        else if (go.name == "GowupREPLACEBtn")
        {
            // statChk was computed by the last SetTab3Stat, so replacing a roll that lowers a stat
            // first needs confirmation.
            if (statChk)
            {
                string tmpMsg = GameDataManager.GetInstance().GetLang("CULTIVATE_SELECT");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, tmpMsg, string.Empty, ReplaceStat);
            }
            else
            {
                ReplaceStat();
            }



        }
    }

    /// <summary>
    /// Sends the selected hero's ID to apply its pending roll; the reply is ScChangeStatEvent.
    /// </summary>
    private void ReplaceStat()
    {
        SMSendManager.GetInstance().SendHero.CsChangeStat(_selectHeroData.OwnerHeroID);
    }




    /// <summary>
    /// Public because it is passed as the confirmation callback; the reply is ScHeroRebirthEvent.
    /// </summary>
    public void DoingHeroRebirth()
    {
        SMSendManager.GetInstance().SendHero.CsHeroRebirth(_selectHeroData.OwnerHeroID);
    }

    void Update()
    {
    }

    /// <summary>
    /// Binds each hero button to the active hero at the same index, and hides the buttons past the
    /// end of the list.
    /// </summary>
    private void SetTab1()
    {
        for (int i = 0; i < _t1HeroBtns.Length; i++)
        {
            VBtnHeroTab tmpNurtureHeroBtn = _t1HeroBtns[i].GetComponent<VBtnHeroTab>();
            // Clears the button before binding so a hero from an earlier fill is not left on it.
            tmpNurtureHeroBtn.UserHeroData = null;
            tmpNurtureHeroBtn.GameHeroData = null;
            tmpNurtureHeroBtn.SetHeroName(string.Empty);


            if (_activeHerosData.Count > i)
            {
                // The first button is checked to match the hero selected in OnScHeroListEvent.
                if (i == 0)
                {
                    _t1HeroBtns[i].GetComponent<UICheckbox>().isChecked = true;
                    _t1HeroBtns[i].GetComponent<UICheckbox>().checkSprite.gameObject.SetActive(true);
                    _t1HeroBtns[i].GetComponent<UICheckboxControlledComponent>().target.gameObject.SetActive(true);

                }

                VoGdHero tmpVoGdHero = GameDataManager.GetInstance().GetHeroData(_activeHerosData[i].EHeroID);

                tmpNurtureHeroBtn.UserHeroData = _activeHerosData[i];
                tmpNurtureHeroBtn.GameHeroData = tmpVoGdHero;
                tmpNurtureHeroBtn.SetHeroName(GameDataManager.GetInstance().GetLang(tmpVoGdHero.Name));
                tmpNurtureHeroBtn.gameObject.SetActive(true);
            }
            else
            {
                tmpNurtureHeroBtn.gameObject.SetActive(false);
            }


        }
    }

    /// <summary>
    /// Fills the detail view for _selectHeroData: stats, experience, troop and skill names,
    /// portrait, awakening frame and the rebirth button.
    /// </summary>
    private void SetTab2()
    {
        VoGdHero tmpVoGdHero = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);

        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroSoldier").text = CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.SoldierCount);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroSoldierMax").text = _selectHeroData.GetMaxSoldierCount(false).ToString();
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroATK").text = _selectHeroData.GetTotalLeadership(false) + string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroINT").text = _selectHeroData.GetTotalIntellect(false) + string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroLevel").text = _selectHeroData.Level + string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(_selectHeroData.ESoldierTitleID).Name);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroMAG").text = _selectHeroData.GetTotalBrave(false) + string.Empty;
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroName").text = GameDataManager.GetInstance().GetLang(tmpVoGdHero.Name);

        // Exp is a running total, so from level 2 on the total of the previous level is
        // subtracted: level 3 with Exp 500 and GetTotalExp(2) 300 shows 200.
        if (_selectHeroData.Level == 1)
        {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroNeedPer").text = CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp);
        }
        else
        {
            int preLevelTotalExp = GameDataManager.GetInstance().GetTotalExp(_selectHeroData.Level - 1);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroNeedPer").text = CommonUtil.GetInstance().ConvNumToStr(_selectHeroData.Exp - preLevelTotalExp);
        }

        // The maximum shown is the experience entry of the current level.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroNeedPerMax").text = CommonUtil.GetInstance().ConvNumToStr(GameDataManager.GetInstance().GetHeroExpData(_selectHeroData.Level).Exp);
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(tmpVoGdHero.ESoldierID).Name);

        VoGdSkill tmpVogdSkill = GameDataManager.GetInstance().GetSkillData(tmpVoGdHero.ESkillID);
        // With no skill data the skill label keeps its previous text.
        if (tmpVogdSkill != null)
        {
            int tmpESkillTypeID = tmpVogdSkill.ESkillTypeID;
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroSkillType").text = GameDataManager.GetInstance().GetLang(tmpVogdSkill.Name);
        }

        // GameObject.Find searches the whole scene by name and returns only active objects.
        GameObject.Find("NurtureHeroImage").GetComponent<UIFilledSprite>().spriteName = tmpVoGdHero.ImageName;

        //EFFECT
        if( tmpVoGdHero.AwakeningLevel == 1)
        {
            transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg02";
        }
        else if(tmpVoGdHero.AwakeningLevel > 1)
        {
            transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg03";
        }
        else
        {
            transform.Find("Tap2/Image/FilledSprite (FPhero_decobg01)").GetComponent<UIFilledSprite>().spriteName = "FPhero_decobg01";
        }


        //버튼에 텍스트 넣기
        string tmpTips = GameDataManager.GetInstance().GetLang("UI_GROWUP_REBORN_TIPS");
        // The tip text has the next rebirth level put into its tag.
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GROWUP_REBORN_TIPS").text = CommonUtil.GetInstance().ConvTagMsg(tmpTips, GetNextRebirthLevel());

        // Enabled once the level reaches the threshold; RebirthValue 2 gives 53, so a level 53
        // hero can rebirth and a level 52 hero cannot.
        if (this.GetNextRebirthLevel() <= _selectHeroData.Level)
        {
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "NurtureGrowupBtn").isEnabled = true;
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "NurtureGrowupBtn").GetComponentInChildren<UILabel>().text = "[ffffff]" + GameDataManager.GetInstance().GetLang("UI_GROWUP_BTN_REBORN");
        }
        else
        {
            // The disabled state sets a dark label colour and a grey colour tag in the text.
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "NurtureGrowupBtn").GetComponentInChildren<UILabel>().color = new Color(0, 0, 0);
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "NurtureGrowupBtn").isEnabled = false;
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "NurtureGrowupBtn").GetComponentInChildren<UILabel>().text = "[919191]" + GameDataManager.GetInstance().GetLang("UI_GROWUP_BTN_REBORN");
        }
    }

    /// <summary>
    /// Holding the skill label shows its description only for skills with ESkillTypeID 1; releasing
    /// it always hides the tooltip.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress)
    {

        if (bPress)
        {
            VoGdHero tmpGameHeroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);
            VoGdSkill tmpVogdSkill = GameDataManager.GetInstance().GetSkillData(tmpGameHeroData.ESkillID);

            if (tmpVogdSkill != null && tmpVogdSkill.ESkillTypeID == 1)
            {

                // The description text key is the skill's Name key with "_DESP" appended.
                string tmpName = tmpVogdSkill.Name + "_DESP";
                string tmpDesc = GameDataManager.GetInstance().GetLang(tmpName); 
                SkillDescGO.SetActive(true);
                SkillDescTextGo.GetComponent<UILabel>().text = tmpDesc;

                float width = SkillDescTextGo.GetComponent<UILabel>().relativeSize.x;
                // The background is scaled from the label width: a relativeSize.x of 5 gives 5 *
                // 20 + 20 = 120, at a fixed height of 31.
                SkillDescBGGo.transform.localScale = new Vector3(width * 20 + 20, 31, 1f);
            }
        }
        else
        {
            SkillDescGO.SetActive(false);
        }
    }

    /// <summary>
    /// Same tooltip pattern as the skill label but with no type filter, so every press shows the
    /// troop description.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress)
    {

        if (bPress)
        {
            VoGdHero tmpGameHeroData = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);

            ArmyDescGO.SetActive(true);

            string tmpName = GameDataManager.GetInstance().GetSolderData(tmpGameHeroData.ESoldierID).Name;
            string tmpDesc = GameDataManager.GetInstance().GetLang(tmpName  + "_DESP");
            ArmyDescTextGo.GetComponent<UILabel>().text = tmpDesc;

            float width = ArmyDescTextGo.GetComponent<UILabel>().relativeSize.x;
            ArmyDescBGGo.transform.localScale = new Vector3(width * 20 + 20, 31, 1f);
        }
        else
        {
            ArmyDescGO.SetActive(false);

        }

    }

    /// <summary>
    /// Rebirth threshold: 51 plus the number of earlier rebirths, so 0 gives 51 and 2 gives 53.
    /// </summary>
    public int GetNextRebirthLevel()
    {
        return 51 + _selectHeroData.RebirthValue;
    }
    /// <summary>
    /// 영웅 강화
    /// </summary>
    private void SetTab3()
    {
        // Shows the free reset count in the header text.
        string tmpMsg1 = GameDataManager.GetInstance().GetLang("UI_GROWUP_HERO_ATTRIBUTE_SEE");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GROWUP_HERO_ATTRIBUTE_SEE").text = CommonUtil.GetInstance().ConvTagMsg(tmpMsg1, UserDataManager.GetInstance().Player.GetFreeResetHeroStat());

        int evipIdx = UserDataManager.GetInstance().Player.GetEVIPID();

        // Buttons are matched by name to fixed indices 0 to 3, so the reset data needs one entry
        // for each such button present.
        for (int i = 0; i < _t3HeroResetStatBtns.Length; i++)
        {
            if (_t3HeroResetStatBtns[i].name == "NurtureLvBtn1")
            {
                // User level 30 with ExploitPN 100 gives a cost of 3000; the result is also kept
                // in _costExploit for the click check.
                _costExploit = UserDataManager.GetInstance().Player.GetUserLevel() * _heroResetStatData[0].ExploitPN;
                _t3HeroResetStatBtns[i].HeroResetStatData = _heroResetStatData[0];
                _t3HeroResetStatBtns[i].SetBtnName();
                _t3HeroResetStatBtns[i].SetCost(_costExploit + " " + GameDataManager.GetInstance().GetLang("UI_TASK_GONGGE"));
            }

            if (_t3HeroResetStatBtns[i].name == "NurtureLvBtn2")
            {
                _t3HeroResetStatBtns[i].HeroResetStatData = _heroResetStatData[1];
                _t3HeroResetStatBtns[i].SetBtnName();
                _t3HeroResetStatBtns[i].SetCost(CommonUtil.GetInstance().ConvTagMsg(_strPoint, _heroResetStatData[1].NeedPoint + string.Empty));
            }
            if (_t3HeroResetStatBtns[i].name == "NurtureLvBtn3")
            {
                _t3HeroResetStatBtns[i].HeroResetStatData = _heroResetStatData[2];
                _t3HeroResetStatBtns[i].SetBtnName();
                _t3HeroResetStatBtns[i].SetCost(CommonUtil.GetInstance().ConvTagMsg(_strPoint, _heroResetStatData[2].NeedPoint + string.Empty));

                // The lock mask is applied when the player's EVIP ID is below the option's EVIPID
                // requirement.
                if (evipIdx < _heroResetStatData[2].EVIPID)
                {
                    _t3HeroResetStatBtns[i].SetLockMask();
                }

            }
            if (_t3HeroResetStatBtns[i].name == "NurtureLvBtn4")
            {
                _t3HeroResetStatBtns[i].HeroResetStatData = _heroResetStatData[3];
                _t3HeroResetStatBtns[i].SetBtnName();
                _t3HeroResetStatBtns[i].SetCost(CommonUtil.GetInstance().ConvTagMsg(_strPoint, _heroResetStatData[3].NeedPoint + string.Empty));

                if (evipIdx < _heroResetStatData[3].EVIPID)
                {
                    _t3HeroResetStatBtns[i].SetLockMask();
                }
                
            }
        }
    }

    /// <summary>
    /// Rebuilds the stat view: current totals, pending roll values with colour tags, the replace
    /// and reverse buttons, and statChk.
    /// </summary>
    private void SetTab3Stat()
    {
        string tmpMsg1 = GameDataManager.GetInstance().GetLang("UI_GROWUP_HERO_ATTRIBUTE_SEE");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GROWUP_HERO_ATTRIBUTE_SEE").text = CommonUtil.GetInstance().ConvTagMsg(tmpMsg1, UserDataManager.GetInstance().Player.GetFreeResetHeroStat());

        // Both buttons are hidden first and shown again below only while a roll is pending.
        CommonUtil.GetInstance().GetImgButton(_imgBtns, "GowupREPLACEBtn").gameObject.SetActive(false);
        CommonUtil.GetInstance().GetImgButton(_imgBtns, "GowupRESERSEBtn").gameObject.SetActive(false);

        VoGdHero tmpVoGdHero = GameDataManager.GetInstance().GetHeroData(_selectHeroData.EHeroID);

        // Three item bonuses for the hero; each one is added to one of the displayed totals below.
        int leta = UserDataManager.GetInstance().GetHeroItemStatType(_selectHeroData.OwnerHeroID, (int)Enums.ItemAddAbilityType.LeaderShip, false);
        int brave = UserDataManager.GetInstance().GetHeroItemStatType(_selectHeroData.OwnerHeroID, (int)Enums.ItemAddAbilityType.Intelligence, false);
        int inte = UserDataManager.GetInstance().GetHeroItemStatType(_selectHeroData.OwnerHeroID, (int)Enums.ItemAddAbilityType.Brave, false);


        // A stat counts as maxed when it reaches level + 35: a level 20 hero with LeaderShip 55
        // gets the max suffix and one with 54 does not.
        if (_selectHeroData.Level + 35 <= _selectHeroData.LeaderShip)
        {
            // Shown as the base value from hero data, "+", then the hero's stat plus item bonus
            // plus its GetOnlyColo value.
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ATKvalue").text = tmpVoGdHero.LeaderShip + "+" + (_selectHeroData.LeaderShip + leta + _selectHeroData.GetOnlyColoLeadership()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
        }
        else {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_ATKvalue").text = tmpVoGdHero.LeaderShip + "+" + (_selectHeroData.LeaderShip + leta + _selectHeroData.GetOnlyColoLeadership());
        }

        if (_selectHeroData.Level + 35 <= _selectHeroData.Intellect)
        {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_INTvalue").text = tmpVoGdHero.Intellect + "+" + (_selectHeroData.Intellect + inte + _selectHeroData.GetOnlyColoIntellect()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
        }
        else { 
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_INTvalue").text = tmpVoGdHero.Intellect + "+" + (_selectHeroData.Intellect + inte + _selectHeroData.GetOnlyColoIntellect());
        }

        if (_selectHeroData.Level + 35 <= _selectHeroData.Brave)
        {
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MAGvalue").text = tmpVoGdHero.Brave + "+" + (_selectHeroData.Brave + brave + _selectHeroData.GetOnlyColoBrave()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
        }
        else { 
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_MAGvalue").text = tmpVoGdHero.Brave + "+" + (_selectHeroData.Brave + brave + _selectHeroData.GetOnlyColoBrave());
        }

        // Placeholder text shown when no roll is pending.
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_ATKvalueChange").text = tmpVoGdHero.LeaderShip + "+ ?";
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_INTvalueChange").text = tmpVoGdHero.Intellect + "+ ?";
        CommonUtil.GetInstance().GetLabel(_lbs, "lb_MAGvalueChange").text = tmpVoGdHero.Brave + "+ ?";

        // A pending roll replaces the placeholders with the new values, using the same sum and the
        // same max test on the new stat.
        if (_selectHeroData.WaittingResetStat)
        {
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "GowupREPLACEBtn").gameObject.SetActive(true);
            CommonUtil.GetInstance().GetImgButton(_imgBtns, "GowupRESERSEBtn").gameObject.SetActive(true);

            if (_selectHeroData.Level + 35 <= _selectHeroData.NewLeaderShip)
            {
                // The colour tag compares the new raw stat with the current one: one tag when it
                // would drop, another when it would rise, none when equal.
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ATKvalueChange").text = tmpVoGdHero.LeaderShip + "+" + (
                    _selectHeroData.LeaderShip > _selectHeroData.NewLeaderShip ? "[FF0000]" :
                    _selectHeroData.LeaderShip < _selectHeroData.NewLeaderShip ? "[1DDB16]" : string.Empty)
                    + (_selectHeroData.NewLeaderShip + leta + _selectHeroData.GetOnlyColoLeadership()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
            }
            else
            {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_ATKvalueChange").text = tmpVoGdHero.LeaderShip + "+" + (
                _selectHeroData.LeaderShip > _selectHeroData.NewLeaderShip ? "[FF0000]" :
                _selectHeroData.LeaderShip < _selectHeroData.NewLeaderShip ? "[1DDB16]" : string.Empty)
                + (_selectHeroData.NewLeaderShip + leta + _selectHeroData.GetOnlyColoLeadership());
            }

            if (_selectHeroData.Level + 35 <= _selectHeroData.NewIntellect)
            {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_INTvalueChange").text = tmpVoGdHero.Intellect + "+" + (
                    _selectHeroData.Intellect > _selectHeroData.NewIntellect ? "[FF0000]" :
                    _selectHeroData.Intellect < _selectHeroData.NewIntellect ? "[1DDB16]" : string.Empty)
                    + (_selectHeroData.NewIntellect + inte + _selectHeroData.GetOnlyColoIntellect()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
            }
            else {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_INTvalueChange").text = tmpVoGdHero.Intellect + "+" + (
                    _selectHeroData.Intellect > _selectHeroData.NewIntellect ? "[FF0000]" :
                    _selectHeroData.Intellect < _selectHeroData.NewIntellect ? "[1DDB16]" : string.Empty)
                    + (_selectHeroData.NewIntellect + inte + _selectHeroData.GetOnlyColoIntellect());
            }

            if (_selectHeroData.Level + 35 <= _selectHeroData.NewBrave)
            {
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MAGvalueChange").text = tmpVoGdHero.Brave + "+" + (
                    _selectHeroData.Brave > _selectHeroData.NewBrave ? "[FF0000]" :
                    _selectHeroData.Brave < _selectHeroData.NewBrave ? "[1DDB16]" : string.Empty)
                    + (_selectHeroData.NewBrave + brave + _selectHeroData.GetOnlyColoBrave()) + GameDataManager.GetInstance().GetLang("UI_GROWUP_MAX");
            }
            else { 
                CommonUtil.GetInstance().GetLabel(_lbs, "lb_MAGvalueChange").text = tmpVoGdHero.Brave + "+" + (
                    _selectHeroData.Brave > _selectHeroData.NewBrave ? "[FF0000]" :
                    _selectHeroData.Brave < _selectHeroData.NewBrave ? "[1DDB16]" : string.Empty)
                    + (_selectHeroData.NewBrave + brave + _selectHeroData.GetOnlyColoBrave());
            }


            // Recomputed only while a roll is pending; it is true if any of the three new values
            // is below the current one.
            if (_selectHeroData.LeaderShip > _selectHeroData.NewLeaderShip || _selectHeroData.Brave > _selectHeroData.NewBrave || _selectHeroData.Intellect > _selectHeroData.NewIntellect)
            {
                statChk = true;
            }
            else
            {
                statChk = false;
            }
        }
    }

    /// <summary>
    /// Disabling destroys the panel, which runs OnDestroy, so showing it again needs a new
    /// instance.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes exactly the handlers added in Awake and AddEvent, so the dispatcher singleton no
    /// longer calls into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroListEvent -= OnScHeroListEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScChangeStatEvent -= ScChangeStatEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScResetStatEvent -= ScResetStatEvent;
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroRebirthEvent -= ScHeroRebirthEvent;

        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroSkillType").gameObject).onPress -= OnPressSkill;
        UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbs, "lb_NurtureHeroArmyType").gameObject).onPress -= OnPressArmy;

        foreach (VBtnHeroTab tmpBtn in _t1HeroBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick -= OnClickEvent;
        }

        foreach (VBtnHeroResetStat tmpBtn in _t3HeroResetStatBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick -= OnClickEvent;
        }

        foreach (UIImageButton tmpBtn in _imgBtns)
        {
            UIEventListener.Get(tmpBtn.gameObject).onClick -= OnClickEvent;
        }

        // Drops the cached references held by this component.
        _lbs = null;
        _t1HeroBtns = null;
        _t3HeroResetStatBtns = null;
        _imgBtns = null;
        _activeHerosData = null;
        _selectHeroData = null;
        _heroResetStatData = null;
        _selectHeroResetStat = null;

        _spArrow = null;
        SkillDescGO = null;
        SkillDescTextGo = null;
        SkillDescBGGo = null;
        ArmyDescGO = null;
        ArmyDescBGGo = null;
        ArmyDescTextGo = null;
    }
}
