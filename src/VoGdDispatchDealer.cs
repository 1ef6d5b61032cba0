/// <summary>
/// Dealer record holding type, level, a float NextLevelRate and a coin cost. It then holds eight
/// item ID and float rate pairs, numbered 1 to 8 as separate fields, and an image name.
/// </summary>
public class VoGdDispatchDealer
{
    public int idx;
    public string Name;
    public int EDealerTypeID;
    public int DealerLevel;
    public float NextLevelRate;
    public int NeedCoin;
    public int EItemID1;
    public float ItemRate1;
    public int EItemID2;
    public float ItemRate2;
    public int EItemID3;
    public float ItemRate3;
    public int EItemID4;
    public float ItemRate4;
    public int EItemID5;
    public float ItemRate5;
    public int EItemID6;
    public float ItemRate6;
    public int EItemID7;
    public float ItemRate7;
    public int EItemID8;
    public float ItemRate8;
    public string ImageName;
}
