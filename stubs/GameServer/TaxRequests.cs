// Stand-in for the game server (game zone): the tax requests of the Player group (NetSendTax), which PlayerGroup hands here.
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // Amounts from taxconfig row 1: a collection brings PersonCount x LevelProductValue coins per house level (the houses the tax tab
    // adds up), TaxReceivePoint gold, costs CityLoyaltyDecrease loyalty, and with the chance TaxEventRate starts an etaxevent (picked
    // by EventRate) when none is pending. A normal collection uses one of today's collections and starts the levy wait (the state's
    // waiting time of type 1) for DefaultWaittingTime seconds; a paid one costs espendtable ForcedTaxGold (row: today's paid + 1) and
    // brings ForcedTaxIncreaseCoinRate % more coins.
    internal static class TaxRequests
    {
        static readonly int[] Houses = { 2, 5, 7, 8, 12, 14, 15, 17, 19, 22 };
        static readonly Random Dice = new Random();

        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var cfg = zone.Row("taxconfig", "idx", 1);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Player.TAXINFO": // -> T1 {T1 left today, T2 paid today, T3 event}, T2 prosperity, T3 guild research level, T4 season, T5 coins of a collection, T6 share rate
                    var t = new SFSObject();
                    t.PutInt("T1", st.DayReceiveTaxCount); t.PutInt("T2", st.DayForcedReceiveTaxCount); t.PutInt("T3", st.ETaxEventID);
                    r.PutSFSObject("T1", t);
                    r.PutInt("T2", 0); r.PutInt("T3", 0); r.PutInt("T4", st.ESeasonID); r.PutInt("T5", Coins(st, cfg)); r.PutInt("T6", 0);
                    s.SendExt("TAX_INFO", r);
                    break;
                case "Player.TAXRECEIVE": // -> T1 left today, T2 loyalty, T3 gold, T4 coins, T5 event, T7 coins of a collection
                    st.DayReceiveTaxCount = Math.Max(0, st.DayReceiveTaxCount - 1);
                    Collect(zone, st, cfg, Coins(st, cfg), cfg.Int("TaxReceivePoint"));
                    var levy = st.WaittingTimes.Find(w => w.EWaittingTimeTypeID == 1);
                    if (levy != null) levy.EndsAt = PlayerState.Now() + cfg.Int("DefaultWaittingTime") * 1000L;
                    Totals(r, st, st.DayReceiveTaxCount);
                    r.PutInt("T7", Coins(st, cfg));
                    s.SendExt("TAX_RECEIVE", r);
                    break;
                case "Player.TAXFORCEDRECEIVE": // -> T1 paid today, T2 loyalty, T3 gold, T4 coins, T5 event
                    int n = ++st.DayForcedReceiveTaxCount;
                    Collect(zone, st, cfg, Coins(st, cfg) * (100 + PlayerSlots.Spend(zone, n, "ForcedTaxIncreaseCoinRate")) / 100, -PlayerSlots.Spend(zone, n, "ForcedTaxGold"));
                    Totals(r, st, st.DayForcedReceiveTaxCount);
                    s.SendExt("TAX_FORCEDRECEIVE", r);
                    break;
                case "Player.CHOICETAXEVENT": // {i T1 choice 0 (A) / 1 (B)} -> T1 loyalty, T2 gold, T3 coins, T4 fame, T5/T6 levy wait id / seconds cut, T7 collections: changes; T8 coins of a collection
                    var ev = zone.Row("etaxevent", "idx", st.ETaxEventID);
                    var d = new int[6];   // by ETaxEventRequitalType: 1 loyalty, 2 gold, 3 coins, 4 fame, 5 collections today
                    for (int i = 1; ev != null && i <= 3; i++)
                    {
                        string side = p.GetInt("T1") == 0 ? "A" : "B";
                        int type = ev.Int("ETaxEventRequitalType" + side + i);
                        if (type >= 1 && type <= 5) d[type] += ev.Int("Value" + side + i);
                    }
                    st.CityLoyalty = Math.Clamp(st.CityLoyalty + d[1], 0, 100);
                    st.Point = Math.Max(0, st.Point + d[2]); st.Coin = Math.Max(0, st.Coin + d[3]); st.Fame = Math.Max(0, st.Fame + d[4]);
                    st.DayReceiveTaxCount += d[5];
                    st.ETaxEventID = 0;
                    r.PutInt("T1", d[1]); r.PutInt("T2", d[2]); r.PutInt("T3", d[3]); r.PutInt("T4", d[4]);
                    r.PutDouble("T5", 0); r.PutInt("T6", 0);   // no event in the data cuts the levy wait
                    r.PutInt("T7", d[5]); r.PutInt("T8", Coins(st, cfg));
                    s.SendExt("TAX_EVENTRESULT", r);
                    break;
            }
        }

        static int Coins(PlayerState st, DataRow cfg) =>
            (int)(cfg.Int("PersonCount") * cfg.Num("LevelProductValue") * Houses.Sum(b => b <= st.Buildings.Length ? st.Buildings[b - 1] : 0));

        static void Collect(GameZone zone, PlayerState st, DataRow cfg, int coins, int gold)
        {
            st.Coin += coins;
            st.Point = Math.Max(0, st.Point + gold);
            st.CityLoyalty = Math.Max(0, st.CityLoyalty - cfg.Int("CityLoyaltyDecrease"));
            if (st.ETaxEventID != 0 || Dice.NextDouble() >= cfg.Num("TaxEventRate")) return;
            var events = zone.Rows("etaxevent");
            double roll = Dice.NextDouble() * events.Sum(e => e.Num("EventRate"));
            foreach (var e in events)
                if ((roll -= e.Num("EventRate")) < 0) { st.ETaxEventID = e.Int("idx"); break; }
        }

        static void Totals(SFSObject r, PlayerState st, int count)
        {
            r.PutInt("T1", count); r.PutInt("T2", st.CityLoyalty); r.PutInt("T3", st.Point); r.PutInt("T4", st.Coin); r.PutInt("T5", st.ETaxEventID);
        }
    }
}
