using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Hero experience per level, loaded once from the "eheroexp" asset at construction and looked
	/// up by the Level column rather than by idx. Exp is what one level takes; TotlaExp is the total
	/// a hero has gained on finishing that level, so a hero of level L has
	/// TotlaExp(L-1) &lt;= Exp &lt; TotlaExp(L) (the hero screens show Exp - TotlaExp(L-1) out of Exp(L)).
	/// </summary>
	public class DaoGdHeroExp
	{
		List<VoGdHeroExp> _list;

		public DaoGdHeroExp()
		{
			LoadEHeroExpCsv();
		}

		/// <summary>
		/// First row whose Level equals level, or null when none does.
		/// </summary>
		public VoGdHeroExp GetHeroExpData(int level)
		{
			foreach (VoGdHeroExp vo in _list)
			{
				if (vo.Level == level)
				{
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// TotlaExp of the row whose Level equals level, or 0 when there is none (so level 0 gives 0).
		/// </summary>
		public int GetTotalExp(int level)
		{
			VoGdHeroExp vo = GetHeroExpData(level);
			if (vo == null)
			{
				return 0;
			}

			return vo.TotlaExp;
		}

		/// <summary>
		/// The level a hero with this total exp is at: the lowest Level whose TotlaExp is still above
		/// exp; past every row, the highest Level in the table; 1 when the table is empty.
		/// </summary>
		public int GetLevel(int exp)
		{
			int level = -1;
			int maxLevel = 1;

			foreach (VoGdHeroExp vo in _list)
			{
				if (exp < vo.TotlaExp && (level < 0 || vo.Level < level))
				{
					level = vo.Level;
				}

				if (vo.Level > maxLevel)
				{
					maxLevel = vo.Level;
				}
			}

			if (level < 0)
			{
				return maxLevel;
			}

			return level;
		}

		void LoadEHeroExpCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eheroexp"] as TextAsset;
			_list = new List<VoGdHeroExp>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdHeroExp voGdHeroExp = new VoGdHeroExp();
				voGdHeroExp.idx = csvReader.GetInt("idx");
				voGdHeroExp.Level = csvReader.GetInt("Level");
				voGdHeroExp.Exp = csvReader.GetInt("Exp");
				voGdHeroExp.TotlaExp = csvReader.GetInt("TotlaExp");

				_list.Add(voGdHeroExp);
			}
		}
	}
}
