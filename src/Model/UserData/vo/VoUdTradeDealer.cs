/*
 * Describes one trade dealer: owner ids, the player's nickname and level, city, position, and
 * trade profit and count. The copy constructor delegates to SetTradeDealer, so both copy the same
 * fields, with the nickname going through its property.
 */
namespace Model.UserData.vo
{
    public class VoUdTradeDealer
    {
        public double OwnerTradeStateID;
        public double OwnerPlayerID;
        private string playerNickname;
        public int PlayerLevel;
        public int ECityID;
        public int PositionIndex;
        public int TradeProfit;
        public int TradeCount;

        public VoUdTradeDealer()
        {
        }

        public VoUdTradeDealer(VoUdTradeDealer obj)
        {
            this.SetTradeDealer(obj);
        }

        /// <summary>
        /// obj must be non-null; fields are assigned one by one, so any field added to the class
        /// must be added here too or copies will not carry it.
        /// </summary>
        public void SetTradeDealer(VoUdTradeDealer obj)
        {
            this.OwnerTradeStateID = obj.OwnerTradeStateID;
            this.OwnerPlayerID = obj.OwnerPlayerID;
            this.PlayerNickName = obj.PlayerNickName;
            this.PlayerLevel = obj.PlayerLevel;
            this.ECityID = obj.ECityID;
            this.PositionIndex = obj.PositionIndex;
            this.TradeProfit = obj.TradeProfit;
            this.TradeCount = obj.TradeCount;
        }

        public string PlayerNickName
        {
            get
            {
                return this.playerNickname;
            }
            set
            {
                this.playerNickname = value;
            }
        }
    }
}
