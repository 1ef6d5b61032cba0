/*
 * Turns server replies for the area (occupation) screens into client state. Each handler reads
 * fields by short key from an ISFSObject and writes the results into the UserDataManager and
 * GameDataManager singletons. Some handlers then fire a NetworkEventDispatcher or
 * AreaEventDispatcher event, so listeners run only after the data is stored. The list and detail
 * handlers share the Occupation store: AddAreaList refills it, and ConvertSimpleOccupation edits
 * entries already in it. The attack and occupation handlers record battle data and set
 * ScreenChange to 4 as their last step.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetReciveArea : NetReciveBase
{
	/// <summary>
	/// Builds a new VoUdOccupation from keys A1 to A10 and does not store it; the caller decides
	/// where it goes. A1 is read as a double while the other numeric fields are ints, so the server
	/// must send matching types for each key.
	/// </summary>
	public VoUdOccupation ConvertSimplePlayerInfo(ISFSObject isfsobj)
	{
		string text = string.Empty;
		VoUdOccupation result = new VoUdOccupation();
		result.OwnerPlayerID = isfsobj.GetDouble("A1");
		result.NickName = isfsobj.GetUtfString("A2");
		result.Level = isfsobj.GetInt("A3");
		result.ECountryTypeID = isfsobj.GetInt("A4");
		result.EGuildMarkID = isfsobj.GetInt("A5");
		result.EHostilityID = isfsobj.GetInt("A6");
		result.Message = isfsobj.GetUtfString("A7");
		result.SuspensionTime = isfsobj.GetInt("A8");
		result.PageIndex = isfsobj.GetInt("A9");
		result.EObjectPositionID = isfsobj.GetInt("A10");
		text = string.Concat(new object[]
		{
			"OwnerPlayerID: ",
			result.OwnerPlayerID,
			" NickName: ",
			result.NickName,
			" Level: ",
			result.Level,
			" ECountryTypeID: ",
			result.ECountryTypeID,
			" EGuildMarkID: ",
			result.EGuildMarkID,
			" EHostilityID: ",
			result.EHostilityID,
			" Message: ",
			result.Message,
			" SuspensionTime: ",
			result.SuspensionTime,
			" PageIndex: ",
			result.PageIndex,
			" EObjectPositionID: ",
			result.EObjectPositionID
		});
		return result;
	}

	/// <summary>
	/// Builds a detached VoUdOccupation that holds only the owner ID and the lord and liege names,
	/// without reading the Occupation store.
	/// </summary>
	public VoUdOccupation ConvertSimpleOccupationInfo(ISFSObject isfsobj)
	{
		string text = string.Empty;
		VoUdOccupation voUdOccupation = new VoUdOccupation();
		voUdOccupation.OwnerPlayerID = isfsobj.GetDouble("A1");
		string lordNickName = isfsobj.GetUtfString("A2");
		// An empty A2 means the area has no lord, so no lord entry is added.
		if (lordNickName.Length > 0)
		{
			VoUdOccupationPlayer voUdOccupationPlayer = new VoUdOccupationPlayer();
			voUdOccupationPlayer.NickName = lordNickName;
			text = text + " LordPlayerNane: " + voUdOccupationPlayer.NickName;
			voUdOccupation.AddLordPlayer(voUdOccupationPlayer);
		}
		string[] liegeNickNames = isfsobj.GetUtfStringArray("A3");
		string[] nickNames = liegeNickNames;
		// Each name in A3 becomes one liege, in array order; an empty array adds none.
		for (int i = 0; i < nickNames.Length; i++)
		{
			string liegeNickName = nickNames[i];
			VoUdOccupationPlayer voUdOccupationPlayer2 = new VoUdOccupationPlayer();
			voUdOccupationPlayer2.NickName = liegeNickName;
			text = text + " LiegePlayerNane: " + voUdOccupationPlayer2.NickName;
			voUdOccupation.AddLiegePlayer(voUdOccupationPlayer2);
		}
		return voUdOccupation;
	}

	/// <summary>
	/// Replaces the stored list with one page of areas and records which page is last.
	/// </summary>
	public void AddAreaList(ISFSObject dt)
	{
		ISFSArray areaArray = dt.GetSFSArray("A1");
		// The list is cleared before adding, so a new page replaces the old one instead of
		// appending to it.
		UserDataManager.GetInstance().Occupation.ClearOccupationList();
		for (int i = 0; i < areaArray.Size(); i++)
		{
			ISFSObject areaObject = areaArray.GetSFSObject(i);
			VoUdOccupation voUdOccupation = ConvertSimplePlayerInfo(areaObject);
			UserDataManager.GetInstance().Occupation.AddOccupation(voUdOccupation);
		}
		// The page number is stored after the entries, and the event fires last, so listeners see
		// a complete page.
		int lastPage = (int)dt.GetInt("A2");
		UserDataManager.GetInstance().Occupation.SetLastPage(lastPage);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaListAction();
	}

	/// <summary>
	/// Updates the stored occupation for owner A1 in place, or builds a new one when
	/// GetUserOccupation finds no entry. The liege list is cleared right away. Only
	/// lieges are cleared, so an earlier lord entry stays and AddLordPlayer decides whether one is
	/// replaced.
	/// </summary>
	public VoUdOccupation ConvertSimpleOccupation(ISFSObject isfsobj)
	{
		double ownerPlayerID = isfsobj.GetDouble("A1");
		VoUdOccupation userOccupation = UserDataManager.GetInstance().Occupation.GetUserOccupation(ownerPlayerID);
		if (userOccupation == null)
		{
			userOccupation = new VoUdOccupation();
			userOccupation.OwnerPlayerID = ownerPlayerID;
		}
		userOccupation._listLiegePlayer.Clear();
		string lordNickName = isfsobj.GetUtfString("A2");
		if (lordNickName.Length > 0)
		{
			VoUdOccupationPlayer voUdOccupationPlayer = new VoUdOccupationPlayer();
			voUdOccupationPlayer.NickName = lordNickName;
			userOccupation.AddLordPlayer(voUdOccupationPlayer);
		}
		string[] liegeNickNames = isfsobj.GetUtfStringArray("A3");
		string[] nickNames = liegeNickNames;
		for (int i = 0; i < nickNames.Length; i++)
		{
			string liegeNickName = nickNames[i];
			VoUdOccupationPlayer voUdOccupationPlayer2 = new VoUdOccupationPlayer();
			voUdOccupationPlayer2.NickName = liegeNickName;
			userOccupation.AddLiegePlayer(voUdOccupationPlayer2);
		}
		return userOccupation;
	}

	/// <summary>
	/// ConvertSimpleOccupation has already changed the stored entry. The lookup below returns that
	/// same owner's entry, or null when none was stored, and it is then passed to SetOccupationInfo
	/// with itself.
	/// </summary>
	public void ScAreaPlayerInfo(ISFSObject dt)
	{
		ISFSObject playerInfo = dt.GetSFSObject("A1");
		VoUdOccupation voUdOccupation = ConvertSimpleOccupation(playerInfo);
		VoUdOccupation userOccupation = UserDataManager.GetInstance().Occupation.GetUserOccupation(voUdOccupation.OwnerPlayerID);
		if (userOccupation != null)
		{
			userOccupation.SetOccupationInfo(voUdOccupation);
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaCityInforAction(userOccupation);
		}
		else
		{
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAreaCityInforAction(voUdOccupation);
		}
	}

	/// <summary>
	/// Handles the result of attacking an area. It stores both sides' battle data, outcome, HP
	/// values and random seed. It then updates the player's status and records any reward gained in
	/// this battle.
	/// </summary>
	public void ScAreaAttack(ISFSObject dt)
	{
		ISFSObject battleResult = dt.GetSFSObject("A1");
		ISFSObject userBattle = battleResult.GetSFSObject("B1");
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(userBattle);
		ISFSObject enemyBattle = battleResult.GetSFSObject("B2");
		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(enemyBattle);
		int isWin = battleResult.GetInt("B3");
		UserDataManager.GetInstance().ResourceBattleIsWin = isWin;
		int attHp = battleResult.GetInt("B4");
		UserDataManager.GetInstance().ResourceBattleAttHp = attHp;
		int defHp = battleResult.GetInt("B5");
		UserDataManager.GetInstance().ResourceBattleDefHp = defHp;
		// The seed from B6 is stored in GameDataManager along with the attacker and defender HP.
		GameDataManager.GetInstance().RandomSeed = battleResult.GetInt("B6");
		Debug.Log("ServReceive ==> RandomSeed : " + GameDataManager.GetInstance().RandomSeed + ", attHp : " + attHp + ", defHp : " + defHp);
		ISFSObject hpInfo = battleResult.GetSFSObject("B7");
		// HP3 inside the B7 object is stored as the IsFullHP flag before the whole object goes to
		// UpdateHpInfo.
		GameDataManager.GetInstance().IsFullHP = hpInfo.GetInt("HP3");
		SMReceiveManager.GetInstance().UpdateHpInfo(hpInfo);
		ISFSObject sit = dt.GetSFSObject("A2");
		SMReceiveManager.GetInstance().AddWaittingTime(sit);
		ISFSObject status = dt.GetSFSObject("A3");
		int militaryCommand = status.GetInt("AS1");
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(militaryCommand);
		int fame = status.GetInt("AS2");
		// The current fame is saved as the old fame before the new value from AS2 replaces it.
		UserDataManager.GetInstance().Player.UpdateOldFame(UserDataManager.GetInstance().Player.GetFame());
		UserDataManager.GetInstance().Player.UpdateFame(fame);
		int gameBuff = status.GetInt("AS3");
		UserDataManager.GetInstance().Player.UpdateGameBuff(gameBuff);
		UserDataManager.GetInstance().Player.InitProtectTime();
		// The per-battle award counters and item arrays are reset before A4 is read. A battle with
		// no reward therefore leaves zeros and nulls, not values from an earlier battle.
		UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().CAwakeItemPerBattle = 0;
		UserDataManager.GetInstance().BattleResultItemListId = null;
		UserDataManager.GetInstance().BattleResultItemListType = null;
		UserDataManager.GetInstance().BattleResultItemListCount = null;
		if (!dt.IsNull("A4"))
		{
			ISFSObject reward = dt.GetSFSObject("A4");
			if (!reward.IsNull("A"))
			{
				int awakeningA = reward.GetInt("A");
				int awakeningB = reward.GetInt("B");
				int awakeningC = reward.GetInt("C");
				int oldAwakeningA = UserDataManager.GetInstance().Player.GetAwakeningCount_A();
				int oldAwakeningB = UserDataManager.GetInstance().Player.GetAwakeningCount_B();
				int oldAwakeningC = UserDataManager.GetInstance().Player.GetAwakeningCount_C();
				// Only gains are recorded: with an old count of 3 and a new count of 5, the
				// counter becomes 2; a new count of 3 or less leaves it at 0. The differences must
				// be taken before UpdateAwakeningCount overwrites the old counts.
				if (awakeningA - oldAwakeningA > 0)
				{
					UserDataManager.GetInstance().AAwakeItemPerBattle = awakeningA - oldAwakeningA;
				}
				if (awakeningB - oldAwakeningB > 0)
				{
					UserDataManager.GetInstance().BAwakeItemPerBattle = awakeningB - oldAwakeningB;
				}
				if (awakeningC - oldAwakeningC > 0)
				{
					UserDataManager.GetInstance().CAwakeItemPerBattle = awakeningC - oldAwakeningC;
				}
				UserDataManager.GetInstance().Player.UpdateAwakeningCount(awakeningA, awakeningB, awakeningC);
			}
			// An Item array adds the items first, then deletes the item whose ID is in D. The
			// single reward's ID, type and count from I, T and C are kept as one-element arrays.
			if (!reward.IsNull("Item"))
			{
				ISFSArray si = reward.GetSFSArray("Item");
				SMReceiveManager.GetInstance().AddItems(si);
				int itemId = reward.GetInt("I");
				int itemType = reward.GetInt("T");
				int itemCount = reward.GetInt("C");
				double aItemID = reward.GetDouble("D");
				UserDataManager.GetInstance().Item.DeleteItem(aItemID);
				UserDataManager.GetInstance().BattleResultItemListId = new int[]
				{
					itemId
				};
				UserDataManager.GetInstance().BattleResultItemListType = new int[]
				{
					itemType
				};
				UserDataManager.GetInstance().BattleResultItemListCount = new int[]
				{
					itemCount
				};
			}
		}
		// Set last, after every store update in this handler.
		GameDataManager.GetInstance().ScreenChange = 4;
	}

	/// <summary>
	/// Handles being attacked: it updates HP when A1 is present and always sets the protect time
	/// from A2.
	/// </summary>
	public void ScAreaAttacked(ISFSObject dt)
	{
		if (!dt.IsNull("A1"))
		{
			ISFSObject sit = dt.GetSFSObject("A1");
			SMReceiveManager.GetInstance().UpdateHpInfo(sit);
		}
		int protectTime = dt.GetInt("A2");
		UserDataManager.GetInstance().Player.UpdateProtectTime(protectTime);
		int buildingId = dt.GetInt("A3");
		int newLevel = dt.GetInt("A4");
		// A building ID of -1 means no building changed, so the handler stops after the protect
		// time update.
		if (buildingId == -1)
		{
			return;
		}
		int buildingLevel = UserDataManager.GetInstance().Building.GetBuildingLevel(buildingId);
		// The level only goes down. With a stored level of 5 and a new level of 3 it becomes 3,
		// while a new level of 5 or higher changes nothing. The event is raised only when
		// ScreenChange is 0.
		if (buildingLevel > newLevel)
		{
			UserDataManager.GetInstance().Building.SetBuildingLevel(buildingId, newLevel);
			if (GameDataManager.GetInstance().ScreenChange == 0)
			{
				EventDispatcher.AreaEventDispatcher.GetInstance().ScAreaAttackedEventAction();
			}
		}
	}

	/// <summary>
	/// A liege attack only touches HP, and only when A1 is present.
	/// </summary>
	public void ScAreaAttackedLiege(ISFSObject dt)
	{
		if (!dt.IsNull("A1"))
		{
			ISFSObject sit = dt.GetSFSObject("A1");
			SMReceiveManager.GetInstance().UpdateHpInfo(sit);
		}
	}

	/// <summary>
	/// Takes the same battle, seed, HP and wait-time steps as ScAreaAttack. The status then carries
	/// an occupation object in AS2 instead of fame. This path does not reset the protect time, and
	/// it reads no reward block.
	/// </summary>
	public void ScAreaOccupation(ISFSObject dt)
	{
		ISFSObject battleResult = dt.GetSFSObject("A1");
		ISFSObject userBattle = battleResult.GetSFSObject("B1");
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(userBattle);
		ISFSObject enemyBattle = battleResult.GetSFSObject("B2");
		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(enemyBattle);
		int isWin = battleResult.GetInt("B3");
		UserDataManager.GetInstance().ResourceBattleIsWin = isWin;
		int attHp = battleResult.GetInt("B4");
		UserDataManager.GetInstance().ResourceBattleAttHp = attHp;
		int defHp = battleResult.GetInt("B5");
		UserDataManager.GetInstance().ResourceBattleDefHp = defHp;
		GameDataManager.GetInstance().RandomSeed = battleResult.GetInt("B6");
		Debug.Log("ServReceive ==> RandomSeed : " + GameDataManager.GetInstance().RandomSeed + ", attHp : " + attHp + ", defHp : " + defHp);
		ISFSObject hpInfo = battleResult.GetSFSObject("B7");
		GameDataManager.GetInstance().IsFullHP = hpInfo.GetInt("HP3");
		SMReceiveManager.GetInstance().UpdateHpInfo(hpInfo);
		ISFSObject sit = dt.GetSFSObject("A2");
		SMReceiveManager.GetInstance().AddWaittingTime(sit);
		ISFSObject status = dt.GetSFSObject("A3");
		int militaryCommand = status.GetInt("AS1");
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(militaryCommand);
		ISFSObject occupationData = status.GetSFSObject("AS2");
		// The new occupation is converted by SMReceiveManager and added to the player's own
		// occupations.
		VoUdOccupation aPlayerOccupation = SMReceiveManager.GetInstance().ConvertOccupation(occupationData);
		UserDataManager.GetInstance().Occupation.AddPlayerOccupation(aPlayerOccupation);
		int gameBuff = status.GetInt("AS3");
		UserDataManager.GetInstance().Player.UpdateGameBuff(gameBuff);
		GameDataManager.GetInstance().ScreenChange = 4;
	}

	/// <summary>
	/// Handles the player's area being occupied. Unlike the attacked handlers, it reads A1 without
	/// a null check and passes it straight to UpdateHpInfo.
	/// </summary>
	public void ScAreaOccupationed(ISFSObject dt)
	{
		ISFSObject sit = dt.GetSFSObject("A1");
		SMReceiveManager.GetInstance().UpdateHpInfo(sit);
		ISFSObject occupationData = dt.GetSFSObject("A2");
		VoUdOccupation aPlayerOccupation = SMReceiveManager.GetInstance().ConvertOccupation(occupationData);
		UserDataManager.GetInstance().Occupation.AddPlayerOccupation(aPlayerOccupation);
	}
}
