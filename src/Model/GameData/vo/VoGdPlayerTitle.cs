/*
 * Player title record: fame and pay, counts of heroes, parts cities, farms and mines, and three
 * hero IDs. It also holds a daily fame value and six float rates, a decrease and an increase rate
 * for each of normal, skill and magic damage.
 */
namespace Model.GameData.vo
{
    public class VoGdPlayerTitle
    {
        public string Name;
        public int idx;
        public int Fame;
        public int Pay;
        public int HeroCount;
        public int PartsCityCount;
        public int FarmCount;
        public int MineCount;
        public int EHeroID1;
        public int EHeroID2;
        public int EHeroID3;
        public int DailyDownFame;
        public float NormalDamageDecreaseRate;
        public float SkillDamageDecreaseRate;
        public float MagicDamageDecreaseRate;
        public float NormalDamageIncreaseRate;
        public float SkillDamageIncreaseRate;
        public float MagicDamageIncreaseRate;
    }
}
