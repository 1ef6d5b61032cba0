/// <summary>
/// Summer event constants.
/// </summary>
public static class EnumEvent
{
    /// <summary>
    /// Summer event skills that take a target city, as VMEventBattle sets _selectedSkillIndex and
    /// sends it as S1 of SEvent.SKILL (skill 0, the soldier skill, takes no target).
    /// </summary>
    public enum SUMMER_POINT
    {
        MOVE = 1,
        DEVASTATION = 2,
        CONQUEST = 3
    }
}
