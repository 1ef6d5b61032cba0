// Stand-in for the game server (game zone): Point.SPoint, the VIP tab (VVipInfoTap, large popup 37): the gold the character has
// bought in all (PlayerState.SumPoint; purchases go through the store, whose stand-in answers unpaid, so it stays as the seed gives it).
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class VipRequests
    {
        // Point.SPoint (no values) -> sumpt p1 the gold bought in all
        internal static void SumPoint(Session s)
        {
            var r = new SFSObject();
            r.PutDouble("p1", ((PlayerState)s.State).SumPoint);
            s.SendExt("sumpt", r);
        }
    }
}
