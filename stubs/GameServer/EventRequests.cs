// Stand-in for the game server (game zone): Event.INFO / Event.REQUITAL, the event tab (VEventTap, large popup 26). Two events run,
// A (E1 0, the first eeventa row) and B (E1 1, the first eeventb row), each until the server day's end; a character's points in
// them are PlayerState.EventPoints (the real server counts them from play; here the seed gives them). The standings rank the
// characters with points; the reward, once per event, is the coins of the character's rank in eeventrequitalpn, earned with the
// event's points (eeventa RequitalPN, eeventb RequitalNeedPN).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class EventRequests
    {
        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            int type = p.GetInt("E1");
            if (type != 0 && type != 1) return;
            var ev = zone.Rows(type == 0 ? "eeventa" : "eeventb").First();
            var ranked = zone.States.Where(x => x.EventPoints[type] > 0).OrderByDescending(x => x.EventPoints[type]).ThenBy(x => x.OwnerPlayerID).ToList();
            int rank = ranked.IndexOf(st) + 1;   // 0: not ranked
            var r = new SFSObject();
            if (cmd == "Event.INFO") // {i E1 type} -> E1 type, E2 the event's row, E3 seconds left, E4 the standings, E5 reward taken, E6 points
            {
                var standings = new SFSArray();
                foreach (var x in ranked)
                {
                    var o = new SFSObject();
                    o.PutUtfString("EP1", x.NickName); o.PutInt("EP2", standings.Size() + 1); o.PutInt("EP3", x.EventPoints[type]); o.PutDouble("EP4", x.OwnerPlayerID);
                    standings.AddSFSObject(o);
                }
                long now = PlayerState.Now();
                r.PutInt("E1", type); r.PutInt("E2", ev.Int("idx")); r.PutInt("E3", (int)((86_400_000 - now % 86_400_000) / 1000));
                r.PutSFSArray("E4", standings); r.PutBool("E5", st.EventReceived[type]); r.PutInt("E6", st.EventPoints[type]);
                s.SendExt("EVENT_INFO", r);
                return;
            }
            // Event.REQUITAL {i E1 type} -> E1 coins after, E2 coins won, E3 type, E4 items added, E5-E7 their types, ids, counts
            if (st.EventReceived[type] || rank == 0 || st.EventPoints[type] < ev.Int(type == 0 ? "RequitalPN" : "RequitalNeedPN"))
            {
                s.SendError("ERROR_EVENT_REQUITAL");
                return;
            }
            int coins = zone.Row("eeventrequitalpn", "idx", rank)?.Int("Value") ?? 0;
            st.EventReceived[type] = true;
            r.PutInt("E1", st.Coin += coins); r.PutInt("E2", coins); r.PutInt("E3", type);
            r.PutSFSArray("E4", new SFSArray()); r.PutIntArray("E5", new int[0]); r.PutIntArray("E6", new int[0]); r.PutIntArray("E7", new int[0]);
            s.SendExt("EVENT_REQUITAL", r);
        }
    }
}
