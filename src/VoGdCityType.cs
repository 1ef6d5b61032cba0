/// <summary>
/// City type record of int flags, two occupancy rates, and IsFormer.
/// </summary>
public class VoGdCityType
{
    public int idx;
    public string Name;
    public int IsBattle;
    public int IsOccupancy;
    public int IsInvestment;
    public int InvestmentOccupancyRate;
    public int BattleOccupancyRate;
    public int IsFormer;
}
