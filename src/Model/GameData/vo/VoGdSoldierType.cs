/*
 * Holds one soldier type row made of an idx and a name.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSoldierType
    {
        public int idx;
        public String Name;

        public VoGdSoldierType()
        {
            
        }
    }
}
