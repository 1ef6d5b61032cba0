/*
 * Describes one treasure box item as a flat row: identity and price, a player level, an opening
 * cost triple and many reward entries. Most rewards are a double rate paired with an int value,
 * and item rewards are groups of type id, item id, count and rate numbered 1 to 15. Each entry is
 * its own named field, so walking the rewards means naming every field or using reflection.
 */
using System;

namespace Model.GameData.vo
{
    /// <summary>
    /// Inherits from VoGdItemBase, so an instance can go wherever that base type is expected.
    /// </summary>
    public class VoGdTreasureBoxItem : VoGdItemBase
    {
        public int idx;
        public String Name;
        public int EItemTypeID;
        public int Price;
        public String ImageName;
        public int IsReiteration;
        public String ItemDesc;
        public int PlayerLevel;
        public int OpenEItemTypeID;
        public int OpenEItemID;
        public int OpenItemCount;
        /// <summary>
        /// The second food value is FoodValue2 but the first is FoodValue with no number, so pair
        /// the fields by these exact names.
        /// </summary>
        public double FoodRate1;
        public int FoodValue;
        public double FoodRate2;
        public int FoodValue2;
        /// <summary>
        /// Coin pairs run from CoinRate1 with CoinValue up to CoinRate10 with CoinValue10; as with
        /// food, the first value has no suffix.
        /// </summary>
        public double CoinRate1;
        public int CoinValue;
        public double CoinRate2;
        public int CoinValue2;
        public double CoinRate3;
        public int CoinValue3;
        public double CoinRate4;
        public int CoinValue4;
        public double CoinRate5;
        public int CoinValue5;
        public double CoinRate6;
        public int CoinValue6;
        public double CoinRate7;
        public int CoinValue7;
        public double CoinRate8;
        public int CoinValue8;
        public double CoinRate9;
        public int CoinValue9;
        public double CoinRate10;
        public int CoinValue10;
        public double MedalRate1;
        public int MedalValue1;
        public double MedalRate2;
        public int MedalValue2;
        public int Bugle;
        public int Cart;
        public double ColoPointRate1;
        public int ColoPointValue1;
        public double ColoPointRate2;
        public int ColoPointValue2;
        public double ColoPointRate3;
        public int ColoPointValue3;
        public double ColoPointRate4;
        public int ColoPointValue4;
        public double ColoPointRate5;
        public int ColoPointValue5;
        public int ExploitValue;
        public int FameValue;
        /// <summary>
        /// Explosive1 to Explosive3, like Bugle and Cart above, are plain ints with no rate.
        /// </summary>
        public int Explosive1;
        public int Explosive2;
        public int Explosive3;
        /// <summary>
        /// Each of the groups 1 to 15 uses four fields with the same suffix. A group that is never
        /// set reads as type 0, id 0, count 0 and rate 0.0.
        /// </summary>
        public int EItemTypeID1;
        public int EItemID1;
        public int ItemCount1;
        public double ItemRate1;
        public int EItemTypeID2;
        public int EItemID2;
        public int ItemCount2;
        public double ItemRate2;
        public int EItemTypeID3;
        public int EItemID3;
        public int ItemCount3;
        public double ItemRate3;
        public int EItemTypeID4;
        public int EItemID4;
        public int ItemCount4;
        public double ItemRate4;
        public int EItemTypeID5;
        public int EItemID5;
        public int ItemCount5;
        public double ItemRate5;
        public int EItemTypeID6;
        public int EItemID6;
        public int ItemCount6;
        public double ItemRate6;
        public int EItemTypeID7;
        public int EItemID7;
        public int ItemCount7;
        public double ItemRate7;
        public int EItemTypeID8;
        public int EItemID8;
        public int ItemCount8;
        public double ItemRate8;
        public int EItemTypeID9;
        public int EItemID9;
        public int ItemCount9;
        public double ItemRate9;
        public int EItemTypeID10;
        public int EItemID10;
        public int ItemCount10;
        public double ItemRate10;
        public int EItemTypeID11;
        public int EItemID11;
        public int ItemCount11;
        public double ItemRate11;
        public int EItemTypeID12;
        public int EItemID12;
        public int ItemCount12;
        public double ItemRate12;
        public int EItemTypeID13;
        public int EItemID13;
        public int ItemCount13;
        public double ItemRate13;
        public int EItemTypeID14;
        public int EItemID14;
        public int ItemCount14;
        public double ItemRate14;
        public int EItemTypeID15;
        public int EItemID15;
        public int ItemCount15;
        public double ItemRate15;
        /// <summary>
        /// JwelryRate is spelled this way, while the next two fields use Jewelry, so a lookup by
        /// name must use both spellings.
        /// </summary>
        public double JwelryRate;
        public int JewelryLevel;
        public int JewelryCount;
        public int IsReceiveRandomRequital;
        public int ReceivePoint;
        public int MCValue;
        public int ExpBook;
        public int Offering;
        public int HighOffering;
        public int AAwakeningItem;
        public int BAwakeningItem;
        public int CAwakeningItem;
        public int TreasureBox;
        public int VIPPoint;

        /// <summary>
        /// Assigns nothing, so numbers start at 0 and strings at null until the row is filled in.
        /// </summary>
        public VoGdTreasureBoxItem()
        {
            
        }
    }
}
