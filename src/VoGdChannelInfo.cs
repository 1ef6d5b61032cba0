/// <summary>
/// Channel entry record: address, port, status, counts, zone and channel names, a key and version
/// values.
/// </summary>
public class VoGdChannelInfo
{
    public int Idx;
    public string Ip;
    public int Status;
    public int Max;
    public int Count;
    public int Port;
    public string ZoneName;
    public string ChannelName;
    public string Channelkey;
    public int version;
    public int ismerge;
}
