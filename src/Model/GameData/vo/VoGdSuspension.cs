/*
 * Holds one suspension row: a name, an hour count and a point cost.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSuspension
    {
        public int idx;
        public String Name;
        public int Hour;
        public int NeedPoint;

        public VoGdSuspension()
        {
           
        }
    }
}
