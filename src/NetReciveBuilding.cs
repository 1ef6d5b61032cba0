/*
 * Applies building messages. ScBuildingInfo sets the daily upgrade count, the free conscription
 * values and every building level. ScBuildingUpgrade applies one upgrade with its coin, point and
 * waiting time, then reacts by building id. Reactions include achievements, tutorial popups and
 * user level for building 1, storage caps for 3, 9 and 13, and trade level for 20. It ends by
 * incrementing the develop count, closing the small popup and raising BLevelUpAction.
 */
using Model.GameData.Vo;
using Model.GameData.vo;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetReciveBuilding : NetReciveBase {
	public void ScBuildingInfo(ISFSObject dt) {
		UserDataManager.GetInstance().Building.SetDayBuildingUpgradeCount(dt.GetInt("B1"));
		
		int freeCount = dt.GetInt("B2");
		UserDataManager.GetInstance().Player.UpdateConscriptionFreeCount(freeCount);		

		int freeRemainTime = dt.GetInt("B3");
		UserDataManager.GetInstance().Player.UpdateConscriptionFreeRemainTime(freeRemainTime);
		
		// Building ids start at 1, so keys run from "Building1" to "BuildingN", where N is
		// GetAllBuildingSize().
		for (int i = 1; i <= GameDataManager.GetInstance().GetAllBuildingSize(); i++) {
			int buildingLevel = dt.GetInt("Building" + i);
			UserDataManager.GetInstance().Building.SetBuildingLevel(i, buildingLevel);
		}
	}

	private void meFeedHandler(string error, object result){
	}
	
	public void ScBuildingUpgrade(ISFSObject dt) 
	{	
		int buildingId = dt.GetInt("B1");
		int level = dt.GetInt("B2");
		UserDataManager.GetInstance ().Building.SetBuildingLevel (buildingId, level);
		int coin = dt.GetInt("B3");

		UserDataManager.GetInstance ().Player.UpdateCoin (coin);
		int dayUpgradeCount = dt.GetInt("B4");
		UserDataManager.GetInstance().Building.SetDayBuildingUpgradeCount(dayUpgradeCount);
		int point = dt.GetInt("B5");
		UserDataManager.GetInstance().Player.UpdatePoint(point);
		double remainTime = dt.GetDouble("B6");
		UserDataManager.GetInstance ().WaittingTime.InitRemainTime (remainTime);
		ISFSObject sit = dt.GetSFSObject("B7");
		SMReceiveManager.GetInstance().AddWaittingTime(sit);
		// The new level is stored before this loop, so the sum already includes it. The
		// achievement fires only when the upgraded building is in this list and the sum equals
		// 1000 exactly, so it triggers on the upgrade that reaches that total and not on later
		// ones.
		int[] resourceBuildings = new int[]
		{2, 5, 7, 8, 12, 14, 15, 17, 19, 22};
		int levelSum = 0;
		bool isResourceBuilding = false;
		for (int i = 0; i < resourceBuildings.Length; i++)
		{
			if (buildingId == resourceBuildings[i])
			{
				isResourceBuilding = true;
			}
			levelSum += UserDataManager.GetInstance().Building.GetBuildingLevel(resourceBuildings[i]);
		}
		if (isResourceBuilding && levelSum == 1000)
		{
			GameDataManager.GetInstance().IncAchievement("ACHIEVEMENT_ID_RESOURCE_BUILDINGS", 0);
		}
		// The main building also updates the user level. Listed levels open a tutorial popup, with
		// level 70 doing so only when Config.Update_Colosseum is set. Levels 10 and 21 also call
		// VMCity methods when the VMCity(Clone) object is found.
		if (buildingId == 1)
		{
			// Equality test, so this fires only on the upgrade that reaches level 140.
			if (UserDataManager.GetInstance ().Building.GetBuildingLevel (1) == 140) {
				GameDataManager.GetInstance ().IncAchievement ("ACHIEVEMENT_ID_MAIN_BUILDING", 0);
			}
			
			UserDataManager.GetInstance().Player.UpdateUserLevel(level);
			if (level == 3)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(700);
			}
			else if (level == 10)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(900);
				GameObject gameObject = GameObject.Find("VMCity(Clone)");
				if (gameObject)
				{
					gameObject.GetComponent<VMCity>().updateFM();
				}
			}
			
			else if (level == 11)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(5000);
			}
			
			else if (level == 15)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(950);
			}

			
			else if (level == 20)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(902);
			} 

			
			else if (level == 21)
			{
				GameObject gameObject = GameObject.Find("VMCity(Clone)");
				if (gameObject)
				{
					gameObject.GetComponent<VMCity>().updateFM();
					gameObject.GetComponent<VMCity>().google_review();
				}
			}

				
			else if (level == 25)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(100);
			}

			
			else if (level == 30)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(904);
			}

			else if (level == 40)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(907);
			}

			else if (level == 50)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(909);
			}

			else if (level == 60)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(910);
			}

			else if (level == 80) {
				UIEventDispatcher.GetInstance ().OpenTutoPopClickAction (911);
			} else if (level == 70) {
				if (Config.Update_Colosseum) {
					UIEventDispatcher.GetInstance ().OpenTutoPopClickAction (920);
				}
			}
			
			else if (level == 110)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(930);
			}
		}
		else if (buildingId == 3)
		{

			// Buildings 3, 9 and 13 look up the save limit for the new level. They raise max coin,
			// max food and max soldier count respectively.
			VoGdSaveLimit saveLimitData = GameDataManager.GetInstance().GetSaveLimitData(level);
			UserDataManager.GetInstance().Player.UpdateMaxCoin(saveLimitData.MaxCoin);
		}

		else if (buildingId == 6)
		{

			// At level 2 with at least 240 coin, the popup opens once if any owned item of type 2
			// is a reinforcement part; the break stops at the first match.
			if (level == 2 && UserDataManager.GetInstance().Player.GetCoin() >= 240)
			{
				foreach (VoUdItem item in UserDataManager.GetInstance().Item.GetItemList())
				{
					if (item.EItemTypeID == 2 && GameDataManager.GetInstance().GetPartItemData(item.EItemID).IsReinforcement == 1)
					{
						UIEventDispatcher.GetInstance().OpenTutoPopClickAction(600);
						break;
					}
				}
			}
		}

		else if (buildingId == 9)
		{

			VoGdSaveLimit saveLimitData2 = GameDataManager.GetInstance().GetSaveLimitData(level);
			UserDataManager.GetInstance().Player.UpdateMaxFood(saveLimitData2.MaxFood);
		}
		
		else if (buildingId == 10)
		{
			
			if (level == 10)
			{
				UIEventDispatcher.GetInstance().OpenTutoPopClickAction(5100);
			}
		}

		else if (buildingId != 11)
		{
			if (buildingId == 13)
			{
				VoGdSaveLimit saveLimitData3 = GameDataManager.GetInstance().GetSaveLimitData(level);
				UserDataManager.GetInstance().Player.UpdateMaxSoldierCount(saveLimitData3.MaxSoldierCount);
			}
			else if (buildingId == 20)
			{
				UserDataManager.GetInstance().Trade.UpgradeBuildingLevel(level);
			}
		}

		// Runs for every building id after its specific step.
		int developCount = UserDataManager.GetInstance().Player.GetCurDevelopBuildingCount();
		developCount++;
		UserDataManager.GetInstance().Player.SetCurDevelopBuildingCount(developCount);
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		EventDispatcher.CityEventDispatcher.GetInstance().BLevelUpAction(buildingId);
	}
}
