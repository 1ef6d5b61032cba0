/*
 * Builds area requests and sends them through NetWorkManager under Area.* commands. Each method
 * packs its arguments into a new SFSObject under A-prefixed keys and sends it immediately. The
 * attack, occupation and info requests each carry only the target player's id as a double.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;



using Model.UserData.vo;
using Model.UserData;

public class NetSendArea : NetSendBase
{

    public NetSendArea()
    {

    }

    /// <summary>
    /// A1 is the city id and A2 is the page index for the area list.
    /// </summary>
    public void CsAreaInfo( int ecityid, int pageindex )
    {
        ISFSObject data = SFSObject.NewInstance();
        data.PutInt("A1", ecityid);
        data.PutInt("A2", pageindex);
        NetWorkManager.GetInstance.RequestMessage("Area.LIST", data);
    }

    public void CsAreaAttack( double ownerplayerid )
    {
        ISFSObject data = SFSObject.NewInstance();
        data.PutDouble("A1", ownerplayerid);
        NetWorkManager.GetInstance.RequestMessage("Area.ATTACK", data);
    }

    public void CsAreaOccupation( double ownerplayerid )
    {
        ISFSObject data = SFSObject.NewInstance();
        data.PutDouble("A1", ownerplayerid);
        NetWorkManager.GetInstance.RequestMessage("Area.OCCUPATION", data);
    }

    public void CsAreaPlayerInfo( double ownerplayerid )
    {
        ISFSObject data = SFSObject.NewInstance();
        data.PutDouble("A1", ownerplayerid);
        NetWorkManager.GetInstance.RequestMessage("Area.INFO", data);
    }

}
