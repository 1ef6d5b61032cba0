/// <summary>
/// Lazily created singleton that holds a debug-mode flag, set through SetDebugMode and read through
/// IsDebug; Log returns at once when the flag is false.
/// </summary>
public class Debugger
{
    static Debugger _instance;
    bool IsDebugMode = false;

    /// <summary>
    /// 게임 내 Log 출력
    /// </summary>
    /// <returns></returns>
    public static Debugger GetInstance()
    {
        if (_instance == null)
            _instance = new Debugger();

        return _instance;
    }

    public void SetDebugMode(bool bDebug)
    {
        IsDebugMode = bDebug;
    }

    public bool IsDebug()
    {
        return IsDebugMode;
    }
   

    public void Log(string str)
    {
        if (IsDebugMode == false)
            return;
    }

}
