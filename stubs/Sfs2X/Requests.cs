// Stand-in for the SmartFoxServer 2X client API (Sfs2X): requests, each built as its wire message (see Sfs2X.Util.Wire).
using System.Collections.Generic;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Match;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Requests
{
    public interface IRequest { }

    public abstract class BaseRequest : IRequest
    {
        internal readonly SFSObject Msg = new SFSObject();
        internal BaseRequest(string kind) { Msg.PutUtfString("r", kind); }
    }

    public class LoginRequest : BaseRequest
    {
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters) : base("login")
        {
            Msg.PutUtfString("u", userName); Msg.PutUtfString("pw", password); Msg.PutUtfString("z", zoneName);
            Msg.PutSFSObject("p", parameters ?? new SFSObject());
        }
    }

    public class ExtensionRequest : BaseRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters) : this(extCmd, parameters, null) { }
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room) : base("ext")
        {
            Msg.PutUtfString("c", extCmd); Msg.PutSFSObject("p", parameters ?? new SFSObject());
            if (room != null) Msg.PutInt("rm", room.Id);
        }
    }

    public class JoinRoomRequest : BaseRequest
    {
        // id: a room name, a room id or a Room.
        public JoinRoomRequest(object id) : base("join")
        {
            if (id is string n) Msg.PutUtfString("n", n);
            else Msg.PutInt("id", id is Room r ? r.Id : (int)id);
        }
    }

    public class LeaveRoomRequest : BaseRequest
    {
        public LeaveRoomRequest(Room theRoom) : base("leave") { Msg.PutInt("id", theRoom.Id); }
    }

    public class FindRoomsRequest : BaseRequest
    {
        /// <summary>
        /// This takes only the expression and no group or result limit, which SmartFoxServer's
        /// FindRoomsRequest also accepts.
        /// </summary>
        public FindRoomsRequest(MatchExpression expr) : base("find")
        {
            Msg.PutUtfString("v", expr.VarName); Msg.PutUtfString("m", expr.Condition.Symbol); Msg.Put("x", expr.Value);
        }
    }

    public class SetRoomVariablesRequest : BaseRequest
    {
        public SetRoomVariablesRequest(List<RoomVariable> roomVariables, Room room) : base("setVars")
        {
            if (room != null) Msg.PutInt("id", room.Id);
            var v = new SFSObject();
            foreach (var rv in roomVariables) v.Put(rv.Name, rv.Value);
            Msg.PutSFSObject("v", v);
        }
    }
}
