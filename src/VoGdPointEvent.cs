/// <summary>
/// Holds a single int event flag, declared outside any namespace.
/// </summary>
public class VoGdPointEvent
{
    public int IsEvent;

    public VoGdPointEvent()
    {
        
    }

}
