/// <summary>
/// Drives the team room panel for a confederation battle: it shows who is in the joined room, the
/// room's boss and settings, and the controls that fit the local player's role. Awake collects the
/// child buttons and labels, reads the joined room and battle map data, and fills both tabs. It
/// then subscribes to network events. Room-user updates redraw the participant slots, while disband
/// and ban events close the panel through popups. A single click handler sends start, kick, leave,
/// disband and invite requests. Update only animates the invite button's cooldown. Disabling the
/// object destroys it, and OnDestroy removes the network subscriptions.
/// </summary>
public class TeamRoomTap : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Every image button under the panel; named lookups search this array, and AddEvent attaches
    /// the click handler to each one.
    /// </summary>
    private UIImageButton[] _imgBtns;
    private UIImageButton _inviteBtn;
    private UILabel[] _lbs;

    /// <summary>
    /// Fetched once in Awake; every later redraw and request reads this same reference rather than
    /// fetching the room again.
    /// </summary>
    private VoUdBattleRoom CurrentJoinRoom;
    /// <summary>
    /// Participant slots in display order, master slot first; slot i shows room user i.
    /// </summary>
    private System.Collections.Generic.List<UIImageButton> ListUserImgBtn;

    /// <summary>
    /// Last participant slot clicked; it is the kick target and stays null until a slot is clicked.
    /// </summary>
    private UIImageButton SelectedPlayerBtn;
    private Model.GameData.vo.VoGdBattleBoss _eboss;
    private BattleMapData _battleMapData;

    /// <summary>
    /// Time of the last invite, used by Update for the five-second cooldown.
    /// </summary>
    private float _timeA;

    private bool _isInviteClick;

    private void Awake() {
        this._imgBtns = base.gameObject.GetComponentsInChildren<UIImageButton>();
        this._lbs = base.gameObject.GetComponentsInChildren<UILabel>();

        this.ListUserImgBtn = new System.Collections.Generic.List<UIImageButton>();
        this.SelectedPlayerBtn = null;

        // Added first so index 0 of the slot list always maps to the first room user.
        this.ListUserImgBtn.Add(
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "MasterPlayerBtn"));

        // Matches only buttons still named exactly "PlayerBtn", so this must run before SetTab1
        // renames them; their order follows the child hierarchy.
        foreach (UIImageButton uibtn in this._imgBtns) {
            if (uibtn.name.Equals("PlayerBtn")) {
                this.ListUserImgBtn.Add(uibtn);
            }
        }

        this.CurrentJoinRoom = global::UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom();
        this._battleMapData = new BattleMapData(global::UserDataManager.GetInstance().Player.GetEBattleCityID());

        this._inviteBtn = global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_InviteBtn");

        // SetTab2 must run here because it sets _eboss, which the invite handler reads, and it
        // toggles _inviteBtn, which is looked up just above.
        this.SetLabels();
        this.SetTab1();
        this.SetTab2();
        this.AddEvent();
    }

    private void SetLabels() {
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_BTN_FIGHT").text
                                            = global::GameDataManager.GetInstance().GetLang("UI_TEAM_BTN_FIGHT");
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "TEAM_GetOut").text
                                            = global::GameDataManager.GetInstance().GetLang("TEAM_GetOut");
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "TEAM_Invite").text
                                            = global::GameDataManager.GetInstance().GetLang("TEAM_Invite");
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "TEAM_Withdrawal").text
                                            = global::GameDataManager.GetInstance().GetLang("TEAM_Withdrawal");
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "TEAM_Out").text
                                            = global::GameDataManager.GetInstance().GetLang("TEAM_Out");
    }

    private void AddEvent() {
        // These three handlers are removed in OnDestroy; without that, the dispatcher singleton
        // would keep calling into a destroyed panel.
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateRoomUserEvent += this.OnScUpdateRoomUserEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScBreakUpGameRoomEvent += this.OnScBreakUpGameRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScGameRoomBannedEvent += this.OnScGameRoomBannedEvent;

        // Every button shares one handler, which chooses the action by the clicked object's name.
        foreach (UIImageButton imgBtn in this._imgBtns) {
            UIEventListener.Get(imgBtn.gameObject).onClick += this.OnClickEvent;
        }
    }

    private void OnScUpdateRoomUserEvent() {
        // Only the participant tab is redrawn; host-only controls and room settings from SetTab2
        // are not re-evaluated here.
        this.SetTab1();
    }

    private void OnScBreakUpGameRoomEvent() {
        // A disbanded room shows a message, then takes the same large-popup step as a ban.
        global::PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,
                                            global::GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_ALARM2"), string.Empty, null);
        global::PopupEventDispatcher.GetInstance().OpenLargePopAction(39);
    }

    private void OnScGameRoomBannedEvent() {
        // The ban message is filled with the room master's nickname through ConvTagMsg.
        global::PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,
            global::Util.CommonUtil.GetInstance().ConvTagMsg(
            global::GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_KILLED_INFORMED"),
            this.CurrentJoinRoom.MasterNickName),
            string.Empty, null);

        global::PopupEventDispatcher.GetInstance().OpenLargePopAction(39);
    }
   
    /** 설 정 */
    private void SetTab1() {
        // 1. 현재 참여자
        string msg = global::GameDataManager.GetInstance().GetLang("UI_TEAM_CUR_TEAM_NUMBER");
        // The label template is filled with the current user count and the room's maximum, e.g. 3
        // and 5.
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_CUR_TEAM_NUMBER").text =
            global::Util.CommonUtil.GetInstance().ConvTagMsg(msg, this.CurrentJoinRoom.GetUserSize(), this.CurrentJoinRoom.eobj.MaxPlayerCount);
        
        // With 3 users and 5 slots, slots 0 to 2 are shown and filled, and slots 3 and 4 are
        // hidden.
        for (int i = 0; i < this.ListUserImgBtn.Count; i++) {
            if (i < this.CurrentJoinRoom.GetUserSize()) {
                this.ListUserImgBtn[i].gameObject.SetActive(true);
                // The owner player ID is encoded in the button name so the kick handler can parse
                // it back later.
                this.ListUserImgBtn[i].name = "PlayerBtn" + this.CurrentJoinRoom.GetBattleUser(i).OwnerPlayerID;

                // 플레이어명 및 레벨 설정
                UILabel[] lbs = this.ListUserImgBtn[i].gameObject.GetComponentsInChildren<UILabel>();
                foreach (UILabel lb in lbs) {
                    if (lb.name.Equals("PlayerName")) {
                        lb.text = this.CurrentJoinRoom.GetBattleUser(i).NickName;
                    } else if (lb.name.Equals("PlayerLevel")) {
                        lb.text = "Lv." + this.CurrentJoinRoom.GetBattleUser(i).Level;
                    }
                }
                
                // 방장 표시 설정
                UISprite[] sprs = this.ListUserImgBtn[i].gameObject.GetComponentsInChildren<UISprite>();
                
                foreach (UISprite spr in sprs) {
                    
                    if (spr.name.Equals("MasterMark")) {
                        // The master mark shows only for the user whose OwnerPlayerID equals
                        // RoomID; the code treats RoomID as the host's player ID.
                        if (this.CurrentJoinRoom.RoomID == this.CurrentJoinRoom.GetBattleUser(i).OwnerPlayerID) {
                            spr.gameObject.SetActive(true);
                        } else {
                            spr.gameObject.SetActive(false);
                        }
                    }
                }
            } else {
                this.ListUserImgBtn[i].gameObject.SetActive(false);
            }
        }
    }

    /** 설 정 */
    private void SetTab2() {
        // Kept in a field because the invite handler reuses the boss title and MaxPlayerCount.
        this._eboss = global::GameDataManager.GetInstance().GetBattleBoss(this.CurrentJoinRoom.eobj.idx);

        // 1. 대장급 이름
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "GROUPBOSS_1_NAME").text =
            global::GameDataManager.GetInstance().GetLang(this._eboss.title);

        // 2. 등급제한
        global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_CREATE_LIMIT_LEVEL2").text
            = global::Util.CommonUtil.GetInstance().ConvTagMsg(global::GameDataManager.GetInstance().GetLang("UI_TEAM_CREATE_LIMIT_LEVEL2")
                                                                                    , this.CurrentJoinRoom.LimitLevel);
        
        // 3~4. 공개 범위 및 자동시작 여부
        if (this.CurrentJoinRoom.RoomOption == 1) { // 공개
            // RoomOption values 1, 2 and 3 pick one of three texts for the same label; any other
            // value leaves that label's text unchanged.
            global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_SELECT_1").text = global::GameDataManager.GetInstance().GetLang("UI_TEAM_SELECT_1");

        } else if (this.CurrentJoinRoom.RoomOption == 2) { // 국가전용
        	global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_SELECT_1").text = global::GameDataManager.GetInstance().GetLang("UI_TEAM_SELECT_2");

        } else if (this.CurrentJoinRoom.RoomOption == 3) { // 길드전용
			global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_SELECT_1").text = global::GameDataManager.GetInstance().GetLang("UI_TEAM_SELECT_3");
        }

        if (this.CurrentJoinRoom.AutoStart) {
            global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_SELECT_4").text = global::GameDataManager.GetInstance().GetLang("UI_TEAM_SELECT_4");
        } else {
            global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_SELECT_4").text = string.Empty;
        }

        // 5. 대장 여부
        if (global::UserDataManager.GetInstance().Player.GetPlayerID() == this.CurrentJoinRoom.RoomID) { // 방장인 경우

            global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_UI").text
                                            = global::GameDataManager.GetInstance().GetLang("UI_TEAM_UI");
            // The host gets start, kick, disband and invite; the else branch reverses every toggle
            // so a guest sees only the leave button.
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_OUtBtn").gameObject.SetActive(false);

            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_BattleStartBtn").gameObject.SetActive(true);
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_GetOutBtn").gameObject.SetActive(true);
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_WithdrawalBtn").gameObject.SetActive(true);
            this._inviteBtn.gameObject.SetActive(true);
        } else {
            global::Util.CommonUtil.GetInstance().GetLabel(this._lbs, "UI_TEAM_UI").text
                                         = string.Empty;
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_BattleStartBtn").gameObject.SetActive(false);
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_GetOutBtn").gameObject.SetActive(false);
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_WithdrawalBtn").gameObject.SetActive(false);
            global::Util.CommonUtil.GetInstance().GetImgButton(this._imgBtns, "TEAM_OUtBtn").gameObject.SetActive(true);
            this._inviteBtn.gameObject.SetActive(false);
        }
    }

    private void Update() {
        // Nothing runs until an invite sets the flag.
        if (!this._isInviteClick) { 
            return; 
        }

        // For an invite at time 10.0, the button keeps the _03 sprite for every state through
        // 15.0, then returns to its normal sprites.
        if ((UnityEngine.Time.time - this._timeA) <= 5f) {
            this._inviteBtn.normalSprite = "img_UI_botten_03";
            this._inviteBtn.hoverSprite = "img_UI_botten_03";
            this._inviteBtn.pressedSprite = "img_UI_botten_03";
            this._inviteBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "img_UI_botten_03";
        } else {
            this._inviteBtn.normalSprite = "img_UI_botten_01";
            this._inviteBtn.hoverSprite = "img_UI_botten_02";
            this._inviteBtn.pressedSprite = "img_UI_botten_02";
            this._inviteBtn.GetComponentInChildren<UISlicedSprite>().spriteName = "img_UI_botten_01";
            // Clearing the flag stops the per-frame sprite writes until the next invite.
            this._isInviteClick = false;
        }
    }

    private void OnClickEvent(UnityEngine.GameObject go) {
        global::EffectSoundManager.GetInstance().PlayEffectSound(global::EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        
        // Contains matches the renamed slots ("PlayerBtn" followed by an ID) as well as the master
        // slot's name.
        if (go.name.Contains("PlayerBtn")) {
            this.SelectedPlayerBtn = go.GetComponent<UIImageButton>();
        } else if (go.name.Equals("TEAM_BattleStartBtn")) {
            // The start request is sent only if the room has at least the boss's MinPlayerCount
            // users; otherwise an error popup is shown.
            if (this.CurrentJoinRoom.GetUserSize() < this.CurrentJoinRoom.eobj.MinPlayerCount) {
                string msg = global::GameDataManager.GetInstance().GetLang("ERROR_250903");
                global::PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,
                                                                msg, string.Empty, null);
            } else {
                global::SMSendManager.GetInstance().RequestCBattleGameStart();
            }
        } else if (go.name.Equals("TEAM_GetOutBtn")) {
            // Kicking needs a slot to have been clicked first.
            if (this.SelectedPlayerBtn == null) {
                return;
            }

            string temp = this.SelectedPlayerBtn.name;
            // Removes the 9-character "PlayerBtn" prefix: "PlayerBtn12345" becomes "12345", which
            // converts to 12345.0.
            temp = temp.Substring(9, temp.Length - 9);
            double playerId = System.Convert.ToDouble(temp);
            // The host's own slot is never kicked.
            if (this.CurrentJoinRoom.RoomID == playerId) {
                return;
            }

            global::SMSendManager.GetInstance().RequestCBattleKickUser(playerId);
        } else if (go.name.Equals("TEAM_OUtBtn")) {
            global::SMSendManager.GetInstance().RequestCBattleLeaveGameRoom(this.CurrentJoinRoom.RoomID);
        } else if (go.name.Equals("TEAM_WithdrawalBtn")) {
            SMSendManager.GetInstance().RequestCBattleBreakUpGameRoom();
            // The invite count resets when the room is disbanded; only the ReceiveFirstRequital
            // invite branch increments it.
            GameDataManager.GetInstance().InviteCount = 0;
        } else if (go.name == "TEAM_InviteBtn") {

            if (this.CurrentJoinRoom == null) {
                return;
            }

            // Ignores repeat invites while the five-second cooldown from Update is still running.
            if (this._isInviteClick == true) {
                return;
            }

            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(
                GameDataManager.GetInstance().GetLang("UI_TEAM_INVITE_MSG"), false);

            VoUdChatMsg chatMsg = null;
            double roomId = this.CurrentJoinRoom.RoomID;

            // The two branches differ in message layout: this one carries six fields including the
            // boss offering and uses IsSystem 301; the other carries five fields and uses 302.
            if (this.CurrentJoinRoom.ReceiveFirstRequital == true) {
                // 파티
                string bossName = GameDataManager.GetInstance().GetLang(this._eboss.title);
                string currentUserSize = this.CurrentJoinRoom.GetUserSize() + string.Empty;
                string maxPlayerCount = this._eboss.MaxPlayerCount + string.Empty;
                int offering = this._battleMapData.GetBattleBossData().offering;
                int treasureBox = this._battleMapData.GetBattleBossData().treasureBox;

                chatMsg = new VoUdChatMsg();

                // The fields are sender nickname, boss title key, offering, current user count,
                // maximum player count and room ID, in that order.
                chatMsg.ChatMsg = new string[6] {
                    UserDataManager.GetInstance().Player.GetNickName(),
                    this._eboss.title, offering.ToString(),
                    currentUserSize, maxPlayerCount,
                    roomId.ToString()
                };

                chatMsg.IsSystem = 301;
                
                // The chat channel follows the room's visibility: 2 sends with the player's
                // country ID, 3 with their guild ID, and anything else goes on channel 1.
                if (this.CurrentJoinRoom.RoomOption == 2) {
                    chatMsg.ChatType = 2;
                    chatMsg.ECountryTypeID = UserDataManager.GetInstance().Player.GetEcountryTypeID();
                } else if (this.CurrentJoinRoom.RoomOption == 3) {
                    chatMsg.ChatType = 3;
                    chatMsg.OwnerGuildID = UserDataManager.GetInstance().Player.GetOwnerGuildID();
                } else {
                    chatMsg.ChatType = 1;
                }
                
                chatMsg.SendNick = UserDataManager.GetInstance().Player.GetNickName();

                SMSendManager.GetInstance().SendChatting.CsSendMsg(chatMsg);

                GameDataManager.GetInstance().InviteCount++;
            
            }
            
            // The branches test opposite values, so exactly one message is sent per invite.
            if (this.CurrentJoinRoom.ReceiveFirstRequital == false) {
                string bossName = GameDataManager.GetInstance().GetLang(this._eboss.title);
                string currentUserSize = this.CurrentJoinRoom.GetUserSize() + string.Empty;
                string maxPlayerCount = this._eboss.MaxPlayerCount + string.Empty;

                chatMsg = new VoUdChatMsg();
                chatMsg.ChatMsg = new string[5] { 
                    UserDataManager.GetInstance().Player.GetNickName(), this._eboss.title, 
                    currentUserSize, maxPlayerCount,
                    roomId.ToString()
                };

                chatMsg.IsSystem = 302;
                
                if (this.CurrentJoinRoom.RoomOption == 2) {
                    chatMsg.ChatType = 2;
                    chatMsg.ECountryTypeID = UserDataManager.GetInstance().Player.GetEcountryTypeID();
                } else if (this.CurrentJoinRoom.RoomOption == 3) {
                    chatMsg.ChatType = 3;
                    chatMsg.OwnerGuildID = UserDataManager.GetInstance().Player.GetOwnerGuildID();
                } else {
                    chatMsg.ChatType = 1;
                }
                
                chatMsg.SendNick = UserDataManager.GetInstance().Player.GetNickName();

                SMSendManager.GetInstance().SendChatting.CsSendMsg(chatMsg);
            }

            // Starts the cooldown that Update animates and that blocks repeat invites.
            _timeA   = UnityEngine.Time.time;
            _isInviteClick = true;
        }
    }

    /// <summary>
    /// Disabling the panel destroys it, so reopening needs a new instance, which runs Awake again.
    /// </summary>
    private void OnDisable() {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Removes the network subscriptions added in AddEvent and drops the cached references.
    /// </summary>
    private void OnDestroy() {
        this.CurrentJoinRoom = null;

        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateRoomUserEvent -= OnScUpdateRoomUserEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScBreakUpGameRoomEvent -= this.OnScBreakUpGameRoomEvent;
        global::EventDispatcher.NetworkEventDispatcher.GetInstance().ScGameRoomBannedEvent -= this.OnScGameRoomBannedEvent;

        if (this._lbs != null) {
            for (int i = 0; i < this._lbs.Length; i++) {
                this._lbs[i] = null;
            }
            this._lbs = null;
        }

        if (this._imgBtns != null) {
            for (int i = 0; i < this._imgBtns.Length; i++) {
                this._imgBtns[i] = null;
            }
            this._imgBtns = null;
        }

        this.ListUserImgBtn.Clear();
    }
}
