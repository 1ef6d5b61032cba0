/*
 * Holds the user's summer-event state: current city, plunder, move and scan times, buff levels,
 * attack count and four skill flags. SetEventUser fills all of it at once and resolves the city id
 * through GameDataManager. The single setters then change one value at a time. Buffs are stored as
 * levels, and the getters scale them by 5.
 */
namespace Model.UserData.vo
{
    using Model.GameData.vo;
    using UnityEngine;

    public class VoUdSummerEventUser
    {
        private VoGdSummerEventCity city;
        private int PlunderTime;
        private int MoveTime;
        private int ScanTime;
        private int AttackBuff;
        private int DefenceBuff;
        private int AttackCount;
        private bool[] HaveSkill;

        public VoUdSummerEventUser()
        {
            this.city = null;
            // Four flags, so skill indices must be 0 to 3; any other index in SetEnableSkill,
            // DeleteSkill, GetEnableSkill or SetEventUser throws IndexOutOfRangeException.
            this.HaveSkill = new bool[] { false, false, false, false };
            for (int i = 0; i < this.HaveSkill.Length; i++)
            {
                this.HaveSkill[i] = false;
            }
        }

        public void DeleteSkill(int skillid)
        {
            this.HaveSkill[skillid] = false;
        }

        public int GetAttackBuff()
        {
            // Stored level times 5, e.g. a buff level of 3 reads as 15.
            return (this.AttackBuff * 5);
        }

        public int GetAttackCount()
        {
            return this.AttackCount;
        }

        public int GetCityid()
        {
            // city is null until SetEventUser has run, so calling this before then throws
            // NullReferenceException.
            return this.city.idx;
        }

        public int GetDefenceBuff()
        {
            return (this.DefenceBuff * 5);
        }

        public bool GetEnableSkill(int index)
        {
            return this.HaveSkill[index];
        }

        public int GetMoveTime()
        {
            return this.MoveTime;
        }

        public int GetPlunderTime()
        {
            return this.PlunderTime;
        }

        public int GetScanTime()
        {
            return this.ScanTime;
        }

        public void SetAttackBuff(int buff)
        {
            this.AttackBuff = buff;
        }

        public void SetAttackCount(int count)
        {
            this.AttackCount = count;
        }

        public void SetDefenceBuff(int buff)
        {
            this.DefenceBuff = buff;
        }

        public void SetEnableSkill(int index)
        {
            this.HaveSkill[index] = true;
        }

        public void SetEventUser(int ecityid, int plundertime, int movetime, int attackbuff, int defencebuff, int attackcount, int[] listskillid, int scantime)
        {
            this.city = GameDataManager.GetInstance().GetSummerEventCity(ecityid);
            this.PlunderTime = plundertime;
            this.MoveTime = movetime;
            this.AttackBuff = attackbuff;
            this.DefenceBuff = defencebuff;
            this.AttackCount = attackcount;
            this.ScanTime = scantime;
            // Only sets flags for the listed ids; flags already true from earlier calls stay true,
            // since nothing here clears them.
            for (int i = 0; i < listskillid.Length; i++)
            {
                int index = listskillid[i];
                Debug.Log("Have Skill ID: " + index);
                this.HaveSkill[index] = true;
            }
        }

        public void SetMoveTime(int time)
        {
            this.MoveTime = time;
        }

        public void SetPlunderTime(int plundertime)
        {
            this.PlunderTime = plundertime;
        }

        public void SetScanTime(int time)
        {
            this.ScanTime = time;
        }
    }
}
