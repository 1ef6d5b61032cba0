// Stand-in for the game server (game zone): the Bar.* requests (NetSendBar): the tavern's visitor, a refresh of it, a talk with it.
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class BarGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal BarGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Bar";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Bar.INFO": // -> B1 [talks today, visitor, refreshes today]
                    r.PutIntArray("B1", new[] { st.BarVisitCount, st.EBarVisitID, st.BarRefreshCount });
                    s.SendExt("BAR_INFO", r);
                    break;
                case "Bar.REFRESH": // the next visitor of ebarvisit, for UpdateBarPrice of espendtable row refreshes + 1 -> B1 visitor, B2 refreshes, B3 gold
                    st.Point -= PlayerSlots.Spend(zone, st.BarRefreshCount + 1, "UpdateBarPrice");
                    st.BarRefreshCount++;
                    st.EBarVisitID = NextVisitor(st.EBarVisitID);
                    r.PutInt("B1", st.EBarVisitID); r.PutInt("B2", st.BarRefreshCount); r.PutInt("B3", st.Point);
                    s.SendExt("BAR_REFRESH", r);
                    break;
                case "Bar.TALKING":
                    // The visitor's gifts (its ebarvisit row), then the next visitor. Talks beyond worldconfig MaxBarTalkingCount cost
                    // BarTalkingPrice of espendtable row (talks + 1 - free). -> B1 gold spent, B3 [coin, gold, exploit, fame, military
                    // command, food, exp books, bugles, carts] received, B4 talks today, B5 the next visitor. (Heroes and items: no B2 / BI.)
                    int free = zone.Row("worldconfig", "idx", 1)?.Int("MaxBarTalkingCount") ?? 0;
                    int cost = st.BarVisitCount >= free ? PlayerSlots.Spend(zone, st.BarVisitCount + 1 - free, "BarTalkingPrice") : 0;
                    var v = zone.Row("ebarvisit", "idx", st.EBarVisitID);
                    int Gift(string column) => v == null ? 0 : v.Int(column);
                    int[] got = { Gift("Coin"), Gift("Point"), Gift("Exploit"), Gift("Fame"), Gift("MC"), Gift("Food"), Gift("ExpBook"), Gift("Bugle"), Gift("Cart") };
                    st.Point += got[1] - cost;
                    st.Coin += got[0]; st.Exploit += got[2]; st.Fame += got[3]; st.MilitaryCommand += got[4]; st.Food += got[5]; st.ExpBook += got[6];
                    st.BarVisitCount++;
                    st.EBarVisitID = NextVisitor(st.EBarVisitID);
                    r.PutInt("B1", cost); r.PutIntArray("B3", got); r.PutInt("B4", st.BarVisitCount); r.PutInt("B5", st.EBarVisitID);
                    s.SendExt("BAR_TALKING", r);
                    break;
            }
        }

        // The visitor after this one in the table's order (the first after the last).
        int NextVisitor(int id)
        {
            var rows = zone.Rows("ebarvisit");
            if (rows.Count == 0) return id;
            int i = rows.FindIndex(x => x.Int("idx") == id);
            return rows[(i + 1) % rows.Count].Int("idx");
        }
    }
}
