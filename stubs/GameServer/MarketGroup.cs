// Stand-in for the game server (game zone): the Market.* requests (NetSendMarket): the day's food price and food bought or sold for coins.
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class MarketGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal MarketGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Market";

        // {i M1 food} at today's price (FoodPrices[1]); the black market ({i M2 0 buy / 1 sell}) costs double and pays half, outside
        // the daily amount. Replies carry the totals after the trade (NetReciveMarket): M1 coins, M2 food, M3 traded today / the type.
        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            int food = p.ContainsKey("M1") ? p.GetInt("M1") : 0, coins = (int)(st.FoodPrices[1] * food);
            switch (cmd)
            {
                case "Market.INFO":
                    r.PutDouble("M1", st.FoodPrices[0]); r.PutDouble("M2", st.FoodPrices[1]); r.PutInt("M3", st.TradeValue);
                    s.SendExt("MARKET_INFO", r);
                    return;
                case "Market.BUY": st.Coin -= coins; st.Food += food; st.TradeValue += food; break;
                case "Market.SELL": st.Coin += coins; st.Food -= food; st.TradeValue += food; break;
                case "Market.BLACK":
                    if (p.GetInt("M2") == 0) { st.Coin -= coins * 2; st.Food += food; } else { st.Coin += coins / 2; st.Food -= food; }
                    break;
                default: return;
            }
            r.PutInt("M1", st.Coin); r.PutInt("M2", st.Food);
            r.PutInt("M3", cmd == "Market.BLACK" ? p.GetInt("M2") : st.TradeValue);
            s.SendExt(cmd.Replace("Market.", "MARKET_"), r);
        }
    }
}
