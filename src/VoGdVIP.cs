/// <summary>
/// Holds one VIP level row: the gold needed, int feature flags, progress counts, float and double
/// reward multipliers, purchase caps and colosseum counts.
/// </summary>
public class VoGdVIP
{
    public int idx;
    public int Level;
    public int NeedGold;
    public int IsNPCReset;
    public int IsQuestReset;
    public int IsForcedTrade;
    public int IsReinforcement;
    public int IsBattleSupport;
    public int aaaaa;
    public int IsDailyQeustComplete;
    public int ShopItemLevel;
    public int BuildingProgressCount;
    public int TrainingProgressCount;
    /// <summary>
    /// ETrainingTimeID and the later ETrainingTypeID are plain ints with no link to
    /// VoGdTrainingTime or VoGdTrainingType instances.
    /// </summary>
    public int ETrainingTimeID;
    /// <summary>
    /// These PN fields are floats, while ColosseumRequitalPN further down is a double.
    /// </summary>
    public float QuestRequitalPN;
    public float ColonyPlunderPN;
    public float SummerEventPN;
    public float HarborRequitalPN;
    public int MaxForcedTaxCount;
    public int MaxBuyMilitaryCommand;
    public int bbbbb;
    public float AddItemDropRate;
    public int ETrainingTypeID;
    public int EHeroResetStatID;
    public int MaxBuyBugle;
    public int MaxBuyDefence;
    public int MaxBuyCart;
    public int MaxBuyExplosive;
    public int ColosseumFreeCount;
    public int ColosseumRandomCount;
    public int ColosseumBattleCount;
    public double ColosseumRequitalPN;
    public int AddRecruitCount;

	public VoGdVIP() {
	}
}
