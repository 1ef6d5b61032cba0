// Stand-in for the game server (game zone): the Point.* requests of the gold shop (NetSendPlayer.CsPointList/CsBillingKey,
// VBuyGoldTab, VEverydayPurchasePopup): the gold packs on sale and a billing key for a store purchase. The purchase itself goes
// through the store (the billing stand-in answers unpaid), so no Point.BuyPt reaches this server.
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class PointGroup : IRequestGroup
    {
        // The packs (@Point of NetRecivePlayer.ConvertPoint): idx, store product id, gold, bonus gold, price in dollars and in won.
        static readonly (int idx, string product, int point, int bonus, double usd, int krw)[] Packs =
        {
            (1, "gold_100", 100, 0, 0.99, 1000), (2, "gold_550", 500, 50, 4.99, 5000), (3, "gold_1200", 1000, 200, 9.99, 10000)
        };

        int nextKey = 1;
        public string Group => "Point";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var r = new SFSObject();
            switch (cmd)
            {
                case "Point.PtList": // -> Pt_List p1 the packs, p2 0: no bonus event
                    var list = new SFSArray();
                    foreach (var k in Packs)
                    {
                        var o = new SFSObject();
                        o.PutInt("p1", k.idx); o.PutUtfString("p2", k.product); o.PutUtfString("p3", k.product); o.PutInt("p4", k.krw);
                        o.PutInt("p5", k.krw); o.PutDouble("p6", k.usd); o.PutInt("p7", k.point); o.PutInt("p8", k.bonus);
                        for (int i = 9; i <= 22; i++) o.PutInt("p" + i, 0);
                        list.AddSFSObject(o);
                    }
                    r.PutSFSArray("p1", list); r.PutInt("p2", 0);
                    s.SendExt("Pt_List", r);
                    break;
                case "Point.SPoint": VipRequests.SumPoint(s); break;   // the VIP tab (VipRequests.cs)
                case "Point.BillingKey": // -> Pt_BillingKey p1 a key for the store purchase (the developer payload)
                    r.PutUtfString("p1", "bill-" + s.Character.Idx + "-" + nextKey++);
                    s.SendExt("Pt_BillingKey", r);
                    break;
            }
        }
    }
}
