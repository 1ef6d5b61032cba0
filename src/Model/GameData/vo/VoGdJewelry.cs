/*
 * Jewelry record: name, level, one stat type with its value, and an icon.
 */
namespace Model.GameData.vo
{
    public class VoGdJewelry
    {
        public int idx;
        public string Name;
        public int Level;
        public int EItemStatTypeID;
        public int StatValue;
        public string IconName;
    }
}
