/*
 * Holds one season row of int flags, a food production rate, reset times and military command
 * values, with a getter and setter around the public TaxCount field.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSeason
    {
        public int idx;
        public String Name;
        public int TaxCount;
        /// <summary>
        /// IsPK, IsEventBattle and IsBonusMilitaryCommand are ints, not bools.
        /// </summary>
        public int IsPK;
        public float FoodProductRate;
        public int IsEventBattle;
        public int EBattleArmyResetTime1;
        public int EBattleArmyResetTime2;
        public int EBattleArmyResetTime3;
        public int EBattleArmyResetTime4;
        public int MilitaryCommandResetTime1;
        public int MilitaryCommandResetTime2;
        public int MilitaryCommandResetTime3;
        public int IsBonusMilitaryCommand;
        public int MilitaryCommandCount;
        
        public VoGdSeason()
        {
        }

        


        public int GetTaxCount()
        {
            // Returns the field directly; TaxCount is public, so this sees writes made through
            // SetTaxCound and direct assignments alike.
            return TaxCount;
        }

        public void SetTaxCound(int val)
        {
            TaxCount = val;
        }

    }
}
