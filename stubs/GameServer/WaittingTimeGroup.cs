// Stand-in for the game server (game zone): the WaittingTime.* requests (NetSendWaittingTime): finishing a waiting time at once.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class WaittingTimeGroup : IRequestGroup
    {
        // By EWaittingTimeTypeID: the worldconfig gold a started minute costs, and the boost item (enormalitem) spent first, as
        // Check.Check*Acc / CheckTaxRecive quote them (1 levy, 2 dispatch, 3 research, 4 training, 5 strengthening, 6 build, 7 battle).
        static readonly string[] Rate = { "", "TaxWaittingTimePoint", "DispatchWaittingTimePoint", "ResearchWaittingTimePoint",
            "ExpIncreasePoint", "ReinforcementWaittingTimePoint", "BuildingWaittingTimePoint", "BattleWaittingTimePoint" };
        static readonly int[] BoostItem = { 0, 0, 0, 1002, 1003, 1004, 1005, 1001 };

        readonly GameZone zone;
        internal WaittingTimeGroup(GameZone zone) { this.zone = zone; }
        public string Group => "WaittingTime";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            if (cmd != "WaittingTime.INIT") return;
            // {d W1 waiting time}: it ends now. Cost: (int)(rate * whole minutes left) + 1 (the levy: at least 1 without the + 1, as
            // the tax tab VTexTab quotes it), paid with the type's boost items first, then gold; refused (ERROR) when the gold is short. -> W1 the id, W2 the gold total, W3 the boost item's id (-1: none used), W4 the items left.
            var st = zone.StateOf(s);
            double id = p.GetDouble("W1");
            var w = st.WaittingTimes.Find(x => x.OwnerWaittingTimeID == id);
            if (w == null) return;
            long now = PlayerState.Now();
            int type = w.EWaittingTimeTypeID, seconds = (int)Math.Max(0, (w.EndsAt - now + 999) / 1000);
            double rate = type > 0 && type < Rate.Length ? zone.Row("worldconfig", "idx", 1)?.Num(Rate[type]) ?? 0 : 0;
            int cost = type == 1 ? Math.Max(1, (int)(rate * (seconds / 60))) : (int)(rate * (seconds / 60)) + 1;

            var item = type < BoostItem.Length ? st.Items.Find(i => i.EItemTypeID == 1 && i.EItemID == BoostItem[type] && i.Count > 0) : null;
            int used = item == null ? 0 : Math.Min(item.Count, cost);
            if (cost - used > st.Point) { s.SendError("ERROR_20001"); return; }
            if (item != null) { item.Count -= used; if (item.Count == 0) st.Items.Remove(item); }
            st.Point -= cost - used;
            w.EndsAt = now;

            var r = new SFSObject();
            r.PutDouble("W1", id); r.PutInt("W2", st.Point);
            r.PutDouble("W3", item == null ? -1 : item.OwnerItemID); r.PutInt("W4", item?.Count ?? 0);
            s.SendExt("WAITTINGTIME_INIT", r);
        }
    }
}
