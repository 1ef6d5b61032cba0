/*
 * Keeps the game's saved settings (login details, on/off flags, language, tutorial value and
 * timestamps) in one shared object backed by Unity PlayerPrefs. Constructing it calls
 * GetGameConfig, which first has ConfigFileInit write a default for every missing key and then
 * loads every key into a private field. After that, getters return the fields, and each setter
 * updates its field, writes the matching key and calls PlayerPrefs.Save at once. Memory and
 * storage therefore match as long as the keys are changed only through this class. Booleans are
 * stored as 1 or 0 integers, and timestamps as DateTime text.
 */
using System;
using System.Text;
using UnityEngine;

public class GameConfig
{
    // Singleton instance
    private static GameConfig _instance;

    // 이메일
    private string _email = string.Empty;
    // 비밀번호
    private string _passwd = string.Empty;
    // 자동로그인 여부
    private bool _isAutoLogin;
    // 앱버전
    private int _appVersion;
    // 튜토리얼 진행 여부
    private int _tutorial;
    // 사운드 On/Off
    private bool _sound;
    // FB보상 받은 시간
    private DateTime _FBtime;
    // 웹뷰 리로드 시간
    const string name = "GC_LastWebTime";
    /// <summary>
    /// Holds five web view timestamps; each slot is stored under the prefix above with its index
    /// appended, so slot 3 uses the key GC_LastWebTime3.
    /// </summary>
    public DateTime[] _arrLastWebTime = new DateTime[5];
    // 응모 이벤트 체크값
    private int _offeringChk;
    // 언어 설정값
    private int _langType;
    // 시스템메시지노출
    private bool _systemMessage;

    private bool _IsGooglePlayLogin;

    private int _LoginType;
    private bool _agreeType;
    
    private bool _langchange;
    public GameConfig()
    {
        // Loads from PlayerPrefs straight away, so a new instance starts with the stored values
        // rather than the field initialisers.
        GetGameConfig();
    }

    public static GameConfig GetInstance()
    {
        // Lazy creation: the first caller pays for the PlayerPrefs load, and later callers share
        // that instance and its fields.
        if (_instance == null)
        {
            _instance = new GameConfig();
        }
        return _instance;
    }

    /// <summary>
    /// 게임설정 파일을 읽어온다.
    /// </summary>
    public void GetGameConfig()
    {
        // 파일 읽기
        ConfigFileInit();

        // key에 해당하는 데이타 세팅
        _appVersion = PlayerPrefs.GetInt("GC_appVersion");
        _email = PlayerPrefs.GetString("GC_email");
        _passwd = PlayerPrefs.GetString("GC_passwd");
        // Only a stored 1 reads as true; 0 or any other integer reads as false.
        _isAutoLogin = (PlayerPrefs.GetInt("GC_isAutoLogin") == 1) ? true : false;
        _tutorial = PlayerPrefs.GetInt("GC_tutorial");
        _sound = (PlayerPrefs.GetInt("GC_sound") == 1) ? true : false;
        // Parse can rely on finding text here because ConfigFileInit has already written a
        // timestamp for any missing key; without that step GetString would return an empty string,
        // and DateTime.Parse throws on empty input.
        _FBtime = DateTime.Parse(PlayerPrefs.GetString("GC_FBtime"));
        // Reads the same five keys that ConfigFileInit seeded, one per array slot.
        for (int i = 0; i < _arrLastWebTime.Length; i++)
        {
            _arrLastWebTime[i] = DateTime.Parse(PlayerPrefs.GetString(name + i));
        }
        _offeringChk = PlayerPrefs.GetInt("GC_offeringChk");
        _langType = PlayerPrefs.GetInt("GC_langType");
        _systemMessage = (PlayerPrefs.GetInt("GC_systemMessage") == 1) ? true : false;
        _IsGooglePlayLogin = (PlayerPrefs.GetInt("GC_IsGooglePlayLogin") == 1) ? true : false;
        _LoginType = PlayerPrefs.GetInt("GC_LoginType");
        _agreeType = (PlayerPrefs.GetInt("GC_AgreeType") == 1) ? true : false;
        _langchange = (PlayerPrefs.GetInt("GC_LangChange") == 1) ? true : false;
    }

    /// <summary>
    /// 게임설정 파일을 초기화한다.
    /// </summary>
    private void ConfigFileInit()
    {
        // Writes each key only when it is absent, so values saved by earlier runs or by the
        // setters are never reset on startup.
        if (!PlayerPrefs.HasKey("GC_appVersion"))
        {
            PlayerPrefs.SetInt("GC_appVersion", 1);
        }
        if (!PlayerPrefs.HasKey("GC_email"))
        {
            PlayerPrefs.SetString("GC_email", string.Empty);
        }
        if (!PlayerPrefs.HasKey("GC_passwd"))
        {
            PlayerPrefs.SetString("GC_passwd", string.Empty);
        }
        if (!PlayerPrefs.HasKey("GC_isAutoLogin"))
        {
            PlayerPrefs.SetInt("GC_isAutoLogin", 1);
        }
        if (!PlayerPrefs.HasKey("GC_tutorial"))
        {
            PlayerPrefs.SetInt("GC_tutorial", 1);
        }
        if (!PlayerPrefs.HasKey("GC_sound"))
        {
            PlayerPrefs.SetInt("GC_sound", 1);
        }
        if (!PlayerPrefs.HasKey("GC_FBtime"))
        {
            // Uses a fixed timestamp far in the past, turned to text with ToString so
            // GetGameConfig can parse it back.
            PlayerPrefs.SetString("GC_FBtime", new DateTime(1999, 12, 31, 23, 59, 59).ToString());
        }
        // Uses the array length, so the number of seeded keys always matches the number of slots
        // read and saved.
        for (int i = 0; i < _arrLastWebTime.Length; i++)
        {
            if (!PlayerPrefs.HasKey(name + i))
            {
                PlayerPrefs.SetString(name + i, new DateTime(1999, 12, 31, 23, 59, 59).ToString());
            }
        }
        if (!PlayerPrefs.HasKey("GC_offeringChk"))
        {
            PlayerPrefs.SetInt("GC_offeringChk", 0);
        }
        if (!PlayerPrefs.HasKey("GC_langType"))
        {
            PlayerPrefs.SetInt("GC_langType", Application.systemLanguage == SystemLanguage.Korean ? (int)Enums.LanguageType.Japanese : (int)Enums.LanguageType.English);
        }
        if (!PlayerPrefs.HasKey("GC_systemMessage"))
        {
            PlayerPrefs.SetInt("GC_systemMessage", 1);
        }
        if (!PlayerPrefs.HasKey("GC_IsGooglePlayLogin"))
        {
            PlayerPrefs.SetInt("GC_IsGooglePlayLogin", 0);
        }
        if (!PlayerPrefs.HasKey("GC_LoginType"))
        {
            PlayerPrefs.SetInt("GC_LoginType", (int)Config.LoginType.LOGINTYPE_NONE);
        }
        if (!PlayerPrefs.HasKey("GC_AgreeType"))
        {
            // The enum default is stored as an integer, and the AgreeType getter treats the key as
            // true only when that integer is 1.
            PlayerPrefs.SetInt("GC_AgreeType", (int)EAgreeType.EAT_None);
        }
        if (!PlayerPrefs.HasKey("GC_LangChange"))
        {
            PlayerPrefs.SetInt("GC_LangChange", 0);
        }

        // A single Save call flushes all the defaults written above before GetGameConfig reads
        // them.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 자동로그인 여부
    /// </summary>
    public bool IsAutoLogin
    {
        set
        {
            _isAutoLogin = value;
            // Stores true as 1 and false as 0, and saves at once so the change outlives a crash or
            // a forced quit.
            PlayerPrefs.SetInt("GC_isAutoLogin", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _isAutoLogin;
        }
    }

    /// <summary>
    /// 앱버전 int
    /// </summary>
    public int LoginServerVersion
    {
        set
        {
            // Shares the GC_appVersion key with the value GetGameConfig loads at startup, so a
            // version set here is the one read on the next launch.
            _appVersion = value;
            PlayerPrefs.SetInt("GC_appVersion", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _appVersion;
        }
    }

    /// <summary>
    /// 아이디
    /// </summary>
    public string Email
    {
        set
        {
            _email = value;
            PlayerPrefs.SetString("GC_email", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _email;
        }
    }

    /// <summary>
    /// 비밀번호
    /// </summary>
    public string Passwd
    {
        set
        {
            _passwd = value;
            // Stored as given, with no change or check; an empty string is allowed and is also the
            // default.
            PlayerPrefs.SetString("GC_passwd", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _passwd;
        }
    }

    /// <summary>
    /// 튜토리얼 진행여부
    /// </summary>
    public int Tutorial
    {
        set
        {
            _tutorial = value;
            PlayerPrefs.SetInt("GC_tutorial", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _tutorial;
        }
    }

    /// <summary>
    /// 사운드 On/Off
    /// </summary>
    public bool Sound
    {
        set
        {
            _sound = value;
            PlayerPrefs.SetInt("GC_sound", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _sound;
        }
    }

    /// <summary>
    /// FB보상 받은 시간
    /// </summary>
    public DateTime FBTime
    {
        set
        {
            _FBtime = value;
            // Written with ToString so that the DateTime.Parse call in GetGameConfig can read it
            // back on the next launch.
            PlayerPrefs.SetString("GC_FBtime", value.ToString());
            PlayerPrefs.Save();
        }
        get
        {
            return _FBtime;
        }
    }

    /// <summary>
    /// 인덱스별 웹뷰를 마지막으로 연 시간 셋팅
    /// </summary>
    /// <param name="idx"></param>
    public void SaveLastWebViewTime(int idx)
    {
        // Records local time. idx must be 0 to 4; any other value throws IndexOutOfRangeException
        // on the array write, before anything is stored.
        DateTime now = DateTime.Now;
        _arrLastWebTime[idx] = now;
        // Uses the same prefix-plus-index key that GetGameConfig reads, so slot 2 is saved as
        // GC_LastWebTime2.
        PlayerPrefs.SetString(name + idx, now.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 응모이벤트 체크값
    /// </summary>
    public int OChk
    {
        set
        {
            // Stored as a raw integer without a range check, unlike the boolean settings, which
            // are reduced to 1 or 0.
            _offeringChk = value;
            PlayerPrefs.SetInt("GC_offeringChk", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _offeringChk;
        }
    }

    /// <summary>
    /// 언어 설정값
    /// </summary>
    public int LType
    {
        set
        {
            _langType = value;
            PlayerPrefs.SetInt("GC_langType", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _langType;
        }
    }

    /// <summary>
    /// 시스템메시지 노출값
    /// </summary>
    public bool SystemMessage
    {
        set
        {
            _systemMessage = value;
            PlayerPrefs.SetInt("GC_systemMessage", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _systemMessage;
        }
    }

    public bool IsGooglePlayLogin
    {
        set
        {
            _IsGooglePlayLogin = value;
            PlayerPrefs.SetInt("GC_IsGooglePlayLogin", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _IsGooglePlayLogin;
        }
    }

    public int LoginType
    {
        set
        {
            _LoginType = value;
            // Saves the raw integer; the key starts out holding Config.LoginType.LOGINTYPE_NONE
            // until this setter first runs.
            PlayerPrefs.SetInt("GC_LoginType", value);
            PlayerPrefs.Save();
        }
        get
        {
            return _LoginType;
        }
    }

    public bool AgreeType
    {
        set
        {
            _agreeType = value;
            PlayerPrefs.SetInt("GC_AgreeType", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _agreeType;
        }
    }

    public bool LangChange
    {
        set
        {
            _langchange = value;
            // Follows the same 1 or 0 storage as the other flags; its default of 0 means false
            // until something sets it.
            PlayerPrefs.SetInt("GC_LangChange", (value == true) ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return _langchange;
        }
    }
}
