// Stand-in for the game server (game zone): Player.ADDSLOT (NetSendPlayer.CsAddWaittingTimeSlot), answered for PlayerGroup.
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal static class PlayerSlots
    {
        // {i P1 slot kind: 6 build, 4 hero training, 10 hero recruit}: one more slot of that kind, for the espendtable gold Check
        // quotes (AddDevelopBuildingCount of row count - 1, AddDevelopTrainingCount of row count, AddRecruitHeroPrice of row
        // count + 1). -> PLAYER_DEVELOPSLOT {P1 the kind, P2 its new slot count, P3 the gold total}.
        internal static void AddSlot(GameZone zone, Session s, ISFSObject p)
        {
            var st = zone.StateOf(s);
            int kind = p.GetInt("P1"), count;
            switch (kind)
            {
                case 6: count = st.MaxDevelopBuildingCount++; st.Point -= Spend(zone, count - 1, "AddDevelopBuildingCount"); break;
                case 4: count = st.MaxHeroTrainingCount++; st.Point -= Spend(zone, count, "AddDevelopTrainingCount"); break;
                case 10: count = st.MaxRecruitHeroCount++; st.Point -= Spend(zone, count + 1, "AddRecruitHeroPrice"); break;
                default: return;
            }
            var r = new SFSObject();
            r.PutInt("P1", kind); r.PutInt("P2", count + 1); r.PutInt("P3", st.Point);
            s.SendExt("PLAYER_DEVELOPSLOT", r);
        }

        // An espendtable price as GameDataManager.GetSpendData reads it: the row of that idx, else the last row.
        internal static int Spend(GameZone zone, int idx, string column)
        {
            var rows = zone.Rows("espendtable");
            return (rows.Find(x => x.Int("idx") == idx) ?? rows[rows.Count - 1]).Int(column);
        }
    }
}
