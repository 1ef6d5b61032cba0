// Stand-in for the game server (game zone): the Point.* requests of the gold shop (NetSendPlayer.CsPointList/CsBillingKey,
// VBuyGoldTab, VEverydayPurchasePopup): the gold packs on sale and a billing key for a store purchase. The purchase itself goes
// through the store (the billing stand-in answers unpaid), so no Point.BuyPt reaches this server. Also the event package a character
// is offered (PLAYER_INFO PEVENT, NetRecivePlayer.ScAddPointEventData), named by its PlayerState.EventPackage.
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

        // The event packages (PointType 1): the same columns and the package's first item (type, id, count).
        static readonly (int idx, string product, int point, int bonus, double usd, int krw, int itemType, int item, int count)[] Packages =
        {
            (101, "package_starter", 300, 0, 1.99, 2000, 3, 1, 1)   // 300 gold and a treasure box (etreasureboxitem 1)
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
                    foreach (var k in Packs) list.AddSFSObject(Row(k.idx, k.product, k.point, k.bonus, k.usd, k.krw));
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

        // PLAYER_INFO PEVENT: the character's event package row, or null when it has none.
        internal static SFSObject EventPackage(string product)
        {
            foreach (var k in Packages)
            {
                if (k.product != product) continue;
                var o = Row(k.idx, k.product, k.point, k.bonus, k.usd, k.krw);
                o.PutInt("p9", 1); o.PutInt("p13", k.itemType); o.PutInt("p14", k.item); o.PutInt("p15", k.count);
                return o;
            }
            return null;
        }

        static SFSObject Row(int idx, string product, int point, int bonus, double usd, int krw)
        {
            var o = new SFSObject();
            o.PutInt("p1", idx); o.PutUtfString("p2", product); o.PutUtfString("p3", product); o.PutInt("p4", krw);
            o.PutInt("p5", krw); o.PutDouble("p6", usd); o.PutInt("p7", point); o.PutInt("p8", bonus);
            for (int i = 9; i <= 22; i++) o.PutInt("p" + i, 0);
            return o;
        }
    }
}
