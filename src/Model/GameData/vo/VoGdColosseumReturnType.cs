/*
 * Return type record holding an int Point and a double ReturnRate.
 */
namespace Model.GameData.vo
{
    public class VoGdColosseumReturnType
    {
        public int idx;
        public int Point;
        public string Name;
        public double ReturnRate;
    }
}
