/// <summary>
/// The sign-up screen (Prefabs/login/CreateID): the password screen's form and checks, sending
/// createFlag 1 instead of a password change.
/// </summary>
public class VCreateID : VChangePasswd
{
	protected override bool PasswordChange { get { return false; } }
}
