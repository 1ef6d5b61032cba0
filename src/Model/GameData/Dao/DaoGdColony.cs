/*
 * Builds in-memory tables of colony, medal shop, explosive, plunder and ranking game data from CSV
 * text assets, and answers lookups against them. The constructor runs every loader once. Each
 * loader fetches the shared asset list from the VMStartController on the "Panel" object, reads one
 * asset by key, and turns each CSV row into a value object added to its own field. The loaders
 * never read one another's fields, so their order does not change the loaded data. Lookup methods
 * scan those fields linearly by idx, and the list getters hand out the same list instances the
 * class holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Model.GameData.vo;

namespace Model.GameData.Dao
{
	public class DaoGdColony
	{
		/// <summary>
		/// Filled by LoadEColonyBattleCsv and read by GetColonyBattle. Rows keep CSV order, which
		/// decides which row wins when two rows share an idx.
		/// </summary>
		List<VoGdColonyBattle> _colonyBattleList;
		List<VoGdColonyItem> _colonyItemList;
		List<VoGdMedalShopItem> _medalShopItemList;

		/// <summary>
		/// A single config object. Every row of the colonyconfig asset writes into this same
		/// instance, so only the last row's values survive.
		/// </summary>
		VoGdColonyConfig _colonyConfig;

		List<VoGdExplosive> _explosiveList;	//폭약템
		List<VoGdPlunderType> _plunderTypeList;
		List<VoGdColonyCity> _colonyCityList;	//식민지
		List<VoGdColonyType> _colonyTypeList;	//점령,수송,정찰
		List<VoGdColonyRanking> _colonyRankingList; //순위



		/// <summary>
		/// Each loader assigns a fresh container to its field before checking for the asset. After
		/// construction every field therefore holds an object, even when an asset is missing; a
		/// missing asset just leaves that table empty. Construction requires a scene object named
		/// "Panel" carrying VMStartController, because GameObject.Find returns null otherwise and
		/// the chained call throws.
		/// </summary>
		public DaoGdColony()
		{

			LoadEMedalShopItemCsv();
			LoadEExplosiveCsv();
			LoadEPlunderTypeCsv();
			LoadEColonyCityCsv();
			LoadEColonyTypeCsv();
			LoadEColonyBattleCsv();
			LoadEColonyItemCsv();
			LoadColonyConfigCsv();
			LoadColonyRankingCsv();
		}

		void LoadEMedalShopItemCsv()
		{
			// This pattern repeats in every loader. The non-generic SortedList indexer yields null
			// for an absent key, and the "as" cast yields null for an entry that is not a
			// TextAsset. Both cases land in the null check below.
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["emedalshopitem"] as TextAsset;
			// Created before the null check, so GetMedalShopItem returns an empty list rather than
			// null when the asset is missing.
			_medalShopItemList = new List<VoGdMedalShopItem>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			// Consumes the first line as the header, so the GetInt and GetString calls below can
			// look up columns by name.
			csvReader.ReadHeader();

			// Creates one VoGdMedalShopItem per remaining CSV row and appends it in file order.
			while (csvReader.Read())
			{
				VoGdMedalShopItem voGdMedalShopItem = new VoGdMedalShopItem();
				voGdMedalShopItem.idx = csvReader.GetInt("idx");
				voGdMedalShopItem.EItemTypeID = csvReader.GetInt("EItemTypeID");

				voGdMedalShopItem.EItemID = csvReader.GetInt("EItemID");

				// Count goes through SetCount rather than a plain field assignment, so whatever
				// that method does with the value applies here.
				voGdMedalShopItem.SetCount(csvReader.GetInt("Count"));

				voGdMedalShopItem.NeedMedal = csvReader.GetInt("NeedMedal");
				voGdMedalShopItem.NeedPoint = csvReader.GetInt("NeedPoint");

				_medalShopItemList.Add(voGdMedalShopItem);
			}
		}

		void LoadEExplosiveCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eexplosive"] as TextAsset;
			_explosiveList = new List<VoGdExplosive>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdExplosive voGdExplosive = new VoGdExplosive();
				voGdExplosive.idx = csvReader.GetInt("idx");
				voGdExplosive.Name = csvReader.GetString("Name");
				voGdExplosive.AttackBuff = csvReader.GetInt("AttackBuff");
				voGdExplosive.DefenceBuff = csvReader.GetInt("DefenceBuff");
				voGdExplosive.DecreaseDefence = csvReader.GetInt("DecreaseDefence");
				voGdExplosive.IncreaseMigrationTime = csvReader.GetInt("IncreaseMigrationTime");
				voGdExplosive.IncreasePlunderTime = csvReader.GetInt("IncreasePlunderTime");
				// Price1 and Price10 are two separate columns stored as read; nothing here derives
				// one from the other.
				voGdExplosive.Price1 = csvReader.GetInt("Price1");
				voGdExplosive.Price10 = csvReader.GetInt("Price10");

				_explosiveList.Add(voGdExplosive);
			}
		}

		void LoadEPlunderTypeCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eplundertype"] as TextAsset;
			_plunderTypeList = new List<VoGdPlunderType>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdPlunderType voGdPlunderType = new VoGdPlunderType();
				voGdPlunderType.idx = csvReader.GetInt("idx");
				voGdPlunderType.Name = csvReader.GetString("Name");
				voGdPlunderType.ResourcPN = csvReader.GetInt("ResourcPN");
				voGdPlunderType.AddResource = csvReader.GetInt("AddResource");
				voGdPlunderType.NeedPoint = csvReader.GetInt("NeedPoint");
				voGdPlunderType.EItemTypeID = csvReader.GetInt("EItemTypeID");
				voGdPlunderType.EItemID = csvReader.GetInt("EItemID");
				voGdPlunderType.ItemCount = csvReader.GetInt("ItemCount");

				_plunderTypeList.Add(voGdPlunderType);
			}
		}

		void LoadEColonyCityCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolonycity"] as TextAsset;
			_colonyCityList = new List<VoGdColonyCity>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColonyCity voGdColonyCity = new VoGdColonyCity();
				voGdColonyCity.idx = csvReader.GetInt("idx");
				voGdColonyCity.Name = csvReader.GetString("Name");
				voGdColonyCity.EColonyTypeID = csvReader.GetInt("EColonyTypeID");
				// The six MoveCity columns are copied as plain ints. No check here ties them to an
				// idx in _colonyCityList, so GetColonyCity can return null for such a value.
				voGdColonyCity.MoveCity1 = csvReader.GetInt("MoveCity1");
				voGdColonyCity.MoveCity2 = csvReader.GetInt("MoveCity2");
				voGdColonyCity.MoveCity3 = csvReader.GetInt("MoveCity3");
				voGdColonyCity.MoveCity4 = csvReader.GetInt("MoveCity4");
				voGdColonyCity.MoveCity5 = csvReader.GetInt("MoveCity5");
				voGdColonyCity.MoveCity6 = csvReader.GetInt("MoveCity6");
				voGdColonyCity.DefaultPlunderCoin = csvReader.GetInt("DefaultPlunderCoin");
				voGdColonyCity.DefaultPlunderExploit = csvReader.GetInt("DefaultPlunderExploit");
				voGdColonyCity.PlunderItemCount = csvReader.GetInt("PlunderItemCount");
				voGdColonyCity.PlunderEItemTypeID = csvReader.GetInt("PlunderEItemTypeID");
				voGdColonyCity.PlunderEItemID = csvReader.GetInt("PlunderEItemID");
				// PlunderDropRate is read with GetInt, unlike MedalDropRate in the battle table,
				// which uses GetFloat.
				voGdColonyCity.PlunderDropRate = csvReader.GetInt("PlunderDropRate");
				voGdColonyCity.RequitalExBookCount = csvReader.GetInt("RequitalExBookCount");

				voGdColonyCity.xPos = csvReader.GetInt("xPos");
				voGdColonyCity.yPos = csvReader.GetInt("yPos");

				_colonyCityList.Add(voGdColonyCity);
			}
		}

		void LoadEColonyTypeCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolonytype"] as TextAsset;
			_colonyTypeList = new List<VoGdColonyType>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);
			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColonyType voGdColonyType = new VoGdColonyType();
				voGdColonyType.idx = csvReader.GetInt("idx");
				voGdColonyType.Name = csvReader.GetString("Name");
				// The Is* columns are stored as ints rather than bools, so callers compare them
				// against numbers.
				voGdColonyType.IsAttack = csvReader.GetInt("IsAttack");
				voGdColonyType.IsMigration = csvReader.GetInt("IsMigration");
				voGdColonyType.IsScan = csvReader.GetInt("IsScan");
				voGdColonyType.IsPlunder = csvReader.GetInt("IsPlunder");

				_colonyTypeList.Add(voGdColonyType);
			}
		}

		void LoadEColonyBattleCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolonybattle"] as TextAsset;
			_colonyBattleList = new List<VoGdColonyBattle>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);
			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColonyBattle voGdColonyBattle = new VoGdColonyBattle();
				voGdColonyBattle.idx = csvReader.GetInt("idx");
				voGdColonyBattle.Name = csvReader.GetString("Name");
				voGdColonyBattle.PlayerDamege = csvReader.GetInt("PlayerDamege");
				voGdColonyBattle.ReceiveMedal = csvReader.GetInt("ReceiveMedal");
				voGdColonyBattle.ReceivePoint = csvReader.GetInt("ReceivePoint");
				voGdColonyBattle.EnemyDemage = csvReader.GetInt("EnemyDemage");
				// MedalDropRate is the only float column in this table; the others go through
				// GetInt.
				voGdColonyBattle.MedalDropRate = csvReader.GetFloat("MedalDropRate");
				_colonyBattleList.Add(voGdColonyBattle);
			}
		}

		void LoadEColonyItemCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolonyitem"] as TextAsset;
			_colonyItemList = new List<VoGdColonyItem>();
			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);
			csvReader.ReadHeader();

			// Serves only as the out target for TryParse below. Its value is never used, because
			// the field is then filled by a second GetInt call.
			int cartCount;
			while (csvReader.Read())
			{
				VoGdColonyItem voGdColonyRateBuffItem = new VoGdColonyItem();
				voGdColonyRateBuffItem.idx = csvReader.GetInt("idx");
				voGdColonyRateBuffItem.Name = csvReader.GetString("Name");
				voGdColonyRateBuffItem.EColonyItemTypeID = csvReader.GetInt("EColonyItemTypeID");
				voGdColonyRateBuffItem.Desc = csvReader.GetString("Desc");
				voGdColonyRateBuffItem.IconName = csvReader.GetString("IconName");

				voGdColonyRateBuffItem.ItemCount = csvReader.GetInt("ItemCount");
				voGdColonyRateBuffItem.ItemPrice = csvReader.GetInt("ItemPrice");

				// CartCount is optional. The raw text is test-parsed first, and GetInt runs only
				// when the text is a valid integer. For a cell of "" or "abc", TryParse returns
				// false and CartCount keeps whatever value a new VoGdColonyItem starts with.
				var cart = int.TryParse(csvReader.GetString("CartCount"), out cartCount);
				if (cart == true)
				{
					voGdColonyRateBuffItem.CartCount = csvReader.GetInt("CartCount");
				}

				// VIP0 to VIP10 are eleven separate columns, read one by one. Unlike CartCount,
				// none of them gets a TryParse guard.
				voGdColonyRateBuffItem.VIP0 = csvReader.GetInt("VIP0");
				voGdColonyRateBuffItem.VIP1 = csvReader.GetInt("VIP1");
				voGdColonyRateBuffItem.VIP2 = csvReader.GetInt("VIP2");
				voGdColonyRateBuffItem.VIP3 = csvReader.GetInt("VIP3");
				voGdColonyRateBuffItem.VIP4 = csvReader.GetInt("VIP4");
				voGdColonyRateBuffItem.VIP5 = csvReader.GetInt("VIP5");
				voGdColonyRateBuffItem.VIP6 = csvReader.GetInt("VIP6");
				voGdColonyRateBuffItem.VIP7 = csvReader.GetInt("VIP7");
				voGdColonyRateBuffItem.VIP8 = csvReader.GetInt("VIP8");
				voGdColonyRateBuffItem.VIP9 = csvReader.GetInt("VIP9");
				voGdColonyRateBuffItem.VIP10 = csvReader.GetInt("VIP10");
				_colonyItemList.Add(voGdColonyRateBuffItem);
			}
		}

		void LoadColonyConfigCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["colonyconfig"] as TextAsset;
			// Allocated before the null check, so GetColonyConfig returns a default-constructed
			// config rather than null when the asset is missing.
			_colonyConfig = new VoGdColonyConfig();
			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			// Assigns into the same object on each pass instead of adding to a list. With two data
			// rows, the second row's values overwrite the first.
			while (csvReader.Read())
			{
				_colonyConfig.idx = csvReader.GetInt("idx");
				_colonyConfig.NeedLevel = csvReader.GetInt("NeedLevel");
				_colonyConfig.DefaultDefence = csvReader.GetInt("DefaultDefence");
				_colonyConfig.MaxDefence = csvReader.GetInt("MaxDefence");
				_colonyConfig.DefaultBugle = csvReader.GetInt("DefaultBugle");
				_colonyConfig.MaxBugle = csvReader.GetInt("MaxBugle");
				_colonyConfig.DefaultCart = csvReader.GetInt("DefaultCart");
				_colonyConfig.MaxCart = csvReader.GetInt("MaxCart");
				_colonyConfig.MigrationTime = csvReader.GetInt("MigrationTime");
				_colonyConfig.MigrationCart = csvReader.GetInt("MigrationCart");
				_colonyConfig.MigrationPoint = csvReader.GetInt("MigrationPoint");
				_colonyConfig.NeedScanPoint = csvReader.GetInt("NeedScanPoint");
				_colonyConfig.ScanTime = csvReader.GetInt("ScanTime");
				_colonyConfig.PlunderTime = csvReader.GetInt("PlunderTime");
				_colonyConfig.MaxPlunder = csvReader.GetInt("MaxPlunder");
				_colonyConfig.BuglePoint1 = csvReader.GetInt("BuglePoint1");
				_colonyConfig.BuglePoint10 = csvReader.GetInt("BuglePoint10");
				_colonyConfig.DefencePoint10 = csvReader.GetInt("DefencePoint10");
				_colonyConfig.DefencePoint150 = csvReader.GetInt("DefencePoint150");
				_colonyConfig.CartPoint10 = csvReader.GetInt("CartPoint10");
				_colonyConfig.CartPoint30 = csvReader.GetInt("CartPoint30");
				_colonyConfig.ColonyPointPN = csvReader.GetFloat("ColonyPointPN");
				_colonyConfig.InitExplosiveCount = csvReader.GetInt("InitExplosiveCount");
				_colonyConfig.MaxEExplosiveID1 = csvReader.GetInt("MaxEExplosiveID1");
				_colonyConfig.MedalDropPN = csvReader.GetFloat("MedalDropPN");
				_colonyConfig.ColonySoldierPN = csvReader.GetFloat("ColonySoldierPN");
			}
		}


		/// <summary>
		/// Linear search that returns the first row whose idx equals tpye, or null when none does,
		/// so callers must handle null.
		/// </summary>
		public VoGdColonyBattle GetColonyBattle(int tpye)
		{
			foreach (VoGdColonyBattle voGdThisBattle in _colonyBattleList)
			{
				if (voGdThisBattle.idx == tpye)
				{
					return voGdThisBattle;
				}
			}

			return null;
		}

		/// <summary>
		/// Uses the same first-match search by idx over the colony item table. If the CSV has a
		/// duplicate idx, the later rows are unreachable here.
		/// </summary>
		public VoGdColonyItem GetColonyItem(int id)
		{
			foreach (VoGdColonyItem voGdSecretTreasure in _colonyItemList)
			{
				if (voGdSecretTreasure.idx == id)
				{
					return voGdSecretTreasure;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the held list itself, not a copy. Adding or removing entries through the result
		/// changes what GetColonyItem sees.
		/// </summary>
		public List<VoGdColonyItem> GetColonyItemAll()
		{
			return this._colonyItemList;
		}

		/// <summary>
		/// Also returns the live list. It is empty, never null, when the emedalshopitem asset is
		/// missing.
		/// </summary>
		public List<VoGdMedalShopItem> GetMedalShopItem()
		{
			return this._medalShopItemList;
		}

		/// <summary>
		/// Matches index against idx, not against list position. For example, index 3 finds the row
		/// whose idx is 3, wherever that row sits in the list.
		/// </summary>
		public VoGdColonyCity GetColonyCity(int index)
		{
			foreach (VoGdColonyCity voGdSecretTreasure in _colonyCityList)
			{
				if (index == voGdSecretTreasure.idx)
				{
					return voGdSecretTreasure;
				}
			}

			return null;
		}

		/// <summary>
		/// Searches _colonyTypeList, which holds the ecolonytype rows, by idx and returns null when
		/// nothing matches.
		/// </summary>
		public VoGdColonyType GetColonyCityType(int index)
		{
			foreach (VoGdColonyType voGdSecretTreasure in _colonyTypeList)
			{
				if (index == voGdSecretTreasure.idx)
				{
					return voGdSecretTreasure;
				}
			}

			return null;
		}

		/// <summary>
		/// Never null after construction, but its fields are set only if the asset had at least one
		/// data row.
		/// </summary>
		public VoGdColonyConfig GetColonyConfig()
		{
			return _colonyConfig;
		}
		public VoGdPlunderType GetPlunderType(int id)
		{
			foreach (VoGdPlunderType voGdSecretTreasure in _plunderTypeList)
			{
				if (voGdSecretTreasure.idx == id)
				{
					return voGdSecretTreasure;
				}
			}

			return null;
		}

		/// <summary>
		/// Looks up the explosive table by idx and returns null when index matches no row.
		/// </summary>
		public VoGdExplosive GetBombData(int index)
		{
			foreach (VoGdExplosive voGdThisBattle in _explosiveList)
			{
				if (index == voGdThisBattle.idx)
				{
					return voGdThisBattle;
				}
			}

			return null;
		}

		/// <summary>
		/// Compares rank with idx directly, so the ranking CSV's idx values must equal the rank
		/// numbers callers pass. A rank with no matching row gives null.
		/// </summary>
		public VoGdColonyRanking GetColonyRankRequital(int rank)
		{
			foreach (VoGdColonyRanking voGdColonyRanking in _colonyRankingList)
			{
				if (voGdColonyRanking.idx == rank)
				{
					return voGdColonyRanking;
				}
			}

			return null;
		}

		/// <summary>
		/// Public, unlike the other loaders here. Calling it again replaces _colonyRankingList with
		/// a freshly read list, and GetColonyRankRequital then sees only the new rows.
		/// </summary>
		public void LoadColonyRankingCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolonyranking"] as TextAsset;
			_colonyRankingList = new List<VoGdColonyRanking>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColonyRanking voGdColonyRanking = new VoGdColonyRanking();
				voGdColonyRanking.idx = csvReader.GetInt("idx");
				voGdColonyRanking.MedalCount = csvReader.GetInt("MedalCount");
				voGdColonyRanking.EExplosiveID = csvReader.GetInt("EExplosiveID");
				voGdColonyRanking.ExplosiveCount = csvReader.GetInt("ExplosiveCount");
				voGdColonyRanking.EItemTypeID = csvReader.GetInt("EItemTypeID");
				voGdColonyRanking.EItemID = csvReader.GetInt("EItemID");
				voGdColonyRanking.ItemCount = csvReader.GetInt("ItemCount");
				_colonyRankingList.Add(voGdColonyRanking);
			}
		}
	}
}
