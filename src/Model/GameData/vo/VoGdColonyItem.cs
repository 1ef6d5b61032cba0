/*
 * Colony item record with public fields for type, text, icon, counts and price. No methods.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyItem
    {
        public int idx;
        public string Name;
        public int EColonyItemTypeID;
        public string Desc;
        public string IconName;
        public int ItemCount;
        public int CartCount;
        public int CurItemCount;
        public int ItemPrice;
        /// <summary>
        /// VIP0 to VIP10 are eleven separate int fields, not an array, so a VIP number must be
        /// mapped to its field by name.
        /// </summary>
        public int VIP0;
        public int VIP1;
        public int VIP2;
        public int VIP3;
        public int VIP4;
        public int VIP5;
        public int VIP6;
        public int VIP7;
        public int VIP8;
        public int VIP9;
        public int VIP10;
    }
}
