/*
 * Drives a guild technology panel. On wake it finds its child widgets by name, subscribes to guild
 * events and asks the server for the research list. When OnTechList runs, it reads the player's
 * guild, fills ten list buttons and shows details for the selected tech. Clicking a list button
 * changes _selectIndex and redraws the details. The slider picks a donation as a fraction of what
 * remains of the player's daily allowance, and the donation button sends it after local checks. A
 * successful donation shows a message and requests the list again, which redraws the panel.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class VGuildTechTab : MonoBehaviour
{
    /// <summary>
    /// All image buttons under this object, gathered once in Awake and searched by name.
    /// </summary>
    private UIImageButton[] _btns;

    private UILabel[] _lbs;

    private UISprite[] _spr;

    private UISlider[] _sliders;

    /// <summary>
    /// Selected tech, from 1 to 10. It indexes _levelList and _DonationList, picks the Research
    /// field in getDonataion and builds the icon name. The first tech is selected at start.
    /// </summary>
    private int _selectIndex = 1;

    /// <summary>
    /// Must carry a UIGrid. It parents the list buttons and is the radio root for their checkboxes.
    /// </summary>
    public GameObject GoDragPanel;

    private UIGrid _grid;

    private UIImageButton _btnDonation;

    private UIImageButton _btnDefault;

    private UILabel _txtTechLevel;

    private UILabel _txtLimitLevel;

    private UILabel _txtExp;

    private UILabel _txtTechDesc;

    private UILabel _txtCurrentAmount;

    private UILabel _txtAmount;

    private UISprite _sprIcon;

    private UISlider _slider;

    /// <summary>
    /// Player guild, set in OnTechList. setInforTab reads it, so it must be set before a list click
    /// redraws the details.
    /// </summary>
    private VoUdGuild _data;

    private VoGdGuildResearch _gdData;

    /// <summary>
    /// List buttons created by setListTab. A count of 10 means they exist and only need fresh data.
    /// </summary>
    private List<GameObject> _btnList;

    /// <summary>
    /// Amount chosen on the slider. It is sent with a donation and shown in the success message.
    /// </summary>
    private int _currentAmount;

    /// <summary>
    /// Daily donation cap: player level times 200, e.g. level 15 gives 3000.
    /// </summary>
    private int _maxAmount;

    /// <summary>
    /// What remains of the cap today: _maxAmount minus DayNonationCoin, e.g. 3000 - 1200 = 1800.
    /// The slider scales this value.
    /// </summary>
    private int _currentMaxAmount;

    private void Awake()
    {
        this._btnList = new List<GameObject>();
        this._btns = base.gameObject.GetComponentsInChildren<UIImageButton>();
        this._lbs = base.gameObject.GetComponentsInChildren<UILabel>();
        this._spr = base.gameObject.GetComponentsInChildren<UISprite>();
        this._sliders = base.gameObject.GetComponentsInChildren<UISlider>();
        // The named lookups assume these children exist. Only the donation button is wired to
        // OnClickBtn here; the default button is hidden below.
        this._btnDonation = Util.CommonUtil.GetInstance().GetImgButton(this._btns, "UpLevelBTN");
        this._btnDefault = Util.CommonUtil.GetInstance().GetImgButton(this._btns, "DefaultBtn");
        UIEventListener.Get(this._btnDonation.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickBtn);
        this._btnDefault.gameObject.SetActive(false);
        this._txtTechLevel = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "SelectedTechLevel");
        this._txtLimitLevel = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_GROUPTECHNOLOGY_REQUIRE");
        this._txtExp = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_GROUPTECHNOLOGY_PROGRESS");
        this._txtTechDesc = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_GROUPTECHNOLOGY_0001_DESP");
        this._txtAmount = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_GROUPTECHNOLOGY_NOW");
        this._txtCurrentAmount = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_GROUPTECHNOLOGY_NOW2");
        this._sprIcon = Util.CommonUtil.GetInstance().GetSprite(this._spr, "SelectedTechImage");
        this._grid = this.GoDragPanel.GetComponent<UIGrid>();
        this._slider = Util.CommonUtil.GetInstance().GetSlider(this._sliders, "TechSlider");
        this._slider.onValueChange += new UISlider.OnValueChange(this.OnChangeSliderVal);
        // These subscriptions are on a shared dispatcher, so OnDestroy removes each of them.
        GuildEventDispatcher.GetInstance().OnReciveGuildResearch += new GuildEventDispatcher.OnReciveGuildResearchDelegate(this.OnTechList);
        GuildEventDispatcher.GetInstance().OnReciveSucessGuildTechDonation += new GuildEventDispatcher.OnReciveSucessGuildTechDonationDelegate(this.OnSucessDonatation);
        GuildEventDispatcher.GetInstance().OnReciveGuildBanned += new GuildEventDispatcher.OnReciveGuildBannedDelegate(this.OnBannedGuild);
        // The panel stays unfilled until OnTechList runs for the research event.
        SMSendManager.GetInstance().RequestGuildResearchList();
        GameDataManager.GetInstance().SetLang(this._lbs);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
        this._btns = null;
        this._lbs = null;
        this._spr = null;
        this._sliders = null;
        // Removal with a new delegate instance works because delegates compare equal by target and
        // method.
        UIEventListener.Get(this._btnDonation.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickBtn);
        this._btnDonation = null;
        this._btnDefault = null;
        this._txtTechLevel = null;
        this._txtLimitLevel = null;
        this._txtExp = null;
        this._txtTechDesc = null;
        this._txtAmount = null;
        this._txtCurrentAmount = null;
        this._sprIcon = null;
        this._grid = null;
        this._slider.onValueChange -= new UISlider.OnValueChange(this.OnChangeSliderVal);
        this._slider = null;
        GuildEventDispatcher.GetInstance().OnReciveGuildResearch -= new GuildEventDispatcher.OnReciveGuildResearchDelegate(this.OnTechList);
        GuildEventDispatcher.GetInstance().OnReciveSucessGuildTechDonation -= new GuildEventDispatcher.OnReciveSucessGuildTechDonationDelegate(this.OnSucessDonatation);
        GuildEventDispatcher.GetInstance().OnReciveGuildBanned -= new GuildEventDispatcher.OnReciveGuildBannedDelegate(this.OnBannedGuild);
        // removeObject iterates _btnList, so it must run before the list is nulled.
        this.removeObject();
        this._btnList = null;
    }

    public void OnBannedGuild()
    {
        // Shows the banned notice, then closes the large popup.
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_BANNED_GUILD"), string.Empty, null);
        PopupEventDispatcher.GetInstance().CloseLargePopActiont();
    }

    public void OnTechList()
    {
        this._data = UserDataManager.GetInstance().Guild.GetPlayerGuild();
        // The list is built before the details. Both read _data, which is set just above.
        this.setListTab();
        this.setInforTab();
    }

    public void OnSucessDonatation()
    {
        // The message uses _currentAmount, the amount last chosen on the slider.
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GuildTIP2"), this._currentAmount), string.Empty, null);
        // Requesting again refreshes levels, progress and the daily total; OnTechList then resets
        // the slider.
        SMSendManager.GetInstance().RequestGuildResearchList();
    }

    public void OnClickBtn(GameObject go)
    {
        string name = go.name;
        if (name == "UpLevelBTN")
        {
            // checkDonation shows its own popup and stops the request when the amount is refused.
            if (this.checkDonation())
            {
                EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
                SMSendManager.GetInstance().RequestGuildResearchDonation(this._selectIndex, this._currentAmount);
            }
        }
        else if (name == "DefaultBtn")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
            SMSendManager.GetInstance().RequestGuildResearchSelect(this._selectIndex);
        }
    }

    public void OnChangeSliderVal(float value)
    {
        // With nothing left today, the amount is forced to 0 and the slider is pinned at full,
        // matching what setInforTab sets.
        if (this._currentMaxAmount == 0)
        {
            this._currentAmount = 0;
            this._slider.sliderValue = 1f;
        }
        else
        {
            // Flooring keeps the amount within what remains. For example, 1800 * 0.37 gives 666,
            // and 1800 * 0.999 = 1798.2 gives 1798.
            this._currentAmount = (int)Math.Floor((double)((float)this._currentMaxAmount * value));
        }
        this._txtCurrentAmount.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPTECHNOLOGY_NOW2"), Util.CommonUtil.GetInstance().ConvNumToStr(this._currentAmount));
    }

    public void OnClickTechList(GameObject go)
    {
        // The sound plays only for an opened tech, but the selection changes either way.
        if (go.GetComponent<VBtnGuildTechList>().IsOpened())
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        }
        this._selectIndex = go.GetComponent<VBtnGuildTechList>().GetIndex();
        this.setInforTab();
    }

    private void setListTab()
    {
        // On later refreshes the existing ten buttons get new data. With any other count, ten
        // buttons with indices 1 to 10 are created and appended.
        if (this._btnList.Count == 10)
        {
            for (int i = 0; i < 10; i++)
            {
                this._btnList[i].GetComponent<VBtnGuildTechList>().SetData(i + 1, this._data);
            }
        }
        else
        {
            for (int j = 1; j < 11; j++)
            {
                // The prefab is loaded from Resources and instantiated once per button.
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/GuildTechListBtn"));
                Transform transform = gameObject.transform;
                transform.parent = this.GoDragPanel.transform;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                transform.localScale = Vector3.one;
                gameObject.layer = this.GoDragPanel.layer;
                gameObject.name = "TechBtn" + j;
                // A shared radio root keeps only one button checked. Only the button matching
                // _selectIndex starts checked.
                gameObject.GetComponent<UICheckbox>().radioButtonRoot = this.GoDragPanel.transform;
                gameObject.GetComponent<UICheckbox>().startsChecked = false;
                UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickTechList);
                // The list component is added at runtime and given its index and the guild data.
                VBtnGuildTechList vBtnGuildTechList = gameObject.AddComponent<VBtnGuildTechList>();
                vBtnGuildTechList.SetData(j, this._data);
                if (this._selectIndex == j)
                {
                    gameObject.GetComponent<UICheckbox>().startsChecked = true;
                }
                this._btnList.Add(gameObject);
            }
        }
        // Lays out the grid after buttons are created or updated.
        this._grid.Reposition();
    }

    private void setInforTab()
    {
        this._gdData = GameDataManager.GetInstance().GetGuildTech(this._selectIndex);
        VoGdGuildResearchDevelopCoin guildTechUpgradeInfor = GameDataManager.GetInstance().GetGuildTechUpgradeInfor(this._selectIndex);
        // The cost of the next level depends on the current level of the selected tech.
        int donataion = this.getDonataion(this._data._levelList[this._selectIndex]);
        // The donation button is hidden while the guild is below the tech's required level.
        if (this._gdData.NeedGuildLevel > UserDataManager.GetInstance().Guild.GetPlayerGuild().Level)
        {
            this._btnDonation.gameObject.SetActive(false);
        }
        else
        {
            this._btnDonation.gameObject.SetActive(true);
        }
        this._maxAmount = UserDataManager.GetInstance().Player.GetLevel() * 200;
        this._currentMaxAmount = this._maxAmount - UserDataManager.GetInstance().Guild.GetPlayerGuildMember().DayNonationCoin;
        // The slider resets to 0 when room is left, or to full when the cap is reached. The amount
        // label is reset to 0 further down.
        this._slider.sliderValue = (float)((this._currentMaxAmount != 0) ? 0 : 1);
        this._txtTechLevel.text = this._data._levelList[this._selectIndex].ToString();
        this._txtLimitLevel.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPTECHNOLOGY_REQUIRE"), this._gdData.NeedGuildLevel);
        this._txtExp.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPTECHNOLOGY_PROGRESS_GL"), new string[]
        {
            Util.CommonUtil.GetInstance().ConvNumToStr(this._data._DonationList[this._selectIndex]),
            Util.CommonUtil.GetInstance().ConvNumToStr(donataion)
        });
        this._txtTechDesc.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetGuildTech(this._selectIndex).Description);
        this._txtAmount.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPTECHNOLOGY_NOW"), new string[]
        {
            Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().DayNonationCoin),
            Util.CommonUtil.GetInstance().ConvNumToStr(this._maxAmount)
        });
        this._txtCurrentAmount.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPTECHNOLOGY_NOW2"), 0);
        // The index is padded to two digits, e.g. tech 3 gives "icon_gskill03".
        this._sprIcon.spriteName = "icon_gskill" + string.Format("{0:D2}", this._selectIndex);
    }

    private int getDonataion(int level)
    {
        VoGdGuildResearchDevelopCoin guildTechUpgradeInfor = GameDataManager.GetInstance().GetGuildTechUpgradeInfor(level);
        // The upgrade row is looked up by level, then the field for the selected tech is read. For
        // example, level 4 with tech 7 returns Research7 of level 4's row. Any index outside 1 to
        // 10 gives 0.
        switch (this._selectIndex)
        {
            case 1:
                return guildTechUpgradeInfor.Research1;
            case 2:
                return guildTechUpgradeInfor.Research2;
            case 3:
                return guildTechUpgradeInfor.Research3;
            case 4:
                return guildTechUpgradeInfor.Research4;
            case 5:
                return guildTechUpgradeInfor.Research5;
            case 6:
                return guildTechUpgradeInfor.Research6;
            case 7:
                return guildTechUpgradeInfor.Research7;
            case 8:
                return guildTechUpgradeInfor.Research8;
            case 9:
                return guildTechUpgradeInfor.Research9;
            case 10:
                return guildTechUpgradeInfor.Research10;
            default:
                return 0;
        }
    }

    private bool checkDonation()
    {
        // Refuses an amount larger than the player's coin and shows an error popup.
        if (this._currentAmount > UserDataManager.GetInstance().Player.GetCoin())
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_50703"), string.Empty, null);
            return false;
        }
        // Refuses when today's cap is used up or the chosen amount is 0. The message includes the
        // time left until the daily reset.
        if (UserDataManager.GetInstance().Guild.GetPlayerGuildMember().DayNonationCoin == this._maxAmount || this._currentAmount == 0)
        {
            string msg = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(0, 0, true, 0, 0), "ERROR_50701_GL", false);
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
            return false;
        }
        return true;
    }

    private void removeObject()
    {
        for (int i = 0; i < this._btnList.Count; i++)
        {
            // Each button's click handler is removed before the button is destroyed. Unity
            // performs the destroy at the end of the frame.
            UIEventListener.Get(this._btnList[i].gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickTechList);
            UnityEngine.Object.Destroy(this._btnList[i]);
            this._btnList[i] = null;
        }
        this._btnList.Clear();
    }

    private void OnDisable()
    {
        // Disabling the panel destroys it, so OnDestroy's cleanup follows. A new panel wakes and
        // requests the list again.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
