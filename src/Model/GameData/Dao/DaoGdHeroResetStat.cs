using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Hero stat reset options, loaded once from the "eheroresetstat" asset at construction.
	/// </summary>
	public class DaoGdHeroResetStat
	{
		List<VoGdEHeroResetStat> _list;

		public DaoGdHeroResetStat()
		{
			LoadEHeroResetStatCsv();
		}

		/// <summary>
		/// Returns the live list in file order; NurtureTap reads the options by position (0, 1, 2).
		/// </summary>
		public List<VoGdEHeroResetStat> GetHeroResetStatData()
		{
			return _list;
		}

		void LoadEHeroResetStatCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eheroresetstat"] as TextAsset;
			_list = new List<VoGdEHeroResetStat>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdEHeroResetStat voGdEHeroResetStat = new VoGdEHeroResetStat();
				voGdEHeroResetStat.idx = csvReader.GetInt("idx");
				voGdEHeroResetStat.Name = csvReader.GetString("Name");
				voGdEHeroResetStat.MinValue = csvReader.GetInt("MinValue");
				voGdEHeroResetStat.MaxIncreaseValue = csvReader.GetInt("MaxIncreaseValue");
				voGdEHeroResetStat.ExploitPN = csvReader.GetInt("ExploitPN");
				voGdEHeroResetStat.NeedPoint = csvReader.GetInt("NeedPoint");
				voGdEHeroResetStat.EVIPID = csvReader.GetInt("EVIPID");

				_list.Add(voGdEHeroResetStat);
			}
		}
	}
}
