/*
 * Serializes one chat message into an SFSObject and sends it under the chat command.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendChatting : NetSendBase
{

    public NetSendChatting()
    {

    }


    public void CsSendMsg( VoUdChatMsg msg )
    {
        ISFSObject result = new SFSObject();
        result.PutUtfStringArray("cht01", msg.ChatMsg);
        result.PutInt("cht02", msg.ChatType);
        result.PutUtfString("cht03", msg.SendNick);
        result.PutInt("cht05", msg.IsSystem);
        
        // cht04 changes type with ChatType: an int country id for 2, a double guild id for 3, and
        // a nick string for 4. Any other chat type sends no cht04 at all.
        if( msg.ChatType == 2 )
        {
            result.PutInt("cht04", msg.ECountryTypeID);
        }
        
        if( msg.ChatType == 3 )
        {
            result.PutDouble("cht04", msg.OwnerGuildID);
        }

        if(msg.ChatType == 4)
        {
            result.PutUtfString("cht04", msg.ReceiveNick);
        }

        NetWorkManager.GetInstance.RequestMessage("Chattting.SENDMSG", result);
    }
}
