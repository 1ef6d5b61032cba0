/*
 * Fame ranking row holding idx and four public int amounts.
 */
namespace Model.GameData.vo
{
    public class VoGdFameRanking
    {
        public int idx;
        public int Coin;
        public int Food;
        public int ColoPoint;
        public int ExpBook;
    }
}
