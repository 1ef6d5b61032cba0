/*
 * Loads four research tables from text assets: research definitions, research type names, and two
 * per-level tables with 22 research columns each. The constructor calls every loader once. Each
 * loader reads its asset by key from the start controller's SortedList, always creates its list,
 * and parses rows in file order. Reads either hand back the whole definition list or scan it by
 * idx or by building level. The two per-level lookups find the row for a level and then pick one
 * of its 22 columns by research number, with 0 as the fallback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdResearch {
		/// <summary>
		/// Per-level rows with one int per research number (Research1..Research22), read by
		/// GetResearchDevExp.
		/// </summary>
		private List<VoGdResearchDevelopExploit> _researchExploitList;
		/// <summary>
		/// Same layout as the exploit table, read by GetResearchDevTime.
		/// </summary>
		private List<VoGdResearchDevelopTime> _researchTimeList;
		private List<VoGdResearch> _researchList;
		private List<VoGdResearchType> _researchTypeList;

		/// <summary>
		/// Each loader writes only its own field, so their order does not change the result; after
		/// construction all four lists exist, possibly empty.
		/// </summary>
		public DaoGdResearch() {
			LoadEResearchCsv();

			LoadEResearchtypeCsv();
			LoadEResearchdevelopexploitCsv();
			LoadEResearchdeveloptimeCsv();
		} // end DaoGdResearch

		/// <summary>
		/// Returns the internal list itself, not a copy, so adding or removing through the result
		/// changes what every later lookup sees.
		/// </summary>
		public List<VoGdResearch> GetResearchData() {
			return _researchList;
		}

		/// <summary>
		/// First row with a matching idx in file order, or null when none matches.
		/// </summary>
		public VoGdResearch GetResearchData(int idx) {
			foreach (VoGdResearch vo in _researchList) {
				if (vo.idx == idx) {
					return vo;
				}
			}

			return null;
		}

		/// <summary>
		/// The threshold is inclusive. Level 3 collects every row with BuildingLevel 1, 2 or 3,
		/// plus any with 0 or below, in table order. A new list is built on each call, so it is
		/// empty rather than null when nothing qualifies.
		/// </summary>
		public List<VoGdResearch> GetResearchDataByLevel(int level) {
			List<VoGdResearch> voList = new List<VoGdResearch>();

			foreach (VoGdResearch vor in _researchList) {
				if (vor.BuildingLevel <= level) {
					voList.Add(vor);
				}
			}

			return voList;
		}

		/// <summary>
		/// Finds the first row whose Level equals level and maps researchIdx 1..22 to the matching
		/// column. For example, level 5 with researchIdx 3 returns Research3 of the level-5 row.
		/// Later rows with the same level are never reached, because the switch returns on the
		/// first match.
		/// </summary>
		public int GetResearchDevExp(int level, int researchIdx) {
			foreach (VoGdResearchDevelopExploit vo in _researchExploitList) {
				if (vo.Level == level) {
					switch (researchIdx) {
						case 1:
							return vo.Research1;
						case 2:
							return vo.Research2;
						case 3:
							return vo.Research3;
						case 4:
							return vo.Research4;
						case 5:
							return vo.Research5;
						case 6:
							return vo.Research6;
						case 7:
							return vo.Research7;
						case 8:
							return vo.Research8;
						case 9:
							return vo.Research9;
						case 10:
							return vo.Research10;
						case 11:
							return vo.Research11;
						case 12:
							return vo.Research12;
						case 13:
							return vo.Research13;
						case 14:
							return vo.Research14;
						case 15:
							return vo.Research15;
						case 16:
							return vo.Research16;
						case 17:
							return vo.Research17;
						case 18:
							return vo.Research18;
						case 19:
							return vo.Research19;
						case 20:
							return vo.Research20;
						case 21:
							return vo.Research21;
						case 22:
							return vo.Research22;
						// A research number outside 1..22 yields 0 even when the level row exists.
						default:
							return 0;
					}
				}
			}

			// The same 0 is returned when no row has this level, so callers cannot tell a missing
			// level from an out-of-range index or a genuine zero cell.
			return 0;
		} // end GetResearchDevExp

		/// <summary>
		/// Mirrors GetResearchDevExp but reads the time table. A change to the research column
		/// count has to be made in both switches and in both loaders.
		/// </summary>
		public int GetResearchDevTime(int level, int researchIdx) {
			foreach (VoGdResearchDevelopTime vo in _researchTimeList) {
				if (vo.Level == level) {
					switch (researchIdx) {
						case 1:
							return vo.Research1;
						case 2:
							return vo.Research2;
						case 3:
							return vo.Research3;
						case 4:
							return vo.Research4;
						case 5:
							return vo.Research5;
						case 6:
							return vo.Research6;
						case 7:
							return vo.Research7;
						case 8:
							return vo.Research8;
						case 9:
							return vo.Research9;
						case 10:
							return vo.Research10;
						case 11:
							return vo.Research11;
						case 12:
							return vo.Research12;
						case 13:
							return vo.Research13;
						case 14:
							return vo.Research14;
						case 15:
							return vo.Research15;
						case 16:
							return vo.Research16;
						case 17:
							return vo.Research17;
						case 18:
							return vo.Research18;
						case 19:
							return vo.Research19;
						case 20:
							return vo.Research20;
						case 21:
							return vo.Research21;
						case 22:
							return vo.Research22;
						default:
							return 0;
					}
				}
			}

			return 0;
		} // end GetResearchDevTime

		/// <summary>
		/// Public, so a second call replaces _researchList with a freshly parsed list; lists
		/// returned earlier by GetResearchData keep pointing at the old one.
		/// </summary>
		public void LoadEResearchCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			// An absent key or a non-TextAsset value gives null here, which leaves the list empty.
			TextAsset ta = tl["eresearch"] as TextAsset;
			// Assigned before the null check so every lookup works on an empty list rather than
			// null.
			_researchList = new List<VoGdResearch>();

			if (ta == null) {
				return;
			}

			// Rows are appended in file order, which fixes the order of results from
			// GetResearchDataByLevel and which duplicate idx wins.
			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdResearch voGdResearch = new VoGdResearch();

				// Any int.Parse or float.Parse failure throws out of the loader, and from the
				// constructor aborts building the DAO.
				voGdResearch.idx = int.Parse(reader.GetString("idx"));
				voGdResearch.Name = reader.GetString("Name");
				voGdResearch.BuildingLevel = int.Parse(reader.GetString("BuildingLevel"));
				voGdResearch.BuildingLevelPN = int.Parse(reader.GetString("BuildingLevelPN"));
				voGdResearch.GuildMemberCount = int.Parse(reader.GetString("GuildMemberCount"));
				voGdResearch.NormalAttack = int.Parse(reader.GetString("NormalAttack"));
				voGdResearch.NormalDefence = int.Parse(reader.GetString("NormalDefence"));
				voGdResearch.SkillAttack = int.Parse(reader.GetString("SkillAttack"));
				voGdResearch.SkillDefence = int.Parse(reader.GetString("SkillDefence"));
				voGdResearch.MagicAttack = int.Parse(reader.GetString("MagicAttack"));
				voGdResearch.MagicDefence = int.Parse(reader.GetString("MagicDefence"));
				// float.Parse uses the invariant culture, so a decimal point is read the same way
				// on every locale.
				voGdResearch.DefaultResist = float.Parse(reader.GetString("DefaultResist"), CultureInfo.InvariantCulture);
				voGdResearch.DefaultCritical = float.Parse(reader.GetString("DefaultCritical"), CultureInfo.InvariantCulture);
				voGdResearch.DefaultEavsion = float.Parse(reader.GetString("DefaultEavsion"), CultureInfo.InvariantCulture);
				voGdResearch.DefaultCounterAttack = float.Parse(reader.GetString("DefaultCounterAttack"), CultureInfo.InvariantCulture);
				voGdResearch.NormalAttackRate = float.Parse(reader.GetString("NormalAttackRate"), CultureInfo.InvariantCulture);
				voGdResearch.SkillAttackRate = float.Parse(reader.GetString("SkillAttackRate"), CultureInfo.InvariantCulture);
				voGdResearch.MagicAttackRate = float.Parse(reader.GetString("MagicAttackRate"), CultureInfo.InvariantCulture);
				voGdResearch.DefenceRate = float.Parse(reader.GetString("DefenceRate"), CultureInfo.InvariantCulture);
				voGdResearch.ExploitRate = float.Parse(reader.GetString("ExploitRate"), CultureInfo.InvariantCulture);
				voGdResearch.RecoveryRate = float.Parse(reader.GetString("RecoveryRate"), CultureInfo.InvariantCulture);
				voGdResearch.DefaultFoodConsume = float.Parse(reader.GetString("DefaultFoodConsume"), CultureInfo.InvariantCulture);
				voGdResearch.BuildingBreakRate = float.Parse(reader.GetString("BuildingBreakRate"), CultureInfo.InvariantCulture);
				voGdResearch.BuildingDestroyRate = float.Parse(reader.GetString("BuildingDestroyRate"), CultureInfo.InvariantCulture);
				voGdResearch.DamageDecreaseRate = float.Parse(reader.GetString("DamageDecreaseRate"), CultureInfo.InvariantCulture);
				// Text columns are stored as read, with no parsing or trimming here.
				voGdResearch.ImageName = reader.GetString("ImageName");
				voGdResearch.EResearchTypeID = int.Parse(reader.GetString("EResearchTypeID"));
				voGdResearch.ResearchDesc = reader.GetString("ResearchDesc");

				_researchList.Add(voGdResearch);
			}
		} // end LoadEResearchCsv

		public void LoadEResearchtypeCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eresearchtype"] as TextAsset;
			_researchTypeList = new List<VoGdResearchType>();

			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdResearchType voGdResearchType = new VoGdResearchType();

				voGdResearchType.idx = int.Parse(reader.GetString("idx"));
				voGdResearchType.Name = reader.GetString("Name");

				_researchTypeList.Add(voGdResearchType);
			}
		}

		/// <summary>
		/// Every row must supply all of Research1..Research22 plus idx and Level, or parsing that
		/// row fails.
		/// </summary>
		public void LoadEResearchdevelopexploitCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eresearchdevelopexploit"] as TextAsset;
			_researchExploitList = new List<VoGdResearchDevelopExploit>();

			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdResearchDevelopExploit voGdResearchDevelopExploit = new VoGdResearchDevelopExploit();

				voGdResearchDevelopExploit.idx = int.Parse(reader.GetString("idx"));
				// Level is the match key for GetResearchDevExp; when a level repeats, the first
				// row in the file is the one used.
				voGdResearchDevelopExploit.Level = int.Parse(reader.GetString("Level"));
				voGdResearchDevelopExploit.Research1 = int.Parse(reader.GetString("Research1"));
				voGdResearchDevelopExploit.Research2 = int.Parse(reader.GetString("Research2"));
				voGdResearchDevelopExploit.Research3 = int.Parse(reader.GetString("Research3"));
				voGdResearchDevelopExploit.Research4 = int.Parse(reader.GetString("Research4"));
				voGdResearchDevelopExploit.Research5 = int.Parse(reader.GetString("Research5"));
				voGdResearchDevelopExploit.Research6 = int.Parse(reader.GetString("Research6"));
				voGdResearchDevelopExploit.Research7 = int.Parse(reader.GetString("Research7"));
				voGdResearchDevelopExploit.Research8 = int.Parse(reader.GetString("Research8"));
				voGdResearchDevelopExploit.Research9 = int.Parse(reader.GetString("Research9"));
				voGdResearchDevelopExploit.Research10 = int.Parse(reader.GetString("Research10"));
				voGdResearchDevelopExploit.Research11 = int.Parse(reader.GetString("Research11"));
				voGdResearchDevelopExploit.Research12 = int.Parse(reader.GetString("Research12"));
				voGdResearchDevelopExploit.Research13 = int.Parse(reader.GetString("Research13"));
				voGdResearchDevelopExploit.Research14 = int.Parse(reader.GetString("Research14"));
				voGdResearchDevelopExploit.Research15 = int.Parse(reader.GetString("Research15"));
				voGdResearchDevelopExploit.Research16 = int.Parse(reader.GetString("Research16"));
				voGdResearchDevelopExploit.Research17 = int.Parse(reader.GetString("Research17"));
				voGdResearchDevelopExploit.Research18 = int.Parse(reader.GetString("Research18"));
				voGdResearchDevelopExploit.Research19 = int.Parse(reader.GetString("Research19"));
				voGdResearchDevelopExploit.Research20 = int.Parse(reader.GetString("Research20"));
				voGdResearchDevelopExploit.Research21 = int.Parse(reader.GetString("Research21"));
				voGdResearchDevelopExploit.Research22 = int.Parse(reader.GetString("Research22"));

				_researchExploitList.Add(voGdResearchDevelopExploit);
			}
		}

		/// <summary>
		/// Same row shape and parsing rules as the exploit loader, writing into _researchTimeList
		/// instead.
		/// </summary>
		public void LoadEResearchdeveloptimeCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eresearchdeveloptime"] as TextAsset;
			_researchTimeList = new List<VoGdResearchDevelopTime>();

			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdResearchDevelopTime voGdResearchDevelopTime = new VoGdResearchDevelopTime();

				voGdResearchDevelopTime.idx = int.Parse(reader.GetString("idx"));
				// Level is the match key for GetResearchDevTime; duplicate levels resolve to the
				// earliest row.
				voGdResearchDevelopTime.Level = int.Parse(reader.GetString("Level"));
				voGdResearchDevelopTime.Research1 = int.Parse(reader.GetString("Research1"));
				voGdResearchDevelopTime.Research2 = int.Parse(reader.GetString("Research2"));
				voGdResearchDevelopTime.Research3 = int.Parse(reader.GetString("Research3"));
				voGdResearchDevelopTime.Research4 = int.Parse(reader.GetString("Research4"));
				voGdResearchDevelopTime.Research5 = int.Parse(reader.GetString("Research5"));
				voGdResearchDevelopTime.Research6 = int.Parse(reader.GetString("Research6"));
				voGdResearchDevelopTime.Research7 = int.Parse(reader.GetString("Research7"));
				voGdResearchDevelopTime.Research8 = int.Parse(reader.GetString("Research8"));
				voGdResearchDevelopTime.Research9 = int.Parse(reader.GetString("Research9"));
				voGdResearchDevelopTime.Research10 = int.Parse(reader.GetString("Research10"));
				voGdResearchDevelopTime.Research11 = int.Parse(reader.GetString("Research11"));
				voGdResearchDevelopTime.Research12 = int.Parse(reader.GetString("Research12"));
				voGdResearchDevelopTime.Research13 = int.Parse(reader.GetString("Research13"));
				voGdResearchDevelopTime.Research14 = int.Parse(reader.GetString("Research14"));
				voGdResearchDevelopTime.Research15 = int.Parse(reader.GetString("Research15"));
				voGdResearchDevelopTime.Research16 = int.Parse(reader.GetString("Research16"));
				voGdResearchDevelopTime.Research17 = int.Parse(reader.GetString("Research17"));
				voGdResearchDevelopTime.Research18 = int.Parse(reader.GetString("Research18"));
				voGdResearchDevelopTime.Research19 = int.Parse(reader.GetString("Research19"));
				voGdResearchDevelopTime.Research20 = int.Parse(reader.GetString("Research20"));
				voGdResearchDevelopTime.Research21 = int.Parse(reader.GetString("Research21"));
				voGdResearchDevelopTime.Research22 = int.Parse(reader.GetString("Research22"));

				_researchTimeList.Add(voGdResearchDevelopTime);
			}
		} // end LoadEResearchdeveloptimeCsv
	}
}
