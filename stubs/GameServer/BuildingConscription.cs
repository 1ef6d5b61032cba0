// Stand-in for the game server (game zone): the barracks' Building.* requests (NetSendConscription): paid and free conscription.
using System;
using Sfs2X.Entities.Data;

namespace GameServer
{
    internal sealed partial class BuildingGroup
    {
        const int Barracks = 13;

        // Building.BUY {i C1 soldiers}: they join for the food VBuildingPopup quotes (C1 / 100 * esoldierconsume ComsumeFood at the
        // barracks' level, less research 12's DefaultFoodConsume a level) -> C1 the food total, C2 @HP, C3 the soldiers who joined.
        // Building.FREE {}: esavelimit FreeSoliderCount soldiers join, one more free conscription is used today and the next waits
        // worldconfig DraftWaittingTime seconds -> C1 the count used, C2 the wait, C3 @HP, C4 the soldiers who joined.
        void Conscription(Session s, string cmd, ISFSObject p)
        {
            var st = zone.StateOf(s);
            int level = st.Buildings.Length >= Barracks ? st.Buildings[Barracks - 1] : 0;
            var r = new SFSObject();
            if (cmd == "Building.BUY")
            {
                int count = p.GetInt("C1");
                int food = (int)(count / 100f * (float)(zone.Row("esoldierconsume", "Level", level)?.Num("ComsumeFood") ?? 0));
                int cut = st.Research.Length >= 12 ? st.Research[11] : 0;
                if (cut > 0) food = (int)(food - food * ((float)(zone.Row("eresearch", "idx", 12)?.Num("DefaultFoodConsume") ?? 0) * cut));
                st.Food -= food;
                st.SoldierCount += count;
                r.PutInt("C1", st.Food); r.PutSFSObject("C2", Soldiers(st)); r.PutInt("C3", count);
                s.SendExt("CONSCRIPTION_BUY", r);
            }
            else
            {
                int count = zone.Row("esavelimit", "Level", Math.Max(level, 1))?.Int("FreeSoliderCount") ?? 0;
                st.SoldierCount += count;
                st.ConscriptionFreeCount++;
                st.ConscriptionFreeRemainTime = zone.Row("worldconfig", "idx", 1)?.Int("DraftWaittingTime") ?? 0;
                r.PutInt("C1", st.ConscriptionFreeCount); r.PutInt("C2", st.ConscriptionFreeRemainTime);
                r.PutSFSObject("C3", Soldiers(st)); r.PutInt("C4", count);
                s.SendExt("CONSCRIPTION_FREE", r);
            }
        }

        // @HP (SMReceiveManager.UpdateHpInfo): HP1 the player's soldiers, HP2 the heroes that the new soldiers joined (BattleReplies.Reinforce).
        SFSObject Soldiers(PlayerState st) => BattleReplies.Hp(st, BattleReplies.Reinforce(zone, st));
    }
}
