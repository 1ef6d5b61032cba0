// Stand-in for the game server (game zone): the Guild.* requests (NetSendGuild): the guilds, kept for the server's life: their members
// (a character's PlayerState.OwnerGuildID names its guild; title 7 is the master), applications, tech, notice and opinions; pages of
// eight guilds (the player's own first) and twelve members; pushes GUILD_JOIN / GUILD_REFUSED / GUILD_KICKED to the player concerned.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class GuildGroup : IRequestGroup
    {
        const int Master = 7;
        readonly GameZone zone;
        readonly List<Guild> guilds = new List<Guild>();
        readonly List<Request> requests = new List<Request>();
        double nextId = 1;
        internal GuildGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Guild";

        sealed class Guild
        {
            public double Id, NoticeTime, Created = PlayerState.Now();
            public string Name, Message, Notice, NoticeWriter;
            public int Mark, MarkLevel = 1, Country, Select;
            public int[] Levels = new int[10], Donations = new int[10];
            public List<Member> Members = new List<Member>();
            public List<Opinion> Opinions = new List<Opinion>();   // newest first
        }
        sealed class Member { public PlayerState St; public int Title = 1, Donation, DayDonation; public string Message = ""; }
        sealed class Request { public double Id; public Guild Guild; public PlayerState St; }
        sealed class Opinion { public double Id, Time; public Member By; public string Title, Contents; }

        ISFSObject GuildSfs(Guild g)   // NetReciveGuild.ConvertGuild: G1..G33
        {
            var o = new SFSObject();
            o.PutDouble("G1", g.Id); o.PutUtfString("G2", g.Name); o.PutInt("G3", 1); o.PutInt("G4", g.Mark); o.PutInt("G5", g.MarkLevel);
            o.PutInt("G6", g.Country); o.PutInt("G7", g.Members.Count); o.PutInt("G8", 20 + 5 * (g.MarkLevel - 1));
            o.PutUtfString("G9", g.Members.First(m => m.Title == Master).St.NickName); o.PutUtfString("G10", g.Message);
            for (int i = 0; i < 10; i++) { o.PutInt("G" + (11 + 2 * i), g.Levels[i]); o.PutInt("G" + (12 + 2 * i), g.Donations[i]); }
            if (g.Notice != null) { o.PutUtfString("G31", g.Notice); o.PutUtfString("G32", g.NoticeWriter); o.PutDouble("G33", g.NoticeTime); }
            return o;
        }

        static ISFSObject MemberSfs(Guild g, Member m)   // ConvertGuildMember: G1..G12 (the member id is the character id)
        {
            var o = new SFSObject();
            o.PutDouble("G1", m.St.OwnerPlayerID); o.PutDouble("G2", g.Id); o.PutUtfString("G3", m.St.NickName); o.PutInt("G4", m.St.ECityID);
            o.PutInt("G5", m.St.Level); o.PutInt("G6", m.St.EPlayerTitleID); o.PutInt("G7", m.Donation); o.PutInt("G8", m.Title);
            o.PutInt("G9", 1); o.PutUtfString("G10", m.Message); o.PutInt("G11", m.DayDonation); o.PutDouble("G12", PlayerState.Now());
            return o;
        }

        static ISFSObject RequestSfs(Request r)   // ConvertGuildRequest: G1..G7
        {
            var o = new SFSObject();
            o.PutDouble("G1", r.Id); o.PutDouble("G2", r.Guild.Id); o.PutInt("G3", r.St.Level); o.PutUtfString("G4", r.St.NickName);
            o.PutInt("G5", r.St.ECityID); o.PutInt("G6", r.St.EObjectPositionID); o.PutInt("G7", r.St.EPlayerTitleID);
            return o;
        }

        static ISFSObject OpinionSfs(Opinion p)   // ConvertGuildOpinion: G1..G6
        {
            var o = new SFSObject();
            o.PutDouble("G1", p.Id); o.PutDouble("G2", p.By.St.OwnerPlayerID); o.PutUtfString("G3", p.By.St.NickName);
            o.PutUtfString("G4", p.Title); o.PutUtfString("G5", p.Contents); o.PutDouble("G6", p.Time);
            return o;
        }

        static SFSArray Array<T>(IEnumerable<T> items, Func<T, ISFSObject> sfs)
        {
            var a = new SFSArray();
            foreach (var i in items) a.AddSFSObject(sfs(i));
            return a;
        }

        SFSArray Opinions(Guild g, int offset, int count) => Array(g.Opinions.Skip(offset).Take(count), OpinionSfs);

        // A character joins: its member record, its guild id, and its member for PLAYER_INFO's OwnerGuildMember.
        Member Join(Guild g, PlayerState st, int title)
        {
            var m = new Member { St = st, Title = title };
            g.Members.Add(m);
            st.OwnerGuildID = g.Id;
            st.GuildMember = () => GuildOf(st) is Guild x ? MemberSfs(x, x.Members.First(y => y.St == st)) : null;
            st.GuildInfo = () => GuildOf(st) is Guild x ? GuildSfs(x) : null;
            return m;
        }

        Guild GuildOf(PlayerState st) => guilds.FirstOrDefault(g => g.Id == st.OwnerGuildID);

        void Push(PlayerState st, string cmd, ISFSObject o)
        {
            foreach (var x in zone.Sessions.Where(x => x.Character.Idx == (int)st.OwnerPlayerID)) x.SendExt(cmd, o);
        }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var g = GuildOf(st);
            var me = g?.Members.First(m => m.St == st);
            var mine = requests.FirstOrDefault(r => r.St == st);
            var o = new SFSObject();
            switch (cmd)
            {
                case "Guild.LIST": // G1 page -> G1 eight guilds (the player's first), G2 guilds in all, G3 the player's member, G4 the application
                {
                    var all = guilds.OrderBy(x => x == g ? 0 : 1).ToList();
                    o.PutSFSArray("G1", Array(all.Skip(8 * p.GetInt("G1")).Take(8), GuildSfs)); o.PutInt("G2", all.Count);
                    if (me != null) o.PutSFSObject("G3", MemberSfs(g, me));
                    if (mine != null) o.PutSFSObject("G4", RequestSfs(mine));
                    s.SendExt("GUILD_LIST", o);
                    return;
                }
                case "Guild.SEARCH": // G1 name -> G1 the guild
                {
                    var found = guilds.FirstOrDefault(x => string.Equals(x.Name, p.GetUtfString("G1"), StringComparison.OrdinalIgnoreCase));
                    if (found == null) { s.SendError("ERROR_50101"); return; }
                    o.PutSFSObject("G1", GuildSfs(found));
                    s.SendExt("GUILD_SEARCH", o);
                    return;
                }
                case "Guild.CREATE": // G1 name, G2 message, G3 emblem -> G1 the guild, G2 exploit
                {
                    g = new Guild { Id = nextId++, Name = p.GetUtfString("G1"), Message = p.GetUtfString("G2"), Mark = p.GetInt("G3"), Country = st.ECountryTypeID };
                    guilds.Add(g);
                    Join(g, st, Master);
                    requests.Remove(mine);
                    o.PutSFSObject("G1", GuildSfs(g)); o.PutInt("G2", st.Exploit);
                    s.SendExt("GUILD_CREATE", o);
                    return;
                }
                case "Guild.REQUEST": // G1 guild -> G1 the application
                {
                    var r = new Request { Id = nextId++, Guild = guilds.First(x => x.Id == p.GetDouble("G1")), St = st };
                    requests.Add(r);
                    o.PutSFSObject("G1", RequestSfs(r));
                    s.SendExt("GUILD_REQUEST", o);
                    return;
                }
                case "Guild.REQUESTCANCEL": // -> G1 the application
                    requests.Remove(mine);
                    o.PutDouble("G1", mine?.Id ?? -1);
                    s.SendExt("GUILD_REQUESTCANCEL", o);
                    return;
                case "Guild.SECESSION": // -> G1 the guild left (the last member's leaving ends it)
                    g.Members.Remove(me);
                    if (g.Members.Count == 0) guilds.Remove(g);
                    else if (me.Title == Master) g.Members[0].Title = Master;
                    st.OwnerGuildID = -1;
                    o.PutDouble("G1", g.Id);
                    s.SendExt("GUILD_SECESSION", o);
                    return;
                case "Guild.MEMBERLIST": // G1 page -> List twelve members
                    o.PutSFSArray("List", Array(g.Members.Skip(12 * p.GetInt("G1")).Take(12), m => MemberSfs(g, m)));
                    s.SendExt("GUILD_MEMBER", o);
                    return;
                case "Guild.TITLEUPGRADE": // the player's title one up -> G1 member, G2 title
                    o.PutDouble("G1", st.OwnerPlayerID); o.PutInt("G2", ++me.Title);
                    s.SendExt("GUILD_TITLEUPGRADE", o);
                    return;
                case "Guild.TRANSMISSION": // G1 member: the new master, the old one title 1 -> G1 guild, G2 member, G3 its title
                {
                    var to = g.Members.First(m => m.St.OwnerPlayerID == p.GetDouble("G1"));
                    me.Title = 1; to.Title = Master;
                    o.PutSFSObject("G1", GuildSfs(g)); o.PutDouble("G2", to.St.OwnerPlayerID); o.PutInt("G3", Master);
                    s.SendExt("GUILD_TRANSMISSION", o);
                    return;
                }
                case "Guild.KICK": // G1 member -> G1 member; GUILD_KICKED G1 guild to the member
                {
                    var out_ = g.Members.First(m => m.St.OwnerPlayerID == p.GetDouble("G1"));
                    g.Members.Remove(out_);
                    out_.St.OwnerGuildID = -1;
                    o.PutDouble("G1", out_.St.OwnerPlayerID);
                    s.SendExt("GUILD_KICK", o);
                    var k = new SFSObject(); k.PutDouble("G1", g.Id);
                    Push(out_.St, "GUILD_KICKED", k);
                    return;
                }
                case "Guild.MMESSAGE": // G1 the player's member message -> G1
                    o.PutUtfString("G1", me.Message = p.GetUtfString("G1"));
                    s.SendExt("GUILD_MMESSAGE", o);
                    return;
                case "Guild.NOTICE": // G1 the guild's message -> G1
                    o.PutUtfString("G1", g.Message = p.GetUtfString("G1"));
                    s.SendExt("GUILD_NOTICE", o);
                    return;
                case "Guild.REQUESTLIST": // G1 page -> List the guild's applications
                    o.PutSFSArray("List", Array(requests.Where(r => r.Guild == g), RequestSfs));
                    s.SendExt("GUILD_REQUESTLIST", o);
                    return;
                case "Guild.REQUESTACCEPT": // G1 application -> G1 it, G2 the new member, G3 applications left; GUILD_JOIN to the applicant
                case "Guild.REQUESTREFUSE": // G1 application -> G1 it, G2 applications left; GUILD_REFUSED G1 to the applicant
                {
                    var r = requests.First(x => x.Id == p.GetDouble("G1"));
                    requests.Remove(r);
                    bool accept = cmd == "Guild.REQUESTACCEPT";
                    var push = new SFSObject();
                    o.PutDouble("G1", r.Id);
                    if (accept)
                    {
                        var m = Join(g, r.St, 1);
                        o.PutSFSObject("G2", MemberSfs(g, m));
                        push.PutSFSObject("G1", GuildSfs(g)); push.PutSFSObject("G2", MemberSfs(g, m));
                    }
                    else push.PutDouble("G1", r.Id);
                    o.PutSFSArray(accept ? "G3" : "G2", Array(requests.Where(x => x.Guild == g), RequestSfs));
                    s.SendExt(accept ? "GUILD_REQUESTACCEPT" : "GUILD_REQUESTREFUSE", o);
                    Push(r.St, accept ? "GUILD_JOIN" : "GUILD_REFUSED", push);
                    return;
                }
                case "Guild.STATE": // -> G1 the master, G2 the time, G3 members {G1 id, G2, G3}: the client's AddGuildMember takes them as nickname and title
                    o.PutUtfString("G1", g.Members.First(m => m.Title == Master).St.NickName); o.PutDouble("G2", g.Created);
                    o.PutSFSArray("G3", Array(g.Members, m => { var x = new SFSObject(); x.PutDouble("G1", m.St.OwnerPlayerID); x.PutUtfString("G2", m.St.NickName); x.PutInt("G3", m.Title); return x; }));
                    s.SendExt("GUILD_STATE", o);
                    return;
                case "Guild.MARKUPGRADE": // the mark one level up for eguildmarklevel NeedPoint (gold) -> G1 mark level, G2 gold, G3 max members
                {
                    var row = zone.Row("eguildmarklevel", "Level", g.MarkLevel + 1);
                    st.Point -= row?.Int("NeedPoint") ?? 0;
                    g.MarkLevel++;
                    o.PutInt("G1", g.MarkLevel); o.PutInt("G2", st.Point); o.PutInt("G3", 20 + 5 * (g.MarkLevel - 1));
                    s.SendExt("GUILD_MARK", o);
                    return;
                }
                case "Guild.RESEARCH": // -> G1..G20 the ten techs' level and donations
                    for (int i = 0; i < 10; i++) { o.PutInt("G" + (1 + 2 * i), g.Levels[i]); o.PutInt("G" + (2 + 2 * i), g.Donations[i]); }
                    s.SendExt("GUILD_RESEARCH", o);
                    return;
                case "Guild.DONATION": // G1 tech (1-10), G2 coins -> G1 tech, G2 its donations, G3 its level, G4 coins, G5/G6 the member's donations
                {
                    int t = p.GetInt("G1"), coin = p.GetInt("G2");
                    st.Coin -= coin; g.Donations[t - 1] += coin; me.Donation += coin; me.DayDonation += coin;
                    // the tech a level up, its donations less the level's eguildresearchdevelopcoin cost, each time they reach it
                    for (DataRow row; (row = zone.Row("eguildresearchdevelopcoin", "Level", g.Levels[t - 1])) != null && g.Donations[t - 1] >= row.Int("Research" + t);)
                    { g.Donations[t - 1] -= row.Int("Research" + t); g.Levels[t - 1]++; }
                    o.PutInt("G1", t); o.PutInt("G2", g.Donations[t - 1]); o.PutInt("G3", g.Levels[t - 1]); o.PutInt("G4", st.Coin);
                    o.PutInt("G5", me.Donation); o.PutInt("G6", me.DayDonation);
                    s.SendExt("GUILD_DONATION", o);
                    return;
                }
                case "Guild.SELECT": // G1 tech -> G1
                    o.PutInt("G1", g.Select = p.GetInt("G1"));
                    s.SendExt("GUILD_SELECT", o);
                    return;
                case "Guild.GUILDNOTICE": // -> G1 guild, G2 the first four opinions, G3 opinions in all
                    o.PutSFSObject("G1", GuildSfs(g)); o.PutSFSArray("G2", Opinions(g, 0, 4)); o.PutInt("G3", g.Opinions.Count);
                    s.SendExt("GUILD_GUILDNOTICE", o);
                    return;
                case "Guild.NEWNOTICE": // G1 the notice -> G1 it, G2 writer, G3 time
                    g.Notice = p.GetUtfString("G1"); g.NoticeWriter = st.NickName; g.NoticeTime = PlayerState.Now();
                    o.PutUtfString("G1", g.Notice); o.PutUtfString("G2", g.NoticeWriter); o.PutDouble("G3", g.NoticeTime);
                    s.SendExt("GUILD_NEWNOTICE", o);
                    return;
                case "Guild.OPINIONLIST": // G1 offset, G2 count -> List
                    o.PutSFSArray("List", Opinions(g, p.GetInt("G1"), p.GetInt("G2")));
                    s.SendExt("GUILD_OPINIONLIST", o);
                    return;
                case "Guild.NEWOPINION": // G1 title, G2 contents, G3 offset, G4 count -> G1 the opinion, G2 the rest of the page, G3 opinions in all
                {
                    var op = new Opinion { Id = nextId++, Time = PlayerState.Now(), By = me, Title = p.GetUtfString("G1"), Contents = p.GetUtfString("G2") };
                    g.Opinions.Insert(0, op);
                    o.PutSFSObject("G1", OpinionSfs(op)); o.PutSFSArray("G2", new SFSArray()); o.PutInt("G3", g.Opinions.Count);
                    s.SendExt("GUILD_NEWOPINION", o);
                    return;
                }
                case "Guild.DELETEOPINION": // G1 opinion, G2 offset, G3 count -> G1 it, G2 the page's opinions not yet shown, G3 opinions in all
                    g.Opinions.RemoveAll(x => x.Id == p.GetDouble("G1"));
                    o.PutDouble("G1", p.GetDouble("G1")); o.PutSFSArray("G2", new SFSArray()); o.PutInt("G3", g.Opinions.Count);
                    s.SendExt("GUILD_DELETEOPINION", o);
                    return;
            }
        }
    }
}
