/*
 * Hero definitions are read from the ehero text asset into one list when the object is built, and
 * GetHeroData then scans that list for an idx. The asset comes from the VMStartController on the
 * object named Panel, so that object must exist at construction. A missing asset leaves the list
 * empty, and every lookup then returns null.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Hero rows, loaded once from the "ehero" asset at construction and looked up by idx (EHeroID).
	/// </summary>
	public class DaoGdHero
	{
		/// <summary>
		/// Rows are kept in file order. The list is assigned before the asset check, so it is never
		/// null after construction.
		/// </summary>
		List<VoGdHero> _list;

		public DaoGdHero()
		{
			LoadEHeroCsv();
		}

		/// <summary>
		/// First row whose idx matches, or null when none does or the asset was missing.
		/// </summary>
		public VoGdHero GetHeroData(int val)
		{
			// First match wins, so a repeated idx hides its later rows.
			foreach (VoGdHero vo in _list)
			{
				if (vo.idx == val)
				{
					return vo;
				}
			}

			return null;
		}

		void LoadEHeroCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["ehero"] as TextAsset;
			// The list is created before the null check, so a missing asset still leaves an empty
			// list that GetHeroData can iterate.
			_list = new List<VoGdHero>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdHero voGdHero = new VoGdHero();
				voGdHero.idx = csvReader.GetInt("idx");
				// Name, ImageName and Desc are the only text columns; every other field, the
				// awakening ones included, is read as an int.
				voGdHero.Name = csvReader.GetString("Name");
				voGdHero.ESoldierID = csvReader.GetInt("ESoldierID");
				voGdHero.ESkillID = csvReader.GetInt("ESkillID");
				voGdHero.LeaderShip = csvReader.GetInt("LeaderShip");
				voGdHero.Brave = csvReader.GetInt("Brave");
				voGdHero.Intellect = csvReader.GetInt("Intellect");
				voGdHero.SoldierCount = csvReader.GetInt("SoldierCount");
				voGdHero.SoldierAddCount = csvReader.GetInt("SoldierAddCount");
				voGdHero.NormalAttack = csvReader.GetInt("NormalAttack");
				voGdHero.NormalDefence = csvReader.GetInt("NormalDefence");
				voGdHero.SkillAttack = csvReader.GetInt("SkillAttack");
				voGdHero.SkillDefence = csvReader.GetInt("SkillDefence");
				voGdHero.MagicAttack = csvReader.GetInt("MagicAttack");
				voGdHero.MagicDefence = csvReader.GetInt("MagicDefence");
				voGdHero.ESoldierTitleID = csvReader.GetInt("ESoldierTitleID");
				voGdHero.NeedCoin = csvReader.GetInt("NeedCoin");
				voGdHero.ImageName = csvReader.GetString("ImageName");
				voGdHero.Desc = csvReader.GetString("Desc");

				voGdHero.AwakeningLevel = csvReader.GetInt("AwakeningLevel");
				voGdHero.AwakeningEHeroID = csvReader.GetInt("AwakeningEHeroID");
				voGdHero.AAwakeningItem = csvReader.GetInt("AAwakeningItem");
				voGdHero.BAwakeningItem = csvReader.GetInt("BAwakeningItem");
				voGdHero.CAwakeningItem = csvReader.GetInt("CAwakeningItem");

				_list.Add(voGdHero);
			}
		}
	}
}
