/*
 * Holds one ship configuration row of wait times, counts, a rate and a building level, all as
 * ints.
 */
namespace Model.GameData.vo
{
    public class VoGdShipConfig
    {
        public int idx;
        public int PartyWaitTime;
        public int HighRatePN;
        public int DailyCount;
        public int MakeWaitTime;
        public int PartyPlayerCount;
        public int BuildingLevel;
        
        public VoGdShipConfig()
        {
        }
    }
}
