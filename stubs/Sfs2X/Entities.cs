// Stand-in for the SmartFoxServer 2X client API (Sfs2X): users, rooms, variables, match expressions, room manager.
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Match;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public interface User { int Id { get; } string Name { get; } List<UserVariable> GetVariables(); }

    public class SFSUser : User
    {
        public SFSUser(int id, string name) { Id = id; Name = name; }
        public int Id { get; }
        public string Name { get; }
        public List<UserVariable> GetVariables() => new List<UserVariable>(); // the wire carries no user variables
    }

    public interface Room { int Id { get; } string Name { get; } List<User> UserList { get; } RoomVariable GetVariable(string name); }

    public class SFSRoom : Room
    {
        internal readonly List<User> Users = new List<User>();
        internal readonly Dictionary<string, RoomVariable> Vars = new Dictionary<string, RoomVariable>();
        public SFSRoom(int id, string name) { Id = id; Name = name; }
        public int Id { get; }
        public string Name { get; }
        public List<User> UserList => new List<User>(Users);
        public RoomVariable GetVariable(string name) => Vars.TryGetValue(name, out var v) ? v : null;

        // Wire form: {id, n, v?:{name: value}, u?:[{id, n}]} (see Sfs2X.Util.Wire).
        internal static SFSRoom From(ISFSObject o)
        {
            var r = new SFSRoom(o.GetInt("id"), o.GetUtfString("n"));
            r.SetVars(o.GetSFSObject("v"));
            var u = o.GetSFSArray("u");
            for (int i = 0; u != null && i < u.Size(); i++) r.Users.Add(new SFSUser(u.GetSFSObject(i).GetInt("id"), u.GetSFSObject(i).GetUtfString("n")));
            return r;
        }

        internal void SetVars(ISFSObject v)
        {
            if (v is SFSObject o) foreach (var k in o.GetKeys()) Vars[k] = new SFSRoomVariable(k, o.Raw(k));
        }
    }
}

namespace Sfs2X.Entities.Variables
{
    public interface RoomVariable { string Name { get; } object Value { get; } }
    public interface UserVariable { }

    public class SFSRoomVariable : RoomVariable
    {
        public SFSRoomVariable(string name, object val) { Name = name; Value = val; }
        public string Name { get; }
        public object Value { get; }
    }
}

namespace Sfs2X.Entities.Match
{
    public interface IMatcher { string Symbol { get; } }

    public class NumberMatch : IMatcher
    {
        /// <summary>
        /// Only EQUALS exists in this stub, while SmartFoxServer's NumberMatch also offers
        /// not-equal and greater or less comparisons.
        /// </summary>
        public static readonly NumberMatch EQUALS = new NumberMatch("==");
        NumberMatch(string symbol) { Symbol = symbol; }
        public string Symbol { get; }
    }

    /// <summary>
    /// This stub holds a single condition and has no And or Or chaining, unlike SmartFoxServer's
    /// MatchExpression. Its parts are internal here, not public.
    /// </summary>
    public class MatchExpression
    {
        public MatchExpression(string varName, IMatcher condition, object value) { VarName = varName; Condition = condition; Value = value; }
        internal string VarName { get; }
        internal IMatcher Condition { get; }
        internal object Value { get; }
    }
}

namespace Sfs2X.Entities.Managers
{
    public interface IRoomManager { List<Room> GetRoomList(); }

    internal class SFSRoomManager : IRoomManager
    {
        internal readonly List<Room> Rooms = new List<Room>();
        public List<Room> GetRoomList() => new List<Room>(Rooms);
        internal Room Find(int id) => Rooms.Find(r => r.Id == id);
        internal void Put(Room room) { Rooms.RemoveAll(r => r.Id == room.Id); Rooms.Add(room); }
    }
}
