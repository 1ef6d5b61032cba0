// Stand-in for the game server (game zone): the Research.* requests of the laboratory's research tab (NetSendResearch).
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ResearchGroup : IRequestGroup
    {
        internal const int ResearchType = 3;   // EWaittingTimeTypeID of research
        readonly GameZone zone;
        internal ResearchGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Research";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Research.INFO": // -> R1 {R1..R22 the levels of researches 1..22, R23 upgrades today}
                    var levels = new SFSObject();
                    for (int i = 0; i < 22; i++) levels.PutInt("R" + (i + 1), i < st.Research.Length ? st.Research[i] : 0);
                    levels.PutInt("R23", st.ResearchUpgradeCount);
                    r.PutSFSObject("R1", levels);
                    s.SendExt("RESEARCH_INFO", r);
                    break;
                case "Research.UPGRADE":
                    // {i R1 research}: its level goes up by one for the exploit of eresearchdevelopexploit at the current level, and the
                    // research wait (one at a time: IsWait 1) gets eresearchdeveloptime's seconds, longer by worldconfig's rate per
                    // upgrade today, as VTechTap quotes them -> R1 the research, R2 its level, R3 upgrades today, R4 the exploit, R5 @WT.
                    int id = p.GetInt("R1");
                    if (id < 1 || id > st.Research.Length) return;
                    int level = st.Research[id - 1];
                    int exploit = zone.Row("eresearchdevelopexploit", "Level", level)?.Int("Research" + id) ?? 0;
                    int seconds = zone.Row("eresearchdeveloptime", "Level", level)?.Int("Research" + id) ?? 0;
                    double rate = zone.Row("worldconfig", "idx", 1)?.Num("ResearchUpgradeCountIncreaseWaittingTimeRate") ?? 0;
                    long now = PlayerState.Now();
                    var old = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == ResearchType);
                    var w = BuildingGroup.AddTime(st, ResearchType, old?.OwnerWaittingTimeID ?? 0,
                        (long)Math.Round(seconds * (1 + rate * st.ResearchUpgradeCount)) * 1000, now);
                    w.IsWait = 1;
                    st.Research[id - 1] = level + 1;
                    st.Exploit -= exploit;
                    st.ResearchUpgradeCount++;
                    r.PutInt("R1", id); r.PutInt("R2", level + 1); r.PutInt("R3", st.ResearchUpgradeCount); r.PutInt("R4", st.Exploit);
                    r.PutSFSObject("R5", w.ToSfs(now));
                    s.SendExt("RESEARCH_UPGRADE", r);
                    break;
            }
        }
    }
}
