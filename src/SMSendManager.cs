/*
 * Gives the client one entry point for sending server requests. A lazily created singleton holds
 * one sender object per game feature and exposes wrapper methods named Request... (a few spelled
 * Reqeust...). Apart from login and entity refresh, each wrapper makes a single call to the
 * matching Cs... method on one sender, passing its arguments through unchanged. Callers get the
 * instance from GetInstance and then call wrappers; the only state this class keeps is the sender
 * references. RequestPlayerLogin first writes the resolved channel index into the UserDataManager
 * singleton and then sends, while RequestEntityRefresh skips the senders and builds its own
 * SFSObject packet for NetWorkManager.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// The constructor is private, so GetInstance is the only way to get an object, and every wrapper
/// relies on the sender fields that constructor fills.
/// </summary>
public class SMSendManager
{
	
	/// <summary>
	/// Null until the first GetInstance call, then holds the one instance; nothing in this class
	/// sets it back to null.
	/// </summary>
	private static SMSendManager mInstance;
	/// <summary>
	/// Public sender fields can also be called directly by other code, skipping these wrappers;
	/// each is assigned once in the constructor and not replaced here.
	/// </summary>
	public NetSendArea SendArea;
	public NetSendBar SendBar;
	public NetSendBattleReplay SendBattleReplay;
	public NetSendBattleFormation SendBattleFormation;
	public NetSendBuilding SendBuilding;
	public NetSendColony SendColony;
	/// <summary>
	/// Holds a NetSendConfederaionBattle; the combined-battle count, lobby and room wrappers
	/// further down all go through this one object.
	/// </summary>
	public NetSendConfederaionBattle SendCBattle;
	public NetSendConscription SendConsription;
	/// <summary>
	/// Declared without an access modifier, so it is private: colosseum requests can only be sent
	/// through the RequestColosseum... wrappers in the region near the end.
	/// </summary>
	NetSendColosseum SendColosseum;
	public NetSendCity SendCity;
	public NetSendDispatch SendDispatch;
	public NetSendEvent SendEvent;
	public NetSendFaceBook SendFaceBook;
	public NetSendGuild SendGuild;
	public NetSendHarbor SendHarbor;
	public NetSendHero SendHero;
	public NetSendItem SendItem;
	public NetSendJewelry SendJewelry;
	public NetSendMarket SendMarket;
	public NetSendMail SendMail;
	public NetSendOccupation SendOccupation;
	public NetSendPlayer SendPlayer;
	public NetSendPromotion SendPromotion;
	public NetSendQuest SendQuest;
	public NetSendResearch SendResearch;
	public NetSendResourceProduct SendResourceProduct;
	public NetSendSingleBattle SendSingleBattle;
	/// <summary>
	/// Also private for the same reason; summer event requests are reachable only through the
	/// RequestSEvent... wrappers.
	/// </summary>
	NetSendSummerEvent SendSummerEvent;
	public NetSendTax SendTax;
	public NetSendTrade SendTrade;
	public NetSendWaittingTime SendWaittingTime;
	public NetSendWorkShop SendWorkShop;
	public NetSendChatting SendChatting;
	
	/// <summary>
	/// Creates all the senders up front, so no wrapper needs a null check. If any sender
	/// constructor threw, the exception would leave GetInstance, and mInstance would stay null
	/// because the assignment runs only after construction completes.
	/// </summary>
	private SMSendManager()
	{
		// Construction order differs slightly from declaration order (SendCity before SendColony);
		// nothing in this class depends on that order.
		SendArea = new NetSendArea();
		SendBar = new NetSendBar();
		SendBattleReplay = new NetSendBattleReplay();
		SendBattleFormation = new NetSendBattleFormation();
		SendBuilding = new NetSendBuilding();
		SendCity = new NetSendCity();
		SendColony = new NetSendColony();
		SendCBattle = new NetSendConfederaionBattle();
		SendConsription = new NetSendConscription();
		SendColosseum = new NetSendColosseum();
		SendDispatch = new NetSendDispatch();
		SendEvent = new NetSendEvent();
		SendFaceBook = new NetSendFaceBook();
		SendGuild = new NetSendGuild();
		SendHarbor = new NetSendHarbor();
		SendHero = new NetSendHero();
		SendItem = new NetSendItem();
		SendJewelry = new NetSendJewelry();
		SendMarket = new NetSendMarket();
		SendMail = new NetSendMail();
		SendOccupation = new NetSendOccupation();
		SendPlayer = new NetSendPlayer ();
		SendPromotion = new NetSendPromotion();
		SendQuest = new NetSendQuest();
		SendResearch = new NetSendResearch();
		SendResourceProduct = new NetSendResourceProduct();
		SendSingleBattle = new NetSendSingleBattle();
		SendSummerEvent = new NetSendSummerEvent();
		SendTax = new NetSendTax();
		SendTrade = new NetSendTrade();
		SendWaittingTime = new NetSendWaittingTime();
		SendWorkShop = new NetSendWorkShop();
		SendChatting = new NetSendChatting();
	}
	
	/// <summary>
	/// The first call constructs the manager and all its senders; every later call returns that
	/// same object without creating anything.
	/// </summary>
	public static SMSendManager GetInstance()
	{
		if ( mInstance == null )
		{
			mInstance = new SMSendManager();
		}
		return mInstance;
	}

	/// <summary>
	/// Resolves which channel the player is logging in to, records it, and only then sends the
	/// login request.
	/// </summary>
	public void RequestPlayerLogin()
	{
		// With merge mode on, the channel is looked up by Config.MergeSourceChannel and
		// SelectChannel is ignored. For example, a player who selected one channel is still logged
		// in under the merge source channel whenever IsMergeChannel is true.
		if(Config.IsMergeChannel == true) {
			UserDataManager.GetInstance().UserChannelIdx = UserDataManager.GetInstance().GetUserChannel(Config.MergeSourceChannel).Idx;
		} else {
			UserDataManager.GetInstance().UserChannelIdx = UserDataManager.GetInstance().GetUserChannel(UserDataManager.GetInstance().SelectChannel).Idx;
		}
		// Reads UserChannelIdx back right after it was written, so the login carries the index
		// just resolved; the value also stays in UserDataManager for other code to read
		// afterwards.
		SendPlayer.CsPlayerLogin(UserDataManager.GetInstance().UserChannelIdx, UserDataManager.GetInstance().SKey);
	}

	/// <summary>
	/// The waiting-time type arrives as an int table id and is forwarded unchanged.
	/// </summary>
	public void RequestAddWaittingTimeSlot(int ewaittingtimetypeid)
	{
		SendPlayer.CsAddWaittingTimeSlot(ewaittingtimetypeid);
	}

	/// <summary>
	/// The nickname string is passed on exactly as given; this wrapper does no trimming, length or
	/// null check.
	/// </summary>
	public void RequestChangePlayerNickName(string nickname)
	{
		SendPlayer.CsChangeNickName(nickname);
	}

	/// <summary>
	/// Like the nickname change, the message string goes to the sender without any check here.
	/// </summary>
	public void RequestChangePlayerMessage(string msg)
	{
		SendPlayer.CsChangeMessage(msg);
	}

	//유저 정지
	public void RequestPlayerSuspension(int typeid)
	{
		// The typeid is forwarded as is; this wrapper does not check its range.
		SendPlayer.CsSuspension(typeid);
	}

	public void RequestPlayerTutorialIndex(int index)
	{
		SendPlayer.CsTutorialIndex(index);
	}
	
	/// <summary>
	/// count is forwarded unchanged; no check for zero or negative values happens here.
	/// </summary>
	public void RequestBuyTreasureBox(int count)
	{
		SendPlayer.CsBuyTreasureBox(count);
	}

	public void RequestOpenTreasureBox()
	{
		SendPlayer.CsOpenTreasureBox();
	}

	public void ReqeustSavePushOption(int Option)
	{
		SendPlayer.CsSavePushOption(Option);
	}
	
	public void RequestBuyMilitaryCommand()
	{
		SendPlayer.CsBuyMilitaryCommand();
	}
	
	public void RequestServerTime()
	{
		SendPlayer.CsServerTime();
	}

	/// <summary>
	/// All three ints go to CsPlayerRanking in the same order: ranking type, country type, then
	/// page.
	/// </summary>
	public void ReqeustRanking(int rankingtypeid, int ecountrytypeid, int page)
	{
		SendPlayer.CsPlayerRanking(rankingtypeid, ecountrytypeid, page);
	}

	/// <summary>
	/// Owner ids are passed as doubles throughout this class, while table ids (names starting with
	/// e) are ints; callers must keep to that split.
	/// </summary>
	public void ReqeustRankingPlayerInfo(double ownerplayerid)
	{
		SendPlayer.CsRankingPlayerInfo(ownerplayerid);
	}

	/// <summary>
	/// Sends a ranking type together with a nickname string to CsRankingPlayerResearch.
	/// </summary>
	public void ReqeustRankingPlayerResearch(int rakingtypeid, string nickname)
	{
		SendPlayer.CsRankingPlayerResearch(rakingtypeid, nickname);
	}

	public void ReqeustRouletteInfo()
	{
		SendPlayer.CsRouletteInfo();
	}

	public void ReqeustRouletteStart()
	{
		SendPlayer.CsRouletteStart();
	}

	/// <summary>
	/// The offering count is forwarded unchanged, in the same way as RequestBuyHighOffering below.
	/// </summary>
	public void ReqeustBuyOffering(int count)
	{
		SendPlayer.CsBuyOffering(count);
	}

	public void ReqeustHighRouletteInfo()
	{
		SendPlayer.CsHighRouletteInfo();
	}

	public void ReqeustHighRouletteStart()
	{
		SendPlayer.CsHighRouletteStart();
	}

	public void ReqeustBuyHighOffering(int count)
	{
		SendPlayer.CsBuyHighOffering(count);
	}

	public void RequestIncreaseInventorySlot()
	{
		SendPlayer.CsIncreaseInventorySlot();
	}

	public void RequestReceiveCoupon(string num)
	{
		// The coupon number is a string and reaches the sender untouched.
		SendPlayer.CsReceiveCoupon(num);
	}

	//구글리뷰
	public void RequestGoogleReview()
	{
		SendPlayer.CsGoogleReview();
	}

	//장군회의 순위 요청
	public void RequestFameRanking(int typeid)
	{
		SendPlayer.CsFameRanking(typeid);
	}

	//장군회의 보상 요청
	public void RequestFameRankingRequital()
	{
		SendPlayer.CsFameRankingRequital();
	}
	
	//전설의 항아리 최신 정보 요청
	public void RequestReloadPoint()
	{
		SendPlayer.CsReloadPoint();
	}
	
	//전설의 항아리 정보요청
	public void RequestJarInfo()
	{
		SendPlayer.CsJarInfo();
	}
	
	//전설의 항아리 획득
	public void RequestJarOpen(int idx, bool iscash)
	{
		// iscash is a bool here, but RequestItemUpgrade takes its iscash as an int, so callers
		// must pass the type each wrapper declares.
		SendPlayer.CsJarOpen(idx, iscash);
	}
	
	//전설의 항아리 초기화 - 보상 상품정렬
	public void RequestInitJarTable()
	{
		SendPlayer.CsInitJarTable();
	}

	public void RequestTransMigrate(double ownerplayerid)
	{
		// Takes an owner player id as a double, like the other player-targeted requests.
		SendPlayer.CsTransMigrate(ownerplayerid);
	}

	public void RequestBuildingUpgrade(int ebuildingid, double ownerwaittingtimeid)
	{
		// Sends the building table id together with the owner id of the waiting-time entry it
		// uses.
		SendBuilding.CsBuildingUpgrade(ebuildingid, ownerwaittingtimeid);
	}

	public void RequestWaittingTimeInit(double ownerwaittingtimeid)
	{
		// Takes only the owner waiting-time id; the kind of timer comes from that id, not from a
		// type argument.
		SendWaittingTime.CsWaittingTimeInit(ownerwaittingtimeid);
	}

	public void RequestTaxInfo()
	{
		SendTax.CsTaxInfo();
	}

	public void RequestTaxReceive()
	{
		SendTax.CsTaxReceive();
	}

	public void RequestForcedTaxReceive()
	{
		SendTax.CsForcedTaxReceive();
	}

	public void RequestChoiceTaxEvent(int choicenumber)
	{
		// The chosen option number is forwarded to CsChoiceEvent with no range check here.
		SendTax.CsChoiceEvent(choicenumber);
	}

	public void RequestHeroList(int isrecruit, int offset, int limitcount)
	{
		// isrecruit is an int flag, not a bool; offset and limitcount page through the list in
		// that order.
		SendHero.CsHeroList(isrecruit, offset, limitcount);
	}

	public void RequestTrainingStart(double ownerheroid, int etrainingtimeid)
	{
		// Combines an owner hero id (double) with a training time table id (int).
		SendHero.CsTrainingStart(ownerheroid, etrainingtimeid);
	}

	public void RequestTrainingEnd(double ownerheroid)
	{
		SendHero.CsTrainingEnd(ownerheroid);
	}

	public void RequestChangeTrainingType(double ownerheroid, int etrainingtypeid)
	{
		// Like RequestTrainingStart, this pairs a hero with a table id, here a training type.
		SendHero.CsChangeTrainingType(ownerheroid, etrainingtypeid);
	}

	public void RequestExploitAddExp(double ownerheroid)
	{
		SendHero.CsExploitAddExp(ownerheroid);
	}

	public void RequestPointAddExp(double ownerheroid, int point)
	{
		// Adds the given number of points as experience to the hero; the point count is forwarded
		// unchanged.
		SendHero.CsPointAddExp(ownerheroid, point);
	}
	
	public void RequestHeroRecruit(double ownerheroid)
	{
		SendHero.CsHeroRecruit(ownerheroid);
	}
	
	public void RequestHeroFire(double ownerheroid)
	{
		SendHero.CsHeroFire(ownerheroid);
	}
	
	public void RequestHeroRebirth(double ownerheroid)
	{
		SendHero.CsHeroRebirth(ownerheroid);
	}
	
	public void RequestHeroStateCheck(double ownerheroid)
	{
		// The wrapper is named RequestHeroStateCheck but forwards to CsHeroCheck.
		SendHero.CsHeroCheck(ownerheroid);
	}

	public void RequestResearchInfo()
	{
		SendResearch.CsResearchInfo();
	}

	public void RequestResearchUpgrade(int eresearchid)
	{
		SendResearch.CsResearchUpgrade(eresearchid);
	}

	public void RequestBattleFormationArrange(double ownerbattleformationid, double ownerheroid, int positionindex)
	{
		// Argument order is formation id, hero id, then the slot position index; swapping the two
		// doubles would still compile.
		SendBattleFormation.CsBattleFormationArrange(ownerbattleformationid, ownerheroid, positionindex);
	}

	public void RequestBattleFormationSelect(double ownerbattleformationid)
	{
		SendBattleFormation.CsBattleFormationSelect(ownerbattleformationid);
	}

	public void RequestBattleFormationInfo()
	{
		SendBattleFormation.CsBattleFormationInfo();
	}

	public void RequestHeroResetStat(double ownerheroid, int eheroresetstatid)
	{
		// The reset kind is chosen by an int table id passed alongside the hero id.
		SendHero.CsResetStat(ownerheroid, eheroresetstatid);
	}

	public void RequestHeroChangeStat(double ownerheroid)
	{
		SendHero.CsChangeStat(ownerheroid);
	}

	public void RequestAwakeningList()
	{
		SendHero.CsAwakeningList();
	}

	public void RequestAwakeningCount(double ownerheroid, int acount, int bcount, int ccount)
	{
		// The three counts go through in a, b, c order after the hero id.
		SendHero.CsAwakeningCount(ownerheroid, acount, bcount, ccount);
	}

	public void RequestAwakeningHero(double ownerheroid)
	{
		SendHero.CsAwakeningHero(ownerheroid);
	}

	public void RequestFirstHero(int tutoidx)
	{
		// The tutorial index is passed to CsFirstHero unchanged.
		SendHero.CsFirstHero(tutoidx);
	}

	public void RequestItemPartsList(int offset, int limitcount, int epartstypeid)
	{
		// The parts type comes last, after the paging pair offset and limitcount.
		SendItem.CsItemPartsList(offset, limitcount, epartstypeid);
	}
	
	public void RequestEquipItemList(int offset, int limitcount)
	{
		// Pages by offset and limitcount only, with no type filter.
		SendItem.CsEquipItemList(offset, limitcount);
	}
	
	public void RequestItemAllDismount(double ownerheroid)
	{
		SendItem.CsItemAllDismount(ownerheroid);
	}

	public void RequestItemEquip(double ownerheroid, double owneritemid)
	{
		SendItem.CsItemEquip(ownerheroid, owneritemid);
	}

	public void RequestItemDismount(double owneritemid)
	{
		SendItem.CsItemDismount(owneritemid);
	}

	public void RequestItemSell(double owneritemid, int count)
	{
		// Sells count units of one owned item; no check on count happens here.
		SendItem.CsItemSell(owneritemid, count);
	}

	public void RequestItemBuy(int eitemid, int shoptypeid)
	{
		// The second int selects the shop type the item is bought from.
		SendItem.CsItemBuy(eitemid, shoptypeid);
	}

	public void RequestItemUpgrade(double owneritemid, int iscash)
	{
		// iscash is an int flag in this call, unlike the bool flags in the jar and downgrade
		// wrappers.
		SendItem.CsItemUpgrade(owneritemid, iscash);
	}

	public void RequestItemDowngrade(double owneritemid, bool isinitlevel)
	{
		// isinitlevel is passed as a bool to CsItemDowngrade.
		SendItem.CsItemDowngrade(owneritemid, isinitlevel);
	}

	public void RequestItemList(int eitemtypeid, bool loadhero)
	{
		// loadhero is a bool that goes through to CsItemList alongside the item type id.
		SendItem.CsItemList(eitemtypeid, loadhero);
	}

	public void RequestItemRegister(double owneritemid)
	{
		SendItem.CsItemRegister(owneritemid);
	}
	
	public void RequestItemOpen(double owneritemid)
	{
		SendItem.CsItemOpen(owneritemid);
	}
	
	public void RequestCashItemList(int eitemtypeid)
	{
		SendItem.CsCashItemList(eitemtypeid);
	}
	
	public void RequestReinforcememtInfo(bool loaditem, bool loadhero)
	{
		// Both bool flags go through in the same order: loaditem, then loadhero.
		SendItem.CsReinforcememtInfo(loaditem, loadhero);
	}
	
	public void RequestItemResetAddAbility(double owneritemid)
	{
		SendItem.CsItemResetAddAbility(owneritemid);
	}
	
	public void RequestChangeAllItem(double srcheroid, double targetheroid)
	{
		// Order matters: the first hero id is the source and the second is the target.
		SendItem.CsChangeAllItem(srcheroid, targetheroid);
	}

	public void RequestBattleAreaInfo(int ebattlecityid)
	{
		SendSingleBattle.CsBattleAreaInfo(ebattlecityid);
	}

	public void RequestSingleBattleStart(int ebattlearmyid, bool forceattack)
	{
		// forceattack is forwarded as a bool alongside the army id.
		SendSingleBattle.CsBattleStart(ebattlearmyid, forceattack);
	}

	public void RequestSingleBattleCount(int ebattlearmyid)
	{
		SendSingleBattle.CsBattleCount(ebattlearmyid);
	}

	public void RequestCBattleCount(int ebattlecityid)
	{
		// Battle counts for the combined battle are keyed by city id, while
		// RequestSingleBattleCount above is keyed by army id.
		SendCBattle.CsCBattleCount(ebattlecityid);
	}

	////////////////////////// 전투(연합) - 방관련 //////////////////////////

	//방 리스트
	public void RequestCBattleJoinLobby()
	{
		SendCBattle.CsJoinLobby();
	}

	//방 리스트 나가기
	public void RequestCBattleExitLobby()
	{
		SendCBattle.CsExitLobby();
	}

	//방만들기
	public void RequestCBattleMakeGameRoom(int ebattlecityid, int limitlevel, int croomoptionid, bool autostart)
	{
		// Four room settings are forwarded in order: city, level limit, room option id, and
		// whether the room starts automatically.
		SendCBattle.CsMakeGameRoom(ebattlecityid, limitlevel, croomoptionid, autostart);
	}

	//방 접속하기
	public void RequestCBattleJoinGameRoom(double croomid)
	{
		// Joining and leaving both identify the room by its double id; breaking up a room takes no
		// id.
		SendCBattle.CsJoinGameRoom(croomid);
	}

	//방 나가기
	public void RequestCBattleLeaveGameRoom(double croomid)
	{
		SendCBattle.CsLeaveGameRoom(croomid);
	}

	//방파괴
	public void RequestCBattleBreakUpGameRoom()
	{
		SendCBattle.CsBreakUpGameRoom();
	}

	//방장이 유저 강퇴
	public void RequestCBattleKickUser(double ownerplayerid)
	{
		// Names the kicked player by owner player id.
		SendCBattle.CsKickUser(ownerplayerid);
	}

	//게임시작
	public void RequestCBattleGameStart()
	{
		SendCBattle.CsGameStart();
	}

	////////////////////////// 전투(프로모션) 결제배틀 //////////////////////////

	//프로모션 정보
	public void RequestPromotionInfo()
	{
		SendPromotion.CsPromotionInfo();
	}

	//보상받기
	public void RequestReceivePay()
	{
		SendPromotion.CsReceivePay();
	}
	//기부하기
	public void RequestDonation()
	{
		SendPromotion.CsDonation();
	}

	//시장정보
	public void RequestMarketInfo()
	{
		SendMarket.CsMarketInfo();
	}

	//단순 구매
	public void RequestMarketBuy(int food)
	{
		// The single int parameter is named food and is forwarded as the amount.
		SendMarket.CsMarketBuy(food);
	}

	//단순 판매
	public void RequestMarketSell(int food)
	{
		SendMarket.CsMarketSell(food);
	}

	//밀거래
	public void RequestMarketBlack(int food, int typeid)
	{
		// The black-market call adds a type id after the food amount.
		SendMarket.CsMarketBlack(food, typeid);
	}

	//파발마 정보
	public void RequestDispatchInfo()
	{
		SendDispatch.CsDispatchInfo();
	}
	
	//파발마 시작
	public void RequestDispatchStart(int edispatchdealerid)
	{
		SendDispatch.CsDispatchStart(edispatchdealerid);
	}
	
	//파발마 모두 돌아오게 하기.
	public void RequestDispatchInInt()
	{
		// The wrapper name reads DispatchInInt, but the sender call is CsDispatchInit.
		SendDispatch.CsDispatchInit();
	}

	//파발마 장비 팔기
	public void RequestDispatchSell(double owneritemid)
	{
		SendDispatch.CsDispatchItemSell(owneritemid);
	}

	//파발마 이동
	public void RequestDispatchMoveDealer(int edealertypeid)
	{
		// The dealer type id is passed to CsDispatchMoveDealer unchanged.
		SendDispatch.CsDispatchMoveDealer(edealertypeid);
	}

	//목장 리스트
	public void RequestFarmList(int cityindex, int pageindex)
	{
		// Paging takes the city index first and the page index second; RequestMineList uses the
		// same order.
		SendResourceProduct.CsFarmList(cityindex, pageindex);
	}

	//목장 점령
	public void RequestFarmOccupation(double ownerfarmid)
	{
		SendResourceProduct.CsFarmOccupation(ownerfarmid);
	}

	//목장 포기
	public void RequestFarmGiveUp(double ownerfarmid)
	{
		SendResourceProduct.CsFarmGiveUp(ownerfarmid);
	}

	//목장 그냥 조회
	public void RequestFarmCheck(double ownerfarmid)
	{
		SendResourceProduct.CsFarmCheck(ownerfarmid);
	}
	public void RequestFarmInfo(double ownerfarmid)
	{
		// A separate sender call from CsFarmCheck above, taking the same farm id argument.
		SendResourceProduct.CsFarmInfo(ownerfarmid);
	}
	//광산 리스트
	public void RequestMineList(int cityindex, int pageindex)
	{
		SendResourceProduct.CsMineList(cityindex, pageindex);
	}
	
	//광산 점령
	public void RequestMineOccupation(double ownermineid)
	{
		SendResourceProduct.CsMineOccupation(ownermineid);
	}
	
	//광산 포기
	public void RequestMineGiveUp(double ownermineid)
	{
		SendResourceProduct.CsMineGiveUp(ownermineid);
	}
	//광산 조회
	public void RequestMineCheck(double ownermineid)
	{
		SendResourceProduct.CsMineCheck(ownermineid);
	}
	public void RequestMineInfo(double ownermineid)
	{
		// Mirrors RequestFarmInfo for mines and goes to CsMineInfo, not CsMineCheck.
		SendResourceProduct.CsMineInfo(ownermineid);
	}

	//거래정보
	public void RequestTradeInfo()
	{
		SendTrade.CsTradeInfo();
	}

	//거래 요청하기
	public void RequestTradeSend(double ownerplayerid)
	{
		// Names the trade partner by owner player id; accept and refuse below use a trade dealer
		// id instead.
		SendTrade.CsTradeSend(ownerplayerid);
	}

	//거래 요청 취소하기
	public void RequestTradeSendCancel()
	{
		SendTrade.CsTradeSendCancel();
	}

	//거래 요청받기 수락
	public void RequestTradeReceiveAccept(double ownertradedealerid)
	{
		SendTrade.CsTradeReceiveAccept(ownertradedealerid);
	}

	//거래 요청받기 거절
	public void RequestTradeReceiveRefuse(double ownertradedealerid)
	{
		SendTrade.CsTradeReceiveRefuse(ownertradedealerid);
	}
	
	//거래 강제 진행
	public void RequestTradeForceTrade()
	{
		SendTrade.CsTradeForceTrade();
	}

	//지역 리스트
	public void RequestAreaList(int ecityid, int pageindex)
	{
		// The wrapper is named AreaList but calls CsAreaInfo, with the city id and page index in
		// that order.
		SendArea.CsAreaInfo(ecityid, pageindex);
	}

	//지역 공격
	public void RequestAreaAttack(double ownerplayerid)
	{
		SendArea.CsAreaAttack(ownerplayerid);
	}
	//지역 점령
	public void RequestAreaOccupation(double ownerplayerid){
		SendArea.CsAreaOccupation(ownerplayerid);
	}

	public void RequestAreaPlayerInfo( double ownerplayerid ){
		// Takes the same owner player id as the attack and occupation requests above.
		SendArea.CsAreaPlayerInfo( ownerplayerid );
	}

	//속국정보
	public void RequestOccupationInfo()
	{
		SendOccupation.CsOccupationInfo();
	}

	//속국 해방
	public void RequestOccupationLiberation(double ownerplayerid)
	{
		 // Names the vassal to release by owner player id.
		 SendOccupation.CsOccupationLiberation(ownerplayerid);
	}

	//보호국 선택
	public void RequestSelectProtectPlayer(double ownerplayerid)
	{
		SendOccupation.CsSelectProtectPlayer(ownerplayerid);
	}
	
	//보호국 포기
	public void RequestReleaseProtectPlayer()
	{
		SendOccupation.CsReleaseProtectPlayer();
	}
	
	//도시 리스트
	public void ReqeustCityList(int pageindex)
	{
		SendCity.CsCityList(pageindex);
	}
	
	//도시 이주
	public void ReqeustCityMigration(int ecityid)
	{
		 SendCity.CsCityMigration(ecityid);
		
	}	

	//도시 이주 시간 초기화
	public void ReqeustInitMigrationTime()
	{
		 SendCity.CsInitMigrationTime();
	}	

	//도시 투자하기
	public void ReqeustCityInventment(int count, int city_id)
	{
		// count comes before city_id, so the argument order is the reverse of most id-first calls
		// in this class.
		SendCity.CsCityInvenstment(count,city_id);
	}

	//도시 이주 - 국가별 점령 선택화면
	public void RequestSelectCountryTypeID(int ecountrytypeid)
	{
		// The country type id is forwarded as an int.
		SendCity.CsSelectCountryTypeID(ecountrytypeid);
	}


	//길드 리스트
	public void RequestGuildList(int pageindex)
	{
		SendGuild.CsGuildList(pageindex);
	}

	//길드 생성
	public void RequestGuildCreate(string name, string message, int eguildmarkid)
	{
		// Name, message and mark table id are forwarded in that order, with no string checks here.
		SendGuild.CsGuildCreate(name, message, eguildmarkid);
	}

	//길드 조회
	public void RequestGuildSearch(string name)
	{
		SendGuild.CsGuildSearch(name);
	}

	//길드 가입 요청
	public void RequestGuildRequest(double ownerguildid)
	{
		SendGuild.CsGuildRequest(ownerguildid);
	}

	//길드 탈퇴
	public void RequestGuildSecession()
	{
		SendGuild.CsGuildSecession();
	}

	//길드장 양보
	public void RequestGuildMasterTransmission(double ownerguildmemberid)
	{
		// Transfer and kick use a guild member id, not a player id.
		SendGuild.CsGuildMasterTransmission(ownerguildmemberid);
	}

	//길드 맴버 리스트
	public void RequestGuildMemeberList(int pageindex)
	{
		SendGuild.CsGuildMemeberList(pageindex);
	}

	//길드 멤버 강제탈퇴
	public void RequestKickGuildMember(double ownerguildmemberid)
	{
		SendGuild.CsKickGuildMember(ownerguildmemberid);
	}

	//길드 멤버 메세지 변경
	public void RequestGuildMemeberMessage(string message)
	{
		SendGuild.CsGuildMemeberMessage(message);
	}

	//길드 멤버 직분 업그레이드
	public void RequestGuildMemberTitleUpgrade()
	{
		SendGuild.CsGuildMemberTitleUpgrade();
	}
	
	//길드 문장 업그레이드
	public void RequestGuildMarkUpgrade()
	{
		SendGuild.CsGuildMarkUpgrade();
	}

	//길드 상태
	public void RequestGuildState()
	{
		SendGuild.CsGuildState();
	}

	//길드 공지사항
	public void RequestGuildNoticeChange(string message)
	{
		SendGuild.CsGuildNoticeChange(message);
	}

	//길드 지원자 리스트
	public void RequestGuildRequestList(int pageindex)
	{
		SendGuild.CsGuildRequestList(pageindex);
	}

	//길드 지원 취소
	public void RequestGuildReqeustCancel()
	{
		SendGuild.CsGuildReqeustCancel();
	}

	//길드 지원 허가
	public void RequestGuildReqeustAccept(double ownerguildrequestid)
	{
		// Accept and refuse identify the application by its owner guild request id.
		SendGuild.CsGuildReqeustAccept(ownerguildrequestid);
	}
	
	//길드 지원 거부
	public void RequestGuildReqeustRefuse(double ownerguildrequestid)
	{
		SendGuild.CsGuildReqeustRefuse(ownerguildrequestid);
	}

	//길드 연구(트리)리스트
	public void RequestGuildResearchList()
	{
		SendGuild.CsGuildResearchList();
	}

	//길드 연구(트리) 기부
	public void RequestGuildResearchDonation(int researchid, int coin)
	{
		// The research id is followed by the coin amount to donate.
		SendGuild.CsGuildResearchDonation(researchid, coin);
	}

	public void RequestGuildResearchSelect(int researchid)
	{
		// Sends only the research id, with no coin amount, to CsGuildResearchSelect.
		SendGuild.CsGuildResearchSelect(researchid);
	}

	//길드 공지
	public void RequestGetGuildNotice()
	{
		// The no-argument overload fetches the notice; the string overload below posts new
		// content.
		SendGuild.CsGetGuildNotice();
	}

	public void RequestGetGuildNotice(string contents)
	{
		// Despite sharing the Get name, this overload sends CsNewGuildNotice. Overload resolution
		// picks it whenever a string argument is supplied.
		SendGuild.CsNewGuildNotice(contents);
	}

	//길드 건의사항 리스트
	public void RequestOpinionList(int offset, int limitcount)
	{
		// Pages opinions by offset and limitcount, unlike the page-index lists elsewhere in the
		// guild section.
		SendGuild.CsOpinionList(offset, limitcount);
	}
	
	//길드 건의사항 등록
	public void RequestNewGuildOpinion(string title, string contents, int page)
	{
		// The page argument follows title and contents.
		SendGuild.CsNewGuildOpinion(title, contents, page);
	}
	
	//길드 건의사항 삭제
	public void RequestDeleteGuildOpinion(double ownerid, int page)
	{
		// Forwards to the sender method spelled CsDeleteGuildOpiniondouble, passing the owner id
		// and page.
		SendGuild.CsDeleteGuildOpiniondouble(ownerid, page);
	}

	//국가침공자본 정보
	public void RequestColonyInfo()
	{
		SendColony.CsColonyInfo();
	}

	//국가침공자본 조회
	public void RequestColonyList(int ecolonycityid, int pageindex)
	{
		// The colony city id comes before the page index.
		SendColony.CsColonyList(ecolonycityid, pageindex);
	}


	//조사대 출발
	public void RequestMoveColonyCity(int ecolonycityid)
	{
		SendColony.CsMoveColonyCity(ecolonycityid);
	}


	//국가침공자본 약탈
	public void RequestPlunderColonyCity(int ecolonycityid, int eplundertypeid)
	{
		// The plunder type is chosen by a second table id.
		SendColony.CsPlunderColonyCity(ecolonycityid, eplundertypeid);
	}
	
	//국가침공자본 조사
	public void RequestScanColonyCity(int ecolonycityid)
	{
		SendColony.CsScanColonyCity(ecolonycityid);
	}

	//국가침공자본 공격
	public void RequestColonyAttack(double ownerplayercolonyid, int ecolonycityid, int pageIdx)
	{
		// Passes the target colony entry, its city and the page index in that order.
		SendColony.CsColonyAttack(ownerplayercolonyid, ecolonycityid, pageIdx);
	}
	//국가침공자본 폭발물 공격
	public void RequestColonyExplosiveAttack(double ownerplayercolonyid, int eexplosiceid, int colonyPage)
	{
		// The explosive type parameter is spelled eexplosiceid and is forwarded unchanged with the
		// page.
		SendColony.CsColonyExplosiveAttack(ownerplayercolonyid,eexplosiceid, colonyPage);
	}
	

	//국가침공자본 상점 아이템 구매
	public void RequestBuyColonyItem(int ecolonyitemid)
	{
		SendColony.CsBuyColonyItem(ecolonyitemid);
	}

	public void RequestInitMoveWaitTime()
	{
		// Goes through SendColony even though its comment-free name mentions only move wait time.
		SendColony.CsInitMoveWaitTime();
	}

	//최고전과 정보요청
	public void RequestColonyRanking(int ecountrytypeid)
	{
		SendColony.CsColonyRanking(ecountrytypeid);
	}

	//최고전과 보상 요청
	public void RequestReceiveRankingRequital()
	{
		SendColony.CsReceiveRankingRequital();
	}
	
	//최고전과 메달상점 리스트 요청
	public void RequestMadalShopItemList(int pageindex)
	{
		SendColony.CsMadalShopItemList(pageindex);
	}

	//최고전과 메달상점 아이템 구매
	public void RequestBuyMadalShopItem(int emedalshopitemid)
	{
		// The medal shop item is named by its table id; the spelling Madal matches the sender
		// method.
		SendColony.CsBuyMadalShopItem(emedalshopitemid);
	}

	public void RequestColonyExit()
	{
		SendColony.CsColonyExit();
	}

	//일반 징집 구매하기 
	public void RequestConriptionSoldier(int count)
	{
		// The wrapper name reads ConriptionSoldier, while the sender method is CsConsriptionBuy;
		// count is forwarded unchanged.
		SendConsription.CsConsriptionBuy(count);
	}

	public void RequestConsriptionFree()
	{
		// Takes no count, unlike the paid conscription above.
		SendConsription.CsConsriptionFree();
	}

	////////////////////////// 전투 리플레이 //////////////////////////
	//리플레이 리스트
	public void RequestReplayList(int ebattlearmyid)
	{
		SendBattleReplay.CsBattleReplayList(ebattlearmyid);
	}

	//리플레이 대전내용요흥
	public void RequestReplayInfo(double ownerbattlereplayid, int ebattlearmyid)
	{
		// Needs both the replay id and the army id; the list request above takes only the army id.
		SendBattleReplay.CsBattleReplayInfo(ownerbattlereplayid, ebattlearmyid);
	}

	////////////////////////// 퀘스트 //////////////////////////
	//퀘스트 리스트
	public void RequestQuestInfo()
	{
		SendQuest.CsQuestInfo();
	}

	//퀘스트 보상요청
	public void RequestQuestRequital(int equestid)
	{
		SendQuest.CsQuestReceiveRequital(equestid);
	}


	//일일 퀘스트 리스트
	public void RequestDailyQuestInfo()
	{
		SendQuest.CsDailyQuestInfo();
	}

	//일일 퀘스트 보상
	public void RequestDailyQuestRequital(int equestid)
	{
		SendQuest.CsDailyQuestRequital(equestid);
	}

	//원로원 퀘스트 정보
	public void RequestSenateQuestInfo()
	{
		SendQuest.CsSenateQuestInfo();
	}

	//원로원 퀘스트 수락
	public void RequestSenateQuestAccept(int index)
	{
		SendQuest.CsSenateQuestAccept(index);
	}

	//원로원 퀘스트 보상
	public void RequestSenateQuestRequital()
	{
		SendQuest.CsSenateQuestRequital();
	}

	//원로원 포기
	public void RequestGiveUpSenateQuest()
	{
		SendQuest.CsGiveUpSenateQuest();
	}

	//원로원 단계 초기화
	public void RequestSenateQuestReset()
	{
		SendQuest.CsSenateQuestReset();
	}
	//원로원 완료 단계 초기화
	public void RequestSenateQuestClear()
	{
		SendQuest.CsSenateQuestClear();
	}

	//메일 리스트
	public void RequestReceiveMailList(int pageindex, int typeid)
	{
		// The page index comes first and the mail type id second.
		SendMail.CsReceiveMailList(pageindex, typeid);
	}

	//보낸편지 리스트
	public void RequestSendMailList(int pageindex)
	{
		SendMail.CsSendMailList(pageindex);
	}

	//편지 읽기
	public void RequestMailRead(double ownermailid)
	{
		SendMail.CsMailRead(ownermailid);
	}

	//받은편지 삭제
	public void RequestDeleteReceiveMail(double mailid, int mailtypeid)
	{
		// The mail type id goes with the mail id, so the sender knows which list to delete from.
		SendMail.CsDeleteReceiveMail(mailid, mailtypeid);
	}

	//편지 보내기
	public void RequestMailSend(string nickname, string title, string contents, bool sendguildmember)
	{
		// sendguildmember is a bool forwarded with the recipient nickname, title and contents.
		SendMail.CsMailSend(nickname, title, contents, sendguildmember);
	}

	//전투리플레이(대전표)
	public void RequestMailBattleReplay(double ownermailreplayid)
	{
		SendMail.CsMailBattleReplay(ownermailreplayid);
	}
	
	//제조소 정보
	public void ReqeustWorkShopInfo()
	{
		SendWorkShop.CsWorkShopInfo();
	}
	
	//다음장인 소환 요청
	public void ReqeustWorkShopArtisan()
	{
		SendWorkShop.CsWorkShopArtisan();
	}
	
	//장인 방문 요청
	public void ReqeustVisitArtisan(int eartisanid)
	{
		SendWorkShop.CsVisitArtisan(eartisanid);
	}
	
	//방문한 장인 리셋 요청
	public void ReqeustResetVisitArtisan()
	{
		SendWorkShop.CsResetVisitArtisan();
	}
	
	//장인 고용 요청
	public void ReqeustEmployArtisan(int eartisanid)
	{
		SendWorkShop.CsEmployArtisan(eartisanid);
	}
	
	//전함 제작 정보 요청
	public void ReqeustMakeShipInfo()
	{
		SendWorkShop.CsMakeShipInfo();
	}
	
	//노동자 재탄생 요청
	public void ReqeustRebirthWorker(int idx)
	{
		// Identifies the worker by an int index.
		SendWorkShop.CsRebirthWorker(idx);
	}
	
	//제작방 리스트 요청 
	public void ReqeustMakeShipRoomList(int pageindex)
	{
		SendWorkShop.CsMakeShipRoomList(pageindex);
	}

	//제작방 생성 요청
	public void ReqeustMakeShipRoom(int eshipid, int limitlevel, int isguild, int eshipmakemodeid)
	{
		// isguild is an int flag; the make mode table id comes last.
		SendWorkShop.CsMakeShipRoom(eshipid, limitlevel, isguild, eshipmakemodeid);
	}
	
	//남은시간구하기 키요청
	public void RequestInitRemainTime()
	{
		SendWorkShop.CsInitRemainTime();
	}

	//전함제조 방 참여 요청
	public void ReqeustJoinMakeShipRoom(double roomid)
	{
		 // The room id is a double, like the combined-battle room ids.
		 SendWorkShop.CsJoinMakeShipRoom(roomid);
	}

	//취소하기
	public void ReqeustCancelMakrShipRoom()
	{
		SendWorkShop.CsCancelMakrShipRoom();
	}
	
	//제조 시작 요청
	public void ReqeustStartMakeShip()
	{
		SendWorkShop.CsStartMakeShip();
	}
	
	//제조방 나가기
	public void ReqeustLeaveMakeShipRoom()
	{
		SendWorkShop.CsLeaveMakeShipRoom();
	}

	//방장용 - 강퇴
	public void ReqeustKickMakeShipRoom(double ownerplayerid)
	{
		// Only meaningful for the room owner, as the existing note says; the wrapper itself does
		// not check ownership.
		SendWorkShop.CsKickMakeShipRoom(ownerplayerid);
	}
	
	//방장용 모드변경
	public void ReqeustChangeMakeMode(int eshipMakeModeID)
	{
		SendWorkShop.CsChangeMakeMode(eshipMakeModeID);
	}
	
	//이벤트 정보요청
	public void RequestEventInfo(int type)
	{
		// The event type int selects which event's information is requested.
		SendEvent.CsEventInfo(type);
	}

	public void RequestReceiveRequital(int type)
	{
		// Uses the same int event type as RequestEventInfo.
		SendEvent.CsReceiveRequital(type);
	}

	//////////////////////////섬머이벤트//////////////////////////
	//함대 출발
	public void RequestSEventJoin()
	{
		// Every summer event wrapper goes through the private SendSummerEvent field.
		SendSummerEvent.CsSEventJoin();
	}
	//함대 복귀
	public void RequestSEventExit()
	{
		SendSummerEvent.CsSEventExit();
	}
	//함대 이동(닻을 올려라!)
	public void RequestSEventMove(int ecityid)
	{
		SendSummerEvent.CsSEventMove(ecityid);
	}
	//약탈하기(이야~~약탈이다!)
	public void RequestSEventPlunder()
	{
		SendSummerEvent.CsSEventPlunder();
	}
	//약탈방해 요청, 원정방해 요청(잠시멈춰봐라 손좀봅시다)
	public void RequestSEventSkill(int type, int ecityid)
	{
		// type picks the kind of interference and ecityid names the target city.
		SendSummerEvent.CsSEventSkill(type, ecityid);
	}
	//부스터 버튼(기동력 증가 - 이동쿨타임 머시기)
	public void RequestSEventBuff(int type)
	{
		SendSummerEvent.CsSEventBuff(type);
	}
	//그냥 조회(스카이~~)
	public void RequestSEventScan()
	{
		SendSummerEvent.CsSEventScan();
	}

	public void RequestSEventBuySkill(int typeid)
	{
		// Buying a skill takes a type id; RequestSEventSkill above uses the skill.
		SendSummerEvent.CsSEventBuySkill(typeid);
	}
	
	//항구 점령 정보
	public void RequestHarborInfo(int eharborid)
	{
		// Conquest and start take a harbor id, while transport, give up, join and exit take none.
		SendHarbor.CsHarborInfo(eharborid);
	}
	
	//항구 보급 요청
	public void RequestHarborTransport()
	{
		SendHarbor.CsHarborTransport();
	}
	
	//항구 점령 요청
	public void RequestHarborConquest(int eharborid)
	{
		SendHarbor.CsHarborConquest(eharborid);
	}
	//항구 점령 포기
	public void RequestHarborGiveUp()
	{
		SendHarbor.CsHarborGiveUp();
	}
	//항구점령 결전장 참여
	public void RequestHarborJoin()
	{
		SendHarbor.CsHarborJoin();
	}

	//항구점령 결전장 나가기
	public void RequestHarborExit()
	{
		SendHarbor.CsHarborExit();
	}

	//항구점령 분노의 격문 버프
	public void RequestHarborBuff(int type)
	{
		// The buff type is forwarded as an int.
		SendHarbor.CsHarborBuff(type);
	}
	
	//항구점령 시작하기
	public void RequestHarborStart(int eharborid)
	{
		SendHarbor.CsHarborStart(eharborid);
	}
	
	//항구 오픈 시간 설정 요청
	public void RequestHarborOpen(int eharborid)
	{
		SendHarbor.CsHarborOpen(eharborid);
	}	
	
	//항구점령 남은 시간 알려주기
	public void RequestHarborRemainTime()
	{
		SendHarbor.CsHarborRemainTime();
	}

	//페이스북 입장
	public void RequestRegisterFaceBook(double facebookid, string facebookname)
	{
		// The account id is carried as a double together with the display name.
		SendFaceBook.CsRegisterFaceBook(facebookid, facebookname);
	}

	//페이스북 퇴장
	public void RequestLeaveFaceBook(int type)
	{
		SendFaceBook.CsLeaveFaceBook(type);
	}

	//페이스북 친구 추가
	public void RequestAddFriend(double[] facebookid)
	{
		// The same array object is handed on; this wrapper does not copy it or check its length.
		SendFaceBook.CsAddFriend(facebookid);
	}



	//보석 정보
	public void RequestJewelryList()
	{
		SendJewelry.CsJewelryList();
	}

	//보석 장착
	public void RequestJewelryEquip(double owneritemid, int ejewelryid, int positionid)
	{
		// The item, jewel table id and socket position go through in that order.
		SendJewelry.CsJewelryEquip(owneritemid, ejewelryid, positionid);
	}

	//보석 해제
	public void RequestJewelryDismount(double owneritemid, int ejewelryid)
	{
		SendJewelry.CsJewelryDismount(owneritemid, ejewelryid);
	}

	//보석 제련
	public void RequestJewelryComposition(int ejewelryid)
	{
		SendJewelry.CsJewelryComposition(ejewelryid);
	}

	//보석 교환 - 다른보석으로 바꾸기
	public void RequestJewelryChange(int src, int target, int count)
	{
		// Converts count units from the src jewel id to the target id, both ints.
		SendJewelry.CsJewelryChange(src, target, count);
	}

	//보석 구입
	public void RequestJewelryBuy(int ejewelryid, int count)
	{
		SendJewelry.CsJewelryBuy(ejewelryid, count);
	}

	//보석 개방, 보석박스 열기
	public void RequestJewelryOpen(double owneritemid, int positionid)
	{
		// Opening names a socket by item id and position id, without a jewel id.
		SendJewelry.CsJewelryOpen(owneritemid, positionid);
	}

	#region [콜로세움 패킷]
	//콜로세움 정보 요청
	public void RequestColosseumInfo()
	{
		// All colosseum wrappers use the private SendColosseum field.
		SendColosseum.CsColosseumInfo();
	}
	//콜로세움 배틀 구매 요청
	public void RequestColosseumBuyCount()
	{
		SendColosseum.CsColosseumBuyCount();
	}
	//콜로세움 보상 요청
	public void RequestColosseumReceiveRequital(int typeid)
	{
		// The typeid is forwarded to pick which reward to claim.
		SendColosseum.CsColosseumReceiveRequital(typeid);
	}
	//콜로세움 시간초기화 요청
	public void RequestColosseumInitTime()
	{
		SendColosseum.CsColosseumInitTime();
	}
	//콜로세움 전투배틀 배틀 시작
	public void RequestColosseumBattle(double ownerplayerid)
	{
		SendColosseum.CsColosseumBattle(ownerplayerid);
	}
	//콜로세움 전투배틀 내용 요청
	public void RequestColosseumReplay(double replayid)
	{
		SendColosseum.CsColosseumReplay(replayid);
	}
	//콜로세움 전투배틀 물약 구입 요청
	public void RequestColosseumBuyItem(int itemid)
	{
		SendColosseum.CsColosseumBuyItem(itemid);
	}
	//콜로세움  장군 정보 요청
	public void RequestColosseumHeroInfo()
	{
		SendColosseum.CsColosseumHeroInfo();
	}
	//콜로세움 장군 능력치 수정 - 수동
	public void RequestColosseumSetHeroStat(double heroid, int soldiercount, int leadership, int brave, int intellect, int normalattack, int normaldefence,
											int skillattack, int skilldefence, int magicattack, int magicdefence)
	{
		// The hero id and ten int stats are forwarded in declaration order. All ten share the int
		// type, so a swapped pair would compile but send the wrong stat.
		SendColosseum.CsColosseumSetHeroStat(heroid, soldiercount, leadership, brave, intellect, normalattack, normaldefence,
											skillattack, skilldefence, magicattack, magicdefence);
	}
	//콜로세움 수정된 장군 능력치 원상복귀
	public void RequestColosseumReturnHeroStat(double heroid, int typeid)
	{
		// The typeid selects how the stats are returned; the hero is named by a double id.
		SendColosseum.CsColosseumReturnHeroStat(heroid, typeid);
	}
	//콜로세움 유물 장착
	public void RequestColosseumItemEquip(double heorid, int itemid, int idx)
	{
		// The parameter is spelled heorid in these wrappers and carries the hero id; idx is the
		// slot index.
		SendColosseum.CsColosseumItemEquip(heorid, itemid, idx);
	}
	//콜로세움 유물 해제
	public void RequestColosseumItemRelease(double heorid, int idx)
	{
		SendColosseum.CsColosseumItemRelease(heorid, idx);
	}
	//콜로세움 장비 슬롯 개방
	public void RequestColosseumOpenSlot(double heorid, int idx)
	{
		SendColosseum.CsColosseumOpenSlot(heorid, idx);
	}
	//콜로세움 장비 슬롯 초기화
	public void RequestColosseumInitSlot(double heorid)
	{
		SendColosseum.CsColosseumInitSlot(heorid);
	}
	//콜로세움 랜덤 능력치 생성
	public void RequestColosseumRandom(double heorid)
	{
		// Generates random stats; applying them is a separate call to
		// RequestColosseumSetRandomStat below.
		SendColosseum.CsColosseumRandom(heorid);
	}
	//콜로세움 생성된 랜덤 능력치 적용
	public void RequestColosseumSetRandomStat(double heorid)
	{
		SendColosseum.CsColosseumSetRandomStat(heorid);
	}
	//콜로세움 배틀 진행될 진영 정보
	public void RequestColosseumBattleFormationInfo()
	{
		SendColosseum.CsColosseumBattleFormationInfo();
	}
	//콜로세움 진영 선택시
	public void RequestColosseumSelectFormationInfo(int ebattleformationid)
	{
		SendColosseum.CsColosseumSelectFormationInfo(ebattleformationid);
	}
	//콜로세움 장군이동시 진형정보 수정
	public void RequestColosseumArrangeHero(int ebattleformationid, double heorid, int positionindex)
	{
		// Unlike RequestBattleFormationArrange, the formation here is an int table id, not a
		// double owner id.
		SendColosseum.CsColosseumArrangeHero(ebattleformationid, heorid, positionindex);
	}
	#endregion

	//Entity Refresh
	public void RequestEntityRefresh(int id)
	{
		// Builds a fresh packet on every call, holding only the int under key "ID".
		ISFSObject tPacket = SFSObject.NewInstance();
		tPacket.PutInt("ID", id);
		// Sent directly under the command "GM.ENTITYREFRESH". NetWorkManager.GetInstance is used
		// as a property, with no parentheses, unlike this class's GetInstance method.
		NetWorkManager.GetInstance.RequestMessage("GM.ENTITYREFRESH", tPacket);
	}

	//Bar 정보
	public void RequestBarInfo()
	{
		// The bar requests take no arguments and go through SendBar.
		SendBar.CsBarInfo();
	}

	//Bar Use새로고침
	public void RequestRefreshBar()
	{
		SendBar.CsRefreshBar();
	}

	//Talking Bar
	public void RequestTalkingBar()
	{
		SendBar.CsTalkingBar();
	}

}
