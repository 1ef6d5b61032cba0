/*
 * Runs the server selection screen. Awake caches child objects and fills localized labels. Start
 * opens any pending web notice, shows the first text notice, and builds server buttons from the
 * game data's channel list and the user's own channel records, routing every button to
 * OnClickEvent. A server click is filtered by status, stored in UserDataManager.SelectChannel, and
 * confirmed through a popup whose callback is ChannelSelect1, ChannelSelect2 or ChannelSelect3,
 * depending on whether the user has a record with a nickname on that channel. Web notices open one
 * at a time: the public DeactivateWebView tears down the current page, saves its view time when
 * the popup checkbox is ticked, and opens the next eligible page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Sfs2X.Entities.Data;
using Sfs2X.Requests;


using EventDispatcher;

public class VChannelSelect : MonoBehaviour {

	/// <summary>
	/// Labels collected once in Awake; every GetLabel lookup in this class searches only this
	/// array.
	/// </summary>
	private UILabel[] _lbs;
	/// <summary>
	/// Buttons that exist and are active when Awake runs; Start subscribes each to OnClickEvent.
	/// Buttons instantiated in Start are not in it and are subscribed one by one.
	/// </summary>
	private UIImageButton[] _imgBtns;

	private UIImageButton _notiCloseBtn;

	/// <summary>
	/// One entry per user channel record that passed the filters in Start, in record order.
	/// </summary>
	private List<VBtnLastServer> _lastServerBtns;
	/// <summary>
	/// _serverBtns holds at most two main-grid buttons, and _allServerBtns holds one popup button
	/// per shown channel in the same order, so index cnt points at the same channel in both while
	/// cnt &lt; 2.
	/// </summary>
	private List<VBtnServer> _serverBtns;
	private List<VBtnServer> _allServerBtns;

	private GameObject _lastServerListGrid;
	private GameObject _serverListGrid;
	private GameObject _popServerList;
	private GameObject _listBtn;
	private GameObject _notiPanel;

	private GameObject _logOutButton;
	private GameObject _serverChange;

	private string _strERR_SERVER_NOTOPEN;
	private string _strERR_SERVER_NOTOPEN1;
	private string _strUI_SERVERSELECT_Message;

    /// <summary>
    /// Shared reference to GameDataManager.ChannelInfo, read by Start, GetChannelStatus and
    /// GetMergeTargetChannelId.
    /// </summary>
    private List<VoGdChannelInfo> _chInfo;

    private GameObject clauseWV;

    /// <summary>
    /// Index in the web notice list of the page now shown; DeactivateWebView saves under it and
    /// then advances it.
    /// </summary>
    private int webListCount;

    /// <summary>
    /// Index of the next text notice to show; the panel hides once it reaches _notiArySize.
    /// </summary>
    private int _notiCnt;
    private int _notiArySize;

    /// <summary>
    /// Checkbox on the current web view popup, rebound whenever the popup is rebuilt.
    /// </summary>
    private UICheckbox _checkBox;

    private WebViewObject webViewObject;

	void Awake(){
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();

		_lastServerBtns = new List<VBtnLastServer>();
		_serverBtns = new List<VBtnServer>();
		_allServerBtns = new List<VBtnServer>();

		_lastServerListGrid = transform.Find ("LastServerListGrid").gameObject;
		_serverListGrid = transform.Find ("ServerListGrid").gameObject;
		_popServerList = transform.Find ("ServerListPopup").gameObject;
		_listBtn = transform.Find ("ServerList").gameObject;
		// GameObject.Find searches the whole scene and finds only active objects, so this lookup
		// has to run before the panel is deactivated below.
		_notiPanel = GameObject.Find ("HelpPopup");

		_logOutButton = transform.Find ("LogoutBtn").gameObject;
		_serverChange = transform.Find ("ServerChange").gameObject;
		// Stays hidden unless Start finds that the user has a record on a merge target channel.
		_serverChange.SetActive (false);

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ServerSelect_label2").text = GameDataManager.GetInstance().GetLang("ServerSelect_label2");

		_notiPanel.SetActive (false);

		// Cached for the status and confirmation popups opened in OnClickEvent.
		_strERR_SERVER_NOTOPEN = GameDataManager.GetInstance().GetLang("ERR_SERVER_NOTOPEN");
		_strUI_SERVERSELECT_Message = GameDataManager.GetInstance().GetLang("UI_SERVERSELECT_Message");
		_strERR_SERVER_NOTOPEN1 = GameDataManager.GetInstance().GetLang("ERR_SERVER_NOTOPEN1");

        _chInfo = GameDataManager.GetInstance().ChannelInfo;

		// This is the only subscription OnDestroy removes.
		UIEventListener.Get(_listBtn).onClick += OnClickEvent;

		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SERVERSELECT_TITEL").text = GameDataManager.GetInstance().GetLang("UI_SERVERSELECT_TITEL");
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SERVERSELECT_TITEL2").text = GameDataManager.GetInstance().GetLang("UI_SERVERSELECT_TITEL2");
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SERVERSELECT_TITEL3").text = GameDataManager.GetInstance().GetLang("UI_SERVERSELECT_TITEL3");
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ServerSelect_label1").text = GameDataManager.GetInstance().GetLang("ServerSelect_label1");

		_listBtn.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("ServerSelect_label3");
		_popServerList.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("ServerSelect_label3");
    }

    int GetChannelStatus(int chIdx)
    {
        // Linear search by Idx; returns -1 when the channel is missing from the channel info,
        // which the last-server filter in Start treats as not open.
        for(int i=0; i < _chInfo.Count; i++)
        {
            if (_chInfo[i].Idx == chIdx)
                return _chInfo[i].Status;
        }

        return -1;
    }

    //웹뷰 띄우기 함수 startIndex = 띄우기 시작할 인덱스 isAndroid = 안드로이드 환경인지
    void IsEnableWebView(int startIndex = 0, bool isAndroid = true)
    {
        // Start calls this with defaults, so the Android list is used there, starting at index 0.
        string[] _webAndroidlist = null;
        if (isAndroid)
        {
            _webAndroidlist = SmartFoxConnection_Login.WebNotiAndroidList;
        }
        else
        {
            _webAndroidlist = SmartFoxConnection_Login.WebNotiIosList;
        }

        // Returns when there is no list; when startIndex equals the length the loop below does not
        // run, so nothing opens either way.
        if (_webAndroidlist == null || _webAndroidlist.Length < startIndex)
            return;

        // Opens at most one page per call: the first entry from startIndex whose saved time
        // differs from today in day or month. Example: slots 0 and 1 saved today and slot 2 saved
        // yesterday, so page 2 opens and webListCount becomes 2.
        for(int i = startIndex; i < _webAndroidlist.Length; i++)
        {
            if (GameConfig.GetInstance()._arrLastWebTime[i].Day != DateTime.Now.Day)
            {
                webviewStart(_webAndroidlist[i]);
                // Recorded so DeactivateWebView knows which slot to save and where to resume.
                webListCount = i;
                break;
            }
            else if (GameConfig.GetInstance()._arrLastWebTime[i].Month != DateTime.Now.Month)
            {
                webviewStart(_webAndroidlist[i]);
                webListCount = i;
                break;
            }
        }
    }

    void Start(){
        
        // A single URL takes precedence over the list and uses saved slot 0.
        if (!string.IsNullOrEmpty(SmartFoxConnection_Login.WebNotiAndroid))
        {
            if (GameConfig.GetInstance()._arrLastWebTime[0].Day != DateTime.Now.Day)
            { 
                webviewStart(SmartFoxConnection_Login.WebNotiAndroid);
            }
            
            else if (GameConfig.GetInstance()._arrLastWebTime[0].Month != DateTime.Now.Month)
            {
                webviewStart(SmartFoxConnection_Login.WebNotiAndroid);
            }
        }
        else
        {
            IsEnableWebView();
        }


        
		NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        
        _notiCnt = 0;
        _notiArySize = 0;

        // Shows notice 0 and moves the cursor to 1; each later CloseBtn click shows the next one
        // until all are shown.
        if (SmartFoxConnection_Login.NotiArray != null && SmartFoxConnection_Login.NotiArray.Length > 0)
        {
            _notiArySize = SmartFoxConnection_Login.NotiArray.Length;

            _notiPanel.SetActive(true);
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "Notice").text = SmartFoxConnection_Login.NotiArray[_notiCnt];
            _notiCnt++;
        }

        // cnt counts channels that get a popup button. Example for a normal user with statuses 2,
        // 0, 1, 3: the first channel is skipped, the next two get both a main and a popup button
        // (cnt 1 and 2), and the last gets only a popup button.
        int cnt = 0;
		for(int i = 0; i < _chInfo.Count; i++){
            // This block must run before the cnt++ in the popup block below, so that
            // _serverBtns[cnt] addresses the button just added.
            if(cnt < 2)
            {
                // Normal users see only statuses 0, 1 and 3; an IsGameMaster value below zero
                // matches neither branch, so no buttons are made.
                if (UserDataManager.GetInstance().IsGameMaster == 0)
                {
                    if (_chInfo[i].Status == 0 || _chInfo[i].Status == 1 || _chInfo[i].Status == 3)
                    {
                        GameObject ServerBtn = ((GameObject)Instantiate(Resources.Load("Prefabs/login/ServerBtn")));
                        ServerBtn.transform.parent = _serverListGrid.transform;
                        ServerBtn.transform.localScale = new Vector3(1f, 1f, 1f);
                        ServerBtn.transform.localPosition = new Vector3(0f, 0f, -1f);
                        ServerBtn.name = "ServerBtn" + (cnt + 1).ToString();
                        _serverBtns.Add(ServerBtn.GetComponent<VBtnServer>());
                        _serverBtns[cnt].SetServerBtn(_chInfo[i]);
                        if (cnt == 0)
                        {
                            // For normal users the first shown channel gets the new-server mark
                            // only when its status is 0; the game-master branch marks the first
                            // button regardless.
                            if (_serverBtns[cnt].ServerInfoData.Status == 0)
                            {
                                _serverBtns[cnt].IsNewServer();
                            }
                        }
                        UIEventListener.Get(_serverBtns[cnt].gameObject).onClick += OnClickEvent;
                    }
                }
                else if (UserDataManager.GetInstance().IsGameMaster > 0)
                {
                    GameObject ServerBtn = ((GameObject)Instantiate(Resources.Load("Prefabs/login/ServerBtn")));
                    ServerBtn.transform.parent = _serverListGrid.transform;
                    ServerBtn.transform.localScale = new Vector3(1f, 1f, 1f);
                    ServerBtn.transform.localPosition = new Vector3(0f, 0f, -1f);
                    ServerBtn.name = "ServerBtn" + (cnt + 1).ToString();
                    _serverBtns.Add(ServerBtn.GetComponent<VBtnServer>());
                    if (cnt == 0)
                    {
                        _serverBtns[cnt].IsNewServer();
                    }
                    _serverBtns[cnt].SetServerBtn(_chInfo[i]);
                    UIEventListener.Get(_serverBtns[cnt].gameObject).onClick += OnClickEvent;
                }

            }

            if (UserDataManager.GetInstance().IsGameMaster == 0)
            {
                if (_chInfo[i].Status == 0 || _chInfo[i].Status == 1 || _chInfo[i].Status == 3)
                {
                    GameObject ServerBtn2 = ((GameObject)Instantiate(Resources.Load("Prefabs/login/ServerBtn2")));
                    ServerBtn2.transform.parent = _popServerList.transform.Find("ServerListGrid");
                    ServerBtn2.transform.localScale = new Vector3(1f, 1f, 1f);
                    ServerBtn2.transform.localPosition = new Vector3(0f, 0f, -1f);
                    ServerBtn2.name = "PopServerBtn" + (cnt + 1).ToString();
                    _allServerBtns.Add(ServerBtn2.GetComponent<VBtnServer>());
                    _allServerBtns[cnt].SetServerBtn(_chInfo[i]);
                    if (cnt == 0)
                    {
                        if (_allServerBtns[cnt].ServerInfoData.Status == 0)
                        {
                            _allServerBtns[cnt].IsNewServer();
                        }
                    }

                    UIEventListener.Get(_allServerBtns[cnt].gameObject).onClick += OnClickEvent;
                    cnt++;
                }
            }
            else if (UserDataManager.GetInstance().IsGameMaster > 0)
            {
                GameObject ServerBtn2 = ((GameObject)Instantiate(Resources.Load("Prefabs/login/ServerBtn2")));
                ServerBtn2.transform.parent = _popServerList.transform.Find("ServerListGrid");
                ServerBtn2.transform.localScale = new Vector3(1f, 1f, 1f);
                ServerBtn2.transform.localPosition = new Vector3(0f, 0f, -1f);
                ServerBtn2.name = "PopServerBtn" + (cnt + 1).ToString();
                _allServerBtns.Add(ServerBtn2.GetComponent<VBtnServer>());
                if (cnt == 0)
                {
                    _allServerBtns[cnt].IsNewServer();
                }
                _allServerBtns[cnt].SetServerBtn(_chInfo[i]);
                UIEventListener.Get(_allServerBtns[cnt].gameObject).onClick += OnClickEvent;
                cnt++;
            }

		}

		// The last-server grid is built from the user's own channel records, not from the channel
		// info.
		List<VoUdChannle> _lastveList = UserDataManager.GetInstance ().UserChannel;

		int cnt2 = 0;
        for(int i = 0; i < _lastveList.Count; i++){
            if(UserDataManager.GetInstance().IsGameMaster == 0)
            {
                // Normal users see only records whose channel status is 0 and that carry a
                // nickname; game masters see every record with a nickname.
                if (GetChannelStatus(_lastveList[i].ChannelId) == 0)
                {
                    if (!string.IsNullOrEmpty(_lastveList[i].NickName))
                    {
                        GameObject LastServerBtn = ((GameObject)Instantiate(Resources.Load("Prefabs/login/LastServerBtn")));
                        LastServerBtn.transform.parent = _lastServerListGrid.transform;
                        LastServerBtn.transform.localScale = new Vector3(1f, 1f, 1f);
                        LastServerBtn.transform.localPosition = new Vector3(0f, 0f, -1f);
                        LastServerBtn.name = "LastServerBtn" + (cnt2 + 1).ToString();
                        _lastServerBtns.Add(LastServerBtn.GetComponent<VBtnLastServer>());
                        // Only the first button added gets the last-connected mark.
                        if (cnt2 == 0)
                        {
                            _lastServerBtns[cnt2].IsLastConnectServer();
                        }
                        _lastServerBtns[cnt2].SetLastServerBtn(_lastveList[i]);
                        UIEventListener.Get(_lastServerBtns[cnt2].gameObject).onClick += OnClickEvent;
                        cnt2++;
                    }
                }
            }
            else if (UserDataManager.GetInstance().IsGameMaster > 0)
            {
                if (!string.IsNullOrEmpty(_lastveList[i].NickName))
                {
                    GameObject LastServerBtn = ((GameObject)Instantiate(Resources.Load("Prefabs/login/LastServerBtn")));
                    LastServerBtn.transform.parent = _lastServerListGrid.transform;
                    LastServerBtn.transform.localScale = new Vector3(1f, 1f, 1f);
                    LastServerBtn.transform.localPosition = new Vector3(0f, 0f, -1f);
                    LastServerBtn.name = "LastServerBtn" + (cnt2 + 1).ToString();
                    _lastServerBtns.Add(LastServerBtn.GetComponent<VBtnLastServer>());
                    if (cnt2 == 0)
                    {
                        _lastServerBtns[cnt2].IsLastConnectServer();
                    }
                    _lastServerBtns[cnt2].SetLastServerBtn(_lastveList[i]);
                    UIEventListener.Get(_lastServerBtns[cnt2].gameObject).onClick += OnClickEvent;
                    cnt2++;
                }
            }           

		}

        foreach (UIImageButton imgBtn in _imgBtns) {
			UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
		}
        // Hidden only here, after Awake's child search, which skips inactive objects; the
        // ServerList click shows it again.
        _popServerList.SetActive(false);

#region 게임서버 통합 관련

        // Kept in the static Config, so the list outlives this screen; CheckMergeChannel reads it
        // and must run after this assignment.
        Config.MergeServerIdx = GetMergeTargetChannelId();

        if (CheckMergeChannel())
        {
            _serverChange.gameObject.SetActive(true);
        }
#endregion

    }

    bool CheckMergeChannel()
    {
        // Returns true on the first user record whose channel is a merge target, and false when
        // either list is empty.
        List<VoUdChannle> _userChList = UserDataManager.GetInstance().UserChannel;

        foreach (int target in Config.MergeServerIdx)
        {
            foreach (VoUdChannle channel in _userChList)
            {
                if (target == channel.ChannelId)
                    return true;
            }
        }

        return false;
    }

    List<int> GetMergeTargetChannelId()
    {
        // Collects the Idx of every channel with ismerge equal to 1, in channel info order.
        List<int> result = new List<int>();

        foreach(VoGdChannelInfo data in _chInfo)
        {
            if (data.ismerge == 1)
                result.Add(data.Idx);
        }

        return result;
    }

    /// <summary>
    /// Returns 0 when the user has a record for the channel with a nickname (copying that nickname
    /// into LoginUserNickName), 1 when the record has no nickname, and -1 when there is no record;
    /// the first matching record decides.
    /// </summary>
    int CheckChannelData(int chid) {
		foreach (VoUdChannle _vo in UserDataManager.GetInstance().UserChannel) {
			if (chid == _vo.ChannelId) {
                if (!string.IsNullOrEmpty(_vo.NickName))
                {
                    UserDataManager.GetInstance().LoginUserNickName = _vo.NickName;
                    return 0;
                }
                else if (string.IsNullOrEmpty(_vo.NickName))
                {
                    return 1;
                }
			}
		}
		return -1;
	}

    //웹뷰 열기
    void webviewStart(string url)
    {
        // Built once per page view: DeactivateWebView destroys and nulls it, so the next page
        // rebuilds it and rebinds _checkBox.
        if (clauseWV == null)
        {
            clauseWV = ((GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/WebViewPopup2")));
            clauseWV.name = "WebViewPopup";
            clauseWV.transform.parent = this.transform;
            clauseWV.transform.localScale = new Vector3(1f, 1f, 1f);
            clauseWV.transform.localPosition = new Vector3(0f, 0f, -80f);
            // The background width is its height times the screen aspect ratio times 0.98; for
            // 1920x1080 that is about 1.778 × 677.53 × 0.98 ≈ 1180.4.
            clauseWV.transform.Find("SlicedSprite (syspopup)").localScale = new Vector3(((float)Screen.width / (float)Screen.height) * 677.53f * 0.98f, 677.53f, 1f);

            _checkBox = clauseWV.transform.Find("Button/TodayNoView/TodayButton").GetComponent<UICheckbox>();
        }
        ActivateWebView(url);
    }

    /// <summary>
    /// The name checks are independent ifs, while the two component checks return, so a server
    /// button never reaches later code.
    /// </summary>
    void OnClickEvent(GameObject go) {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		List<VoUdChannle> _userchannel = UserDataManager.GetInstance().UserChannel;
		string _str = string.Empty;
        if (go.name == "CloseBtn")
        {
            // Example with three notices: Start shows notice 0 (cursor 1), then clicks show 1 and
            // 2, and the fourth click finds 3 > 3 false and hides the panel. With no notices the
            // first click just hides it.
            if (_notiArySize > _notiCnt)
            {
                Util.CommonUtil.GetInstance().GetLabel(_lbs, "Notice").text = SmartFoxConnection_Login.NotiArray[_notiCnt];
                _notiCnt++;
                
            }
            else
            {
                _notiPanel.SetActive(false);
            }
            
        }
        if (go.name == "ServerList") {
			_popServerList.SetActive (true);
		}
        if (go.name == "PopCloseBtn")
        {
			_popServerList.SetActive (false);
		}
        // Clears the local login type, then the Facebook session and the Google flags, and only
        // then asks the login connection to log out.
        if (go.name == "LogoutBtn") {
            GameConfig.GetInstance().LoginType = (int)Config.LoginType.LOGINTYPE_NONE;

            if (FB.IsLoggedIn)
                FB.Logout();

            #region gplus_logout

            GameConfig.GetInstance().IsGooglePlayLogin = false;

            if (Config.isGooglePlusLogin == true && Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay)
            {
                Config.isGooglePlusLogin = false;
                Config.isGoogleLoginClick = false;
            }
            #endregion

            UserDataManager.GetInstance().IsGameMaster = 0;

            SmartFoxConnection_Login.getInstance().Logout ();
		}

        if (go.name == "BackBtn")
        {
            ///닫기
            GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.Login;
        }

        if (go.GetComponent<VBtnServer>()) {
            // These three status blocks apply only when IsGameMaster is 0; game masters can select
            // a channel of any status.
            if (go.GetComponent<VBtnServer>().ServerInfoData.Status == (int)Config.ServerStatus.SERVER_STATUS_MANYUSER && UserDataManager.GetInstance().IsGameMaster == 0)
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strERR_SERVER_NOTOPEN, string.Empty, null);
                return;
            }
            else if (go.GetComponent<VBtnServer>().ServerInfoData.Status == (int)Config.ServerStatus.SERVER_STATUS_MAINTENANCE && UserDataManager.GetInstance().IsGameMaster == 0)
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strERR_SERVER_NOTOPEN, string.Empty, null);
                return;
            }
            else if (go.GetComponent<VBtnServer>().ServerInfoData.Status == (int)Config.ServerStatus.SERVER_STATUS_PREPARING && UserDataManager.GetInstance().IsGameMaster == 0)
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strERR_SERVER_NOTOPEN1, string.Empty, null);
                return;
            }

            // SelectChannel must be set before CheckChannelData and the callbacks, which all read
            // it.
            UserDataManager.GetInstance ().SelectChannel = go.GetComponent<VBtnServer>().ServerInfoData.Idx;
			Config.ChannelKey = go.GetComponent<VBtnServer>().ServerInfoData.Channelkey;

			// A user with no channel records at all always goes through ChannelSelect2.
			if (_userchannel.Count == 0) {
				_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, go.GetComponent<VBtnServer>().ServerInfoData.ChannelName);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect2);
			} else {
				// Code 0 also stores the record's hero type and leads to ChannelSelect1, code 1
				// leads to ChannelSelect3, and code -1 leads to ChannelSelect2.
				int _chkCode = CheckChannelData(UserDataManager.GetInstance().SelectChannel);
				if (_chkCode == 0) {
					UserDataManager.GetInstance().SelectHeroType = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).herotype;
					_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, go.GetComponent<VBtnServer>().ServerInfoData.ChannelName);
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect1);
				} else if (_chkCode == 1) {
					_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, go.GetComponent<VBtnServer>().ServerInfoData.ChannelName);
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect3);
				} else if(_chkCode == -1){
					_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, go.GetComponent<VBtnServer>().ServerInfoData.ChannelName);
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect2);
				}
			}
			return;
		}

		if (go.GetComponent<VBtnLastServer>()) {
			VBtnLastServer _server = go.GetComponent<VBtnLastServer>();

            // Here only the many-user status blocks, and it blocks game masters too; unlike the
            // server-button path, Config.ChannelKey is not assigned.
            if (_server.ServerInfoData.Status == (int)Config.ServerStatus.SERVER_STATUS_MANYUSER)
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, _strERR_SERVER_NOTOPEN, string.Empty, null);
                return;
            }

            UserDataManager.GetInstance ().SelectChannel = _server.ServerInfoData.Idx;

			int _chkCode1 = CheckChannelData(UserDataManager.GetInstance().SelectChannel);
			if (_chkCode1 == 0) {
				UserDataManager.GetInstance().SelectHeroType = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).herotype;
				_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, _server.ServerInfoData.ChannelName);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect1);
			} else if (_chkCode1 == 1) {
				_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, _server.ServerInfoData.ChannelName);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect3);
			}  else if(_chkCode1 == -1){
				_str = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SERVERSELECT_Message, _server.ServerInfoData.ChannelName);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, _str, string.Empty, ChannelSelect2);
			}
			return;
		}
      
    }
	void ChannelSelect1(){
		// Reached only after code 0, so a record for SelectChannel exists; its keys are copied
		// before GameStart is called for that channel.
		UserDataManager.GetInstance().SKey = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).sKey;
		UserDataManager.GetInstance().FCode = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).fCode;
		SmartFoxConnection_Login.getInstance ().GameStart (UserDataManager.GetInstance().SelectChannel);
	}
	void ChannelSelect2(){
		// Sends the selected channel index and the login user index to the server's
		// ChannelSelect.CHSelect extension; no local state changes here.
		SFSObject _data1 = SFSObject.NewInstance ();
		_data1.PutInt ("cidx", UserDataManager.GetInstance().SelectChannel);
		_data1.PutInt ("loginUidx", UserDataManager.GetInstance().LoginUserIdx);
		ExtensionRequest _request1 = new ExtensionRequest ("ChannelSelect.CHSelect", _data1);
		SmartFoxConnection_Login.getInstance ().Send (_request1);
	}
	void ChannelSelect3(){
		// Reached after code 1, a record with no nickname, so the keys are copied and the screen
		// switches to nickname creation.
		UserDataManager.GetInstance().SKey = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).sKey;
		UserDataManager.GetInstance().FCode = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).fCode;
		GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.CreateNick;
	}

    private void ActivateWebView(string url)
    {
        // The web view component is created once and reused; messages sent from the page are only
        // logged.
        if (webViewObject == null)
        {
            webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            webViewObject.Init(
                (msg) =>
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                },
                false
            );
        }

		// Margins scale with screen height. Example for a height of 1080: 0.02 × 1080 = 21.6 → 21
		// and 0.12 × 1080 = 129.6 → 129, truncated by the int casts.
		int _boarderBottom = (int)( 0.02 * Screen.height);
		int _boarderTop = (int)( 0.12 * Screen.height);
		int _boarderSide = (int)( 0.02 * Screen.height);
		webViewObject.LoadURL(url);
		webViewObject.SetMargins(_boarderSide, _boarderBottom, _boarderSide, _boarderTop);
		webViewObject.SetVisibility(true);
				
		// On macOS and iOS this script defines window.Unity.call, which sends a message by loading
		// and removing a hidden iframe whose src uses the unity: scheme.
		switch (Application.platform) {
		    case RuntimePlatform.OSXEditor:
		    case RuntimePlatform.OSXPlayer:
		    case RuntimePlatform.IPhonePlayer:
				webViewObject.EvaluateJS(
					"window.addEventListener('load', function() {" +
					"\twindow.Unity = {" +
					"\t\tcall:function(msg) {" +
					"\t\t\tvar iframe = document.createElement('IFRAME');" +
					"\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
					"\t\t\tdocument.documentElement.appendChild(iframe);" +
					"\t\t\tiframe.parentNode.removeChild(iframe);" +
					"\t\t\tiframe = null;" +
					"\t\t}" +
					"\t}}, false);");
				break;
		}
		// Injected on every platform, so each click on the loaded page calls
		// Unity.call('clicked').
		webViewObject.EvaluateJS(
			"window.addEventListener('load', function() {" +
			"\twindow.addEventListener('click', function() {" +
			"\t\tUnity.call('clicked');" +
			"\t}, false);" +
			"}, false);");
	}

    public void DeactivateWebView()
    {
        // Destroy takes effect at the end of the frame, so the checkbox on this popup can still be
        // read below.
        Destroy(clauseWV);
        clauseWV = null;

        if (webViewObject != null)
        {
            webViewObject.SetVisibility(false);
            Destroy(webViewObject.gameObject);
            webViewObject = null;
        }

        // List mode: saves the current slot if the checkbox is ticked, then tries the next
        // entries. Example: with three pages, closing page 0 calls IsEnableWebView(1); once
        // webListCount reaches the length, nothing more opens.
        if (SmartFoxConnection_Login.WebNotiAndroidList != null && SmartFoxConnection_Login.WebNotiAndroidList.Length > 0)
        {
            if (_checkBox != null && _checkBox.isChecked)
            {
                // Only slots 0 to 4 are saved.
                if (webListCount >= 0 && webListCount <= 4)
                GameConfig.GetInstance().SaveLastWebViewTime(webListCount);
            }
            
            webListCount++;
            IsEnableWebView(webListCount);

        }

        // Single-URL mode saves its view time under slot 0, the slot Start compares against.
        if (SmartFoxConnection_Login.WebNotiAndroidList == null && SmartFoxConnection_Login.WebNotiAndroid != null)
        {
            if (_checkBox != null && _checkBox.isChecked)
            {
                GameConfig.GetInstance().SaveLastWebViewTime(0);
            }
        }
    }

    void OnDestroy() {
		// Removes the subscription made in Awake and drops cached references; the other button
		// subscriptions are not removed here.
		UIEventListener.Get(_listBtn).onClick -= OnClickEvent;
		_lbs = null;
		_imgBtns = null;
		_lastServerBtns = null;
		_serverBtns = null;
		_allServerBtns = null;
		_lastServerListGrid = null;
		_serverListGrid = null;
		_popServerList = null;
		_listBtn = null;
	}
	
}
