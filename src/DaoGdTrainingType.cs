/*
 * Loads the "etrainingtype" CSV text asset into a list of training-type records when constructed,
 * using the TextAssetList on the "Panel" object's VMStartController. It then answers lookups by
 * idx and builds a filtered list of the types that cost points.
 */
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;

public class DaoGdTrainingType
{
    List<VoGdTrainingType> _list;

    public DaoGdTrainingType()
    {
        this.LoadETrainingtypeCsv();
    }

    /// <summary>
    /// First row with a matching idx wins; returns null when none matches or the table is empty.
    /// </summary>
    public VoGdTrainingType GetTrainingTypeData(int val)
    {
        foreach (var data in _list)
        {
            if (data.idx == val)
                return data;
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call holding, in file order, only rows whose NeedPoint is above
    /// zero; rows with 0 or a negative value are left out, and an empty table gives an empty list.
    /// </summary>
    public List<VoGdTrainingType> GetSpendPointTrainingTypeData()
    {
        List<VoGdTrainingType> _spendPointList = new List<VoGdTrainingType>();
        foreach (var data in _list)
        {
            if (0 < data.NeedPoint)
            {
                _spendPointList.Add(data);
            }
        }

        return _spendPointList;
    }

    void LoadETrainingtypeCsv()
    {
        System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        UnityEngine.TextAsset textAsset = assets["etrainingtype"] as UnityEngine.TextAsset;

        _list = new List<VoGdTrainingType>();

        // Without the asset the list stays empty, so both lookups return null or an empty list
        // instead of failing.
        if (textAsset == null)
            return;

        CSVReader reader = new CSVReader(textAsset.text);

        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdTrainingType data = new VoGdTrainingType();
            data.idx = int.Parse(reader.GetString("idx"));
            data.Name = reader.GetString("Name");
            data.NeedPoint = int.Parse(reader.GetString("NeedPoint"));
            // IncreaseRate is parsed with the invariant culture, so "1.5" reads the same under any
            // locale; the int columns use the current culture.
            data.IncreaseRate = float.Parse(reader.GetString("IncreaseRate"), CultureInfo.InvariantCulture);
            data.EVIPID = int.Parse(reader.GetString("EVIPID"));

            _list.Add(data);
        }
    }
}
