/*
 * Stores the player's battle progress as one list of VoUdBattleInfo per battle city, kept in a
 * Hashtable keyed by city id, plus a count table for armies of type 3, 7 and 10. Lookups map an
 * army id to its city through GameDataManager data, then scan that city's list for the matching
 * army id. Most methods cast the table entry without a null check, so AddBattleInfoList must fill
 * a city before it is read or updated.
 */
using UnityEngine;
using System.Collections;

namespace Model.UserData.Dao
{
	public class DaoUdBattleInfo : DaoUdBase {
		
		public int	LastClearNpcIndex=0;
		
		private Hashtable						_htbattleinfo;
		private Hashtable						_htCaptainArmyAttackCount;
		private System.Collections.Generic.List<VoUdBattleInfo>		_listinfo;
		
		public BattleUserData	BattleUserData;
		public BattleUserData	BattleEnemyData;
		public System.Collections.Generic.List<BattleUserData>	NPCBattleMultiUserData;
		public bool	isForceAttack;
		
		public DaoUdBattleInfo() {
			_listinfo = new System.Collections.Generic.List<VoUdBattleInfo>();
			_htbattleinfo = new Hashtable();
			_htCaptainArmyAttackCount = new Hashtable();
			isForceAttack = false;
		}
		
		/// <summary>
		/// The key comes from the first entry's army, whose game data gives EBattleCityID, and the
		/// whole list is stored under it, replacing any earlier list. A null or empty list, or an
		/// army missing from game data, stores nothing.
		/// </summary>
		public void AddBattleInfoList(System.Collections.Generic.List<VoUdBattleInfo> list) {
			
			if(list == null || list.Count == 0)
				return;
			
			Model.GameData.vo.VoGdBattleArmy obj = GameDataManager.GetInstance().GetBattleArmyData(list[0].GetEBattleArmyID());
			
			if(obj == null)
				return;
			
			if(_htbattleinfo.ContainsKey(obj.EBattleCityID))
				_htbattleinfo[obj.EBattleCityID]	= list;
			else
				_htbattleinfo.Add(obj.EBattleCityID, list);
			
		}
		
		public void AddBattleInfoList(int ebattlecityid, System.Collections.Generic.List<VoUdBattleInfo> list) {
			// Hashtable.Add throws if this city id already has a list, whereas the other overload
			// replaces it.
			_htbattleinfo.Add(ebattlecityid, list);
		}
		
		public VoUdBattleInfo GetBattleInfo(int ebattlearmyid) {
			System.Collections.Generic.List<Model.GameData.vo.VoGdBattleCity> listcity = GameDataManager.GetInstance().GetBattleCity();
			System.Collections.Generic.List<VoUdBattleInfo> listbattle;
			
			// Walks the cities in game-data order and expects each one to have a stored list.
			// Returns the first entry with the given army id, or null if none matches.
			foreach(Model.GameData.vo.VoGdBattleCity city in listcity) {
				listbattle = (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[city.idx];
				
				foreach(VoUdBattleInfo obj in listbattle) {
					if(obj.GetEBattleArmyID() == ebattlearmyid)
						return obj;
				}
			}
			return null;
		}
		
		public Hashtable GetAreaInfo() {
			return _htbattleinfo;
		}
		
		public Hashtable GetCaptainArmyForceAttackCount() {
			return _htCaptainArmyAttackCount;;
		}
		
		public int GetBattleNpcClear(int ebattlearmyid) {
			// Army id 0 counts as cleared.
			if(ebattlearmyid == 0)
				return 1;
			System.Collections.Generic.List<VoUdBattleInfo> listbattle;
			
			Model.GameData.vo.VoGdBattleArmy obj = GameDataManager.GetInstance().GetBattleArmyData(ebattlearmyid);
			
			listbattle = (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[obj.EBattleCityID];
			
			foreach(VoUdBattleInfo battle in listbattle) {
				if(battle.GetEBattleArmyID() == ebattlearmyid)
					return battle.GetIsClear();
			}
			
			return 0;
		}
		
		public System.Collections.Generic.List<VoUdBattleInfo> GetBattleMapClearData() {
			
			return (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[UserDataManager.GetInstance().Player.GetEBattleCityID()];
		}
		
		public int GetBattleMapClearData(int ebcityid) {
			System.Collections.Generic.List<VoUdBattleInfo> listinfo = (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[ebcityid];
			// The city's clear state is read from the last entry in its list.
			return listinfo[listinfo.Count-1].GetIsClear();
		}
		
		public void UpdateBattleClear(int ebattlearmyid, int isclear) {
			System.Collections.Generic.List<VoUdBattleInfo> listinfo				= null;
			// Ids above 100000 are bosses, and the boss number is the id minus 100000. For boss
			// numbers above 20, the id being matched is raised by one, so 100021 looks up boss 21
			// in game data but clears the entry with army id 100022.
			if(100000 < ebattlearmyid)
			{
				int bossnum = ebattlearmyid-100000;
				if(20 < bossnum) {
					ebattlearmyid++;					
				}
				Model.GameData.vo.VoGdBattleBoss bossobj			= GameDataManager.GetInstance().GetBattleBoss(bossnum);
				listinfo										= (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[bossobj.EBattleCityID];
			}
			else
			{
				Model.GameData.vo.VoGdBattleArmy obj					= GameDataManager.GetInstance().GetBattleArmyData(ebattlearmyid);
				listinfo											= (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[obj.EBattleCityID];
			}
			
			for(int i=0; i<listinfo.Count; i++) {
				if(listinfo[i].GetEBattleArmyID() == ebattlearmyid) {
					// LastClearNpcIndex, read through UserDataManager's BattleInfo, moves only on
					// a first clear (stored flag 0, new flag 1) of a higher id. Ids above 1 are
					// also written to UIEventDispatcher's tutoIdxTemp.
					if(listinfo[i].GetIsClear()==0 && isclear == 1 && UserDataManager.GetInstance().BattleInfo.LastClearNpcIndex < ebattlearmyid) {
						UserDataManager.GetInstance().BattleInfo.LastClearNpcIndex = ebattlearmyid;
						if(ebattlearmyid > 1) {
							UIEventDispatcher.GetInstance().tutoIdxTemp = ebattlearmyid;
						}
					}
					listinfo[i].SetIsClear(isclear);
				}
			}
		}
		
		public void UpdateBattleClear(Model.GameData.vo.VoGdBattleBoss eobj, int isclear) {
			System.Collections.Generic.List<VoUdBattleInfo> listinfo			= (System.Collections.Generic.List<VoUdBattleInfo>)_htbattleinfo[eobj.EBattleCityID];
			
			foreach(VoUdBattleInfo info in listinfo) {
				if(info.GetEBattleArmyID() == eobj.idx) {
					if(info.GetIsClear()==0 && isclear == 1 && UserDataManager.GetInstance().BattleInfo.LastClearNpcIndex < eobj.idx) {
						UserDataManager.GetInstance().BattleInfo.LastClearNpcIndex = eobj.idx;
					}
					Debug.Log("ClearIDX: " + info.GetEBattleArmyID());
					info.SetIsClear(isclear);
				}
			}
		}
		
		public void SetCaptainArmyForceAttackCount(string forcecount) {
			System.Collections.Generic.List<Model.GameData.vo.VoGdBattleArmy> battlearmy = GameDataManager.GetInstance().GetAllBattleArmayData();
			string str;
			int fcount;
			int i, j=0;
			
			// Each army of type 3, 7 or 10, in game-data order, takes the next digit of
			// forcecount, and a "0" is appended when the string runs short. For example, "21" over
			// three such armies gives 2, 1 and 0. int.Parse throws on a non-digit, and
			// Hashtable.Add throws for an army already in the table.
			for(i=0; i<battlearmy.Count; i++)
			{
				if(battlearmy[i].EBattleArmyTypeID == 3 || battlearmy[i].EBattleArmyTypeID == 7 || battlearmy[i].EBattleArmyTypeID == 10)
				{
					if(forcecount.Length <= j)
						forcecount += 0;
					str		= forcecount.Substring(j, 1);
					fcount	= int.Parse(str);
					_htCaptainArmyAttackCount.Add(battlearmy[i].idx, fcount);
					j++;
				}
			}
		}
	}
}
