/// <summary>
/// Event slot sent as E1 of EVENT_INFO and EVENT_REQUITAL: 0 is event A, 1 is event B (the same
/// numbers DaoUdEvent.SetEventPlayers picks its two standings lists by).
/// </summary>
public enum EEventType
{
    A = 0,
    B = 1
}
