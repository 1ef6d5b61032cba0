// Stand-in for the game's servers (SmartFoxServer 2X host): one loopback TCP port speaking Sfs2X.Util.Wire, routing each connection to its zone.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace GameServer
{
    // Starts the zones (login "LoginGlobalExtension", game "RomeExtension") on one port and the asset-bundle HTTP server.
    // Every message of every connection is handled under one lock, so zones keep plain (unsynchronised) state.
    public sealed class Server : IDisposable
    {
        internal readonly object Gate = new object();
        internal readonly Accounts Accounts = new Accounts();
        internal readonly Dictionary<string, IZone> Zones = new Dictionary<string, IZone>();
        readonly HashSet<Session> sessions = new HashSet<Session>();
        readonly AssetServer assets;
        public bool Beginners;   // new characters start as the game makes them (level 1, tutorial not played: seed.json's "Beginner")
        public bool Veterans;    // new characters start far on (level 70, every feature open: seed.json's "Veteran")
        public string GameMaster;   // the account (its log-in e-mail) that logs in as a game master (isgm 1)
        internal readonly string AssetsRoot;   // the Assets folder: Bundles/data/*.csv are the tables the zones read (GameData)
        TcpListener listener;
        int nextSessionId;
        bool disposed;

        public Server(string assetsRoot)
        {
            assets = new AssetServer(assetsRoot);
            AssetsRoot = assetsRoot;
            foreach (var z in new IZone[] { new LoginZone(this), new GameZone(this) }) Zones[z.Name] = z;
        }

        public int Port { get; private set; }
        public int HttpPort => assets.Port;

        // Binds 127.0.0.1 only; a port of 0 takes any free one (read it back from Port / HttpPort).
        public void Start(int port = 9933, int httpPort = 8080)
        {
            if (listener != null) throw new InvalidOperationException("already started");
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            assets.Start(httpPort);
            var l = listener;
            new Thread(() => Accept(l)) { IsBackground = true, Name = "GameServer accept" }.Start();
        }

        void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                c.NoDelay = true;
                Session s;
                lock (sessions)
                {
                    if (disposed) { c.Dispose(); return; }
                    s = new Session(++nextSessionId, c);
                    sessions.Add(s);
                }
                new Thread(() => Serve(s)) { IsBackground = true, Name = "GameServer session " + s.Id }.Start();
            }
        }

        void Serve(Session s)
        {
            try
            {
                for (ISFSObject m; (m = Wire.ReadFrame(s.Stream)) != null;)
                    lock (Gate) Dispatch(s, m);
            }
            catch (Exception) { } // socket closed or a bad frame: drop the connection
            s.Close();
            lock (Gate) if (s.Zone != null && s.LoggedIn) s.Zone.Disconnected(s);
            lock (sessions) sessions.Remove(s);
        }

        void Dispatch(Session s, ISFSObject m)
        {
            try
            {
                switch (m.GetUtfString("r"))
                {
                    case "login":
                        string zone = m.GetUtfString("z") ?? "";
                        if (!Zones.TryGetValue(zone, out var z)) { s.SendLoginError(1, "Bad zone name: " + zone); return; }
                        if (s.Zone != null && s.LoggedIn) s.Zone.Disconnected(s); // a new login replaces the old one
                        s.Zone = z; s.LoggedIn = false; s.Account = null; s.Character = null; s.State = null;
                        z.Login(s, m.GetUtfString("u") ?? "", m.GetUtfString("pw") ?? "", m.GetSFSObject("p") ?? new SFSObject());
                        break;
                    case "ext": // SmartFox drops extension requests of a connection that is not logged in
                        if (s.Zone != null && s.LoggedIn) s.Zone.Request(s, m.GetUtfString("c") ?? "", m.GetSFSObject("p") ?? new SFSObject());
                        break;
                    // room requests (join, leave, find, setVars) are not answered yet
                }
            }
            catch (Exception ex) { Console.Error.WriteLine("[GameServer] " + m.GetUtfString("r") + " " + m.GetUtfString("c") + ": " + ex); }
        }

        public void Dispose()
        {
            List<Session> open;
            lock (sessions) { disposed = true; open = new List<Session>(sessions); }
            listener?.Stop();
            assets.Dispose();
            foreach (var s in open) s.Close();
        }
    }

    // A zone: what a LoginRequest to it does and how its extension requests are answered.
    internal interface IZone
    {
        string Name { get; }
        void Login(Session s, string user, string password, ISFSObject p);  // must answer SendLogin or SendLoginError
        void Request(Session s, string cmd, ISFSObject p);                 // only for a logged-in session
        void Disconnected(Session s);
    }

    // One client connection; what the zones know of it (account, character) is kept here.
    internal sealed class Session
    {
        readonly TcpClient client;
        internal Session(int id, TcpClient c) { Id = id; client = c; Stream = c.GetStream(); }
        internal int Id { get; }
        internal NetworkStream Stream { get; }
        internal IZone Zone;
        internal bool LoggedIn;
        internal Account Account;
        internal Character Character;   // game zone: the character logged in with its session key
        internal object State;          // free for the zone (e.g. the game zone's per-player state)

        internal void SendLogin(string userName, ISFSObject data)
        {
            var m = Msg("login");
            m.PutInt("id", Id); m.PutUtfString("n", userName ?? "");
            if (data != null) m.PutSFSObject("p", data);
            Send(m);
        }

        internal void SendLoginError(short code, params string[] args)
        {
            var m = Msg("loginError");
            m.PutShort("c", code);
            if (args.Length > 0) m.PutUtfStringArray("a", args);
            Send(m);
        }

        internal void SendExt(string cmd, ISFSObject p)
        {
            var m = Msg("ext");
            m.PutUtfString("c", cmd); m.PutSFSObject("p", p ?? new SFSObject());
            Send(m);
        }

        // A request refused: ERROR {Message: the text key the client shows}.
        internal void SendError(string message)
        {
            var e = new SFSObject();
            e.PutUtfString("Message", message);
            SendExt("ERROR", e);
        }

        static SFSObject Msg(string e) { var m = new SFSObject(); m.PutUtfString("e", e); return m; }

        void Send(ISFSObject m)
        {
            try { lock (Stream) Wire.WriteFrame(Stream, m); }
            catch (Exception) { Close(); }
        }

        internal void Close() => client.Dispose();
    }
}
