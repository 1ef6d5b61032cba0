// Stand-in for the game server (game zone): the Event.* requests: the event tab (EventRequests.cs) and the jar event (NetSendPlayer.CsJarInfo/CsJarOpen/CsInitJarTable,
// VTreasureTab): a board of 20 jars over 20 prizes (ejartable rows: 1 coins, 2 food); each jar opened wins the first prize not yet
// won, free while the day's free opens last (FreeJarCount), else for gold; a new board costs coins.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class EventGroup : IRequestGroup
    {
        readonly GameZone zone;
        readonly Dictionary<PlayerState, Jars> jars = new Dictionary<PlayerState, Jars>();   // each character's board
        internal EventGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Event";

        // The board: the prizes (ejartable ids, in turn from the table), which jars are open and which prizes are won (bit k: number
        // k + 1), opens bought and boards bought today.
        sealed class Jars { public int[] Prizes = new int[20]; public int Open, Won, Bought, Boards; }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            switch (cmd)
            {
                case "Event.JARINFO": case "Event.JAROPEN": case "Event.JARINIT": Jar(s, cmd, p); break;
                case "Event.INFO": case "Event.REQUITAL": EventRequests.Handle(zone, s, cmd, p); break;   // the event tab (EventRequests.cs)
            }
        }

        void Jar(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var table = zone.Rows("ejartable");
            if (!jars.TryGetValue(st, out var j)) jars[st] = j = NewBoard(table);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Event.JARINFO": // -> the board (Board)
                    Board(r, st, j, table);
                    s.SendExt("EVENT_JARINFO", r);
                    break;
                case "Event.JAROPEN": // {i J1 jar 1-20, b J2 paid} -> J1 free left, J2 bought, J4 open bits, J5 won bits, J8 gold, J9 the prize {R1 coins / R2 food}
                    int jar = p.GetInt("J1") - 1, prize = Enumerable.Range(0, 20).FirstOrDefault(k => (j.Won & 1 << k) == 0, -1);
                    if (jar < 0 || jar >= 20 || (j.Open & 1 << jar) != 0 || prize < 0) return;
                    if (p.GetBool("J2")) st.Point -= zone.Row("espendtable", "idx", ++j.Bought)?.Int("OpenJarPrice") ?? 0;
                    else if (st.FreeJarCount > 0) st.FreeJarCount--;
                    else return;
                    j.Open |= 1 << jar; j.Won |= 1 << prize;
                    var row = table.First(t => t.Int("idx") == j.Prizes[prize]);
                    var reward = new SFSObject();
                    if (row.Int("TypeID") == 1) reward.PutInt("R1", st.Coin += row.Int("ReceiveValue"));
                    else reward.PutInt("R2", st.Food += row.Int("ReceiveValue"));
                    r.PutInt("J1", st.FreeJarCount); r.PutInt("J2", j.Bought); r.PutInt("J4", j.Open); r.PutInt("J5", j.Won);
                    r.PutInt("J8", st.Point); r.PutSFSObject("J9", reward);
                    s.SendExt("EVENT_JAROPEN", r);
                    break;
                case "Event.JARINIT": // a new board for espendtable InitJarCoin coins (row: boards today + 1) -> the board, J8 coins
                    st.Coin -= zone.Row("espendtable", "idx", j.Boards + 1)?.Int("InitJarCoin") ?? 0;
                    var fresh = NewBoard(table);
                    fresh.Bought = j.Bought; fresh.Boards = j.Boards + 1;
                    jars[st] = fresh;
                    Board(r, st, fresh, table);
                    r.PutInt("J8", st.Coin);
                    s.SendExt("EVENT_JARINIT", r);
                    break;
            }
        }

        static Jars NewBoard(List<DataRow> table)
        {
            var j = new Jars();
            for (int k = 0; k < 20; k++) j.Prizes[k] = table.Count == 0 ? 0 : table[k % table.Count].Int("idx");
            return j;
        }

        // J1 free opens left, J2 opens bought, J3 boards bought, J4 open bits, J5 won bits, J6 the prizes' ejartable ids, J7 their amounts.
        static void Board(SFSObject r, PlayerState st, Jars j, List<DataRow> table)
        {
            r.PutInt("J1", st.FreeJarCount); r.PutInt("J2", j.Bought); r.PutInt("J3", j.Boards); r.PutInt("J4", j.Open); r.PutInt("J5", j.Won);
            r.PutIntArray("J6", j.Prizes);
            r.PutIntArray("J7", j.Prizes.Select(id => table.FirstOrDefault(t => t.Int("idx") == id)?.Int("ReceiveValue") ?? 0).ToArray());
        }
    }
}
