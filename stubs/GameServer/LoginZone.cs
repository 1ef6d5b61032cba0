// Stand-in for the game's login server (zone LoginGlobalExtension): sign-up, log-in, password change, channel list, channel select, nickname, server merge.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // Answers what SmartFoxConnection_Login sends (MsgLogin; ChannelSelect.* from VChannelSelect, VServerChange, the CreateName screen)
    // with the keys its OnLogin / OnExtResponse read. Errors the client has no code for come back as `emsg` (shown as a popup).
    internal sealed class LoginZone : IZone
    {
        internal const int ChannelIdx = 1;
        internal const int ChannelVersion = 0;   // = Config.ClientChannelVersion, which the client never assigns
        internal const string ChannelName = "Local 1", ChannelKey = "local1";
        internal string[] Notices = new string[0];   // `noti`: VChannelSelect shows each in its notice panel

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
                        d.PutInt("MergeDestinationChannel", ChannelIdx);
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
            d.PutInt("isgm", 0);
            d.PutInt("MergeDestinationChannel", ChannelIdx);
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
        }

        // The one channel: the game zone on this same server.
        SFSArray Channels()
        {
            var o = new SFSObject();
            o.PutInt("idx", ChannelIdx); o.PutUtfString("ip", "127.0.0.1"); o.PutInt("port", server.Port);
            o.PutUtfString("zonename", GameZone.ZoneName); o.PutUtfString("channelname", ChannelName); o.PutUtfString("channelkey", ChannelKey);
            o.PutInt("status", 0); o.PutInt("max", 1000); o.PutInt("count", 0); o.PutInt("version", ChannelVersion); o.PutInt("ismerge", 0);
            var a = new SFSArray();
            a.AddSFSObject(o);
            return a;
        }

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
                    if (p.GetInt("cidx") != ChannelIdx) { r.PutInt("result", 2); break; }
                    c = Accounts.CharacterOn(a, ChannelIdx);
                    r.PutInt("result", 1);
                    r.PutInt("chidx", c.ChannelId); r.PutInt("uchidx", c.Idx);
                    r.PutUtfString("sk", c.SessionKey); r.PutUtfString("fc", c.FCode);
                    break;
                case "ChannelSelect.ChkNick": // {s nick} -> result 0 free, 1 empty, 2 taken
                    reply = "ChkNickResult";
                    r.PutInt("result", nick.Length == 0 ? 1 : Accounts.NickTaken(nick, a.Characters.Find(x => x.ChannelId == ChannelIdx)) ? 2 : 0);
                    break;
                case "ChannelSelect.CNick": // {s nick, i htype?} -> the account's character on the channel takes the nickname
                    reply = "CNickResult";
                    if (nick.Length == 0) { r.PutUtfString("emsg", "Empty nickname"); break; }
                    c = Accounts.CharacterOn(a, ChannelIdx);
                    if (Accounts.NickTaken(nick, c)) { r.PutInt("result", 2); break; }
                    c.NickName = nick;
                    if (p.ContainsKey("htype")) c.HeroType = p.GetInt("htype");
                    r.PutInt("result", 1);
                    break;
                case "ChannelSelect.ChannelChange": // {i uid, i schid, d opid} -> that character moves to the merge destination (the one channel)
                    reply = "CChResult";
                    c = a.Characters.Find(x => x.ChannelId == p.GetInt("schid") && x.Idx == (int)p.GetDouble("opid"));
                    if (c == null) { r.PutInt("result", 2); break; }
                    c.ChannelId = ChannelIdx;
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
