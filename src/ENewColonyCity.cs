/// <summary>
/// Colony cities 1 to 3 (EColonyCityID), the three countries' home cities: they take no scan,
/// plunder or attack (VColonyPopup treats ids 1 to 3 the same way).
/// </summary>
public enum ENewColonyCity
{
    IsabelaCityIgnited = 1,
    KohlerCampsite = 2,
    GorCamp = 3
}
