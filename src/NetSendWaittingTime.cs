/*
 * Sends one request, "WaittingTime.INIT", with the owner waiting-time id as a double under "W1".
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendWaittingTime : NetSendBase
{
    public NetSendWaittingTime() { }

    public void CsWaittingTimeInit( double ownerwaittingtimeid )
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("W1", ownerwaittingtimeid);

        NetWorkManager.GetInstance.RequestMessage("WaittingTime.INIT", dataSFSObject);
    }
}
