/// <summary>
/// Builds one request for each colony or colony-shop action and hands it to
/// NetWorkManager.GetInstance.RequestMessage under a fixed command name, such as "Colony.ATTACK" or
/// "ColonyShop.BUY". Every method creates a new empty SFSObject, puts its arguments under
/// positional keys "C1", "C2" and "C3" in parameter order, and sends it in one call. The class has
/// no fields, so calls share no state and nothing here forces an order between them.
/// </summary>
public class NetSendColony : NetSendBase 
{
	public NetSendColony()
	{
	}
	
	public void CsColonyInfo()
	{
		// The only method in this class that logs its own name to the Unity console before
		// sending.
		UnityEngine.Debug.Log("CsColonyInfo");
		// The body stays empty, so the command name is all this request carries.
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("ColonyCity.INFO", sfsObject);
	}
	
	/// <summary>
	/// The city id goes in C1 and the page index in C2. The same key names mean different values in
	/// each command, so the key order has to stay matched to the parameter order.
	/// </summary>
	public void CsColonyList(int ecolonycityid, int pageindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecolonycityid);
		sfsObject.PutInt("C2", pageindex);
		NetWorkManager.GetInstance.RequestMessage("ColonyCity.LIST", sfsObject);
	}
	
	public void CsMoveColonyCity(int ecolonycityid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecolonycityid);
		NetWorkManager.GetInstance.RequestMessage("Colony.MOVE", sfsObject);
	}
	
	public void CsPlunderColonyCity(int ecolonycityid, int eplundertypeid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecolonycityid);
		sfsObject.PutInt("C2", eplundertypeid);
		NetWorkManager.GetInstance.RequestMessage("Colony.PLUNDER", sfsObject);
	}
	
	public void CsScanColonyCity(int ecolonycityid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecolonycityid);
		NetWorkManager.GetInstance.RequestMessage("Colony.SCAN", sfsObject);
	}
	
	public void CsColonyAttack(double ownerplayercolonyid, int ecolonycityid, int pageIdx)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		// The owner id is stored with PutDouble, so C1 holds a double here but an int in most
		// other commands of this class; C2 and C3 remain ints.
		sfsObject.PutDouble("C1", ownerplayercolonyid);
		sfsObject.PutInt("C2", ecolonycityid);
		sfsObject.PutInt("C3", pageIdx);
		NetWorkManager.GetInstance.RequestMessage("Colony.ATTACK", sfsObject);
	}
	
	/// <summary>
	/// Uses the same three-key layout as CsColonyAttack: a double owner id in C1, the explosive id
	/// in C2 and the page in C3.
	/// </summary>
	public void CsColonyExplosiveAttack(double ownerplayercolonyid, int eexplosiceid, int colonyPage)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutDouble("C1", ownerplayercolonyid);
		sfsObject.PutInt("C2", eexplosiceid);
		sfsObject.PutInt("C3", colonyPage);
		NetWorkManager.GetInstance.RequestMessage("Colony.EXPLOSIVE", sfsObject);
	}
	
	public void CsBuyColonyItem(int ecolonyitemid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecolonyitemid);
		NetWorkManager.GetInstance.RequestMessage("Colony.BUYITEM", sfsObject);
	}
	
	/// <summary>
	/// Sends an empty body under "Colony.INITMOVETIME"; any state it acts on is not passed from the
	/// client.
	/// </summary>
	public void CsInitMoveWaitTime()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colony.INITMOVETIME", sfsObject);
	}
	
	public void CsColonyRanking(int ecountrytypeid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", ecountrytypeid);
		NetWorkManager.GetInstance.RequestMessage("Colony.RANKING", sfsObject);
	}
	
	/// <summary>
	/// Sends only the command name, so the request does not say which ranking reward it is for.
	/// </summary>
	public void CsReceiveRankingRequital()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colony.RANKINGREQUITAL", sfsObject);
	}
	
	/// <summary>
	/// Only the page index is sent, under C1, to the "ColonyShop" command group rather than
	/// "Colony".
	/// </summary>
	public void CsMadalShopItemList(int pageindex)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", pageindex);
		NetWorkManager.GetInstance.RequestMessage("ColonyShop.LIST", sfsObject);
	}
	
	public void CsBuyMadalShopItem(int emedalshopitemid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		sfsObject.PutInt("C1", emedalshopitemid);
		NetWorkManager.GetInstance.RequestMessage("ColonyShop.BUY", sfsObject);
	}
	
	/// <summary>
	/// Sends an empty "Colony.EXIT" request; nothing on this object is reset locally.
	/// </summary>
	public void CsColonyExit()
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = Sfs2X.Entities.Data.SFSObject.NewInstance();
		NetWorkManager.GetInstance.RequestMessage("Colony.EXIT", sfsObject);
	}
}
