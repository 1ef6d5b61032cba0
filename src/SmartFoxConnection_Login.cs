/*
 * Drives the client side of login against a SmartFox server: it connects, sends a login request
 * with account and device data, and turns the server's reply into stored user and channel data,
 * popups and screen changes. One lazily created MonoBehaviour holds a static SmartFox client whose
 * queued events are dispatched each FixedUpdate to the handlers that Listener registers. The
 * coroutines SendEx, GoogleAccountLoginEx and Create_AccountEx connect if needed, call MsgLogin,
 * and then wait for the static iLoginState to move away from LOGINNING, which OnLogin (through its
 * popup callbacks) and OnLoginError do. After a channel is chosen, GameStart or
 * ChangeChannelGameStart writes the game server address into Config, drops this login connection
 * and hands over to NetWorkManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Util;

public class SmartFoxConnection_Login : MonoBehaviour
{
	/// <summary>
	/// Lazily created singleton, cleared again in OnDestroy.
	/// </summary>
	private static SmartFoxConnection_Login mInstance = null;
	
	/// <summary>
	/// Shared client for every method here; OnApplicationQuit and OnDestroy set it to null and
	/// several paths replace it, so code must re-read it rather than keep a copy.
	/// </summary>
	private static SmartFox smartFox = null;
	private static bool bInit = false;
	
	private EventListenerDelegate m_onResponse;
	
	/// <summary>
	/// Localized texts filled once in Awake, so they are ready before any network handler can run.
	/// </summary>
	private string _strUI_SIGNUP_Message3 = null;
	private string _strUI_SIGNUP_Message9 = null;
	
	private string _strERROR_ACCCOUNT_COUNT;
	private string _strUI_LOGIN_Message3 = null;
	private string _strUI_LOGIN_Message4 = null;
	private string _strUI_LOGIN_Message5 = null;
	private string _strUI_LOGIN_Message6 = null;
	private string _strERROR_320013_5 = null;
	private string _strERROR_320013_3 = null;
	private string _strERROR_320013_2 = null;
	private string _strERROR_320013_6 = null;
	private string _strERROR_320013_4 = null;
	private string _strERROR_320013_7 = null;
	private string _strERROR_TITLE2 = null;
	private string _strERROR_FCODE_1 = null;
	private string _strERROR_FCODE_2 = null;
	
	/// <summary>
	/// The component is added to a new GameObject, and Unity runs Awake during AddComponent, so the
	/// localized strings exist before this returns. A SmartFox client is built and given its
	/// listeners only when the static field is null, so calling this twice registers the handlers
	/// only once per client.
	/// </summary>
	public static SmartFoxConnection_Login getInstance()
	{
		if(null == mInstance)
		{
			mInstance = new GameObject("SmartFoxConnection_Login").AddComponent(typeof(SmartFoxConnection_Login)) as SmartFoxConnection_Login;
		}
		
		if(null == smartFox)
		{
			smartFox = new SmartFox(bDebug);
			
			mInstance.Listener();
		}
		
		return mInstance;
	}
	
	/// <summary>
	/// Replaces the library's client-side messages for these error codes; each text uses the {0}
	/// placeholder, and the last one uses {0} and {1}, which the library fills in when it formats
	/// the message.
	/// </summary>
	void Start()
	{
		SFSErrorCodes.SetErrorMessage(1001, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1002, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1003, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1004, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1005, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1006, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1007, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1008, "{0} !!!!");
		SFSErrorCodes.SetErrorMessage(1009, "this user blocked : {1} time :{0} (milisec)!!!!");
	}
	
	
	/// <summary>
	/// Clearing both statics makes the next getInstance build a fresh GameObject and a fresh client
	/// with listeners.
	/// </summary>
	public void OnDestroy()
	{
		mInstance = null;
		smartFox = null;
	}
	
	/// <summary>
	/// A client created by this getter has no event listeners attached; Listener must be called
	/// before it will report connection, login or extension events.
	/// </summary>
	public static SmartFox Connection
	{
		get 
		{ 
			if( null == smartFox )
			{
				smartFox = new SmartFox(bDebug);
			}
			
			return smartFox; 
		}
		
		set
		{
			smartFox = value;
		}
	}
		
	public static string[] NotiArray = null;
	public static string WebNotiAndroid = null;
	public static string WebNotiIos = null;
	
	public static string[] WebNotiAndroidList = null;
	public static string[] WebNotiIosList = null;
	
	/// <summary>
	/// Passed to every SmartFox constructor in this class.
	/// </summary>
	public static bool bDebug = false;
	
	public static int iAPPversion = 0;
	
	/// <summary>
	/// Set to 1 when a connect-and-login coroutine starts and when SendEx finishes, and to -4 when
	/// the connection drops while waiting for login.
	/// </summary>
	private static int iErr = 0;
	
	
	public enum NET_STATE
	{
		INIT = 1,
		CONNECTING,
		CONNECTTED,
		DISCONNECT
	}
	/// <summary>
	/// Moves to CONNECTING in the connect loops, CONNECTTED in OnConnection and DISCONNECT in
	/// OnConnectionLost and OnApplicationQuit.
	/// </summary>
	public static NET_STATE iState = NET_STATE.INIT;
	
	public enum LOGIN_STATE
	{
		NOT_LOGIN=0,
		LOGINNING,
		LOGIN,
		LOGIN_ERROR
	}
	/// <summary>
	/// The wait loops below poll this value: LOGINNING is set by MsgLogin, LOGIN_ERROR by
	/// OnLoginError, and in this class LOGIN only by GoChannelSelectScreen and GoCharSelectScreen.
	/// </summary>
	public static LOGIN_STATE iLoginState = LOGIN_STATE.NOT_LOGIN;
	
	public enum ERROR_CONNECT
	{
		INIT = 0,
		CONNECT_TIMEOUT ,
		CONNECT_FAIL ,
		LOGIN_ERROR,
		LOGIN_NOT_CONNECT,
		LOGIN_TIMEOUT,
		LOST_HANDLE
	};
	
	/// <summary>
	/// Records which step of the last connect-and-login attempt ended it early.
	/// </summary>
	private static ERROR_CONNECT eConnectErr = ERROR_CONNECT.INIT;
	
	/// <summary>
	/// Read by every Connect call and by the socket policy prefetch, so SetAdress must run before
	/// any connecting coroutine starts.
	/// </summary>
	public static string serverName = "127.0.0.1";
	public static int serverPort = 9933;
	
	public static string strEmail = "player@mail.example";
	public static string strEncPassword = string.Empty;
	/// <summary>
	/// Plain password from SetLoginInfo; MsgLogin derives strEncPassword from it on each request.
	/// </summary>
	public static string strPassword = string.Empty;
	public static string strFcode = string.Empty;
	
	public static string strDeviceId = string.Empty;
	public static string strPushId = string.Empty;
	public static string strOSType = string.Empty;
	public static string strCarrier = string.Empty;
	
	/// <summary>
	/// Zone name sent in the login request; set by SetAdress.
	/// </summary>
	public static string zone = string.Empty;
	

	/// <summary>
	/// Each text is looked up by key in GameDataManager; the keys must exist in its language data
	/// when this component is created.
	/// </summary>
	void Awake()
	{
		_strUI_SIGNUP_Message3 = GameDataManager.GetInstance().GetLang("UI_SIGNUP_Message3");
		_strUI_SIGNUP_Message9 = GameDataManager.GetInstance().GetLang("UI_SIGNUP_Message9");
		_strUI_LOGIN_Message3 = GameDataManager.GetInstance().GetLang("UI_LOGIN_Message3");
		_strUI_LOGIN_Message4 = GameDataManager.GetInstance().GetLang("UI_LOGIN_Message4");
		_strUI_LOGIN_Message5 = GameDataManager.GetInstance().GetLang("UI_LOGIN_Message5");
		_strERROR_TITLE2 = GameDataManager.GetInstance().GetLang("ERROR_TITLE2");
		_strERROR_320013_5 = GameDataManager.GetInstance().GetLang("ERROR_320013_5");
		_strERROR_320013_3 = GameDataManager.GetInstance().GetLang("ERROR_320013_3");
		_strERROR_320013_2 = GameDataManager.GetInstance().GetLang("ERROR_320013_2");
		_strERROR_320013_6 = GameDataManager.GetInstance().GetLang("ERROR_320013_6");
		_strERROR_320013_4 = GameDataManager.GetInstance().GetLang("ERROR_320013_4");
		_strERROR_320013_7 = GameDataManager.GetInstance().GetLang("ERROR_320013_7");	
		_strUI_LOGIN_Message6 = GameDataManager.GetInstance().GetLang("UI_LOGIN_Message6");
		_strERROR_ACCCOUNT_COUNT = GameDataManager.GetInstance().GetLang("ERROR_ACCCOUNT_COUNT");
		
		_strERROR_FCODE_1 = GameDataManager.GetInstance().GetLang("ERROR_FCODE_1");
		_strERROR_FCODE_2 = GameDataManager.GetInstance().GetLang("ERROR_FCODE_2");
	}
	
	/// <summary>
	/// Handles extension responses. An "emsg" key wins over any command and only shows that
	/// message. Otherwise the command name selects a branch, and each branch reads an int "result";
	/// result values not tested by a branch do nothing beyond closing the loading indicator.
	/// </summary>
	public void OnExtResponse(BaseEvent evt)
	{
		// Closed first so that every path, including the silent ones, ends the loading state.
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		string sCmd = (string)evt.Params["cmd"];
		ISFSObject ISFSData;
		ISFSData = (SFSObject)evt.Params["params"];
		
		if(ISFSData.ContainsKey("emsg"))
		{
			string strMsg;
			strMsg = ISFSData.GetUtfString("emsg");
			
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, strMsg, string.Empty, null);
			return;
		}
		else if(sCmd.Equals("ChkNickResult"))
		{
			int result;
			result = ISFSData.GetInt("result");
			
			// For example result 2 also clears the stored nickname, so the user is asked for a new
			// one; -1 and 1 only show their messages.
			if(result == -1)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_5, string.Empty, null);
				return;
			}
			else if(result == 1)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_3, string.Empty, null);
				return;
			}
			else if(result == 2)
			{
				UserDataManager.GetInstance().LoginUserNickName = string.Empty;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_2, string.Empty, null);
				return;
			}
		}
		else if(sCmd.Equals("CHSelectResult"))
		{
			int result;
			result = ISFSData.GetInt("result");
			
			// Result 1 carries the chosen channel index, the user channel index, a session key
			// "sk" and "fc"; these are stored as a new user channel entry before the key is
			// checked.
			if(result == 1)
			{
				int ch_idx;
				int udch_idx;
				
				ch_idx = ISFSData.GetInt("chidx");
				udch_idx = ISFSData.GetInt("uchidx");
				
				VoUdChannle Channel = new VoUdChannle();
				
				Channel.ChannelId = ch_idx;
				Channel.Idx = udch_idx;
				Channel.sKey = ISFSData.GetUtfString("sk");
				Channel.fCode = ISFSData.GetUtfString("fc");
					
				UserDataManager.GetInstance().AddUserChanner(Channel);
				UserDataManager.GetInstance().SKey = ISFSData.GetUtfString("sk");
				
				
				// An empty session key ends the flow: the popup's callback is AppQuit, which
				// disconnects and quits the application.
				if(  string.IsNullOrEmpty( UserDataManager.GetInstance().SKey ) )
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_7, string.Empty, AppQuit);
					return;
				}
				UserDataManager.GetInstance().FCode = ISFSData.GetUtfString("fc");
				UserDataManager.GetInstance().SelectChannel = ch_idx;
				
				
				// The selected channel and key must be stored before the screen changes, because
				// GameStart later reads SelectChannel.
				GameDataManager.GetInstance().ScreenChange = 12;
			}
			else if(result == 2)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_6, string.Empty, null);
			}
		}
		else if(sCmd.Equals("CNickResult"))
		{
			int result;
			result = ISFSData.GetInt("result");
			
			if(result == 1)
			{
				// A created nickname leads straight to connecting to the game server of the
				// channel picked in the CHSelectResult step.
				GameStart( UserDataManager.GetInstance().SelectChannel );
			}
			else if(result == 2)
			{
				UserDataManager.GetInstance().LoginUserNickName = string.Empty;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_2, string.Empty, null);
				return;
			}
		}
		else if(sCmd.Equals("CChResult"))
		{
			int result;
			result = ISFSData.GetInt("result");
			
			if(result == 1)
			{
				Config.IsMergeChannel = true;
				double opID = ISFSData.GetDouble("opid");
				
				// Takes the session key of the user channel whose id equals MergeSourceChannel; if
				// several match, the last one in the list wins, and if none match SKey keeps
				// whatever value it had.
				foreach(VoUdChannle channel in UserDataManager.GetInstance().UserChannel)
				{
					if(channel.ChannelId == Config.MergeSourceChannel)
					{
						UserDataManager.GetInstance().SKey = channel.sKey;
					}
				}
					
				UserDataManager.GetInstance().SelectChannel = Config.MergeSourceChannel;
				
				// Without a session key the merge stops quietly and no connection is started.
				if(string.IsNullOrEmpty(UserDataManager.GetInstance().SKey))
				{
					return;
				}
				
				// The server's "opid" is passed on and becomes the user channel index for the
				// merge target.
				ChangeChannelGameStart(opID);
			}
			else if(result == 2)
			{
				// The "_2" suffix is appended to the localized text shown in the popup.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Serverchange_lb6")+"_2", string.Empty, null);
				return;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Static so it can be used as a popup callback from the static OnLoginError as well as from
	/// instance code.
	/// </summary>
	static void DownLoadApp()
	{
		
		Application.OpenURL(Config.GoogleMarketURL);
		
	}
	
	
	
	/// <summary>
	/// Connects to the game server of channel chid. A missing channel info stops with a message; a
	/// version other than Config.ClientChannelVersion stops with an update prompt unless
	/// IsGameMaster is nonzero, in which case the mismatch is ignored.
	/// </summary>
	public void GameStart(int chid)
	{
		VoGdChannelInfo NetInfo = GameDataManager.GetInstance().GetChannelInfo(chid);
		
		if(NetInfo == null)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_4, string.Empty, null);
			return;
		}
		
		if(NetInfo.version != Config.ClientChannelVersion)
		{
			if(UserDataManager.GetInstance().IsGameMaster == 0)
			{
				string strMsg = GameDataManager.GetInstance().GetLang("ERROR_APP_VERSION");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, strMsg, string.Empty, DownLoadApp);
				return;
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
	
		// The address, zone and channel key are written into Config before ConnectServer is
		// called.
		Config.GameZoneName = NetInfo.ZoneName;
		Config.GameServerPort = NetInfo.Port;
		Config.GameServerName = NetInfo.Ip;
		Config.ChannelKey = NetInfo.Channelkey;
		
		// GetUserChannel is called with SelectChannel, not with chid, so both must name the same
		// channel when this runs.
		UserDataManager.GetInstance().UserChannelIdx = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).Idx;
		
		// Drops the login server connection and resets both state fields before the game server
		// connection is opened.
		OnApplicationQuit();
		NetWorkManager.GetInstance.ConnectServer();
	}
	
	
	/// <summary>
	/// Same steps as GameStart, but for Config.MergeDestinationChannel, and the user channel index
	/// comes from the opID given by the CChResult reply instead of from the stored user channels.
	/// </summary>
	public void ChangeChannelGameStart(double opID)
	{
		VoGdChannelInfo NetInfo = GameDataManager.GetInstance().GetChannelInfo(Config.MergeDestinationChannel);
		
		if(NetInfo == null)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_4, string.Empty, null);
			return;
		}
		
		if(NetInfo.version != Config.ClientChannelVersion)
		{
			if(UserDataManager.GetInstance().IsGameMaster == 0)
			{
				string strMsg = GameDataManager.GetInstance().GetLang("ERROR_APP_VERSION");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, strMsg, string.Empty, DownLoadApp);
				return;
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
	
		Config.GameZoneName = NetInfo.ZoneName;
		Config.GameServerPort = NetInfo.Port;
		Config.GameServerName = NetInfo.Ip;
		Config.ChannelKey = NetInfo.Channelkey;
		
		UserDataManager.GetInstance().UserChannelIdx = opID;
		OnApplicationQuit();
		NetWorkManager.GetInstance.ConnectServer();
	}
	
	/// <summary>
	/// Registers every handler this class needs on the current client; it must be called again for
	/// each newly created client, since handlers belong to one SmartFox instance.
	/// </summary>
	public void Listener()
	{		
		smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);   
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost); 
		smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		smartFox.AddEventListener(SFSEvent.SOCKET_ERROR, OnSocketError);
		// Only WARN and above reach the log listener.
		smartFox.Logger.LoggingLevel = LogLevel.WARN;
		smartFox.AddLogListener(LogLevel.WARN, OnDebugMessage);
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtResponse);
		
		bInit = true;
	}
	
	/// <summary>
	/// Removes the handlers from the current client only; the static field is not changed.
	/// </summary>
	public void RemoveAllListener()
	{
		smartFox.RemoveAllEventListeners();
		bInit = false;
	}
	
	/// <summary>
	/// SmartFox queues network events and runs the handlers only inside ProcessEvents, so the state
	/// fields the coroutines poll change only at these calls or where LoopLogin and the login loops
	/// call it directly.
	/// </summary>
	void FixedUpdate()
	{
		UpdateProcessEvents();
	}
	
	public void UpdateProcessEvents()
	{
		// The client can be null between OnApplicationQuit and the next use of Connection or
		// getInstance.
		if( null != smartFox )
		{
			smartFox.ProcessEvents();
		}
	}
		
	public void SetVersionInfo(int LoginServerVersion)
	{
		iAPPversion = LoginServerVersion;
	}
	
	/// <summary>
	/// The password is kept as typed; MsgLogin hashes it at send time. The email is also copied
	/// into UserDataManager.
	/// </summary>
	public void SetLoginInfo(string stEmail, string stPwd, string stFcpde)
	{
		UserDataManager.GetInstance().UserLoginEmail = stEmail;
		strEmail = stEmail;
		
		strPassword = stPwd;
		strFcode = stFcpde;
	}
	
	/// <summary>
	/// The push id stored here is not what MsgLogin sends; it puts an empty string under "pushId".
	/// </summary>
	public void SetDeviceInfo(string devId, string pushId, string ostype, string carrier)
	{
		strDeviceId = devId;
		strPushId = pushId;
		strOSType = ostype;
		strCarrier = carrier;
	}
	
	public void SetAdress(string strIP, int iPort , string zoneName )
	{
		serverName = strIP;
		serverPort = iPort;
		
		zone = zoneName;
	}
	
	/// <summary>
	/// Builds and sends the login request. bCreateFlag 1 and 99 add device id, os type and fcode; 0
	/// and -1 send only the flag; any other value adds no "createFlag" at all. The password goes
	/// out both as the request password and under "key".
	/// </summary>
	public void MsgLogin(int bCreateFlag)
	{
		ISFSObject collection = new SFSObject();
		
		// With IsAutoPwd the stored password is sent unchanged; OnLogin stores it unchanged in
		// that case and stores the MD5 hash otherwise, so the saved value matches what was sent.
		if(GameDataManager.GetInstance().IsAutoPwd)
		{
			strEncPassword = strPassword;
		}
		else
		{
			strEncPassword = CommonUtil.GetInstance().GetMD5Hash( strPassword );
		}
		
		
		if( bCreateFlag == 1)
		{
			collection.PutInt("createFlag",1);
			
			collection.PutUtfString("devId", strDeviceId);
			collection.PutUtfString("pushId", string.Empty);
			collection.PutUtfString("osType", strOSType);			
			
			collection.PutUtfString("fcode", strFcode);
		}
		else if( bCreateFlag == 0)
		{
			collection.PutInt("createFlag",0);
		}
		else if( bCreateFlag == -1)
		{
			collection.PutInt("createFlag",-1);
		}
		else if( bCreateFlag == 99)
		{
			collection.PutInt("createFlag",99);
			collection.PutUtfString("devId", strDeviceId);
			collection.PutUtfString("pushId", string.Empty);
			collection.PutUtfString("osType", strOSType);
			collection.PutUtfString("fcode", strFcode);
		}
		
		
		collection.PutUtfString("key", strEncPassword);
		
		// Send login request to server
		// login	(String email, String password, String zoneName, ISFSObject data)

		collection.PutInt("AppVersion", GameDataManager.GetInstance().LoginServerVersion);  
		// Uses the static client directly, so a connection must already be open; the reply arrives
		// as a LOGIN or LOGIN_ERROR event.
		smartFox.Send( new LoginRequest(strEmail, strEncPassword, zone, collection) );
		
		// Set after sending so the wait loops see LOGINNING until a handler moves it on.
		iLoginState = LOGIN_STATE.LOGINNING;

	}

	/// <summary>
	/// Starts a connect and waits one frame per pass. The count is checked after each yield: the
	/// yields happen with counts 0 to 100, so a connection still pending after 101 frames ends with
	/// CONNECT_TIMEOUT, and a client that stops connecting without being connected ends with
	/// CONNECT_FAIL.
	/// </summary>
	public IEnumerator LoopConnect()
	{
		int iCntConnect = 0;
		bool bloop = true;
		
		smartFox.Connect(serverName, serverPort);
		
		iState = NET_STATE.CONNECTING;
		
		while(bloop)
		{
			if(smartFox.IsConnected)
			{
				yield break;
			}
			
			if(smartFox.IsConnecting)
			{
				yield return 0;
			}
			else
			{
				eConnectErr = ERROR_CONNECT.CONNECT_FAIL;
				
				yield break;
			}
			
			if(iCntConnect == 100)
			{
				eConnectErr = ERROR_CONNECT.CONNECT_TIMEOUT;
				
				yield break;
			}
			
			iCntConnect++;
		}
	}
	
	/// <summary>
	/// Sends a plain login and waits frame by frame, pumping events itself, until LOGIN, or until
	/// the state leaves LOGINNING, the connection drops, or the client is gone; each early end sets
	/// its own eConnectErr. The parameter is not read and the flag sent is always 0.
	/// </summary>
	public IEnumerator LoopLogin(bool bCreateFlag)
	{
		bool bloop = true;
		
		MsgLogin(0);
		
		while(bloop)
		{
			if(iLoginState == LOGIN_STATE.LOGIN)
			{
				break;
			}
			
			if(iLoginState != LOGIN_STATE.LOGINNING)
			{
				eConnectErr = ERROR_CONNECT.LOGIN_ERROR;
				
				yield break;
			}
			
			yield return 0;
			
			if(null != smartFox)
			{
				if(!smartFox.IsConnected)
				{
					iErr = -4;	
					
					eConnectErr = ERROR_CONNECT.LOGIN_NOT_CONNECT;
					
					yield break;
				}
				
				smartFox.ProcessEvents();
			}
			else
			{
				eConnectErr = ERROR_CONNECT.LOST_HANDLE;
				yield break;
			}
		}
	}
		
	/// <summary>
	/// Opens the loading indicator before the coroutine, so the handler that ends the exchange is
	/// expected to close it.
	/// </summary>
	public void Send(IRequest request)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		StartCoroutine( SendEx(request) );
	}
	
	/// <summary>
	/// Makes sure the client is connected and logged in, then sends request. Failure paths end the
	/// coroutine without sending anything; eConnectErr records which step failed.
	/// </summary>
	public IEnumerator SendEx(IRequest request)
	{
		iErr = 1;
		
		smartFox = Connection;
		
		if(!smartFox.IsConnected)
		{
			int iCntConnect = 0;
			
			// A client that is neither connected nor connecting is reused; a client stuck
			// mid-connect is stripped of handlers, disconnected and replaced.
			if(!smartFox.IsConnecting)
			{
				smartFox.Connect(serverName, serverPort);
			}
			else
			{
				
				smartFox.RemoveAllEventListeners();
				smartFox.Disconnect();
				smartFox = null;
				
				if(Application.isWebPlayer || Application.isEditor)
				{
					// The Flash-style socket policy is fetched only in the web player or editor;
					// 500 is the wait in milliseconds.
					Security.PrefetchSocketPolicy(serverName, serverPort, 500);
				}
		
				smartFox = new SmartFox(bDebug);
				
				// Disables the HTTP tunnelling fallback, so the new client connects only by
				// socket.
				smartFox.UseBlueBox = false;
				
				// The new client has no handlers until this call.
				Listener();
				
				smartFox.Connect(serverName, serverPort);
			}
			
			iState = NET_STATE.CONNECTING;

			while(true)
			{
				if(smartFox.IsConnected)
				{
					break;
				}
				
				if(smartFox.IsConnecting)
				{
					yield return 0;
				}
				else
				{
					eConnectErr = ERROR_CONNECT.CONNECT_FAIL;
					
					yield break;
				}
				
				// This loop allows 1000 counted frames before CONNECT_TIMEOUT, ten times the limit
				// in LoopConnect and the other two coroutines.
				if(iCntConnect == 1000)
				{
					eConnectErr = ERROR_CONNECT.CONNECT_TIMEOUT;
					
					yield break;
				}
				
				iCntConnect++;
			}
			
		}
	
		
		// Login is attempted only when not already logged in, so repeated sends on an open session
		// skip straight to the request.
		if(iLoginState != LOGIN_STATE.LOGIN)
		{
			MsgLogin(0);			

			while(true)
			{
				if(iLoginState == LOGIN_STATE.LOGIN)
				{
					break;
				}
				
				if(iLoginState != LOGIN_STATE.LOGINNING)
				{
					eConnectErr = ERROR_CONNECT.LOGIN_ERROR;
					
					yield break;
				}
				
				// This loop does not call ProcessEvents; it relies on FixedUpdate to dispatch the
				// LOGIN or LOGIN_ERROR event that changes iLoginState.
				yield return 0;
				
				if(null != smartFox)
				{
					if(!smartFox.IsConnected)
					{
						iErr = -4;	
						
						eConnectErr = ERROR_CONNECT.LOGIN_NOT_CONNECT;
						
						yield break;
					}
				}
				else
				{
					eConnectErr = ERROR_CONNECT.LOST_HANDLE;
					yield break;
				}
			}
		}
			
		// A null request is accepted and only performs the connect and login steps.
		if(null != request)
		{
			smartFox.Send(request);	
		}	
		
		iErr = 1;
	}
	
	
	public void GoogleAccountLogin()
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		StartCoroutine( GoogleAccountLoginEx() );
	}
	
	/// <summary>
	/// Same connect and wait sequence as SendEx with the 100-frame connect limit, but logs in with
	/// flag 99, which carries device data and fcode, and sends no further request.
	/// </summary>
	public IEnumerator GoogleAccountLoginEx()
	{
		iErr = 1;
		
		smartFox = Connection;
		
		
		if(!smartFox.IsConnected)
		{
			int iCntConnect = 0;
			
			if(!smartFox.IsConnecting)
			{
				smartFox.Connect(serverName, serverPort);
			}
			else
			{
				
				smartFox.RemoveAllEventListeners();
				smartFox.Disconnect();
				
				smartFox = null;
				
				if(Application.isWebPlayer || Application.isEditor)
				{
					Security.PrefetchSocketPolicy(serverName, serverPort, 500);
				}
		
				smartFox = new SmartFox(bDebug);
				
				smartFox.UseBlueBox = false;
				
				Listener();
				
				smartFox.Connect(serverName, serverPort);
			}
			
			iState = NET_STATE.CONNECTING;

			while(true)
			{
				if(smartFox.IsConnected)
				{
					break;
				}
				
				if(smartFox.IsConnecting)
				{
					yield return 0;
				}
				else
				{
					eConnectErr = ERROR_CONNECT.CONNECT_FAIL;
					
					yield break;
				}
				
				if(iCntConnect == 100)
				{
					eConnectErr = ERROR_CONNECT.CONNECT_TIMEOUT;
					
					yield break;
				}
				
				iCntConnect++;
			}
			
		}
		
		if(iLoginState != LOGIN_STATE.LOGIN)
		{
			MsgLogin(99);			

			while(true)
			{
				if(iLoginState == LOGIN_STATE.LOGIN)
				{
					break;
				}
				
				if(iLoginState != LOGIN_STATE.LOGINNING)
				{
					eConnectErr = ERROR_CONNECT.LOGIN_ERROR;
					
					yield break;
				}
				
				yield return 0;
				
				if(null != smartFox)
				{
					if(!smartFox.IsConnected)
					{
						iErr = -4;	
						
						eConnectErr = ERROR_CONNECT.LOGIN_NOT_CONNECT;
						
						yield break;
					}
				
					smartFox.ProcessEvents();
				}
				else
				{
					eConnectErr = ERROR_CONNECT.LOST_HANDLE;
					yield break;
				}
			}
		}
	}
	
	public void Create_Account()
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		StartCoroutine( Create_AccountEx() );
	}
	
		/// <summary>
		/// Same connect and wait sequence, but logs in with flag 1 for a new account or -1 while a
		/// password change is in progress.
		/// </summary>
		public IEnumerator Create_AccountEx()
	{
		iErr = 1;
		
		smartFox = Connection;
		
		if(!smartFox.IsConnected)
		{
			int iCntConnect = 0;
			
			if(!smartFox.IsConnecting)
			{
				smartFox.Connect(serverName, serverPort);
			}
			else
			{
				smartFox.RemoveAllEventListeners();
				smartFox.Disconnect();
				smartFox = null;
				
				if(Application.isWebPlayer || Application.isEditor)
				{
					Security.PrefetchSocketPolicy(serverName, serverPort, 500);
				}
		
				smartFox = new SmartFox(bDebug);
				
				smartFox.UseBlueBox = false;
				
				Listener();

				smartFox.Connect(serverName, serverPort);
			}
			
			iState = NET_STATE.CONNECTING;

			while(true)
			{
				if(smartFox.IsConnected)
				{
					break;
				}
				
				if(smartFox.IsConnecting)
				{
					yield return 0;
				}
				else
				{
					eConnectErr = ERROR_CONNECT.CONNECT_FAIL;
					
					yield break;
				}
				
				if(iCntConnect == 100)
				{
					eConnectErr = ERROR_CONNECT.CONNECT_TIMEOUT;
					
					yield break;
				}
				
				iCntConnect++;
			}
			
		}
		
		if(iLoginState != LOGIN_STATE.LOGIN)
		{
			
			// Two separate tests on the same flag; MsgLogin does not change it, so exactly one of
			// the two calls runs.
			if(!GameDataManager.IsPasswordChange)
			{
				MsgLogin(1);	
			}
			
			if(GameDataManager.IsPasswordChange)
			{
				MsgLogin(-1);	
			}
			
			while(true)
			{
				if(iLoginState == LOGIN_STATE.LOGIN)
				{
					break;
				}
				
				if(iLoginState != LOGIN_STATE.LOGINNING)
				{
					eConnectErr = ERROR_CONNECT.LOGIN_ERROR;
					
					yield break;
				}
				
				yield return 0;
				
				if(null != smartFox)
				{
					if(!smartFox.IsConnected)
					{
						iErr = -4;	
						
						eConnectErr = ERROR_CONNECT.LOGIN_NOT_CONNECT;
						
						yield break;
					}
				
					smartFox.ProcessEvents();
				}
				else
				{
					eConnectErr = ERROR_CONNECT.LOST_HANDLE;
					yield break;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Also called directly to end the login session before connecting elsewhere or after an error;
	/// it resets both state fields and drops the client reference, so the next Connection or
	/// getInstance call creates a new client.
	/// </summary>
	void OnApplicationQuit()
	{
		iState = NET_STATE.DISCONNECT;
		iLoginState = LOGIN_STATE.NOT_LOGIN;
		
		if(null != smartFox)
		{
			if(smartFox.IsConnected)
			{
				smartFox.Disconnect();
			}
			
			smartFox = null;
		}
	}
	
	/// <summary>
	/// Used as a popup callback where continuing is not possible.
	/// </summary>
	private void AppQuit()
	{
		OnApplicationQuit();
		
		Application.Quit();
	}
			
	/// <summary>
	/// The screen is left unchanged during a password change so that flow can keep its own screen.
	/// </summary>
	public void Logout()
	{
		OnApplicationQuit();
		
		if(!GameDataManager.IsPasswordChange)
		{
			GameDataManager.GetInstance().ScreenChange = 9;
		}
	}

	#region LOGIN !!!!!
	/// <summary>
	/// The connect loops poll IsConnected on the client, not this state value.
	/// </summary>
	public void OnConnection(BaseEvent evt)
	{
		iState = NET_STATE.CONNECTTED;
	}
	
	/// <summary>
	/// Resets both state fields. If the client still reports a connection, it is rebuilt: handlers
	/// removed, logout handled, the field replaced through Connection and handlers attached again.
	/// </summary>
	public void OnConnectionLost(BaseEvent evt)
	{
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		iState = NET_STATE.DISCONNECT;
		iLoginState = LOGIN_STATE.NOT_LOGIN;
		
		// Runs after LoadingCloseAction, so the indicator closes even when this path throws.
		if(smartFox.IsConnected)
		{
			RemoveAllListener();
			smartFox.HandleLogout();
			smartFox = null;
			smartFox = Connection;

			Listener();
		}
		
		if(!GameDataManager.IsPasswordChange)
		{
			GameDataManager.GetInstance().ScreenChange = 9;
		}
	}
	
	public void OnDebugMessage(BaseEvent evt)
	{
		string message = (string)evt.Params["message"];
		IDictionaryEnumerator param = evt.Params.GetEnumerator();
	}
	
	/// <summary>
	/// Handles a successful SmartFox login, after which the server's "data" object decides the
	/// outcome. A "PwdChg" key is handled first, then "createok" for account creation, and
	/// otherwise "lResult" for a normal login.
	/// </summary>
	public void OnLogin(BaseEvent evt)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		ICollection key = evt.Params.Keys;
		SFSUser user = (SFSUser)evt.Params["user"];
		ISFSObject data = (ISFSObject)evt.Params["data"];
		string strZone = (string)evt.Params["zone"];
		
		Config.isGoogleLoginClick = false;
		
		// With auto login on, the email and the password in the same form MsgLogin sent are saved,
		// except during a password change; with it off, both saved values are cleared.
		if(GameConfig.GetInstance().IsAutoLogin )
		{
			if(!GameDataManager.IsPasswordChange)
			{
				GameConfig.GetInstance().Email = strEmail;
				
				if( GameDataManager.GetInstance().IsAutoPwd )
				{
					GameConfig.GetInstance().Passwd = strPassword;
				}
				else
				{
					GameConfig.GetInstance().Passwd = CommonUtil.GetInstance().GetMD5Hash( strPassword );
				}
			}
		}
		else
		{
			GameConfig.GetInstance().Email = string.Empty;
			GameConfig.GetInstance().Passwd = string.Empty;
		}
		
		// Notice fields are copied only when present, so values from an earlier login stay when a
		// key is missing.
		if(data != null)
		{
			if(data.ContainsKey("noti") == true)
			{
				NotiArray = data.GetUtfStringArray("noti");
			}
			
			if(data.ContainsKey("wn_a") == true)
			{
				WebNotiAndroid = data.GetUtfString("wn_a");
				
			}
			
			if(data.ContainsKey("wn_i")== true)
			{
				WebNotiIos = data.GetUtfString("wn_i");
	
			}
			
			if(data.ContainsKey("wNoti_a")== true)
			{
				WebNotiAndroidList = data.GetUtfStringArray("wNoti_a");
				
			}
			
			if(data.ContainsKey("wNoti_i")== true)
			{
				WebNotiIosList = data.GetUtfStringArray("wNoti_i");
	
			}
			
			// Any "PwdChg" key ends the session here: the connection is dropped and the saved
			// password cleared. Value 1 shows a popup whose callback is Logout; -88, -99 and -100
			// each show their own message; any other value returns without a popup.
			if(data.ContainsKey("PwdChg")== true)
			{
				smartFox.Disconnect();
				
				GameConfig.GetInstance().Passwd = string.Empty;
				
				if(data.GetInt("PwdChg") == 1)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Alarm_message_1"), _strERROR_TITLE2, Logout);
					
					return;
				}
				else if(data.GetInt("PwdChg") == -88)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Alarm_message_2"), _strERROR_TITLE2, null);
					
					return;
				}
				else if(data.GetInt("PwdChg") == -99)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Alarm_message_3"), _strERROR_TITLE2, null);
					
					
					return;
				}
				else if(data.GetInt("PwdChg") == -100)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("Alarm_message_4"), _strERROR_TITLE2, null);
					
					
					return;
				}
				return;
			}
			
			
			// Account creation replies. 1 and 8888 store the channel list and open a popup whose
			// callback moves on, so iLoginState becomes LOGIN only after the user closes it; every
			// other value clears saved credentials, disconnects and signs out of Play Games and
			// Facebook.
			if(data.ContainsKey("createok") == true)
			{		
				if(data.GetInt("createok") == 1)
				{
					UserDataManager.GetInstance().LoginUserIdx = data.GetInt("idx");
					
					ISFSArray ChannelInfo = data.GetSFSArray("channelinfo");
					
					// Read from the reply even when the key is absent from it; GetInt then returns
					// the library's default.
					Config.MergeDestinationChannel = data.GetInt("MergeDestinationChannel");
					
					// Both lists are replaced with empty ones so nothing from an earlier login
					// remains before the new entries are added.
					GameDataManager.GetInstance().ChannelInfo = null;
					GameDataManager.GetInstance().ChannelInfo = new List<VoGdChannelInfo>();
					
					UserDataManager.GetInstance().UserChannel = null;
					UserDataManager.GetInstance().UserChannel = new List<VoUdChannle>();
					
					// One VoGdChannelInfo per entry of "channelinfo", in server order; GameStart
					// later finds its channel through GetChannelInfo on this list.
					for (int i = 0; i < ChannelInfo.Size(); i++)
					{
						VoGdChannelInfo channelInfo = new VoGdChannelInfo();
						
						ISFSObject OneChannel = ChannelInfo.GetSFSObject(i);
						
						channelInfo.Idx 		= OneChannel.GetInt("idx");
						channelInfo.Ip 		= OneChannel.GetUtfString("ip");
						channelInfo.Status 	= OneChannel.GetInt("status");
						channelInfo.Max		= OneChannel.GetInt("max");
						channelInfo.Count 	= OneChannel.GetInt("count");
						channelInfo.Port		= OneChannel.GetInt("port");
						channelInfo.ZoneName	= OneChannel.GetUtfString("zonename");
						channelInfo.ChannelName	= OneChannel.GetUtfString("channelname");
						channelInfo.Channelkey	= OneChannel.GetUtfString("channelkey");
						channelInfo.version		= OneChannel.GetInt("version");	
						channelInfo.ismerge		= OneChannel.GetInt("ismerge");	
						
						GameDataManager.GetInstance().ChannelInfo.Add(channelInfo);
					}
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message3, _strERROR_TITLE2, GoChannelSelectScreen);
					
					return;
				}	
				else if(data.GetInt("createok") == 8888)
				{
					// For 8888 the reply also names a channel the account already has, with its
					// key and "fCode", so the flow goes to GoCharSelectScreen instead of channel
					// selection.
					GameDataManager.GetInstance().isFCodeUser = true;
					
					UserDataManager.GetInstance().LoginUserIdx = data.GetInt("idx");
					
					ISFSArray ChannelInfo = data.GetSFSArray("channelinfo");
					
					Config.MergeDestinationChannel = data.GetInt("MergeDestinationChannel");
					
					GameDataManager.GetInstance().ChannelInfo = null;
					GameDataManager.GetInstance().ChannelInfo = new List<VoGdChannelInfo>();
					
					UserDataManager.GetInstance().UserChannel = null;
					UserDataManager.GetInstance().UserChannel = new List<VoUdChannle>();
					
					for (int i = 0; i < ChannelInfo.Size(); i++)
					{
						VoGdChannelInfo channelInfo = new VoGdChannelInfo();
						
						ISFSObject OneChannel = ChannelInfo.GetSFSObject(i);
						
						channelInfo.Idx 		= OneChannel.GetInt("idx");
						channelInfo.Ip 		= OneChannel.GetUtfString("ip");
						channelInfo.Status 	= OneChannel.GetInt("status");
						channelInfo.Max		= OneChannel.GetInt("max");
						channelInfo.Count 	= OneChannel.GetInt("count");
						channelInfo.Port		= OneChannel.GetInt("port");
						channelInfo.ZoneName	= OneChannel.GetUtfString("zonename");
						channelInfo.ChannelName	= OneChannel.GetUtfString("channelname");
						channelInfo.Channelkey	= OneChannel.GetUtfString("channelkey");
						channelInfo.version		= OneChannel.GetInt("version");	
						channelInfo.ismerge		= OneChannel.GetInt("ismerge");	
						
						GameDataManager.GetInstance().ChannelInfo.Add(channelInfo);
					}
					
					int ch_idx = data.GetInt("chidx");
					int udch_idx = data.GetInt("uchidx");
					
					VoUdChannle Channel = new VoUdChannle();
					
					Channel.ChannelId = ch_idx;
					Channel.Idx = udch_idx;
					Channel.sKey = data.GetUtfString("sk");
					Channel.fCode = data.GetUtfString("fCode");

					
					GameDataManager.GetInstance().FCodeUserOwnerPlayerId = data.GetDouble("fopid");
					
					
					UserDataManager.GetInstance().AddUserChanner(Channel);
					UserDataManager.GetInstance().SKey = data.GetUtfString("sk");
					
					
					// As in CHSelectResult, an empty session key ends in AppQuit, after the
					// channel entry was already added.
					if(  string.IsNullOrEmpty( UserDataManager.GetInstance().SKey ) )
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_320013_7, string.Empty, AppQuit);
						return;
					}
					
					UserDataManager.GetInstance().FCode = data.GetUtfString("fCode");
					
					
					
					UserDataManager.GetInstance().SelectChannel = ch_idx;
					
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message3, _strERROR_TITLE2, GoCharSelectScreen);
					
					return;
					
					
				}
				else if(data.GetInt("createok") == -1)
				{
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message9, _strERROR_TITLE2, null);
					OnApplicationQuit();
					
					// Play Games sign-out happens only when Google Plus login is active and
					// AndroidStoreType is 0; Facebook logout happens whenever it reports a
					// session.
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					
					return;
				}
				else if(data.GetInt("createok") == -10)
				{
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_ACCCOUNT_COUNT, _strERROR_TITLE2, null);
					OnApplicationQuit();
					
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					// Only this error value also changes the screen, to 9, the same screen Logout
					// uses.
					GameDataManager.GetInstance().ScreenChange = 9;
					
					return;
				}
				else if(data.GetInt("createok") == -21)
				{
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_FCODE_2, _strERROR_TITLE2, null);
					OnApplicationQuit();
					
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					return;
				}
				else if(data.GetInt("createok") == -20)
				{
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_FCODE_1, _strERROR_TITLE2, null);
					OnApplicationQuit();
					
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					return;
				}
				else
				{
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, "Unknow Error [CreateAccount]", _strERROR_TITLE2, null);
					OnApplicationQuit();
					
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					return;
				}
				
			}
			else
			{
				// Normal login: 1 is success and any other value is treated as failure.
				int result = data.GetInt("lResult");
				
				switch(result)
				{
				// Login sucess.
				case 1 :
					ISFSArray UserChannel = data.GetSFSArray("chdata");
					ISFSArray ChannelInfo = data.GetSFSArray("chinfo");
					int status = data.GetInt("status");
					

					UserDataManager.GetInstance().IsGameMaster = data.GetInt("isgm");
					Config.MergeDestinationChannel = data.GetInt("MergeDestinationChannel");
					
					// Status 1, 2 and 3 each show a message and disconnect. For status 1, "btime"
					// is converted from Java milliseconds to a DateTime and inserted into the
					// message text.
					if(status == 1)
					{
						long banTime = data.GetLong("btime");
						DateTime date = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(banTime);
						string message2 = CommonUtil.GetInstance().ConvTagMsg(_strUI_LOGIN_Message6, date.ToString());
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, message2, _strERROR_TITLE2, null);
						OnApplicationQuit();
					}
					else if(status == 2)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_LOGIN_Message4, _strERROR_TITLE2, null);
						OnApplicationQuit();
					}
					else if(status == 3)
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_LOGIN_Message5, _strERROR_TITLE2, null);
						OnApplicationQuit();
					}
					else
					{
						// Any other status is accepted: user id, user channels from "chdata" and
						// channel list from "chinfo" are stored, then GoChannelSelectScreen runs
						// at once without a popup.
						UserDataManager.GetInstance().LoginUserIdx = data.GetInt("useridx");
						
						GameDataManager.GetInstance().ChannelInfo = null;
						GameDataManager.GetInstance().ChannelInfo = new List<VoGdChannelInfo>();
						
						UserDataManager.GetInstance().UserChannel = null;
						UserDataManager.GetInstance().UserChannel = new List<VoUdChannle>();
						
						// An empty "chdata" leaves UserChannel as an empty list.
						if(UserChannel.Size() > 0)
						{
							for (int i = 0; i < UserChannel.Size(); i++)
							{
								VoUdChannle userChara = new VoUdChannle();
								ISFSObject OneChara = UserChannel.GetSFSObject(i);
								
								userChara.Idx 	= OneChara.GetLong("idx");
								userChara.userid = OneChara.GetInt("userid");
								userChara.ChannelId = OneChara.GetInt("channelid");
								userChara.NickName 	= OneChara.GetUtfString("nickname");
								userChara.herotype = OneChara.GetInt("herotype");
								
								userChara.sKey = OneChara.GetUtfString("skey");
								userChara.fCode = OneChara.GetUtfString("fcode");
								
								UserDataManager.GetInstance().UserChannel.Add(userChara);
							}
						}
						
						for (int i = 0; i < ChannelInfo.Size(); i++)
						{
							VoGdChannelInfo channelInfo = new VoGdChannelInfo();
							
							ISFSObject OneChannel = ChannelInfo.GetSFSObject(i);
							
							channelInfo.Idx 		= OneChannel.GetInt("idx");
							channelInfo.Ip 		= OneChannel.GetUtfString("ip");
							channelInfo.Status 	= OneChannel.GetInt("status");
							channelInfo.Max		= OneChannel.GetInt("max");
							channelInfo.Count 	= OneChannel.GetInt("count");
							channelInfo.Port		= OneChannel.GetInt("port");
							channelInfo.ZoneName	= OneChannel.GetUtfString("zonename");
							channelInfo.ChannelName	= OneChannel.GetUtfString("channelname");
							channelInfo.Channelkey	= OneChannel.GetUtfString("channelkey");
							channelInfo.version		= OneChannel.GetInt("version");	
							channelInfo.ismerge		= OneChannel.GetInt("ismerge");	
							
							
							GameDataManager.GetInstance().ChannelInfo.Add(channelInfo);
						}
						
						GoChannelSelectScreen();
					}
					
					break;
				
				// Login_fail
				default :
					GameConfig.GetInstance().Email = string.Empty;
					GameConfig.GetInstance().Passwd = string.Empty;
					
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_LOGIN_Message3, _strERROR_TITLE2, null);
					
					if(Config.isGooglePlusLogin && Config.AndroidStoreType == 0 )
					{
						Config.isGooglePlusLogin = false;
						Config.isGoogleLoginClick = false;
						PlayGameServices.signOut();
					}
					
					if(FB.IsLoggedIn)
					{
						FB.Logout();
					}
					
					// The game master flag set during an earlier login is cleared, so the version
					// bypass in GameStart no longer applies.
					UserDataManager.GetInstance().IsGameMaster = 0;
					
					// Logout disconnects and, unless a password change is in progress, sets screen
					// 9.
					Logout();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Setting LOGIN here is what ends the wait loops successfully; the screen value is changed in
	/// the same step.
	/// </summary>
	private void GoChannelSelectScreen()
	{
		iLoginState = LOGIN_STATE.LOGIN;
		GameDataManager.GetInstance().ScreenChange = 11;
	}
	
	private void GoCharSelectScreen()
	{
		iLoginState = LOGIN_STATE.LOGIN;
		GameDataManager.GetInstance().ScreenChange = 12;
	}
	
	/// <summary>
	/// Shows the library's socket error text; the state fields are not changed here.
	/// </summary>
	public void OnSocketError(BaseEvent evt)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		string sError = (string)evt.Params["errorMessage"];
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, sError, "Error", null);
		
	}
	
	/// <summary>
	/// Static so it needs no instance; setting LOGIN_ERROR makes any waiting login loop stop with
	/// eConnectErr LOGIN_ERROR. The library passes errorCode as a short, so the cast must match
	/// that type.
	/// </summary>
	public static void OnLoginError(BaseEvent evt) 
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		iLoginState = LOGIN_STATE.LOGIN_ERROR;

		string sError = (string)evt.Params["errorMessage"];
		
		short code = (short)evt.Params["errorCode"];
		
		// Code 1002 opens an update prompt whose callback opens Config.GoogleMarketURL; other
		// codes show the library's message text, as set up in Start.
		if(code == 1002)
		{
			string strMsg = GameDataManager.GetInstance().GetLang("ERROR_APP_VERSION");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, strMsg, string.Empty, DownLoadApp);
		}
		else
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, sError, "Error", null);
		}
	}
	
	public void OnUdpInit(BaseEvent evt)
	{
	}
	#endregion
	
}
