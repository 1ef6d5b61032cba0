/*
 * Keeps an in-memory list of waiting-time records keyed by owner id. Adding a record whose id is
 * already present updates that record in place instead of appending a duplicate. Callers can
 * filter or count by type id, look up or delete by owner id, or zero one record's remaining time.
 */
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao {
    public class DaoUdWaittingTime : DaoUdBase {
        /// <summary>
        /// Owner ids are compared with exact equality, and AddWaittingTime keeps one entry per id
        /// as long as every addition goes through it.
        /// </summary>
        private List<VoUdWaittingTime> _listwaittingtime;

        public DaoUdWaittingTime() {
            _listwaittingtime = new List<VoUdWaittingTime>();
        } // end of constructor.

        /// <summary>
        /// Returns the live list, not a copy, so a caller that modifies it changes this store.
        /// </summary>
        public List<VoUdWaittingTime> GetAllWaittingTimeList() {
            return _listwaittingtime;
        } // end of method.

        /// <summary>
        /// Upsert: the first entry with the same owner id takes obj's data through
        /// SetOwnerWaittingTime and obj itself is not stored; otherwise obj is appended.
        /// </summary>
        public void AddWaittingTime(VoUdWaittingTime obj) {
            List<VoUdWaittingTime> lists = GetAllWaittingTimeList();

            foreach (VoUdWaittingTime vwaittingtime in lists) {
                if (vwaittingtime.OwnerWaittingTimeID == obj.OwnerWaittingTimeID) {
                    vwaittingtime.SetOwnerWaittingTime(obj);
                    return;
                } // end if 
            } // end foreach.
            _listwaittingtime.Add(obj);
        } // end of method.

        public List<VoUdWaittingTime> GetWaittingTimeList( int ewaittingtimetype) {
            // A fresh list, so a caller that edits the result leaves the store unchanged; an
            // unknown type id gives an empty list.
            List<VoUdWaittingTime> templeList = new List<VoUdWaittingTime>();
            foreach (VoUdWaittingTime vWaittingTime in _listwaittingtime) {
                if (vWaittingTime.EWaittingTimeTypeID == ewaittingtimetype) {
                    templeList.Add(vWaittingTime);
                } // end if.
            } // end foreach.
            return templeList;
        } // end of method. 

        public int GetWaittingTimeCount(int ewaittingtimetype) {
            int count = 0;
            foreach (VoUdWaittingTime vWaittingTime in _listwaittingtime) {
                if (vWaittingTime.EWaittingTimeTypeID == ewaittingtimetype) {
                    count++;
                } // end if.
            } // end foreach.
            return count;
        } // end of method.

        public VoUdWaittingTime GetWaittingTimeData(double idx) {
            foreach (VoUdWaittingTime vWaittingTime in _listwaittingtime) {
                if (vWaittingTime.OwnerWaittingTimeID == idx) {
                    return vWaittingTime;
                }
            }
            return null;
        }

        public void DeleteWaittingTimeData(double ownerwaittingtimeid) {
            // Walks from the end so each removal only shifts indices already visited; every entry
            // with the id is removed.
            for (int i = _listwaittingtime.Count - 1; i >= 0; i--) {
                VoUdWaittingTime vWaittingTime = _listwaittingtime[i];
                if (vWaittingTime.OwnerWaittingTimeID == ownerwaittingtimeid) {
                    _listwaittingtime.Remove(vWaittingTime);
                }
            }

        } // end of mehtod.

        public void InitRemainTime(double ownerwaittingtimeid) {
            // Looks the record up through the UserDataManager singleton's WaittingTime store
            // rather than this instance's list; a missing id is a no-op.
            VoUdWaittingTime lPWaittingTime = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeData(ownerwaittingtimeid);
            if (lPWaittingTime == null)
                return;
            lPWaittingTime.RemainTime = 0;
        }

    } // end of class
} // end of namespace
