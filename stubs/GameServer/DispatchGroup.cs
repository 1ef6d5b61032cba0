// Stand-in for the game server (game zone): the Dispatch.* requests (NetSendDispatch, large popup 10 VDispatchTab): a dealer is sent for
// its NeedCoin coins and brings back its first part (edispatchdealer EItemID1), then a wait runs (worldconfig
// DispatchWaittingTimeDefaultTime); the part is sold for its Price; a third-level dealer is opened for DispatchMoveDealerPoint gold; the
// wait is cleared for DispatchWaittingTimePoint gold a minute (+1, as Check.CheckDispatch prices it).
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class DispatchGroup : IRequestGroup
    {
        sealed class Dealers { internal long EndsAt; internal readonly bool[] Open = new bool[6]; }   // horse 2..4, cloak 2..4
        static readonly ConditionalWeakTable<PlayerState, Dealers> dealers = new ConditionalWeakTable<PlayerState, Dealers>();
        readonly GameZone zone;
        internal DispatchGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Dispatch";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var d = dealers.GetOrCreateValue(st);
            var conf = zone.Row("worldconfig", "idx", 1);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Dispatch.INFO": // -> D1 the dealers (State)
                    r.PutSFSObject("D1", State(d));
                    s.SendExt("DISPATCH_INFO", r);
                    break;
                case "Dispatch.START": // {i D1 edispatchdealer} -> D1 the dealers, D2 the part (@Item), D3 coins, D4 0 (no item taken)
                    var dealer = zone.Row("edispatchdealer", "idx", p.GetInt("D1"));
                    var part = dealer == null ? null : zone.Row("epartsitem", "idx", dealer.Int("EItemID1"));
                    if (part == null || st.Coin < dealer.Int("NeedCoin") || Remain(d) > 0) return;
                    st.Coin -= dealer.Int("NeedCoin");
                    var item = new PlayerState.Item { OwnerItemID = st.OwnerPlayerID * 1000 + 600 + st.Items.Count, EItemID = part.Int("idx"), EItemTypeID = 2,
                        Level = 1, MainStat = part.Int("MainDefaultStat"), SubStat = part.Int("SubDefaultStat"), Count = 1 };
                    st.Items.Add(item);
                    d.EndsAt = PlayerState.Now() + (conf?.Int("DispatchWaittingTimeDefaultTime") ?? 0) * 1000L;
                    r.PutSFSObject("D1", State(d)); r.PutSFSObject("D2", item.ToSfs()); r.PutInt("D3", st.Coin); r.PutDouble("D4", 0);
                    s.SendExt("DISPATCH_START", r);
                    break;
                case "Dispatch.SELL": // {d D1 item} -> D1 coins, D2 the item, D3 its count left, D4 the items in the storage
                    var sold = st.Items.Find(x => x.OwnerItemID == p.GetDouble("D1"));
                    if (sold == null) return;
                    st.Coin += zone.Row("epartsitem", "idx", sold.EItemID)?.Int("Price") ?? 0;
                    if (--sold.Count <= 0) st.Items.Remove(sold);
                    r.PutInt("D1", st.Coin); r.PutDouble("D2", sold.OwnerItemID); r.PutInt("D3", sold.Count); r.PutInt("D4", st.Items.Count(x => x.OwnerHeroID == 0));
                    s.SendExt("DISPATCH_SELL", r);
                    break;
                case "Dispatch.MOVEDEALER": // {i D1 1 horse, 2 cloak}: its third-level dealer opened -> D1 the dealers, D2 gold
                    int cost = conf?.Int("DispatchMoveDealerPoint") ?? 0;
                    if (st.Point < cost) return;
                    st.Point -= cost;
                    d.Open[p.GetInt("D1") == 1 ? 1 : 4] = true;
                    r.PutSFSObject("D1", State(d)); r.PutInt("D2", st.Point);
                    s.SendExt("DISPATCH_MOVEDEALER", r);
                    break;
                case "Dispatch.INIT": // the wait cleared -> D1 gold
                    st.Point -= (int)((conf?.Num("DispatchWaittingTimePoint") ?? 0) * (Remain(d) / 60f)) + 1;
                    d.EndsAt = 0;
                    r.PutInt("D1", st.Point);
                    s.SendExt("DISPATCH_INIT", r);
                    break;
            }
        }

        static int Remain(Dealers d) => (int)Math.Max(0, (d.EndsAt - PlayerState.Now() + 999) / 1000);

        // NetReciveDispatch.ConvertDispatch: D1 the wait s, D2 waiting, D3..D5 horse dealers 2..4 open, D6..D8 cloak dealers 2..4
        static SFSObject State(Dealers d)
        {
            var o = new SFSObject();
            o.PutInt("D1", Remain(d)); o.PutBool("D2", Remain(d) > 0);
            for (int i = 0; i < 6; i++) o.PutBool("D" + (i + 3), d.Open[i]);
            return o;
        }
    }
}
