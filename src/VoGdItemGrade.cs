/// <summary>
/// Item grade record: jewelry slots, ability count, growth base level and a float rate.
/// </summary>
public class VoGdItemGrade
{
    public int idx;
    public string Name;
    public int OpenJewelrySlot;
    public int AddAbilityCount;
    public int GrowthBaseLevel;
    public float GrowthDecreaseRate;
}
