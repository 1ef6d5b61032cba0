//-------------------------------------------------------------------
// 설명 : 투자 정보.
public class VoUdInvestment
{
	/// <summary>
	/// Remaining uses and remaining time.
	/// </summary>
	public int 		Count;			// 3회.
	public float 	RemainTime;		// 남은시간.
}
