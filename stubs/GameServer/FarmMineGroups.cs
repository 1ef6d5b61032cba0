// Stand-in for the game server (game zone): the Farm.* and Mine.* requests (NetSendResourceProduct, the farm and mine maps, screens 7
// and 8): a city's ecity FarmCount / MineCount sites, 16 a page (site n: eresourceproduct (n-1)%16+1), held by the city's resource
// guard (ecity ResourceEBattleArmyID) until a player wins one (a fight against the guard or the holder's formation) for ecity
// OccupationTime; given up, or checked when the time is over (the yield, ecity Food/CoinProductValue x eresourceproduct PN, paid).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal abstract class ResourceSites : IRequestGroup
    {
        sealed class Site { internal PlayerState Owner; internal long EndsAt; }
        static readonly ConditionalWeakTable<GameZone, Dictionary<double, Site>> sites = new ConditionalWeakTable<GameZone, Dictionary<double, Site>>();
        readonly GameZone zone;
        readonly string k, count, value, pn, reply;   // the key letter (F/M), ecity count and value columns, eresourceproduct column, reply prefix
        protected ResourceSites(GameZone zone, string k, string count, string value, string pn, string reply)
        { this.zone = zone; this.k = k; this.count = count; this.value = value; this.pn = pn; this.reply = reply; }
        public abstract string Group { get; }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            string name = cmd.Substring(cmd.IndexOf('.') + 1);
            if (name == "LIST") // {i 1 city, i 2 page} -> 1 page, 2 [the page's sites]
            {
                int city = p.GetInt(k + "1"), page = p.GetInt(k + "2");
                int n = zone.Row("ecity", "idx", city)?.Int(count) ?? 0;
                var list = new SFSArray();
                for (int i = (page - 1) * 16 + 1; i <= Math.Min(n, page * 16); i++) list.AddSFSObject(SiteSfs(city * 1000 + i));
                r.PutInt(k + "1", page); r.PutSFSArray(k + "2", list);
                s.SendExt(reply + "_LIST", r);
                return;
            }
            double id = p.GetDouble(k + "1");
            var site = Of(id);
            switch (name)
            {
                case "INFO": // -> 1 the site
                    r.PutSFSObject(k + "1", SiteSfs(id));
                    s.SendExt(reply + "_INFO", r);
                    break;
                case "OCCUPATION": // -> 1 the battle, 2 the battle cooldown (@WT), 3 military command, 4 the site
                    int guard = zone.Row("ecity", "idx", (int)(id / 1000))?.Int("ResourceEBattleArmyID") ?? 0;
                    var f = BattleReplies.Fight(zone, st, site.Owner == null ? BattleReplies.NpcSoldiers(zone, guard) : BattleReplies.FormationSoldiers(site.Owner));
                    st.MilitaryCommand = Math.Max(0, st.MilitaryCommand - 1);
                    if (f.Result >= 6)
                    {
                        site.Owner = st;
                        site.EndsAt = PlayerState.Now() + (zone.Row("ecity", "idx", (int)(id / 1000))?.Int("OccupationTime") ?? 0) * 1000L;
                    }
                    var wait = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == 7);
                    if (wait == null) st.WaittingTimes.Add(wait = new PlayerState.WaittingTime { OwnerWaittingTimeID = st.OwnerPlayerID * 1000 + 700, EWaittingTimeTypeID = 7 });
                    wait.IsWait = 1; wait.EndsAt = PlayerState.Now() + 60 * 1000L;
                    r.PutSFSObject(k + "1", BattleReplies.Battle(zone, st, f, site.Owner == null || site.Owner == st ? null : BattleReplies.Side(zone, site.Owner)));
                    r.PutSFSObject(k + "2", wait.ToSfs(PlayerState.Now())); r.PutInt(k + "3", st.MilitaryCommand); r.PutSFSObject(k + "4", SiteSfs(id));
                    s.SendExt(reply + "_OCCUPATION", r);
                    break;
                case "GIVEUP": // -> 1 the site, held by the guard again
                    if (site.Owner != st) return;
                    site.Owner = null;
                    r.PutSFSObject(k + "1", SiteSfs(id));
                    s.SendExt(reply + "_GIVEUP", r);
                    break;
                case "CHECK": // the holding time over: the yield paid, the site back to the guard -> 1 the site, 2 food (farm) or coins (mine)
                    if (site.Owner != st || site.EndsAt > PlayerState.Now()) return;
                    site.Owner = null;
                    int yield = (int)((zone.Row("ecity", "idx", (int)(id / 1000))?.Num(value) ?? 0) * (zone.Row("eresourceproduct", "idx", Product(id))?.Num(pn) ?? 0));
                    if (k == "F") st.Food += yield; else st.Coin += yield;
                    r.PutSFSObject(k + "1", SiteSfs(id)); r.PutInt(k + "2", k == "F" ? st.Food : st.Coin);
                    s.SendExt(reply + "_CHECK", r);
                    break;
            }
        }

        Site Of(double id)
        {
            var all = sites.GetOrCreateValue(zone);
            if (!all.TryGetValue(id, out var site)) all[id] = site = new Site();
            return site;
        }

        static int Product(double id) => ((int)(id % 1000) - 1) % 16 + 1;

        // NetReciveResourceProduct.ConvertFarm / ConvertMine: 1 id, 2 eresourceproduct, 3 page, 4 holder (-1 the guard), 5 holder's nick (the
        // guard's ebattlenpc Name),
        // 6 city, 7 level, 8 guild (-1), 9 guild mark, 10 country, 11 holding s left, 12 bonus
        SFSObject SiteSfs(double id)
        {
            var site = Of(id);
            var o = new SFSObject();
            int city = (int)(id / 1000), n = (int)(id % 1000);
            var guard = zone.Row("ebattlenpc", "idx", zone.Row("ecity", "idx", city)?.Int("ResourceEBattleArmyID") ?? 0);
            o.PutDouble(k + "1", id); o.PutInt(k + "2", Product(id)); o.PutInt(k + "3", (n - 1) / 16 + 1);
            o.PutDouble(k + "4", site.Owner?.OwnerPlayerID ?? -1); o.PutUtfString(k + "5", site.Owner?.NickName ?? guard?["Name"] ?? "");
            o.PutInt(k + "6", city); o.PutInt(k + "7", site.Owner?.Level ?? guard?.Int("NPCLevel") ?? 1);
            o.PutDouble(k + "8", -1); o.PutInt(k + "9", 0); o.PutInt(k + "10", site.Owner?.ECountryTypeID ?? 0);
            o.PutInt(k + "11", site.Owner == null ? 0 : (int)Math.Max(0, (site.EndsAt - PlayerState.Now() + 999) / 1000)); o.PutInt(k + "12", 0);
            return o;
        }
    }

    internal sealed class FarmGroup : ResourceSites
    {
        internal FarmGroup(GameZone zone) : base(zone, "F", "FarmCount", "FoodProductValue", "FarmProductPN", "FARM") { }
        public override string Group => "Farm";
    }

    internal sealed class MineGroup : ResourceSites
    {
        internal MineGroup(GameZone zone) : base(zone, "M", "MineCount", "CoinProductValue", "MineProductPN", "MINE") { }
        public override string Group => "Mine";
    }
}
