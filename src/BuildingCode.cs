/// <summary>
/// Argument of VMCity.InitBuilding: 0 shows the buildings the player's level has opened, at their
/// levels; any value above 0 shows every building at level 130, as the tutorial does.
/// </summary>
public enum BuildingCode
{
    BUILDING_CODE_ALL = 0,
    BUILDING_CODE_TUTORIAL = 1
}
