/*
 * Keeps the farms and mines the client has loaded, together with separate lightweight lists of the
 * ones the current player holds. Each of those entries carries only a resource product id and a
 * page index. Incoming farm and mine records go through AddFarm/AddMine, which update an existing
 * record matched by owner id or else append a new one. Only the update path checks whether the
 * record belongs to the current player and then adds it to the own list. Own lists can also be
 * filled in bulk from SmartFoxServer arrays, and entries are removed by resource product id. The
 * Init methods clear both the full and the own lists.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdResourceProduct : DaoUdBase
    {
        /// <summary>
        /// Full farm and mine records, looked up by OwnerFarmID/OwnerMineID and filtered by
        /// PageIndex.
        /// </summary>
        private List<VoUdFarm> _farmList;
        private List<VoUdMine> _mineList;

        //---------------------------------------------------
        // 내가 독점한 농장, 광산만 인덱스 목록으로 관리한다.
        //---------------------------------------------------
        private List<VoUdFarm> OwnFarmList;
        /// <summary>
        /// Entries here are new VoUdFarm/VoUdMine objects that set only EResourceProductID and
        /// PageIndex, not references to records in the full lists.
        /// </summary>
        private List<VoUdMine> OwnMineList;

        public DaoUdResourceProduct()
        {
            _farmList = new List<VoUdFarm>();
            _mineList = new List<VoUdMine>();

            OwnFarmList = new List<VoUdFarm>();
            OwnMineList = new List<VoUdMine>();
        }

        /// <summary>
        /// Returns the live list, so changes by the caller also change this object.
        /// </summary>
        public List<VoUdFarm> GetFarmList()
        {
            return _farmList;
        }
        /// <summary>
        /// Builds a new list on every call, holding the farms whose PageIndex equals pageNo; an
        /// unknown page gives an empty list.
        /// </summary>
        public List<VoUdFarm> GetFarmList(int pageNo)
        {
            List<VoUdFarm> arr = new List<VoUdFarm>();

            foreach (VoUdFarm farm in _farmList)
            {
                if (farm.PageIndex == pageNo)
                    arr.Add(farm);
            }

            return arr;
        }

        /// <summary>
        /// Returns the first farm whose OwnerFarmID equals idx, or null if none matches.
        /// </summary>
        public VoUdFarm GetFarm(double idx)
        {
            foreach (VoUdFarm farm in _farmList)
            {
                if (farm.OwnerFarmID == idx)
                {
                    return farm;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks backward so RemoveAt does not shift entries still to be checked. Every own-farm
        /// entry with this resource product id is removed, not just the first.
        /// </summary>
        public void RobbedFarm(int eresourceproductid)
        {
            for (int i = OwnFarmList.Count - 1; 0 <= i; i--)
            {
                if (OwnFarmList[i].EResourceProductID == eresourceproductid)
                {
                    OwnFarmList.RemoveAt(i);
                }
            }
        }

        #region 광산

        public List<VoUdMine> GetMineList()
        {
            return _mineList;
        }

        /// <summary>
        /// Returns the first mine whose OwnerMineID equals idx, or null if none matches.
        /// </summary>
        public VoUdMine GetMine(double idx)
        {
            foreach (VoUdMine mine in _mineList)
            {
                if (mine.OwnerMineID == idx)
                {
                    return mine;
                }
            }

            return null;
        }

        public List<VoUdMine> GetMineList(int pageNo)
        {
            List<VoUdMine> arr = new List<VoUdMine>();

            foreach (VoUdMine mine in _mineList)
            {
                if (mine.PageIndex == pageNo)
                    arr.Add(mine);
            }

            return arr;
        }

        /// <summary>
        /// Same backward removal as RobbedFarm, for mines.
        /// </summary>
        public void RobbedMine(int eresourceproductid)
        {
            for (int i = OwnMineList.Count - 1; 0 <= i; i--)
            {
                if (OwnMineList[i].EResourceProductID == eresourceproductid)
                {
                    OwnMineList.RemoveAt(i);
                }
            }
        }

        #endregion



        /// <summary>
        /// A null record is ignored. A record matching an existing OwnerFarmID updates that entry
        /// through SetFarm and is not appended again. An unmatched record is appended as is, and no
        /// own-list check runs on that path.
        /// </summary>
        public void AddFarm(VoUdFarm obj)
        {
            if (obj == null)
                return;

            foreach (VoUdFarm item in _farmList)
            {
                if (item.OwnerFarmID == obj.OwnerFarmID)
                {
                    item.SetFarm(obj);

                    // 본인 정보이면서 목록에 없으면
                    if (item.OwnerPlayerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID()
                        && CheckIsExistFarmResProductID(obj.EResourceProductID) == false)
                    {
                        AddOwnFarmList(obj.EResourceProductID, obj.PageIndex);
                    }
                    // Returning here keeps the matched record from also being appended.
                    return;
                }
            }

            _farmList.Add(obj);
            
        }

        /// <summary>
        /// Linear scan of the own-mine list by resource product id.
        /// </summary>
        public bool CheckIsExistMineResProductID(int erpid)
        {
            foreach (VoUdMine voUdMine in OwnMineList)
            {
                if (voUdMine.EResourceProductID == erpid)
                    return true;
            }

            return false;
        }


        public bool CheckIsExistFarmResProductID(int erpid)
        {
            foreach (VoUdFarm voUdFarm in OwnFarmList)
            {
                if (voUdFarm.EResourceProductID == erpid)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Mirrors AddFarm for mines: a match by OwnerMineID updates in place and may add an own
        /// entry, and an unmatched record is appended.
        /// </summary>
        public void AddMine(VoUdMine obj)
        {
            if (obj == null)
                return;

            foreach (VoUdMine item in _mineList)
            {
                if (item.OwnerMineID == obj.OwnerMineID)
                {
                    item.SetMine(obj);
                    
                    // 본인 정보이면서 목록에 없으면
                    if (item.OwnerPlayerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID() &&
                        CheckIsExistMineResProductID(obj.EResourceProductID) == false)
                    {
                        AddOwnMineList(obj.EResourceProductID, obj.PageIndex);
                    }

                    return;
                }
            }

            _mineList.Add(obj);
        }

        public List<VoUdFarm> GetOwnFarmList()
        {
            return OwnFarmList;
        }

        public List<VoUdMine> GetOwnMineList()
        {
            return OwnMineList;
        }

        /// <summary>
        /// Appends one own-farm entry per array element, reading the resource product id from key
        /// "F2" and the page index from "F3". The list is not cleared first, so repeated calls add
        /// more entries unless InitOwnFarmList runs before.
        /// </summary>
        public void SetOwnFarmList(ISFSArray farmary)
        {
            if (farmary == null)
                return;

            for (int i = 0; i < farmary.Size(); i++)
            {
                ISFSObject obj = farmary.GetSFSObject(i);
                VoUdFarm objFarm = new VoUdFarm();
                objFarm.EResourceProductID = obj.GetInt("F2");
                objFarm.PageIndex = obj.GetInt("F3");
                OwnFarmList.Add(objFarm);
            }
        }

        /// <summary>
        /// Same as SetOwnFarmList for mines, with keys "M2" and "M3".
        /// </summary>
        public void SetOwnMineList(ISFSArray mineary)
        {
            if (mineary == null)
                return;

            for (int i = 0; i < mineary.Size(); i++)
            {
                ISFSObject obj = mineary.GetSFSObject(i);
                VoUdMine objMine = new VoUdMine();
                objMine.EResourceProductID = obj.GetInt("M2");
                objMine.PageIndex = obj.GetInt("M3");
                OwnMineList.Add(objMine);
            }
        }

        /// <summary>
        /// Despite the name, this clears both the full farm list and the own-farm list.
        /// </summary>
        public void InitOwnFarmList()
        {
            if (_farmList != null)
                _farmList.Clear();

            if (OwnFarmList != null)
                OwnFarmList.Clear();
        }

        public void InitOwnMineList()
        {
            if (_mineList != null)
                _mineList.Clear();

            if (OwnMineList != null)
                OwnMineList.Clear();
        }

        /// <summary>
        /// Adds without checking for an existing entry; AddFarm checks with
        /// CheckIsExistFarmResProductID before calling this.
        /// </summary>
        public void AddOwnFarmList(int eresourceProductID, int pageindex)
        {
            VoUdFarm obj = new VoUdFarm();
            obj.EResourceProductID = eresourceProductID;
            obj.PageIndex = pageindex;
            OwnFarmList.Add(obj);
        }

        public void AddOwnMineList(int eresourceProductID, int pageindex)
        {
            VoUdMine obj = new VoUdMine();
            obj.EResourceProductID = eresourceProductID;
            obj.PageIndex = pageindex;
            OwnMineList.Add(obj);
        }

        /// <summary>
        /// Removes every own-farm entry with the id, walking backward so removals do not skip
        /// entries.
        /// </summary>
        public void DeleteOwnFarmList(int eresourceProductID)
        {
            for (int i = OwnFarmList.Count - 1; 0 <= i; i--)
            {
                if (OwnFarmList[i].EResourceProductID == eresourceProductID)
                {
                    OwnFarmList.RemoveAt(i);
                }
            }
        }

        public void DeleteOwnMineList(int eresourceProductID)
        {
            for (int i = OwnMineList.Count - 1; 0 <= i; i--)
            {
                if (OwnMineList[i].EResourceProductID == eresourceProductID)
                {
                    OwnMineList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Sets the guild mark on every mine and farm owned by ownerplayerid, in both full lists;
        /// own-list entries carry no guild mark and are untouched.
        /// </summary>
        public void UpdateEGuildMarkID(double ownerplayerid, int eguildmarkid)
        {
            foreach (VoUdMine item in _mineList)
            {
                if (item.OwnerPlayerID == ownerplayerid)
                {
                    item.EGuildMarkID = eguildmarkid;
                }
            }

            foreach (VoUdFarm item in _farmList)
            {
                if (item.OwnerPlayerID == ownerplayerid)
                {
                    item.EGuildMarkID = eguildmarkid;
                }
            }
        }
    }
}
