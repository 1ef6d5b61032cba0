/// <summary>
/// Holds one per-level reinforcement row with an int value, declared outside any namespace.
/// </summary>
public class VoGdReinforcement
{
    public int idx;
    public int Level;
    public int PNValue;

    public VoGdReinforcement()
    {

    }
}
