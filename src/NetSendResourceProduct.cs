/*
 * Sends farm and mine requests to the server through NetWorkManager.RequestMessage, building a new
 * SFSObject for each call. The farm and mine groups mirror each other: a paged list for a city,
 * then occupy, give up, check and info calls that each take a single owner id. Farm payloads use
 * keys that start with "F" and mine payloads keys that start with "M". The command name, not the
 * key, tells the server which group is meant.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendResourceProduct : NetSendBase
{
    public NetSendResourceProduct() { }

    public void CsFarmList(int cityindex, int pageindex)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("F1", cityindex);
        // Both values are sent as ints, with F1 for the city and F2 for the page, so listing page
        // 2 of city 5 sends F1=5 and F2=2.
        dataSFSObject.PutInt("F2", pageindex);

        NetWorkManager.GetInstance.RequestMessage("Farm.LIST", dataSFSObject);
    }

    public void CsFarmOccupation(double ownerfarmid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // The owner id is sent as a double, which holds whole numbers exactly only up to 2^53. The
        // same limit applies to every owner id in this class.
        dataSFSObject.PutDouble("F1", ownerfarmid);

        NetWorkManager.GetInstance.RequestMessage("Farm.OCCUPATION", dataSFSObject);
    }

    public void CsFarmGiveUp(double ownerfarmid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("F1", ownerfarmid);

        NetWorkManager.GetInstance.RequestMessage("Farm.GIVEUP", dataSFSObject);
    }

    public void CsFarmCheck(double ownerfarmid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("F1", ownerfarmid);

        NetWorkManager.GetInstance.RequestMessage("Farm.CHECK", dataSFSObject);
    }

    public void CsFarmInfo(double ownerfarmid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("F1", ownerfarmid);

        NetWorkManager.GetInstance.RequestMessage("Farm.INFO", dataSFSObject);
    }

    public void CsMineList(int cityindex, int pageindex)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("M1", cityindex);
        // Same layout as the farm list, with M1 for the city and M2 for the page.
        dataSFSObject.PutInt("M2", pageindex);

        NetWorkManager.GetInstance.RequestMessage("Mine.LIST", dataSFSObject);
    }

    public void CsMineOccupation(double ownermineid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("M1", ownermineid);

        NetWorkManager.GetInstance.RequestMessage("Mine.OCCUPATION", dataSFSObject);
    }

    public void CsMineGiveUp(double ownermineid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("M1", ownermineid);

        NetWorkManager.GetInstance.RequestMessage("Mine.GIVEUP", dataSFSObject);
    }

    public void CsMineCheck(double ownermineid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("M1", ownermineid);

        NetWorkManager.GetInstance.RequestMessage("Mine.CHECK", dataSFSObject);
    }

    public void CsMineInfo(double ownermineid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("M1", ownermineid);

        NetWorkManager.GetInstance.RequestMessage("Mine.INFO", dataSFSObject);
    }
}
