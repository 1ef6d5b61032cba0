/*
 * Keeps the user's senate quest entries with a daily count, selected index and max level. Entries
 * are looked up by their own Index field, not by list position. AllClearSenateQuest empties the
 * list, while InitSenateQuestClearCount keeps the entries and zeroes each one's clear count.
 */
namespace Model.UserData.vo
{
    using System;
    using System.Collections.Generic;

    public class VoUdSenateQuest
    {
        public int DailyCount;
        public int SelectedQuestIndex = 0;
        public int MaxLevel = 0;

        public List<VoUdSenateQuestObject> _senateList = new List<VoUdSenateQuestObject>();

        public void AddSenateQuest(VoUdSenateQuestObject obj)
        {
            this._senateList.Add(obj);
        }

        public void AllClearSenateQuest()
        {
            for (int i = this._senateList.Count - 1; i >= 0; i--)
            {
                this._senateList.RemoveAt(i);
            }
            this._senateList.Clear();
        }

        /// <summary>
        /// Linear scan that returns the first entry whose Index matches, or null if none does, so
        /// any later entry with the same Index is never returned.
        /// </summary>
        public VoUdSenateQuestObject GetSenateQuest(int index)
        {
            foreach (VoUdSenateQuestObject obj2 in this._senateList)
            {
                if (obj2.Index == index)
                {
                    return obj2;
                }
            }
            return null;
        }

        public void InitSenateQuestClearCount()
        {
            foreach (VoUdSenateQuestObject obj2 in this._senateList)
            {
                obj2.ClearCount = 0;
            }
        }
    }
}
