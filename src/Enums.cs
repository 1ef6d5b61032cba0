/// <summary>
/// Groups the game's named integer codes: nested enums for buildings, chat channels, item
/// abilities, grades and parts, languages, NPC combat results, scenes, seasons, shops, stats, UI
/// tabs, waiting-time kinds and recruit state, plus a class of int constants for large popups.
/// Enums with explicit values start at 1, so 0, the default of an unset field, names no member of
/// them. Enums without explicit values start at 0, so their first member is that default. Hex and
/// decimal literals are mixed, but every explicit sequence counts up by one.
/// </summary>
internal class Enums
{
    /// <summary>
    /// Temple = 0x10 is 16, right after House7 = 15, and Trading = 20 sits between House9 = 0x13
    /// (19) and Harbor = 0x15 (21), so the values run 1 to 25 with no gap.
    /// </summary>
    public enum BuildingIdx
    {
        Cityhall = 1,
        House1 = 2,
        Bank = 3,
        TrainingSchool1 = 4,
        House2 = 5,
        Factory = 6,
        House3 = 7,
        House4 = 8,
        Storehouse = 9,
        Lab = 10,
        Market = 11,
        House5 = 12,
        Barracks = 13,
        House6 = 14,
        House7 = 15,
        Temple = 0x10,
        House8 = 0x11,
        Opera = 0x12,
        House9 = 0x13,
        Trading = 20,
        Harbor = 0x15,
        House10 = 0x16,
        Pottery = 0x17,
        TrainingSchool2 = 0x18,
        TrainingSchool3 = 0x19
    }

    public enum ChatType
    {
        All = 1,
        Influence = 2,
        Corps = 3,
        Whisper = 4
    }

    public enum DealerType
    {
        HorseDealer = 1,
        MantleDealer = 2
    }

    /// <summary>
    /// Shares names and the numbers 1 to 6 with StatType, but SoldierCount is 9 here and 7 there,
    /// so a cast between the two enums keeps only the first six members meaning the same thing.
    /// </summary>
    public enum ItemAddAbilityType
    {
        NormalAttack = 1,
        NormalDefence = 2,
        SkillAttack = 3,
        SkillDefence = 4,
        MagicAttack = 5,
        MagicDefence = 6,
        AttackRate = 7,
        DefenceRate = 8,
        SoldierCount = 9,
        DecreaseDamage = 10,
        Stuck = 11,
        Critical = 12,
        Reverse = 13,
        Resistance = 14,
        LeaderShip = 15,
        Brave = 0x10,
        Intelligence = 0x11
    }

    /// <summary>
    /// Implicit values, so Grade1 is 0 and Grade7 is 6: the grade number is the value plus one.
    /// </summary>
    public enum ItemGrade
    {
        Grade1,
        Grade2,
        Grade3,
        Grade4,
        Grade5,
        Grade6,
        Grade7
    }

    /// <summary>
    /// all is 0, which leaves the six real parts at 1 (sword) to 6 (flag).
    /// </summary>
    public enum ItemPartType
    {
        all,
        sword,
        armor,
        horse,
        cape,
        ring,
        flag
    }

    public enum ItemType
    {
        TimeItem = 1,
        PartsItem = 2,
        TreasureItem = 3,
        TempItem = 4
    }

    /// <summary>
    /// Large-popup numbers for PopupEventDispatcher.OpenLargePopAction; each opens the tab with
    /// that idx in the uilargepopup table (the same numbers as TabIdx where both exist). Constants,
    /// not an enum, so they pass to the int parameter without a cast.
    /// </summary>
    public static class LARGE_POPUP_EVENT
    {
        public const int MY_INFO = 4;           // conqueror and colonies (VOccupationTab), from the own-city area popup
        public const int CASTLE_INFO = 8;       // equipment strengthening (VStrengthenTab)
        public const int HERO = 11;             // hero training (VTrainingTab)
        public const int QUEST = 24;            // quests (VMissionTap)
        public const int COLONY_STORE = 31;     // colony medal shop (VColonyStoreTab)
        public const int COLONY_RANKING = 32;   // colony team ranking (VTeamRankingTap)
        public const int BUY_GOLD = 36;         // gold shop (VBuyGoldTab)
        public const int CREATE = 38;           // confederation battle room creation
        public const int JOIN = 40;             // confederation battle room (TeamRoomTap)
        public const int CHAT = 43;             // chat (VChatTab)
        public const int COLONY_ITEM_SHOP = 44; // carts and explosives (VTeamExplosivesTap)
        public const int RANKING = 45;          // rankings (what the HUD ranking button opens)
    }

    /// <summary>
    /// Starts at English = 1, so 0 names no language.
    /// </summary>
    public enum LanguageType
    {
        English = 1,
        Chinese_Simplified = 2,
        Chinese_Traditional = 3,
        French = 4,
        German = 5,
        Indonesian = 6,
        Italian = 7,
        Japanese = 8,
        Korean = 9,
        Portuguese = 10,
        Russian = 11,
        Spanish = 12,
        Thai = 13,
        Vietnamese = 14
    }

    public enum NationalIndexType
    {
        US = 1,
        Europe = 2
    }

    /// <summary>
    /// AddEffectFail is 0 and None is 1, so an unset NPCAddEffect reads as AddEffectFail, not None.
    /// </summary>
    public enum NPCAddEffect
    {
        AddEffectFail,
        None,
        Stun,
        Dot,
        CloseFormation,
        Protection
    }

    public enum NPCAttackStatus
    {
        None,
        Avert,
        Resistance,
        Critical,
        Counterattack
    }

    /// <summary>
    /// As with NPCAddEffect, the failure member SkillAttackFail is 0 and None is 1.
    /// </summary>
    public enum NPCDefanceStatus
    {
        SkillAttackFail,
        None,
        NormalDefance,
        MagicDefance,
        MagicPlusNormalDefance,
        Heal
    }

    public enum ResProductType
    {
        Mine,
        Farm
    }

    /// <summary>
    /// Values are positions, from City 0 to ColosseumBattle 20, so inserting a member anywhere but
    /// the end renumbers every later scene.
    /// </summary>
    public enum ScType
    {
        City,
        Local,
        World,
        Battle,
        SingleBattlePlay,
        NPCMultyBattlePlay,
        CorpsBattlePlay,
        FarmProductMap,
        MineProductMap,
        Login,
        CreateUser,
        ChannelSelect,
        CreateNick,
        Colony,
        ColonyList,
        StartPanel,
        SummerBattleEvent,
        ChangePwd,
        HarborBattleWaitting,
        HarborBattleStart,
        ColosseumBattle
    }

    public enum SeasonIdx
    {
        Spring = 1,
        Summer = 2,
        Fall = 3,
        Winter = 4
    }

    public enum ShopType
    {
        CoinShop,
        CashShop
    }

    public enum StatType
    {
        NormalAttack = 1,
        NormalDefence = 2,
        SkillAttack = 3,
        SkillDefence = 4,
        MagicAttack = 5,
        MagicDefence = 6,
        SoldierCount = 7
    }

    /// <summary>
    /// Runs 1 to 40 with no gap; the hex literals are plain values, e.g. MissionTap 0x18 is 24 and
    /// TeamRankingTap 0x20 is 32.
    /// </summary>
    public enum TabIdx
    {
        TaxTap = 1,
        MarketTap = 2,
        PromotionTap = 3,
        ConquestTap = 4,
        TradeTap = 5,
        StorageTap = 6,
        StoreTap = 7,
        WeaponuTap = 8,
        EquipmentTap = 9,
        DispatchTap = 10,
        TrainingTap = 11,
        GetheroTap = 12,
        FromTap = 13,
        Techtap = 14,
        NurtureTap = 15,
        GuildTap = 0x10,
        AssociationTap = 0x11,
        ShipbuildingTap = 0x12,
        GuildJoin = 0x13,
        GuildMemberTap = 20,
        GuildTechTap = 0x15,
        GuildInfoTap = 0x16,
        GuildRegTap = 0x17,
        MissionTap = 0x18,
        MissionDayTap = 0x19,
        EventTap = 0x1a,
        MissionHardTap = 0x1b,
        TaskBoxTap = 0x1c,
        MailTap = 0x1d,
        RankTap = 30,
        TeamStoreTap = 0x1f,
        TeamRankingTap = 0x20,
        BattleGroupCreatTap = 0x21,
        BattleGroupAddTap = 0x22,
        VIPShopTap = 0x23,
        GetGoldTap = 0x24,
        VipGradeTap = 0x25,
        TeamCreateTap = 0x26,
        TeamJoinTap = 0x27,
        TeamRoomTap = 40
    }

    public enum WaittingTimeType
    {
        Levy = 1,
        Dispatch = 2,
        Technical = 3,
        Training = 4,
        Strength = 5,
        Build = 6,
        Battle = 7
    }

    /// <summary>
    /// Implicit values: Waitting is 0, the default, and Active is 1.
    /// </summary>
    public enum recruit
    {
        Waitting,
        Active
    }
}
