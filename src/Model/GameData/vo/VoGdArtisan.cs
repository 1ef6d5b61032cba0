/*
 * Plain record for one artisan data row: public fields only, with no methods and no checks.
 */
namespace Model.GameData.vo
{
    public class VoGdArtisan
    {
        public int idx;
        public string Name;
        public string Desc;
        public string ImageName;
        public string IconName;
        public int WorkerEffortID;
        public float EventRate;
        public float ValuePN;
        public int NeedPoint;
    }
}
