// Stand-in for the game server (game zone): the roulette requests of the Player group (NetSendPlayer, VRouletteTap and
// VGoldRouletteTap), which PlayerGroup hands here: the wheel, a spin for an offering, offerings bought for gold; the gold wheel the
// same with high offerings (ehighroulette, playerconfig HighOfferingPrice).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class RouletteRequests
    {
        static readonly Random Dice = new Random();
        // The resource slots 13-24 of the wheel tables: the column and the PlayerState total it adds to (colony goods: none kept here).
        static readonly string[] Columns = { "Coin", "Point", "Exploit", "Fame", "Food", "MilitaryCommand", "TreasureBox", "Bugle", "Defence", "Cart", "Medal", "ExpBook" };

        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            bool high = cmd.Contains("HIGH");
            var r = new SFSObject();
            switch (cmd)
            {
                case "Player.ROULETTEINFO": case "Player.HIGHROULETTEINFO": // -> P1 the seed the wheel is laid out with (0: each slot's first row)
                    r.PutInt("P1", 0);
                    s.SendExt(high ? "PLAYER_HIGHROULETTEINFO" : "PLAYER_ROULETTEINFO", r);
                    break;
                case "Player.BUYOFFERING": case "Player.BUYHIGHOFFERING": // {i P1 count} for playerconfig (High)OfferingPrice gold each -> P1 offerings, P2 gold
                    int n = p.GetInt("P1");
                    st.Point -= n * zone.Rows("playerconfig")[0].Int(high ? "HighOfferingPrice" : "OfferingPrice");
                    r.PutInt("P1", high ? st.HighOffering += n : st.Offering += n); r.PutInt("P2", st.Point);
                    s.SendExt(high ? "PLAYER_BUYHIGHOFFERING" : "PLAYER_BUYOFFERING", r);
                    break;
                case "Player.ROULETTE": case "Player.HIGHROULETTE": // an offering spent; the wheel stops on a slot drawn by its rows' SelectRate
                    // -> P1 next seed, P2 slot, P3 amount (resources), P4 item id, P5 offerings left, P6 the reward (totals)
                    if ((high ? st.HighOffering : st.Offering) <= 0) return;
                    if (high) st.HighOffering--; else st.Offering--;
                    var rows = zone.Rows(high ? "ehighroulette" : "eroulette");
                    double roll = Dice.NextDouble() * rows.Sum(x => x.Num("SelectRate"));
                    var row = rows.First(x => (roll -= x.Num("SelectRate")) < 0 || x == rows[^1]);
                    int slot = row.Int("SlotID"), amount = 0;
                    var reward = new SFSObject();
                    if (slot < 13) reward.PutSFSArray("R13", GiveItem(st, row.Int("EItemTypeID"), row.Int("EItemID"), row.Int("ItemCount")));
                    else
                    {
                        string col = Columns[slot - 13];
                        if (high && col == "Medal") col = "ColoPoint";
                        amount = row.Int(col) * (slot == 13 || slot == 15 || slot == 16 || slot == 17 ? st.Level : 1);   // by level, as the wheel shows
                        switch (slot)
                        {
                            case 13: reward.PutInt("R1", st.Coin += amount); break;
                            case 14: reward.PutInt("R3", st.Point += amount); break;
                            case 15: reward.PutInt("R4", st.Exploit += amount); break;
                            case 16: reward.PutInt("R5", st.Fame += amount); break;
                            case 17: reward.PutInt("R2", st.Food += amount); break;
                            case 18: reward.PutInt("R6", st.MilitaryCommand += amount); break;
                            case 19: reward.PutInt("R7", st.TreasureBox += amount); break;
                            case 24: reward.PutInt("R10", st.ExpBook += amount); break;
                        }
                    }
                    r.PutInt("P1", 0); r.PutInt("P2", slot); r.PutInt("P3", amount); r.PutInt("P4", row.Int("EItemID"));
                    r.PutInt("P5", high ? st.HighOffering : st.Offering); r.PutSFSObject("P6", reward);
                    s.SendExt(high ? "PLAYER_HIGHROULETTE" : "PLAYER_ROULETTE", r);
                    break;
            }
        }

        // An item won: a normal item joins its stack in the storage, another kind is a new piece. -> the item (ITEM_LIST layout)
        static SFSArray GiveItem(PlayerState st, int type, int id, int count)
        {
            var it = type == 2 ? null : st.Items.Find(i => i.EItemTypeID == type && i.EItemID == id && i.OwnerHeroID == 0 && i.IsTempItem == 0);
            if (it == null)
                st.Items.Add(it = new PlayerState.Item { OwnerItemID = st.Items.Select(i => i.OwnerItemID).DefaultIfEmpty(st.OwnerPlayerID * 1000).Max() + 1,
                    EItemID = id, EItemTypeID = type, Level = 1 });
            it.Count += count;
            var a = new SFSArray();
            a.AddSFSObject(it.ToSfs());
            return a;
        }
    }
}
