/*
 * Holds the user's research levels and a daily count of research upgrades.
 */
namespace Model.UserData.vo
{
    using System.Collections.Generic;

    public class VoUdResearch
    {
        public List<int> ListResearchLevel;
        public int DayResearchUpgradeCount;

        public VoUdResearch()
        {
            this.ListResearchLevel = new List<int>();
            // Fills 0x16 (22) slots with level 0, so indices 0 to 21 exist before any values are
            // set.
            for (int i = 0; i < 0x16; i++)
            {
                this.ListResearchLevel.Add(0);
            }
        }
    }
}
