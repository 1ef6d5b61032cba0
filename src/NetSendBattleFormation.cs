/*
 * Sends battle-formation requests: fetching the formations, placing a hero, and selecting a
 * formation. Ids are sent as doubles under B-prefixed keys.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendBattleFormation : NetSendBase
{

    public NetSendBattleFormation()
    {

    }

    public void CsBattleFormationInfo()
    {
        ISFSObject data = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("BFormation.INFO", data);
    }


    /// <summary>
    /// B1 is the formation id, B2 is the hero id, and B3 is the slot index where that hero is
    /// placed.
    /// </summary>
    public void CsBattleFormationArrange( double ownerbattleformationid, double ownerheroid, int positionindex  )
    {
        ISFSObject data = new SFSObject();
        data.PutDouble("B1", ownerbattleformationid);
        data.PutDouble("B2", ownerheroid);
        data.PutInt("B3", positionindex);
        NetWorkManager.GetInstance.RequestMessage("BFormation.ARRANGE", data);
    }

    public void CsBattleFormationSelect(  double ownerbattleformationid  )
    {
        ISFSObject data = new SFSObject();
        data.PutDouble("B1", ownerbattleformationid);
        NetWorkManager.GetInstance.RequestMessage("BFormation.SELECT", data);
    }


}
