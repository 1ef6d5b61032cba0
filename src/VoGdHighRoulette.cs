/// <summary>
/// Roulette slot row: a slot ID, an int SelectRate, one item type, ID and count, and an int amount
/// for each of many resources.
/// </summary>
public class VoGdHighRoulette
{
    public int idx;
    public int SlotID;
    public int SelectRate;
    public int EItemTypeID;
    public int EItemID;
    public int ItemCount;
    public int Coin;
    public int Point;
    public int Exploit;
    public int Fame;
    public int Food;
    public int MilitaryCommand;
    public int TreasureBox;
    public int Bugle;
    public int Defence;
    public int Cart;
    public int ArenaPoint;
    public int ExpBook;
}
