/*
 * Guild mark level row: a level, an increase count and a needed point.
 */
namespace Model.GameData.vo
{
    public class VoGdGuildMarkLevel
    {
        public int idx;
        public int Level;
        public int IncreaseCount;
        public int NeedPoint;
    }
}
