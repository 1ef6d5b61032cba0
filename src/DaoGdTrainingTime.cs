/*
 * Reads the "etrainingtime" CSV text asset into a list of training-time records once, at
 * construction, and then serves either the whole list or one record picked by its idx column. The
 * asset is fetched by key from the TextAssetList of the VMStartController component on the scene
 * object named "Panel", so that object must exist before this class is built.
 */
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;

public class DaoGdTrainingTime
{

    List<VoGdTrainingTime> _list;

    public DaoGdTrainingTime()
    {
        LoadETrainingtimeCsv();
    }

    /// <summary>
    /// Returns the internal list itself, so any change a caller makes to it is seen by every later
    /// lookup.
    /// </summary>
    public List<VoGdTrainingTime> GetAllTrainingTimeData()
    {
        return _list;
    }

    /// <summary>
    /// Linear scan in file order: on duplicate idx values the first row wins, and an idx not
    /// present yields null.
    /// </summary>
    public VoGdTrainingTime GetTrainingTimeData(int val)
    {
        foreach (var data in _list)
        {
            if (data.idx == val)
                return data;
        }
        return null;
    }


    void LoadETrainingtimeCsv()
    {
        System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        UnityEngine.TextAsset textAsset = assets["etrainingtime"] as UnityEngine.TextAsset;

        _list = new List<VoGdTrainingTime>();

        // A missing asset leaves an empty list rather than null, so the getters still work and
        // every lookup returns null.
        if (textAsset == null)
            return;

        CSVReader reader = new CSVReader(textAsset.text);

        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdTrainingTime data = new VoGdTrainingTime();
            data.idx = int.Parse(reader.GetString("idx"));
            data.Name = reader.GetString("Name");
            data.TrainingTime = int.Parse(reader.GetString("TrainingTime"));
            data.EVIPID = int.Parse(reader.GetString("EVIPID"));
            data.NeedPoint = int.Parse(reader.GetString("NeedPoint"));
            // NeedCoinPN is parsed as a float, using the invariant culture for the decimal
            // separator.
            data.NeedCoinPN = float.Parse(reader.GetString("NeedCoinPN"), CultureInfo.InvariantCulture);
            _list.Add(data);
        }
    }
}
