/*
 * Holds one ship make mode row: a name, a point cost and a float experience value.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdShipMakeMode
    {
        public int idx;
        public String Name;
        public int NeedPoint;
        public float AddExpPN;
        
        public VoGdShipMakeMode()
        {
        }
    }
}
