/// <summary>
/// Sends dispatch requests under "Dispatch." commands. Each method fills a new SFSObject with at
/// most one value, under the key "D1", and passes it to NetWorkManager.GetInstance.RequestMessage.
/// </summary>
public class NetSendDispatch : NetSendBase
{
	public NetSendDispatch()
	{
	}
	
	public void CsDispatchInfo()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Dispatch.INFO", sfsObject);
	}
	
	public void CsDispatchStart(int edispatchdealerid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// D1 carries an int dealer id here. CsDispatchMoveDealer uses the same key for a dealer
		// type id, and CsDispatchItemSell uses it for a double item id.
		sfsObject.PutInt("D1", edispatchdealerid);
		NetWorkManager.GetInstance.RequestMessage("Dispatch.START", sfsObject);
	}
	
	public void CsDispatchInit()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Dispatch.INIT", sfsObject);
	}
	
	public void CsDispatchItemSell(double owneritemid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The owned item id is written with PutDouble, so D1 is a double only in this request.
		sfsObject.PutDouble("D1", owneritemid);
		NetWorkManager.GetInstance.RequestMessage("Dispatch.SELL", sfsObject);
	}
	
	public void CsDispatchMoveDealer(int edealertypeid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("D1", edealertypeid);
		NetWorkManager.GetInstance.RequestMessage("Dispatch.MOVEDEALER", sfsObject);
	}
}
