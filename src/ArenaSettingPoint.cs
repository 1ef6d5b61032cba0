/*
 * Drives an arena panel where a player views one hero's stats and refunds the arena stat points
 * spent on that hero, either for free or by paying from a chosen return tier. Awake caches config
 * rows, fills the static labels and wires every click and press listener. The dispatcher's tab
 * event then selects a hero: tabEvent fills the labels and the shared _curHeroid and _stat fields,
 * which the click handlers, request senders and tooltips all read. When the dispatcher's return
 * event fires, the matching hero's arena stats are cleared and tabEvent runs again to redraw.
 * OnDestroy removes each subscription made in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;
public class ArenaSettingPoint : MonoBehaviour {
    /// <summary>
    /// Config multipliers that scale a hero's per-point arena bonuses into the attack and defence
    /// figures shown in tabEvent.
    /// </summary>
    private VoGdSoldierStatConfig _soldierConfig;
    /// <summary>
    /// Return-tier rows read by position. Index 0 prices the free refund (request type 1), and
    /// indices 1 to 3 price the three tiers in the popup (request types 2 to 4), so the list needs
    /// at least four entries before Awake runs.
    /// </summary>
    private List<VoGdColosseumReturnType> _arenaReturn;

    /// <summary>
    /// Popup with the three tier toggles plus OK and Close, which is shown only after the gold
    /// button is clicked.
    /// </summary>
    private GameObject pointPopup;

    private GameObject _btnGold;
    private GameObject _btnNormal;

    private GameObject _btnConfirm;
    private GameObject _btnCancel;

    private GameObject _type1;
    private GameObject _type2;
    private GameObject _type3;

    /// <summary>
    /// Id of the hero last passed to tabEvent. It is 0 until the first tab event, and the tooltips
    /// and refund requests look up their hero by it.
    /// </summary>
    private int _curHeroid;
    /// <summary>
    /// Sum of the current hero's ten arena stat fields. A value of 0 blocks every click handled by
    /// OnClickEvent.
    /// </summary>
    private int _stat;
    /// <summary>
    /// Request type for the paid refund. It is always one more than the tier row index it prices,
    /// so 2 pairs with _arenaReturn[1].
    /// </summary>
    private int _returnType;

    private GameObject _desp1;
    private GameObject _desp2;

    /// <summary>
    /// Largest tooltip background width before the text wraps, used in the same units as the
    /// computed width in the press handlers.
    /// </summary>
    float maxLineWidth = 514;

    public ArenaSettingPoint() {
    }

    // Use this for initialization
    void Awake() {
        // 이벤트 등록
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent += tabEvent;
        // The dispatcher is a shared singleton, so both handlers added here must be removed in
        // OnDestroy.
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingReturnEvent += returnEvent;

        // 1. 데이터 처리
        _soldierConfig = GameDataManager.GetInstance().GetSolderStatConfig();
        // The GameDataManager calls here and on the next lines must come before the label filling
        // below, which indexes this list.
        _arenaReturn = GameDataManager.GetInstance().ArenaReturn();

        // 2. 객체 찾기
        pointPopup = this.transform.Find("ArenaPopup").gameObject;

        // 13. 골드 회수 설명
        pointPopup.transform.Find("CheckBtn/Type1/UI_ARENA_CHANGETYPE1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE1").Replace("{1}", _arenaReturn[1].Point.ToString());
        // Tier labels are filled once from the cached rows and are not refreshed if the config
        // changes later.
        pointPopup.transform.Find("CheckBtn/Type2/UI_ARENA_CHANGETYPE2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE2").Replace("{1}", _arenaReturn[2].Point.ToString());
        pointPopup.transform.Find("CheckBtn/Type3/UI_ARENA_CHANGETYPE3").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE3").Replace("{1}", _arenaReturn[3].Point.ToString());

        // 14. 수량 초기화/변경
        this.transform.Find("HeroStatinfor/UI_ARENA_CHANGEPOINTTIP").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGEPOINTTIP");

        // Buttons are matched by their GameObject names in OnClickEvent, so renaming them in the
        // scene breaks the dispatch.
        _btnGold = this.transform.Find("Button/GoldChangeBtn").gameObject;
        _btnNormal = this.transform.Find("Button/NomalChangeBtn").gameObject;

        _btnConfirm = this.transform.Find("ArenaPopup/OkBtn").gameObject;
        _btnCancel = this.transform.Find("ArenaPopup/CloseBtn").gameObject;

        // 3. 리스너 설정
        UIEventListener.Get(_btnGold).onClick += OnClickEvent;
        // All seven clickable objects share OnClickEvent, and each one is told apart only by
        // go.name.
        UIEventListener.Get(_btnNormal).onClick += OnClickEvent;

        UIEventListener.Get(_btnConfirm).onClick += OnClickEvent;
        UIEventListener.Get(_btnCancel).onClick += OnClickEvent;

        _type1 = pointPopup.transform.Find("CheckBtn/Type1").gameObject;
        _type2 = pointPopup.transform.Find("CheckBtn/Type2").gameObject;
        _type3 = pointPopup.transform.Find("CheckBtn/Type3").gameObject;

        UIEventListener.Get(_type1).onClick += OnClickEvent;
        UIEventListener.Get(_type2).onClick += OnClickEvent;
        UIEventListener.Get(_type3).onClick += OnClickEvent;

        // The default matches the Type1 toggle, so pressing OK without picking a tier pays for
        // tier row 1.
        _returnType = 2;

        // 4. 초기화
        _desp1 = this.transform.Find("HeroDESP1").gameObject;
        _desp2 = this.transform.Find("HeroDESP2").gameObject;

        // Both tooltips stay hidden until a press on the soldier-type or skill-type label shows
        // them.
        _desp1.SetActive(false);
        _desp2.SetActive(false);

        // onPress fires with true on press and false on release, which shows and hides a tooltip
        // for as long as the label is held.
        UIEventListener.Get(this.transform.Find("HeroInformation/UI_HERO_SOLDIERTYPE").gameObject).onPress += OnPressArmy;
        UIEventListener.Get(this.transform.Find("HeroInformation/UI_HERO_SKILLTYPE").gameObject).onPress += OnPressSkill;
    }

    // Use this for initialization
    void Start() {
        // Hidden in Start rather than in Awake because Awake still has to find children under the
        // popup while it is active.
        pointPopup.SetActive(false);
    }

    /// <summary>
    /// Redraws the panel for one hero, combining the static hero row with the player's matching
    /// active hero. If no active hero has this EHeroID, the labels and _stat keep their values from
    /// the previous hero, but _curHeroid still changes.
    /// </summary>
    private void tabEvent(int heroid) {
        _curHeroid = heroid;

        VoGdHero vo = GameDataManager.GetInstance().GetHeroData(heroid);

        foreach (VoUdHero v in UserDataManager.GetInstance().Hero.GetAllActiveHeros()) {
            if (heroid == v.EHeroID) {
                // 12. 영웅 능력치(업글 수치)
                this.transform.Find("HeroInformation/HeroImage").GetComponent<UISprite>().spriteName = vo.ImageName;

                // The background sprite is picked by awakening level: level 1 gets one variant,
                // any higher level another, and 0 or a negative level the default.
                if (vo.AwakeningLevel == 1) {
                    this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg02";
                } else if (vo.AwakeningLevel > 1) {
                    this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg03";
                } else {
                    this.transform.Find("HeroInformation/Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName = "FPhero_decobg01";
                }

                this.transform.Find("HeroInformation/HeroName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(vo.Name);
                this.transform.Find("HeroInformation/UI_HERO_SOLDIERTYPE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SOLDIERTYPE").Replace("{1}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(vo.ESoldierID).Name));
                this.transform.Find("HeroInformation/UI_HERO_SKILLTYPE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILLTYPE").Replace("{1}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSkillData(vo.ESkillID).Name));

                // The totals are read with the argument false, and the same argument is used for
                // the four totals here.
                this.transform.Find("HeroInformation/UI_HERO_ATK2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", v.GetTotalLeadership(false).ToString());
                this.transform.Find("HeroInformation/UI_HERO_SKILL2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", v.GetTotalBrave(false).ToString());
                this.transform.Find("HeroInformation/UI_HERO_MAG2").GetComponent<UILabel>().text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_HERO_INT_2"), v.GetTotalIntellect(false));
                this.transform.Find("HeroInformation/UI_HERO_HP2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP_2").Replace("{1}", v.GetMaxSoldierCount(false).ToString());

                // The shown value is the base stat plus the hero's arena points times the config
                // multiplier. For example, a base of 100 with 5 points and a multiplier of 2 shows
                // 110.
                this.transform.Find("HeroInformation/UI_HERO_NA2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_NA2").Replace("{1}", (vo.NormalAttack + (v.NormalAttack * _soldierConfig.NormalAttack)).ToString());
                this.transform.Find("HeroInformation/UI_HERO_ND2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ND2").Replace("{1}", (vo.NormalDefence + (v.NormalDefence * _soldierConfig.NormalDefence)).ToString());
                this.transform.Find("HeroInformation/UI_HERO_SA2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SA2").Replace("{1}", (vo.SkillAttack + (v.SkillAttack * _soldierConfig.SkillAttack)).ToString());
                this.transform.Find("HeroInformation/UI_HERO_SD2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SD2").Replace("{1}", (vo.SkillDefence + (v.SkillDefence * _soldierConfig.SkillDefence)).ToString());
                this.transform.Find("HeroInformation/UI_HERO_MA2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_MA2").Replace("{1}", (vo.MagicAttack + (v.MagicAttack * _soldierConfig.MagicAttack)).ToString());
                this.transform.Find("HeroInformation/UI_HERO_MD2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_MD2").Replace("{1}", (vo.MagicDefence + (v.MagicDefence * _soldierConfig.MagicDefence)).ToString());

                _stat = 0;
                // Every one of the ten arena fields is summed, so a hero with no points spent
                // gives 0 and the refund buttons are blocked.
                _stat = v.ColoLeaderShip + v.ColoBrave + v.ColoIntellect + v.ColoSoldierCount + v.ColoNormalAttack + v.ColoNormalDefence + v.ColoSkillAttack + v.ColoSkillDefence + v.ColoMagicAttack + v.ColoMagicDefence;

                this.transform.Find("HeroStatinfor/UI_ARENA_HAVEPOINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_HAVEPOINT").Replace("{1}", UserDataManager.GetInstance().Colosseum._playerColosseum.StatPoint.ToString());
                // The free-refund cost truncates the rate product to an int before multiplying.
                // For example, a rate of 0.5 with HPPoint 3 gives 1, so a _stat of 10 shows 10.
                this.transform.Find("HeroStatinfor/UI_ARENA_CHANGEPOINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_USEPOINT").Replace("{1}", ((int)(_stat * (int)(_arenaReturn[0].ReturnRate * GameDataManager.GetInstance().ArenaConfig().HPPoint))).ToString());

                break;
            }
        }
    }

    /// <summary>
    /// Checks _stat first, then branches on the clicked object's name. Gold opens the tier popup,
    /// Normal asks for confirmation, OK pays and closes, Close only closes, and the Type toggles
    /// set _returnType.
    /// </summary>
    private void OnClickEvent(GameObject go) {
        // 스탯이 0인 영웅은 초기화 불가
        if (_stat == 0) {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            string title = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGETITLE1");
            string msg = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGE4");
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msg, title);
            return;
        }

        if (go.name == "GoldChangeBtn") {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
            pointPopup.SetActive(true);

            // Tier totals are computed when the popup opens, using Math.Round with banker's
            // rounding. For example, a product of 1.5 rounds to 2 and 2.5 also rounds to 2, and
            // each result is multiplied by _stat.
            pointPopup.transform.Find("CheckBtn/Type1/UI_ARENA_CHANGETYPE1_POINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE1_POINT").Replace("{1}", (_stat * System.Math.Round(_arenaReturn[1].ReturnRate * GameDataManager.GetInstance().ArenaConfig().HPPoint)).ToString());
            pointPopup.transform.Find("CheckBtn/Type2/UI_ARENA_CHANGETYPE2_POINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE2_POINT").Replace("{1}", (_stat * System.Math.Round(_arenaReturn[2].ReturnRate * GameDataManager.GetInstance().ArenaConfig().HPPoint)).ToString());
            pointPopup.transform.Find("CheckBtn/Type3/UI_ARENA_CHANGETYPE3_POINT").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_ARENA_CHANGETYPE3_POINT").Replace("{1}", (_stat * System.Math.Round(_arenaReturn[3].ReturnRate * GameDataManager.GetInstance().ArenaConfig().HPPoint)).ToString());
        } else {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            // 명예로 초기화
            if (go.name == "NomalChangeBtn") {
                string title = GameDataManager.GetInstance().GetLang("UI_ARENA_MASSAGETITLE1");
                // This amount uses Math.Round, while the label in tabEvent truncates the same
                // product, so the two figures can differ.
                string msg = GameDataManager.GetInstance().GetLang("UI_ARENA_POPUPMSG").Replace("{1}", (_stat * System.Math.Round(_arenaReturn[0].ReturnRate * GameDataManager.GetInstance().ArenaConfig().HPPoint)).ToString());
                // PointReturn runs only if the player confirms in the OK_CANCEL popup.
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, msg, title, PointReturn);
            } else if (go.name == "OkBtn") {
                // 골드 회수
                GoldReturn();

                // The popup is hidden right after GoldReturn even when that method opened the
                // buy-gold prompt instead of sending a request.
                pointPopup.SetActive(false);
            } else if (go.name == "CloseBtn") {
                pointPopup.SetActive(false);
            } else if (go.name == "Type1") {
                // Each toggle maps to one more than its tier row, so Type1 sets 2 and GoldReturn
                // then reads _arenaReturn[1].
                _returnType = 2;
            } else if (go.name == "Type2") {
                _returnType = 3;
            } else if (go.name == "Type3") {
                _returnType = 4;
            }
        }
    }

    /// <summary>
    /// Clears all ten arena stat fields on the active hero whose OwnerHeroID equals the given id.
    /// The id arrives as a double and is compared against OwnerHeroID.
    /// </summary>
    private void returnEvent(double ownercolosseumheroid) {
        //포인트 회수

        foreach (VoUdHero v in UserDataManager.GetInstance().Hero.GetAllActiveHeros()) {
            if (v.OwnerHeroID == ownercolosseumheroid) {
                v.ColoLeaderShip = 0;
                v.ColoBrave = 0;
                v.ColoIntellect = 0;
                v.ColoSoldierCount = 0;

                v.ColoNormalAttack = 0;
                v.ColoNormalDefence = 0;
                v.ColoSkillAttack = 0;
                v.ColoSkillDefence = 0;
                v.ColoMagicAttack = 0;
                v.ColoMagicDefence = 0;
                break;
            }
        }

        // Redraws with _curHeroid rather than the hero that was just cleared. If they are the
        // same, _stat drops to 0 and further refund clicks are blocked.
        tabEvent(_curHeroid);
    }

    //포인트 회수 요청
    private void PointReturn() {
        // Looks up the current hero's OwnerHeroID, because the request is keyed by that id and not
        // by EHeroID. If no active hero matches, nothing is sent.
        foreach (VoUdHero v in UserDataManager.GetInstance().Hero.GetAllActiveHeros()) {
            if (v.EHeroID == _curHeroid) {
                // Type 1 is the free refund, and its cost is priced by _arenaReturn[0].
                SMSendManager.GetInstance().RequestColosseumReturnHeroStat(v.OwnerHeroID, 1);
                break;
            }
        }
    }

    //골드 지불 후 포인트 회수 (돈이 없으면 구입 팝업)
    private void GoldReturn() {
        //돈이 있으면
        if (_arenaReturn[_returnType - 1].Point <= UserDataManager.GetInstance().Player.GetPoint()) {
            // The check compares only the tier's flat Point against the player's balance. It does
            // not use the _stat-scaled total shown in the popup.
            foreach (VoUdHero v in UserDataManager.GetInstance().Hero.GetAllActiveHeros()) {
                if (v.EHeroID == _curHeroid) {
                    // Sends _returnType unchanged, so the values 2 to 4 go straight to the
                    // request.
                    SMSendManager.GetInstance().RequestColosseumReturnHeroStat(v.OwnerHeroID, _returnType);
                    break;
                }
            }
        }
        //돈이 없으면
        else {
            // If the player confirms this popup, buyGold opens the purchase screen. The title is
            // empty.
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, buyGold);
        }
    }

    /// <summary>
    /// Passed as the confirm callback of the insufficient-funds popup.
    /// </summary>
    private void buyGold() {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
    }

    /// <summary>
    /// Shows the skill tooltip only for skills with ESkillTypeID 1, and any other type shows
    /// nothing. Release always hides the tooltip, even if it was never shown.
    /// </summary>
    public void OnPressSkill(GameObject go, bool bPress) {
        if (bPress) {
            VoGdHero vo = GameDataManager.GetInstance().GetHeroData(_curHeroid);
            VoGdSkill skill = GameDataManager.GetInstance().GetSkillData(vo.ESkillID);

            if (skill != null && skill.ESkillTypeID == 1) {
                string buffDesc = GameDataManager.GetInstance().GetLang(skill.Name + "_DESP");

                _desp1.SetActive(true);

                // Setting lineWidth to 0 lets the label lay out unwrapped, so relativeSize.x gives
                // the full single-line width.
                _desp1.GetComponentInChildren<UILabel>().lineWidth = 0;
                _desp1.GetComponentInChildren<UILabel>().text = buffDesc;

                float spriteWidth = _desp1.GetComponentInChildren<UILabel>().relativeSize.x;

                // The width is relativeSize.x times 20 plus 20. For example, 30 gives 620, and
                // ceil(620 / 514) gives 2 lines.
                float lineNum = Mathf.CeilToInt(((spriteWidth * 20) + 20) / maxLineWidth);

                if ((spriteWidth * 20) + 20 > maxLineWidth) {
                    // Wrapping at 494, which is maxLineWidth minus 20, keeps the text inside the
                    // 514-wide background. The background height is 31 per line, so 62 for two
                    // lines.
                    _desp1.GetComponentInChildren<UILabel>().lineWidth = (int)(maxLineWidth - 20);
                    _desp1.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31 * lineNum, 1);
                } else {
                    // For text that fits, the background is one 31-high row sized to the text. For
                    // example, a relativeSize.x of 10 gives a width of 220.
                    _desp1.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3((spriteWidth * 20) + 20, 31, 1);
                }
            }
        } else {
            _desp1.SetActive(false);
        }
    }

    /// <summary>
    /// Works like OnPressSkill, but always shows the soldier description with no type check, using
    /// the same width and line arithmetic on _desp2.
    /// </summary>
    public void OnPressArmy(GameObject go, bool bPress) {
        if (bPress) {
            VoGdHero vo = GameDataManager.GetInstance().GetHeroData(_curHeroid);

            _desp2.SetActive(true);

            _desp2.GetComponentInChildren<UILabel>().lineWidth = 0;

            // Looks up the soldier row by the hero's ESoldierID and builds the language key from
            // its Name plus the suffix _DESP.
            string soldierName = GameDataManager.GetInstance().GetSolderData(vo.ESoldierID).Name;
            string soldierDesc = GameDataManager.GetInstance().GetLang(soldierName + "_DESP");
            _desp2.GetComponentInChildren<UILabel>().text = soldierDesc;

            float spriteWidth = _desp2.GetComponentInChildren<UILabel>().relativeSize.x;

            float lineNum = Mathf.CeilToInt(((spriteWidth * 20) + 20) / maxLineWidth);

            if ((spriteWidth * 20) + 20 > maxLineWidth) {
                _desp2.GetComponentInChildren<UILabel>().lineWidth = (int)(maxLineWidth - 20);
                _desp2.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31 * lineNum, 1);
            } else {
                _desp2.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3((spriteWidth * 20) + 20, 31, 1);
            }
        } else {
            _desp2.SetActive(false);
        }
    }

    /// <summary>
    /// Removes every handler added in Awake. Each handler must be removed before its GameObject
    /// field is set to null, because Get is called on those fields.
    /// </summary>
    void OnDestroy() {
        _soldierConfig = null;
        _arenaReturn = null;

        pointPopup = null;

        UIEventListener.Get(_type1).onClick -= OnClickEvent;
        UIEventListener.Get(_type2).onClick -= OnClickEvent;
        UIEventListener.Get(_type3).onClick -= OnClickEvent;

        _type1 = null;
        _type2 = null;
        _type3 = null;

        UIEventListener.Get(_btnGold).onClick -= OnClickEvent;
        UIEventListener.Get(_btnNormal).onClick -= OnClickEvent;

        UIEventListener.Get(_btnConfirm).onClick -= OnClickEvent;
        UIEventListener.Get(_btnCancel).onClick -= OnClickEvent;

        _btnGold = null;
        _btnNormal = null;

        _btnConfirm = null;
        _btnCancel = null;

        // The label objects are looked up again by path, because Awake did not store them in
        // fields.
        UIEventListener.Get(this.transform.Find("HeroInformation/UI_HERO_SOLDIERTYPE").gameObject).onPress -= OnPressArmy;
        UIEventListener.Get(this.transform.Find("HeroInformation/UI_HERO_SKILLTYPE").gameObject).onPress -= OnPressSkill;

        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingReturnEvent -= returnEvent;
        EventDispatcher.ArenaEventDispatcher.GetInstance().OnArenaSettingTabEvent -= tabEvent;
    }
}
