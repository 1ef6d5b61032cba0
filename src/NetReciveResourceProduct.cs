using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// Farm and mine replies. Farm replies use F keys and mine replies M keys, as in the requests; a
/// farm travels as one object with F1 to F12 (ConvertFarm), a mine with M1 to M12 (ConvertMine),
/// where F2/F3 and M2/M3 are the product id and page index, as in the login reply's Farm2/Mine2
/// lists. Farms and mines are merged into DaoUdResourceProduct by their own id; one the player
/// holds goes on the own list, and one the player held leaves it when a reply about it shows
/// another holder.
/// </summary>
public class NetReciveResourceProduct : NetReciveBase
{
	public NetReciveResourceProduct()
	{
	}

	/// <summary>
	/// One page of farms: F1 is the page index, which the map reads back as the page to draw, F2
	/// the farms of that page.
	/// </summary>
	public void ScFarmList(ISFSObject dt)
	{
		UserDataManager.GetInstance().currResourcePage = dt.GetInt("F1");

		ISFSArray farmArray = dt.GetSFSArray("F2");
		if (farmArray != null)
		{
			for (int i = 0; i < farmArray.Size(); i++)
			{
				StoreFarm(ConvertFarm(farmArray.GetSFSObject(i)));
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmListAction();
	}

	/// <summary>
	/// Result of attacking a farm. F1 is the battle: B1 the player's and B2 the defender's battle
	/// data (B2 absent for a farm held by the city's NPC army), B3 the result, B4 and B5 the
	/// attacker's and defender's remaining HP, B6 the random seed, B7 the soldier update. F2 is the
	/// waiting time added by the battle, F3 the military command left, F4 the farm afterwards. The
	/// farm popup switches to the battle screen on the event, so everything is stored first.
	/// </summary>
	public void ScFarmOccupation(ISFSObject dt)
	{
		StoreBattle(dt.GetSFSObject("F1"));

		if (!dt.IsNull("F2"))
		{
			SMReceiveManager.GetInstance().AddWaittingTime(dt.GetSFSObject("F2"));
		}
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(dt.GetInt("F3"));

		StoreFarm(ConvertFarm(dt.GetSFSObject("F4")));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmOccupationAction();
	}

	/// <summary>
	/// Push when another player took one of the player's farms: F1 is the farm's product id, F2
	/// (optional) the farm afterwards.
	/// </summary>
	public void ScRobbedFarm(ISFSObject dt)
	{
		UserDataManager.GetInstance().ResourceProduct.RobbedFarm(dt.GetInt("F1"));

		if (!dt.IsNull("F2"))
		{
			StoreOwnFarm(ConvertFarm(dt.GetSFSObject("F2")));
		}
	}

	/// <summary>
	/// F1 is the farm given up, now held by nobody; the popup closes on the event.
	/// </summary>
	public void ScFarmGiveUp(ISFSObject dt)
	{
		StoreOwnFarm(ConvertFarm(dt.GetSFSObject("F1")));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmGiveUpAction();
	}

	/// <summary>
	/// Reply to the check sent when an own farm's timer runs out: F1 is the farm afterwards, F2 the
	/// player's food including the harvest.
	/// </summary>
	public void ScFarmCheck(ISFSObject dt)
	{
		StoreOwnFarm(ConvertFarm(dt.GetSFSObject("F1")));
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("F2"));
	}

	/// <summary>
	/// F1 is the farm asked for. The map looks the stored farm up by its id when the event arrives.
	/// </summary>
	public void ScFarmInfo(ISFSObject dt)
	{
		VoUdFarm farm = ConvertFarm(dt.GetSFSObject("F1"));
		StoreFarm(farm);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScFarmInfoAction(farm);
	}

	/// <summary>
	/// Push when an own farm's holding time is over; keys as in ScFarmCheck.
	/// </summary>
	public void ScFarmTimeOver(ISFSObject dt)
	{
		StoreOwnFarm(ConvertFarm(dt.GetSFSObject("F1")));
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("F2"));
	}

	/// <summary>
	/// One page of mines: M1 page index, M2 the mines of that page.
	/// </summary>
	public void ScMineList(ISFSObject dt)
	{
		UserDataManager.GetInstance().currResourcePage = dt.GetInt("M1");

		ISFSArray mineArray = dt.GetSFSArray("M2");
		if (mineArray != null)
		{
			for (int i = 0; i < mineArray.Size(); i++)
			{
				StoreMine(ConvertMine(mineArray.GetSFSObject(i)));
			}
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineListAction();
	}

	/// <summary>
	/// Result of attacking a mine; M1 battle, M2 waiting time, M3 military command, M4 the mine
	/// afterwards, as in ScFarmOccupation.
	/// </summary>
	public void ScMineOccupation(ISFSObject dt)
	{
		StoreBattle(dt.GetSFSObject("M1"));

		if (!dt.IsNull("M2"))
		{
			SMReceiveManager.GetInstance().AddWaittingTime(dt.GetSFSObject("M2"));
		}
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(dt.GetInt("M3"));

		StoreMine(ConvertMine(dt.GetSFSObject("M4")));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineOccupationAction();
	}

	/// <summary>
	/// Push when another player took one of the player's mines: M1 product id, M2 (optional) the
	/// mine afterwards.
	/// </summary>
	public void ScRobbedMine(ISFSObject dt)
	{
		UserDataManager.GetInstance().ResourceProduct.RobbedMine(dt.GetInt("M1"));

		if (!dt.IsNull("M2"))
		{
			StoreOwnMine(ConvertMine(dt.GetSFSObject("M2")));
		}
	}

	/// <summary>
	/// M1 is the mine given up.
	/// </summary>
	public void ScMineGiveUp(ISFSObject dt)
	{
		StoreOwnMine(ConvertMine(dt.GetSFSObject("M1")));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineGiveUpAction();
	}

	/// <summary>
	/// M1 is the mine afterwards, M2 the player's coin including the yield.
	/// </summary>
	public void ScMineCheck(ISFSObject dt)
	{
		StoreOwnMine(ConvertMine(dt.GetSFSObject("M1")));
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("M2"));
	}

	/// <summary>
	/// M1 is the mine asked for.
	/// </summary>
	public void ScMineInfo(ISFSObject dt)
	{
		VoUdMine mine = ConvertMine(dt.GetSFSObject("M1"));
		StoreMine(mine);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScMineInfoAction(mine);
	}

	/// <summary>
	/// Push when an own mine's holding time is over; keys as in ScMineCheck.
	/// </summary>
	public void ScMineTimeOver(ISFSObject dt)
	{
		StoreOwnMine(ConvertMine(dt.GetSFSObject("M1")));
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("M2"));
	}

	/// <summary>
	/// Same battle keys as the area attack (B1 to B7). Without B2 the enemy data is cleared, so the
	/// battle screen takes the NPC army the popup stored.
	/// </summary>
	private void StoreBattle(ISFSObject battleResult)
	{
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(battleResult.GetSFSObject("B1"));
		if (battleResult.IsNull("B2"))
		{
			UserDataManager.GetInstance().BattleInfo.BattleEnemyData = null;
		}
		else
		{
			UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(battleResult.GetSFSObject("B2"));
		}
		UserDataManager.GetInstance().ResourceBattleIsWin = battleResult.GetInt("B3");
		UserDataManager.GetInstance().ResourceBattleAttHp = battleResult.GetInt("B4");
		UserDataManager.GetInstance().ResourceBattleDefHp = battleResult.GetInt("B5");
		GameDataManager.GetInstance().RandomSeed = battleResult.GetInt("B6");
		Debug.Log("ServReceive ==> RandomSeed : " + GameDataManager.GetInstance().RandomSeed + ", attHp : " + UserDataManager.GetInstance().ResourceBattleAttHp + ", defHp : " + UserDataManager.GetInstance().ResourceBattleDefHp);
		if (!battleResult.IsNull("B7"))
		{
			ISFSObject hpInfo = battleResult.GetSFSObject("B7");
			GameDataManager.GetInstance().IsFullHP = hpInfo.GetInt("HP3");
			SMReceiveManager.GetInstance().UpdateHpInfo(hpInfo);
		}
	}

	/// <summary>
	/// Merges the farm by its id. A farm held by the player is put on the own list once (AddFarm
	/// does this only for a farm it already had). A farm held by someone else is not taken off the
	/// own list here, because that list is keyed by product id, which farms of other players share.
	/// </summary>
	private void StoreFarm(VoUdFarm farm)
	{
		Model.UserData.Dao.DaoUdResourceProduct rp = UserDataManager.GetInstance().ResourceProduct;
		rp.AddFarm(farm);

		if (farm.OwnerPlayerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID()
			&& !rp.CheckIsExistFarmResProductID(farm.EResourceProductID))
		{
			rp.AddOwnFarmList(farm.EResourceProductID, farm.PageIndex);
		}
	}

	/// <summary>
	/// For replies about a farm the player held: once it is no longer the player's, it leaves the
	/// own list.
	/// </summary>
	private void StoreOwnFarm(VoUdFarm farm)
	{
		StoreFarm(farm);

		if (farm.OwnerPlayerID != UserDataManager.GetInstance().Player.GetOwnerPlayerID())
		{
			UserDataManager.GetInstance().ResourceProduct.DeleteOwnFarmList(farm.EResourceProductID);
		}
	}

	private void StoreMine(VoUdMine mine)
	{
		Model.UserData.Dao.DaoUdResourceProduct rp = UserDataManager.GetInstance().ResourceProduct;
		rp.AddMine(mine);

		if (mine.OwnerPlayerID == UserDataManager.GetInstance().Player.GetOwnerPlayerID()
			&& !rp.CheckIsExistMineResProductID(mine.EResourceProductID))
		{
			rp.AddOwnMineList(mine.EResourceProductID, mine.PageIndex);
		}
	}

	private void StoreOwnMine(VoUdMine mine)
	{
		StoreMine(mine);

		if (mine.OwnerPlayerID != UserDataManager.GetInstance().Player.GetOwnerPlayerID())
		{
			UserDataManager.GetInstance().ResourceProduct.DeleteOwnMineList(mine.EResourceProductID);
		}
	}

	/// <summary>
	/// F1 farm id, F2 product id, F3 page index, F4 owner player id (-1 for the city's NPC army),
	/// F5 owner name, F6 city id, F7 level, F8 owner guild id, F9 guild mark id, F10 country type,
	/// F11 remaining holding time in seconds, F12 bonus yield. The farm image type is not sent; the
	/// map sets it.
	/// </summary>
	private VoUdFarm ConvertFarm(ISFSObject obj)
	{
		VoUdFarm farm = new VoUdFarm();
		farm.OwnerFarmID = obj.GetDouble("F1");
		farm.EResourceProductID = obj.GetInt("F2");
		farm.PageIndex = obj.GetInt("F3");
		farm.OwnerPlayerID = obj.GetDouble("F4");
		farm.Name = obj.GetUtfString("F5");
		farm.ECityID = obj.GetInt("F6");
		farm.Level = obj.GetInt("F7");
		farm.OwnerGuildID = obj.GetDouble("F8");
		farm.EGuildMarkID = obj.GetInt("F9");
		farm.ECountryTypeID = obj.GetInt("F10");
		farm.RemainTime = obj.GetInt("F11");
		farm.BonusValue = obj.GetInt("F12");
		return farm;
	}

	/// <summary>
	/// M1 to M12 in the order of ConvertFarm, for a mine.
	/// </summary>
	private VoUdMine ConvertMine(ISFSObject obj)
	{
		VoUdMine mine = new VoUdMine();
		mine.OwnerMineID = obj.GetDouble("M1");
		mine.EResourceProductID = obj.GetInt("M2");
		mine.PageIndex = obj.GetInt("M3");
		mine.OwnerPlayerID = obj.GetDouble("M4");
		mine.Name = obj.GetUtfString("M5");
		mine.ECityID = obj.GetInt("M6");
		mine.Level = obj.GetInt("M7");
		mine.OwnerGuildID = obj.GetDouble("M8");
		mine.EGuildMarkID = obj.GetInt("M9");
		mine.ECountryTypeID = obj.GetInt("M10");
		mine.RemainTime = obj.GetInt("M11");
		mine.BonusValue = obj.GetInt("M12");
		return mine;
	}
}
