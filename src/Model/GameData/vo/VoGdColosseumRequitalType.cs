/*
 * Requital type record; PointValue is a double, while the other numeric fields are ints.
 */
namespace Model.GameData.vo
{
    public class VoGdColosseumRequitalType
    {
        public int idx;
        public string Name;
        public int NeedPoint;
        public int RequitalRate;
        public int FameValue;
        public double PointValue;
    }
}
