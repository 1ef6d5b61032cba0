/// <summary>
/// Name lookup record for item stat types: idx and Name only.
/// </summary>
public class VoGdItemStatType
{
    public int idx;
    public string Name;
}
