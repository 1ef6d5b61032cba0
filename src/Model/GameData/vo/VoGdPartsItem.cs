/*
 * Parts item record deriving from the empty VoGdItemBase. It holds price, image, parts type and
 * grade, and wear level. It also holds a main and a sub stat, each as a type ID plus a default
 * value, composition fields and a set item ID.
 */
namespace Model.GameData.vo
{
    public class VoGdPartsItem : VoGdItemBase
    {
        public int idx;
        public string Name;
        public string Desc;
        public int EItemTypeID;
        public int Price;
        public string ImageName;
        public int IsReiteration;
        public int IsReinforcement;
        public int EPartsTypeID;
        public int EGradeID;
        public int WearLevel;
        public int MainEItemStatTypeID;
        public int MainDefaultStat;
        public int SubEItemStatTypeID;
        public int SubDefaultStat;
        public int IsComposition;
        public int CompositionCount;
        public int CompositionEItemID;
        public int ESetItemID;
    }
}
