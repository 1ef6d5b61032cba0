/// <summary>
/// Terms agreement stored in PlayerPrefs "GC_AgreeType" (GameConfig.AgreeType): 0 until agreed, then 1.
/// </summary>
public enum EAgreeType
{
    EAT_None = 0
}
