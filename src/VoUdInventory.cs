//-------------------------------------------------------------------
// 설명 : 유저 창고 정보 class
public class VoUdInventory
{
	/// <summary>
	/// Storage capacity and rate values as received.
	/// </summary>
	public int 		MaxInventoryCount;
	public int		BeforeRate;
	public int		CurrentRate;
}
