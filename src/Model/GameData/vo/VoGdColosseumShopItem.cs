namespace Model.GameData.vo
{
    /// <summary>
    /// Arena shop row. IsVisible is an int type code, not a bool.
    /// </summary>
    public class VoGdColosseumShopItem
    {
        public int idx;
        public int TypeID;          //아이템 tpye
        public int SellItemID;      //재료 id
        public int ColoPoint;       //팔아야하는 coloPoint;
        public int CashPoint;       //재료를 얻기 위한 cashPoint
        public int IsVisible;       //보여지는 타입
    }
}
