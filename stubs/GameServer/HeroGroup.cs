// Stand-in for the game server (game zone): the Hero.* requests (NetSendHero): the tavern list, hiring and dismissing, training
// (start, mode, end, the state poll) and experience bought with exploit, experience books or gold.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class HeroGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal HeroGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Hero";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            if (cmd == "Hero.FIRSTHERO") { SBattleGroup.FirstHero(zone, s, p); return; }   // the tutorial's first hero (SBattleGroup)
            var st = zone.StateOf(s);
            var r = new SFSObject();
            if (cmd is "Hero.RESETSTAT" or "Hero.CHANGESTAT" or "Hero.REBIRTH" or "Hero.AWAKENING_LIST" or "Hero.AWAKENING_COUNT" or "Hero.AWAKENING")
            { HeroGrowth.Handle(zone, s, cmd, p); return; }   // growth and awakening
            if (cmd == "Hero.LIST")
            {
                // {i H1 isrecruit, i H2 offset, i H3 count} -> H1 the number of heroes of that list, H2 the page (the tavern's at 0).
                var list = p.GetInt("H1") == 0 ? st.Candidates : st.Heroes;
                var page = new SFSArray();
                for (int i = Math.Max(0, p.GetInt("H2")); i < list.Count && page.Size() < p.GetInt("H3"); i++) page.AddSFSObject(list[i].ToSfs());
                r.PutInt("H1", list.Count); r.PutSFSArray("H2", page);
                s.SendExt("HERO_LIST", r);
                return;
            }
            if (cmd == "Hero.RECRUIT")
            {
                // {d H1}: the tavern's hero joins for its ehero NeedCoin -> H1 the hero, H2 the coins, H3 the tavern's count.
                var c = st.Candidates.Find(x => x.OwnerHeroID == p.GetDouble("H1"));
                if (c == null) return;
                st.Candidates.Remove(c);
                st.Coin -= zone.Row("ehero", "idx", c.EHeroID)?.Int("NeedCoin") ?? 0;
                c.IsRecruit = 1;
                st.Heroes.Add(c);
                r.PutSFSObject("H1", c.ToSfs()); r.PutInt("H2", st.Coin); r.PutInt("H3", st.Candidates.Count);
                s.SendExt("HERO_RECRUIT", r);
                return;
            }
            var h = st.FindHero(p.GetDouble("H1"));
            if (h == null) return;
            long now = PlayerState.Now();
            Refresh(st, h, now);
            switch (cmd)
            {
                case "Hero.FIRE": // {d H1}: the hero leaves, its items go to the storage -> H1 its id
                    st.Heroes.Remove(h);
                    foreach (var i in st.Items) if (i.OwnerHeroID == h.OwnerHeroID) i.OwnerHeroID = 0;
                    r.PutDouble("H1", h.OwnerHeroID);
                    s.SendExt("HERO_FIRE", r);
                    return;
                case "Hero.START": // {d H1, i H2 etrainingtime}: training for TrainingTime minutes in mode 1, paid with NeedPoint gold
                    // (a VIP time) or the etrainingneedresource NeedCoin of the player's level x NeedCoinPN -> H1, H2 coins, H3 gold
                    var t = zone.Row("etrainingtime", "idx", p.GetInt("H2"));
                    if (t == null) return;
                    if (t.Int("EVIPID") > 0) st.Point -= t.Int("NeedPoint");
                    else st.Coin -= (int)Math.Round((zone.Row("etrainingneedresource", "Level", st.Level)?.Int("NeedCoin") ?? 0) * t.Num("NeedCoinPN"));
                    h.ETrainingTimeID = t.Int("idx"); h.ETrainingTypeID = 1;
                    h.ExpCountedAt = now; h.TrainingEndsAt = now + t.Int("TrainingTime") * 60000L;
                    r.PutSFSObject("H1", h.ToSfs()); r.PutInt("H2", st.Coin); r.PutInt("H3", st.Point);
                    s.SendExt("HERO_START", r);
                    return;
                case "Hero.TYPE": // {d H1, i H2 etrainingtype}: the mode, for its NeedPoint gold (refused without it) -> H1, H2 gold
                    var m = zone.Row("etrainingtype", "idx", p.GetInt("H2"));
                    if (m == null || h.TrainingEndsAt == 0) return;
                    if (m.Int("NeedPoint") > st.Point) { s.SendError("ERROR_110002"); return; }
                    st.Point -= m.Int("NeedPoint");
                    h.ETrainingTypeID = m.Int("idx");
                    r.PutSFSObject("H1", h.ToSfs()); r.PutInt("H2", st.Point);
                    s.SendExt("HERO_TYPE", r);
                    return;
                case "Hero.END": // {d H1}: training stops -> H1
                    EndTraining(h);
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_END", r);
                    return;
                case "Hero.ADDEXPLOIT": // {d H1}: the training grounds' fast experience for an experience book, else the
                    // etrainingneedresource NeedExploit of the player's level; the boost then waits worldconfig ExpIncreaseWaittingTime
                    // seconds (training waiting time, IsWait 1) -> H1, H2 exploit, H3 books, H4 the waiting time
                    if (st.ExpBook > 0) st.ExpBook--;
                    else st.Exploit -= zone.Row("etrainingneedresource", "Level", st.Level)?.Int("NeedExploit") ?? 0;
                    AddExp(h, FastExp(st));
                    r.PutSFSObject("H1", h.ToSfs()); r.PutInt("H2", st.Exploit); r.PutInt("H3", st.ExpBook);
                    int wait = zone.Row("worldconfig", "idx", 1)?.Int("ExpIncreaseWaittingTime") ?? 0;
                    if (wait > 0)
                    {
                        var w = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == 4);
                        if (w == null)
                        {
                            w = new PlayerState.WaittingTime { EWaittingTimeTypeID = 4, OwnerWaittingTimeID = st.OwnerPlayerID * 1000 + 900 };
                            st.WaittingTimes.Add(w);
                        }
                        w.IsWait = 1; w.EndsAt = now + wait * 1000L;
                        r.PutSFSObject("H4", w.ToSfs(now));
                    }
                    s.SendExt("HERO_ADDEXPLOIT", r);
                    return;
                case "Hero.ADDPOINT": // {d H1, i H2 gold}: H2 times the fast experience for H2 gold -> H1, H2 gold
                    st.Point -= p.GetInt("H2");
                    AddExp(h, FastExp(st) * p.GetInt("H2"));
                    r.PutSFSObject("H1", h.ToSfs()); r.PutInt("H2", st.Point);
                    s.SendExt("HERO_ADDPOINT", r);
                    return;
                case "Hero.CHECK": // {d H1} -> H1 the hero as the state has it (out of training once its time is over)
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_CHECK", r);
                    return;
            }
        }

        // A training hero's experience for the whole minutes gone by (HeroExpTimerController.GetPerMinuteExp: etrainingexp DefaultExp,
        // DefaultExp2, DefaultExp3 of buildings 4, 24, 25 x the mode's IncreaseRate / 60), and the end of its training when due.
        void Refresh(PlayerState st, PlayerState.Hero h, long now)
        {
            if (h.TrainingEndsAt == 0) return;
            long minutes = (Math.Min(now, h.TrainingEndsAt) - h.ExpCountedAt) / 60000;
            double rate = zone.Row("etrainingtype", "idx", Math.Max(1, h.ETrainingTypeID))?.Num("IncreaseRate") ?? 0;
            int perMinute = (int)((Exp(st, 4, "DefaultExp") + Exp(st, 24, "DefaultExp2") + Exp(st, 25, "DefaultExp3")) * rate / 60);
            h.ExpCountedAt += minutes * 60000;
            AddExp(h, (int)minutes * perMinute);
            if (now >= h.TrainingEndsAt) EndTraining(h);
        }

        static void EndTraining(PlayerState.Hero h) { h.ETrainingTimeID = h.ETrainingTypeID = h.RemainTime = 0; h.TrainingEndsAt = 0; }

        // HeroExpTimerController.GetFastExp: etrainingexp AddExp, AddExp2, AddExp3 of the levels of buildings 4, 24, 25.
        int FastExp(PlayerState st) => Exp(st, 4, "AddExp") + Exp(st, 24, "AddExp2") + Exp(st, 25, "AddExp3");

        // A building at level 0 counts as 1, as the city shows an unlocked building (VMCity.InitBuilding).
        int Exp(PlayerState st, int building, string column) =>
            building <= st.Buildings.Length ? zone.Row("etrainingexp", "Level", Math.Max(1, st.Buildings[building - 1]))?.Int(column) ?? 0 : 0;

        // The level of the experience (DaoGdHeroExp.GetLevel: the lowest eheroexp Level whose TotlaExp is above it, else the last).
        void AddExp(PlayerState.Hero h, int exp)
        {
            h.Exp += exp;
            var rows = zone.Rows("eheroexp");
            var row = rows.Find(x => x.Int("TotlaExp") > h.Exp) ?? (rows.Count > 0 ? rows[rows.Count - 1] : null);
            if (row != null) h.Level = Math.Max(h.Level, row.Int("Level"));
        }
    }
}
