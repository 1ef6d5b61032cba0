// Stand-in for the game server (game zone): the Item.* requests of keeping and refunding items, which ItemGroup hands here: claiming
// a temporary item into the storage (StorageTab), taking a part's strengthening back (VStrengthenTab, StorageTab) and drawing its
// bonus abilities anew (VStrengthenTab).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class ItemRefundRequests
    {
        static readonly Random Dice = new Random();

        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Item.REGISTER": // {d It10_a temporary item}: kept for good -> It10_a the id, It10_b items in the storage
                    var temp = st.Items.Find(i => i.OwnerItemID == p.GetDouble("It10_a") && i.IsTempItem == 1);
                    if (temp == null) return;
                    temp.IsTempItem = 0; temp.RemainTime = 0;
                    r.PutDouble("It10_a", temp.OwnerItemID); r.PutInt("It10_b", st.Items.Count(i => i.OwnerHeroID == 0 && i.IsTempItem != 1));
                    s.SendExt("ITEM_REGISTER", r);
                    break;
                case "Item.DOWNGRADE": // {d I1 part, b I2 to level 1}: one level down (or to level 1), each level taken back refunding
                    // ereinforcement PNValue (the level below) x epartstype EGradeID<grade+1> x worldconfig PartsDownGradeRate coins
                    // (Check.GetDownGradeRefundCoin) -> I1 the part, I2 coins
                    var part = st.Items.Find(i => i.OwnerItemID == p.GetDouble("I1") && i.EItemTypeID == 2);
                    if (part == null || part.Level <= 1) return;
                    var row = zone.Row("epartsitem", "idx", part.EItemID);
                    int pn = zone.Row("epartstype", "idx", row.Int("EPartsTypeID")).Int("EGradeID" + (row.Int("EGradeID") + 1));
                    double rate = zone.Row("worldconfig", "idx", 1).Num("PartsDownGradeRate");
                    do { part.Level--; st.Coin += (int)(zone.Row("ereinforcement", "Level", part.Level).Int("PNValue") * pn * rate); }
                    while (p.GetBool("I2") && part.Level > 1);
                    r.PutSFSObject("I1", part.ToSfs()); r.PutInt("I2", st.Coin);
                    s.SendExt("ITEM_DOWNGRADE", r);
                    break;
                case "Item.RESETABILITY": // {d I1 part}: its eitemgrade AddAbilityCount bonus slots drawn anew from eitemaddabilitytype
                    // (each worth 1-10: per cent), for espendtable ResetAddAbilityPrice gold (row: draws so far + 1) -> I1 id, I2..I7 the
                    // three slots (type, value), I8 gold, I9 draws
                    var it = st.Items.Find(i => i.OwnerItemID == p.GetDouble("I1") && i.EItemTypeID == 2);
                    if (it == null) return;
                    int slots = zone.Row("eitemgrade", "idx", zone.Row("epartsitem", "idx", it.EItemID).Int("EGradeID"))?.Int("AddAbilityCount") ?? 0;
                    var types = zone.Rows("eitemaddabilitytype");
                    st.Point -= zone.Row("espendtable", "idx", st.ItemResetCount + 1)?.Int("ResetAddAbilityPrice") ?? 0;
                    st.ItemResetCount++;
                    r.PutDouble("I1", it.OwnerItemID);
                    for (int k = 0; k < 3; k++)
                    {
                        bool open = k < slots && types.Count > 0;
                        it.AddAbility[k] = open ? types[Dice.Next(types.Count)].Int("idx") : 0;
                        it.AddAbilityValue[k] = open ? Dice.Next(1, 11) : 0;
                        r.PutInt("I" + (2 + 2 * k), it.AddAbility[k]); r.PutDouble("I" + (3 + 2 * k), it.AddAbilityValue[k]);
                    }
                    r.PutInt("I8", st.Point); r.PutInt("I9", st.ItemResetCount);
                    s.SendExt("ITEM_RESETABILITY", r);
                    break;
            }
        }
    }
}
