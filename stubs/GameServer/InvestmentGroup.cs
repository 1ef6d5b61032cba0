// Stand-in for the game server (game zone): the Investment.* request (NetSendCity.CsCityInvenstment): coins invested in a city raise
// its prosperity (for every player: Invested) and the investor's fame, then a cooldown runs (investmentconfig row 1).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class InvestmentGroup : IRequestGroup
    {
        static readonly ConditionalWeakTable<GameZone, Dictionary<int, int>> invested = new ConditionalWeakTable<GameZone, Dictionary<int, int>>();
        readonly GameZone zone;
        internal InvestmentGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Investment";

        // The prosperity investments added to the city (ecity Prosperity is where it starts).
        internal static int Invested(GameZone zone, int city) => invested.GetOrCreateValue(zone).TryGetValue(city, out var n) ? n : 0;

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            if (cmd != "Investment.INVESTMENT") return;
            // {i I1 times (1, 5, 10), i I2 city}: (DefaultCoin + prosperity * CoinPN) coins a time, prosperity + times, fame + FamePN a time
            // -> I1 investments today, I2 cooldown s, I3 coins, I4 fame, I5 country, I6 prosperity, I7 share rate, I8 city
            int times = p.GetInt("I1"), id = p.GetInt("I2");
            var city = zone.Row("ecity", "idx", id);
            var conf = zone.Row("investmentconfig", "idx", 1);
            if (city == null || conf == null) return;
            int prosperity = city.Int("Prosperity") + Invested(zone, id);
            int cost = (conf.Int("DefaultCoin") + (int)(prosperity * conf.Num("CoinPN"))) * times;
            if (st.Coin < cost) return;
            st.Coin -= cost; st.Fame += conf.Int("FamePN") * times;
            st.InvestmentCount++; st.InvestmentRemainTime = conf.Int("WaittingTime");
            invested.GetOrCreateValue(zone)[id] = Invested(zone, id) + times;
            var r = new SFSObject();
            r.PutInt("I1", st.InvestmentCount); r.PutInt("I2", st.InvestmentRemainTime); r.PutInt("I3", st.Coin); r.PutInt("I4", st.Fame);
            r.PutInt("I5", city.Int("ECountryTypeID")); r.PutInt("I6", prosperity + times); r.PutInt("I7", 0); r.PutInt("I8", id);
            s.SendExt("INVESTMENT_INVESTMENT", r);
        }
    }
}
