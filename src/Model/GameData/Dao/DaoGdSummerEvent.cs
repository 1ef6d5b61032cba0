/*
 * Builds the summer-event game data from two CSV text assets: a list of event cities keyed by idx
 * and a single configuration record. Both loaders run in the constructor, each pulling its asset
 * by key from the TextAssetList of the VMStartController on the "Panel" object and leaving an
 * empty list or a blank config when the asset is missing. Callers then read the city count, one
 * city by id, the whole city list, or the config.
 */
using System.Collections.Generic;

namespace Model.GameData.Dao
{
    public class DaoGdSummerEvent
    {
        /// <summary>
        /// City rows in file order, filled from the "esummereventcity" asset.
        /// </summary>
        List<VoGdSummerEventCity> _cityList;
        /// <summary>
        /// Single config record from the "summereventconfig" asset; created before any parsing, so
        /// it is never null after construction.
        /// </summary>
        VoGdSummerEventConfig _summerEventConfig;

        /// <summary>
        /// The two loads touch separate fields, so their order does not change the result.
        /// </summary>
        public DaoGdSummerEvent()
        {
            this.LoadECityCsv();
            this.LoadConfigCsv();
        }
        /// <summary>
        /// Returns 0 when the city asset was missing.
        /// </summary>
        public int GetSummerEventCitySize()
        {
            return _cityList.Count;
        }
        /// <summary>
        /// First city with the given idx, or null when none matches.
        /// </summary>
        public VoGdSummerEventCity GetSummerEventCity(int id)
        {
            foreach (var data in _cityList)
            {
                if (data.idx == id)
                    return data;
            }
            return null;
        }
        /// <summary>
        /// Returns the internal list itself, so callers share it with this object and see each
        /// other's changes.
        /// </summary>
        public List<VoGdSummerEventCity> GetSummerEventCity()
        {
            return _cityList;
        }

        void LoadECityCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["esummereventcity"] as UnityEngine.TextAsset;
            // Created before the null check so an absent asset gives an empty list, not a null
            // one.
            _cityList = new List<VoGdSummerEventCity>();

            if (textAsset == null)
                return;

            // int.Parse uses the current culture and float.Parse the invariant culture; both throw on
            // an empty or malformed cell, so one bad cell aborts the whole load and the constructor.
            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();
            while (reader.Read())
            {
                VoGdSummerEventCity data = new VoGdSummerEventCity();

                data.idx = int.Parse(reader.GetString("idx"));
                data.Level = int.Parse(reader.GetString("Level"));
                data.CityTypeID = int.Parse(reader.GetString("CityTypeID"));
                // BounsRate is the only float column here and the only one parsed with the
                // invariant culture.
                data.BounsRate = float.Parse(reader.GetString("BounsRate"), System.Globalization.CultureInfo.InvariantCulture);
                data.MoveCityID1 = int.Parse(reader.GetString("MoveCityID1"));
                data.MoveCityID2 = int.Parse(reader.GetString("MoveCityID2"));
                data.MoveCityID3 = int.Parse(reader.GetString("MoveCityID3"));
                data.MoveCityID4 = int.Parse(reader.GetString("MoveCityID4"));
                data.MoveCityID5 = int.Parse(reader.GetString("MoveCityID5"));
                data.MoveCityID6 = int.Parse(reader.GetString("MoveCityID6"));
                data.DefaultValue = int.Parse(reader.GetString("DefaultValue"));
                data.xPos = int.Parse(reader.GetString("xPos"));
                data.yPos = int.Parse(reader.GetString("yPos"));

                _cityList.Add(data);
            }
        }

        void LoadConfigCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["summereventconfig"] as UnityEngine.TextAsset;

            // A missing asset leaves a config holding only default field values.
            _summerEventConfig = new VoGdSummerEventConfig();
            if (textAsset == null)
                return;

            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();
            // Every row writes into the same object, so when the file has several rows only the
            // last row's values remain: with three rows, the third row overwrites the first two.
            while (reader.Read())
            {
                _summerEventConfig.idx = int.Parse(reader.GetString("idx"));
                _summerEventConfig.ESeasonID = int.Parse(reader.GetString("ESeasonID"));
                _summerEventConfig.StartTime = int.Parse(reader.GetString("StartTime"));
                _summerEventConfig.EndTime = int.Parse(reader.GetString("EndTime"));
                _summerEventConfig.JoinMinLevel = int.Parse(reader.GetString("JoinMinLevel"));
                _summerEventConfig.MoveWaitTime = int.Parse(reader.GetString("MoveWaitTime"));
                _summerEventConfig.PlunderWaitTime = int.Parse(reader.GetString("PlunderWaitTime"));
                _summerEventConfig.AttackSuccessDecreasePlunderTime = int.Parse(reader.GetString("AttackSuccessDecreasePlunderTime"));
                _summerEventConfig.AttackSuccessIncreaseMoveTime = int.Parse(reader.GetString("AttackSuccessIncreaseMoveTime"));
                _summerEventConfig.AttackFailDecreasePlunderTime = int.Parse(reader.GetString("AttackFailDecreasePlunderTime"));
                _summerEventConfig.AttackFailIncreaseMoveTime = int.Parse(reader.GetString("AttackFailIncreaseMoveTime"));
                _summerEventConfig.DefenceFailIncreaseMoveTime = int.Parse(reader.GetString("DefenceFailIncreaseMoveTime"));
                _summerEventConfig.MaxDefenceLevel = int.Parse(reader.GetString("MaxDefenceLevel"));
                _summerEventConfig.MaxAttackLevel = int.Parse(reader.GetString("MaxAttackLevel"));
                _summerEventConfig.DefaultAttackCount = int.Parse(reader.GetString("DefaultAttackCount"));
                _summerEventConfig.LevelPN = int.Parse(reader.GetString("LevelPN"));

                // From here on the columns are read through the reader's typed getters rather than
                // int.Parse.
                _summerEventConfig.BuffExploitPN = reader.GetInt("BuffExploitPN");
                _summerEventConfig.ScanPrice = reader.GetInt("ScanPrice");
                _summerEventConfig.BounsWaitTime = reader.GetInt("BounsWaitTime");
                _summerEventConfig.IncreasePlunderSkillTime = reader.GetInt("IncreasePlunderSkillTime");
                _summerEventConfig.NeedBuffGold = reader.GetInt("NeedBuffGold");
                _summerEventConfig.ScanTime = reader.GetInt("ScanTime");
                _summerEventConfig.FoodPN = reader.GetInt("FoodPN");

                _summerEventConfig.ExploitPN = reader.GetInt("ExploitPN");

                _summerEventConfig.MaxRequitalTime = reader.GetInt("MaxRequitalTime");
                _summerEventConfig.SkillPrice1 = reader.GetInt("SkillPrice1");
                _summerEventConfig.SkillPrice2 = reader.GetInt("SkillPrice2");
                _summerEventConfig.SkillPrice3 = reader.GetInt("SkillPrice3");

                _summerEventConfig.SkillPrice4 = reader.GetInt("SkillPrice4");
            }
        }

        /// <summary>
        /// Returns the shared config object, not a copy.
        /// </summary>
        public VoGdSummerEventConfig GetSummerEventConig()
        {
            return _summerEventConfig;
        }
    }
}
