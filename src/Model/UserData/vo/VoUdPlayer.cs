/*
 * Player profile as plain public fields for resources, counters, location, season, hostility,
 * guild, tutorial, login rewards and jar state. Only the constructor has logic: it fills the
 * login-reward flags and creates the jar and message containers.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.vo
{
	public class VoUdPlayer
	{
		public double 	OwnerPlayerID;
		public string 	NickName;
		public string 	Msg;
		/// <summary>
		/// Stack order: the last message pushed is the first read.
		/// </summary>
		public Stack<string> TimeEventMsg;
		
		public int 		EPlayerTitleID;
		public int 		EVIPID;
		public int 		VIPPoint;
		public int 		FBSyncType;
		
		public int 		Exploit;
		public int 		Fame;
		public int 		OldFame;
		public int 		Point;
		public int 		MilitaryCommand;
		public int 		MaxDevelopBuildingCount;
		public int 		CurDevelopBuildingCount;
		public int 		MaxHeroTrainingCount;
		public int 		CurHeroTrainingCount;
		public int 		MaxRecruitHeroCount;
		
		public int 		ECountryTypeID;
		public int 		ECityID;
		public int 		PageIndex;
		public int 		EObjectPositionID;
		
		public int 		Level;
		
		public int 		Coin;
		public int 		MaxCoin;
		public int 		Food;
		public int 		MaxFood;
		public int 		SoldierCount;
		public int 		MaxSoldierCount;
		
		public int		CityLoyalty;
		
		public int 		EBattleCityID;		// 이벤트로 인한 변수
		public int 		DayBattleCount; 	// 금일 전투하기 카운트
		public double 	SelectedOwnerBattleFormationID;
		
		public int 		ESeasonID;
		public int		ETempSeasonID;
		public int 		HostilityValue1;
		public int 		EHostilityID1;
		public int 		HostilityValue2;
		public int 		EHostilityID2;
		public int 		HostilityValue3;
		public int 		EHostilityID3;
		public int 		ProtectTime;
		public float 	MirgationTime;
		
		public double 	OwnerGuildID;
		
		public int 		TutorialIndex;
		
		public int 		TreasureBox;
		
		public int 		Offering;
		public int		HighOffering;
		
		public int 		ExpBook;
		
		public int 		FreeResetHeroStat;
		
		public int		TreasureBoxBuyCount;
		
		public char[] 	GameBuff;

		public int		PushOption;
		
		public int		DayForceBattleCount;
		
		public int		MCBuyCount;
		
		public double 	SumPoint;

		public int	LoginDay;
		public bool[]	ListLoginReceiveRequital;
		
		public int 		TutorialChar;
		
		public int		LastCBattleID;

		public string[]	noticeAry;

		public int	AAwakeningItem;
		public int	BAwakeningItem;
		public int	CAwakeningItem;

		public int		ItemResetCount;
		public int FreeJarCount;
		public int JarCountOfBuy;
		public int JarCountOfInit;
		public bool[] JarOpenState;
		public List<VoUdJarItem> ListJarItems;


		public VoUdPlayer()
		{
			// Fourteen login-reward flags, all starting true.
			ListLoginReceiveRequital = new bool[14];
			for(int i=0; i<ListLoginReceiveRequital.Length; ++i)
			{
				ListLoginReceiveRequital[i] = true;
			}

			// Twenty jar flags start false and the jar list and message stack start empty;
			// GameBuff and noticeAry stay null until assigned.
			JarOpenState = new bool[20];
			ListJarItems = new List<VoUdJarItem> ();

			TimeEventMsg = new Stack<string> ();
		}

	}
}
