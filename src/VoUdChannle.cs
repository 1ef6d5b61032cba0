/// <summary>
/// Plain channel record made of fields only, with no behaviour.
/// </summary>
public class VoUdChannle
{
    public double Idx;
    public int userid;
    public int ChannelId;
    public string NickName;
    public int herotype;
    public string sKey;
    public string fCode;
		
}
