/*
 * Harbor record: four int PN values, a point, NPC and battle army IDs, a waiting time and
 * xPos/yPos. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdHarbor
    {
        public int idx;
        public string Name;
        public int FoodPN;
        public int CoinPN;
        public int ExploitPN;
        public int FamePN;
        public int Point;
        public int EHarborNPCID;
        public int BattleWaittingTime;
        public int ShowEBattleArmyID;
        public int ReceiveEBattleArmyID;
        public int xPos;
        public int yPos;
    }
}
