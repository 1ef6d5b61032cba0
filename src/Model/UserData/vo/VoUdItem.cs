/*
 * Records for owned items, jar rewards and jewel counts. VoUdItem holds one owned item with four
 * jewel sockets and up to three extra abilities, each slot addressed from 1, with get/set pairs
 * and SetItem to copy another item. VoUdJarItem holds a received flag, a jar table row fetched by
 * index from GameDataManager, and a number. VoUdJewelry keeps jewel counts in an array indexed by
 * jewel id minus one.
 */
using UnityEngine;
using Model.GameData.vo;

namespace Model.UserData.vo
{
	public class VoUdItem
	{
		public double	OwnerItemID;
		public double	OwnerHeroID;
		public int 		EItemID;
		public int		EItemTypeID;
		public int		Level;
		public int		MainStat;
		public int 	SubStat;
		public int 	Count;
		public int 	IsTempItem;
		public int 	RemainTime;
		public int 	EPartType;
		
		/// <summary>
		/// Sockets are addressed 1 to 4 through GetEJewelryID and SetEJewelryID, which subtract
		/// one; VoUdHero.GetMaxSoldierCount skips ids of 0 or below.
		/// </summary>
		public int[]	EJewelryID;
		// Add Set Option.
		public VoGdItemAddAbilityType	ability1;
		public double	AbilityValue1;
		
		public VoGdItemAddAbilityType	ability2;
		public double	AbilityValue2;
		
		public VoGdItemAddAbilityType	ability3;
		public double	AbilityValue3;
		
		public VoUdItem()
		{
			EJewelryID = new int[4];
			
			ability1 = null;
			ability2 = null;
			ability3 = null;
		}
		
		// ---------------------------------------------------------
		public void SetItem( VoUdItem obj )
		{
			// Copies every field through the accessors except EPartType; jewel ids go into this
			// item's own array. The three extra abilities are copied only when
			// Config.Update_SetItem is on, otherwise they keep their current values.
			SetOwnerItemID( obj.GetOwnerItemID() );
			SetOwnerHeroID( obj.GetOwnerHeroID() );
			SetEItemID( obj.GetEItemID() );
			SetEItemTypeID( obj.GetEItemTypeID() );
			SetLevel( obj.GetLevel() );
			SetMainStat( obj.GetMainStat() );
			SetSubStat( obj.GetSubStat() );
			SetCount( obj.GetCount() );
			SetIsTempItem( obj.GetIsTempItem() );
			SetRemainTime( obj.GetRemainTime() );
			SetEJewelryID( 1, obj.GetEJewelryID( 1 ) );
			SetEJewelryID( 2, obj.GetEJewelryID( 2 ) );
			SetEJewelryID( 3, obj.GetEJewelryID( 3 ) );
			SetEJewelryID( 4, obj.GetEJewelryID( 4 ) );
			
			if(Config.Update_SetItem) {
				SetAddAbility( 1, obj.GetAddAbility( 1 ), obj.GetAddAbilityValue( 1 ) );
				SetAddAbility( 2, obj.GetAddAbility( 2 ), obj.GetAddAbilityValue( 2 ) );
				SetAddAbility( 3, obj.GetAddAbility( 3 ), obj.GetAddAbilityValue( 3 ) );
			}
		}
		public double GetOwnerItemID()
		{
			return OwnerItemID;
		}
		
		public void SetOwnerItemID( double val )
		{
			OwnerItemID = val;
		}
		
		public double GetOwnerHeroID()
		{
			return OwnerHeroID;
		}
		
		public void SetOwnerHeroID( double val )
		{
			OwnerHeroID = val;
		}
		
		public int GetEItemID()
		{
			return EItemID;
		}
		
		public void SetEItemID( int val )
		{
			EItemID = val;
		}
		
		public int GetEItemTypeID()
		{
			return EItemTypeID;
		}
		
		public void SetEItemTypeID( int val )
		{
			EItemTypeID = val;
		}
		
		public int GetLevel()
		{
			return Level;
		}
		
		public void SetLevel( int val )
		{
			Level = val;
		}
		
		public int GetMainStat()
		{
			return MainStat;
		}
		
		public void SetMainStat( int val )
		{
			MainStat = val;
		}
		
		public int GetSubStat()
		{
			return SubStat;
		}
		
		public void SetSubStat( int val )
		{
			SubStat = val;
		}
		
		public int GetCount()
		{
			return Count;
		}
		
		public void SetCount( int val )
		{
			Count = val;
		}
		
		public int GetIsTempItem()
		{
			return IsTempItem;
		}
		
		public void SetIsTempItem( int val )
		{
			IsTempItem = val;
		}
		
		public int GetRemainTime()
		{
			return RemainTime;
		}
		
		public void SetRemainTime( int val )
		{
			RemainTime = val;
		}
		
		public int GetEJewelryID( int idx )
		{
			// idx is 1-based: 0 or anything above 4 throws IndexOutOfRangeException.
			return EJewelryID[idx-1];
		}
		
		public void SetEJewelryID( int idx, int val )
		{
			EJewelryID[idx-1] = val;
		}
		
		// ---------------------------------------------------------
		// 추가 속성값 조회.
		public void SetAddAbility( int idx, VoGdItemAddAbilityType eobj, double value )
		{
			// Only slots 1 to 3 exist; any other idx changes nothing.
			switch (idx)
			{
			case 1:
				ability1		= eobj;
				AbilityValue1	= value;
				break;
			case 2:
				ability2		= eobj;
				AbilityValue2	= value;
				break;
			case 3:
				ability3		= eobj;
				AbilityValue3	= value;
				break;
			}
		}
		/// <summary>
		/// Same as the overload above, but it looks up the ability row by id through
		/// GetEItemAbilityTypeData.
		/// </summary>
		public void SetAddAbility( int idx, int id, double value )
		{
			switch (idx)
			{
			case 1:
				ability1		= GameDataManager.GetInstance().GetEItemAbilityTypeData( id );
				AbilityValue1	= value;
				break;
			case 2:
				ability2		= GameDataManager.GetInstance().GetEItemAbilityTypeData( id );
				AbilityValue2	= value;
				break;
			case 3:
				ability3		= GameDataManager.GetInstance().GetEItemAbilityTypeData( id );
				AbilityValue3	= value;
				break;
			}
		}
		public VoGdItemAddAbilityType GetAddAbility( int idx )
		{
			switch (idx)
			{
			case 1:
				return ability1;
			case 2:
				return ability2;
			case 3:
				return ability3;
			}
			
			// Any idx outside 1 to 3 gives null.
			return null;
		}
		public double GetAddAbilityValue( int idx )
		{
			switch (idx)
			{
			case 1:
				return AbilityValue1;
			case 2:
				return AbilityValue2;
			case 3:
				return AbilityValue3;
			}
			
			// Any idx outside 1 to 3 gives -1, while a slot that was never set reads as 0.
			return -1;
		}
	};

	public class VoUdJarItem
	{
		private bool IsReceive;
		private VoGdJarTable eobj;
		private int JarPN;

		/// <summary>
		/// Leaves JarPN at 0 and the table row null, while the one-argument constructor sets JarPN
		/// to 1.
		/// </summary>
		public VoUdJarItem()
		{
		}

		public VoUdJarItem(bool isreceive)
		{
			IsReceive = isreceive;
			eobj = null;
			JarPN = 1;
		}

		public VoUdJarItem(bool isreceive, int idx, int pn )
		{
			IsReceive = isreceive;
			// The jar row is fetched once here; SetJarTable replaces it with a new lookup.
			eobj = GameDataManager.GetInstance().GetEJarTable( idx );
			JarPN = pn;
		}

		public bool GetIsReceive()
		{
			return IsReceive;
		}

		public VoGdJarTable GetJarTable()
		{
			return eobj;
		}

		public int GetJarItemPN()
		{
			return JarPN;
		}

		public void SetIsReveiveState( bool isreceive )
		{
			IsReceive = isreceive;
		}

		public void SetJarTable( int idx )
		{
			eobj = GameDataManager.GetInstance().GetEJarTable( idx );
		}

		public void SetJarPN( int pn )
		{
			JarPN = pn;
		}


	}

	public class VoUdJewelry
	{
		public int[] ListJewelry;
		
		public VoUdJewelry()
		{
		}
		
		public void SetJewelry( int[] ary )
		{
			// Stores the caller's array reference, so changes made through either side are seen by
			// both.
			ListJewelry = ary;
		}

		public void SetJewelryCount( int ejewelryid, int count )
		{
			// Before SetJewelry, setting does nothing and GetJewelryCount returns -1; ejewelryid
			// is 1-based.
			if( ListJewelry == null ) return;
			ListJewelry[ejewelryid-1] = count;
		}

		public int GetJewelryCount( int ejewelryid )
		{
			if( ListJewelry == null ) return -1;
			return ListJewelry[ejewelryid-1];
		}
	};
}
