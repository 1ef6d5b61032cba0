/*
 * Holds one row of world-wide settings: reinforcement and stat change limits, food and price
 * bounds, point costs tied to waiting times, timers, open levels and counters. Each minimum and
 * maximum is its own field, and nothing here checks that a minimum is not above its maximum. The
 * class has only an empty constructor, so every field stays 0 until assigned.
 */
namespace Model.GameData.vo
{
    public class VoGdWorldConfig
    {
        public int idx;
        public int MaxReinforcement;
        public int MaxChangeStatValue;
        public int MinChangeStatValue;
        /// <summary>
        /// The food price has a min and max for the price and another min and max for the change;
        /// the general price fields below repeat the same four-field shape.
        /// </summary>
        public float MinFoodPrice;
        public float MaxFoodPrice;
        public float MaxChangeFoodPrice;
        public float MinChangeFoodPrice;
        public float MinPrices;
        public float MaxPrices;
        public float MaxChangePrices;
        public float MinChangePrices;
        /// <summary>
        /// BattleWaittingTimePoint and TrainingFinishPoint are ints, while the other
        /// WaittingTimePoint fields are floats, so code reading them gets different numeric types.
        /// </summary>
        public int BattleWaittingTimePoint;
        public float ExpIncreasePoint;
        public float BuildingWaittingTimePoint;
        public float ResearchWaittingTimePoint;
        public int TrainingFinishPoint;
        public float TaxWaittingTimePoint;
        public int RefreshTime;
        public int ExpIncreaseWaittingTime;
        public int aaaaa;
        public int bbbbb;
        public float PartsDownGradeRate;
        public float TradePN;
        public int TraderDefaultProfit;
        public int ItemStorageTime;
        public int ReinforcementWaittingTime;
        public float BuildingUpgradeCountIncreaseWaittingTimeRate;
        public float ResearchUpgradeCountIncreaseWaittingTimeRate;
        public float DonationFameRate;
        public int DonationWaittingTime;
        public float ReinforcementWaittingTimePoint;
        public float DispatchWaittingTimePoint;
        public int FirstTime;
        public int ForcingTradePoint;
        public int FarmOpenLevel;
        public int MineOpenLevel;
        public int SanateQuestListResetPoint;
        public int SanateQuestClearPoint;
        public int FreeDraftCount;
        public float DraftWaittingTime;
        public int ccccc;
        public int FoodCollectWaittingTime;
        public int ServerChatPoint;
        public int DayConquestCount;
        public int MaxMilitaryCommand;
        public int ddddd;
        public float MakeShipWaittingTimePoint;
        public int DispatchWaittingTimeDefaultTime;
        public int eeeee;
        public int BattleBuffNeedPoint;
        public float MigrationTimePoint;
        public int DispatchMoveDealerPoint;
        public int AwakeningCount;
        public float ReinforcementAddRate145;
        public float BattleHeroStatRate;
        public int ForceAttackCount;
        /// <summary>
        /// TutorialReplayID is declared float, unlike the int id fields in the other rows of this
        /// data.
        /// </summary>
        public float TutorialReplayID;
        public int MaxBarTalkingCount;
        public int LimitLevelEnterBar;
        public float DecreaseRateBattleWaittingTime;

        public VoGdWorldConfig()
        {
        }
    }
}
