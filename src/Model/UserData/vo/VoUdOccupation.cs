/*
 * A player's occupied territory with one lord and a list of lieges. SetOccupation and
 * SetOccupationInfo apply an update only when the incoming OwnerPlayerID matches this one, and
 * take the incoming lord object and liege list by reference. The Add and Delete methods then
 * change the lord and liege list in place.
 */
using System.Collections.Generic;

namespace Model.UserData.vo
{
	public class VoUdOccupation
	{
		public double 	OwnerPlayerID;
		public string 	NickName;
		public int 		Level;
		public string 	Message;
		public int 		EGuildMarkID;
		public int 		ECountryTypeID;
		public int 		SuspensionTime;
		public int 		EHostilityID;
		public int 		PageIndex;
		public int 		EObjectPositionID;
		public double 	ProtectPlayerID;

		public VoUdOccupationPlayer _lordPlayer;
		public List<VoUdOccupationPlayer> _listLiegePlayer;
		
		
		public VoUdOccupation()
		{
			_lordPlayer = null;
			_listLiegePlayer = new List<VoUdOccupationPlayer>();
		}
		
		// ---------------------------------------------------------
		public void SetOccupation( VoUdOccupation obj )
		{
			 // Updates for another player are ignored; NickName and ProtectPlayerID are never
			 // copied.
			 if( OwnerPlayerID != obj.OwnerPlayerID ) return;

			Level = obj.Level;
			Message = obj.Message;
			EGuildMarkID = obj.EGuildMarkID;
			ECountryTypeID = obj.ECountryTypeID;
			SuspensionTime = obj.SuspensionTime;
			EHostilityID = obj.EHostilityID;
			PageIndex = obj.PageIndex;
			EObjectPositionID = obj.EObjectPositionID;
			if( obj._lordPlayer != null )
			{
				_lordPlayer = obj._lordPlayer;
			}
			else
			{
				_lordPlayer = null;
			}
			// The list is shared with obj, so a later AddLiegePlayer or DeleteLiege on either
			// object affects both.
			_listLiegePlayer = obj._listLiegePlayer;
		}

		public void SetOccupationInfo( VoUdOccupation obj )
		{
			if( OwnerPlayerID != obj.OwnerPlayerID ) return;
			
			if( obj._lordPlayer != null )
			{
				_lordPlayer = obj._lordPlayer;
			}
			else
			{
				_lordPlayer = null;
			}
			_listLiegePlayer = obj._listLiegePlayer;
		}

		// 영주 추가
		public void AddLordPlayer( VoUdOccupationPlayer obj )
		{
			_lordPlayer = obj;
		}

		// 부하 추가
		public void AddLiegePlayer( VoUdOccupationPlayer obj )
		{
			_listLiegePlayer.Add( obj );
		}
		// 부하 삭제
		public void DeleteLiege( double ownerplayerid )
		{
			// Removes only the first match found from the end of the list, then stops.
			if( _listLiegePlayer.Count == 0 ) return;
			else
			{
				for(int i=_listLiegePlayer.Count-1; 0<=i; --i)
				{
					if( _listLiegePlayer[i].OwnerPlayerID == ownerplayerid )
					{
						_listLiegePlayer.RemoveAt( i );
						return;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the liege.
		/// </summary>
		public void DeleteLiege()
		{//for leave The Guild!!
			// Removes every liege whatever its id; the list object itself is kept.
			for(int i=_listLiegePlayer.Count-1; 0<=i; --i)
			{
				_listLiegePlayer.RemoveAt( i );
			}
			_listLiegePlayer.Clear();
			
		}

		// 영주 삭제
		public void DeleteLord( double ownerplayerid )
		{
			// Clears the lord only when its id matches; with no lord nothing happens.
			if (_lordPlayer == null) return;
			if(_lordPlayer.OwnerPlayerID == ownerplayerid)
			{
				_lordPlayer = null;
			}
		}

		public void DeleteLord()
		{
			_lordPlayer = null;
		}

		public void SetProtectPlayerID( double ownerplayerid )
		{
			ProtectPlayerID = ownerplayerid;

		}

		public double GetProtectPlayerID()
		{
			return ProtectPlayerID;
		}
	}

	public class VoUdOccupationPlayer
	{
		public double 	OwnerPlayerID;
		public string 	NickName;
		public int 		Level;
		public int 		EPlayerTitleID;
		public string 	GuildName;
		public int 		ECityID;		// 해당 식읍의 도시 id 갱신하지 않음
		public int 		Coin;			// 해당 식읍의 COIN
		public double 	LastReceiveTime;// 해당 식읍의 COLLECT 시간
		
		public VoUdOccupationPlayer()
		{
		}
	}
}
