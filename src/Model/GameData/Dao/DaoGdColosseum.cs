/*
 * Loads the colosseum requital, item, shop item, requital type, return type and config tables from
 * named CSV text assets and serves them to callers. The constructor calls all six loaders once.
 * Each loader is public and returns what it stored, so a later call rebuilds that table as a fresh
 * instance, while lists handed out earlier keep their old rows. The getters return the held
 * instances directly, and GetArenaItem scans _listitem by idx.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	public class DaoGdColosseum
	{
		/// <summary>
		/// Read by GetArenaRequital and LastArenaRequital in CSV row order; LastArenaRequital
		/// depends on that order.
		/// </summary>
		List<VoGdColosseumRequital> _listrequital;
		List<VoGdColosseumItem> _listitem;
		List<VoGdColosseumShopItem> _listshopitem;
		List<VoGdColosseumRequitalType> _listrequitaltype;
		List<VoGdColosseumReturnType> _listreturntype;
		/// <summary>
		/// A single config object. Each row of colosseumconfig overwrites it, so the last row wins.
		/// </summary>
		VoGdColosseumConfig _config;

		/// <summary>
		/// Requires the "Panel" object with VMStartController in the scene, because GameObject.Find
		/// returns null otherwise and the chained GetComponent call throws. The loaders' return
		/// values are discarded here; the fields carry the results.
		/// </summary>
		public DaoGdColosseum()
		{
			LoadEColosseumRequital();
			LoadEColosseumItem();
			LoadEColosseumShopItem();
			LoadEColosseumRequitalType();
			LoadEColosseumReturnType();
			LoadColosseumConfig();
		}

		public List<VoGdColosseumRequital> LoadEColosseumRequital()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolosseumrequital"] as TextAsset;
			// Assigned before the null check, so both this method and GetArenaRequital return an
			// empty list, never null, when the asset is absent.
			_listrequital = new List<VoGdColosseumRequital>();

			if (textAsset == null)
			{
				// Returns the field rather than a new list, so the returned object is the same one
				// the getters later hand out.
				return _listrequital;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColosseumRequital requital = new VoGdColosseumRequital();
				requital.idx = csvReader.GetInt("idx");
				requital.Coin = csvReader.GetInt("Coin");
				requital.Fame = csvReader.GetInt("Fame");
				requital.EJewelryGradeID = csvReader.GetInt("EJewelryGradeID");
				requital.JewelryCount = csvReader.GetInt("JewelryCount");
				requital.ColPoint = csvReader.GetInt("ColPoint");

				_listrequital.Add(requital);
			}
			return _listrequital;
		}

		public List<VoGdColosseumItem> LoadEColosseumItem()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolosseumitem"] as TextAsset;
			_listitem = new List<VoGdColosseumItem>();

			if (textAsset == null)
			{
				return _listitem;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColosseumItem item = new VoGdColosseumItem();
				item.idx = csvReader.GetInt("idx");
				item.EColosseumItemTypeID = csvReader.GetInt("EColosseumItemTypeID");
				item.EColosseumItemGrade = csvReader.GetInt("EColosseumItemGrade");
				item.Name = csvReader.GetString("Name");
				// The Hp column feeds SoldierCount, so the CSV header must still say Hp for this
				// value to load.
				item.SoldierCount = csvReader.GetInt("Hp");
				item.LeaderShip = csvReader.GetInt("LeaderShip");
				item.Brave = csvReader.GetInt("Brave");
				item.Intellect = csvReader.GetInt("Intellect");
				item.IconName = csvReader.GetString("IconName");
				item.IconDesc = csvReader.GetString("IconDesc");
				_listitem.Add(item);
			}
			return _listitem;
		}

		public List<VoGdColosseumShopItem> LoadEColosseumShopItem()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolosseumshopitem"] as TextAsset;
			_listshopitem = new List<VoGdColosseumShopItem>();

			if (textAsset == null)
			{
				return _listshopitem;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColosseumShopItem item = new VoGdColosseumShopItem();
				item.idx = csvReader.GetInt("idx");
				item.TypeID = csvReader.GetInt("TypeID");
				item.SellItemID = csvReader.GetInt("SellItemID");
				item.ColoPoint = csvReader.GetInt("ColoPoint");
				item.CashPoint = csvReader.GetInt("CashPoint");
				// IsVisible is kept as an int; any filtering of rows by it is left to callers.
				item.IsVisible = csvReader.GetInt("IsVisible");
				_listshopitem.Add(item);
			}
			return _listshopitem;
		}

		public List<VoGdColosseumRequitalType> LoadEColosseumRequitalType()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolosseumrequitaltype"] as TextAsset;
			_listrequitaltype = new List<VoGdColosseumRequitalType>();

			if (textAsset == null)
			{
				return _listrequitaltype;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColosseumRequitalType item = new VoGdColosseumRequitalType();
				item.idx = csvReader.GetInt("idx");
				item.Name = csvReader.GetString("Name");
				item.NeedPoint = csvReader.GetInt("NeedPoint");
				// RequitalRate is filled from the CoinValue column, not from a column with its own
				// name.
				item.RequitalRate = csvReader.GetInt("CoinValue");
				item.FameValue = csvReader.GetInt("FameValue");
				// PointValue is the only float in this row; NeedPoint, CoinValue and FameValue use
				// GetInt.
				item.PointValue = csvReader.GetFloat("PointValue");
				_listrequitaltype.Add(item);
			}
			return _listrequitaltype;
		}

		public List<VoGdColosseumReturnType> LoadEColosseumReturnType()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ecolosseumreturntype"] as TextAsset;
			_listreturntype = new List<VoGdColosseumReturnType>();

			if (textAsset == null)
			{
				return _listreturntype;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdColosseumReturnType item = new VoGdColosseumReturnType();
				item.idx = csvReader.GetInt("idx");
				item.Name = csvReader.GetString("Name");
				item.Point = csvReader.GetInt("Point");
				// ReturnRate is read as a float and Point as an int.
				item.ReturnRate = csvReader.GetFloat("ReturnRate");
				_listreturntype.Add(item);
			}
			return _listreturntype;
		}

		public VoGdColosseumConfig LoadColosseumConfig()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["colosseumconfig"] as TextAsset;

			// Allocated before the null check, so GetArenaConfig returns a default-constructed
			// config when the asset is missing, with its fields left unset.
			_config = new VoGdColosseumConfig();

			if (textAsset == null)
			{
				return _config;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			// Every row writes into the same _config. With several data rows, only the last row's
			// values remain.
			while (csvReader.Read())
			{
				_config.idx = csvReader.GetInt("idx");
				_config.InitInterval = csvReader.GetInt("InitInterval");
				_config.MaxStatPoint = csvReader.GetInt("MaxStatPoint");
				_config.WaittingTime = csvReader.GetInt("WaittingTime");
				_config.DelayTime = csvReader.GetInt("DelayTime");
				_config.InitPoint = csvReader.GetInt("InitPoint");
				_config.BattleCount = csvReader.GetInt("BattleCount");
				_config.AddCountNeedPoint = csvReader.GetInt("AddCountNeedPoint");
				_config.HPPoint = csvReader.GetInt("HPPoint");
				_config.LeaderShipPoint = csvReader.GetInt("LeaderShipPoint");
				_config.BravePoint = csvReader.GetInt("BravePoint");
				_config.IntellectPoint = csvReader.GetInt("IntellectPoint");
				_config.NoramlAttackPoint = csvReader.GetInt("NoramlAttackPoint");
				_config.NormalDefencePoint = csvReader.GetInt("NormalDefencePoint");
				_config.SkillAttackPoint = csvReader.GetInt("SkillAttackPoint");
				_config.SkillDefencePoint = csvReader.GetInt("SkillDefencePoint");
				_config.MagicAttackPoint = csvReader.GetInt("MagicAttackPoint");
				_config.MagicDefencePoint = csvReader.GetInt("MagicDefencePoint");
				_config.InitHeroSlot = csvReader.GetInt("InitHeroSlot");
				// NeedPointOpenSlot2 to NeedPointOpenSlot5 are four separate columns; no slot 1
				// column is read.
				_config.NeedPointOpenSlot2 = csvReader.GetInt("NeedPointOpenSlot2");
				_config.NeedPointOpenSlot3 = csvReader.GetInt("NeedPointOpenSlot3");
				_config.NeedPointOpenSlot4 = csvReader.GetInt("NeedPointOpenSlot4");
				_config.NeedPointOpenSlot5 = csvReader.GetInt("NeedPointOpenSlot5");
				_config.EnemyPlayerCount = csvReader.GetInt("EnemyPlayerCount");
				_config.ReplayCount = csvReader.GetInt("ReplayCount");
				_config.WinnerPoint = csvReader.GetInt("WinnerPoint");
				_config.LoserPoint = csvReader.GetInt("LoserPoint");

				_config.MinRequitalPoint = csvReader.GetInt("MinRequitalPoint");
				_config.DefaultRandomCount = csvReader.GetInt("DefaultRandomCount");
				_config.BaseStatValue = csvReader.GetInt("BaseStatValue");
				_config.TotalStatValue = csvReader.GetInt("TotalStatValue");
				_config.RandomAddStat = csvReader.GetInt("RandomAddStat");
				_config.JoinLevel = csvReader.GetInt("JoinLevel");

				// The Limit* columns are read alongside the matching *Point columns above, and
				// nothing here checks one against the other.
				_config.LimitSoldierPoint = csvReader.GetInt("LimitSoldierPoint");
				_config.LimitLeadershipPoint = csvReader.GetInt("LimitLeadershipPoint");
				_config.LimitBravePoint = csvReader.GetInt("LimitBravePoint");
				_config.LimitIntellectPoint = csvReader.GetInt("LimitIntellectPoint");
				_config.LimitNormalAttackPoint = csvReader.GetInt("LimitNormalAttackPoint");
				_config.LimitNormalDefencePoint = csvReader.GetInt("LimitNormalDefencePoint");
				_config.LimitSkillAttackPoint = csvReader.GetInt("LimitSkillAttackPoint");
				_config.LimitSkillDefencePoint = csvReader.GetInt("LimitSkillDefencePoint");
				_config.LimitMagicAttackPoint = csvReader.GetInt("LimitMagicAttackPoint");
				_config.LimitMagicDefencePoint = csvReader.GetInt("LimitMagicDefencePoint");
			}

			return _config;
		}

		public VoGdColosseumConfig GetArenaConfig()
		{
			return _config;
		}

		public List<VoGdColosseumRequital> GetArenaRequital()
		{
			return _listrequital;
		}

		/// <summary>
		/// Returns the final row in CSV order. With an empty _listrequital, Count - 1 is -1 and the
		/// indexer throws ArgumentOutOfRangeException, so this needs at least one loaded row.
		/// </summary>
		public VoGdColosseumRequital LastArenaRequital()
		{
			return _listrequital[_listrequital.Count - 1];
		}

		public List<VoGdColosseumItem> GetArenaItemList()
		{
			return _listitem;
		}

		/// <summary>
		/// Linear scan for the first item whose idx matches; returns null when none does.
		/// </summary>
		public VoGdColosseumItem GetArenaItem(int idx)
		{
			foreach (VoGdColosseumItem itme in _listitem)
			{
				if (itme.idx == idx)
				{
					return itme;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the live list, not a copy, with rows of every IsVisible value included.
		/// </summary>
		public List<VoGdColosseumShopItem> GetArenaShop()
		{
			return _listshopitem;
		}

		public List<VoGdColosseumRequitalType> GetArenaRequitalType()
		{
			return _listrequitaltype;
		}

		public List<VoGdColosseumReturnType> GetArenaReturn()
		{
			return _listreturntype;
		}
	}
}
