/// <summary>
/// Sub stat row whose constructor creates a seven-element int array of zeros.
/// </summary>
public class VoGdPartsSubStat
{
    public int idx;
    public string Name;
    public int[] _listgrade;

    
    public VoGdPartsSubStat()
    {
        _listgrade = new int[7];
    }
}
