/*
 * Reads the etrade CSV into a list of trade rows when constructed, and looks rows up by their idx
 * value.
 */
using System.Collections.Generic;
using Model.GameData.vo;

namespace Model.GameData.Dao
{
    public class DaoGdTrade
    {
        List<VoGdTrade> _list;

        public DaoGdTrade()
        {
            LoadETradeCsv();
        }

        /// <summary>
        /// Public, so it can be called again. Each call replaces the list with a fresh one, and a
        /// missing asset on a later call leaves the table empty.
        /// </summary>
        public void LoadETradeCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["etrade"] as UnityEngine.TextAsset;

            _list = new List<VoGdTrade>();

            if (textAsset == null)
                return;

            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();

            while (reader.Read())
            {
                VoGdTrade data = new VoGdTrade();
                data.idx = int.Parse(reader.GetString("idx"));
                data.ReceiveTraderCount = int.Parse(reader.GetString("ReceiveTraderCount"));
                data.SendTraderCount = int.Parse(reader.GetString("SendTraderCount"));
                data.TraderCount = int.Parse(reader.GetString("TraderCount"));

                _list.Add(data);
            }
        }

        /// <summary>
        /// Matches the level argument against idx, not against a separate level column; returns the
        /// first match or null.
        /// </summary>
        public VoGdTrade GetTrade(int level)
        {
            foreach (var data in _list)
            {
                if (data.idx == level)
                    return data;
            }
            return null;
        }
    }

}
