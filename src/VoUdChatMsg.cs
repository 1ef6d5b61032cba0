/// <summary>
/// 채팅메세지
/// </summary>

public class VoUdChatMsg
{
    public int ChatType;
    /// <summary>
    /// Held as an array of strings, not a single text.
    /// </summary>
    public string[] ChatMsg;
    public string SendNick;
    public string ReceiveNick;
    public double OwnerGuildID;				// 시스템을 제외한 경우는 무조껀 -1이다.
    public int ECountryTypeID;				// 시스템을 제외한 경우는 무조껀 -1이다.
    /// <summary>
    /// Picks which message class to read: 0 user, 1 system.
    /// </summary>
    public int IsSystem;					// 0: false => Use VoUdUserChatMsg  1: true => Use VoUdSystemChatMsg
}
