// Stand-in for the game server (game zone): the battle data the client plays back (screen 4, VSingleBattle / VBattleGroup), for
// every request group whose reply ends in a battle playback (SBattle.START, Replay.INFO, Area.ATTACK, Colony.ATTACK, Mail.REPLAY...).
//
// How to use it from another group (the client simulates the fight itself from the sides and the seed; the server only names the
// outcome):
//   var f = BattleReplies.Fight(zone, st, defenderSoldiers);          // the player's selected formation against that many soldiers:
//                                                                     // gives the heroes the soldiers none holds (Reinforce), then
//                                                                     // takes the losses from them and the player's soldiers (st changes)
//   var b = BattleReplies.Battle(zone, st, f, enemySide);             // {o B1 the player's side (taken before the losses), o B2 the enemy
//                                                                     // side (left out when null: an NPC army), i B3 result, i B4 attacker's
//                                                                     // soldiers left, i B5 defender's, i B6 seed, o B7 @HP + i HP3}
//   e.g. AREA_ATTACK: r.PutSFSObject("A1", b) (+ A2 @WT, A3...); COLONY_ATTACK: "C1"; SINGLE_RESULT: "S1".
// Pieces, for replies of another shape:
//   BattleReplies.Side(zone, st)        @Battle of the player's selected formation (NetReciveSingleBattle.TestReceiveBattleData; an enemy
//                                       player's side: Side(zone, thatPlayersState)):
//                                       {s S1 nickname, d[] S2 {id, att buff, def buff}, i[] S3 {level, title, research 11, 15..22,
//                                       ebattleformation}, o S4..S8 the heroes with soldiers {i[] H1 (15), d[] H2 (7)}}
//   BattleReplies.Hp(st)                @HP {i HP1 the player's soldiers, a HP2 [{d H1 hero id, i H2 its soldiers}]}
//   BattleReplies.Reinforce(zone, st)   the player's soldiers that no hero holds go to the heroes, each up to its limit (the selected
//                                       formation's first): the heroes whose counts changed (HP2 of a recruitment: Hp(st, those))
//   BattleReplies.NpcSoldiers(zone, id) the soldiers of an NPC army (ebattlearmy idx -> ebattlenpc -> ehero), as BattleNpcData counts
//   BattleReplies.FormationSoldiers(st) the soldiers of the heroes in the player's selected formation
//   f.Result: 6 a win (5 stars, the client's 6..10), 1 a loss (1..5); f.AttackerLeft, f.DefenderLeft, f.Seed.
// Fight's rule: each side loses as many soldiers as the smaller side has; the attacker wins when it has at least as many.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class BattleReplies
    {
        internal sealed class Outcome
        {
            internal int Result, AttackerLeft, DefenderLeft, Seed;
            internal SFSObject Side;   // the player's side as it went into the fight
        }

        internal static List<PlayerState.Hero> FormationHeroes(PlayerState st)
        {
            var f = st.Formations.Find(x => x.IsSelected == 1);
            return f == null ? new List<PlayerState.Hero>() : f.Heroes.Select(st.FindHero).ToList();   // by slot; null: empty
        }

        internal static int FormationSoldiers(PlayerState st) => Soldiers(FormationHeroes(st));

        // The soldiers of a formation's heroes (by slot; null: empty).
        internal static int Soldiers(List<PlayerState.Hero> heroes) => heroes.Where(h => h != null).Sum(h => h.SoldierCount);

        internal static int NpcSoldiers(GameZone zone, int ebattlearmyid)
        {
            var npc = zone.Row("ebattlenpc", "idx", ebattlearmyid);
            if (npc == null) return 0;
            int sum = 0;
            for (int i = 1; i <= 9; i++)
            {
                var hero = zone.Row("ehero", "idx", npc.Int("EHeroID" + i));
                if (npc.Int("EHeroID" + i) > 0 && hero != null)
                    sum += hero.Int("SoldierCount") + npc.Int("AddHp") + hero.Int("SoldierAddCount") * (npc.Int("NPCLevel") - 1);
            }
            return sum;
        }

        // Each side loses as many soldiers as the smaller side has; the attacker wins when it has at least as many. The heroes are first given
        // the player's soldiers that none holds (Reinforce); the player's losses are taken from its soldiers and the formation's heroes slot by slot.
        internal static Outcome Fight(GameZone zone, PlayerState st, int defenderSoldiers)
        {
            Reinforce(zone, st);
            var o = new Outcome { Side = Side(zone, st), Seed = new Random().Next(1, 100000) };
            int att = FormationSoldiers(st), loss = Math.Min(att, defenderSoldiers);
            o.Result = att >= defenderSoldiers ? 6 : 1;
            o.AttackerLeft = att - loss; o.DefenderLeft = defenderSoldiers - loss;
            st.SoldierCount = Math.Max(0, st.SoldierCount - loss);
            foreach (var h in FormationHeroes(st).Where(h => h != null))
            {
                int d = Math.Min(h.SoldierCount, loss);
                h.SoldierCount -= d; loss -= d;
            }
            return o;
        }

        internal static SFSObject Battle(GameZone zone, PlayerState st, Outcome f, ISFSObject enemy = null)
        {
            var b = new SFSObject();
            b.PutSFSObject("B1", f.Side);
            if (enemy != null) b.PutSFSObject("B2", enemy);
            b.PutInt("B3", f.Result); b.PutInt("B4", f.AttackerLeft); b.PutInt("B5", f.DefenderLeft); b.PutInt("B6", f.Seed);
            var hp = Hp(st);
            hp.PutInt("HP3", f.AttackerLeft > 0 ? 1 : 0);
            b.PutSFSObject("B7", hp);
            return b;
        }

        // heroes: those HP2 names (all the player's when null).
        internal static SFSObject Hp(PlayerState st, IEnumerable<PlayerState.Hero> heroes = null)
        {
            var hp = new SFSObject();
            hp.PutInt("HP1", st.SoldierCount);
            var counts = new SFSArray();
            foreach (var h in heroes ?? st.Heroes)
            {
                var o = new SFSObject();
                o.PutDouble("H1", h.OwnerHeroID); o.PutInt("H2", h.SoldierCount);
                counts.AddSFSObject(o);
            }
            hp.PutSFSArray("HP2", counts);
            return hp;
        }

        // A hero's soldier limit (VoUdHero.GetMaxSoldierCount less the bonuses): ehero SoldierCount and SoldierAddCount a level past the first.
        internal static int MaxSoldiers(GameZone zone, PlayerState.Hero h)
        {
            var e = zone.Row("ehero", "idx", h.EHeroID);
            return e == null ? h.SoldierCount : e.Int("SoldierCount") + e.Int("SoldierAddCount") * Math.Max(0, h.Level - 1);
        }

        // The player's soldiers (st.SoldierCount counts the heroes' too) that no hero holds go to the heroes, the selected formation's
        // first, each up to its limit. Returns the heroes whose counts changed.
        internal static List<PlayerState.Hero> Reinforce(GameZone zone, PlayerState st)
        {
            int free = st.SoldierCount - Soldiers(st.Heroes);
            var changed = new List<PlayerState.Hero>();
            foreach (var h in FormationHeroes(st).Where(h => h != null).Concat(st.Heroes).Distinct())
            {
                int give = Math.Min(free, MaxSoldiers(zone, h) - h.SoldierCount);
                if (give <= 0) continue;
                h.SoldierCount += give; free -= give;
                changed.Add(h);
            }
            return changed;
        }

        internal static SFSObject Side(GameZone zone, PlayerState st)
        {
            var f = st.Formations.Find(x => x.IsSelected == 1);
            return Side(zone, st, f?.EBattleFormationID ?? 1, FormationHeroes(st));
        }

        // The side of a formation held elsewhere (the colosseum's): its ebattleformation and its heroes by slot (null: empty).
        internal static SFSObject Side(GameZone zone, PlayerState st, int formation, List<PlayerState.Hero> heroes)
        {
            var s = new SFSObject();
            s.PutUtfString("S1", st.NickName);
            s.PutDoubleArray("S2", new[] { st.OwnerPlayerID, 0, 0 });
            var r = st.Research;
            s.PutIntArray("S3", new[] { st.Level, st.EPlayerTitleID, r[10], r[14], r[15], r[16], r[17], r[18], r[19], r[20], r[21], formation });
            for (int k = 0, n = 4; k < heroes.Count; k++)
            {
                var h = heroes[k];
                if (h == null || h.SoldierCount <= 0) continue;
                int max = MaxSoldiers(zone, h);
                var o = new SFSObject();
                o.PutIntArray("H1", new[] { k + 1, h.EHeroID, h.Level, h.ESoldierTitleID, h.SoldierCount, h.NormalAttack, h.NormalDefence,
                    h.SkillAttack, h.SkillDefence, h.MagicAttack, h.MagicDefence, Math.Max(max, h.SoldierCount), h.LeaderShip, h.Brave, h.Intellect });
                o.PutDoubleArray("H2", new[] { 0, h.Evasion, h.Critical, h.CounterAttack, h.Resist, 0, 0 });
                s.PutSFSObject("S" + n++, o);
            }
            return s;
        }
    }
}
