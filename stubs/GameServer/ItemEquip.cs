// Stand-in for the game server (game zone): wearing parts (NetSendItem CsItemEquip, CsItemDismount, CsItemAllDismount), answered
// for ItemGroup: a part goes to a hero (the piece of the same part type it wore back to the storage) or back to the storage.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class ItemEquip
    {
        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Item.EQUIP": // {d It3_a hero, d It3_b part} -> ITEM_EQUIP {I1 hero, I2 part, I3 the piece taken off (0: none), I4 storage count}
                    var it = st.Items.Find(i => i.OwnerItemID == p.GetDouble("It3_b"));
                    if (it == null || st.FindHero(p.GetDouble("It3_a")) == null) return;
                    int type = PartsType(zone, it);
                    var old = st.Items.Find(i => i.OwnerHeroID == p.GetDouble("It3_a") && i.EItemTypeID == 2 && PartsType(zone, i) == type);
                    if (old != null) old.OwnerHeroID = 0;
                    it.OwnerHeroID = p.GetDouble("It3_a");
                    r.PutDouble("I1", it.OwnerHeroID); r.PutDouble("I2", it.OwnerItemID); r.PutDouble("I3", old?.OwnerItemID ?? 0); r.PutInt("I4", InStorage(st));
                    s.SendExt("ITEM_EQUIP", r);
                    return;
                case "Item.DISMOUNT": // {d It4_a part} -> ITEM_DISMOUNT {I1 part, I2 storage count}
                    var off = st.Items.Find(i => i.OwnerItemID == p.GetDouble("It4_a"));
                    if (off == null) return;
                    off.OwnerHeroID = 0;
                    r.PutDouble("I1", off.OwnerItemID); r.PutInt("I2", InStorage(st));
                    s.SendExt("ITEM_DISMOUNT", r);
                    return;
                case "Item.ALLDISMOUNT": // {d It2_a hero} -> ITEM_ALLDISMOUNT {I1 the parts taken off, I2 storage count}
                    var worn = st.Items.Where(i => i.OwnerHeroID == p.GetDouble("It2_a") && i.IsTempItem == 0).ToList();
                    foreach (var i in worn) i.OwnerHeroID = 0;
                    r.PutDoubleArray("I1", worn.Select(i => i.OwnerItemID).ToArray()); r.PutInt("I2", InStorage(st));
                    s.SendExt("ITEM_ALLDISMOUNT", r);
                    return;
            }
        }

        static int PartsType(GameZone zone, PlayerState.Item i) => zone.Row("epartsitem", "idx", i.EItemID)?.Int("EPartsTypeID") ?? 0;

        static int InStorage(PlayerState st) => st.Items.Count(i => i.OwnerHeroID == 0 && i.IsTempItem != 1);
    }
}
