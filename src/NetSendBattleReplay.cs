/*
 * Requests the replay list for an army id, or a single replay by replay id and army id, under
 * Replay.* commands.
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

public class NetSendBattleReplay : NetSendBase
{

    public NetSendBattleReplay()
    {

    }

    public void CsBattleReplayList( int ebattlearmyid )
    {
        ISFSObject data = new SFSObject();
        data.PutInt("R1", ebattlearmyid);
        NetWorkManager.GetInstance.RequestMessage("Replay.LIST", data);
    }


    /// <summary>
    /// Here R1 is the replay id and R2 is the army id, whereas in CsBattleReplayList R1 carries the
    /// army id.
    /// </summary>
    public void CsBattleReplayInfo( double ownerbattlereplayid, int ebattlearmyid )
    {
        ISFSObject data = new SFSObject();
        data.PutDouble("R1", ownerbattlereplayid);
        data.PutInt("R2", ebattlearmyid);
        NetWorkManager.GetInstance.RequestMessage("Replay.INFO", data);
    }

}
