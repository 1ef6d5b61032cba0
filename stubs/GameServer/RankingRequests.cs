// Stand-in for the game server (game zone): the ranking requests of the Player group (NetSendPlayer): the player ranking of every
// character the server has (by fame or by level, all or one country, ten a page), a player's profile, the search by nickname,
// the fame ranking of a country (its top ten) and taking its reward (efameranking row of the rank: coins and food).
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class RankingRequests
    {
        const int PageSize = 10;
        static readonly HashSet<PlayerState> rewarded = new HashSet<PlayerState>();   // fame rewards taken

        // P1 0: by fame, 1: by level; P2 the country (0: all).
        static List<PlayerState> Ranking(GameZone zone, int by, int country) => zone.States.Where(x => country == 0 || x.ECountryTypeID == country)
            .OrderByDescending(x => by == 1 ? x.Level : x.Fame).ThenBy(x => x.OwnerPlayerID).ToList();

        static SFSArray Rows(IEnumerable<PlayerState> rows, List<PlayerState> ranking)   // @Ranking: R1..R8 (R4 the guild's name)
        {
            var a = new SFSArray();
            foreach (var x in rows)
            {
                var o = new SFSObject();
                o.PutDouble("R1", x.OwnerPlayerID); o.PutInt("R2", x.ECountryTypeID); o.PutUtfString("R3", x.NickName); o.PutUtfString("R4", x.GuildInfo?.Invoke()?.GetUtfString("G2") ?? "");
                o.PutInt("R5", x.Level); o.PutInt("R6", x.Fame); o.PutInt("R7", 0); o.PutInt("R8", ranking.IndexOf(x) + 1);
                a.AddSFSObject(o);
            }
            return a;
        }

        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Player.RANKING": // P1 by, P2 country, P3 page -> P1 own rank, P2 country, P3 the page's rows
                case "Player.RRESEARCH": // P1 by, P2 nickname -> the same, the rows of that nickname
                {
                    bool search = cmd == "Player.RRESEARCH";
                    int country = search ? 0 : p.GetInt("P2");
                    var ranking = Ranking(zone, p.GetInt("P1"), country);
                    var rows = search ? ranking.Where(x => string.Equals(x.NickName, p.GetUtfString("P2"), StringComparison.OrdinalIgnoreCase))
                        : ranking.Skip(PageSize * p.GetInt("P3")).Take(PageSize);
                    r.PutDouble("P1", ranking.IndexOf(st) + 1); r.PutInt("P2", country); r.PutSFSArray("P3", Rows(rows, ranking));
                    s.SendExt(search ? "PLAYER_RRESEARCH" : "PLAYER_RANKING", r);
                    break;
                }
                case "Player.RINFO": // P1 player -> P1 nickname, P2 title, P3 city, P4 level, P5 country, P6 position, P7 heroes {H1..H6}
                {
                    var x = zone.States.First(y => y.OwnerPlayerID == p.GetDouble("P1"));
                    r.PutUtfString("P1", x.NickName); r.PutInt("P2", x.EPlayerTitleID); r.PutInt("P3", x.ECityID); r.PutInt("P4", x.Level);
                    r.PutInt("P5", x.ECountryTypeID); r.PutInt("P6", x.EObjectPositionID);
                    var heroes = new SFSArray();
                    foreach (var h in x.Heroes)
                    {
                        var o = new SFSObject();
                        o.PutInt("H1", h.EHeroID); o.PutInt("H2", h.Level); o.PutInt("H3", h.ESoldierTitleID);
                        o.PutInt("H4", h.LeaderShip); o.PutInt("H5", h.Brave); o.PutInt("H6", h.Intellect);
                        heroes.AddSFSObject(o);
                    }
                    r.PutSFSArray("P7", heroes);
                    s.SendExt("PLAYER_RINFO", r);
                    break;
                }
                case "Player.FAMERANKING": // P1 country -> P1 own fame, P2 the top ten {P1 rank, P2 id, P3 nickname, P4 level, P5 fame, P6 reward taken}
                {
                    var top = Ranking(zone, 0, p.GetInt("P1")).Take(10).ToList();
                    var a = new SFSArray();
                    lock (rewarded) foreach (var x in top)
                    {
                        var o = new SFSObject();
                        o.PutInt("P1", top.IndexOf(x) + 1); o.PutDouble("P2", x.OwnerPlayerID); o.PutUtfString("P3", x.NickName);
                        o.PutInt("P4", x.Level); o.PutInt("P5", x.Fame); o.PutBool("P6", rewarded.Contains(x));
                        a.AddSFSObject(o);
                    }
                    r.PutInt("P1", st.Fame); r.PutSFSArray("P2", a);
                    s.SendExt("PLAYER_FAMERANKING", r);
                    break;
                }
                case "Player.RANKINGREQUITAL": // the reward of the player's rank in its country -> P1 {R1 coins, R2 food}
                {
                    var row = zone.Row("efameranking", "idx", Ranking(zone, 0, st.ECountryTypeID).IndexOf(st) + 1);
                    st.Coin += row?.Int("Coin") ?? 0; st.Food += row?.Int("Food") ?? 0;
                    lock (rewarded) rewarded.Add(st);
                    var reward = new SFSObject();
                    reward.PutInt("R1", st.Coin); reward.PutInt("R2", st.Food);
                    r.PutSFSObject("P1", reward);
                    s.SendExt("PLAYER_RANKINGREQUITAL", r);
                    break;
                }
            }
        }
    }
}
