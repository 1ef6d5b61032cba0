/*
 * Runs a once-per-second countdown over many user-data timers and grants per-minute training
 * experience to heroes. The instance from GetInstance lives on its own GameObject. Start records
 * the time, and FixedUpdate runs its main block only after more than one second has passed since
 * then, then resets the mark. Each counter is read from UserDataManager, reduced by one while
 * positive and written back, so none goes below zero. Hero experience comes from GetPerMinuteExp,
 * and LevelUpCheck sends a state check request when the level computed from Exp no longer matches.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.GameData.vo;
using Model.UserData.vo;

public class HeroExpTimerController : MonoBehaviour
{
	/// <summary>
	/// Single shared instance, created on first use by GetInstance.
	/// </summary>
	private static HeroExpTimerController _Instance;

	/// <summary>
	/// Time.time of the last processed pass; FixedUpdate measures elapsed time from it.
	/// </summary>
	private float _timeA;

	public static HeroExpTimerController GetInstance()
	{
		if(_Instance == null)
		{
			// The first call builds a new GameObject carrying this component, and later calls
			// return the same instance.
			_Instance = new GameObject("HeroExpTimerController").AddComponent( typeof( HeroExpTimerController ) ) as HeroExpTimerController;
		}
		
		return _Instance;
	}

	void Start()
	{
		_timeA = Time.time;
	}

	void FixedUpdate()
	{
		
		List<VoUdHero> trainHeroList = UserDataManager.GetInstance().Hero.GetTrainHero();

		// More than one second must have passed. _timeA is then reset to the current time rather
		// than advanced by exactly one, so each pass removes exactly one unit from every counter
		// however long the real gap was.
		if( Time.time - _timeA > 1 )
		{
			List<VoUdOccupation> occupationList = UserDataManager.GetInstance().Occupation.GetOccupationList();
			// Occupation suspension times are reduced directly on the listed objects, with no
			// write-back call.
			for(int i = 0 ; i < occupationList.Count ; i++)
				if( occupationList[i].SuspensionTime > 0 )
					occupationList[i].SuspensionTime--;

			// 침공보호
			int protectTime = UserDataManager.GetInstance().Player.GetProtectTime();
			if( protectTime > 0 ) 
			{
				protectTime--;
				UserDataManager.GetInstance().Player.UpdateProtectTime(protectTime);
			}
			// 투자시간
			float investmentRemainTime = UserDataManager.GetInstance().Player.GetInvestmentRemainTime();
			if( investmentRemainTime > 0 ) 
			{
				investmentRemainTime--;
				UserDataManager.GetInstance().Player.UpdateInvestmentRemainTime(investmentRemainTime);
			}

			// 함선 파견 남은 시간
			float dispatchRemainTime = UserDataManager.GetInstance().Player.GetDispatchRemainTime();
			if( dispatchRemainTime > 0 ) 
			{
				dispatchRemainTime--;
				UserDataManager.GetInstance().Player.UpdateDispatchRemainTime(dispatchRemainTime);
			}
			
			// 주민이주 남은 시간
			float migTime = UserDataManager.GetInstance().Player.GetMigrationTime();
			if( migTime > 0 ) 
			{
				migTime--;
				UserDataManager.GetInstance().Player.UpdateMigrationTime(migTime);
			}

			// 식민지 약탈 대기시간
			if( UserDataManager.GetInstance().Colony.GetPlayerColony() != null )
			{
				// The player colony has four plunder wait slots, and each is counted down on its
				// own.
				for(int i = 0 ; i < 4; i++)
				{
					if( UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] > 0)
						UserDataManager.GetInstance().Colony.GetPlayerColony().PlunderTime[i] -= 1;
				}
			}

			// 공방 대기 시간
			int waittingTime = UserDataManager.GetInstance().WorkShop.GetWaittingTime();
			if( waittingTime > 0 ) 
			{
				waittingTime--;
				UserDataManager.GetInstance().WorkShop.SetWaittingTime(waittingTime);
			}

			int plundertime = UserDataManager.GetInstance().SummerEvent.GetPlunderTime();
			// For these three event timers, the battle update is sent only on the pass that takes
			// the value from 1 to 0, so it fires once per countdown.
			if( plundertime > 0 ) 
			{
				plundertime--;
				UserDataManager.GetInstance().SummerEvent.SetPlunderTime(plundertime);
				if( plundertime == 0 )
				{
					EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
				}
			}
			int movetime = UserDataManager.GetInstance().SummerEvent.GetMoveTime();
			if( movetime > 0 ) 
			{
				movetime--;
				UserDataManager.GetInstance().SummerEvent.SetMoveTime(movetime);
				if( movetime == 0 )
				{
					EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
				}
			}
			int scantime = UserDataManager.GetInstance().SummerEvent.GetScanTime();
			if( scantime > 0 ) 
			{
				scantime--;
				UserDataManager.GetInstance().SummerEvent.SetScanTime(scantime);
				if( scantime == 0 )
				{
					EventBattleEventDispatcher.GetInstance().OnReceiveEventBattleUpdateAction();
				}
			}
			
			int fish_remaintime = UserDataManager.GetInstance().Harbor.remaintime;
			if( fish_remaintime > 0 ) 
			{
				fish_remaintime--;
				UserDataManager.GetInstance().Harbor.remaintime = fish_remaintime;
			}
			
			int conscript_time = UserDataManager.GetInstance().Player.ConscriptionFreeRemainTime();
			if( conscript_time > 0 ) 
			{
				conscript_time--;
				UserDataManager.GetInstance().Player.UpdateConscriptionFreeRemainTime(conscript_time);
			}
			
			foreach(VoUdHero obj in trainHeroList)
			{
				if( obj.ETrainingTypeID == 0 )
					continue; // 자동
				
				// Experience is granted only when RemainTime modulo 60 equals 1, for example 121
				// or 61. That gives one grant per 60-second span. RemainTime itself is not changed
				// here.
				if( obj.RemainTime % 60 != 1)
					continue;
				
				int levelUpExp = GetPerMinuteExp(obj);
				obj.Exp += levelUpExp;
				LevelUpCheck(obj);
			}
			_timeA = Time.time;
		}
	}

	/// <summary>
	/// Works out the level from the hero's current Exp. If it differs from the stored Level, a
	/// state check is requested for the owning hero, and Level is left as it is.
	/// </summary>
	public void LevelUpCheck(VoUdHero obj)
	{
		int _level = GameDataManager.GetInstance().GetCurrentLevel(obj.Exp);
		if( obj.Level != _level )
			SMSendManager.GetInstance().RequestHeroStateCheck(obj.OwnerHeroID);
	}

	/// <summary>
	/// 즉시 처리의 경우 경험치를 구한다.
	/// </summary>
	/// <returns>The fast EXP.</returns>
	public int GetFastExp(VoUdHero obj)
	{
		if( obj == null )
			return 0;
		
		// Three building levels are each looked up in the training-exp table. The first row is
		// read without a null check, while the second and third rows add to the total only when
		// they exist.
		int trainingHallLevel = UserDataManager.GetInstance().Building.GetBuildingLevel(4);
		int trainingHallLevel2 = UserDataManager.GetInstance().Building.GetBuildingLevel(24);
		int trainingHallLevel3 = UserDataManager.GetInstance().Building.GetBuildingLevel(25);
		
		int addExp = 0;
		int addExp2 = 0;
		int addExp3 = 0;
		
		VoGdTrainingExp expObj = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel);
		addExp = expObj.AddExp;
		
		VoGdTrainingExp expObj2 = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel2);
		if( expObj2 != null )
		{
			addExp2 = expObj2.AddExp2;	
		}
		
		VoGdTrainingExp expObj3 = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel3);
		if( expObj3 != null )
		{
			addExp3 = expObj3.AddExp3;
		}
		
		return addExp + addExp2 + addExp3;
	}

	/// <summary>
	/// 1분당 경험치를 구한다.
	/// </summary>
	/// <returns>The per minute EXP.</returns>
	public int GetPerMinuteExp(VoUdHero obj)
	{
		if( obj == null )
			return 0;
		
		// Uses the same three lookups as GetFastExp but reads the Default fields.
		int trainingHallLevel = UserDataManager.GetInstance().Building.GetBuildingLevel(4);
		int trainingHallLevel2 = UserDataManager.GetInstance().Building.GetBuildingLevel(24);
		int trainingHallLevel3 = UserDataManager.GetInstance().Building.GetBuildingLevel(25);
		
		int defaultExp = 0;
		int defaultExp2 = 0;
		int defaultExp3 = 0;
		
		VoGdTrainingExp expObj = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel);
		defaultExp = expObj.DefaultExp;
		
		VoGdTrainingExp expObj2 = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel2);
		if( expObj2 != null )
		{
			defaultExp2 = expObj2.DefaultExp2;
		}
		
		VoGdTrainingExp expObj3 = GameDataManager.GetInstance().GetTrainingExp(trainingHallLevel3);
		if( expObj3 != null )
		{
			defaultExp3 = expObj3.DefaultExp3;
		}
		
		int trainType = obj.ETrainingTypeID;
		// Training type 0 uses type 1's rate.
		if( trainType == 0 )
			trainType = 1;
		
		VoGdTrainingType vo = GameDataManager.GetInstance().GetTrainingTypeData(trainType);
		
		if( vo == null )
			return 0;
		// The summed defaults are scaled by IncreaseRate, divided by 60 and truncated. For
		// example, 100+50+30 = 180 at a rate of 2 gives 360/60 = 6 per minute.
		return (int)((defaultExp + defaultExp2 + defaultExp3) * vo.IncreaseRate / 60f);
	}

	/// <summary>
	/// 1분에 경험치 양을 계산하여 지정레벨을 구하는 함수.
	/// </summary>
	/// <returns>The level training end.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="minute">Minute.</param>
	public int GetLevelTrainingEnd(VoUdHero obj, int minute)
	{
		int levelUpExp = GetPerMinuteExp(obj);
		// Projects Exp forward in a straight line. Exp 1000 at 6 per minute for 30 minutes gives
		// 1180, which is then converted to a level.
		int exp =  obj.Exp + (levelUpExp * minute);
		return GameDataManager.GetInstance().GetCurrentLevel(exp);
	}

	public int GetLevelAddExp(VoUdHero obj, int count)
	{
		// Instant completion adds the fast amount once per count. Exp 1000 with 200 fast exp and a
		// count of 3 gives the level for 1600.
		int fastExp = GetFastExp(obj);
		
		return GameDataManager.GetInstance().GetCurrentLevel(obj.Exp + (fastExp * count));
	}
}
