/*
 * Empty base class with no members; VoGdNormalItem and VoGdPartsItem derive from it.
 */
namespace Model.GameData.vo
{
    public class VoGdItemBase
    {
    }
}
