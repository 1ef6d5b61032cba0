/// <summary>
/// Sends Facebook account requests, such as register, leave and add friends, each with values under
/// "F1" and "F2" in a new SFSObject.
/// </summary>
public class NetSendFaceBook : NetSendBase
{
	public NetSendFaceBook()
	{
	}
	
	public void CsRegisterFaceBook(double facebookid, string facebookname)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		sfsObject.PutDouble("F1", facebookid);
		// The display name is written with PutUtfString next to the double id in F1.
		sfsObject.PutUtfString("F2", facebookname);
		NetWorkManager.GetInstance.RequestMessage("FaceBook.REGISTER", sfsObject);
	}
	
	public void CsLeaveFaceBook(int type)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// F1 holds an int type here, while in the other two requests it holds doubles.
		sfsObject.PutInt("F1", type);
		NetWorkManager.GetInstance.RequestMessage("FaceBook.LEAVE", sfsObject);
	}
	
	public void CsAddFriend(double[] facebookid)
	{
		Sfs2X.Entities.Data.ISFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		// Every id in the array goes out together in one request under F1, so a single call covers
		// any number of friends.
		sfsObject.PutDoubleArray("F1", facebookid);
		NetWorkManager.GetInstance.RequestMessage("FaceBook.FRIEND", sfsObject);
	}
}
