/*
 * Holds one shop item row with a level, item ids, a visibility level, a coin cost and a
 * VoGdPartsItem reference.
 */
namespace Model.GameData.vo
{
    public class VoGdShopItem
    {
        public int idx;
        public int Level;
        public int EItemID;
        public int EItemTypeID;
        public int ShowBuildingLevel;
        public int NeedCoin;
        /// <summary>
        /// The constructor does not set this, so it stays null until something assigns it.
        /// </summary>
        public VoGdPartsItem PartsItem;

        public VoGdShopItem()
        {
           
        }
    }
}
