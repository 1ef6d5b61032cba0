/*
 * Keeps the player's normal, daily and senate quest state in three value objects created at
 * construction, and fills them from compact int arrays or single setters. Normal quests arrive as
 * signed ids whose sign marks completion. Daily quests arrive as a positional array of counts, and
 * the array position decides the quest id. The senate quest data is set field by field. Most other
 * methods pass straight through to the matching value object. ResetDailyData zeroes the per-day
 * counters when the day changes but keeps every entry.
 */
using UnityEngine;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdQuest : DaoUdBase
    {
        /// <summary>
        /// These three fields are public and assigned only in the constructor, so outside code may
        /// reach the value objects directly as well as through the wrapper methods.
        /// </summary>
        public VoUdQuest _quest;
        public VoUdDailyQuest _dailyQuest;
        public VoUdSenateQuest _senateQuest;

        public DaoUdQuest()
        {
            _quest = new VoUdQuest();
            _dailyQuest = new VoUdDailyQuest();
            _senateQuest = new VoUdSenateQuest();
        }

        /// <summary>
        /// Decodes a signed id list: a negative value is a completed quest stored under its
        /// absolute id, a positive value is an open quest, and zero is skipped. Example: [5, -7, 0]
        /// adds quest 5 as not complete and quest 7 as complete.
        /// </summary>
        public void AddNormalQuest(int[] listarray)
        {
            foreach (int eQuestId in listarray)
            {
                // Mathf.Abs turns -7 back into 7, so the same quest id is used whatever its
                // completion state.
                if (eQuestId < 0)
                    AddNormalQuest(Mathf.Abs(eQuestId), true);	//퀘스트 완료
                else if (eQuestId > 0)
                    AddNormalQuest(eQuestId, false);
            }
        }

        /// <summary>
        /// Forwards to VoUdQuest.AddQuest; whether a repeated id replaces or duplicates an entry is
        /// decided there.
        /// </summary>
        public void AddNormalQuest(int equestid, bool iscomplete)
        {
            _quest.AddQuest(equestid, iscomplete);
        }

        public VoUdQuestObject GetQuest(int equestid)
        {
            return _quest.GetQuest(equestid);
        }

        // 일일 퀘스트
        public void AddDailyQuest(int[] listarray)
        {
            // -1 완료한 퀘스트는 제외
            for (int i = 0; i < listarray.Length; i++)
            {
                // Only -1 is skipped; a count of 0 or any other negative value is still stored.
                if (listarray[i] == -1)
                    continue;

                // Positions 0–4 map to 113–117, 5–10 to 150–155, 11–27 to 131–147, 28–31 to
                // 157–160 and 32–35 to 163–166. There is no default case, so positions above 65
                // are silently ignored.
                switch (i)
                {
                    case 0: AddDailyQuest(113, listarray[i]); break;        // 113
                    case 1: AddDailyQuest(114, listarray[i]); break;        // 114
                    case 2: AddDailyQuest(115, listarray[i]); break;        // 115
                    case 3: AddDailyQuest(116, listarray[i]); break;        // 116
                    case 4: AddDailyQuest(117, listarray[i]); break;        // 117

                    case 5: AddDailyQuest(150, listarray[i]); break;        // 150
                    case 6: AddDailyQuest(151, listarray[i]); break;        // 151
                    case 7: AddDailyQuest(152, listarray[i]); break;        // 152
                    case 8: AddDailyQuest(153, listarray[i]); break;        // 153
                    case 9: AddDailyQuest(154, listarray[i]); break;        // 154
                    case 10: AddDailyQuest(155, listarray[i]); break;        // 155

                    case 11: AddDailyQuest(131, listarray[i]); break;        // 131
                    case 12: AddDailyQuest(132, listarray[i]); break;        // 132
                    case 13: AddDailyQuest(133, listarray[i]); break;        // 133
                    case 14: AddDailyQuest(134, listarray[i]); break;        // 134
                    case 15: AddDailyQuest(135, listarray[i]); break;        // 135

                    case 16: AddDailyQuest(136, listarray[i]); break;        // 136
                    case 17: AddDailyQuest(137, listarray[i]); break;        // 137
                    case 18: AddDailyQuest(138, listarray[i]); break;        // 138
                    case 19: AddDailyQuest(139, listarray[i]); break;        // 139
                    case 20: AddDailyQuest(140, listarray[i]); break;        // 140

                    case 21: AddDailyQuest(141, listarray[i]); break;        // 141
                    case 22: AddDailyQuest(142, listarray[i]); break;        // 142
                    case 23: AddDailyQuest(143, listarray[i]); break;        // 143
                    case 24: AddDailyQuest(144, listarray[i]); break;        // 144
                    case 25: AddDailyQuest(145, listarray[i]); break;        // 145
                    case 26: AddDailyQuest(146, listarray[i]); break;        // 146
                    case 27: AddDailyQuest(147, listarray[i]); break;        // 147

                    case 28: AddDailyQuest(157, listarray[i]); break;        // 157
                    case 29: AddDailyQuest(158, listarray[i]); break;        // 158
                    case 30: AddDailyQuest(159, listarray[i]); break;        // 159
                    case 31: AddDailyQuest(160, listarray[i]); break;        // 160

                    case 32: AddDailyQuest(163, listarray[i]); break;        // 163
                    case 33: AddDailyQuest(164, listarray[i]); break;        // 164
                    case 34: AddDailyQuest(165, listarray[i]); break;        // 165
                    case 35: AddDailyQuest(166, listarray[i]); break;        // 166

                    // Positions 36–65 map to ids 167–196, one higher each step, and are stored
                    // only while Config.Login_Event is true. Otherwise the element is dropped even
                    // when it is not -1.
                    case 36:
                        // Config.Login_Event is read again for each element, so it is checked at
                        // the moment this array is parsed.
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(167, listarray[i]);        // 167
                        }
                        break;

                    case 37:
                        if (Config.Login_Event)
                        {
                           AddDailyQuest(168, listarray[i]);        // 168
                        }
                        break;

                    case 38:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(169, listarray[i]);        // 169
                        }
                        break;

                    case 39:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(170, listarray[i]);        // 170
                        }
                        break;

                    case 40:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(171, listarray[i]);        // 171
                        }
                        break;

                    case 41:

                        if (Config.Login_Event)
                        {
                            AddDailyQuest(172, listarray[i]);        // 172
                        }
                        break;

                    case 42:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(173, listarray[i]);        // 173
                        }
                        break;

                    case 43:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(174, listarray[i]);        // 174
                        }
                        break;

                     case 44:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(175, listarray[i]);        // 175
                        }
                        break;

                     case 45:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(176, listarray[i]);        // 176
                        }
                        break;

                     case 46:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(177, listarray[i]);        // 177
                        }
                        break;

                     case 47:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(178, listarray[i]);        // 178
                        }
                        break;

                     case 48:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(179, listarray[i]);        // 179
                        }
                        break;

                     case 49:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(180, listarray[i]);        // 180
                        }
                        break;

                     case 50:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(181, listarray[i]);        // 181
                        }
                        break;

                     case 51:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(182, listarray[i]);        // 182
                        }
                        break;

                     case 52:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(183, listarray[i]);        // 183
                        }
                        break;

                     case 53:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(184, listarray[i]);        // 184
                        }
                        break;

                     case 54:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(185, listarray[i]);        // 185
                        }
                        break;

                     case 55:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(186, listarray[i]);        // 186
                        }
                        break;

                     case 56:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(187, listarray[i]);        // 187
                        }
                        break;

                     case 57:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(188, listarray[i]);        // 188
                        }
                        break;

                     case 58:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(189, listarray[i]);        // 189
                        }
                        break;

                     case 59:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(190, listarray[i]);        // 190
                        }
                        break;

                     case 60:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(191, listarray[i]);        // 191
                        }
                        break;

                     case 61:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(192, listarray[i]);        // 192
                        }
                        break;

                     case 62:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(193, listarray[i]);        // 193
                        }
                        break;

                     case 63:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(194, listarray[i]);        // 194
                        }
                        break;

                    case 64:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(195, listarray[i]);        // 195
                        }
                        break;

                     case 65:
                        if (Config.Login_Event)
                        {
                            AddDailyQuest(196, listarray[i]);        // 196
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Single-entry form that the positional parser calls. It can also be used directly with an
        /// explicit quest id and count.
        /// </summary>
        public void AddDailyQuest(int equestid, int count)
        {
            _dailyQuest.AddDailyQuest(equestid, count);
        }

        /// <summary>
        /// Removes one daily quest entry by id; what happens for an id not present is decided
        /// inside VoUdDailyQuest.
        /// </summary>
        public void DeleteDailyQuest(int equestid)
        {
            _dailyQuest.DeleteDailyQuest(equestid);
        }

        public VoUdDailyQuestObjet GetDailyQuest(int equestid)
        {
            return _dailyQuest.GetDailyQuest(equestid);
        }

        /// <summary>
        /// Sets the senate quest count directly. ResetDailyData sets the same field back to 0 on a
        /// day change.
        /// </summary>
        public void SetSenateQuestDailyCount(int count)
        {
            _senateQuest.DailyCount = count;
        }

        /// <summary>
        /// The index set here is the only one GetSelectedSenateQuest will return data for.
        /// </summary>
        public void SetSelectIndex(int index)
        {
            _senateQuest.SelectedQuestIndex = index;
        }

        public void SetMaxLevel(int val)
        {
            _senateQuest.MaxLevel = val;
        }

        /// <summary>
        /// Delegates to the value object; the wrapper itself holds no count.
        /// </summary>
        public void InitSenateQuestClearCount()
        {
            _senateQuest.InitSenateQuestClearCount();
        }

        public void AddSenateQuest(VoUdSenateQuestObject obj)
        {
            _senateQuest.AddSenateQuest(obj);
        }

        public  void AllClearSenateQuest()
        {
            _senateQuest.AllClearSenateQuest();
        }

        /// <summary>
        /// Returns null unless index equals the stored SelectedQuestIndex, so asking for any other
        /// index gives null even if such a quest exists. Example: with the selection at 2,
        /// GetSelectedSenateQuest(1) is null and GetSelectedSenateQuest(2) looks up quest 2.
        /// </summary>
        public VoUdSenateQuestObject GetSelectedSenateQuest(int index)
        {
            if (_senateQuest.SelectedQuestIndex != index)
                return null;

            return _senateQuest.GetSenateQuest(index);

        }

        /// <summary>
        /// 날짜가 바귀었을 때 리셋
        /// </summary>
        public void ResetDailyData()
        {
            // The null checks let this run safely only in the sense that a missing value object is
            // skipped rather than dereferenced.
            if (_senateQuest != null)
                _senateQuest.DailyCount = 0;

            if (_dailyQuest != null)
            {
                // Changing a field on each element does not change the list itself, so changing
                // obj.count inside foreach is allowed.
                foreach (VoUdDailyQuestObjet obj in _dailyQuest.ListQuest)
                {
                    obj.count = 0;
                }
            }
        }
    }
}
