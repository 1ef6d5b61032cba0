/*
 * Sends tax requests to the server under "Player." command names: an info query, normal and forced
 * collection, and a choice for a tax event.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendTax : NetSendBase
{
    public NetSendTax() { }

    public void CsTaxInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Player.TAXINFO", dataSFSObject);
    }

    public void CsTaxReceive()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Player.TAXRECEIVE", dataSFSObject);
    }

    public void CsForcedTaxReceive()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Player.TAXFORCEDRECEIVE", dataSFSObject);
    }

    public void CsChoiceEvent(int choicenumber)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // The choice number is sent as an int under "T1" with no range check here, so the server
        // does any validation.
        dataSFSObject.PutInt("T1", choicenumber);

        NetWorkManager.GetInstance.RequestMessage("Player.CHOICETAXEVENT", dataSFSObject);
    }
}
