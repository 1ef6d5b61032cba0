/// <summary>
/// Sends confederation battle lobby and game-room commands, such as joining, leaving, creating,
/// kicking and starting, under the "CBattle." prefix. Each method builds its payload with new
/// SFSObject() and passes it to NetWorkManager.GetInstance.RequestMessage. Requests that carry one
/// value put it under "Cb1". CsMakeGameRoom is the exception and puts its four values under "C1" to
/// "C4".
/// </summary>
public class NetSendConfederaionBattle : NetSendBase
{
	public NetSendConfederaionBattle()
	{
	}

	/// <summary>
	/// The battle city id goes under Cb1, not C1, and is sent as an int.
	/// </summary>
	public void CsCBattleCount(int ebattlecityid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutInt("Cb1", ebattlecityid);
		NetWorkManager.GetInstance.RequestMessage("CBattle.COUNT", sfsObject);
	}
	
	public void CsJoinLobby()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("CBattle.LOBBYJOIN", sfsObject);
	}
	
	public void CsExitLobby()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("CBattle.LOBBYEXIT", sfsObject);
	}
	
	public void CsMakeGameRoom(int ebattlecityid, int limitlevel, int croomoptionid, bool autostart)
	{
		// Logs the city id to the Unity console before the request is built.
		UnityEngine.Debug.Log("EBattleCityID: " + ebattlecityid);
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutInt("C1", ebattlecityid);
		sfsObject.PutInt("C2", limitlevel);
		sfsObject.PutInt("C3", croomoptionid);
		// autostart is the only boolean sent anywhere in these classes; it is written with PutBool
		// under C4.
		sfsObject.PutBool("C4", autostart);
		NetWorkManager.GetInstance.RequestMessage("CBattle.MAKEGAMEROOM", sfsObject);
	}
	
	public void CsJoinGameRoom(double croomid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// The room id is a double under Cb1; CsLeaveGameRoom uses the same layout.
		sfsObject.PutDouble("Cb1", croomid);
		NetWorkManager.GetInstance.RequestMessage("CBattle.JOINGAMEROOM", sfsObject);
	}
	
	public void CsLeaveGameRoom(double croomid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutDouble("Cb1", croomid);
		NetWorkManager.GetInstance.RequestMessage("CBattle.LEAVEGAMEROOM", sfsObject);
	}
	
	/// <summary>
	/// Sends no room id, unlike join and leave, so the command name alone identifies the request.
	/// </summary>
	public void CsBreakUpGameRoom()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("CBattle.BREAKUP", sfsObject);
	}
	
	public void CsKickUser(double ownerplayerid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// The player to remove is given as a double id under Cb1.
		sfsObject.PutDouble("Cb1", ownerplayerid);
		NetWorkManager.GetInstance.RequestMessage("CBattle.KICK", sfsObject);
	}
	
	public void CsGameStart()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("CBattle.START", sfsObject);
	}
	
	public void CsInviteNPC()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("CBattle.INVITENPC", sfsObject);
	}
}
