/*
 * Sends building requests: fetching a player's buildings and upgrading one building.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendBuilding : NetSendBase
{

    public NetSendBuilding()
    {

    }

    public void CsBuildingInfo( double ownerplayerid )
    {
        ISFSObject data = new SFSObject();
        // This request uses the key Bu1_a rather than the B1 style that CsBuildingUpgrade uses.
        data.PutDouble("Bu1_a", ownerplayerid);
        NetWorkManager.GetInstance.RequestMessage("Building.INFO", data);
    }


    public void CsBuildingUpgrade( int ebuildingid, double ownerwaittingtimeid )
    {
        ISFSObject data = new SFSObject();
        data.PutInt("B1", ebuildingid);
        // B2 carries the waiting-time id alongside the building id.
        data.PutDouble("B2", ownerwaittingtimeid);
        NetWorkManager.GetInstance.RequestMessage("Building.UPGRADE", data);
    }


}
