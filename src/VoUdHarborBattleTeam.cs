/*
 * One side of a harbor battle, either a guild with its list of BattleUserData or an NPC from game
 * data. The guild form sets _eNPC to null; the NPC form sets guild id, level and mark to -1 and
 * takes the name from the NPC's localized text. IsSameGuild depends on -1 meaning no guild, and
 * the battle list is shared by reference with callers.
 */
using System;
using System.Collections.Generic;
using Model.GameData.vo;

public class VoUdHarborBattleTeam
{
	private double _ownerGuildID;
	private string _guildName;
    private int _guildLevel;
	private int _guildMark;
    private int _guildMarkLevel;
    private int _guildcountrytypeid;
    private VoGdHarborNPC _eNPC;
   
	private List<BattleUserData> _battleDataList;

	/// <summary>
	/// The list built first is replaced by usetDataList itself, so later adds and deletes change
	/// the caller's list too.
	/// </summary>
	public VoUdHarborBattleTeam(double ownerguildid, string guildname, int eguildmarkid, int guildmarklevel, int guildlevel, List<BattleUserData> usetDataList, int gCountryTypeId)
	{
		_battleDataList = new List<BattleUserData>();
		
		_ownerGuildID = ownerguildid;
		_guildName = guildname;
		_guildMark = eguildmarkid;
        _guildMarkLevel = guildmarklevel;
        _guildLevel = guildlevel;
		_battleDataList = usetDataList;
		_guildcountrytypeid = gCountryTypeId;

		_eNPC = null;
	}

	/// <summary>
	/// NPC side: _guildMarkLevel and _guildcountrytypeid keep their default 0.
	/// </summary>
	public VoUdHarborBattleTeam(int eharbornpcid)
	{
		_battleDataList = new List<BattleUserData>();

		_eNPC = GameDataManager.GetInstance().GetHarborNPC(eharbornpcid);
		
		_ownerGuildID = -1;
        _guildName = GameDataManager.GetInstance().GetLang(_eNPC.Name);
        _guildLevel = -1;
		_guildMark = -1;
	}

	// 함락성의 주인이 NPC인지?
	public VoGdHarborNPC GetHarborNpc()
	{
		return _eNPC;
	}

	public double GetOwnerGuildID()
	{
		return _ownerGuildID;
	}
	
	public string GetGuildName()
	{
		return _guildName;
	}
	
    public int GetGuildLevel()
	{
		return _guildLevel;
	}
	
	public int GetGuildMark()
	{
		return _guildMark;
	}
    public int GetGuildCountryTypeID()
    {
        return _guildcountrytypeid;
    }
    public int GetGuildMarkLevel()
    {
        return _guildMarkLevel;
    }

	/// <summary>
	/// Clears the current list in place, then switches to the NPC side like the NPC constructor.
	/// </summary>
	public void SetHarborBattleTeam(int eharbornpcid)
	{
		_battleDataList.Clear();

		_eNPC = GameDataManager.GetInstance().GetHarborNPC(eharbornpcid);
		
		_ownerGuildID = -1;
        _guildName = GameDataManager.GetInstance().GetLang(_eNPC.Name);
		_guildLevel = -1;
		_guildMark = -1;
	}
	
	/// <summary>
	/// Clears the previous list before swapping in usetDataList, which also empties that list for
	/// anyone else holding it; _guildMarkLevel is not changed here.
	/// </summary>
	public void SetHarborBattleTeam(double ownerguildid, string guildname, int eguildmarkid, int guildlevel, List<BattleUserData> usetDataList,int gCountryTypeId)
	{
		_battleDataList.Clear();
		
		_ownerGuildID = ownerguildid;
		_guildName = guildname;
		_guildMark = eguildmarkid;
		_guildLevel = guildlevel;
		_battleDataList = usetDataList;
        _guildcountrytypeid = gCountryTypeId;

		_eNPC = null;
	}

	/// <summary>
	/// A player already present has its entry overwritten in place through SetBattleUserData, so
	/// the list keeps one entry per OwnerPlayerID.
	/// </summary>
	public void AddBattleUserData(BattleUserData obj)
	{
		// 이미 있으면 교체
		foreach (BattleUserData data in _battleDataList)
		{
			if (data.OwnerPlayerID == obj.OwnerPlayerID)
			{
				data.SetBattleUserData(obj);
				return;
			}
		}
		_battleDataList.Add(obj);
	}

	/// <summary>
	/// Walks from the end and removes only the last matching entry.
	/// </summary>
	public void DeleteBattleUserData( double ownerplayerid )
	{
		if (0 == _battleDataList.Count)
		{
			return;
		}

		for (int i = _battleDataList.Count - 1; 0 <= i; --i)
		{
			if (_battleDataList[i].OwnerPlayerID == ownerplayerid)
			{
				_battleDataList.RemoveAt(i);
				return;
			}
		}
	}

	/// <summary>
	/// An NPC or cleared side (-1) never matches, even when ownerguildid is also -1.
	/// </summary>
	public bool IsSameGuild(double ownerguildid)
	{
		if (-1 == _ownerGuildID)
		{
			return false;
		}
		if (_ownerGuildID == ownerguildid)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<BattleUserData> GetBattleUserDataList()
	{
		return _battleDataList;
	}

	/// <summary>
	/// Resets to the no-guild state and empties the list in place.
	/// </summary>
	public void ClearBattleTeamData()
	{
		_ownerGuildID = -1;
		_guildName = string.Empty;
		_guildLevel = -1;
		_guildMark = -1;
        _guildcountrytypeid = 0;
		_eNPC = null;
		_battleDataList.Clear();
	}

	/// <summary>
	/// True when any battle entry has this OwnerPlayerID.
	/// </summary>
	public bool IsEnterHarborBattle(double ownerplayerid)
	{
		foreach (BattleUserData type in _battleDataList)
		{
			if (type.OwnerPlayerID == ownerplayerid)
			{
				return true;
			}
		}

		return false;
	}
}
