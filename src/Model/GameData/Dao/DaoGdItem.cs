/*
 * Loads item-related game tables from CSV text assets and answers lookups against them. The
 * constructor calls each loader once, in a fixed order. Each loader takes a TextAsset by key from
 * the TextAssetList SortedList on the VMStartController attached to the GameObject named Panel,
 * parses it with CSVReader (header first, then row by row), and fills one private list of value
 * objects. Lookups scan those lists linearly and return the first match, or null or -1 when
 * nothing matches. The stat methods combine a parts item's base stat, a per-grade increment
 * fetched through GameDataManager, and the growth settings of the item grade row at the item's
 * EGradeID position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Model.GameData.vo;
using UnityEngine;

namespace Model.GameData.Dao
{
	/// <summary>
	/// Holds one list per table, with entries in file row order. Order matters because several
	/// methods index _itemGradeList by position rather than by its idx column.
	/// </summary>
	public class DaoGdItem
    {
        /// <summary>
        /// Cash shop rows, searched by EItemID rather than idx in GetCashItem.
        /// </summary>
        private List<VoGdCashShopItem> _cashShopItemList;
        private List<VoGdItemStatType> _itemstattypeList;
        private List<VoGdNormalItem> _normalItemList;
        private List<VoGdPartsItem> _partsItemList;
        /// <summary>
        /// Main stat increments per parts type. Each row carries seven grade values in _listgrade,
        /// which GetMainStatPN reads.
        /// </summary>
        private List<VoGdPartsMainStat> _partsmainstatList;
	    private List<VoGdPartsSubStat> _partssubstatList;
	    private List<VoGdPartsType> _partstypeList;
        /// <summary>
        /// Reinforcement rows, searched by Level rather than idx in GetReinforcementPN.
        /// </summary>
        private List<VoGdReinforcement> _reinforcementList;
        /// <summary>
        /// Each shop row already carries its parts item, resolved at load time. GetShopItemList
        /// returns this list by reference.
        /// </summary>
        private List<VoGdShopItem> _shopItemList;
        private List<VoGdTreasureBoxItem> _treasureBoxItemList;
        /// <summary>
        /// Read by list position equal to an EGradeID, so row N of the eitemgrade asset must
        /// describe grade N.
        /// </summary>
        private List<VoGdItemGrade> _itemGradeList;
        private List<VoGdJewelry> _jewelryList;
        private List<VoGdJewelryGrade> _jewelryGradeList;
        private List<VoGdSetItem> _setItemList;
        private List<VoGdItemAddAbilityType> _addAbilityTypeList;
		
        /// <summary>
        /// Order matters here. LoadEPartsItemCsv must run before LoadEShopItemCsv, because the shop
        /// loader resolves each row's PartsItem through GetPartItemData. That call would throw on a
        /// still-null _partsItemList if the order were reversed.
        /// </summary>
        public DaoGdItem()
        {
            LoadECashShopItemCsv();
            LoadEItemStatTypeCsv();
            LoadENormalItemCsv();
            LoadEPartsItemCsv();
            LoadEPartsMainStatCsv();
            LoadEPartsSubStatCsv();
            LoadEPartsTypeCsv();
            LoadEReinforcementCsv();
            LoadETreasureBoxItemCsv();
            LoadEShopItemCsv();
            LoadEItemGradeCsv();
            LoadEJewelryCsv();
            LoadEJewelryGradeCsv();
            LoadESetItemCsv();
            LoadEAddItemAbilityType();
        }

        /// <summary>
        /// Linear scan that returns the first row whose idx matches, or null. Later duplicates are
        /// never returned. If the eitemaddabilitytype asset was missing, the loader leaves this
        /// list null and the foreach throws.
        /// </summary>
        public VoGdItemAddAbilityType GetItemAddAbilityTypeData(int idx)
        {
            foreach (VoGdItemAddAbilityType data in _addAbilityTypeList)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Same first-match scan by idx. It throws when the esetitem asset was missing, because
        /// LoadESetItemCsv then never creates the list.
        /// </summary>
        public VoGdSetItem GetSetItemData(int idx)
        {
            foreach (VoGdSetItem data in _setItemList)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }
		
        /// <summary>
        /// Matches by idx. LoadEShopItemCsv calls it during construction, so it works only once the
        /// parts list has been loaded.
        /// </summary>
        public VoGdPartsItem GetPartItemData(int idx)
        {
            foreach (VoGdPartsItem data in _partsItemList)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Matches on CompositionEItemID rather than idx. It returns the first parts item whose
        /// composition target is the given id. For example, passing 5 finds the first row whose
        /// CompositionEItemID column is 5, not the item whose idx is 5.
        /// </summary>
        public VoGdPartsItem GetCompositionItemData(int idx)
        {
            foreach (VoGdPartsItem data in _partsItemList)
            {
                if (data.CompositionEItemID == idx)
                    return data;
            }
            return null;
        }
		
		/// <summary>
		/// First normal item whose idx matches, or null. A missing enormalitem asset gives an empty
		/// list, so this returns null instead of throwing.
		/// </summary>
		public VoGdNormalItem GetNormalItemData(int idx)
        {
            foreach (VoGdNormalItem data in _normalItemList)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }

		/// <summary>
		/// First treasure box row whose idx matches, or null when none does or the asset was
		/// missing.
		/// </summary>
		public VoGdTreasureBoxItem GetTreasureBoxItemIData(int idx)
        {
            foreach (VoGdTreasureBoxItem data in _treasureBoxItemList)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }
		
		/// <summary>
		/// Returns the stored list itself, not a copy, so any change a caller makes alters the data
		/// that every later caller sees.
		/// </summary>
		public List<VoGdShopItem> GetShopItemList()
		{
			return _shopItemList;	
		}

        /// <summary>
        /// Looks up by the EItemID column, not idx. If several cash rows name the same item, the
        /// first in file order wins.
        /// </summary>
        public VoGdCashShopItem GetCashItem(int eitemid)
        {
			foreach (VoGdCashShopItem data in _cashShopItemList)
			{
                if (data.EItemID == eitemid)
				return data;	
			}
			return null;
		}
		
        /// <summary>
        /// The pattern every loader follows: find the Panel object, read its controller's
        /// TextAssetList, and take the asset by key. A missing key yields null from the SortedList
        /// indexer, and the as cast also yields null for a non-TextAsset value. This loader creates
        /// its list before the null check, so a missing asset leaves an empty list.
        /// </summary>
        public void LoadECashShopItemCsv()
        {
             SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV  = textAsset["ecashshopitem"] as TextAsset;
            _cashShopItemList = new List<VoGdCashShopItem>();
			
            if (textCSV == null) return;
            var reader = new CSVReader(textCSV.text);
            // The header is read once before the row loop. The per-row getters below then take
            // column names instead of positions.
            reader.ReadHeader();
            while (reader.Read())
            {
                var cashItem = new VoGdCashShopItem();
                cashItem.idx = reader.GetInt("idx");
                cashItem.Level = reader.GetInt("Level");
                cashItem.EItemID = reader.GetInt("EItemID");
                cashItem.EItemTypeID = reader.GetInt("EItemTypeID");
                // DayLimitCount goes through a setter method, unlike the other columns, which are
                // plain assignments.
                cashItem.SetDayLimitCount(reader.GetInt("DayLimitCount"));
                cashItem.NeedPoint = reader.GetInt("NeedPoint");
                cashItem.EVIPID = reader.GetInt("EVIPID");
                _cashShopItemList.Add(cashItem);
            }
        }

        /// <summary>
        /// Stat type names keyed by idx. GetEItemStatType reads them, and this list is empty rather
        /// than null when the asset is missing.
        /// </summary>
        public void LoadEItemStatTypeCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["eitemstattype"] as TextAsset;
            _itemstattypeList = new List<VoGdItemStatType>();

			if (textCSV == null) return;
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var itemstattype = new VoGdItemStatType();
				itemstattype.idx = reader.GetInt("idx");
				itemstattype.Name = reader.GetString("Name");
				_itemstattypeList.Add(itemstattype);
			}
		}
		
		/// <summary>
		/// Normal items store their flags IsReiteration and IsComposition as ints, so the value
		/// object holds whatever number the column contains.
		/// </summary>
		public void LoadENormalItemCsv()
        {
            SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["enormalitem"] as TextAsset;
            _normalItemList = new List<VoGdNormalItem>();

            if (textCSV == null) return;
            var reader = new CSVReader(textCSV.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var normalItem = new VoGdNormalItem();
                normalItem.idx = reader.GetInt("idx");
                normalItem.Name = reader.GetString("Name");
                normalItem.EItemTypeID = reader.GetInt("EItemTypeID");
                normalItem.Price = reader.GetInt("Price");
				normalItem.ImageName = reader.GetString("ImageName");
                normalItem.IsReiteration = reader.GetInt("IsReiteration");
                normalItem.IsComposition = reader.GetInt("IsComposition");
                normalItem.CompositionCount = reader.GetInt("CompositionCount");
                normalItem.CompositionEItemTypeID = reader.GetInt("CompositionEItemTypeID");
                normalItem.CompositionEItemID = reader.GetInt("CompositionEItemID");
                normalItem.ItemDesc = reader.GetString("ItemDesc");
                _normalItemList.Add(normalItem);
            }
        }
		/// <summary>
		/// The EPartsTypeID, EGradeID, WearLevel and default stat columns read here are the inputs
		/// GetItemMainStat and GetItemSubStat later combine.
		/// </summary>
		public void LoadEPartsItemCsv()
        {
            SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["epartsitem"] as TextAsset;
            _partsItemList  = new List<VoGdPartsItem>();

            if (textCSV == null) return;
            var reader = new CSVReader(textCSV.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var partItem = new VoGdPartsItem();
                partItem.idx = reader.GetInt("idx");
                partItem.EItemTypeID = reader.GetInt("EItemTypeID");
                partItem.IsReinforcement  = reader.GetInt("IsReinforcement");
                partItem.Name = reader.GetString("Name");
                partItem.Desc = reader.GetString("Desc");
                partItem.EPartsTypeID = reader.GetInt("EPartsTypeID");
                partItem.EGradeID = reader.GetInt("EGradeID");
                partItem.WearLevel  = reader.GetInt("WearLevel");
                partItem.MainEItemStatTypeID = reader.GetInt("MainEItemStatTypeID");
                partItem.MainDefaultStat = reader.GetInt("MainDefaultStat");
                partItem.SubEItemStatTypeID = reader.GetInt("SubEItemStatTypeID");
                partItem.SubDefaultStat = reader.GetInt("SubDefaultStat");
                partItem.Price = reader.GetInt("Price");
                partItem.IsComposition = reader.GetInt("IsComposition");
                partItem.CompositionCount = reader.GetInt("CompositionCount");
                partItem.CompositionEItemID = reader.GetInt("CompositionEItemID");
                partItem.IsReiteration = reader.GetInt("IsReiteration");
				partItem.ImageName = reader.GetString("ImageName");
                partItem.ESetItemID = reader.GetInt("ESetItemID");
                _partsItemList.Add(partItem);
            }
        }
        
		public void LoadEPartsMainStatCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["epartsmainstat"] as TextAsset;
            _partsmainstatList = new List<VoGdPartsMainStat>();

			if (textCSV == null) return;
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var partsmainstat = new VoGdPartsMainStat();
				partsmainstat.idx = reader.GetInt("idx");
				partsmainstat.Name = reader.GetString("Name");
				// Columns EGradeID1 to EGradeID7 go into _listgrade indexes 0 to 6, so an EGradeID
				// passed to GetMainStatPN is used directly as a zero-based index. The loader
				// writes into the existing _listgrade and never creates it, so the value object
				// must already provide seven slots.
				partsmainstat._listgrade[0] = reader.GetInt("EGradeID1");
				partsmainstat._listgrade[1] = reader.GetInt("EGradeID2");
				partsmainstat._listgrade[2] = reader.GetInt("EGradeID3");
				partsmainstat._listgrade[3] = reader.GetInt("EGradeID4");
				partsmainstat._listgrade[4] = reader.GetInt("EGradeID5");
				partsmainstat._listgrade[5] = reader.GetInt("EGradeID6");
				partsmainstat._listgrade[6] = reader.GetInt("EGradeID7");
				_partsmainstatList.Add(partsmainstat);
			}
		}
		
		public void LoadEPartsSubStatCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["epartssubstat"] as TextAsset;
            _partssubstatList = new List<VoGdPartsSubStat>();

			if (textCSV == null) return;
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var partssubstat = new VoGdPartsSubStat();
				partssubstat.idx = reader.GetInt("idx");
				partssubstat.Name = reader.GetString("Name");
				// Same seven-column layout as the main stat table. GetSubStatPN reads it with the
				// same zero-based grade index.
				partssubstat._listgrade[0] = reader.GetInt("EGradeID1");
				partssubstat._listgrade[1] = reader.GetInt("EGradeID2");
				partssubstat._listgrade[2] = reader.GetInt("EGradeID3");
				partssubstat._listgrade[3] = reader.GetInt("EGradeID4");
				partssubstat._listgrade[4] = reader.GetInt("EGradeID5");
				partssubstat._listgrade[5] = reader.GetInt("EGradeID6");
				partssubstat._listgrade[6] = reader.GetInt("EGradeID7");
				_partssubstatList.Add(partssubstat);
			}
		}
		
		public void LoadEPartsTypeCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["epartstype"] as TextAsset;
            _partstypeList = new List<VoGdPartsType>();

			if (textCSV == null) return;
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var partstype = new VoGdPartsType();
				// This table stores EItemTypeID as well as the seven grade values.
				// GetEPartsTypeReinforcemetPN reads it.
				partstype.EItemTypeID = reader.GetInt("EItemTypeID");
				partstype.idx = reader.GetInt("idx");
				partstype.Name = reader.GetString("Name");
				partstype._listgrade[0] = reader.GetInt("EGradeID1");
				partstype._listgrade[1] = reader.GetInt("EGradeID2");
				partstype._listgrade[2] = reader.GetInt("EGradeID3");
				partstype._listgrade[3] = reader.GetInt("EGradeID4");
				partstype._listgrade[4] = reader.GetInt("EGradeID5");
				partstype._listgrade[5] = reader.GetInt("EGradeID6");
				partstype._listgrade[6] = reader.GetInt("EGradeID7");
				_partstypeList.Add(partstype);
			}
		}
		
		public void LoadEReinforcementCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;			
            var textCSV = textAsset["ereinforcement"] as TextAsset;
            _reinforcementList = new List<VoGdReinforcement>();

			if (textCSV == null) return;
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var reinforcement = new VoGdReinforcement();
				reinforcement.idx = reader.GetInt("idx");
				reinforcement.Level = reader.GetInt("Level");
				// PNValue is what GetReinforcementPN returns for this row's Level.
				reinforcement.PNValue = reader.GetInt("PNValue");
				_reinforcementList.Add(reinforcement);
			}
		}
		
        public void LoadEShopItemCsv()
        {
            SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["eshopitem"] as TextAsset;
            _shopItemList = new List<VoGdShopItem>();
			
            if (textCSV == null) return;
            var reader = new CSVReader(textCSV.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var shopItem = new VoGdShopItem();
                shopItem.idx = reader.GetInt("idx");
				shopItem.Level = reader.GetInt("Level");
                shopItem.EItemID = reader.GetInt("EItemID");
                shopItem.EItemTypeID = reader.GetInt("EItemTypeID");
                shopItem.ShowBuildingLevel = reader.GetInt("ShowBuildingLevel");
                shopItem.NeedCoin = reader.GetInt("NeedCoin");
				// Resolved once while loading. For a row whose EItemID is not the idx of any parts
				// item, PartsItem is null.
				shopItem.PartsItem = GetPartItemData(shopItem.EItemID);
                _shopItemList.Add(shopItem);
            }
        }
        
		/// <summary>
		/// Creates the list before checking the asset, so lookups see an empty list instead of null
		/// when etreasureboxitem is missing.
		/// </summary>
		public void LoadETreasureBoxItemCsv()
        {
            SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["etreasureboxitem"] as TextAsset;
            _treasureBoxItemList = new List<VoGdTreasureBoxItem>();

            if (textCSV == null) return;
            var reader = new CSVReader(textCSV.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var treasureBoxItem = new VoGdTreasureBoxItem();
				treasureBoxItem.idx = reader.GetInt("idx");
                treasureBoxItem.Name = reader.GetString("Name");
                treasureBoxItem.EItemTypeID = reader.GetInt("EItemTypeID");
				treasureBoxItem.PlayerLevel = reader.GetInt("PlayerLevel");
				treasureBoxItem.OpenEItemTypeID = reader.GetInt("OpenEItemTypeID");
				treasureBoxItem.OpenEItemID = reader.GetInt("OpenEItemID");
				treasureBoxItem.OpenItemCount = reader.GetInt("OpenItemCount");
				// Reward columns come in numbered pairs: each rate is read as a float and its
				// paired amount as an int. For example, CoinRate3 pairs with CoinValue3.
				treasureBoxItem.FoodRate1 = reader.GetFloat("FoodRate1");
				treasureBoxItem.FoodValue = reader.GetInt("FoodValue");
				treasureBoxItem.FoodRate2 = reader.GetFloat("FoodRate2");
				treasureBoxItem.FoodValue2 = reader.GetInt("FoodValue2");
				treasureBoxItem.CoinRate1 = reader.GetFloat("CoinRate1");
				treasureBoxItem.CoinValue = reader.GetInt("CoinValue");
				treasureBoxItem.CoinRate2 = reader.GetFloat("CoinRate2");
				treasureBoxItem.CoinValue2 = reader.GetInt("CoinValue2");
				treasureBoxItem.CoinRate3 = reader.GetFloat("CoinRate3");
				treasureBoxItem.CoinValue3 = reader.GetInt("CoinValue3");
				treasureBoxItem.CoinRate4 = reader.GetFloat("CoinRate4");
				treasureBoxItem.CoinValue4 = reader.GetInt("CoinValue4");
				treasureBoxItem.CoinRate5 = reader.GetFloat("CoinRate5");
				treasureBoxItem.CoinValue5 = reader.GetInt("CoinValue5");
				treasureBoxItem.CoinRate6 = reader.GetFloat("CoinRate6");
				treasureBoxItem.CoinValue6 = reader.GetInt("CoinValue6");
				treasureBoxItem.CoinRate7 = reader.GetFloat("CoinRate7");
				treasureBoxItem.CoinValue7 = reader.GetInt("CoinValue7");
				treasureBoxItem.CoinRate8 = reader.GetFloat("CoinRate8");
				treasureBoxItem.CoinValue8 = reader.GetInt("CoinValue8");
				treasureBoxItem.CoinRate9 = reader.GetFloat("CoinRate9");
				treasureBoxItem.CoinValue9 = reader.GetInt("CoinValue9");
				treasureBoxItem.CoinRate10 = reader.GetFloat("CoinRate10");
				treasureBoxItem.CoinValue10 = reader.GetInt("CoinValue10");
				treasureBoxItem.MedalRate1 = reader.GetFloat("MedalRate1");
				treasureBoxItem.MedalValue1 = reader.GetInt("MedalValue1");
				treasureBoxItem.MedalRate2 = reader.GetFloat("MedalRate2");
				treasureBoxItem.MedalValue2 = reader.GetInt("MedalValue2");
				treasureBoxItem.Bugle = reader.GetInt("Bugle");
				treasureBoxItem.Cart = reader.GetInt("Cart");
				treasureBoxItem.ColoPointRate1 = reader.GetFloat("ColoPointRate1");
				treasureBoxItem.ColoPointValue1 = reader.GetInt("ColoPointValue1");
				treasureBoxItem.ColoPointRate2 = reader.GetFloat("ColoPointRate2");
				treasureBoxItem.ColoPointValue2 = reader.GetInt("ColoPointValue2");
				treasureBoxItem.ColoPointRate3 = reader.GetFloat("ColoPointRate3");
				treasureBoxItem.ColoPointValue3 = reader.GetInt("ColoPointValue3");
				treasureBoxItem.ColoPointRate4 = reader.GetFloat("ColoPointRate4");
				treasureBoxItem.ColoPointValue4 = reader.GetInt("ColoPointValue4");
				treasureBoxItem.ColoPointRate5 = reader.GetFloat("ColoPointRate5");
				treasureBoxItem.ColoPointValue5 = reader.GetInt("ColoPointValue5");
				treasureBoxItem.ExploitValue = reader.GetInt("ExploitValue");
				treasureBoxItem.FameValue = reader.GetInt("FameValue");
				treasureBoxItem.Explosive1 = reader.GetInt("Explosive1");
				treasureBoxItem.Explosive2 = reader.GetInt("Explosive2");
				treasureBoxItem.Explosive3 = reader.GetInt("Explosive3");
				// Six item reward slots follow, each with a type id, item id, count and float
				// rate, numbered 1 to 6 in the column names.
				treasureBoxItem.EItemTypeID1 = reader.GetInt("EItemTypeID1");
				treasureBoxItem.EItemID1 = reader.GetInt("EItemID1");
				treasureBoxItem.ItemCount1 = reader.GetInt("ItemCount1");
				treasureBoxItem.ItemRate1 = reader.GetFloat("ItemRate1");
				treasureBoxItem.EItemTypeID2 = reader.GetInt("EItemTypeID2");
				treasureBoxItem.EItemID2 = reader.GetInt("EItemID2");
				treasureBoxItem.ItemCount2 = reader.GetInt("ItemCount2");
				treasureBoxItem.ItemRate2 = reader.GetFloat("ItemRate2");
				treasureBoxItem.EItemTypeID3 = reader.GetInt("EItemTypeID3");
				treasureBoxItem.EItemID3 = reader.GetInt("EItemID3");
				treasureBoxItem.ItemCount3 = reader.GetInt("ItemCount3");
				treasureBoxItem.ItemRate3 = reader.GetFloat("ItemRate3");
				treasureBoxItem.EItemTypeID4 = reader.GetInt("EItemTypeID4");
				treasureBoxItem.EItemID4 = reader.GetInt("EItemID4");
				treasureBoxItem.ItemCount4 = reader.GetInt("ItemCount4");
				treasureBoxItem.ItemRate4 = reader.GetFloat("ItemRate4");
				treasureBoxItem.EItemTypeID5 = reader.GetInt("EItemTypeID5");
				treasureBoxItem.EItemID5 = reader.GetInt("EItemID5");
				treasureBoxItem.ItemCount5 = reader.GetInt("ItemCount5");
				treasureBoxItem.ItemRate5 = reader.GetFloat("ItemRate5");
				treasureBoxItem.EItemTypeID6 = reader.GetInt("EItemTypeID6");
				treasureBoxItem.EItemID6 = reader.GetInt("EItemID6");
				treasureBoxItem.ItemCount6 = reader.GetInt("ItemCount6");
				treasureBoxItem.ItemRate6 = reader.GetFloat("ItemRate6");
				treasureBoxItem.IsReceiveRandomRequital = reader.GetInt("IsReceiveRandomRequital");
				treasureBoxItem.JwelryRate = reader.GetFloat("JwelryRate");
				treasureBoxItem.JewelryLevel = reader.GetInt("JewelryLevel");
				treasureBoxItem.JewelryCount = reader.GetInt("JewelryCount");
				treasureBoxItem.Price = reader.GetInt("Price");
				treasureBoxItem.ImageName = reader.GetString("ImageName");
				treasureBoxItem.ReceivePoint = reader.GetInt("ReceivePoint");
				treasureBoxItem.IsReiteration = reader.GetInt("IsReiteration");
				treasureBoxItem.ItemDesc = reader.GetString("ItemDesc");
				treasureBoxItem.MCValue = reader.GetInt("MCValue");
				treasureBoxItem.ExpBook = reader.GetInt("ExpBook");
				treasureBoxItem.Offering = reader.GetInt("Offering");
				treasureBoxItem.HighOffering = reader.GetInt("HighOffering");
				treasureBoxItem.AAwakeningItem = reader.GetInt("AAwakeningItem");
				treasureBoxItem.BAwakeningItem = reader.GetInt("BAwakeningItem");
				treasureBoxItem.CAwakeningItem = reader.GetInt("CAwakeningItem");
				treasureBoxItem.TreasureBox = reader.GetInt("TreasureBox");
				treasureBoxItem.VIPPoint = reader.GetInt("VIPPoint");
				
                _treasureBoxItemList.Add(treasureBoxItem);
            }
        }
        
		/// <summary>
		/// Same first-match rule by idx as the foreach lookups, written as an index loop. It
		/// returns null for an unknown stat type.
		/// </summary>
		public VoGdItemStatType GetEItemStatType(int type)
		{
			for(int i=0; i<_itemstattypeList.Count; ++i)
			{
				if(_itemstattypeList[i].idx == type)
				{
					return _itemstattypeList[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Finds the row whose idx equals the parts type and returns that row's value at grade
		/// index egradeid. A value of 0 reads column EGradeID1 and 6 reads EGradeID7. Returns -1
		/// when no row has that idx. An egradeid outside the seven slots throws instead of
		/// returning -1.
		/// </summary>
		public int GetMainStatPN(int epartstypeid, int egradeid)
		{
			for(int i=0; i<_partsmainstatList.Count; ++i)
			{
				if(_partsmainstatList[i].idx == epartstypeid)
				{
					return _partsmainstatList[i]._listgrade[egradeid];
				}
			}
			return -1;
		}
		/// <summary>
		/// Mirror of GetMainStatPN over the sub stat table, with the same zero-based grade index
		/// and the same -1 result for an unknown parts type.
		/// </summary>
		public int GetSubStatPN(int epartstypeid, int egradeid)
		{
			for(int i=0; i<_partssubstatList.Count; ++i)
			{
				if(_partssubstatList[i].idx == epartstypeid)
				{
					return _partssubstatList[i]._listgrade[egradeid];
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Matches on Level, not idx, and returns the PNValue of the first row with that level, or
		/// -1 when no row has that level.
		/// </summary>
		public int GetReinforcementPN(int level)
		{
			for(int i=0; i<_reinforcementList.Count; ++i)
			{
				if(_reinforcementList[i].Level == level)
				{
					return _reinforcementList[i].PNValue;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Same lookup shape as GetMainStatPN, over the parts type table. It returns the grade
		/// entry for the row whose idx matches, or -1.
		/// </summary>
		public int GetEPartsTypeReinforcemetPN(int epartstypeid, int egradeid)
		{
			for(int i=0; i<_partstypeList.Count; ++i)
			{
				if(_partstypeList[i].idx == epartstypeid)
				{
					return _partstypeList[i]._listgrade[egradeid];
				}
			}
			return -1;
		}
		
		/// <summary>
		/// The result is MainDefaultStat plus (level - 1) increments. Each increment is the grade
		/// value from GetMainStatPN, scaled by 1 + (WearLevel - GrowthBaseLevel) *
		/// GrowthDecreaseRate, then rounded. Example: default 100, grade value 10, WearLevel 30,
		/// GrowthBaseLevel 20 and rate 0.05 give 10 * 1.5 = 15. Level 3 then returns 100 + 2 * 15 =
		/// 130, and level 1 always returns the default.
		/// </summary>
		public int GetItemMainStat(VoGdPartsItem eobj, int level)
		{
			// 장비 등급별 강화 수치 가져오기
			int equipEGradeID = GameDataManager.GetInstance().GetMainStatPN(eobj.EPartsTypeID, eobj.EGradeID);
			// The grade row is taken by list position EGradeID, not by matching the idx column. A
			// grade past the end of the list throws.
			VoGdItemGrade gradeData = _itemGradeList[eobj.EGradeID];
			// System.Math.Round rounds halves to even by default, so an increment of 12.5 becomes
			// 12 and 13.5 becomes 14. If GetMainStatPN returns -1, the increment is negative and
			// each level above 1 lowers the stat.
			return eobj.MainDefaultStat + (level-1) * (int)System.Math.Round(equipEGradeID * (1+(eobj.WearLevel - gradeData.GrowthBaseLevel)*gradeData.GrowthDecreaseRate));
		}

        /// <summary>
        /// Same formula as the overload above, but it first resolves the parts item from its id
        /// through GameDataManager.
        /// </summary>
        public int GetItemMainStat(int eItemId, int level)
        {
            VoGdPartsItem eobj = GameDataManager.GetInstance().GetPartItemData(eItemId);
            // 장비 등급별 강화 수치 가져오기
            int equipEGradeID = GameDataManager.GetInstance().GetMainStatPN(eobj.EPartsTypeID, eobj.EGradeID);
            VoGdItemGrade gradeData = _itemGradeList[eobj.EGradeID];
            return eobj.MainDefaultStat + (level - 1) * (int)System.Math.Round(equipEGradeID * (1 + (eobj.WearLevel - gradeData.GrowthBaseLevel) * gradeData.GrowthDecreaseRate));
        }

		
        /// <summary>
        /// Negative grades return null. A grade at or past the list length still throws from the
        /// list indexer. The row returned is the one at that position, not the one whose idx equals
        /// itemgrade.
        /// </summary>
        public VoGdItemGrade GetItemGradeData(int itemgrade)
		{
			if (itemgrade < 0)	return null;
			
			VoGdItemGrade itgradedata = _itemGradeList[itemgrade];
			if (itgradedata == null)	return null;

			return itgradedata;
		}
		
		/// <summary>
		/// Mirror of GetItemMainStat using SubDefaultStat and GetSubStatPN, with the same growth
		/// factor and rounding. With default 40, sub value 4 and factor 1.5, the increment is 6, so
		/// level 5 gives 40 + 4 * 6 = 64.
		/// </summary>
		public int GetItemSubStat(VoGdPartsItem eobj, int level)
		{
			// 장비 등급별 강화 수치 가져오기
			int equipEGradeID = GameDataManager.GetInstance().GetSubStatPN(eobj.EPartsTypeID, eobj.EGradeID);
			VoGdItemGrade gradeData = _itemGradeList[eobj.EGradeID];
			return eobj.SubDefaultStat + (level-1) * (int)System.Math.Round(equipEGradeID * (1+(eobj.WearLevel - gradeData.GrowthBaseLevel)*gradeData.GrowthDecreaseRate));
		}

        /// <summary>
        /// Resolves the parts item through GameDataManager, then applies the sub stat formula.
        /// </summary>
        public int GetItemSubStat(int eItemId, int level)
        {
            VoGdPartsItem eobj = GameDataManager.GetInstance().GetPartItemData(eItemId);
            // 장비 등급별 강화 수치 가져오기
            int equipEGradeID = GameDataManager.GetInstance().GetSubStatPN(eobj.EPartsTypeID, eobj.EGradeID);
            VoGdItemGrade gradeData = _itemGradeList[eobj.EGradeID];
            return eobj.SubDefaultStat + (level - 1) * (int)System.Math.Round(equipEGradeID * (1 + (eobj.WearLevel - gradeData.GrowthBaseLevel) * gradeData.GrowthDecreaseRate));
        }
		
		public void LoadEItemGradeCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["eitemgrade"] as TextAsset;
			// Unlike most loaders, this one returns before creating _itemGradeList when the asset
			// is missing. The field then stays null, and every grade-based method throws.
			if (textCSV ==null)	return;
			_itemGradeList = new List<VoGdItemGrade>();

			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var itemgrade = new VoGdItemGrade();
				itemgrade.idx = reader.GetInt("idx");
				itemgrade.Name = reader.GetString("Name");
				itemgrade.OpenJewelrySlot = reader.GetInt("OpenJewelrySlot");
				itemgrade.AddAbilityCount = reader.GetInt("AddAbilityCount");
				itemgrade.GrowthBaseLevel = reader.GetInt("GrowthBaseLevel");
				itemgrade.GrowthDecreaseRate = reader.GetFloat("GrowthDecreaseRate");
				_itemGradeList.Add(itemgrade);
			}
		}
		
		// 장비 세트 정보 파일 읽기
		public void LoadESetItemCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			
            var textCSV = textAsset["esetitem"] as TextAsset;
			// The list is created only when the asset exists, so a missing esetitem leaves
			// _setItemList null.
			if (textCSV ==null)	return;

			_setItemList = new List<VoGdSetItem>();
			
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var setitem = new VoGdSetItem();
				setitem.idx = reader.GetInt("idx");
				setitem.Name = reader.GetString("Name");
				// Set bonuses are stored for counts 2, 3 and 5 only, each as an ability type id
				// with a float amount.
				setitem.EItemAddAbilityTypeID2 = reader.GetInt("EItemAddAbilityTypeID2");
				setitem.AddValue2 = reader.GetFloat("AddValue2");
				setitem.EItemAddAbilityTypeID3 = reader.GetInt("EItemAddAbilityTypeID3");
				setitem.AddValue3 = reader.GetFloat("AddValue3");	
				setitem.EItemAddAbilityTypeID5 = reader.GetInt("EItemAddAbilityTypeID5");
				setitem.AddValue5 = reader.GetFloat("AddValue5");
				_setItemList.Add(setitem);
			}
		}
		
		public void LoadEAddItemAbilityType()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			
            var textCSV = textAsset["eitemaddabilitytype"] as TextAsset;
			// The list is created only after the asset is found. A missing eitemaddabilitytype
			// leaves the field null, and GetItemAddAbilityTypeData then throws.
			if (textCSV ==null)	return;

			_addAbilityTypeList = new List<VoGdItemAddAbilityType>();
			
			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var addabilitytype = new VoGdItemAddAbilityType();
				addabilitytype.idx = reader.GetInt("idx");
				addabilitytype.Name = reader.GetString("Name");
				_addAbilityTypeList.Add(addabilitytype);
			}
		}
		
		public void LoadEJewelryCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            var textCSV = textAsset["ejewelry"] as TextAsset;
			// The list is created before the null check, so a missing ejewelry asset gives an
			// empty list and GetJewelry returns null.
			_jewelryList = new List<VoGdJewelry>();
            if (textCSV == null) return;           

			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var jewelry = new VoGdJewelry();
				jewelry.idx = reader.GetInt("idx");
				jewelry.Name = reader.GetString("Name");
				jewelry.Level = reader.GetInt("Level");
				jewelry.EItemStatTypeID = reader.GetInt("EItemStatTypeID");
				jewelry.StatValue = reader.GetInt("StatValue");
				jewelry.IconName = reader.GetString("IconName");
				_jewelryList.Add(jewelry);
			}
		}
		
		public void LoadEJewelryGradeCsv()
		{
			SortedList textAsset = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
			
            var textCSV = textAsset["ejewelrygrade"] as TextAsset;
			// Empty list on a missing asset, as with the jewelry table, so GetJewelGrade returns
			// null rather than throwing.
			_jewelryGradeList = new List<VoGdJewelryGrade>();
            if (textCSV == null) return;          

			var reader = new CSVReader(textCSV.text);
			reader.ReadHeader();
			while (reader.Read())
			{
				var jewelrygrade = new VoGdJewelryGrade();
				jewelrygrade.idx = reader.GetInt("idx");
				jewelrygrade.SalePrice = reader.GetInt("SalePrice");
				jewelrygrade.ChangePriceCoin = reader.GetInt("ChangePriceCoin");
				jewelrygrade.ChangePricePoint = reader.GetInt("ChangePricePoint");
				jewelrygrade.NeedCount = reader.GetInt("NeedCount");
				jewelrygrade.InsertCoin = reader.GetInt("InsertCoin");
				jewelrygrade.RemovePoint = reader.GetInt("RemovePoint");

				_jewelryGradeList.Add(jewelrygrade);
			}
		}
		
		// 장비 아이템의 추가어빌리티
		public int GetAddAbilitySlotCount(int grade)
		{
			// Reads the grade row by list position, so grade must be a valid row index in the
			// eitemgrade asset.
			return _itemGradeList[grade].AddAbilityCount;
		}
		
		public VoGdJewelry GetJewelry(int ejewelryid)
		{
			foreach (VoGdJewelry data in _jewelryList)
            {
                if (data.idx == ejewelryid)
                    return data;
            }
            return null;
		}
		
		/// <summary>
		/// Returns the stored jewelry list by reference, so caller changes affect later lookups.
		/// </summary>
		public List<VoGdJewelry> GetJewelryList()
		{
			return _jewelryList;
		}
		
		public int GetSlotCnt(int idx)
		{
			// Reads OpenJewelrySlot from the grade row at position idx. An idx outside the list
			// throws.
			return _itemGradeList[idx].OpenJewelrySlot;
		}
		
		public VoGdJewelryGrade GetJewelGrade(int grade)
		{
			// Matches by idx and returns the first jewelry grade row found, or null for an unknown
			// grade.
			foreach (VoGdJewelryGrade data in _jewelryGradeList)
			{
				if ( data.idx == grade)
				return data;
			}
			return null;
		}
	}
}
