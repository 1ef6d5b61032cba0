/*
 * Holds one set item row that pairs an ability type id with a double add value for slots 2, 3 and
 * 5 only.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSetItem
    {
        public int idx;
        public String Name;
        public int EItemAddAbilityTypeID2;
        /// <summary>
        /// Each AddValueN goes with the EItemAddAbilityTypeIDN declared just above it.
        /// </summary>
        public double AddValue2;
        public int EItemAddAbilityTypeID3;
        public double AddValue3;
        public int EItemAddAbilityTypeID5;
        public double AddValue5;
        
        public VoGdSetItem()
        {
            
        }
    }
}
