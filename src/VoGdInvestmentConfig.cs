/// <summary>
/// Investment settings: default coin, float coin and waiting values, a count cap, and int PN
/// values.
/// </summary>
public class VoGdInvestmentConfig
{
    public int idx;
    public int DefaultCoin;
    public float CoinPN;
    public float WaittingTime;
    public int MaxCount;
    public int FamePN;
    public int HostilityLevelPN;
    public float OccupancyDefaultPN;
}
