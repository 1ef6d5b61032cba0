/// <summary>
/// Mail text record. The parameterless constructor leaves all fields at their defaults. The
/// three-argument one sets idx, title and contents but leaves isReplay at zero.
/// </summary>
public class VoGdMailEventType
{
    public int idx;
    public string MailTitle;
    public string MailContents;
    public int isReplay;
    public VoGdMailEventType() { }
    public VoGdMailEventType(int idx,string title,string contents)
    {
        this.idx = idx;
        MailTitle = title;
        MailContents = contents;
    }
}
