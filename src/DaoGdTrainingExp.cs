/*
 * Builds an in-memory table of training experience rows from the etrainingexp CSV asset when the
 * class is constructed, and answers lookups by level. The constructor reads the asset through the
 * active Panel object's VMStartController, so that object must exist before this class is created.
 */
using System.Collections.Generic;
using Model.GameData.vo;
public class DaoGdTrainingExp
{

    List<VoGdTrainingExp> _list;

    public DaoGdTrainingExp()
    {
        LoadETrainingexpCsv();
    }
    /// <summary>
    /// Starts from a fresh empty list, so a missing asset leaves lookups returning null instead of
    /// failing.
    /// </summary>
    void LoadETrainingexpCsv()
    {
        System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        UnityEngine.TextAsset textAsset = assets["etrainingexp"] as UnityEngine.TextAsset;

        _list = new List<VoGdTrainingExp>();

        if (textAsset == null)
            return;

        CSVReader reader = new CSVReader(textAsset.text);

        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdTrainingExp data = new VoGdTrainingExp();
            data.idx = reader.GetInt("idx");
            data.Level = reader.GetInt("Level");
            data.DefaultExp = reader.GetInt("DefaultExp");
            data.AddExp = reader.GetInt("AddExp");

            data.DefaultExp2 = reader.GetInt("DefaultExp2");
            data.AddExp2 = reader.GetInt("AddExp2");

            data.DefaultExp3 = reader.GetInt("DefaultExp3");
            data.AddExp3 = reader.GetInt("AddExp3");


            _list.Add(data);
        }
    }

    /// <summary>
    /// Linear scan matching the Level column, not idx; the first matching row wins, and null means
    /// no row matched.
    /// </summary>
    public VoGdTrainingExp GetTrainingExp(int val)
    {
        foreach (var data in _list)
        {
            if (data.Level == val)
                return data;
        }
        return null;
    }
}
