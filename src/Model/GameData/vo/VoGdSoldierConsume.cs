/*
 * Holds one per-level food consumption row, in namespace Model.GameData.Vo with a capital V.
 */
namespace Model.GameData.Vo
{
    public class VoGdSoldierConsume
    {
        public int idx;
        public int Level;
        public float ComsumeFood;

        public VoGdSoldierConsume()
        {
            
        }
    }
}
