/*
 * Holds daily tax collection counts, a tax event id and a guild research level.
 */
namespace Model.UserData.vo
{
    public class VoUdTax
    {
        public int DayReceiveTaxCount;
        public int DayForcedReceiveTaxCount;
        public int ETaxEventID;
        public int Guildresearchlevel;
    }
}
