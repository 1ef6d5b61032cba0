/*
 * Converts Java epoch milliseconds to DateTime, formats second counts as clock strings or day,
 * hour and minute parts, and works out how long remains until daily reset times. The current time
 * always comes from GameDataManager.MilliSecond, shifted by Config.TimeDifference hours, so that
 * value must be set first. A single instance comes from GetInstance, since the constructor is
 * private.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class GameTime
{
    static GameTime _instance = null;

    private GameTime()
    {
    }

    #region Init
    public static GameTime GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameTime();
        }

        return _instance;
    }

    #endregion

    /// <summary>
    /// JAVA 밀리세컨드를 DateTime으로 변환
    /// </summary>
    /// <param name="javaMS"></param>
    /// <returns></returns>
    public DateTime ConvertJavaMiliSecondToDateTime2(Int64 javaMS)
    {
        DateTime returnE = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Milliseconds become ticks at 10,000 each: 86,400,000 ms gives 1970-01-02 00:00 UTC.
        DateTime toE = returnE.Add(new TimeSpan(javaMS * TimeSpan.TicksPerMillisecond));

        return toE;
    }

    /// <summary>
    /// JAVA 밀리세컨드를 DateTime으로 변환
    /// </summary>
    /// <param name="javaMS"></param>
    /// <returns></returns>
    public DateTime ConvertJavaMiliSecondToDateTime(Int64 javaMS)
    {
        DateTime returnE = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // Same conversion plus Config.TimeDifference hours, while the Kind stays Utc.
        DateTime toE = returnE.Add(new TimeSpan(javaMS * TimeSpan.TicksPerMillisecond)).AddHours(Config.TimeDifference);

        return toE;
    }

    public string ConvertSecToMin(int val)
    {
        // Worked example, val=3725: sec=62, min=2, hour=5, day=1, giving "01:02:05". For val=125,
        // day is 0, giving "02:05".
        int sec = val / 60;
        int min = sec % 60;
        int hour = val % 60;
        int day = sec / 60;

        string retStr = string.Empty;

        if(day>0)
        {
            retStr += day.ToString("00") + ":" + min.ToString("00");
        }
        else
        {
            retStr += sec.ToString("00");
        }

        retStr += ":" + hour.ToString("00");

        return retStr;
    }

    

    #region Time_To_String
    public string GetStrTime(int remaintime)
    {
        // 28800

        int hour = remaintime / 3600;
        // Example 3725 gives "1:02:05", 125 gives "2:05" and 5 gives "5". Only the leading part is
        // left without zero padding.
        int min = (remaintime % 3600) / 60;
        int sec = remaintime % 60;

        string retStr = "";
        if(0 < hour )
        {
            retStr += hour + ":";
            if(0 <= min && min < 10)
            {
                retStr += "0" + min + ":";
            }
            else
            {
                retStr += min + ":";
            }
            if(sec < 10)
            {
                retStr += "0" + sec;
            }
            else
            {
                retStr += "" + sec;
            }
        }
        else if(0 < min )
        {
            retStr += min + ":";
            if(sec < 10)
            {
                retStr += "0" + sec;
            }
            else
            {
                retStr += "" + sec;
            }
        }
        else
        {
            retStr += "" + sec;
        }
        return retStr;
    }

    #endregion


    #region remain Day

    /// <summary>
    /// Returns [days, hours, minutes] and drops the leftover seconds. Example: 90061 gives [1, 1,
    /// 1].
    /// </summary>
    public List<int> GetRemainDayTime(int remaintime)
    {
        List<int> retVals = new List<int>();

        // 28800        
        int day = remaintime / 86400;
        int hour = (remaintime % 86400) / 3600;
        int min = (remaintime % 86400 % 3600) / 60;

        retVals.Add(day);
        retVals.Add(hour);
        retVals.Add(min);

        return retVals;
    }
    #endregion

    #region 병사 충당 

    /// <summary>
    /// 병사 충당 리셋 시간 까지 남은 시간 반환
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetRemainArmyRenewal()
    {
        DateTime serverTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
        // YYYYY.MM.DD.hh.00 으로 리셋 (ValueCheck에서 체크)

        DateTime freeArmyTimeStamp = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(GameDataManager.GetInstance().BattleArmyResetTime);

        // Only the hour and minute of BattleArmyResetTime are used; they are read from the
        // unshifted UTC conversion and then compared with the shifted server clock.
        TimeSpan armyRenewalTimeSpan = GetremainTimeDaily(freeArmyTimeStamp.Hour, freeArmyTimeStamp.Minute);

        return armyRenewalTimeSpan;
    }

    /// <summary>
    /// 현재 시간을 기준으로 지정 시간 목까지 남은 시간
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetremainTimeDaily(int hour1, int min1, bool isOnly = true, int hour2 = 0, int min2 = 0)
    {
        // With isOnly true, returns the time until hour1:min1 today, or tomorrow if that moment
        // has passed. With isOnly false, the two times are ordered and the result is the time
        // until the next of them.
        DateTime currentDateTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);

        DateTime hourMin;
        
        DateTime first;
        DateTime second;

        // Hour and minute must be valid (0–23, 0–59), or the DateTime constructor throws
        // ArgumentOutOfRangeException.
        first  = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, hour1, min1, 0);
        second = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, hour2, min2, 0);

        if (isOnly == false && first > second)
        {
            //시간 값 스와핑
            DateTime temp = first;
            first = second;
            second = temp;
        }

        hourMin = first;
        
        // Example at 23:30 with a 00:00 target: the target has passed, so it moves to tomorrow and
        // 30 minutes remain. At exactly the target time, zero is returned.
        if (currentDateTime > hourMin && isOnly == true) //24시일때
        {
            hourMin = hourMin.AddDays(1);
        }

        if (isOnly == false)
        {
            if (currentDateTime < first)
            {
                hourMin = first;
            }
            else if ((first <= currentDateTime && currentDateTime < second))
            {
                hourMin = second;
            }
            else if ((second <= currentDateTime))
            {
                // Past both times, the earlier one on the next day is chosen.
                hourMin = first;
                hourMin = hourMin.AddDays(1);
            }
        }


        /// 현재시간과 지정한 시간을 이용하여 TimeSpan 을 얻어낸다.
        TimeSpan renewalTimeSpan = hourMin - currentDateTime;

        return renewalTimeSpan;
    }
    #endregion


}
