/*
 * Colosseum item record: type and grade IDs, name, four stat values, and an icon name and
 * description. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdColosseumItem
    {
        public int idx;
        public int EColosseumItemTypeID;
        public int EColosseumItemGrade;
        public string Name;
        public int SoldierCount;
        public int LeaderShip;
        public int Brave;
        public int Intellect;
        public string IconName;
        public string IconDesc;
    }
}
