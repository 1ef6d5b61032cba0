/*
 * Medal shop row with public item and cost fields. Count and CurCount are private and are set or
 * read only through their paired methods, which store values as given.
 */
namespace Model.GameData.vo
{
    public class VoGdMedalShopItem
    {
        public int idx;
        public int EItemTypeID;
        public int EItemID;
        private int Count;
        public int NeedMedal;
        public int NeedPoint;
        private int CurCount;

        public void SetCount(int val)
        {
            this.Count = val;
        }

        public int GetCount()
        {
            return this.Count;
        }

        /// <summary>
        /// This pair works on CurCount, kept apart from Count.
        /// </summary>
        public void SetCurrentCount(int val)
        {
            CurCount = val;
        }

        public int GetCurrentCount()
        {
            return this.CurCount;
        }
    }
}
