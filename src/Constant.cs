/// <summary>
/// Game constants named by the colony reply handler: the colony item types (EColonyItemTypeID).
/// </summary>
public class Constant
{
    public enum EItemID
    {
        InternationalExplosive = 1,
        SpecialExplosive = 2,
        NuclearExplosive = 3,
        Bugle = 4,
        Cart = 5,
        Defence = 6,
        Exploit_1 = 7
    }
}
