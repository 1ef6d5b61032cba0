// Stand-in for the game server (game zone): the Player.* requests of entering the game (NetSendPlayer).
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class PlayerGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal PlayerGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Player";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            switch (cmd)
            {
                case "Player.LOGIN": // {d PlayerID, s PlayerPW, i htype, s nick, ...}: the character logged in with its session key
                    var st = zone.StateOf(s);
                    if (st.NickName.Length == 0) st.NickName = s.Character.NickName.Length > 0 ? s.Character.NickName : p.GetUtfString("nick") ?? "";
                    s.SendExt("PLAYER_INFO", st.PlayerInfo(PlayerState.Now()));
                    break;
                case "Player.START": // {s PlayerID}, sent from the city: the client handles no reply
                    break;
                case "Player.SERVERTIME": // -> P1 the server time (Java ms)
                    var r = new SFSObject();
                    r.PutDouble("P1", PlayerState.Now());
                    s.SendExt("PLAYER_SERVERTIME", r);
                    break;
            }
        }
    }
}
