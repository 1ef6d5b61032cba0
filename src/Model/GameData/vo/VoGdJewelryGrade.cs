/*
 * Jewelry grade row holding a sale price, change costs, a needed count, and insert and remove
 * costs.
 */
namespace Model.GameData.vo
{
    public class VoGdJewelryGrade
    {
        public int idx;
        public int SalePrice;
        public int ChangePriceCoin;
        public int ChangePricePoint;
        public int NeedCount;
        public int InsertCoin;
        public int RemovePoint;
    }
}
