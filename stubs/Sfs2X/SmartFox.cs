// Stand-in for the SmartFoxServer 2X client API (Sfs2X): the SmartFox client, its events and logger.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Managers;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    // A reader thread queues what the server sends; listeners run only inside ProcessEvents(), on the caller's thread.
    public class SmartFox
    {
        readonly bool debug;
        readonly object sync = new object();
        readonly ConcurrentQueue<object> queue = new ConcurrentQueue<object>(); // BaseEvent, or a server message (SFSObject)
        readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        readonly Dictionary<LogLevel, EventListenerDelegate> logListeners = new Dictionary<LogLevel, EventListenerDelegate>();
        readonly SFSRoomManager rooms = new SFSRoomManager();
        TcpClient client;
        NetworkStream stream;
        string zone;
        volatile bool connected, connecting;

        public SmartFox(bool debug) { this.debug = debug; }

        public bool IsConnected => connected;
        public bool IsConnecting => connecting;
        /// <summary>
        /// Only stored and never read here, so a failed socket connection never falls back to
        /// BlueBox HTTP tunnelling as the real client can.
        /// </summary>
        public bool UseBlueBox { get; set; }
        public Logger Logger { get; } = new Logger();
        public IRoomManager RoomManager => rooms;
        public List<Room> RoomList => rooms.GetRoomList();
        public Room LastJoinedRoom { get; private set; }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            listeners.TryGetValue(eventType, out var d);
            listeners[eventType] = d + listener;
        }

        public void RemoveAllEventListeners() => listeners.Clear();

        public void AddLogListener(LogLevel logLevel, EventListenerDelegate eventListener)
        {
            logListeners.TryGetValue(logLevel, out var d);
            logListeners[logLevel] = d + eventListener;
        }

        public void Connect(string host, int port)
        {
            TcpClient c;
            lock (sync)
            {
                if (connected || connecting) { Log(LogLevel.WARN, "Connect: already connected or connecting"); return; }
                connecting = true;
                client = c = new TcpClient { NoDelay = true };
            }
            new Thread(() => Run(c, host, port)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
        }

        void Run(TcpClient c, string host, int port)
        {
            try { c.Connect(host, port); }
            catch (Exception ex)
            {
                lock (sync) { if (c != client) return; client = null; connecting = false; Enqueue(SFSEvent.CONNECTION, "success", false, "errorMessage", ex.Message); }
                c.Dispose();
                return;
            }
            NetworkStream s;
            lock (sync)
            {
                if (c != client) { c.Dispose(); return; }
                stream = s = c.GetStream();
                connected = true; connecting = false;
                Enqueue(SFSEvent.CONNECTION, "success", true);
            }
            Log(LogLevel.INFO, "Connected to " + host + ":" + port);
            try
            {
                for (ISFSObject m; (m = Wire.ReadFrame(s)) != null;)
                    lock (sync) { if (c != client) return; queue.Enqueue(m); }
            }
            catch (Exception) { }
            lock (sync)
            {
                if (c != client) return;
                client = null; stream = null; connected = false;
                Enqueue(SFSEvent.CONNECTION_LOST, "reason", "unknown");
            }
            c.Dispose();
        }

        public void Disconnect()
        {
            TcpClient c; bool was;
            lock (sync)
            {
                c = client; was = connected;
                client = null; stream = null; connected = connecting = false;
                if (was) Enqueue(SFSEvent.CONNECTION_LOST, "reason", "manual");
            }
            c?.Dispose();
        }

        public void Send(IRequest request)
        {
            var s = stream;
            if (!connected || s == null) { Log(LogLevel.WARN, "Send: not connected"); return; }
            var msg = ((BaseRequest)request).Msg;
            if (request is LoginRequest) zone = msg.GetUtfString("z");
            try { lock (s) Wire.WriteFrame(s, msg); }
            catch (Exception ex)
            {
                Enqueue(SFSEvent.SOCKET_ERROR, "errorMessage", ex.Message);
                s.Dispose(); // the reader thread then queues CONNECTION_LOST
            }
        }

        // Forgets the login state (joined rooms) and keeps the connection.
        public void HandleLogout()
        {
            rooms.Rooms.Clear();
            LastJoinedRoom = null;
        }

        // Dispatches the events queued before the call; what a listener causes (e.g. Disconnect's CONNECTION_LOST) waits for the next call.
        public void ProcessEvents()
        {
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
            {
                var e = item as BaseEvent ?? Receive((ISFSObject)item);
                if (e == null) continue;
                var d = e.Type == null ? (logListeners.TryGetValue(e.Level, out var l) ? l : null) : (listeners.TryGetValue(e.Type, out var h) ? h : null);
                d?.Invoke(e);
            }
        }

        // A server message (see Wire) turned into its event, or applied to the room state (null).
        BaseEvent Receive(ISFSObject m)
        {
            switch (m.GetUtfString("e"))
            {
                case "login":
                    return Event(SFSEvent.LOGIN, "user", new SFSUser(m.GetInt("id"), m.GetUtfString("n")), "data", m.GetSFSObject("p") ?? new SFSObject(), "zone", zone);
                case "loginError":
                    short code = m.GetShort("c");
                    return Event(SFSEvent.LOGIN_ERROR, "errorCode", code, "errorMessage", SFSErrorCodes.GetErrorMessage(code, m.GetUtfStringArray("a")));
                case "ext":
                    return Event(SFSEvent.EXTENSION_RESPONSE, "cmd", m.GetUtfString("c"), "params", m.GetSFSObject("p") ?? new SFSObject());
                case "join":
                    var room = SFSRoom.From(m.GetSFSObject("rm"));
                    rooms.Put(room);
                    LastJoinedRoom = room;
                    break;
                case "leave":
                    if (LastJoinedRoom != null && LastJoinedRoom.Id == m.GetInt("id")) LastJoinedRoom = null;
                    break;
                case "rooms":
                    var l = m.GetSFSArray("l");
                    for (int i = 0; i < l.Size(); i++) rooms.Put(SFSRoom.From(l.GetSFSObject(i)));
                    break;
                case "roomVars":
                    (rooms.Find(m.GetInt("id")) as SFSRoom)?.SetVars(m.GetSFSObject("v"));
                    break;
                default:
                    Log(LogLevel.WARN, "Unknown server message " + m.GetUtfString("e"));
                    break;
            }
            return null;
        }

        static SFSEvent Event(string type, params object[] kv)
        {
            var p = new Hashtable();
            for (int i = 0; i < kv.Length; i += 2) p[kv[i]] = kv[i + 1];
            return new SFSEvent(type, p);
        }

        void Enqueue(string type, params object[] kv) => queue.Enqueue(Event(type, kv));

        void Log(LogLevel level, string message)
        {
            if (debug) Console.Error.WriteLine("[Sfs2X " + level + "] " + message);
            if (level >= Logger.LoggingLevel) queue.Enqueue(new BaseEvent(null, new Hashtable { ["message"] = message }) { Level = level });
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        internal BaseEvent(string type, Hashtable args) { Type = type; Params = args; }
        internal string Type { get; }     // null for a log message
        internal LogLevel Level { get; set; }
        public Hashtable Params { get; }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection", CONNECTION_LOST = "connectionLost", LOGIN = "login", LOGIN_ERROR = "loginError",
            EXTENSION_RESPONSE = "extensionResponse", SOCKET_ERROR = "socketError";
        public SFSEvent(string type, Hashtable args) : base(type, args) { }   // public as in the SDK
    }

    public class SFSErrorCodes
    {
        static readonly ConcurrentDictionary<int, string> messages = new ConcurrentDictionary<int, string>();

        // The message shown for a server error code; {0}, {1}... are filled with the error's arguments.
        public static void SetErrorMessage(int code, string message) => messages[code] = message;

        internal static string GetErrorMessage(int code, string[] args)
        {
            args ??= new string[0];
            if (!messages.TryGetValue(code, out var t)) return args.Length > 0 ? string.Join(" ", args) : "Error code " + code;
            var a = new object[Math.Max(args.Length, 10)];
            for (int i = 0; i < a.Length; i++) a[i] = i < args.Length ? args[i] : "";
            try { return string.Format(t, a); } catch (FormatException) { return t; }
        }
    }
}

namespace Sfs2X.Logging
{
    /// <summary>
    /// This stub has only INFO and WARN, unlike Sfs2X, whose LogLevel also has DEBUG and ERROR.
    /// </summary>
    public enum LogLevel { INFO, WARN }

    public class Logger
    {
        public LogLevel LoggingLevel { get; set; } = LogLevel.INFO;
    }
}
