/*
 * Loads the "eplayertitle" CSV from the VMStartController on the "Panel" object into a list of
 * VoGdPlayerTitle rows during construction and answers lookups by idx. The columns and parsing
 * match the player-title loader in DaoGdPlayer, so a change to the CSV layout needs both loaders
 * kept in step.
 */
using Model.GameData.vo;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//player grade
namespace Model.GameData.Dao
{
    public class DaoGdPlayerTitle
    {
        private List<VoGdPlayerTitle> _list;

        /// <summary>
        /// The list is filled only here, because EPlayerTitle is private, so an instance reflects
        /// the asset as it was when the instance was constructed.
        /// </summary>
        public DaoGdPlayerTitle()
        {
            EPlayerTitle();
        }

        public VoGdPlayerTitle GetPlayerTitle(int val)
        {
            // Scans in file order: for a duplicate idx the earlier row wins, and an unknown val
            // returns null.
            foreach (var model in _list)
            {
                if (model.idx == val)
                {
                    return model;
                }
            }
            return null;
        }

        private void EPlayerTitle()
        {
			var textassetlist = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;	var textasset = textassetlist["eplayertitle"] as TextAsset;
            // The list is assigned before the null check, so a null or non-TextAsset entry leaves
            // it empty and every lookup returns null; a missing "Panel" object instead makes
            // GetComponent throw.
            _list = new List<VoGdPlayerTitle>();

            if (textasset == null)
            {
                return;
            }
            var reader = new CSVReader(textasset.text);
            reader.ReadHeader();
            while (reader.Read())
            {
                var model = new VoGdPlayerTitle();
                // Integer columns use int.Parse with no culture argument, so an empty or
                // non-numeric cell throws and construction fails.
                model.idx = int.Parse(reader.GetString("idx"));
                model.Name = reader.GetString("Name");
                model.Fame = int.Parse(reader.GetString("Fame"));
                model.Pay = int.Parse(reader.GetString("Pay"));
                model.HeroCount = int.Parse(reader.GetString("HeroCount"));
                model.PartsCityCount = int.Parse(reader.GetString("PartsCityCount"));
                model.FarmCount = int.Parse(reader.GetString("FarmCount"));
                model.MineCount = int.Parse(reader.GetString("MineCount"));
                model.EHeroID1 = int.Parse(reader.GetString("EHeroID1"));
                model.EHeroID2 = int.Parse(reader.GetString("EHeroID2"));
                model.EHeroID3 = int.Parse(reader.GetString("EHeroID3"));
                model.DailyDownFame = int.Parse(reader.GetString("DailyDownFame"));
                // Rates are parsed with the invariant culture, so a "." decimal separator reads
                // the same under any locale.
                model.NormalDamageDecreaseRate = float.Parse(reader.GetString("NormalDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.SkillDamageDecreaseRate = float.Parse(reader.GetString("SkillDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.MagicDamageDecreaseRate = float.Parse(reader.GetString("MagicDamageDecreaseRate"), CultureInfo.InvariantCulture);
                model.NormalDamageIncreaseRate = float.Parse(reader.GetString("NormalDamageIncreaseRate"), CultureInfo.InvariantCulture);
                model.SkillDamageIncreaseRate = float.Parse(reader.GetString("SkillDamageIncreaseRate"), CultureInfo.InvariantCulture);
                model.MagicDamageIncreaseRate = float.Parse(reader.GetString("MagicDamageIncreaseRate"), CultureInfo.InvariantCulture);
                _list.Add(model);
            }
        }
    }
}
