/// <summary>
/// 파견
/// </summary>

public class VoUdDispatch
{
	public float RemainTime;
	public bool IsWait;

	public bool HorseDealer2;
	public bool HorseDealer3;
	public bool HorseDealer4;

	public bool MentleDealer2;
	public bool MentleDealer3;
	public bool MentleDealer4;
	public VoUdDispatch() { }

	/// <summary>
	/// Copies the time, wait flag and all six dealer flags from obj.
	/// </summary>
	public void SetDispatch(VoUdDispatch obj)
	{
		RemainTime = obj.RemainTime;
		IsWait = obj.IsWait;
		HorseDealer2 = obj.HorseDealer2;
		HorseDealer3 = obj.HorseDealer3;
		HorseDealer4 = obj.HorseDealer4;
		MentleDealer2 = obj.MentleDealer2;
		MentleDealer3 = obj.MentleDealer3;
		MentleDealer4 = obj.MentleDealer4;
	}

	public float GetRemainTime()
	{
		return RemainTime;
	}

	/// <summary>
	/// This int overload writes RemainTime instead of reading it; the int widens to float.
	/// </summary>
	public void GetRemainTime(int val)
	{
		RemainTime = val;
	}
}
