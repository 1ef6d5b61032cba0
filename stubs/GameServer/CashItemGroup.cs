// Stand-in for the game server (game zone): CashItem.LIST (NetSendItem.CsCashItemList): the gold shop's items of a type (ecashshopitem).
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class CashItemGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal CashItemGroup(GameZone zone) { this.zone = zone; }
        public string Group => "CashItem";

        // Today's purchases left of an item: the row's DayLimitCount less what the character bought.
        internal static int Left(DataRow row, PlayerState st) => Math.Max(0, row.Int("DayLimitCount") - st.CashItemsBought.GetValueOrDefault(row.Int("EItemID")));

        // {i Ci1_a item type} -> List [{Ci01 item id, Ci02 type, Ci03 today's count left}]
        public void Handle(Session s, string cmd, ISFSObject p)
        {
            if (cmd != "CashItem.LIST") return;
            var st = zone.StateOf(s);
            var list = new SFSArray();
            foreach (var row in zone.Rows("ecashshopitem"))
            {
                if (row.Int("EItemTypeID") != p.GetInt("Ci1_a")) continue;
                var o = new SFSObject();
                o.PutInt("Ci01", row.Int("EItemID")); o.PutInt("Ci02", row.Int("EItemTypeID")); o.PutInt("Ci03", Left(row, st));
                list.AddSFSObject(o);
            }
            var r = new SFSObject();
            r.PutSFSArray("List", list);
            s.SendExt("CASHITEM_LIST", r);
        }
    }
}
