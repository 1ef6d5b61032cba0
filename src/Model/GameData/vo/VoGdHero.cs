/*
 * Hero template record: soldier and skill IDs, three base stats, soldier counts, six attack and
 * defence values, a coin cost, an image and a description. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdHero
    {
        public int idx;
        public string Name;
        public int ESoldierID;
        public int ESkillID;
        public int LeaderShip;
        public int Brave;
        public int Intellect;
        public int SoldierCount;
        public int SoldierAddCount;
        public int NormalAttack;
        public int NormalDefence;
        public int SkillAttack;
        public int SkillDefence;
        public int MagicAttack;
        public int MagicDefence;
        public int ESoldierTitleID;
        public int NeedCoin;
        public string ImageName;
        public string Desc;

        //각성 관련
        public int AwakeningLevel;
        public int AwakeningEHeroID;
        public int AAwakeningItem;
        public int BAwakeningItem;
        public int CAwakeningItem;
    }
}
