/*
 * Holds one battle NPC group: shared level and stat bonuses on VoGdBattleNPC plus an array of nine
 * VoGdBattleNPCInfo entries. The constructor sizes that array but leaves every slot null, so
 * entries must be created and stored before use. Clon builds a separate copy field by field, with
 * a new outer object and new info objects, so edits to one do not reach the other.
 */
using System;

public class VoGdBattleNPC
{
    public int idx;
    public string Name;
    public int NPCLevel;
    public int AddHp;
    public int AddNormalAttack;
    public int AddNormalDefence;
    public int AddSkillAttack;
    public int AddSkillDefence;
    public int AddMagicAttack;
    public int AddMagicDefence;
    public int ESoldierTitleID;
    public Boolean IsBattlePlayData;
    public int WinCount;
    /// <summary>
    /// Both the constructor and Clon set this to a new array of nine slots, all starting null.
    /// </summary>
    public VoGdBattleNPCInfo[] ListBattleNPCInfo;

    public VoGdBattleNPC()
    {
        this.WinCount = 0;
        this.ListBattleNPCInfo = new VoGdBattleNPCInfo[9];
    }

    /// <summary>
    /// Value fields are copied directly, and each slot gets a fresh VoGdBattleNPCInfo. Every slot
    /// in the source must be non-null, or reading its fields throws NullReferenceException.
    /// </summary>
    public VoGdBattleNPC Clon()
    {
        VoGdBattleNPC _self = new VoGdBattleNPC();
        _self.idx = idx;
        _self.Name = Name;
        _self.NPCLevel = NPCLevel;
        _self.AddHp = AddHp;
        _self.AddNormalAttack = AddNormalAttack;
        _self.AddNormalDefence = AddNormalDefence;
        _self.AddSkillAttack = AddSkillAttack;
        _self.AddSkillDefence = AddSkillDefence;
        _self.AddMagicAttack = AddMagicAttack;
        _self.AddMagicDefence = AddMagicDefence;
        _self.ESoldierTitleID = ESoldierTitleID;
        _self.IsBattlePlayData = IsBattlePlayData;
        _self.WinCount = WinCount;
        _self.ListBattleNPCInfo = new VoGdBattleNPCInfo[9];
        VoGdBattleNPCInfo _npc = null;
        // Fields are copied one by one. A field added to VoGdBattleNPCInfo must also be copied
        // here, or the clone keeps its default value.
        for (int i = 0; i < ListBattleNPCInfo.Length; i++)
        {
            _npc = new VoGdBattleNPCInfo();
            _npc.EHeroID = ListBattleNPCInfo[i].EHeroID;
            _npc.ESoldierID = ListBattleNPCInfo[i].ESoldierID;
            _npc.ESkillID = ListBattleNPCInfo[i].ESkillID;
            _npc.DefaultLeaderShip = ListBattleNPCInfo[i].DefaultLeaderShip;
            _npc.DefaultBrave = ListBattleNPCInfo[i].DefaultBrave;
            _npc.DefaultIntellect = ListBattleNPCInfo[i].DefaultIntellect;
            _npc.AddLeaderShip = ListBattleNPCInfo[i].AddLeaderShip;
            _npc.AddBrave = ListBattleNPCInfo[i].AddBrave;
            _npc.AddIntellect = ListBattleNPCInfo[i].AddIntellect;
            _npc.FightingSpirit = ListBattleNPCInfo[i].FightingSpirit;
            _npc.MaxSolderCount = ListBattleNPCInfo[i].MaxSolderCount;
            _npc.CurSolderCount = ListBattleNPCInfo[i].CurSolderCount;
            _npc.SumNormalAttack = ListBattleNPCInfo[i].SumNormalAttack;
            _npc.SumNormalDefence = ListBattleNPCInfo[i].SumNormalDefence;
            _npc.SumSkillAttack = ListBattleNPCInfo[i].SumSkillAttack;
            _npc.SumSkillDefence = ListBattleNPCInfo[i].SumSkillDefence;
            _npc.SumMagicAttack = ListBattleNPCInfo[i].SumMagicAttack;
            _npc.SumMagicDefence = ListBattleNPCInfo[i].SumMagicDefence;
            _npc.ESoldierTitleID = ListBattleNPCInfo[i].ESoldierTitleID;
            _npc.NPCLevel = ListBattleNPCInfo[i].NPCLevel;

            _self.ListBattleNPCInfo[i] = _npc;
        }

        return _self;
    }
}

/// <summary>
/// Per-slot data: hero, soldier and skill IDs, and default and added values for three stats. It
/// also holds max and current soldier counts, six summed attack and defence values, a title ID and
/// a level. Plain fields, no logic.
/// </summary>
public class VoGdBattleNPCInfo
{
    public int EHeroID;
    public int ESoldierID;
    public int ESkillID;
    public int DefaultLeaderShip;
    public int DefaultBrave;
    public int DefaultIntellect;
    public int AddLeaderShip;
    public int AddBrave;
    public int AddIntellect;
    public int FightingSpirit;
    public int MaxSolderCount;
    public int CurSolderCount;
    public int SumNormalAttack;
    public int SumNormalDefence;
    public int SumSkillAttack;
    public int SumSkillDefence;
    public int SumMagicAttack;
    public int SumMagicDefence;
    public int ESoldierTitleID;
    public int NPCLevel;
}
