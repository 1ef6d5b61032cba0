/*
 * Holds one row of six int base stats: normal, skill and magic attack and defence.
 */
namespace Model.GameData.vo
{
    public class VoGdSoldierStatConfig
    {
        public int idx;
        public int NormalAttack;
        public int NormalDefence;
        public int SkillAttack;
        public int SkillDefence;
        public int MagicAttack;
        public int MagicDefence;

        public VoGdSoldierStatConfig()
        {
           
        }

    }
}
