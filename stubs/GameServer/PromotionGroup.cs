// Stand-in for the game server (game zone): the Promotion.* requests (NetSendPromotion): the title's salary and the exploit donation.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class PromotionGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal PromotionGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Promotion";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "Promotion.INFO": // -> Pm1 the salary can be taken, Pm2 seconds until the next donation
                    r.PutBool("Pm1", st.IsReceivePay);
                    r.PutInt("Pm2", (int)Math.Max(0, (st.DonationEndsAt - PlayerState.Now() + 999) / 1000));
                    s.SendExt("PROMOTION_INFO", r);
                    break;
                case "Promotion.PAY": // -> Pm1 coins after the title's salary (eplayertitle Pay)
                    st.Coin += zone.Row("eplayertitle", "idx", st.EPlayerTitleID).Int("Pay");
                    st.IsReceivePay = false;
                    r.PutInt("Pm1", st.Coin);
                    s.SendExt("PROMOTION_PAY", r);
                    break;
                case "Promotion.DONATION": // -> Pm1 the wait (worldconfig DonationWaittingTime s), Pm2 exploit, Pm3 fame after the donation
                    var world = zone.Row("worldconfig", "idx", 1);
                    int exploit = zone.Row("etrainingneedresource", "Level", st.Level).Int("DonationExploit");   // by the player's level
                    st.Exploit = Math.Max(0, st.Exploit - exploit);
                    st.Fame += (int)Math.Round(exploit * world.Num("DonationFameRate"));
                    st.DonationEndsAt = PlayerState.Now() + world.Int("DonationWaittingTime") * 1000L;
                    r.PutInt("Pm1", world.Int("DonationWaittingTime")); r.PutInt("Pm2", st.Exploit); r.PutInt("Pm3", st.Fame);
                    s.SendExt("PROMOTION_DONATION", r);
                    break;
            }
        }
    }
}
