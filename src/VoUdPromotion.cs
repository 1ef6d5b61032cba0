/// <summary>
/// Promotion state: received flag and remaining time, no logic.
/// </summary>
public class VoUdPromotion
{
	public bool IsReceive;
	public int RemainTime;
}
