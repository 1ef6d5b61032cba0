/// <summary>
/// Sends conscription requests. CsConsriptionInfo uses the "Conscription.INFO" command, while the
/// buy and free requests go out under "Building.BUY" and "Building.FREE".
/// </summary>
public class NetSendConscription : NetSendBase
{
	public NetSendConscription()
	{
	}
	
	public void CsConsriptionInfo()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Conscription.INFO", sfsObject);
	}
	
	public void CsConsriptionBuy(int soldiercount)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The soldier count is the only value sent, as an int in C1.
		sfsObject.PutInt("C1", soldiercount);
		NetWorkManager.GetInstance.RequestMessage("Building.BUY", sfsObject);
	}
	
	public void CsConsriptionFree()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Building.FREE", sfsObject);
	}
}
