/*
 * Loads the "evip" CSV text asset into a list of VIP-level records at construction and serves the
 * full list or the record for a given level. Each row maps one column to one field: most are
 * parsed here with int.Parse, or with float.Parse and the invariant culture, while the last two go
 * through the reader's typed getters. Rows are taken from the TextAssetList of the
 * VMStartController on the "Panel" object.
 */
using System.Collections.Generic;
using System.Globalization;
using Model.GameData.vo;
public class DaoGdVIP
{
    List<VoGdVIP> _list;

    public DaoGdVIP()
    {
        this.LoadEVIPCsv();
    }

    /// <summary>
    /// Returns the stored list instance rather than a copy.
    /// </summary>
    public List<VoGdVIP> GetAllVIPData()
    {
        return _list;
    }

    /// <summary>
    /// A level above the row count is clamped to the last row loaded: with 10 rows, level 12
    /// returns _list[9], whatever its Level value. Otherwise the rows are scanned for a matching
    /// Level and null comes back if none has it.
    /// </summary>
    public VoGdVIP GetVIPByLevel(int level)
    {
        if (level > _list.Count)
            return _list[_list.Count - 1];

        foreach (var data in _list)
        {
            if (data.Level == level)
                return data;
        }
        return null;
    }


    void LoadEVIPCsv()
    {
        System.Collections.SortedList assets = UnityEngine.GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
        UnityEngine.TextAsset textAsset = assets["evip"] as UnityEngine.TextAsset;

        _list = new List<VoGdVIP>();

        // With no asset the list is left empty.
        if (textAsset == null)
            return;

        CSVReader reader = new CSVReader(textAsset.text);

        reader.ReadHeader();

        while (reader.Read())
        {
            VoGdVIP data = new VoGdVIP();
            // Any empty or malformed numeric cell makes its Parse call throw, which ends the load
            // and the constructor.
            data.idx = int.Parse(reader.GetString("idx"));
            data.Level = int.Parse(reader.GetString("Level"));
            data.NeedGold = int.Parse(reader.GetString("NeedGold"));
            data.IsNPCReset = int.Parse(reader.GetString("IsNPCReset"));
            data.IsQuestReset = int.Parse(reader.GetString("IsQuestReset"));
            data.IsForcedTrade = int.Parse(reader.GetString("IsForcedTrade"));
            data.IsReinforcement = int.Parse(reader.GetString("IsReinforcement"));
            data.IsBattleSupport = int.Parse(reader.GetString("IsBattleSupport"));
            data.aaaaa = int.Parse(reader.GetString("aaaaa"));
            data.IsDailyQeustComplete = int.Parse(reader.GetString("IsDailyQeustComplete"));
            data.ShopItemLevel = int.Parse(reader.GetString("ShopItemLevel"));
            data.BuildingProgressCount = int.Parse(reader.GetString("BuildingProgressCount"));
            data.TrainingProgressCount = int.Parse(reader.GetString("TrainingProgressCount"));
            data.ETrainingTimeID = int.Parse(reader.GetString("ETrainingTimeID"));
            data.QuestRequitalPN = float.Parse(reader.GetString("QuestRequitalPN"), CultureInfo.InvariantCulture);
            data.ColonyPlunderPN = float.Parse(reader.GetString("ColonyPlunderPN"), CultureInfo.InvariantCulture);
            data.SummerEventPN = float.Parse(reader.GetString("SummerEventPN"), CultureInfo.InvariantCulture);
            data.HarborRequitalPN = float.Parse(reader.GetString("HarborRequitalPN"), CultureInfo.InvariantCulture);
            data.MaxForcedTaxCount = int.Parse(reader.GetString("MaxForcedTaxCount"));
            data.MaxBuyMilitaryCommand = int.Parse(reader.GetString("MaxBuyMilitaryCommand"));
            data.bbbbb = int.Parse(reader.GetString("bbbbb"));

            data.AddItemDropRate = float.Parse(reader.GetString("AddItemDropRate"), CultureInfo.InvariantCulture);

            data.ETrainingTypeID = int.Parse(reader.GetString("ETrainingTypeID"));
            data.EHeroResetStatID = int.Parse(reader.GetString("EHeroResetStatID"));
            data.MaxBuyBugle = int.Parse(reader.GetString("MaxBuyBugle"));
            data.MaxBuyDefence = int.Parse(reader.GetString("MaxBuyDefence"));
            data.MaxBuyCart = int.Parse(reader.GetString("MaxBuyCart"));
            data.MaxBuyExplosive = int.Parse(reader.GetString("MaxBuyExplosive"));
			// These two columns are read through the reader's own typed getters instead of being
			// parsed here.
			data.ColosseumRequitalPN = reader.GetFloat("ColosseumRequitalPN");
			data.AddRecruitCount = reader.GetInt("AddRecruitCount");

			_list.Add(data);
        }
    }
}
