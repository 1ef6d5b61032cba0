/// <summary>
/// A mail message record; SetMail overwrites every field with the values from another mail.
/// </summary>
public class VoUdMail
{
	public double	OwnerMailID;
	public double	OwnerPlayerID;
	public double	SenderPlayerID;
	public string	Title;
	public string	Contents;
	public string	ReceiverNickName;
	public string	SenderNickName;
	public int		EMailEventTypeID;
	public string	Value1;
	public string	Value2;
	public string	Value3;
	public string	Value4;
	public string 	Value5;	//판매금액 표시 되도록
	public double	OwnerMailReplayID;
	public double	ReceiveTime;
	public int		IsRead;
	public int 		IsUserMail;

	/// <summary>
	/// obj must not be null; strings are copied by reference, which is harmless because strings are
	/// immutable.
	/// </summary>
	public void SetMail( VoUdMail obj )
	{
		OwnerMailID = obj.OwnerMailID;
		OwnerPlayerID = obj.OwnerPlayerID;
		SenderPlayerID = obj.SenderPlayerID;
		Title = obj.Title;
		Contents = obj.Contents;
		ReceiverNickName = obj.ReceiverNickName;
		SenderNickName = obj.SenderNickName;
		EMailEventTypeID = obj.EMailEventTypeID;
		Value1 = obj.Value1;
		Value2 = obj.Value2;
		Value3 = obj.Value3;
		Value4 = obj.Value4;
		Value5 = obj.Value5;
		OwnerMailReplayID = obj.OwnerMailReplayID;
		ReceiveTime = obj.ReceiveTime;
		IsRead = obj.IsRead;
		IsUserMail = obj.IsUserMail;
	}
}
