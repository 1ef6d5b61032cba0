/*
 * Record for one boss army row: public stat, count and item fields, plus a private array of 50
 * battle army IDs reached only through the getter and the one-based setter.
 */
namespace Model.GameData.vo
{
    public class VoGdBossArmy
    {
        public int idx;
        public int NPCLevel;
        public int DefaultExploit;
        public int NPCCount;
        public int ArmyCount;
        public int MinPlayerCount;
        public int MaxPlayerCount;
        public int VictoryCount;
        public int IsSameEConutryID;
        public float ItemRate1;
        public int EItemTypeID1;
        public int EItemID1;
        public float ItemRate2;
        public int EItemTypeID2;
        public int EItemID2;
        int[] listbattleamryid;

        public VoGdBossArmy()
        {
            listbattleamryid = new int[50];
        }

        public int[] GetBattleArmyID()
        {
            // Returns the array itself, so a caller writing into it changes this object.
            return listbattleamryid;
        }

        public void SetBattleArmyID(int idx, int val)
        {
            // The index is one-based: idx 1 writes element 0 and idx 50 writes element 49. An idx
            // of 0 or above 50 throws IndexOutOfRangeException.
            listbattleamryid[idx - 1] = val;
        }
    }
}
