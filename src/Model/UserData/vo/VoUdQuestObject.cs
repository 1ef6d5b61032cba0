/*
 * Pairs one quest definition from game data with the user's flag saying whether that quest is
 * complete.
 */
namespace Model.UserData.vo
{
    using Model.GameData.vo;

    public class VoUdQuestObject
    {
        public VoGdQuest eobj;
        public bool IsComplete;

        public VoUdQuestObject(VoGdQuest _eobj, bool _IsComplete)
        {
            this.eobj = _eobj;
            this.IsComplete = _IsComplete;
        }
    }
}
