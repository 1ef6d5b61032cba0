/*
 * Holds the client's per-user state in one lazily created instance: a data-access object for each
 * game area, plus loose fields for battle rewards, purchases, login details, channels and chat.
 * Its stat methods share one path. They find the hero among normal heroes, or among awakened
 * heroes if it is missing there. They read the game-data hero, collect the hero's equipped items,
 * add item abilities of the wanted type, and count pieces per set to add set bonuses at 2, 3–4 and
 * 5–6 pieces. SendBoastMyItem packs an item into a chat message and sends it only after a
 * cooldown. The file also defines plain value classes for battle logs, formations, battle info and
 * replays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UserDataManager
{
    /// <summary>
    /// These DAO objects are created together with the single instance and are not reassigned in
    /// this class; the methods below read Hero, Item, Research, City, Player, BattleFormation and
    /// Colosseum from them.
    /// </summary>
    public Model.UserData.Dao.DaoUdBattleInfo BattleInfo = new Model.UserData.Dao.DaoUdBattleInfo();
    public Model.UserData.Dao.DaoUdBattleReplay BattleReplay = new Model.UserData.Dao.DaoUdBattleReplay();
    public Model.UserData.Dao.DaoUdBattleFormation BattleFormation = new Model.UserData.Dao.DaoUdBattleFormation();
    public Model.UserData.Dao.DaoUdBuilding Building = new Model.UserData.Dao.DaoUdBuilding();
    public DaoUdCashItem CashItem = new DaoUdCashItem();
    public DaoUdCity City = new DaoUdCity();
    public Model.UserData.Dao.DaoUdColony Colony = new Model.UserData.Dao.DaoUdColony();
    public DaoUdConfederatonBattle ConfederationBattle = new DaoUdConfederatonBattle();
    public Model.UserData.Dao.DaoUdColosseum Colosseum = new Model.UserData.Dao.DaoUdColosseum();
    public DaoUdEvent Event = new DaoUdEvent();
    public Model.UserData.Dao.DaoUdGuild Guild = new Model.UserData.Dao.DaoUdGuild();
    public Model.UserData.Dao.DaoUdHarbor Harbor = new Model.UserData.Dao.DaoUdHarbor();
    public Model.UserData.Dao.DaoUdHero Hero = new Model.UserData.Dao.DaoUdHero();
    public Model.UserData.Dao.DaoUdItem Item = new Model.UserData.Dao.DaoUdItem();
    public DaoUdMail Mail = new DaoUdMail();
    public Model.UserData.Dao.DaoUdOccupation Occupation = new Model.UserData.Dao.DaoUdOccupation();
    public Model.UserData.Dao.DaoUdPlayer Player = new Model.UserData.Dao.DaoUdPlayer();
    public Model.UserData.Dao.DaoUdPlayerCity PlayerCity = new Model.UserData.Dao.DaoUdPlayerCity();
    public Model.UserData.Dao.DaoUdQuest Quest = new Model.UserData.Dao.DaoUdQuest();
    public Model.UserData.Dao.DaoUdResearch Research = new Model.UserData.Dao.DaoUdResearch();
    public Model.UserData.Dao.DaoUdResourceProduct ResourceProduct = new Model.UserData.Dao.DaoUdResourceProduct();
    public Model.UserData.Dao.DaoUdTax Tax = new Model.UserData.Dao.DaoUdTax();
    public Model.UserData.Dao.DaoUdTrade Trade = new Model.UserData.Dao.DaoUdTrade();
    public Model.UserData.Dao.DaoUdWaittingTime WaittingTime = new Model.UserData.Dao.DaoUdWaittingTime();
    public Model.UserData.Dao.DaoUdWorkShop WorkShop = new Model.UserData.Dao.DaoUdWorkShop();
    public Model.UserData.Dao.DaoUdSummerEvent SummerEvent = new Model.UserData.Dao.DaoUdSummerEvent();

    /// <summary>
    /// Backing field for GetInstance; it stays null until the first call.
    /// </summary>
    static UserDataManager _Instance = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call. The
    /// constructor is private, so this is the only way to obtain one.
    /// </summary>
    public static UserDataManager GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new UserDataManager();
        }
        return _Instance;
    }

    /// <summary>
    /// Resets reward, purchase and battle-result fields to 0 or null and sets currResourcePage to
    /// 1. CorpBattleItemId/Count/Type and receiveVipPoint are not touched here and keep their field
    /// defaults.
    /// </summary>
    private UserDataManager()
    {
        IsGameMaster = 0;

        CorpBattleIsWin = 0;
        CorpBattleGetItemData = null;
        CorpBattleGetNormalItem = null;
        CorpBattleGetPartsItem = null;
        CorpBattleGetTreasureBoxItem = null;
        AAwakeItemPerBattle = 0;
        BAwakeItemPerBattle = 0;
        CAwakeItemPerBattle = 0;
        BattleResultItemListId = null;
        BattleResultItemListType = null;
        BattleResultItemListCount = null;
        GetItemListId = null;
        GetItemListType = null;
        GetItemListCount = null;

        buyHighOffering = 0;
        buyOffering = 0;
        buyHero = null;
        buyMilitaryCommand = 0;
        buyJewelryId = null;
        buyJewelryCount = null;
        getColosseumPnt = 0;
        receiveExploit = 0;
        receiveTresureBox = 0;
        receiveOffering = 0;

        currResourcePage = 1;

        // Both chat lists are created here, so GetChatMsg can iterate without a null check.
        // UserChannel, by contrast, starts null and is only created by AddUserChanner.
        ChatMsgList = new System.Collections.Generic.List<VoUdChatMsg>();
        SysMsgList = new System.Collections.Generic.List<VoUdChatMsg>();
    }

    /// <summary>
    /// Returns a new list of the messages in ChatMsgList whose ChatType equals type.
    /// </summary>
    public System.Collections.Generic.List<VoUdChatMsg> GetChatMsg(int type)
    {
        // A fresh list is built on each call, so adding to or removing from the result leaves
        // ChatMsgList unchanged. No match gives an empty list, not null.
        List<VoUdChatMsg> list = new List<VoUdChatMsg>();

        foreach (VoUdChatMsg val in ChatMsgList)
        {
            if (val.ChatType == type)
                list.Add(val);
        }

        return list;
    }

    /// <summary>
    /// Adds a channel only if no stored channel has the same ChannelId. Creates UserChannel on
    /// first use. For a duplicate ID the entry already stored is kept and the new data is dropped,
    /// not merged.
    /// </summary>
    public void AddUserChanner(VoUdChannle data)
    {
        if (UserChannel == null)
        {
            UserChannel = new List<VoUdChannle>();
        }

        bool isFind = false;
        // The loop stops at the first matching ID, so isFind ends true only when some stored
        // channel matches.
        for (int i = 0; i < UserChannel.Count; ++i)
        {
            if (data.ChannelId == UserChannel[i].ChannelId)
            {
                isFind = true;
                break;
            }
            else
            {
                isFind = false;
            }
        }

        if (!isFind)
        {
            UserChannel.Add(data);
        }
    }

    /// <summary>
    /// Linear search by ChannelId that returns the first match, or null when none matches.
    /// UserChannel starts null, so AddUserChanner has to have run at least once before this method
    /// is called.
    /// </summary>
    public VoUdChannle GetUserChannel(int idx)
    {
        foreach (VoUdChannle channel in UserChannel)
        {
            if (channel.ChannelId == idx)
            {
                return channel;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the battle formation whose GetIsSelected() is 1. If several are marked, the last one
    /// in list order wins, because the loop does not stop early; if none is marked, it returns
    /// null. GetInstance() here is the same object as this.
    /// </summary>
    public Model.UserData.vo.VoUdBattleFormation GetSelectedBFormation()
    {
        Model.UserData.vo.VoUdBattleFormation voUdBf = null;

        List<Model.UserData.vo.VoUdBattleFormation> listUserFormation = UserDataManager.GetInstance().BattleFormation.GetBattleFormationList();

        foreach (Model.UserData.vo.VoUdBattleFormation bf in listUserFormation)
        {
            if (bf.GetIsSelected() == 1)
            {
                voUdBf = bf;
            }
        }

        return voUdBf;
    }

    /// <summary>
    /// Same rule as GetSelectedBFormation, applied to colosseum formations through their public
    /// IsSelected field: the last entry equal to 1 wins, and the result is null when none is
    /// marked.
    /// </summary>
    public Model.UserData.vo.VoUdColosseumBattleFormation GetSelectedColosseumBFormation()
    {
        Model.UserData.vo.VoUdColosseumBattleFormation voUdBf = null;

        System.Collections.Generic.List<Model.UserData.vo.VoUdColosseumBattleFormation> listUserFormation = UserDataManager.GetInstance().Colosseum.GetBattleFormationList();

        foreach (Model.UserData.vo.VoUdColosseumBattleFormation bf in listUserFormation)
        {
            if (bf.IsSelected == 1)
            {
                voUdBf = bf;
            }
        }

        return voUdBf;
    }

    /// <summary>
    /// Maximum soldiers for an owned hero. It adds: the base count plus a per-level increase;
    /// research 2 and 8 bonuses; a city feature bonus; stat type 7 from equipped items and jewels;
    /// unique abilities with idx 9; and set bonuses of ability type 9. With flag true, the base and
    /// per-level values come from the awakened hero's game data.
    /// </summary>
    public int GetMaxSolderCount(double ownerheroid, bool flag = false)
    {
        int result = 0;

        // A hero not found among normal heroes is looked up among awakened heroes, so one ID works
        // for both kinds.
        Model.UserData.vo.VoUdHero voUdObj = Hero.GetHero(ownerheroid);
        if (voUdObj == null)
        {
            voUdObj = Hero.GetAwakeHero(ownerheroid);
        }
        // The awakened switch only changes the game-data row. Level still comes from the user-side
        // hero found above.
        Model.GameData.vo.VoGdHero voGdObj = GameDataManager.GetInstance().GetHeroData(voUdObj.EHeroID);
        if (flag)
        {
            voGdObj = GameDataManager.GetInstance().GetHeroData(voGdObj.AwakeningEHeroID);
        }

        // One is subtracted so that level 1 adds no per-level soldiers. The clamp below stops a
        // level of 0 or less from subtracting soldiers.
        int level = voUdObj.Level - 1; //유저 영웅레벨 그대로, 최대병사수에 사용

        Model.GameData.vo.VoGdResearch researchObj4 = GameDataManager.GetInstance().GetResearchData(2); //병사 도시개발
        Model.GameData.vo.VoGdResearch researchObj10 = GameDataManager.GetInstance().GetResearchData(8); //정예병 도시개발
        int research4 = Research.GetResearchLevel(2);
        int research10 = Research.GetResearchLevel(8);

        if (level <= 0)
        {
            level = 0;
        }

        // Each branch includes a research term only when its level is above 0. Example:
        // SoldierCount 100, SoldierAddCount 5, hero level 11 (so level 10), research 2 at level 2
        // with GuildMemberCount 10, research 8 at 0. That gives 100 + 50 + 20 = 170.
        if (0 < research4 && 0 < research10)
        {
            result = voGdObj.SoldierCount + voGdObj.SoldierAddCount * level + research4 * researchObj4.GuildMemberCount + research10 * researchObj10.GuildMemberCount;
        }
        else if (0 < research4)
        {
            result = voGdObj.SoldierCount + voGdObj.SoldierAddCount * level + research4 * researchObj4.GuildMemberCount;
        }
        else if (0 < research10)
        {
            result = voGdObj.SoldierCount + voGdObj.SoldierAddCount * level + research10 * researchObj10.GuildMemberCount;
        }
        else
        {
            result = voGdObj.SoldierCount + voGdObj.SoldierAddCount * level;
        }

        {
            // City bonus: the city's feature soldier value for the player's country type, times
            // GuildMemberCount of the research 8 row. It is skipped when the player's city is not
            // found.
            VoUdCity data = UserDataManager.GetInstance().City.GetCity(UserDataManager.GetInstance().Player.GetECityId());
            if (data != null)
            {
                result += data.GetFeatureSoldier(UserDataManager.GetInstance().Player.GetEcountryTypeID()) * researchObj10.GuildMemberCount;
            }
        }

        List<Model.UserData.vo.VoUdItem> listItem = Item.GetOwnerHeroItem(ownerheroid);

        if (listItem != null && listItem.Count > 0)
        {
            // Counts equipped pieces per set, keyed by the set row object that GetESetItemData
            // returns. Pieces are counted together only when those returned keys are equal as
            // Hashtable keys.
            System.Collections.Hashtable hash = new Hashtable();
            int ahpoint = 0;
            foreach (Model.UserData.vo.VoUdItem item in listItem)
            {
                // The first step runs whatever the config flags are: GetSumStat adds the item's
                // MainStat and/or SubStat when their stat type is 7. It adds 0 when the part data
                // is null.
                Model.GameData.vo.VoGdPartsItem voGdItem = GameDataManager.GetInstance().GetPartItemData(item.EItemID);

                // 아이템 부가스탯 확인
                ahpoint += GetSumStat(item, voGdItem, 7);

                // 보석 스탯 확인
                if (Config.Update_Jewelry)
                {
                    // Only with Config.Update_Jewelry on. Each socket holding a positive ID, whose
                    // jewel's stat type is 7, adds that jewel's StatValue. Sockets holding 0 or
                    // less add nothing.
                    for (int j = 0; j < item.EJewelryID.Length; ++j)
                    {
                        if (0 < item.EJewelryID[j])
                        {
                            if (GameDataManager.GetInstance().GetJewelry(item.EJewelryID[j]).EItemStatTypeID == 7)
                            {
                                ahpoint += GameDataManager.GetInstance().GetJewelry(item.EJewelryID[j]).StatValue;
                            }
                        }
                    }
                }

                // Unique abilities and set counting happen only with Config.Update_SetItem on.
                // When it is off the hash stays empty and no set bonus is added.
                if (Config.Update_SetItem)
                {
                    // 유니크 아이템 스탯 확인
                    if (item.ability1 != null)
                    {
                        // Each of the three ability slots is checked on its own, so several slots
                        // with idx 9 all add. The int cast drops any fractional part of the value.
                        if (item.ability1.idx == 9)
                        {
                            ahpoint += (int)item.AbilityValue1;
                        }
                    }

                    if (item.ability2 != null)
                    {
                        if (item.ability2.idx == 9)
                        {
                            ahpoint += (int)item.AbilityValue2;
                        }
                    }

                    if (item.ability3 != null)
                    {
                        if (item.ability3.idx == 9)
                        {
                            ahpoint += (int)item.AbilityValue3;
                        }
                    }

                    // An item outside any set, or whose set row is missing, skips only set
                    // counting; its stats were already added above.
                    if (voGdItem.ESetItemID <= 0)
                    {
                        continue;
                    }

                    Model.GameData.vo.VoGdSetItem setitem = GameDataManager.GetInstance().GetESetItemData(voGdItem.ESetItemID);
                    if (setitem == null)
                    {
                        continue;
                    }

                    if (hash.ContainsKey(setitem))
                    {
                        int cnt = (int)hash[setitem];
                        hash[setitem] = cnt + 1;
                    }
                    else
                    {
                        hash.Add(setitem, 1);
                    }
                }
            }
            // Set bonus tiers by equipped count: 2 pieces add AddValue2; 3 or 4 add AddValue3 and
            // AddValue2; 5 or 6 add all three. Each value counts only if its ability type is 9.
            // Example: 3 pieces with type 9 on AddValue2=50 and AddValue3=80 add 130. A count of
            // 1, or above 6, adds nothing.
            System.Collections.IDictionaryEnumerator hashenum = hash.GetEnumerator();
            while (hashenum.MoveNext())
            {
                System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)hashenum.Current;
                Model.GameData.vo.VoGdSetItem setitem = (Model.GameData.vo.VoGdSetItem)dictionaryEntry.Key;
                int cnt = (int)dictionaryEntry.Value;

                // 세트효과 처리할것
                switch (cnt)
                {
                    case 5:
                    case 6:
                        if (setitem.EItemAddAbilityTypeID5 == 9)
                        {
                            ahpoint += (int)setitem.AddValue5;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == 9)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 9)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    case 3:
                    case 4:
                        if (setitem.EItemAddAbilityTypeID3 == 9)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 9)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    case 2:
                        if (setitem.EItemAddAbilityTypeID2 == 9)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Every item-side bonus is gathered in ahpoint and added once, after the set loop.
            result += ahpoint;
        }

        return result;
    }

    /// <summary>
    /// Returns the sum of MainStat if the main stat type matches and SubStat if the sub stat type
    /// matches, so an item whose main and sub types are the same adds both. Returns 0 when the part
    /// data is null.
    /// </summary>
    public int GetSumStat(Model.UserData.vo.VoUdItem obj, Model.GameData.vo.VoGdPartsItem eobj, int eitemstattypeid)
    {
        int result = 0;

        if (eobj == null)
        {
            return 0;
        }
        if (eobj.MainEItemStatTypeID == eitemstattypeid)
        {
            result += obj.MainStat;
        }
        if (eobj.SubEItemStatTypeID == eitemstattypeid)
        {
            result += obj.SubStat;
        }

        return result;
    }


    // 해당 아이템 착용 갯수 확인
    public int GetCheckSetItemWearNumber(double ownerHeroId, int setItemId)
    {
        // Counts equipped items whose part data carries ESetItemID equal to setItemId. The count
        // stays 0 when Config.Update_SetItem is off.
        Model.UserData.vo.VoUdHero voUdObj = Hero.GetHero(ownerHeroId);
        if (voUdObj == null)
        {
            voUdObj = Hero.GetAwakeHero(ownerHeroId);
        }

        // 1. 영웅의 장착중인 아이템 ID 가져오기
        System.Collections.Generic.List<Model.UserData.vo.VoUdItem> listItem = Item.GetOwnerHeroItem(ownerHeroId);

        int result = 0;
        // No equipped items, or a setItemId of 0, returns 0 before any item data is read.
        if (listItem == null || listItem.Count <= 0)
        {
            return result;
        }

        if (setItemId == 0)
        {
            return result;
        }

        // 2. 세트아이템 이면 세트아이템 장착개수 확인하기
        foreach (Model.UserData.vo.VoUdItem item in listItem)
        {
            // Part data is fetched for every item, even while Update_SetItem is off.
            Model.GameData.vo.VoGdPartsItem voGdItem = GameDataManager.GetInstance().GetPartItemData(item.EItemID);

            if (Config.Update_SetItem)
            {
                if(voGdItem.ESetItemID == setItemId)
                {
                    result = result + 1;
                }
            }
        }

        return result;
    }

    // 장착중인 아이템인가 아닌가
    public bool IsWearingItem(double ownerHeroId, int itemid)
    {
        Model.UserData.vo.VoUdHero voUdObj = Hero.GetHero(ownerHeroId);
        if (voUdObj == null)
        {
            voUdObj = Hero.GetAwakeHero(ownerHeroId);
        }

        // 1. 영웅의 장착중인 아이템 ID 가져오기
        System.Collections.Generic.List<Model.UserData.vo.VoUdItem> listItem = Item.GetOwnerHeroItem(ownerHeroId);

        // Matches on the game-data item ID (EItemID), so any equipped copy of that item type
        // counts. With Update_SetItem off, every item is skipped and the result is false.
        if (listItem == null || listItem.Count <= 0)
        {
            return false;
        }

        foreach (Model.UserData.vo.VoUdItem item in listItem)
        {
            if (Config.Update_SetItem)
            {
                if (itemid == item.EItemID)
                {
                    return true;
                }
            }
        }

        return false;
    }


    // 해당 장비의 부가스탯 합산
    public int GetHeroItemStatType(double ownerHeroId, int statType, bool flag = false)
    {
        // Item-side bonus for one stat type. It adds unique abilities and set bonuses whose type
        // equals statType, plus any whose type is 18. Main/sub stats and jewels are not included,
        // and nothing is added with Update_SetItem off. Example: ability1 idx 15 = 8 and ability2
        // idx 18 = 3, with statType 15, plus a 2-piece set whose AddAbilityTypeID2 is 18 with
        // AddValue2 5, gives 16.
        Model.UserData.vo.VoUdHero voUdObj = Hero.GetHero(ownerHeroId);
        if (voUdObj == null)
        {
            voUdObj = Hero.GetAwakeHero(ownerHeroId);
        }
        Model.GameData.vo.VoGdHero voGdObj = GameDataManager.GetInstance().GetHeroData(voUdObj.EHeroID);
        if (flag)
        {
            voGdObj = GameDataManager.GetInstance().GetHeroData(voGdObj.AwakeningEHeroID);
        }

        System.Collections.Generic.List<Model.UserData.vo.VoUdItem> listItem = Item.GetOwnerHeroItem(ownerHeroId);

        int result = 0;

        if (listItem != null && listItem.Count > 0)
        {
            // Set pieces are counted the same way as in GetMaxSolderCount: per set row object, and
            // only for items whose part data has a positive ESetItemID and a set row that exists.
            System.Collections.Hashtable hash = new Hashtable();
            int ahpoint = 0;
            foreach (Model.UserData.vo.VoUdItem item in listItem)
            {
                Model.GameData.vo.VoGdPartsItem voGdItem = GameDataManager.GetInstance().GetPartItemData(item.EItemID);

                // 아이템 부가스탯 확인
                if (Config.Update_SetItem)
                {
                    // 유니크 아이템 스탯 확인
                    if (item.ability1 != null)
                    {
                        if (item.ability1.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue1;
                        }
                    }

                    if (item.ability2 != null)
                    {
                        if (item.ability2.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue2;
                        }
                    }

                    if (item.ability3 != null)
                    {
                        if (item.ability3.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue3;
                        }
                    }

                    // Type 18 abilities are added on top of the statType match, so they raise
                    // whichever stat is asked for.
                    if (item.ability1 != null)
                    {
                        if (item.ability1.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue1;
                        }
                    }

                    if (item.ability2 != null)
                    {
                        if (item.ability2.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue2;
                        }
                    }

                    if (item.ability3 != null)
                    {
                        if (item.ability3.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue3;
                        }
                    }

                    if (voGdItem.ESetItemID <= 0)
                    {
                        continue;
                    }

                    Model.GameData.vo.VoGdSetItem setitem = GameDataManager.GetInstance().GetESetItemData(voGdItem.ESetItemID);
                    if (setitem == null)
                    {
                        continue;
                    }

                    if (hash.ContainsKey(setitem))
                    {
                        int cnt = (int)hash[setitem];
                        hash[setitem] = cnt + 1;
                    }
                    else
                    {
                        hash.Add(setitem, 1);
                    }
                }
            }
            // Same count tiers as GetMaxSolderCount (2; 3–4; 5–6). At each tier, values typed
            // statType and values typed 18 are both added.
            System.Collections.IDictionaryEnumerator hashenum = hash.GetEnumerator();
            while (hashenum.MoveNext())
            {
                System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)hashenum.Current;
                Model.GameData.vo.VoGdSetItem setitem = (Model.GameData.vo.VoGdSetItem)dictionaryEntry.Key;
                int cnt = (int)dictionaryEntry.Value;

                // 세트효과 처리할것
                switch (cnt)
                {
                    case 5:
                    case 6:
                        if (setitem.EItemAddAbilityTypeID5 == statType)
                        {
                            ahpoint += (int)setitem.AddValue5;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == statType)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID5 == 18)
                        {
                            ahpoint += (int)setitem.AddValue5;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == 18)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    case 3:
                    case 4:
                        if (setitem.EItemAddAbilityTypeID3 == statType)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == 18)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    case 2:
                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        break;
                    default:
                        break;
                }
            }

            result += ahpoint;
        }

        return result;
    }

    // 해당 능력치값 가져오기
    public int GetHeroStat(double ownerHeroId, int statType, bool flag = false)
    {
        // Total for stat types 15, 16 or 17 (LeaderShip, Brave, Intellect). The total is the
        // game-data base (awakened row when flag is true), plus the user hero's own value for that
        // stat, plus the same item bonuses as GetHeroItemStatType. Example: base LeaderShip 40,
        // user LeaderShip 12, item bonus 16 gives 68.
        Model.UserData.vo.VoUdHero voUdObj = Hero.GetHero(ownerHeroId);
        if (voUdObj == null)
        {
            voUdObj = Hero.GetAwakeHero(ownerHeroId);
        }
        Model.GameData.vo.VoGdHero voGdObj = GameDataManager.GetInstance().GetHeroData(voUdObj.EHeroID);
        if (flag)
        {
            voGdObj = GameDataManager.GetInstance().GetHeroData(voGdObj.AwakeningEHeroID);
        }

        int result = 0;
        // Any stat type other than 15, 16 or 17 returns 0 here, before items are read.
        if (statType == 15)
        {
            result = voGdObj.LeaderShip;
        }
        else if (statType == 16)
        {
            result = voGdObj.Brave;
        }
        else if (statType == 17)
        {
            result = voGdObj.Intellect;
        }
        else
        {
            return 0;
        }

        if (statType == 15)
        {
            result += voUdObj.LeaderShip;
        }
        else if (statType == 16)
        {
            result += voUdObj.Brave;
        }
        else if (statType == 17)
        {
            result += voUdObj.Intellect;
        }
        else
        {
            return 0;
        }

        // From here the method repeats GetHeroItemStatType's item and set logic inline, so the two
        // methods must be changed together to stay consistent.
        List<Model.UserData.vo.VoUdItem> listItem = Item.GetOwnerHeroItem(ownerHeroId);

        if (listItem != null && listItem.Count > 0)
        {
            System.Collections.Hashtable hash = new Hashtable();
            int ahpoint = 0;
            foreach (Model.UserData.vo.VoUdItem item in listItem)
            {
                Model.GameData.vo.VoGdPartsItem voGdItem = GameDataManager.GetInstance().GetPartItemData(item.EItemID);

                // 아이템 부가스탯 확인
                if (Config.Update_SetItem)
                {
                    // 유니크 아이템 스탯 확인
                    if (item.ability1 != null)
                    {
                        if (item.ability1.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue1;
                        }
                    }

                    if (item.ability2 != null)
                    {
                        if (item.ability2.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue2;
                        }
                    }

                    if (item.ability3 != null)
                    {
                        if (item.ability3.idx == statType)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue3;
                        }
                    }

                    if (item.ability1 != null)
                    {
                        if (item.ability1.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue1;
                        }
                    }

                    if (item.ability2 != null)
                    {
                        if (item.ability2.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue2;
                        }
                    }

                    if (item.ability3 != null)
                    {
                        if (item.ability3.idx == 18)
                        {
                            ahpoint = ahpoint + (int)item.AbilityValue3;
                        }
                    }

                    if (voGdItem.ESetItemID <= 0)
                    {
                        continue;
                    }

                    Model.GameData.vo.VoGdSetItem setitem = GameDataManager.GetInstance().GetESetItemData(voGdItem.ESetItemID);
                    if (setitem == null)
                    {
                        continue;
                    }

                    if (hash.ContainsKey(setitem))
                    {
                        int cnt = (int)hash[setitem];
                        hash[setitem] = cnt + 1;
                    }
                    else
                    {
                        hash.Add(setitem, 1);
                    }
                }
            }
            System.Collections.IDictionaryEnumerator hashenum = hash.GetEnumerator();
            while (hashenum.MoveNext())
            {
                System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)hashenum.Current;
                Model.GameData.vo.VoGdSetItem setitem = (Model.GameData.vo.VoGdSetItem)dictionaryEntry.Key;
                int cnt = (int)dictionaryEntry.Value;

                // 세트효과 처리할것
                switch (cnt)
                {
                    case 5:
                    case 6:
                        if (setitem.EItemAddAbilityTypeID5 == statType)
                        {
                            ahpoint += (int)setitem.AddValue5;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == statType)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID5 == 18)
                        {
                            ahpoint += (int)setitem.AddValue5;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == 18)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        break;
                    case 3:
                    case 4:
                        if (setitem.EItemAddAbilityTypeID3 == statType)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID3 == 18)
                        {
                            ahpoint += (int)setitem.AddValue3;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    case 2:
                        if (setitem.EItemAddAbilityTypeID2 == statType)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }

                        if (setitem.EItemAddAbilityTypeID2 == 18)
                        {
                            ahpoint += (int)setitem.AddValue2;
                        }
                        break;
                    default:
                        break;
                }
            }

            result += ahpoint;
        }

        return result;
    }

    /// <summary>
    /// Sends an equipped item to chat as 15 strings, in this order: item ID, level, main stat and
    /// sub stat at that level, three ability idx/value pairs, four jewel IDs, then setCount. A null
    /// item returns at once without sending anything.
    /// </summary>
    public void SendBoastMyItem(Model.UserData.vo.VoUdItem voUdItem, int chatType, int setCount)
    {
        if (voUdItem == null)
            return;

        string eitemid = voUdItem.EItemID.ToString();
        Model.GameData.vo.VoGdPartsItem voGobj = GameDataManager.GetInstance().GetPartItemData(voUdItem.EItemID);
        int aidx = 0;
        int bidx = 0;
        int cidx = 0;
        
        // Items with grade below 4 send -1 for all three ability indices, but their ability values
        // are still read and sent. At grade 4 or above, a missing ability leaves its index at 0.
        if (voGobj.EGradeID < 4)
        {
            aidx = -1;
            bidx = -1;
            cidx = -1;
        }
        else
        {
            if (voUdItem.GetAddAbility(1) != null)
                aidx = voUdItem.GetAddAbility(1).idx;
            if (voUdItem.GetAddAbility(2) != null)
                bidx = voUdItem.GetAddAbility(2).idx;
            if (voUdItem.GetAddAbility(3) != null)
                cidx = voUdItem.GetAddAbility(3).idx;
        }

        double aabil = voUdItem.GetAddAbilityValue(1);
        double babil = voUdItem.GetAddAbilityValue(2);
        double cabil = voUdItem.GetAddAbilityValue(3);

        // Values strictly between 0 and 0.1f are multiplied by 100, e.g. 0.05 becomes 5; 0,
        // negatives and larger values are unchanged. The double 0.1 is below the float 0.1f, so an
        // exact 0.1 is also scaled, to 10.
        if (aabil < 0.1f && aabil > 0)
            aabil *= 100;
        if (babil < 0.1f && babil > 0)
            babil *= 100;
        if (cabil < 0.1f && cabil > 0)
            cabil *= 100;

        // Indices 0 to 3 are read below, so the item's jewel array needs at least four entries.
        int[] jewelryid = voUdItem.EJewelryID;

        VoUdChatMsg voUdChatMsg = new VoUdChatMsg();
        voUdChatMsg.ChatMsg = new string[] { eitemid, voUdItem.GetLevel().ToString(), GameDataManager.GetInstance().GetItemMainStat(voGobj, voUdItem.GetLevel()).ToString(), GameDataManager.GetInstance().GetItemSubStat(voGobj, voUdItem.GetLevel()).ToString(), aidx.ToString(), aabil.ToString(), bidx.ToString(), babil.ToString(), cidx.ToString(), cabil.ToString(), jewelryid[0].ToString(), jewelryid[1].ToString(), jewelryid[2].ToString(), jewelryid[3].ToString(), setCount.ToString() };
        voUdChatMsg.IsSystem = 600;

        voUdChatMsg.ChatType = chatType;
        // Type 2 messages carry the player's country type and type 3 messages carry the player's
        // guild ID; other types carry neither.
        if (chatType == 2)
        {
            voUdChatMsg.ECountryTypeID = UserDataManager.GetInstance().Player.GetEcountryTypeID();
        }
        else if (chatType == 3)
        {
            voUdChatMsg.OwnerGuildID = UserDataManager.GetInstance().Player.GetOwnerGuildID();
        }

        voUdChatMsg.SendNick = UserDataManager.GetInstance().Player.GetNickName();

        // Refused while no more than chatInterval seconds have passed since the last send; an
        // alarm popup is shown instead. Since _time starts at 0, this also refuses sends within
        // chatInterval seconds of game start.
        if (Time.time - _time <= GameDataManager.GetInstance().chatInterval)
        {
            string comment = GameDataManager.GetInstance().GetLang("ERROR_20003");
            PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(comment, false);
        }
        else
        {
            SMSendManager.GetInstance().SendChatting.CsSendMsg(voUdChatMsg);
            // The timestamp moves only on a successful send, so refused attempts do not push back
            // the next allowed send.
            _time = Time.time;
        }
    }

    /// <summary>
    /// Corporation-battle result fields. The constructor resets these and the three item rows below
    /// it to 0 or null, but not the three CorpBattleItem arrays that follow.
    /// </summary>
    public int CorpBattleIsWin;
    public Model.UserData.vo.VoUdItem CorpBattleGetItemData;

    /// <summary>
    /// Not reset by the constructor, so they keep whatever was last assigned to them.
    /// </summary>
    public int[] CorpBattleItemId;
    public int[] CorpBattleItemCount;
    public int[] CorpBattleItemType;

    // 연합 공격중 전투결과 가지고 있는 아이템
    public int[] BattleResultItemListId;
    /// <summary>
    /// Reset to null by the constructor together with BattleResultItemListId.
    /// </summary>
    public int[] BattleResultItemListType;
    public int[] BattleResultItemListCount;

    // Quest 완결시 가지고 있는 아이템 리스트
    public int[] GetItemListId;
    /// <summary>
    /// Reset to null by the constructor together with GetItemListId.
    /// </summary>
    public int[] GetItemListType;
    public int[] GetItemListCount;

    /// <summary>
    /// Purchase and receipt results. The constructor resets all of them to 0 or null, through
    /// receiveOffering.
    /// </summary>
    public int buyHighOffering;
    public int buyOffering;
    public int[] buyJewelryId;
    public int[] buyJewelryCount;
    public int buyMilitaryCommand;

    public Model.UserData.vo.VoUdHero buyHero;

    public int getColosseumPnt;
    public int receiveExploit;
    public int receiveTresureBox;
    public int receiveOffering;

    /// <summary>
    /// Not reset by the constructor; it starts at the int default of 0.
    /// </summary>
    public int receiveVipPoint;

    public Model.GameData.vo.VoGdNormalItem CorpBattleGetNormalItem = null;
    public Model.GameData.vo.VoGdPartsItem CorpBattleGetPartsItem = null;
    public Model.GameData.vo.VoGdTreasureBoxItem CorpBattleGetTreasureBoxItem = null;


    /// <summary>
    /// Reset to 0 by the constructor.
    /// </summary>
    public int AAwakeItemPerBattle;
    public int BAwakeItemPerBattle;
    public int CAwakeItemPerBattle;

    //npc 거점전 점령여부
    public int HarborBattleWin;

    //npc 거점전 리스트 
    public System.Collections.Generic.List<VoBattLog> BattleLog = null;

    // 자원전 승리여부
    public int ResourceBattleIsWin;

    // 자원전 공격측 HP
    public int ResourceBattleAttHp;

    // 자원전 수비측 HP
    public int ResourceBattleDefHp;

    public int currentArerIndex;

    public int currentAreaPageIndex;

    public int currentColonyId;

    public int currResourcePage;

    //Channel 리스트.
    public System.Collections.Generic.List<VoUdChannle> UserChannel = null;

    /// <summary>
    /// Login and device details; each starts as 0 or null.
    /// </summary>
    public int LoginUserIdx = 0;

    public double UserChannelIdx = 0;

    public string UserLoginEmail = null;
    public string FCode = null;

    public string LoginUserPwd = null;

    public string SKey = null;
    public string LoginUserNickName = null;

    public int SelectChannel = 0;

    public int SelectHeroType = 0;

    public string OSType = null;

    public string device_id = null;

    public string push_id = null;

    // 채팅 메시지 리스트
    public System.Collections.Generic.List<VoUdChatMsg> ChatMsgList;
    
    // 시스템 메시지 리스트
    public System.Collections.Generic.List<VoUdChatMsg> SysMsgList;
    
    //운영툴 권한 flag 치트 허용
    public int IsGameMaster;

    /// <summary>
    /// Time.time of the last chat send that SendBoastMyItem actually made; it is the only reader
    /// and writer of this field.
    /// </summary>
    float _time = 0;
}

/// <summary>
/// One battle-log record, filled by SetData from a '|'-separated string. IsUse is not set by
/// SetData.
/// </summary>
public class VoBattLog
{
    public int No;
    public int Result;
    public int AttackPNo;
    public int DefPNo;
    public bool IsUse;
    public int WinCount;

    public VoBattLog()
    {

    }

    /// <summary>
    /// Reads fields 0–4 in the order No, AttackPNo, DefPNo, Result, WinCount. Example:
    /// "3|101.0|202|1|4" gives No 3, AttackPNo 101, DefPNo 202, Result 1, WinCount 4. The two
    /// player numbers are parsed as double and then truncated, so "101.0" is accepted. Fewer than
    /// five parts throws IndexOutOfRangeException; non-numeric text throws FormatException.
    /// </summary>
    public void SetData(string data)
    {
        string[] sp = data.Split('|');
        No = int.Parse(sp[0]);
        AttackPNo = (int)(double.Parse(sp[1]));
        DefPNo = (int)(double.Parse(sp[2]));
        Result = int.Parse(sp[3]);
        WinCount = int.Parse(sp[4]);
    }

}


namespace Model.UserData.vo
{
    /// <summary>
    /// Plain holder of three counters, with no behavior of its own.
    /// </summary>
    public class VoUdBar
    {
        public int VisitCount;
        public int EBarVistID;
        public int RefreshCount;
    }

    /// <summary>
    /// One saved formation. ListHero always starts with five slots holding 0; the remaining fields
    /// are private and reached through get/set pairs.
    /// </summary>
    public class VoUdBattleFormation
    {
        private double OwnerBattleFormationID;
        private int EBattleFormationID;
        public System.Collections.Generic.List<double> ListHero;
        private int Level;
        private int IsSelected;

        public VoUdBattleFormation()
        {
            ListHero = new System.Collections.Generic.List<double>();
            for (int i = 0; i < 5; i++)
            {
                ListHero.Add(0);
            }
        }

        public void SetOwnerBattleFormationID(double id)
        {
            this.OwnerBattleFormationID = id;
        }

        public double GetOwnerBattleFormationID()
        {
            return this.OwnerBattleFormationID;
        }

        public void SetEBattleFormationID(int id)
        {
            this.EBattleFormationID = id;
        }

        public int GetEBattleFormationID()
        {
            return this.EBattleFormationID;
        }

        /// <summary>
        /// Writes straight into the list, so an idx outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetOwnerHeroID(int idx, double id)
        {
            this.ListHero[idx] = id;
        }

        /// <summary>
        /// Unlike the setter, a bad index returns -1 instead of throwing, so -1 marks an index out
        /// of range while 0 is the constructor's fill value.
        /// </summary>
        public double GetOwnerHeroID(int idx)
        {
            if (idx < 0)
            {
                return -1;
            }
            if (this.ListHero.Count <= idx)
            {
                return -1;
            }

            return this.ListHero[idx];
        }


        public void SetLevel(int val)
        {
            this.Level = val;
        }

        public int GetLevel()
        {
            return this.Level;
        }

        public void SetIsSelected(int val)
        {
            this.IsSelected = val;
        }

        /// <summary>
        /// GetSelectedBFormation treats exactly 1 as selected.
        /// </summary>
        public int GetIsSelected()
        {
            return this.IsSelected;
        }
    }
}


/// <summary>
/// Clear state of one battle army. EBattleArmyID has no setter, so only the two-argument
/// constructor sets it; the parameterless constructor leaves it 0.
/// </summary>
public class VoUdBattleInfo
{
    Model.GameData.vo.VoGdBattleArmy eobj;

    private int EBattleArmyID;

    private int IsClear;

    public VoUdBattleInfo()
    {
    }

    public VoUdBattleInfo(int armyid, int isclear)
    {
        EBattleArmyID = armyid;
        IsClear = isclear;
    }

    public int GetEBattleArmyID()
    {
        return this.EBattleArmyID;
    }

    public int GetIsClear()
    {
        return this.IsClear;
    }

    public void SetIsClear(int val)
    {
        this.IsClear = val;
    }
}

/// <summary>
/// Replay data whose fields are all private, with no accessors in this class. The constructor only
/// allocates the hero array.
/// </summary>
public class VoUdBattleReplay
{
    private double OwnerBattleReplayID;

    // Replay player info
    private string NickName;
    private int PlayerLevel;
    private int EBattleArmyID;
    private int EPlayerTitleID;
    private int RandomSeed;

    //Occupation info in replay
    private int NormalAttack;
    private int NormalDefence;
    private int SkillAttack;
    private int SkillDefence;
    private int MagicAttack;
    private int MagicDefence;
    private double ResistRate;
    private double CriticalRate;
    private double EavsionRate;
    private double CounterAttackRate;
    private double NormalAttackRate;
    private double SkillAttackRate;
    private double MagicAttackRate;
    private double DefenceRate;

    // Hero's Battle formation
    int EBattleFormationID;
    int BattleFormationLevel;
    VoUdBattleReplayHero[] BattleReplayHeroList;

    public VoUdBattleReplay()
    {
        // Five slots, each null until assigned.
        BattleReplayHeroList = new VoUdBattleReplayHero[5];
    }
}

/// <summary>
/// A hero's stats within a replay. Its private fields are set only by the seven-argument
/// constructor; the parameterless one leaves them at 0.
/// </summary>
public class VoUdBattleReplayHero
{
    int EHeroID;
    int HeroLevel;
    int ESoldierTitleID;
    int LeaderShip;
    int Brave;
    int Intellect;
    int SoldierCount;

    public VoUdBattleReplayHero()
    {
    }

    public VoUdBattleReplayHero(int eheroid, int level, int esoldiertitleid, int leadership, int brave, int intellect, int soldiercount)
    {
        this.EHeroID = eheroid;
        this.HeroLevel = level;
        this.ESoldierTitleID = esoldiertitleid;
        this.LeaderShip = leadership;
        this.Brave = brave;
        this.Intellect = intellect;
        this.SoldierCount = soldiercount;
    }
}

/// <summary>
/// Summary row for a replay, with public fields and no behavior.
/// </summary>
public class VoUdBattleReplayInfo
{
    public double Ownerbattlereplayid;

    public string Nickname;

    public int Playerlevel;

    public int Ebattlearmyid;

    public VoUdBattleReplayInfo()
    {
    }
}
