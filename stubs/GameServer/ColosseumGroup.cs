// Stand-in for the game server (game zone): the Colosseum.* requests (NetSendColosseum): the colosseum's standing, challengers
// (the server's other characters), buying a challenge, clearing the waiting time, the reward, and a challenge fought.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ColosseumGroup : IRequestGroup
    {
        // One character's colosseum standing (VoUdColosseumPlayer), kept for the server's life.
        sealed class Arena
        {
            public int RankingPoint, StatPoint, BattleCountOfDay, MaxBattleCount, RandomCount, TodayPullCount;
            public bool ReceiveRequital;
            public Dictionary<int, int> Items = new Dictionary<int, int>();   // ecolosseumitem idx -> count
            public List<(int Id, double[] Heroes)> Formations;                // the colosseum's formations (ebattleformation), hero ids by slot
            public int Selected;
            public Dictionary<double, int[]> Slots = new Dictionary<double, int[]>();   // a hero's five item slots (ecolosseumitem, 0: empty, -1: locked)
            public Dictionary<double, int> SlotPoints = new Dictionary<double, int>();  // the colosseum points paid for opening a hero's slots
            public Dictionary<double, int[]> Stats = new Dictionary<double, int[]>();   // a hero's colosseum stats, in Colosseum.SETSTAT's order
            public long WaitEndsAt;   // server clock (ms)
        }

        // A fight kept for its replay (VoUdColosseumReplay, Colosseum.REPLAY): both sides as they went in, the outcome and its seed.
        sealed class Replay
        {
            public double Id, StartTime, AttackerId, DefenderId;
            public string Attacker, Defender;
            public int Result, AttackerLeft, DefenderLeft, Seed, Ranking;
            public SFSObject AttackSide, DefenceSide;
        }

        readonly GameZone zone;
        readonly List<Replay> replays = new List<Replay>();
        readonly Dictionary<double, Arena> arenas = new Dictionary<double, Arena>();
        internal ColosseumGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Colosseum";

        DataRow Config => zone.Rows("colosseumconfig")[0];

        Arena Of(PlayerState st)
        {
            if (!arenas.TryGetValue(st.OwnerPlayerID, out var a))
                arenas[st.OwnerPlayerID] = a = new Arena { MaxBattleCount = Config.Int("BattleCount"), RandomCount = Config.Int("DefaultRandomCount") };
            return a;
        }

        // Every formation of ebattleformation, empty at first, the first one selected.
        List<(int Id, double[] Heroes)> FormationsOf(Arena a)
        {
            if (a.Formations == null)
            {
                a.Formations = zone.Rows("ebattleformation").Select(x => (x.Int("idx"), new double[5])).ToList();
                a.Selected = a.Formations.Count > 0 ? a.Formations[0].Id : 0;
            }
            return a.Formations;
        }

        // The heroes (by slot, null: empty) of the character's selected colosseum formation and the formation, as the colosseum fights.
        (int Id, List<PlayerState.Hero> Heroes) Fighters(PlayerState st)
        {
            var a = Of(st);
            var f = FormationsOf(a).Find(x => x.Id == a.Selected);
            return (a.Selected, (f.Heroes ?? new double[0]).Select(st.FindHero).ToList());
        }

        int Ranking(PlayerState st) => 1 + zone.States.Count(o => o != st && Of(o).RankingPoint > Of(st).RankingPoint);

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var a = Of(st);
            var r = new SFSObject();
            long now = PlayerState.Now();
            switch (cmd)
            {
                case "Colosseum.INFO": // -> C1 the standing, C2 the challengers, C3 the replays
                    r.PutSFSObject("C1", Standing(st, a, now));
                    r.PutSFSArray("C2", Challengers(st));
                    var mine = new SFSArray();
                    foreach (var x in replays.Where(x => x.AttackerId == st.OwnerPlayerID || x.DefenderId == st.OwnerPlayerID).Reverse().Take(Config.Int("ReplayCount")))
                    {
                        var o = new SFSObject();
                        o.PutDouble("R1", x.Id); o.PutDouble("R2", x.StartTime); o.PutUtfString("R3", x.Attacker); o.PutDouble("R4", x.AttackerId);
                        o.PutUtfString("R5", x.Defender); o.PutDouble("R6", x.DefenderId); o.PutInt("R7", x.Result); o.PutInt("R8", x.Ranking);
                        mine.AddSFSObject(o);
                    }
                    r.PutSFSArray("C3", mine);
                    s.SendExt("COLOSSEUM_INFO", r);
                    break;
                case "Colosseum.BUYCOUNT": // one more challenge today for gold -> C1 the day's limit, C2 the gold left
                    st.Point -= Config.Int("AddCountNeedPoint");
                    r.PutInt("C1", ++a.MaxBattleCount); r.PutInt("C2", st.Point);
                    s.SendExt("COLOSSEUM_BUYCOUNT", r);
                    break;
                case "Colosseum.INITTIME": // the waiting time cleared for gold (VBtnChallenger: a gold a started InitPoint seconds) -> C1 the gold left
                    int left = (int)Math.Max(0, (a.WaitEndsAt - now) / 1000);
                    st.Point -= left / Config.Int("InitPoint") + 1;
                    a.WaitEndsAt = 0;
                    r.PutInt("C1", st.Point);
                    s.SendExt("COLOSSEUM_INIT", r);
                    break;
                case "Colosseum.REQUITAL": // C1 the reward type (ecolosseumrequitaltype) -> C1 coins, C2 fame, C3 colosseum points, C6 gold (the totals)
                    var type = zone.Row("ecolosseumrequitaltype", "idx", p.GetInt("C1"));
                    var rows = zone.Rows("ecolosseumrequital");
                    var req = rows.Find(x => x.Int("idx") == Ranking(st)) ?? rows[rows.Count - 1];
                    if (type == null || a.ReceiveRequital) return;
                    st.Point -= type.Int("NeedPoint");
                    st.Coin += req.Int("Coin") * type.Int("CoinValue");
                    st.Fame += req.Int("Fame") * type.Int("FameValue");
                    a.StatPoint += (int)(req.Int("ColPoint") * type.Num("PointValue"));
                    a.ReceiveRequital = true;
                    r.PutInt("C1", st.Coin); r.PutInt("C2", st.Fame); r.PutInt("C3", a.StatPoint); r.PutInt("C6", st.Point);
                    s.SendExt("COLOSSEUM_REQUITAL", r);
                    break;
                case "Colosseum.BUYITEM": // C1 the store's entry (ecolosseumshopitem), for colosseum points or gold -> C1 points, C2 gold, C3 the item
                    var sold = zone.Row("ecolosseumshopitem", "idx", p.GetInt("C1"));
                    if (sold == null) return;
                    a.StatPoint -= sold.Int("ColoPoint"); st.Point -= sold.Int("CashPoint");
                    int eitem = sold.Int("SellItemID");
                    a.Items[eitem] = a.Items.GetValueOrDefault(eitem) + 1;
                    r.PutInt("C1", a.StatPoint); r.PutInt("C2", st.Point); r.PutSFSObject("C3", Item(st, eitem, a.Items[eitem]));
                    s.SendExt("COLOSSEUM_BUY", r);
                    break;
                case "Colosseum.REPLAY": // C1 the replay -> C1 {R1 seed, R2/R3 soldiers left, R4 result, R5..R8 the sides' names and ids}, C2/C3 the
                    // sides: the asker's side first (the defender's replay is its own side's, the result turned)
                    var rp = replays.Find(x => x.Id == p.GetDouble("C1"));
                    if (rp == null) return;
                    bool att = rp.DefenderId != st.OwnerPlayerID;
                    var head = new SFSObject();
                    head.PutInt("R1", rp.Seed); head.PutInt("R2", att ? rp.AttackerLeft : rp.DefenderLeft); head.PutInt("R3", att ? rp.DefenderLeft : rp.AttackerLeft);
                    head.PutInt("R4", att ? rp.Result : rp.Result >= 6 ? 1 : 6);
                    head.PutUtfString("R5", att ? rp.Attacker : rp.Defender); head.PutDouble("R6", att ? rp.AttackerId : rp.DefenderId);
                    head.PutUtfString("R7", att ? rp.Defender : rp.Attacker); head.PutDouble("R8", att ? rp.DefenderId : rp.AttackerId);
                    r.PutSFSObject("C1", head); r.PutSFSObject("C2", att ? rp.AttackSide : rp.DefenceSide); r.PutSFSObject("C3", att ? rp.DefenceSide : rp.AttackSide);
                    s.SendExt("COLOSSEUM_REPLAY", r);
                    break;
                case "Colosseum.HEROINFO": // -> C2 the colosseum items held [{I1 id, I2 ecolosseumitem, I3 count}]
                    var items = new SFSArray();
                    foreach (var kv in a.Items) items.AddSFSObject(Item(st, kv.Key, kv.Value));
                    r.PutSFSArray("C2", items);
                    s.SendExt("COLOSSEUM_HEROINFO", r);
                    break;
                case "Colosseum.SETSTAT": // C1 the hero, C2..C11 the points added to soldiers, leadership, bravery, intellect, attacks and
                    // defences, a colosseum point (HPPoint) each -> C1 the points left, C2 the hero, C3 its stats
                    double hid = p.GetDouble("C1");
                    if (st.FindHero(hid) == null) return;
                    if (!a.Stats.TryGetValue(hid, out var stats)) a.Stats[hid] = stats = new int[10];
                    for (int i = 0; i < 10; i++) { int add = Math.Max(0, p.GetInt("C" + (i + 2))); stats[i] += add; a.StatPoint -= add * Config.Int("HPPoint"); }
                    r.PutInt("C1", a.StatPoint); r.PutDouble("C2", hid); r.PutIntArray("C3", stats);
                    s.SendExt("COLOSSEUM_SETSTAT", r);
                    break;
                case "Colosseum.RETURNSTAT": // C1 the hero, C2 the way (ecolosseumreturntype idx + 1; above 1 for gold): its colosseum stats back
                    // as points at the way's rate -> C1 the hero, C2 gold, C3 the points
                    double th = p.GetDouble("C1");
                    var way = zone.Row("ecolosseumreturntype", "idx", p.GetInt("C2") - 1);
                    if (way == null || !a.Stats.TryGetValue(th, out var given)) return;
                    st.Point -= way.Int("Point");
                    a.StatPoint += given.Sum() * (int)Math.Round(way.Num("ReturnRate") * Config.Int("HPPoint"));
                    a.Stats.Remove(th);
                    r.PutDouble("C1", th); r.PutInt("C2", st.Point); r.PutInt("C3", a.StatPoint);
                    s.SendExt("COLOSSEUM_RETURN", r);
                    break;
                case "Colosseum.EQUIP": // C1 the hero, C2 the item, C3 the slot (1..5): a held item goes in, the one there back to the items
                    // -> C1 hero, C2 slot, C3/C4 the item and its count left, C5/C6 the item taken out and its count
                    double eh = p.GetDouble("C1");
                    int put = p.GetInt("C2"), slot = p.GetInt("C3");
                    if (st.FindHero(eh) == null || slot < 1 || slot > 5 || a.Items.GetValueOrDefault(put) <= 0) return;
                    if (!a.Slots.TryGetValue(eh, out var slots)) a.Slots[eh] = slots = new int[5];
                    int off = slots[slot - 1];
                    a.Items[put]--; slots[slot - 1] = put;
                    r.PutDouble("C1", eh); r.PutInt("C2", slot); r.PutInt("C3", put); r.PutInt("C4", a.Items[put]);
                    if (off > 0) { a.Items[off] = a.Items.GetValueOrDefault(off) + 1; r.PutInt("C5", off); r.PutInt("C6", a.Items[off]); }
                    s.SendExt("COLOSSEUM_EQUIP", r);
                    break;
                case "Colosseum.RELEASE": // C1 the hero, C2 the slot: its item back to the items -> C1 hero, C2 slot, C3/C4 the item and its count
                    double rh = p.GetDouble("C1");
                    int rs = p.GetInt("C2");
                    if (!a.Slots.TryGetValue(rh, out var held) || rs < 1 || rs > 5 || held[rs - 1] <= 0) return;
                    int back = held[rs - 1];
                    held[rs - 1] = 0; a.Items[back] = a.Items.GetValueOrDefault(back) + 1;
                    r.PutDouble("C1", rh); r.PutInt("C2", rs); r.PutInt("C3", back); r.PutInt("C4", a.Items[back]);
                    s.SendExt("COLOSSEUM_RELEASE", r);
                    break;
                case "Colosseum.OEPNSLOT": // (sic) C1 the hero, C2 a locked slot: opened for colosseum points (NeedPointOpenSlot2..5 by the
                    // slots open before it) -> C1 hero, C2 slot, C3 the points left
                    double oh = p.GetDouble("C1");
                    int os = p.GetInt("C2");
                    if (st.FindHero(oh) == null || !a.Slots.TryGetValue(oh, out var locked) || os < 1 || os > 5 || locked[os - 1] >= 0) return;
                    int cost = Config.Int("NeedPointOpenSlot" + (locked.Count(x => x >= 0) + 1));
                    a.StatPoint -= cost; a.SlotPoints[oh] = a.SlotPoints.GetValueOrDefault(oh) + cost;
                    locked[os - 1] = 0;
                    r.PutDouble("C1", oh); r.PutInt("C2", os); r.PutInt("C3", a.StatPoint);
                    s.SendExt("COLOSSEUM_OPENSLOT", r);
                    break;
                case "Colosseum.INITSLOT": // C1 the hero: its slots reset for gold (InitHeroSlot) to the first one open, their items back to the
                    // items and the points paid for opening them back -> C1 hero, C2 points, C3 gold, C4/C5 the items back and their counts
                    double ih = p.GetDouble("C1");
                    if (st.FindHero(ih) == null) return;
                    var slotsWere = a.Slots.GetValueOrDefault(ih) ?? new int[5];
                    var backs = slotsWere.Where(x => x > 0).Distinct().ToArray();
                    foreach (int x in slotsWere.Where(x => x > 0)) a.Items[x] = a.Items.GetValueOrDefault(x) + 1;
                    a.Slots[ih] = new[] { 0, -1, -1, -1, -1 };
                    a.StatPoint += a.SlotPoints.GetValueOrDefault(ih); a.SlotPoints.Remove(ih);
                    st.Point -= Config.Int("InitHeroSlot");
                    r.PutDouble("C1", ih); r.PutInt("C2", a.StatPoint); r.PutInt("C3", st.Point);
                    r.PutIntArray("C4", backs); r.PutIntArray("C5", backs.Select(x => a.Items[x]).ToArray());
                    s.SendExt("COLOSSEUM_INITSLOT", r);
                    break;
                case "Colosseum.FORMATIONINFO": // -> C1 [{C1 ebattleformation, C2..C6 the slots' heroes, C7 selected}]
                    var fl = new SFSArray();
                    foreach (var f in FormationsOf(a))
                    {
                        var o = new SFSObject();
                        o.PutInt("C1", f.Id);
                        for (int i = 0; i < 5; i++) o.PutDouble("C" + (i + 2), f.Heroes[i]);
                        o.PutInt("C7", f.Id == a.Selected ? 1 : 0);
                        fl.AddSFSObject(o);
                    }
                    r.PutSFSArray("C1", fl);
                    s.SendExt("COLOSSEUM_FORMATION", r);
                    break;
                case "Colosseum.SELECT": // C1 the formation -> C1 the selected one
                    if (!FormationsOf(a).Exists(f => f.Id == p.GetInt("C1"))) return;
                    a.Selected = p.GetInt("C1");
                    r.PutInt("C1", a.Selected);
                    s.SendExt("COLOSSEUM_SELECT", r);
                    break;
                case "Colosseum.ARRANGE": // C1 formation, C2 hero (-1: empty the slot), C3 the grid slot (ebattleformation OpenSlotIndex)
                    // -> C1, C2 as asked, C3 the formation's slot (1..5), C4 the hero's old one there (-1: none)
                    var cf = FormationsOf(a).Find(f => f.Id == p.GetInt("C1"));
                    var crow = zone.Row("ebattleformation", "idx", p.GetInt("C1"));
                    if (cf.Heroes == null || crow == null) return;
                    int k = BFormationGroup.SlotAt(crow, p.GetInt("C3"));
                    if (k < 0) return;
                    double hero = p.GetDouble("C2");
                    int was = BFormationGroup.Place(cf.Heroes, k, hero);
                    r.PutInt("C1", cf.Id); r.PutDouble("C2", hero); r.PutInt("C3", k + 1); r.PutInt("C4", was >= 0 && was != k ? was + 1 : -1);
                    s.SendExt("COLOSSEUM_ARRANGE", r);
                    break;
                case "Colosseum.BATTLE": // C1 the challenger: the sides' selected colosseum formations fight (BattleReplies' rule) -> C1/C2
                    // the sides, C3 result, C4/C5 soldiers left, C6 seed, C7 the waiting time, C8 new challengers, C9..C12 ranking points, points, today's count, ranking
                    var foe = zone.States.FirstOrDefault(x => x.OwnerPlayerID == p.GetDouble("C1"));
                    if (foe == null) return;
                    var (us, them) = (Fighters(st), Fighters(foe));
                    int ours = BattleReplies.Soldiers(us.Heroes), theirs = BattleReplies.Soldiers(them.Heroes);
                    int loss = Math.Min(ours, theirs);
                    bool won = ours > 0 && ours >= theirs;
                    a.RankingPoint += Config.Int(won ? "WinnerPoint" : "LoserPoint");
                    a.BattleCountOfDay++;
                    a.WaitEndsAt = now + Config.Int("WaittingTime") * 1000L;
                    var fight = new Replay { Id = replays.Count + 1, StartTime = now, AttackerId = st.OwnerPlayerID, Attacker = st.NickName,
                        DefenderId = foe.OwnerPlayerID, Defender = foe.NickName, Result = won ? 6 : 1, AttackerLeft = ours - loss,
                        DefenderLeft = theirs - loss, Seed = new Random().Next(1, 100000), Ranking = Ranking(st),
                        AttackSide = BattleReplies.Side(zone, st, us.Id, us.Heroes), DefenceSide = BattleReplies.Side(zone, foe, them.Id, them.Heroes) };
                    replays.Add(fight);
                    r.PutSFSObject("C1", fight.AttackSide); r.PutSFSObject("C2", fight.DefenceSide);
                    r.PutInt("C3", fight.Result); r.PutInt("C4", fight.AttackerLeft); r.PutInt("C5", fight.DefenderLeft); r.PutInt("C6", fight.Seed);
                    r.PutInt("C7", Config.Int("WaittingTime")); r.PutSFSArray("C8", Challengers(st));
                    r.PutInt("C9", a.RankingPoint); r.PutInt("C10", a.StatPoint); r.PutInt("C11", a.BattleCountOfDay); r.PutInt("C12", Ranking(st));
                    s.SendExt("COLOSSEUM_BATTLE", r);
                    break;
            }
        }

        SFSObject Standing(PlayerState st, Arena a, long now)
        {
            var o = new SFSObject();
            o.PutIntArray("C1", new[] { a.RankingPoint, a.StatPoint, a.BattleCountOfDay, a.MaxBattleCount,
                (int)Math.Max(0, (a.WaitEndsAt - now + 999) / 1000), Ranking(st), a.RandomCount, a.TodayPullCount });
            o.PutBool("C2", a.ReceiveRequital);
            return o;
        }

        static SFSObject Item(PlayerState st, int eitem, int count)
        {
            var it = new SFSObject();
            it.PutDouble("I1", st.OwnerPlayerID * 1000 + 900 + eitem); it.PutInt("I2", eitem); it.PutInt("I3", count);
            return it;
        }

        // The other characters, as many as the colosseum shows (EnemyPlayerCount): id, nickname, their first hero.
        SFSArray Challengers(PlayerState st)
        {
            var list = new SFSArray();
            foreach (var o in zone.States.Where(x => x != st).Take(Config.Int("EnemyPlayerCount")))
            {
                var c = new SFSObject();
                c.PutDouble("C1", o.OwnerPlayerID); c.PutUtfString("C2", o.NickName); c.PutInt("C3", o.Heroes.Count > 0 ? o.Heroes[0].EHeroID : 0);
                list.AddSFSObject(c);
            }
            return list;
        }
    }
}
