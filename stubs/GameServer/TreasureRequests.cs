// Stand-in for the game server (game zone): the treasure chest requests of the Player group (NetSendPlayer, VTaskBoxTap), which
// PlayerGroup hands here: chests bought for gold, a chest opened.
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class TreasureRequests
    {
        internal static void Handle(GameZone zone, Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Player.BUYTBOX": // {i P1 chests}: treasureboxconfig row 1's bundle of that size for its price -> P1 chests, P2 bought today, P3 gold
                    var cfg = zone.Row("treasureboxconfig", "idx", 1);
                    int n = p.GetInt("P1");
                    st.Point -= n == cfg.Int("TreasureBoxCount1") ? cfg.Int("TreasureBoxPrice1") : cfg.Int("TreasureBoxPrice2");
                    st.TreasureBox += n; st.TreasureBoxBuyCount += n;
                    r.PutInt("P1", st.TreasureBox); r.PutInt("P2", st.TreasureBoxBuyCount); r.PutInt("P3", st.Point);
                    s.SendExt("PLAYER_BUYTBOX", r);
                    break;
                case "Player.OPENTBOX": // one chest opened for the coins of the treasure box etreasureboxitem 1 -> P1 chests left, P2 {R1 coins}
                    if (st.TreasureBox <= 0) return;
                    st.TreasureBox--;
                    st.Coin += zone.Row("etreasureboxitem", "idx", 1).Int("CoinValue");
                    var reward = new SFSObject();
                    reward.PutInt("R1", st.Coin);
                    r.PutInt("P1", st.TreasureBox); r.PutSFSObject("P2", reward);
                    s.SendExt("PLAYER_OPENTBOX", r);
                    break;
            }
        }
    }
}
