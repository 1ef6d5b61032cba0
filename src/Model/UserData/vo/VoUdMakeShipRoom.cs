/*
 * A guild ship-making room with its list of workers. SetRoom copies the room's own fields but not
 * Workers or MemberCount. Workers is never created here, so it must be assigned before AddWorker,
 * DeleteWorker or ResetMemberCount, and MemberCount changes only through ResetMemberCount.
 */
using UnityEngine;
using System.Collections.Generic;

using Model.GameData.vo;
using Model.UserData.vo;

namespace Model.UserData.vo {

	public class VoUdMakeShipRoom
	{	
		public double		RoomID;
		public string 		NickName;
		public VoGdShip		ship;
		public int			NormalRate;
		public int			HighRate;
		public double		OwnerGuildID;
		public int 			LimitLevel;
		public List<VoUdMakeShipWorker> Workers;
		public int 			MemberCount;

		public VoUdMakeShipRoom()
		{
		}

		public void SetRoom( VoUdMakeShipRoom rm )
		{
			RoomID			= rm.RoomID;
			NickName		= rm.NickName;
			ship			= rm.ship;
			NormalRate		= rm.NormalRate;
			HighRate		= rm.HighRate;
			OwnerGuildID	= rm.OwnerGuildID;
			LimitLevel		= rm.LimitLevel;
		}

		public void AddWorker( VoUdMakeShipWorker worker )
		{
			Workers.Add( worker );
		}

		public void DeleteWorker( double ownerplayerid )
		{
			// Removes every worker with the given id; walking backwards keeps RemoveAt from
			// skipping the entry after a removed one.
			for(int i=Workers.Count-1; 0<=i; --i)
			{
				if( Workers[i].OwnerPlayerID == ownerplayerid )
				{
					Workers.RemoveAt( i );
				}
			}
		}

		public void ResetMemberCount()
		{
			MemberCount = Workers.Count;
		}
	}

	public class VoUdMakeShipWorker
	{
		public double		OwnerPlayerID;
		public string 		NickName;
		public int 			Level;

		public VoGdShipMakeMode	MakeMode;

		public VoUdMakeShipWorker()
		{
		}
	}
}
