// Stand-in for the game server (game zone): the City.* requests (NetSendCity): the world map's city list, moving to a city (migration,
// its cooldown cleared for gold) and the faction chosen on the first visit (a move to that faction's city).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class CityGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal CityGroup(GameZone zone) { this.zone = zone; }
        public string Group => "City";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            switch (cmd)
            {
                case "City.LIST": // {i C1 page: 0 every city, 1 the battle cities 21+} -> C1 [{C1 city, C2 prosperity, C3 country, C4 share rate, C5 the city's page (1: 21+)}], C2 {I1, I2 investments}
                    int page = p.GetInt("C1");
                    var list = new SFSArray();
                    foreach (var row in zone.Rows("ecity").Where(r => page == 0 || r.Int("idx") >= 21))
                    {
                        var c = new SFSObject();
                        c.PutInt("C1", row.Int("idx")); c.PutInt("C2", row.Int("Prosperity") + InvestmentGroup.Invested(zone, row.Int("idx"))); c.PutInt("C3", row.Int("ECountryTypeID"));
                        c.PutInt("C4", 0); c.PutInt("C5", row.Int("idx") >= 21 ? 1 : 0);
                        list.AddSFSObject(c);
                    }
                    var inv = new SFSObject();
                    inv.PutInt("I1", st.InvestmentCount); inv.PutInt("I2", st.InvestmentRemainTime);
                    var r = new SFSObject();
                    r.PutSFSArray("C1", list); r.PutSFSObject("C2", inv);
                    s.SendExt("CITY_LIST", r);
                    break;
                case "City.MIGRATION": // {i C1 city} -> CITY_MIGRATION (Migrate)
                    Migrate(s, st, p.GetInt("C1"));
                    break;
                case "City.SELECT_COUNTRYTYPEID": // {i C1 country, 99 any}: a move to the faction's city (ecity 3..5 of that country) -> CITY_MIGRATION
                    var homes = zone.Rows("ecity").Where(x => x.Int("idx") >= 3 && x.Int("idx") <= 5 && (p.GetInt("C1") == 99 || x.Int("ECountryTypeID") == p.GetInt("C1"))).ToList();
                    if (homes.Count > 0) Migrate(s, st, homes[new Random().Next(homes.Count)].Int("idx"));
                    break;
                case "City.INIT": // the cooldown left cleared for worldconfig MigrationTimePoint gold a started minute, as VWorldPopup quotes it;
                    // refused (ERROR) when the gold is short -> C1 gold, C2 (d) cooldown
                    int cost = (int)Math.Ceiling((float)(zone.Row("worldconfig", "idx", 1)?.Num("MigrationTimePoint") ?? 0) * (st.MigrationTime / 60f));
                    if (cost > st.Point) { s.SendError("ERROR_20001"); return; }
                    st.Point -= cost; st.MigrationEndsAt = 0;
                    var init = new SFSObject();
                    init.PutInt("C1", st.Point); init.PutDouble("C2", st.MigrationTime);
                    s.SendExt("CITY_INITMIGRATION", init);
                    break;
            }
        }

        // The character moves to the city (and its country) on a free place of its area; the city's MigrationTime starts the cooldown.
        // -> CITY_MIGRATION C1 city, C2 page, C3 place, C4 cooldown s, C5 coins, C6 food, C7 country, C8 gold
        void Migrate(Session s, PlayerState st, int city)
        {
            var row = zone.Row("ecity", "idx", city);
            if (row == null) return;
            st.ECityID = city; st.ECountryTypeID = row.Int("ECountryTypeID"); st.MigrationEndsAt = PlayerState.Now() + row.Int("MigrationTime") * 1000L;
            AreaGroup.Place(zone, st);
            var r = new SFSObject();
            r.PutInt("C1", city); r.PutInt("C2", st.PageIndex); r.PutInt("C3", st.EObjectPositionID); r.PutInt("C4", st.MigrationTime);
            r.PutInt("C5", st.Coin); r.PutInt("C6", st.Food); r.PutInt("C7", st.ECountryTypeID); r.PutInt("C8", st.Point);
            s.SendExt("CITY_MIGRATION", r);
        }
    }
}
