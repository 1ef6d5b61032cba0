/*
 * Four guild lookup tables are built from CSV text assets held by the start screen's controller.
 * The constructor runs one loader per table, and each loader fills only its own list from
 * header-named columns, so the loaders share no state and their order does not matter. Lookups
 * scan a list from front to back: titles and researches match on idx, cost and mark rows match on
 * Level. A missing asset leaves its list empty, so every lookup on that table returns null.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Guild tables: titles ("eguildtitle"), researches ("eguildresearch"), research cost per level
	/// ("eguildresearchdevelopcoin") and mark levels ("eguildmarklevel"), each read once in the
	/// constructor.
	/// </summary>
	public class DaoGdGuild
	{
		/// <summary>
		/// Each list is assigned by its loader before the asset check, so none is null after
		/// construction, and rows stay in file order.
		/// </summary>
		List<VoGdGuildTitle> _titleList;
		List<VoGdGuildResearch> _researchList;
		List<VoGdGuildResearchDevelopCoin> _researchDevelopCoinList;
		List<VoGdGuildMarkLevel> _markLevelList;

		/// <summary>
		/// Needs a GameObject named Panel with a VMStartController in the scene; an asset absent
		/// from its TextAssetList leaves only that table empty.
		/// </summary>
		public DaoGdGuild()
		{
			LoadEGuildTitleCsv();
			LoadEGuildResearchCsv();
			LoadEGuildResearchDevelopCoinCsv();
			LoadEGuildMarkLevelCsv();
		}

		/// <summary>
		/// First title row whose idx matches (the member's EGuildTitleID), or null.
		/// </summary>
		public VoGdGuildTitle GetTitle(int index)
		{
			// Linear scan: if idx values repeat, the earlier row in the file wins and the later
			// ones are never returned.
			foreach (VoGdGuildTitle vo in _titleList)
			{
				if (vo.idx == index)
				{
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// First research row whose idx matches, or null.
		/// </summary>
		public VoGdGuildResearch GetTech(int index)
		{
			foreach (VoGdGuildResearch vo in _researchList)
			{
				if (vo.idx == index)
				{
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// First cost row whose Level matches (not idx), or null; VGuildTechTab passes a research
		/// level and reads column ResearchN for research N.
		/// </summary>
		public VoGdGuildResearchDevelopCoin GetTechInfor(int level)
		{
			// Level, not idx, is the key here, so a level with no row, such as 0, gives null.
			foreach (VoGdGuildResearchDevelopCoin vo in _researchDevelopCoinList)
			{
				if (vo.Level == level)
				{
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// First mark row whose Level matches (not idx), or null.
		/// </summary>
		public VoGdGuildMarkLevel GetGuildMarkLevelUp(int level)
		{
			foreach (VoGdGuildMarkLevel vo in _markLevelList)
			{
				if (vo.Level == level)
				{
					return vo;
				}
			}

			return null;
		}

		void LoadEGuildTitleCsv()
		{
			// The non-generic SortedList indexer gives null for an absent key, and the as cast
			// gives null for an entry that is not a TextAsset, so both cases reach the empty-table
			// return below.
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eguildtitle"] as TextAsset;
			_titleList = new List<VoGdGuildTitle>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			// Read the header before any rows, so the name-based GetInt and GetString calls below
			// can find their columns.
			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdGuildTitle voGdGuildTitle = new VoGdGuildTitle();
				voGdGuildTitle.idx = csvReader.GetInt("idx");
				voGdGuildTitle.Name = csvReader.GetString("Name");
				// The Is* permission columns and the management columns are kept as raw ints, not
				// bools, so callers compare the numbers themselves.
				voGdGuildTitle.IsRetire = csvReader.GetInt("IsRetire");
				voGdGuildTitle.IsKick = csvReader.GetInt("IsKick");
				voGdGuildTitle.IsRequestAccept = csvReader.GetInt("IsRequestAccept");
				voGdGuildTitle.IsChangeGuildMark = csvReader.GetInt("IsChangeGuildMark");
				voGdGuildTitle.IsChangeMessage = csvReader.GetInt("IsChangeMessage");
				voGdGuildTitle.IsGuildWar = csvReader.GetInt("IsGuildWar");
				voGdGuildTitle.IsTransfer = csvReader.GetInt("IsTransfer");
				voGdGuildTitle.MaxTitleMember = csvReader.GetInt("MaxTitleMember");
				voGdGuildTitle.NeedContribution = csvReader.GetInt("NeedContribution");
				voGdGuildTitle.FoodReceiveCount = csvReader.GetInt("FoodReceiveCount");
				voGdGuildTitle.NeedRanking = csvReader.GetInt("NeedRanking");
				voGdGuildTitle.SendMail = csvReader.GetInt("SendMail");
				voGdGuildTitle.ManageNotice = csvReader.GetInt("ManageNotice");
				voGdGuildTitle.ManageOpinion = csvReader.GetInt("ManageOpinion");

				_titleList.Add(voGdGuildTitle);
			}
		}

		void LoadEGuildResearchCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eguildresearch"] as TextAsset;
			_researchList = new List<VoGdGuildResearch>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdGuildResearch voGdGuildResearch = new VoGdGuildResearch();
				voGdGuildResearch.idx = csvReader.GetInt("idx");
				voGdGuildResearch.Name = csvReader.GetString("Name");
				// ResearchPN and DefaultPN are the only columns in these four tables read as
				// floats; every other number here is an int.
				voGdGuildResearch.ResearchPN = csvReader.GetFloat("ResearchPN");
				voGdGuildResearch.NeedGuildLevel = csvReader.GetInt("NeedGuildLevel");
				voGdGuildResearch.DefaultPN = csvReader.GetFloat("DefaultPN");
				voGdGuildResearch.Description = csvReader.GetString("Description");

				_researchList.Add(voGdGuildResearch);
			}
		}

		void LoadEGuildResearchDevelopCoinCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eguildresearchdevelopcoin"] as TextAsset;
			_researchDevelopCoinList = new List<VoGdGuildResearchDevelopCoin>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdGuildResearchDevelopCoin voGdGuildResearchDevelopCoin = new VoGdGuildResearchDevelopCoin();
				voGdGuildResearchDevelopCoin.idx = csvReader.GetInt("idx");
				voGdGuildResearchDevelopCoin.Level = csvReader.GetInt("Level");
				// One column per research id 1 to 10. For example, to get the cost at level 4 of
				// research 7, a caller takes the Level 4 row from GetTechInfor and reads its
				// Research7.
				voGdGuildResearchDevelopCoin.Research1 = csvReader.GetInt("Research1");
				voGdGuildResearchDevelopCoin.Research2 = csvReader.GetInt("Research2");
				voGdGuildResearchDevelopCoin.Research3 = csvReader.GetInt("Research3");
				voGdGuildResearchDevelopCoin.Research4 = csvReader.GetInt("Research4");
				voGdGuildResearchDevelopCoin.Research5 = csvReader.GetInt("Research5");
				voGdGuildResearchDevelopCoin.Research6 = csvReader.GetInt("Research6");
				voGdGuildResearchDevelopCoin.Research7 = csvReader.GetInt("Research7");
				voGdGuildResearchDevelopCoin.Research8 = csvReader.GetInt("Research8");
				voGdGuildResearchDevelopCoin.Research9 = csvReader.GetInt("Research9");
				voGdGuildResearchDevelopCoin.Research10 = csvReader.GetInt("Research10");

				_researchDevelopCoinList.Add(voGdGuildResearchDevelopCoin);
			}
		}

		void LoadEGuildMarkLevelCsv()
		{
			SortedList sortedList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			TextAsset textAsset = sortedList["eguildmarklevel"] as TextAsset;
			_markLevelList = new List<VoGdGuildMarkLevel>();

			if (textAsset == null)
			{
				return;
			}

			CSVReader csvReader = new CSVReader(textAsset.text);

			csvReader.ReadHeader();

			while (csvReader.Read())
			{
				VoGdGuildMarkLevel voGdGuildMarkLevel = new VoGdGuildMarkLevel();
				voGdGuildMarkLevel.idx = csvReader.GetInt("idx");
				voGdGuildMarkLevel.Level = csvReader.GetInt("Level");
				// GetGuildMarkLevelUp matches on this Level, so the idx read above is stored but
				// plays no part in the lookup.
				voGdGuildMarkLevel.IncreaseCount = csvReader.GetInt("IncreaseCount");
				voGdGuildMarkLevel.NeedPoint = csvReader.GetInt("NeedPoint");

				_markLevelList.Add(voGdGuildMarkLevel);
			}
		}
	}
}
