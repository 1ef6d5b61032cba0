/// <summary>
/// Farm record whose SetFarm copies every field from another farm except FarmType, which keeps this
/// instance's value. Example: copying from a farm with FarmType 2 onto one with FarmType 0 leaves
/// 0.
/// </summary>
public class VoUdFarm
{
	public double OwnerFarmID;
	public double OwnerPlayerID;
	public int EResourceProductID;
	public string Name;
	public int PageIndex;
	public int ECityID;
	public int Level;
	public double OwnerGuildID;
	public int EGuildMarkID;
	public int ECountryTypeID;
	public int RemainTime;
	public int FarmType; // enum EResourceProductFarmType { WHEAT , WOOD , IRON } (EResourceProduct.awk)

	public int BonusValue; // 랜덤으로 특산물의 값이 증가하거나 0이 된다

	public VoUdFarm(){}

	public void SetFarm(VoUdFarm obj)
	{
		OwnerFarmID = obj.OwnerFarmID;
		OwnerPlayerID = obj.OwnerPlayerID;
		EResourceProductID = obj.EResourceProductID;
		Name = obj.Name;
		PageIndex = obj.PageIndex;
		ECityID = obj.ECityID;
		Level = obj.Level;
		OwnerGuildID = obj.OwnerGuildID;
		EGuildMarkID = obj.EGuildMarkID;
		ECountryTypeID = obj.ECountryTypeID;
		RemainTime = obj.RemainTime;
		BonusValue = obj.BonusValue;
	}
}
