/*
 * Plain record of one colosseum requital row: six public int fields, no logic.
 */
namespace Model.GameData.vo
{
    public class VoGdColosseumRequital
    {
        public int idx;
        public int Coin;
        public int Fame;
        public int EJewelryGradeID;
        public int JewelryCount;
        public int ColPoint;
    }
}
