/*
 * Sends single-battle requests to the server through NetWorkManager.RequestMessage: area info for
 * a battle city, and start or count requests for a battle army.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendSingleBattle : NetSendBase
{
    public NetSendSingleBattle() { }

    public void CsBattleAreaInfo(int ebattlecityid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // This command uses key "Ba01", unlike the "S" keys of the other two calls.
        dataSFSObject.PutInt("Ba01", ebattlecityid);

        NetWorkManager.GetInstance.RequestMessage("SBattle.AREAINFO", dataSFSObject);
    }

    public void CsBattleStart(int ebattlearmyid, bool forceattack)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("S1", ebattlearmyid);
        // The force flag is sent as a bool next to the army id.
        dataSFSObject.PutBool("S2", forceattack);

        NetWorkManager.GetInstance.RequestMessage("SBattle.START", dataSFSObject);
    }

    public void CsBattleCount(int ebattlearmyid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("S1", ebattlearmyid);

        NetWorkManager.GetInstance.RequestMessage("SBattle.COUNT", dataSFSObject);
    }
}
