/*
 * Hero stat reset row with value bounds, cost fields and a VIP ID. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdEHeroResetStat
    {
        public int idx;
        public string Name;
        public int MinValue;
        public int MaxIncreaseValue;
        public int ExploitPN;
        public int NeedPoint;
        public int EVIPID;
    }
}
