/// <summary>
/// 징집
/// </summary>

public class VoUdConscription 
{
	/// <summary>
	/// Conscription count for the day and time left.
	/// </summary>
	public int DayCount;
	public int RemainTime;
	public VoUdConscription() {}
}
