/*
 * Plain record of one colony battle row: public int fields plus one float rate.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyBattle
    {
        public int idx;
        public string Name;
        public int PlayerDamege;
        public int ReceiveMedal;
        public int ReceivePoint;
        public int EnemyDemage;
        public float MedalDropRate;
    }
}
