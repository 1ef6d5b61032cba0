/*
 * Holds the summer event state: one VoUdSummerEventCity per city listed in game data, an optional
 * event player, and the bonus city ids. City arrays from outside are applied by position onto the
 * city list. Most player getters and setters pass through to EventPlayer. EventPlayer stays null
 * until SetEventUser runs, and most of those pass-through methods use it without a null check.
 */
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;
using Model.GameData;

namespace Model.UserData.Dao
{
    public class DaoUdSummerEvent : DaoUdBase
    {
        /// <summary>
        /// Position i holds the city built from game-data city i + 1, because the constructor loads
        /// ids from 1 up to the size.
        /// </summary>
        private List<VoUdSummerEventCity> ListCity;
        /// <summary>
        /// Null until SetEventUser and again after DeleteEventUser.
        /// </summary>
        private VoUdSummerEventUser EventPlayer;
        /// <summary>
        /// Starts as two entries of -1. SetBounsCityID swaps in the caller's array, so length and
        /// contents afterwards are whatever was passed.
        /// </summary>
        private int[] EBounsCityID;
        public DaoUdSummerEvent()
        {
            // Reads the city count once; cities added to game data later are not picked up by an
            // existing instance.
            int size = GameDataManager.GetInstance().GetSummerEventCitySize();
            ListCity = new List<VoUdSummerEventCity>();
            for(int i = 1; i <= size; i++)
            {
                ListCity.Add(new VoUdSummerEventCity(GameDataManager.GetInstance().GetSummerEventCity(i)));
            }
            EventPlayer = null;
            EBounsCityID = new int[2];
            EBounsCityID[0] = -1;
            EBounsCityID[1] = -1;
        }

        public VoUdSummerEventUser GetEventUser()
        {
            return EventPlayer;
        }

        /// <summary>
        /// Creates the event player on first use and reuses it afterwards, so later calls overwrite
        /// the same object's fields.
        /// </summary>
        public void SetEventUser(int ecityid, int plundertime, int movetime, int attackbuff, int defencebuff, int attackcount, int[] listskillid, int scantime)
        {
            if(EventPlayer == null)
            {
                EventPlayer = new VoUdSummerEventUser();
            }
            EventPlayer.SetEventUser(ecityid, plundertime, movetime, attackbuff, defencebuff, attackcount, listskillid, scantime);
        }

        public void DeleteEventUser()
        {
            EventPlayer = null;
        }

        /// <summary>
        /// Applies listcity[i] to the city at position i. The array must not be longer than the
        /// city list; a shorter array leaves the remaining cities unchanged.
        /// </summary>
        public void SetEventCity(int[] listcity)
        {
            for(int i = 0; i < listcity.Length; i++)
            {
                ListCity[i].SetECountryTypeID(listcity[i]);
            }
        }

        public List<VoUdSummerEventCity> GetEventCity()
        {
            return ListCity;
        }

        /// <summary>
        /// Uses EventPlayer without a null check, so SetEventUser must have run first. The same
        /// holds for every setter and getter below that has no null check.
        /// </summary>
        public void DeleteSkill(int skillid)
        {
            EventPlayer.DeleteSkill(skillid);
        }

        /// <summary>
        /// Positional like SetEventCity: listusercount[i] becomes the user count of city position
        /// i.
        /// </summary>
        public void SetUserSize(int[] listusercount)
        {
            for(int i = 0; i < listusercount.Length; i++)
            {
                ListCity[i].SetUserCount(listusercount[i]);
            }
        }

        public void SetBounsCityID(int[] ecityid)
        {
            EBounsCityID = ecityid;
        }

        public int[] GetBounsCityID()
        {
            return EBounsCityID;
        }

        public void SetAttackCount(int count)
        {
            EventPlayer.SetAttackCount(count);
        }

        public int GetAttackCount()
        {
            return EventPlayer.GetAttackCount();
        }

        public void SetAttackBuff(int buff)
        {
            EventPlayer.SetAttackBuff(buff);
        }

        public int GetAttackBuff()
        {
            return EventPlayer.GetAttackBuff();
        }

        public void SetDefenceBuff(int buff)
        {
            EventPlayer.SetDefenceBuff(buff);
        }

        public int GetDefenceBuff()
        {
            return EventPlayer.GetDefenceBuff();
        }

        public void SetPlunderTime(int plundertime)
        {
            EventPlayer.SetPlunderTime(plundertime);
        }

        /// <summary>
        /// Returns -1 when there is no event player. GetMoveTime and GetScanTime below follow the
        /// same rule.
        /// </summary>
        public int GetPlunderTime()
        {
            if (EventPlayer == null)
                return -1;

            return EventPlayer.GetPlunderTime();
        }

        public bool GetEnableSkill(int index)
        {
            return EventPlayer.GetEnableSkill(index);
        }

        /// <summary>
        /// Despite its name, this sets the skill at index as enabled and returns nothing.
        /// </summary>
        public void GetSetEnableSkill(int index)
        {
            EventPlayer.SetEnableSkill(index);
        }

        public void SetMoveTime(int moveTime)
        {
            EventPlayer.SetMoveTime(moveTime);
        }

        public int GetMoveTime()
        {
            if (EventPlayer == null)
                return -1;

            return EventPlayer.GetMoveTime();
        }

        public void SetScanTime(int scanTime)
        {
            EventPlayer.SetScanTime(scanTime);
        }

        public int GetScanTime()
        {
            if (EventPlayer == null)
                return -1;

            return EventPlayer.GetScanTime();
        }
    }
}
