/*
 * Loads workshop game data from CSV text assets when constructed and then answers lookups by id;
 * the data covers artisan events, artisans, ships, ship worker levels, make modes, worker skill
 * types and two single-row configs. Every loader gets the same SortedList of TextAssets from the
 * VMStartController on the GameObject named "Panel", so that object and its asset list must be
 * ready before this class is built. Each loader creates its empty list or config object first and
 * returns early if its asset is absent. That way the getters work on empty data instead of null.
 * Each CSV's header is read once, and every cell is then fetched by its column name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
using UnityEngine;




namespace Model.GameData.Dao
{
    public class DaoGdWorkShop
    {
        /// <summary>
        /// GetArtisanEvent reads this list by position, not by searching idx, so it depends on the
        /// row order in the CSV.
        /// </summary>
        private List<VoGdArtisanEvent> _artisanEventList;
		private List<VoGdArtisan> _artisanList;
        private List<VoGdShip> _shipList;
        private List<VoGdShipWorkerLevel> _shipWorkerLevelList;
        private List<VoGdShipWorkerExp> _shipWorkerExpList;
        private List<VoGdShipMakeMode> _shipMakeModeList;
        private List<VoGdShipWorkerSkillType> _shipWorkerSkillTypeList;

        /// <summary>
        /// Each of these holds a single object, and its loader overwrites the fields on every row,
        /// so the last CSV row wins.
        /// </summary>
        private VoGdArtisanConfig _artisanConfig;
        private VoGdShipConfig _shipConfig;

        
        /// <summary>
        /// All data is loaded eagerly here, and no other member of this class changes the lists
        /// afterwards; a parse failure in any loader aborts construction of the whole object.
        /// </summary>
        public DaoGdWorkShop()
        {
            LoadEArtisanEventCsv();
            LoadEArtisanCsv();
            LoadEShipCsv();

            LoadEShipWorkerLevelCsv();
            
            LoadEShipMakeModeCsv();
            LoadEShipWorkerSkillTypetCsv();

            LoadArtisanConfigCsv();
            LoadShipConfigCsv();
        }

        private void LoadEArtisanEventCsv()
        {
            // The non-generic SortedList indexer returns null for a missing key, and the as-cast
            // yields null for a value that is not a TextAsset. Either case reaches the null check
            // below and leaves an empty list.
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eartisanevent"] as TextAsset;

            // The list is created before the null check, so a missing asset gives an empty list
            // rather than a null one.
            _artisanEventList = new List<VoGdArtisanEvent>();
            
            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdArtisanEvent voGdArtisanEvent = new VoGdArtisanEvent();
                // int.Parse throws FormatException on an empty or non-numeric cell, which stops
                // the loop and the constructor.
                voGdArtisanEvent.idx = int.Parse(csvReader.GetString("idx"));
                voGdArtisanEvent.Diffculty = int.Parse(csvReader.GetString("Diffculty"));
                voGdArtisanEvent.ArtisanCount = int.Parse(csvReader.GetString("ArtisanCount"));
                voGdArtisanEvent.CoinPN = int.Parse(csvReader.GetString("CoinPN"));
                voGdArtisanEvent.JewelyPN = int.Parse(csvReader.GetString("JewelyPN"));
                voGdArtisanEvent.ExploitPN = int.Parse(csvReader.GetString("ExploitPN"));
                _artisanEventList.Add(voGdArtisanEvent);
            }
        }

        /// <summary>
        /// Scans linearly and returns the first row whose idx equals id, or null if none does. When
        /// idx values repeat, the earlier row shadows the later ones.
        /// </summary>
        public VoGdArtisan GetEArtisan(int id)
        {
            foreach (VoGdArtisan voGdArtisan in _artisanList)
            {
                if (voGdArtisan.idx == id)
                {
                    return voGdArtisan;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up by list position, not by the idx column: id 1 returns the first row read and id
        /// 3 the third. This assumes rows are ordered with idx starting at 1 and no gaps. An id of
        /// 0, or one above the row count, throws ArgumentOutOfRangeException, and so does any id
        /// when the asset was missing and the list is empty.
        /// </summary>
        public VoGdArtisanEvent GetArtisanEvent(int id)
        {
            return _artisanEventList[id-1];
        }

        private void LoadEArtisanCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eartisan"] as TextAsset;

            _artisanList = new List<VoGdArtisan>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdArtisan voGdArtisan = new VoGdArtisan();
                voGdArtisan.idx = int.Parse(csvReader.GetString("idx"));
                voGdArtisan.Name = csvReader.GetString("Name");
                voGdArtisan.Desc = csvReader.GetString("Desc");
                voGdArtisan.ImageName = csvReader.GetString("ImageName");
                voGdArtisan.IconName = csvReader.GetString("IconName");
                voGdArtisan.WorkerEffortID = int.Parse(csvReader.GetString("WorkerEffortID"));
                // float.Parse uses the invariant culture, so a decimal point in the CSV parses on a
                // system whose culture uses a comma separator.
                voGdArtisan.EventRate = float.Parse(csvReader.GetString("EventRate"), CultureInfo.InvariantCulture);
                voGdArtisan.ValuePN = float.Parse(csvReader.GetString("ValuePN"), CultureInfo.InvariantCulture);
                voGdArtisan.NeedPoint = int.Parse(csvReader.GetString("NeedPoint"));
                _artisanList.Add(voGdArtisan);
            }
        }

        /// <summary>
        /// Uses the same first-match linear search as GetEArtisan, over the ship rows; returns null
        /// for an unknown id.
        /// </summary>
        public VoGdShip GetEShip(int id)
        {
            foreach (VoGdShip voGdShip in _shipList)
            {
                if (voGdShip.idx == id)
                {
                    return voGdShip;
                }
            }
            return null;
        }

        private void LoadEShipCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eship"] as TextAsset;

            _shipList = new List<VoGdShip>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdShip voGdShip = new VoGdShip();
                voGdShip.idx = int.Parse(csvReader.GetString("idx"));
                voGdShip.Name = csvReader.GetString("Name");
                voGdShip.Desc = csvReader.GetString("Desc");
                voGdShip.Level = int.Parse(csvReader.GetString("Level"));
                // Costs, profit, success rates and experience are all parsed as whole numbers, so
                // a decimal cell in any of these columns throws here.
                voGdShip.BaseProductCost = int.Parse(csvReader.GetString("BaseProductCost"));
                voGdShip.BaseSellCost = int.Parse(csvReader.GetString("BaseSellCost"));
                voGdShip.BaseProfit = int.Parse(csvReader.GetString("BaseProfit"));
                voGdShip.DefaultSuccessRate = int.Parse(csvReader.GetString("DefaultSuccessRate"));
                voGdShip.HighSuccessRate = int.Parse(csvReader.GetString("HighSuccessRate"));
                voGdShip.ReceiveExp = int.Parse(csvReader.GetString("ReceiveExp"));
                _shipList.Add(voGdShip);
            }
        }

        private void LoadEShipWorkerExpCsv()
        {

        }

        /// <summary>
        /// Matches the level argument against each row's idx column, so worker level rows are keyed
        /// by idx and there is no separate level column.
        /// </summary>
        public VoGdShipWorkerLevel GetShipWorkerLevel(int level)
        {
            foreach (VoGdShipWorkerLevel voGdShipWorkerLevel in _shipWorkerLevelList)
            {
                if (voGdShipWorkerLevel.idx == level)
                {
                    return voGdShipWorkerLevel;
                }
            }
            return null;
        }

        private void LoadEShipWorkerLevelCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eshipworkerlevel"] as TextAsset;

            _shipWorkerLevelList = new List<VoGdShipWorkerLevel>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdShipWorkerLevel voGdShipWorkerLevel = new VoGdShipWorkerLevel();
                voGdShipWorkerLevel.idx = int.Parse(csvReader.GetString("idx"));
                // Only idx, Name and IconName are read from this CSV, and any other columns are
                // ignored.
                voGdShipWorkerLevel.Name = csvReader.GetString("Name");   
                voGdShipWorkerLevel.IconName = csvReader.GetString("IconName");               
                _shipWorkerLevelList.Add(voGdShipWorkerLevel);
            }
        }

        /// <summary>
        /// Returns the first make mode whose idx equals id, or null when there is none.
        /// </summary>
        public VoGdShipMakeMode GetEShipMakeMode(int id)
        {
            foreach (VoGdShipMakeMode voGdShipMakeMode in _shipMakeModeList)
            {
                if (voGdShipMakeMode.idx == id)
                {
                    return voGdShipMakeMode;
                }
            }
            return null;
        }

        private void LoadEShipMakeModeCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eshipmakemode"] as TextAsset;

            _shipMakeModeList = new List<VoGdShipMakeMode>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdShipMakeMode voGdShipMakeMode = new VoGdShipMakeMode();
                voGdShipMakeMode.idx = int.Parse(csvReader.GetString("idx"));
                voGdShipMakeMode.Name = csvReader.GetString("Name");
                voGdShipMakeMode.NeedPoint = int.Parse(csvReader.GetString("NeedPoint"));
                voGdShipMakeMode.AddExpPN = float.Parse(csvReader.GetString("AddExpPN"), CultureInfo.InvariantCulture);
                _shipMakeModeList.Add(voGdShipMakeMode);
            }
        }

        /// <summary>
        /// Searches the same list in the same way as GetEShipMakeMode, so both methods return the
        /// same object for a given id.
        /// </summary>
        public VoGdShipMakeMode GetShipMakeMode(int id)
        {
            foreach (VoGdShipMakeMode voGdShipMakeMode in _shipMakeModeList)
            {
                if (voGdShipMakeMode.idx == id)
                {
                    return voGdShipMakeMode;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first skill type whose idx equals id, or null when there is none.
        /// </summary>
        public VoGdShipWorkerSkillType GetShipWorkerSkillType(int id)
        {
            foreach (VoGdShipWorkerSkillType voGdShipWorkerSkillType in _shipWorkerSkillTypeList)
            {
                if (voGdShipWorkerSkillType.idx == id)
                {
                    return voGdShipWorkerSkillType;
                }
            }
            return null;
        }

        private void LoadEShipWorkerSkillTypetCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["eshipworkerskilltype"] as TextAsset;

            _shipWorkerSkillTypeList = new List<VoGdShipWorkerSkillType>();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            while (csvReader.Read())
            {
                VoGdShipWorkerSkillType voGdShipWorkerSkillType = new VoGdShipWorkerSkillType();
                voGdShipWorkerSkillType.idx = int.Parse(csvReader.GetString("idx"));
                voGdShipWorkerSkillType.Name = csvReader.GetString("Name");
                voGdShipWorkerSkillType.SkillEffectID = int.Parse(csvReader.GetString("SkillEffectID"));
                // ReceiveRate is a float parsed with the invariant culture, but Value is an int
                // and rejects decimal text.
                voGdShipWorkerSkillType.ReceiveRate = float.Parse(csvReader.GetString("ReceiveRate"), CultureInfo.InvariantCulture);
                voGdShipWorkerSkillType.Value = int.Parse(csvReader.GetString("Value"));
                _shipWorkerSkillTypeList.Add(voGdShipWorkerSkillType);
            }
        }

        private void LoadArtisanConfigCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["artisanconfig"] as TextAsset;
            
            // A fresh config is created before the null check, so a missing asset leaves the
            // fields at their defaults, zero for numbers, instead of a null config.
            _artisanConfig = new VoGdArtisanConfig();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            // Every row writes into the same object, so with several rows only the last one's
            // values remain. A file with only a header leaves the defaults in place.
            while (csvReader.Read())
            {
                _artisanConfig.idx = int.Parse(csvReader.GetString("idx"));
                _artisanConfig.DailyCount = int.Parse(csvReader.GetString("DailyCount"));
                _artisanConfig.ResetArtisanNeedPoint = int.Parse(csvReader.GetString("ResetArtisanNeedPoint"));
                _artisanConfig.CoinPN = int.Parse(csvReader.GetString("CoinPN"));
                _artisanConfig.PlunderRate = float.Parse(csvReader.GetString("PlunderRate"), CultureInfo.InvariantCulture);
                _artisanConfig.BuildingLevel = int.Parse(csvReader.GetString("BuildingLevel"));
            }

        }

        private void LoadShipConfigCsv()
        {
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["shipconfig"] as TextAsset;
            
            // As with the artisan config, the fields keep their defaults when the asset is missing
            // or has no data rows.
            _shipConfig = new VoGdShipConfig();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            // Each row overwrites the single ship config, so the final row decides every field.
            while (csvReader.Read())
            {
                _shipConfig.idx = int.Parse(csvReader.GetString("idx"));
                _shipConfig.DailyCount = int.Parse(csvReader.GetString("DailyCount"));
                _shipConfig.HighRatePN = int.Parse(csvReader.GetString("HighRatePN"));
                _shipConfig.DailyCount = int.Parse(csvReader.GetString("DailyCount"));
                _shipConfig.MakeWaitTime = int.Parse(csvReader.GetString("MakeWaitTime"));
                _shipConfig.PartyPlayerCount = int.Parse(csvReader.GetString("PartyPlayerCount"));
                _shipConfig.BuildingLevel = int.Parse(csvReader.GetString("BuildingLevel"));
            }
        }
    }
}
