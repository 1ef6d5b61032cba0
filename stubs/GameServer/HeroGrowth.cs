// Stand-in for the game server (game zone): a hero's growth and awakening (NetSendHero CsResetStat, CsChangeStat, CsHeroRebirth,
// CsAwakeningList, CsAwakeningCount, CsAwakeningHero), answered for HeroGroup.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class HeroGrowth
    {
        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            if (cmd == "Hero.AWAKENING_LIST")
            {
                // {} -> HERO_AWAKENINGLIST {H1 the heroes whose ehero row has an AwakeningEHeroID}
                var list = new SFSArray();
                foreach (var a in st.Heroes.Where(x => (zone.Row("ehero", "idx", x.EHeroID)?.Int("AwakeningEHeroID") ?? 0) > 0)) list.AddSFSObject(a.ToSfs());
                r.PutSFSArray("H1", list);
                s.SendExt("HERO_AWAKENINGLIST", r);
                return;
            }
            var h = st.FindHero(p.GetDouble("H1"));
            if (h == null) return;
            switch (cmd)
            {
                case "Hero.RESETSTAT": // {d H1, i H2 eheroresetstat idx}: the stats re-rolled to each + the row's MaxIncreaseValue, for
                    // a free re-roll while the player has one, else the player's level x ExploitPN exploit (idx 0) or NeedPoint gold; a row
                    // above the player's VIP level or a cost not held is refused (ERROR) -> HERO_RESETSTAT {H1, H2 exploit, H3 gold, H4 free}
                    var row = zone.Row("eheroresetstat", "idx", p.GetInt("H2"));
                    if (row == null) return;
                    int exploit = row.Int("idx") == 0 ? st.Level * row.Int("ExploitPN") : 0, gold = row.Int("idx") == 0 ? 0 : row.Int("NeedPoint");
                    string refused = row.Int("EVIPID") > st.EVIPID ? "ERROR_230004" : st.FreeResetHeroStat > 0 ? null
                        : exploit > st.Exploit ? "ERROR_210001" : gold > st.Point ? "ERROR_150102" : null;
                    if (refused != null) { s.SendError(refused); return; }
                    if (st.FreeResetHeroStat > 0) st.FreeResetHeroStat--;
                    else { st.Exploit -= exploit; st.Point -= gold; }
                    int up = row.Int("MaxIncreaseValue");
                    h.NewLeaderShip = h.LeaderShip + up; h.NewBrave = h.Brave + up; h.NewIntellect = h.Intellect + up;
                    r.PutSFSObject("H1", h.ToSfs()); r.PutInt("H2", st.Exploit); r.PutInt("H3", st.Point); r.PutInt("H4", st.FreeResetHeroStat);
                    s.SendExt("HERO_RESETSTAT", r);
                    return;
                case "Hero.CHANGESTAT": // {d H1}: the re-rolled stats kept -> HERO_CHANGESTAT {H1}
                    if (h.NewLeaderShip == 0) return;
                    h.LeaderShip = h.NewLeaderShip; h.Brave = h.NewBrave; h.Intellect = h.NewIntellect;
                    h.NewLeaderShip = h.NewBrave = h.NewIntellect = 0;
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_CHANGESTAT", r);
                    return;
                case "Hero.REBIRTH": // {d H1}: the hero starts again at level 1, one rebirth more -> HERO_REBIRTH {H1}
                    h.Level = 1; h.Exp = 0; h.RebirthCount++; h.RebirthValue++;
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_REBIRTH", r);
                    return;
                case "Hero.AWAKENING_COUNT": // {d H1, i H2..H4 awakening items A, B, C given}: fed to the hero, taken from the player's
                    // -> HERO_AWAKENINGCOUNT {H1, H2 the player's A, B, C left}
                    int[] n = { p.GetInt("H2"), p.GetInt("H3"), p.GetInt("H4") };
                    h.AAwakeningItem += n[0]; h.BAwakeningItem += n[1]; h.CAwakeningItem += n[2];
                    for (int i = 0; i < 3; i++) st.AwakeningItems[i] -= n[i];
                    r.PutSFSObject("H1", h.ToSfs()); r.PutIntArray("H2", st.AwakeningItems);
                    s.SendExt("HERO_AWAKENINGCOUNT", r);
                    return;
                case "Hero.AWAKENING": // {d H1}: the hero becomes its ehero AwakeningEHeroID, the items fed used up -> HERO_AWAKENING {H1}
                    int to = zone.Row("ehero", "idx", h.EHeroID)?.Int("AwakeningEHeroID") ?? 0;
                    if (to == 0) return;
                    h.EHeroID = to; h.AAwakeningItem = h.BAwakeningItem = h.CAwakeningItem = 0;
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_AWAKENING", r);
                    return;
            }
        }
    }
}
