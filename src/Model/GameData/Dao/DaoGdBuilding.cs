/*
 * Loads four CSV tables of building game data once, in the constructor, and answers lookups on
 * them: buildings, per-level upgrade coin costs, per-level development times and per-level storage
 * limits. Each loader fetches its TextAsset by key from the TextAssetList of the VMStartController
 * on the scene object named "Panel", so that object and its list must exist before this class is
 * built. The cost and time tables are wide, with one row per level and 25 columns, one per
 * building index. Their getters pick a row by Level, then a column by index. Every lookup is a
 * linear scan that returns the first match.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.GameData.Vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	public class DaoGdBuilding
	{
		/// <summary>
		/// Rows of the coin table, each with a Level and 25 per-building costs;
		/// GetBuildingUpgradeCoin reads it.
		/// </summary>
		private List<VoGdBuildingDevelopCoin> _buildingCoinList;
		/// <summary>
		/// Rows of the time table, laid out like the coin table; GetBuildingDevTime reads it.
		/// </summary>
		private List<VoGdBuildingDevelopTime> _buildingTimeList;
		/// <summary>
		/// One entry per building row of the ebuilding asset, searched by Idx or filtered by
		/// ProductLevel.
		/// </summary>
		private List<VoGdBuilding> _buildingList;
		/// <summary>
		/// Per-level storage caps, matched by Level in GetSaveLimitData.
		/// </summary>
		private List<VoGdSaveLimit> _saveLimitList;
		
		public DaoGdBuilding()
		{
			// Each loader assigns only its own field, so the four calls can run in any order, and
			// every list is non-null afterward even if its asset is absent.
			LoadEBuildingCsv();
			LoadEbuildingdevelopcoinCsv();
			LoadEbuildingdeveloptimeCsv();
			LoadESaveLimitCsv();
		}
		
		//--------------------------------------------------------
		//  전체 건물 사이즈
		//--------------------------------------------------------
		public int GetAllBuildingSize()
		{
			// Counts loaded rows, so this is 0 when the ebuilding asset was missing or had only a
			// header.
			return _buildingList.Count;
		}
		//--------------------------------------------------------
		//   건물 업그레이드 비용
		//--------------------------------------------------------
		public int GetBuildingUpgradeCoin(int idx, int level)
		{
			//i 1. 레벨 파악..
			foreach (var item in _buildingCoinList)
			{
				//i 2. 몇번째 건물인지 파악
				if (item.Level == level)
				{
					// The building index picks the column. For example, level 3 and idx 7 return
					// EBuildingDevelopCoin7 of the first row whose Level is 3. An idx outside
					// 1..25 hits no case, so the loop goes on to any later rows and finally falls
					// through to 0.
					switch (idx)
					{
						case 1: return item.EBuildingDevelopCoin1;
						case 2: return item.EBuildingDevelopCoin2;
						case 3: return item.EBuildingDevelopCoin3;
						case 4: return item.EBuildingDevelopCoin4;
						case 5: return item.EBuildingDevelopCoin5;
						case 6: return item.EBuildingDevelopCoin6;
						case 7: return item.EBuildingDevelopCoin7;
						case 8: return item.EBuildingDevelopCoin8;
						case 9: return item.EBuildingDevelopCoin9;
						case 10: return item.EBuildingDevelopCoin10; 
						case 11: return item.EBuildingDevelopCoin11;
						case 12: return item.EBuildingDevelopCoin12;
						case 13: return item.EBuildingDevelopCoin13; 
						case 14: return item.EBuildingDevelopCoin14; 
						case 15: return item.EBuildingDevelopCoin15;
						case 16: return item.EBuildingDevelopCoin16;
						case 17: return item.EBuildingDevelopCoin17; 
						case 18: return item.EBuildingDevelopCoin18;
						case 19: return item.EBuildingDevelopCoin19; 
						case 20: return item.EBuildingDevelopCoin20;
						case 21: return item.EBuildingDevelopCoin21;
						case 22: return item.EBuildingDevelopCoin22;
						case 23: return item.EBuildingDevelopCoin23; 
						case 24: return item.EBuildingDevelopCoin24;
						case 25: return item.EBuildingDevelopCoin25; 
					}
				}
			}
			// Reached when no row has the level or the index is out of range, so callers can't
			// tell these cases from a stored cost of 0.
			return 0;
		}
		//--------------------------------------------------------
		//   건물 생산가능
		//--------------------------------------------------------
		public List<VoGdBuilding> GetCreateBuildingData(int val)
		{
			// A new list is built on each call, but it holds the same VoGdBuilding objects as
			// _buildingList, so changes to an item show up in later lookups.
			List<VoGdBuilding> temp_list = new List<VoGdBuilding>();
			foreach (var item in _buildingList)
			{
				// The check is inclusive. With val 2, buildings whose ProductLevel is 1 or 2 are
				// kept and those at 3 are left out.
				if (item.ProductLevel <= val)
				{
					temp_list.Add(item);
				}
			}
			// Empty, never null, when no building qualifies.
			return temp_list;
		}
		//--------------------------------------------------------
		//    건물정보
		//--------------------------------------------------------
		public VoGdBuilding GetBuilding(int val)
		{
			foreach (var item in _buildingList)
			{
				// Compares with Idx, not the list position, and the first building with that Idx
				// wins.
				if(item.Idx == val)
				{
					return item;
				}
			}
			// Null when no building has that Idx, so callers must check before use.
			return null;
		}
		//--------------------------------------------------------
		//   건물 개발시간
		//--------------------------------------------------------
		public int GetBuildingDevTime(int level, int bidx)
		{
			// The arguments here are level first, then building index, the reverse of
			// GetBuildingUpgradeCoin.
			foreach (var item in _buildingTimeList)
			{
				if(item.Level == level)
				{
					// Uses the same row-then-column choice as the coin lookup. For example, level
					// 5 and bidx 2 return EBuildingDevelopTime2 of the first row with Level 5.
					if(bidx == 1)
					{
						return item.EBuildingDevelopTime1;
					}
					else if(bidx == 2)
					{
						return item.EBuildingDevelopTime2;
					}
					else if(bidx == 3)
					{
						return item.EBuildingDevelopTime3;
					}
					else if(bidx == 4)
					{
						return item.EBuildingDevelopTime4;
					}
					else if(bidx == 5)
					{
						return item.EBuildingDevelopTime5;
					}
					else if(bidx == 6)
					{
						return item.EBuildingDevelopTime6;
					}
					else if(bidx == 7)
					{
						return item.EBuildingDevelopTime7;
					}
					else if(bidx == 8)
					{
						return item.EBuildingDevelopTime8;
					}
					else if(bidx == 9)
					{
						return item.EBuildingDevelopTime9;
					}
					else if(bidx == 10)
					{
						return item.EBuildingDevelopTime10;
					}
					else if(bidx == 11)
					{
						return item.EBuildingDevelopTime11;
					}
					else if(bidx == 12)
					{
						return item.EBuildingDevelopTime12;
					}
					else if(bidx == 13)
					{
						return item.EBuildingDevelopTime13;
					}
					else if(bidx == 14)
					{
						return item.EBuildingDevelopTime14;
					}
					else if(bidx == 15)
					{
						return item.EBuildingDevelopTime15;
					}
					else if(bidx == 16)
					{
						return item.EBuildingDevelopTime16;
					}
					else if(bidx == 17)
					{
						return item.EBuildingDevelopTime17;
					}
					else if(bidx == 18)
					{
						return item.EBuildingDevelopTime18;
					}
					else if(bidx == 19)
					{
						return item.EBuildingDevelopTime19;
					}
					else if(bidx == 20)
					{
						return item.EBuildingDevelopTime20;
					}
					else if(bidx == 21)
					{
						return item.EBuildingDevelopTime21;
					}
					else if(bidx == 22)
					{
						return item.EBuildingDevelopTime22;
					}
					else if(bidx == 23)
					{
						return item.EBuildingDevelopTime23;
					}
					else if(bidx == 24)
					{
						return item.EBuildingDevelopTime24;
					}
					else if(bidx == 25)
					{
						return item.EBuildingDevelopTime25;
					}
				}
			}
			// Returns -1 here, unlike the 0 from GetBuildingUpgradeCoin, so a stored time of 0 can
			// be told apart from a missing level or an index outside 1..25.
			return -1;
		}
		
		//--------------------------------------------------------
		//  건물 정보  - CSV
		//--------------------------------------------------------
		private void LoadEBuildingCsv()
		{
			
			// The non-generic SortedList indexer gives null for a missing key, and the as cast
			// gives null for a value that isn't a TextAsset. Both lead to the early return below.
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = list["ebuilding"] as TextAsset;
			
			// Created before the null check so a missing asset leaves an empty list rather than
			// null.
			_buildingList = new List<VoGdBuilding>();
			
			
			if (textAsset == null)
				return;

			
			var reader = new CSVReader(textAsset.text);
			// The header has to be read first so the name-based getters below can find their
			// columns.
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdBuilding vo = new VoGdBuilding();
				vo.Idx = reader.GetInt("idx");
				vo.Name = reader.GetString("Name");
				vo.ProductLevel = reader.GetInt("ProductLevel");
				_buildingList.Add(vo);
			}
		}
		//--------------------------------------------------------
		//    건물 업그레이드 비용 
		//--------------------------------------------------------
		private void LoadEbuildingdevelopcoinCsv()
		{
			
			// Loads the same way as LoadEBuildingCsv, from the ebuildingdevelopcoin key.
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = list["ebuildingdevelopcoin"] as TextAsset;
			
			_buildingCoinList = new List<VoGdBuildingDevelopCoin>();
			
			
			if (textAsset == null)
				return;

			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdBuildingDevelopCoin vo = new VoGdBuildingDevelopCoin();
				// The row's idx is stored, but GetBuildingUpgradeCoin selects rows by Level only.
				vo.idx = reader.GetInt("idx");
				vo.Level = reader.GetInt("Level");
				// Columns 1..25 map one-to-one to the cases in GetBuildingUpgradeCoin. A new
				// building index needs a field, a line here and a case there.
				vo.EBuildingDevelopCoin1 = reader.GetInt("EBuildingDevelopCoin1");
				vo.EBuildingDevelopCoin2 = reader.GetInt("EBuildingDevelopCoin2");
				vo.EBuildingDevelopCoin3 = reader.GetInt("EBuildingDevelopCoin3");
				vo.EBuildingDevelopCoin4 = reader.GetInt("EBuildingDevelopCoin4");
				vo.EBuildingDevelopCoin5 = reader.GetInt("EBuildingDevelopCoin5");
				vo.EBuildingDevelopCoin6 = reader.GetInt("EBuildingDevelopCoin6");
				vo.EBuildingDevelopCoin7 = reader.GetInt("EBuildingDevelopCoin7");
				vo.EBuildingDevelopCoin8 = reader.GetInt("EBuildingDevelopCoin8");
				vo.EBuildingDevelopCoin9 = reader.GetInt("EBuildingDevelopCoin9");
				vo.EBuildingDevelopCoin10 = reader.GetInt("EBuildingDevelopCoin10");
				vo.EBuildingDevelopCoin11 = reader.GetInt("EBuildingDevelopCoin11");
				vo.EBuildingDevelopCoin12 = reader.GetInt("EBuildingDevelopCoin12");
				vo.EBuildingDevelopCoin13 = reader.GetInt("EBuildingDevelopCoin13");
				vo.EBuildingDevelopCoin14 = reader.GetInt("EBuildingDevelopCoin14");
				vo.EBuildingDevelopCoin15 = reader.GetInt("EBuildingDevelopCoin15");
				vo.EBuildingDevelopCoin16 = reader.GetInt("EBuildingDevelopCoin16");
				vo.EBuildingDevelopCoin17 = reader.GetInt("EBuildingDevelopCoin17");
				vo.EBuildingDevelopCoin18 = reader.GetInt("EBuildingDevelopCoin18");
				vo.EBuildingDevelopCoin19 = reader.GetInt("EBuildingDevelopCoin19");
				vo.EBuildingDevelopCoin20 = reader.GetInt("EBuildingDevelopCoin20");
				vo.EBuildingDevelopCoin21 = reader.GetInt("EBuildingDevelopCoin21");
				vo.EBuildingDevelopCoin22 = reader.GetInt("EBuildingDevelopCoin22");
				vo.EBuildingDevelopCoin23 = reader.GetInt("EBuildingDevelopCoin23");
				vo.EBuildingDevelopCoin24 = reader.GetInt("EBuildingDevelopCoin24");
				vo.EBuildingDevelopCoin25 = reader.GetInt("EBuildingDevelopCoin25");
				_buildingCoinList.Add(vo);
			}
		}
		//--------------------------------------------------------
		//    건물 업그레이드 시간
		//--------------------------------------------------------
		private void LoadEbuildingdeveloptimeCsv()
		{
			
			// Loads the same way as the other loaders, from the ebuildingdeveloptime key.
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = list["ebuildingdeveloptime"] as TextAsset;
			
			_buildingTimeList = new List<VoGdBuildingDevelopTime>();
			
			
			if (textAsset == null)
				return;

			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdBuildingDevelopTime vo = new VoGdBuildingDevelopTime();
				vo.idx = reader.GetInt("idx");
				// Level is the only key GetBuildingDevTime matches on.
				vo.Level = reader.GetInt("Level");
				// Columns 1..25 line up with the bidx branches in GetBuildingDevTime.
				vo.EBuildingDevelopTime1 = reader.GetInt("EBuildingDevelopTime1");
				vo.EBuildingDevelopTime2 = reader.GetInt("EBuildingDevelopTime2");
				vo.EBuildingDevelopTime3 = reader.GetInt("EBuildingDevelopTime3");
				vo.EBuildingDevelopTime4 = reader.GetInt("EBuildingDevelopTime4");
				vo.EBuildingDevelopTime5 = reader.GetInt("EBuildingDevelopTime5");
				vo.EBuildingDevelopTime6 = reader.GetInt("EBuildingDevelopTime6");
				vo.EBuildingDevelopTime7 = reader.GetInt("EBuildingDevelopTime7");
				vo.EBuildingDevelopTime8 = reader.GetInt("EBuildingDevelopTime8");
				vo.EBuildingDevelopTime9 = reader.GetInt("EBuildingDevelopTime9");
				vo.EBuildingDevelopTime10 = reader.GetInt("EBuildingDevelopTime10");
				vo.EBuildingDevelopTime11 = reader.GetInt("EBuildingDevelopTime11");
				vo.EBuildingDevelopTime12 = reader.GetInt("EBuildingDevelopTime12");
				vo.EBuildingDevelopTime13 = reader.GetInt("EBuildingDevelopTime13");
				vo.EBuildingDevelopTime14 = reader.GetInt("EBuildingDevelopTime14");
				vo.EBuildingDevelopTime15 = reader.GetInt("EBuildingDevelopTime15");
				vo.EBuildingDevelopTime16 = reader.GetInt("EBuildingDevelopTime16");
				vo.EBuildingDevelopTime17 = reader.GetInt("EBuildingDevelopTime17");
				vo.EBuildingDevelopTime18 = reader.GetInt("EBuildingDevelopTime18");
				vo.EBuildingDevelopTime19 = reader.GetInt("EBuildingDevelopTime19");
				vo.EBuildingDevelopTime20 = reader.GetInt("EBuildingDevelopTime20");
				vo.EBuildingDevelopTime21 = reader.GetInt("EBuildingDevelopTime21");
				vo.EBuildingDevelopTime22 = reader.GetInt("EBuildingDevelopTime22");
				vo.EBuildingDevelopTime23 = reader.GetInt("EBuildingDevelopTime23");
				vo.EBuildingDevelopTime24 = reader.GetInt("EBuildingDevelopTime24");
				vo.EBuildingDevelopTime25 = reader.GetInt("EBuildingDevelopTime25");
				_buildingTimeList.Add(vo);
			}
		}
		//--------------------------------------------------------
		//    아이템 저장한도
		//--------------------------------------------------------
		private void LoadESaveLimitCsv()
		{
			
			// Loads the same way, from the esavelimit key.
			SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = list["esavelimit"] as TextAsset;
			
			_saveLimitList = new List<VoGdSaveLimit>();
			
			
			if (textAsset == null)
				return;
			
			var reader = new CSVReader(textAsset.text);
			reader.ReadHeader();
			
			while (reader.Read())
			{
				VoGdSaveLimit vo = new VoGdSaveLimit();
				vo.idx = reader.GetInt("idx");
				// Level is the key GetSaveLimitData searches by.
				vo.Level = reader.GetInt("Level");
				vo.MaxCoin = reader.GetInt("MaxCoin");
				vo.MaxFood = reader.GetInt("MaxFood");
				vo.MaxSoldierCount = reader.GetInt("MaxSoldierCount");
				vo.FreeSoliderCount = reader.GetInt("FreeSoliderCount");
				_saveLimitList.Add(vo);
			}
		}
		//--------------------------------------------------------
		//        확인
		//--------------------------------------------------------
		public VoGdSaveLimit GetSaveLimitData(int level)
		{
			// The first row with a matching Level wins if levels repeat.
			foreach (var item in _saveLimitList)
			{
				if(item.Level == level)
				{
					return item;
				}
			}
			// Null for an unknown level, including when the esavelimit asset was missing.
			return null;
		}
		
	}
}//end namespace
