/// <summary>
/// Holds one treasure box configuration row: a required level, count limits, and two price and
/// count pairs.
/// </summary>
public class VoGdTreasureBoxConfig
{
    public int idx;
    public int NeedLevel;
    public int MaxCount;
    public int MaxDailyBuyCount;
    public int TreasureBoxPrice1;
    public int TreasureBoxPrice2;
    public int TreasureBoxCount1;
    public int TreasureBoxCount2;

    public VoGdTreasureBoxConfig()
    {
    }
}
