// Stand-in for the game server (game zone): the Replay.* requests (NetSendBattleReplay): the replays of the fights against an NPC
// army (every player's, kept for the server's life; SBattleGroup adds one a fight) and playing one back.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed class ReplayGroup : IRequestGroup
    {
        sealed class Replay
        {
            internal double Id;
            internal int ArmyId, Level;
            internal string NickName;
            internal BattleReplies.Outcome Fight;
        }
        static readonly ConditionalWeakTable<GameZone, List<Replay>> replays = new ConditionalWeakTable<GameZone, List<Replay>>();

        readonly GameZone zone;
        internal ReplayGroup(GameZone zone) { this.zone = zone; }
        public string Group => "Replay";

        internal static void Add(GameZone zone, int armyId, PlayerState st, BattleReplies.Outcome f)
        {
            var list = replays.GetOrCreateValue(zone);
            lock (list) list.Add(new Replay { Id = list.Count + 1, ArmyId = armyId, Level = st.Level, NickName = st.NickName, Fight = f });
        }

        public void Handle(Session s, string cmd, ISFSObject p)
        {
            var list = replays.GetOrCreateValue(zone);
            var r = new SFSObject();
            lock (list)
            {
                if (cmd == "Replay.LIST")
                {
                    // {i R1 army} -> List [{d R1 replay, s R2 nickname, i R3 level, i R4 army}], the newest first
                    var a = new SFSArray();
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        if (list[i].ArmyId != p.GetInt("R1")) continue;
                        var o = new SFSObject();
                        o.PutDouble("R1", list[i].Id); o.PutUtfString("R2", list[i].NickName); o.PutInt("R3", list[i].Level); o.PutInt("R4", list[i].ArmyId);
                        a.AddSFSObject(o);
                    }
                    r.PutSFSArray("List", a);
                    s.SendExt("REPLAY_LIST", r);
                }
                else if (cmd == "Replay.INFO")
                {
                    // {d R1 replay, i R2 army} -> the attacker's side (@Battle S1..S8), R2 army, R3 seed, R4 result, R5/R6 soldiers left
                    var rp = list.Find(x => x.Id == p.GetDouble("R1"));
                    if (rp == null) return;
                    r = (SFSObject)SFSObject.NewFromBinaryData(rp.Fight.Side.ToBinary());
                    r.PutInt("R2", rp.ArmyId); r.PutInt("R3", rp.Fight.Seed); r.PutInt("R4", rp.Fight.Result);
                    r.PutInt("R5", rp.Fight.AttackerLeft); r.PutInt("R6", rp.Fight.DefenderLeft);
                    s.SendExt("REPLAY_INFO", r);
                }
            }
        }
    }
}
