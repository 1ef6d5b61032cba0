/*
 * Empty base class for the request senders; it holds no state.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;




public class NetSendBase
{

    public NetSendBase()
    {

    }

}
