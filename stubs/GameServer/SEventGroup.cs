// Stand-in for the game server (game zone): the SEvent.* requests (NetSendSummerEvent) of the summer city-capture event: joining at
// the country's capital, moving to (and so taking) a city, plundering, scanning, buffs, buying and using skills, leaving. Moving into
// a city where players of the country holding it are is an attack on them (BattleReplies' rule on the players' soldiers: each side
// loses the smaller side's soldiers, the attacker wins on a tie; the beaten defenders go back to their capitals). The other players in
// the event get SEVENT_UPDATE (the cities' countries and players) when someone joins, moves, fights or leaves.
// The event's moments (summereventconfig, UTC hours): at StartTime it opens (SEVENT_OPEN to everyone) and every BounsWaitTime
// seconds from then the bonus cities are chosen anew (SEVENT_BONUS to the players in it); at EndTime it ends (SEVENT_END to the
// players in it, SEVENT_CLOSE to everyone) and its map starts over; outside its hours the SEvent.* requests are refused. The winter
// event opens at the day's first army reset (eseason EBattleArmyResetTime1, seconds after 05:00 UTC, the client's "opens in" countdown):
// WEVENT_OPEN {W1 the character's winter map, State[5]}; it closes at 21:00 UTC (WEVENT_CLOSE), where the client takes the next
// season's data and says it "opens soon" (SeasonTimer.ResetSeasonTime, VUIFooter). A new character's flags are the clock's (Flags).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class SEventGroup : IRequestGroup
    {
        // One character in the event (VoUdSummerEventUser): its city, waiting times (s), buffs, attacks left, skills, scan time.
        sealed class User
        {
            public int City, PlunderTime, MoveTime, AttackBuff, DefenceBuff, AttackCount, ScanTime;
            public List<int> Skills = new List<int>();
            public PlayerState St;
        }

        readonly GameZone zone;
        readonly Dictionary<double, User> users = new Dictionary<double, User>();
        int[] cities;   // the country holding each city (esummereventcity DefaultValue at first; 0: nobody)
        int[] bonus = new int[2];   // the bonus and high-bonus cities (the same one twice: the great bonus; 0: none)
        readonly Timer timer;
        long window, round;   // the start of the event window the clock is in (0: none), its bonus round
        bool winter;          // the winter event open
        internal long Shift;            // ms the event clock runs ahead of the real one (PlayerRun.ClockIs moves it on)
        const long Hour = 3_600_000, Day = 24 * Hour;

        internal SEventGroup(GameZone zone)
        {
            this.zone = zone;
            timer = new Timer(_ => { lock (zone.Server.Gate) Tick(); });
            Tick();
        }
        public string Group => "SEvent";

        internal long Clock => PlayerState.Now() + Shift;

        // Sends what the moments passed since the last tick call for, then waits for the next moment.
        internal void Tick()
        {
            long now = Clock, day = now - now % Day, wait = Config.Int("BounsWaitTime") * 1000L;
            long start = day + Config.Int("StartTime") * Hour, end = day + Config.Int("EndTime") * Hour;
            long w = now >= start && now < end ? start : 0, rd = w == 0 ? 0 : (now - start) / wait;
            if (w != window && window != 0) Close();
            if (w != window && w != 0) Open();
            if (w != 0 && (w != window || rd != round)) Bonus();
            window = w; round = rd;

            long wOpen = day + 5 * Hour + zone.Rows("eseason")[0].Int("EBattleArmyResetTime1") * 1000L, wEnd = day + 21 * Hour;
            bool wi = now >= wOpen && now < wEnd;
            if (wi != winter) { winter = wi; if (wi) WinterOpens(); else WinterCloses(); }
            long next = Math.Min(now < wOpen ? wOpen : now < wEnd ? wEnd : wOpen + Day, w != 0 ? Math.Min(end, start + (rd + 1) * wait) : now < start ? start : start + Day);
            timer.Change(next - now, Timeout.Infinite);
        }

        void Open()
        {
            foreach (var st in zone.States) st.State[1] = 1;
            foreach (var x in zone.Sessions) x.SendExt("SEVENT_OPEN", new SFSObject());
        }

        // New bonus cities, told to the players in the event -> SEVENT_BONUS {S1 the bonus and high-bonus cities}.
        void Bonus()
        {
            int n = zone.Rows("esummereventcity").Count;
            var rnd = new Random();
            bonus = new[] { rnd.Next(1, n + 1), rnd.Next(1, n + 1) };
            var o = new SFSObject();
            o.PutIntArray("S1", bonus);
            Push("SEVENT_BONUS", o);
        }

        void Close()
        {
            Push("SEVENT_END", new SFSObject());
            users.Clear(); cities = null; bonus = new int[2];
            foreach (var st in zone.States) st.State[1] = 0;
            foreach (var x in zone.Sessions) x.SendExt("SEVENT_CLOSE", new SFSObject());
        }

        void WinterOpens()
        {
            foreach (var st in zone.States.Where(st => st.State.Length > 5)) st.State[4] = 1;
            foreach (var x in zone.Sessions)
            {
                var o = new SFSObject();
                o.PutInt("W1", zone.StateOf(x).State.Length > 5 ? zone.StateOf(x).State[5] : 0);
                x.SendExt("WEVENT_OPEN", o);
            }
        }

        void WinterCloses()
        {
            foreach (var st in zone.States.Where(st => st.State.Length > 5)) st.State[4] = 0;
            foreach (var x in zone.Sessions) x.SendExt("WEVENT_CLOSE", new SFSObject());
        }

        // A new character's flags: the summer and winter events open or not as the clock is.
        internal void Flags(PlayerState st)
        {
            st.State[1] = window != 0 ? 1 : 0;
            if (st.State.Length > 5) st.State[4] = winter ? 1 : 0;
        }

        DataRow Config => zone.Rows("summereventconfig")[0];

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            if (window == 0) { s.SendError("EventBattleMessag15"); return; }   // outside the event's hours: "The event battle is over."
            cities ??= zone.Rows("esummereventcity").Select(c => c.Int("DefaultValue")).ToArray();
            var r = new SFSObject();
            if (!users.TryGetValue(st.OwnerPlayerID, out var u))
            {
                if (cmd != "SEvent.JOIN") return;
                users[st.OwnerPlayerID] = u = new User { St = st, City = Math.Max(1, st.ECountryTypeID), AttackCount = Config.Int("DefaultAttackCount") };
            }
            switch (cmd)
            {
                case "SEvent.JOIN": // -> S1 the player in the event, S2 the cities' countries, S3 the players in each, S4 the bonus cities
                    r.PutSFSObject("S1", ToSfs(u)); r.PutIntArray("S2", cities); r.PutIntArray("S3", Sizes()); r.PutIntArray("S4", bonus);
                    s.SendExt("SEVENT_JOIN", r);
                    Push("SEVENT_UPDATE", Update(), st);
                    break;
                case "SEvent.EXIT":
                    users.Remove(st.OwnerPlayerID);
                    s.SendExt("SEVENT_EXIT", r);
                    Push("SEVENT_UPDATE", Update(), st);
                    break;
                case "SEvent.MOVE": // S1 the city: the player moves there and the city is the player's country's -> S1 user, S2 cities, S3 sizes
                    int city = p.GetInt("S1");
                    if (city < 1 || city > cities.Length) return;
                    // Players of another country there: an attack (S9, the skill the client drops, names one the player does not hold).
                    if (Defenders(st, city).Any()) { Attack(s, u, city, Enumerable.Range(0, 4).FirstOrDefault(i => !u.Skills.Contains(i))); break; }
                    if (cities[city - 1] != st.ECountryTypeID && u.AttackCount > 0) u.AttackCount--;
                    u.City = city; cities[city - 1] = st.ECountryTypeID; u.MoveTime = Config.Int("MoveWaitTime");
                    r.PutSFSObject("S1", ToSfs(u)); r.PutIntArray("S2", cities); r.PutIntArray("S3", Sizes());
                    s.SendExt("SEVENT_MOVE", r);
                    Push("SEVENT_UPDATE", Update(), st);
                    break;
                case "SEvent.PLUNDER": // -> S1 user, S2 coins, S4 food, S6 exploit; taken (VMEventBattle shows them): S3 coins, S5 food, S7 exploit
                    int coin = Config.Int("LevelPN") * st.Level, food = Config.Int("FoodPN") * st.Level, exploit = Config.Int("ExploitPN") * st.Level;
                    st.Coin += coin; st.Food += food; st.Exploit += exploit; u.PlunderTime = Config.Int("PlunderWaitTime");
                    r.PutSFSObject("S1", ToSfs(u)); r.PutInt("S2", st.Coin); r.PutInt("S3", coin); r.PutInt("S4", st.Food);
                    r.PutInt("S5", food); r.PutInt("S6", st.Exploit); r.PutInt("S7", exploit);
                    s.SendExt("SEVENT_PLUNDER", r);
                    break;
                case "SEvent.SCAN": // for gold -> S1 gold, S2 the scan's time, S3 the players in each city
                    st.Point -= Config.Int("ScanPrice"); u.ScanTime = Config.Int("ScanTime");
                    r.PutInt("S1", st.Point); r.PutInt("S2", u.ScanTime); r.PutIntArray("S3", Sizes());
                    s.SendExt("SEVENT_SCAN", r);
                    break;
                case "SEvent.BUFF": // S1 0: for gold, 1: for exploit -> S1 exploit, S2 gold, S3/S4 attack/defence buff (steps of 5%), S5 done
                    if (p.GetInt("S1") == 0) st.Point -= Config.Int("NeedBuffGold"); else st.Exploit -= Config.Int("ExploitPN") * st.Level;
                    u.AttackBuff = Math.Min(10, u.AttackBuff + 1); u.DefenceBuff = Math.Min(10, u.DefenceBuff + 1);   // steps of 5% (the client's), up to 50%
                    r.PutInt("S1", st.Exploit); r.PutInt("S2", st.Point); r.PutInt("S3", u.AttackBuff); r.PutInt("S4", u.DefenceBuff); r.PutBool("S5", true);
                    s.SendExt("SEVENT_BUFF", r);
                    break;
                case "SEvent.BUYSKILL": // S1 the skill (0..3) -> S1 the skills held, S2 gold
                    int skill = p.GetInt("S1");
                    if (skill < 0 || skill > 3) return;
                    st.Point -= Config.Int("SkillPrice" + (skill + 1));
                    if (!u.Skills.Contains(skill)) u.Skills.Add(skill);
                    r.PutIntArray("S1", u.Skills.ToArray()); r.PutInt("S2", st.Point);
                    s.SendExt("SEVENT_BUYSKILL", r);
                    break;
                case "SEvent.SKILL": // S1 the skill held (0..3), S2 the city aimed at; not held or nobody to hit there -> SEVENT_FAILSKILL S1 the skill
                    skill = p.GetInt("S1"); city = p.GetInt("S2");
                    if (skill < 0 || skill > 3) return;
                    var hit = Defenders(st, city).ToList();
                    bool usable = u.Skills.Remove(skill) && (skill == 0 || city >= 1 && city <= cities.Length && (skill == 1 ? cities[city - 1] == st.ECountryTypeID : hit.Count > 0));
                    r.PutInt("S1", skill);
                    if (!usable) s.SendExt("SEVENT_FAILSKILL", r);   // the skill is gone either way (the client drops it too)
                    else if (skill == 0) // reinforcements: the army filled up to its cap (esavelimit of building 13's level) -> S2 soldiers
                    {
                        st.SoldierCount = zone.Row("esavelimit", "Level", st.Buildings[12]).Int("MaxSoldierCount"); r.PutInt("S2", st.SoldierCount);
                        s.SendExt("SEVENT_SCSKILL", r);
                    }
                    else if (skill == 1) // a march to a city of the player's country -> S2 user, S3 cities, S4 sizes
                    {
                        u.City = city; u.MoveTime = Config.Int("MoveWaitTime");
                        r.PutSFSObject("S2", ToSfs(u)); r.PutIntArray("S3", cities); r.PutIntArray("S4", Sizes());
                        s.SendExt("SEVENT_MOVESKILL", r);
                        Push("SEVENT_UPDATE", Update(), st);
                    }
                    else if (skill == 2) Attack(s, u, city, skill);
                    else // the players there wait longer to plunder -> them: S1 plunder wait, S2 who; the player: S2 whom
                    {
                        foreach (var d in hit)
                        {
                            d.PlunderTime += Config.Int("IncreasePlunderSkillTime");
                            var o = new SFSObject(); o.PutInt("S1", d.PlunderTime); o.PutUtfString("S2", st.NickName);
                            To(d.St, "SEVENT_FTATTACKEDSKILL", o);
                        }
                        r.PutUtfString("S2", Names(hit));
                        s.SendExt("SEVENT_FTATTACKSKILL", r);
                    }
                    break;
            }
        }

        // The players of the country holding the city who are in it, when that is not the player's country.
        IEnumerable<User> Defenders(PlayerState st, int city) => city < 1 || city > cities.Length || cities[city - 1] == st.ECountryTypeID
            ? Enumerable.Empty<User>() : users.Values.Where(d => d.City == city && d.St.ECountryTypeID == cities[city - 1]);

        static string Names(IEnumerable<User> us) => string.Join(", ", us.Select(d => d.St.NickName));

        // The player attacks the city's defenders (skill: the one used, S9). Won: the city is the player's country's, the player is there
        // and the defenders are back at their capitals. -> the player SEVENT_ATTACK S2 soldiers, S3 result (6 won, 1 lost), S4 user,
        // S5 cities, S6 sizes, S7 attacks left, S8 whom, S9 skill; each defender SEVENT_ATTACKED S2..S6 the same for it, S7 who.
        void Attack(Session s, User u, int city, int skill)
        {
            var st = u.St;
            var defenders = Defenders(st, city).ToList();
            int def = defenders.Sum(d => d.St.SoldierCount), loss = Math.Min(st.SoldierCount, def), result = st.SoldierCount >= def ? 6 : 1;
            st.SoldierCount -= loss;
            foreach (var d in defenders) { int l = Math.Min(d.St.SoldierCount, loss); d.St.SoldierCount -= l; loss -= l; }
            if (u.AttackCount > 0) u.AttackCount--;
            u.MoveTime = Config.Int("MoveWaitTime");
            if (result == 6)
            {
                cities[city - 1] = st.ECountryTypeID; u.City = city;
                foreach (var d in defenders) d.City = Math.Max(1, d.St.ECountryTypeID);
            }
            var r = new SFSObject();
            r.PutInt("S2", st.SoldierCount); r.PutInt("S3", result); r.PutSFSObject("S4", ToSfs(u)); r.PutIntArray("S5", cities);
            r.PutIntArray("S6", Sizes()); r.PutInt("S7", u.AttackCount); r.PutUtfString("S8", Names(defenders)); r.PutInt("S9", skill);
            s.SendExt("SEVENT_ATTACK", r);
            foreach (var d in defenders)
            {
                var o = new SFSObject();
                o.PutInt("S2", d.St.SoldierCount); o.PutInt("S3", result); o.PutSFSObject("S4", ToSfs(d)); o.PutIntArray("S5", cities);
                o.PutIntArray("S6", Sizes()); o.PutUtfString("S7", st.NickName);
                To(d.St, "SEVENT_ATTACKED", o);
            }
            Push("SEVENT_UPDATE", Update());   // everyone's map, the fighters' too
        }

        // To the player's connected session(s) (GameZone.Sessions), and to every player in the event but the ones named.
        void To(PlayerState who, string cmd, ISFSObject o)
        {
            foreach (var x in zone.Sessions.Where(x => x.Character.Idx == (int)who.OwnerPlayerID)) x.SendExt(cmd, o);
        }

        void Push(string cmd, ISFSObject o, params PlayerState[] but)
        {
            foreach (var e in users.Values.Where(e => !but.Contains(e.St)).ToList()) To(e.St, cmd, o);
        }

        // SEVENT_UPDATE: S1 the cities' countries, S2 the players in each.
        SFSObject Update()
        {
            var o = new SFSObject();
            o.PutIntArray("S1", cities); o.PutIntArray("S2", Sizes());
            return o;
        }

        // The players in each city.
        int[] Sizes() => Enumerable.Range(1, cities.Length).Select(c => users.Values.Count(u => u.City == c)).ToArray();

        // VoUdSummerEventUser.SetEventUser's order: city, plunder wait, move wait, attack buff, defence buff, attacks left, skills, scan time.
        static SFSObject ToSfs(User u)
        {
            var o = new SFSObject();
            o.PutInt("S1", u.City); o.PutInt("S2", u.PlunderTime); o.PutInt("S3", u.MoveTime); o.PutInt("S4", u.AttackBuff);
            o.PutInt("S5", u.DefenceBuff); o.PutInt("S6", u.AttackCount); o.PutIntArray("S7", u.Skills.ToArray()); o.PutInt("S8", u.ScanTime);
            return o;
        }
    }
}
