/// <summary>
/// Main stat row whose constructor creates a seven-element int array of zeros.
/// </summary>
public class VoGdPartsMainStat
{
    public int idx;
    public string Name;
    public int[] _listgrade;
    
    public VoGdPartsMainStat()
    {
        _listgrade = new int[7];
    }
}
