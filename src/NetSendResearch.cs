/*
 * Sends research requests to the server through NetWorkManager.RequestMessage: an empty
 * "Research.INFO" query, or "Research.UPGRADE" with the research id as an int under "R1".
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendResearch : NetSendBase
{
    public NetSendResearch() { }

    public void CsResearchInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Research.INFO", dataSFSObject);
    }

    public void CsResearchUpgrade(int eresearchid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("R1", eresearchid);

        NetWorkManager.GetInstance.RequestMessage("Research.UPGRADE", dataSFSObject);
    }
}
