/*
 * Plain record for one battle city row with public fields only. Beside IDs, image name and
 * grouping values, it carries three awakening counts and a ColoPoint value.
 */
namespace Model.GameData.vo
{
    public class VoGdBattleCity
    {
        public int idx;
        public string Name;
        public int NeedFame;
        public int EItemTypeID;
        public int EItemID;
        public int EBattleArmyID;
        public int BattleCityBackGroundID;
        public int BattleCityBackSubGroundID;
        public int CameraPosition;
        public int CityGroup;
        public int IsSub;
        public string ImageName;
        public int BackBattleCityID;

        //각성 도시 추가 변수
        public int AAwakeningCount;
        public int BAwakeningCount;
        public int CAwakeningCount;

        public int ColoPoint;
    }
}
