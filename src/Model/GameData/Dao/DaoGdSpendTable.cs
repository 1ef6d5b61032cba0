/*
 * Loads the "espendtable" text asset from the VMStartController on the "Panel" object into
 * VoGdSpendTable rows during construction. Every column is read as an integer with the CSVReader's
 * GetInt. Rows are looked up by idx in file order. GetSpendData falls back to the last row when
 * nothing matches, while GetBuildingCount returns -1 instead.
 */
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdSpendTable {
		private List<VoGdSpendTable> _list;

		public DaoGdSpendTable() {
			LoadEspendtableCsv();
		}

		/// <summary>
		/// Returns the first row whose idx equals cnt. Otherwise it returns the last row in file
		/// order. For example, with rows idx 1 to 10 in order, cnt 15 gives the idx 10 row. If the
		/// list is empty, indexing at Count - 1, which is -1, throws ArgumentOutOfRangeException.
		/// </summary>
		public VoGdSpendTable GetSpendData(int cnt) {
			if (_list != null) {
				foreach (VoGdSpendTable vGdbs in _list) {
					if (vGdbs.idx == cnt) {
						return vGdbs;
					}
				}
			}

			return _list[_list.Count - 1];
		}

		/// <summary>
		/// Returns AddDevelopBuildingCount from the first row whose idx equals level, or -1 when no
		/// row matches, including on an empty table.
		/// </summary>
		public int GetBuildingCount(int level) {
			foreach (VoGdSpendTable vo in _list) {
				if (vo.idx == level) {
					return vo.AddDevelopBuildingCount;
				}
			}

			return -1;
		}

		private void LoadEspendtableCsv() {
			SortedList tl = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

			TextAsset ta = tl["espendtable"] as TextAsset;
			_list = new List<VoGdSpendTable>();

			// An absent asset leaves an empty list. GetBuildingCount then returns -1, and
			// GetSpendData throws.
			if (ta == null) {
				return;
			}

			CSVReader reader = new CSVReader(ta.text);
			reader.ReadHeader();

			while (reader.Read()) {
				VoGdSpendTable voGdSpendTable = new VoGdSpendTable();

				voGdSpendTable.idx = reader.GetInt("idx");
				voGdSpendTable.ForcedTaxGold = reader.GetInt("ForcedTaxGold");
				voGdSpendTable.MilitaryCommandGold = reader.GetInt("MilitaryCommandGold");
				voGdSpendTable.JewelryLevel = reader.GetInt("JewelryLevel");
				voGdSpendTable.aaaaa = reader.GetInt("aaaaa");
				voGdSpendTable.bbbbb = reader.GetInt("bbbbb");
				voGdSpendTable.ccccc = reader.GetInt("ccccc");
				voGdSpendTable.AddDevelopBuildingCount = reader.GetInt("AddDevelopBuildingCount");
				voGdSpendTable.AddDevelopTrainingCount = reader.GetInt("AddDevelopTrainingCount");
				voGdSpendTable.GuildMarkUpgrade = reader.GetInt("GuildMarkUpgrade");
				voGdSpendTable.AddInventoryCount = reader.GetInt("AddInventoryCount");
				voGdSpendTable.ddddd = reader.GetInt("ddddd");
				voGdSpendTable.ForcedTaxIncreaseCoinRate = reader.GetInt("ForcedTaxIncreaseCoinRate");
				voGdSpendTable.MaxLevelNpcId = reader.GetInt("MaxLevelNpcId");
				voGdSpendTable.MaxLevelNpcId = reader.GetInt("MaxLevelNpcId");
				voGdSpendTable.ColosseumRandomPrice = reader.GetInt("ColosseumRandomPrice");
				voGdSpendTable.AddRecruitHeroPrice = reader.GetInt("AddRecruitHeroPrice");
				voGdSpendTable.OpenJarPrice = reader.GetInt("OpenJarPrice");
				voGdSpendTable.InitJarCoin = reader.GetInt("InitJarCoin");
				voGdSpendTable.ResetAddAbilityPrice = reader.GetInt("ResetAddAbilityPrice");
				voGdSpendTable.ForceAttackPoint = reader.GetInt("ForceAttackPoint");
				voGdSpendTable.UpdateBarPrice = reader.GetInt("UpdateBarPrice");
				voGdSpendTable.BarTalkingPrice = reader.GetInt("BarTalkingPrice");

				_list.Add(voGdSpendTable);
			}
		}
	}
}
