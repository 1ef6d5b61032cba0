// Stand-in for the game server (game zone): the MakeShip.* requests of the workshop's shipyard (NetSendWorkShop: VShipBuildingTab,
// VFormBuildingShip, VFormCreateShipRoom, VListShipRoom, VFormShipRoom) and the room pushes (MAKESHIP_NEWROOM, ENTERMEMBER...).
// A ship is built in a room: its owner opens it (MakeShip.MAKE; alone it is the solo build), up to two players join, the owner starts.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class MakeShipGroup : IRequestGroup
    {
        const int PageSize = 3;   // VListShipRoom: three rooms a page

        sealed class Room
        {
            public double Id;       // the owner's OwnerPlayerID (VFormShipRoom.CheckBan compares them)
            public string NickName;
            public int Ship, LimitLevel, NormalRate, HighRate;
            public double GuildId;
            public List<Session> Members = new List<Session>();
            public Dictionary<Session, int> Modes = new Dictionary<Session, int>();
        }

        readonly GameZone zone;
        readonly List<Room> rooms = new List<Room>();
        internal MakeShipGroup(GameZone zone) { this.zone = zone; }
        public string Group => "MakeShip";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var w = st.Workshop;
            long now = PlayerState.Now();
            var mine = rooms.Find(x => x.Members.Contains(s));
            var r = new SFSObject();
            switch (cmd)
            {
                case "MakeShip.INFO":
                    r.PutIntArray("W1", w.Levels); r.PutIntArray("W2", w.Exps); r.PutIntArray("W3", w.Rebirth); r.PutIntArray("W4", w.Skills);
                    r.PutInt("W5", w.MakeCount); r.PutInt("W6", w.Met); r.PutInt("W7", w.Price);
                    if (mine != null) r.PutSFSObject("W8", ToSfs(mine));
                    r.PutInt("W9", w.WaitSeconds(now)); r.PutInt("W10", w.LastShip); r.PutInt("W11", w.LastShip);
                    r.PutInt("W12", w.BeforePrice); r.PutInt("W13", w.WaitSeconds(now) > 0 ? 1 : 0);
                    s.SendExt("MAKESHIP_INFO", r);
                    break;
                case "MakeShip.REBIRTH":   // {W1 worker, 1-based}: back to level 1, reborn, its skills gone -> W1 the worker
                {
                    int i = p.GetInt("W1") - 1;
                    w.Levels[i] = 1; w.Exps[i] = 0; w.Rebirth[i] = 1; w.Skills[2 * i] = w.Skills[2 * i + 1] = 0;
                    r.PutInt("W1", i + 1);
                    s.SendExt("MAKESHIP_REBIRTH", r);
                    break;
                }
                case "MakeShip.LIST":      // {W1 page} -> W1 the page's rooms, W2 all rooms
                {
                    var list = new SFSArray();
                    var page = rooms.Skip(p.GetInt("W1") * PageSize).Take(PageSize).ToList();
                    foreach (var room in page) list.AddSFSObject(ToSfs(room));
                    r.PutSFSArray("W1", list); r.PutInt("W2", rooms.Count);
                    s.SendExt("MAKESHIP_LIST", r);
                    foreach (var room in page) Count(room, s);   // the listed rooms come without their member counts
                    break;
                }
                case "MakeShip.MAKE":      // {W1 ship, W2 level limit, W3 0: the guild's only, W4 mode} -> W1 the new room; NEWROOM to the others
                {
                    var room = new Room
                    {
                        Id = st.OwnerPlayerID, NickName = st.NickName, Ship = p.GetInt("W1"), LimitLevel = p.GetInt("W2"),
                        GuildId = p.GetInt("W3") == 0 ? st.OwnerGuildID : -1
                    };
                    room.Members.Add(s); room.Modes[s] = p.GetInt("W4");
                    Rates(room);
                    rooms.Add(room);
                    r.PutSFSObject("W1", ToSfs(room));
                    s.SendExt("MAKESHIP_MAKE", r);
                    Push(zone.Sessions.Where(x => x != s), "MAKESHIP_NEWROOM", "W1", ToSfs(room));
                    Count(room);
                    break;
                }
                case "MakeShip.INIT":      // the cooldown ends for 0.6 gold a minute left, as VFormBuildingShip quotes it -> W1 gold
                    st.Point -= (int)Math.Ceiling(w.WaitSeconds(now) / 60f * 0.6f);
                    w.WaitEndsAt = 0;
                    r.PutInt("W1", st.Point);
                    s.SendExt("MAKESHIP_INIT", r);
                    break;
                case "MakeShip.JOIN":      // {W1 room} -> W1 room, W2 members, W3/W4 rates; ENTERMEMBER to the members, MEMBERCOUNT to all
                {
                    var room = rooms.Find(x => x.Id == p.GetDouble("W1"));
                    if (room == null) return;
                    var others = room.Members.ToList();
                    room.Members.Add(s); room.Modes[s] = 0;
                    Rates(room);   // ScJoinRoom takes W3 as the great success rate, W4 as the success rate (ScEnterWorker the other way)
                    r.PutDouble("W1", room.Id); r.PutSFSArray("W2", Workers(room)); r.PutInt("W3", room.HighRate); r.PutInt("W4", room.NormalRate);
                    s.SendExt("MAKESHIP_JOIN", r);
                    var enter = new SFSObject();
                    enter.PutDouble("W1", room.Id); enter.PutSFSObject("W2", Worker(room, s)); enter.PutInt("W3", room.NormalRate); enter.PutInt("W4", room.HighRate);
                    foreach (var m in others) m.SendExt("MAKESHIP_ENTERMEMBER", enter);
                    Count(room);
                    break;
                }
                case "MakeShip.CANCEL":    // the owner dismisses the room: BREAKUP to the members, DELETEROOM to all
                    if (mine == null || mine.Id != st.OwnerPlayerID) return;
                    rooms.Remove(mine);
                    r.PutSFSArray("W1", new SFSArray()); r.PutInt("W2", rooms.Count);
                    s.SendExt("MAKESHIP_CANCEL", r);
                    Push(mine.Members.Where(x => x != s), "MAKESHIP_BREAKUP", "W1", mine.Id);
                    Push(zone.Sessions, "MAKESHIP_DELETEROOM", "W1", mine.Id);
                    break;
                case "MakeShip.LEAVE":     // a member leaves -> W1 room; EXIT (W1 the player) to the rest, MEMBERCOUNT to all
                    if (mine == null) return;
                    Remove(mine, s, "MAKESHIP_LEAVE", "MAKESHIP_EXIT", st.OwnerPlayerID);
                    break;
                case "MakeShip.KICK":      // {W1 player}: the owner sends a member out -> BANNED to them, KICK to the owner
                {
                    var out_ = mine?.Members.Find(x => zone.StateOf(x).OwnerPlayerID == p.GetDouble("W1"));
                    if (out_ == null || mine.Id != st.OwnerPlayerID) return;
                    Remove(mine, out_, "MAKESHIP_BANNED", "MAKESHIP_KICK", p.GetDouble("W1"));
                    break;
                }
                case "MakeShip.MODE":      // {W1 mode} -> w1 mode
                    if (mine != null) mine.Modes[s] = p.GetInt("W1");
                    r.PutInt("w1", p.GetInt("W1"));
                    s.SendExt("MAKESHIP_MODE", r);
                    break;
                case "MakeShip.START":     // the owner starts: each member builds the ship (START), the room goes (DELETEROOM to the rest)
                    if (mine == null || mine.Id != st.OwnerPlayerID) return;
                    rooms.Remove(mine);
                    foreach (var m in mine.Members) Build(m, mine, now);
                    Push(zone.Sessions.Where(x => !mine.Members.Contains(x)), "MAKESHIP_DELETEROOM", "W1", mine.Id);
                    break;
            }
        }

        // A member's build: the ship's BaseProductCost paid, one ship sold for its BaseSellCost, its ReceiveExp gained by each hired
        // shipwright below level 10 (a level up each eshipworkerexp Exp of its level), a build less today, shipconfig's MakeWaitTime
        // to wait -> MAKESHIP_START.
        void Build(Session m, Room room, long now)
        {
            var st = zone.StateOf(m);
            var w = st.Workshop;
            var ship = zone.Row("eship", "idx", room.Ship);
            int sell = ship?.Int("BaseSellCost") ?? 0;
            for (int i = 0; i < w.Levels.Length; i++)
            {
                if (w.Levels[i] == 0 || w.Levels[i] >= 10) continue;
                w.Exps[i] += ship?.Int("ReceiveExp") ?? 0;
                for (int need; w.Levels[i] < 10 && w.Exps[i] >= (need = zone.Row("eshipworkerexp", "idx", w.Levels[i])?.Int("Exp") ?? int.MaxValue); w.Levels[i]++)
                    w.Exps[i] -= need;
            }
            int wait = zone.Row("shipconfig", "idx", 1)?.Int("MakeWaitTime") ?? 0;
            st.Coin += sell - (ship?.Int("BaseProductCost") ?? 0);
            w.MakeCount--; w.LastShip = room.Ship; w.WaitEndsAt = now + wait * 1000L;
            var r = new SFSObject();
            r.PutInt("W1", st.Coin); r.PutInt("W2", sell); r.PutInt("W3", 1); r.PutDouble("W4", ship?.Int("ReceiveExp") ?? 0);
            r.PutInt("W5", 0); r.PutInt("W6", 0); r.PutInt("W7", 0); r.PutInt("W8", 0); r.PutInt("W9", wait); r.PutInt("W10", w.MakeCount);
            r.PutIntArray("W11", w.Levels); r.PutIntArray("W12", w.Exps); r.PutIntArray("W13", w.Skills); r.PutInt("W14", st.Point);
            r.PutInt("W15", 1); r.PutInt("W16", room.Ship);
            m.SendExt("MAKESHIP_START", r);
        }

        // A member goes (left or sent out): `own` to them (W1 the room), `rest` to the others (W1 the player, W2/W3 rates), MEMBERCOUNT to all.
        void Remove(Room room, Session who, string own, string rest, double playerId)
        {
            room.Members.Remove(who); room.Modes.Remove(who);
            Rates(room);
            Push(new[] { who }, own, "W1", room.Id);
            var r = new SFSObject();
            var ship = room.Members.Count == 1 ? zone.Row("eship", "idx", room.Ship) : null;   // the one left: the room prints these as sent
            r.PutDouble("W1", playerId); r.PutInt("W2", room.NormalRate + (ship?.Int("DefaultSuccessRate") ?? 0));
            r.PutInt("W3", room.HighRate + (ship?.Int("HighSuccessRate") ?? 0));
            foreach (var m in room.Members) m.SendExt(rest, r);
            Count(room);
        }

        void Count(Room room, Session to = null)
        {
            var r = new SFSObject();
            r.PutDouble("W1", room.Id); r.PutInt("W2", room.Members.Count);
            foreach (var x in to != null ? new List<Session> { to } : zone.Sessions) x.SendExt("MAKESHIP_MEMBERCOUNT", r);
        }

        // The room's chances (VFormShipRoom): each member's shipwright skills add their eshipworkerskilltype Value (1, 3: success;
        // 2, 4: great success, as DaoUdWorkShop counts them); alone the client adds the ship's own rates when the room opens, with
        // others (and to the one left by EXIT/KICK: Remove) the room sends the sums with them.
        void Rates(Room room)
        {
            var ship = zone.Row("eship", "idx", room.Ship);
            bool team = room.Members.Count > 1;
            room.NormalRate = team ? ship?.Int("DefaultSuccessRate") ?? 0 : 0;
            room.HighRate = team ? ship?.Int("HighSuccessRate") ?? 0 : 0;
            foreach (int k in room.Members.SelectMany(m => zone.StateOf(m).Workshop.Skills).Where(k => k >= 1 && k <= 4))
            {
                int v = zone.Row("eshipworkerskilltype", "idx", k)?.Int("Value") ?? 0;
                if (k % 2 == 1) room.NormalRate += v; else room.HighRate += v;
            }
        }

        static void Push(IEnumerable<Session> to, string cmd, string key, object value)
        {
            var r = new SFSObject();
            if (value is double d) r.PutDouble(key, d); else r.PutSFSObject(key, (ISFSObject)value);
            foreach (var x in to.ToList()) x.SendExt(cmd, r);
        }

        // NetReciveWorkShop.ConvertRoom / ConvertWorker.
        ISFSObject ToSfs(Room room)
        {
            var o = new SFSObject();
            o.PutDouble("R1", room.Id); o.PutUtfString("R2", room.NickName); o.PutInt("R3", room.Ship); o.PutInt("R4", room.LimitLevel);
            o.PutInt("R5", room.NormalRate); o.PutInt("R6", room.HighRate); o.PutDouble("R7", room.GuildId); o.PutSFSArray("R8", Workers(room));
            return o;
        }

        SFSArray Workers(Room room)
        {
            var a = new SFSArray();
            foreach (var m in room.Members) a.AddSFSObject(Worker(room, m));
            return a;
        }

        ISFSObject Worker(Room room, Session m)
        {
            var st = zone.StateOf(m);
            var o = new SFSObject();
            o.PutDouble("W1", st.OwnerPlayerID); o.PutUtfString("W2", st.NickName); o.PutInt("W3", st.Level); o.PutInt("W4", room.Modes[m]);
            return o;
        }
    }
}
