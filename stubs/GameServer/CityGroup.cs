// Stand-in for the game server (game zone): the City.* requests (NetSendCity): the world map's city list.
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
                case "City.LIST": // {i C1 page: 0 the cities below 21, 1 the battle cities 21+} -> C1 [{C1 city, C2 prosperity, C3 country, C4 share rate, C5 page}], C2 {I1, I2 investments}
                    int page = p.GetInt("C1");
                    var list = new SFSArray();
                    foreach (var row in zone.Rows("ecity").Where(r => (r.Int("idx") >= 21 ? 1 : 0) == page))
                    {
                        var c = new SFSObject();
                        c.PutInt("C1", row.Int("idx")); c.PutInt("C2", row.Int("Prosperity")); c.PutInt("C3", row.Int("ECountryTypeID"));
                        c.PutInt("C4", 0); c.PutInt("C5", page);
                        list.AddSFSObject(c);
                    }
                    var inv = new SFSObject();
                    inv.PutInt("I1", st.InvestmentCount); inv.PutInt("I2", st.InvestmentRemainTime);
                    var r = new SFSObject();
                    r.PutSFSArray("C1", list); r.PutSFSObject("C2", inv);
                    s.SendExt("CITY_LIST", r);
                    break;
            }
        }
    }
}
