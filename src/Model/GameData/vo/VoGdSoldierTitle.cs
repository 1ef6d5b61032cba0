/*
 * Holds one soldier title row made of an idx and a name.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSoldierTitle
    {
        public int idx;
        public String Name;

        public VoGdSoldierTitle()
        {
          
        }
    }
}
