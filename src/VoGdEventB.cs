/// <summary>
/// Event record with a name, a description and an int RequitalNeedPN.
/// </summary>
public class VoGdEventB
{
    public int idx;
    public string Name;
    public string Desc;
    public int RequitalNeedPN;
}
