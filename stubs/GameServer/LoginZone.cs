// Stand-in for the game's login server (zone LoginGlobalExtension): sign-up, log-in, password change, channel list, channel select, nickname, server merge.
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // Answers what SmartFoxConnection_Login sends (MsgLogin; ChannelSelect.* from VChannelSelect, VServerChange, VCreateName)
    // with the keys its OnLogin / OnExtResponse read. Errors the client has no code for come back as `emsg` (shown as a popup).
    internal sealed class LoginZone : IZone
    {
        // Two channels, both the game zone on this server: Local 1, and Local 2 which is being merged into it (ismerge 1:
        // VServerChange offers to move a Local 2 character to MergeDestinationChannel).
        internal const int ChannelIdx = 1, MergedChannelIdx = 2, MergeDestinationChannel = ChannelIdx;
        internal const int ChannelVersion = 0;   // = Config.ClientChannelVersion, which the client never assigns
        static readonly string[] ChannelNames = { "Local 1", "Local 2" }, ChannelKeys = { "local1", "local2" };
        internal string[] Notices =              // `noti`: VChannelSelect shows them one by one in its notice panel
        {
            "Welcome! Local 2 is being merged into Local 1: a Local 2 character can move there from the server list.",
            "Maintenance every Thursday from 04:00 to 06:00 (server time).",
        };

        internal const string WebNotice = "http://notice.gameservice.example/event.html";   // `wn_a`: the web notice VChannelSelect opens after log-in and sign-up

        readonly Server server;
        internal LoginZone(Server server) { this.server = server; }
        public string Name => "LoginGlobalExtension";
        Accounts Accounts => server.Accounts;

        // createFlag 0 log-in, 1 sign-up, -1 password change (e-mail + new password), 99 Google/Facebook (log-in, or sign-up if new).
        public void Login(Session s, string email, string password, ISFSObject p)
        {
            var d = new SFSObject();
            var a = Accounts.Find(email);
            switch (p.ContainsKey("createFlag") ? p.GetInt("createFlag") : 0)
            {
                case 0:
                    if (a == null) d.PutInt("lResult", -1);          // unknown e-mail (any lResult but 1: UI_LOGIN_Message3, logout)
                    else if (a.Password != password) d.PutInt("lResult", 0);
                    else LogIn(s, a, d);
                    break;
                case 1:
                    if (a != null || string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(password)) d.PutInt("createok", -1); // UI_SIGNUP_Message9
                    else
                    {
                        s.Account = Accounts.Create(email, password); s.LoggedIn = true;
                        d.PutInt("createok", 1);
                        d.PutInt("idx", s.Account.Idx);
                        d.PutSFSArray("channelinfo", Channels());
                        d.PutInt("MergeDestinationChannel", MergeDestinationChannel);
                        d.PutUtfStringArray("noti", Notices);
                        d.PutUtfString("wn_a", WebNotice);
                    }
                    break;
                case -1:
                    if (a == null) d.PutInt("PwdChg", -88);           // unknown e-mail: Alarm_message_2
                    else { a.Password = password; d.PutInt("PwdChg", 1); } // Alarm_message_1, the client logs out
                    break;
                case 99:
                    a ??= Accounts.Create(email, password);
                    if (a.Password != password) d.PutInt("lResult", 0);
                    else LogIn(s, a, d);
                    break;
                default:
                    d.PutInt("lResult", 0);
                    break;
            }
            s.SendLogin(email, d);
        }

        void LogIn(Session s, Account a, ISFSObject d)
        {
            s.Account = a; s.LoggedIn = true;
            d.PutInt("lResult", 1);
            d.PutInt("useridx", a.Idx);
            d.PutInt("status", 0);
            d.PutInt("isgm", string.Equals(a.Email, server.GameMaster, StringComparison.OrdinalIgnoreCase) ? 1 : 0);
            d.PutInt("MergeDestinationChannel", MergeDestinationChannel);
            d.PutSFSArray("chinfo", Channels());
            var chars = new SFSArray();
            foreach (var c in a.Characters)
            {
                var o = new SFSObject();
                o.PutLong("idx", c.Idx); o.PutInt("userid", a.Idx); o.PutInt("channelid", c.ChannelId);
                o.PutUtfString("nickname", c.NickName); o.PutInt("herotype", c.HeroType);
                o.PutUtfString("skey", c.SessionKey); o.PutUtfString("fcode", c.FCode);
                chars.AddSFSObject(o);
            }
            d.PutSFSArray("chdata", chars);
            d.PutUtfStringArray("noti", Notices);
            d.PutUtfString("wn_a", WebNotice);
        }

        SFSArray Channels()
        {
            var a = new SFSArray();
            for (int i = 0; i < ChannelNames.Length; i++)
            {
                var o = new SFSObject();
                o.PutInt("idx", i + 1); o.PutUtfString("ip", "127.0.0.1"); o.PutInt("port", server.Port);
                o.PutUtfString("zonename", GameZone.ZoneName); o.PutUtfString("channelname", ChannelNames[i]); o.PutUtfString("channelkey", ChannelKeys[i]);
                o.PutInt("status", 0); o.PutInt("max", 1000); o.PutInt("count", 0); o.PutInt("version", ChannelVersion);
                o.PutInt("ismerge", i + 1 == MergedChannelIdx ? 1 : 0);
                a.AddSFSObject(o);
            }
            return a;
        }

        // ChkNick: -1 not 2 to 12 long, 1 not only letters and digits, 2 taken, 0 free.
        int CheckNick(string nick) =>
            nick.Length < 2 || nick.Length > 12 ? -1 : !nick.All(char.IsLetterOrDigit) ? 1 : Accounts.NickTaken(nick, null) ? 2 : 0;

        public void Request(Session s, string cmd, ISFSObject p)
        {
            var a = s.Account;
            var r = new SFSObject();
            Character c;
            string reply, nick = (p.GetUtfString("nick") ?? "").Trim();
            switch (cmd)
            {
                case "ChannelSelect.CHSelect": // {i cidx, i loginUidx} -> the account's character there, made (no nickname) if new
                    reply = "CHSelectResult";
                    int cidx = p.GetInt("cidx");
                    if (cidx < 1 || cidx > ChannelNames.Length) { r.PutInt("result", 2); break; }
                    c = Accounts.CharacterOn(a, cidx);
                    s.State = c;   // the character that ChkNick / CNick name next
                    r.PutInt("result", 1);
                    r.PutInt("chidx", c.ChannelId); r.PutInt("uchidx", c.Idx);
                    r.PutUtfString("sk", c.SessionKey); r.PutUtfString("fc", c.FCode);
                    break;
                case "ChannelSelect.ChkNick": // {s nick}
                    reply = "ChkNickResult";
                    r.PutInt("result", CheckNick(nick));
                    break;
                case "ChannelSelect.CNick": // {s nick, i htype} -> the character being made (CHSelect, or the account's unnamed one) takes them
                    reply = "CNickResult";
                    c = s.State as Character ?? a.Characters.Find(x => x.NickName.Length == 0);
                    if (c == null || c.NickName.Length > 0) { r.PutUtfString("emsg", "No character to name"); break; }
                    int check = CheckNick(nick);
                    if (check == 2) { r.PutInt("result", 2); break; }
                    if (check != 0) { r.PutUtfString("emsg", "Invalid nickname: " + nick); break; }
                    c.NickName = nick;
                    c.HeroType = p.GetInt("htype");
                    r.PutInt("result", 1);
                    break;
                case "ChannelSelect.ChannelChange": // {i uid, i schid, d opid} -> that character of the merged channel moves to the destination
                    reply = "CChResult";
                    c = a.Characters.Find(x => x.ChannelId == p.GetInt("schid") && x.Idx == (int)p.GetDouble("opid"));
                    if (c == null || p.GetInt("uid") != a.Idx || c.ChannelId != MergedChannelIdx || a.Characters.Exists(x => x.ChannelId == MergeDestinationChannel))
                    { r.PutInt("result", 2); break; }
                    c.ChannelId = MergeDestinationChannel;
                    r.PutInt("result", 1); r.PutDouble("opid", c.Idx);
                    break;
                default:
                    return;
            }
            s.SendExt(reply, r);
        }

        public void Disconnected(Session s) { }
    }
}
