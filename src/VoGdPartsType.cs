/// <summary>
/// Parts type row with an item type ID and a seven-element int array from the constructor.
/// </summary>
public class VoGdPartsType
{
    public int idx;
    public string Name;
    public int EItemTypeID;
    public int[] _listgrade;

    public VoGdPartsType()
    {
        _listgrade = new int[7];
    }
}
