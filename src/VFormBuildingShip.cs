/*
 * Drives the ship-building info panel: it shows the selected ship's description, the daily make
 * count, the cooldown and up to twelve artisan skill icons. Clicks become a build request, a
 * switch to the room-creation form, or a paid cooldown reset. Awake caches the child widgets and
 * subscribes to button and workshop events, and OnDestroy removes those subscriptions. The
 * workshop's waiting time decides most of it: while it is positive, Update redraws the countdown
 * every frame and the build button turns into a speed-up button. When it reaches zero, Update
 * calls setInfor once to restore the normal look.
 */
using UnityEngine;
using Util;
using System;
using Model.GameData.vo;

public class VFormBuildingShip : MonoBehaviour 
{
    /// <summary>
    /// setInfor shows this object only while a cooldown is running and hides it otherwise.
    /// </summary>
    public GameObject AnimationGO;
    private UILabel[] _lbs;
    private UIImageButton[] _btns;
    private UISprite[] _sprs;

    private UILabel _txtShipInfor = null;
    private UILabel _txtRemainTime = null;
    private UILabel _txtBtn = null;
    private UILabel _txtRemainCount = null;
    private UIImageButton _btnBuilding = null;
    private UIImageButton _btnCreate = null;
    private UISprite _sprShip = null;
    private UISprite _sprBtn = null;
    private UISprite _sprSkill01 = null;
    private UISprite _sprSkill02 = null;
    private UISprite _sprSkill03 = null;
    private UISprite _sprSkill04 = null;
    private UISprite _sprSkill05 = null;
    private UISprite _sprSkill06 = null;
    private UISprite _sprSkill07 = null;
    private UISprite _sprSkill08 = null;
    private UISprite _sprSkill09 = null;
    private UISprite _sprSkill10 = null;
    private UISprite _sprSkill11 = null;
    private UISprite _sprSkill12 = null;
    /// <summary>
    /// Holds the twelve skill icon sprites in the order SkillIcon1 to SkillIcon12, so setInfor can
    /// fill them by index.
    /// </summary>
    private UISprite[] _arrSkill = null;

    /// <summary>
    /// This is the selected ship. When it is null, refreshShipDesc falls back to the ship for the
    /// workshop's total level. Hide clears it, so the next Show starts from that default again.
    /// </summary>
    private VoGdShip _currentData = null;
    /// <summary>
    /// setInfor sets this when it sees a running cooldown. Update uses it to call setInfor exactly
    /// once after the cooldown has run out.
    /// </summary>
    private bool _isTimer = false;

    private void Awake() 
    {
        _lbs= gameObject.GetComponentsInChildren<UILabel>();
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _sprs = gameObject.GetComponentsInChildren<UISprite>();

        _txtShipInfor = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_SHIP_DETAIL_1");
        _txtRemainTime = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_CD");
        _txtBtn = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_SHIP_BTN_BUILD");
        _txtRemainCount = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_INFO2");

        _btnBuilding= CommonUtil.GetInstance().GetImgButton(_btns, "ShipBuildingBtn");
        _btnCreate= CommonUtil.GetInstance().GetImgButton(_btns, "ShipTeamBtn");
        _sprBtn = CommonUtil.GetInstance().GetSprite(_sprs, "sprBackground");
        _sprShip= CommonUtil.GetInstance().GetSprite(_sprs, "Sprite (Ship_17)");
        
        _sprSkill01 = CommonUtil.GetInstance().GetSprite(_sprs,"SkillIcon1");
        _sprSkill02 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon2");
        _sprSkill03 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon3");
        _sprSkill04 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon4");
        _sprSkill05 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon5");
        _sprSkill06 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon6");
        _sprSkill07 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon7");
        _sprSkill08 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon8");
        _sprSkill09 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon9");
        _sprSkill10 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon10");
        _sprSkill11 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon11");
        _sprSkill12 = CommonUtil.GetInstance().GetSprite(_sprs, "SkillIcon12");

        _arrSkill = new UISprite[12];
        _arrSkill[0] = _sprSkill01;
        _arrSkill[1] = _sprSkill02;
        _arrSkill[2] = _sprSkill03;
        _arrSkill[3] = _sprSkill04;
        _arrSkill[4] = _sprSkill05;
        _arrSkill[5] = _sprSkill06;
        _arrSkill[6] = _sprSkill07;
        _arrSkill[7] = _sprSkill08;
        _arrSkill[8] = _sprSkill09;
        _arrSkill[9] = _sprSkill10;
        _arrSkill[10] = _sprSkill11;
        _arrSkill[11] = _sprSkill12;

    
        // Both buttons share OnClickBtn, which tells them apart by GameObject name, so each
        // object's name must match its case label.
        UIEventListener.Get(_btnBuilding.gameObject).onClick +=OnClickBtn;
        UIEventListener.Get(_btnCreate.gameObject).onClick +=OnClickBtn;


        // These dispatcher subscriptions outlive this component unless OnDestroy removes them,
        // which it does for both.
        WorkshopEventDispatcher.GetInstance().OnClickShip +=OnClickShip;
        WorkshopEventDispatcher.GetInstance().OnReciveResetWaitTime += OnReciveResetWaitTime;
    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() 
    {
        // While the cooldown is positive, the countdown label is rewritten every frame with the
        // formatted remaining seconds, prefixed by an NGUI red color tag.
        if (UserDataManager.GetInstance().WorkShop.GetWaittingTime() > 0)
        {
            if (0 < UserDataManager.GetInstance().WorkShop.GetWaittingTime())
            {
                _txtRemainTime.text = "[FF0000]" + CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CD"), CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().WorkShop.GetWaittingTime()));
            }
            else
            {
                _txtRemainTime.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CD"), CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().WorkShop.GetWaittingTime()));
            }
            
        }
        else if (_isTimer)
        {
            // setInfor clears _isTimer when no cooldown remains, so this branch runs only once per
            // finished cooldown.
            setInfor();
        }
    }

    private void OnDestroy()
    {

        // Removes exactly the handlers that Awake added, both the button listeners and the
        // dispatcher events.
        UIEventListener.Get(_btnBuilding.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnCreate.gameObject).onClick -= OnClickBtn;
        _lbs = null;
        _btns = null;
        _sprs = null;
        _txtShipInfor = null;
        _txtRemainTime = null;
        _txtBtn = null;
        _txtRemainCount = null;
        _btnBuilding = null;
        _btnCreate = null;
        _sprShip = null;
        for (int i = 0; i < 12; i++)
        {
            _arrSkill[i] = null;
        }
        _arrSkill = null;
        WorkshopEventDispatcher.GetInstance().OnClickShip -= OnClickShip;
        WorkshopEventDispatcher.GetInstance().OnReciveResetWaitTime -= OnReciveResetWaitTime;
        
    }
    public void OnReciveResetWaitTime()
    {
        setInfor();
    }
    /// <summary>
    /// refreshShipDesc picks a default ship when none is selected, so Show works before any ship
    /// has been clicked.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        refreshShipDesc();
        setInfor(); 
    }

    public void Hide()
    {
        // Dropping the selection here makes the next Show fall back to the level-based default
        // ship.
        _currentData = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Both buttons check the cooldown first. While it runs, the click offers a reset that costs
    /// needGold() points, shown against the player's current points, and confirming calls
    /// OnResetWaitTime. Otherwise an action needs more than zero daily makes left and at least
    /// BaseProductCost coins.
    /// </summary>
    public void OnClickBtn(GameObject go)
    {
        switch (go.name)
        {
            case "ShipBuildingBtn":
                if (0 < UserDataManager.GetInstance().WorkShop.GetWaittingTime())
                {
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);   
                    // ConvTagMsg fills the cost into the message, and the {2} tag is then replaced
                    // with the player's formatted point total.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, CommonUtil.GetInstance()
                        .ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CD_COST"), needGold())
                        .Replace("{2}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())),
                        string.Empty,
                        OnResetWaitTime);
                }
                else
                {
                    if (UserDataManager.GetInstance().WorkShop.GetMakeCount() > 0)
                    {
                        if (UserDataManager.GetInstance().Player.GetCoin() >= _currentData.BaseProductCost)
                        {
                            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                            // Sends the make-room request directly for the selected ship, with the
                            // arguments 0, -1, 0 as they stand. VFormCreateShipRoom sends this
                            // same request with its own level limit and guild flag.
                            SMSendManager.GetInstance().ReqeustMakeShipRoom(_currentData.idx, 0, -1, 0);
                        }
                        else
                        {
                            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_440404"), string.Empty, null);
                        }
                    }
                    else
                    {
                        string time;
                        // With no makes left, the popup shows the time remaining until the daily
                        // reset, computed by GetremainTimeDaily with these arguments and formatted
                        // through ERROR_440503_GL.
                        time = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true, 0, 0), "ERROR_440503_GL",false);
                        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, time, string.Empty, null);
                    }
                }
                break;
            case "ShipTeamBtn":
                if (0 < UserDataManager.GetInstance().WorkShop.GetWaittingTime())
                {
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);   
                    // Builds the same cost message as the build button, but substitutes {1} with
                    // plain string Replace instead of ConvTagMsg.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, 
                        GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CD_COST").Replace("{1}", needGold().ToString())
                    .Replace("{2}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())), string.Empty, OnResetWaitTime);
                }
                else
                {
                    // Unlike the build case, the click sound plays here before the make-count and
                    // coin checks.
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                    if (UserDataManager.GetInstance().WorkShop.GetMakeCount() > 0)
                    {
                        if (UserDataManager.GetInstance().Player.GetCoin() >= _currentData.BaseProductCost)
                        {
                            // Hands the selected ship to the room-creation tab. No request is sent
                            // at this point.
                            WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.ROOM_CREATE_TAB, _currentData);

                        }
                        else
                        {
                            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_440404"), string.Empty, null);
                        }
                    }
                    else
                    {
                        string time;
                        time = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true, 0, 0), "ERROR_440503_GL",false);
                        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, time, string.Empty, null);
                    }
                }
                break;
        }
    }

    public void OnResetWaitTime()
    {
        // Only the request is sent here. The panel is redrawn by OnReciveResetWaitTime, not by
        // this method.
        SMSendManager.GetInstance().RequestInitRemainTime();
    }

    public void OnClickShip(VoGdShip data)
    {
        _currentData = data;
        // Only the description is refreshed. The cooldown, make count and skill icons are left as
        // they are.
        refreshShipDesc();
    }

    private int needGold() {
        int result = 0;
        // The cost is 0.6 per minute of remaining wait, rounded up. For 150 s: 150/60 = 2.5, times
        // 0.6 = 1.5, ceiling 2. For 60 s: 0.6, ceiling 1. For 0 s the cost is 0.
        result = Convert.ToInt32(Math.Ceiling((UserDataManager.GetInstance().WorkShop.GetWaittingTime() / 60f) * 0.6f));
        return result;
    }

    private void setInfor()
    {
        // Shows the remaining make count against a fixed total of 10.
        _txtRemainCount.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_INFO2"), UserDataManager.GetInstance().WorkShop.GetMakeCount().ToString(), "10");
        // A running cooldown swaps the button to the speed-up caption and cash sprites. The else
        // branch restores the build caption and the normal sprites.
        if (UserDataManager.GetInstance().WorkShop.GetWaittingTime() > 0)
        {
            _txtRemainTime.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CD"), CommonUtil.GetInstance().SecondToString(UserDataManager.GetInstance().WorkShop.GetWaittingTime()));
            AnimationGO.SetActive(true);
            _txtBtn.text = GameDataManager.GetInstance().GetLang("UI_BUTTON_SPEED");
            _sprBtn.spriteName = "button_cash01";
            _btnBuilding.normalSprite = "button_cash01";
            _btnBuilding.pressedSprite = "button_cash02";
            _btnBuilding.hoverSprite = "button_cash02";
            _isTimer = true;
        }
        else
        {
            _isTimer = false;
            _txtRemainTime.text = string.Empty;
            _txtBtn.text =  GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_SHIP_BTN_BUILD");
            AnimationGO.SetActive(false);
            _sprBtn.spriteName = "img_UI_botten_01";
            _btnBuilding.normalSprite = "img_UI_botten_01";
            _btnBuilding.hoverSprite = "img_UI_botten_02";
            _btnBuilding.pressedSprite = "img_UI_botten_02";
        }

        // Icons are packed to the front: index advances only for non-null artisan entries, so
        // entries at 0 and 5 fill slots 0 and 1. A shown slot is never hidden later, because the
        // hide at i never falls behind index. The artisan list is read at positions 0 to 11, so it
        // needs at least twelve entries.
        int index = 0;

        for (int i = 0; i < 12; i++) 
        {
            _arrSkill[i].gameObject.SetActive(false);
            if (UserDataManager.GetInstance().WorkShop.GetMeetArtisanInfor()[i] != null)
            {
                _arrSkill[index].gameObject.SetActive(true);
                _arrSkill[index].spriteName = UserDataManager.GetInstance().WorkShop.GetMeetArtisanInfor()[i].IconName;
                index++;
            }
        }
        
        
    }

    private void refreshShipDesc()
    {
        // With no ship selected, this falls back to the ship matching the workshop's total level
        // and keeps it as the selection.
        _currentData = _currentData ?? GameDataManager.GetInstance().GetEShip(UserDataManager.GetInstance().WorkShop.GetTotalLevel());
        // Displayed success rates are the ship's base rates plus the workshop bonuses:
        // DefaultSuccessRate 50 plus GetNormalRate 5 shows 55.
        _txtShipInfor.text = CommonUtil.GetInstance().ConvTagMsg(
            GameDataManager.GetInstance().GetLang(_currentData.Desc),
            _currentData.Level.ToString(),
            _currentData.BaseProductCost.ToString(),
            _currentData.BaseSellCost.ToString(),
            (_currentData.DefaultSuccessRate + UserDataManager.GetInstance().WorkShop.GetNormalRate()).ToString(),
            (_currentData.HighSuccessRate + UserDataManager.GetInstance().WorkShop.GetHighRate()).ToString());
        // Ship art is chosen by idx, so idx 17 shows sprite "Ship_17".
        _sprShip.spriteName = "Ship_" + _currentData.idx;
    }

}
