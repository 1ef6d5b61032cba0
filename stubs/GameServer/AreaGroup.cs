// Stand-in for the game server (game zone): the Area.* requests (NetSendArea): the characters of a city's page and one's city info.
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class AreaGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal AreaGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Area";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Area.LIST": // {i A1 city, i A2 page} -> A1 [{A1 id, A2 nick, A3 level, A4 country, A5 guild mark, A6 hostility, A7 message, A8 truce s, A9 page, A10 position}], A2 last page
                    int city = p.GetInt("A1"), page = p.GetInt("A2");
                    var list = new SFSArray();
                    foreach (var st in zone.States.Where(x => x.ECityID == city && x.PageIndex == page))
                    {
                        var a = new SFSObject();
                        a.PutDouble("A1", st.OwnerPlayerID); a.PutUtfString("A2", st.NickName); a.PutInt("A3", st.Level); a.PutInt("A4", st.ECountryTypeID);
                        a.PutInt("A5", 0); a.PutInt("A6", 0); a.PutUtfString("A7", st.Message); a.PutInt("A8", st.ProtectTime);
                        a.PutInt("A9", st.PageIndex); a.PutInt("A10", st.EObjectPositionID);
                        list.AddSFSObject(a);
                    }
                    r.PutSFSArray("A1", list);
                    r.PutInt("A2", Math.Max(1, zone.States.Where(x => x.ECityID == city).Select(x => x.PageIndex).DefaultIfEmpty(1).Max()));
                    s.SendExt("AREA_LIST", r);
                    break;
                case "Area.INFO": // {d A1 id} -> A1 {A1 id, A2 lord's nick ("" none), A3 vassals' nicks}: the server keeps no lords or vassals
                    var info = new SFSObject();
                    info.PutDouble("A1", p.GetDouble("A1")); info.PutUtfString("A2", ""); info.PutUtfStringArray("A3", new string[0]);
                    r.PutSFSObject("A1", info);
                    s.SendExt("AREA_INFO", r);
                    break;
            }
        }
    }
}
