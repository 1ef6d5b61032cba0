/*
 * Holds one skill row: a type id, float success and damage values, enemy-side and army-side effect
 * ids, round counts and spirit values, four rate bonus ids and an effect name string.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSkill
    {
        public int idx;
        public String Name;
        public int ESkillTypeID;
        public float SuccessRate;
        public float DecreaseDamage;
        public float SkillDamage;
        public float BattleFormationDamage;
        public float NormalDamage;
        public float MagicDamage;
        /// <summary>
        /// The Enemy fields come first and the Army fields follow the same pattern. From here to
        /// the end, EnemyAddEffectRate is the only float; everything else is an int except
        /// EffectName.
        /// </summary>
        public int EnemyRangeID;
        public int EnemyDamageID;
        public int EnemyAddEffectID;
        public float EnemyAddEffectRate;
        public int EnemyRoundCount;
        public int EnemySpiritDownID;
        public int EnemySpiritDownValue;
        public int ArmyRange;
        public int ArmyAddEffect;
        public int ArmyRoundCount;
        public int ArmySpiritUpID;
        public int ArmySpiritUpValue;
        public int ArmySoldierCountUpID;
        public int AddHitRateID;
        public int AddCriticalRateID;
        public int AddResistRateID;
        public int AddEvasionRateID;
        public String EffectName;
    

        public VoGdSkill()
        {
        }
    }
}
