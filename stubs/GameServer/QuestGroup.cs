// Stand-in for the game server (game zone): the Quest.* requests (NetSendQuest): claiming a story or daily quest's reward (equest row),
// the senate quests (accept, give up, claim, refresh, instant clear; esenatequest rows, worldconfig gold).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class QuestGroup : IRequestGroup
    {
        // The daily quest ids in the order of OwnerQuest Q2 (DaoUdQuest.AddDailyQuest).
        internal static readonly int[] DailyIds = { 113, 114, 115, 116, 117, 150, 151, 152, 153, 154, 155 };
        readonly GameZone zone;
        internal QuestGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Quest";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Quest.REQUITAL": // {i Q1 equest idx} -> Q1 the totals after the reward, Q2 the quests it opens (BeforeQuestID), Q3 the quest
                    int id = p.GetInt("Q1");
                    if (!st.Quests.Contains(-id)) return;
                    var next = zone.Rows("equest").Where(q => q.Int("EQuestTypeID") == 1 && q.Int("BeforeQuestID") == id).Select(q => q.Int("idx")).ToArray();
                    st.Quests = st.Quests.Where(q => q != -id).Concat(next).ToArray();
                    r.PutSFSObject("Q1", Reward(st, id)); r.PutIntArray("Q2", next); r.PutInt("Q3", id);
                    s.SendExt("QUEST_REQUITAL", r);
                    break;
                case "Quest.DREQUITAL": // {i Q1 equest idx} -> Q1 the totals after the reward, Q2 the quest (its count becomes -1: claimed)
                    int d = p.GetInt("Q1"), i = Array.IndexOf(DailyIds, d);
                    if (i < 0 || i >= st.DailyQuests.Length || st.DailyQuests[i] < zone.Row("equest", "idx", d).Int("TargetCount")) return;
                    st.DailyQuests[i] = -1;
                    r.PutSFSObject("Q1", Reward(st, d)); r.PutInt("Q2", d);
                    s.SendExt("DQUEST_REQUITAL", r);
                    break;
                case "Quest.ACCEPT": // {i Q1 senate quest, 1-based} -> SQUEST_ACCEPT Q1 the accepted one
                    r.PutInt("Q1", st.SenateSelected = p.GetInt("Q1"));
                    s.SendExt("SQUEST_ACCEPT", r);
                    break;
                case "Quest.GIVEUP": // -> SQUEST_GIVEUP Q1 the quest given up (its clears back to 0, none accepted)
                    if (st.SenateSelected < 1) return;
                    st.SenateQuests[st.SenateSelected - 1][2] = 0;
                    r.PutInt("Q1", st.SenateSelected); st.SenateSelected = -1;
                    s.SendExt("SQUEST_GIVEUP", r);
                    break;
                case "Quest.SREQUITAL": // the accepted quest's reward: exploit (ExploitPN x the player's level) and gold (RecivePoint)
                case "Quest.CLEAR":     // the same, done at once for worldconfig SanateQuestClearPoint gold
                    if (st.SenateSelected < 1) return;
                    var done = st.SenateQuests[st.SenateSelected - 1];
                    var row = zone.Row("esenatequest", "idx", done[1]);   // by difficulty, as the tab shows it
                    if (cmd == "Quest.CLEAR") st.Point -= zone.Row("worldconfig", "idx", 1).Int("SanateQuestClearPoint");
                    st.Exploit += row.Int("ExploitPN") * st.Level; st.Point += row.Int("RecivePoint");
                    st.SenateQuests.Remove(done); st.SenateSelected = -1; st.SenateClearCount++;
                    r.PutSFSArray("Q1", st.SenateList()); r.PutInt("Q2", st.SenateClearCount); r.PutInt("Q3", st.Exploit);
                    if (cmd == "Quest.CLEAR") { r.PutInt("Q5", st.Point); r.PutInt("Q6", st.SenateMaxLevel); s.SendExt("SQUEST_CLEAR", r); }
                    else { r.PutInt("Q5", st.SenateMaxLevel); r.PutInt("Q6", st.Point); s.SendExt("SQUEST_REQUITAL", r); }
                    break;
                case "Quest.RESET": // the list again, for worldconfig SanateQuestListResetPoint gold: clears back to 0, none accepted
                    st.Point -= zone.Row("worldconfig", "idx", 1).Int("SanateQuestListResetPoint");
                    foreach (var q in st.SenateQuests) q[2] = 0;
                    st.SenateSelected = -1;
                    r.PutInt("Q1", st.Point); r.PutSFSArray("Q2", st.SenateList());
                    s.SendExt("SQUEST_RESET", r);
                    break;
            }
        }

        // Adds the equest row's rewards (coins, exploit, food, fame times the VIP level's QuestRequitalPN) and returns the totals
        // (NetReciveQuest.ConvertQeustRequital). Item rewards are not given: no equest row has one.
        SFSObject Reward(PlayerState st, int equestId)
        {
            var q = zone.Row("equest", "idx", equestId);
            double rate = zone.Row("evip", "Level", st.EVIPID)?.Num("QuestRequitalPN") ?? 1;
            int Scaled(string c) => (int)(q.Int(c) * rate);
            st.Coin += Scaled("Coin"); st.Exploit += Scaled("ExploitPN"); st.Food += Scaled("Food"); st.Fame += Scaled("Fame");
            st.TreasureBox += q.Int("Treasure"); st.Offering += q.Int("Offering"); st.MilitaryCommand += q.Int("MilitaryCommand");
            st.Point += q.Int("Point"); st.ExpBook += q.Int("ExpBook");
            var o = new SFSObject();
            int[] totals = { st.Coin, st.Exploit, st.Food, st.Fame, 0, st.TreasureBox, st.Offering, st.MilitaryCommand, 0, st.Point };
            for (int k = 0; k < totals.Length; k++) if (k != 4) o.PutInt("Q" + (k + 1), totals[k]);
            o.PutInt("Q15", st.ExpBook);
            return o;
        }
    }
}
