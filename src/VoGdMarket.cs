/// <summary>
/// Market level row giving a MaxTradeValue for each Level.
/// </summary>
public class VoGdMarket
{
    public int idx;
    public int Level;
    public int MaxTradeValue;
}
