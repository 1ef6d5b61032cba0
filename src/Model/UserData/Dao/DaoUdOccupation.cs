/*
 * Tracks occupation data: the player's own record, plus a list of other players' records and a
 * last-page value. Records are matched by OwnerPlayerID. Updates copy into existing objects
 * through SetOccupation, so references already given out stay current. SetPlayerOccupation
 * refreshes both the player's record and any copy of it in the list.
 */
using System.Collections.Generic;
using Model.UserData.vo;


namespace Model.UserData.Dao
{
    public class DaoUdOccupation
    {
        private Model.UserData.vo.VoUdOccupation _plaeryOccupation;
        private List<Model.UserData.vo.VoUdOccupation> _listOccupation;

        /// <summary>
        /// Starts at 1 and is only stored and returned in this class.
        /// </summary>
        private int LastPage;

        public DaoUdOccupation()
        {
            _plaeryOccupation = new VoUdOccupation();
            _listOccupation = new List<Model.UserData.vo.VoUdOccupation>();
            LastPage = 1;
        }

        public void AddPlayerOccupation(Model.UserData.vo.VoUdOccupation obj)
        {
            // Replaces the reference outright, unlike SetPlayerOccupation, which copies into the
            // existing object.
            _plaeryOccupation = obj;
        }

        public VoUdOccupation GetPlayerOccupation()
        {
            return _plaeryOccupation;
        }

        public VoUdOccupation GetUserOccupation(double ownerplayerid)
        {
            foreach (Model.UserData.vo.VoUdOccupation item in _listOccupation)
            {
                if (item.OwnerPlayerID == ownerplayerid)
                {
                    return item;
                }
            }
            return null;
        }

        public void SetPlayerOccupation(VoUdOccupation obj)
        {
            if (_plaeryOccupation == null)
            {
                // With no record yet, the given object itself becomes the player's record.
                _plaeryOccupation = obj;
            }
            else
            {
                _plaeryOccupation.SetOccupation(obj);
            }

            // Keeps any list entry for the same player in step with the player's record; every
            // matching entry is updated.
            foreach (Model.UserData.vo.VoUdOccupation item in _listOccupation)
            {
                if (item.OwnerPlayerID == obj.OwnerPlayerID)
                {
                    item.SetOccupation(obj);
                }
            }
        }

        public void AddOccupation(Model.UserData.vo.VoUdOccupation obj)
        {
            if (obj == null)
            {
                return;
            }

            // Upsert by OwnerPlayerID: the first matching entry is refreshed and the method
            // returns, and otherwise obj is appended at the end.
            foreach (Model.UserData.vo.VoUdOccupation item in _listOccupation)
            {
                if (item.OwnerPlayerID == obj.OwnerPlayerID)
                {
                    item.SetOccupation(obj);
                    return;
                }
            }

            _listOccupation.Add(obj);
        }

        public List<Model.UserData.vo.VoUdOccupation> GetOccupationList()
        {
            return _listOccupation;
        }

        public void ClearOccupationList()
        {
            for (int i = _listOccupation.Count - 1; 0 <= i; i--)
            {
                _listOccupation.RemoveAt(i);
            }

            _listOccupation.Clear();
        }

        public void SetLastPage(int val)
        {
            LastPage = val;
        }

        public void DeleteLiegePlayer(double ownerplayerid)
        {
            // Without a player record there is nothing to remove from, so the call is ignored.
            if (_plaeryOccupation == null)
            {
                return;
            }
            else
            {
                _plaeryOccupation.DeleteLiege(ownerplayerid);
            }
        }

        public void DeleteLordPlayer(double ownerplayerid)
        {
            if (_plaeryOccupation == null)
            {
                return;
            }
            else
            {
                _plaeryOccupation.DeleteLord(ownerplayerid);
            }
        }

        public int GetLastPage()
        {
            return LastPage;
        }

        public void ClearPlayerOccupation()
        {
            // Calls the parameterless overloads on the player's record, which must not be null
            // here because it is dereferenced directly.
            _plaeryOccupation.DeleteLord();
            _plaeryOccupation.DeleteLiege();
        }
    }
}
