/*
 * Plain record for one battle army row, with public fields and no methods. It holds integer ID
 * fields, float drop rates, map position (PosX, PosY), a description and two bool flags. It ends
 * with three awakening pairs, A, B and C, each a float rate and an int count. All fields start at
 * the language defaults.
 */
namespace Model.GameData.vo
{
    public class VoGdBattleArmy
    {
        public int idx;
        public int NPCTypeID;
        public string Name;
        public int EBattleCityID;
        public int EBattleArmyTypeID;
        public int PositionID;
        public int EItemTypeID;
        public int EItemID;
        public float DropItemRate;
        public int EHeroID;
        public float DropHeroRate;
        public int DefaultExploit;
        public int MaxBattleCount;
        public int ItemDropDesc;
        public int FrontEBattleArmyID;
        public string ImageName;
        public int PosX;
        public int PosY;
        public string Desc;
        public bool IsClear;
        public bool isExist;
        // 각성 관련
        public float AAwakeningRate;
        public int AAwakeningCount;
        public float BAwakeningRate;
        public int BAwakeningCount;
        public float CAwakeningRate;
        public int CAwakeningCount;
    }   
}
