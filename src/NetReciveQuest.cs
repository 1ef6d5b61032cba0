/*
 * Handles the server messages for three quest kinds: normal, daily (Q2 lists) and senate (SFS
 * arrays with coal and iron fields). Reward messages pass through ConvertQeustRequital, which
 * writes each reward field into player and colony data. Unless told to stay silent, it then builds
 * one popup line from the quest table, with coin, exploit, food and fame scaled by the VIP rate.
 * Senate quest handlers rebuild the whole senate list each time: they clear it and re-add every
 * array entry with a 1-based index. After changing data, most handlers look up UI objects by name
 * and refresh quest counts or tabs, and skip a view only where its Find result is checked.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetReciveQuest : NetReciveBase
{
	public NetReciveQuest()
	{

	}

	/// <summary>
	/// dt holds the reward fields Q1 to Q17, equestid selects the quest-table row used for the
	/// popup text, and chk set to true applies the data but returns before any popup is built.
	/// </summary>
	public void ConvertQeustRequital(ISFSObject dt, int equestid, bool chk = false)
	{
		int coin = dt.GetInt("Q1");
		UserDataManager.GetInstance().Player.UpdateCoin(coin);

		int exploit = dt.GetInt("Q2");
		UserDataManager.GetInstance().Player.UpdateExploit(exploit);

		int food = dt.GetInt("Q3");
		UserDataManager.GetInstance().Player.UpdateFood(food);

		int fame = dt.GetInt("Q4");
		UserDataManager.GetInstance().Player.UpdateFame(fame);


		// Q5 is optional. When present, it is passed to SMReceiveManager and reused below to name
		// the item in the popup.
		ISFSObject item = dt.GetSFSObject("Q5");
		if (item != null)
		{
			SMReceiveManager.GetInstance().AddItem(item);
		}

		int treasurebox = dt.GetInt("Q6");
		UserDataManager.GetInstance().Player.UpdateTreasureBox(treasurebox);

		int offerint = dt.GetInt("Q7");
		UserDataManager.GetInstance().Player.UpdateOffering(offerint);

		int militarycommand = dt.GetInt("Q8");
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(militarycommand);

		// Q9 is not stored anywhere. It only sets the count shown after the item name in the
		// popup.
		int itemcount = dt.GetInt("Q9");
		int point = dt.GetInt("Q10");
		UserDataManager.GetInstance().Player.UpdatePoint(point);


		// The high offering value is applied only when the Q11 field is present and the
		// Config.Update_Highroulette switch is on. With the switch off, a sent value is ignored.
		if (!dt.IsNull("Q11") && Config.Update_Highroulette)
		{
			int highofferint = dt.GetInt("Q11");
			UserDataManager.GetInstance().Player.UpdateHighOffering(highofferint);
		}

		// Fields Q12 to Q17 are optional, and each is applied only when present. Cart, bugle and
		// defence go to colony data, while the exp book goes to player data.
		if (!dt.IsNull("Q12"))
		{
			int playerCart = dt.GetInt("Q12");
			UserDataManager.GetInstance().Colony.SetPlayerCart(playerCart);
		}

		if (!dt.IsNull("Q13"))
		{
			int playerBugle = dt.GetInt("Q13");
			UserDataManager.GetInstance().Colony.SetPlayerBugle(playerBugle);
		}

		if (!dt.IsNull("Q14"))
		{
			int playerDefence = dt.GetInt("Q14");
			UserDataManager.GetInstance().Colony.SetPlayerDefence(playerDefence);
		}

		if (!dt.IsNull("Q15"))
		{
			int playerExpBook = dt.GetInt("Q15");
			UserDataManager.GetInstance().Player.UpdateExpBook(playerExpBook);
		}


		int changeVipPoint = 0;
		if (!dt.IsNull("Q16"))
		{
			int vip = dt.GetInt("Q16");
			// The difference must be taken before UpdateVIPPoint overwrites the old value. For
			// example, a new total of 1200 over an old 1000 gives 200.
			changeVipPoint = vip - UserDataManager.GetInstance().Player.GetVIPPoint();
			UserDataManager.GetInstance().Player.UpdateVIPPoint(vip);
		}

		if (!dt.IsNull("Q17"))
		{
			// Q17 is a hero object that is registered through AddNewHero.
			ISFSObject hero = dt.GetSFSObject("Q17");
			VoUdHero vo = SMReceiveManager.GetInstance().AddNewHero(hero);
		}


		if (chk)
		{
			return;
		}


		VoGdVIP vipinfo = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		string gobmesage = string.Empty;
		// The VIP prefix text is built only when the rate is above 1. It is prepended later only
		// if a VIP-scaled reward line was added.
		if (vipinfo.QuestRequitalPN > 1f)
		{
			gobmesage = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIP_BONUS1"), vipinfo.Level.ToString(), vipinfo.QuestRequitalPN.ToString());
		}


		bool vipquestin = false;
		string msg = string.Empty;
		// This rate scales only coin, exploit, food and fame. The other reward lines show the
		// quest-table numbers unchanged.
		float viprate = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).QuestRequitalPN;

		// The float product is truncated by the int cast. For example, Coin 100 at rate 1.5 gives
		// 150, and Coin 5 at rate 1.1 gives 5.
		int coinv = (int)(GameDataManager.GetInstance().GetEQuest(equestid).Coin * (float)viprate);
		if (coinv > 0)
		{
			msg = GameDataManager.GetInstance().GetLang("UI_REWARD_0013_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(coinv);
			vipquestin = true;
		}

		// Points are shown unscaled, both as a top message through the scene's ItemMessage label
		// and in the popup line.
		int point1 = GameDataManager.GetInstance().GetEQuest(equestid).Point;
		if (point1 > 0)
		{
			UILabel lable = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			lable.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(point1));
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(lable);

			// Every reward after the first is joined with ", " so that the line never starts with
			// a separator.
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(point1);
		}

		int exploitv = (int)(GameDataManager.GetInstance().GetEQuest(equestid).ExploitPN * (float)viprate);
		if (exploitv > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(exploitv); ;
			vipquestin = true;
		}

		// The food value is scaled by the VIP rate like coin, so a positive result also marks the
		// line for the VIP prefix.
		int foodv = (int)(GameDataManager.GetInstance().GetEQuest(equestid).Food * (float)viprate);
		if (foodv > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(foodv);
			vipquestin = true;
		}

		int famev = (int)(GameDataManager.GetInstance().GetEQuest(equestid).Fame * (float)viprate);
		if (famev > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(famev);
			vipquestin = true;
		}

		// From here on, the treasure, offering, high offering, cart, bugle, defence, exp book and
		// military command values are not scaled. They also leave vipquestin unchanged.
		int treasuret = GameDataManager.GetInstance().GetEQuest(equestid).Treasure;
		if (treasuret > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0012_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(treasuret);
		}

		int offerintt = GameDataManager.GetInstance().GetEQuest(equestid).Offering;
		if (offerintt > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(offerintt);
		}


		// The high offering line is added only while Config.Update_Highroulette is on, the same as
		// when the value is stored above.
		if (Config.Update_Highroulette)
		{
			int highOffer = GameDataManager.GetInstance().GetEQuest(equestid).HighOffering;
			if (highOffer > 0)
			{
				if (msg != string.Empty)
				{
					msg = msg + ", ";
				}
				msg = msg + GameDataManager.GetInstance().GetLang("UI_ROLETTE2") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(highOffer);
			}
		}

		int cart = GameDataManager.GetInstance().GetEQuest(equestid).Cart;
		if (cart > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(cart);
		}

		int bugle = GameDataManager.GetInstance().GetEQuest(equestid).Bugle;
		if (bugle > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(bugle);
		}

		int defence = GameDataManager.GetInstance().GetEQuest(equestid).Defence;
		if (defence > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0021_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(defence);
		}

		int expBook = GameDataManager.GetInstance().GetEQuest(equestid).ExpBook;
		if (expBook > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(expBook);
		}

		int militarycommandv = GameDataManager.GetInstance().GetEQuest(equestid).MilitaryCommand;
		if (militarycommandv > 0)
		{
			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}
			msg = msg + GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(militarycommandv);
		}

		// The item line reads the item ID from I3 and the type from I4. Types 1, 2 and 3 each look
		// up a different table, and any other type adds only the separator.
		if (item != null)
		{
			int itemidv = item.GetInt("I3");
			int itemtypev = item.GetInt("I4");

			if (msg != string.Empty)
			{
				msg = msg + ", ";
			}

			if (itemtypev == 1)
			{
				Model.GameData.vo.VoGdNormalItem normalitem = GameDataManager.GetInstance().GetNormalItemData(itemidv);
				// A Q9 count of zero or less is shown as x1.
				msg = msg + GameDataManager.GetInstance().GetLang(normalitem.Name) + " x" + (itemcount > 0 ? itemcount : 1);
			}
			else if (itemtypev == 2)
			{
				VoGdPartsItem partsitem = GameDataManager.GetInstance().GetPartItemData(itemidv);
				msg = msg + GameDataManager.GetInstance().GetLang(partsitem.Name) + " x" + (itemcount > 0 ? itemcount : 1);
			}

			else if (itemtypev == 3)
			{
				Model.GameData.vo.VoGdTreasureBoxItem treasureboxitem = GameDataManager.GetInstance().GetTreasureBoxItemIData(itemidv);
				msg = msg + GameDataManager.GetInstance().GetLang(treasureboxitem.Name) + " x" + (itemcount > 0 ? itemcount : 1);
			}
		}

		// The prefix stays empty when the VIP rate is 1 or lower, so in that case this leaves the
		// message unchanged.
		if (vipquestin)
		{
			msg = gobmesage + msg;
			vipquestin = false;
		}

		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
	}

	/// <summary>
	/// Maps the four Q fields of one senate quest entry to a VoUdSenateQuestObject. The idx
	/// argument is the 1-based position supplied by the caller.
	/// </summary>
	public VoUdSenateQuestObject ConvertSenateQeust(ISFSObject dt, int idx)
	{
		int eSenateQuestID = dt.GetInt("Q1");
		int eQuestIDidx = dt.GetInt("Q2");
		int COAL = dt.GetInt("Q3");
		int IRON = dt.GetInt("Q4");

		VoUdSenateQuestObject mo = new VoUdSenateQuestObject(idx, eSenateQuestID, eQuestIDidx, COAL, IRON);
		return mo;
	}

	/**
	 * P53 전체 용병단 정보
	 */
	public void ScQuestInfo(ISFSObject dt)
	{
		int[] questlistv = dt.GetIntArray("Q1");
		UserDataManager.GetInstance().Quest.AddNormalQuest(questlistv);
	}
	/**
	 * P53 전체 용병단 정보 에픽퀘스트
	 */
	public void ScQuestInfo2(ISFSObject dt)
	{
		// Loads normal quests from Q1 and daily quests from Q2, then hands the senate sub-object
		// in Q3 to ScSenateQuestInfo.
		int[] questlistv = dt.GetIntArray("Q1");
		UserDataManager.GetInstance().Quest.AddNormalQuest(questlistv);

		int[] dailyquestlistv = dt.GetIntArray("Q2");
		UserDataManager.GetInstance().Quest.AddDailyQuest(dailyquestlistv);
		ISFSObject senatequest = dt.GetSFSObject("Q3");
		ScSenateQuestInfo(senatequest);
	}

	/**
	 * P55 일반퀘스트 완료
	 */
	public void ScQuestRequital(ISFSObject dt)
	{
		int equestid = dt.GetInt("Q3");
		ISFSObject obj = dt.GetSFSObject("Q1");
		// The rewards are applied and shown before the quest list changes below.
		ConvertQeustRequital(obj, equestid, false);

		int[] quesid = dt.GetIntArray("Q2");

		// Each ID carries its flag in its sign. For example, -12 calls AddNormalQuest(12, true), 7
		// calls AddNormalQuest(7, false), and 0 is skipped.
		for (int i = 0; i < quesid.Length; i++)
		{
			if (quesid[i] < 0)
			{
				UserDataManager.GetInstance().Quest.AddNormalQuest(Mathf.Abs(quesid[i]), true);
			}

			else if (0 < quesid[i])
			{
				UserDataManager.GetInstance().Quest.AddNormalQuest(quesid[i], false);
			}
		}


		// The completed quest is deleted after the new IDs are added.
		UserDataManager.GetInstance().Quest._quest.DeleteQuest(equestid);

		GameObject vlp = GameObject.Find("VMLargePopup");
		// The MissionTap(Clone) lookup runs only while the large popup exists.
		if (vlp)
		{
			vlp.GetComponent<VMLargePopup>().questCntUnit();
			GameObject.Find("MissionTap(Clone)").GetComponent<VMissionTap>().tabInit();
		}

		GameObject uir = GameObject.Find("VMMainUI/UIRight");
		if (uir)
		{
			uir.GetComponent<VUIRight>().questCnt();
		}


		GameObject vmms = GameObject.Find("VMMainUI");
		if (vmms)
		{
			vmms.GetComponent<VMMainUI>().ChkQS(false);
		}
	}
	public void ScQuestComplete(ISFSObject dt)
	{
		int idx = dt.GetInt("Q1");

		// Only a zero or negative Q1 goes on. A positive value returns without any change.
		if (0 < idx)
		{
			return;
		}

		// The sign is dropped, so -7 looks up quest 7. An unknown quest returns before any UI
		// refresh.
		VoUdQuestObject vo = UserDataManager.GetInstance().Quest.GetQuest(Mathf.Abs(idx));

		if (vo == null)
		{
			return;
		}

		vo.IsComplete = true;

		GameObject uir = GameObject.Find("VMMainUI/UIRight");
		if (uir)
		{
			uir.GetComponent<VUIRight>().questCnt();
		}

		GameObject vlp = GameObject.Find("VMLargePopup");
		if (vlp)
		{
			vlp.GetComponent<VMLargePopup>().questCntUnit();
		}

		GameObject vmms = GameObject.Find("VMMainUI");
		if (vmms)
		{
			// ChkQS gets true here and false after a normal quest reward.
			vmms.GetComponent<VMMainUI>().ChkQS(true);
		}
	}

	/**
	 * P51 일일용병단 정보
	 */
	public void ScDailyQuestInfo(ISFSObject dt)
	{
		int[] questlistv = dt.GetIntArray("Q1");
		UserDataManager.GetInstance().Quest.AddDailyQuest(questlistv);
	}


	/**
	 * P55 일일퀘스트 완료
	 */
	public void ScDailyQuestRequital(ISFSObject dt)
	{
		int equestid = dt.GetInt("Q2");
		ISFSObject obj = dt.GetSFSObject("Q1");
		ConvertQeustRequital(obj, equestid, false);

		// The daily quest is removed after its reward has been applied, and the daily tab is
		// refreshed if the large popup is open.
		UserDataManager.GetInstance().Quest.DeleteDailyQuest(equestid);

		GameObject vlp = GameObject.Find("VMLargePopup");
		if (vlp)
		{
			vlp.GetComponent<VMLargePopup>().questCntUnitDay();
			GameObject.Find("MissionDayTap(Clone)").GetComponent<VMissionDayTap>().tabInit();
		}

		GameObject uire = GameObject.Find("VMMainUI/UIRight");
		if (uire)
		{
			uire.GetComponent<VUIRight>().questCnt();
		}
	}

	/**
	 * P56 일일 용병단 등록 완료변경
	 */
	public void ScDailyQuestComplete(ISFSObject dt)
	{
		int[] idx = dt.GetIntArray("Q1");
		int[] count = dt.GetIntArray("Q2");

		// Q1 and Q2 are parallel arrays read by position, so count[i] belongs to idx[i]. Daily
		// quests that are not found locally are skipped.
		for (int i = 0; i < idx.Length; i++)
		{
			VoUdDailyQuestObjet vo = UserDataManager.GetInstance().Quest.GetDailyQuest(idx[i]);

			if (vo == null)
			{
				continue;
			}

			vo.count = count[i];
		}

		GameObject uire = GameObject.Find("VMMainUI/UIRight");
		if (uire)
		{
			uire.GetComponent<VUIRight>().questCnt();
		}
	}

	/**
	 * P53 전체 원정대 정보
	 */
	public void ScSenateQuestInfo(ISFSObject dt)
	{
		int ClearCount = dt.GetInt("Q1");

		// Q1 sets the daily clear count.
		UserDataManager.GetInstance().Quest.SetSenateQuestDailyCount(ClearCount);

		ISFSArray arr = dt.GetSFSArray("Q2");

		// The old list is cleared before the entries are re-added, which keeps entries from being
		// doubled. Each entry's index is its array position plus one, so the first is 1.
		UserDataManager.GetInstance().Quest.AllClearSenateQuest();

		for (int i = 0; i < arr.Size(); i++)
		{
			ISFSObject obj = arr.GetSFSObject(i);
			UserDataManager.GetInstance().Quest.AddSenateQuest(ConvertSenateQeust(obj, i + 1));
		}

		// The selected index is set after the list is rebuilt.
		int selectidx = dt.GetInt("Q3");
		UserDataManager.GetInstance().Quest.SetSelectIndex(selectidx);

		int maxlevel = dt.GetInt("Q4");
		UserDataManager.GetInstance().Quest.SetMaxLevel(maxlevel);
	}


	/**
	 * P52 원정대 임무 수락
	 */
	public void ScSenateQuestAccept(ISFSObject dt)
	{
		int accidx = dt.GetInt("Q1");
		// The accepted index becomes the selected senate quest, and the hard-mission tab reloads
		// if it is open.
		UserDataManager.GetInstance().Quest.SetSelectIndex(accidx);

		GameObject vmt = GameObject.Find("MissionHardTap(Clone)");
		if (vmt)
		{
			vmt.GetComponent<VMissionHardTap>().tabInit();
		}
	}


	/**
	 * P55 원정대 임무 보상
	 */
	public void ScSenateQuestRequital(ISFSObject dt)
	{
		ISFSArray arr = dt.GetSFSArray("Q1");
		UserDataManager.GetInstance().Quest.AllClearSenateQuest();

		for (int i = 0; i < arr.Size(); i++)
		{
			ISFSObject obj = arr.GetSFSObject(i);
			UserDataManager.GetInstance().Quest.AddSenateQuest(ConvertSenateQeust(obj, i + 1));
		}

		int sclearCount = dt.GetInt("Q2");
		UserDataManager.GetInstance().Quest.SetSenateQuestDailyCount(sclearCount);

		int exploit = dt.GetInt("Q3");
		// The gain is measured against the exploit held before the update below. For example, 5000
		// over 4800 gives 200.
		int changeExploit = exploit - UserDataManager.GetInstance().Player.GetExploit();

		UserDataManager.GetInstance().Player.UpdateExploit(exploit);

		ISFSObject itemInfo = dt.GetSFSObject("Q4");
		if (itemInfo != null)
		{
			SMReceiveManager.GetInstance().AddItem(itemInfo);
		}

		int maxlevel = dt.GetInt("Q5");
		UserDataManager.GetInstance().Quest.SetMaxLevel(maxlevel);

		int points = dt.GetInt("Q6");

		// This difference must also be taken before UpdatePoint. The top message and the popup
		// line appear only when points went up.
		int tmpchagepoint = points - UserDataManager.GetInstance().Player.GetPoint();
		if (tmpchagepoint > 0)
		{
			UILabel lable = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			lable.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(tmpchagepoint));
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(lable);
		}

		UserDataManager.GetInstance().Player.UpdatePoint(points);

		// -1 clears the selection after the reward.
		UserDataManager.GetInstance().Quest.SetSelectIndex(-1);
		GameObject vlp = GameObject.Find("VMLargePopup");
		if (vlp)
		{
			vlp.GetComponent<VMLargePopup>().questCntUnit();
			// The MissionHardTap(Clone) lookup runs only while the large popup exists.
			vlp.GetComponent<VMLargePopup>().questCntUnitHard();
			GameObject.Find("MissionHardTap(Clone)").GetComponent<VMissionHardTap>().tabInit();
		}

		GameObject uir = GameObject.Find("VMMainUI/UIRight");
		if (uir)
		{
			uir.GetComponent<VUIRight>().questCnt();
		}


		string msggg = string.Empty;
		if (changeExploit > 0)
		{
			msggg = GameDataManager.GetInstance().GetLang("UI_TASK_GONGGE") + ": +" + Util.CommonUtil.GetInstance().ConvNumToStr(changeExploit);
		}

		if (tmpchagepoint > 0)
		{
			if (msggg != string.Empty)
			{
				msggg = msggg + ", ";
			}
			msggg = msggg + GameDataManager.GetInstance().GetLang("UI_LEVY_GOLDCHANGE") + " +" + Util.CommonUtil.GetInstance().ConvNumToStr(tmpchagepoint);
		}

		if (itemInfo != null)
		{
			// Here the item ID, type and count are read under the keys It03, It04 and It08. A name
			// is added only for type 2, and always with x1.
			int itemidv = itemInfo.GetInt("It03");
			int itemtypev = itemInfo.GetInt("It04");
			int itemcnt = itemInfo.GetInt("It08");

			if (msggg != string.Empty)
			{
				msggg = msggg + ", ";
			}

			if (itemtypev == 2)
			{
				VoGdPartsItem partsitem = GameDataManager.GetInstance().GetPartItemData(itemidv);
				msggg = msggg + GameDataManager.GetInstance().GetLang(partsitem.Name) + "x1";
			}
		}

		// VIP 보상.
		VoGdVIP vipinfo = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		// The VIP prefix is added only when exploit actually rose and the VIP rate is above 1.
		if (changeExploit > 0 && vipinfo.QuestRequitalPN > 1f)
		{
			string elitemag1 = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIP_BONUS1"), vipinfo.Level.ToString(), vipinfo.QuestRequitalPN.ToString());
			msggg = elitemag1 + msggg;
		}

		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msggg, false);
	}

	/**
	 * P52 원정대 임무 포기
	 */
	public void ScGiveUpSenateQuest(ISFSObject dt)
	{
		int giveidx = dt.GetInt("Q1");

		// The given index is made current for the InitSenateQuestClearCount call. It is then set
		// back to -1, so no quest stays selected.
		UserDataManager.GetInstance().Quest.SetSelectIndex(giveidx);
		UserDataManager.GetInstance().Quest.InitSenateQuestClearCount();
		UserDataManager.GetInstance().Quest.SetSelectIndex(-1);

		GameObject vmt = GameObject.Find("MissionHardTap(Clone)");
		if (vmt)
		{
			vmt.GetComponent<VMissionHardTap>().tabInit();
		}
	}


	/**
	 * P53 원정대 임무 재설정
	 */
	public void ScSenateQuestReset(ISFSObject dt)
	{
		int points = dt.GetInt("Q1");
		UserDataManager.GetInstance().Player.UpdatePoint(points);

		ISFSArray arr = dt.GetSFSArray("Q2");
		// The senate list is replaced in the same way as in ScSenateQuestInfo, after the new point
		// total has been stored.
		UserDataManager.GetInstance().Quest.AllClearSenateQuest();

		for (int i = 0; i < arr.Size(); i++)
		{
			ISFSObject obj = arr.GetSFSObject(i);
			UserDataManager.GetInstance().Quest.AddSenateQuest(ConvertSenateQeust(obj, i + 1));
		}

		UserDataManager.GetInstance().Quest.SetSelectIndex(-1);

		GameObject vmt = GameObject.Find("MissionHardTap(Clone)");
		if (vmt)
		{
			vmt.GetComponent<VMissionHardTap>().tabInit();
		}
	}


	/**
	 * P54 원정대 정보 변경
	 */
	public void ScSenateQuestClear(ISFSObject dt)
	{
		ISFSArray arr = dt.GetSFSArray("Q1");
		UserDataManager.GetInstance().Quest.AllClearSenateQuest();

		for (int i = 0; i < arr.Size(); i++)
		{
			ISFSObject obj = arr.GetSFSObject(i);
			UserDataManager.GetInstance().Quest.AddSenateQuest(ConvertSenateQeust(obj, i + 1));
		}

		int sclearCount = dt.GetInt("Q2");
		UserDataManager.GetInstance().Quest.SetSenateQuestDailyCount(sclearCount);

		int exploit = dt.GetInt("Q3");
		int changeExploit = exploit - UserDataManager.GetInstance().Player.GetExploit();
		UserDataManager.GetInstance().Player.UpdateExploit(exploit);


		ISFSObject itemInfo = dt.GetSFSObject("Q4");
		if (itemInfo != null)
		{
			SMReceiveManager.GetInstance().AddItem(itemInfo);

		}


		int points = dt.GetInt("Q5");

		// The point change is the server total minus the local total, plus the world config's
		// SanateQuestClearPoint. For example, 1000 - 900 + 50 gives 150.
		int changepoint = points - UserDataManager.GetInstance().Player.GetPoint() + GameDataManager.GetInstance().GetWorldConfig().SanateQuestClearPoint;
		if (changepoint > 0)
		{
			UILabel lable = GameObject.Find("ItemMessage").GetComponent<UILabel>();
			lable.text = GameDataManager.GetInstance().GetLang("UI_TAX_GOLD_GET").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(changepoint));
			GameObject.Find("VMController").GetComponent<VMController>().TopMessage(lable);
		}

		UserDataManager.GetInstance().Player.UpdatePoint(points);


		int maxlevel = dt.GetInt("Q6");
		UserDataManager.GetInstance().Quest.SetMaxLevel(maxlevel);

		UserDataManager.GetInstance().Quest.SetSelectIndex(-1);

		GameObject vmt = GameObject.Find("MissionHardTap(Clone)");
		if (vmt)
		{
			vmt.GetComponent<VMissionHardTap>().tabInit();
		}


		string msgv = string.Empty;
		if (changeExploit > 0)
		{
			// Unlike the reward handler, this message joins raw numbers without ConvNumToStr.
			msgv = GameDataManager.GetInstance().GetLang("UI_TASK_GONGGE") + ": +" + changeExploit;
		}

		if (changepoint > 0)
		{
			if (msgv != string.Empty)
			{
				msgv = msgv + ", ";
			}
			msgv = msgv + GameDataManager.GetInstance().GetLang("UI_LEVY_GOLDCHANGE") + " +" + changepoint;
		}

		if (itemInfo != null)
		{
			// Here the item fields are read under I3, I4 and I8. Only type 2 adds a name, and it
			// shows the count from I8.
			int itemidv = itemInfo.GetInt("I3");
			int itemtypev = itemInfo.GetInt("I4");
			int itemcnt = itemInfo.GetInt("I8");

			if (msgv != string.Empty)
			{
				msgv = msgv + ", ";
			}

			if (itemtypev == 2)
			{
				VoGdPartsItem partsitem = GameDataManager.GetInstance().GetPartItemData(itemidv);
				msgv = msgv + GameDataManager.GetInstance().GetLang(partsitem.Name) + " x" + itemcnt;
			}
		}


		// VIP 보상.
		VoGdVIP vipinfo = GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID());
		if (changeExploit > 0 && vipinfo.QuestRequitalPN > 1f)
		{
			string elitemag1 = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIP_BONUS1"), vipinfo.Level.ToString(), vipinfo.QuestRequitalPN.ToString());
			msgv = elitemag1 + msgv;
		}


		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msgv, false);
	}

	/**
	 * P56 원정대 정보 변경
	 */
	public void ScSenateQuestComplete(ISFSObject dt)
	{
		int idx = dt.GetInt("Q1");
		int questid = dt.GetInt("Q2");
		int progImpossible = dt.GetInt("Q3");

		// The update is applied only when the local selected quest exists and its eobj.idx matches
		// Q2. Otherwise the message is ignored.
		VoUdSenateQuestObject vo = UserDataManager.GetInstance().Quest.GetSelectedSenateQuest(idx);

		if (vo == null)
		{
			return;
		}

		if (vo.eobj.idx != questid)
		{
			return;
		}

		// Q3 is stored as the quest's ClearCount.
		vo.ClearCount = progImpossible;

		GameObject uir = GameObject.Find("VMMainUI/UIRight");
		if (uir)
		{
			uir.GetComponent<VUIRight>().questCnt();
		}
	}
}
