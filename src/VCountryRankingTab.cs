/*
 * Shows a ranking of three countries and keeps two countdown labels ticking. Awake caches the
 * UILabels and UISprites under this object. Start reads each country's day and total points from
 * the colony data once and writes them into those cached widgets: day points in fixed country
 * order, totals sorted into three ranked slots. Update rebuilds the two countdown texts about once
 * a second. Every widget is found by passing the cached array and a name string to CommonUtil, so
 * those strings must match the scene's widgets.
 */
using Util;
using UnityEngine;
using System;

public class VCountryRankingTab : MonoBehaviour {

	/// <summary>
	/// Every UILabel found under this object in Awake; each label lookup in this class searches
	/// this array.
	/// </summary>
	private UILabel[] _lbs;
	/// <summary>
	/// Every UISprite found under this object in Awake; the three country icon slots are looked up
	/// here by name.
	/// </summary>
	private UISprite[] _sps;
	
	/// <summary>
	/// Day points of countries 1, 2 and 3, read once in SetCPointInfo and shown unsorted.
	/// </summary>
	private int _cDayPoint1;
	private int _cDayPoint2;
	private int _cDayPoint3;
	/// <summary>
	/// Total points of countries 1, 2 and 3, read once in SetCPointInfo; these alone decide the
	/// ranking order.
	/// </summary>
	private int _cTotalPoint1;
	private int _cTotalPoint2;
	private int _cTotalPoint3;
	/// <summary>
	/// Time.time of the last countdown refresh. Starting at 1.0 means the first refresh in Update
	/// waits until Time.time reaches 2 seconds, or runs on the first frame if the game has already
	/// been running that long.
	/// </summary>
	private float _timeA = 1.0f;
	
	void Awake () {
		// GetComponentsInChildren without includeInactive skips inactive children, so a widget
		// that is inactive at Awake will not be in the array and its name lookup later cannot find
		// it.
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_sps = gameObject.GetComponentsInChildren<UISprite>();
		// Awake runs before Start, so both arrays are filled before SetCPointInfo searches them.
		GameDataManager.GetInstance().SetLang(_lbs);
	}
	
	// Use this for initialization
	void Start () {
		SetCPointInfo();
	}
	
	void SetCPointInfo()
	{
		// Countries are addressed by index 1 to 3 here; the widget names ending in 1, 2 and 3
		// refer to display slots, not to countries, except for the fixed-order labels written just
		// below.
		_cDayPoint1 = UserDataManager.GetInstance().Colony.GetDayPoint(1);
		_cDayPoint2 = UserDataManager.GetInstance().Colony.GetDayPoint(2);
		_cDayPoint3 = UserDataManager.GetInstance().Colony.GetDayPoint(3);
		_cTotalPoint1 = UserDataManager.GetInstance().Colony.GetTotalPoint(1);
		_cTotalPoint2 = UserDataManager.GetInstance().Colony.GetTotalPoint(2);
		_cTotalPoint3 = UserDataManager.GetInstance().Colony.GetTotalPoint(3);
		
		// Each country keeps the same bracketed color tag wherever its name appears, so a
		// country's color follows it into whichever ranked slot it takes.
		string _name1 = GameDataManager.GetInstance().GetLang("FORCE_0001_NAME");
		string _name2 = GameDataManager.GetInstance().GetLang("FORCE_0002_NAME");
		string _name3 = GameDataManager.GetInstance().GetLang("FORCE_0003_NAME");

		// The FAMILY_NAME2 labels and the ColonyPointLabel day points always show countries 1, 2,
		// 3 in that order, whatever the ranking.
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME2").text = "[A9E719]" + _name1;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMILY_NAME2").text = "[FF4141]" + _name2;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME2").text = "[007FFF]" + _name3;

		CommonUtil.GetInstance().GetLabel(_lbs, "ColonyPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cDayPoint1);
		CommonUtil.GetInstance().GetLabel(_lbs, "ColonyPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cDayPoint2);
		CommonUtil.GetInstance().GetLabel(_lbs, "ColonyPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cDayPoint3);
		
		// The ranking below fills slots 1 to 3 from highest to lowest total. Each branch sets the
		// slot icons, the names in the B, Y and X name labels, the rank numbers and the slot
		// totals. When all three totals are equal, every slot shows rank 3 and countries keep
		// their natural order.
		if(_cTotalPoint1 == _cTotalPoint2 && _cTotalPoint2 == _cTotalPoint3)
		{
			//모두 동일한 경우
			CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
			CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon2";
			CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";

			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[FF4141]" + _name2;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;

			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "3";
			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "3";
			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
			CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
			CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
			CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
		}
		else if(_cTotalPoint1 == _cTotalPoint2) 
		{
			//국가0 - 국가1 동점인 경우
			if(_cTotalPoint2 > _cTotalPoint3)
			{
				// Countries 1 and 2 tie above country 3. For example, totals 40, 40, 10 keep the
				// natural order and show ranks 2, 2, 3: tied countries both take the lower of the
				// two ranks they share.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon2";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[FF4141]" + _name2;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;
								
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
			}
			else if(_cTotalPoint2 < _cTotalPoint3)
			{
				// Country 3 leads alone and the tied pair share last place. For example, totals
				// 20, 20, 70 put country 3 in slot 1 with rank 1, then countries 1 and 2 both with
				// rank 3.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon3";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon1";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon2";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[007FFF]" + _name3;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[A9E719]" + _name1;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[FF4141]" + _name2;
				
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "1";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
			}
		}
		else if(_cTotalPoint1 == _cTotalPoint3) 
		{
			//국가0 - 국가2 동점인 경우
			if(_cTotalPoint3 > _cTotalPoint2)
			{
				// Countries 1 and 3 tie above country 2, so country 3 moves into slot 2 and
				// country 2 drops to slot 3, with ranks 2, 2, 3.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon3";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon2";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[007FFF]" + _name3;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[FF4141]" + _name2;
				
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
			}
			else if(_cTotalPoint3 < _cTotalPoint2)
			{
				// Country 2 leads alone. For example, totals 20, 60, 20 give slot 1 to country 2
				// with rank 1, then countries 1 and 3 with rank 3 each.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon2";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon1";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[FF4141]" + _name2;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[A9E719]" + _name1;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;
				
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "1";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
			}
		}
		else if(_cTotalPoint2 == _cTotalPoint3) 
		{
			//국가1 - 국가2 동점인 경우
			if(_cTotalPoint3 > _cTotalPoint1)
			{
				// Countries 2 and 3 tie above country 1, so country 1 drops to slot 3 and the
				// ranks read 2, 2, 3.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon2";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon3";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon1";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[FF4141]" + _name2;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[007FFF]" + _name3;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[A9E719]" + _name1;
				
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "2";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
			}
			else if(_cTotalPoint3 < _cTotalPoint1)
			{
				// Country 1 leads alone and countries 2 and 3 share rank 3, so the natural order
				// already matches the ranking.
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon2";
				CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";
				
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[FF4141]" + _name2;
				CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;
				
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "1";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
				CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
			}
		}
		else 
		{
			//모두 개별인 경우
			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel1").text = "1";
			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel2").text = "2";
			CommonUtil.GetInstance().GetLabel(_lbs, "RankingLabel3").text = "3";
			// Country 1 has the lowest total and goes to slot 3; the comparison of countries 3 and
			// 2 picks the leader.
			if(_cTotalPoint1 < _cTotalPoint3 && _cTotalPoint1 < _cTotalPoint2)
			{
				if(_cTotalPoint3 < _cTotalPoint2)
				{
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon2";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon3";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon1";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[FF4141]" + _name2;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[007FFF]" + _name3;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[A9E719]" + _name1;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);	
				}
				else
				{
					// Country 3 outscores country 2 here. For example, totals 10, 30, 50 yield
					// slots country 3 (50), country 2 (30), country 1 (10).
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon3";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon2";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon1";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[007FFF]" + _name3;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[FF4141]" + _name2;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[A9E719]" + _name1;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
				}
			}
			
			// Country 2 has the lowest total and goes to slot 3; countries 1 and 3 are compared
			// for the top.
			if (_cTotalPoint2 < _cTotalPoint3 && _cTotalPoint2 < _cTotalPoint1)
			{
				if(_cTotalPoint3 < _cTotalPoint1)
				{
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon3";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon2";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[007FFF]" + _name3;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[FF4141]" + _name2;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);	
				}
				else
				{
					// Country 3 is at least country 1 here, and with distinct totals it is
					// strictly higher, so it takes slot 1.
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon3";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon1";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon2";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[007FFF]" + _name3;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[A9E719]" + _name1;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[FF4141]" + _name2;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
				}
			}
			
			// Country 3 has the lowest total and goes to slot 3. For example, totals 50, 80, 30
			// fall into the inner branch below and yield country 2 (80), country 1 (50), country 3
			// (30).
			if (_cTotalPoint3 < _cTotalPoint1 && _cTotalPoint3 < _cTotalPoint2)
			{
				if(_cTotalPoint1 < _cTotalPoint2)
				{
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon2";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon1";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[FF4141]" + _name2;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[A9E719]" + _name1;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);	
				}
				else
				{
					// Country 1 beats country 2 here, so the natural order 1, 2, 3 is already
					// ranked.
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon1").spriteName = "CountryIcon1";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon2").spriteName = "CountryIcon2";
					CommonUtil.GetInstance().GetSprite(_sps, "CountryIcon3").spriteName = "CountryIcon3";

					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_B_FAMILY_NAME").text = "[A9E719]" + _name1;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_Y_FAMIlY_NAME").text = "[FF4141]" + _name2;
					CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_X_FAMILY_NAME").text = "[007FFF]" + _name3;
					
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel1").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel2").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2);
					CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointLabel3").text = CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3);
				}
			}
		}		
	}
	
	/// <summary>
	/// Builds a countdown to midnight UTC of a day chosen from GetESeasonID. The server time in
	/// milliseconds is converted to a DateTime. endTime starts at midnight of that date, and the
	/// value is moved forward one step, wrapping from 4 back to 1, when the hour is before 5. The
	/// resulting TimeSpan becomes a day part plus hh:mm:ss.
	/// </summary>
	void GetRemainForceTime()
	{
		int iLastDayofWeek = UserDataManager.GetInstance().Player.GetESeasonID();
		DateTime now = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
		// Only the year, month and day of now are kept, so endTime begins at 00:00:00 of the
		// current date.
		DateTime endTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Utc);		
		
		if (now.Hour < 5)
		{
			if(iLastDayofWeek == 4)
				iLastDayofWeek = 1;
			else 
				iLastDayofWeek += 1;
		}
		// Adds 5 minus the value as whole days. For example, a value of 2 at 10:30:00 gives
		// midnight three days ahead, a remaining time of 2 days 13:30:00. A value of 4 at 03:00
		// wraps to 1 and adds 4 days.
		endTime = endTime.AddDays(5 - iLastDayofWeek);
		TimeSpan remainTime = endTime - now;
		
		string _Msg = string.Empty; 
		string _Msg2 = string.Empty; 
		
		// Days appear only through the localized CountryPointTitle1_GL text, and only when at
		// least one whole day remains; otherwise the message is just hh:mm:ss.
		if(remainTime.Days > 0) {
			_Msg2 = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("CountryPointTitle1_GL"), remainTime.Days);
		}
		if(_Msg2.Length > 0)
			_Msg += _Msg2 + " ";
		
		// Hours, Minutes and Seconds are the components left after whole days, so Hours stays
		// within 0 to 23 and the days are carried by the text above.
		_Msg += remainTime.Hours.ToString("00") + ":" + 
				remainTime.Minutes.ToString("00") + ":" + 
				remainTime.Seconds.ToString("00");
		
		CommonUtil.GetInstance().GetLabel(_lbs, "CountryPointTitle").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("CountryPointTitle_GL"), _Msg);
	}
	
	/// <summary>
	/// Formats the TimeSpan from GetremainTimeDaily as hh:mm:ss into TitleLabel4 through its
	/// localized template. Only the Hours, Minutes and Seconds components are printed, so any whole
	/// days in the span do not appear.
	/// </summary>
	void GetRemainTimeRanking()
	{
		TimeSpan remainTime = GameTime.GetInstance().GetremainTimeDaily(0, 0, true);
		string _Msg = string.Empty; 
		
		_Msg = remainTime.Hours.ToString("00") + ":" + 
				remainTime.Minutes.ToString("00") + ":" + 
				remainTime.Seconds.ToString("00");
		
		CommonUtil.GetInstance().GetLabel(_lbs, "TitleLabel4").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("TitleLabel4_GL"), _Msg);
	}
			
	// Update is called once per frame
	void Update () {
			// Both countdowns are rebuilt at most once per second rather than every frame. The
			// point values are not reread here, so totals and ranks stay as Start set them while
			// the tab is open.
			if(Time.time - _timeA >= 1)
			{
				GetRemainTimeRanking();
				GetRemainForceTime();
				_timeA = Time.time;
			}
	}
	
	/// <summary>
	/// Disabling the tab destroys its whole GameObject, this component and its child widgets
	/// included. Unity carries out Destroy at the end of the current frame rather than immediately.
	/// </summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Clears the cached widget arrays. The Destroy(gameObject) call above binds to the inherited
	/// Object.Destroy overload that takes an object, not to this parameterless method.
	/// </summary>
	void Destroy()
	{
		_lbs = null;
		_sps = null;
	}
}
