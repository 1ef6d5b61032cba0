/// <summary>
/// Bar visit record with a name, description, int Rate, image and one hero ID. It also holds
/// amounts for many resources, plus one item type, ID and count.
/// </summary>
public class VoGdBarVisit
{
    public int idx;
    public string Name;
    public string Desc;
    public int Rate;
    public string ImgName;
    public int EHeroID;
    public int Coin;
    public int Point;
    public int Exploit;
    public int Fame;
    public int Food;
    public int MC;
    public int Bugle;
    public int Cart;
    public int ExpBook;
    public int EItemTypeID;
    public int EItemID;
    public int ItemCount;
}
