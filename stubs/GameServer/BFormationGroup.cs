// Stand-in for the game server (game zone): the BFormation.* requests (NetSendBattleFormation): select a formation, place a hero in a slot.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class BFormationGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal BFormationGroup(GameZone zone) { this.zone = zone; }
        public string Group => "BFormation";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            var f = st.Formations.Find(x => x.OwnerBattleFormationID == p.GetDouble("B1"));
            switch (cmd)
            {
                case "BFormation.SELECT": // B1 formation -> B1 the selected one
                    if (f == null) return;
                    foreach (var x in st.Formations) x.IsSelected = x == f ? 1 : 0;
                    r.PutDouble("B1", f.OwnerBattleFormationID);
                    s.SendExt("FORMATION_SELECT", r);
                    break;
                case "BFormation.ARRANGE": // B1 formation, B2 hero (-1: empty the slot), B3 slot (ebattleformation OpenSlotIndex)
                    // -> B1, B2 as asked, B3 the formation's slot (1..5), B4 the hero's old one there (-1: none)
                    int slot = p.GetInt("B3");
                    var row = zone.Row("ebattleformation", "idx", f?.EBattleFormationID ?? 0);
                    if (f == null || row == null) return;
                    int k = SlotAt(row, slot);
                    if (k < 0 || f.Level < row.Int("ResearchLevel" + (k + 1))) return;
                    double hero = p.GetDouble("B2");
                    int old = Place(f.Heroes, k, hero);
                    r.PutDouble("B1", f.OwnerBattleFormationID); r.PutDouble("B2", hero); r.PutInt("B3", k + 1); r.PutInt("B4", old >= 0 && old != k ? old + 1 : -1);
                    s.SendExt("FORMATION_ARRANGE", r);
                    break;
            }
        }

        // The formation's slot (0-based) at a grid slot of the arrange screen (OpenSlotIndex1..5 of its ebattleformation row), -1: none.
        internal static int SlotAt(DataRow row, int gridSlot) => Array.FindIndex(new[] { 1, 2, 3, 4, 5 }, i => row.Int("OpenSlotIndex" + i) == gridSlot);

        // Puts the hero (<= 0: nobody) in slot k, taking it out of the slot it held before; returns that slot (-1: none).
        internal static int Place(double[] heroes, int k, double hero)
        {
            int old = hero > 0 ? Array.IndexOf(heroes, hero) : -1;
            if (old >= 0) heroes[old] = 0;
            heroes[k] = hero > 0 ? hero : 0;
            return old;
        }
    }
}
