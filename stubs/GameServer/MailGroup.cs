// Stand-in for the game server (game zone): the Mail.* requests (NetSendMail): each character's received, system and sent mail,
// pages of four newest first, reading, deleting (one, or a whole box with id -1) and sending to a nickname; the system mails other
// groups store (BattleReport: a defender's report of an attack, emaileventtype 1, its battle attached) and playing one's battle back.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class MailGroup : IRequestGroup
    {
        const int PageSize = 4;   // the tabs count four mails a page
        readonly GameZone zone;
        readonly Dictionary<(int owner, int box), List<Mail>> boxes = new Dictionary<(int, int), List<Mail>>();   // box 0 system, 1 user, 2 sent
        double nextId = 1;
        internal MailGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Mail";

        sealed class Mail
        {
            public double Id, Owner, Sender, Time;
            public string Title, Contents, ReceiverNick, SenderNick;
            public int Read, EventType = -1;   // emaileventtype idx; -1 a player's mail
            public ISFSObject Battle;          // a system mail's attached battle (BattleReplies.Battle: B1..B6); its replay id is the mail's
            public ISFSObject ToSfs()   // NetReciveMail.ConvertMail: M1..M17
            {
                var o = new SFSObject();
                o.PutDouble("M1", Id); o.PutDouble("M2", Owner); o.PutDouble("M3", Sender);
                o.PutUtfString("M4", Title); o.PutUtfString("M5", Contents); o.PutUtfString("M6", ReceiverNick); o.PutUtfString("M7", SenderNick);
                o.PutInt("M8", EventType);
                for (int i = 9; i <= 13; i++) o.PutUtfString("M" + i, "");
                o.PutDouble("M14", Battle == null ? -1 : Id); o.PutDouble("M15", Time); o.PutInt("M16", Read); o.PutInt("M17", EventType == -1 ? 1 : 0);
                return o;
            }
        }

        // The attacked player's system mail: emaileventtype 1's title and contents ({1} the attacker), the battle (AREA_ATTACK's A1) attached.
        internal static void BattleReport(GameZone zone, PlayerState to, string attacker, ISFSObject battle)
        {
            var g = (MailGroup)zone.GroupOf("Mail");
            var row = zone.Row("emaileventtype", "idx", 1);
            if (row == null) return;
            g.Box((int)to.OwnerPlayerID, 0).Insert(0, new Mail { Id = g.nextId++, Owner = to.OwnerPlayerID, Sender = -1, Time = PlayerState.Now(),
                Title = row["MailTitle"], Contents = row["MailContents"].Replace("{1}", attacker), ReceiverNick = to.NickName, SenderNick = "",
                EventType = 1, Battle = battle });
        }

        List<Mail> Box(int owner, int box) => boxes.TryGetValue((owner, box), out var l) ? l : boxes[(owner, box)] = new List<Mail>();

        static SFSArray Page(List<Mail> box, int page)
        {
            var a = new SFSArray();
            foreach (var m in box.Skip(page * PageSize).Take(PageSize)) a.AddSFSObject(m.ToSfs());
            return a;
        }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            int me = s.Character.Idx;
            var r = new SFSObject();
            switch (cmd)
            {
                case "Mail.RECEIVELIST": // M1 page (from 0), M2 box -> M1 box, M2 mails in it, M3 the page
                {
                    int box = p.GetInt("M2");
                    var l = Box(me, box);
                    r.PutInt("M1", box); r.PutInt("M2", l.Count); r.PutSFSArray("M3", Page(l, p.GetInt("M1")));
                    s.SendExt("MAIL_RECEIVELIST", r);
                    break;
                }
                case "Mail.SENDLIST": // M1 page -> M1 sent mails, M2 the page
                {
                    var l = Box(me, 2);
                    r.PutInt("M1", l.Count); r.PutSFSArray("M2", Page(l, p.GetInt("M1")));
                    s.SendExt("MAIL_SENDLIST", r);
                    break;
                }
                case "Mail.READ": // M1 mail -> M1 mail
                {
                    double id = p.GetDouble("M1");
                    foreach (var m in Box(me, 0).Concat(Box(me, 1)).Where(m => m.Id == id)) m.Read = 1;
                    r.PutDouble("M1", id);
                    s.SendExt("MAIL_READ", r);
                    break;
                }
                case "Mail.DELETE": // M1 mail (-1: all), M2 box -> M1 box, M2 the deleted ids, M3 mails left
                {
                    double id = p.GetDouble("M1");
                    int box = p.GetInt("M2");
                    var l = Box(me, box);
                    var gone = l.Where(m => id == -1 || m.Id == id).ToList();
                    l.RemoveAll(gone.Contains);
                    r.PutInt("M1", box); r.PutDoubleArray("M2", gone.Select(m => m.Id).ToArray()); r.PutInt("M3", l.Count);
                    s.SendExt("MAIL_DELETE", r);
                    break;
                }
                case "Mail.REPLAY": // M1 the mail's replay id -> M1 attacker's side, M2 defender's, M3 result, M4/M5 soldiers left, M6 seed
                {
                    var b = Box(me, 0).Find(m => m.Battle != null && m.Id == p.GetDouble("M1"))?.Battle;
                    if (b == null) break;
                    r.PutSFSObject("M1", b.GetSFSObject("B1")); r.PutSFSObject("M2", b.GetSFSObject("B2"));
                    for (int i = 3; i <= 6; i++) r.PutInt("M" + i, b.GetInt("B" + i));
                    s.SendExt("MAIL_REPLAY", r);
                    break;
                }
                case "Mail.SEND": // M1 nickname, M2 title, M3 contents, M4 to the guild -> MAIL_SEND M1 the sent mail, M2 sent mails
                {
                    var to = new List<Character>();   // M4 true: every member of the sender's guild (the sender too)
                    double guild = zone.StateOf(s).OwnerGuildID;
                    if (p.GetBool("M4")) to.AddRange(zone.States.Where(x => x.OwnerGuildID == guild).Select(x => zone.Server.Accounts.ByNick(x.NickName)).Where(c => c != null));
                    else if (zone.Server.Accounts.ByNick(p.GetUtfString("M1")) is Character c) to.Add(c);
                    if (to.Count == 0) { s.SendError("ERROR_MAIL_NOUSER"); break; }
                    double now = PlayerState.Now();
                    Mail New(int owner, string receiver) => new Mail { Id = nextId++, Owner = owner, Sender = me, Time = now, Title = p.GetUtfString("M2"),
                        Contents = p.GetUtfString("M3"), ReceiverNick = receiver, SenderNick = s.Character.NickName };
                    foreach (var t in to) Box(t.Idx, 1).Insert(0, New(t.Idx, t.NickName));
                    var sent = New(me, to[0].NickName);
                    sent.Read = 1;
                    Box(me, 2).Insert(0, sent);
                    r.PutSFSObject("M1", sent.ToSfs()); r.PutInt("M2", Box(me, 2).Count);
                    s.SendExt("MAIL_SEND", r);
                    break;
                }
            }
        }
    }
}
