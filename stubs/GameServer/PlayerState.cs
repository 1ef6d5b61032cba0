// Stand-in for the game server (game zone): one character's state, made from seed.json on its first Player.LOGIN and kept in memory for the server's life.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // Field names follow the client's Vo fields; PLAYER_INFO (PlayerInfo) writes them under the keys and SFS types the client's handlers read.
    public sealed class PlayerState
    {
        // OwnerPlayer P1..P55 (NetRecivePlayer.ScPlayerInfo). P4, the player's level, is the level of building 1.
        public double OwnerPlayerID;
        public string NickName = "", Message = "";
        public int Coin, MaxCoin, Food, MaxFood, SoldierCount, MaxSoldierCount, Point, Exploit, Fame, OldFame, MilitaryCommand;
        public int EPlayerTitleID, EVIPID, VIPPoint, ECountryTypeID, ECityID, PageIndex, EObjectPositionID, CityLoyalty;
        public int MaxDevelopBuildingCount, MaxHeroTrainingCount, MaxRecruitHeroCount, ESeasonID, EBattleCityID, DayForceBattleCount;
        public int ProtectTime, TutorialIndex, TutorialChar;                 // times in seconds
        public long MigrationEndsAt;                                         // server clock (ms): the migration wait's end (CityGroup)
        public int MigrationTime => (int)Math.Max(0, (MigrationEndsAt - Now() + 999) / 1000);   // the migration wait left (s)
        public double OwnerGuildID = -1;
        public Func<ISFSObject> GuildMember;                                 // OwnerGuildMember while in a guild (GuildGroup)
        public Func<ISFSObject> GuildInfo;                                   // the guild itself (G1..G33) while in one (GuildGroup)
        public int TreasureBox, TreasureBoxBuyCount, Offering, HighOffering, ExpBook, FreeResetHeroStat, GameBuff, PushOption, MCBuyCount;
        public int[] AwakeningItems = new int[3];                            // A, B, C
        public int[] Jewelry = new int[0];                                   // gems owned, by ejewelry idx - 1 (JewelryGroup)
        public int ItemResetCount, FreeJarCount, FBSyncType, FaceBookState = -1, FaceBookCount, FaceBookTodayCount;
        public double FaceBookID;
        public string FaceBookName = "";
        public List<double> FaceBookFriends = new List<double>();            // the Facebook friends invited (FaceBookGroup)
        public string PushId = "";                                           // the device's push id the last Player.LOGIN sent (pid)
        public int MaxInventoryCount, InvestmentCount, InvestmentRemainTime;
        // Events (EventRequests): points in events A and B, their rewards taken; gold bought in all (VIP, Point.SPoint); the server day
        // (days since 1970, UTC) of the last log-in (LoginBonus: 0 before the first).
        public int[] EventPoints = new int[2];
        public bool[] EventReceived = new bool[2];
        public double SumPoint;
        public long LastLoginDay;
        public string EventPackage = "";   // the event package offered on log-in (PointGroup.EventPackage: PEVENT; "": none)
        // Battle map (P2, BattleReplies/SBattleGroup): per battle city 1..60, 100..103, 200, the armies cleared (bit n-1: the city's n-th army).
        public double[] BattleClear = new double[65];

        // Tax (VoUdTax): collections left today, paid collections today, the pending tax event (0: none). Promotion: the title's
        // salary not yet taken, and when the next donation is allowed (server clock, ms).
        public int DayReceiveTaxCount, DayForcedReceiveTaxCount, ETaxEventID;
        public bool IsReceivePay = true;
        public long DonationEndsAt;

        // Market (VoUdPlayer prices): yesterday's and today's food price (coins a food), food traded today at the day's price.
        public double[] FoodPrices = { 1.2, 1.5 };
        public int TradeValue;
        public int TradeReceiveCount = 1, TradeSendCount = 1;   // caravans (TradeGroup): receipts and sendings left today (etrade counts)
        public Dictionary<int, int> CashItemsBought = new Dictionary<int, int>();   // gold shop: item id -> bought today

        // Tavern (VoUdBar): talks today, the visitor there (ebarvisit idx), refreshes today.
        public int BarVisitCount, EBarVisitID = 1, BarRefreshCount;

        // OwnerBuilding: B1 upgrades today, B2/B3 free conscriptions and their wait (s), Building1..N the levels.
        public int DayBuildingUpgradeCount, ConscriptionFreeCount, ConscriptionFreeRemainTime;
        public int[] Buildings = new int[0];

        public List<WaittingTime> WaittingTimes = new List<WaittingTime>();
        public List<Hero> Heroes = new List<Hero>();
        public List<Hero> Candidates = new List<Hero>();                     // the tavern's heroes for hire (IsRecruit 0), Hero.LIST
        public List<Item> Items = new List<Item>();
        // Quests (OwnerQuest): story quest ids (negative: done, its reward to claim); daily quest counts by the client's daily index
        // (QuestGroup.DailyIds; -1: claimed).
        public int[] Quests = new int[0], DailyQuests = new int[0];
        // Senate quests (OwnerQuest Q3): clears today, the accepted one (1-based, -1: none), the top difficulty, the list: each
        // { esenatequest idx, level, clears so far, parts item id (0: none) }.
        public int SenateClearCount, SenateSelected = -1, SenateMaxLevel;
        public List<int[]> SenateQuests = new List<int[]>();
        public int[] Research = new int[22];                                 // R1..R22
        public int ResearchUpgradeCount;                                     // R23
        public WorkshopState Workshop = new WorkshopState();                 // artisans and shipyard (WorkShopGroup, MakeShipGroup)
        // Battle formations (OwnerBattleFormation, NetReciveBattleFormation): B1..B5 the slots' hero ids (0: empty), B6 the id, B7 the
        // ebattleformation idx, B8 the level, B9 1 for the selected one.
        public List<Formation> Formations = new List<Formation>();
        public sealed class Formation
        {
            public double OwnerBattleFormationID;
            public int EBattleFormationID, Level, IsSelected;
            public double[] Heroes = new double[5];
            public SFSObject ToSfs()
            {
                var o = new SFSObject();
                for (int i = 0; i < 5; i++) o.PutDouble("B" + (i + 1), Heroes[i]);
                o.PutDouble("B6", OwnerBattleFormationID); o.PutInt("B7", EBattleFormationID); o.PutInt("B8", Level); o.PutInt("B9", IsSelected);
                return o;
            }
        }
        public string[] InfoBoard = new string[0];
        public bool[] Update = new bool[7];                                  // feature flags, Config.Update_* ... MoreGameFlag
        public int[] State = new int[4];                                     // isRoulette, eventFlg, worldFlg, Special_Event, winter..., NationalIndex

        public int Level => Buildings.Length > 0 ? Buildings[0] : 0;

        public sealed class WaittingTime
        {
            public double OwnerWaittingTimeID;
            public int EWaittingTimeTypeID, IsWait;
            public int RemainSeconds;   // in the seed; becomes EndsAt when the state is made
            public long EndsAt;         // server clock (ms)
            public ISFSObject ToSfs(long now)
            {
                var o = new SFSObject();
                o.PutDouble("W1", OwnerWaittingTimeID); o.PutInt("W2", EWaittingTimeTypeID);
                o.PutInt("W3", (int)Math.Max(0, (EndsAt - now + 999) / 1000)); o.PutInt("W4", IsWait);
                return o;
            }
        }

        public sealed class Hero
        {
            public double OwnerHeroID;
            public int EHeroID, Level, Exp, SoldierCount, LeaderShip, Brave, Intellect, ESoldierTitleID, RebirthCount;
            public int ETrainingTypeID, ETrainingTimeID, RemainTime, IsRecruit = 1, NewLeaderShip, NewBrave, NewIntellect, RebirthValue;
            public int NormalAttack, NormalDefence, SkillAttack, SkillDefence, MagicAttack, MagicDefence;
            public double CounterAttack, Resist, Critical, Evasion;
            public int AAwakeningItem, BAwakeningItem, CAwakeningItem;
            public long TrainingEndsAt, ExpCountedAt;   // server clock (ms) while in training: its end, and the last exp counted (HeroGroup)
            public ISFSObject ToSfs()   // NetReciveHero.GetConvertHero
            {
                var o = new SFSObject();
                o.PutDouble("H1", OwnerHeroID);
                int[] ints = { EHeroID, Level, Exp, SoldierCount, LeaderShip, Brave, Intellect, ESoldierTitleID, RebirthCount, ETrainingTypeID,
                    ETrainingTimeID, TrainingEndsAt > 0 ? (int)Math.Max(0, (TrainingEndsAt - Now() + 999) / 1000) : RemainTime, IsRecruit, NewLeaderShip, NewBrave, NewIntellect, RebirthValue, NormalAttack, NormalDefence,
                    SkillAttack, SkillDefence, MagicAttack, MagicDefence };
                for (int i = 0; i < ints.Length; i++) o.PutInt("H" + (i + 2), ints[i]);
                o.PutDouble("H25", CounterAttack); o.PutDouble("H26", Resist); o.PutDouble("H27", Critical); o.PutDouble("H28", Evasion);
                o.PutInt("H29", AAwakeningItem); o.PutInt("H30", BAwakeningItem); o.PutInt("H31", CAwakeningItem);
                return o;
            }
        }

        public sealed class Item
        {
            public double OwnerItemID, OwnerHeroID;     // OwnerHeroID 0: in the storage
            public int EItemID, EItemTypeID, Level, MainStat, SubStat, Count, IsTempItem, RemainTime;   // type 1 normal, 2 part, 3 treasure box
            public int[] Jewelry = new int[4];
            public int[] AddAbility = new int[3];
            public double[] AddAbilityValue = new double[3];
            public ISFSObject ToSfs()   // NetReciveItem.ConvertItem
            {
                var o = new SFSObject();
                o.PutDouble("I1", OwnerItemID); o.PutDouble("I2", OwnerHeroID);
                int[] ints = { EItemID, EItemTypeID, Level, MainStat, SubStat, Count, IsTempItem, RemainTime, Jewelry[0], Jewelry[1], Jewelry[2], Jewelry[3] };
                for (int i = 0; i < ints.Length; i++) o.PutInt("I" + (i + 3), ints[i]);
                for (int i = 0; i < 3; i++) { o.PutInt("I" + (15 + 2 * i), AddAbility[i]); o.PutDouble("I" + (16 + 2 * i), AddAbilityValue[i]); }
                return o;
            }
        }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true
        };
        static string seedText;

        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // A new character's state: the seed file (seed.json beside this assembly) with the character's id and nickname; for a beginner,
        // with the fields of the seed's "Beginner" entry in place of its own, for a veteran those of its "Veteran" entry. The seed's ids (heroes, items, waiting times) are numbered
        // per character: OwnerPlayerID * 1000 + the seed's id.
        public static PlayerState FromSeed(int ownerPlayerId, string nickName, long now, bool beginner = false, bool veteran = false)
        {
            seedText ??= File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(PlayerState).Assembly.Location), "seed.json"));
            string seed = seedText;
            if (beginner || veteran)
            {
                var o = JsonNode.Parse(seed, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).AsObject();
                foreach (var kv in o[beginner ? "Beginner" : "Veteran"].AsObject().ToArray()) o[kv.Key] = kv.Value?.DeepClone();
                seed = o.ToJsonString();
            }
            var s = JsonSerializer.Deserialize<PlayerState>(seed, Json);
            double Id(double seedId) => ownerPlayerId * 1000.0 + seedId;
            s.OwnerPlayerID = ownerPlayerId;
            s.NickName = nickName ?? "";
            foreach (var h in s.Heroes.Concat(s.Candidates)) h.OwnerHeroID = Id(h.OwnerHeroID);
            foreach (var i in s.Items) { i.OwnerItemID = Id(i.OwnerItemID); if (i.OwnerHeroID > 0) i.OwnerHeroID = Id(i.OwnerHeroID); }
            foreach (var f in s.Formations) { f.OwnerBattleFormationID = Id(f.OwnerBattleFormationID); for (int k = 0; k < 5; k++) if (f.Heroes[k] > 0) f.Heroes[k] = Id(f.Heroes[k]); }
            foreach (var w in s.WaittingTimes) { w.OwnerWaittingTimeID = Id(w.OwnerWaittingTimeID); w.EndsAt = now + w.RemainSeconds * 1000L; }
            return s;
        }

        public Hero FindHero(double ownerHeroId) => Heroes.Find(h => h.OwnerHeroID == ownerHeroId);

        // The PLAYER_INFO reply (SMReceiveManager.OnExtensionResponse, NetRecivePlayer.ScPlayerInfo and the converters it calls).
        public SFSObject PlayerInfo(long now)
        {
            var d = new SFSObject();
            d.PutBoolArray("Update", Update);
            d.PutSFSObject("OwnerPlayer", OwnerPlayer());

            var b = new SFSObject();
            b.PutInt("B1", DayBuildingUpgradeCount); b.PutInt("B2", ConscriptionFreeCount); b.PutInt("B3", ConscriptionFreeRemainTime);
            for (int i = 0; i < Buildings.Length; i++) b.PutInt("Building" + (i + 1), Buildings[i]);
            d.PutSFSObject("OwnerBuilding", b);

            var waits = new SFSArray();
            foreach (var w in WaittingTimes) if (w.EndsAt > now) waits.AddSFSObject(w.ToSfs(now));   // a finished one is not listed
            d.PutSFSArray("OwnerWaittingTime", waits);
            var heroes = new SFSArray();
            foreach (var h in Heroes) heroes.AddSFSObject(h.ToSfs());
            d.PutSFSArray("OwnerHero", heroes);
            var formations = new SFSArray();
            foreach (var f in Formations) formations.AddSFSObject(f.ToSfs());
            d.PutSFSArray("OwnerBattleFormation", formations);
            if (GuildMember?.Invoke() is ISFSObject gm) d.PutSFSObject("OwnerGuildMember", gm);
            d.PutDouble("Time", now);
            d.PutSFSArray("Farm2", new SFSArray());
            d.PutSFSArray("Mine2", new SFSArray());

            var trade = new SFSObject();   // the trade building's level and what is left today (TradeGroup)
            trade.PutSFSObject("T1", TradeGroup.Counts(this)); trade.PutInt("T2", 0); trade.PutInt("T3", 0);
            d.PutSFSObject("Trade", trade);

            var quest = new SFSObject();   // the story, daily and senate quests
            quest.PutIntArray("Q1", Quests); quest.PutIntArray("Q2", DailyQuests);
            var senate = new SFSObject();
            senate.PutInt("Q1", SenateClearCount); senate.PutSFSArray("Q2", SenateList()); senate.PutInt("Q3", SenateSelected); senate.PutInt("Q4", SenateMaxLevel);
            quest.PutSFSObject("Q3", senate);
            d.PutSFSObject("OwnerQuest", quest);

            // OwnerResearch is optional and left out: the research tab asks for it (Research.INFO, ResearchGroup) when first opened.

            d.PutUtfStringArray("OwnerInfoBoard", InfoBoard);
            d.PutInt("rlt", 0);
            var clear = new SFSObject();   // the battle map's cleared armies; no captain army has been stormed (M2)
            clear.PutDoubleArray("M1", BattleClear); clear.PutUtfString("M2", "");
            d.PutSFSObject("P2", clear);
            d.PutIntArray("State", State);
            d.PutDoubleArray("FaceBookFriend", FaceBookFriends.ToArray());
            d.PutSFSArray("SEVENT", new SFSArray());
            if (PointGroup.EventPackage(EventPackage) is SFSObject package) d.PutSFSObject("PEVENT", package);

            var items = new SFSArray();
            int inStorage = 0;
            foreach (var i in Items) { items.AddSFSObject(i.ToSfs()); if (i.OwnerHeroID == 0 && i.IsTempItem != 1) inStorage++; }
            d.PutSFSArray("OwnerItem", items);
            d.PutInt("ItemCount", inStorage);

            var city = new SFSObject();   // the player's city: ECityID, prosperity, country, share rate, page
            city.PutInt("C1", ECityID); city.PutInt("C2", 0); city.PutInt("C3", ECountryTypeID); city.PutInt("C4", 0); city.PutInt("C5", PageIndex);
            var cities = new SFSArray();
            cities.AddSFSObject(city);
            d.PutSFSArray("City", cities);
            return d;
        }

        // The senate quest list as NetReciveQuest.ConvertSenateQeust reads it.
        public SFSArray SenateList()
        {
            var a = new SFSArray();
            foreach (var q in SenateQuests)
            {
                var o = new SFSObject();
                for (int i = 0; i < 4; i++) o.PutInt("Q" + (i + 1), q[i]);
                a.AddSFSObject(o);
            }
            return a;
        }

        SFSObject OwnerPlayer()
        {
            var p = new SFSObject();
            p.PutDouble("P1", OwnerPlayerID); p.PutUtfString("P2", NickName); p.PutUtfString("P3", Message);
            int[] p4to31 = { Level, Coin, MaxCoin, Food, MaxFood, SoldierCount, MaxSoldierCount, Point, Exploit, Fame, OldFame, MilitaryCommand,
                EPlayerTitleID, EVIPID, VIPPoint, ECountryTypeID, ECityID, PageIndex, EObjectPositionID, CityLoyalty, MaxDevelopBuildingCount,
                MaxHeroTrainingCount, MaxRecruitHeroCount, ESeasonID, EBattleCityID, DayForceBattleCount, ProtectTime, MigrationTime };
            for (int i = 0; i < p4to31.Length; i++) p.PutInt("P" + (i + 4), p4to31[i]);
            p.PutDouble("P32", OwnerGuildID);
            int[] p33to43 = { TutorialIndex, TutorialChar, TreasureBox, TreasureBoxBuyCount, Offering, HighOffering, ExpBook, FreeResetHeroStat,
                GameBuff, PushOption, MCBuyCount };
            for (int i = 0; i < p33to43.Length; i++) p.PutInt("P" + (i + 33), p33to43[i]);
            p.PutIntArray("P44", AwakeningItems);
            p.PutInt("P45", ItemResetCount); p.PutInt("P46", FreeJarCount); p.PutInt("P47", FBSyncType); p.PutInt("P48", FaceBookState);
            p.PutDouble("P49", FaceBookID); p.PutUtfString("P50", FaceBookName); p.PutInt("P51", FaceBookCount); p.PutInt("P52", FaceBookTodayCount);
            p.PutInt("P53", MaxInventoryCount); p.PutInt("P54", InvestmentCount); p.PutInt("P55", InvestmentRemainTime);
            return p;
        }
    }
}
