/*
 * Loads the etrainingneedresource CSV into a list of per-level requirement rows when constructed,
 * and serves them by level. Loading runs eagerly in the constructor and needs the Panel object's
 * VMStartController to be present.
 */
using System.Collections.Generic;
using Model.GameData.vo;

public class DaoGdTrainingNeedResource
{
    List<VoGdTrainingNeedResource> _list;

    public DaoGdTrainingNeedResource()
    {
        this.LoadETrainingneedresourceCsv();
    }

    /// <summary>
    /// Returns the first row whose Level equals lv, scanning in file order, or null when none
    /// matches or the asset was absent.
    /// </summary>
    public VoGdTrainingNeedResource GetTrainingNeedRes(int lv)
    {
        foreach (var data in _list)
        {
            if (data.Level == lv)
                return data;
        }
        return null;
    }

    void LoadETrainingneedresourceCsv()
    {
        System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        UnityEngine.TextAsset textAsset = assets["etrainingneedresource"] as UnityEngine.TextAsset;

        _list = new List<VoGdTrainingNeedResource>();

        if (textAsset == null)
            return;

        CSVReader reader = new CSVReader(textAsset.text);

        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdTrainingNeedResource data = new VoGdTrainingNeedResource();
            // Each cell goes through int.Parse, so an empty or non-numeric cell throws and ends
            // loading partway, leaving only the earlier rows in the list.
            data.idx = int.Parse(reader.GetString("idx"));
            data.Level = int.Parse(reader.GetString("Level"));
            data.NeedExploit = int.Parse(reader.GetString("NeedExploit"));
            data.NeedCoin = int.Parse(reader.GetString("NeedCoin"));
            data.DonationExploit = int.Parse(reader.GetString("DonationExploit"));
            _list.Add(data);
        }
    }
}
