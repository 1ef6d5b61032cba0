/*
 * Name lookup record: an idx and a Name, nothing else.
 */
namespace Model.GameData.vo
{
    public class VoGdItemAddAbilityType
    {
        public int idx;
        public string Name;
    }
}
