// Stand-in for the game server (game zone): the Player.* requests of entering the game (NetSendPlayer).
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class PlayerGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal PlayerGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Player";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            switch (cmd)
            {
                case "Player.LOGIN": // {d PlayerID, s PlayerPW, i htype, s nick, ...}: the character logged in with its session key
                    var st = zone.StateOf(s);
                    if (st.NickName.Length == 0) st.NickName = s.Character.NickName.Length > 0 ? s.Character.NickName : p.GetUtfString("nick") ?? "";
                    st.PushId = p.GetUtfString("pid") ?? "";
                    s.SendExt("PLAYER_INFO", LoginBonus.PlayerInfo(st));   // with a later day's gifts (LoginBonus.cs)
                    break;
                case "Player.START": // {s PlayerID}, sent from the city: the client handles no reply
                    break;
                case "Player.MESSAGE": // {s P1 the city's message} -> PLAYER_MESSAGE P1
                    zone.StateOf(s).Message = p.GetUtfString("P1") ?? "";
                    var m = new SFSObject(); m.PutUtfString("P1", zone.StateOf(s).Message);
                    s.SendExt("PLAYER_MESSAGE", m);
                    break;
                case "Player.ADDSLOT": // {i P1 slot kind} -> PLAYER_DEVELOPSLOT
                    PlayerSlots.AddSlot(zone, s, p);
                    break;
                case "Player.BUYMC": // {i P1 commands}: bought for espendtable MilitaryCommandGold (row: buys today + 1) -> P1 command, P2 buys, P3 gold
                    var b = zone.StateOf(s);
                    b.Point -= zone.Row("espendtable", "idx", b.MCBuyCount + 1)?.Int("MilitaryCommandGold") ?? 0;
                    b.MilitaryCommand += p.GetInt("P1"); b.MCBuyCount++;
                    var mc = new SFSObject();
                    mc.PutInt("P1", b.MilitaryCommand); mc.PutInt("P2", b.MCBuyCount); mc.PutInt("P3", b.Point);
                    s.SendExt("PLAYER_BUYMC", mc);
                    break;
                case "Player.INCREASESLOT": // one more bag slot for espendtable AddInventoryCount (row: slots + 1) -> INVENTORY_SLOT P1 slots, P2 gold
                    var inv = zone.StateOf(s);
                    inv.Point -= PlayerSlots.Spend(zone, inv.MaxInventoryCount + 1, "AddInventoryCount");
                    var slot = new SFSObject();
                    slot.PutInt("P1", ++inv.MaxInventoryCount); slot.PutInt("P2", inv.Point);
                    s.SendExt("INVENTORY_SLOT", slot);
                    break;
                case "Player.SUSPENSION": AreaTruce.Handle(zone, s, p); break;   // the truce (AreaGroup.cs)
                case "Player.REVIEW": // the store's review page was opened (VMCity.google_review, City Hall 21): no reward in the data -> PLAYER_GOOGLEREVIEW
                    s.SendExt("PLAYER_GOOGLEREVIEW", new SFSObject());
                    break;
                case "Player.SERVERTIME": // -> P1 the server time (Java ms)
                    var r = new SFSObject();
                    r.PutDouble("P1", PlayerState.Now());
                    s.SendExt("PLAYER_SERVERTIME", r);
                    break;
                case "Player.OPTION": // {i P1 the push options: hundreds/tens/ones = 1 for options 1/2/3 off} -> OPTION P1
                    var o = new SFSObject();
                    o.PutInt("P1", zone.StateOf(s).PushOption = p.GetInt("P1"));
                    s.SendExt("OPTION", o);
                    break;
                case "Player.TAXINFO": case "Player.TAXRECEIVE": case "Player.TAXFORCEDRECEIVE": case "Player.CHOICETAXEVENT":
                    TaxRequests.Handle(zone, s, cmd, p);
                    break;
                case "Player.BUYTBOX": case "Player.OPENTBOX": TreasureRequests.Handle(zone, s, cmd, p); break;
                case "Player.ROULETTEINFO": case "Player.ROULETTE": case "Player.BUYOFFERING": case "Player.HIGHROULETTEINFO": case "Player.HIGHROULETTE":
                case "Player.BUYHIGHOFFERING": RouletteRequests.Handle(zone, s, cmd, p); break;
                case "Player.RANKING": case "Player.RINFO": case "Player.RRESEARCH": case "Player.FAMERANKING": case "Player.RANKINGREQUITAL": RankingRequests.Handle(zone, s, cmd, p); break;
            }
        }
    }
}
