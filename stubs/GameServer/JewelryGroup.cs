// Stand-in for the game server (game zone): the Jewelry.* requests of the gem tab (NetSendJewelry): the gems owned, setting a gem
// in a part's socket and taking it out, opening a closed socket with a diamond, composing a gem and exchanging gems.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class JewelryGroup : IRequestGroup
    {
        const int Diamond = 1013;   // the normal item a closed socket takes (GemEnchant.DiamondChk)
        readonly GameZone zone;
        internal JewelryGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Jewelry";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var gems = zone.Rows("ejewelry");
            if (st.Jewelry.Length < gems.Count) System.Array.Resize(ref st.Jewelry, gems.Count);
            var r = new SFSObject();
            PlayerState.Item it;
            switch (cmd)
            {
                case "Jewelry.LIST": // {} -> JEWELRY_LIST {J1 the count of each gem, by ejewelry idx - 1}
                    r.PutIntArray("J1", st.Jewelry);
                    s.SendExt("JEWELRY_LIST", r);
                    return;
                case "Jewelry.EQUIP": // {d J1 part, i J2 gem, i J3 socket 1-4}: set for the gem level's ejewelrygrade InsertCoin
                    // -> JEWELRY_EQUIP {J1, J2, J3, J4 that gem's count, J5 coins}
                    it = st.Items.Find(i => i.OwnerItemID == p.GetDouble("J1"));
                    int gem = p.GetInt("J2"), slot = p.GetInt("J3");
                    if (it == null || slot < 1 || slot > 4 || gem < 1 || gem > gems.Count || st.Jewelry[gem - 1] <= 0) return;
                    it.Jewelry[slot - 1] = gem;
                    st.Jewelry[gem - 1]--;
                    st.Coin -= Grade(gems[gem - 1]).Int("InsertCoin");
                    r.PutDouble("J1", it.OwnerItemID); r.PutInt("J2", gem); r.PutInt("J3", slot); r.PutInt("J4", st.Jewelry[gem - 1]); r.PutInt("J5", st.Coin);
                    s.SendExt("JEWELRY_EQUIP", r);
                    return;
                case "Jewelry.DISMOUNT": // {d J1 part, i J2 gem}: taken out for its RemovePoint gold -> JEWELRY_DISMOUNT {J1, J2, J3 the
                    // socket, J4 the gem's count, J5 gold}
                    it = st.Items.Find(i => i.OwnerItemID == p.GetDouble("J1"));
                    gem = p.GetInt("J2");
                    slot = it == null ? 0 : System.Array.IndexOf(it.Jewelry, gem) + 1;
                    if (slot == 0) return;
                    it.Jewelry[slot - 1] = 0;
                    st.Jewelry[gem - 1]++;
                    st.Point -= Grade(gems[gem - 1]).Int("RemovePoint");
                    r.PutDouble("J1", it.OwnerItemID); r.PutInt("J2", gem); r.PutInt("J3", slot); r.PutInt("J4", st.Jewelry[gem - 1]); r.PutInt("J5", st.Point);
                    s.SendExt("JEWELRY_DISMOUNT", r);
                    return;
                case "Jewelry.OPEN": // {d J1 part, i J2 socket}: opened (empty) for a diamond -> JEWELRY_OPEN {J1, J2, J3 the diamonds' item, J4 left}
                    it = st.Items.Find(i => i.OwnerItemID == p.GetDouble("J1"));
                    var dia = st.Items.Find(i => i.EItemID == Diamond && i.Count > 0);
                    slot = p.GetInt("J2");
                    if (it == null || dia == null || slot < 1 || slot > 4) return;
                    it.Jewelry[slot - 1] = 0;
                    if (--dia.Count == 0) st.Items.Remove(dia);
                    r.PutDouble("J1", it.OwnerItemID); r.PutInt("J2", slot); r.PutDouble("J3", dia.OwnerItemID); r.PutInt("J4", dia.Count);
                    s.SendExt("JEWELRY_OPEN", r);
                    return;
                case "Jewelry.COMPOSITION": // {i J1 the ingredient gem}: the next level's NeedCount of it make one gem of that kind a level
                    // up -> JEWELRY_COMPOSITION {J1, J2 its count, J3 the gem made, J4 its count}
                    gem = p.GetInt("J1");
                    var from = gems.Find(g => g.Int("idx") == gem);
                    var to = from == null ? null : gems.Find(g => g.Int("EItemStatTypeID") == from.Int("EItemStatTypeID") && g.Int("Level") == from.Int("Level") + 1);
                    if (to == null) return;
                    int need = Grade(to).Int("NeedCount");
                    if (st.Jewelry[gem - 1] < need) return;
                    st.Jewelry[gem - 1] -= need;
                    st.Jewelry[to.Int("idx") - 1]++;
                    r.PutInt("J1", gem); r.PutInt("J2", st.Jewelry[gem - 1]); r.PutInt("J3", to.Int("idx")); r.PutInt("J4", st.Jewelry[to.Int("idx") - 1]);
                    s.SendExt("JEWELRY_COMPOSITION", r);
                    return;
                case "Jewelry.CHANGE": // {i J1 gem, i J2 the gem wanted, i J3 count}: exchanged one for one, each for the level's
                    // ChangePriceCoin coins or ChangePricePoint gold -> JEWELRY_CHANGE {J1, J2 its count, J3, J4 its count, J5 coins, J6 gold}
                    int src = p.GetInt("J1"), dst = p.GetInt("J2"), n = p.GetInt("J3");
                    if (src < 1 || dst < 1 || src > gems.Count || dst > gems.Count || n < 1 || st.Jewelry[src - 1] < n) return;
                    var g = Grade(gems[src - 1]);
                    st.Coin -= n * g.Int("ChangePriceCoin"); st.Point -= n * g.Int("ChangePricePoint");
                    st.Jewelry[src - 1] -= n; st.Jewelry[dst - 1] += n;
                    r.PutInt("J1", src); r.PutInt("J2", st.Jewelry[src - 1]); r.PutInt("J3", dst); r.PutInt("J4", st.Jewelry[dst - 1]);
                    r.PutInt("J5", st.Coin); r.PutInt("J6", st.Point);
                    s.SendExt("JEWELRY_CHANGE", r);
                    return;
            }
        }

        DataRow Grade(DataRow gem) => zone.Row("ejewelrygrade", "idx", gem.Int("Level"));
    }
}
