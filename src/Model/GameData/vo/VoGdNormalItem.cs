/*
 * Normal item record deriving from the empty VoGdItemBase, so the base adds no fields. It holds
 * price, image, description and composition fields.
 */
namespace Model.GameData.vo
{
    public class VoGdNormalItem : VoGdItemBase
    {
        public int idx;
        public string Name;
        public int EItemTypeID;
        public int Price;
        public string ImageName;
        public int IsReiteration;
        public string ItemDesc;
        public int IsComposition;
        public int CompositionCount;
        public int CompositionEItemTypeID;
        public int CompositionEItemID;
    }
}
