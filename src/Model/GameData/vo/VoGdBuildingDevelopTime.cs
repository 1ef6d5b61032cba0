/*
 * One row per Level, holding twenty-five separate int fields, EBuildingDevelopTime1 to
 * EBuildingDevelopTime25. They are fields, not an array, so a column chosen by number needs an
 * explicit mapping to each field.
 */
namespace Model.GameData.vo
{
    public class VoGdBuildingDevelopTime
    {
        public int idx;
        public int Level;
        /// <summary>
        /// The first column is number 1. A zero-based position such as 0 corresponds to this field,
        /// and position 24 corresponds to EBuildingDevelopTime25.
        /// </summary>
        public int EBuildingDevelopTime1;
        public int EBuildingDevelopTime2;
        public int EBuildingDevelopTime3;
        public int EBuildingDevelopTime4;
        public int EBuildingDevelopTime5;
        public int EBuildingDevelopTime6;
        public int EBuildingDevelopTime7;
        public int EBuildingDevelopTime8;
        public int EBuildingDevelopTime9;
        public int EBuildingDevelopTime10;
        public int EBuildingDevelopTime11;
        public int EBuildingDevelopTime12;
        public int EBuildingDevelopTime13;
        public int EBuildingDevelopTime14;
        public int EBuildingDevelopTime15;
        public int EBuildingDevelopTime16;
        public int EBuildingDevelopTime17;
        public int EBuildingDevelopTime18;
        public int EBuildingDevelopTime19;
        public int EBuildingDevelopTime20;
        public int EBuildingDevelopTime21;
        public int EBuildingDevelopTime22;
        public int EBuildingDevelopTime23;
        public int EBuildingDevelopTime24;
        public int EBuildingDevelopTime25;
    }
}
