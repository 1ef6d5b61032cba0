// Stand-in for the game server (game zone): the Building.* requests of the city (NetSendBuilding): a building's upgrade.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed partial class BuildingGroup : IRequestGroup   // + BuildingConscription.cs (the barracks)
    {
        internal const int BuildType = 6;   // EWaittingTimeTypeID of the build queue
        readonly GameZone zone;
        internal BuildingGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Building";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            if (cmd == "Building.BUY" || cmd == "Building.FREE") { Conscription(s, cmd, p); return; }
            if (cmd != "Building.UPGRADE") return;
            // {i B1 building, d B2 the build-queue slot the client names (0: a new slot)}: the level goes up by one, its coins are
            // spent and its minutes (ebuildingdevelopcoin / ebuildingdeveloptime at the current level, at least 1, as VBuildingPopup
            // shows them) go to a free build slot in turn (its time run out, or a new one while the player has fewer than
            // MaxDevelopBuildingCount), else to the named one; the slot is busy (IsWait 1) until its time ends.
            var st = zone.StateOf(s);
            int id = p.GetInt("B1");
            if (id < 1 || id > st.Buildings.Length) return;
            int level = st.Buildings[id - 1], row = Math.Max(level, 1);
            int coin = zone.Row("ebuildingdevelopcoin", "Level", row)?.Int("EBuildingDevelopCoin" + id) ?? 0;
            int minutes = zone.Row("ebuildingdeveloptime", "Level", row)?.Int("EBuildingDevelopTime" + id) ?? 0;
            double rate = zone.Row("worldconfig", "idx", 1)?.Num("BuildingUpgradeCountIncreaseWaittingTimeRate") ?? 0;
            long now = PlayerState.Now();

            st.Buildings[id - 1] = level + 1;
            st.Coin -= coin;
            var slots = st.WaittingTimes.FindAll(x => x.EWaittingTimeTypeID == BuildType);
            double slot = slots.Find(x => x.EndsAt <= now)?.OwnerWaittingTimeID ?? (slots.Count < st.MaxDevelopBuildingCount ? 0 : p.GetDouble("B2"));
            var w = AddTime(st, BuildType, slot, (long)(minutes * (1 + rate * st.DayBuildingUpgradeCount) * 60_000), now);
            w.IsWait = 1;
            st.DayBuildingUpgradeCount++;

            var r = new SFSObject();
            r.PutInt("B1", id); r.PutInt("B2", level + 1); r.PutInt("B3", st.Coin); r.PutInt("B4", st.DayBuildingUpgradeCount);
            r.PutInt("B5", st.Point);
            r.PutDouble("B6", 0);   // a waiting time to zero: none
            r.PutSFSObject("B7", w.ToSfs(now));
            s.SendExt("BUILDING_UPGRADE", r);
        }

        // Adds the time to the player's waiting time of that id (counted from now if it had run out), or to a new one of that type.
        internal static PlayerState.WaittingTime AddTime(PlayerState st, int type, double id, long ms, long now)
        {
            var w = st.WaittingTimes.Find(x => x.OwnerWaittingTimeID == id && id != 0);
            if (w == null)
            {
                double next = st.OwnerPlayerID * 1000 + 1;
                foreach (var x in st.WaittingTimes) next = Math.Max(next, x.OwnerWaittingTimeID + 1);
                st.WaittingTimes.Add(w = new PlayerState.WaittingTime { OwnerWaittingTimeID = next, EWaittingTimeTypeID = type, EndsAt = now });
            }
            w.EndsAt = Math.Max(w.EndsAt, now) + ms;
            return w;
        }
    }
}
