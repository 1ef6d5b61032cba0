/// <summary>
/// Market price snapshot with building level and trade value, no logic.
/// </summary>
public class VoUdMarket
{
	public double PrevPrice;
	public double CurrentPrice;
	public int BuildingLevel;
	public int TradeValue;
}
