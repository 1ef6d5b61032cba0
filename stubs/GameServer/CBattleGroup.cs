// Stand-in for the game server (game zone): the CBattle.* requests (NetSendConfederaionBattle): the team boss battle. A player
// creates a room for a boss (ebattleboss / ebossarmy), others join it from the chat invitation, the leader starts the fight;
// kick, leave and break up push to the other members. Rooms live in memory; a room's id is its leader's OwnerPlayerID.
// The room list's lobby (CBattle.LOBBYJOIN/LOBBYEXIT, TeamJoinTap) is told of rooms made, joined or left, and gone.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class CBattleGroup : IRequestGroup
    {
        sealed class Room { internal double Id; internal int Boss, Option, LimitLevel; internal bool AutoStart; internal List<Session> Members = new List<Session>(); }

        readonly GameZone zone;
        readonly List<Room> rooms = new List<Room>();
        readonly Dictionary<double, int> fights = new Dictionary<double, int>();   // boss fights per player
        readonly List<Session> lobby = new List<Session>();                        // players looking at the room list
        internal CBattleGroup(GameZone zone) { this.zone = zone; }
        public string Group => "CBattle";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            var mine = rooms.Find(x => x.Members.Contains(s));
            switch (cmd)
            {
                case "CBattle.COUNT":
                    // {i Cb1 boss} -> CBATTLE_COUNT {i Cb2 attempts left: the boss's MaxVictoryCount less this player's fights}
                    fights.TryGetValue(st.OwnerPlayerID, out int n);
                    r.PutInt("Cb2", Math.Max(0, (zone.Row("ebattleboss", "idx", p.GetInt("Cb1"))?.Int("MaxVictoryCount") ?? 0) - n));
                    s.SendExt("CBATTLE_COUNT", r);
                    return;
                case "CBattle.LOBBYJOIN":
                    // -> CBATTLE_ROOMLIST {a List [@Room]}
                    if (!lobby.Contains(s)) lobby.Add(s);
                    var list = new SFSArray();
                    foreach (var x in rooms) list.AddSFSObject(RoomSfs(x));
                    r.PutSFSArray("List", list);
                    s.SendExt("CBATTLE_ROOMLIST", r);
                    return;
                case "CBattle.LOBBYEXIT":
                    lobby.Remove(s);
                    return;
                case "CBattle.MAKEGAMEROOM":
                    // {i C1 boss, i C2 level limit, i C3 option, b C4 auto start} -> CBATTLE_MAKEROOM {o C1 @Room, o C2 @User, o C3 @HP, i C4 military command}
                    if (mine != null) return;
                    var room = new Room { Id = st.OwnerPlayerID, Boss = p.GetInt("C1"), LimitLevel = p.GetInt("C2"), Option = p.GetInt("C3"), AutoStart = p.GetBool("C4") };
                    room.Members.Add(s);
                    rooms.Add(room);
                    foreach (var m in lobby) m.SendExt("CBATTLE_NEWROOM", RoomSfs(room));
                    r.PutSFSObject("C1", RoomSfs(room)); r.PutSFSObject("C2", User(st)); r.PutSFSObject("C3", BattleReplies.Hp(st)); r.PutInt("C4", st.MilitaryCommand);
                    s.SendExt("CBATTLE_MAKEROOM", r);
                    return;
                case "CBattle.JOINGAMEROOM":
                {
                    // {d Cb1 room} -> CBATTLE_JOINROOM {o C1 @Room, a C2 [@User], o C3 @HP, i C4 military command}; the others: CBATTLE_ENTERROOM @User;
                    // a room that is gone -> ERROR ERROR_250901
                    var to = rooms.Find(x => x.Id == p.GetDouble("Cb1"));
                    if (to == null) { s.SendError("ERROR_250901"); return; }
                    if (mine != null) return;
                    foreach (var m in to.Members) m.SendExt("CBATTLE_ENTERROOM", User(st));
                    to.Members.Add(s);
                    var users = new SFSArray();
                    foreach (var m in to.Members) users.AddSFSObject(User(zone.StateOf(m)));
                    r.PutSFSObject("C1", RoomSfs(to)); r.PutSFSArray("C2", users); r.PutSFSObject("C3", BattleReplies.Hp(st)); r.PutInt("C4", st.MilitaryCommand);
                    s.SendExt("CBATTLE_JOINROOM", r);
                    Count(to);
                    return;
                }
                case "CBattle.LEAVEGAMEROOM":
                    // {d Cb1 room} -> CBATTLE_LEAVEROOM {a C1 [], i C2 military command}; the others: CBATTLE_EXITROOM {d Cb1 room, d Cb2 who}
                    if (mine == null) return;
                    Out(mine, s, "CBATTLE_LEAVEROOM");
                    return;
                case "CBattle.KICK":
                {
                    // {d Cb1 player}: the leader sends that member out -> to him CBATTLE_BANNED {a C1 [], i C2}; the others: CBATTLE_EXITROOM
                    var who = mine?.Members.Find(m => zone.StateOf(m).OwnerPlayerID == p.GetDouble("Cb1"));
                    if (who == null || mine.Id != st.OwnerPlayerID) return;
                    Out(mine, who, "CBATTLE_BANNED");
                    return;
                }
                case "CBattle.BREAKUP":
                    // the leader ends the room -> every member: CBATTLE_BREAKUP {a C1 [], i C2 military command}
                    if (mine == null || mine.Id != st.OwnerPlayerID) return;
                    rooms.Remove(mine);
                    foreach (var m in mine.Members) m.SendExt("CBATTLE_BREAKUP", Left(zone.StateOf(m)));
                    Gone(mine);
                    return;
                case "CBattle.START":
                    if (mine == null || mine.Id != st.OwnerPlayerID) return;
                    Start(mine);
                    return;
            }
        }

        // The room's members fight the boss's armies (ebossarmy -> ebattlenpc) together: each fights with its own formation
        // (BattleReplies.Fight), the team wins when it has at least as many soldiers. Every member gets CBATTLE_START {a C1 [@Battle side],
        // o C2 rewards {i CE exploit, i CA/CB/CC awakening items, i CRA/CRB/CRC those won}, d C3 room, i C4 boss, i C5 seed, i C6 1 a win,
        // o C7 @WT the battle cooldown, o C8 @HP, i C10 military command, i C11 buff, a C99 battle log (none: the client plays from the seed)}.
        void Start(Room room)
        {
            rooms.Remove(room);
            Gone(room);
            var boss = zone.Row("ebattleboss", "idx", room.Boss);
            var army = zone.Row("ebossarmy", "idx", room.Boss);
            int enemy = Enumerable.Range(1, 50).Sum(i => army == null ? 0 : BattleReplies.NpcSoldiers(zone, army.Int("EBattleArmyID" + i)));
            var states = room.Members.Select(zone.StateOf).ToList();
            states.ForEach(x => BattleReplies.Reinforce(zone, x));   // each team's count takes the soldiers that Fight gives its heroes
            int team = states.Sum(BattleReplies.FormationSoldiers);
            bool win = team >= enemy;
            var sides = new SFSArray();
            foreach (var st in states)
            {
                var f = BattleReplies.Fight(zone, st, team == 0 ? enemy : enemy * BattleReplies.FormationSoldiers(st) / team);
                sides.AddSFSObject(f.Side);
            }
            int seed = new Random().Next(1, 100000);
            foreach (var m in room.Members)
            {
                var st = zone.StateOf(m);
                fights[st.OwnerPlayerID] = (fights.TryGetValue(st.OwnerPlayerID, out int n) ? n : 0) + 1;
                st.MilitaryCommand = Math.Max(0, st.MilitaryCommand - 1);
                var c2 = new SFSObject();
                int[] won = new int[3];
                if (win)
                {
                    st.Exploit += boss?.Int("RequitalExploit") ?? 0;
                    for (int i = 0; i < 3; i++) won[i] = boss?.Int((char)('A' + i) + "AwakeningCount") ?? 0;
                    for (int i = 0; i < 3; i++) st.AwakeningItems[i] += won[i];
                }
                c2.PutInt("CE", st.Exploit);
                c2.PutInt("CA", st.AwakeningItems[0]); c2.PutInt("CB", st.AwakeningItems[1]); c2.PutInt("CC", st.AwakeningItems[2]);
                c2.PutInt("CRA", won[0]); c2.PutInt("CRB", won[1]); c2.PutInt("CRC", won[2]);
                var w = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == 7);
                if (w == null) st.WaittingTimes.Add(w = new PlayerState.WaittingTime { OwnerWaittingTimeID = st.OwnerPlayerID * 1000 + 700, EWaittingTimeTypeID = 7 });
                w.IsWait = 1; w.EndsAt = PlayerState.Now() + 60 * 1000L;
                var r = new SFSObject();
                r.PutSFSArray("C1", sides); r.PutSFSObject("C2", c2); r.PutDouble("C3", room.Id); r.PutInt("C4", room.Boss); r.PutInt("C5", seed);
                r.PutInt("C6", win ? 1 : 0); r.PutSFSObject("C7", w.ToSfs(PlayerState.Now())); r.PutSFSObject("C8", BattleReplies.Hp(st));
                r.PutInt("C10", st.MilitaryCommand); r.PutInt("C11", st.GameBuff); r.PutSFSArray("C99", new SFSArray());
                m.SendExt("CBATTLE_START", r);
            }
        }

        void Out(Room room, Session who, string reply)
        {
            var id = zone.StateOf(who).OwnerPlayerID;
            room.Members.Remove(who);
            who.SendExt(reply, Left(zone.StateOf(who)));
            var e = new SFSObject();
            e.PutDouble("Cb1", room.Id); e.PutDouble("Cb2", id);
            foreach (var m in room.Members) m.SendExt("CBATTLE_EXITROOM", e);
            Count(room);
        }

        // To the lobby: CBATTLE_USERCOUNT {d Cb1 room, i Cb2 members}; CBATTLE_REMOVEROOM {d[] C1 rooms}
        void Count(Room room)
        {
            var c = new SFSObject();
            c.PutDouble("Cb1", room.Id); c.PutInt("Cb2", room.Members.Count);
            foreach (var m in lobby) m.SendExt("CBATTLE_USERCOUNT", c);
        }

        void Gone(Room room)
        {
            var g = new SFSObject();
            g.PutDoubleArray("C1", new[] { room.Id });
            foreach (var m in lobby) m.SendExt("CBATTLE_REMOVEROOM", g);
        }

        static SFSObject Left(PlayerState st)
        {
            var r = new SFSObject();
            r.PutSFSArray("C1", new SFSArray()); r.PutInt("C2", st.MilitaryCommand);
            return r;
        }

        // @Room (NetReciveConfederaionBattle.GetGameRoomInfo): C1 boss, C2 level limit, C3 option, d C4 id, s C5 leader, C6 members, b C7 auto start,
        // C8 country, d C9 guild, b C10 first reward
        SFSObject RoomSfs(Room room)
        {
            var lead = zone.StateOf(room.Members[0]);
            var o = new SFSObject();
            o.PutInt("C1", room.Boss); o.PutInt("C2", room.LimitLevel); o.PutInt("C3", room.Option); o.PutDouble("C4", room.Id);
            o.PutUtfString("C5", lead.NickName); o.PutInt("C6", room.Members.Count); o.PutBool("C7", room.AutoStart);
            o.PutInt("C8", 0); o.PutDouble("C9", 0); o.PutBool("C10", false);
            return o;
        }

        // @User: d Cu1 player, s Cu2 nickname, i Cu3 level
        static SFSObject User(PlayerState st)
        {
            var o = new SFSObject();
            o.PutDouble("Cu1", st.OwnerPlayerID); o.PutUtfString("Cu2", st.NickName); o.PutInt("Cu3", st.Level);
            return o;
        }
    }
}
