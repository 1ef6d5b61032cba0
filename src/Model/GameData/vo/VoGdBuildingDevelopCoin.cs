/*
 * One row per Level, holding twenty-five separate int fields, EBuildingDevelopCoin1 to
 * EBuildingDevelopCoin25. There is no array or indexer, so code that picks a column by number has
 * to choose the field by name.
 */
namespace Model.GameData.vo
{
    public class VoGdBuildingDevelopCoin
    {
        public int idx;
        public int Level;
        /// <summary>
        /// Numbering starts at 1 and there is no field 0, so a zero-based index must add one before
        /// it selects a field; index 0 maps here.
        /// </summary>
        public int EBuildingDevelopCoin1;
        public int EBuildingDevelopCoin2;
        public int EBuildingDevelopCoin3;
        public int EBuildingDevelopCoin4;
        public int EBuildingDevelopCoin5;
        public int EBuildingDevelopCoin6;
        public int EBuildingDevelopCoin7;
        public int EBuildingDevelopCoin8;
        public int EBuildingDevelopCoin9;
        public int EBuildingDevelopCoin10;
        public int EBuildingDevelopCoin11;
        public int EBuildingDevelopCoin12;
        public int EBuildingDevelopCoin13;
        public int EBuildingDevelopCoin14;
        public int EBuildingDevelopCoin15;
        public int EBuildingDevelopCoin16;
        public int EBuildingDevelopCoin17;
        public int EBuildingDevelopCoin18;
        public int EBuildingDevelopCoin19;
        public int EBuildingDevelopCoin20;
        public int EBuildingDevelopCoin21;
        public int EBuildingDevelopCoin22;
        public int EBuildingDevelopCoin23;
        public int EBuildingDevelopCoin24;
        public int EBuildingDevelopCoin25;
    }
}
