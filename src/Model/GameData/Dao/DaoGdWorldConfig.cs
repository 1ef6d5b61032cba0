/*
 * Loads the game-wide tuning constants from the "worldconfig" CSV asset into a single
 * VoGdWorldConfig during construction and returns it through GetWorldConfig. The asset comes from
 * the same Panel/VMStartController asset list that the other table loaders use. Each value is read
 * with CSVReader's typed getters under the column heading written here. The object is created
 * before the asset check, so a missing table still yields a config, holding only its default
 * values.
 */
using Model.GameData.vo;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Model.GameData.Dao
{
    public class DaoGdWorldConfig
    {
        /// <summary>
        /// Assigned only in LoadWorldconfigCsv, which runs only from the constructor.
        /// </summary>
        private VoGdWorldConfig _wConfData;
        
        public DaoGdWorldConfig()
        {
            LoadWorldconfigCsv();
        }
        /// <summary>
        /// Not null once construction succeeds, because the loader assigns the field before it
        /// checks for the asset.
        /// </summary>
        public VoGdWorldConfig GetWorldConfig()
        {
            return _wConfData;
        }

        private void LoadWorldconfigCsv()
        {
            // Throws NullReferenceException when no active Panel object with a VMStartController
            // exists at construction time. An absent worldconfig key gives null and takes the
            // early return.
            SortedList sList = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            TextAsset textAsset = sList["worldconfig"] as TextAsset;
            _wConfData = new VoGdWorldConfig();

            if (textAsset == null)
                return;

            CSVReader csvReader = new CSVReader(textAsset.text);
            csvReader.ReadHeader();
            // Each row overwrites every field of _wConfData, so with more than one row only the
            // last survives, and an empty table leaves all defaults.
            while (csvReader.Read())
            {
                _wConfData.idx = csvReader.GetInt("idx");
                _wConfData.MaxReinforcement = csvReader.GetInt("MaxReinforcement");  // 하나의 장소에 최대 배치병력
                _wConfData.MaxChangeStatValue = csvReader.GetInt("MaxChangeStatValue"); // 장수의 교육시 최대 증가치
                _wConfData.MinChangeStatValue = csvReader.GetInt("MinChangeStatValue"); // 장수의 교육시 최저 증가치
                _wConfData.MinFoodPrice = csvReader.GetFloat("MinFoodPrice"); // 식량의 최저 시세
                // The food and general price bounds are read as floats, while the stat change
                // bounds above are ints; min and max values are stored exactly as given.
                _wConfData.MaxFoodPrice = csvReader.GetFloat("MaxFoodPrice");
                _wConfData.MaxChangeFoodPrice = csvReader.GetFloat("MaxChangeFoodPrice");
                _wConfData.MinChangeFoodPrice = csvReader.GetFloat("MinChangeFoodPrice");
                _wConfData.MinPrices = csvReader.GetFloat("MinPrices");
                _wConfData.MaxPrices = csvReader.GetFloat("MaxPrices");
                _wConfData.MaxChangePrices = csvReader.GetFloat("MaxChangePrices");
                _wConfData.MinChangePrices = csvReader.GetFloat("MinChangePrices");

                // The timing coefficients mix types: this one and TrainingFinishPoint are ints,
                // while the building, research and tax ones are floats, so each CSV cell has to
                // suit its getter.
                _wConfData.BattleWaittingTimePoint = csvReader.GetInt("BattleWaittingTimePoint"); 
                _wConfData.ExpIncreasePoint = csvReader.GetFloat("ExpIncreasePoint"); // 기술 업그레이드 할 경험치 증가 정도
                _wConfData.BuildingWaittingTimePoint = csvReader.GetFloat("BuildingWaittingTimePoint");
                _wConfData.ResearchWaittingTimePoint = csvReader.GetFloat("ResearchWaittingTimePoint");
                _wConfData.TrainingFinishPoint = csvReader.GetInt("TrainingFinishPoint");
                _wConfData.TaxWaittingTimePoint = csvReader.GetFloat("TaxWaittingTimePoint");
                _wConfData.RefreshTime = csvReader.GetInt("RefreshTime"); // 시간이 지나가는 기준 초
                _wConfData.ExpIncreaseWaittingTime = csvReader.GetInt("ExpIncreaseWaittingTime"); // 장수가 스스로 올리는 최저시간

                // Loaded like any other int setting, by its exact column heading, as are ccccc,
                // ddddd and eeeee further down.
                _wConfData.aaaaa = csvReader.GetInt("aaaaa");
                _wConfData.bbbbb = csvReader.GetInt("bbbbb");
                _wConfData.PartsDownGradeRate = csvReader.GetFloat("PartsDownGradeRate"); // 파츠가 승진시 보유한 파츠가 하락할 확률
                _wConfData.TradePN = csvReader.GetFloat("TradePN"); // 자원 시세가 변할 확률
                _wConfData.TraderDefaultProfit = csvReader.GetInt("TraderDefaultProfit"); // 상인이 이익시 무조건 기본으로 받는 금액
                _wConfData.ItemStorageTime = csvReader.GetInt("ItemStorageTime");  // 아이템이 담겨있는 초기 시간
                _wConfData.ReinforcementWaittingTime = csvReader.GetInt("ReinforcementWaittingTime"); // 주둔 행군 시간
                _wConfData.BuildingUpgradeCountIncreaseWaittingTimeRate = csvReader.GetFloat("BuildingUpgradeCountIncreaseWaittingTimeRate"); // 건설 증설시 대기시간 증가율
                _wConfData.ResearchUpgradeCountIncreaseWaittingTimeRate = csvReader.GetFloat("ResearchUpgradeCountIncreaseWaittingTimeRate"); // 연구 증설시 대기시간 증가율
                _wConfData.DonationFameRate = csvReader.GetFloat("DonationFameRate"); // 성금 1당 명성치
                _wConfData.DonationWaittingTime = csvReader.GetInt("DonationWaittingTime"); // 모금 대기시간
                _wConfData.ReinforcementWaittingTimePoint = csvReader.GetFloat("ReinforcementWaittingTimePoint"); // 징병시 시간 변화값 계수
                _wConfData.DispatchWaittingTimePoint = csvReader.GetFloat("DispatchWaittingTimePoint"); // 파견시 시간 변화값 계수
                _wConfData.FirstTime = csvReader.GetInt("FirstTime"); // 게임시작할때 최초시간
                _wConfData.ForcingTradePoint = csvReader.GetInt("ForcingTradePoint"); // 판매 강요정책의 계수
                _wConfData.FarmOpenLevel = csvReader.GetInt("FarmOpenLevel");
                _wConfData.MineOpenLevel = csvReader.GetInt("MineOpenLevel");

                _wConfData.SanateQuestListResetPoint = csvReader.GetInt("SanateQuestListResetPoint"); //퀘스트의 계수
                _wConfData.SanateQuestClearPoint = csvReader.GetInt("SanateQuestClearPoint");
                _wConfData.FreeDraftCount = csvReader.GetInt("FreeDraftCount");
                _wConfData.DraftWaittingTime = csvReader.GetFloat("DraftWaittingTime");
     
                _wConfData.ccccc = csvReader.GetInt("ccccc");
                _wConfData.FoodCollectWaittingTime = csvReader.GetInt("FoodCollectWaittingTime");
                _wConfData.ServerChatPoint = csvReader.GetInt("ServerChatPoint");
                _wConfData.DayConquestCount = csvReader.GetInt("DayConquestCount");
                _wConfData.MaxMilitaryCommand = csvReader.GetInt("MaxMilitaryCommand");
                _wConfData.ddddd = csvReader.GetInt("ddddd");
                // Read as a float, while DispatchWaittingTimeDefaultTime below is an int.
                _wConfData.MakeShipWaittingTimePoint = csvReader.GetFloat("MakeShipWaittingTimePoint");
                _wConfData.DispatchWaittingTimeDefaultTime = csvReader.GetInt("DispatchWaittingTimeDefaultTime");
                _wConfData.eeeee = csvReader.GetInt("eeeee");
                _wConfData.BattleBuffNeedPoint = csvReader.GetInt("BattleBuffNeedPoint");
                _wConfData.MigrationTimePoint = csvReader.GetFloat("MigrationTimePoint");
                _wConfData.DispatchMoveDealerPoint = csvReader.GetInt("DispatchMoveDealerPoint");
                _wConfData.AwakeningCount = csvReader.GetInt("AwakeningCount");
                // The column heading must be exactly ReinforcementAddRate145, digits included.
                _wConfData.ReinforcementAddRate145 = csvReader.GetFloat("ReinforcementAddRate145");
                _wConfData.BattleHeroStatRate = csvReader.GetFloat("BattleHeroStatRate");
                _wConfData.ForceAttackCount=csvReader.GetInt("ForceAttackCount");
                _wConfData.MaxBarTalkingCount = csvReader.GetInt("MaxBarTalkingCount");
                _wConfData.LimitLevelEnterBar = csvReader.GetInt("LimitLevelEnterBar");
                // The last column read for each row. A new setting needs both a field on
                // VoGdWorldConfig and a line in this loop, since nothing else fills the object.
                _wConfData.DecreaseRateBattleWaittingTime = csvReader.GetFloat("DecreaseRateBattleWaittingTime");
            }
        }
        
    }
}
