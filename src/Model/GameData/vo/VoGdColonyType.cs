/*
 * Colony type record with four int flags: IsAttack, IsMigration, IsScan and IsPlunder.
 */
namespace Model.GameData.vo
{
    public class VoGdColonyType
    {
        public int idx;
        public string Name;
        public int IsAttack;
        public int IsMigration;
        public int IsScan;
        public int IsPlunder;
    }
}
