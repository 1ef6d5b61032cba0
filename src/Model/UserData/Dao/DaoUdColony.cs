/*
 * Keeps colony state: the player's own colony record, other players' colonies, colony cities,
 * medal-shop item counts, one ranking list per country type 1 to 3, and total and daily points per
 * country. SetPlayerColony creates the player's record on first use. Most setters return early
 * while that record is null, but several getters read it unchecked and need it set first. City,
 * shop-item and player lists are merged by id: a stored entry is updated in place, and only new
 * ids are appended.
 */
using UnityEngine;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
	public class DaoUdColony : DaoUdBase
	{
		
		public Model.UserData.vo.VoUdPlayerColony						_playercolony;
		private System.Collections.Generic.List<Model.UserData.vo.VoUdPlayerColony>		_colonyList;
		
		private System.Collections.Generic.List<Model.UserData.vo.VoUdColonyCity>		_cityList;
		private System.Collections.Generic.List<Model.UserData.vo.VoUdColonyItem>		_itemList;
		
		private System.Collections.Generic.List<Model.UserData.vo.VoUdColonyRanking>	_greenRankingList;
		private System.Collections.Generic.List<Model.UserData.vo.VoUdColonyRanking>	_redRankingList;
		private System.Collections.Generic.List<Model.UserData.vo.VoUdColonyRanking>	_blueRankingList;
		
		/// <summary>
		/// TotalPoint and DayPoint have length 4, so country type ids 1 to 3 index them directly;
		/// ids outside 0 to 3 throw.
		/// </summary>
		public int[]	TotalPoint;
		public int[]	DayPoint;
		
		public DaoUdColony()
		{
			_playercolony			= null;
			_colonyList				= new System.Collections.Generic.List<VoUdPlayerColony>();
			_cityList				= new System.Collections.Generic.List<VoUdColonyCity>();
			_itemList				= new System.Collections.Generic.List<VoUdColonyItem>();
			
			_greenRankingList		= new System.Collections.Generic.List<VoUdColonyRanking>();
			_redRankingList			= new System.Collections.Generic.List<VoUdColonyRanking>();
			_blueRankingList		= new System.Collections.Generic.List<VoUdColonyRanking>();
			
			TotalPoint				= new int[4];
			TotalPoint[0]			= 0;
			
			DayPoint				= new int[4];
			DayPoint[0]				= 0;
		}
		
		public void ResetDailyData()
		{
			if(_playercolony == null)
				return;
			
			Model.GameData.vo.VoGdColonyConfig config = GameDataManager.GetInstance().GetColonyConfig();
			
			// Bugle, cart and defence are only raised to their configured defaults, never lowered:
			// a bugle of 2 with default 5 becomes 5, while 8 stays 8. Plunder counts and the four
			// purchase counters restart at zero.
			if(_playercolony.Bugle < config.DefaultBugle)
				_playercolony.Bugle		= config.DefaultBugle;
			if(_playercolony.Cart < config.DefaultCart)
				_playercolony.Cart		= config.DefaultCart;
			if(_playercolony.Defence < config.DefaultDefence)
				_playercolony.Defence	= config.DefaultDefence;
			
			for(int i=0; i<_playercolony.PlunderCount.Length; i++) {
				_playercolony.PlunderCount[i]	= 0;
			}
			
			_playercolony.BuyBugle			= 0;
			_playercolony.BuyDefence		= 0;
			_playercolony.BuyCart			= 0;
			_playercolony.BuyExplosive		= 0;
		}
		
		public void SetPlayerScanTime(int ecolonycityid, int remaintime)
		{
			if(_playercolony == null)
				return;
			
			// Colony city ids are 1-based, so city 1 is slot 0 of ScanEndTime.
			_playercolony.ScanEndTime[ecolonycityid-1]		= remaintime;
		}
		
		public int[] GetPlayerScanTime()
		{
			return _playercolony.ScanEndTime;
		}
		
		public void SetPlayerColonyPoint(int colonypoint)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.ColonyPoint		= colonypoint;
		}
		
		public int GetPlayerColonyPoint()
		{
			// ColonyPoint and Medal read as 0 while no player record exists.
			if(_playercolony == null)
				return 0;
			
			return _playercolony.ColonyPoint;
		}
		
		public void SetPlayerMedal(int medal)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Medal				= medal;
		}
		
		public int GetPlayerMedal()
		{
			if(_playercolony == null)
				return 0;
			
			return _playercolony.Medal;
		}
		
		public void SetPlayerBugle(int bugle)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Bugle				= bugle;
		}
		
		/// <summary>
		/// This reads without the null check the setters use, so SetPlayerColony must have run
		/// first.
		/// </summary>
		public int GetPlayerBugle()
		{
			return _playercolony.Bugle;
		}
		
		public void AddPlayerBugle(int val)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Bugle				+= val;
		}
		
		public void SetPlayerCart(int cart)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Cart				= cart;
		}
		
		public void AddPlayerCart(int val)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Cart				+= val;
		}
		
		public int GetPlayerCart()
		{
			return _playercolony.Cart;
		}
		
		public void SetPlayerDefence(int defence)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.Defence			= defence;
		}
		
		public int GetPlayerDefence()
		{
			return _playercolony.Defence;
		}
		
		public void SetPlayerEColonyCityID(int ecolonycityid)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.EColonyCityID		= ecolonycityid;
		}
		
		public void SetPlayerExplosive(int index, int count)
		{
			if(_playercolony == null)
				return;
			
			// index addresses the Explosive array directly, and so does type in GetExplosiveCount.
			_playercolony.Explosive[index]	= count;
		}
		
		public int GetExplosiveCount(int type)
		{
			return _playercolony.Explosive[type];
		}
		
		public void InitPlayerMoveWaitTime()
		{
			if(_playercolony == null)
				return;
			
			_playercolony.MoveRemainTime		= 0;			
		}
		
		public void AddRanking(int ecountrytypeid, VoUdColonyRanking obj)
		{
			// Country types other than 1, 2 and 3 are ignored here and in InitRanking, and
			// getRanking returns null for them.
			switch(ecountrytypeid) {
			case 1:	_greenRankingList.Add(obj);	break;
			case 2:	_redRankingList.Add(obj);	break;
			case 3:	_blueRankingList.Add(obj);	break;
			}
		}
		
		public void InitRanking(int ecountrytypeid) {
			switch(ecountrytypeid) {
			case 1:	_greenRankingList.Clear();	break;
			case 2:	_redRankingList.Clear();	break;
			case 3:	_blueRankingList.Clear();	break;
			}
		}
		
		public System.Collections.Generic.List<Model.UserData.vo.VoUdColonyRanking> getRanking(int ecountrytypeid) {
			switch(ecountrytypeid) {
			case 1	:	return _greenRankingList;
			case 2	:	return _redRankingList;
			case 3	:	return _blueRankingList;
			}
			return null;
		}
		
		/// <summary>
		/// A known EMedalShopItemID only gets its Count overwritten.
		/// </summary>
		public void AddColonyShopItem(VoUdColonyItem obj)
		{
			foreach(VoUdColonyItem item in _itemList) {
				if(item.EMedalShopItemID == obj.EMedalShopItemID) {
					item.Count = obj.Count;
					return;
				}
			}
			
			_itemList.Add(obj);
		}
		
		/// <summary>
		/// Unlike AddColonyShopItem, this sets the count on every matching entry and adds nothing
		/// when no entry matches.
		/// </summary>
		public void SetItemCount(int emedalshopitemid, int count) {
			foreach(VoUdColonyItem item in _itemList) {
				if(item.EMedalShopItemID == emedalshopitemid) {
					item.Count = count;
				}
			}
		}
		
		public System.Collections.Generic.List<VoUdColonyItem> GetMedalItemBuyCount() {
			return _itemList;
		}
		
		public void SetPlayerMoveCity(int ecolonycityid, int ecountrytypeid, int moveremaintime)
		{
			if(_playercolony == null)
				return;
			
			_playercolony.EColonyCityID		= ecolonycityid;
			
			// The city's country is changed only if the city is already stored; the player's city
			// and move time are recorded either way.
			VoUdColonyCity obj = GetColonyCity(ecolonycityid);
			if(obj != null)
				obj.ECountryTypeID = ecountrytypeid;
			
			_playercolony.MoveRemainTime	= moveremaintime;
			
			// Refreshes the timer on the scene object named "Colony(Clone)" when it exists, so the
			// move shows at once.
			GameObject obj1 = GameObject.Find("Colony(Clone)");
			if(obj1)
				obj1.GetComponent<VMColony>().updateTimer();
		}
		
		public VoUdColonyCity GetColonyCity(int ecolonycityid)
		{
			foreach(VoUdColonyCity obj in _cityList)
			{
				if(obj.EColonyCityID == ecolonycityid)
					return obj;
			}
			return null;
		}
		
		public void AddColonyCity(VoUdColonyCity obj)
		{
			foreach(VoUdColonyCity item in _cityList)
			{
				if(item.EColonyCityID == obj.EColonyCityID)
				{
					// A known city only takes the new ECountryTypeID; its other fields keep their
					// stored values.
					item.ECountryTypeID	= obj.ECountryTypeID;
					return;
				}
			}
			
			_cityList.Add(obj);
		}
		
		public System.Collections.Generic.List<VoUdColonyCity> GetColonyCity()
		{
			return _cityList;
		}
		
		public void SetCityECountryTypeID(int ecolonycityid, int ecountrytypeid)
		{
			foreach(VoUdColonyCity obj in _cityList)
			{
				if(obj.EColonyCityID == ecolonycityid)
				{
					obj.ECountryTypeID = ecountrytypeid;
					return;
				}
			}
		}
		
		public void UpdateColonyPlayerCount(int ecolonycityid, int totalcount)
		{
			foreach(VoUdColonyCity obj in _cityList)
			{
				if(obj.EColonyCityID == ecolonycityid)
				{
					obj.TotalCount = totalcount;
					return;
				}
			}
		}
		
		/// <summary>
		/// Returns 0 for a city not in the list, the same as a city with no players.
		/// </summary>
		public int GetColonyPlayerCount(int ecolonycityid)
		{
			foreach(VoUdColonyCity obj in _cityList)
			{
				if(obj.EColonyCityID == ecolonycityid)
				{
					return obj.TotalCount;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Passes obj to the held record's SetPlayerColony instead of storing obj, so later calls
		/// reuse the same record object.
		/// </summary>
		public void SetPlayerColony(VoUdPlayerColony obj)
		{
			if(_playercolony == null)
				_playercolony		= new VoUdPlayerColony();
			
			_playercolony.SetPlayerColony(obj);
		}
		
		public VoUdPlayerColony GetPlayerColony()
		{
			return _playercolony;
		}
		
		public void AddColonyPlayers(VoUdPlayerColony obj)
		{
			// When the incoming record is the player's own colony, its city is copied into the
			// player's record, and so is its defence unless Defence is negative; the list merge
			// then follows.
			if(_playercolony != null && _playercolony.OwnerPlayerColonyID == obj.OwnerPlayerColonyID) {
				_playercolony.EColonyCityID	= obj.EColonyCityID;
				if(obj.Defence > -1) {
					_playercolony.Defence			= obj.Defence;
				}
			}

			foreach(VoUdPlayerColony item in _colonyList)
			{
				if(item.OwnerPlayerColonyID == obj.OwnerPlayerColonyID)
				{
					// A stored entry is refreshed through SetSimpleColonyPlayer, and the passed
					// object is not added.
					item.SetSimpleColonyPlayer(obj);
					return;
				}
			}
			
			_colonyList.Add(obj);
		}
		
		public void ClearColonyPlayers() {
			// Removes every entry but keeps the same list object, so a list already returned by
			// GetColonyPlayers is seen as empty.
			for(int i=_colonyList.Count-1; 0<=i; i--) {
				_colonyList.RemoveAt(i);
			}
			_colonyList.Clear();
		}
		
		public System.Collections.Generic.List<VoUdPlayerColony> GetColonyPlayers()
		{
			return _colonyList;
		}
		
		public void SetPlayerPlunderInfo(int ecolonycityid, int plundercount, int remaintime)
		{
			if(_playercolony == null)
				return;
			// Plunder slots cover colony cities 4 to 7, mapped to indexes 0 to 3, so city 6 writes
			// slot 2 and any other city id changes nothing.
			switch(ecolonycityid)
			{
			case 4:
				_playercolony.PlunderCount[0]	= plundercount;
				_playercolony.PlunderTime[0]	= remaintime;
				break;
			case 5:
				_playercolony.PlunderCount[1]	= plundercount;
				_playercolony.PlunderTime[1]	= remaintime;
				break;
			case 6:
				_playercolony.PlunderCount[2]	= plundercount;
				_playercolony.PlunderTime[2]	= remaintime;
				break;
			case 7:
				_playercolony.PlunderCount[3]	= plundercount;
				_playercolony.PlunderTime[3]	= remaintime;
				break;
			}
		}
		
		public void SetPlayerMoveWaitTime(int movetime)
		{
			if(_playercolony == null)
				return;
			_playercolony.MoveRemainTime		= movetime;
		}
		
		public void SetPlayerPlunderWaitTime(int index, int waittime)
		{
			if(_playercolony == null)
				return;
			
			// index addresses PlunderTime directly, unlike SetPlayerPlunderInfo, which takes a
			// city id.
			_playercolony.PlunderTime[index]	= waittime;
		}
		

		
		public int GetPlayerMoveWaitTime()
		{
			// Like GetPlayerBugle, this needs the player's record to exist.
			return _playercolony.MoveRemainTime;
		}
		
		public void SetTotalPoint(int ecountrytypeid, int point)
		{
			// The country type id is used as the array index itself, not the id minus one.
			TotalPoint[ecountrytypeid]			= point;
		}
		
		public void SetDayPoint(int ecountrytypeid, int point)
		{
			DayPoint[ecountrytypeid]			= point;
		}
		
		public int GetTotalPoint(int ecountrytypeid)
		{
			return TotalPoint[ecountrytypeid];
		}
		
		public int GetDayPoint(int ecountrytypeid)
		{
			return DayPoint[ecountrytypeid];
		}
		
	}
}
