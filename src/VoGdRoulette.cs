/// <summary>
/// Holds one roulette slot row: a slot id, an int selection rate, one item type, id and count
/// triple, and an int amount for each other reward kind.
/// </summary>
public class VoGdRoulette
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
    public int Medal;
    public int ExpBook;

    public VoGdRoulette()
    {
       
    }
}
