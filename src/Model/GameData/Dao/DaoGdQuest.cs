/*
 * Loads five quest-related tables in the constructor. Senate quests, quest groups, clear types and
 * quests each become a list of records, while the quest config table collapses into a single
 * object. Every loader fetches its asset from the TextAssetList of the VMStartController on the
 * scene object "Panel". If the asset is absent, it leaves an empty list or a default config. No
 * loader reads another's result, so the constructor order carries no dependency, and lookups for
 * senate quests and quests scan their lists by idx and return null on a miss.
 */
using Model.GameData.vo;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Model.GameData.Dao
{
    public class DaoGdQuest
    {
        private List<VoGdSenateQuest> _senateQuestList;
        private List<VoGdQuestGroup> _questGroupList;
        private List<VoGdQuestClearType> _questClearTypeList;
        private List<VoGdQuest> _questList;
        /// <summary>
        /// Holds one config record rather than a list, and LoadQuestConfigCsv fills it in place.
        /// </summary>
        private VoGdQuestConfig _questConfig;

        public DaoGdQuest()
        {
            LoadESenateQuestCsv();
            LoadEQuestGroupCsv();
            LoadEQuestClearTypeCsv();
            LoadEQuestCsv();
            LoadQuestConfigCsv();
        }

        private void LoadESenateQuestCsv()
        {
            var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["esenatequest"] as TextAsset;
            _senateQuestList = new List<VoGdSenateQuest>();
            if (textasset == null)
            {
                return;
            }
            var reader = new CSVReader(textasset.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var model = new VoGdSenateQuest();
                model.idx = reader.GetInt("idx");
                model.Name = reader.GetString("Name");
                model.ReadMe = reader.GetString("ReadMe");
                model.Desc = reader.GetString("Desc");
                model.Defficulty = reader.GetInt("Defficulty");
                model.NextLevelRate = reader.GetFloat("NextLevelRate");
                model.SameLevelRate = reader.GetFloat("SameLevelRate");
                model.BeforeLevelRate = reader.GetFloat("BeforeLevelRate");
                model.ExploitPN = reader.GetInt("ExploitPN");
                model.RecivePoint = reader.GetInt("RecivePoint");

                // Columns are numbered from 1 in the CSV and stored from index 0, so ten slots are
                // filled per row. For i = 3, the columns EItemTypeID3, EItemID3 and ItemRate3 land
                // in slot 2. The three arrays on the model must already exist with room for ten
                // entries, or the write fails.
                for (int i = 1; i < 11; i++)
                {
                    model.EItemTypeID[i - 1] = reader.GetInt("EItemTypeID" + i);
                    model.EItemID[i - 1] = reader.GetInt("EItemID" + i);
                    model.ItemRate[i - 1] = reader.GetFloat("ItemRate" + i);
                }
                _senateQuestList.Add(model);
            }

        }
        
        /// <summary>
        /// The first match by idx wins, so a repeated idx hides later rows. Null means not found.
        /// </summary>
        public VoGdSenateQuest GetSenateQuest(int id) {
        	foreach(var model in _senateQuestList) {
        		if (model.idx == id) {
        			return model;
        		}
        	}
			return null ;
        }

        private void LoadEQuestGroupCsv() {
            var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["equestgroup"] as TextAsset;
            _questGroupList = new List<VoGdQuestGroup>();
            if (textasset == null)
			{
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var model = new VoGdQuestGroup();
                model.idx = reader.GetInt("idx");
                model.Name = reader.GetString("Name");
                _questGroupList.Add(model);
			}
        }

        private void LoadEQuestClearTypeCsv()
        {
            var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["equestcleartype"] as TextAsset;
            _questClearTypeList = new List<VoGdQuestClearType>();
            if (textasset == null)
            {
                return ;
            }
            var reader = new CSVReader(textasset.text);
            reader.ReadHeader();
            while (reader.Read()) {
                var model = new VoGdQuestClearType();
                model.idx = reader.GetInt("idx");
                model.IsAction = reader.GetInt("IsAction");
                _questClearTypeList.Add(model);
            }
        }

        private void LoadEQuestCsv() {
        	var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["equest"] as TextAsset;
			// Created before the asset check so GetEQuest scans an empty list, rather than a null
			// one, when the equest asset is absent.
			_questList = new List<VoGdQuest>();
			
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdQuest();
				model.idx = reader.GetInt("idx");
				model.Name = reader.GetString("Name");
				model.Title = reader.GetString("Title");
				model.Desc = reader.GetString("Desc");
                model.TutorialOrderId = reader.GetInt("TutorialOrderId");
				model.EQuestTypeID = reader.GetInt("EQuestTypeID");
				model.BeforeQuestID = reader.GetInt("BeforeQuestID");
				model.EQuestGroupID = reader.GetInt("EQuestGroupID");
				model.QuestDeffficulty = reader.GetInt("QuestDeffficulty");
                model.IsAction = reader.GetInt("IsAction");
				model.EQuestClearTypeID = reader.GetInt("EQuestClearTypeID");
				model.TargetID = reader.GetInt("TargetID");
				model.TargetCount = reader.GetInt("TargetCount");
				model.Coin = reader.GetInt("Coin");
				model.ExploitPN = reader.GetInt("ExploitPN");
				model.Food = reader.GetInt("Food");
				model.Fame = reader.GetInt("Fame");
				model.MilitaryCommand = reader.GetInt("MilitaryCommand");
				model.EItemTypeID = reader.GetInt("EItemTypeID");
				model.EItemID = reader.GetInt("EItemID");
				model.ItemCount = reader.GetInt("ItemCount");
                model.Point = reader.GetInt("Point");
                model.Treasure = reader.GetInt("Treasure");
                model.Offering = reader.GetInt("Offering");
                model.HighOffering = reader.GetInt("HighOffering");
                model.Cart = reader.GetInt("Cart");
                model.Bugle = reader.GetInt("Bugle");
                model.Defence = reader.GetInt("Defence");
                model.ExpBook = reader.GetInt("ExpBook");
                model.VIPPoint = reader.GetInt("VIPPoint");
                // The field EHeroId is filled from the column EHeroID, since the capitalisation
                // differs between model and CSV.
                model.EHeroId = reader.GetInt("EHeroID");
				_questList.Add(model);
			}
		}

        /// <summary>
        /// Returns the first quest whose idx equals id, or null, including when the asset was
        /// missing.
        /// </summary>
        public VoGdQuest GetEQuest(int id)
        {
            foreach(var model in _questList) {
        		if (model.idx == id) {
        			return model;
        		}
        	}
			return null ;
        }

        private void LoadQuestConfigCsv() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["questconfig"] as TextAsset;
			// Assigned before the asset check. A missing questconfig asset still leaves a non-null
			// config holding whatever values a new VoGdQuestConfig starts with.
			_questConfig = new VoGdQuestConfig();
			
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			// Each row overwrites the same object, so after the loop only the last row's values
			// remain. With rows idx 1 and 2, the config ends up holding row 2.
			while (reader.Read()) {
				_questConfig.idx = reader.GetInt("idx");
				_questConfig.MaxSenateQuestCount = reader.GetInt("MaxSenateQuestCount");
				_questConfig.InitDeffficultyLevelInterval = reader.GetInt("InitDeffficultyLevelInterval");
				_questConfig.DailyInitTime = reader.GetInt("DailyInitTime");
				_questConfig.SenateQuestTypeCount = reader.GetInt("SenateQuestTypeCount");
			}
		}
    }
}
