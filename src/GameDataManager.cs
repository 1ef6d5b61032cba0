/*
 * Acts as one shared holder for the game's static tables and builds chat text from them. The
 * constructor creates one table object per data area. It then loads the language table and the
 * prohibited-word list, and caches the chat template strings read from that language table. Most
 * public methods are thin lookups that pass straight through to one of those table objects.
 * MakeMessage, ScreenChange, CheckWords and ReplaceWords carry the real logic, and they all read
 * state built in the constructor. The rest of the class holds session flags and values that other
 * code reads and writes directly.
 */
using System.Collections.Generic;
using Model.GameData.Dao;
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData.Dao;
using Model.GameData.Vo;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The constructor does a lot of work: it builds every table object and reads the language and word
/// lists. GetInstance keeps one instance and returns that same object on every call after the
/// first.
/// </summary>
public class GameDataManager
{
	/// <summary>
	/// Stays null until the first GetInstance call, which then assigns it exactly once.
	/// </summary>
	private static GameDataManager _instance = null;
	public const string CSV_PATH = "Data/csv/";
	public const int LimitLevel = 30;
	public const float TIMER_DELAY = 1.1f;

	/// <summary>
	/// The order of steps matters here. _lang is assigned before SystemMsg runs near the end,
	/// because SystemMsg reads every template through GetLang, and GetLang indexes _lang. If
	/// SystemMsg ran before _lang was set, the lookup would hit a null Hashtable and throw.
	/// </summary>
	public GameDataManager()
	{
		LocalPageNo = 1;

		IsMsgPopupDisable = false;

		isFCodeUser = false;

		// The language table is a Hashtable keyed by text id. GetLang, SetLang, SystemMsg and
		// MakeMessage all read from it.
		_lang = Util.CommonUtil.GetInstance().getLangTxt();
		// This array is the one that CheckWords and ReplaceWords scan. Each entry is matched as a
		// plain substring of the input.
		_pWords = Util.CommonUtil.GetInstance().GetProhibitedWords();//욕설단어

		_buildingTable = new DaoGdBuilding();
		_taxTable = new DaoGdTaxTable();
		_seasonTable = new DaoGdSeasonTable();

		_worldConfig = new DaoGdWorldConfig();
		_uiConfTable = new DaoUiConfig();

		_heroTable = new DaoGdHero();
		_player = new DaoGdPlayer();
		_vip = new DaoGdVIP();

		_spendTable = new DaoGdSpendTable();

		_skillTable = new DaoGdSkill();
		_skillTypeTable = new DaoGdSkillType();

		_solderTable = new DaoGdSoldier();
		_solderTitleTable = new DaoGdSoldierTitle();
		_solderTypeTable = new DaoGdSoldierType();

		_trainingExp = new DaoGdTrainingExp();
		_trainingNeedResTable = new DaoGdTrainingNeedResource();
		_trainingTimeTable = new DaoGdTrainingTime();
		_trainingTypeTable = new DaoGdTrainingType();

		_marketTable = new DaoGdMarket();

		_heroExpTable = new DaoGdHeroExp();

		_battleformation = new DaoGdBattleFormation();

		_research = new DaoGdResearch();

		_heroResetStat = new DaoGdHeroResetStat();

		_battleinfoTable = new DaoGdBattleInfo();

		_item = new DaoGdItem();

		_dispatchdealer = new DaoGdDispatchDealer();

		_resourceProduct = new DaoGdResourceProduct();

		_city = new DaoGdCity();

		_trade = new DaoGdTrade();

		_guild = new DaoGdGuild();

		_colony = new DaoGdColony();

		_quest = new DaoGdQuest();
		_mail = new DaoGdMail();

		_workShop = new DaoGdWorkShop();

		_event = new DaoGdEvent();
		_summerEvent = new DaoGdSummerEvent();

		_harbor = new DaoGdHarbor();

		_rndTable = new DaoRandomTable();
		_playerConfig = new DaoGdPlayerConfig();
		_tutorial = new DaoGdTutorial();

		_arena = new DaoGdColosseum();

		// Runs only after _lang has been loaded above, so the cached templates hold real text and
		// not a failed lookup.
		SystemMsg();

		// Set to -1 so that the first ScreenChange assignment never equals the current index and
		// always goes through. That first change also records -1 as OldScreenIndex.
		_curScreenIdx = -1;

		MailReplay = false;
		// Starts with IsEvent set to 0, so PointEventData is never null before any event data
		// arrives.
		PointEventData = new VoGdPointEvent();
		PointEventData.IsEvent = 0;
		isNpcAllClaerAlarm = false;

		// Sets the same 5-second value as the field initializer, so chatInterval is 5 when
		// construction finishes.
		chatInterval = 5f;
		barVisit = new DaoGdBarVisit();
	}

	/// <summary>
	/// Creates the instance on the first call and returns the cached instance on every later call.
	/// The first call therefore pays the full cost of loading the tables.
	/// </summary>
	public static GameDataManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameDataManager();
		}
		return _instance;
	}

	public long MilliSecond
	{
		get { return _millisecond; }
		set { _millisecond = value; }
	}

	/// <summary>
	/// 시스템 메시지 스트링
	/// </summary>
	public void SystemMsg()
	{
		_strUI_CHAT_PLACARD_TEMPLATE_0 = GetLang("UI_CHAT_PLACARD_TEMPLATE_0");
		_strUI_CHAT_PLACARD_TEMPLATE_101 = GetLang("UI_CHAT_PLACARD_TEMPLATE_101");
		_strUI_CHAT_PLACARD_TEMPLATE_102 = GetLang("UI_CHAT_PLACARD_TEMPLATE_102");
		_strUI_CHAT_PLACARD_TEMPLATE_103 = GetLang("UI_CHAT_PLACARD_TEMPLATE_103");
		_strUI_CHAT_PLACARD_TEMPLATE_104 = GetLang("UI_CHAT_PLACARD_TEMPLATE_104");
		_strUI_CHAT_PLACARD_TEMPLATE_106 = GetLang("UI_CHAT_PLACARD_TEMPLATE_106");
		_strUI_CHAT_PLACARD_TEMPLATE_2 = GetLang("UI_CHAT_PLACARD_TEMPLATE_2");
		_strUI_CHAT_PLACARD_TEMPLATE_3 = GetLang("UI_CHAT_PLACARD_TEMPLATE_3");
		_strUI_CHAT_PLACARD_TEMPLATE_4 = GetLang("UI_CHAT_PLACARD_TEMPLATE_4");
		_strUI_CHAT_PLACARD_TEMPLATE_5 = GetLang("UI_CHAT_PLACARD_TEMPLATE_5");
		_strUI_CHAT_PLACARD_TEMPLATE_6 = GetLang("UI_CHAT_PLACARD_TEMPLATE_6");
		_strUI_CHAT_PLACARD_TEMPLATE_7_1 = GetLang("UI_CHAT_PLACARD_TEMPLATE_7_1");
		_strUI_CHAT_PLACARD_TEMPLATE_7_2 = GetLang("UI_CHAT_PLACARD_TEMPLATE_7_2");
		_strUI_CHAT_PLACARD_TEMPLATE_8 = GetLang("UI_CHAT_PLACARD_TEMPLATE_8");
		_strUI_CHAT_PLACARD_TEMPLATE_9 = GetLang("UI_CHAT_PLACARD_TEMPLATE_9");
		_strUI_CHAT_PLACARD_TEMPLATE_13 = GetLang("UI_CHAT_PLACARD_TEMPLATE_13");
		_strUI_CHAT_PLACARD_TEMPLATE_16 = GetLang("UI_CHAT_PLACARD_TEMPLATE_16");

		_strUI_CHAT_PLACARD_TEMPLATE_20 = GetLang("UI_CHAT_PLACARD_TEMPLATE_20"); //골드로 남작 달성

		_strUI_CHAT_PLACARD_TEMPLATE_29 = GetLang("UI_CHAT_PLACARD_TEMPLATE_29");
		_strUI_CHAT_PLACARD_TEMPLATE_30 = GetLang("UI_CHAT_PLACARD_TEMPLATE_30");

		_strUI_CHAT_PLACARD_TEMPLATE_31 = GetLang("UI_CHAT_PLACARD_TEMPLATE_31");
		_strUI_CHAT_PLACARD_TEMPLATE_32 = GetLang("UI_CHAT_PLACARD_TEMPLATE_32");
		_strUI_CHAT_PLACARD_TEMPLATE_33 = GetLang("UI_CHAT_PLACARD_TEMPLATE_33");
		_strUI_CHAT_PLACARD_TEMPLATE_34 = GetLang("UI_CHAT_PLACARD_TEMPLATE_34");
		_strUI_CHAT_PLACARD_TEMPLATE_35 = GetLang("UI_CHAT_PLACARD_TEMPLATE_35");

		_strUI_CHAT_PLACARD_TEMPLATE_25 = GetLang("UI_CHAT_PLACARD_TEMPLATE_25");
		_strUI_CHAT_PLACARD_TEMPLATE_25_2 = GetLang("UI_CHAT_PLACARD_TEMPLATE_25_2");
		_strUI_CHAT_PLACARD_TEMPLATE_25_3 = GetLang("UI_CHAT_PLACARD_TEMPLATE_25_3");

		_strUI_CHAT_PLACARD_TEMPLATE_26 = GetLang("UI_CHAT_PLACARD_TEMPLATE_26");
		_strUI_CHAT_PLACARD_TEMPLATE_26_2 = GetLang("UI_CHAT_PLACARD_TEMPLATE_26_2");
		_strUI_CHAT_PLACARD_TEMPLATE_26_3 = GetLang("UI_CHAT_PLACARD_TEMPLATE_26_3");

		// These four strings are public, unlike the private templates above, so other classes can
		// read them directly.
		STR_UI_SERVER_DISCONNECTION_MSG = GetLang("UI_SERVER_DISCONNECTION_MSG");
		STR_ERROR_340203 = GetLang("ERROR_340203");
		STR_ERROR_290004 = GetLang("ERROR_290004");
		STR_ERROR_BF_NOHERO = GetLang("ERROR_BF_NOHERO");
	}

	/// <summary>
	/// Returns true as soon as any user battle record, in any city listed in the army table, has
	/// army id equal to npcidx and IsClear equal to 1. It returns false if no record matches or the
	/// army list is empty. It scans user data only through the city ids found in the game table.
	/// </summary>
	public bool IsAllBattleMapCheckClear(int npcidx)
	{
		List<VoGdBattleArmy> list = GameDataManager.GetInstance().GetAllBattleArmayData();

		foreach (VoGdBattleArmy item in list)
		{
			// An army row whose city id is 0 has no city to look up, so the row is skipped.
			if (item.EBattleCityID == 0)
			{
			}
			else
			{
				// Each city id indexes the user's area info, and the entry is cast to a list of
				// battle records. When several armies share a city, that city's list is scanned
				// again for each of them.
				List<VoUdBattleInfo> data = (List<VoUdBattleInfo>)UserDataManager.GetInstance().BattleInfo.GetAreaInfo()[item.EBattleCityID];
				foreach (VoUdBattleInfo charactor in data)
				{
					if (charactor.GetEBattleArmyID() == npcidx)
					{
						if (charactor.GetIsClear() == 1)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 체팅 창 출력 메시지 만들기.
	/// </summary>
	/// <param name="data"></param>
	/// <returns></returns>
	public string MakeMessage(VoUdChatMsg data, bool isUI = false)
	{
		string rstr = string.Empty;

		// IsSystem -1 marks a user chat line. The sender's nick and the first message part fill a
		// template chosen by ChatType 1 to 4; any other ChatType leaves rstr empty.
		if (data.IsSystem == -1)
		{
			//귓속말
			if (data.ChatType == 1)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_31, new string[] { data.SendNick, data.ChatMsg[0] });
			}
			//전체
			else if (data.ChatType == 2)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_32, new string[] { data.SendNick, data.ChatMsg[0] });
			}
			//길드
			else if (data.ChatType == 3)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_33, new string[] { data.SendNick, data.ChatMsg[0] });
			}
			//국가
			else if (data.ChatType == 4)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_34, new string[] { data.SendNick, data.ChatMsg[0] });
			}
		}
		else if (data.IsSystem == 0)
		{
			// IsSystem 0 and the numbered types below pass the whole ChatMsg array as tag values,
			// with no conversion.
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_0, data.ChatMsg);
		}
		else if (data.IsSystem == 106)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_106, data.ChatMsg);
		}
		else if (data.IsSystem == 102)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_102, data.ChatMsg);
		}
		else if (data.IsSystem == 103)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_103, data.ChatMsg);
		}
		else if (data.IsSystem == 104)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_104, data.ChatMsg);
		}
		else if (data.IsSystem == 2)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_2, data.ChatMsg);
		}
		else if (data.IsSystem == 3)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_3, data.ChatMsg);
		}
		else if (data.IsSystem == 4)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_4, data.ChatMsg);
		}
		else if (data.IsSystem == 5)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_5, data.ChatMsg);
		}
		else if (data.IsSystem == 6)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_6, data.ChatMsg);
		}
		else if (data.IsSystem == 7)	// 항구 관련 메시지
		{
			// Part 0 is a harbor id and part 1 is a Java-epoch millisecond time. Each part is
			// replaced only when it parses, so running the branch again on already-converted text
			// leaves that text as it is.
			int idx = 0;
			bool result = int.TryParse(data.ChatMsg[0], out idx);
			if (result == true)
			{
				// The harbor's Name is itself a language key, so GetLang turns it into display
				// text before it goes into the template.
				data.ChatMsg[0] = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHarbor((idx)).Name);
			}

			long tval = 0;
			result = long.TryParse(data.ChatMsg[1], out tval);
			if (result == true)
			{
				// CONV_DATE_TIME from the language table supplies the DateTime format pattern. For
				// example, tval 0 converts through GameTime and is printed in that pattern.
				string cvt = GameDataManager.GetInstance().GetLang("CONV_DATE_TIME");

				data.ChatMsg[1] = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(tval).ToString(cvt);
			}

			// A message with three parts uses template 7_1 and one with four parts uses 7_2. Any
			// other length produces no text for this type.
			if (data.ChatMsg.Length == 3)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_7_1, data.ChatMsg);
			}
			else if (data.ChatMsg.Length == 4)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_7_2, data.ChatMsg);
			}
		}
		else if (data.IsSystem == 8)
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_8, data.ChatMsg);
		}
		else if (data.IsSystem == 9)
		{
			// Part 1 holds a part-item id, which is replaced by the localized item name before the
			// template is filled.
			int idx = 0;
			bool result = int.TryParse(data.ChatMsg[1], out idx);
			if (result == true)
			{
				VoGdPartsItem eitem = GameDataManager.GetInstance().GetPartItemData(idx);
				data.ChatMsg[1] = GameDataManager.GetInstance().GetLang(eitem.Name);
			}

			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_9, data.ChatMsg);
		}
		else if (data.IsSystem == 13)
		{
			// Same id-to-name step as above, but part 1 is a battle army id, looked up in the army
			// table.
			int idx = 0;
			bool result = int.TryParse(data.ChatMsg[1], out idx);
			if (result == true)
			{
				data.ChatMsg[1] = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetBattleArmyData((idx)).Name);
			}

			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_13, data.ChatMsg);
		}
		else if (data.IsSystem == 16)
		{
			int idx = 0;
			bool result = int.TryParse(data.ChatMsg[1], out idx);
			if (result == true)
			{
				VoGdPartsItem eitem = GameDataManager.GetInstance().GetPartItemData(idx);
				data.ChatMsg[1] = GameDataManager.GetInstance().GetLang(eitem.Name);
			}

			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_16, data.ChatMsg);
		}
		else if (data.IsSystem == 19)	//파견 대륙 해금
		{
			// The template for this type is read from _lang on every call and not from a cached
			// field. Type 39 below works the same way with its own key.
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(
				GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_105"), data.ChatMsg);
		}
		else if (data.IsSystem == 39)	//파견 대륙 해금 골드
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(
				GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_105_GOLD"), data.ChatMsg);
		}
		else if (data.IsSystem == 20)	
		{
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_20, data.ChatMsg);
		}
		else if (data.IsSystem == 29)
		{
			// Part 1 holds "1", "2" or "3" and is swapped for the matching country text. Any other
			// value is passed to the template unchanged.
			string lang = string.Empty;

			if (data.ChatMsg[1] == "1") 
			{
				lang = GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_COUNTRY_1");
				data.ChatMsg[1] = lang;
			}

			if (data.ChatMsg[1] == "2") 
			{
				lang = GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_COUNTRY_2");
				data.ChatMsg[1] = lang;
			}

			if (data.ChatMsg[1] == "3") 
			{
				lang = GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_COUNTRY_3");
				data.ChatMsg[1] = lang;
			}
					
			rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_29, data.ChatMsg);
		}
		else if (data.IsSystem == 30)	//레벨 제한
		{
			// Appends the template with no tag substitution, so ChatMsg plays no part in this
			// type.
			rstr += _strUI_CHAT_PLACARD_TEMPLATE_30;
		}
		else if (data.IsSystem == 301)	//차앙산적 출현
		{
			// Copies ChatMsg into a new array, so this branch leaves the caller's message
			// unchanged, unlike the branches above.
			string[] param = new string[data.ChatMsg.Length];
			for (int i = 0; i < data.ChatMsg.Length; i++)
			{
				param[i] = data.ChatMsg[i];

				if (i == 1)
				{
					// Part 1 becomes localized text only when it is a known language key. An
					// unknown key returns null from GetLang, so the raw value is kept.
					string checks = GetLang(data.ChatMsg[i]);
					if(string.IsNullOrEmpty(checks) == false)
						param[i] = this.GetLang(data.ChatMsg[i]);
				}
			}

			// ChatType 2 and 3 select their own variants of the template; every other ChatType, 1
			// included, falls to the base template.
			if (data.ChatType == 2)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_25_2, param);
			}
			else if (data.ChatType == 3)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_25_3, param);
			}

			else
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_25, param);
			}
		}
		else if (data.IsSystem == 302)	//차앙산적 출현
		{
			// Same copy-and-localize step as type 301, but it fills the 26 family of templates.
			string[] param = new string[data.ChatMsg.Length];
			for (int i = 0; i < data.ChatMsg.Length; i++)
			{
				param[i] = data.ChatMsg[i];

				if (i == 1)
				{
					string checks = GetLang(data.ChatMsg[i]);
					if (string.IsNullOrEmpty(checks) == false)
						param[i] = this.GetLang(data.ChatMsg[i]);
				}
			}

			if (data.ChatType == 2)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_26_2, param);
			}
			else if (data.ChatType == 3)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_26_3, param);
			}
			else
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_26, param);
			}
		}
		else if (data.IsSystem == 600)
		{
			// Part 0 must be a numeric item id, because int.Parse throws on anything else. The
			// item is looked up twice: once for its Name key and once for its grade id.
			string itemname = GameDataManager.GetInstance().GetPartItemData(int.Parse(data.ChatMsg[0])).Name;
			// Wraps the localized name in square brackets, puts the grade colour prefix in front
			// and adds the NGUI [-] tag after it to end the colour.
			itemname = Util.CommonUtil.GetInstance().GetItemGradeColer(GameDataManager.GetInstance().GetPartItemData(int.Parse(data.ChatMsg[0])).EGradeID) + "[" + GameDataManager.GetInstance().GetLang(itemname) + "][-]";
			// The coloured name fills BoastItemChatMsg. The result then stands in as the message
			// body in the usual whisper, all or guild template with the sender's nick. ChatType 4
			// gives no text here.
			string sysChatMsg = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("BoastItemChatMsg"), itemname);
			//귓속말
			if (data.ChatType == 1)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_31, new string[] { data.SendNick, sysChatMsg });
			}
			//전체
			else if (data.ChatType == 2)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_32, new string[] { data.SendNick, sysChatMsg });
			}
			//길드
			else if (data.ChatType == 3)
			{
				rstr += Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_CHAT_PLACARD_TEMPLATE_33, new string[] { data.SendNick, sysChatMsg });
			}
		}
		else if (data.IsSystem == 700)
		{
			// Only a whisper (ChatType 1) gives text. Its first part is treated as a language key,
			// so an unknown key adds null, which concatenates as nothing.
			if (data.ChatType == 1) rstr += GameDataManager.GetInstance().GetLang(data.ChatMsg[0]);
		}
		return rstr;
	}

	/// <summary>
	/// Does a linear search of ChannelInfo and returns the first entry whose Idx matches, or null
	/// if none does. ChannelInfo has no initializer in this class, so it must be set before this is
	/// called.
	/// </summary>
	public VoGdChannelInfo GetChannelInfo(int idx)
	{
		foreach (VoGdChannelInfo charactor in ChannelInfo)
		{
			if (charactor.Idx == idx)
			{
				return charactor;
			}
		}
		return null;
	}


	/// <summary>
	/// GetRandom(0.5f, 1){ start=0.5fm result= value(0.5f ~ 1f) }
	/// </summary>
	/// <param name="f">from  , E.g : 0.5f</param>
	/// <param name="s">to    , E.g : 1</param>
	/// <returns></returns>
	public float GetRandom(float f, int s)
	{
		// Passes the range straight to the random table; this class adds no clamping of its own.
		return _rndTable.GetRandom(f, s);
	}

	/// <summary>
	/// int GetRandom(5){ start=0.5fm result= value(0 ~ 1f) }
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	public float GetRandom(int s)
	{
		return _rndTable.GetRandom(s);
	}

	/// <summary>
	/// int GetRandomIntVal(100){ start=0.5fm result= value(0 ~ 99) }
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	public int GetRandomIntVal(int s)
	{
		return _rndTable.GetRandomIntVal(s);
	}

	/// <summary>
	/// Returns the DAO's whole list; the overload below fetches a single entry by idx.
	/// </summary>
	public List<VoGdResourceProduct> GetResourceProduct()
	{
		return _resourceProduct.GetResourceProduct();
	}

	public VoGdResourceProduct GetResourceProduct(int idx)
	{
		return _resourceProduct.GetResourceProduct(idx);
	}


	#region CITY

	public VoGdCity GetCity(int idx)
	{
		return _city.GetCity(idx);
	}

	public VoGdCityType GetCityType(int type)
	{
		return _city.GetCityType(type);
	}

	#endregion CITY

	#region SPEND

	/// <summary>
	/// Looks up a spend row by count through the spend table.
	/// </summary>
	public VoGdSpendTable GetSpendData(int cnt)
	{
		return _spendTable.GetSpendData(cnt);
	}



	#endregion SPEND

	#region TAX

	public VoGdTaxEvent GetTaxEventData(int idx)
	{
		return _taxTable.GetTaxEventData(idx);
	}

	#endregion TAX

	#region BUILDING

	/// <summary>
	/// Building display data comes from the UI configuration table, looked up by idx here and by
	/// object name below. Building game data comes from the building table.
	/// </summary>
	public VoUiBuilding GetIdxToBuildingData(int idx)
	{
		return _uiConfTable.GetIdxToBuildingData(idx);
	}

	public VoUiBuilding GetObjNameToBuildingData(string str)
	{
		return _uiConfTable.GetObjNameToBuildingData(str);
	}

	public List<VoGdBuilding> GetCreateBuildingData(int val)
	{
		return _buildingTable.GetCreateBuildingData(val);
	}

	public VoGdBuilding GetBuilding(int id)
	{
		return _buildingTable.GetBuilding(id);
	}

	public int GetAllBuildingSize()
	{
		return _buildingTable.GetAllBuildingSize();
	}

	/// <summary>
	/// Setting 테이블 시간 포인트 * 건물업그레이드 시간 ( 분단위 )
	/// </summary>
	/// <returns></returns>
	public int GetCostPointToBuildingUpgrade(int min)
	{
		int p = (int)(_worldConfig.GetWorldConfig().BuildingWaittingTimePoint * min);
		p += 1;
		return p;
	}

	/// <summary>
	/// Building.csv 테이블 건물 업그레이드 별 골드 조회
	/// </summary>
	/// <param name="level">업글할 건물의 Level</param>
	/// <returns></returns>
	public int GetBuildingUpgradeCoin(int idx, int level)
	{
		return _buildingTable.GetBuildingUpgradeCoin(idx, level);
	}
	#endregion BUILDING

	#region TRAINING

	public int GetCostPointToTrainingInit(int min)
	{
		// Uses the same truncate-then-add-one formula as GetCostPointToBuildingUpgrade, but with
		// ExpIncreasePoint. For example, 1.2 times 5 gives 6, so the result is 7.
		int p = (int)(_worldConfig.GetWorldConfig().ExpIncreasePoint * min);
		p += 1;
		return p;
	}

	#endregion

	#region Data From UI Configuration
	/// <summary>
	/// GetButtonGroupData(1 , 10)
	/// idx 파라메터 정보를 이용해 테이터 수집
	/// </summary>
	/// <param name="idx">raw 1</param>
	/// <param name="level">param 1</param>
	/// <returns></returns>
	public List<VoUiLargePopup> GetLargeBtnGroupData(int idx, int level)
	{
		return _uiConfTable.GetButtonGroupData(idx, level);
	}

	/// <summary>
	/// V:/raw/09_UI/34_UiConfiguration.csv
	/// </summary>
	/// <param name="idx"></param>
	/// <returns></returns>
	public VoUiLargePopup GetLargePopConfigData(int idx)
	{
		return _uiConfTable.GetLargePopConfData(idx);
	}

	#endregion Data From UI Configuration

	#region TAX TABLE

	public VoGdTaxTable GetTaxTableData()
	{
		return _taxTable.GetTaxTableData();
	}

	#endregion


	#region Season
	public VoGdSeason GetSessionData(int idx)
	{
		return _seasonTable.GetSessionData(idx);
	}

	#endregion

	/// <summary>
	/// An empty or null key returns string.Empty without touching the table. A key missing from the
	/// Hashtable returns null. Callers here test with IsNullOrEmpty, which treats both cases alike.
	/// </summary>
	public string GetLang(string key)
	{
		string value = string.Empty;
		if (string.IsNullOrEmpty(key) == false)
		{
			// The cast expects every value in _lang to be a string. A value of any other type
			// makes the cast throw InvalidCastException.
			value = (string)_lang[key];
		}
		return value;
	}

	#region WorldConfig

	public VoGdWorldConfig GetWorldConfig()
	{
		return _worldConfig.GetWorldConfig();
	}



	#endregion

	/// <summary>
	/// 건물 업글하는데에 드는 시간.
	/// </summary>
	/// <param name="lv"></param>
	/// <param name="bidx"></param>
	/// <returns></returns>
	public int GetBuildingDevTime(int lv, int bidx)
	{
		return _buildingTable.GetBuildingDevTime(lv, bidx);
	}

	/// <summary>
	/// UiLable 컴포넌트를 가지고 있는 오브젝트의 이름을  Lang.xls 파일에서 키 값으로 매칭 시켜서 Text를 가지고 온다.
	/// </summary>
	/// <param name="_lbs"></param>
	public void SetLang(UILabel[] _lbs)
	{
		foreach (UILabel charactor in _lbs)
		{
			string str = this.GetLang(charactor.name);
			if (string.IsNullOrEmpty(str) == false)
			{
				charactor.text = str;
			}
		}
	}

	#region HERO DATA

	/// <param name="val">1= 조조  2=유비 3= 제갈량</param>
	/// <returns></returns>
	public VoGdHero GetHeroData(int val)
	{
		return _heroTable.GetHeroData(val);
	}

	#endregion HERO DATA

	#region TRAINING TYPE

	/// <summary>
	/// navi1, navi2, navi3 , merch1...등
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public VoGdTrainingType GetTrainingTypeData(int val)
	{
		return _trainingTypeTable.GetTrainingTypeData(val);
	}

	/// <summary>
	/// UI열었을 때, Vip레벨에 맞게 Type리스트 UI에 추가시켜주기 위함
	/// </summary>
	/// <returns></returns>
	public List<VoGdTrainingType> GetSpendPointTrainingTypeData()
	{
		// Returns the training-type table's list as it stands; any filtering happens inside the
		// DAO.
		return _trainingTypeTable.GetSpendPointTrainingTypeData();
	}

	#endregion TRAINING TYPE

	#region SOLDIER TIME

	/// <summary>
	/// 병사 교육할 시간
	/// </summary>
	/// <returns></returns>
	public List<VoGdTrainingTime> GetAllTrainingTimeData()
	{
		return _trainingTimeTable.GetAllTrainingTimeData();
	}

	/// <summary>
	/// 유닛 모병이나 교육을 실시 할때 필요한 시간.
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public VoGdTrainingTime GetTrainingTimeData(int val)
	{
		return _trainingTimeTable.GetTrainingTimeData(val);
	}

	/// <summary>
	/// 병사 교육시 필요한 비용
	/// </summary>
	/// <param name="lv"></param>
	/// <returns></returns>
	public VoGdTrainingNeedResource GetTrainingNeedRes(int lv)
	{
		return _trainingNeedResTable.GetTrainingNeedRes(lv);
	}



	#endregion

	#region SOLDIER TITLE

	public VoGdSoldierTitle GetSolderTitleData(int val)
	{
		return _solderTitleTable.GetSolderTitleData(val);
	}

	#endregion

	#region SOLDIER

	public VoGdSoldier GetSolderData(int val)
	{
		return _solderTable.GetSolderData(val);
	}

	/// <summary>
	/// 병사 스텟 계산을 위한 베이스 금액
	/// </summary>
	/// <returns></returns>
	public VoGdSoldierStatConfig GetSolderStatConfig()
	{
		// Reads the soldier stat config from the soldier table itself, not from _solderTypeTable.
		return _solderTable.GetSolderStatConfig();
	}
	#endregion

	#region HERO EXP

	public VoGdHeroExp GetHeroExpData(int level)
	{
		return _heroExpTable.GetHeroExpData(level);
	}

	/// <summary>
	/// 해당 레벨에 필요한 토탈 경험치 값 구하기.
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public int GetTotalExp(int level)
	{
		// Works with GetCurrentLevel: this maps a level to total exp, and that method maps exp
		// back to a level through the DAO's GetLevel.
		return _heroExpTable.GetTotalExp(level);
	}

	/// <summary>
	/// 현재 경험치에 대한 레벨 구하기.
	/// </summary>
	/// <param name="exp"></param>
	/// <returns></returns>
	public int GetCurrentLevel(int exp)
	{
		return _heroExpTable.GetLevel(exp);
	}

	#endregion HERO EXP

	#region SKILL TYPE
	public VoGdSkillType GetSkillType(int val)
	{
		return _skillTypeTable.GetSkillType(val);
	}
	#endregion SKILL TYPE

	#region SKILL
	public VoGdSkill GetSkillData(int val)
	{
		return _skillTable.GetSkillData(val);
	}
	#endregion SKILL

	#region TRAINING EXP

	/// <summary>
	/// #EXP Table
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public VoGdTrainingExp GetTrainingExp(int val)
	{
		return _trainingExp.GetTrainingExp(val);
	}
	#endregion TRAINING EXP

	#region PLAYER DATA

	public VoGdPlayerTitle GetPlayerTitleData(int val)
	{
		return _player.GetPlayerTitle(val);
	}

	public VoGdTreasureBoxConfig GetTreasureBoxConfigData(int val)
	{
		return _player.GetTreasureBoxConfig(val);
	}

	/// <summary>
	/// Returns the player table object itself, so callers can reach its other methods, such as
	/// GetSuspensionList and GetEJarTable.
	/// </summary>
	public DaoGdPlayer GetPlayer()
	{
		return _player;
	}

	#endregion PLAYER DATA

	#region VIP
	/// <summary>
	/// (VIP 인덱스 - 1)의 특전을 받지 못함, E.g: idx=1, VIP 레벨 0
	/// </summary>
	/// <param name="idx"></param>
	/// <returns></returns>
	public VoGdVIP GetVIPByLevel(int idx)
	{
		// The index is passed unchanged; the summary above describes how it relates to VIP level.
		return _vip.GetVIPByLevel(idx);
	}
	#endregion

	#region RESEARCH

	public List<VoGdResearch> GetResearchData()
	{
		return _research.GetResearchData();
	}

	public VoGdResearch GetResearchData(int idx)
	{
		return _research.GetResearchData(idx);
	}

	public List<VoGdResearch> GetResearchDataByLevel(int level)
	{
		return _research.GetResearchDataByLevel(level);
	}

	public int GetResearchDevExp(int level, int researchIdx)
	{
		return _research.GetResearchDevExp(level,researchIdx);
	}

	public int GetResearchDevTime(int level, int researchIdx)
	{
		return _research.GetResearchDevTime(level,researchIdx);
	}

	#endregion RESEARCH

	#region Battle Formation

	public VoGdBattleFormaion GetBattleFormationData(int formationId)
	{
		return _battleformation.GetBattleFormationData(formationId);
	}

	public VoGdBattleFormaion GetBattleFormationDataByEResearchID(int researchId)
	{
		return _battleformation.GetBattleFormationDataByEResearchID(researchId);
	}

	#endregion

	#region Item

	public VoGdPartsItem GetPartItemData(int idx)
	{
		return _item.GetPartItemData(idx);
	}

	/// <summary>
	/// Reads from the item table's composition data, not from the parts data that GetPartItemData
	/// uses.
	/// </summary>
	public VoGdPartsItem GetCompositionItem(int idx)
	{
		return _item.GetCompositionItemData(idx);
	}

	public VoGdNormalItem GetNormalItemData(int idx)
	{
		return _item.GetNormalItemData(idx);
	}

	public VoGdTreasureBoxItem GetTreasureBoxItemIData(int idx)
	{
		return _item.GetTreasureBoxItemIData(idx);
	}

	public VoGdCashShopItem GetCashItem(int eitemid)
	{
		return _item.GetCashItem(eitemid);
	}

	#endregion

	#region HeroResetStat

	public List<VoGdEHeroResetStat> GetHeroResetStatData()
	{
		return _heroResetStat.GetHeroResetStatData();
	}

	#endregion

	#region ItemStatType

	public VoGdItemStatType GetEItemStatType(int type)
	{
		return _item.GetEItemStatType(type);
	}

	/// <summary>
	/// 파츠별 배율 가져오기
	/// </summary>
	/// <param name="epartstypeid"> 파츠 인덱스 </param>
	/// <param name="egradeid"> 그레이드 타입 </param>
	/// <returns></returns>
	public int GetMainStatPN(int epartstypeid, int egradeid)
	{
		return _item.GetMainStatPN(epartstypeid, egradeid);
	}

	/// <summary>
	/// 파츠별 배율 가져오기
	/// </summary>
	/// <param name="epartstypeid"> 파츠 인덱스 </param>
	/// <param name="egradeid"> 그레이드 타입 </param>
	/// <returns></returns>
	public int GetSubStatPN(int epartstypeid, int egradeid)
	{
		return _item.GetSubStatPN(epartstypeid, egradeid);
	}

	/// <summary>
	/// 강화도에 따른 배율 가져오기
	/// </summary>
	/// <param name="level">강화도</param>
	/// <returns></returns>
	public int GetReinforcementPN(int level)
	{
		return _item.GetReinforcementPN(level);
	}

	/// <summary>
	/// 파츠, 등급별 강화 배율 가져오기
	/// </summary>
	/// <param name="epartstypeid">파츠 인덱스</param>
	/// <param name="egradeid">그레이드 타입</param>
	/// <returns></returns>
	public int GetEPartsTypeReinforcemetPN(int epartstypeid, int egradeid)
	{
		return _item.GetEPartsTypeReinforcemetPN(epartstypeid, egradeid);
	}

	/// <summary>
	/// 메인 스텟 수치 가져오기
	/// </summary>
	/// <param name="eobj">장비 정보</param>
	/// <param name="level">강화도</param>
	/// <returns></returns>
	public int GetItemMainStat(VoGdPartsItem eobj, int level)
	{
		return _item.GetItemMainStat(eobj, level);
	}

	/// <summary>
	/// This overload takes an item id rather than an item object and lets the item table resolve
	/// it.
	/// </summary>
	public int GetItemMainStat(int eItemId, int level)
	{
		return _item.GetItemMainStat(eItemId, level);
	}

	/// <summary>
	/// 서브 스텟 수치 가져오기
	/// </summary>
	/// <param name="eobj">장비 정보</param>
	/// <param name="level">강화도</param>
	/// <returns></returns>
	public int GetItemSubStat(VoGdPartsItem eobj, int level)
	{
		return _item.GetItemSubStat(eobj, level);
	}

	public int GetItemSubStat(int eItemId, int level)
	{
		return _item.GetItemSubStat(eItemId, level);
	}

	#endregion

	#region BattleArmy

	public VoGdBattleArmy GetBattleArmyData(int idx)
	{
		return _battleinfoTable.GetBattleArmy(idx);
	}

	/// <summary>
	/// GetBattleArmyList and GetAllBattleArmayData call two different DAO methods.
	/// IsAllBattleMapCheckClear relies on the second one.
	/// </summary>
	public List<VoGdBattleArmy> GetBattleArmyList()
	{
		return _battleinfoTable.GetBattleArmyList();
	}

	/// <summary>
	/// 테이블에 조회되는 모든 진열정보를 배열로 리턴
	/// </summary>
	/// <returns></returns>
	public List<VoGdBattleArmy> GetAllBattleArmayData()
	{
		return _battleinfoTable.GetAllBattleArmayData();
	}

	#endregion

	#region BattleCity

	/// <summary>
	/// BattleCity 테이블 정보를 리스트로 리턴
	/// </summary>
	/// <returns></returns>
	public List<VoGdBattleCity> GetBattleCity()
	{
		return _battleinfoTable.GetBattleCity();
	}

	/// <summary>
	/// BattleCity 테이블에서 인자로 받아온 val 값과 테이블의 Idx 칼럼이 일치하는 데이터 조회
	/// 테이블  : 35_GdBattleCity
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public VoGdBattleCity GetBattleCity(int val)
	{
		return _battleinfoTable.GetBattleCity(val);
	}

	/// <summary>
	/// Finds a boss by its battle city id; GetBattleBoss below looks one up by the boss's own id.
	/// </summary>
	public VoGdBattleBoss GetBattleBossToCityID(int eBattleCityId)
	{
		return _battleinfoTable.GetBattleBossToCityID(eBattleCityId);
	}

	public VoGdBattleBoss GetBattleBoss(int ebattlebossId)
	{
		return _battleinfoTable.GetBattleBoss(ebattlebossId);
	}

	/// <summary>
	/// 인자로 받은 Value(소속도시ID)에서 입력된 이동시키는 아이템 갯수를 참조하여 다음 도시 3개를 Vo로 리턴
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public List<VoGdBattleCity> GetNextBattleCity(int val)
	{
		return _battleinfoTable.GetNextBattleCity(val);
	}

	/// <summary>
	/// 인자로 받은 Value(소속도시ID)에서 DAO 변수로 받아온 이동시키는 아이템 갯수를  참조하여 이전 도시 3개를 Vo로 리턴
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public List<VoGdBattleCity> GetBackBattleCity(int val)
	{
		return _battleinfoTable.GetBackBattleCity(val);
	}

	#endregion

	#region BattleArmy
	/// <summary>
	/// 테이블에서 해당 진열정보 조회
	/// 테이블 : 36_GdBattleArmy
	/// </summary>
	/// <param name="val"></param>
	/// <returns></returns>
	public List<VoGdBattleArmy> GetArmyData(int val)
	{
		return _battleinfoTable.GetArmyData(val);
	}
	#endregion

	#region BattleNPC
	public VoGdBattleNPC GetBattleNpc(int val)
	{
		return _battleinfoTable.GetBattleNpc(val);
	}
	#endregion


	#region Boss
	public VoGdBossArmy GetBossArmy(int val)
	{
		return _battleinfoTable.GetBossArmy(val);
	}
	#endregion

	#region Guild
	public VoGdGuildTitle GetGuildTitle(int index)
	{
		return _guild.GetTitle(index);
	}

	public VoGdGuildResearch GetGuildTech(int index)
	{
		return _guild.GetTech(index);
	}

	public VoGdGuildResearchDevelopCoin GetGuildTechUpgradeInfor(int index)
	{
		return _guild.GetTechInfor(index);
	}

	public VoGdGuildMarkLevel GetGuildMarkUpgradeInfor(int level)
	{
		return _guild.GetGuildMarkLevelUp(level);
	}
	#endregion

	#region BattleConfig
	public VoGdBattleConfig GetBattleConfig()
	{
		return _battleinfoTable.GetBattleConfig();
	}

	/// <summary>
	/// Returns a new array of three ints for every call. The second and third values repeat every
	/// three indexes: idx 1, 4 and 7 give 56 and -1; 2, 5 and 8 give -21 and -2; 3, 6 and 9 give
	/// -103 and -3. The first value changes with each idx.
	/// </summary>
	public int[] GetBattlePlayNpcPos(int type, int idx)
	{
		// Starts as all zeros, so a type other than 1 or 2, or an idx outside 1 to 9, returns {0,
		// 0, 0}.
		int[] data = new int[3];
		// For type 1, every first value is negative, and each group of three is shifted 130
		// further than the group before. For example, idx 1 gives -26 and idx 4 gives -156.
		if (type == 1)
		{
			if (idx == 1)
			{
				data[0] = -26;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 2)
			{
				data[0] = -50;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 3)
			{
				data[0] = -75;
				data[1] = -103;
				data[2] = -3;
			}
			if (idx == 4)
			{
				data[0] = -156;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 5)
			{
				data[0] = -180;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 6)
			{
				data[0] = -205;
				data[1] = -103;
				data[2] = -3;
			}
			if (idx == 7)
			{
				data[0] = -286;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 8)
			{
				data[0] = -310;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 9)
			{
				data[0] = -335;
				data[1] = -103;
				data[2] = -3;
			}
		}
		else if (type == 2)
		{
			// Type 2 uses positive first values in the same three-by-three layout. For example,
			// idx 1 gives 10, idx 4 gives 141 and idx 7 gives 271.
			if (idx == 1)
			{
				data[0] = 10;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 2)
			{
				data[0] = 39;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 3)
			{
				data[0] = 70;
				data[1] = -103;
				data[2] = -3;
			}
			if (idx == 4)
			{
				data[0] = 141;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 5)
			{
				data[0] = 170;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 6)
			{
				data[0] = 201;
				data[1] = -103;
				data[2] = -3;
			}
			if (idx == 7)
			{
				data[0] = 271;
				data[1] = 56;
				data[2] = -1;
			}
			if (idx == 8)
			{
				data[0] = 300;
				data[1] = -21;
				data[2] = -2;
			}
			if (idx == 9)
			{
				data[0] = 332;
				data[1] = -103;
				data[2] = -3;
			}
		}
		return data;
	}

	#endregion

	#region ScreenChange

	/// <summary>
	/// The setter decides whether a screen change goes ahead, records the previous screen, resets
	/// the user's resource page when needed, and finally tells UIEventDispatcher about the new
	/// screen.
	/// </summary>
	public int ScreenChange
	{
		get { return _screenChange; }
		set
		{
			// Setting the current index again is ignored, except for 3, 7 and 8, which are
			// dispatched again. For example, current 3 set to 3 dispatches, but current 2 set to 2
			// returns at once.
			if (_curScreenIdx == value && _curScreenIdx != 3 && _curScreenIdx != 7 && _curScreenIdx != 8)
			{
				return;
			}
			// The index being left is saved as OldScreenIndex unless it is 4, 5, 16, 18 or 19.
			// Leaving one of those keeps the older return target.
			if (_curScreenIdx != 16 && _curScreenIdx != 4 && _curScreenIdx != 5 && _curScreenIdx != 19 && _curScreenIdx != 18)
			{
				OldScreenIndex = _curScreenIdx;
			}

			// The resource page goes back to 1 for every target except 4, 7 and 8. The two checks
			// below also reset it when switching directly between 7 and 8. For example, moving
			// from 2 to 7 keeps the page, while moving from 7 to 8 resets it.
			if (value != 4 && value != 7 && value != 8)
			{
				UserDataManager.GetInstance().currResourcePage = 1;
			}
			if (_curScreenIdx == 7 && value == 8)
			{
				UserDataManager.GetInstance().currResourcePage = 1;
			}
			if (_curScreenIdx == 8 && value == 7)
			{
				UserDataManager.GetInstance().currResourcePage = 1;
			}
			// Both fields take the new value before the dispatch call, so a handler that reads
			// ScreenChange sees the new screen.
			_screenChange = value;
			_curScreenIdx = value;
			UIEventDispatcher.GetInstance().ChangeScreenAction(_screenChange);
		}
	}

	#endregion

	#region ShopItem

	public List<VoGdShopItem> GetShopItemList()
	{
		return _item.GetShopItemList();
	}
	#endregion ShopItem

	#region Market

	/// <summary>
	/// 최대 교역량 값 가져오기.
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public int GetMaxTradeValue(int level)
	{
		// Passes the level straight to the market table.
		return _marketTable.GetMaxTradeValue(level);
	}

	#endregion Market

	public float GetConsumeFood(int level)
	{
		// Reads food consumption from the soldier table by level.
		return _solderTable.GetConsumeFood(level);
	}

	#region DispatchDealer
	public VoGdDispatchDealer GetDispatchDealer(int idx)
	{
		return _dispatchdealer.GetDispatchData(idx); //단순 받아온 수량 출력
	}
	#endregion DispatchDealer

	#region SaveLimit
	public VoGdSaveLimit GetSaveLimitData(int level)
	{
		// Save limits come from the building table rather than from their own table.
		return _buildingTable.GetSaveLimitData(level);
	}
	#endregion SaveLimit

	#region Trade
	public VoGdTrade GetTrade(int level)
	{
		return _trade.GetTrade(level);
	}
	#endregion Trade

	#region DaoGdColony
	public List<VoGdColonyItem> GetColonyItemAll()
	{
		// Returns the colony table's full item list; GetColonyItem below fetches a single item by
		// id.
		return _colony.GetColonyItemAll();
	}

	public VoGdColonyItem GetColonyItem(int id)
	{
		return _colony.GetColonyItem(id);
	}

	public VoGdColonyCity GetColonyCity(int index)
	{
		return _colony.GetColonyCity(index);
	}

	public VoGdColonyBattle GetColonyBattle(int tpye)
	{
		return _colony.GetColonyBattle(tpye);
	}

	public VoGdColonyType GetColonyCityType(int index)
	{
		return _colony.GetColonyCityType(index);
	}

	public VoGdColonyConfig GetColonyConfig()
	{
		// Takes no key; the colony table supplies one config object.
		return _colony.GetColonyConfig();
	}

	public VoGdPlunderType GetPlunderType(int id)
	{
		return _colony.GetPlunderType(id);
	}

	public VoGdExplosive GetBombData(int index)
	{
		return _colony.GetBombData(index);
	}

	public VoGdColonyRanking GetColonyRankRequital(int rank)
	{
		return _colony.GetColonyRankRequital(rank);
	}

	#endregion

	#region DaoGdQuest

	/// <summary>
	/// 의뢰에 대한 정보 가져오기
	/// </summary>
	/// <param name="id">의회 인덱스</param>
	/// <returns></returns>
	public VoGdQuest GetEQuest(int id)
	{
		return _quest.GetEQuest(id);
	}

	/// <summary>
	/// 원로원 의원 정보 가져오기
	/// </summary>
	/// <param name="id">EQuestID</param>
	/// <returns></returns>
	public VoGdSenateQuest GetSenateQuest(int id)
	{
		return _quest.GetSenateQuest(id);
	}
	#endregion
	#region ColonyShop

	public List<VoGdMedalShopItem> GetMedalShopItem()
	{
		return _colony.GetMedalShopItem();
	}
	#endregion

	#region CheckWords

	/// <summary>
	/// 모든 언어 입력에 대한 체크 함수
	/// </summary>
	/// <param name="str">검사를 위한 문자열</param>
	/// <returns>욕설이 포함되어있을시 true 아니면 false 반환</returns>
	public bool CheckWords(string str)
	{
		foreach (string words in _pWords)
		{
			if (str.Contains(words))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Replaces each prohibited word in list order with "***", so an earlier replacement can hide a
	/// later word. For example, "abcd" with the words "bc" then "cd" becomes "a***d", and "cd" no
	/// longer matches.
	/// </summary>
	public string ReplaceWords(string str)
	{
		foreach (string words in _pWords)
		{
			if (str.Contains(words))
				str=str.Replace(words, "***");
		}

		return str;

	}
	#endregion end of 욕설 체크

	/// <summary>
	/// 전서구 이벤트의 타입을 가지고 옴
	/// </summary>
	/// <param name="id">이벤트 아이디</param>
	public VoGdMailEventType GetMailEventType(int id)
	{
		// Looks up the mail event type by its id in the mail table.
		return _mail.GetMailEventType(id);
	}
	/// <summary>
	/// 전서구 이벤트의 설명을 가지고 옴
	/// </summary>
	/// <param name="id">이벤트 아이디</param>
	public string GetMailDesc(int id)
	{
		return _mail.GetMailDesc(id);
	}

	/// <summary>
	/// 전서구 이벤트의 제목을 가지고 옴
	/// </summary>
	/// <param name="id">이벤트 아이디</param>
	/// <returns>string : 이벤트 제목</returns>
	public string GetMailTitle(int id)
	{
		return _mail.GetMailTitle(id);
	}



	public VoGdTutorial Tutorial(int idx)
	{
		// Passes the index to the tutorial table's GetTuto.
		return _tutorial.GetTuto(idx);
	}

	#region Colosseum

	public VoGdColosseumConfig ArenaConfig()
	{
		return _arena.GetArenaConfig();
	}

	public List<VoGdColosseumRequital> ArenaRequital()
	{
		return _arena.GetArenaRequital();
	}

	/// <summary>
	/// 시범경기 보상 얻어옴.
	/// </summary>
	/// <returns></returns>
	public VoGdColosseumRequital LastArenaRequital()
	{
		// Returns a single reward entry, unlike ArenaRequital, which returns the whole list.
		return _arena.LastArenaRequital();
	}

	public List<VoGdColosseumItem> ArenaItemList()
	{
		return _arena.GetArenaItemList();
	}

	public VoGdColosseumItem ArenaItem(int idx)
	{
		return _arena.GetArenaItem(idx);
	}

	public List<VoGdColosseumShopItem> ArenaShop()
	{
		return _arena.GetArenaShop();
	}

	public List<VoGdColosseumRequitalType> ArenaRequitalType()
	{
		return _arena.GetArenaRequitalType();
	}

	public List<VoGdColosseumReturnType> ArenaReturn()
	{
		return _arena.GetArenaReturn();
	}

	#endregion Colosseum

	/// <summary>
	/// 해당 대륙의 지역 수량을 확인한다.
	/// </summary>
	/// <param name="ebattlecityid"></param>
	/// <returns></returns>
	public int GetMaxBattleArmyCount(int ebattlecityid)
	{
		return _battleinfoTable.GetMaxBattleArmyCount(ebattlecityid);
	}

	/// <summary>
	/// 해당대륙의 idx 카운트에 해당하는 지역의 정보를 불러온다.
	/// </summary>
	/// <param name="ebattlecityid"></param>
	/// <param name="idx"></param>
	/// <returns></returns>
	public int GetEBattleArmyID(int ebattlecityid, int idx)
	{
		// Used together with GetMaxBattleArmyCount: that method gives how many armies a city has,
		// and this one resolves the army id at position idx in that city.
		return _battleinfoTable.GetEBattleArmyID(ebattlecityid, idx);
	}

	public VoGdArtisan GetEArtisan(int id)
	{
		return _workShop.GetEArtisan(id);
	}
	public VoGdArtisanEvent GetEArtisanEvent(int id)
	{
		return _workShop.GetArtisanEvent(id);
	}

	public VoGdShip GetEShip(int id)
	{
		return _workShop.GetEShip(id);
	}

	public VoGdShipMakeMode GetEShipMakeMode(int id)
	{
		// GetEShipMakeMode and GetShipMakeMode return the same type but call two different
		// workshop table methods.
		return _workShop.GetEShipMakeMode(id);
	}

	public VoGdShipWorkerSkillType GetShipWorkerSkillType(int id)
	{
		return _workShop.GetShipWorkerSkillType(id);
	}

	public VoGdShipWorkerLevel GetShipWorkerLevel(int level)
	{
		return _workShop.GetShipWorkerLevel(level);
	}

	public VoGdShipMakeMode GetShipMakeMode(int id)
	{
		return _workShop.GetShipMakeMode(id);
	}

	#region Event

	/// <summary>
	/// A 타입 이벤트 정보 제공
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public VoGdEventA GetEventA(int id)
	{
		return _event.GetEventA(id);
	}

	/// <summary>
	/// B 타입 이벤트 정보 제공
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public VoGdEventB GetEventB(int id)
	{
		return _event.GetEventB(id);
	}

	/// <summary>
	/// 순위보상 정보
	/// </summary>
	/// <param name="rankIdx"></param>
	/// <returns></returns>
	public int GetEventVal(int rankIdx)
	{
		// Returns the int reward value from the event table for a rank index.
		return _event.GetEEventRequital(rankIdx);
	}

	#endregion

	#region SummerEvent

	/// <summary>
	/// 도시의 수량
	/// </summary>
	/// <returns></returns>
	public int GetSummerEventCitySize()
	{
		return _summerEvent.GetSummerEventCitySize();
	}

	/// <summary>
	/// 여름 이벤트 설정 불러오기
	/// </summary>
	/// <returns></returns>
	public VoGdSummerEventConfig GetSummerEventConfig()
	{
		// Reads the summer event config from the summer event table.
		return _summerEvent.GetSummerEventConig();
	}

	/// <summary>
	/// 어름이벤트 도시 전체 불러오기
	/// </summary>
	/// <returns></returns>
	public List<VoGdSummerEventCity> GetSummerEventCity()
	{
		return _summerEvent.GetSummerEventCity();
	}

	/// <summary>
	/// 여름이벤트 도시 하나 불러오기
	/// </summary>
	/// <returns></returns>
	public VoGdSummerEventCity GetSummerEventCity(int id)
	{
		return _summerEvent.GetSummerEventCity(id);
	}

	#endregion

	public VoGdHarbor GetHarbor(int id)
	{
		return _harbor.GetHarbor(id);
	}
	public List<VoGdHarbor> GetHarborList()
	{
		return _harbor.GetHarborList();
	}

	public VoGdHarborNPC GetHarborNPC(int id)
	{
		return _harbor.GetHarborNPC(id);
	}

	/// <summary>
	/// EJewelryID
	/// </summary>
	/// <returns></returns>
	public VoGdJewelry GetJewelry(int ejewelryid)
	{
		return _item.GetJewelry(ejewelryid);
	}

	public List<VoGdJewelry> GetJewelryList()
	{
		return _item.GetJewelryList();
	}

	public int GetJewelrySlotCnt(int idx)
	{
		// Passes idx to the item table's GetSlotCnt.
		return _item.GetSlotCnt(idx);
	}
	public VoGdJewelryGrade GetJewelGrade(int grade)
	{
		return _item.GetJewelGrade(grade);
	}

	public List<VoGdSuspension> GetSuspensionList()
	{
		return _player.GetSuspensionList();
	}

	/// <summary>
	/// Searches the player table's suspension list for a matching idx and returns the first match.
	/// It returns null when nothing matches.
	/// </summary>
	public VoGdSuspension GetSuspension(int idx)
	{
		List<VoGdSuspension> list = _player.GetSuspensionList();
		foreach (VoGdSuspension charactor in list)
		{
			if(charactor.idx == idx)
			{
				return charactor;
			}
		}
		return null;
	}

	#region EJarTable

	public VoGdJarTable GetEJarTable(int idx)
	{
		return _player.GetEJarTable(idx);
	}

	#endregion

	/// <summary>
	/// Does nothing unless all three hold: Google Plus login is on, the store type is Google Play,
	/// and Play Games reports the user as signed in. When they hold, the achievement is unlocked by
	/// key.
	/// </summary>
	public void IncAchievement(string key, int numStep = 0)
	{
		if (Config.isGooglePlusLogin && Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay && PlayGameServices.isSignedIn())
		{
			PlayGameServices.unlockAchievement(key, true);
		}
	}

	/// <summary>
	/// Uses the same three checks as IncAchievement, then submits the score to the leaderboard
	/// named by key.
	/// </summary>
	public void Setleaderboard(string key, long score)
	{
		if (Config.isGooglePlusLogin && Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay && PlayGameServices.isSignedIn())
		{
			PlayGameServices.submitScore(key, score);
		}

	}

	#region ESetItemData

	public VoGdSetItem GetESetItemData(int idx)
	{
		return _item.GetSetItemData(idx);
	}

	#endregion

	#region Item Ability

	public VoGdItemAddAbilityType GetEItemAbilityTypeData(int idx)
	{
		return _item.GetItemAddAbilityTypeData(idx);
	}

	/// <summary>
	/// Returns the slot count for the given grade from the item table.
	/// </summary>
	public int GetAddAbilitySlotCount(int grade)
	{
		return _item.GetAddAbilitySlotCount(grade);
	}

	#endregion

	public VoGdPlayerConfig GetPlayerConfig()
	{
		// Always asks the player config table for entry 0.
		return _playerConfig.GetPlayerConfig(0);
	}


	#region BattleMap

	/// <summary>
	/// Returns the same dictionary instance on every call, so an entry added or removed by any
	/// caller is seen by all of them.
	/// </summary>
	private Dictionary<string, GameObject> _battleMap = new Dictionary<string, GameObject>();

	public Dictionary<string, GameObject> GetBattleMap()
	{
		return _battleMap;
	}

	#endregion 

	public int ChatType = 1;
	public int LoginServerVersion = 1;
	public string G_PLAY_PUB_KEY = string.Empty;
	#region CHAT_DEF

	/// <summary>
	/// Starts null because the constructor does not set it. GetChannelInfo needs it filled first.
	/// </summary>
	public List<VoGdChannelInfo> ChannelInfo;
	/// <summary>
	/// The template fields below are filled by SystemMsg and read by MakeMessage.
	/// </summary>
	private string _strUI_CHAT_PLACARD_TEMPLATE_0;


	private string _strUI_CHAT_PLACARD_TEMPLATE_101;
	private string _strUI_CHAT_PLACARD_TEMPLATE_102;
	private string _strUI_CHAT_PLACARD_TEMPLATE_103;
	private string _strUI_CHAT_PLACARD_TEMPLATE_104;
	private string _strUI_CHAT_PLACARD_TEMPLATE_106;
	private string _strUI_CHAT_PLACARD_TEMPLATE_2;
	private string _strUI_CHAT_PLACARD_TEMPLATE_3;
	private string _strUI_CHAT_PLACARD_TEMPLATE_4;
	private string _strUI_CHAT_PLACARD_TEMPLATE_5;
	private string _strUI_CHAT_PLACARD_TEMPLATE_6;
	private string _strUI_CHAT_PLACARD_TEMPLATE_7_1;
	private string _strUI_CHAT_PLACARD_TEMPLATE_7_2;
	private string _strUI_CHAT_PLACARD_TEMPLATE_8;
	private string _strUI_CHAT_PLACARD_TEMPLATE_9;
	private string _strUI_CHAT_PLACARD_TEMPLATE_13;
	private string _strUI_CHAT_PLACARD_TEMPLATE_16;

	private string _strUI_CHAT_PLACARD_TEMPLATE_20;
	private string _strUI_CHAT_PLACARD_TEMPLATE_29;
	private string _strUI_CHAT_PLACARD_TEMPLATE_30;


	private string _strUI_CHAT_PLACARD_TEMPLATE_31;
	private string _strUI_CHAT_PLACARD_TEMPLATE_32;
	private string _strUI_CHAT_PLACARD_TEMPLATE_33;
	private string _strUI_CHAT_PLACARD_TEMPLATE_34;
	private string _strUI_CHAT_PLACARD_TEMPLATE_35;

	private string _strUI_CHAT_PLACARD_TEMPLATE_25;
	private string _strUI_CHAT_PLACARD_TEMPLATE_25_2;
	private string _strUI_CHAT_PLACARD_TEMPLATE_25_3;

	private string _strUI_CHAT_PLACARD_TEMPLATE_26;
	private string _strUI_CHAT_PLACARD_TEMPLATE_26_2;
	private string _strUI_CHAT_PLACARD_TEMPLATE_26_3;

	public string STR_UI_SERVER_DISCONNECTION_MSG;
	public string STR_ERROR_340203;
	public string STR_ERROR_290004;
	public string STR_ERROR_BF_NOHERO;
	#endregion

	#region 성채 보상
	/// <summary>
	/// The constructor creates this object and sets IsEvent to 0; PointList starts null.
	/// </summary>
	public VoGdPointEvent PointEventData;
	public List<VoGdPoint> PointList;
	public bool IsOpenNpcClearAlarm = false;
	public bool isNpcAllClaerAlarm;
	public string isNpcAllClaerBonusItemName;
	#endregion
	public bool IsLoadComplateJarTable;

	/// <summary>
	/// Set once in the constructor and read by CheckWords and ReplaceWords.
	/// </summary>
	private string[] _pWords;//나쁜말 , 욕설

	/// <summary>
	/// This field is public, so other code can read or replace the language table. GetLang always
	/// reads whatever table is assigned at the time of the call.
	/// </summary>
	public Hashtable _lang;

	/// <summary>
	/// Every table field below is created once in the constructor and then used only through the
	/// wrapper methods.
	/// </summary>
	private DaoGdBattleInfo _battleinfoTable;
	private DaoGdBuilding _buildingTable;
	private DaoGdSeasonTable _seasonTable;
	private DaoGdSpendTable _spendTable;

	private DaoGdTaxTable _taxTable;

	private DaoUiConfig _uiConfTable;
	private DaoGdWorldConfig _worldConfig;

	private DaoGdSkill _skillTable;
	private DaoGdSkillType _skillTypeTable;

	private DaoGdSoldier _solderTable;
	private DaoGdSoldierTitle _solderTitleTable;
	private DaoGdSoldierType _solderTypeTable;

	private DaoGdTrainingExp _trainingExp;
	private DaoGdTrainingNeedResource _trainingNeedResTable;
	private DaoGdTrainingTime _trainingTimeTable;
	private DaoGdTrainingType _trainingTypeTable;

	private DaoGdHero _heroTable;
	private DaoGdHeroExp _heroExpTable;

	private DaoGdMarket _marketTable;

	private DaoGdPlayer _player;

	private DaoGdVIP _vip;

	private DaoGdBattleFormation _battleformation;

	private DaoGdResearch _research;

	private DaoGdItem _item;

	private DaoGdHeroResetStat _heroResetStat;

	private DaoGdDispatchDealer _dispatchdealer;

	private DaoGdResourceProduct _resourceProduct;

	private DaoGdCity _city;

	private DaoGdTrade _trade;

	private DaoGdGuild _guild;

	private DaoGdColony _colony;

	private DaoGdQuest _quest;

	private DaoGdMail _mail;

	private DaoGdWorkShop _workShop;

	private DaoGdEvent _event;

	private DaoGdSummerEvent _summerEvent;

	private DaoGdHarbor _harbor;

	private DaoRandomTable _rndTable;

	private DaoGdPlayerConfig _playerConfig;

	private DaoGdTutorial _tutorial;


	private DaoGdColosseum _arena;

	public bool IsMsgPopupDisable;
	/// <summary>
	/// These two flags are static, so they are shared across all instances and live apart from the
	/// singleton.
	/// </summary>
	public static bool IsWBattleClick = false;
	public static bool IsAutmnBattleClick = false;

	/// <summary>
	/// 수동 로그인에서 바로 로그인 동작을 하기 때문에, 비밀번호 자동으로 입력될 수 있게 그냥 비번 입력하라고 알려주고 버튼 누르면 비밀번호 입력창 활성화 시키기 위해 필요한 변수
	/// </summary>
	public bool IsAutoPwd = false;

	/// <summary>
	/// FPC 페어링 or 네이버 친구 코드를 사용한 유저 인지를 체크.
	/// </summary>
	public bool isFCodeUser = false;
	/// <summary>
	/// FPC 페어링 or 네이버 친구 코드를 사용한 유저의 본인 플레이어 국가 id
	/// </summary>
	public double FCodeUserOwnerPlayerId = 0;
	/// <summary>
	/// 초대 카운트가 0 인지 여부
	/// </summary>
	public int InviteCount = 0;

	/// <summary>
	/// 구글 결제여부 변수 초기화 false = 막힘
	/// </summary>
	public bool IsGooglIapSupport = false;
	/// <summary>
	/// 애플 결제여부 변수 초기화 false = 막힘
	/// </summary>
	public bool IsAppleIapSupport = false;
	public bool IsTempItemLoadComp = false;
	public int LocalPageNo;

	/// <summary>
	/// 리서치 DB 로드 체크
	/// </summary>
	public bool isResearchLoadComp = false;


	/// <summary>
	/// DB 로드 체크
	/// </summary>
	public bool IsColosseumBattleFormationLoadComp = false;
	/// <summary>
	/// 채팅 쿨 타임 간격 설정.
	/// </summary>
	public float chatInterval = 5f;


	/// <summary>
	/// Dao
	/// </summary>
	public DaoGdBarVisit barVisit;


	/// <summary>
	/// 원정대 초기화 시간
	/// </summary>
	public long BattleArmyResetTime = 0L;

	/// <summary>
	/// This flag is also static and shared across all instances.
	/// </summary>
	public static bool IsPasswordChange;
	public int UnvisibleQuestGroupId = 16;
	public bool isArousal = false;

	/// <summary>
	/// Backs the MilliSecond property; nothing else in this class reads or writes it.
	/// </summary>
	private long _millisecond;
	/// <summary>
	/// Holds the screen index last accepted by the ScreenChange setter. It starts at -1 from the
	/// constructor.
	/// </summary>
	private int _curScreenIdx;
	/// <summary>
	/// Returned by the ScreenChange getter and always set to the same value as _curScreenIdx.
	/// </summary>
	private int _screenChange;
	/// <summary>
	/// Written only by the ScreenChange setter, and only when the screen being left is not 4, 5,
	/// 16, 18 or 19.
	/// </summary>
	public int OldScreenIndex;
	public bool MailReplay = false;
	public bool ColosseumBatle;

	public int IsFullHP = 0;

	public int isRoulette = 0;

	/// <summary>
	/// Starts at -1; nothing in this class changes it.
	/// </summary>
	public int RandomSeed = -1;
}
