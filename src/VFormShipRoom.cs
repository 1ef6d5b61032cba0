/*
 * Drives the ship-building room panel: it shows up to three room members, the two make-mode
 * options and the success rates, and turns button and checkbox clicks into SMSendManager requests.
 * Awake finds the child widgets by name and attaches the click handlers once. Show picks the
 * master or guest layout, subscribes to the room events on WorkshopEventDispatcher and fills the
 * view from the current room held by UserDataManager; Hide removes those subscriptions. Room
 * events call back into this class to redraw the member slots or to switch back to the info tab.
 * _currentData is reloaded from the workshop data on each redraw.
 */
using UnityEngine;

public class VFormShipRoom : MonoBehaviour{

    /// <summary>
    /// MASTER is 0 and GUEST is 1 by enum order. Show compares its int argument with MASTER's
    /// value, so any number other than 0 selects the guest layout.
    /// </summary>
    public enum RoomOwerType {MASTER,GUEST}

    /// <summary>
    /// Root of the controls that only the master sees; Show activates it for MASTER and hides it
    /// for GUEST.
    /// </summary>
    public GameObject OwerGO;

    /// <summary>
    /// Every UILabel, UISprite, image button, button and checkbox under this object, gathered in
    /// Awake so the named widgets below can be picked out of them by name.
    /// </summary>
    private UILabel[] _lbs;

    private UISprite[] _sprs;

    private UIImageButton[] _btns;
    private UIButton[] _btns2;

    private UICheckbox[] _checks;

    private UILabel _txtPlayer1Name;

    private UILabel _txtPlayer1Lv;

    private UILabel _txtPlayer2Name;

    private UILabel _txtPlayer2Lv;

    private UILabel _txtPlayer3Name;

    private UILabel _txtPlayer3Lv;
    
    private UILabel _txtMakeMode1;

    private UILabel _txtMakeMode2;

    private UILabel _txtShipName;

    private UILabel _txtDesc;

    /// <summary>
    /// Per-slot kick markers. setPlayerInfor changes their visibility only when _type is MASTER, so
    /// for a guest they keep whatever state they already had.
    /// </summary>
    private UISprite _sprBan1;

    private UISprite _sprBan2;

    private UISprite _sprBan3;

    private UIImageButton _btnStart;

    private UIImageButton _btnExit;

    private UIImageButton _btnBan;

    /// <summary>
    /// Clickable areas over the three member slots. Clicking one asks to kick that slot's worker,
    /// and setPlayerInfor shrinks the collider of an empty slot to zero size so it cannot be hit.
    /// </summary>
    private UIButton _btnBanPlayer1;

    private UIButton _btnBanPlayer2;

    private UIButton _btnBanPlayer3;

    private UICheckbox _checkBox1;

    private UICheckbox _checkBox2;

    /// <summary>
    /// Layout chosen by the last Show call; setPlayerInfor reads it to decide whether the kick
    /// markers are updated.
    /// </summary>
    private RoomOwerType _type;

    /// <summary>
    /// Snapshot of the current room taken from UserDataManager. OnClickBtn and CheckBan read
    /// Workers and RoomID from it, and the kicked notice reads NickName.
    /// </summary>
    private Model.UserData.vo.VoUdMakeShipRoom _currentData;

    private GameObject _player1;
    private GameObject _player2;
    private GameObject _player3;

    void Awake()
    {
        // Called without the includeInactive flag, so only widgets under active objects are found;
        // the named lookups below depend on those widgets being active when Awake runs.
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _sprs = gameObject.GetComponentsInChildren<UISprite>();
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _btns2 = gameObject.GetComponentsInChildren<UIButton>();
        _checks = gameObject.GetComponentsInChildren<UICheckbox>();

        _txtPlayer1Name = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_NAME1");
        _txtPlayer1Lv = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_Lv1");

        _txtPlayer2Name = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_NAME2");
        _txtPlayer2Lv = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_Lv2");

        _txtPlayer3Name = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_NAME3");
        _txtPlayer3Lv = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_START_MEMBER_Lv3");
        

        _txtMakeMode1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TEAM_MODEL1");
        _txtMakeMode2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TEAM_MODEL2");
        _txtShipName = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_SHIPS_1");
        _txtDesc = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SHIPBUILDING_TEAM_ITEM_PER");
        
        _sprBan1 = Util.CommonUtil.GetInstance().GetSprite(_sprs, "sprBan1");
        _sprBan2 = Util.CommonUtil.GetInstance().GetSprite(_sprs, "sprBan2");
        _sprBan3 = Util.CommonUtil.GetInstance().GetSprite(_sprs, "sprBan3");

        _btnStart = Util.CommonUtil.GetInstance().GetImgButton(_btns, "StartBtn");
        _btnExit = Util.CommonUtil.GetInstance().GetImgButton(_btns, "QuitBtn");
        _btnBan = Util.CommonUtil.GetInstance().GetImgButton(_btns, "DismissBtn");

        _btnBanPlayer1 = Util.CommonUtil.GetInstance().GetButton(_btns2, "Player1");
        _btnBanPlayer2 = Util.CommonUtil.GetInstance().GetButton(_btns2, "Player2");
        _btnBanPlayer3 = Util.CommonUtil.GetInstance().GetButton(_btns2, "Player3");

        _checkBox1 = Util.CommonUtil.GetInstance().GetCheckbox(_checks, "ExpUpbtn1");
        _checkBox2 = Util.CommonUtil.GetInstance().GetCheckbox(_checks, "ExpUpbtn2");

        // Player slot roots are found by path. A missing child makes .gameObject throw here, which
        // stops the rest of Awake, including the handler wiring.
        _player1 = transform.Find("Player/Player1").gameObject;
        _player2 = transform.Find("Player/Player2").gameObject;
        _player3 = transform.Find("Player/Player3").gameObject;



        // Button and checkbox click handlers are attached once per object lifetime, here, and
        // removed only in OnDestroy. Show and Hide leave them alone, so they stay attached while
        // the panel is hidden.
        UIEventListener.Get(_btnStart.gameObject).onClick += OnClickBtn;
        UIEventListener.Get(_btnExit.gameObject).onClick += OnClickBtn;
        UIEventListener.Get(_btnBan.gameObject).onClick += OnClickBtn;

        UIEventListener.Get(_btnBanPlayer1.gameObject).onClick += OnClickBtn;
        UIEventListener.Get(_btnBanPlayer2.gameObject).onClick += OnClickBtn;
        UIEventListener.Get(_btnBanPlayer3.gameObject).onClick += OnClickBtn;

        UIEventListener.Get(_checkBox1.gameObject).onClick += OnClickCheck;
        UIEventListener.Get(_checkBox2.gameObject).onClick += OnClickCheck;
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Detaches the widget click handlers added in Awake and any room-event handlers still attached
    /// from Show, then drops the cached references. Removing a delegate that was never added does
    /// nothing, so this works whether or not Hide ran first.
    /// </summary>
    void OnDestroy()
    {
        UIEventListener.Get(_btnStart.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnExit.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnBan.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnBanPlayer1.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnBanPlayer2.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_btnBanPlayer3.gameObject).onClick -= OnClickBtn;
        UIEventListener.Get(_checkBox1.gameObject).onClick -= OnClickCheck;
        UIEventListener.Get(_checkBox2.gameObject).onClick -= OnClickCheck;

        _lbs = null;
        _sprs = null;
        _btns = null;
        _btns2 = null;
        _checks = null;
        _txtPlayer1Name = null;
        _txtPlayer1Lv = null;
        _txtPlayer2Name = null;
        _txtPlayer2Lv = null;
        _txtPlayer3Name = null;
        _txtPlayer3Lv = null;
        _txtShipName = null;
        _txtDesc = null;
        _sprBan1 = null;
        _sprBan2 = null;
        _sprBan3 = null;
        _btnStart = null;
        _btnExit = null;
        _btnBan = null;
        _checkBox1 = null;
        _checkBox2 = null;
        _btnBanPlayer1 = null;
        _btnBanPlayer2 = null;
        _btnBanPlayer3 = null;

        _player1 = null;
        _player2 = null;
        _player3 = null;

        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomLeave -= OnReciveShipRoomLeave;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomExitUser -= OnReciveShipRoomExitUser;
        WorkshopEventDispatcher.GetInstance().OnReciveswitchMakeMode -= OnReciveswitchMakeMode;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanUser -= OnReciveShipRoomBanUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomCancle -= OnReciveShipRoomCancle;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanedUser -= OnReciveShipRoomBanedUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomEnterUser -= OnReciveShipRoomEnterUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBreake -= OnReciveShipRoomBreake;
    }

    /// <summary>
    /// A member joined: reload the room, then redraw the member slots and rates.
    /// </summary>
    public void OnReciveShipRoomEnterUser()
    {
        _currentData = UserDataManager.GetInstance().WorkShop.GetCurrentRoom();
        setPlayerInfor();
    }

    /// <summary>
    /// Someone left the room. setPlayerInfor rereads the room itself before redrawing.
    /// </summary>
    public void OnReciveShipRoomExitUser()
    {
        setPlayerInfor();
    }
    public void OnReciveswitchMakeMode()
    {
    
    }
    /// <summary>
    /// A member was kicked; redraw the slots from a fresh room read.
    /// </summary>
    public void OnReciveShipRoomBanUser()
    {
        setPlayerInfor();
    }
    /// <summary>
    /// The room was cancelled, so the view returns to the info tab through the dispatcher's form
    /// switch.
    /// </summary>
    public void OnReciveShipRoomCancle()
    {
        WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.INFO_TAB);
    }

    public void OnReciveShipRoomLeave()
    {
        WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.INFO_TAB);
    }
    /// <summary>
    /// The room was broken up: show the dismissal notice first, then go back to the info tab.
    /// </summary>
    public void OnReciveShipRoomBreake()
    {
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_DIMISS_NOTI"), string.Empty);
        WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.INFO_TAB);
    }
    /// <summary>
    /// This player was kicked. The notice is built by ConvTagMsg from the kick template and the
    /// NickName of the room data last read, because _currentData is not reloaded here. The view
    /// then returns to the info tab.
    /// </summary>
    public void OnReciveShipRoomBanedUser()
    {
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_KILLED_INFORMED"), _currentData.NickName), string.Empty);
        WorkshopEventDispatcher.GetInstance().OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType.INFO_TAB);
    }

    /// <summary>
    /// Handles every button wired in Awake by switching on the GameObject name, so a button renamed
    /// in the prefab loses its action. The click sound plays before the switch, even for a name
    /// that matches no case.
    /// </summary>
    public void OnClickBtn(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        switch (go.name)
        {
            case "StartBtn":
                SMSendManager.GetInstance().ReqeustStartMakeShip();
                break;
            case "DismissBtn":
                SMSendManager.GetInstance().ReqeustCancelMakrShipRoom();
                break;
            case "QuitBtn":
                SMSendManager.GetInstance().ReqeustLeaveMakeShipRoom();
                break;
            // Player slots 1 to 3 map to Workers indices 0 to 2. A kick request is sent only when
            // CheckBan allows it for that worker's OwnerPlayerID.
            case "Player1":
                if (CheckBan(_currentData.Workers[0].OwnerPlayerID))
                {
                    SMSendManager.GetInstance().ReqeustKickMakeShipRoom(_currentData.Workers[0].OwnerPlayerID);
                }
                break;
            case "Player2":
                if (CheckBan(_currentData.Workers[1].OwnerPlayerID))
                {
                    SMSendManager.GetInstance().ReqeustKickMakeShipRoom(_currentData.Workers[1].OwnerPlayerID);
                }
                break;
            case "Player3":
                if (CheckBan(_currentData.Workers[2].OwnerPlayerID))
                {
                    SMSendManager.GetInstance().ReqeustKickMakeShipRoom(_currentData.Workers[2].OwnerPlayerID);
                }
                break;
        }
    }

    /// <summary>
    /// Checkbox 1 requests make mode 1 when checked and checkbox 2 requests mode 2; unchecking
    /// either one sends mode 0. These numbers match the GetShipMakeMode(1) and GetShipMakeMode(2)
    /// costs that setInfor shows.
    /// </summary>
    public void OnClickCheck(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        if (go.name == "ExpUpbtn1")
        {
            if (go.GetComponent<UICheckbox>().isChecked)
            {
                SMSendManager.GetInstance().ReqeustChangeMakeMode(1);
            }
            else
            {
                SMSendManager.GetInstance().ReqeustChangeMakeMode(0);
            }
        }
        else if (go.name == "ExpUpbtn2")
        {
            if (go.GetComponent<UICheckbox>().isChecked)
            {
                SMSendManager.GetInstance().ReqeustChangeMakeMode(2);
            }
            else
            {
                SMSendManager.GetInstance().ReqeustChangeMakeMode(0);
            }
        }
    }

    /// <summary>
    /// Awake must already have run, because Show uses _btnExit and OwerGO before it activates the
    /// object. Each call adds the room-event handlers once more, so pair it with Hide. The view is
    /// then filled by setPlayerInfor followed by setInfor, and both mode checkboxes are reset to
    /// unchecked.
    /// </summary>
    public void Show(int type)
    {
        // Example: Show(0) gives MASTER, shows OwerGO and hides the quit button; Show(1), or any
        // other value, gives GUEST with the quit button visible.
        if (type == (int)RoomOwerType.MASTER)
        {
            _type = RoomOwerType.MASTER;
            OwerGO.SetActive(true);
            _btnExit.gameObject.SetActive(false);
        }
        else
        {
            _type = RoomOwerType.GUEST;
            OwerGO.SetActive(false);
            _btnExit.gameObject.SetActive(true);
        }
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomLeave += OnReciveShipRoomLeave;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomExitUser += OnReciveShipRoomExitUser;
        WorkshopEventDispatcher.GetInstance().OnReciveswitchMakeMode += OnReciveswitchMakeMode;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanUser += OnReciveShipRoomBanUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomCancle += OnReciveShipRoomCancle;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanedUser += OnReciveShipRoomBanedUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomEnterUser += OnReciveShipRoomEnterUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBreake += OnReciveShipRoomBreake;       
       
       // Activation comes before the redraw. setInfor runs after setPlayerInfor, so for a
       // one-member room its combined rates replace the rate text that setPlayerInfor just wrote.
       gameObject.SetActive(true);
       _currentData = UserDataManager.GetInstance().WorkShop.GetCurrentRoom();
       setPlayerInfor();
       setInfor();
        _checkBox1.isChecked = false;
        _checkBox2.isChecked = false;
    }
    /// <summary>
    /// Hides the panel and removes the room-event handlers added by Show; the click handlers from
    /// Awake stay attached.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomLeave -= OnReciveShipRoomLeave;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomExitUser -= OnReciveShipRoomExitUser;
        WorkshopEventDispatcher.GetInstance().OnReciveswitchMakeMode -= OnReciveswitchMakeMode;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanUser -= OnReciveShipRoomBanUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomCancle -= OnReciveShipRoomCancle;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanedUser -= OnReciveShipRoomBanedUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomEnterUser -= OnReciveShipRoomEnterUser;
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBreake -= OnReciveShipRoomBreake;
    }

    /// <summary>
    /// Returns true only if id is not the local player's ID and the room's RoomID equals the local
    /// player's ID. Example: local ID 100, RoomID 100 and worker 200 give true; worker 100, or
    /// RoomID 300, gives false.
    /// </summary>
    private bool CheckBan(double id)
    {
        if (UserDataManager.GetInstance().Player.GetPlayerID() == id)
        {
            return false;
        }
        if (_currentData.RoomID != UserDataManager.GetInstance().Player.GetPlayerID())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fills the make-mode labels with each mode's NeedPoint and sets the ship name. For a room
    /// with exactly one worker it also sets the rate text to the ship's base rate plus the room
    /// bonus.
    /// </summary>
    private void setInfor()
    {
        _currentData = UserDataManager.GetInstance().WorkShop.GetCurrentRoom();
        _txtMakeMode1.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_MODEL1"), GameDataManager.GetInstance().GetShipMakeMode(1).NeedPoint);
        _txtMakeMode2.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_MODEL2"), GameDataManager.GetInstance().GetShipMakeMode(2).NeedPoint);
        _txtShipName.text = GameDataManager.GetInstance().GetLang(_currentData.ship.Name);
        int membercount = _currentData.Workers.Count;
        if (membercount == 1)
        {
            int mulit = 1;
            // Example: DefaultSuccessRate 30 and NormalRate 5 give 35, and HighSuccessRate 10 with
            // HighRate 2 gives 12. Dividing by mulit of 1 leaves each sum unchanged.
            int la = (_currentData.ship.DefaultSuccessRate + _currentData.NormalRate) / mulit;
            int lh = (_currentData.ship.HighSuccessRate + _currentData.HighRate) / mulit;
            _txtDesc.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_ITEM_PER"), la.ToString(), lh.ToString());
        }
    }

    /// <summary>
    /// Redraws the three member slots from a fresh room read. It sets the rate text to the room's
    /// own NormalRate and HighRate, without the ship's base rates.
    /// </summary>
    private void setPlayerInfor()
    {
        _currentData = UserDataManager.GetInstance().WorkShop.GetCurrentRoom();
        int membercount = _currentData.Workers.Count;

        int la = _currentData.NormalRate;
        int lh = _currentData.HighRate;
        _txtDesc.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_TEAM_ITEM_PER"), la.ToString(), lh.ToString());

        
        // Each branch fills the first membercount slots, clears the rest, sizes each slot's
        // collider and sets slot visibility. A count of 0 or above 3 matches no branch and leaves
        // the slots as they were. Example: two workers fill slots 1 and 2, blank slot 3 and give
        // its collider zero size.
        if (membercount == 1)
        {
            _txtPlayer1Name.text = _currentData.Workers[0].NickName;
            _txtPlayer1Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[0].Level);

            _txtPlayer2Name.text = string.Empty;
            _txtPlayer2Lv.text = string.Empty;

            _txtPlayer3Name.text = string.Empty;
            _txtPlayer3Lv.text = string.Empty;

            // A 190 by 75 collider makes an occupied slot clickable. A zero-size collider on an
            // empty slot keeps clicks from reaching OnClickBtn, whose Workers index would go past
            // the list.
            _btnBanPlayer1.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);
            _btnBanPlayer2.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            _btnBanPlayer3.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);

            _player1.SetActive(true);
            _player2.SetActive(false);
            _player3.SetActive(false);

            if (_type == RoomOwerType.MASTER)
            {
                _sprBan1.gameObject.SetActive(true);
                _sprBan2.gameObject.SetActive(false);
                _sprBan3.gameObject.SetActive(false);
            }
        }
        else if (membercount == 2)
        {
            _txtPlayer1Name.text = _currentData.Workers[0].NickName;
            _txtPlayer1Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[0].Level);

            _txtPlayer2Name.text = _currentData.Workers[1].NickName;
            _txtPlayer2Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[1].Level);

            _txtPlayer3Name.text = string.Empty;
            _txtPlayer3Lv.text = string.Empty;

            _btnBanPlayer1.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);
            _btnBanPlayer2.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);
            _btnBanPlayer3.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);

            _player1.SetActive(true);
            _player2.SetActive(true);
            _player3.SetActive(false);

            if (_type == RoomOwerType.MASTER)
            {
                _sprBan1.gameObject.SetActive(true);
                _sprBan2.gameObject.SetActive(true);
                _sprBan3.gameObject.SetActive(false);
            }
        }
        else if (membercount == 3)
        {
            _txtPlayer1Name.text = _currentData.Workers[0].NickName;
            _txtPlayer1Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[0].Level);

            _txtPlayer2Name.text = _currentData.Workers[1].NickName;
            _txtPlayer2Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[1].Level);

            _txtPlayer3Name.text = _currentData.Workers[2].NickName;
            _txtPlayer3Lv.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_START_MEMBER_Lv"), _currentData.Workers[2].Level);

            _btnBanPlayer1.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);
            _btnBanPlayer2.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);
            _btnBanPlayer3.GetComponent<BoxCollider>().size = new Vector3(190.0f, 75.0f, 1.0f);

            _player1.SetActive(true);
            _player2.SetActive(true);
            _player3.SetActive(true);

            if (_type == RoomOwerType.MASTER)
            {
                _sprBan1.gameObject.SetActive(true);
                _sprBan2.gameObject.SetActive(true);
                _sprBan3.gameObject.SetActive(true);
            }
        }
    }
}
