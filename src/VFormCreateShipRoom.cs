/*
 * Room-creation form for a chosen ship. Show receives the ship, resets the level limit and
 * unchecks the group-limit checkbox. Create sends a make-room request with the ship idx, the level
 * limit and a guild flag, and Back returns to the info tab. All four clickable objects share
 * OnClickEvent, which tells them apart by GameObject name.
 */
using UnityEngine;
using Util;
using Model.GameData.vo;

public class VFormCreateShipRoom : MonoBehaviour 
{
    private UILabel[] _lbs;
    private UIImageButton[] _btns;
    private UICheckbox[] _checks;
    private UIImageButton _btnCreate;
    private UIImageButton _btnCancle;
    private UICheckbox _checkBox;
    private UILabel _txtLv;
    private UILabel _txtLastShip = null;
    /// <summary>
    /// CheckLevel writes this through its out argument, and the Create request sends it. It is 0
    /// when the level label still shows its prompt text.
    /// </summary>
    private int _limitLv = 0;
    private VoGdShip _shipData;

    private GameObject _limLevel;
    private GameObject _limGroup;

    void Awake() {
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _checks = gameObject.GetComponentsInChildren<UICheckbox>();
        _txtLv = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TEAM_LIMIT3");
        _txtLastShip = CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TEAM_LATEST");


        _btnCreate = CommonUtil.GetInstance().GetImgButton(_btns, "CreateBtn");
        _btnCancle = CommonUtil.GetInstance().GetImgButton(_btns, "BackBtn");

        _limLevel = this.transform.Find("Button/LevelLimitBtn").gameObject;
        _limGroup = this.transform.Find("Button/GroupLimitBtn").gameObject;
        _checkBox = CommonUtil.GetInstance().GetCheckbox(_checks, "GroupLimitBtn");

        UIEventListener.Get(_btnCreate.gameObject).onClick += OnClickEvent;
        UIEventListener.Get(_btnCancle.gameObject).onClick += OnClickEvent;

        // These two objects have no case in OnClickEvent, so their clicks only play the sound
        // there.
        UIEventListener.Get(_limLevel.gameObject).onClick += OnClickEvent;
        UIEventListener.Get(_limGroup.gameObject).onClick += OnClickEvent;
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    private void OnDestroy()
    {
        UIEventListener.Get(_btnCreate.gameObject).onClick -= OnClickEvent;
        UIEventListener.Get(_btnCancle.gameObject).onClick -= OnClickEvent;

        UIEventListener.Get(_limLevel.gameObject).onClick -= OnClickEvent;
        UIEventListener.Get(_limGroup.gameObject).onClick -= OnClickEvent;

        _lbs = null;
        _btns = null;
        _checks = null;
        _txtLv = null;
        _btnCreate = null;
        _btnCancle = null;
        _limLevel = null;
        _limGroup = null;
        _checkBox = null;
    }

    public void OnClickEvent(GameObject go)
    {
        // The sound plays for every click, including the limit buttons that have no case below.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        switch (go.name)
        {
            case "CreateBtn":
                {
                    if (CheckLevel()){
                        // The guild flag is 0 only when the box is checked and the player's owner
                        // guild ID is not -1. In every other case it is -1.
                        if (_checkBox.GetComponent<UICheckbox>().isChecked)
                        {
                            if(UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
                            {
                                SMSendManager.GetInstance().ReqeustMakeShipRoom(_shipData.idx, _limitLv, -1, 0);
                            }
                            else
                            {
                                SMSendManager.GetInstance().ReqeustMakeShipRoom(_shipData.idx, _limitLv, 0, 0);
                            }
                            
                        }
                        else
                        {
                            SMSendManager.GetInstance().ReqeustMakeShipRoom(_shipData.idx, _limitLv, -1, 0);
                        }
                    }
                }
                // When CheckLevel fails, nothing is sent and no message is shown.
                break;
            case "BackBtn":
                {
                    WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.INFO_TAB, null);
                }
                break;
        }

    }

    public void Show(VoGdShip data)
    {
        gameObject.SetActive(true);
        _limitLv = 0;
        _shipData = UserDataManager.GetInstance().WorkShop.GetLastShip();
        // _shipData ends up as the passed ship, and both the latest-ship label and the Create
        // request use it.
        _shipData = data;
        _txtLastShip.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_LATEST"), GameDataManager.GetInstance().GetLang(_shipData.Name));
        // The group limit is unchecked on every Show, so each visit starts with no guild
        // restriction.
        _checkBox.GetComponent<UICheckbox>().isChecked = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the limit from the level label. The untouched prompt text means no limit (0), and
    /// numeric text such as "30" sets _limitLv to 30. Any other text returns false, and a failed
    /// TryParse leaves _limitLv at 0.
    /// </summary>
    private bool CheckLevel()
    {
        if (_txtLv.text.ToString() == GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_LIMIT3"))
        {
            _limitLv = 0;
            return true;
        }
        else if(int.TryParse(_txtLv.text.ToString(), out _limitLv))
        {
            return true;
        }
        else { 
            return false;
        }
    }

}
