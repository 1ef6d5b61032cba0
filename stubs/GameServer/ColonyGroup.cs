// Stand-in for the game server (game zone): the colony (settlement) requests (NetSendColony): ColonyCity.INFO/LIST, Colony.* (move,
// scan, the move wait cleared with carts, carts and explosives bought, plunder, attacking and bombing a colonist, the ranking and
// its reward, leaving) and the medal shop ColonyShop.LIST/BUY. Each character's colonist is made on its first ColonyCity.INFO from
// colonyconfig, in its country's home camp (colony city = country id); the colony cities 5 and 6 are held by countries 1 and 2.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ColonyGroup : IRequestGroup
    {
        internal sealed class Colonist
        {
            public int City, Point, Medal, Bugle, Cart, Defence, BuyBugle, BuyDefence, BuyCart, BuyExplosive;
            public int[] Explosive = new int[3], PlunderCount = new int[4];
            public long[] PlunderEndsAt = new long[4], ScanEndsAt = new long[13];
            public long MoveEndsAt;   // server clock (ms)
            public bool RequitalTaken;
            public Dictionary<int, int> MedalShopBought = new Dictionary<int, int>();
        }

        readonly GameZone zone;
        readonly Dictionary<double, Colonist> colonists = new Dictionary<double, Colonist>();
        readonly int[] owners = { 0, 1, 2, 3, 0, 1, 2, 0 };   // colony city id -> the country holding it (0: none)
        internal ColonyGroup(GameZone zone) { this.zone = zone; }
        internal static ColonyGroup For(GameZone zone) => (ColonyGroup)zone.GroupOf("Colony");
        public string Group => "Colony";

        DataRow Config => zone.Rows("colonyconfig")[0];
        static int Secs(long endsAt) => (int)Math.Max(0, (endsAt - PlayerState.Now() + 999) / 1000);
        int Owner(int city) => city >= 0 && city < owners.Length ? owners[city] : 0;

        internal Colonist Of(PlayerState st)
        {
            if (!colonists.TryGetValue(st.OwnerPlayerID, out var c))
            {
                var cfg = Config;
                colonists[st.OwnerPlayerID] = c = new Colonist { City = Math.Max(1, st.ECountryTypeID), Defence = cfg.Int("DefaultDefence"),
                    Bugle = cfg.Int("DefaultBugle"), Cart = cfg.Int("DefaultCart") };
                c.Explosive[0] = cfg.Int("InitExplosiveCount");
            }
            return c;
        }

        // The characters with a colonist in a colony city, and one page (10) of them as @PlayerColonyS.
        IEnumerable<PlayerState> In(int city) => zone.States.Where(x => colonists.TryGetValue(x.OwnerPlayerID, out var c) && c.City == city).OrderBy(x => x.OwnerPlayerID);
        SFSArray Page(int city, int page)
        {
            var a = new SFSArray();
            foreach (var x in In(city).Skip(page * 10).Take(10))
            {
                var o = new SFSObject();
                o.PutDouble("C1", x.OwnerPlayerID); o.PutUtfString("C2", x.NickName); o.PutInt("C3", x.Level); o.PutInt("C4", x.ECountryTypeID);
                o.PutInt("C5", city); o.PutInt("C6", Of(x).Defence);
                a.AddSFSObject(o);
            }
            return a;
        }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var c = Of(st);
            var cfg = Config;
            var r = new SFSObject();
            switch (cmd)
            {
                case "ColonyCity.INFO": // -> C1 [{C1 colony city, C2 country}], C2 {C1 id, C2 the 22 numbers, C3 scan waits (s) by city}, C3 the countries' total and day points
                    var cities = new SFSArray();
                    foreach (var row in zone.Rows("ecolonycity")) { var o = new SFSObject(); o.PutInt("C1", row.Int("idx")); o.PutInt("C2", Owner(row.Int("idx"))); cities.AddSFSObject(o); }
                    r.PutSFSArray("C1", cities);
                    var me = new SFSObject();
                    me.PutDouble("C1", st.OwnerPlayerID);
                    me.PutIntArray("C2", new[] { c.Point, c.Medal, c.Bugle, c.Cart, c.Defence, c.Explosive[0], c.Explosive[1], c.Explosive[2],
                        c.PlunderCount[0], Secs(c.PlunderEndsAt[0]), c.PlunderCount[1], Secs(c.PlunderEndsAt[1]), c.PlunderCount[2], Secs(c.PlunderEndsAt[2]),
                        c.PlunderCount[3], Secs(c.PlunderEndsAt[3]), c.City, Secs(c.MoveEndsAt), c.BuyBugle, c.BuyDefence, c.BuyCart, c.BuyExplosive });
                    me.PutIntArray("C3", c.ScanEndsAt.Select(Secs).ToArray());
                    r.PutSFSObject("C2", me);
                    var pts = Enumerable.Range(1, 3).Select(k => zone.States.Where(x => x.ECountryTypeID == k && colonists.ContainsKey(x.OwnerPlayerID)).Sum(x => Of(x).Point)).ToArray();
                    r.PutIntArray("C3", pts.Concat(pts).ToArray());
                    s.SendExt("COLONY_INFO", r);
                    break;
                case "ColonyCity.LIST": // {i C1 colony city, i C2 page (0-based)} -> C1 [@PlayerColonyS], C2 city, C3 players there, C4 its scan wait (s)
                    int city = p.GetInt("C1");
                    r.PutSFSArray("C1", Page(city, p.GetInt("C2"))); r.PutInt("C2", city); r.PutInt("C3", In(city).Count()); r.PutInt("C4", Secs(c.ScanEndsAt[city - 1]));
                    s.SendExt("COLONY_LIST", r);
                    break;
                case "Colony.MOVE": // {i C1 colony city}: the colonist moves there and waits MigrationTime -> C1 city, C2 its country, C3 wait (s), C4/C5 the city and country again
                    c.City = p.GetInt("C1"); c.MoveEndsAt = PlayerState.Now() + cfg.Int("MigrationTime") * 1000L;
                    r.PutInt("C1", c.City); r.PutInt("C2", Owner(c.City)); r.PutInt("C3", Secs(c.MoveEndsAt)); r.PutInt("C4", c.City); r.PutInt("C5", Owner(c.City));
                    s.SendExt("COLONY_MOVE", r);
                    break;
                case "Colony.SCAN": // {i C1 colony city}: NeedScanPoint gold, a ScanTime wait -> C1 gold, C2 wait (s), C3 city
                    int scanned = p.GetInt("C1");
                    st.Point -= cfg.Int("NeedScanPoint"); c.ScanEndsAt[scanned - 1] = PlayerState.Now() + cfg.Int("ScanTime") * 1000L;
                    r.PutInt("C1", st.Point); r.PutInt("C2", Secs(c.ScanEndsAt[scanned - 1])); r.PutInt("C3", scanned);
                    s.SendExt("COLONY_SCAN", r);
                    break;
                case "Colony.INITMOVETIME": // the move wait cleared for one cart each MigrationCart seconds left -> C1 carts
                    c.Cart -= (int)Math.Ceiling(Secs(c.MoveEndsAt) / (double)cfg.Int("MigrationCart")); c.MoveEndsAt = 0;
                    r.PutInt("C1", c.Cart);
                    s.SendExt("COLONY_INITMOVETIME", r);
                    break;
                case "Colony.BUYITEM": // {i C1 ecolonyitem}: ItemCount of it for ItemPrice gold (type 7: exploit for CartCount carts) -> C1 item, C2 the count now, C3 gold, C4 carts
                    var item = zone.Row("ecolonyitem", "idx", p.GetInt("C1"));
                    int n = item.Int("ItemCount"), type = item.Int("EColonyItemTypeID"), now = 0;
                    switch (type)
                    {
                        case 1: case 2: case 3: now = c.Explosive[type - 1] += n; c.BuyExplosive += n; break;
                        case 4: now = c.Bugle += n; c.BuyBugle += n; break;
                        case 5: now = c.Cart += n; c.BuyCart += n; break;
                        case 6: now = c.Defence += n; c.BuyDefence += n; break;
                        case 7: now = st.Exploit += n; c.Cart -= item.Int("CartCount"); break;
                    }
                    if (type != 7) st.Point -= item.Int("ItemPrice");
                    r.PutInt("C1", item.Int("idx")); r.PutInt("C2", now); r.PutInt("C3", st.Point); r.PutInt("C4", c.Cart);
                    s.SendExt("COLONY_BUYITEM", r);
                    break;
                case "Colony.PLUNDER": // {i C1 colony city, i C2 eplundertype}: NeedPoint gold; the city's coins and exploit x ResourcPN %, its item, the type's item -> COLONY_PLUNDER
                    Plunder(s, st, c, zone.Row("ecolonycity", "idx", p.GetInt("C1")), zone.Row("eplundertype", "idx", p.GetInt("C2")));
                    break;
                case "Colony.EXPLOSIVE": // {d C1 colonist, i C2 eexplosive, i C3 page}: one explosive used; the target loses DecreaseDefence, waits IncreaseMigrationTime more -> C1..C3 explosives, C4 the explosive, C5, C6 the target's page, C7 points, C8 1
                    Bomb(s, c, p.GetDouble("C1"), zone.Row("eexplosive", "idx", p.GetInt("C2")), p.GetInt("C3"));
                    break;
                case "Colony.ATTACK": // {d C1 colonist, i C2 colony city, i C3 page}: a battle, or COLONY_NONPLAYER when the colonist is not there
                    Attack(s, st, c, p.GetDouble("C1"), p.GetInt("C2"), p.GetInt("C3"));
                    break;
                case "Colony.RANKING": // {i C1 country} -> C1 country, C2 [@ColonyRanking] its colonists by colony points
                    int country = p.GetInt("C1");
                    var ranks = new SFSArray();
                    foreach (var (x, i) in Ranking(country).Select((x, i) => (x, i)))
                    {
                        var o = new SFSObject();
                        o.PutInt("P1", i + 1); o.PutDouble("P2", x.OwnerPlayerID); o.PutUtfString("P3", x.NickName); o.PutInt("P4", x.Level);
                        o.PutInt("P5", Of(x).Point); o.PutBool("P6", Of(x).RequitalTaken);
                        ranks.AddSFSObject(o);
                    }
                    r.PutInt("C1", country); r.PutSFSArray("C2", ranks);
                    s.SendExt("COLONY_RANKING", r);
                    break;
                case "Colony.RANKINGREQUITAL": // the ecolonyranking reward of one's rank in one's country: medals, explosives, an item -> C1..C3 explosives, C7 medals, C8 points, C9 rank, C10? item
                    int rank = Ranking(st.ECountryTypeID).FindIndex(x => x == st) + 1;
                    var reward = zone.Row("ecolonyranking", "idx", rank);
                    if (reward == null || c.RequitalTaken) return;
                    c.RequitalTaken = true; c.Medal += reward.Int("MedalCount");
                    if (reward.Int("EExplosiveID") > 0) c.Explosive[reward.Int("EExplosiveID") - 1] += reward.Int("ExplosiveCount");
                    r.PutInt("C1", c.Explosive[0]); r.PutInt("C2", c.Explosive[1]); r.PutInt("C3", c.Explosive[2]);
                    r.PutInt("C7", c.Medal); r.PutInt("C8", c.Point); r.PutInt("C9", rank);
                    if (reward.Int("EItemTypeID") > 0) r.PutSFSObject("C10", Give(st, reward.Int("EItemTypeID"), reward.Int("EItemID"), reward.Int("ItemCount")).ToSfs());
                    s.SendExt("COLONY_RANKINGREQITAL", r);
                    break;
                case "Colony.EXIT":
                    s.SendExt("COLONY_EXIT", r);
                    break;
            }
        }

        List<PlayerState> Ranking(int country) =>
            zone.States.Where(x => x.ECountryTypeID == country && colonists.ContainsKey(x.OwnerPlayerID)).OrderByDescending(x => Of(x).Point).ThenBy(x => x.OwnerPlayerID).ToList();

        void Plunder(Session s, PlayerState st, Colonist c, DataRow city, DataRow type)
        {
            int slot = city.Int("idx") - 4, pn = type.Int("ResourcPN");
            st.Point -= type.Int("NeedPoint");
            st.Coin += city.Int("DefaultPlunderCoin") * pn / 100;
            st.Exploit += city.Int("DefaultPlunderExploit") * pn / 100;
            c.PlunderCount[slot]++; c.PlunderEndsAt[slot] = PlayerState.Now() + Config.Int("PlunderTime") * 1000L;
            var items = new SFSArray();
            items.AddSFSObject(Give(st, city.Int("PlunderEItemTypeID"), city.Int("PlunderEItemID"), city.Int("PlunderItemCount")).ToSfs());
            if (type.Int("EItemTypeID") > 0) items.AddSFSObject(Give(st, type.Int("EItemTypeID"), type.Int("EItemID"), type.Int("ItemCount")).ToSfs());
            var r = new SFSObject();
            r.PutInt("C1", city.Int("idx")); r.PutInt("C2", c.PlunderCount[slot]); r.PutInt("C3", Secs(c.PlunderEndsAt[slot]));
            r.PutInt("C4", st.Point); r.PutInt("C5", st.Coin); r.PutInt("C6", st.Exploit); r.PutInt("C7", st.ExpBook);
            r.PutSFSArray("C8", items); r.PutInt("C9", type.Int("idx"));
            s.SendExt("COLONY_PLUNDER", r);
        }

        void Bomb(Session s, Colonist c, double target, DataRow bomb, int page)
        {
            var t = zone.States.FirstOrDefault(x => x.OwnerPlayerID == target);
            int kind = bomb.Int("idx");
            c.Explosive[kind - 1]--;
            if (t != null) { var tc = Of(t); tc.Defence = Math.Max(0, tc.Defence - bomb.Int("DecreaseDefence")); tc.MoveEndsAt = Math.Max(tc.MoveEndsAt, PlayerState.Now()) + bomb.Int("IncreaseMigrationTime") * 1000L; }
            var r = new SFSObject();
            r.PutInt("C1", c.Explosive[0]); r.PutInt("C2", c.Explosive[1]); r.PutInt("C3", c.Explosive[2]);
            r.PutInt("C4", kind); r.PutBool("C5", false);   // C4: the explosive thrown (VColonyBombPopup.OnSucess names it)
            r.PutSFSArray("C6", t == null ? new SFSArray() : Page(Of(t).City, page)); r.PutInt("C7", c.Point); r.PutInt("C8", 1);
            s.SendExt("COLONY_EXPLOSIVE", r);
        }

        void Attack(Session s, PlayerState st, Colonist c, double target, int city, int page)
        {
            var t = zone.States.FirstOrDefault(x => x.OwnerPlayerID == target && colonists.TryGetValue(x.OwnerPlayerID, out var tc) && tc.City == city);
            var r = new SFSObject();
            if (t == null)
            {
                r.PutSFSArray("C1", Page(city, page));
                s.SendExt("COLONY_NONPLAYER", r);
                return;
            }
            // the player's formation against the colonist's; a win (ecolonybattle 6) or a loss (1) sets both defences, medals, points
            var f = BattleReplies.Fight(zone, st, BattleReplies.FormationSoldiers(t));
            var tc = Of(t);
            var side = BattleReplies.Side(zone, t);
            var result = zone.Row("ecolonybattle", "idx", f.Result);
            c.Defence = Math.Max(0, c.Defence - result.Int("PlayerDamege")); tc.Defence = Math.Max(0, tc.Defence - result.Int("EnemyDemage"));
            c.Medal += result.Int("ReceiveMedal"); c.Point += result.Int("ReceivePoint"); c.Bugle = Math.Max(0, c.Bugle - 1);
            var cs = new SFSObject();
            cs.PutInt("CS1", c.Point); cs.PutInt("CS2", c.Medal); cs.PutInt("CS3", c.Bugle); cs.PutInt("CS4", c.Defence); cs.PutInt("CS5", c.City);
            cs.PutInt("CS6", city); cs.PutInt("CS7", Owner(city)); cs.PutInt("CS8", c.City); cs.PutInt("CS9", Owner(c.City));
            cs.PutInt("CS10", result.Int("ReceiveMedal")); cs.PutInt("CS11", result.Int("ReceivePoint"));
            cs.PutSFSArray("C11", Page(city, page));
            r.PutSFSObject("C1", BattleReplies.Battle(zone, st, f, side)); r.PutSFSObject("C2", cs);
            s.SendExt("COLONY_ATTACK", r);
        }

        // An item put in the storage (normal items and boxes join their stack).
        static PlayerState.Item Give(PlayerState st, int type, int id, int count)
        {
            var it = type == 2 ? null : st.Items.Find(i => i.EItemTypeID == type && i.EItemID == id && i.OwnerHeroID == 0 && i.IsTempItem == 0);
            if (it != null) { it.Count += count; return it; }
            st.Items.Add(it = new PlayerState.Item { OwnerItemID = st.Items.Select(i => i.OwnerItemID).DefaultIfEmpty(st.OwnerPlayerID * 1000).Max() + 1,
                EItemID = id, EItemTypeID = type, Count = count, Level = 1 });
            return it;
        }
        internal static PlayerState.Item GiveItem(PlayerState st, int type, int id, int count) => Give(st, type, id, count);
    }

    // ColonyCity.INFO / ColonyCity.LIST: answered with the colony's other requests.
    internal sealed class ColonyCityGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal ColonyCityGroup(GameZone zone) { this.zone = zone; }
        public string Group => "ColonyCity";
        public void Handle(Session s, string cmd, ISFSObject p) => ColonyGroup.For(zone).Handle(s, cmd, p);
    }

    // The medal shop (ColonyShop.*, VColonyStoreTab): emedalshopitem rows for NeedMedal medals.
    internal sealed class ColonyShopGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal ColonyShopGroup(GameZone zone) { this.zone = zone; }
        public string Group => "ColonyShop";

        ColonyGroup Colony => ColonyGroup.For(zone);

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var c = Colony.Of(st);
            var r = new SFSObject();
            switch (cmd)
            {
                case "ColonyShop.LIST": // {i C1 page} -> List [{C1 emedalshopitem, C2 left today (Count a day)}]
                    var list = new SFSArray();
                    foreach (var row in zone.Rows("emedalshopitem")) { var o = new SFSObject(); o.PutInt("C1", row.Int("idx")); o.PutInt("C2", row.Int("Count") - c.MedalShopBought.GetValueOrDefault(row.Int("idx"))); list.AddSFSObject(o); }
                    r.PutSFSArray("List", list);
                    s.SendExt("COLONYSHOP_LIST", r);
                    break;
                case "ColonyShop.BUY": // {i C1 emedalshopitem}: one of its item for NeedMedal medals -> C1 the item, C2 medals, C3 idx, C4 left today, C5 an item used up (0: none)
                    var item = zone.Row("emedalshopitem", "idx", p.GetInt("C1"));
                    c.Medal -= item.Int("NeedMedal");
                    int idx = item.Int("idx");
                    c.MedalShopBought[idx] = c.MedalShopBought.GetValueOrDefault(idx) + 1;
                    r.PutSFSObject("C1", ColonyGroup.GiveItem(st, item.Int("EItemTypeID"), item.Int("EItemID"), 1).ToSfs());
                    r.PutInt("C2", c.Medal); r.PutInt("C3", idx); r.PutInt("C4", item.Int("Count") - c.MedalShopBought[idx]); r.PutDouble("C5", 0);
                    s.SendExt("COLONYSHOP_BUY", r);
                    break;
            }
        }
    }
}
