/*
 * Loads tax game data from two CSV text assets: a list of tax events keyed by idx and one
 * tax-configuration record. The constructor loads the event list first, then the config, each
 * taking its asset by key from the TextAssetList of the VMStartController on the "Panel" object. A
 * missing asset leaves an empty list or a default config, so the getters never return a null
 * container.
 */
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
namespace Model.GameData.Dao
{
    public class DaoGdTaxTable
    {
        /// <summary>
        /// Tax configuration from the "taxconfig" asset; one object, overwritten by each row that
        /// is read.
        /// </summary>
        VoGdTaxTable _taxTable;
        /// <summary>
        /// Tax events from the "etaxevent" asset, in file order.
        /// </summary>
        List<VoGdTaxEvent> _list;

        public DaoGdTaxTable()
        {
            LoadeTaxeventCsv();
            LoadTaxconfigCsv();
        }

        /// <summary>
        /// Linear scan; the first event with the given idx is returned, or null if none has it.
        /// </summary>
        public VoGdTaxEvent GetTaxEventData(int idx)
        {
            foreach (var data in _list)
            {
                if (data.idx == idx)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Returns the shared config object, not a copy.
        /// </summary>
        public VoGdTaxTable GetTaxTableData()
        {
            return _taxTable;
        }

        void LoadTaxconfigCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["taxconfig"] as UnityEngine.TextAsset;

            // Created before the asset check, so GetTaxTableData returns a default-valued object
            // when the asset is absent.
            _taxTable = new VoGdTaxTable();
            if (textAsset == null)
                return;

            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();
            // No row is stored separately: each row replaces all fields, so only the last row in
            // the file takes effect.
            while (reader.Read())
            {
                _taxTable.idx = int.Parse(reader.GetString("idx"));
                _taxTable.ResetTime = int.Parse(reader.GetString("ResetTime"));
                _taxTable.ResetCycle = int.Parse(reader.GetString("ResetCycle"));
                _taxTable.DefaultWaittingTime = int.Parse(reader.GetString("DefaultWaittingTime"));
                _taxTable.AddedTiredTime = int.Parse(reader.GetString("AddedTiredTime"));
                // The rate columns are parsed as float; float.Parse uses the invariant culture, so a
                // locale with a decimal comma reads "0.5" the same.
                _taxTable.Prosperity = float.Parse(reader.GetString("Prosperity"), CultureInfo.InvariantCulture);
                _taxTable.PersonCount = int.Parse(reader.GetString("PersonCount"));
                _taxTable.LevelProductValue = float.Parse(reader.GetString("LevelProductValue"), CultureInfo.InvariantCulture);
                _taxTable.TempleLevelEffect = float.Parse(reader.GetString("TempleLevelEffect"), CultureInfo.InvariantCulture);
                _taxTable.CityLoyalty = float.Parse(reader.GetString("CityLoyalty"), CultureInfo.InvariantCulture);
                _taxTable.CityLoyaltyBonus = float.Parse(reader.GetString("CityLoyaltyBonus"), CultureInfo.InvariantCulture);
                _taxTable.ReceiveGoldRate = float.Parse(reader.GetString("ReceiveGoldRate"), CultureInfo.InvariantCulture);
                _taxTable.TheaterReceivePointRate = float.Parse(reader.GetString("TheaterReceivePointRate"), CultureInfo.InvariantCulture);
                _taxTable.CityLevelReceivePointRate = float.Parse(reader.GetString("CityLevelReceivePointRate"), CultureInfo.InvariantCulture);
                // TaxReceivePoint and CityLoyaltyDecrease are whole numbers and use int.Parse,
                // which follows the current culture.
                _taxTable.TaxReceivePoint = int.Parse(reader.GetString("TaxReceivePoint"));
                _taxTable.CityLoyaltyDecrease = int.Parse(reader.GetString("CityLoyaltyDecrease"));
                _taxTable.TaxEventRate = float.Parse(reader.GetString("TaxEventRate"), CultureInfo.InvariantCulture);

            }
        }

        void LoadeTaxeventCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["etaxevent"] as UnityEngine.TextAsset;

            // Made before the null check so a missing asset means an empty list and every lookup
            // returns null.
            _list = new List<VoGdTaxEvent>();

            if (textAsset == null)
                return;

            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();

            while (reader.Read())
            {
                VoGdTaxEvent data = new VoGdTaxEvent();

                // The text columns are copied as read, with no parsing, so an empty cell just
                // gives an empty string.
                data.Tax_Name = reader.GetString("Tax_Name");
                data.Tax_Desc = reader.GetString("Tax_Desc");
                data.Tax_Title1 = reader.GetString("Tax_Title1");
                data.Tax_Select1 = reader.GetString("Tax_Select1");
                data.Tax_Title2 = reader.GetString("Tax_Title2");
                data.Tax_Select2 = reader.GetString("Tax_Select2");

                // Numeric cells are parsed strictly; a blank or malformed value throws and stops
                // the whole load.
                data.idx = int.Parse(reader.GetString("idx"));
                data.EventRate = float.Parse(reader.GetString("EventRate"), CultureInfo.InvariantCulture);
                // Each reward is a type-and-value pair; the A and B sets each hold three pairs.
                data.ETaxEventRequitalTypeA1 = int.Parse(reader.GetString("ETaxEventRequitalTypeA1"));
                data.ValueA1 = int.Parse(reader.GetString("ValueA1"));
                data.ETaxEventRequitalTypeA2 = int.Parse(reader.GetString("ETaxEventRequitalTypeA2"));
                data.ValueA2 = int.Parse(reader.GetString("ValueA2"));
                data.ETaxEventRequitalTypeA3 = int.Parse(reader.GetString("ETaxEventRequitalTypeA3"));
                data.ValueA3 = int.Parse(reader.GetString("ValueA3"));

                data.ETaxEventRequitalTypeB1 = int.Parse(reader.GetString("ETaxEventRequitalTypeB1"));
                data.ValueB1 = int.Parse(reader.GetString("ValueB1"));
                data.ETaxEventRequitalTypeB2 = int.Parse(reader.GetString("ETaxEventRequitalTypeB2"));
                data.ValueB2 = int.Parse(reader.GetString("ValueB2"));
                data.ETaxEventRequitalTypeB3 = int.Parse(reader.GetString("ETaxEventRequitalTypeB3"));
                data.ValueB3 = int.Parse(reader.GetString("ValueB3"));
                _list.Add(data);

            }
        }
    }
}
