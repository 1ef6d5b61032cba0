/*
 * Manages one SmartFox client connection for the Unity app through a singleton GameObject. Startup
 * runs InitSmartFox from Awake and then ConnectServer, which registers listeners and connects. A
 * successful CONNECTION event stores the client in SmartFoxConnection and sends a login request. A
 * successful LOGIN event records the user and passes control to SMSendManager, while extension
 * responses are routed to SMReceiveManager. A failed connect, a lost connection or a disconnect on
 * quit shows a popup whose OK action ends the app.
 */
using UnityEngine;
using System;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Collections.Generic;
using Sfs2X.Entities.Match;
using Sfs2X.Entities.Variables;
using Sfs2X.Logging;

public class NetWorkManager : MonoBehaviour {

    /// <summary>
    /// Backing field for the singleton. It is filled on the first read of GetInstance.
    /// </summary>
    private static NetWorkManager mInstance = null;

    /// <summary>
    /// Set by InitSmartFox and set to null by DisconnectSmartFox. Many members below dereference it
    /// directly, so they require it to be set.
    /// </summary>
    public SmartFox smartFox;
    /// <summary>
    /// Filled from the "user" parameter of the LOGIN event and returned by GetUser.
    /// </summary>
    private User player;
    /// <summary>
    /// Reset to null in Awake and changed only through SetGuestRoom.
    /// </summary>
    private Room GuestRoom;

    public static NetWorkManager GetInstance
    {
        get
        {
            if (mInstance == null)
            {
                // Unity runs Awake inside AddComponent, so the returned instance already has
                // smartFox initialised.
                mInstance = new GameObject("NetWorkManager").AddComponent(typeof(NetWorkManager)) as NetWorkManager;
            }
            return mInstance;
        }
    }

    void Awake()
    {
        InitSmartFox();

        player = null;
        GuestRoom = null;
    }
    
    void AddEventListeners()
    {
        // Clearing first means repeated ConnectServer calls do not register each handler twice,
        // which would make every event fire more than once.
        smartFox.RemoveAllEventListeners();

        // Every extension response is routed here, to SMReceiveManager rather than to this class.
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, SMReceiveManager.GetInstance().OnExtensionResponse);

        smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);       

        smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
        smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate()
    {
        if (smartFox != null)
        {
            // SmartFox dispatches queued events only when ProcessEvents is called, so every
            // registered handler runs here on the main thread at the fixed-update rate. Once
            // smartFox is null, handlers stop running.
            smartFox.ProcessEvents();
        }
    }

    void OnApplicationQuit()
    {
        DisconnectSmartFox();
    }

    private void DisconnectSmartFox()
    {
        // If the client is not connected, nothing happens: no popup is shown and smartFox is kept.
        if (smartFox == null) return;
        
        if (smartFox.IsConnected)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_UI_SERVER_DISCONNECTION_MSG, string.Empty, appEnd);
                     
            // Listeners are removed before disconnecting so that the disconnect does not reach
            // OnConnectionLost and open a second popup.
            smartFox.RemoveAllEventListeners();
            
            smartFox.Disconnect();
            // Clearing the field stops FixedUpdate from processing events. A later InitSmartFox
            // can still pick up the old client through SmartFoxConnection.
            smartFox = null;
        }
    }

    public Sfs2X.Entities.User GetUser()
    {
        return player;
    }

    public Sfs2X.Entities.Room GetLastJoinRoom()
    {
        // Returns null until a room has been joined.
        return smartFox.LastJoinedRoom;
    }

    public void SetGuestRoom(Room rm)
    {
        GuestRoom = rm;
    }

    public Room GetGuestRoom()
    {
        return GuestRoom;
    }

    public List<Sfs2X.Entities.Room> GetRoomList()
    {
        return smartFox.RoomList;
    }

    public Room GetFindRoom(string roomname)
    {
        List<Sfs2X.Entities.Room> roomlist = smartFox.RoomList;

        // Linear search through the client's room list using exact, case-sensitive name
        // comparison. The first match is returned, or null if no room matches.
        foreach (Room r in roomlist)
        {
            if (r.Name.Equals(roomname))
            {
                return r;
            }
        }

        return null;
    }

    public void RequestMessage(string protocol, ISFSObject data)
    {
        // The loading indicator opens for every protocol except these six, which are sent without
        // it. The room overload below always opens it.
        if (!protocol.Equals("Hero.CHECK") && !protocol.Equals("Chattting.SENDMSG") && !protocol.Equals("CBattle.LOBBYEXIT") && !protocol.Equals("Player.START") && !protocol.Equals("Harbor.REMAINTIME") && !protocol.Equals("Player.SERVERTIME"))
        {
            EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
        }
        
        ExtensionRequest request = new ExtensionRequest(protocol, data);
        smartFox.Send(request);
    }

    public void RequestMessage(string protocol, ISFSObject data, Room rm)
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();

        ExtensionRequest request = new ExtensionRequest(protocol, data, rm);
        smartFox.Send(request);
    }

    public void InitSmartFox()
    {
        bool debug = false;
        // Reuses the client that OnConnection stored in SmartFoxConnection, if there is one.
        // Otherwise it creates a new client with BlueBox turned off.
        if (SmartFoxConnection.IsInitialized)
        {
            smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            smartFox = new SmartFox(debug);
            smartFox.UseBlueBox = false;
        }
        // This listener is added on each call, including when an existing client is reused.
        smartFox.AddLogListener(LogLevel.INFO, OnDebugMessage);
    }
    
    public void ConnectServer()
    {
        AddEventListeners();
        // Listeners are registered before connecting so that the CONNECTION result reaches
        // OnConnection.
        smartFox.Connect(Config.GameServerName, Config.GameServerPort);
    }

    public void LoginServer(string userid, string userpw, string zonename )
    {
        if (smartFox == null) return;
        
        ISFSObject  data = new SFSObject();
        // The clock ticks are cast to int to form the seed. Next(20000) then yields a value from 0
        // to 19999, for example 1234, and GameDataManager derives a second value from it.
        System.Random random = new System.Random((int)System.DateTime.Now.Ticks);
        int seedVal = random.Next(20000);
        int oVal = GameDataManager.GetInstance().GetRandomIntVal(seedVal);

        data.PutUtfString("chkey", Config.ChannelKey);
        data.PutInt("seed", seedVal);
        data.PutInt("sval", oVal);
        // The login extras carry the channel key, the seed, the derived value and the user's
        // channel index.
        data.PutDouble("opid", UserDataManager.GetInstance().UserChannelIdx);

        // The password argument carries the session key supplied by OnConnection, not a typed
        // password.
        smartFox.Send(new LoginRequest(userid, userpw, zonename, data));
    }

    public void OnDebugMessage(BaseEvent evt)
    {
        string message = (string)evt.Params["message"];
    }

    public void OnRoomDeleted(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
    }

    public void OnRoomVariablesUpdate(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        Array changedVars = (Array)evt.Params["Array"];

        RoomVariable temp = room.GetVariable("IsRunning");
    }

    public void OnRoomFindResult(BaseEvent evt)
    {        
        List<Room> roomList = smartFox.RoomManager.GetRoomList();
       
        for (int i = 0; i < roomList.Count; ++i)
        {
            List<User> userList = roomList[i].UserList;
         
            for(int j = 0; j < userList.Count; ++j)
            {
                List<UserVariable> temp = userList[j].GetVariables();
            }
        }
    }
       
    // SmartFoxServerConnection 이벤트 람다
    ///////////////////////////////////////////////////////////////////
    public void OnConnection(BaseEvent evt)
    {
        bool success = (bool)evt.Params["success"];
        string error = (string)evt.Params["errorMessage"];

        if ( success )
        {
            // Storing the client lets a later InitSmartFox reuse this connection instead of
            // creating a new one.
            SmartFoxConnection.Connection = smartFox;
            string id = UserDataManager.GetInstance().UserLoginEmail;
            string token = UserDataManager.GetInstance().SKey;
            string zone = Config.GameZoneName;

            // Login credentials are the stored e-mail and session key, sent to the configured game
            // zone.
            LoginServer(id, token, zone);
        }
        else
        {
            EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_UI_SERVER_DISCONNECTION_MSG, string.Empty, appEnd);
        }
    }

    public void OnLogin(BaseEvent evt)
    {
        // The user is read before success is checked.
        player = (Sfs2X.Entities.User)evt.Params["user"];
        
        try
        {
            // An event without a "success" key counts as a successful login.
            if (evt.Params.ContainsKey("success") && !(bool)evt.Params["success"])
            {
                string message = (string)evt.Params["errorMessage"];                
            }
            else
            {  
                SMSendManager.GetInstance().RequestPlayerLogin();
            }            
        }
        catch (Exception ex)
        {            
            // Exceptions, for example from RequestPlayerLogin, are shown with their message and
            // stack trace. The null callback leaves the app running.
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, ex.Message + " " + ex.StackTrace, string.Empty, null);
        }
    }

    // 정해진 시간 내 응답 주지 않아 연결 끊김
    public void OnConnectionLost(BaseEvent evt)
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_UI_SERVER_DISCONNECTION_MSG, string.Empty, appEnd);
        // All listeners are removed, so no further events are handled on this client.
        UnregisterSFSSceneCallbacks();
    }

    private void UnregisterSFSSceneCallbacks()
    {
        smartFox.RemoveAllEventListeners();
    }

    // 서버에 있는 id,pw 와 안 맞으면 LoginError
    public void OnLoginError(BaseEvent evt)
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();

        // Reuses the quit path: if the client is still connected, it shows the disconnection popup
        // and then disconnects.
        OnApplicationQuit();
    }
    ///////////////////////////////////////////////////////////////////

    public void OnUserEnterRoom(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        User newUser = (User)evt.Params["user"];
    }

    public void OnUserLeaveRoom(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        User oldUser = (User)evt.Params["user"];
    }

    public void OnUserCountChangeRoom(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        int uCount = (int)evt.Params["uCount"];

        for (int i = 0; i < room.UserList.Count; ++i)
        {
        }
    }

    public void OnRoomAdded(BaseEvent evt)
    {
        Room newRoom = (Room)evt.Params["room"];
    }

    public void RomeFunc(string val)
    {
        if( val == "GuestRoomJoin" )
        {
            
        }
    }

    
    public void OnRoomCreationError(BaseEvent evt)
    {
        
    }

    public void OnJoinRoom(BaseEvent evt)
    {
        Room room = (Room)evt.Params["room"];
        if(room.Name.Equals("GuestRoom"))
        {
            
        } else
        {

        }
    }

    // JoinRoom Request
    public void RequestJoinRoom()
    {
        // Joins the room named "GuestRoom" by default.
        RequestJoinRoom("GuestRoom");
    }

    public void RequestJoinRoom(string name)
    {
        smartFox.Send(new Sfs2X.Requests.JoinRoomRequest(name));
    }

    public void RequestLeaveRoom()
    {
        // Without a joined room, no request is sent.
        if (smartFox.LastJoinedRoom == null) return;
        
        RequestLeaveRoom(smartFox.LastJoinedRoom);
    }

    public void RequestLeaveRoom(Room rm)
    {
        if (rm == null) return;

        smartFox.Send(new Sfs2X.Requests.LeaveRoomRequest( rm ));
    }

    public void RequestBreakUp()
    {
        // The guest room is never broken up; nothing is sent when no room has been joined.
        if (smartFox.LastJoinedRoom == null) return;

        if (smartFox.LastJoinedRoom.Name.Equals("GuestRoom"))
            return;

        ISFSObject  data = new SFSObject();
        // Sent through the room overload of RequestMessage, which always opens the loading
        // indicator.
        GetInstance.RequestMessage("CBattle.BREAKUP", data, smartFox.LastJoinedRoom);
    }

    public void RequestRoomList()
    {
        if (smartFox == null) return;
        
        // Searches for rooms whose EBattleCityID variable equals 2. Results arrive as a SmartFox
        // event, not as a return value.
        MatchExpression exp = new MatchExpression("EBattleCityID", NumberMatch.EQUALS, 2);
        smartFox.Send(new Sfs2X.Requests.FindRoomsRequest(exp));
    }

    public void RequestConfederationBattleStart()
    {
        if (smartFox.LastJoinedRoom == null) return;
        
        ISFSObject  data = new SFSObject();
        // Like BREAKUP, this goes through the room overload of RequestMessage and targets the last
        // joined room.
        GetInstance.RequestMessage("CBattle.START", data, smartFox.LastJoinedRoom);
    }

    public void RequestUpdateRoomVariable()
    {
        List<RoomVariable> roomvar = new List<RoomVariable>();
        // Marks the last joined room as running by setting its IsRunning variable to true.
        roomvar.Add(new SFSRoomVariable("IsRunning", true));

        smartFox.Send(new Sfs2X.Requests.SetRoomVariablesRequest(roomvar, smartFox.LastJoinedRoom));
    }   

    void appEnd()
    {
        // Used as the OK action of the disconnection popups. It unbinds the Google billing service
        // before quitting.
        GoogleIAB.unbindService();
        
        Application.Quit();
    }
}
