/*
 * Loads season rows from the eseason text asset once, in the constructor, and looks them up by idx
 * with a linear scan. Flags and reset values are kept as the ints read from the CSV, and only
 * FoodProductRate is parsed as a float.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdSeasonTable {
		private List<VoGdSeason> _list;

		public DaoGdSeasonTable() {
			LoadESeasonCsv();
		}

		/// <summary>
		/// Returns the first row whose idx matches, or null when none does, so callers must
		/// null-check before reading fields.
		/// </summary>
		public VoGdSeason GetSessionData(int idx) {
			foreach (VoGdSeason vo in _list) {
				if (vo.idx == idx) {
					return vo;
				}
			}

			return null;
		}

		private void LoadESeasonCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["eseason"] as TextAsset;
			// Created before the null check so a missing asset yields an empty list and lookups
			// return null rather than throwing.
			_list = new List<VoGdSeason>();

			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdSeason voGdSeason = new VoGdSeason();

				// A blank or non-numeric cell in any int column throws, and the exception escapes
				// the constructor.
				voGdSeason.idx = int.Parse(reader.GetString("idx"));
				voGdSeason.Name = reader.GetString("Name");
				voGdSeason.TaxCount = int.Parse(reader.GetString("TaxCount"));
				voGdSeason.IsPK = int.Parse(reader.GetString("IsPK"));
				// Parsed with the invariant culture so a value like 1.5 reads the same on every
				// device locale.
				voGdSeason.FoodProductRate = float.Parse(reader.GetString("FoodProductRate"), System.Globalization.CultureInfo.InvariantCulture);
				voGdSeason.IsEventBattle = int.Parse(reader.GetString("IsEventBattle"));
				voGdSeason.EBattleArmyResetTime1 = int.Parse(reader.GetString("EBattleArmyResetTime1"));
				voGdSeason.EBattleArmyResetTime2 = int.Parse(reader.GetString("EBattleArmyResetTime2"));
				voGdSeason.EBattleArmyResetTime3 = int.Parse(reader.GetString("EBattleArmyResetTime3"));
				voGdSeason.EBattleArmyResetTime4 = int.Parse(reader.GetString("EBattleArmyResetTime4"));
				voGdSeason.MilitaryCommandResetTime1 = int.Parse(reader.GetString("MilitaryCommandResetTime1"));
				voGdSeason.MilitaryCommandResetTime2 = int.Parse(reader.GetString("MilitaryCommandResetTime2"));
				voGdSeason.MilitaryCommandResetTime3 = int.Parse(reader.GetString("MilitaryCommandResetTime3"));
				voGdSeason.IsBonusMilitaryCommand = int.Parse(reader.GetString("IsBonusMilitaryCommand"));
				voGdSeason.MilitaryCommandCount = int.Parse(reader.GetString("MilitaryCommandCount"));

				_list.Add(voGdSeason);
			}
		}
	}
}
