/*
 * A player's colony state: identity, resources, purchase counts, explosives, plunder turns and
 * per-country scan end times. SetPlayerColony copies all of it from another instance and
 * SetSimpleColonyPlayer copies only the five identity fields.
 */
using UnityEngine;

using Model.GameData.vo;
using Model.UserData.vo;

namespace Model.UserData.vo
{
	public class VoUdPlayerColony
	{
		public double 	OwnerPlayerColonyID;
		public string 	Name;
		public int 		Level;
		public int 		ECountryTypeID;
		public int 		EColonyCityID;
		public int 		ColonyPoint;
		public int 		Medal;
		public int 		Bugle;
		public int 		Cart;
		public int 		Defence;
		public int 		MoveRemainTime;
		public int 		Ranking;

		public int 		BuyBugle;
		public int 		BuyDefence;
		public int 		BuyCart;
		public int 		BuyExplosive;
		public int[] 	Explosive;		// 6시간 - 30발, 12시간 - 70발, 24시간 - 160발
		public int[]	PlunderCount;	// 각 턴의 탈취 횟수
		public float[] 	PlunderTime;	// 각 턴의 탈취 대기 시간
		public int[]	ScanEndTime;	// 각국의 스캔만료시간 in minutes
		
		public VoUdPlayerColony()
		{
			// Array sizes are fixed here; SetPlayerColony copies by these lengths, so the source's
			// arrays must be at least as long.
			Explosive = new int[3];
			PlunderCount = new int[4];
			PlunderTime = new float[4];
			ScanEndTime = new int[13];// no EcountryTypeId==0
		}
		
		public void SetPlayerColony( VoUdPlayerColony obj )
		{
			// ScanEndTime is swapped for a fresh 13-slot array before copying, so code holding the
			// old array sees no update, while Explosive, PlunderCount and PlunderTime are
			// overwritten in place.
			ScanEndTime = new int[13];
			OwnerPlayerColonyID = obj.OwnerPlayerColonyID;
			Name = obj.Name;
			Level = obj.Level;
			ECountryTypeID = obj.ECountryTypeID;
			EColonyCityID = obj.EColonyCityID;
			ColonyPoint = obj.ColonyPoint;
			Medal = obj.Medal;
			Bugle = obj.Bugle;
			Cart = obj.Cart;
			Defence = obj.Defence;
			MoveRemainTime = obj.MoveRemainTime;
			Ranking = obj.Ranking;
			// 폭탄 구입횟수 체크
			BuyBugle = obj.BuyBugle;
			BuyDefence = obj.BuyDefence;
			BuyCart = obj.BuyCart;
			BuyExplosive = obj.BuyExplosive;

			for( int i = 0; i < Explosive.Length; ++i )
			{
				Explosive[i] = obj.Explosive[i];
			}
			for( int i = 0; i < PlunderCount.Length; ++i )
			{
				PlunderCount[i] = obj.PlunderCount[i];
				PlunderTime[i] = obj.PlunderTime[i];
			}

			// 스캔 정보 갱신.
			for(int i=0; i<ScanEndTime.Length; ++i)
				ScanEndTime[i] = obj.ScanEndTime[i];
		}

		public void SetSimpleColonyPlayer( VoUdPlayerColony obj )
		{
			OwnerPlayerColonyID = obj.OwnerPlayerColonyID;
			Name = obj.Name;
			Level = obj.Level;
			ECountryTypeID = obj.ECountryTypeID;
			EColonyCityID = obj.EColonyCityID;
		}
    }
}
