/// <summary>
/// Chaos item constants.
/// </summary>
public static class ChaosConstantData
{
    /// <summary>
    /// Treasure boxes (etreasureboxitem idx) handled apart.
    /// </summary>
    public enum CHAOS_ITEM
    {
        // Opening it shows the congratulation popup instead of the reward list (tutorial steps 35-37).
        ChaosReorganizeGachaKey = 2066
    }
}
