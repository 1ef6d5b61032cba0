// Stand-in for the game server (game zone): the SBattle.* requests (NetSendSingleBattle): the battle map's NPC armies, their
// attempt count and attacking one (a normal attack or a storm paid with gold, a win bringing the army's hero at its chance); and the
// tutorial's first hero (Hero.FIRSTHERO).
// Each character's fights per army are counted per server day (UTC), in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class SBattleGroup : IRequestGroup
    {
        const int BattleWaitSeconds = 60;   // the battle cooldown a fight starts (EWaittingTimeTypeID 7)

        readonly GameZone zone;
        readonly Dictionary<(double, int), (long Day, int Fights)> fights = new Dictionary<(double, int), (long, int)>();   // by player and army
        internal SBattleGroup(GameZone zone) { this.zone = zone; }
        public string Group => "SBattle";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            int armyId = p.GetInt("S1");
            var army = zone.Row("ebattlearmy", "idx", armyId);
            if (army == null) return;
            var r = new SFSObject();
            if (cmd == "SBattle.COUNT")
            {
                // {i S1 army} -> B1 0, B2 the attacks left today: the army's MaxBattleCount less this player's fights with it today
                r.PutInt("B1", 0); r.PutInt("B2", Math.Max(0, army.Int("MaxBattleCount") - FightsToday(st, armyId)));
                s.SendExt("SINGLE_COUNT", r);
                return;
            }
            if (cmd != "SBattle.START") return;

            // {i S1 army, b S2 storm}: the selected formation fights the army (BattleReplies.Fight). No hero in the formation, or no
            // soldiers with its heroes once given the player's that none holds (BattleReplies.Reinforce) -> ZERO_SOLDIER {isnohero 1 / 0}.
            var heroes = BattleReplies.FormationHeroes(st).Where(h => h != null).ToList();
            BattleReplies.Reinforce(zone, st);
            if (heroes.Count == 0 || BattleReplies.FormationSoldiers(st) <= 0)
            {
                r.PutInt("isnohero", heroes.Count == 0 ? 1 : 0);
                s.SendExt("ZERO_SOLDIER", r);
                return;
            }
            bool storm = p.GetBool("S2");
            var f = BattleReplies.Fight(zone, st, BattleReplies.NpcSoldiers(zone, armyId));
            if (storm)
            {
                st.Point -= zone.Row("espendtable", "idx", st.DayForceBattleCount + 1)?.Int("ForceAttackPoint") ?? 0;
                st.DayForceBattleCount++;
            }
            st.MilitaryCommand = Math.Max(0, st.MilitaryCommand - 1);
            fights[(st.OwnerPlayerID, armyId)] = (PlayerState.Now() / 86_400_000, FightsToday(st, armyId) + 1);

            // -> S1 the battle (BattleReplies.Battle), S2 the battle cooldown (@WT), S3 {S1 army, S4 exploit, S5 military command, S6 buff,
            // S7 storms today, S8 gold; on a win the army's item: SI [@Item], SDI, SII/SIT/SIC the item shown; and its hero (EHeroID, at
            // the chance DropHeroRate, 0..1), unless the character has it: S3 the hero, ADD_BAR its ehero id}
            var s3 = new SFSObject();
            s3.PutInt("S1", armyId);
            if (f.Result >= 6)
            {
                st.Exploit += Exploit(st, army);
                int city = army.Int("EBattleCityID"), n = zone.Rows("ebattlearmy").Where(a => a.Int("EBattleCityID") == city).ToList().FindIndex(a => a.Int("idx") == armyId);
                int slot = city <= 60 ? city - 1 : city >= 100 && city <= 103 ? city - 40 : 64;
                st.BattleClear[slot] = (double)((long)st.BattleClear[slot] | (1L << n));
                int type = army.Int("EItemTypeID"), item = army.Int("EItemID");
                if (type > 0)
                {
                    var it = type == 1 ? st.Items.Find(i => i.EItemTypeID == 1 && i.EItemID == item && i.OwnerHeroID == 0) : null;
                    if (it == null)
                    {
                        it = new PlayerState.Item { OwnerItemID = st.OwnerPlayerID * 1000 + 500 + st.Items.Count, EItemID = item, EItemTypeID = type, Level = 1 };
                        st.Items.Add(it);
                    }
                    it.Count++;
                    var si = new SFSArray();
                    si.AddSFSObject(it.ToSfs());
                    s3.PutSFSArray("SI", si); s3.PutDoubleArray("SDI", new double[0]);
                    s3.PutIntArray("SII", new[] { item }); s3.PutIntArray("SIT", new[] { type }); s3.PutIntArray("SIC", new[] { 1 });
                }
                int hero = army.Int("EHeroID");
                if (hero > 0 && st.Heroes.All(h => h.EHeroID != hero) && new Random().NextDouble() < army.Num("DropHeroRate"))
                {
                    s3.PutSFSObject("S3", Join(zone, st, hero, st.OwnerPlayerID * 1000 + 100 + hero).ToSfs());
                    s3.PutInt("ADD_BAR", hero);
                }
            }
            s3.PutInt("S4", st.Exploit); s3.PutInt("S5", st.MilitaryCommand); s3.PutInt("S6", st.GameBuff);
            s3.PutInt("S7", st.DayForceBattleCount); s3.PutInt("S8", st.Point);
            r.PutSFSObject("S1", BattleReplies.Battle(zone, st, f));
            r.PutSFSObject("S2", BattleWait(st).ToSfs(PlayerState.Now()));
            r.PutSFSObject("S3", s3);
            ReplayGroup.Add(zone, armyId, st, f);
            s.SendExt("SINGLE_RESULT", r);
        }

        int FightsToday(PlayerState st, int armyId) =>
            fights.TryGetValue((st.OwnerPlayerID, armyId), out var f) && f.Day == PlayerState.Now() / 86_400_000 ? f.Fights : 0;

        // A win's exploit, as the army's popup quotes it (BattlePopup.GetBattleExp): DefaultExploit scaled by the gap between the player's
        // level and the army's NPCLevel, then raised by research 9 and the player's city's exploit feature (EFeatureTypeID 7).
        int Exploit(PlayerState st, DataRow army)
        {
            int gap = st.Level - (zone.Row("ebattlenpc", "idx", army.Int("idx"))?.Int("NPCLevel") ?? 0);
            float scale = gap <= -15 ? 2 : gap < -5 ? -0.1f * gap + 0.5f : gap <= 5 ? 1 : gap < 13 ? -0.1f * gap + 1.5f : 0.2f;
            var city = zone.Row("ecity", "idx", st.ECityID);
            int reinforce = Math.Max(0, st.Research[8]) + (city != null && city.Int("EFeatureTypeID") == 7 ? city.Int("FeatureValue") : 0);
            float rate = (float)(zone.Row("eresearch", "idx", 9)?.Num("ExploitRate") ?? 0);
            return (int)Math.Round(scale * army.Int("DefaultExploit") * (1 + reinforce * rate));
        }

        // The battle cooldown: a fight starts it anew (IsWait 1: no other fight until it ends or is skipped, WaittingTime.INIT).
        static PlayerState.WaittingTime BattleWait(PlayerState st)
        {
            var w = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == 7);
            if (w == null) st.WaittingTimes.Add(w = new PlayerState.WaittingTime { OwnerWaittingTimeID = st.OwnerPlayerID * 1000 + 700, EWaittingTimeTypeID = 7 });
            w.IsWait = 1;
            w.EndsAt = PlayerState.Now() + BattleWaitSeconds * 1000L;
            return w;
        }

        // Hero.FIRSTHERO {i H1 tutorial step} (HeroGroup hands it here): the tutorial's first hero (ehero 1) joins
        // -> HERO_FIRSTHERO {o H1 the hero, i H2 the tutorial index (1: given)}.
        internal static void FirstHero(GameZone zone, Session s, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            if (st.TutorialIndex == 0)
            {
                st.TutorialIndex = 1;
                r.PutSFSObject("H1", Join(zone, st, 1, st.OwnerPlayerID * 1000 + 100).ToSfs());
            }
            r.PutInt("H2", st.TutorialIndex);
            s.SendExt("HERO_FIRSTHERO", r);
        }

        // A hero (ehero idx) joins the character at level 1, with its ehero row's soldiers, stats and soldier title.
        static PlayerState.Hero Join(GameZone zone, PlayerState st, int ehero, double ownerHeroId)
        {
            var e = zone.Row("ehero", "idx", ehero);
            var h = new PlayerState.Hero { OwnerHeroID = ownerHeroId, EHeroID = ehero, Level = 1, SoldierCount = e?.Int("SoldierCount") ?? 0,
                LeaderShip = e?.Int("LeaderShip") ?? 0, Brave = e?.Int("Brave") ?? 0, Intellect = e?.Int("Intellect") ?? 0, ESoldierTitleID = e?.Int("ESoldierTitleID") ?? 1 };
            st.Heroes.Add(h);
            return h;
        }
    }
}
