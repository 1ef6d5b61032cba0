/*
 * Shared helpers for the game: localized string tables and word lists read from text assets held
 * by the start scene's controller, pipe-delimited resource files parsed into hashtables of int
 * arrays, name lookups over NGUI component arrays, filling of numbered {n} placeholders, and
 * number, duration and bit-string formatting. Callers normally use the lazily created instance
 * from GetInstance. The duration helpers read localized templates through GameDataManager.GetLang
 * and server time through GameTime, so both must be loaded before ConvTimeSpan or
 * ConvDateTimeToTimespan is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

namespace Util
{
    public class CommonUtil
    {
        /// <summary>
        /// The constructor is public, so other instances can exist besides this shared one.
        /// </summary>
        private static CommonUtil _instance = null;
        private System.Random rNum;
        float timeA;
        float timeB;

        // 생성자
        public CommonUtil()
        {
            // Each instance gets its own clock-seeded Random.
            rNum = new System.Random();
        }

        #region Init
        public static CommonUtil GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CommonUtil();
            }

            return _instance;
        }
        #endregion


        #region 언어 파일 (lang_xx.txt)
        public Hashtable getLangTxt()
        {
            // Needs a GameObject named "Panel" carrying VMStartController in the scene, otherwise
            // a NullReferenceException is thrown.
            SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;

            TextAsset txt;

            // Each language index picks one asset. Any index not listed falls back to English.
            switch (GameConfig.GetInstance().LType)
            {
                case 0: txt = list["lang_en"] as TextAsset; break;
                case 8: txt = list["lang_ja"] as TextAsset; break;
                case 12: txt = list["lang_es"] as TextAsset; break;
                case 5: txt = list["lang_de"] as TextAsset; break;
                case 11: txt = list["lang_ru"] as TextAsset; break;
                case 10: txt = list["lang_pt_br"] as TextAsset; break;
                case 4: txt = list["lang_fr"] as TextAsset; break;
                case 7: txt = list["lang_it"] as TextAsset; break;
                case 6: txt = list["lang_id"] as TextAsset; break;
                case 13: txt = list["lang_th"] as TextAsset; break;
                case 14: txt = list["lang_vi"] as TextAsset; break;
                case 2: txt = list["lang_cn_s"] as TextAsset; break;
                case 3: txt = list["lang_cn_t"] as TextAsset; break;
                case 9: txt = list["lang_kr"] as TextAsset; break;
                default: txt = list["lang_en"] as TextAsset; break;
            }

            Hashtable rows = new Hashtable();

            if (txt != null && txt.text.Length > 0)
            {

                StringReader stringR = new StringReader(txt.text);
                string str = stringR.ReadToEnd();

                // Split on '\n' only, so a trailing '\r' from CRLF files is removed by the Trim
                // calls below.
                string[] splitStr = str.Split('\n');

                foreach (string temp in splitStr)
                {
                    if (temp.Contains("|") && temp.Trim() != string.Empty)
                    {
                        // For "Day|{1} days" this stores rows["Day"] = "{1} days". The value is
                        // only the text between the first and second pipe, "&n" becomes a newline,
                        // and a repeated key keeps its last value.
                        rows[temp.Split('|')[0].Trim()] = temp.Split('|')[1].Trim().Replace("&n", "\n"); ;
                    }
                }
                str = null;
                stringR.Close();
                stringR = null;
            }

            return rows;
        }

        public string[] GetProhibitedWords()
        {
            SortedList list = GameObject.Find("Panel").GetComponent<VMStartController>().TextAssetList;
            // One word per line. Empty lines are skipped, and TrimEnd strips '\r'. A line of only
            // spaces is kept as an empty entry.
            TextAsset txt = list["prohibited words"] as TextAsset;

            List<string> prohibitedWords = new List<string>();

            if (txt != null && txt.text.Length > 0)
            {
                StringReader stringR = new StringReader(txt.text);
                string str = stringR.ReadToEnd();

                string[] splitStr = str.Split('\n');

                for (int i =0; i < splitStr.Length; i++)
                {
                    if (string.IsNullOrEmpty(splitStr[i]))
                        continue;

                    var word = splitStr[i].TrimEnd();
                    prohibitedWords.Add(word);
                }

                stringR.Close();
            }

            return prohibitedWords.ToArray();        
        }

        #endregion

        public string GetMD5Hash( string input)
        {
            // Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters, two per byte.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(input);

            bytes = md5.ComputeHash(bytes);

            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2").ToLower());
            }
            string str = sb.ToString();

            return str;
        }

        #region 빌딩 데이터

        public Hashtable GetCreateBuildingData(string fullpath)
        {
            Hashtable value = new Hashtable();

            // The path is relative to a Resources folder and has no extension. A missing asset
            // makes ta null and the next line throw.
            TextAsset ta = (TextAsset)Resources.Load(fullpath);
            StringReader stringR = new StringReader(ta.text);

            string line = null;
            char[] del = { '|' };
            char[] delCondition = { ',' };

            while((line = stringR.ReadLine()) != null)
            {
                if (line.Contains("|") && line.Trim() != string.Empty)
                {
                    // Each "key|1,2,3" line becomes key mapped to int[]{1,2,3}. An empty or
                    // non-numeric entry, as in "key|" or "key|1,,2", makes int.Parse throw
                    // FormatException.
                    string conditionLevel = line.Split(del)[1].Trim();
                    string[] val = conditionLevel.Split(delCondition);
                    int[] conditionVal = new int[val.Length];

                    for(int i=0; i < val.Length; ++i)
                    {
                        conditionVal[i] = int.Parse(val[i]);
                    }
                    value[line.Split(del)[0].Trim().ToString()] = conditionVal;	
                }
            }
            stringR.Close();
            stringR = null;

            return value;
        }

        public Hashtable GetBuildingUpgradeCoin(string fullpath)
        {
            Hashtable value = new Hashtable();

            // Same parsing as GetCreateBuildingData: "key|n,n,…" lines become key mapped to an int
            // array.
            TextAsset ta = (TextAsset)Resources.Load(fullpath);
            StringReader stringR = new StringReader(ta.text);

            string line = null;
            char[] del = { '|' };
            char[] delCondition = { ',' };

            while ((line = stringR.ReadLine()) != null)
            {
                if (line.Contains("|") && line.Trim() != string.Empty)
                {
                    string conditionLevel = line.Split(del)[1].Trim();
                    string[] val = conditionLevel.Split(delCondition);
                    int[] conditionVal = new int[val.Length];

                    for (int i = 0; i < val.Length; ++i)
                    {
                        conditionVal[i] = int.Parse(val[i]);
                    }
                    value[line.Split(del)[0].Trim().ToString()] = conditionVal;
                }
            }
            stringR.Close();
            stringR = null;

            return value;
        }
        #endregion



        #region NGUI 보조
        // 버튼 반환
        public UIButton GetButton(UIButton[] arr, string name)
        {
            // Returns the first element whose GameObject name equals name exactly, case-sensitive.
            // A null array or no match gives null, and a null element inside the array throws. The
            // lookups below all work the same way.
            if (arr != null)
            {
                foreach (UIButton component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 이미지 버튼 반환
        public UIImageButton GetImgButton(UIImageButton[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UIImageButton component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // UIFilledSprite 반환
        public UIFilledSprite GetFillSprite(UIFilledSprite[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UIFilledSprite component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // UISlicedSprite 반환
        public UISlicedSprite GetSlicedSprite(UISlicedSprite[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UISlicedSprite component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 라벨 반환
        public UILabel GetLabel(UILabel[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UILabel component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 인풋 반환
        public UIInput GetInput(UIInput[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UIInput component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 스프라이트 반환
        public UISprite GetSprite(UISprite[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UISprite component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 패널 반환
        public UIPanel GetPanel(UIPanel[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UIPanel component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 체크박스 반환
        public UICheckbox GetCheckbox(UICheckbox[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UICheckbox component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // 슬라이더 반환
        public UISlider GetSlider(UISlider[] arr, string name)
        {
            if (arr != null)
            {
                foreach (UISlider component in arr)
                {
                    if (component.name == name)
                        return component;
                }
            }
            else
                return null;

            return null;
        }

        // Ani 스프라이트 반환
        public tk2dAnimatedSprite GetTk2dAniSprite(tk2dAnimatedSprite[] arr, string name)
        {
            // Same first-match-by-name search, for tk2d animated sprites.
            if (arr != null)
            {
                foreach (tk2dAnimatedSprite anitSprite in arr)
                {
                    if (anitSprite.name == name)
                        return anitSprite;
                }
            }
            else
                return null;

            return null;
        }
        #endregion 



#region TAG_MSG
        /// <summary>
        /// 언어 파일 태그 메시지 적용
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="strArr"></param>
        /// <returns>태그가 적용된 메시지</returns>
        public string ConvTagMsg(string msg, params object[] strArr)
        {
            // Replaces "{1}" with strArr[0], "{2}" with strArr[1], and so on. Example: "{1} of
            // {2}" with 3 and 5 gives "3 of 5". A null argument becomes "", and tags with no
            // matching argument stay in the text.
            string retMsg = msg;
            if (strArr != null)
            {
                for (int i = 0; i < strArr.Length; ++i)
                {
                    string tagIdx = "{" + (i + 1) + "}";
                    retMsg = retMsg.Replace(tagIdx, "" + strArr[i]);
                }
            }

            return retMsg;
        }

        //Int 타입 대응
        public string ConvTagMsg(string msg, int str1, int str2)
        {
            // Two ints convert to strings and bind to the two-string overload rather than the
            // params one.
            return ConvTagMsg(msg, "" + str1, "" + str2);
        }

        //string 타입 대응
        public string ConvTagMsg(string msg, string str1, string str2)
        {
            string retMsg = msg;
            string tagIdx = "{1}";
            // Replaces every occurrence of each tag, so "{1}/{1}" gets str1 twice.
            retMsg = retMsg.Replace(tagIdx, str1);
            tagIdx = "{2}";
            retMsg = retMsg.Replace(tagIdx, str2);
            return retMsg;
        }

        //Int 타입 대응
        public string ConvTagMsg(string msg, int number)
        {
            // The single string argument binds to ConvTagMsg(string, string), which fills only
            // "{1}".
            return ConvTagMsg(msg, "" + number);
        }

          
        //string 타입 대응
        public string ConvTagMsg(string msg, string strArr)
        {
            string retMsg = String.Empty;
            string tagIdx = "{1}";
            // A null msg throws NullReferenceException; a null strArr removes the "{1}" tag.
            retMsg = msg.Replace(tagIdx, strArr);

            return retMsg;
        }


#endregion

        #region 숫자  세자리 콤마
        public string ConvNumToStr(int val)
        {
            // Uses the current culture and adds no group separators.
            return val.ToString();
        }

        /// <summary>
        /// 숫자를 세자리수마다 콤마찍은 string으로 바꾼다. ex)10000(int) -> "10,000"
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public string ConvNumToStr1(int val)
        {
            // The invariant culture's NumberFormat is read-only, so a new CultureInfo built from
            // its LCID is needed to change the decimal digits. Example: 1234567 gives "1,234,567"
            // and -1000 gives "-1,000".
            System.Globalization.CultureInfo cinfo = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.InvariantCulture.LCID);
            cinfo.NumberFormat.NumberDecimalDigits = 0;
            return val.ToString("N", cinfo);
        }
        #endregion

        #region 아이템 등급별 색깔 문자열 tag
        /// <summary>
        /// 아이템 등급별 색깔 문자열 tag [FE8408] 형식으로 반환
        /// </summary>
        public string GetItemGradeColer(int idx)
        {
            // Grades 0 to 6 map to NGUI color tags; any other value gives "", so the text keeps
            // its current color.
            string retStr = String.Empty;
            if (idx == 0)
                retStr = "[FFFFFF]";
            if (idx == 1)
                retStr = "[A9E719]";
            if (idx == 2)
                retStr = "[56CBF6]";
            if (idx == 3)
                retStr = "[FF00FF]";
            if (idx == 4)
                retStr = "[F46E14]";
            if (idx == 5)
                retStr = "[FFF200]";
            if (idx == 6)
                retStr = "[FF1212]";
            return retStr;
        }

        #endregion

        #region Random module

        public float GetRandom(int m, int n)
        {
            return 0;
        }
        #endregion


        #region ETC

        /// <summary>
        /// 주어진 초를 60진수 문자열로 변환 (ex hh:mm:ss) 15000초 => "04:10:00
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public string SecondToString(float second)
        {

            StringBuilder timewatch = new StringBuilder();
            // The fraction is dropped and hours do not wrap at 24. Example: 15000 gives "04:10:00"
            // and 90000 gives "25:00:00".
            int hour = (int)second / 3600;
            int minute = (int)(second / 60) % 60;
            int sec = ((int)second ) % 60;
            
            timewatch.Append(string.Format("{0:D2}",hour));
            timewatch.Append(":");
            timewatch.Append(string.Format("{0:D2}",minute));
            timewatch.Append(":");
            timewatch.Append(string.Format("{0:D2}",sec));
            
            return timewatch.ToString();
        }

     

        public string LongToBinary(System.Int64 x)
        {
            char[] b = new char[8 * sizeof(long)];

            int i;
            // Writes the lowest bit first and then reverses, so the result is 64 characters with
            // the most significant bit first. Example: 5 gives 61 zeros followed by "101". The
            // fixed count of 64 stops the loop even though the shift keeps the sign bit of
            // negative values.
            for (i = 0; i < 64; i++)
            {
                b[i] = (x & 1) == 1 ? '1' : '0';
                x = x >> 1;
            }
            Array.Reverse(b, 0, i);
            return new string(b);
        }
        public string IntToBinary(System.Int32 x)
        {
            char[] b = new char[8 * sizeof(int)];

            int i;
            // Same as LongToBinary but 32 characters wide.
            for (i = 0; i < 32; i++)
            {
                b[i] = (x & 1) == 1 ? '1' : '0';
                x = x >> 1;
            }
            Array.Reverse(b, 0, i);
            return new string(b);
        }

        // csv 파일의 뉴라인이 제대로 안 먹혀서... ㅜㅜ
        public string ConvNewLine(string str)
        {
            // Turns the "%n" marker in CSV text into a real newline.
            string newStr = str.Replace("%n", "\n");
            return newStr;
        }

        //국가 코드 별 언어파일 키 변환
        public string ConvNationalCodeLang(string key)
        {
            // Appends the national index and looks up the result: "Notice" with index 3 looks up
            // "Notice_3".
            string newKey = key + "_" + Config.NationalIndex;
            newKey = GameDataManager.GetInstance().GetLang(newKey);
            return newKey;
        }

        //국가 코드 별 언어 파일 키 변환
        public string ConvNationalCode(string key)
        {
            string newKey = key + "_" + Config.NationalIndex;
            return newKey;
        }

        //시간을 변환  - 2시간 10 분
        public string ConvTimeSpan(TimeSpan timeSpan, string langKey,bool isShowSeconds = false)
        {
            string retStr = string.Empty;

            // Each unit comes from a localized template holding "{1}". Days and hours appear only
            // when positive, and the pieces are joined with single spaces.
            if (timeSpan.Days > 0)
                retStr += GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Day"), timeSpan.Days);
            // 시간
            if (timeSpan.Hours > 0)
            {
                if (retStr.Length > 0)
                    retStr += " ";

                retStr += GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Hours"), timeSpan.Hours);
            }

            // 분
            if (timeSpan.Minutes >= 0)
            {
                if (retStr.Length > 0)
                    retStr += " ";

                // When Hours and Minutes are both 0 and seconds are hidden, "1" minute is shown
                // whatever Days is, so 40 seconds reads as one minute.
                if (timeSpan.Minutes == 0 && timeSpan.Hours == 0 && isShowSeconds == false)
                    retStr += GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Minutes"), 1);
                else
                    retStr += GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Minutes"), timeSpan.Minutes);
            }
            // 초
            if (isShowSeconds == true)
            {
                if (retStr.Length > 0)
                    retStr += " ";

                retStr += GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Seconds"), timeSpan.Seconds);
            }

            // 메세지 세팅
            retStr = GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(langKey), retStr);

            return retStr;
        }

        public TimeSpan ConvDateTimeToTimespan(DateTime dateTime)
        {
            DateTime localDatetime= GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
            // Positive when dateTime is after the shifted server time. DateTime subtraction
            // ignores Kind.
            TimeSpan diffTimeSpan = dateTime - localDatetime;

            return diffTimeSpan;
        }
        #endregion
    }
}
