// Stand-in for the game server (game zone): the Area.* requests (NetSendArea): the characters of a city's page, one's city info, attacking
// and conquering one (a battle); where a new character's castle stands (Place); the truce (Player.SUSPENSION, AreaTruce).
using System;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class AreaGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal AreaGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Area";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Area.LIST": // {i A1 city, i A2 page} -> A1 [{A1 id, A2 nick, A3 level, A4 country, A5 guild mark, A6 hostility, A7 message, A8 truce s, A9 page, A10 position}], A2 last page
                    int city = p.GetInt("A1"), page = p.GetInt("A2");
                    var list = new SFSArray();
                    foreach (var o in zone.States.Where(x => x.ECityID == city && x.PageIndex == page))
                    {
                        var a = new SFSObject();
                        a.PutDouble("A1", o.OwnerPlayerID); a.PutUtfString("A2", o.NickName); a.PutInt("A3", o.Level); a.PutInt("A4", o.ECountryTypeID);
                        a.PutInt("A5", 0); a.PutInt("A6", 0); a.PutUtfString("A7", o.Message); a.PutInt("A8", o.ProtectTime);
                        a.PutInt("A9", o.PageIndex); a.PutInt("A10", o.EObjectPositionID);
                        list.AddSFSObject(a);
                    }
                    r.PutSFSArray("A1", list);
                    r.PutInt("A2", Math.Max(1, zone.States.Where(x => x.ECityID == city).Select(x => x.PageIndex).DefaultIfEmpty(1).Max()));
                    s.SendExt("AREA_LIST", r);
                    break;
                case "Area.INFO": // {d A1 id} -> A1 {A1 id, A2 lord's nick ("" none), A3 vassals' nicks} (OccupationGroup)
                    var info = new SFSObject();
                    var who = zone.States.FirstOrDefault(x => x.OwnerPlayerID == p.GetDouble("A1"));
                    info.PutDouble("A1", p.GetDouble("A1"));
                    info.PutUtfString("A2", who == null ? "" : OccupationGroup.LordOf(zone, who)?.NickName ?? "");
                    info.PutUtfStringArray("A3", who == null ? new string[0] : OccupationGroup.VassalsOf(zone, who).Select(x => x.NickName).ToArray());
                    r.PutSFSObject("A1", info);
                    s.SendExt("AREA_INFO", r);
                    break;
                case "Area.ATTACK": case "Area.OCCUPATION": // {d A1 the castle's owner}: a fight against its selected formation (BattleReplies)
                    Fight(s, st, cmd == "Area.OCCUPATION", zone.States.FirstOrDefault(x => x.OwnerPlayerID == p.GetDouble("A1")));
                    break;
            }
        }

        // -> A1 the battle, A2 the battle cooldown (@WT), A3 {AS1 military command, AS2 fame (ATTACK) or the attacker's occupation
        // (OCCUPATION: won, the owner becomes its vassal), AS3 buff}. The owner, when connected, hears of it: AREA_ATTACKED {A1 @HP,
        // A2 truce s, A3 -1 no building lost, A4 0} or AREA_OCCUPATIONED {A1 @HP, A2 its occupation}.
        void Fight(Session s, PlayerState st, bool occupy, PlayerState foe)
        {
            if (foe == null) return;
            int defending = BattleReplies.FormationSoldiers(foe);
            var f = BattleReplies.Fight(zone, st, defending);
            int loss = defending - f.DefenderLeft;   // the owner's losses, from its formation's heroes slot by slot and its soldiers
            foe.SoldierCount = Math.Max(0, foe.SoldierCount - loss);
            foreach (var h in BattleReplies.FormationHeroes(foe).Where(h => h != null)) { int d = Math.Min(h.SoldierCount, loss); h.SoldierCount -= d; loss -= d; }
            st.MilitaryCommand = Math.Max(0, st.MilitaryCommand - 1);
            if (occupy && f.Result >= 6) OccupationGroup.SetLord(zone, foe, st);
            var wait = st.WaittingTimes.Find(x => x.EWaittingTimeTypeID == 7);
            if (wait == null) st.WaittingTimes.Add(wait = new PlayerState.WaittingTime { OwnerWaittingTimeID = st.OwnerPlayerID * 1000 + 700, EWaittingTimeTypeID = 7 });
            wait.IsWait = 1; wait.EndsAt = PlayerState.Now() + 60 * 1000L;
            var status = new SFSObject();
            status.PutInt("AS1", st.MilitaryCommand); status.PutInt("AS3", st.GameBuff);
            if (occupy) status.PutSFSObject("AS2", OccupationGroup.Occupation(zone, st)); else status.PutInt("AS2", st.Fame);
            var r = new SFSObject();
            r.PutSFSObject("A1", BattleReplies.Battle(zone, st, f, BattleReplies.Side(zone, foe)));
            r.PutSFSObject("A2", wait.ToSfs(PlayerState.Now()));
            r.PutSFSObject("A3", status);
            s.SendExt(occupy ? "AREA_OCCUPATION" : "AREA_ATTACK", r);
            MailGroup.BattleReport(zone, foe, st.NickName, r.GetSFSObject("A1"));   // the owner's system mail, the battle attached
            var push = new SFSObject();
            push.PutSFSObject("A1", BattleReplies.Hp(foe));
            if (occupy) push.PutSFSObject("A2", OccupationGroup.Occupation(zone, foe));
            else { push.PutInt("A2", foe.ProtectTime); push.PutInt("A3", -1); push.PutInt("A4", 0); }
            zone.Sessions.FirstOrDefault(x => x.State == foe)?.SendExt(occupy ? "AREA_OCCUPATIONED" : "AREA_ATTACKED", push);
        }

        // A new character's castle: the first of the 16 places of its city's pages (VBtnArea) no other character holds.
        internal static void Place(GameZone zone, PlayerState st)
        {
            var taken = zone.States.Where(x => x != st && x.ECityID == st.ECityID).Select(x => x.PageIndex * 100 + x.EObjectPositionID).ToHashSet();
            int slot = 0;
            while (taken.Contains((slot / 16 + 1) * 100 + slot % 16 + 1)) slot++;
            st.PageIndex = slot / 16 + 1; st.EObjectPositionID = slot % 16 + 1;
        }
    }

    // Player.SUSPENSION {i P1 esuspension idx} -> PLAYER_SUSPENSION P1 the truce's seconds (its Hour), P2 the gold left (its NeedPoint paid).
    internal static class AreaTruce
    {
        internal static void Handle(GameZone zone, Session s, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var row = zone.Row("esuspension", "idx", p.GetInt("P1"));
            if (row == null || st.Point < row.Int("NeedPoint")) return;
            st.Point -= row.Int("NeedPoint");
            st.ProtectTime = row.Int("Hour") * 3600;
            var r = new SFSObject();
            r.PutInt("P1", st.ProtectTime); r.PutInt("P2", st.Point);
            s.SendExt("PLAYER_SUSPENSION", r);
        }
    }
}
