/*
 * Holds one per-level row of caps on coin, food and soldier counts, in namespace Model.GameData.Vo
 * with a capital V.
 */
namespace Model.GameData.Vo
{
    public class VoGdSaveLimit
    {
        public int idx;
        public int Level;
        public int MaxCoin;
        public int MaxFood;
        public int MaxSoldierCount;
        public int FreeSoliderCount;

        public VoGdSaveLimit()
        {
           
        }
    }
}
