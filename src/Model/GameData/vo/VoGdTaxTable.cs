/*
 * Holds one tax configuration row: reset and waiting times, counts, and float rates for
 * prosperity, loyalty, temple and theater effects and for gold and point receipt.
 */
namespace Model.GameData.vo
{
    public class VoGdTaxTable
    {
        public int idx;
        public int ResetTime;
        public int ResetCycle;
        public int DefaultWaittingTime;
        public int AddedTiredTime;
        public float Prosperity;
        public int PersonCount;
        public float LevelProductValue;
        public float TempleLevelEffect;
        public float CityLoyalty;
        public float CityLoyaltyBonus;
        public float ReceiveGoldRate;
        public float TheaterReceivePointRate;
        public float CityLevelReceivePointRate;
        /// <summary>
        /// TaxReceivePoint and CityLoyaltyDecrease are ints, while the fields around them are float
        /// rates.
        /// </summary>
        public int TaxReceivePoint;
        public int CityLoyaltyDecrease;
        public float TaxEventRate;

        public VoGdTaxTable()
        {
            
        }
    }
}
