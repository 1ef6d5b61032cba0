/*
 * Colony settings record. It holds default and maximum pairs for defence, bugle and cart, timing
 * values, and point costs paired by quantity: BuglePoint1 and BuglePoint10, DefencePoint10 and
 * DefencePoint150, CartPoint10 and CartPoint30. It also holds three float PN values. Public fields
 * only, with no methods or checks.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyConfig
    {
        public int idx;
        public int NeedLevel;
        public int DefaultDefence;
        public int MaxDefence;
        public int DefaultBugle;
        public int MaxBugle;
        public int DefaultCart;
        public int MaxCart;
        public int MigrationTime;
        public int MigrationCart;
        public int MigrationPoint;
        public int NeedScanPoint;
        public int ScanTime;
        public int PlunderTime;
        public int MaxPlunder;
        public int BuglePoint1;
        public int BuglePoint10;
        public int DefencePoint10;
        public int DefencePoint150;
        public int CartPoint10;
        public int CartPoint30;
        public float ColonyPointPN;
        public int InitExplosiveCount;
        public int MaxEExplosiveID1;
        public float MedalDropPN;
        public float ColonySoldierPN;
    }
}
