/*
 * Holds one skill type row: a name and six int flags for evasion, hit, counter attack, resist,
 * spirit increase and spirit spend.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdSkillType
    {
        public int idx;
        public String Name;
        public int IsEvasion;
        public int IsHit;
        public int IsCounterAttack;
        public int IsResist;
        public int IsIncreaseSpirit;
        public int IsSpendSpirit;


        public VoGdSkillType()
        {

        }
    }
}
