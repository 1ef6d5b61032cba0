/*
 * Cash shop row with public fields, except DayLimitCount, which is private. It is written and read
 * only through SetDayLimitCount and GetDayLimitCount, which store and return it unchanged.
 */
namespace Model.GameData.vo
{
    public class VoGdCashShopItem
    {
        public int idx;
        public int Level;
        public int EItemID;
        public int EItemTypeID;
        private int DayLimitCount;
        public int NeedPoint;
        public int EVIPID;

        public void SetDayLimitCount(int val)
        {
            this.DayLimitCount = val;
        }

        public int GetDayLimitCount()
        {
            return this.DayLimitCount;
        }
    }
}
