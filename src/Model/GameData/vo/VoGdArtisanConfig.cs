/*
 * Plain record of artisan settings held as public fields, with no methods or checks.
 */
namespace Model.GameData.vo
{
    public class VoGdArtisanConfig
    {
        public int idx;
        public int DailyCount;
        public int ResetArtisanNeedPoint;
        public int CoinPN;
        public float PlunderRate;
        public int BuildingLevel;
    }
}
