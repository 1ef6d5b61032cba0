/// <summary>
/// Country (ECountryTypeID) of a farm, mine or city: 0 when no country holds it.
/// </summary>
public enum VnCountryTypeInfo
{
    NONE = 0
}
