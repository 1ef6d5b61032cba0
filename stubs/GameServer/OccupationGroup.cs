// Stand-in for the game server (game zone): the Occupation.* requests (NetSendOccupation, the vassals tab VOccupationTab) and who is
// whose vassal (won by Area.OCCUPATION): a character's lord, its vassals, and the vassal it protects.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class OccupationGroup : IRequestGroup
    {
        sealed class Ties { internal readonly Dictionary<PlayerState, PlayerState> Lord = new Dictionary<PlayerState, PlayerState>(); internal readonly Dictionary<PlayerState, double> Protected = new Dictionary<PlayerState, double>(); }
        static readonly ConditionalWeakTable<GameZone, Ties> ties = new ConditionalWeakTable<GameZone, Ties>();
        readonly GameZone zone;
        internal OccupationGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Occupation";

        internal static PlayerState LordOf(GameZone zone, PlayerState st) => ties.GetOrCreateValue(zone).Lord.TryGetValue(st, out var l) ? l : null;
        internal static List<PlayerState> VassalsOf(GameZone zone, PlayerState st) => ties.GetOrCreateValue(zone).Lord.Where(kv => kv.Value == st).Select(kv => kv.Key).ToList();
        internal static void SetLord(GameZone zone, PlayerState vassal, PlayerState lord) => ties.GetOrCreateValue(zone).Lord[vassal] = lord;

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var t = ties.GetOrCreateValue(zone);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Occupation.INFO": // -> O1 the character's occupation (Occupation)
                    r.PutSFSObject("O1", Occupation(zone, st));
                    s.SendExt("OCCUPATION_INFO", r);
                    break;
                case "Occupation.LIBERATION": // {d O1 vassal} set free -> O1 its id
                    var v = VassalsOf(zone, st).Find(x => x.OwnerPlayerID == p.GetDouble("O1"));
                    if (v == null) return;
                    t.Lord.Remove(v);
                    if (t.Protected.TryGetValue(st, out var pid) && pid == v.OwnerPlayerID) t.Protected.Remove(st);
                    r.PutDouble("O1", v.OwnerPlayerID);
                    s.SendExt("OCCUPATION_LIBERATION", r);
                    break;
                case "Occupation.SELECT": // {d O1 vassal} protected -> OCCUPATION_SELECTPROTECT O1 its id
                    t.Protected[st] = p.GetDouble("O1");
                    r.PutDouble("O1", t.Protected[st]);
                    s.SendExt("OCCUPATION_SELECTPROTECT", r);
                    break;
                case "Occupation.RELEASE": // no vassal protected -> OCCUPATION_RELEASEPROTECT O1 0
                    t.Protected.Remove(st);
                    r.PutDouble("O1", 0);
                    s.SendExt("OCCUPATION_RELEASEPROTECT", r);
                    break;
            }
        }

        // NetReciveOccupation.ConvertOccupation: O1 id, O2 nick, O3 level, O4 message, O5 guild mark, O6 country, O7 truce s, O8 hostility,
        // O9 page, O10 place, O11 (d) protected vassal, O12 the lord, O13 the vassals (Player)
        internal static SFSObject Occupation(GameZone zone, PlayerState st)
        {
            var o = new SFSObject();
            o.PutDouble("O1", st.OwnerPlayerID); o.PutUtfString("O2", st.NickName); o.PutInt("O3", st.Level); o.PutUtfString("O4", st.Message);
            o.PutInt("O5", 0); o.PutInt("O6", st.ECountryTypeID); o.PutInt("O7", st.ProtectTime); o.PutInt("O8", 0);
            o.PutInt("O9", st.PageIndex); o.PutInt("O10", st.EObjectPositionID);
            o.PutDouble("O11", ties.GetOrCreateValue(zone).Protected.TryGetValue(st, out var pid) ? pid : 0);
            var lord = LordOf(zone, st);
            if (lord != null) o.PutSFSObject("O12", Player(lord));
            var list = new SFSArray();
            foreach (var v in VassalsOf(zone, st)) list.AddSFSObject(Player(v));
            o.PutSFSArray("O13", list);
            return o;
        }

        // ConvertOccupationPlayer: O1 id, O2 nick, O3 level, O4 title, O5 guild name, O6 city, O7 tribute paid (none kept), O8 its time
        static SFSObject Player(PlayerState st)
        {
            var o = new SFSObject();
            o.PutDouble("O1", st.OwnerPlayerID); o.PutUtfString("O2", st.NickName); o.PutInt("O3", st.Level); o.PutInt("O4", st.EPlayerTitleID);
            o.PutUtfString("O5", ""); o.PutInt("O6", st.ECityID); o.PutInt("O7", 0); o.PutDouble("O8", 0);
            return o;
        }
    }
}
