/*
 * Keeps a client-side game clock and fires daily and half-hourly game events from it. Awake seeds
 * the cached date, loads season reset offsets and picks the next army reset time. After that,
 * Update calls UpdateCheckData roughly once per second, which advances the shared millisecond
 * clock by one second and compares the resulting clock time against fixed minutes. Those minutes
 * trigger server time sync, army resets, military command gains, colony and 05:00 daily resets.
 * ResetSeasonTime and GetNowBResetTime must run in that order, because the second reads the
 * absolute reset times the first computes.
 */
using UnityEngine;
using Model.GameData.vo;

public class SeasonTimer : MonoBehaviour
{
    /// <summary>
    /// Single instance, created on demand by GetInstance on a new GameObject.
    /// </summary>
    private static SeasonTimer _Instance;
    // 서버시작시 처음으로 잡아놓는 리셋시간
    private int _bBaseResetSec1;
    private int _bBaseResetSec2;
    private int _bBaseResetSec3;
    private int _bBaseResetSec4;
    /// <summary>
    /// Absolute reset times in milliseconds since the Unix epoch: 05:00 of the cached date plus the
    /// matching offset.
    /// </summary>
    private long _bResetMilliSec1;
    private long _bResetMilliSec2;
    private long _bResetMilliSec3;
    private long _bResetMilliSec4;

    // 현재시간
    private int _curDay;
    private int _curMonth;
    private int _curYear;
    private System.DateTime _curdt;
    private System.DateTime _bResetTime;

    private VoGdSeason _seasonData;
    /// <summary>
    /// Time.time of the last processed tick. It is advanced by exactly one second per tick, so a
    /// stalled frame is made up one tick per later frame rather than skipped.
    /// </summary>
    private float _timeA;

    /// <summary>
    /// Each flag lets its event fire once while the clock stays inside the matching minute. The
    /// flag clears on the first tick outside that minute.
    /// </summary>
    private bool _syncFlag;
    private bool _eliteFlag;
    private bool _mcFlag;
    private bool _colonyFlag;
    private bool _resetFlag;
    
    public static SeasonTimer GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new GameObject("SeasonTimer").AddComponent(typeof(SeasonTimer)) as SeasonTimer;
        }
        return _Instance;
    }

    void Awake()
    {
        // SetTime must run before ResetSeasonTime, which needs the cached year, month and day.
        _timeA = Time.time;
        SetTime();
        ResetSeasonTime();
        GetNowBResetTime();
    }

    public void Update()
    {
        // Checks against one second of real time, so each pass adds exactly 1000 ms to the game
        // clock.
        if (Time.time - _timeA >= 1f)
        {
            UpdateCheckData();
            ++_timeA;
        }
    }

    public void UpdateCheckData()
    {
        // The shared clock is advanced locally here. At minutes 29 and 59 the code asks the server
        // for its time.
        GameDataManager.GetInstance().MilliSecond += 1000L;
        _curdt = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
        if (_curDay != _curdt.Day)
        {
            SetTime();
        }
        // Recomputed every tick from the shared reset time, which GetNowBResetTime can change.
        _bResetTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(GameDataManager.GetInstance().BattleArmyResetTime);

        #region 서버시간 동기화
        if (_curdt.Minute == 29 || _curdt.Minute == 59)
        {
            if (!_syncFlag)
            {
                _syncFlag = true;
                SMSendManager.GetInstance().SendPlayer.CsServerTime();
            }
        }
        else
        {
            _syncFlag = false;
        }
        #endregion

        #region 엘리트 리셋
        // Compares only hour and minute, so a reset time stored from an earlier day still fires at
        // that clock time.
        if (_bResetTime.Hour == _curdt.Hour && _bResetTime.Minute == _curdt.Minute)
        {
            if (!_eliteFlag)
            {
                _eliteFlag = true;
                UserDataManager.GetInstance().Player.UpdateGameBuff(31);
                // Reloads season offsets before GetNowBResetTime picks the next reset slot from
                // them.
                ResetSeasonTime();

                // 국지전 전장에서 군령 회복
                int seasonID = UserDataManager.GetInstance().Player.GetESeasonID();
                // In season 1 a reset also grants one military command, only while the count is
                // below 50.
                if (seasonID == 1 && UserDataManager.GetInstance().Player.GetMilitaryCommand() < 50)
                {
                    int count = UserDataManager.GetInstance().Player.GetMilitaryCommand();
                    UserDataManager.GetInstance().Player.UpdateMilitaryCommand(count + 1);
                }
                GetNowBResetTime();
            }
        }
        else
        {
            _eliteFlag = false;
        }
        #endregion

        #region 군령 획득
        // At minutes 0 and 30 one military command is added, only while the count is below 50, so
        // the count stops rising once it reaches 50.
        if (_curdt.Minute == 0 || _curdt.Minute == 30)
        {
            if (!_mcFlag)
            {
                _mcFlag = true;
                if (UserDataManager.GetInstance().Player.GetMilitaryCommand() < 50)
                {
                    int count = UserDataManager.GetInstance().Player.GetMilitaryCommand();
                    UserDataManager.GetInstance().Player.UpdateMilitaryCommand(count + 1);
                }
            }
        }
        else
        {
            _mcFlag = false;
        }
        #endregion

        #region 식민지
        // Colony daily data resets at 01:01.
        if (_curdt.Hour == 1 && _curdt.Minute == 1)
        {
            if (!_colonyFlag)
            {
                _colonyFlag = true;
                UserDataManager.GetInstance().Colony.ResetDailyData();
            }
        }
        else
        {
            _colonyFlag = false;
        }
        #endregion

        #region 5시 리셋(콜로세움 보상, 건설 횟수, 조세 횟수, 데일리보상횟수 리셋, 시즌체크)
        if (_curdt.Hour == 5 && _curdt.Minute == 0)
        {
            if (!_resetFlag)
            {
                _resetFlag = true;

                UserDataManager.GetInstance().Colosseum._playerColosseum.ReceiveRequital = false;   // 콜로세움 보상 리셋
                int seasonID = UserDataManager.GetInstance().Player.GetESeasonID();
                // Season IDs cycle 1 to 4. For example, 2 becomes 3, and 4 wraps to 1.
                if (seasonID < 4)
                {
                    ++seasonID;
                }
                else
                {
                    seasonID = 1;
                }

                // Toggles VMController events for the new season, found by object name on each
                // call.
                switch (seasonID)
                {
                    case 1:
                        if (Config.Update_Jewelry)
                        {
                            GameObject.Find("VMController").GetComponent<VMController>().eventChk("area", -1);
                        }
                        break;
                    case 2:
                        GameObject.Find("VMController").GetComponent<VMController>().eventChk("autumn", 0);
                        break;
                    case 3:
                        GameObject.Find("VMController").GetComponent<VMController>().eventChk("event", 0);
                        GameObject.Find("VMController").GetComponent<VMController>().eventChk("autumn", -1);
                        break;
                    case 4:
                        if (Config.Update_Jewelry)
                        {
                            GameObject.Find("VMController").GetComponent<VMController>().eventChk("area", 0);
                        }
                        GameObject.Find("VMController").GetComponent<VMController>().eventChk("event", -1);
                        break;
                }

                // The ID is stored before ResetSeasonTime, so at 05:00 (outside the 21:00 to 05:00
                // window) it loads the new season's data. The tax count below then reads that
                // data.
                UserDataManager.GetInstance().Player.UpdateESeasonID(seasonID);
                UserDataManager.GetInstance().Player.UpdateETempSeasonID(seasonID);
                ResetSeasonTime();
                GetNowBResetTime();

                UserDataManager.GetInstance().Player.UpdateDayForceBattleCount(0);   // 강제진군 횟수 리셋
                UserDataManager.GetInstance().Building.SetDayBuildingUpgradeCount(0);

                UserDataManager.GetInstance().Tax.UpdateDayReceiveTaxCount(_seasonData.GetTaxCount());
                UserDataManager.GetInstance().Tax.UpdateDayForcedReceiveTaxCount(0);

                UserDataManager.GetInstance().Player.UpdateReceivePayState(false);          // 월급제 데일리 보상 수령 상태값 초기화

                // 무역 횟수 리셋
                int level = UserDataManager.GetInstance().Building.GetBuildingLevel(20);
                // Trade counts are restored from the trade table for building type 20, only when
                // that building's level is above 0.
                if (level > 0)
                {
                    VoGdTrade voTrade = GameDataManager.GetInstance().GetTrade(level);
                    UserDataManager.GetInstance().Trade.UpdateReceiveCount(voTrade.ReceiveTraderCount);
                    UserDataManager.GetInstance().Trade.UpdateSendCount(voTrade.SendTraderCount);
                }
                
                UserDataManager.GetInstance().Research.SetUpgradeCount(0);
                UserDataManager.GetInstance().Player.UpdateFreeResetHeroStat(0);
                UserDataManager.GetInstance().Player.UpdateConscriptionFreeCount(0);

                // 마법공방 초기화
                UserDataManager.GetInstance().Player.ClearJarData();
                // Cleared so the jar table is treated as not loaded after the reset.
                GameDataManager.GetInstance().IsLoadComplateJarTable = false;
                UserDataManager.GetInstance().Guild.ResetDailyData();

				UserDataManager.GetInstance().Quest.ResetDailyData();

                UserDataManager.GetInstance().Player.UpdateTradeValue(0);

                UserDataManager.GetInstance().Building.GetBarInfo().RefreshCount = 0;
                UserDataManager.GetInstance().Building.GetBarInfo().VisitCount = 0;
            }
        }
        else
        {
            _resetFlag = false;
        }
        #endregion
    }

    /// <summary>
    /// 시즌체크한후 시간을 셋팅함
    /// </summary>
    private void ResetSeasonTime()
    {
        _seasonData = GameDataManager.GetInstance().GetSessionData(UserDataManager.GetInstance().Player.GetESeasonID());
        // From 21:00 up to 04:59 the next season in the 1 to 4 cycle is used for the temporary ID
        // and the reset offsets. At other hours the temporary ID matches the current season.
        if ((_curdt.Hour >= 21 && _curdt.Minute >= 0) || _curdt.Hour < 5)
        {
            int seasonID = UserDataManager.GetInstance().Player.GetESeasonID();
            if (seasonID < 4)
            {
                ++seasonID;
            }
            else
            {
                seasonID = 1;
            }

            UserDataManager.GetInstance().Player.UpdateETempSeasonID(seasonID);
            _seasonData = GameDataManager.GetInstance().GetSessionData(seasonID);
        }
        else
        {
            UserDataManager.GetInstance().Player.UpdateETempSeasonID(UserDataManager.GetInstance().Player.GetESeasonID());
        }

        _bBaseResetSec1 = _seasonData.EBattleArmyResetTime1;
        _bBaseResetSec2 = _seasonData.EBattleArmyResetTime2;
        _bBaseResetSec3 = _seasonData.EBattleArmyResetTime3;
        _bBaseResetSec4 = _seasonData.EBattleArmyResetTime4;
        
        // 자바 타입의 5시
        System.DateTime bResetTime = new System.DateTime(1970, 1, 1, 0, 0, 0);
        System.DateTime refreshTime = new System.DateTime(_curYear, _curMonth, _curDay, 5, 0, 0, System.DateTimeKind.Utc);
        // Tick difference from the Unix epoch to 05:00 of the cached date, turned into
        // milliseconds below.
        long j_bResetTime = refreshTime.Ticks - bResetTime.Ticks;
        System.TimeSpan i_bResetTime = new System.TimeSpan(j_bResetTime);
        // For example, an offset of 3600 seconds gives the epoch milliseconds of 05:00 plus
        // 3,600,000, which is 06:00 that day.
        _bResetMilliSec1 = (long)i_bResetTime.TotalMilliseconds + (_bBaseResetSec1 * 1000);
        _bResetMilliSec2 = (long)i_bResetTime.TotalMilliseconds + (_bBaseResetSec2 * 1000);
        _bResetMilliSec3 = (long)i_bResetTime.TotalMilliseconds + (_bBaseResetSec3 * 1000);
        _bResetMilliSec4 = (long)i_bResetTime.TotalMilliseconds + (_bBaseResetSec4 * 1000);
    }

    /// <summary>
    /// 현재시간 셋팅
    /// </summary>
    private void SetTime()
    {
        // Reads the shared millisecond clock and caches its day, month and year.
        _curdt = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
        _curDay = _curdt.Day;
        _curMonth = _curdt.Month;
        _curYear = _curdt.Year;
    }

    private void GetNowBResetTime()
    {
        System.DateTime curTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
        System.DateTime bResetTime1 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(_bResetMilliSec1);
        System.DateTime bResetTime2 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(_bResetMilliSec2);
        System.DateTime bResetTime3 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(_bResetMilliSec3);
        System.DateTime bResetTime4 = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(_bResetMilliSec4);

        // Checks slots 1 to 4 in order and stores the first one whose time is still ahead of now.
        // When all four have passed, slot 1 is stored, and because of the hour and minute match it
        // fires at that time the next day.
        if (curTime < bResetTime1)
        {
            GameDataManager.GetInstance().BattleArmyResetTime = _bResetMilliSec1;
        }
        else if (curTime < bResetTime2)
        {
            GameDataManager.GetInstance().BattleArmyResetTime = _bResetMilliSec2;
        }
        else if (curTime < bResetTime3)
        {
            GameDataManager.GetInstance().BattleArmyResetTime = _bResetMilliSec3;
        }
        else if (curTime < bResetTime4)
        {
            GameDataManager.GetInstance().BattleArmyResetTime = _bResetMilliSec4;
        }
        else
        {
            GameDataManager.GetInstance().BattleArmyResetTime = _bResetMilliSec1;
        }
    }

    void Start()
    {

    }
}
