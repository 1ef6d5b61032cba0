/*
 * Stores research levels in a VoUdResearch and reads and writes them by a research index that
 * starts at 1 and is shifted to a 0-based list position. The daily upgrade count is also stored
 * here.
 */
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdResearch : DaoUdBase
    {
        private VoUdResearch _research;


        public DaoUdResearch()
        {
            _research = new VoUdResearch();
        }

        public VoUdResearch Research
        {
            get { return _research; }
            set { _research = value; }
        }

        //개발 인덱는 1부터 시작 
        public void SetResearchLevel(int index, int level)
        {
            if (Research.ListResearchLevel == null)
                return;

            Research.ListResearchLevel[index - 1] = level;
        }

        public int GetResearchLevel(int idx)
        {
            // Only 1 to 22 are accepted; anything else returns -1 without touching the list.
            // Example: idx 1 reads element 0, and idx 23 returns -1.
            if (idx < 1 || 22 < idx)
                return -1;

            return Research.ListResearchLevel[idx - 1];
        }

        public void SetUpgradeCount(int count)
        {
            Research.DayResearchUpgradeCount = count;
        }    

        public int GetUpgradeCount()
        {
            return Research.DayResearchUpgradeCount;
        }
    }
}
