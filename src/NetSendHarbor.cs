/// <summary>
/// Sends harbor requests, such as info, conquest, join, exit, buffs, start, open and remaining
/// time, under "Harbor." commands. Each method builds its body with new SFSObject() and passes it
/// to NetWorkManager.GetInstance.RequestMessage. Any argument is a single int under "H1". Methods
/// with no argument send an empty body, so the command name is the only thing that tells them
/// apart. The class has no fields, so no state is kept between calls.
/// </summary>
public class NetSendHarbor : NetSendBase
{
	public NetSendHarbor()
	{
	}

	public void CsHarborInfo(int eharborid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// The harbor id goes under H1. CsHarborConquest sends the same layout under a different
		// command.
		sfsObject.PutInt("H1", eharborid);
		NetWorkManager.GetInstance.RequestMessage("Harbor.INFO", sfsObject);
	}
	
	public void CsHarborTransport()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// Sends no harbor id, unlike the info and conquest requests.
		NetWorkManager.GetInstance.RequestMessage("Harbor.TRANSPORT", sfsObject);
	}
	
	public void CsHarborConquest(int eharborid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutInt("H1", eharborid);
		NetWorkManager.GetInstance.RequestMessage("Harbor.CONQUEST", sfsObject);
	}
	
	public void CsHarborGiveUp()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// Sends an empty body, like join, exit and remain-time; none of them names a harbor.
		NetWorkManager.GetInstance.RequestMessage("Harbor.GIVEUP", sfsObject);
	}

	public void CsHarborJoin()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("Harbor.JOIN", sfsObject);
	}
	
	public void CsHarborExit()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		NetWorkManager.GetInstance.RequestMessage("Harbor.EXIT", sfsObject);
	}

	public void CsHarborBuff(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// H1 holds a type value here rather than a harbor id. The buff, start and open requests
		// share this layout.
		sfsObject.PutInt("H1", type);
		NetWorkManager.GetInstance.RequestMessage("Harbor.BUFF", sfsObject);
	}
	
	public void CsHarborStart(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutInt("H1", type);
		// Has the same single-int body as the buff and open requests; only the command name
		// differs.
		NetWorkManager.GetInstance.RequestMessage("Harbor.START", sfsObject);
	}
	
	public void CsHarborOpen(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutInt("H1", type);
		NetWorkManager.GetInstance.RequestMessage("Harbor.OPEN", sfsObject);
	}
	
	public void CsHarborRemainTime()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// Sends only the command name, with no harbor id or type.
		NetWorkManager.GetInstance.RequestMessage("Harbor.REMAINTIME", sfsObject);
	}
}
