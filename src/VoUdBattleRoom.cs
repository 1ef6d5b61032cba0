/*
 * A battle room tied to a boss army from game data, with room settings and a private list of
 * users. Users are matched by OwnerPlayerID: adding skips an id already present, and removing
 * drops every entry with that id.
 */
using System.Collections.Generic;
using Model.GameData.vo;

public class VoUdBattleRoom
{
	public VoGdBossArmy eobj = null;
	public double RoomID;
	public string MasterNickName;
	public int RoomOption;
	public int UserCount;
	public int LimitLevel;
	public bool AutoStart;
    public int EConutryTypeID;
    public double OwnerGuildID;
    public bool ReceiveFirstRequital;

    private List<VoUdBattleUser> listusers = null;

    /// <summary>
    /// The boss army is looked up from ebattlebossid; spendmc is stored as ReceiveFirstRequital.
    /// </summary>
    public VoUdBattleRoom(double roomid , int ebattlebossid , string nickname , int option , int usercount , int limitlevel , bool autostart, int econutrytypeid , double ownerguildid , bool spendmc)
	{
		eobj = GameDataManager.GetInstance().GetBossArmy(ebattlebossid);
		RoomID = roomid;
		MasterNickName = nickname;
		RoomOption = option;
		UserCount = usercount;
		LimitLevel = limitlevel;
		AutoStart = autostart;
        EConutryTypeID = econutrytypeid;
        OwnerGuildID = ownerguildid;
        ReceiveFirstRequital = spendmc;

		listusers = new List<VoUdBattleUser>();
	}

	/// <summary>
	/// Keeps the first user with a given OwnerPlayerID; a later user with the same id is ignored,
	/// not merged.
	/// </summary>
	public void AddUser(VoUdBattleUser user)
	{
        foreach (VoUdBattleUser data in listusers)
        {
            if (data.OwnerPlayerID == user.OwnerPlayerID)
            {
                return;
            }
        }

        listusers.Add(user);
	}

	/// <summary>
	/// No range check; idx must be 0 to GetUserSize() minus 1.
	/// </summary>
	public VoUdBattleUser GetBattleUser(int idx)
	{
		return listusers[idx];
	}

	public void ClearAllUser()
	{
        listusers.Clear();
	}

	public int GetUserSize()
	{
        return listusers.Count;
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries not yet checked, and removes every match.
	/// </summary>
	public void RemoveUser(double ownerplayerid)
	{
        for (int i = listusers.Count - 1; 0 <= i; i--)
		{
            if (listusers[i].OwnerPlayerID == ownerplayerid)
			{
                listusers.RemoveAt(i);
			}
		}
	}

}
