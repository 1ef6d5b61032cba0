/*
 * Runs the workshop visit tab. It shows mission text and coin rewards for three difficulty levels,
 * a choice of three artisans to visit, five slots of recently met artisans, and the visit and
 * refresh buttons. Awake wires clicks and WorkshopEventDispatcher callbacks, then asks the server
 * for workshop info through SMSendManager. The data is read from UserDataManager.WorkShop, and the
 * callbacks redraw each section from there. The selected artisan is kept in _currentData and
 * _selectedIndex, which setListTab and OnClickArtist share and the visit request reads. Disabling
 * the tab destroys it, and OnDestroy detaches every handler.
 */
using System;
using Model.GameData.vo;
using UnityEngine;
using Util;

public class VVisitTab : MonoBehaviour
{
    private UIImageButton[] _btns;
    private UILabel[] _lbs;
    private UISprite[] _spr;
    private UICheckbox[] _checkBox;

    /// <summary>
    /// Three artisan choice slots set in the inspector; each needs VBtnWorkshopArtisan and
    /// UICheckbox components.
    /// </summary>
    public GameObject SelectVisit1;
    public GameObject SelectVisit2;
    public GameObject SelectVisit3;

    private UILabel _txtLevel1;
    private UILabel _txtLevel2;
    private UILabel _txtLevel3;
    private UILabel _txtLevel1Gold;
    private UILabel _txtLevel2Gold;
    private UILabel _txtLevel3Gold;
    private UILabel _txtRemainCount;
    private UILabel _txtEffect;
    private UILabel _txtMeetArtist;

    private UIImageButton _btnMeet;
    private UIImageButton _btnRefreshGold;

    private UISprite _sprEffectIcon;

    private UICheckbox _checkArtist1;
    private UICheckbox _checkArtist2;
    private UICheckbox _checkArtist3;
    private UICheckbox _checkArtist4;
    private UICheckbox _checkArtist5;

    /// <summary>
    /// Five recently met artisan slots, each needing VBtnVisitArtisan and BoxCollider components.
    /// </summary>
    public GameObject MeetArtistGO01;
    public GameObject MeetArtistGO02;
    public GameObject MeetArtistGO03;
    public GameObject MeetArtistGO04;
    public GameObject MeetArtistGO05;

    private GameObject[] _arrArtist;
    private GameObject[] _arrMeetArtist;

    /// <summary>
    /// The artisan the visit button sends, and its slot index 0..2, which setListTab uses to
    /// re-pick it when the list is redrawn.
    /// </summary>
    private VoGdArtisan _currentData;
    private int _selectedIndex;

    private void Awake()
    {
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _spr = gameObject.GetComponentsInChildren<UISprite>();

        _txtLevel1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_MASTER_NAME_1");
        _txtLevel2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_MASTER_NAME_2");
        _txtLevel3 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_MASTER_NAME_3");

        _txtLevel1Gold = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT_AWARD_MONEY_01");
        _txtLevel2Gold = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT_AWARD_MONEY_02");
        _txtLevel3Gold = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT_AWARD_MONEY_03");
        _txtRemainCount = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_RIGHT_TITLE");
        _txtEffect = CommonUtil.GetInstance().GetLabel(_lbs, "UI_ASSOCIATION_MASTER_DESC_1");
        _txtMeetArtist = CommonUtil.GetInstance().GetLabel(_lbs, "txtMeetHero");

        // Both buttons go to OnClickBtn, which acts on the clicked object's name, so the action
        // follows the object names RefreshBtn and VisitBtn.
        _btnMeet = CommonUtil.GetInstance().GetImgButton(_btns, "RefreshBtn");
        _btnRefreshGold = CommonUtil.GetInstance().GetImgButton(_btns, "VisitBtn");

        // The arrays let the loops here and in OnDestroy treat the inspector slots by index; the
        // counts 3 and 5 are repeated in every loop.
        _arrArtist = new GameObject[3];
        _arrArtist[0] = SelectVisit1;
        _arrArtist[1] = SelectVisit2;
        _arrArtist[2] = SelectVisit3;

        _arrMeetArtist = new GameObject[5];
        _arrMeetArtist[0] = MeetArtistGO01;
        _arrMeetArtist[1] = MeetArtistGO02;
        _arrMeetArtist[2] = MeetArtistGO03;
        _arrMeetArtist[3] = MeetArtistGO04;
        _arrMeetArtist[4] = MeetArtistGO05;

        _sprEffectIcon = CommonUtil.GetInstance().GetSprite(_spr, "sprSkillIcon");
        
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(_arrArtist[i]).onClick += OnClickArtist;
        }

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(_arrMeetArtist[i]).onClick += OnClickVisitedBtn;
            
        }
        UIEventListener.Get(_btnMeet.gameObject).onClick += OnClickBtn;
        UIEventListener.Get(_btnRefreshGold.gameObject).onClick += OnClickBtn;

        // Server replies arrive through these three events; OnDestroy removes them again so a
        // destroyed tab is not called.
        WorkshopEventDispatcher.GetInstance().OnReciveVisitArtisanInfo += OnReciveVisitArtisanInfor;
        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisan += OnReciveMeetArtisan;
        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisanRefresh += OnReciveMeetArtisanRefresh;

        // SetLang runs over all labels first; SetLabels then sets seven labels explicitly from the
        // language table by name.
        GameDataManager.GetInstance().SetLang(_lbs);

        // The tab shows no workshop data until OnReciveVisitArtisanInfor fires in reply to this
        // request.
        SMSendManager.GetInstance().ReqeustWorkShopInfo();

        SetLabels();
    }

    void SetLabels()
    {
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_LEFT_TITLE").text = GameDataManager.GetInstance().GetLang("UI_GUILD_LEFT_TITLE");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT1").text = GameDataManager.GetInstance().GetLang("UI_GUILD_EVT1");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT2").text = GameDataManager.GetInstance().GetLang("UI_GUILD_EVT2");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_EVT3").text = GameDataManager.GetInstance().GetLang("UI_GUILD_EVT3");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_BTN_REFRESH").text = GameDataManager.GetInstance().GetLang("UI_GUILD_BTN_REFRESH");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_BTN_VISIT").text = GameDataManager.GetInstance().GetLang("UI_GUILD_BTN_VISIT");
        CommonUtil.GetInstance().GetLabel(_lbs, "UI_GUILD_LEFT_SUBTITLE").text = GameDataManager.GetInstance().GetLang("UI_GUILD_LEFT_SUBTITLE");
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Runs after OnDisable destroys the object; it undoes every subscription made in Awake and
    /// drops the cached references.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(_arrArtist[i]).onClick -= OnClickArtist;
            _arrArtist[i] = null;
        }
        _arrArtist = null;

        UIEventListener.Get(_btnMeet.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnRefreshGold.gameObject).onClick -= OnClickBtn;
    
        _btns = null;
        _lbs = null;
        _spr = null;
        
        _txtLevel1 = null;
        _txtLevel2 = null;
        _txtLevel3 = null;
        _txtLevel1Gold = null;
        _txtLevel2Gold = null;
        _txtLevel3Gold = null;
        _txtRemainCount = null;
        _txtEffect = null;
        _txtMeetArtist = null;

        _btnMeet = null;
        _btnRefreshGold = null;

        _sprEffectIcon = null;

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(_arrMeetArtist[i]).onClick -= OnClickVisitedBtn;
            _arrMeetArtist[i] = null;
        }
        _arrMeetArtist = null;

        WorkshopEventDispatcher.GetInstance().OnReciveVisitArtisanInfo -= OnReciveVisitArtisanInfor;
        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisan -= OnReciveMeetArtisan;
        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisanRefresh -= OnReciveMeetArtisanRefresh;
    }

    /// <summary>
    /// Full redraw once the data arrives: mission texts, the artisan list, then the met slots.
    /// </summary>
    public void OnReciveVisitArtisanInfor()
    {
        setMissionTab();
        setListTab();
        setMeetTab();
    }

    /// <summary>
    /// With all three mission values 0, one popup reports the coin reward. Otherwise one popup
    /// opens for each positive mission value, and the coin amount is not shown. For (500, 0, 2, 0)
    /// only a popup for the value 2 opens. The list and met slots are redrawn afterwards because a
    /// visit changes both.
    /// </summary>
    public void OnReciveMeetArtisan(int coin, int mission1, int mission2, int mission3)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2, false);
        if (mission1 == 0 && mission2 == 0 && mission3 == 0)
        {
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_MONEY"), coin), false);
        }
        else
        {
            if (mission1 > 0)
            {
                PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT"), string.Empty, mission1.ToString()), false);
            }
            if (mission2 > 0)
            {
                PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT"), string.Empty, mission2.ToString()), false);
            }
            if (mission3 > 0)
            {
                PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT"), string.Empty, mission3.ToString()), false);
            }
        }

        setListTab();
        setMeetTab();
    }

    /// <summary>
    /// A refresh replaces the artisan choices, so only the list is redrawn.
    /// </summary>
    public void OnReciveMeetArtisanRefresh()
    {
        setListTab();
    }

    /// <summary>
    /// Unchecks all three slots before checking the clicked one, so just one selection shows. It
    /// then stores the slot's data and index for the visit request and redraws the list and effect
    /// text.
    /// </summary>
    public void OnClickArtist(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        for (int i = 0; i < 3; i++)
        {
            _arrArtist[i].GetComponent<VBtnWorkshopArtisan>().SetCheck(false);
        }

        go.GetComponent<VBtnWorkshopArtisan>().SetCheck(true);
        _currentData = go.GetComponent<VBtnWorkshopArtisan>().GetData();
        _selectedIndex = go.GetComponent<VBtnWorkshopArtisan>().GetSlotIndex();
        setListTab();
    }

    /// <summary>
    /// Only shows the clicked met artisan's name; the selection is unchanged. Empty slots get no
    /// click because setMeetTab shrinks their colliders to zero.
    /// </summary>
    public void OnClickVisitedBtn(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        _txtMeetArtist.text = GameDataManager.GetInstance().GetLang(go.GetComponent<VBtnVisitArtisan>().GetData().Name);
    }

    /// <summary>
    /// Callback for the not-enough-points popup; opens the large popup with id 36.
    /// </summary>
    private void buyGold()
    {
        PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
    }

    public void OnClickBtn(GameObject go)
    {
        switch(go.name)
        {
            case "RefreshBtn":
                // Refresh needs more than 5 points. The confirmation text fills in 5 and the
                // player's current points, and OK sends the reset request through OnRefresh.
                if (checkRefresh() == true)
                {
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("VistTAPGOLD_ERROR"), 5).Replace("{2}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())), string.Empty, OnRefresh);
                }
                else {
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("ERROR_80001"), string.Empty, buyGold);
                }
                break;

            case "VisitBtn":
                // A visit needs at least one remaining visit. Otherwise a message shows the
                // remaining time computed by GameTime.GetremainTimeDaily.
                if (checkMeet() == true)
                {
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
                    SMSendManager.GetInstance().ReqeustVisitArtisan(_currentData.idx);
                }
                else
                {
                    string sTime = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true), "ERROR_430303_GL");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, sTime, string.Empty);
                }
                break;
        }
    }

    /// <summary>
    /// The server reply arrives as OnReciveMeetArtisanRefresh.
    /// </summary>
    public void OnRefresh()
    {
        SMSendManager.GetInstance().ReqeustResetVisitArtisan();
    }

    /// <summary>
    /// Difficulty 1 names two items, 2 names three and 3 names four, joined with " + ", so
    /// GetDifficalty must return at least that many entries. Each reward is player level times that
    /// level's CoinPN: level 12 with CoinPN 50 shows 600.
    /// </summary>
    private void setMissionTab()
    {
        string strLv1 = GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(1)[0].Name) + " + "
               +GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(1)[1].Name);
        string strLv2 = GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(2)[0].Name) + " + "
              + GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(2)[1].Name) + " + "
             +GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(2)[2].Name);
        string strLv3 = GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(3)[0].Name) + " + "
              + GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(3)[1].Name) + " + "
              + GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(3)[2].Name) + " + "
              + GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetDifficalty(3)[3].Name);

        _txtLevel1.text = strLv1;
        _txtLevel2.text = strLv2;
        _txtLevel3.text = strLv3;

        _txtLevel1Gold.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_EVT_AWARD_MONEY"),
            UserDataManager.GetInstance().Player.GetLevel() * GameDataManager.GetInstance().GetEArtisanEvent(1).CoinPN);

        _txtLevel2Gold.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_EVT_AWARD_MONEY"),
           UserDataManager.GetInstance().Player.GetLevel() * GameDataManager.GetInstance().GetEArtisanEvent(2).CoinPN);

        _txtLevel3Gold.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_EVT_AWARD_MONEY"),
            UserDataManager.GetInstance().Player.GetLevel() * GameDataManager.GetInstance().GetEArtisanEvent(3).CoinPN);
    }

    private void setListTab()
    {
        // The remaining visit count is placed into the title text through ConvTagMsg.
        _txtRemainCount.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_RIGHT_TITLE"), UserDataManager.GetInstance().WorkShop.GetVisitCount());
        VoGdArtisan[] arrArtisan = UserDataManager.GetInstance().WorkShop.GetVisitArtisan();
        VoGdArtisan[] arrMeetData = UserDataManager.GetInstance().WorkShop.GetMeetArtisanInfor();

        // GetVisitArtisan must return at least three entries. The met table is indexed by artisan
        // idx minus one, so idx values start at 1, and a filled entry there marks the slot as
        // visited.
        for (int i = 0; i < 3; i++)
        {
            _arrArtist[i].GetComponent<VBtnWorkshopArtisan>().SetData(arrArtisan[i], i);

            if (arrMeetData[arrArtisan[i].idx - 1] == null)
            {
                _arrArtist[i].GetComponent<VBtnWorkshopArtisan>().SetVisited(false);
            }

            else
            {
                _arrArtist[i].GetComponent<VBtnWorkshopArtisan>().SetVisited(true);
            }
        }

        // With no selection yet, slot 0 is selected and all checkboxes are cleared first. Later
        // redraws re-read the same slot from the fresh array, so the selection's data follows a
        // refresh.
        if (_currentData == null)
        {
            _currentData = _arrArtist[0].GetComponent<VBtnWorkshopArtisan>().GetData();
            for (int i = 0; i < 3; i++)
            {
                _arrArtist[i].GetComponent<VBtnWorkshopArtisan>().SetCheck(false);
                _arrArtist[i].GetComponent<UICheckbox>().startsChecked = false;
            }

            _arrArtist[0].GetComponent<VBtnWorkshopArtisan>().SetCheck(true);
            _arrArtist[0].GetComponent<UICheckbox>().isChecked = true;
            _selectedIndex = 0;
        }

        else
        {
            _currentData = arrArtisan[_selectedIndex];
        }

        // The effect text and icon always reflect the current selection.
        _txtEffect.text = GameDataManager.GetInstance().GetLang(_currentData.Desc);
        _sprEffectIcon.spriteName = _currentData.IconName;
    }

    private void setMeetTab()
    {
        int count = 0;
        // Empty slots get a zero-size collider so they ignore clicks; filled slots get 104 by 104.
        for (int i = 0; i < 5; i++)
        {
            if (UserDataManager.GetInstance().WorkShop.GetLastVisitArtisan()[i] == null)
            {
                _arrMeetArtist[i].GetComponent<BoxCollider>().size = new Vector3(0f, 0f, 0f);
                _arrMeetArtist[i].GetComponent<VBtnVisitArtisan>().SetData(null);
            }
            else
            {
                _arrMeetArtist[i].GetComponent<BoxCollider>().size = new Vector3(104f, 104f, 0f);
                _arrMeetArtist[i].GetComponent<VBtnVisitArtisan>().SetData(UserDataManager.GetInstance().WorkShop.GetLastVisitArtisan()[i]);
                count++;
            }
        }

        // The name shown is that of the entry at index count-1: with three filled slots, the
        // artisan in slot 2.
        if (count == 0)
        {
            _txtMeetArtist.text = string.Empty;
        }

        else
        {
            _txtMeetArtist.text = GameDataManager.GetInstance().GetLang(UserDataManager.GetInstance().WorkShop.GetLastVisitArtisan()[count-1].Name);
        }
    }

    private bool checkMeet()
    {
        return UserDataManager.GetInstance().WorkShop.GetVisitCount() > 0;
    }

    private bool checkRefresh()
    {
        // Passes only with more than 5 points, so exactly 5 points fails.
        return UserDataManager.GetInstance().Player.GetPoint() > 5;
    }

	/// <summary>
	/// Disabling the tab destroys its whole object, which then runs OnDestroy and removes its
	/// handlers.
	/// </summary>
	private void OnDisable()
	{
			Destroy(gameObject);
	}
}
