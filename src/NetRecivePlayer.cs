using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// Handles the player's replies: the login profile (OwnerPlayer in PLAYER_INFO), resource pushes,
/// slots, title, nickname, message, truce, tutorial, chests, military command, server time,
/// rankings, roulettes, coupons and rewards, VIP, jars, push options, inventory slots and the
/// point shop (Pt_List, Ptb, sumpt, Pt_BillingKey). Player replies use the keys P1, P2...; the
/// point-shop replies use p1, p2... like their requests; the jar replies use J1, J2... like theirs.
/// Resource values are the player's new totals, not amounts to add, unless a key says "gained".
///
/// Replies that grant rewards carry a reward object (@Reward) whose keys are all optional: R1
/// coin, R2 food, R3 point, R4 exploit, R5 fame, R6 military command, R7 treasure boxes, R8
/// offerings, R9 high offerings, R10 experience books, R11 int[3] the A, B and C awakening items,
/// R12 VIP point, R13 array of items gained (the item layout ITEM_LIST uses), R14 a hero gained
/// (the NetReciveHero.GetConvertHero layout), R15 bugles, R16 defences, R17 carts, R18 medals.
/// </summary>
public class NetRecivePlayer : NetReciveBase
{
	public NetRecivePlayer()
	{
	}

	/// <summary>
	/// PLAYER_INFO "OwnerPlayer": P1 (double) OwnerPlayerID, P2 NickName, P3 message, P4 level
	/// (the level of building 1), P5 coin, P6 max coin, P7 food, P8 max food, P9 soldiers, P10 max
	/// soldiers, P11 point, P12 exploit, P13 fame, P14 fame before the last battle, P15 military
	/// command, P16 EPlayerTitleID, P17 EVIPID, P18 VIP point, P19 ECountryTypeID, P20 ECityID, P21
	/// page index, P22 EObjectPositionID, P23 city loyalty, P24 max develop-building slots, P25 max
	/// hero-training slots, P26 bought recruit slots, P27 ESeasonID, P28 EBattleCityID, P29 forced
	/// battles today, P30 protection time (s), P31 migration wait (s), P32 (double) OwnerGuildID
	/// (-1 without a guild), P33 tutorial index, P34 tutorial character (EHeroID), P35 treasure
	/// boxes, P36 treasure boxes bought today, P37 offerings, P38 high offerings, P39 experience
	/// books, P40 free hero-stat rerolls, P41 game-buff bits, P42 push option, P43 military
	/// commands bought today, P44 int[3] A/B/C awakening items, P45 item-ability resets, P46 free
	/// jars, P47 Facebook sync type, P48 Facebook state (-1 = not linked; any other value makes
	/// PLAYER_INFO read its FaceBookFriend array), P49 (double) Facebook id, P50 Facebook name,
	/// P51 Facebook friend count, P52 Facebook invites today, P53 max inventory slots, P54
	/// investments made, P55 investment wait (s). A missing key stores 0 (null for strings).
	/// </summary>
	public void ScPlayerInfo(ISFSObject dt)
	{
		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;

		player.UpdateOwnerPlayerID(dt.GetDouble("P1"));
		player.UpdateNickName(dt.GetUtfString("P2"));
		player.UpdateMessge(dt.GetUtfString("P3"));
		player.UpdateLevel(dt.GetInt("P4"));
		player.UpdateCoin(dt.GetInt("P5"));
		player.UpdateMaxCoin(dt.GetInt("P6"));
		player.UpdateFood(dt.GetInt("P7"));
		player.UpdateMaxFood(dt.GetInt("P8"));
		player.UpdateSoldierCount(dt.GetInt("P9"));
		player.UpdateMaxSoldierCount(dt.GetInt("P10"));
		player.UpdatePoint(dt.GetInt("P11"));
		player.UpdateExploit(dt.GetInt("P12"));
		player.UpdateFame(dt.GetInt("P13"));
		player.UpdateOldFame(dt.GetInt("P14"));
		player.UpdateMilitaryCommand(dt.GetInt("P15"));
		player.UpdateEPlayerTitleID(dt.GetInt("P16"));
		player.UpdateEVIPID(dt.GetInt("P17"));
		player.UpdateVIPPoint(dt.GetInt("P18"));
		player.UpdateECountryTypeID(dt.GetInt("P19"));
		player.UpdateECityID(dt.GetInt("P20"));
		player.UpdatePageIndex(dt.GetInt("P21"));
		player.UpdateEObjectPositionID(dt.GetInt("P22"));
		player.UpdateCityLoyalty(dt.GetInt("P23"));
		player.UpdateMaxDevelopBuildingCount(dt.GetInt("P24"));
		player.UpdateMaxHeroTrainingCount(dt.GetInt("P25"));
		player.UpdateMaxRecruitHeroCount(dt.GetInt("P26"));
		player.UpdateESeasonID(dt.GetInt("P27"));
		player.UpdateEBattleCityID(dt.GetInt("P28"));
		player.UpdateDayForceBattleCount(dt.GetInt("P29"));
		player.UpdateProtectTime(dt.GetInt("P30"));
		player.UpdateMigrationTime(dt.GetInt("P31"));
		player.UpdateOwnerGuildID(dt.GetDouble("P32"));
		player.UpdateTutorialIndex(dt.GetInt("P33"));
		player.UpdateTutorialChar(dt.GetInt("P34"));
		player.UpdateTreasureBox(dt.GetInt("P35"));
		player.UpdateTreasureBoxBuyCount(dt.GetInt("P36"));
		player.UpdateOffering(dt.GetInt("P37"));
		player.UpdateHighOffering(dt.GetInt("P38"));
		player.UpdateExpBook(dt.GetInt("P39"));
		player.UpdateFreeResetHeroStat(dt.GetInt("P40"));
		player.UpdateGameBuff(dt.GetInt("P41"));
		player.UpdatePushOption(dt.GetInt("P42"));
		player.UpdateMCBuyCount(dt.GetInt("P43"));

		int[] awakening = dt.GetIntArray("P44");
		if (awakening != null && awakening.Length >= 3)
		{
			player.UpdateAwakeningCount(awakening[0], awakening[1], awakening[2]);
		}

		player.UpdateItemResetCount(dt.GetInt("P45"));
		player.UpdateFreeJarCount(dt.GetInt("P46"));
		player.UpdateFBSyncType(dt.GetInt("P47"));
		player.SetFaceBookState(dt.GetInt("P48"));
		player.SetFaceBookID(dt.GetDouble("P49"));
		player.SetFaceBookName(dt.GetUtfString("P50"));
		player.SetFaceBookCount(dt.GetInt("P51"));
		player.SetFaceBookTodayCount(dt.GetInt("P52"));

		UserDataManager.GetInstance().Item.SetMaxInventoryCount(dt.GetInt("P53"));

		player.UpdateInvestmentCount(dt.GetInt("P54"));
		player.UpdateInvestmentRemainTime(dt.GetInt("P55"));
	}

	/// <summary>
	/// PLAYER_INFO "PEVENT" (the event package on sale): one point-shop entry (@Point, see
	/// ScPointDataList). It becomes the player's event package and is added to the point list,
	/// which the purchase popup trims again when it closes.
	/// </summary>
	public void ScAddPointEventData(ISFSObject dt)
	{
		VoGdPoint point = ConvertPoint(dt);

		UserDataManager.GetInstance().Player._eventPackageData = point;

		if (GameDataManager.GetInstance().PointList == null)
		{
			GameDataManager.GetInstance().PointList = new List<VoGdPoint>();
		}
		GameDataManager.GetInstance().PointList.Add(point);
	}

	/// <summary>
	/// PLAYER_COIN (push): P1 the coin total.
	/// </summary>
	public void ScUpdateCoin(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_POINT (push): P1 the point total.
	/// </summary>
	public void ScUpdatePoint(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_FOOD (push): P1 the food total.
	/// </summary>
	public void ScUpdateFood(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateFood(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_DEVELOPSLOT (answer to Player.ADDSLOT): P1 the slot kind asked for (6 building, 4
	/// hero training, 10 hero recruit), P2 the new number of slots of that kind, P3 the point total.
	/// </summary>
	public void ScPlayerDevelopSlotInfo(ISFSObject dt)
	{
		int slotType = dt.GetInt("P1");
		int count = dt.GetInt("P2");

		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P3"));

		if (slotType == 6)
		{
			UserDataManager.GetInstance().Player.UpdateMaxDevelopBuildingCount(count);
			EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateMaxDevelopBuildingCountAction();
		}
		else if (slotType == 4)
		{
			UserDataManager.GetInstance().Player.UpdateMaxHeroTrainingCount(count);
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAddTrainingSlotAction();
		}
		else if (slotType == 10)
		{
			UserDataManager.GetInstance().Player.UpdateMaxRecruitHeroCount(count);
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScAddTrainingSlotAction();
		}
	}

	/// <summary>
	/// PLAYER_TITLE (push): P1 the new EPlayerTitleID.
	/// </summary>
	public void ScPlayerTitle(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateEPlayerTitleID(dt.GetInt("P1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateEPlayerTitleIDAction();
	}

	/// <summary>
	/// PLAYER_NICKNAME: P1 the new nickname.
	/// </summary>
	public void ScPlayerNickName(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateNickName(dt.GetUtfString("P1"));
	}

	/// <summary>
	/// PLAYER_MESSAGE: P1 the new city message.
	/// </summary>
	public void ScPlayerMessage(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateMessge(dt.GetUtfString("P1"));
	}

	/// <summary>
	/// PLAYER_SUSPENSION (truce bought): P1 the protection time in seconds, P2 the point total.
	/// </summary>
	public void ScPlayerSuspension(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateProtectTime(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P2"));
	}

	/// <summary>
	/// PLAYER_TUTORIAL: P1 the tutorial index.
	/// </summary>
	public void ScPlayerTutorialIndex(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateTutorialIndex(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_BUYTBOX: P1 the treasure boxes held, P2 the boxes bought today, P3 the point total.
	/// The open chest tab redraws its counts.
	/// </summary>
	public void ScBuyTreasureBox(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateTreasureBox(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdateTreasureBoxBuyCount(dt.GetInt("P2"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P3"));

		VTaskBoxTap tab = Object.FindObjectOfType(typeof(VTaskBoxTap)) as VTaskBoxTap;
		if (tab != null)
		{
			tab.questStart();
		}
	}

	/// <summary>
	/// PLAYER_OPENTBOX: P1 the treasure boxes left, P2 the reward (@Reward) when sent. The open
	/// chest tab closes its chest again and redraws.
	/// </summary>
	public void ScOpenTreasureBox(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateTreasureBox(dt.GetInt("P1"));
		ApplyReward(dt.GetSFSObject("P2"));

		VTaskBoxTap tab = Object.FindObjectOfType(typeof(VTaskBoxTap)) as VTaskBoxTap;
		if (tab != null)
		{
			tab.tabInit();
		}
	}

	/// <summary>
	/// PLAYER_BUYMC: P1 the military command total, P2 the commands bought today, P3 the point
	/// total.
	/// </summary>
	public void ScBuyMilitartyCommand(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdateMCBuyCount(dt.GetInt("P2"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P3"));
	}

	/// <summary>
	/// PLAYER_SERVERTIME: P1 (double) the server time in Java milliseconds, truncated like the
	/// "Time" of PLAYER_INFO.
	/// </summary>
	public void ScServerTime(ISFSObject dt)
	{
		GameDataManager.GetInstance().MilliSecond = (long)dt.GetDouble("P1");
	}

	/// <summary>
	/// PLAYER_RANKING: P1 (double) the player's own rank, P2 the faction filter the page belongs to
	/// (0 all, 1 green, 2 red, 3 blue), P3 the rows (@Ranking: R1 (double) OwnerPlayerID, R2
	/// ECountryTypeID, R3 nickname, R4 guild name, R5 level, R6 fame, R7 EBattleArmyID, R8 rank).
	/// The rows are added to that faction's list and the open ranking tab draws the page.
	/// </summary>
	public void ScPlayerRanking(ISFSObject dt)
	{
		StoreRanking(dt, dt.GetInt("P2"));
	}

	/// <summary>
	/// PLAYER_RINFO: P1 nickname, P2 EPlayerTitleID, P3 ECityID, P4 level, P5 ECountryTypeID, P6
	/// page index, P7 the heroes (H1 EHeroID, H2 level, H3 ESoldierTitleID, H4 leadership, H5
	/// brave, H6 intellect). Shown in the open ranking tab's profile.
	/// </summary>
	public void ScRankingPlayerInfo(ISFSObject dt)
	{
		List<VoUdMainRankingHeroInfo> heroes = new List<VoUdMainRankingHeroInfo>();
		ISFSArray heroArray = dt.GetSFSArray("P7");
		if (heroArray != null)
		{
			for (int i = 0; i < heroArray.Size(); i++)
			{
				ISFSObject h = heroArray.GetSFSObject(i);
				heroes.Add(new VoUdMainRankingHeroInfo(h.GetInt("H1"), h.GetInt("H2"), h.GetInt("H3"),
					h.GetInt("H4"), h.GetInt("H5"), h.GetInt("H6")));
			}
		}

		VRankTab tab = Object.FindObjectOfType(typeof(VRankTab)) as VRankTab;
		if (tab != null)
		{
			tab.chkBtn(dt.GetUtfString("P1"), dt.GetInt("P2"), dt.GetInt("P3"), dt.GetInt("P4"),
				heroes, dt.GetInt("P5"), dt.GetInt("P6"));
		}
	}

	/// <summary>
	/// PLAYER_RRESEARCH (nickname search): the PLAYER_RANKING layout (P1 own rank, P3 rows); the
	/// rows always go to the all-factions list, which the search shows.
	/// </summary>
	public void ScRankingPlayerResearch(ISFSObject dt)
	{
		StoreRanking(dt, 0);
	}

	/// <summary>
	/// PLAYER_ROULETTEINFO: P1 the wheel's random seed, which the open roulette tab lays out.
	/// </summary>
	public void ScRouletteInfo(ISFSObject dt)
	{
		VRouletteTap tab = Object.FindObjectOfType(typeof(VRouletteTap)) as VRouletteTap;
		if (tab != null)
		{
			tab.RouletteInit(dt.GetInt("P1"));
		}
	}

	/// <summary>
	/// PLAYER_ROULETTE (one spin): P1 the next seed, P2 the slot landed on, P3 the amount for
	/// resource slots, P4 the EItemID for item slots, P5 the offerings left, P6 the reward
	/// (@Reward). The open roulette tab plays the spin.
	/// </summary>
	public void ScRouletteStart(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateOffering(dt.GetInt("P5"));
		ApplyReward(dt.GetSFSObject("P6"));

		VRouletteTap tab = Object.FindObjectOfType(typeof(VRouletteTap)) as VRouletteTap;
		if (tab != null)
		{
			tab.RouletteChange(dt.GetInt("P1"), dt.GetInt("P2"), dt.GetInt("P3"), dt.GetInt("P4"));
		}
	}

	/// <summary>
	/// PLAYER_BUYOFFERING: P1 the offering total, P2 the point total.
	/// </summary>
	public void ScBuyOffering(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateOffering(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P2"));

		VRouletteTap tab = Object.FindObjectOfType(typeof(VRouletteTap)) as VRouletteTap;
		if (tab != null)
		{
			tab.BuyEnd();
		}
	}

	/// <summary>
	/// PLAYER_HIGHROULETTEINFO: P1 the gold wheel's random seed.
	/// </summary>
	public void ScHighRouletteInfo(ISFSObject dt)
	{
		VGoldRouletteTap tab = Object.FindObjectOfType(typeof(VGoldRouletteTap)) as VGoldRouletteTap;
		if (tab != null)
		{
			tab.RouletteInit(dt.GetInt("P1"));
		}
	}

	/// <summary>
	/// PLAYER_HIGHROULETTE: as PLAYER_ROULETTE, with P5 the high offerings left.
	/// </summary>
	public void ScHighRouletteStart(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateHighOffering(dt.GetInt("P5"));
		ApplyReward(dt.GetSFSObject("P6"));

		VGoldRouletteTap tab = Object.FindObjectOfType(typeof(VGoldRouletteTap)) as VGoldRouletteTap;
		if (tab != null)
		{
			tab.RouletteChange(dt.GetInt("P1"), dt.GetInt("P2"), dt.GetInt("P3"), dt.GetInt("P4"));
		}
	}

	/// <summary>
	/// PLAYER_BUYHIGHOFFERING: P1 the high offering total, P2 the point total.
	/// </summary>
	public void ScHighBuyOffering(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateHighOffering(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P2"));

		VGoldRouletteTap tab = Object.FindObjectOfType(typeof(VGoldRouletteTap)) as VGoldRouletteTap;
		if (tab != null)
		{
			tab.BuyEnd();
		}
	}

	/// <summary>
	/// PLAYER_COUPON: P1 the coupon's reward (@Reward).
	/// </summary>
	public void ScReceiveCoupon(ISFSObject dt)
	{
		ApplyReward(dt.GetSFSObject("P1"));
	}

	/// <summary>
	/// PLAYER_RECOMMEND (push): P1 the recommendation reward (@Reward).
	/// </summary>
	public void ScRecommendFriend(ISFSObject dt)
	{
		ApplyReward(dt.GetSFSObject("P1"));
	}

	/// <summary>
	/// PLAYER_GOOGLEREVIEW: P1 the review reward (@Reward).
	/// </summary>
	public void ScGoogleReview(ISFSObject dt)
	{
		ApplyReward(dt.GetSFSObject("P1"));
	}

	/// <summary>
	/// PLAYER_BUFFCHECK (push): P1 the game-buff bits.
	/// </summary>
	public void ScBuffCheck(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateGameBuff(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_FAMERANKING: P1 the player's fame points, P2 the rows (the colony-ranking layout: P1
	/// rank, P2 (double) OwnerPlayerID, P3 nickname, P4 level, P5 points, P6 (bool) reward
	/// received). The list replaces the stored one.
	/// </summary>
	public void ScFameRankingList(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.ClearFameRanking();

		ISFSArray rows = dt.GetSFSArray("P2");
		if (rows != null)
		{
			for (int i = 0; i < rows.Size(); i++)
			{
				ISFSObject row = rows.GetSFSObject(i);
				VoUdColonyRanking ranking = new VoUdColonyRanking();
				ranking.Ranking = row.GetInt("P1");
				ranking.OwnerPlayerID = row.GetDouble("P2");
				ranking.NickName = row.GetUtfString("P3");
				ranking.Level = row.GetInt("P4");
				ranking.ColonyPoint = row.GetInt("P5");
				ranking.IsReceiveRequital = row.GetBool("P6");
				UserDataManager.GetInstance().Player.AddFameRanking(ranking);
			}
		}

		EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRankingAction(dt.GetInt("P1"));
	}

	/// <summary>
	/// PLAYER_RANKINGREQUITAL: P1 the ranking reward (@Reward). The player's row is marked as
	/// received.
	/// </summary>
	public void ScRankingRequital(ISFSObject dt)
	{
		ApplyReward(dt.GetSFSObject("P1"));
		UserDataManager.GetInstance().Player.UpdateRankingRequitalState(true);

		EventDispatcher.BattleEventDispatcher.GetInstance().OnShowFameRequitalAction();
	}

	/// <summary>
	/// PLAYER_VIP (push): P1 the EVIPID, P2 the VIP point total.
	/// </summary>
	public void ScPlayerVIPLevel(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateEVIPID(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdateVIPPoint(dt.GetInt("P2"));
	}

	/// <summary>
	/// PLAYER_RELOADPOINT: P1 the point total.
	/// </summary>
	public void ScReloadPoint(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P1"));
	}

	/// <summary>
	/// GMEVENT_ERROR (push): P1 the text key, shown localised in a one-button message popup.
	/// </summary>
	public void ScGMEventError(ISFSObject dt)
	{
		string msg = GameDataManager.GetInstance().GetLang(dt.GetUtfString("P1"));
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, msg);
	}

	/// <summary>
	/// EVENT_JARINFO: the whole jar table (see SetJarTable).
	/// </summary>
	public void ScJarInfo(ISFSObject dt)
	{
		SetJarTable(dt);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScJarInfoAction();
	}

	/// <summary>
	/// EVENT_JAROPEN: J1 free opens left, J2 opens bought today, J4 open-state bits, J5
	/// received-state bits (as in EVENT_JARINFO; the table itself is unchanged), J8 the point
	/// total when sent, J9 the reward (@Reward) when sent.
	/// </summary>
	public void ScJarOpen(ISFSObject dt)
	{
		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;
		player.UpdateFreeJarCount(dt.GetInt("J1"));
		player.UpdateJarCountOfBuy(dt.GetInt("J2"));
		player.UpdateJarOpenState(dt.GetInt("J4"));
		player.UpdateJarReceiveState(dt.GetInt("J5"));

		if (!dt.IsNull("J8"))
		{
			player.UpdatePoint(dt.GetInt("J8"));
		}
		ApplyReward(dt.GetSFSObject("J9"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScJarOpenAction();
	}

	/// <summary>
	/// EVENT_JARINIT (new table bought with coin): the whole jar table (see SetJarTable), J8 the
	/// coin total when sent.
	/// </summary>
	public void ScInitJarTable(ISFSObject dt)
	{
		SetJarTable(dt);

		if (!dt.IsNull("J8"))
		{
			UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("J8"));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScInitJarTableAction();
	}

	/// <summary>
	/// OPTION: P1 the saved push option.
	/// </summary>
	public void ScPushOption(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdatePushOption(dt.GetInt("P1"));
	}

	/// <summary>
	/// INVENTORY_SLOT: P1 the new max inventory slots, P2 the point total.
	/// </summary>
	public void ScIncreaseInventorySlot(ISFSObject dt)
	{
		UserDataManager.GetInstance().Item.SetMaxInventoryCount(dt.GetInt("P1"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("P2"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScIncreaseInventorySlotAction();
	}

	/// <summary>
	/// Pt_List: p1 the point-shop entries (@Point, see ConvertPoint), which replace the point list,
	/// and p2 whether a bonus event runs (1 yes), when sent.
	/// </summary>
	public void ScPointDataList(ISFSObject dt)
	{
		List<VoGdPoint> list = new List<VoGdPoint>();
		ISFSArray rows = dt.GetSFSArray("p1");
		if (rows != null)
		{
			for (int i = 0; i < rows.Size(); i++)
			{
				list.Add(ConvertPoint(rows.GetSFSObject(i)));
			}
		}
		GameDataManager.GetInstance().PointList = list;

		if (!dt.IsNull("p2"))
		{
			GameDataManager.GetInstance().PointEventData.IsEvent = dt.GetInt("p2");
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPointDataListAction();
	}

	/// <summary>
	/// Ptb (a point pack bought), every key optional: p1 point total, p2 VIP point total, p3
	/// EVIPID, p4 (double) total points ever bought, p5 offerings gained and p6 their total, p7
	/// high offerings gained and p8 their total, p9 military command gained and p10 its total, p11
	/// items gained (the ITEM_LIST layout), p12 int[] (EItemID, type, count) triples listing them
	/// for the popup, p13 a hero gained (GetConvertHero layout), p14 int[] jewel ids gained and p15
	/// int[] their counts (added to the held jewels), p16 int[3] the A/B/C awakening item totals.
	/// The purchase popups read the gains from UserDataManager (buy*, GetItemList*,
	/// *AwakeItemPerBattle), which are reset first so nothing of an earlier purchase shows.
	/// </summary>
	public void ScBuyPoint(ISFSObject dt)
	{
		UserDataManager udm = UserDataManager.GetInstance();
		Model.UserData.Dao.DaoUdPlayer player = udm.Player;

		udm.buyOffering = 0;
		udm.buyHighOffering = 0;
		udm.buyMilitaryCommand = 0;
		udm.buyHero = null;
		udm.buyJewelryId = null;
		udm.buyJewelryCount = null;
		udm.GetItemListId = null;
		udm.GetItemListType = null;
		udm.GetItemListCount = null;
		udm.AAwakeItemPerBattle = 0;
		udm.BAwakeItemPerBattle = 0;
		udm.CAwakeItemPerBattle = 0;

		if (!dt.IsNull("p1"))
		{
			player.UpdatePoint(dt.GetInt("p1"));
		}
		if (!dt.IsNull("p2"))
		{
			player.UpdateVIPPoint(dt.GetInt("p2"));
		}
		if (!dt.IsNull("p3"))
		{
			player.UpdateEVIPID(dt.GetInt("p3"));
		}
		if (!dt.IsNull("p4"))
		{
			player.UpdateSumPoint(dt.GetDouble("p4"));
		}

		udm.buyOffering = dt.GetInt("p5");
		if (!dt.IsNull("p6"))
		{
			player.UpdateOffering(dt.GetInt("p6"));
		}
		udm.buyHighOffering = dt.GetInt("p7");
		if (!dt.IsNull("p8"))
		{
			player.UpdateHighOffering(dt.GetInt("p8"));
		}
		udm.buyMilitaryCommand = dt.GetInt("p9");
		if (!dt.IsNull("p10"))
		{
			player.UpdateMilitaryCommand(dt.GetInt("p10"));
		}

		if (!dt.IsNull("p11"))
		{
			SMReceiveManager.GetInstance().AddItems(dt.GetSFSArray("p11"));
		}

		int[] itemTriples = dt.GetIntArray("p12");
		if (itemTriples != null)
		{
			int n = itemTriples.Length / 3;
			udm.GetItemListId = new int[n];
			udm.GetItemListType = new int[n];
			udm.GetItemListCount = new int[n];
			for (int i = 0; i < n; i++)
			{
				udm.GetItemListId[i] = itemTriples[i * 3];
				udm.GetItemListType[i] = itemTriples[i * 3 + 1];
				udm.GetItemListCount[i] = itemTriples[i * 3 + 2];
			}
		}

		if (!dt.IsNull("p13"))
		{
			udm.buyHero = SMReceiveManager.GetInstance().AddNewHero(dt.GetSFSObject("p13"));
		}

		int[] jewelIds = dt.GetIntArray("p14");
		int[] jewelCounts = dt.GetIntArray("p15");
		if (jewelIds != null && jewelCounts != null)
		{
			udm.buyJewelryId = jewelIds;
			udm.buyJewelryCount = jewelCounts;
			for (int i = 0; i < jewelCounts.Length && i < jewelIds.Length; i++)
			{
				udm.Item.AddJewelryCount(jewelIds[i], jewelCounts[i]);
			}
		}

		int[] awakening = dt.GetIntArray("p16");
		if (awakening != null && awakening.Length >= 3)
		{
			// The gains are measured before the totals are overwritten, as the battle result does.
			if (player.GetAwakeningCount_A() < awakening[0])
			{
				udm.AAwakeItemPerBattle = awakening[0] - player.GetAwakeningCount_A();
			}
			if (player.GetAwakeningCount_B() < awakening[1])
			{
				udm.BAwakeItemPerBattle = awakening[1] - player.GetAwakeningCount_B();
			}
			if (player.GetAwakeningCount_C() < awakening[2])
			{
				udm.CAwakeItemPerBattle = awakening[2] - player.GetAwakeningCount_C();
			}
			player.UpdateAwakeningCount(awakening[0], awakening[1], awakening[2]);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyPointAction();
	}

	/// <summary>
	/// sumpt: p1 (double) the total points the player has bought (drives the VIP tab).
	/// </summary>
	public void ScSumPoint(ISFSObject dt)
	{
		UserDataManager.GetInstance().Player.UpdateSumPoint(dt.GetDouble("p1"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScSumPointAction();
	}

	/// <summary>
	/// Pt_BillingKey: p1 the billing key for the store purchase (empty when refused; the screens
	/// show the error).
	/// </summary>
	public void ScBillingKey(ISFSObject dt)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBillingKeyAction(dt.GetUtfString("p1"));
	}

	/// <summary>
	/// One point-shop entry (@Point): p1 idx, p2 productId, p3 t_productid, p4 price_ko, p5
	/// price_ko_vat, p6 (double) price_en, p7 point, p8 bonuspoint, p9 PointType, p10 rate, p11
	/// Offering, p12 HighOffering, p13..p15 EItemTypeID1/EItemID1/ItemCount1, p16..p18 the second
	/// item, p19..p21 the third item, p22 VIPPoint.
	/// </summary>
	private VoGdPoint ConvertPoint(ISFSObject dt)
	{
		VoGdPoint point = new VoGdPoint();
		point.idx = dt.GetInt("p1");
		point.productId = dt.GetUtfString("p2");
		point.t_productid = dt.GetUtfString("p3");
		point.price_ko = dt.GetInt("p4");
		point.price_ko_vat = dt.GetInt("p5");
		point.price_en = (float)dt.GetDouble("p6");
		point.point = dt.GetInt("p7");
		point.bonuspoint = dt.GetInt("p8");
		point.PointType = dt.GetInt("p9");
		point.rate = dt.GetInt("p10");
		point.Offering = dt.GetInt("p11");
		point.HighOffering = dt.GetInt("p12");
		point.EItemTypeID1 = dt.GetInt("p13");
		point.EItemID1 = dt.GetInt("p14");
		point.ItemCount1 = dt.GetInt("p15");
		point.EItemTypeID2 = dt.GetInt("p16");
		point.EItemID2 = dt.GetInt("p17");
		point.ItemCount2 = dt.GetInt("p18");
		point.EItemTypeID3 = dt.GetInt("p19");
		point.EItemID3 = dt.GetInt("p20");
		point.ItemCount3 = dt.GetInt("p21");
		point.VIPPoint = dt.GetInt("p22");
		return point;
	}

	/// <summary>
	/// Shared by PLAYER_RANKING and PLAYER_RRESEARCH: stores the rows of P3 in the list of the
	/// given faction filter and lets the open ranking tab draw them with the rank in P1.
	/// </summary>
	private void StoreRanking(ISFSObject dt, int type)
	{
		double myRank = dt.GetDouble("P1");
		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;

		ISFSArray rows = dt.GetSFSArray("P3");
		if (rows != null)
		{
			for (int i = 0; i < rows.Size(); i++)
			{
				ISFSObject row = rows.GetSFSObject(i);
				VoUdMainRanking ranking = new VoUdMainRanking(row.GetDouble("R1"), row.GetInt("R2"),
					row.GetUtfString("R3"), row.GetUtfString("R4"), row.GetInt("R5"), row.GetInt("R6"),
					row.GetInt("R7"), row.GetInt("R8"));

				if (type == 1)
				{
					player.AddGreenRanking(ranking);
				}
				else if (type == 2)
				{
					player.AddRedRanking(ranking);
				}
				else if (type == 3)
				{
					player.AddBlueRanking(ranking);
				}
				else
				{
					player.AddTotalRanking(ranking);
				}
			}
		}

		VRankTab tab = Object.FindObjectOfType(typeof(VRankTab)) as VRankTab;
		if (tab != null)
		{
			tab.Tab1Init(myRank, type);
		}
	}

	/// <summary>
	/// EVENT_JARINFO / EVENT_JARINIT table: J1 free opens left, J2 opens bought today, J3 tables
	/// bought today, J4 open-state bits (bit k = jar k+1 open), J5 received-state bits, J6 int[20]
	/// the EJarTable ids of the 20 jars, J7 int[20] their amounts. The stored table is cleared
	/// first, so the received-state bits refill the 20 jar entries in order.
	/// </summary>
	private void SetJarTable(ISFSObject dt)
	{
		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;

		player.ClearJarData();
		player.UpdateFreeJarCount(dt.GetInt("J1"));
		player.UpdateJarCountOfBuy(dt.GetInt("J2"));
		player.UpdateJarCountOfInit(dt.GetInt("J3"));
		player.UpdateJarOpenState(dt.GetInt("J4"));
		player.UpdateJarReceiveState(dt.GetInt("J5"));

		int[] tables = dt.GetIntArray("J6");
		if (tables != null)
		{
			player.SetJarTable(tables);
		}
		int[] pn = dt.GetIntArray("J7");
		if (pn != null)
		{
			player.SetJarPN(pn);
		}

		GameDataManager.GetInstance().IsLoadComplateJarTable = true;
	}

	/// <summary>
	/// Stores a reward object (@Reward, see the class summary). A null object changes nothing.
	/// </summary>
	private void ApplyReward(ISFSObject r)
	{
		if (r == null)
		{
			return;
		}

		Model.UserData.Dao.DaoUdPlayer player = UserDataManager.GetInstance().Player;

		if (!r.IsNull("R1"))
		{
			player.UpdateCoin(r.GetInt("R1"));
		}
		if (!r.IsNull("R2"))
		{
			player.UpdateFood(r.GetInt("R2"));
		}
		if (!r.IsNull("R3"))
		{
			player.UpdatePoint(r.GetInt("R3"));
		}
		if (!r.IsNull("R4"))
		{
			player.UpdateExploit(r.GetInt("R4"));
		}
		if (!r.IsNull("R5"))
		{
			player.UpdateFame(r.GetInt("R5"));
		}
		if (!r.IsNull("R6"))
		{
			player.UpdateMilitaryCommand(r.GetInt("R6"));
		}
		if (!r.IsNull("R7"))
		{
			player.UpdateTreasureBox(r.GetInt("R7"));
		}
		if (!r.IsNull("R8"))
		{
			player.UpdateOffering(r.GetInt("R8"));
		}
		if (!r.IsNull("R9"))
		{
			player.UpdateHighOffering(r.GetInt("R9"));
		}
		if (!r.IsNull("R10"))
		{
			player.UpdateExpBook(r.GetInt("R10"));
		}

		int[] awakening = r.GetIntArray("R11");
		if (awakening != null && awakening.Length >= 3)
		{
			player.UpdateAwakeningCount(awakening[0], awakening[1], awakening[2]);
		}

		if (!r.IsNull("R12"))
		{
			player.UpdateVIPPoint(r.GetInt("R12"));
		}
		if (!r.IsNull("R13"))
		{
			SMReceiveManager.GetInstance().AddItems(r.GetSFSArray("R13"));
		}
		if (!r.IsNull("R14"))
		{
			SMReceiveManager.GetInstance().AddNewHero(r.GetSFSObject("R14"));
		}
		if (!r.IsNull("R15"))
		{
			UserDataManager.GetInstance().Colony.SetPlayerBugle(r.GetInt("R15"));
		}
		if (!r.IsNull("R16"))
		{
			UserDataManager.GetInstance().Colony.SetPlayerDefence(r.GetInt("R16"));
		}
		if (!r.IsNull("R17"))
		{
			UserDataManager.GetInstance().Colony.SetPlayerCart(r.GetInt("R17"));
		}
		if (!r.IsNull("R18"))
		{
			UserDataManager.GetInstance().Colony.SetPlayerMedal(r.GetInt("R18"));
		}
	}
}
