/// <summary>
/// Sends event info and reward requests, each carrying one int type under "E1".
/// </summary>
public class NetSendEvent : NetSendBase
{
	public NetSendEvent()
	{
	}

	public void CsEventInfo(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("E1", type);
		NetWorkManager.GetInstance.RequestMessage("Event.INFO", sfsObject);
	}

	public void CsReceiveRequital(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("E1", type);
		NetWorkManager.GetInstance.RequestMessage("Event.REQUITAL", sfsObject);
	}
}
