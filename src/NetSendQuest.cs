/*
 * Builds quest requests for the game server. Each method fills a new SFSObject with at most one
 * integer under key "Q1" and passes it, with a "Quest.*" command name, to
 * NetWorkManager.GetInstance.RequestMessage. Nothing here waits for or reads a reply, and no state
 * is kept between calls, so the methods can be called in any order the server accepts.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendQuest : NetSendBase
{
    public NetSendQuest() { }

    public void CsQuestInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        // None of the "Quest.*" names is in RequestMessage's exempt list, so this call and every
        // other call in this class opens the loading indicator.
        NetWorkManager.GetInstance.RequestMessage("Quest.INFO", dataSFSObject);
    }

    public void CsQuestReceiveRequital(int equestid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("Q1", equestid);

        NetWorkManager.GetInstance.RequestMessage("Quest.REQUITAL", dataSFSObject);
    }

    public void CsDailyQuestInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();
        
        // Sends exactly the same command and empty payload as CsQuestInfo, so the server cannot
        // tell the two requests apart.
        NetWorkManager.GetInstance.RequestMessage("Quest.INFO", dataSFSObject);
    }

    public void CsDailyQuestRequital(int equestid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("Q1", equestid);

        NetWorkManager.GetInstance.RequestMessage("Quest.DREQUITAL", dataSFSObject);
    }

    public void CsSenateQuestInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Quest.INFO", dataSFSObject);
    }

    public void CsSenateQuestAccept(int index)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // The senate index reuses key "Q1", the same key that carries the quest id in
        // CsQuestReceiveRequital.
        dataSFSObject.PutInt("Q1", index);

        NetWorkManager.GetInstance.RequestMessage("Quest.ACCEPT", dataSFSObject);
    }

    public void CsSenateQuestRequital()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Quest.SREQUITAL", dataSFSObject);
    }

    public void CsGiveUpSenateQuest()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Quest.GIVEUP", dataSFSObject);
    }

    public void CsSenateQuestReset()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Quest.RESET", dataSFSObject);
    }

    public void CsSenateQuestClear()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Quest.CLEAR", dataSFSObject);
    }
}
