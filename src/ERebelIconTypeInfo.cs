/// <summary>
/// Guild mark (EGuildMarkID) of a farm or mine: -1 when no guild holds it, so no mark is shown.
/// </summary>
public enum ERebelIconTypeInfo
{
    NONE = -1
}
