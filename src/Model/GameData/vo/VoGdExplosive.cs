/*
 * Explosive record: four int effect values and two prices, Price1 and Price10. Public fields only.
 */
namespace Model.GameData.vo
{
    public class VoGdExplosive
    {
        public int idx;
        public string Name;
        public int AttackBuff;
        public int DefenceBuff;
        public int DecreaseDefence;
        public int IncreaseMigrationTime;
        public int IncreasePlunderTime;
        public int Price1;
        public int Price10;
    }
}
