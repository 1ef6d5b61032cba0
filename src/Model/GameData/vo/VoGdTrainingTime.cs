/*
 * Holds one training time option row: a name, a duration, a VIP id, a point cost and a float coin
 * value.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdTrainingTime
    {
        public int idx;
        public String Name;
        public int TrainingTime;
        public int EVIPID;
        public int NeedPoint;
        public float NeedCoinPN;

        public VoGdTrainingTime()
        {
           
        }
    }
}
