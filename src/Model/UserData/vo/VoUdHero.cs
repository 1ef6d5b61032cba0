/*
 * Holds one owned hero's state and works out its derived totals. GetMaxSoldierCount adds up the
 * hero table's base and per-level soldier values, two research levels, every equipped item's
 * jewels, stats, extra abilities and set bonuses, and, behind Config.Update_Colosseum, the
 * colosseum bonuses. GetTotalLeadership, GetTotalBrave and GetTotalIntellect take a base value
 * from UserDataManager.GetHeroStat and add the matching GetOnlyColo* result when that flag is on.
 * The colosseum fields and the five-slot EColosseumItemID array are zeroed by InitStat or set
 * elsewhere, and SetHero leaves them alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;

namespace Model.UserData.vo
{
	public class VoUdHero
	{
		/// <summary>
		/// Key passed to GetOwnerHeroItem to find equipped items and to GetHeroStat for base stats;
		/// EHeroID below keys the static hero table instead.
		/// </summary>
		public double	OwnerHeroID;
		public int 		EHeroID;
		public int 		Level;
		public int 		Exp;
		public int 		SoldierCount;
		public int 		LeaderShip;
		public int 		Brave;
		public int 		Intellect;
		public int		ESoldierTitleID;
		public int 		RebirthCount;
		public int 		ETrainingTypeID;
		public int 		ETrainingTimeID;
		public int 		RemainTime;
		public int 		IsRecruit;
		public int		NewLeaderShip;
		public int		NewBrave;
		public int		NewIntellect;
		public int 		RebirthValue;
		public int 		IsWait;
		public int NormalAttack;
		public int NormalDefence;
		public int SkillAttack;
		public int SkillDefence;
		public int MagicAttack;
		public int MagicDefence;
		public double CounterAttack;
		public double Resist;
		public double Critical;
		public double Evasion;
		public bool WaittingResetStat;

		//Awaking
		public int AAwakeningItem;
		public int BAwakeningItem;
		public int CAwakeningItem;

		//콜로세움 추가 스탯 값들 각영웅들이 가지고 있게...
		public int ColoLeaderShip;
		public int ColoBrave;
		public int ColoIntellect;
		/// <summary>
		/// Counted in per-level steps, not soldiers: GetMaxSoldierCount multiplies it by the hero's
		/// SoldierAddCount, so 3 with a SoldierAddCount of 20 adds 60 soldiers.
		/// </summary>
		public int ColoSoldierCount;

		// Awake 추가 스텟
		public int	ColoNormalAttack;
		public int	ColoNormalDefence;
		public int	ColoSkillAttack;
		public int ColoSkillDefence;
		public int	ColoMagicAttack;
		public int ColoMagicDefence;

		//콜로세움 선택한 장비들..
		public int[] EColosseumItemID;

		public VoUdHero()
		{
			// Five arena item slots; every reader treats an entry above 0 as an equipped arena
			// item and skips the rest, so a new hero starts with none.
			EColosseumItemID = new int[5];
		}
		
		/// <summary>
		/// Copies base, training, combat and awakening fields from obj; IsWait, WaittingResetStat,
		/// all Colo* values and EColosseumItemID keep their current values.
		/// </summary>
		public void SetHero( VoUdHero obj )
		{
			OwnerHeroID = obj.OwnerHeroID;
			EHeroID = obj.EHeroID;
			Level = obj.Level;
			Exp = obj.Exp;
			SoldierCount = obj.SoldierCount;
			LeaderShip = obj.LeaderShip;
			Brave = obj.Brave;
			Intellect = obj.Intellect;
			ESoldierTitleID = obj.ESoldierTitleID;
			RebirthCount = obj.RebirthCount;
			ETrainingTypeID = obj.ETrainingTypeID;
			ETrainingTimeID = obj.ETrainingTimeID;
			RemainTime = obj.RemainTime;
			IsRecruit = obj.IsRecruit;
			NewLeaderShip = obj.NewLeaderShip;
			NewBrave = obj.NewBrave;
			NewIntellect = obj.NewIntellect;
			RebirthValue = obj.RebirthValue;
			
			NormalAttack = obj.NormalAttack;
			NormalDefence = obj.NormalDefence;
			SkillAttack = obj.SkillAttack;
			SkillDefence = obj.SkillDefence;
			MagicAttack = obj.MagicAttack;
			MagicDefence = obj.MagicDefence;
			CounterAttack = obj.CounterAttack;
			Resist = obj.Resist;
			Critical = obj.Critical;
			Evasion = obj.Evasion;

			//Awaking ItemCount
			AAwakeningItem = obj.AAwakeningItem;
			BAwakeningItem = obj.BAwakeningItem;
			CAwakeningItem = obj.CAwakeningItem;
		}	

		/// <summary>
		/// Zeroes only the ten Colo* numbers; EColosseumItemID is kept, so GetOnlyColo* still adds
		/// equipped arena item bonuses after this call.
		/// </summary>
		public void InitStat()
		{
			ColoSoldierCount = 0;
			ColoLeaderShip = 0;
			ColoBrave = 0;
			ColoIntellect = 0;

			ColoNormalAttack = 0;
			ColoNormalDefence = 0;
			ColoSkillAttack = 0;
			ColoSkillDefence = 0;
			ColoMagicAttack = 0;
			ColoMagicDefence = 0;
		}

		
		//병사수 계산
		public int GetMaxSoldierCount(bool isAwake = false)
		{
			int isSum = 0;		
			VoGdHero eobj = GameDataManager.GetInstance().GetHeroData( EHeroID );
			// 병사 수 갱신시 각성 전 영웅 기준으로 산출
			if (isAwake) {				
				// With isAwake the static row is replaced by the one named by AwakeningEHeroID, so
				// the base count and per-level gain come from that row while research, item and
				// colosseum bonuses are computed the same way.
				eobj = GameDataManager.GetInstance().GetHeroData(eobj.AwakeningEHeroID );				
			}

		    // Level 1 gets no per-level soldiers because level is Level minus 1, floored at 0
		    // below; Level 10 with SoldierCount 100 and SoldierAddCount 20 gives 100 + 20 × 9 =
		    // 280 before other bonuses.
		    int level				= Level - 1;     //1레벨에서도 게임내 SoldierAddCount에 따라 더해자게 됨		   
			VoGdResearch InfantryResearchObj        = null;
			VoGdResearch CavalryResearchObj = null;
			int infantryResearchLevel      = UserDataManager.GetInstance().Research.GetResearchLevel( 2 );
			int cavalryResearchLevel     = UserDataManager.GetInstance().Research.GetResearchLevel( 8 );
			if( level <= 0 ) level = 0;
			// The four branches give the same total as adding level × GuildMemberCount for each of
			// research 2 and 8 whose level is above 0; they only avoid fetching a row for research
			// at level 0. Infantry level 3 with GuildMemberCount 10 adds 30.
			if( 0 < infantryResearchLevel && 0 < cavalryResearchLevel )
			{
				InfantryResearchObj = GameDataManager.GetInstance().GetResearchData( 2 );     //2 보병 SoldierCount
				CavalryResearchObj = GameDataManager.GetInstance().GetResearchData( 8 );     //8 기병 SoldierCount
				isSum = eobj.SoldierCount + eobj.SoldierAddCount * level + ( infantryResearchLevel * InfantryResearchObj.GuildMemberCount ) + ( cavalryResearchLevel * CavalryResearchObj.GuildMemberCount );
			}
			else if( 0 < infantryResearchLevel )
			{
				InfantryResearchObj = GameDataManager.GetInstance().GetResearchData( 2 );     //2 보병
				isSum = eobj.SoldierCount + eobj.SoldierAddCount * level + ( infantryResearchLevel * InfantryResearchObj.GuildMemberCount );
			}
			else if( 0 < cavalryResearchLevel )
			{
				CavalryResearchObj = GameDataManager.GetInstance().GetResearchData( 8 );     //8 기병
				isSum = eobj.SoldierCount + eobj.SoldierAddCount * level + ( cavalryResearchLevel * CavalryResearchObj.GuildMemberCount );
			}
			else
			{
				isSum = eobj.SoldierCount + eobj.SoldierAddCount * level;
			}

			
			VoUdItem	heroEqupItem;					
			List<VoUdItem>	listItem = UserDataManager.GetInstance().Item.GetOwnerHeroItem( OwnerHeroID );
			if (listItem != null && listItem.Count > 0)
			{
				// Collects every item-based bonus and is added to isSum once, and only when the
				// hero has at least one equipped item.
				int		val = 0;
				// 세트 아이템 정보.
				int		setItemCount;
				Hashtable m_htSetItemList = new Hashtable();
				VoGdSetItem		setItem = null;

				foreach (VoUdItem vou in listItem) {
					
					// Each socket with an id above 0 whose jewel has stat type 7, the same type
					// passed to GetSumStat below, adds that jewel's StatValue.
					if(Config.Update_Jewelry) {
						for(int i = 0; i < vou.EJewelryID.Length; i++) {
							if(0 < vou.EJewelryID[i] && GameDataManager.GetInstance().GetJewelry(vou.EJewelryID[i]).EItemStatTypeID == 7) {
								val += GameDataManager.GetInstance().GetJewelry(vou.EJewelryID[i]).StatValue;
							}
						}
					}
					
					//영웅 장비렙에 따른 추가 병사수 추가
					VoGdPartsItem gdItem = GameDataManager.GetInstance().GetPartItemData( vou.EItemID );
					val += UserDataManager.GetInstance().GetSumStat(vou, gdItem, 7);
					
					if(Config.Update_SetItem) {
						// An extra ability slot adds its value, truncated to int, only when it is
						// set and its idx is 9.
						if( vou.ability1 != null && vou.ability1.idx == 9 ) val += (int)vou.AbilityValue1;
						if( vou.ability2 != null && vou.ability2.idx == 9 ) val += (int)vou.AbilityValue2;
						if( vou.ability3 != null && vou.ability3.idx == 9 ) val += (int)vou.AbilityValue3;
					}
					
					// 세트 보너스.
					heroEqupItem = vou;
					// Items with no set id, or whose set row is not found, skip only the set
					// count; their stat, jewel and ability bonuses above are already added.
					int nSetItemID = GameDataManager.GetInstance().GetPartItemData(heroEqupItem.EItemID).ESetItemID;
					if( nSetItemID <= 0 )
						continue;
					setItem = GameDataManager.GetInstance().GetESetItemData(nSetItemID);
					if( null == setItem )
						continue;
					
					// Counts equipped pieces per set, keyed by the object GetESetItemData returns;
					// pieces merge into one count only when those keys compare equal in the
					// Hashtable.
					if( m_htSetItemList.ContainsKey(setItem) ) {
						setItemCount = (int)m_htSetItemList[setItem];
						m_htSetItemList[setItem] = setItemCount + 1;
					} else {
						m_htSetItemList.Add(setItem,1);
					}
				}
				IDictionaryEnumerator htEnum = m_htSetItemList.GetEnumerator();
				
				while(htEnum.MoveNext()) {
					DictionaryEntry item = (DictionaryEntry)htEnum.Current;
					setItem = (VoGdSetItem)item.Key;
					setItemCount = (int)item.Value;
					
					// Tiers are cumulative: 5 or 6 pieces check bonuses 5, 3 and 2, 3 or 4 pieces
					// check 3 and 2, 2 pieces checks 2, and 1 or more than 6 add nothing. Each
					// bonus counts only if its ability type is LeaderShip, so 4 pieces with
					// AddValue3 50 and AddValue2 20 both of that type add 70.
					switch( setItemCount )
					{
					case 5: // 5셋
					case 6:
						if( setItem.EItemAddAbilityTypeID5 == (int)Enums.ItemAddAbilityType.LeaderShip  )
							val += (int)setItem.AddValue5;
						
						if( setItem.EItemAddAbilityTypeID3 == (int)Enums.ItemAddAbilityType.LeaderShip  )
							val += (int)setItem.AddValue3;
						
						if( setItem.EItemAddAbilityTypeID2 == (int)Enums.ItemAddAbilityType.LeaderShip )
							val += (int)setItem.AddValue2;
						break;
						
					case 3: // 3셋
					case 4:
						if( setItem.EItemAddAbilityTypeID3 == (int)Enums.ItemAddAbilityType.LeaderShip )
							val += (int)setItem.AddValue3;
						
						if( setItem.EItemAddAbilityTypeID2 == (int)Enums.ItemAddAbilityType.LeaderShip )
							val += (int)setItem.AddValue2;
						break;
						
					case 2: // 2셋
						if( setItem.EItemAddAbilityTypeID2 == (int)Enums.ItemAddAbilityType.LeaderShip )
							val += (int)setItem.AddValue2;
						
						break;
					default:  // 2셋 미만
						break;
					}
				}
				
				
				isSum += val;
			}
			
			//콜로셈...
			if(Config.Update_Colosseum) {
				// Colosseum soldier bonus: ColoSoldierCount scaled by the hero row's
				// SoldierAddCount, plus the SoldierCount of each equipped arena item.
				isSum += (ColoSoldierCount * eobj.SoldierAddCount);
				//콜로세움 추가 스탯
				for(int i = 0; i < EColosseumItemID.Length; i++) {
					if(EColosseumItemID[i]>0) {
						VoGdColosseumItem item = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
						isSum += item.SoldierCount;
					}
				}
			}
			
			return isSum;
		}
		
		/// <summary>
		/// Base leadership from GetHeroStat for this hero, honouring isAwake; colosseum leadership
		/// is added only when Config.Update_Colosseum is on.
		/// </summary>
		public int GetTotalLeadership(bool isAwake = false)
		{
			int val = UserDataManager.GetInstance().GetHeroStat( OwnerHeroID,  (int)Enums.ItemAddAbilityType.LeaderShip, isAwake );
			
			if(Config.Update_Colosseum) {
				val += GetOnlyColoLeadership();
			}
			return val;
		}

		/// <summary>
		/// ColoLeaderShip plus the LeaderShip of each arena item in an occupied slot; unlike the
		/// GetTotal* methods it does not check Config.Update_Colosseum.
		/// </summary>
		public int GetOnlyColoLeadership()
		{
			int val = ColoLeaderShip;
			for(int i = 0; i < EColosseumItemID.Length; i++) {
				if(EColosseumItemID[i]>0) {
					VoGdColosseumItem item = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val += item.LeaderShip;
				}
			}
			return val;
		}
		
		/// <summary>
		/// Same sum as GetOnlyColoLeadership, using ColoIntellect and each arena item's Intellect.
		/// </summary>
		public int GetOnlyColoIntellect()
		{
			int val = ColoIntellect;
			for(int i = 0; i < EColosseumItemID.Length; i++) {
				if(EColosseumItemID[i]>0) {
					VoGdColosseumItem item = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val += item.Intellect;
				}
			}
			return val;
		}
		
		/// <summary>
		/// Same sum as GetOnlyColoLeadership, using ColoBrave and each arena item's Brave.
		/// </summary>
		public int GetOnlyColoBrave()
		{
			int val = ColoBrave;
			for(int i = 0; i < EColosseumItemID.Length; i++) {
				if(EColosseumItemID[i]>0) {
					VoGdColosseumItem item = GameDataManager.GetInstance().ArenaItem(EColosseumItemID[i]);
					val += item.Brave;
				}
			}
			return val;
		}
		
		/// <summary>
		/// Follows GetTotalLeadership with the Brave stat type and GetOnlyColoBrave.
		/// </summary>
		public int GetTotalBrave(bool isAwake = false)
		{
			int val = UserDataManager.GetInstance().GetHeroStat( OwnerHeroID,  (int)Enums.ItemAddAbilityType.Brave , isAwake);
			
			if(Config.Update_Colosseum) {
				val += GetOnlyColoBrave();
			}
			return val;
		}

		/// <summary>
		/// Follows GetTotalLeadership with the Intelligence stat type and GetOnlyColoIntellect.
		/// </summary>
		public int GetTotalIntellect(bool isAwake = false)
		{
			int val = UserDataManager.GetInstance().GetHeroStat( OwnerHeroID,  (int)Enums.ItemAddAbilityType.Intelligence, isAwake );

			if(Config.Update_Colosseum) {
				val += GetOnlyColoIntellect();
			}
			return val;
		}
	};
}
