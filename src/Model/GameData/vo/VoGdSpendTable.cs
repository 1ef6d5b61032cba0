/*
 * Holds one row of int prices and amounts for paid actions, such as forced tax, military command,
 * jar, colosseum, recruiting and bar actions.
 */
namespace Model.GameData.vo
{
    public class VoGdSpendTable
    {
        public int idx;
        public int ForcedTaxGold;
        public int MilitaryCommandGold;
        public int JewelryLevel;
        public int aaaaa;
        public int bbbbb;
        public int ccccc;
        public int AddDevelopBuildingCount;
        public int AddDevelopTrainingCount;
        public int GuildMarkUpgrade;
        public int AddInventoryCount;
        public int ddddd;
        /// <summary>
        /// ForcedTaxIncreaseCoinRate is an int like every other column here, so it cannot hold a
        /// fractional rate.
        /// </summary>
        public int ForcedTaxIncreaseCoinRate;
        public int MaxLevelNpcId;
        public int ColosseumRandomPrice;
        public int AddRecruitHeroPrice;
        public int OpenJarPrice;
        public int InitJarCoin;
        public int ResetAddAbilityPrice;
        public int ForceAttackPoint;
        public int UpdateBarPrice;
        public int BarTalkingPrice;
        
        public VoGdSpendTable()
        {
            
        }
    }
}
