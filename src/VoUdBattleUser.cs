/// <summary>
/// Battle room participant, matched by OwnerPlayerID when the room adds or removes users.
/// </summary>
public class VoUdBattleUser
{
	public double OwnerPlayerID;
	public string NickName;
	public int Level;

	public VoUdBattleUser( double ownerplayerid , string nickname , int level )
	{
		OwnerPlayerID = ownerplayerid;
		NickName = nickname;
		Level = level;
	}
}
