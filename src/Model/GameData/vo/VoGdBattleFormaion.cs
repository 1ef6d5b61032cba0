/*
 * Plain record of one EResearchID and five slot-index and research-level pairs, numbered 1 to 5.
 * Public fields only, no logic.
 */
namespace Model.GameData.vo
{
    public class VoGdBattleFormaion
    {
        public int idx;
        public int EResearchID;
        public int OpenSlotIndex1;
        public int ResearchLevel1;
        public int OpenSlotIndex2;
        public int ResearchLevel2;
        public int OpenSlotIndex3;
        public int ResearchLevel3;
        public int OpenSlotIndex4;
        public int ResearchLevel4;
        public int OpenSlotIndex5;
        public int ResearchLevel5;
    }
}
