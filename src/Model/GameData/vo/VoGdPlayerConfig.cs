/*
 * Player configuration record of public int fields. It holds resource amounts such as Gold, Fame,
 * Coin, Food and Exploit, various counts, and city, VIP, quest and research IDs. It also holds
 * inventory and maximum inventory counts and offering prices.
 */
namespace Model.GameData.vo
{
    public class VoGdPlayerConfig
    {
        public int idx;
        public int Gold;
        public int Fame;
        public int Coin;
        public int TutorialID;
        public int MilitaryCommand;
        public int Food;
        public int Exploit;
        public int DevelopBuildingCount;
        public int DevelopTrainingCount;
        public int NickNameChangeCount;
        public int SoldierCount;
        public int EBattleCityID;
        public int EVIPID;
        public int EQuestID;
        public int InventoryCount;
        public int MaxInventoryCount;
        public int EResearchID;
        public int ResearchLevel;
        public int Offering;
        public int OfferingPrice;
        public int HighOfferingPrice;
        public int TreasureBox;
        public int RecommendRequital;
    }
}
