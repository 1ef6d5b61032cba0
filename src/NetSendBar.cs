/*
 * Sends the bar info, refresh and talking requests through NetWorkManager. Each one carries an
 * empty SFSObject, so only the command name tells them apart.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendBar : NetSendBase
{

    public NetSendBar()
    {

    }
    
    public void CsBarInfo()
    {
        ISFSObject data = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("Bar.INFO", data);
    }

    public void CsRefreshBar()
    {
        ISFSObject data = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("Bar.REFRESH", data);
    }
    
    public void CsTalkingBar()
    {
        ISFSObject data = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("Bar.TALKING", data);
    }

}
