// Stand-in for the game server (game zone): the Item.* requests of the storage and the store (NetSendItem): the temporary bag's
// list, selling, opening a treasure box, buying from the coin shop (eshopitem) and the gold shop (ecashshopitem),
// strengthening a part (VStrengthenTab: Item.REINFORCEMENT, Item.UPGRADE).
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ItemGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal ItemGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Item";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Item.ITEMLIST": // {i I1 item type, b I2 heroes too}: the items of that type (4: the temporary bag) -> ITEM_LIST
                    int type = p.GetInt("I1");
                    var list = new SFSArray();
                    foreach (var i in st.Items.Where(i => type == 4 ? i.IsTempItem == 1 : i.EItemTypeID == type)) list.AddSFSObject(i.ToSfs());
                    r.PutInt("I1", type); r.PutSFSArray("I2", list); r.PutInt("I3", InStorage(st));
                    r.PutSFSArray("I4", new SFSArray()); r.PutInt("I5", 0);
                    s.SendExt("ITEM_LIST", r);
                    break;
                case "Item.SELL": // {d It5_a item, i It5_b count}: sold for the item table's Price each -> It5_a, It5_b coins, It5_c left, It5_d bag
                    var sold = st.Items.Find(i => i.OwnerItemID == p.GetDouble("It5_a"));
                    if (sold == null) return;
                    int n = Math.Min(p.GetInt("It5_b"), sold.Count);
                    st.Coin += n * ItemRow(sold.EItemTypeID, sold.EItemID).Int("Price");
                    if ((sold.Count -= n) <= 0) st.Items.Remove(sold);
                    r.PutDouble("It5_a", sold.OwnerItemID); r.PutInt("It5_b", st.Coin); r.PutInt("It5_c", Math.Max(0, sold.Count)); r.PutInt("It5_d", InStorage(st));
                    s.SendExt("ITEM_SELL", r);
                    break;
                case "Item.OPEN": // {d It11_a box}: one box used up for its etreasureboxitem rewards -> ITEM_OPEN
                    Open(s, st, p.GetDouble("It11_a"));
                    break;
                case "Item.BUY": // {i It6_a item id, i It6_b 0 coin shop / 1 gold shop} -> ITEM_BUY
                    Buy(s, st, p.GetInt("It6_a"), p.GetInt("It6_b"));
                    break;
                case "Item.REINFORCEMENT": // {b I1 parts too, b I2 heroes too}: the success rates -> ITEM_REINFORCEMENT
                    if (p.GetBool("I1")) { var parts = new SFSArray(); foreach (var i in st.Items.Where(i => i.EItemTypeID == 2)) parts.AddSFSObject(i.ToSfs()); r.PutSFSArray("I1", parts); }
                    if (p.GetBool("I2")) { var hs = new SFSArray(); foreach (var h in st.Heroes) hs.AddSFSObject(h.ToSfs()); r.PutSFSArray("I4", hs); r.PutInt("I5", st.Heroes.Count); }
                    r.PutInt("I2", Rate); r.PutInt("I3", Rate);
                    s.SendExt("ITEM_REINFORCEMENT", r);
                    break;
                case "Item.UPGRADE": // {d I1 part, i I2 1: with gold} -> ITEM_UPGRADE
                    Upgrade(s, st, p.GetDouble("I1"), p.GetInt("I2") == 1);
                    break;
                case "Item.EQUIP": case "Item.DISMOUNT": case "Item.ALLDISMOUNT": ItemEquip.Handle(zone, s, cmd, p); break;   // wearing parts
                case "Item.REGISTER": case "Item.DOWNGRADE": case "Item.RESETABILITY": ItemRefundRequests.Handle(zone, s, cmd, p); break;   // keeping, refunds
            }
        }

        const int Rate = 70;   // the strengthening success rate (%) shown; the stand-in does not roll: every strengthening succeeds

        // Strengthening a part: level +1 for ereinforcement PNValue (next level) x epartstype EGradeID<grade+1> coins, and with gold
        // 100 - rate gold too (VStrengthenTab.GetUpGradeNeedCoin/GetUpgradeNeedPoint). -> I1 the part, I2 coins, I3 gold, I4 the
        // strengthen waiting time (type 5, idle), I5 1 success, I8/I9 the rates.
        void Upgrade(Session s, PlayerState st, double id, bool gold)
        {
            var it = st.Items.Find(i => i.OwnerItemID == id && i.EItemTypeID == 2);
            if (it == null) return;
            var part = ItemRow(2, it.EItemID);
            st.Coin -= zone.Row("ereinforcement", "Level", it.Level + 1).Int("PNValue") * zone.Row("epartstype", "idx", part.Int("EPartsTypeID")).Int("EGradeID" + (part.Int("EGradeID") + 1));
            if (gold) st.Point -= 100 - Rate;
            it.Level++;
            var wt = st.WaittingTimes.Find(w => w.EWaittingTimeTypeID == 5);
            if (wt == null) st.WaittingTimes.Add(wt = new PlayerState.WaittingTime { OwnerWaittingTimeID = st.WaittingTimes.Select(w => w.OwnerWaittingTimeID).DefaultIfEmpty(st.OwnerPlayerID * 1000).Max() + 1, EWaittingTimeTypeID = 5, EndsAt = PlayerState.Now() });
            var r = new SFSObject();
            r.PutSFSObject("I1", it.ToSfs()); r.PutInt("I2", st.Coin); r.PutInt("I3", st.Point); r.PutSFSObject("I4", wt.ToSfs(PlayerState.Now()));
            r.PutInt("I5", 1); r.PutInt("I8", Rate); r.PutInt("I9", Rate);
            s.SendExt("ITEM_UPGRADE", r);
        }

        static int InStorage(PlayerState st) => st.Items.Count(i => i.OwnerHeroID == 0 && i.IsTempItem != 1);

        DataRow ItemRow(int type, int id) => zone.Row(type == 1 ? "enormalitem" : type == 2 ? "epartsitem" : "etreasureboxitem", "idx", id);

        // An item added to the storage: a part is a new piece (level 1, the table's stats), others join their stack (new ones level 1).
        PlayerState.Item Give(PlayerState st, int type, int id, int count)
        {
            var it = type == 2 ? null : st.Items.Find(i => i.EItemTypeID == type && i.EItemID == id && i.OwnerHeroID == 0 && i.IsTempItem == 0);
            if (it != null) { it.Count += count; return it; }
            var row = ItemRow(type, id);
            it = new PlayerState.Item { OwnerItemID = st.Items.Select(i => i.OwnerItemID).DefaultIfEmpty(st.OwnerPlayerID * 1000).Max() + 1,
                EItemID = id, EItemTypeID = type, Count = count, Level = 1,
                MainStat = type == 2 ? row.Int("MainDefaultStat") : 0, SubStat = type == 2 ? row.Int("SubDefaultStat") : 0 };
            st.Items.Add(it);
            return it;
        }

        // The box's rewards as the table lists them (every reward with a rate above 0): the first coin and food amounts, exploit,
        // fame and the items of slots 1-5. I1 the key item (none), I3/I4 the box and its count left, I5/I7 the food and coins it gave, the totals after, I19 the items.
        void Open(Session s, PlayerState st, double boxId)
        {
            var box = st.Items.Find(i => i.OwnerItemID == boxId);
            if (box == null) return;
            var row = zone.Row("etreasureboxitem", "idx", box.EItemID);
            int coin = Enumerable.Range(1, 10).Where(k => row.Num("CoinRate" + k) > 0).Select(k => row.Int(k == 1 ? "CoinValue" : "CoinValue" + k)).FirstOrDefault();
            int food = row.Num("FoodRate1") > 0 ? row.Int("FoodValue") : 0;
            st.Coin += coin; st.Food += food; st.Exploit += row.Int("ExploitValue"); st.Fame += row.Int("FameValue");
            var items = new SFSArray();
            for (int k = 1; k <= 5; k++)
                if (row.Num("ItemRate" + k) > 0 && row.Int("ItemCount" + k) > 0)
                    items.AddSFSObject(Give(st, row.Int("EItemTypeID" + k), row.Int("EItemID" + k), row.Int("ItemCount" + k)).ToSfs());
            if (--box.Count <= 0) st.Items.Remove(box);
            var r = new SFSObject();
            r.PutDouble("I1", 0); r.PutInt("I2", 0); r.PutDouble("I3", boxId); r.PutInt("I4", box.Count);
            r.PutInt("I5", food); r.PutInt("I6", st.Food); r.PutInt("I7", coin); r.PutInt("I8", st.Coin); r.PutInt("I9", st.Exploit);
            r.PutInt("I10", st.Fame); r.PutInt("I11", st.MilitaryCommand);
            foreach (var k in new[] { "I12", "I13", "I14", "I15", "I16", "I17", "I18", "I22", "I23", "I24" }) r.PutInt(k, 0);
            r.PutSFSArray("I19", items); r.PutInt("I20", InStorage(st)); r.PutDouble("I21", 0); r.PutInt("I25", st.Point); r.PutInt("I28", st.ExpBook);
            s.SendExt("ITEM_OPEN", r);
        }

        // Coin shop: a part for eshopitem NeedCoin. Gold shop: the ecashshopitem row of the item, for NeedPoint gold, one of today's
        // DayLimitCount. -> It1 the item, It2 coins, It3 gold, It4 bag, It5 the item id, It6 today's count left.
        void Buy(Session s, PlayerState st, int id, int shop)
        {
            var row = zone.Row(shop == 0 ? "eshopitem" : "ecashshopitem", "EItemID", id);
            if (row == null) return;
            if (shop == 0) st.Coin -= row.Int("NeedCoin");
            else { st.Point -= row.Int("NeedPoint"); st.CashItemsBought[id] = st.CashItemsBought.GetValueOrDefault(id) + 1; }
            var it = Give(st, row.Int("EItemTypeID"), id, 1);
            var r = new SFSObject();
            r.PutSFSObject("It1", it.ToSfs()); r.PutInt("It2", st.Coin); r.PutInt("It3", st.Point); r.PutInt("It4", InStorage(st));
            r.PutInt("It5", id); r.PutInt("It6", shop == 0 ? 0 : CashItemGroup.Left(row, st));
            s.SendExt("ITEM_BUY", r);
        }
    }
}
