/*
 * Field-only holder for the user's workshop: artisan lists by difficulty and by met, last-met and
 * visited state, visit count and timer, ship build count and last two built ships, worker exp,
 * level and rebirth lists, worker skills, price and room count. There is no constructor, so every
 * list is null until it is assigned.
 */
namespace Model.UserData.vo
{
    using Model.GameData.vo;
    using System.Collections.Generic;

    public class VoUdWorkShop
    {
        public List<VoGdArtisan> ListDifficulty1;
        public List<VoGdArtisan> ListDifficulty2;
        public List<VoGdArtisan> ListDifficulty3;
        public List<VoGdArtisan> ListMeetLastArtisan;
        public List<VoGdArtisan> ListMeetArtisan;
        public List<VoGdArtisan> ListVisitArtisan;
        public int VisitCount;
        public int RemainTime;
        public int MakeShipCount;
        public VoGdShip LastMakeEShip1;
        public VoGdShip LastMakeEShip2;
        public List<int> WorkerExp;
        public List<int> WorkerLevel;
        public List<int> WorkerRebirth;
        public List<VoGdShipWorkerSkillType> ListWorkerSkill;
        public int Price;
        public int RoomCount;
    }
}
