/*
 * Plain record for one boss battle row, with public fields and no methods. Item drops come as
 * numbered groups of type ID, item ID and count. Slots 1 and 2 also carry a float ItemRate, and
 * slots 3 and 4 a double DropItemRate. Awakening drops are A, B and C pairs of a double rate and
 * an int count.
 */
namespace Model.GameData.vo
{
    public class VoGdBattleBoss
    {
        public int idx;
        public int EBattleCityID;
        public int NPCLevel;
        public int PositionID;
        public int MinPlayerCount;
        public int MaxPlayerCount;
        public int RequitalExploit;
        public int NPCArmyCount;
        public int MaxVictoryCount;
        public float DropItemRate; 
        public int EItemTypeID1;
        public int EItemID1;
        public int ItemCount1;
        public float ItemRate1;
        public int EItemTypeID2;
        public int EItemID2;
        public int ItemCount2;
        public float ItemRate2;
        public int FrontEBattleArmyID;
        public int ConutryAttackCount;
        public int PosX;
        public int PosY;
        public int ItemDropDesc;
        public int treasureBox;
        public int offering;
        public string imageName;
        public string BossDesc;
        public string title;
        public int PartyOption;

        /// <summary>
        /// Slots 3 and 4, and the awakening rates below, use double where slots 1 and 2 use float,
        /// so code moving a rate between slots must convert it.
        /// </summary>
        public double DropItemRate3;
        public int EItemTypeID3;
        public int EItemID3;
        public int ItemCount3;

        public double DropItemRate4;
        public int EItemTypeID4;
        public int EItemID4;
        public int ItemCount4;
        //각성석 관련 변수 추가
        public double AAwakeningRate;
        public int AAwakeningCount;
        public double BAwakeningRate;
        public int BAwakeningCount;
        public double CAwakeningRate;
        public int CAwakeningCount;
    }
}
