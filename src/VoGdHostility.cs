/// <summary>
/// Hostility record with a max value, float share and fame values, and a default.
/// </summary>
public class VoGdHostility
{
    public int idx;
    public string Name;
    public int MaxHostility;
    public float ShareDefaultValue;
    public float FamePN;
    public int DefaultValue;
}
