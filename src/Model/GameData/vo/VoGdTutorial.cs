/*
 * Holds one tutorial row: an idx, a step number, a msg string and an ani string.
 */
namespace Model.GameData.vo {
    public class VoGdTutorial {
        public int idx;
        public int step;
        public string msg;
        public string ani;

        public VoGdTutorial() {
        }
    }
}
