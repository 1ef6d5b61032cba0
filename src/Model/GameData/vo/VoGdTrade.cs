/*
 * Holds one trade row with three int counts: ReceiveTraderCount, SendTraderCount and TraderCount.
 */
namespace Model.GameData.vo
{
    public class VoGdTrade
    {
        public int idx;
        public int ReceiveTraderCount;
        public int SendTraderCount;
        public int TraderCount;

        public VoGdTrade()
        {
           
        }
    }
}
