/*
 * Holds one soldier row: a type id, a skill id, an int spirits flag, six float attack increase and
 * defence decrease rates, and four float values for counter attack, resist, critical and evasion.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSoldier
    {
        public int idx;
        public String Name;
        public int ESoldierTypeID;
        public int ESkillID;
        public int IsSpirits;
        public float NormalAttacIncreaseRate;
        public float NormalDefenceDecreaseRate;
        public float SkillAttacIncreaseRate;
        public float SkillDefenceDecreaseRate;
        public float MagicAttacIncreaseRate;
        public float MagicDefenceDecreaseRate;
        public float CounterAttack;
        public float Resist;
        public float Critical;
        public float Evasion;

        public VoGdSoldier()
        {
        }
    }
}
