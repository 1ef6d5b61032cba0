// Stand-in for the game server (game zone): the Harbor.* requests of the world map's ports (NetSendHarbor: VMWorld's port -> the port
// popup of VWorldPopup: collect, conquer, give up). The ports' holders are kept for the server's life; a member of the holding guild
// collects once a (UTC) day for each port the guild holds.
// The harbor war (VUIFooter VBtWorldBattle -> the lobby, screen 18, VGuildBattleWaitting -> the playback, screen 19, VGuildBattleStart):
// the war is over the first port; the first Harbor.JOIN opens it for the port's BattleWaittingTime seconds. The holding guild defends
// (nobody holds it: the port's guards, eharbornpc), a player of another guild attacks. When the time is up the stand-in fights it
// (BattleReplies' rule on the sides' soldiers) and pushes HARBOR_START to the fighters; winning attackers' guild then holds the port.
// A buff bought in the lobby adds 1 to the fighter's attack and defence buffs (shown on its slot).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class HarborGroup : IRequestGroup
    {
        readonly GameZone zone;
        readonly Dictionary<int, double> holders = new Dictionary<int, double>();        // eharbor idx -> the holding guild
        readonly Dictionary<int, string> names = new Dictionary<int, string>();          // eharbor idx -> who conquered it
        readonly Dictionary<double, (long Day, int Count)> collected = new Dictionary<double, (long, int)>();   // character -> its collections that day
        sealed class Fighter { public PlayerState St; public int Att, Def; }
        sealed class War { public int Port; public long StartsAt; public List<Fighter> Fighters = new List<Fighter>(); public Timer Timer; }
        War war;
        internal HarborGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Harbor";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Harbor.INFO":      // {H1 harbor} -> H1 harbor, H2 holding guild (0: none), H3 holder's name, H4/H5 collections a day / left
                {
                    int id = p.GetInt("H1");
                    Port(r, id);
                    int total = holders.Values.Count(g => g > 0 && g == st.OwnerGuildID);
                    r.PutInt("H4", total); r.PutInt("H5", Math.Max(0, total - Collected(st)));
                    s.SendExt("HARBOR_INFO", r);
                    break;
                }
                case "Harbor.TRANSPORT": // the ports' goods as the popup quotes them: the player's level x each PN x the VIP's HarborRequitalPN, Point gold
                {
                    var port = holders.Where(h => h.Value == st.OwnerGuildID).Select(h => zone.Row("eharbor", "idx", h.Key)).FirstOrDefault();
                    if (port == null) return;
                    double pn = st.Level * (zone.Row("evip", "Level", st.EVIPID)?.Num("HarborRequitalPN") ?? 1);
                    int food = (int)(pn * port.Int("FoodPN")), coin = (int)(pn * port.Int("CoinPN")), exploit = (int)(pn * port.Int("ExploitPN"));
                    int fame = (int)(pn * port.Int("FamePN")), gold = port.Int("Point");
                    st.Food += food; st.Coin += coin; st.Exploit += exploit; st.Fame += fame; st.Point += gold;
                    collected[st.OwnerPlayerID] = (Today(), Collected(st) + 1);
                    r.PutInt("H1", food); r.PutInt("H2", coin); r.PutInt("H3", exploit); r.PutInt("H4", fame); r.PutInt("H5", gold);
                    r.PutInt("H6", holders.Values.Count(g => g == st.OwnerGuildID) - Collected(st));
                    s.SendExt("HARBOR_TRANSPORT", r);
                    break;
                }
                case "Harbor.CONQUEST":  // {H1 harbor}: the player's guild holds it -> HRBOR_CONQUEST (sic) H1..H3
                {
                    int id = p.GetInt("H1");
                    holders[id] = st.OwnerGuildID; names[id] = st.NickName;
                    Port(r, id);
                    s.SendExt("HRBOR_CONQUEST", r);
                    break;
                }
                case "Harbor.GIVEUP":    // the guild's port is let go -> H1..H3
                {
                    int id = holders.FirstOrDefault(h => h.Value == st.OwnerGuildID).Key;
                    holders.Remove(id); names.Remove(id);
                    Port(r, id);
                    s.SendExt("HARBOR_GIVEUP", r);
                    break;
                }
                case "Harbor.JOIN":      // -> H1 home side, H2 away side, H3 seconds to the war, H4/H5 the player's buffs; HARBOR_ENTER to the others
                {
                    if (war == null)
                    {
                        var port = zone.Rows("eharbor")[0];
                        war = new War { Port = port.Int("idx"), StartsAt = PlayerState.Now() + port.Int("BattleWaittingTime") * 1000L };
                        war.Timer = new Timer(_ => { lock (zone.Server.Gate) Fight(); }, null, port.Int("BattleWaittingTime") * 1000L, Timeout.Infinite);
                    }
                    var me = war.Fighters.Find(f => f.St == st);
                    if (me == null) war.Fighters.Add(me = new Fighter { St = st });
                    double home = Holder(), away = st.OwnerGuildID == home ? 0 : st.OwnerGuildID;
                    r.PutSFSObject("H1", Team(home, home <= 0)); r.PutSFSObject("H2", Team(away, false));
                    r.PutInt("H3", Left()); r.PutInt("H4", me.Att); r.PutInt("H5", me.Def);
                    s.SendExt("HARBOR_JOIN", r);
                    var enter = new SFSObject();
                    enter.PutDouble("H1", st.OwnerGuildID); enter.PutSFSObject("H2", Member(me));
                    Push(st, "HARBOR_ENTER", enter);
                    break;
                }
                case "Harbor.BUFF":      // {H1 0: 5 gold, 1: 5 exploit a level} -> H1 bought, H2/H3 attack/defence buff, H4 gold, H5 exploit
                {
                    var me = war?.Fighters.Find(f => f.St == st);
                    if (me == null) { r.PutBool("H1", false); s.SendExt("HARBOR_BUFF", r); return; }
                    if (p.GetInt("H1") == 0) st.Point -= 5; else st.Exploit -= 5 * st.Level;
                    me.Att++; me.Def++;
                    r.PutBool("H1", true); r.PutInt("H2", me.Att); r.PutInt("H3", me.Def); r.PutInt("H4", st.Point); r.PutInt("H5", st.Exploit);
                    s.SendExt("HARBOR_BUFF", r);
                    var update = new SFSObject();
                    update.PutDouble("H1", st.OwnerPlayerID); update.PutInt("H2", me.Att); update.PutInt("H3", me.Def);
                    Push(st, "HARBOR_BUFFUPDATE", update);
                    break;
                }
                case "Harbor.EXIT":      // the player leaves the lobby -> HARBOR_EXIT; HARBOR_LEAVE {H1 player} to the others
                {
                    war?.Fighters.RemoveAll(f => f.St == st);
                    s.SendExt("HARBOR_EXIT", r);
                    var leave = new SFSObject();
                    leave.PutDouble("H1", st.OwnerPlayerID);
                    Push(st, "HARBOR_LEAVE", leave);
                    break;
                }
                case "Harbor.REMAINTIME": // -> H1 seconds to the war
                    r.PutInt("H1", Left());
                    s.SendExt("HARBOR_REMAINTIME", r);
                    break;
            }
        }

        double Holder() => holders.GetValueOrDefault(war.Port);
        int Left() => war == null ? 0 : (int)Math.Max(0, (war.StartsAt - PlayerState.Now() + 999) / 1000);

        // The server's day (UTC) on the events' clock (SEventGroup.Clock), and a character's collections of today.
        long Today() => ((SEventGroup)zone.GroupOf("SEvent")).Clock / 86_400_000;
        int Collected(PlayerState st) => collected.TryGetValue(st.OwnerPlayerID, out var c) && c.Day == Today() ? c.Count : 0;

        // A side: H1 guild (0 or less: the port's guards, H2 the eharbornpc), H3 name, H4 mark, H5 mark level, H6 level, H7 country,
        // H8 the fighters of that guild.
        SFSObject Team(double guild, bool guards)
        {
            var t = new SFSObject();
            t.PutDouble("H1", guild);
            if (guards) { t.PutInt("H2", zone.Row("eharbor", "idx", war.Port).Int("EHarborNPCID")); return t; }
            var g = zone.States.FirstOrDefault(x => x.OwnerGuildID == guild && x.GuildInfo?.Invoke() != null)?.GuildInfo();
            t.PutUtfString("H3", g?.GetUtfString("G2") ?? ""); t.PutInt("H4", g?.GetInt("G4") ?? 0); t.PutInt("H5", g?.GetInt("G5") ?? 0);
            t.PutInt("H6", g?.GetInt("G3") ?? 0); t.PutInt("H7", g?.GetInt("G6") ?? 0);
            var members = new SFSArray();
            foreach (var f in war.Fighters.Where(f => f.St.OwnerGuildID == guild)) members.AddSFSObject(Member(f));
            t.PutSFSArray("H8", members);
            return t;
        }

        // A fighter's battle data (BattleReplies.Side) with its buffs.
        SFSObject Member(Fighter f)
        {
            var m = BattleReplies.Side(zone, f.St);
            m.PutDoubleArray("S2", new double[] { f.St.OwnerPlayerID, f.Att, f.Def });
            return m;
        }

        void Push(PlayerState from, string cmd, ISFSObject o)
        {
            foreach (var f in (war?.Fighters ?? new List<Fighter>()).Where(f => f.St != from))
                foreach (var x in zone.Sessions.Where(x => x.Character.Idx == (int)f.St.OwnerPlayerID)) x.SendExt(cmd, o);
        }

        // The war: the attackers' soldiers against the defenders' (the holding guild's fighters, or the guards), BattleReplies' rule; lane
        // n of the log pairs the n-th attacker with the n-th defender (No|attacker|defender|result 1 attacker won, 2 defender|wins).
        void Fight()
        {
            var w = war; war = null;
            if (w == null) return;
            w.Timer.Dispose();
            double home = holders.GetValueOrDefault(w.Port);
            var attackers = w.Fighters.Where(f => home <= 0 || f.St.OwnerGuildID != home).ToList();
            var npc = zone.Row("eharbornpc", "idx", zone.Row("eharbor", "idx", w.Port).Int("EHarborNPCID"));
            var defenders = home > 0 ? w.Fighters.Where(f => f.St.OwnerGuildID == home).Select(f => ((int)f.St.OwnerPlayerID, BattleReplies.FormationSoldiers(f.St))).ToList()
                : Enumerable.Range(1, 50).Select(i => npc.Int("EBattleNPCID" + i)).Where(id => id > 0).Select(id => (id, BattleReplies.NpcSoldiers(zone, id))).ToList();
            bool won = attackers.Count > 0 && attackers.Sum(f => BattleReplies.FormationSoldiers(f.St)) >= defenders.Sum(d => d.Item2);
            var log = new List<string>();
            for (int i = 0; i < Math.Min(5, Math.Min(attackers.Count, defenders.Count)); i++)
                log.Add(i + "|" + attackers[i].St.OwnerPlayerID + "|" + defenders[i].Item1 + "|" + (BattleReplies.FormationSoldiers(attackers[i].St) >= defenders[i].Item2 ? 1 : 2) + "|1");
            if (won && attackers[0].St.OwnerGuildID > 0) { holders[w.Port] = attackers[0].St.OwnerGuildID; names[w.Port] = attackers[0].St.NickName; }
            int seed = new Random().Next(1, 100000);
            foreach (var f in w.Fighters)
            {
                var o = new SFSObject();
                o.PutInt("H1", won == attackers.Contains(f) ? 1 : 2); o.PutInt("H2", seed); o.PutUtfStringArray("H3", log.ToArray());
                foreach (var x in zone.Sessions.Where(x => x.Character.Idx == (int)f.St.OwnerPlayerID)) x.SendExt("HARBOR_START", o);
            }
        }

        // H1 harbor, H2 its holding guild (0: none), H3 the holder's name (who conquered it; "" when none).
        void Port(SFSObject r, int id)
        {
            r.PutInt("H1", id); r.PutDouble("H2", holders.GetValueOrDefault(id)); r.PutUtfString("H3", names.GetValueOrDefault(id) ?? "");
        }
    }
}
