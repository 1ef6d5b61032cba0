/*
 * Holds the battle formation table read from the "ebattleformation" text asset and answers lookups
 * either by formation idx or by EResearchID. The constructor calls LoadEBattleformationCsv, which
 * rebuilds _battleFormationList from the CSV, and both getters then scan that list in file order.
 */
using Model.GameData.vo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Model.GameData.Dao
{
    public class DaoGdBattleFormation
    {
        // 전투-편제 데이터
        private List<VoGdBattleFormaion> _battleFormationList;

        public DaoGdBattleFormation()
        {
            LoadEBattleformationCsv();
        }

        /// <summary>
        /// 전투-편제 데이터 확인
        /// </summary>
        /// <param name="formationId"></param>
        /// <returns></returns>
        public VoGdBattleFormaion GetBattleFormationData(int formationId)
        {
            // Returns the first row whose idx matches, or null. The list is never null after
            // construction, so no guard is needed here.
            foreach (VoGdBattleFormaion item in _battleFormationList)
            {
                if (item.idx == formationId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 전투-EResearchID에 해당하는 데이터 획득
        /// </summary>
        /// <param name="researchId"></param>
        /// <returns></returns>
        public VoGdBattleFormaion GetBattleFormationDataByEResearchID(int researchId)
        {
            // Matches on EResearchID instead of idx, and if several formations share one research
            // id, only the first in file order is returned.
            foreach (VoGdBattleFormaion item in _battleFormationList)
            {
                if (item.EResearchID == researchId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 전투-편제 CSV파일 로딩
        /// </summary>
        public void LoadEBattleformationCsv()
        {
            // This needs the Panel object with a VMStartController present, and formationData is
            // null if the "ebattleformation" key is missing or its value is not a TextAsset.
            SortedList prefabCon = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset formationData = prefabCon["ebattleformation"] as TextAsset;

            // A fresh list is assigned before the null check, so a second call replaces the
            // earlier rows instead of appending, and a missing asset leaves the table empty.
            _battleFormationList = new List<VoGdBattleFormaion>();
            if (formationData == null)
            {
                return;
            }

            CSVReader reader = new CSVReader(formationData.text);
            reader.ReadHeader();

            while (reader.Read())
            {
                VoGdBattleFormaion gdBattleFormationData = new VoGdBattleFormaion();

                // Each column is read as text and converted with int.Parse, which throws
                // FormatException on a blank or non-numeric cell and stops the load partway,
                // keeping only the rows added so far.
                gdBattleFormationData.idx = int.Parse(reader.GetString("idx"));
                gdBattleFormationData.EResearchID = int.Parse(reader.GetString("EResearchID"));
                gdBattleFormationData.OpenSlotIndex1 = int.Parse(reader.GetString("OpenSlotIndex1"));
                gdBattleFormationData.ResearchLevel1 = int.Parse(reader.GetString("ResearchLevel1"));
                gdBattleFormationData.OpenSlotIndex2 = int.Parse(reader.GetString("OpenSlotIndex2"));
                gdBattleFormationData.ResearchLevel2 = int.Parse(reader.GetString("ResearchLevel2"));
                gdBattleFormationData.OpenSlotIndex3 = int.Parse(reader.GetString("OpenSlotIndex3"));
                gdBattleFormationData.ResearchLevel3 = int.Parse(reader.GetString("ResearchLevel3"));
                gdBattleFormationData.OpenSlotIndex4 = int.Parse(reader.GetString("OpenSlotIndex4"));
                gdBattleFormationData.ResearchLevel4 = int.Parse(reader.GetString("ResearchLevel4"));
                gdBattleFormationData.OpenSlotIndex5 = int.Parse(reader.GetString("OpenSlotIndex5"));
                gdBattleFormationData.ResearchLevel5 = int.Parse(reader.GetString("ResearchLevel5"));

                _battleFormationList.Add(gdBattleFormationData);
            }
        }
    }
}
