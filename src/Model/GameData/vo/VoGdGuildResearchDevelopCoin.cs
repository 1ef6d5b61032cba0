/*
 * One row per Level with ten int fields, Research1 to Research10. They are separate fields rather
 * than an array, and numbering starts at 1.
 */
namespace Model.GameData.vo
{
    public class VoGdGuildResearchDevelopCoin
    {
        public int idx;
        public int Level;
        public int Research1;
        public int Research2;
        public int Research3;
        public int Research4;
        public int Research5;
        public int Research6;
        public int Research7;
        public int Research8;
        public int Research9;
        public int Research10;
    }
}
