/// <summary>
/// Game constants.
/// </summary>
public static class _gameDefine
{
    /// <summary>
    /// Research ids (eresearch idx, 1 to 22).
    /// </summary>
    public enum RESEARCH_SERIES
    {
        // Its DefaultFoodConsume lowers the food cost of recruits (VBuildingPopup reads research 12
        // for the same cut).
        REDUCTION_OF_SOLDIER_FOOD_QUOTA = 12
    }
}
