/// <summary>
/// Two-field record pairing an idx with one int Value.
/// </summary>
public class VoGdEventRequitalPN
{
    public int idx;
    public int Value;
}
