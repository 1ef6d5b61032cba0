/*
 * Plunder type record: resource values, a needed point, and one item type, ID and count.
 */
namespace Model.GameData.vo
{
    public class VoGdPlunderType
    {
        public int idx;
        public string Name;
        public int ResourcPN;
        public int AddResource;
        public int NeedPoint;
        public int EItemTypeID;
        public int EItemID;
        public int ItemCount;
    }
}
