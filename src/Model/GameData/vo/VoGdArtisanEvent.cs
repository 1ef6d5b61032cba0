/*
 * Plain record for one artisan event row, with public int fields and no logic.
 */
namespace Model.GameData.vo
{
    public class VoGdArtisanEvent
    {
        public int idx;
        public int Diffculty;
        public int ArtisanCount;
        public int CoinPN;
        public int JewelyPN;
        public int ExploitPN;
    }
}
