// Stand-in for the game server (game zone): the Hero.* requests (NetSendHero).
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class HeroGroup : IRequestGroup
    {
        readonly GameZone zone;
        internal HeroGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Hero";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            switch (cmd)
            {
                case "Hero.CHECK": // {d H1 OwnerHeroID} -> H1 the hero as the state has it (nothing for a hero the player does not own)
                    var h = zone.StateOf(s).FindHero(p.GetDouble("H1"));
                    if (h == null) return;
                    var r = new SFSObject();
                    r.PutSFSObject("H1", h.ToSfs());
                    s.SendExt("HERO_CHECK", r);
                    break;
            }
        }
    }
}
