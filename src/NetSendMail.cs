/*
 * Builds mail requests. Each method writes its arguments into a new SFSObject under keys M1 to M4
 * and sends it with a "Mail." command name through NetWorkManager.GetInstance.RequestMessage. Mail
 * ids travel as doubles, page indexes and type ids as ints, and text as UTF strings.
 */
using Sfs2X.Entities.Data;

public class NetSendMail : NetSendBase
{
    public NetSendMail()
    {
    }

    /// <summary>
    /// The page index goes under M1 and the mail type under M2; CsSendMailList sends only the page
    /// index.
    /// </summary>
    public void CsReceiveMailList(int pageindex, int typeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("M1", pageindex);
        sfsObject.PutInt ("M2", typeid);

        NetWorkManager.GetInstance.RequestMessage ("Mail.RECEIVELIST", sfsObject);
    }

    public void CsSendMailList(int pageindex)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("M1", pageindex);

        NetWorkManager.GetInstance.RequestMessage ("Mail.SENDLIST", sfsObject);
    }

    public void CsDeleteReceiveMail(double mailid, int mailtypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("M1", mailid);
        sfsObject.PutInt ("M2", mailtypeid);

        NetWorkManager.GetInstance.RequestMessage ("Mail.DELETE", sfsObject);
    }

    public void CsMailRead(double ownermailid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("M1", ownermailid);

        NetWorkManager.GetInstance.RequestMessage ("Mail.READ", sfsObject);
    }

    /// <summary>
    /// Nickname, title and contents go under M1 to M3 via PutUtfString, and the bool under M4 is
    /// sent on every call.
    /// </summary>
    public void CsMailSend(string nickname, string title, string contents, bool sendguildmember)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString ("M1", nickname);
        sfsObject.PutUtfString ("M2", title);
        sfsObject.PutUtfString ("M3", contents);
        sfsObject.PutBool ("M4", sendguildmember);

        NetWorkManager.GetInstance.RequestMessage ("Mail.SEND", sfsObject);
    }

    public void CsMailBattleReplay(double ownermailreplayid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("M1", ownermailreplayid);

        NetWorkManager.GetInstance.RequestMessage ("Mail.REPLAY", sfsObject);
    }
}
