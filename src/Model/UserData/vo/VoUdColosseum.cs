/*
 * Colosseum data: heroes with base, item and total stats plus five item slots, held items,
 * formations with five hero slots, the player's colosseum record and replay entries. Item stat
 * totals are not stored but summed on each call by looking up every filled slot in game data
 * through GameDataManager. Formation, player and replay objects refresh by copying fields from
 * another instance of the same type.
 */
using System;
using System.Collections.Generic;
using Model.GameData.vo;

namespace Model.UserData.vo
{
	public class VoUdColosseumHero
	{
		public double OwnerColosseumHeroID; 
		public int EHeroID;					// 장군NPC아이디
		public int BaseLeaderShip;			// 기본
		public int BaseBrave;				// 기본
		public int BaseIntellect;			// 기본

		public int TmpLeaderShip;			// Item에 있는거 수치
		public int TmpBrave;				// Item에 있는거 수치
		public int TmpIntellect;			// Item에 있는거 수치

		public int LeaderShip;				// Total
		public int Brave;					// Total
		public int Intellect;				// Total
		public int SoldierCount;			// 병사
		public int NormalAttack;			// 일반공격 
		public int NormalDefence;			// 방어력
		public int SkillAttack;				// 기술공격(Active)
		public int SkillDefence;			// 마법방어(Pasive)
		public int MagicAttack;				// 마법공격
		public int MagicDefence;			// 마법방어력

		/// <summary>
		/// Item slots; an id of 0 or below counts as empty and is skipped by every GetTotal method.
		/// </summary>
		public int[] EColosseumItemID;  // 콜로 세움 아이템
		
		/// <summary>
		/// Allocates five item slots, all 0 and therefore empty.
		/// </summary>
		public VoUdColosseumHero()
		{
			EColosseumItemID = new int[5];
		}
		
		/// <summary>
		/// Resets the total and combat stats to zero; the Base and Tmp stats and the item slots are
		/// left as they are.
		/// </summary>
		public void InitStat()
		{
			SoldierCount = 0;
			LeaderShip = 0;				// 통솔력
			Brave = 0;					// 무력
			Intellect = 0;				// 지력
			NormalAttack = 0;
			NormalDefence = 0;
			SkillAttack = 0;
			SkillDefence = 0;
			MagicAttack = 0;
			MagicDefence = 0;
		}
		
		/// <summary>
		/// Adds SoldierCount from the game data of each filled slot. Example: slots {3, 0, 7, 0, 0}
		/// give the soldier count of item 3 plus that of item 7; all-empty slots give 0.
		/// </summary>
		public int GetTotalSoldierCount()
		{
			int val = 0;
			for (int i = 0; i < EColosseumItemID.Length; i++)
			{
				if (0 < EColosseumItemID[i])
				{
					VoGdColosseumItem voitem = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val = val + voitem.SoldierCount;
				}
			}
			
			return val;
		}
		
		
		/// <summary>
		/// Same slot walk as GetTotalSoldierCount, summing each item's LeaderShip.
		/// </summary>
		public int GetTotalLeaderShip()
		{
			int val = 0;
			for (int i = 0; i < EColosseumItemID.Length; i++)
			{
				if (0 < EColosseumItemID[i])
				{
					VoGdColosseumItem voitem = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val = val + voitem.LeaderShip;
				}
			}
			
			return val;
		}
		
		/// <summary>
		/// Same slot walk, summing each item's Brave.
		/// </summary>
		public int GetTotalBrave()
		{
			int val = 0;
			for (int i = 0; i < EColosseumItemID.Length; i++)
			{
				if (0 < EColosseumItemID[i])
				{
					VoGdColosseumItem voitem = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val = val + voitem.Brave;
				}
			}
			return val;
		}
		
		/// <summary>
		/// Same slot walk, summing each item's Intellect.
		/// </summary>
		public int GetTotalIntellect()
		{
			int val = 0;
			for (int i = 0; i < EColosseumItemID.Length; i++)
			{
				if (0 < EColosseumItemID[i])
				{
					VoGdColosseumItem voitem = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val = val + voitem.Intellect;
				}
			}
			
			return val;
		}
	}
	
	public class VoUdColosseumItem
	{
		public double OwnerColosseumItemID;
		public int EColosseumItemID;
		public int Count;				// 현재 갯수. 보유하고 있는 갯수
		
		public VoUdColosseumItem()
		{
		}
	}
	
	public class VoUdColosseumBattleFormation
	{
		public int EBattleFormationID;				// 진형 0 ~ 5  
		public int IsSelected;						// Bool
		public List<double> ListHero;

		/// <summary>
		/// Starts with five hero slots, all 0, so the indexers below can address 0 to 4 at once.
		/// </summary>
		public VoUdColosseumBattleFormation()
		{
			ListHero = new List<double>();
			for (int i = 0; i < 5; i++)
			{
				ListHero.Add(0);
			}
		}

		/// <summary>
		/// Has no range check, unlike GetOwnerHeroID; idx outside 0 to 4 throws
		/// ArgumentOutOfRangeException from the list.
		/// </summary>
		public void SetOwnerHeroID(int idx, double id)
		{
			ListHero[idx] = id;
		}

		/// <summary>
		/// Returns -1 instead of throwing when idx is negative or past the end.
		/// </summary>
		public double GetOwnerHeroID(int idx)
		{
			if (idx < 0 || ListHero.Count <= idx)
			{
				return -1;
			}

			return ListHero[idx];
		}
		
		/// <summary>
		/// Copies IsSelected and the first five hero ids; EBattleFormationID keeps its own value,
		/// and obj.ListHero needs at least five entries.
		/// </summary>
		public void SetBattleFormation(VoUdColosseumBattleFormation obj)
		{
			IsSelected = obj.IsSelected;

			for (int i = 0; i < 5; i++)
			{
				ListHero[i] = obj.ListHero[i];
			}
		}
		
	}
	
	
	public class VoUdColosseumPlayer
	{
		public double OwnerPlayerID;
		public string NickName;			// Name
		public int RankingPoint;
		public int StatPoint;
		public int BattleCountOfDay;
		public int MaxBattleCount;
		public int EHeroID;
		public int RemainBattleTime;	// _remainTime / 1000f + 60;
		public int Ranking;
		public bool ReceiveRequital;
		public int RandomCount;
		public int TodayPullCount;

		public VoUdColosseumPlayer()
		{
		}
		
		/// <summary>
		/// Copies every field from obj, so this instance keeps no value of its own afterwards.
		/// </summary>
		public void SetPlayerColosseum(VoUdColosseumPlayer obj)
		{
			OwnerPlayerID = obj.OwnerPlayerID;
			NickName = obj.NickName;
			RankingPoint = obj.RankingPoint;
			StatPoint = obj.StatPoint;
			BattleCountOfDay = obj.BattleCountOfDay;
			MaxBattleCount = obj.MaxBattleCount;
			EHeroID = obj.EHeroID;
			RemainBattleTime = obj.RemainBattleTime;
			Ranking = obj.Ranking;
			ReceiveRequital = obj.ReceiveRequital;
			RandomCount = obj.RandomCount;
			TodayPullCount = obj.TodayPullCount;
		}
	}
	
	public class VoUdColosseumReplay
	{
		public double OwnerColosseumReplayID;
		public double StartTime;
		public string AttackNickName;
		public double AttackPlayerID;
		public string DefenceNickName;
		public double DefencePlayerID;
		public int Ranking;
		public int IsWin;	// 1:true 0:false
		
		public VoUdColosseumReplay()
		{
		}
		
		/// <summary>
		/// Copies every replay field from obj.
		/// </summary>
		public void SetReplay(VoUdColosseumReplay obj)
		{
			OwnerColosseumReplayID = obj.OwnerColosseumReplayID;
			StartTime = obj.StartTime;
			AttackNickName = obj.AttackNickName;
			AttackPlayerID = obj.AttackPlayerID;
			DefenceNickName = obj.DefenceNickName;
			DefencePlayerID = obj.DefencePlayerID;
			Ranking = obj.Ranking;
			IsWin = obj.IsWin;
		}
		
	}
	
}
