/// <summary>
/// Empty base class shared by the network receive handler classes.
/// </summary>
public class NetReciveBase
{
}
