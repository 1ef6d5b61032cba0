/*
 * Colosseum settings record held as public int fields, with no methods or checks. It groups timing
 * and count values, per-stat point values from HPPoint through MagicDefencePoint, and hero slot
 * opening costs. It also holds values for random stat generation and Limit caps for each stat.
 */
namespace Model.GameData.vo
{
    public class VoGdColosseumConfig
    {
        public int idx;
        public int InitInterval;
        public int MaxStatPoint;
        public int WaittingTime;
        public int DelayTime;
        public int InitPoint;
        public int BattleCount;
        public int AddCountNeedPoint;
        public int HPPoint;
        public int LeaderShipPoint;
        public int BravePoint;
        public int IntellectPoint;
        public int NoramlAttackPoint;
        public int NormalDefencePoint;
        public int SkillAttackPoint;
        public int SkillDefencePoint;
        public int MagicAttackPoint;
        public int MagicDefencePoint;
        public int InitHeroSlot;
        /// <summary>
        /// There is no NeedPointOpenSlot1 field; opening costs start at slot 2, next to
        /// InitHeroSlot.
        /// </summary>
        public int NeedPointOpenSlot2;
        public int NeedPointOpenSlot3;
        public int NeedPointOpenSlot4;
        public int NeedPointOpenSlot5;
        public int EnemyPlayerCount;
        public int ReplayCount;
        public int WinnerPoint;
        public int LoserPoint;
        public int MinRequitalPoint;
        public int DefaultRandomCount;
        public int BaseStatValue;
        public int TotalStatValue;
        public int RandomAddStat;
        public int RandomMinStat;
        public int JoinLevel;
        /// <summary>
        /// The Limit fields follow the order of the point fields above, except that the first is
        /// LimitSoldierPoint, where that list starts with HPPoint.
        /// </summary>
        public int LimitSoldierPoint;
        public int LimitLeadershipPoint;
        public int LimitBravePoint;
        public int LimitIntellectPoint;
        public int LimitNormalAttackPoint;
        public int LimitNormalDefencePoint;
        public int LimitSkillAttackPoint;
        public int LimitSkillDefencePoint;
        public int LimitMagicAttackPoint;
        public int LimitMagicDefencePoint;
    }
}
