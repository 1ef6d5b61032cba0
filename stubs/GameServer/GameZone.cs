// Stand-in for the game server (zone RomeExtension): log-in with the session key the login zone issued; request groups answer the game's requests.
using System;
using System.Collections.Generic;
using System.Reflection;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // A group of game-zone requests: the commands "<Group>.<NAME>" (Player.LOGIN, Hero.LIST...). Every non-abstract class of this
    // assembly implementing it is made once per server (constructor taking the GameZone, or none) and gets its group's requests.
    internal interface IRequestGroup
    {
        string Group { get; }
        void Handle(Session s, string cmd, ISFSObject p);  // s.Account / s.Character: the logged-in player
    }

    internal sealed class GameZone : IZone
    {
        internal const string ZoneName = "RomeExtension";
        internal readonly Server Server;
        readonly Dictionary<string, IRequestGroup> groups = new Dictionary<string, IRequestGroup>();
        readonly Dictionary<int, PlayerState> states = new Dictionary<int, PlayerState>();   // by character id, for the server's life
        internal readonly List<Session> Sessions = new List<Session>();                      // the logged-in sessions (pushes to every player)

        internal GameZone(Server server)
        {
            Server = server;
            foreach (var t in typeof(GameZone).Assembly.GetTypes())
            {
                if (t.IsAbstract || !typeof(IRequestGroup).IsAssignableFrom(t)) continue;
                var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, new[] { typeof(GameZone) });
                var g = (IRequestGroup)(ctor != null ? ctor.Invoke(new object[] { this }) : Activator.CreateInstance(t, true));
                groups.Add(g.Group, g);
            }
        }

        public string Name => ZoneName;

        // The zone's request group of that prefix (another group's state a request changes, e.g. the attacked player's mail).
        internal IRequestGroup GroupOf(string prefix) => groups[prefix];

        // NetWorkManager.LoginServer: LoginRequest(e-mail, session key, zone, {s chkey, i seed, i sval, d opid}).
        public void Login(Session s, string user, string key, ISFSObject p)
        {
            var c = Server.Accounts.BySessionKey(key);
            double opid = p.GetDouble("opid");
            if (c == null || !string.Equals(c.Account.Email, user, StringComparison.OrdinalIgnoreCase) || (opid != 0 && opid != c.Idx))
            {
                s.SendLoginError(3, "Bad session key for " + user);   // SFS code 3: bad password -> LOGIN_ERROR
                return;
            }
            s.Account = c.Account; s.Character = c; s.LoggedIn = true;
            Sessions.Add(s);
            s.SendLogin(user, null);
        }

        public void Request(Session s, string cmd, ISFSObject p)
        {
            int dot = cmd.IndexOf('.');
            if (groups.TryGetValue(dot < 0 ? cmd : cmd.Substring(0, dot), out var g)) g.Handle(s, cmd, p);
            else Console.Error.WriteLine("[GameServer] no request group answers " + cmd);
        }

        // The logged-in character's state, made from the seed the first time (also kept in s.State).
        internal PlayerState StateOf(Session s)
        {
            if (s.State is PlayerState st) return st;
            if (!states.TryGetValue(s.Character.Idx, out st))
            {
                states[s.Character.Idx] = st = PlayerState.FromSeed(s.Character.Idx, s.Character.NickName, PlayerState.Now(), Server.Beginners, Server.Veterans);
                AreaGroup.Place(this, st);   // its castle on a free place of its city
                ((SEventGroup)groups["SEvent"]).Flags(st);   // the events open or not as the event clock is
            }
            s.State = st;
            return st;
        }

        internal IEnumerable<PlayerState> States => states.Values;   // every character the server has (Area.LIST)

        public void Disconnected(Session s) => Sessions.Remove(s);
    }
}
