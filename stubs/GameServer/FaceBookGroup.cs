// Stand-in for the game server (game zone): the FaceBook.* requests (NetSendFaceBook): the Facebook account linked to the character, its
// connect reward, the friends it invited and the link's reset.
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class FaceBookGroup : IRequestGroup
    {
        const int ConnectGold = 100;   // the connect reward (lang Facebook_label5)

        readonly GameZone zone;
        internal FaceBookGroup(GameZone zone) { this.zone = zone; }
        public string Group => "FaceBook";

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            var r = new SFSObject();
            switch (cmd)
            {
                case "FaceBook.REGISTER": // {d F1 id, s F2 name}: linked (state 1), the reward once -> F1 id, F2 gold, F3 treasure boxes, F4 offerings, F5 name
                    if (st.FaceBookID != p.GetDouble("F1")) st.Point += ConnectGold;
                    st.FaceBookID = p.GetDouble("F1"); st.FaceBookName = p.GetUtfString("F2") ?? ""; st.FaceBookState = 1;
                    r.PutDouble("F1", st.FaceBookID); r.PutInt("F2", st.Point); r.PutInt("F3", st.TreasureBox); r.PutInt("F4", st.Offering);
                    r.PutUtfString("F5", st.FaceBookName);
                    s.SendExt("FACEBOOK_REGISTER", r);
                    break;
                case "FaceBook.LEAVE": // {i F1 1: the player resets the link, 0: another account signed in} -> F1 the state (not linked), F2 the sync type
                    if (p.GetInt("F1") == 1) st.FBSyncType = 1;   // the one reset the popup offers is used
                    st.FaceBookState = -1;
                    r.PutInt("F1", st.FaceBookState); r.PutInt("F2", st.FBSyncType);
                    s.SendExt("FACEBOOK_LEAVE", r);
                    break;
                case "FaceBook.FRIEND": // {d[] F1 invited ids, -1: none} -> F1 the new friends, F2 gold, F3 friends in all, F6 invited today
                    var added = p.GetDoubleArray("F1").Where(id => id != -1 && !st.FaceBookFriends.Contains(id)).Distinct().ToArray();
                    st.FaceBookFriends.AddRange(added);
                    st.FaceBookCount += added.Length; st.FaceBookTodayCount += added.Length;
                    r.PutDoubleArray("F1", added); r.PutInt("F2", st.Point); r.PutInt("F3", st.FaceBookCount); r.PutInt("F6", st.FaceBookTodayCount);
                    s.SendExt("FACEBOOK_FRIEND", r);
                    break;
            }
        }
    }
}
