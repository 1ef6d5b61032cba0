/// <summary>
/// Event record with a name, a description and an int RequitalPN.
/// </summary>
public class VoGdEventA
{
    public int idx;
    public string Name;
    public string Desc;
    public int RequitalPN;
}
