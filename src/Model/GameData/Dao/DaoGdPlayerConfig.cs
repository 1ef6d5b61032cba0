/*
 * Loads the "playerconfig" table into a list in the constructor and returns rows by position, not
 * by idx. Rows keep their CSV order, so the default index 0 is the first data row after the
 * header.
 */
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdPlayerConfig {
		private List<VoGdPlayerConfig> _list;
		public DaoGdPlayerConfig() {
			LoadPlayerConfigCsv();
		}
		
		
		/// <summary>
		/// Uses the List indexer, which throws ArgumentOutOfRangeException for a negative index or
		/// one at or beyond Count. With the asset missing the list is empty, so even the default
		/// call throws. Example: with three rows, GetPlayerConfig() gives row one and
		/// GetPlayerConfig(3) throws.
		/// </summary>
		public VoGdPlayerConfig GetPlayerConfig(int index = 0) {
			return _list[index];
		}
		
		private void LoadPlayerConfigCsv() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["playerconfig"] as TextAsset;
			_list = new List<VoGdPlayerConfig>();
			
			if (textasset == null) {
				return ;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdPlayerConfig();
				model.idx = reader.GetInt("idx");
				model.Gold = reader.GetInt("Gold");
				model.Fame = reader.GetInt("Fame");
				model.Coin = reader.GetInt("Coin");
				model.TutorialID = reader.GetInt("TutorialID");
				model.MilitaryCommand = reader.GetInt("MilitaryCommand");
				model.Food = reader.GetInt("Food");
				model.Exploit = reader.GetInt("Exploit");
				model.DevelopBuildingCount = reader.GetInt("DevelopBuildingCount");
				model.DevelopTrainingCount = reader.GetInt("DevelopTrainingCount");
				model.NickNameChangeCount = reader.GetInt("NickNameChangeCount");
				model.SoldierCount = reader.GetInt("SoldierCount");
				model.EBattleCityID = reader.GetInt("EBattleCityID");
				model.EVIPID = reader.GetInt("EVIPID");
				model.EQuestID = reader.GetInt("EQuestID");
				model.InventoryCount = reader.GetInt("InventoryCount");
				model.MaxInventoryCount = reader.GetInt("MaxInventoryCount");
				model.EResearchID = reader.GetInt("EResearchID");
				model.ResearchLevel = reader.GetInt("ResearchLevel");

				model.Offering = reader.GetInt("Offering");
				model.OfferingPrice = reader.GetInt("OfferingPrice");
				model.HighOfferingPrice = reader.GetInt("HighOfferingPrice");
				
                model.TreasureBox = reader.GetInt("TreasureBox");
				model.RecommendRequital = reader.GetInt("RecommendRequital");
				_list.Add(model);
			}
		}
	}
}
