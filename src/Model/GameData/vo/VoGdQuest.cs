/*
 * Declares field-only rows for quest data: a quest row with text, ordering and group ids, a clear
 * target and reward amounts, plus small rows for clear types, quest settings, quest groups and a
 * single random value. None of these classes holds a reference to another. They link only through
 * int fields such as BeforeQuestID, EQuestGroupID and EQuestClearTypeID, and nothing here checks
 * that those ids match an existing row.
 */
using System;

namespace Model.GameData.vo
{
    public class VoGdQuest
    {
        public int idx;
        public String Name;
        public String Title;
        public String Desc;
        public int TutorialOrderId;
        public int EQuestTypeID;
        public int BeforeQuestID;
        public int EQuestGroupID;
        public int QuestDeffficulty;
        public int IsAction;
        public int EQuestClearTypeID;
        public int TargetID;
        public int TargetCount;
        /// <summary>
        /// Each reward amount is an int that reads as 0 when the row does not set it.
        /// </summary>
        public int Coin;
        public int ExploitPN;
        public int Food;
        public int Fame;
        public int MilitaryCommand;
        /// <summary>
        /// A quest carries one item grant: one type id, one item id and one count.
        /// </summary>
        public int EItemTypeID;
        public int EItemID;
        public int ItemCount;
        public int Point;
        public int Treasure;
        public int Offering;
        public int HighOffering;
        public int Cart;
        public int Bugle;
        public int Defence;
        public int ExpBook;
        public int VIPPoint;
        public int EHeroId;

        public VoGdQuest()
        {
            
        }
    }

    public class VoGdQuestClearType
    {
        public int idx;
        public int IsAction;

        public VoGdQuestClearType()
        {
           
        }
    }

    public class VoGdQuestConfig
    {
        public int idx;
        public int MaxSenateQuestCount;
        public int InitDeffficultyLevelInterval;
        public int DailyInitTime;
        public int SenateQuestTypeCount;

        public VoGdQuestConfig()
        {
            
        }
    }

    public class VoGdQuestGroup
    {
        public int idx;
        public String Name;

        public VoGdQuestGroup()
        {
            
        }
    }

    public class VoGdRandomTable
    {
        /// <summary>
        /// The only field in this row; unlike the other classes here, it has no idx.
        /// </summary>
        public int RndValue;

        public VoGdRandomTable()
        {
            
        }
    }
}
