// Stand-in for the game server (game zone): the SEvent.* requests (NetSendSummerEvent) of the summer city-capture event: joining at
// the country's capital, moving to (and so taking) a city, plundering, scanning, buffs, buying skills, leaving.
using System;
using System.Collections.Generic;
using System.Linq;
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
        }

        readonly GameZone zone;
        readonly Dictionary<double, User> users = new Dictionary<double, User>();
        int[] cities;   // the country holding each city (esummereventcity DefaultValue at first; 0: nobody)
        internal SEventGroup(GameZone zone) { this.zone = zone; }
        public string Group => "SEvent";

        DataRow Config => zone.Rows("summereventconfig")[0];

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            cities ??= zone.Rows("esummereventcity").Select(c => c.Int("DefaultValue")).ToArray();
            var r = new SFSObject();
            if (!users.TryGetValue(st.OwnerPlayerID, out var u))
            {
                if (cmd != "SEvent.JOIN") return;
                users[st.OwnerPlayerID] = u = new User { City = Math.Max(1, st.ECountryTypeID), AttackCount = Config.Int("DefaultAttackCount") };
            }
            switch (cmd)
            {
                case "SEvent.JOIN": // -> S1 the player in the event, S2 the cities' countries, S3 the players in each, S4 the bonus cities
                    r.PutSFSObject("S1", ToSfs(u)); r.PutIntArray("S2", cities); r.PutIntArray("S3", Sizes()); r.PutIntArray("S4", new int[2]);   // no bonus or high-bonus city
                    s.SendExt("SEVENT_JOIN", r);
                    break;
                case "SEvent.EXIT":
                    users.Remove(st.OwnerPlayerID);
                    s.SendExt("SEVENT_EXIT", r);
                    break;
                case "SEvent.MOVE": // S1 the city: the player moves there and the city is the player's country's -> S1 user, S2 cities, S3 sizes
                    int city = p.GetInt("S1");
                    if (city < 1 || city > cities.Length) return;
                    if (cities[city - 1] != st.ECountryTypeID && u.AttackCount > 0) u.AttackCount--;
                    u.City = city; cities[city - 1] = st.ECountryTypeID; u.MoveTime = Config.Int("MoveWaitTime");
                    r.PutSFSObject("S1", ToSfs(u)); r.PutIntArray("S2", cities); r.PutIntArray("S3", Sizes());
                    s.SendExt("SEVENT_MOVE", r);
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
                case "SEvent.BUFF": // S1 0: for gold, 1: for exploit -> S1 exploit, S2 gold, S3/S4 attack/defence buff (%), S5 done
                    if (p.GetInt("S1") == 0) st.Point -= Config.Int("NeedBuffGold"); else st.Exploit -= Config.Int("ExploitPN") * st.Level;
                    u.AttackBuff = Math.Min(50, u.AttackBuff + Config.Int("BuffExploitPN")); u.DefenceBuff = Math.Min(50, u.DefenceBuff + Config.Int("BuffExploitPN"));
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
            }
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
