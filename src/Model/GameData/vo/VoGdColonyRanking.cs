/*
 * Plain record of one colony ranking row: public int fields only, no logic.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyRanking
    {
        public int idx;
        public int MedalCount;
        public int EExplosiveID;
        public int ExplosiveCount;
        public int EItemTypeID;
        public int EItemID;
        public int ItemCount;
    }
}
