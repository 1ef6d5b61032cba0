/*
 * Sends trade requests to the server through NetWorkManager.RequestMessage. The sender offers a
 * trade to a player by id and can cancel it. The receiver accepts or refuses it by the trade-state
 * id, and a forced trade takes no argument.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendTrade : NetSendBase
{
    public NetSendTrade() { }

    public void CsTradeInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Trade.INFO", dataSFSObject);
    }

    public void CsTradeSend( double ownerplayerid )
    {
        ISFSObject dataSFSObject = new SFSObject();
        // Ids are sent as doubles under "T1", which are exact only for whole numbers up to 2^53.
        dataSFSObject.PutDouble("T1", ownerplayerid);    //대상 플레이어 ownerid

        NetWorkManager.GetInstance.RequestMessage("Trade.SEND", dataSFSObject);
    }

    public void CsTradeSendCancel()
    {
        ISFSObject dataSFSObject = new SFSObject();

        // No id is sent, so the request names no particular trade.
        NetWorkManager.GetInstance.RequestMessage("Trade.SCANCEL", dataSFSObject);
    }

    public void CsTradeReceiveAccept(double ownertradestateid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("T1", ownertradestateid);    //교역상태 ownerid

        NetWorkManager.GetInstance.RequestMessage("Trade.RACCEPT", dataSFSObject);
    }

    public void CsTradeReceiveRefuse(double ownertradestateid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("T1", ownertradestateid);    //교역상태 ownerid

        NetWorkManager.GetInstance.RequestMessage("Trade.RREFUSE", dataSFSObject);
    }

    public void CsTradeForceTrade()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Trade.FORCETRADE", dataSFSObject);
    }
}
