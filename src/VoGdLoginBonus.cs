/// <summary>
/// Login bonus row with three item slots, each a type ID, item ID and count. It also holds int
/// amounts of seven resources.
/// </summary>
public class VoGdLoginBonus
{
    public int idx;
    public int EItemTypeID1;
    public int EItemID1;
    public int ItemCount1;
    public int EItemTypeID2;
    public int EItemID2;
    public int ItemCount2;
    public int EItemTypeID3;
    public int EItemID3;
    public int ItemCount3;
    public int Coin;
    public int Exploit;
    public int Food;
    public int MilitaryCommand;
    public int Offering;
    public int Point;
    public int TreasureBox;
}
