using Sfs2X;

/// <summary>
/// Keeps the game-zone client across level loads: NetWorkManager stores it once connected and a
/// NetWorkManager made in the next level takes it up again. It is apart from
/// SmartFoxConnection_Login, whose client is dropped when the channel is entered and whose static
/// client is cleared when its object is destroyed.
/// </summary>
public static class SmartFoxConnection
{
    public static SmartFox Connection { get; set; }

    public static bool IsInitialized
    {
        get { return Connection != null; }
    }
}
