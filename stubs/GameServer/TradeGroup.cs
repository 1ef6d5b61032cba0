// Stand-in for the game server (game zone): the Trade.* requests (NetSendTrade): caravans between two players. A caravan sent to a
// player waits in their received list until they accept or refuse it, or the sender cancels it or completes it with gold; the other
// side hears of each step by a push (TRADE_RECEIVE, TRADE_RCANCEL, TRADE_SACCEPT, TRADE_SREFUSE) when connected.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class TradeGroup : IRequestGroup
    {
        readonly GameZone zone;
        readonly List<Caravan> caravans = new List<Caravan>();   // the caravans under way, for the server's life
        double nextId = 1;
        internal TradeGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Trade";

        sealed class Caravan { public double Id; public PlayerState From, To; public int Profit; }

        // The caravan's profit: worldconfig TraderDefaultProfit coins to each side.
        int Profit() => zone.Row("worldconfig", "idx", 1)?.Int("TraderDefaultProfit") ?? 0;

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            var sent = caravans.Find(c => c.From == st);
            var got = p.ContainsKey("T1") ? caravans.Find(c => c.Id == p.GetDouble("T1") && c.To == st) : null;
            switch (cmd)
            {
                case "Trade.INFO": // -> T1 {T1 trade building level, T2 receipts left today, T3 sendings left}, T2 received caravans, T3 the sent one
                    r.PutSFSObject("T1", Counts(st));
                    var list = new SFSArray();
                    foreach (var c in caravans.Where(c => c.To == st)) list.AddSFSObject(Dealer(c, c.From));
                    r.PutSFSArray("T2", list);
                    if (sent != null) r.PutSFSObject("T3", Dealer(sent, sent.To));
                    s.SendExt("TRADE_INFO", r);
                    break;
                case "Trade.SEND": // {d T1 the target's OwnerPlayerID} -> TRADE_SEND T1 the caravan (the target's side); target: TRADE_RECEIVE;
                    // one already out -> ERROR ERROR_130002
                    var to = zone.States.FirstOrDefault(x => x.OwnerPlayerID == p.GetDouble("T1"));
                    if (to == null) return;
                    if (sent != null) { s.SendError("ERROR_130002"); return; }
                    var n = new Caravan { Id = nextId++, From = st, To = to, Profit = Profit() };
                    caravans.Add(n);
                    r.PutSFSObject("T1", Dealer(n, to));
                    s.SendExt("TRADE_SEND", r);
                    Push(to, "TRADE_RECEIVE", "T1", Dealer(n, st));
                    break;
                case "Trade.SCANCEL": // -> TRADE_SCANCEL T1 id; target: TRADE_RCANCEL T1 id
                    if (sent == null) return;
                    caravans.Remove(sent);
                    r.PutDouble("T1", sent.Id);
                    s.SendExt("TRADE_SCANCEL", r);
                    Push(sent.To, "TRADE_RCANCEL", "T1", sent.Id);
                    break;
                case "Trade.RACCEPT": // {d T1 id} -> TRADE_RACCEPT T1 id, T2 receipts left, T3 coins; sender: TRADE_SACCEPT T1 id, T2 sendings left, T3 coins;
                    // not waiting (any more) -> ERROR ERROR_130003
                    if (got == null) { s.SendError("ERROR_130003"); return; }
                    caravans.Remove(got);
                    st.TradeReceiveCount--; st.Coin += got.Profit;
                    got.From.TradeSendCount--; got.From.Coin += got.Profit;
                    r.PutDouble("T1", got.Id); r.PutInt("T2", st.TradeReceiveCount); r.PutInt("T3", st.Coin);
                    s.SendExt("TRADE_RACCEPT", r);
                    var a = new SFSObject();
                    a.PutDouble("T1", got.Id); a.PutInt("T2", got.From.TradeSendCount); a.PutInt("T3", got.From.Coin);
                    SessionOf(got.From)?.SendExt("TRADE_SACCEPT", a);
                    break;
                case "Trade.RREFUSE": // {d T1 id} -> TRADE_RREFUSE T1 id; sender: TRADE_SREFUSE T1 id;
                    // not waiting (any more) -> ERROR ERROR_130003
                    if (got == null) { s.SendError("ERROR_130003"); return; }
                    caravans.Remove(got);
                    r.PutDouble("T1", got.Id);
                    s.SendExt("TRADE_RREFUSE", r);
                    Push(got.From, "TRADE_SREFUSE", "T1", got.Id);
                    break;
                case "Trade.FORCETRADE": // the sent caravan done at once for worldconfig ForcingTradePoint gold -> T1 id, T2 sendings left, T3 coins, T4 gold; target: TRADE_RCANCEL
                    if (sent == null) return;
                    caravans.Remove(sent);
                    st.TradeSendCount--; st.Coin += sent.Profit;
                    st.Point -= zone.Row("worldconfig", "idx", 1)?.Int("ForcingTradePoint") ?? 0;
                    r.PutDouble("T1", sent.Id); r.PutInt("T2", st.TradeSendCount); r.PutInt("T3", st.Coin); r.PutInt("T4", st.Point);
                    s.SendExt("TRADE_FORCETRADE", r);
                    Push(sent.To, "TRADE_RCANCEL", "T1", sent.Id);
                    break;
            }
        }

        // Trade T1 (also in PLAYER_INFO): the trade building's (20) level and what is left today.
        internal static SFSObject Counts(PlayerState st)
        {
            var t = new SFSObject();
            t.PutInt("T1", st.Buildings.Length >= 20 ? st.Buildings[19] : 0); t.PutInt("T2", st.TradeReceiveCount); t.PutInt("T3", st.TradeSendCount);
            return t;
        }

        // NetReciveTrade.ConvertTradeDealer: the other side of the caravan (who).
        static SFSObject Dealer(Caravan c, PlayerState who)
        {
            var o = new SFSObject();
            o.PutDouble("T1", c.Id); o.PutUtfString("T2", who.NickName); o.PutInt("T3", who.Level); o.PutInt("T4", who.ECityID);
            o.PutInt("T5", who.EObjectPositionID); o.PutInt("T6", c.Profit); o.PutInt("T7", 1); o.PutDouble("T8", who.OwnerPlayerID);
            return o;
        }

        Session SessionOf(PlayerState st) => zone.Sessions.FirstOrDefault(x => x.State == st);

        void Push(PlayerState to, string cmd, string key, object value)
        {
            var o = new SFSObject();
            if (value is double d) o.PutDouble(key, d); else o.PutSFSObject(key, (ISFSObject)value);
            SessionOf(to)?.SendExt(cmd, o);
        }
    }
}
