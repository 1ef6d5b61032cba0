/*
 * Drives the one-second countdowns from FixedUpdate: building waits, the guild donation cooldown,
 * hero training, farms and mines. Each fixed step fetches the current lists from UserDataManager.
 * Steps within a second of the last tick only clear finished waiting times and check the donation
 * timer. The first step after that second decrements every counter and restarts the window.
 * Counters that reach zero send checks through SMSendManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;

public class TimerController : MonoBehaviour
{
	static TimerController _Instance;
	float _timeA;
	
	/// <summary>
	/// Creates a GameObject carrying this component on the first call. Awake runs during
	/// AddComponent, so the tick window starts when the object is created.
	/// </summary>
	public static TimerController GetInstance ()
	{
		if( _Instance == null ) {
			_Instance = new GameObject ("TimerController").AddComponent (typeof(TimerController)) as TimerController;		
		}
		
		return _Instance;
	}
	
	void Awake ()
	{		
		_timeA = Time.time;
	}
	
	void FixedUpdate ()
	{		
		List<VoUdWaittingTime> atlDatas = UserDataManager.GetInstance ().WaittingTime.GetAllWaittingTimeList ();
		List<VoUdHero> atlTrainingHeros = UserDataManager.GetInstance ().Hero.GetAllActiveHeros ();
		List<VoUdFarm> atlMyFarmDatas = UserDataManager.GetInstance ().ResourceProduct.GetFarmList ();
		List<VoUdMine> atlMyMineDatas = UserDataManager.GetInstance ().ResourceProduct.GetMineList ();
		
		// _timeA is reset to the current Time.time rather than advanced by one second. Each tick
		// therefore lands on the first step after more than a second has passed, so a minute gives
		// slightly fewer than sixty decrements.
		if (Time.time - _timeA <= 1.0f) {	
			if (atlDatas != null) {	
				// The loop runs backward so indices stay valid while Remove drops entries that
				// have run out. Removing a finished Build wait also lowers the current develop
				// building count by one.
				for (int i = atlDatas.Count -1; i>=0; i--) {
					VoUdWaittingTime vo = atlDatas [i];
					if (vo.RemainTime <= 0) {
						if (vo.EWaittingTimeTypeID == (int)Enums.WaittingTimeType.Build) {
							int cnt = UserDataManager.GetInstance ().Player.GetCurDevelopBuildingCount ();
							UserDataManager.GetInstance ().Player.UpdateCurDevelopBuildingCount (--cnt);
						}
						atlDatas.Remove (vo);
					}
				}	
				
				int doTime = UserDataManager.GetInstance ().Player.GetDoationRemainTime ();
				if (doTime <= 0) {
					//길드 기부 시간은 PC가 살아 있는 동안에는 서버에 기부 가능여부를 물어보지 않고 PC에서 시간을 계산해서 응답해 줌.
					EventDispatcher.NetworkEventDispatcher.GetInstance ().ResetDonationBtnAction ();
				}
			}
			
		} else {
			
			// The donation cooldown stops at zero and is never decremented below it.
			int donationTime = UserDataManager.GetInstance ().Player.GetDoationRemainTime ();
			if (donationTime > 0) {
				donationTime--;
				UserDataManager.GetInstance ().Player.UpdateDonationRemainTime (donationTime);
			}

			//대기시간
			if (atlDatas != null) {
				for (int i = atlDatas.Count -1; i>=0; i--) {
					if (atlDatas [i].RemainTime > 0)
						atlDatas [i].RemainTime--;
				}
			}
			
			//영웅에 대한 훈련
			if (atlTrainingHeros != null) {
				for (int i = atlTrainingHeros.Count -1; i>=0; i--) {
					if (atlTrainingHeros [i].RemainTime > 0) {
						atlTrainingHeros [i].RemainTime--;
						if (atlTrainingHeros [i].RemainTime == 0) {
							// Only a hero whose counter goes from 1 to 0 on this tick is reported,
							// so a hero already at zero is not requested again.
							InitHeroTrainingState (atlTrainingHeros [i]);
						}
					}
				}
			}
			
			//나의 텃밭에 대한 시간
			if (atlMyFarmDatas != null) {
				for (int i = atlMyFarmDatas.Count -1; i>=0; i--) {//텃밭생산완료시간
					if (atlMyFarmDatas [i].RemainTime >= 0) {
						atlMyFarmDatas [i].RemainTime--;	
						if (atlMyFarmDatas [i].RemainTime == 0) {
							// A farm owned by the current player asks the server to check its
							// production. Any other owner is replaced by the battle NPC named by
							// the player's city ResourceEBattleArmyID, with owner, guild and mark
							// IDs set to -1 and the country set to 0.
							if (atlMyFarmDatas [i].OwnerPlayerID == UserDataManager.GetInstance ().Player.GetPlayerID ()) {
								SMSendManager.GetInstance ().SendResourceProduct.CsFarmCheck (atlMyFarmDatas [i].OwnerFarmID);	
							} else {
								VoGdCity vo = GameDataManager.GetInstance ().GetCity (UserDataManager.GetInstance ().Player.GetECityId ());
								VoGdBattleNPC voNPC = GameDataManager.GetInstance ().GetBattleNpc (vo.ResourceEBattleArmyID);
								atlMyFarmDatas [i].OwnerPlayerID = -1;
								atlMyFarmDatas [i].Name = voNPC.Name;
								atlMyFarmDatas [i].Level = voNPC.NPCLevel;
								atlMyFarmDatas [i].OwnerGuildID = -1;
								atlMyFarmDatas [i].EGuildMarkID = -1;
								atlMyFarmDatas [i].ECountryTypeID = 0;
								atlMyFarmDatas [i].RemainTime = 0;
							}
						}
					}
				}				
			}
			
			//나의 채굴장에 대한 시간
			if (atlMyMineDatas != null) {
				for (int i = atlMyMineDatas.Count -1; i>=0; i--) {//채굴장생산완료시간
					// Handled the same way as farms, but only mines with time left are
					// decremented.
					if (atlMyMineDatas [i].RemainTime > 0) {
						atlMyMineDatas [i].RemainTime--;
						if (atlMyMineDatas [i].RemainTime == 0) {
							if (atlMyMineDatas [i].OwnerPlayerID == UserDataManager.GetInstance ().Player.GetPlayerID ()) {
								SMSendManager.GetInstance ().SendResourceProduct.CsMineCheck (atlMyMineDatas [i].OwnerMineID);
							} else {
								VoGdCity vo = GameDataManager.GetInstance ().GetCity (UserDataManager.GetInstance ().Player.GetECityId ());
								VoGdBattleNPC voNPC = GameDataManager.GetInstance ().GetBattleNpc (vo.ResourceEBattleArmyID);
								atlMyMineDatas [i].OwnerPlayerID = -1;
								atlMyMineDatas [i].Name = voNPC.Name;
								atlMyMineDatas [i].Level = voNPC.NPCLevel;
								atlMyMineDatas [i].OwnerGuildID = -1;
								atlMyMineDatas [i].EGuildMarkID = -1;
								atlMyMineDatas [i].ECountryTypeID = 0;
								atlMyMineDatas [i].RemainTime = 0;
							}
						}
					}
				}
			}
			
			_timeA = Time.time;
		}
		atlMyMineDatas = null;
		atlMyFarmDatas = null;
		atlDatas = null;
		atlTrainingHeros = null;
	}
	
	public void InitHeroTrainingState (VoUdHero obj)
	{
		if (obj == null)
			return;
		
		SMSendManager.GetInstance ().RequestHeroStateCheck (obj.OwnerHeroID);
	}
}
