/*
 * Routes SmartFox extension responses to per-feature receiver objects, and for the login snapshot
 * rebuilds the client's player state before loading the city scene. GetInstance lazily builds one
 * shared instance, and its constructor creates one receiver per feature area. OnExtensionResponse
 * reads the "cmd" and "params" entries of the event and walks a long if/else chain of command
 * names. Each matching branch hands the parameter object to a receiver, or for a few commands
 * writes Config and user-data singletons directly. Error commands and thrown exceptions become
 * popups, and the loading indicator is closed when dispatch ends except after "Pt_BillingKey". The
 * public Add/Convert/Update helpers let other code reuse the private receivers for the same
 * conversions.
 */
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using Model.UserData.vo;
using System.Linq;
using Model.UserData.Dao;
using Model.UserData;
using Util;

/// <summary>
/// The constructor is private, so instances come only from GetInstance, and every dispatch branch
/// relies on the receiver fields that the constructor fills being non-null.
/// </summary>
public class SMReceiveManager {
	/// <summary>
	/// Public and writable, so GetInstance returns whatever was last stored here; it starts null
	/// and is filled on the first GetInstance call.
	/// </summary>
	public static SMReceiveManager Instance;
	/// <summary>
	/// Creates one receiver per feature. The dispatch chain and helper methods only forward to
	/// these objects, so adding a feature means adding a field, constructing it here, and adding
	/// branches below.
	/// </summary>
	private SMReceiveManager() {
		this.netReciveArea = new NetReciveArea();
		this.netReciveBar = new NetReciveBar();
		this.netReciveBattleReplay = new NetReciveBattleReplay();
		this.netReciveBattleFormation = new NetReciveBattleFormation();
		this.netReciveBuilding = new NetReciveBuilding();
		this.netReciveCBattle = new NetReciveConfederaionBattle();
		this.netReciveConsription = new NetReciveConscription();
		this.netReciveColony = new NetReciveColony();
		this.netReciveColosseum = new NetReciveColosseum();
		this.netReciveCity = new NetReciveCity();
		this.netReciveDispatch = new NetReciveDispatch();
		this.netReciveEvent = new NetReciveEvent();
		this.netReciveFaceBook = new NetReciveFaceBook();
		this.netReciveGuild = new NetReciveGuild();
		this.netReciveHarbor = new NetReciveHarbor();
		this.netReciveHero = new NetReciveHero();
		this.netReciveItem = new NetReciveItem();
		this.netReciveJewelry = new NetReciveJewelry();
		this.netReciveMail = new NetReciveMail();
		this.netReciveMarket = new NetReciveMarket();
		this.netReciveOccupation = new NetReciveOccupation();
		this.netRecivePlayer = new NetRecivePlayer();
		this.netRecivePromotion = new NetRecivePromotion();
		this.netReciveQuest = new NetReciveQuest();
		this.netReciveResearch = new NetReciveResearch();
		this.netReciveResourceProduct = new NetReciveResourceProduct();
		this.netReciveSingleBattle = new NetReciveSingleBattle();
		this.netReciveSummerEvent = new NetReciveSummerEvent();
		this.netReciveTax = new NetReciveTax();
		this.netReciveTrade = new NetReciveTrade();
		this.netReciveWaittingTime = new NewReceiveWaittingTime();
		this.netReciveWorkShop = new NetReciveWorkShop();
		this.netReciveChatting = new NetReciveChatting();
	}
	/// <summary>
	/// Lazily creates the instance on first use; later calls return the stored object, including
	/// the calls PLAYER_INFO makes through GetInstance() on itself.
	/// </summary>
	public static SMReceiveManager GetInstance() {
		if (Instance == null) {
			Instance = new SMReceiveManager();
		}

		return Instance;
	}
	
	/// <summary>
	/// Entry point for one server response: cmd selects the branch and dt carries that command's
	/// payload. Branches are tested in order and the first exact, case-sensitive match wins. A
	/// command with no branch does nothing except close the loading indicator in finally.
	/// </summary>
	public void OnExtensionResponse(BaseEvent evt) {
		try {
			// Stored in the field rather than a local so the finally block can test it; the field
			// keeps its value between calls.
			cmd = (string)evt.Params ["cmd"];
			// The cast to SFSObject throws if the payload has another concrete type, and the catch
			// below turns that into a popup.
			ISFSObject dt = (SFSObject)evt.Params ["params"];
			ByteArray aa = dt.ToBinary();
			Debug.Log("Cmd = " + cmd);

			// Server-side failures arrive as cmd "ERROR" with a string key in "Message". The key
			// decides whether a purchase prompt, a battle-wait check or a localized popup follows.
			if (cmd.Equals("ERROR")) {
				string error = dt.GetUtfString("Message");
				string errorStr = string.Empty;

				// These keys skip the popup entirely and hand off to Check.BuyMC; the early return
				// still passes through finally, which closes the loading indicator.
				if (error == "ERROR_240001" || error == "ERROR_240305" || error == "ERROR_250206" || error == "ERROR_250406"
					|| error == "ERROR_240001" || error == "ERROR_240305" || error == "ERROR_250206") {

					Check.GetInstance().BuyMC();
					return;
				} else if (error == "ERROR_250205") {
					List<VoUdWaittingTime> voBv = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(7);

					if (voBv.Count > 0) {
						Check.GetInstance().CheckBattleWattingTime(voBv[0]);
						return;
					}
				}

				// From here errorStr is built by one of three routes: a direct language lookup,
				// time-aware text from ConvErrorMsgTime, or a lookup of a region-suffixed key.
				if (error == ("UI_FACEBOOK_MESSAGE3")) {

					errorStr = GameDataManager.GetInstance().GetLang(error);

				} else if (error == "ERROR_240508" || error == "UI_TIPS_UPTITLE_GET_OVER"
					|| error == "UI_TradeERROR"	|| error == "ERROR_150002"
					|| error == "ERROR_290002" || error == "ArousalBattleMsg"
					|| error == "ERROR_190012" || error == "ERROR_250208"
					|| error == "ERROR_280401" || error == "ERROR_290012"
					|| error == "ERROR_360013" || error == "ERROR_640604") {

					// These keys need a remaining-time figure inserted, so their text comes from
					// ConvErrorMsgTime instead of a plain GetLang.
					errorStr = ConvErrorMsgTime(error);

				} else if (error == "ERROR_350504" || error == "UI_COLOSSEUM_ERROR1") {
                    // The key is specialized by Config.NationalIndex, which PLAYER_INFO may set
                    // from State[9]. With NationalIndex 2, "UI_COLOSSEUM_ERROR1" becomes
                    // "UI_COLOSSEUM_ERROR1_2" before the lookup, and the log line below prints the
                    // suffixed key.
                    error = error + "_" + Config.NationalIndex;
                    errorStr = GameDataManager.GetInstance().GetLang(error);
                } else {
                    errorStr = GameDataManager.GetInstance().GetLang(error);
				}

				Debug.Log("SystemError = " + error);

				// Every ERROR key not diverted above ends in one OK popup showing the resolved
				// text.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
					(int)VMMsgPopup.MsgPopupType.OK, errorStr, string.Empty);
				
			
			} else if (cmd.Equals("MESSAGE")) {
				
				string message = dt.GetUtfString("Message");
			
						
			} else if (cmd.Equals("ERRORMESSAGE")) {
				
				// Unlike ERROR, the server text is shown exactly as received, with no language
				// lookup.
				string message = dt.GetUtfString("Message");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
					(int)VMMsgPopup.MsgPopupType.OK, message, string.Empty);
			} else if (cmd.Equals("PLAYER_INFO")) {
				// PLAYER_INFO is the full state snapshot. It fills flags, user data and receivers
				// in a fixed order and ends by loading the city scene, so everything that scene
				// reads must be stored before that last call.
				bool[] update = dt.GetBoolArray("Update");
				Config.Update_Jewelry = update[0];
				Config.Update_Colosseum = update[1];
				Config.Login_Event = update[2];
				Config.Update_Awaken = update[3];
				Config.Update_SetItem = update[4];
				Config.Update_Highroulette = update[5];
				Config.Update_HardLevelMap = update[6];
				// Indexes 0 to 6 are read unconditionally, so a shorter Update array throws and
				// the snapshot stops here. From index 7 on, each flag is read only if the array is
				// long enough. For example, a 10-element array sets Update_Bar, Event_mine and
				// Event_farm and leaves the later Config flags at their previous values.
				if (update.Length > 7) {
					Config.Update_Bar = update[7];
				}
				if (update.Length > 8) {
					Config.Event_mine = update[8];
				}
				if (update.Length > 9) {
					Config.Event_farm = update[9];
				}
				if (update.Length > 10) {
					Config.Event_colonyPlunder = update[10];
				}
				if (update.Length > 11) {
					Config.Event_ConfederationDropItem = update[11];
				}
				if (update.Length > 12) {
					Config.Event_BuildingBroken = update[12];
				}
				if (update.Length > 13) {
					Config.Event_SoldierLost = update[13];
				}
				
				if (update.Length > 14) {
					Config.Event_Connect = update[14];
				}
				if (update.Length > 15) {
					Config.Event_Gm = update[15];
				}
				if (update.Length > 16) {
					Config.MoreGameFlag = update[16];
					Debug.Log("MoreGameFlag: " + Config.MoreGameFlag);
				}
				
				// Player, buildings and waiting times are applied first, in this order.
				ISFSObject ownerPlayer = dt.GetSFSObject("OwnerPlayer");
				netRecivePlayer.ScPlayerInfo(ownerPlayer);
				
				ISFSObject ownerBuilding = dt.GetSFSObject("OwnerBuilding");
				netReciveBuilding.ScBuildingInfo(ownerBuilding);

				ISFSArray ownerWaittingTime = dt.GetSFSArray("OwnerWaittingTime");
				netReciveWaittingTime.ScWaittingTimeInfo(ownerWaittingTime);

				// The develop-building count is taken from the waiting-time list fetched with 6,
				// read only after this packet's OwnerWaittingTime array has been passed to the
				// waiting-time receiver.
				UserDataManager.GetInstance().Player.UpdateCurDevelopBuildingCount(
					UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(6).Count);
				
				ISFSArray ownerHero = dt.GetSFSArray("OwnerHero");
				// Bulk load through AddHeroList, which stores each hero with the false flag and
				// without the awakening registration that AddNewHero performs.
				AddHeroList(ownerHero);

				ISFSArray ownerBf = dt.GetSFSArray("OwnerBattleFormation");
				netReciveBattleFormation.ScBattleFormationInfo(ownerBf);

				ISFSObject ownerGuildMember = dt.GetSFSObject("OwnerGuildMember");
				// The guild member object is optional; when it is absent, the guild data is not
				// touched here.
				if (ownerGuildMember != null ) {
					VoUdGuildMember member = GetInstance().ConvertGuildMember(ownerGuildMember);
					UserDataManager.GetInstance().Guild.SetPlayerGuildMember(member);
				}

				// Server time arrives as a double of Java-style milliseconds and is truncated to
				// long. It must be stored before the night-hour check further down, which converts
				// this value.
				double t = dt.GetDouble("Time");
				GameDataManager.GetInstance().MilliSecond = (long)t;

				// Farm and mine ownership go straight into the resource-product data rather than
				// through netReciveResourceProduct.
				UserDataManager.GetInstance().ResourceProduct.SetOwnFarmList(dt.GetSFSArray("Farm2"));
                UserDataManager.GetInstance().ResourceProduct.SetOwnMineList(dt.GetSFSArray("Mine2"));

				ISFSObject tradeObject = dt.GetSFSObject("Trade");
				// T1 is converted before the send count is queried below; T2 and T3 are counts
				// that pick the trade state.
				netReciveTrade.ConvertTrade(tradeObject.GetSFSObject("T1"));

				int tradeCount = tradeObject.GetInt("T2");

				int recieveTradeCount = tradeObject.GetInt("T3");
				
				// With a send count of zero, the state is IMPOSSIBLE whatever T2 and T3 say.
				// Otherwise it is reset to NORMAL, then raised to SEND if T2 > 0, else to RECEIVED
				// if T3 > 0. Example: send count 3, T2 0, T3 2 ends as RECEIVED; T2 1, T3 2 ends
				// as SEND.
				if (UserDataManager.GetInstance().Trade.GetSendCount() > 0) {
					UserDataManager.GetInstance().Trade.InitTradeState(DaoUdTrade.UserTradeState.NORMAL);
					
					if (tradeCount > 0) {
						UserDataManager.GetInstance().Trade.InitTradeState(DaoUdTrade.UserTradeState.SEND);
					} else if (recieveTradeCount > 0) {
						UserDataManager.GetInstance().Trade.InitTradeState(DaoUdTrade.UserTradeState.RECEIVED);
					}
				} else {
					UserDataManager.GetInstance().Trade.InitTradeState(DaoUdTrade.UserTradeState.IMPOSSIBLE);
				}

				ISFSObject ownerQuest = dt.GetSFSObject("OwnerQuest");
				// Goes through GetInstance(), which returns this same object.
				GetInstance().netReciveQuest.ScQuestInfo2(ownerQuest);
				
				// P2 is optional and is only passed to the single-battle receiver when present.
				if (!dt.IsNull("P2")) {
					ISFSObject ownerVerifyBattle = dt.GetSFSObject("P2");
					netReciveSingleBattle.ScBattleClearInfo2(ownerVerifyBattle);
				}

				ISFSObject ownerResearch = dt.GetSFSObject("OwnerResearch");
				// The false flag marks this as the login load; RESEARCH_INFO passes true for the
				// same receiver method.
				netReciveResearch.ScResearchInfo(ownerResearch, false);

				// The info-board strings are passed to the player data as they arrive.
				string[] boardStr = dt.GetUtfStringArray("OwnerInfoBoard");
				UserDataManager.GetInstance().Player.UpdateNotice(boardStr);

				UserDataManager.GetInstance().Player.UpdateSumPoint(-1);

				int nOption = dt.GetInt("rlt");
				// Indexes 0 to 3 of State are required; later slots are read only when the array
				// is long enough. A four-entry array therefore leaves the winter, autumn,
				// time-difference and national-index values as they were.
				int[] state = dt.GetIntArray("State");
				GameDataManager.GetInstance().isRoulette = state[0];
				UserDataManager.GetInstance().Player._eventFlg = state[1];
				UserDataManager.GetInstance().Player._worldFlg = state[2];
				Config.Special_Event = state[3];
				// Slots 4 and 5 are read as a pair once the length exceeds 4.
				if (4 < state.Length) {
					UserDataManager.GetInstance().Player._winterFlg = state[4];
					UserDataManager.GetInstance().Player._winterEventMapID = state[5];
				}

				// Slot 7 is only considered inside the slot-6 check, so it is read when the array
				// has at least 8 entries.
				if (6 < state.Length) {
					UserDataManager.GetInstance().Player._autumnFlg = state[6];

					if (7 < state.Length) {
						UserDataManager.GetInstance().Player._autmnEventMapID = state[7];
					}
				}
				// 타임 오프셋 지역 서버
				if (8 < state.Length) {
					Config.TimeDifference = state[8];
				}
				//강제 0, 무조건 1 플래그 처리 
				if ((GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond).Hour >= 21 ||
					GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond).Hour <  5 )
					&& !UserDataManager.GetInstance().Player._eventFlg.Equals(1)
					) {
					// Reached when the server hour, converted from the MilliSecond value stored
					// above, is 21 or later or earlier than 5, and _eventFlg is not 1. Example:
					// hour 23 with _eventFlg 0 becomes -1; hour 23 with _eventFlg 1 stays 1; hour
					// 12 keeps whatever State[1] set.
					UserDataManager.GetInstance().Player._eventFlg = -1;
				}

				// Read after the night check; the ERROR branch later uses it to suffix colosseum
				// error keys.
				if (9 < state.Length ) {
					Config.NationalIndex = state[9];
				}

				// The FaceBookFriend array is read only when the player's Facebook state is not
				// -1, and each double entry is added one at a time.
				if (UserDataManager.GetInstance().Player.GetFaceBookState() != -1) {

					double[] faceBookFriendList = dt.GetDoubleArray("FaceBookFriend");

					foreach (double friend in faceBookFriendList) {
						UserDataManager.GetInstance().Player.AddFaceBookFriend(friend);

					}
					
				}
				// The SEVENT array is passed whole to ServerEventRequital on the player data.
				ISFSArray sEvent = dt.GetSFSArray("SEVENT");
	
				UserDataManager.GetInstance().Player.ServerEventRequital(sEvent);

				// OwnerItem goes through the same list parser that AddItems uses; the inventory
				// count then comes from the separate ItemCount field.
				ISFSArray ownerItem = dt.GetSFSArray("OwnerItem");
				netReciveItem.ScItemList(ownerItem);
				UserDataManager.GetInstance().Item.SetInventoryItemCount(dt.GetInt("ItemCount"));
				
				// City entries are optional; each one is converted and added to the city data in
				// array order.
				if (!dt.IsNull("City")) {
					ISFSArray cityArray = dt.GetSFSArray("City");
					
					for (int i = 0; i < cityArray.Size(); i++) {
						ISFSObject obCity = cityArray.GetSFSObject(i);
						
						UserDataManager.GetInstance().City.AddCity(
							netReciveCity.ConvertCity(obCity));
					}
				}

				if (!dt.IsNull("PEVENT")) {
					netRecivePlayer.ScAddPointEventData(dt.GetSFSObject("PEVENT"));
				}
				// Daily rewards are handled only when both keys are present. DAILYREQUITAL items
				// go through AddItems. DAILYITEM is a flat int array of (id, type, count) triples,
				// unpacked into three parallel arrays.
				if (!dt.IsNull("DAILYITEM") && !dt.IsNull("DAILYREQUITAL") ) {
					var dailyItemIds = dt.GetSFSArray("DAILYREQUITAL");
					AddItems(dailyItemIds);
					// The three lists are cleared and recreated on every snapshot, so no entries
					// from an earlier snapshot survive.
					UserDataManager.GetInstance().GetItemListId = null;
					UserDataManager.GetInstance().GetItemListType = null;
					UserDataManager.GetInstance().GetItemListCount = null;
					var dailyItemIds2 = dt.GetIntArray("DAILYITEM");
					// Each array gets Length / 3 slots, rounded down: 9 ints give 3 slots, and 7
					// ints give 2 with the last int ignored.
					UserDataManager.GetInstance().GetItemListId =new int[dailyItemIds2.Length / 3];
					UserDataManager.GetInstance().GetItemListType = new int[dailyItemIds2.Length / 3];
					UserDataManager.GetInstance().GetItemListCount = new int[dailyItemIds2.Length / 3];
					Debug.Log(dailyItemIds2);
					// At most the first three triples are copied, each guarded by a length check
					// so that a slot is only written when it exists. With 12 ints the arrays have
					// 4 slots and the fourth stays 0.
					if (3 <= dailyItemIds2.Length) {
						int id1 = dailyItemIds2[0];
						int type1 = dailyItemIds2[1];
						int count1 = dailyItemIds2[2];
						
						UserDataManager.GetInstance().GetItemListId[0] = id1;
						UserDataManager.GetInstance().GetItemListType[0] = type1;
						UserDataManager.GetInstance().GetItemListCount[0] = count1;
					}
					if (6 <= dailyItemIds2.Length) {
						int id2 = dailyItemIds2[3];
						int type2 = dailyItemIds2[4];
						int count2 = dailyItemIds2[5];
						UserDataManager.GetInstance().GetItemListId[1] = id2;
						UserDataManager.GetInstance().GetItemListType[1] = type2;
						UserDataManager.GetInstance().GetItemListCount[1] = count2;
					}
					if (9 <= dailyItemIds2.Length) {
						int id3 = dailyItemIds2[6];
						int type3 = dailyItemIds2[7];
						int count3 = dailyItemIds2[8];
						UserDataManager.GetInstance().GetItemListId[2] = id3;
						UserDataManager.GetInstance().GetItemListType[2] = type3;
						UserDataManager.GetInstance().GetItemListCount[2] = count3;
					}

				}
				
				// The scene change is the final step, after all the state above has been stored.
				// An exception anywhere earlier skips it and shows the error popup instead.
				Application.LoadLevel("city");
				
			} else if (cmd.Equals("PLAYER_COIN")) {
				// From here most branches forward dt untouched to one receiver, chosen by the
				// command prefix.
				netRecivePlayer.ScUpdateCoin(dt);
			} else if (cmd.Equals("PLAYER_POINT")) {
				netRecivePlayer.ScUpdatePoint(dt);
			} else if (cmd.Equals("PLAYER_FOOD")) {
				netRecivePlayer.ScUpdateFood(dt);
			} else if (cmd.Equals("PLAYER_DEVELOPSLOT")) {
				netRecivePlayer.ScPlayerDevelopSlotInfo(dt);
			} else if (cmd.Equals("PLAYER_TITLE")) {
				netRecivePlayer.ScPlayerTitle(dt);
			} else if (cmd.Equals("PLAYER_NICKNAME")) {
				netRecivePlayer.ScPlayerNickName(dt);
			} else if (cmd.Equals("PLAYER_MESSAGE")) {
				netRecivePlayer.ScPlayerMessage(dt);
			} else if (cmd.Equals("PLAYER_SUSPENSION")) {
				netRecivePlayer.ScPlayerSuspension(dt);
			} else if (cmd.Equals("PLAYER_TUTORIAL")) {
				netRecivePlayer.ScPlayerTutorialIndex(dt);
			} else if (cmd.Equals("PLAYER_BUYTBOX")) {
				netRecivePlayer.ScBuyTreasureBox(dt);
			} else if (cmd.Equals("PLAYER_OPENTBOX")) {
				netRecivePlayer.ScOpenTreasureBox(dt);
			} else if (cmd.Equals("PLAYER_BUYMC")) {
				netRecivePlayer.ScBuyMilitartyCommand(dt);
			} else if (cmd.Equals("PLAYER_SERVERTIME")) {
				netRecivePlayer.ScServerTime(dt);
			} else if (cmd.Equals("PLAYER_RANKING")) {
				netRecivePlayer.ScPlayerRanking(dt);
			} else if (cmd.Equals("PLAYER_RINFO")) {
				netRecivePlayer.ScRankingPlayerInfo(dt);
			} else if (cmd.Equals("PLAYER_RRESEARCH")) {
				netRecivePlayer.ScRankingPlayerResearch(dt);
			} else if (cmd.Equals("PLAYER_ROULETTEINFO")) {
				netRecivePlayer.ScRouletteInfo(dt);
			} else if (cmd.Equals("PLAYER_ROULETTE")) {
				netRecivePlayer.ScRouletteStart(dt);
			} else if (cmd.Equals("PLAYER_BUYOFFERING")) {
				netRecivePlayer.ScBuyOffering(dt);
			} else if (cmd.Equals("PLAYER_HIGHROULETTEINFO")) {
				netRecivePlayer.ScHighRouletteInfo(dt);
			} else if (cmd.Equals("PLAYER_HIGHROULETTE")) {
				netRecivePlayer.ScHighRouletteStart(dt);
			} else if (cmd.Equals("PLAYER_BUYHIGHOFFERING")) {
				netRecivePlayer.ScHighBuyOffering(dt);
			} else if (cmd.Equals("PLAYER_COUPON")) {
				netRecivePlayer.ScReceiveCoupon(dt);
			} else if (cmd.Equals("PLAYER_RECOMMEND")) {
				netRecivePlayer.ScRecommendFriend(dt);
			} else if (cmd.Equals("PLAYER_GOOGLEREVIEW")) {
				netRecivePlayer.ScGoogleReview(dt);
			} else if (cmd.Equals("PLAYER_SERVERTIME")) {
				netRecivePlayer.ScServerTime(dt);
			} else if (cmd.Equals("PLAYER_BUFFCHECK")) {
				netRecivePlayer.ScBuffCheck(dt);
			} else if (cmd.Equals("PLAYER_FAMERANKING")) {
				netRecivePlayer.ScFameRankingList(dt);
			} else if (cmd.Equals("PLAYER_RANKINGREQUITAL")) {
				netRecivePlayer.ScRankingRequital(dt);
			} else if (cmd.Equals("PLAYER_VIP")) {
				netRecivePlayer.ScPlayerVIPLevel(dt);
			} else if (cmd.Equals("PLAYER_RELOADPOINT")) {
				netRecivePlayer.ScReloadPoint(dt);
			} else if (cmd.Equals("GMEVENT_ERROR")) {
				netRecivePlayer.ScGMEventError(dt);
			} else if (cmd.Equals("EVENT_JARINFO")) {
				netRecivePlayer.ScJarInfo(dt);
			} else if (cmd.Equals("EVENT_JAROPEN")) {
				netRecivePlayer.ScJarOpen(dt);
			} else if (cmd.Equals("EVENT_JARINIT")) {
				netRecivePlayer.ScInitJarTable(dt);
			} else if (cmd.Equals("OPTION")) {
				// Push-option settings are also handled by the player receiver.
				netRecivePlayer.ScPushOption(dt);
			} else if (cmd.Equals("BUILDING_UPGRADE")) {
				netReciveBuilding.ScBuildingUpgrade(dt);
			} else if (cmd.Equals("WAITTINGTIME_ADD")) {
				
			} else if (cmd.Equals("WAITTINGTIME_LIST")) {
				
			} else if (cmd.Equals("WAITTINGTIME_INIT")) {
				netReciveWaittingTime.ScWaittingTimeInit(dt);
			} else if (cmd.Equals("WAITTINGTIME_DECREASE")) {
				netReciveWaittingTime.ScWaittingTimeDecrease(dt);
			} else if (cmd.Equals("TAX_INFO")) {
				netReciveTax.ScTaxCurrentInfo(dt);
			} else if (cmd.Equals("TAX_RECEIVE")) {
				netReciveTax.ScTaxReceive(dt);
			} else if (cmd.Equals("TAX_FORCEDRECEIVE")) {
				netReciveTax.ScForcedTaxReceive(dt);
			} else if (cmd.Equals("TAX_EVENTRESULT")) {
				netReciveTax.ScEventResult(dt);
			} else if (cmd.Equals("HERO_LIST")) {
				// Hero commands map one-to-one to NetReciveHero handlers; the stat reset and stat
				// change commands further down go to the same receiver.
				netReciveHero.ScHeroList(dt);
			} else if (cmd.Equals("HERO_START")) {
				netReciveHero.ScHeroTrainingStart(dt);
			} else if (cmd.Equals("HERO_END")) {
				netReciveHero.ScHeroTrainingEnd(dt);
			} else if (cmd.Equals("HERO_TYPE")) {
				netReciveHero.ScTrainingTypeChange(dt);
			} else if (cmd.Equals("HERO_ADDEXPLOIT")) {
				netReciveHero.ScExploitAddExp(dt);
			} else if (cmd.Equals("HERO_ADDPOINT")) {
				netReciveHero.ScPointAddExp(dt);
			} else if (cmd.Equals("HERO_RECRUIT")) {
				netReciveHero.ScHeroRecruit(dt);
			} else if (cmd.Equals("HERO_FIRE")) {
				netReciveHero.ScHeroFire(dt);
			} else if (cmd.Equals("HERO_CHECK")) {
				netReciveHero.ScHeroCheck(dt);
			} else if (cmd.Equals("HERO_REBIRTH")) {
				netReciveHero.ScHeroRebirth(dt);
			} else if (cmd.Equals("HERO_AWAKENINGLIST")) {
				netReciveHero.ScAwakeningHeroList(dt);
			} else if (cmd.Equals("HERO_AWAKENINGCOUNT")) {
				netReciveHero.ScCAwakeningCount(dt);
			} else if (cmd.Equals("HERO_AWAKENING")) {
				netReciveHero.ScHeroAwakening(dt);
			} else if (cmd.Equals("HERO_FIRSTHERO")) {
				netReciveHero.ScFirstHero(dt);
				
			} else if (cmd.Equals("RESEARCH_INFO")) {
				// Here the research payload is nested under R1, while PLAYER_INFO passes its
				// OwnerResearch object directly; true marks this as the non-login path.
				ISFSObject data1 = dt.GetSFSObject("R1");
				netReciveResearch.ScResearchInfo(data1, true);
			} else if (cmd.Equals("RESEARCH_UPGRADE")) {
				netReciveResearch.ScResearchUpgrade(dt);
			} else if (cmd.Equals("FORMATION_ARRANGE")) {
				netReciveBattleFormation.ScFormationArrange(dt);
			} else if (cmd.Equals("FORMATION_SELECT")) {
				netReciveBattleFormation.ScFormationSelect(dt);
			} else if (cmd.Equals("FORMATION_ADD")) {
				netReciveBattleFormation.AddBattleFormation(dt);
			} else if (cmd.Equals("FORMATION_INFO")) {
				netReciveBattleFormation.ScBattleFormationInfo(dt);
			} else if (cmd.Equals("HERO_RESETSTAT")) {
				netReciveHero.ScResetStat(dt);
			} else if (cmd.Equals("HERO_CHANGESTAT")) {
				netReciveHero.ScChangeStat(dt);
			} else if (cmd.Equals("PARTS_LIST")) {
				netReciveItem.ScPartsItemList(dt);
			} else if (cmd.Equals("ITEM_ALLDISMOUNT")) {
				netReciveItem.ScItemAddDismount(dt);
			} else if (cmd.Equals("ITEM_EQUIP")) {
				netReciveItem.ScItemEquip(dt);
			} else if (cmd.Equals("ITEM_DISMOUNT")) {
				netReciveItem.ScItemDismount(dt);
			} else if (cmd.Equals("ITEM_SELL")) {
				netReciveItem.ScItemSell(dt);
			} else if (cmd.Equals("ITEM_BUY")) {
				netReciveItem.ScItemBuy(dt);
			} else if (cmd.Equals("ITEM_UPGRADE")) {
				netReciveItem.ScItemUpgrade(dt);
			} else if (cmd.Equals("ITEM_DOWNGRADE")) {
				netReciveItem.ScItemDowngrade(dt);
			} else if (cmd.Equals("ITEM_LIST")) {
				netReciveItem.ScItemList(dt);
			} else if (cmd.Equals("ITEM_REGISTER")) {
				netReciveItem.ScItemRegister(dt);
			} else if (cmd.Equals("ITEM_OPEN")) {
				netReciveItem.ScTreasureBoxOpen(dt);
			} else if (cmd.Equals("INVENTORY_SLOT")) {
				// Inventory slot growth goes to the player receiver rather than the item receiver.
				netRecivePlayer.ScIncreaseInventorySlot(dt);
			} else if (cmd.Equals("ITEM_REINFORCEMENT")) {
				netReciveItem.ScReinforcementInfo(dt);
			} else if (cmd.Equals("ITEM_EQUIPLIST")) {
				netReciveItem.ScEquipItemList(dt);
			} else if (cmd.Equals("ITEM_RESETABILITY")) {
				netReciveItem.ScItemResetAddAbility(dt);
			} else if (cmd.Equals("CASHITEM_LIST")) {
				netReciveItem.ScCashItemList(dt);
			} else if (cmd.Equals("ITEM_CHANGEITEM")) {
				netReciveItem.ScChangeAllItem(dt);
			} else if (cmd.Equals("SINGLE_RESULT")) {
				netReciveSingleBattle.ScBattleResult(dt);
			} else if (cmd.Equals("SINGLE_COUNT")) {
				netReciveSingleBattle.ScBattleCount(dt);
			} else if (cmd.Equals("REPLAY_LIST")) {
				netReciveBattleReplay.ScBattleReplayList(dt);
			} else if (cmd.Equals("REPLAY_INFO")) {
				netReciveBattleReplay.ScBattleReplayInfo(dt);
			} else if (cmd.Equals("CBATTLE_COUNT")) {
				netReciveCBattle.ScBattleCount(dt);
			} else if (cmd.Equals("CBATTLE_ROOMLIST")) {
				netReciveCBattle.ScGameRoomList(dt);
			} else if (cmd.Equals("CBATTLE_LEAVEGUEST")) {
				netReciveCBattle.ScLeaveGuestRoom(dt);
			} else if (cmd.Equals("CBATTLE_MAKEROOM")) {
				netReciveCBattle.ScMakeGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_NEWROOM")) {
				netReciveCBattle.ScAddGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_JOINROOM")) {
				netReciveCBattle.ScJoinGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_ENTERROOM")) {
				netReciveCBattle.ScAddGameRoomUser(dt);
			} else if (cmd.Equals("CBATTLE_USERCOUNT")) {
				netReciveCBattle.ScGameRoomCount(dt);
			} else if (cmd.Equals("CBATTLE_LEAVEROOM")) {
				netReciveCBattle.ScLeaveGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_EXITROOM")) {
				netReciveCBattle.ScExitGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_BANNED")) {
				netReciveCBattle.ScGameRoomBanned(dt);
			} else if (cmd.Equals("CBATTLE_REMOVEROOM")) {
				netReciveCBattle.ScRemoveGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_BREAKUP")) {
				netReciveCBattle.ScBreakGameRoom(dt);
			} else if (cmd.Equals("CBATTLE_START")) {
				netReciveCBattle.ScConfederationBattleStart(dt);
			} else if (cmd.Equals("PROMOTION_INFO")) {
				netRecivePromotion.ScPromotionInfo(dt);
			} else if (cmd.Equals("PROMOTION_PAY")) {
				netRecivePromotion.ScReceivePay(dt);
			} else if (cmd.Equals("PROMOTION_DONATION")) {
				netRecivePromotion.ScDonation(dt);
			} else if (cmd.Equals("MARKET_INFO")) {
				netReciveMarket.ScMarketInfo(dt);
			} else if (cmd.Equals("MARKET_BUY")) {
				netReciveMarket.ScMarketBuy(dt);
			} else if (cmd.Equals("MARKET_SELL")) {
				netReciveMarket.ScMarketSell(dt);
			} else if (cmd.Equals("MARKET_BLACK")) {
				netReciveMarket.ScMarketBlack(dt);
			} else if (cmd.Equals("DISPATCH_INFO")) {
				netReciveDispatch.ScDispatchInfo(dt);
			} else if (cmd.Equals("DISPATCH_START")) {
				netReciveDispatch.ScDispatchStart(dt);
			} else if (cmd.Equals("DISPATCH_INIT")) {
				netReciveDispatch.ScDispatchInit(dt);
			} else if (cmd.Equals("DISPATCH_SELL")) {
				netReciveDispatch.ScDispatchSell(dt);
			} else if (cmd.Equals("DISPATCH_MOVEDEALER")) {
				netReciveDispatch.ScDispatchMoveDealer(dt);
			} else if (cmd.Equals("FARM_LIST")) {
				netReciveResourceProduct.ScFarmList(dt);
			} else if (cmd.Equals("FARM_OCCUPATION")) {
				netReciveResourceProduct.ScFarmOccupation(dt);
			} else if (cmd.Equals("FARM_ROBBED")) {
				netReciveResourceProduct.ScRobbedFarm(dt);
			} else if (cmd.Equals("FARM_GIVEUP")) {
				netReciveResourceProduct.ScFarmGiveUp(dt);
			} else if (cmd.Equals("FARM_CHECK")) {
				netReciveResourceProduct.ScFarmCheck(dt);
			} else if (cmd.Equals("FARM_INFO")) {
				netReciveResourceProduct.ScFarmInfo(dt);
			} else if (cmd.Equals("FARM_TIMEOVER")) {
				netReciveResourceProduct.ScFarmTimeOver(dt);
			} else if (cmd.Equals("MINE_LIST")) {
				netReciveResourceProduct.ScMineList(dt);
			} else if (cmd.Equals("MINE_OCCUPATION")) {
				netReciveResourceProduct.ScMineOccupation(dt);
			} else if (cmd.Equals("MINE_ROBBED")) {
				netReciveResourceProduct.ScRobbedMine(dt);
			} else if (cmd.Equals("MINE_GIVEUP")) {
				netReciveResourceProduct.ScMineGiveUp(dt);
			} else if (cmd.Equals("MINE_CHECK")) {
				netReciveResourceProduct.ScMineCheck(dt);
			} else if (cmd.Equals("MINE_INFO")) {
				netReciveResourceProduct.ScMineInfo(dt);
			} else if (cmd.Equals("MINE_TIMEOVER")) {
				netReciveResourceProduct.ScMineTimeOver(dt);
			} else if (cmd.Equals("TRADE_INFO")) {
				netReciveTrade.ScTradeInfo(dt);
			} else if (cmd.Equals("TRADE_SEND")) {
				netReciveTrade.ScTradeSend(dt);
			} else if (cmd.Equals("TRADE_RECEIVE")) {
				netReciveTrade.ScTradeReceive(dt);
			} else if (cmd.Equals("TRADE_SCANCEL")) {
				netReciveTrade.ScTradeSendCancel(dt);
			} else if (cmd.Equals("TRADE_RCANCEL")) {
				netReciveTrade.ScTradeReceiveCancel(dt);
			} else if (cmd.Equals("TRADE_RACCEPT")) {
				netReciveTrade.ScTradeReceiveAccept(dt);
			} else if (cmd.Equals("TRADE_SACCEPT")) {
				netReciveTrade.ScTradeSendAccept(dt);
			} else if (cmd.Equals("TRADE_RREFUSE")) {
				netReciveTrade.ScTradeReceiveRefuse(dt);
			} else if (cmd.Equals("TRADE_SREFUSE")) {
				netReciveTrade.ScTradeSendRefuse(dt);
			} else if (cmd.Equals("TRADE_FORCETRADE")) {
				netReciveTrade.ScTradeForceTrade(dt);
			} else if (cmd.Equals("AREA_LIST")) {
				// Area, occupation and city commands each go to their own receiver; AREA_LIST uses
				// AddAreaList rather than an Sc-prefixed handler.
				netReciveArea.AddAreaList(dt);
			} else if (cmd.Equals("AREA_ATTACK")) {
				netReciveArea.ScAreaAttack(dt);
			} else if (cmd.Equals("AREA_ATTACKED")) {
				netReciveArea.ScAreaAttacked(dt);
			} else if (cmd.Equals("AREA_ATTACKEDLIEGE")) {
				netReciveArea.ScAreaAttackedLiege(dt);
			} else if (cmd.Equals("AREA_OCCUPATION")) {
				netReciveArea.ScAreaOccupation(dt);
			} else if (cmd.Equals("AREA_OCCUPATIONED")) {
				netReciveArea.ScAreaOccupationed(dt);
			} else if (cmd.Equals("AREA_INFO")) {
				netReciveArea.ScAreaPlayerInfo(dt);
			} else if (cmd.Equals("OCCUPATION_INFO")) {
				netReciveOccupation.ScOccupationInfo(dt);
			} else if (cmd.Equals("OCCUPATION_LIBERATION")) {
				netReciveOccupation.ScOccupationLiberation(dt);
			} else if (cmd.Equals("OCCUPATION_RELEASE")) {
				netReciveOccupation.ScOccupationRelease(dt);
			} else if (cmd.Equals("OCCUPATION_OCCUPIEDUP")) {
				netReciveOccupation.ScOccupationOccupiedUp(dt);
			} else if (cmd.Equals("OCCUPATION_CHANGELORD")) {
				netReciveOccupation.ScOccupationChangeLord(dt);
			} else if (cmd.Equals("OCCUPATION_LIEGELOST")) {
				netReciveOccupation.ScOccupationLiegeLost(dt);
			} else if (cmd.Equals("OCCUPATION_DEFENCE")) {
				netReciveOccupation.ScOccupatioDefence(dt);
			} else if (cmd.Equals("OCCUPATION_LORDDEFENCE")) {
				netReciveOccupation.ScOccupatioLordDefence(dt);
			} else if (cmd.Equals("OCCUPATION_LIEGEDEFENCE")) {
				netReciveOccupation.ScOccupationLiegeDefence(dt);
			} else if (cmd.Equals("OCCUPATION_BRIBES")) {
				netReciveOccupation.ScOccupationBribes(dt);
			} else if (cmd.Equals("OCCUPATION_SELECTPROTECT")) {
				netReciveOccupation.ScOccupationSelectProtect(dt);
			} else if (cmd.Equals("OCCUPATION_RELEASEPROTECT")) {
				netReciveOccupation.ScOccupationReleaseProtect(dt);
			} else if (cmd.Equals("CITY_LIST")) {
				netReciveCity.ScCityList(dt);
			} else if (cmd.Equals("CITY_MIGRATION")) {
				netReciveCity.ScCityMigration(dt);
			} else if (cmd.Equals("CITY_INITMIGRATION")) {
				netReciveCity.ScInitMigration(dt);
			} else if (cmd.Equals("INVESTMENT_INVESTMENT")) {
				netReciveCity.ScCityInvestment(dt);
			} else if (cmd.Equals("GUILD_LIST")) {
				netReciveGuild.ScGuildList(dt);
			} else if (cmd.Equals("GUILD_CREATE")) {
				netReciveGuild.ScGuildCreate(dt);
			} else if (cmd.Equals("GUILD_SEARCH")) {
				netReciveGuild.ScGuildSearch(dt);
			} else if (cmd.Equals("GUILD_REQUEST")) {
				netReciveGuild.ScGuildReqeust(dt);
			} else if (cmd.Equals("GUILD_SECESSION")) {
				netReciveGuild.ScGuildSecession(dt);
			} else if (cmd.Equals("GUILD_RELEASE")) {
				netReciveGuild.ScGuildRelease(dt);
			} else if (cmd.Equals("GUILD_TRANSMISSION")) {
				netReciveGuild.ScMasterTransmission(dt);
			} else if (cmd.Equals("GUILD_TITLECHANGE")) {
				netReciveGuild.ScGuildTitleChange(dt);
			} else if (cmd.Equals("GUILD_MEMBER")) {
				netReciveGuild.ScGuildMemberList(dt);
			} else if (cmd.Equals("GUILD_KICK")) {
				netReciveGuild.ScGuildMemberKick(dt);
			} else if (cmd.Equals("GUILD_KICKED")) {
				netReciveGuild.ScGuildKiked(dt);
			} else if (cmd.Equals("GUILD_MMESSAGE")) {
				netReciveGuild.ScGuildMemberMessage(dt);
			} else if (cmd.Equals("GUILD_TITLEUPGRADE")) {
				netReciveGuild.ScGuildTitleUpgrade(dt);
			} else if (cmd.Equals("GUILD_MARK")) {
				netReciveGuild.ScGuildMarkUpgrade(dt);
			} else if (cmd.Equals("GUILD_STATE")) {
				netReciveGuild.ScGuildState(dt);
			} else if (cmd.Equals("GUILD_NOTICE")) {
				netReciveGuild.ScGuildNotice(dt);
			} else if (cmd.Equals("GUILD_REQUESTLIST")) {
				netReciveGuild.ScGuildRequestList(dt);
			} else if (cmd.Equals("GUILD_REQUESTCANCEL")) {
				netReciveGuild.ScGuildRequestCancel(dt);
			} else if (cmd.Equals("GUILD_REQUESTACCEPT")) {
				netReciveGuild.ScGuildRequestAccept(dt);
			} else if (cmd.Equals("GUILD_JOIN")) {
				netReciveGuild.ScGuildRequestJoin(dt);
			} else if (cmd.Equals("GUILD_REQUESTREFUSE")) {
				netReciveGuild.ScGuildRequestRefuse(dt);
			} else if (cmd.Equals("GUILD_REFUSED")) {
				netReciveGuild.ScGuildRequestRefused(dt);
			} else if (cmd.Equals("GUILD_RESEARCH")) {
				netReciveGuild.ScGuildResearch(dt);
			} else if (cmd.Equals("GUILD_DONATION")) {
				netReciveGuild.ScGuildResearchDonation(dt);
			} else if (cmd.Equals("GUILD_SELECT")) {
				netReciveGuild.ScGuildResearchSelect(dt);
			} else if (cmd.Equals("GUILD_GUILDNOTICE")) {
				netReciveGuild.ScSetGuildNotice(dt);
			} else if (cmd.Equals("GUILD_NEWNOTICE")) {
				netReciveGuild.ScNewGuildNotice(dt);
			} else if (cmd.Equals("GUILD_OPINIONLIST")) {
				netReciveGuild.ScOpinionList(dt);
			} else if (cmd.Equals("GUILD_NEWOPINION")) {
				netReciveGuild.ScNewOpinion(dt);
			} else if (cmd.Equals("GUILD_DELETEOPINION")) {
				netReciveGuild.ScDeleteOpinion(dt);
			} else if (cmd.Equals("COLONY_INFO")) {
				netReciveColony.ScColonyInfo(dt);
			} else if (cmd.Equals("COLONY_LIST")) {
				netReciveColony.ScColonyList(dt);
			} else if (cmd.Equals("COLONY_MOVE")) {
				netReciveColony.ScColonyMove(dt);
			} else if (cmd.Equals("COLONY_PLUNDER")) {
				netReciveColony.ScColonyPlunder(dt);
			} else if (cmd.Equals("COLONY_SCAN")) {
				netReciveColony.ScColonyScan(dt);
			} else if (cmd.Equals("COLONY_ATTACK")) {
				netReciveColony.ScColonyAttack(dt);
			} else if (cmd.Equals("COLONY_ATTACKED")) {
				netReciveColony.ScColonyAttacked(dt);
			} else if (cmd.Equals("COLONY_NONPLAYER")) {
				netReciveColony.ScNonPlayer(dt);
			} else if (cmd.Equals("COLONY_EXPLOSIVE")) {
				netReciveColony.ScColonyExplosive(dt);
			} else if (cmd.Equals("COLONY_EXPLOSIVED")) {
				netReciveColony.ScColonyExplosived(dt);
			} else if (cmd.Equals("COLONY_BUYITEM")) {
				netReciveColony.ScBuyColonyItem(dt);
			} else if (cmd.Equals("COLONY_INITMOVETIME")) {
				netReciveColony.ScInitMoveTime(dt);
			} else if (cmd.Equals("COLONY_RANKING")) {
				netReciveColony.ScColonyRanking(dt);
			} else if (cmd.Equals("COLONY_RANKINGREQITAL")) {
				netReciveColony.ScReceiveRankingRequital(dt);
			} else if (cmd.Equals("COLONY_EXIT")) {
				netReciveColony.ScExitColony(dt);
			} else if (cmd.Equals("COLONY_UPDATE")) {
				netReciveColony.ScColonyUpdate(dt);
			} else if (cmd.Equals("COLONY_POINT")) {
				netReciveColony.ScColonyPoint(dt);
			} else if (cmd.Equals("COLONYSHOP_LIST")) {
				netReciveColony.ScMedalShopList(dt);
			} else if (cmd.Equals("COLONYSHOP_BUY")) {
				netReciveColony.ScBuyMedalShopItem(dt);
			} else if (cmd.Equals("CONSCRIPTION_BUY")) {
				netReciveConsription.ScConscriptionBuy(dt);
			} else if (cmd.Equals("CONSCRIPTION_FREE")) {
				netReciveConsription.ScConscriptionFree(dt);
			} else if (cmd.Equals("CHATMSG")) {
				// Chat messages use the receiver that is also exposed as a public field.
				netReciveChatting.ReciveChatMsg(dt);
			} else if (cmd.Equals("QUEST_INFO")) {
				netReciveQuest.ScQuestInfo(dt);
			} else if (cmd.Equals("QUEST_REQUITAL")) {
				netReciveQuest.ScQuestRequital(dt);
			} else if (cmd.Equals("QUEST_CHECK")) {
				netReciveQuest.ScQuestComplete(dt);
			} else if (cmd.Equals("DQUEST_INFO")) {
				netReciveQuest.ScDailyQuestInfo(dt);
			} else if (cmd.Equals("DQUEST_REQUITAL")) {
				netReciveQuest.ScDailyQuestRequital(dt);
			} else if (cmd.Equals("DQUEST_CHECK")) {
				netReciveQuest.ScDailyQuestComplete(dt);
			} else if (cmd.Equals("SQUEST_INFO")) {
				netReciveQuest.ScSenateQuestInfo(dt);
			} else if (cmd.Equals("SQUEST_ACCEPT")) {
				netReciveQuest.ScSenateQuestAccept(dt);
			} else if (cmd.Equals("SQUEST_REQUITAL")) {
				netReciveQuest.ScSenateQuestRequital(dt);
			} else if (cmd.Equals("SQUEST_GIVEUP")) {
				netReciveQuest.ScGiveUpSenateQuest(dt);
			} else if (cmd.Equals("SQUEST_RESET")) {
				netReciveQuest.ScSenateQuestReset(dt);
			} else if (cmd.Equals("SQUEST_CLEAR")) {
				netReciveQuest.ScSenateQuestClear(dt);
			} else if (cmd.Equals("SQUEST_CHECK")) {
				netReciveQuest.ScSenateQuestComplete(dt);
			} else if (cmd.Equals("MAIL_RECEIVELIST")) {
				netReciveMail.ScReceiveMailList(dt);
			} else if (cmd.Equals("MAIL_SENDLIST")) {
				netReciveMail.ScSendMailList(dt);
			} else if (cmd.Equals("MAIL_DELETE")) {
				netReciveMail.ScDeleteMail(dt);
			} else if (cmd.Equals("MAIL_READ")) {
				netReciveMail.ScMailRead(dt);
			} else if (cmd.Equals("MAIL_SEND")) {
				netReciveMail.ScSendMail(dt);
			} else if (cmd.Equals("MAIL_REPLAY")) {
				netReciveMail.ScReplayBattle(dt);
			} else if (cmd.Equals("WORKSHOP_INFO")) {
				netReciveWorkShop.ScVisitArtisanInfo(dt);
			} else if (cmd.Equals("WORKSHOP_ARTISAN")) {
				netReciveWorkShop.ScArtisanInfo(dt);
			} else if (cmd.Equals("WORKSHOP_VISIT")) {
				netReciveWorkShop.ScMeetArtisan(dt);
			} else if (cmd.Equals("WORKSHOP_RESET")) {
				netReciveWorkShop.ScResetVisitArtisan(dt);
			} else if (cmd.Equals("WORKSHO_EMPLOY")) {
				netReciveWorkShop.ScEmployArtisan(dt);
			} else if (cmd.Equals("Pt_List")) {
				// These point and billing commands use mixed-case names, and matching is
				// case-sensitive, so only these exact spellings reach the player receiver.
				netRecivePlayer.ScPointDataList(dt);
			} else if (cmd.Equals("Ptb")) {
				netRecivePlayer.ScBuyPoint(dt);
			} else if (cmd.Equals("sumpt")) {
				netRecivePlayer.ScSumPoint(dt);
			} else if (cmd.Equals("Pt_BillingKey")) {
				// Pt_BillingKey is also the one command after which finally leaves the loading
				// indicator open.
				netRecivePlayer.ScBillingKey(dt);
			} else if (cmd.Equals("MAKESHIP_INFO")) {
				netReciveWorkShop.ScWorkShopInfo(dt);
			} else if (cmd.Equals("MAKESHIP_REBIRTH")) {
				netReciveWorkShop.ScWorkerRebirth(dt);
			} else if (cmd.Equals("MAKESHIP_LIST")) {
				netReciveWorkShop.ScRoomList(dt);
			} else if (cmd.Equals("MAKESHIP_MAKE")) {
				netReciveWorkShop.ScMakeRoom(dt);
			} else if (cmd.Equals("MAKESHIP_NEWROOM")) {
				netReciveWorkShop.ScAddNewRoom(dt);
			} else if (cmd.Equals("MAKESHIP_INIT")) {
				netReciveWorkShop.ScInitRemainTime(dt);
			} else if (cmd.Equals("MAKESHIP_JOIN")) {
				netReciveWorkShop.ScJoinRoom(dt);
			} else if (cmd.Equals("MAKESHIP_ENTERMEMBER")) {
				netReciveWorkShop.ScEnterWorker(dt);
			} else if (cmd.Equals("MAKESHIP_MEMBERCOUNT")) {
				netReciveWorkShop.ScUpdateMemberCount(dt);
			} else if (cmd.Equals("MAKESHIP_CANCEL")) {
				netReciveWorkShop.ScCancelRoom(dt);
			} else if (cmd.Equals("MAKESHIP_BREAKUP")) {
				netReciveWorkShop.ScBreakUpRoom(dt);
			} else if (cmd.Equals("MAKESHIP_DELETEROOM")) {
				netReciveWorkShop.ScDeleteRoom(dt);
			} else if (cmd.Equals("MAKESHIP_START")) {
				netReciveWorkShop.ScStartMakeShip(dt);
			} else if (cmd.Equals("MAKESHIP_LEAVE")) {
				netReciveWorkShop.ScLeaveRoom(dt);
			} else if (cmd.Equals("MAKESHIP_EXIT")) {
				netReciveWorkShop.ScExitWorker(dt);
			} else if (cmd.Equals("MAKESHIP_KICK")) {
				netReciveWorkShop.ScKickRoom(dt);
			} else if (cmd.Equals("MAKESHIP_BANNED")) {
				netReciveWorkShop.ScBannedRoom(dt);
			} else if (cmd.Equals("MAKESHIP_MODE")) {
				netReciveWorkShop.ScChangeMakeModeID(dt);
			} else if (cmd.Equals("MAKESHIP_CHECKK")) {
				netReciveWorkShop.ScCheckScheduler(dt);
			} else if (cmd.Equals("EVENT_INFO")) {
				netReciveEvent.ScEventInfo(dt);
			} else if (cmd.Equals("EVENT_REQUITAL")) {
				netReciveEvent.ScReceiveRequital(dt);
			} else if (cmd.Equals("SEVENT_OPEN")) {
				netReciveSummerEvent.ScSEventOpen(dt);
			} else if (cmd.Equals("SEVENT_CLOSE")) {
				netReciveSummerEvent.ScSEventClose(dt);
			} else if (cmd.Equals("SEVENT_UPDATE")) {
				netReciveSummerEvent.ScSEventUpdate(dt);
			} else if (cmd.Equals("SEVENT_JOIN")) {
				netReciveSummerEvent.ScSEventJoin(dt);
			} else if (cmd.Equals("SEVENT_EXIT")) {
				netReciveSummerEvent.ScSEventExit(dt);
			} else if (cmd.Equals("SEVENT_MOVE")) {
				netReciveSummerEvent.ScSEventMove(dt);
			} else if (cmd.Equals("SEVENT_ATTACK")) {
				netReciveSummerEvent.ScSEventAttack(dt);
			} else if (cmd.Equals("SEVENT_ATTACKED")) {
				netReciveSummerEvent.ScSEventAttacked(dt);
			} else if (cmd.Equals("SEVENT_PLUNDER")) {
				netReciveSummerEvent.ScSEventPlunder(dt);
			} else if (cmd.Equals("SEVENT_SCSKILL")) {
				netReciveSummerEvent.ScSoldierCountSkill(dt);
			} else if (cmd.Equals("SEVENT_MOVESKILL")) {
				netReciveSummerEvent.ScMoveSkill(dt);
			} else if (cmd.Equals("SEVENT_FTATTACKSKILL")) {
				netReciveSummerEvent.ScPlunderTimeSkill(dt);
			} else if (cmd.Equals("SEVENT_FTATTACKEDSKILL")) {
				netReciveSummerEvent.ScSEventAttackedSkil(dt);
			} else if (cmd.Equals("SEVENT_BUFF")) {
				netReciveSummerEvent.ScSEventBuff(dt);
			} else if (cmd.Equals("SEVENT_END")) {
				netReciveSummerEvent.ScSEventEnd(dt);
			} else if (cmd.Equals("SEVENT_EXIT")) {
				netReciveSummerEvent.ScSEventExit(dt);
			} else if (cmd.Equals("SEVENT_SCAN")) {
				netReciveSummerEvent.ScSEventScan(dt);
			} else if (cmd.Equals("SEVENT_BONUS")) {
				netReciveSummerEvent.ScSEventBounsCity(dt);
			} else if (cmd.Equals("SEVENT_BUYSKILL")) {
				netReciveSummerEvent.ScSEventBuySkill(dt);
			} else if (cmd.Equals("SEVENT_FAILSKILL")) {
				netReciveSummerEvent.ScSEventFailSkil(dt);
			} else if (cmd.Equals("HARBOR_INFO")) {
				netReciveHarbor.ScHarborInfo(dt);
			} else if (cmd.Equals("HARBOR_TRANSPORT")) {
				netReciveHarbor.ScHarborTransport(dt);
			} else if (cmd.Equals("HRBOR_CONQUEST")) {
				netReciveHarbor.ScHarborConquest(dt);
			} else if (cmd.Equals("HARBOR_GIVEUP")) {
				netReciveHarbor.ScHarborGiveUp(dt);
			} else if (cmd.Equals("HARBOR_OPEN")) {
				netReciveHarbor.ScHarborOpen(dt);
			} else if (cmd.Equals("HARBOR_CLOSE")) {
				netReciveHarbor.ScHarborClose(dt);
			} else if (cmd.Equals("HARBOR_JOIN")) {
				netReciveHarbor.ScHarborJoin(dt);
			} else if (cmd.Equals("HARBOR_ENTER")) {
				netReciveHarbor.ScHarborEnter(dt);
			} else if (cmd.Equals("HARBOR_EXIT")) {
				netReciveHarbor.ScHarborExit(dt);
			} else if (cmd.Equals("HARBOR_LEAVE")) {
				netReciveHarbor.ScHarborLeave(dt);
			} else if (cmd.Equals("HARBOR_BUFF")) {
				netReciveHarbor.ScHarborBuff(dt);
			} else if (cmd.Equals("HARBOR_BUFFUPDATE")) {
				netReciveHarbor.ScHarborBuffUpdate(dt);
			} else if (cmd.Equals("HARBOR_START")) {
				netReciveHarbor.ScHarborStart(dt);
			} else if (cmd.Equals("HARBOR_STARTTIME")) {
				netReciveHarbor.ScHarborStartTime(dt);
			} else if (cmd.Equals("HARBOR_REMAINTIME")) {
				netReciveHarbor.ScHarborRemainTime(dt);
			} else if (cmd.Equals("FACEBOOK_REGISTER")) {
				netReciveFaceBook.ScRigesterFaceBook(dt);
			} else if (cmd.Equals("FACEBOOK_LEAVE")) {
				netReciveFaceBook.ScLeaveFaceBook(dt);
			} else if (cmd.Equals("FACEBOOK_FRIEND")) {
				netReciveFaceBook.ScAddFriend(dt);
			} else if (cmd.Equals("ZERO_SOLDIER")) {
				// Two prompts are possible. isnohero 1 shows an OK popup with STR_ERROR_BF_NOHERO;
				// any other value shows OK/Cancel with STR_ERROR_340203 and BuySolder as the
				// callback.
				int nohero = dt.GetInt("isnohero") ;
				if( nohero == 1 )
				{
				  PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
					(int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_ERROR_BF_NOHERO);
				}else
				{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
					(int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().STR_ERROR_340203,
				string.Empty, BuySolder);
				}
			}
			else if (cmd.Equals("JEWELRY_LIST")) {
				netReciveJewelry.ScJewelryList(dt);
			} else if (cmd.Equals("JEWELRY_EQUIP")) {
				netReciveJewelry.ScJewelryEquip(dt);
			} else if (cmd.Equals("JEWELRY_DISMOUNT")) {
				netReciveJewelry.ScJewelryDismount(dt);
			} else if (cmd.Equals("JEWELRY_COMPOSITION")) {
				netReciveJewelry.ScJewelryComposition(dt);
			} else if (cmd.Equals("JEWELRY_CHANGE")) {
				netReciveJewelry.ScJewelryChange(dt);
			} else if (cmd.Equals("JEWELRY_BUY")) {
				netReciveJewelry.ScJewelryBuy(dt);
			} else if (cmd.Equals("JEWELRY_OPEN")) {
				netReciveJewelry.ScJewelryOpen(dt);
			} else if (cmd.Equals("COLOSSEUM_INFO")) {
				netReciveColosseum.ScColosseumInfo(dt);
			} else if (cmd.Equals("COLOSSEUM_BUYCOUNT")) {
				netReciveColosseum.ScColosseumBuyCount(dt);
			} else if (cmd.Equals("COLOSSEUM_REQUITAL")) {
				netReciveColosseum.ScColosseumRequital(dt);
			} else if (cmd.Equals("COLOSSEUM_INIT")) {
				netReciveColosseum.ScColosseumInitTime(dt);
			} else if (cmd.Equals("COLOSSEUM_BATTLE")) {
				netReciveColosseum.ScColosseumBattle(dt);
			} else if (cmd.Equals("COLOSSEUM_REPLAY")) {
				netReciveColosseum.ScColosseumReplay(dt);
			} else if (cmd.Equals("COLOSSEUM_BUY")) {
				netReciveColosseum.ScColosseumBuyItem(dt);
			} else if (cmd.Equals("COLOSSEUM_HEROINFO")) {
				netReciveColosseum.ScColosseumHeroInfo(dt);
			} else if (cmd.Equals("COLOSSEUM_SETSTAT")) {
				netReciveColosseum.ScColosseumSetHeroStat(dt);
			} else if (cmd.Equals("COLOSSEUM_RETURN")) {
				netReciveColosseum.ScColosseumReturnHeroStat(dt);
			} else if (cmd.Equals("COLOSSEUM_EQUIP")) {
				netReciveColosseum.ScColosseumEquipItem(dt);
			} else if (cmd.Equals("COLOSSEUM_RELEASE")) {
				netReciveColosseum.ScColosseumReleaseItem(dt);
			} else if (cmd.Equals("COLOSSEUM_OPENSLOT")) {
				netReciveColosseum.ScColosseumOpenSlot(dt);
			} else if (cmd.Equals("COLOSSEUM_INITSLOT")) {
				netReciveColosseum.ScColosseumInitSlot(dt);
			} else if (cmd.Equals("COLOSSEUM_RANDOM")) {
				netReciveColosseum.ScColosseumRandom(dt);
			} else if (cmd.Equals("COLOSSEUM_SETRANDOMSTAT")) {
				netReciveColosseum.ScColosseumSetRandomStat(dt);
			} else if (cmd.Equals("COLOSSEUM_FORMATION")) {
				netReciveColosseum.ScColosseumFormationInfo(dt);
			} else if (cmd.Equals("COLOSSEUM_SELECT")) {
				netReciveColosseum.ScColosseumSelectFormation(dt);
			} else if (cmd.Equals("COLOSSEUM_ARRANGE")) {
				netReciveColosseum.ScColosseumHeroArrange(dt);
			} else if (cmd.Equals("AEVENT_OPEN")) {
				// Opening sets the flag and map id before notifying VMController; closing notifies
				// first and then clears the flag. GameObject.Find returns null when no object has
				// that name, and the resulting exception becomes a popup through the catch below.
				UserDataManager.GetInstance().Player._autumnFlg = 1;
				UserDataManager.GetInstance().Player._autmnEventMapID = dt.GetInt("A1");
				GameObject.Find("VMController").GetComponent<VMController>().eventChk("autumn", 1);
			} else if (cmd.Equals("AEVENT_CLOSE")) {
				GameObject.Find("VMController").GetComponent<VMController>().eventChk("autumn", 0);
				UserDataManager.GetInstance().Player._autumnFlg = 0;
				// Closing also clears the static click flag and fires the close action on the
				// network dispatcher.
				GameDataManager.IsAutmnBattleClick = false;
				EventDispatcher.NetworkEventDispatcher.GetInstance().ScAutmnBattleEventCloseAction();
			} else if (cmd.Equals("WEVENT_OPEN")) {
				// Winter mirrors the autumn handling, but reads the map id from W1 and notifies
				// VMController with "area".
				UserDataManager.GetInstance().Player._winterFlg = 1;
				UserDataManager.GetInstance().Player._winterEventMapID = dt.GetInt("W1");
				GameObject.Find("VMController").GetComponent<VMController>().eventChk("area", 1);
			} else if (cmd.Equals("WEVENT_CLOSE")) {
				GameObject.Find("VMController").GetComponent<VMController>().eventChk("area", 0);
				UserDataManager.GetInstance().Player._winterFlg = 0;
				GameDataManager.IsWBattleClick = false;
				EventDispatcher.NetworkEventDispatcher.GetInstance().ScWinterEventCloseAction();
			} else if(cmd.Equals("BAR_INFO")) {
				// Bar commands end the chain; a command matching none of the branches falls
				// through to finally.
				netReciveBar.ScBarInfo(dt);
			}else if(cmd.Equals("BAR_REFRESH")) {
				netReciveBar.ScRefreshBar(dt);
			}else if(cmd.Equals("BAR_TALKING")) {
				netReciveBar.ScTalkingBar(dt);
			}
		} catch (Exception e) {
			// Any exception from parsing or from a receiver ends here. The loading indicator is
			// closed, and the raw message and stack trace are shown in an OK popup.
			EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				(int)VMMsgPopup.MsgPopupType.OK
				, e.Message + ", " + e.StackTrace);
		} finally {
			// Runs after success, early return and exception alike; only Pt_BillingKey keeps the
			// loading indicator open.
			if (!cmd.Equals("Pt_BillingKey"))
				EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		}
	}
	
	/// <summary>
	/// Builds time-aware text by appending "_GL" to the key and picking a reference hour: 5 for the
	/// first group, 1 for ERROR_640604, 22 for ERROR_190012, with minutes always 0. Example:
	/// "ERROR_190012" becomes "ERROR_190012_GL", and ConvTimeSpan receives GetremainTimeDaily(22,
	/// 0, true) together with that key.
	/// </summary>
	private string ConvErrorMsgTime(string msg) {
		string text = string.Empty;
		text = msg + "_GL";
		int hh = 0;
		int min = 0;
		string errorStr = string.Empty;
		// Twelve keys reach this method from the ERROR branch, and each of them matches one of the
		// cases below.
		if (text == "ERROR_240508_GL" || text == "UI_TIPS_UPTITLE_GET_OVER_GL" || text == "UI_TradeERROR_GL" || text == "ERROR_150002_GL" || text == "ERROR_290012_GL" || text == "ERROR_360013_GL" || text == "ERROR_280401_GL" || text == "ERROR_290002_GL")
		{
			hh = 5;
		}
		else if (text == "ERROR_640604_GL")
		{
			hh = 1;
		}
		else if (text == "ERROR_190012_GL")
		{
			hh = 22;
		}
		else if (text == "ERROR_250208_GL" || text == "ArousalBattleMsg_GL")
		{
			errorStr = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetRemainArmyRenewal(), text, false);
			return errorStr;
		}
		// The shared path for the hour-based keys: the span GetremainTimeDaily returns for hh and
		// min is formatted together with the _GL key. ERROR_250208 and ArousalBattleMsg never get
		// here because they return early with GetRemainArmyRenewal.
		errorStr = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(hh, min, true), text, false);
		return errorStr;
	}
	
	/// <summary>
	/// OK/Cancel callback from ZERO_SOLDIER. If the building looked up with id 13 has level 0 or
	/// less, an OK popup with STR_ERROR_290004 is shown and nothing else happens. Otherwise the
	/// small popup is closed before the soldier popup opens.
	/// </summary>
	private void BuySolder () {
		int recruitLv = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
		if( recruitLv <= 0 )
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				(int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().STR_ERROR_290004);
			return;
		}
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction();
		PopupEventDispatcher.GetInstance().OpenSolderPopupAction();
	}

	private void goBfTab() {
	}

	/// <summary>
	/// Forwarders like this one let other classes reach the private receivers through the singleton
	/// without building their own.
	/// </summary>
	public void AddWaittingTime(ISFSObject dt) {
		netReciveWaittingTime.AddWaittingTime(dt);
	}

	public void AddBattleFormation(ISFSObject dt) {
		netReciveBattleFormation.AddBattleFormation(dt);
	}
	
	/// <summary>
	/// Returns whatever the item receiver produced for this object.
	/// </summary>
	public VoUdItem AddItem(ISFSObject dt) {
		VoUdItem item = netReciveItem.AddItem(dt);
		return item;
	}

	/// <summary>
	/// Same parser the login snapshot uses for OwnerItem and DAILYREQUITAL.
	/// </summary>
	public void AddItems(ISFSArray isfsary)
	{
		netReciveItem.ScItemList(isfsary);
	}

	void meFeedHandler(string error, object result) {
	}

	/// <summary>
	/// Adds one newly gained hero. A null conversion resets tutoIdxTemp to 0 and returns null
	/// without storing anything. When tutoIdxTemp is 999, the localized hero name is kept in
	/// clearHeroName first. The hero is saved with the true flag, and heroes whose data has an
	/// AwakeningEHeroID above 0 are also passed to SetAwakeHero.
	/// </summary>
	public VoUdHero AddNewHero(ISFSObject dt) {
		Debug.Log("------------AddNewHero--------------");
		VoUdHero hero = netReciveHero.GetConvertHero(dt);

		if (hero == null) {
			UIEventDispatcher.GetInstance().tutoIdxTemp = 0;
			return null;
		}

		if (UIEventDispatcher.GetInstance().tutoIdxTemp == 999) {
			UIEventDispatcher.GetInstance().clearHeroName = GameDataManager.GetInstance().GetLang(
				GameDataManager.GetInstance().GetHeroData(hero.EHeroID).Name);
		}

		UserDataManager.GetInstance().Hero.SetHero(hero, true);
		
		if (GameDataManager.GetInstance().GetHeroData(hero.EHeroID).AwakeningEHeroID > 0) {
			UserDataManager.GetInstance().Hero.SetAwakeHero(hero);
		}

		return hero;
	}

	/// <summary>
	/// Bulk variant used by PLAYER_INFO: each element is converted and stored with the false flag,
	/// without the awakening registration of AddNewHero. An empty array stores nothing.
	/// </summary>
	public void AddHeroList(ISFSArray isfsary) {
		for(int i =0; i< isfsary.Size(); i++ ){
			ISFSObject obj = isfsary.GetSFSObject(i);
			VoUdHero hero = netReciveHero.GetConvertHero(obj);
			UserDataManager.GetInstance().Hero.SetHero(hero, false);

		}
	}

	/// <summary>
	/// Exposes the single-battle receiver's conversion and returns its BattleUserData.
	/// </summary>
	public BattleUserData AddBattleInfo(ISFSObject dt) {
		return netReciveSingleBattle.TestReceiveBattleData(dt);
		
	}

	/// <summary>
	/// Conversion passthroughs; PLAYER_INFO itself calls ConvertGuildMember through GetInstance().
	/// </summary>
	public VoUdOccupation ConvertOccupation(ISFSObject dt) {
		return netReciveOccupation.ConvertOccupation(dt);
	}

	public VoUdGuildMember ConvertGuildMember(ISFSObject dt) {
		return netReciveGuild.ConvertGuildMember(dt);
	}

	public VoUdGuildRequest ConvertGuildRequest(ISFSObject dt) {
		return netReciveGuild.ConvertGuildRequest(dt);
	}

	/// <summary>
	/// Applies an HP update. HP1 is the player's soldier count, and HP2 is an array of {H1 hero
	/// sequence as a double, H2 soldier count} entries applied one hero at a time. Two HP2 entries
	/// make two UpdateSoldierCount calls on the hero data; an empty HP2 only updates the player.
	/// </summary>
	public void UpdateHpInfo(ISFSObject dt) {
		int playerSoldierCount = dt.GetInt("HP1");
		UserDataManager.GetInstance().Player.UpdateSoldierCount(playerSoldierCount);
		ISFSArray heroHp = dt.GetSFSArray("HP2");

		for (int i = 0; i < heroHp.Size(); i++) {
			ISFSObject heroData = heroHp.GetSFSObject(i);

			double heroSeq = heroData.GetDouble("H1");
			int heroHpCount = heroData.GetInt("H2");

			UserDataManager.GetInstance().Hero.UpdateSoldierCount(heroSeq, heroHpCount);
		}
	}
	
	NetReciveArea netReciveArea;		// 지역 패킷
	NetReciveBar netReciveBar;			// 술집
	NetReciveBattleReplay netReciveBattleReplay;	// 전투 리플레이
	NetReciveBattleFormation netReciveBattleFormation;	// 전투 포메이션
	NetReciveBuilding netReciveBuilding;
	NetReciveColony netReciveColony;	// 식민지
	NetReciveConfederaionBattle netReciveCBattle;	// 연합전투
	NetReciveConscription netReciveConsription;		// 모병
	NetReciveColosseum netReciveColosseum;
	NetReciveCity netReciveCity;			// 도시
	NetReciveDispatch netReciveDispatch;		// 상인
	NetReciveEvent netReciveEvent;
	NetReciveFaceBook netReciveFaceBook;
	NetReciveGuild netReciveGuild;
	NetReciveHarbor netReciveHarbor;
	NetReciveHero netReciveHero;
	NetReciveItem netReciveItem;		// 아이템
	NetReciveJewelry netReciveJewelry;
	NetReciveMail netReciveMail;		// 우편
	NetReciveMarket netReciveMarket;	// 암시장
	NetReciveOccupation netReciveOccupation;
	NetRecivePlayer netRecivePlayer;
	NetRecivePromotion netRecivePromotion;
	/// <summary>
	/// Public, unlike most receivers, so outside code can reach quest handling directly;
	/// PLAYER_INFO also reaches it through GetInstance().
	/// </summary>
	public NetReciveQuest netReciveQuest;
	NetReciveResearch netReciveResearch;	
	NetReciveResourceProduct netReciveResourceProduct;
	NetReciveSingleBattle netReciveSingleBattle;
	NetReciveSummerEvent netReciveSummerEvent;
	NetReciveTax netReciveTax;
	NetReciveTrade netReciveTrade;
	NewReceiveWaittingTime netReciveWaittingTime;
	NetReciveWorkShop netReciveWorkShop;
	/// <summary>
	/// Name of the command being dispatched; it is a field so the finally block in
	/// OnExtensionResponse can read it.
	/// </summary>
	private string cmd;


	/// <summary>
	/// Public like netReciveQuest and constructed last in the constructor; CHATMSG is its only use
	/// in this class.
	/// </summary>
	public NetReciveChatting netReciveChatting;
}
