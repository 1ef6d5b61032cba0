/// <summary>
/// Yes/no flags stored as ints, e.g. VoGdPointEvent.IsEvent.
/// </summary>
public enum ECommon
{
    YES = 1
}
