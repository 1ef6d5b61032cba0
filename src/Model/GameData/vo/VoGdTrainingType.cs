/*
 * Holds one training type row: a name, a point cost, a float increase rate and a VIP id.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdTrainingType
    {
        public int idx;
        public String Name;
        public int NeedPoint;
        public float IncreaseRate;
        public int EVIPID;

        public VoGdTrainingType()
        {
            
        }
    }
}
