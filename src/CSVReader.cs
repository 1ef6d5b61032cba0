/*
 * Reads CSV text one line at a time, splits each line on commas into the current row, and returns
 * fields by column position or by header name. A caller builds it from a string, calls ReadHeader
 * once to map header names to column indexes, then calls Read before each row and uses the getters
 * on that row. Name-based getters return empty or zero while no header is mapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class CSVReader
{
    /// <summary>
    /// Fields of the line most recently returned by Read. Index-based getters need a successful
    /// Read first.
    /// </summary>
    private string[] value;
    /// <summary>
    /// Maps each header name to its zero-based column index and is filled by ReadHeader.
    /// </summary>
    private Dictionary<string, int> m_dHeaders;
    private StringReader stringReader;

    public CSVReader()
    {
    }

    /// <summary>
    /// CSVReader 생성자.
    /// </summary>
    /// <param name="csvData">CSV 문자열</param>
    public CSVReader(string csvData)
    {
        if(null == csvData)
        {
            throw new ArgumentNullException("Null string passed to CSVReader");
        }
        stringReader = new StringReader(csvData);

        m_dHeaders = new Dictionary<string, int>();
    }

    /// <summary>
    /// CSV파일 헤더 멤버변수에 셋팅
    /// </summary>
    public void ReadHeader()
    {
        string sHeaderLine = stringReader.ReadLine();
        // Splits on every comma, so the header "a,b,c" maps a to 0, b to 1 and c to 2.
        // Dictionary.Add throws if a name appears twice.
        string[] arrHeader = sHeaderLine.Split(',');
        for (int i = 0; i < arrHeader.Length; i++)
        {
         m_dHeaders.Add(arrHeader[i], i);   
        }
    }

    /// <summary>
    /// 현재 줄에 hard copy
    /// </summary>
    /// <returns></returns>
    public bool Read()
    {
        // ReadLine returns null at the end of the text, so Read returns false and the caller's row
        // loop ends.
        string line = stringReader.ReadLine();

        if(null != line)
        {
            value =line.Split(',');
            return true;
        }
        return false;
    }

    public string GetString(string KeyValue)
    {
        if (UsedNotReadHeader())
        {
            //File Null : GetString
            return string.Empty;
        }

        return HaveKeValueCheck(KeyValue);
    }

   
    public int GetInt(string KeyValue)
    {
        if (UsedNotReadHeader())
        {
            //File Null : GetInt
            return 0;
        }

        string sValue = HaveKeValueCheck(KeyValue);
        if (string.IsNullOrEmpty(sValue))
        {
            return 0;
        }
        // Empty fields and unknown names give 0. Any other text must parse as an int, or Parse
        // throws.
        int iValue = int.Parse(sValue);
        return iValue;
    }

    public float GetFloat(string KeyValue)
    {
        if (UsedNotReadHeader())
        {
            return 0f;
        }
        string s = this.HaveKeValueCheck(KeyValue);
        if (s == string.Empty || s == null)
        {
            return 0f;
        }
        // float.Parse uses the invariant culture, so "1.5" parses the same on a comma-decimal locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    private bool UsedNotReadHeader()
    {
        if (0 == m_dHeaders.Count)
        {
            stringReader = null;
            return true;
        }
        return false;
    }
    
    private string HaveKeValueCheck(string KeyValue)
    {
        int iIndex = 0;
        // A name missing from the header gives an empty string rather than an error. A known name
        // whose index is past the current row's field count throws.
        if (m_dHeaders.TryGetValue(KeyValue, out iIndex))
        {
            return value[iIndex];
        }
        return string.Empty;
    }

    /// <summary>
    /// index를 이용하여 값 추출
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public string GetString(int iIndex)
    {
        // Reads the current row directly by position, with no header check.
        return value[iIndex];
    }

    public int GetInt(int iIndex)
    {
        string _value = value[iIndex];
        if (_value == string.Empty || _value == null)
        {
            return 0;
        }
        return int.Parse(_value);
    }

    public float GetFloat(int iIndex)
    {
        string _value = value[iIndex];

        if (_value == string.Empty || _value == null)
        {
            return 0.0f;
        }
        return float.Parse(_value, CultureInfo.InvariantCulture);
    }
}
