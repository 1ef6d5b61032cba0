/*
 * Prepares the enemy side of a battle from game data: a regular army with its single NPC group, a
 * map boss with its list of NPC groups, or a harbor NPC with its groups. For every NPC entry with
 * a hero, it derives the soldier count and copies the group's flat attack and defence bonuses into
 * the entry, writing into the objects GameDataManager returns. It also resolves the reward item by
 * type code into pItem, nItem or tItem and records the drop description. The getters hand back the
 * loaded objects, which stay null for any source that was not given.
 */
using System.Collections.Generic;
using Model.GameData.vo;
using UnityEngine;

public class BattleNpcData  {
   
    
    VoGdBattleArmy _GameArmyData;
    VoGdBattleNPC _GameNpcInfo;
    List<VoGdBattleNPC> _BossNpcList;
    public VoGdPartsItem pItem;
    public VoGdNormalItem nItem;
    public VoGdTreasureBoxItem tItem;
    VoGdSoldier _solderData;
    
    VoGdBattleBoss _mapBossData;
    VoGdBossArmy _battleBossData;
    VoGdHarborNPC _harborNPCData;

    public bool IsBattleReport =false;

    public int EItemTypeID;
    public int ItemDropDesc;
    /// <summary>
    /// Both sources may be given. The army branch runs for any id of 0 or more; then a non-null
    /// boss overwrites ItemDropDesc and EItemTypeID and may set a different item field, so two item
    /// fields can be filled at once.
    /// </summary>
    public BattleNpcData(int eBattleArmyId, VoGdBattleBoss boss)
    {
        IsBattleReport = false;
        if (eBattleArmyId > -1)
        {
			_GameArmyData = GameDataManager.GetInstance().GetBattleArmyData(eBattleArmyId);
			_GameNpcInfo = GameDataManager.GetInstance().GetBattleNpc(eBattleArmyId);

            ItemDropDesc = _GameArmyData.ItemDropDesc;
            EItemTypeID = _GameArmyData.EItemTypeID;

            // Type 0 loads nothing. Types 1, 2 and 3 fill nItem, pItem and tItem, and any other
            // code leaves all three unset.
            if (_GameArmyData.EItemTypeID == 0)
            {
                //골드
            }
            if (_GameArmyData.EItemTypeID ==2)
            {
                //부품
                pItem = GameDataManager.GetInstance().GetPartItemData(_GameArmyData.EItemID);
            }

            if (_GameArmyData.EItemTypeID ==1)
            {
                //일반 보물
                nItem = GameDataManager.GetInstance().GetNormalItemData(_GameArmyData.EItemID);
            }
            if (_GameArmyData.EItemTypeID ==3)
            {
                //treasureBox
                tItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(_GameArmyData.EItemID);
            }

            // Entries with EHeroID of 0 or less are left as they are.
            for (int i = 0; i < _GameNpcInfo.ListBattleNPCInfo.Length; i++)
            {
                if(_GameNpcInfo.ListBattleNPCInfo[i].EHeroID >0)
                {
                    VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(_GameNpcInfo.ListBattleNPCInfo[i].EHeroID);
                _GameNpcInfo.ListBattleNPCInfo[i].FightingSpirit = 0;
                // Max soldiers are the hero's base count plus the group's AddHp plus one
                // SoldierAddCount for each level above 1. For example, at level 3: 100 + 20 + 5 *
                // (3 - 1) = 130. The current count starts full.
                _GameNpcInfo.ListBattleNPCInfo[i].MaxSolderCount = heroData.SoldierCount + _GameNpcInfo.AddHp + (heroData.SoldierAddCount * (_GameNpcInfo.NPCLevel - 1));
                _GameNpcInfo.ListBattleNPCInfo[i].CurSolderCount = _GameNpcInfo.ListBattleNPCInfo[i].MaxSolderCount;
                // The Sum values are set to the group's bonuses alone, replacing any earlier value
                // rather than adding to it.
                _GameNpcInfo.ListBattleNPCInfo[i].SumNormalAttack = _GameNpcInfo.AddNormalAttack;
                _GameNpcInfo.ListBattleNPCInfo[i].SumNormalDefence = _GameNpcInfo.AddNormalDefence;
                _GameNpcInfo.ListBattleNPCInfo[i].SumSkillAttack = _GameNpcInfo.AddSkillAttack;
                _GameNpcInfo.ListBattleNPCInfo[i].SumSkillDefence = _GameNpcInfo.AddSkillDefence;
                _GameNpcInfo.ListBattleNPCInfo[i].SumMagicAttack = _GameNpcInfo.AddMagicAttack;
                _GameNpcInfo.ListBattleNPCInfo[i].SumMagicDefence = _GameNpcInfo.AddMagicDefence;
                _GameNpcInfo.ListBattleNPCInfo[i].ESoldierTitleID = _GameNpcInfo.ESoldierTitleID;
                _GameNpcInfo.ListBattleNPCInfo[i].NPCLevel = _GameNpcInfo.NPCLevel;
                }
            }
        }
        if (boss != null)
        {
            // 배틀 보스 데이터 얻기
            _BossNpcList = new List<VoGdBattleNPC>();
            _mapBossData = boss;
            _battleBossData = GameDataManager.GetInstance().GetBossArmy(_mapBossData.idx);
            ItemDropDesc = _mapBossData.ItemDropDesc;
            Debug.Log("ItemDropDesc: "+ItemDropDesc+" ID: "+_mapBossData.idx);

            int[] arrBattleArmyId = _battleBossData.GetBattleArmyID();


            for(int i=0; i<arrBattleArmyId.Length; i++)
            {
                if(arrBattleArmyId[i] > 0)
                {
                    VoGdBattleNPC NpcInfo = GameDataManager.GetInstance().GetBattleNpc(arrBattleArmyId[i]);
                    // WinCount is reset to 0 for each group that is taken.
                    NpcInfo.WinCount = 0;
                    foreach(VoGdBattleNPCInfo info in NpcInfo.ListBattleNPCInfo)
                    {
                        if(info.EHeroID > 0)
                        {
                            VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(info.EHeroID);
                            info.FightingSpirit = 0;
                            info.MaxSolderCount = heroData.SoldierCount + NpcInfo.AddHp + (heroData.SoldierAddCount * (NpcInfo.NPCLevel -1));
                            info.CurSolderCount = info.MaxSolderCount;
                            info.SumNormalAttack = NpcInfo.AddNormalAttack;
                            info.SumNormalDefence = NpcInfo.AddNormalDefence;
                            info.SumSkillAttack = NpcInfo.AddSkillAttack;
                            info.SumSkillDefence = NpcInfo.AddSkillDefence;
                            info.SumMagicAttack = NpcInfo.AddMagicAttack;
                            info.SumMagicDefence = NpcInfo.AddMagicDefence;
                            info.ESoldierTitleID = NpcInfo.ESoldierTitleID;
                            info.NPCLevel = NpcInfo.NPCLevel;
                        }
                    }
                    _BossNpcList.Add(NpcInfo);
                }
            }




            // The boss's first reward slot sets the type, using the same 0 to 3 codes as for
            // armies.
            EItemTypeID = _mapBossData.EItemTypeID1;

            if (_mapBossData.EItemTypeID1 == 0)
            {
                //골드
            }
            if (_mapBossData.EItemTypeID1 == 2)
            {
                //부품
                pItem = GameDataManager.GetInstance().GetPartItemData(_mapBossData.EItemID1);
            }

            if (_mapBossData.EItemTypeID1 == 1)
            {
                //일반 보물
                nItem = GameDataManager.GetInstance().GetNormalItemData(_mapBossData.EItemID1);
            }
            if (_mapBossData.EItemTypeID1 == 3)
            {
                //treasureBox
                tItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(_mapBossData.EItemID1);
            }
        }

        
    }


    /// <summary>
    /// A null harbor NPC returns at once, leaving every field null, including _BossNpcList, and
    /// IsBattleReport false.
    /// </summary>
    public BattleNpcData(VoGdHarborNPC eobj)
    {
        if(eobj == null)
        {
            return;
        }
        _BossNpcList = new List<VoGdBattleNPC>();
        _harborNPCData = eobj;


        // Unlike the boss path, ids are not filtered, so every listed id is looked up.
        foreach(int item in _harborNPCData.ListBattleNPCID)                     
        {       
            VoGdBattleNPC NpcInfo = GameDataManager.GetInstance().GetBattleNpc(item);
            NpcInfo.WinCount = 0;
            foreach (VoGdBattleNPCInfo info in NpcInfo.ListBattleNPCInfo)
            {
                if(info.EHeroID > 0)
                {
                    VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(info.EHeroID);
                    info.FightingSpirit = 0;
                    info.MaxSolderCount = heroData.SoldierCount + NpcInfo.AddHp + (heroData.SoldierAddCount * (NpcInfo.NPCLevel - 1));
                    info.CurSolderCount = info.MaxSolderCount;
                    info.SumNormalAttack = NpcInfo.AddNormalAttack;
                    info.SumNormalDefence = NpcInfo.AddNormalDefence;
                    info.SumSkillAttack = NpcInfo.AddSkillAttack;
                    info.SumSkillDefence = NpcInfo.AddSkillDefence;
                    info.SumMagicAttack = NpcInfo.AddMagicAttack;
                    info.SumMagicDefence = NpcInfo.AddMagicDefence;
                    info.ESoldierTitleID = NpcInfo.ESoldierTitleID;
                    info.NPCLevel = NpcInfo.NPCLevel;
                }
            }
            _BossNpcList.Add(NpcInfo);
        }
    }

    public VoGdBattleArmy GetBaseArmyData()
    {
        return _GameArmyData;
    }

    /// <summary>
    /// Null unless the army-id constructor ran with an id of 0 or more.
    /// </summary>
    public VoGdBattleNPC GetArmyData()
    {
        return _GameNpcInfo;
    }

    /// <summary>
    /// Filled by the boss and harbor paths; null otherwise.
    /// </summary>
    public List<VoGdBattleNPC> GetBossNpcList()
    {
        return _BossNpcList;
    }


    public VoGdBattleBoss GetBattleBossData()
    {
        return _mapBossData;
    }




   

}
