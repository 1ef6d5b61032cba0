//-------------------------------------------------------------------
// 설명 : 자원 정보 class

using Model.UserData.vo;

/// <summary>
/// A mine record with its owner, guild, location, level, type and timer.
/// </summary>
public class VoUdMine
{
	public double 		OwnerMineID;
	public double 		OwnerPlayerID;
	public int 			EResourceProductID;
	public string 		Name;
	public int 			PageIndex;
	public int 			ECityID;
	public int 			Level;
	public double 		OwnerGuildID;
	public int 			EGuildMarkID;
	public int 			ECountryTypeID;
	public int 			RemainTime;
	public int 			MineType;
	public int 			BonusValue;
	
	/// <summary>
	/// Overwrites every field with obj's values, a full field-for-field copy; obj must not be null.
	/// </summary>
	public void SetMine( VoUdMine obj )
	{
		OwnerMineID = obj.OwnerMineID;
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
		MineType = obj.MineType;
		BonusValue = obj.BonusValue;
	}
}
