// Stand-in for the game server (game zone): the Chattting.SENDMSG request (NetSendChatting, three t's as the client sends it): the
// message goes as CHATMSG to every logged-in player of its channel: all (1), the sender's country (2), guild (3), a whisper (4: the
// sender and the named player); a GM notice (IsSystem 0) to all.
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ChattingGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal ChattingGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Chattting";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            if (cmd != "Chattting.SENDMSG") return;
            // cht01 message parts, cht02 channel, cht03 sender's nickname, cht05 system code; cht04 country (i) / guild (d) / nickname (s)
            int type = p.GetInt("cht02"), system = p.GetInt("cht05");
            Func<Session, bool> hears = type == 2 ? x => zone.StateOf(x).ECountryTypeID == p.GetInt("cht04")
                : type == 3 ? x => zone.StateOf(x).OwnerGuildID == p.GetDouble("cht04")
                : type == 4 ? x => x == s || string.Equals(x.Character.NickName, p.GetUtfString("cht04"), StringComparison.OrdinalIgnoreCase)
                : x => true;
            var to = zone.Sessions.Where(hears).ToList();
            if (type == 4 && system != 0 && to.Count < 2)
            {
                s.SendError("ERROR_CHAT_NOUSER");
                return;
            }
            var r = new SFSObject();
            r.PutUtfStringArray("cht01", p.GetUtfStringArray("cht01")); r.PutInt("cht02", type);
            r.PutUtfString("cht03", p.GetUtfString("cht03")); r.PutInt("cht05", system);
            foreach (var x in to) x.SendExt("CHATMSG", r);
        }
    }
}
