/*
 * Sends the summer-event commands to the server, covering joining and leaving, moving, plundering,
 * skills, buffs and scans. Each call builds its own SFSObject and passes it to
 * NetWorkManager.RequestMessage, so no state is kept here and any rule about call order belongs to
 * the server.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendSummerEvent : NetSendBase
{
    public NetSendSummerEvent() { }

    public void CsSEventJoin()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("SEvent.JOIN", dataSFSObject);
    }

    public void CsSEventExit()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("SEvent.EXIT", dataSFSObject);
    }

    public void CsSEventMove(int ecityid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // Key "S1" carries a different value for each command: a city id here, a skill type in
        // CsSEventSkill, a buff type in CsSEventBuff and a type id in CsSEventBuySkill. The
        // command name tells the server how to read it.
        dataSFSObject.PutInt("S1", ecityid);

        NetWorkManager.GetInstance.RequestMessage("SEvent.MOVE", dataSFSObject);
    }

    public void CsSEventPlunder()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("SEvent.PLUNDER", dataSFSObject);
    }

    public void CsSEventSkill(int skilltype, int ecityid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("S1", skilltype);
        // For skills the city id goes under "S2", after the skill type.
        dataSFSObject.PutInt("S2", ecityid);

        NetWorkManager.GetInstance.RequestMessage("SEvent.SKILL", dataSFSObject);
    }

    public void CsSEventBuff(int type)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("S1", type);
        
        NetWorkManager.GetInstance.RequestMessage("SEvent.BUFF", dataSFSObject);
    }

    public void CsSEventScan()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("SEvent.SCAN", dataSFSObject);
    }

    public void CsSEventBuySkill(int typeid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("S1", typeid);

        NetWorkManager.GetInstance.RequestMessage("SEvent.BUYSKILL", dataSFSObject);
    }
}
