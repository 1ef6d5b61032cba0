/*
 * Declares a NetReciveBase subclass that has only an empty constructor and handles no messages.
 */
using Util;

using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;
using EventDispatcher;

public class NetReciveTraining : NetReciveBase
{
    public NetReciveTraining()
    {

    }

}
