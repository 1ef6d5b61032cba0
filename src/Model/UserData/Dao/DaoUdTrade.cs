/*
 * Tracks the player's trade building and its dealers: the trade data, a list of received dealers
 * kept unique by OwnerTradeStateID, and at most one sent dealer. SetTradeState derives a summary
 * state from these in a fixed order of checks, and InitTradeState sets it directly.
 * UpgradeBuildingLevel writes the new level and the send count from game data, and moves an
 * IMPOSSIBLE state to NORMAL.
 */
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData;

namespace Model.UserData.Dao
{
    public class DaoUdTrade : DaoUdBase
    {
        public enum UserTradeState
        {
            //>> 무역 건물 없음(Update(건물명)만 존재)
            IMPOSSIBLE = -1,            
            //>> 무역건물 있음(무역을 할 수 없음)
            NORMAL = 0,                 
            //>> 무역 보냄 있음(무역 보냄 정보 있음(Send와  Receiver(30분이상된 것만)))
            SEND   = 1,                 
            //>> 무역 받음 있음(무역 받음 정보 있음(Receiver(30분이상 안된 것만)))
            RECEIVED = 2,               
        }

        private VoUdTrade _trade;
        private List<VoUdTradeDealer> _listReceiveDealer;
        private VoUdTradeDealer _sendDealer;
        /// <summary>
        /// Not set in the constructor, so it starts as the enum default 0, which is NORMAL.
        /// </summary>
        private UserTradeState _tradeState;

        public DaoUdTrade()
        {
            _trade = new VoUdTrade();

            _listReceiveDealer = new List<VoUdTradeDealer>();
            _sendDealer = null;
        }

        public void SetTrade(VoUdTrade obj)
        {
            _trade.SetTrade(obj);
        }

        public void InitTradeState(UserTradeState state)
        {
            _tradeState = state;
        }

        /// <summary>
        /// Leaves the state unchanged when there is no trade data or the building level is 0 or
        /// below. Otherwise the first matching check wins: IMPOSSIBLE when the game-data
        /// TraderCount for the level exceeds SendCount, then SEND if a sent dealer exists, then
        /// RECEIVED if any dealer was received, else NORMAL.
        /// </summary>
        public void SetTradeState()
        {
            if (_trade == null)
                return;

            if (_trade.BuildingLevel <= 0)
                return;

            // 만약에 건설되어있지 않다면
            if (GameDataManager.GetInstance().GetTrade(_trade.BuildingLevel).TraderCount > _trade.SendCount)
            {
                _tradeState = UserTradeState.IMPOSSIBLE;
            }
            // 무역선을 파견
            else if (_sendDealer != null)
            {
                _tradeState = UserTradeState.SEND;
            }
            // 무역을 받음
            else if (0 < _listReceiveDealer.Count)
            {
                _tradeState = UserTradeState.RECEIVED;
            }
            else
            {
                _tradeState = UserTradeState.NORMAL;
            }
        }

        public UserTradeState GetTradeState()
        {
            return _tradeState;
        }

        public VoUdTrade GetTrade()
        {
            return _trade;
        }

        public void UpdateReceiveCount(int receivecount)
        {
            _trade.ReceiveCount = receivecount;
        }

        public void UpdateSendCount(int sendcount)
        {
            _trade.SendCount = sendcount;
        }

        public int GetSendCount()
        {
            return _trade.SendCount;
        }

        /// <summary>
        /// A dealer whose OwnerTradeStateID is already listed updates that entry through
        /// SetTradeDealer instead of being added again.
        /// </summary>
        public void AddReceiveDealer(VoUdTradeDealer obj)
        {
            foreach (VoUdTradeDealer item in _listReceiveDealer)
            {
                if (item.OwnerTradeStateID == obj.OwnerTradeStateID)
                {
                    item.SetTradeDealer(obj);
                    return;
                }
            }
            _listReceiveDealer.Add(obj);
        }

        public int GetReceiveDealerCount()
        {
            int count = _listReceiveDealer == null ? 0 : _listReceiveDealer.Count;
            return count;
        }

        public List<VoUdTradeDealer> GetReceiveTradeList()
        {
            return _listReceiveDealer;
        }

        /// <summary>
        /// Removes only the last matching entry, since the backward walk returns after the first
        /// removal; AddReceiveDealer keeps ids unique, so there is normally one.
        /// </summary>
        public void DeleteReceiveDealer(double ownertradedealerid)
        {
            for (int i = _listReceiveDealer.Count - 1; 0 <= i; i--)
            {
                if (_listReceiveDealer[i].OwnerTradeStateID == ownertradedealerid)
                {
                    _listReceiveDealer.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// On first use this builds a new VoUdTradeDealer from obj; after that the existing object
        /// is updated in place.
        /// </summary>
        public void AddSendDealer(VoUdTradeDealer obj)
        {
            if (_sendDealer == null)
            {
                _sendDealer = new VoUdTradeDealer(obj);
            }
            else
            {
                _sendDealer.SetTradeDealer(obj);
            }
        }

        public VoUdTradeDealer GetSendDeler()
        {
            return _sendDealer;
        }

        /// <summary>
        /// Clears the sent dealer only when its OwnerTradeStateID matches; a different id leaves it
        /// in place.
        /// </summary>
        public void DeleteSendDealer(double ownertradedealerid)
        {
            if (_sendDealer == null)
                return;

            if (_sendDealer.OwnerTradeStateID == ownertradedealerid)
            {
                _sendDealer = null;
            }
        }

        /// <summary>
        /// SendCount is reset from game data for the new level. Only IMPOSSIBLE is moved to NORMAL;
        /// SEND and RECEIVED stay until SetTradeState runs again.
        /// </summary>
        public void UpgradeBuildingLevel(int buildinglevel)
        {
            _trade.BuildingLevel = buildinglevel;

            Model.GameData.vo.VoGdTrade trade = GameDataManager.GetInstance().GetTrade(buildinglevel);
            _trade.SendCount = trade.SendTraderCount;

            if (_tradeState == UserTradeState.IMPOSSIBLE)
                _tradeState = UserTradeState.NORMAL;
        }
    }
}
