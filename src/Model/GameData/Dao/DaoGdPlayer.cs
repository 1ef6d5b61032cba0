/*
 * Loads seven CSV tables of game configuration from text assets held by the VMStartController on
 * the "Panel" object, turning each row into a value object and keeping each table in its own list.
 * The constructor runs every loader in a fixed sequence. Each loader first replaces its list with
 * an empty one, then reads the header and fills the list row by row through CSVReader. Callers
 * read the tables afterwards either by an idx lookup that returns the first match or null, or by
 * getters that hand back the stored list itself.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao {
	public class DaoGdPlayer {
		private List<VoGdPlayerTitle> _list;
		private List<VoGdTreasureBoxConfig> _listTreasureBoxConfig ;
		private List<VoGdRoulette> _listRoulette;
		private List<VoGdHighRoulette> _listHighRoulette;
		private List<VoGdSuspension> _listSuspension;
	    private List<VoGdFameRanking> _listFameRanking;
        private List<VoGdJarTable> _listJarTable;
		/// <summary>
		/// Every loader looks up the "Panel" object and its VMStartController again, so that object
		/// must exist when this constructor runs; GameObject.Find returns null otherwise, and the
		/// chained GetComponent call then throws.
		/// </summary>
		public DaoGdPlayer() {
			LoadPlayerTitle();
			LoadTreasureBoxConfig();
			LoadRoulette();
			LoadHighRoulette();
			LoadSuspension();
		    LoadFameRanking();
            LoadJarTable();
		}
		
		public VoGdPlayerTitle GetPlayerTitle(int val) {
			// Scans in file order and returns the first row whose idx equals val, so with rows idx
			// 1, 2, 2 a call with 2 returns the earlier of the two rows; when nothing matches it
			// returns null, which callers must check.
			foreach (var model in _list) {
				if (model.idx == val) {
					return model;
				}
			}
			return null;
		}
		
		private void LoadPlayerTitle() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["eplayertitle"] as TextAsset;
			// The list is created before the null check below, so a null entry, or one that is not
			// a TextAsset, leaves an empty list rather than a null field, and lookups then return
			// null instead of throwing.
			_list = new List<VoGdPlayerTitle>();

			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			// The header row is consumed first; the loop then reads data rows only, building one
			// model per row.
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdPlayerTitle();
				// These int.Parse and float.Parse calls throw on empty or malformed cells, which
				// aborts the whole constructor. float.Parse uses the invariant culture, so "0.5"
				// reads the same in every locale.
				model.idx = int.Parse(reader.GetString("idx"));
				model.Name = reader.GetString("Name");
				model.Fame = int.Parse(reader.GetString("Fame"));
				model.Pay = int.Parse(reader.GetString("Pay"));
				model.HeroCount = int.Parse(reader.GetString("HeroCount"));
				model.PartsCityCount = int.Parse(reader.GetString("PartsCityCount"));
				model.FarmCount = int.Parse(reader.GetString("FarmCount"));
				model.MineCount = int.Parse(reader.GetString("MineCount"));
				model.EHeroID1 = int.Parse(reader.GetString("EHeroID1"));
				model.EHeroID2 = int.Parse(reader.GetString("EHeroID2"));
				model.EHeroID3 = int.Parse(reader.GetString("EHeroID3"));
				model.DailyDownFame = int.Parse(reader.GetString("DailyDownFame"));
                model.NormalDamageDecreaseRate = float.Parse(reader.GetString("NormalDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.SkillDamageDecreaseRate = float.Parse(reader.GetString("SkillDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.MagicDamageDecreaseRate = float.Parse(reader.GetString("MagicDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.NormalDamageIncreaseRate = float.Parse(reader.GetString("NormalDamageIncreaseRate"), CultureInfo.InvariantCulture);
                model.SkillDamageIncreaseRate = float.Parse(reader.GetString("SkillDamageIncreaseRate"), CultureInfo.InvariantCulture);
                model.MagicDamageIncreaseRate = float.Parse(reader.GetString("MagicDamageIncreaseRate"), CultureInfo.InvariantCulture);
				_list.Add(model);
			}
		}
		
		public VoGdTreasureBoxConfig GetTreasureBoxConfig(int val) {
			// Uses the same first-match scan as GetPlayerTitle and returns null when no row
			// carries val.
			foreach (var model in _listTreasureBoxConfig) {
				if (model.idx == val) {
					return model ;
				}
			}
			return null ;
		}
		
		private void LoadTreasureBoxConfig() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["treasureboxconfig"] as TextAsset;
			_listTreasureBoxConfig = new List<VoGdTreasureBoxConfig>();
			
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdTreasureBoxConfig();
				model.idx = int.Parse(reader.GetString("idx"));
				model.NeedLevel = int.Parse(reader.GetString("NeedLevel"));
				model.MaxCount = int.Parse(reader.GetString("MaxCount"));
				model.MaxDailyBuyCount = int.Parse(reader.GetString("MaxDailyBuyCount"));
				model.TreasureBoxPrice1 = int.Parse(reader.GetString("TreasureBoxPrice1"));
				model.TreasureBoxPrice2 = int.Parse(reader.GetString("TreasureBoxPrice2"));
				model.TreasureBoxCount1 = int.Parse(reader.GetString("TreasureBoxCount1"));
				model.TreasureBoxCount2 = int.Parse(reader.GetString("TreasureBoxCount2"));
				_listTreasureBoxConfig.Add(model);
			}
		}
		
		private void LoadRoulette() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["eroulette"] as TextAsset;
			// Each row needs every column named below; the roulette and high roulette tables are
			// read into separate lists with separate column sets.
			_listRoulette = new List<VoGdRoulette>();
			
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdRoulette();
				model.idx = int.Parse(reader.GetString("idx"));
				model.SlotID = int.Parse(reader.GetString("SlotID"));
				model.SelectRate = int.Parse(reader.GetString("SelectRate"));
				model.EItemTypeID = int.Parse(reader.GetString("EItemTypeID"));
				model.EItemID = int.Parse(reader.GetString("EItemID"));
				model.ItemCount = int.Parse(reader.GetString("ItemCount"));
				model.Coin = int.Parse(reader.GetString("Coin"));
				model.Point = int.Parse(reader.GetString("Point"));
				model.Exploit = int.Parse(reader.GetString("Exploit"));
				model.Fame = int.Parse(reader.GetString("Fame"));
				model.Food = int.Parse(reader.GetString("Food"));
				model.MilitaryCommand = int.Parse(reader.GetString("MilitaryCommand"));
				model.TreasureBox = int.Parse(reader.GetString("TreasureBox"));
				model.Bugle = int.Parse(reader.GetString("Bugle"));
				model.Defence =  int.Parse(reader.GetString("Defence"));
                model.Cart = int.Parse(reader.GetString("Cart"));
				// This table reads a Medal column and no ColoPoint column, the reverse of the high
				// roulette table, so the two CSV layouts cannot be swapped.
				model.Medal = int.Parse(reader.GetString("Medal"));
                model.ExpBook = int.Parse(reader.GetString("ExpBook"));
				_listRoulette.Add(model);
			}
		}
		
		/// <summary>
		/// Returns the stored list itself, not a copy, so a caller that adds, removes or reorders
		/// entries changes what every later caller sees.
		/// </summary>
		public List<VoGdRoulette> getRouletteList() {
			return _listRoulette;
		}
		
		
		private void LoadHighRoulette() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["ehighroulette"] as TextAsset;
			_listHighRoulette = new List<VoGdHighRoulette>();
			
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdHighRoulette();
				model.idx = int.Parse(reader.GetString("idx"));
				model.SlotID = int.Parse(reader.GetString("SlotID"));
				model.SelectRate = int.Parse(reader.GetString("SelectRate"));
				model.EItemTypeID = int.Parse(reader.GetString("EItemTypeID"));
				model.EItemID = int.Parse(reader.GetString("EItemID"));
				model.ItemCount = int.Parse(reader.GetString("ItemCount"));
				model.Coin = int.Parse(reader.GetString("Coin"));
				model.Point = int.Parse(reader.GetString("Point"));
				model.Exploit = int.Parse(reader.GetString("Exploit"));
				model.Fame = int.Parse(reader.GetString("Fame"));
				model.Food = int.Parse(reader.GetString("Food"));
				model.MilitaryCommand = int.Parse(reader.GetString("MilitaryCommand"));
				model.TreasureBox = int.Parse(reader.GetString("TreasureBox"));
				model.Bugle = int.Parse(reader.GetString("Bugle"));
				model.Defence =  int.Parse(reader.GetString("Defence"));
				model.Cart = int.Parse(reader.GetString("Cart"));
                // The field ArenaPoint is filled from the CSV column "ColoPoint"; renaming either
                // side on its own breaks this mapping.
                model.ArenaPoint = int.Parse(reader.GetString("ColoPoint"));
				model.ExpBook = int.Parse(reader.GetString("ExpBook"));
				_listHighRoulette.Add(model);
			}
		}
		
		/// <summary>
		/// Returns the stored list itself, not a copy, with the same sharing as getRouletteList.
		/// </summary>
		public List<VoGdHighRoulette> getHighRouletteList() {
			return _listHighRoulette;
		}
		
		
		/// <summary>
		/// This loader is public, unlike the first four, so it can be called again after
		/// construction. Each call replaces _listSuspension with a new list, so if the asset is
		/// null on a later call the table becomes empty instead of keeping its old rows.
		/// </summary>
		public void LoadSuspension() {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["esuspension"] as TextAsset;
			_listSuspension = new List<VoGdSuspension>();
			if (textasset == null) {
				return;
			}
			var reader = new CSVReader(textasset.text);
			reader.ReadHeader();
			while (reader.Read()) {
				var model = new VoGdSuspension();
				// Cells here go through reader.GetInt rather than int.Parse on GetString, so the
				// conversion rules for this table are those of CSVReader.
				model.idx = reader.GetInt("idx");
				model.Name = reader.GetString("Name");
				model.Hour = reader.GetInt("Hour");
				model.NeedPoint = reader.GetInt("NeedPoint");
				_listSuspension.Add(model);
			}
		}
		
		/// <summary>
		/// Hands out the live list; a later LoadSuspension call swaps in a new list, so a reference
		/// taken earlier keeps the old rows.
		/// </summary>
		public List<VoGdSuspension> GetSuspensionList() {
			return _listSuspension;
		}
		
	    /// <summary>
	    /// This loader is also public; a repeat call rebuilds the fame ranking list from scratch,
	    /// the same way LoadSuspension does.
	    /// </summary>
	    public void LoadFameRanking()
	    {
            var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList; var textasset = textassetlist["efameranking"] as TextAsset;
            _listFameRanking = new List<VoGdFameRanking>();
            if (textasset == null)
            {
                return;
            }
            var reader = new CSVReader(textasset.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var model = new VoGdFameRanking();
                model.idx = reader.GetInt("idx");
                model.Coin = reader.GetInt("Coin");
                model.Food = reader.GetInt("Food");
                model.ColoPoint = reader.GetInt("ColoPoint");
                model.ExpBook = reader.GetInt("ExpBook");
                _listFameRanking.Add(model);
            }
	    }

        /// <summary>
        /// Returns the first row with a matching idx, or null when there is none; duplicate idx
        /// values leave later rows unreachable through this lookup.
        /// </summary>
        public VoGdFameRanking getFameRankingAward(int idx)
        {
            foreach (VoGdFameRanking voGdFameRanking in _listFameRanking)
            {
                if (voGdFameRanking.idx == idx)
                {
                    return voGdFameRanking;
                }
            }
            return null;
        }

        /// <summary>
        /// This loader is public too, and each call discards the previous jar table before reading
        /// the asset again.
        /// </summary>
        public void LoadJarTable()
        {
            var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList; var textasset = textassetlist["ejartable"] as TextAsset;
            _listJarTable = new List<VoGdJarTable>();
            if (textasset == null)
            {
                return;
            }
            var reader = new CSVReader(textasset.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var model = new VoGdJarTable();
                model.idx = reader.GetInt("idx");
                model.GradeID = reader.GetInt("GradeID");
                model.TypeID = reader.GetInt("TypeID");
                model.ReceiveValue = reader.GetInt("ReceiveValue");
                model.PNValue = reader.GetInt("PNValue");
                model.GradeValue = reader.GetInt("GradeValue");
                _listJarTable.Add(model);
            }
        }

        /// <summary>
        /// The list is never null once the constructor has finished, because each loader assigns it
        /// before its null check, so this loop cannot throw; an unknown idx simply returns null.
        /// </summary>
        public VoGdJarTable GetEJarTable(int idx)
        {
            foreach (VoGdJarTable voGdJarTable in _listJarTable)
            {
                if (voGdJarTable.idx == idx)
                {
                    return voGdJarTable;
                }
            }
            return null;
        }
    }
}
