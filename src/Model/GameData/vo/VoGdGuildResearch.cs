/*
 * Guild research record with float ResearchPN and DefaultPN and a required guild level.
 */
namespace Model.GameData.vo
{
    public class VoGdGuildResearch
    {
        public int idx;
        public string Name;
        public float ResearchPN;
        public int NeedGuildLevel;
        public float DefaultPN;
        public string Description;
    }
}
