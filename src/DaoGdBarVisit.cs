/*
 * Loads the bar visitor table once, when the object is built, from the "ebarvisit" text asset, and
 * returns rows by idx. The constructor calls LoadEBarVisitCSV, which reads the CSV row by row into
 * VoGdBarVisit objects held in _gdBarVisitList. GetBarVisitData then scans that list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaoGdBarVisit
{
    // 방문자 정보
    private List<VoGdBarVisit> _gdBarVisitList;

    public DaoGdBarVisit()
    {
        LoadEBarVisitCSV();
    }

    /// <summary>
    /// 방문자 정보
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public VoGdBarVisit GetBarVisitData(int idx)
    {
        if (_gdBarVisitList == null)
        {
            return null;
        }

        // This is a linear scan in file order, so if two rows share an idx the first one is
        // returned, and an unknown idx returns null.
        for (int i = 0; i < _gdBarVisitList.Count; i++)
        {
            if (_gdBarVisitList[i].idx == idx)
            {
                return _gdBarVisitList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 방문자 정보
    /// </summary>
    private void LoadEBarVisitCSV()
    {
        // The Panel object with its VMStartController must already exist when this class is built,
        // because GameObject.Find returns null otherwise and GetComponent then throws.
        SortedList prefabCon = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        TextAsset stageData = prefabCon["ebarvisit"] as TextAsset;

        // The list is created before the null check, so a missing asset leaves an empty list and
        // every lookup returns null.
        _gdBarVisitList = new List<VoGdBarVisit>();
        if (stageData == null)
        {
            return;
        }

        CSVReader reader = new CSVReader(stageData.text);
        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdBarVisit gdBarVisitData = new VoGdBarVisit();
            gdBarVisitData.idx = reader.GetInt("idx");
            gdBarVisitData.Name = reader.GetString("Name");
            gdBarVisitData.Desc = reader.GetString("Desc");
            gdBarVisitData.Rate = reader.GetInt("Rate");
            gdBarVisitData.ImgName = reader.GetString("ImgName");
            gdBarVisitData.EHeroID = reader.GetInt("EHeroID");
            gdBarVisitData.Coin = reader.GetInt("Coin");
            gdBarVisitData.Point = reader.GetInt("Point");
            gdBarVisitData.Exploit = reader.GetInt("Exploit");
            gdBarVisitData.Fame = reader.GetInt("Fame");
            gdBarVisitData.Food = reader.GetInt("Food");
            gdBarVisitData.MC = reader.GetInt("MC");
            gdBarVisitData.Bugle = reader.GetInt("Bugle");
            gdBarVisitData.Cart = reader.GetInt("Cart");
            gdBarVisitData.ExpBook = reader.GetInt("ExpBook");
            gdBarVisitData.EItemTypeID = reader.GetInt("EItemTypeID");
            gdBarVisitData.EItemID = reader.GetInt("EItemID");
            gdBarVisitData.ItemCount = reader.GetInt("ItemCount");

            _gdBarVisitList.Add(gdBarVisitData);
        }
    }
}
