/// <summary>
/// Empty harbor battle user type with only a default constructor.
/// </summary>
public class VoUdHarborBattleUser
{
	public VoUdHarborBattleUser()
	{
	}

}
