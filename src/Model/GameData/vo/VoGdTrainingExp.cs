/*
 * Holds one per-level training experience row of three DefaultExp and AddExp pairs, where fields
 * with the same suffix belong together.
 */
namespace Model.GameData.vo
{
    public class VoGdTrainingExp
    {
        public int idx;
        public int Level;
        public int DefaultExp;
        public int AddExp;
        public int DefaultExp2;
        public int AddExp2;
        public int DefaultExp3;
        public int AddExp3;

        public VoGdTrainingExp()
        {
            
        }
    }
}
