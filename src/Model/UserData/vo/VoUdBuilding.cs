using System.Collections.Generic;

namespace Model.UserData.vo
{
    public class VoUdBuilding
    {
        /// <summary>
        /// Always holds 25 slots, one per building type id, so the type id can be used as the
        /// index.
        /// </summary>
        public List<int> ListBuildingLevel; // (enum ENpcTypeID) -1, Main, ListLumberMill(2), ListBarracks(3), ListMine(4), ListWatchTower(6), ListForge(5), ListHospital(7), .... (배열)

        public int DayUpgradeCount;

        public VoUdBuilding()
        {
            ListBuildingLevel = new List<int>();
            // Every level starts at 0.
            for (int i = 0; i < 25; i++)
            {
                ListBuildingLevel.Add(0);
            }
        }
    }
}
