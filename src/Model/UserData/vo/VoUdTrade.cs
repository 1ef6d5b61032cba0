/*
 * Holds the trade building level and receive and send counts; SetTrade copies all three from
 * another instance, so obj must be non-null.
 */
namespace Model.UserData.vo
{
    public class VoUdTrade
    {
        public int BuildingLevel;
        public int ReceiveCount;
        public int SendCount;

        public void SetTrade(VoUdTrade obj)
        {
            this.BuildingLevel = obj.BuildingLevel;
            this.ReceiveCount = obj.ReceiveCount;
            this.SendCount = obj.SendCount;
        }
    }
}
