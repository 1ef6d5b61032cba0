/*
 * Loads tutorial step rows from the etuto CSV in the constructor and serves them as the whole list
 * or as one row by idx.
 */
using System.Collections.Generic;
using Model.GameData.vo;

namespace Model.GameData.Dao
{
    public class DaoGdTutorial
    {
        List<VoGdTutorial> _list;

        public DaoGdTutorial()
        {
            LoadETutoCsv();
        }

        /// <summary>
        /// Gives out the internal list itself rather than a copy.
        /// </summary>
        public List<VoGdTutorial> GetAllTutoData()
        {
            return _list;
        }
        /// <summary>
        /// Scans in file order for the first row with the given idx, and returns null if none
        /// matches.
        /// </summary>
        public VoGdTutorial GetTuto(int val)
        {
            foreach (var data in _list)
            {
                if (data.idx == val)
                    return data;
            }
            return null;
        }

        void LoadETutoCsv()
        {
            System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            UnityEngine.TextAsset textAsset = assets["etuto"] as UnityEngine.TextAsset;

            _list = new List<VoGdTutorial>();

            if (textAsset == null)
                return;

            CSVReader reader = new CSVReader(textAsset.text);

            reader.ReadHeader();

            while (reader.Read())
            {
                VoGdTutorial data = new VoGdTutorial();
                // idx and step are parsed with int.Parse, while msg and ani stay as the raw
                // strings from the reader.
                data.idx = int.Parse(reader.GetString("idx"));
                data.step = int.Parse(reader.GetString("step"));
                data.msg = reader.GetString("msg");
                data.ani = reader.GetString("ani");
                _list.Add(data);
            }
        }
    }
}
