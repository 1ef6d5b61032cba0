/*
 * Declares field-only rows for research data: a research entry with requirements, int stat values,
 * float rates and display text; two per-level tables; a research type name row; and a resource
 * production row. The two per-level tables have the same shape, with Level plus one int column for
 * each of Research1 to Research22. Because the columns are separate named fields and not an array,
 * picking a column by number takes a switch or reflection, not an index.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdResearch
    {
        public int idx;
        public String Name;
        public int BuildingLevel;
        public int BuildingLevelPN;
        public int GuildMemberCount;
        /// <summary>
        /// The attack and defence values are ints, while the rate and Default fields below are
        /// floats, so arithmetic that mixes them produces floats.
        /// </summary>
        public int NormalAttack;
        public int NormalDefence;
        public int SkillAttack;
        public int SkillDefence;
        public int MagicAttack;
        public int MagicDefence;
        public float DefaultResist;
        public float DefaultCritical;
        public float DefaultEavsion;
        public float DefaultCounterAttack;
        public float NormalAttackRate;
        public float SkillAttackRate;
        public float MagicAttackRate;
        public float DefenceRate;
        public float ExploitRate;
        public float RecoveryRate;
        public float DefaultFoodConsume;
        public float BuildingBreakRate;
        public float BuildingDestroyRate;
        public float DamageDecreaseRate;
        public String ImageName;
        /// <summary>
        /// EResearchTypeID is a plain int with no link to a VoGdResearchType instance, so matching
        /// it to a type row has to happen outside this class.
        /// </summary>
        public int EResearchTypeID;
        public String ResearchDesc;

        public VoGdResearch()
        {
            
        }
    }

    public class VoGdResearchDevelopExploit
    {
        public int idx;
        /// <summary>
        /// Level picks the row, and Research1 to Research22 each hold one int for that level.
        /// </summary>
        public int Level;
        public int Research1;
        public int Research2;
        public int Research3;
        public int Research4;
        public int Research5;
        public int Research6;
        public int Research7;
        public int Research8;
        public int Research9;
        public int Research10;
        public int Research11;
        public int Research12;
        public int Research13;
        public int Research14;
        public int Research15;
        public int Research16;
        public int Research17;
        public int Research18;
        public int Research19;
        public int Research20;
        public int Research21;
        public int Research22;

        public VoGdResearchDevelopExploit()
        {
            
        }
    }

    public class VoGdResearchDevelopTime
    {
        public int idx;
        /// <summary>
        /// This table matches VoGdResearchDevelopExploit column for column, so the same Level and
        /// column choice reads both tables.
        /// </summary>
        public int Level;
        public int Research1;
        public int Research2;
        public int Research3;
        public int Research4;
        public int Research5;
        public int Research6;
        public int Research7;
        public int Research8;
        public int Research9;
        public int Research10;
        public int Research11;
        public int Research12;
        public int Research13;
        public int Research14;
        public int Research15;
        public int Research16;
        public int Research17;
        public int Research18;
        public int Research19;
        public int Research20;
        public int Research21;
        public int Research22;

        public VoGdResearchDevelopTime()
        {
            
        }
    }

    public class VoGdResearchType
    {
        public int idx;
        public String Name;

        public VoGdResearchType()
        {
            
        }
    }

    public class VoGdResourceProduct
    {
        public int idx;
        /// <summary>
        /// The two product values are floats and the two image index fields are ints.
        /// </summary>
        public float FarmProductPN;
        public float MineProductPN;
        public int MineImageIndex;
        public int FarmImagIndex;

        public VoGdResourceProduct()
        {
            
        }
    }
}
