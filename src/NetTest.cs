/*
 * Turns clicks on child buttons into server requests, for exercising network calls by hand from a
 * test panel. Awake collects every active UIButton and UILabel under this object and subscribes
 * one click handler to all the buttons. The handler branches on the clicked object's name and
 * calls one request method on the SMSendManager singleton, either directly or through a small
 * public helper. Most requests use fixed literal arguments. Others read numeric text from named
 * child labels and parse it first, so those labels must hold valid numbers before the button is
 * pressed.
 */
using UnityEngine;

public class NetTest : MonoBehaviour {

	/// <summary>
	/// Filled once in Awake. Only the buttons present and active at that moment get the click
	/// handler.
	/// </summary>
	UIButton[] _btns;
	/// <summary>
	/// Cached label list that branches search by name to read typed-in values. Labels added after
	/// Awake are not in it.
	/// </summary>
	UILabel[] _lbs;

	/// <summary>
	/// Collects components in Awake rather than Start so the click handlers are wired before any
	/// Start or first frame.
	/// </summary>
	void Awake(){ 
		// With no includeInactive argument, GetComponentsInChildren skips components on inactive
		// GameObjects, so a button under a disabled panel at startup never receives OnClickEvent.
		_btns = gameObject.GetComponentsInChildren<UIButton> ();
		_lbs = gameObject.GetComponentsInChildren<UILabel> ();

		// Runs only after both arrays are set. AddEvent iterates _btns and would throw a
		// NullReferenceException if it were called before this assignment.
		AddEvent ();
	}

	/// <summary>
	/// Public and not idempotent. Each call adds another delegate to every button's onClick, so
	/// calling it a second time makes one click send each request twice.
	/// </summary>
	public void AddEvent(){
		for (int i=0; i< _btns.Length; i++) {
			// UIEventListener.Get returns the listener on the button's GameObject, adding one if
			// needed. The handler receives that GameObject, and its name is the dispatch key.
			UIEventListener.Get (_btns [i].gameObject).onClick += OnClickEvent;
		}
	}
	

	/// <summary>
	/// Dispatches on the exact, case-sensitive GameObject name. Branches are tested top to bottom
	/// and only the first match runs, so renaming a button in the scene silently disconnects it. A
	/// name that matches nothing only produces the log line.
	/// </summary>
	private void OnClickEvent(GameObject go){

		// Logged before any matching, so every click leaves a trace even when no branch handles
		// it.
		Debug.Log ("OnClickEvent= " + go.name);

		if (go.name.Equals ("BattleAreaInfo")) {
			
			// Branches like this one pass hard-coded literals. To test with other values, edit the
			// literal in the branch.
			SMSendManager.GetInstance ().RequestBattleAreaInfo (1);
			
		} else if (go.name.Equals ("BattleStart")) {

			SMSendManager.GetInstance().RequestSingleBattleStart(1, false);

		} else if (go.name.Equals ("ItemOpen")) {

			SMSendManager.GetInstance().RequestItemOpen(1754);

		} else if (go.name.Equals ("ItemSell")) {

			SMSendManager.GetInstance().RequestItemSell(1739, 1);

		} else if (go.name.Equals ("BattleCount")) {
			
			SMSendManager.GetInstance ().RequestSingleBattleCount (15);
			
		} else if (go.name.Equals ("RoomList")) {
			
			// From here, several groups delegate to the public helper methods below. Those helpers
			// are also public, so other UI can call them without going through a button name.
			RoomList ();
			
		} else if (go.name.Equals ("JoinRoom")) {
			
			JoinRoom ();
			
		} else if (go.name.Equals ("CreateRoom")) {
			
			CreateRoom ();
			
		} else if (go.name.Equals ("LeaveRoom")) {
			
			LeaveRoom ();
			
		} else if (go.name.Equals ("CBattleStart")) {
			
			CBattleStart ();
			
		} else if (go.name.Equals ("CBattleKick")) {
			
			CBattleKick ();
			
		} else if (go.name.Equals ("CBattleBreakUp")) {
			
			CBattleBreakUp ();
			
		} else if (go.name.Equals ("LeaveGuestRoom")) {
			
			LeaveGuestRoom ();
			
		} else if (go.name.Equals ("FarmList")) {
			
			FarmList ();
			
		} else if (go.name.Equals ("FarmOccupation")) {
			
			FarmOccupation ();
			
		} else if (go.name.Equals ("FarmGiveUp")) {
			
			FarmGiveUp ();
			
		} else if (go.name.Equals ("MineList")) {
			
			MineList ();
			
		} else if (go.name.Equals ("MineOccupation")) {
			
			MineOccupation ();
			
		} else if (go.name.Equals ("MineGiveUp")) {
			
			MineGiveUp ();
			
		} else if (go.name.Equals ("TradeInfo")) {
			
			TradeInfo ();
			
		} else if (go.name.Equals ("TradeSend")) {
			
			TradeSend ();
			
		} else if (go.name.Equals ("TradeSCancel")) {
			
			TradeSCancel ();
			
		} else if (go.name.Equals ("TradeRAccept")) {
			
			TradeRAccept ();
			
		} else if (go.name.Equals ("TradeRRefuse")) {
			
			TradeRRefuse ();
			
		} else if (go.name.Equals ("TradeForceTrade")) {
			
			TradeForceTrade ();
			
		} else if (go.name.Equals ("AreaList")) {
			
			AreaList ();
			
		} else if (go.name.Equals ("AreaAttack")) {
			
			AreaAttack ();
			
		} else if (go.name.Equals ("AreaOccupation")) {
			
			AreaOccupation ();
			
		} else if (go.name.Equals ("OccupatioinInfo")) {
			
			OccupatioinInfo ();
			
		} else if (go.name.Equals ("OccupationLiberation")) {
			
			OccupationLiberation ();
			
		} else if (go.name.Equals ("CityList")) {
			
			CityList ();
			
		} else if (go.name.Equals ("CityMigration")) {
			
			CityMigration ();
			
		} else if (go.name.Equals ("Inestment")) {
			
			Inestment ();
			
		} else if (go.name.Equals ("GuildList")) {
			
			// The guild requests below take fixed ids and texts. The zero passed to the list calls
			// is forwarded as-is to SMSendManager.
			SMSendManager.GetInstance().RequestGuildList(0);
			
		} else if (go.name.Equals ("GuildCreate")) {
			
			SMSendManager.GetInstance().RequestGuildCreate("Name", "Message", 1);
			
		} else if (go.name.Equals ("GuildRequest")) {
			
			SMSendManager.GetInstance().RequestGuildRequest(1);
			
		} else if (go.name.Equals ("GuildSecession")) {
			
			SMSendManager.GetInstance().RequestGuildSecession();
			
		} else if (go.name.Equals ("GuildTransmission")) {
			
			SMSendManager.GetInstance().RequestGuildMasterTransmission(2);
			
		} else if (go.name.Equals ("GRDonation")) {
			
			SMSendManager.GetInstance().RequestGuildResearchDonation(3, 100);
			
		} else if (go.name.Equals ("GRList")) {
			
			SMSendManager.GetInstance().RequestGuildResearchList();
			
		} else if (go.name.Equals ("GRSelect")) {
			
			SMSendManager.GetInstance().RequestGuildResearchSelect(2);
			
		} else if (go.name.Equals ("GuildKick")) {
			
			SMSendManager.GetInstance().RequestKickGuildMember(2);
			
		} else if (go.name.Equals ("GuildMarkUpgrade")) {
			
			SMSendManager.GetInstance().RequestGuildMarkUpgrade();
			
		} else if (go.name.Equals ("GuildMemberList")) {
			
			SMSendManager.GetInstance().RequestGuildMemeberList(0);
			
		} else if (go.name.Equals ("GuildMMessage")) {
			
			SMSendManager.GetInstance().RequestGuildMemeberMessage("Member Message");
			
		} else if (go.name.Equals ("GuildReqeustAccept")) {
			
			SMSendManager.GetInstance().RequestGuildReqeustAccept(1);
			
		} else if (go.name.Equals ("GuildReqeustCancel")) {
			
			SMSendManager.GetInstance().RequestGuildReqeustCancel();
			
		} else if (go.name.Equals ("GuildReqeustList")) {
			
			SMSendManager.GetInstance().RequestGuildRequestList(0);
			
		} else if (go.name.Equals ("GuildReqeustRefuse")) {
			
			SMSendManager.GetInstance().RequestGuildReqeustRefuse(4);
			
		} else if (go.name.Equals ("GuildState")) {
			
			SMSendManager.GetInstance().RequestGuildState();
			
		} else if (go.name.Equals ("ColonyAttack")) {
			
			// The colony, conscription, replay and quest branches that follow are one-line
			// forwards with literal ids. None of them reads label input.
			SMSendManager.GetInstance().RequestColonyAttack(4,1,1);

		} else if (go.name.Equals ("ColonyBuyItem")) {
			
			SMSendManager.GetInstance().RequestBuyColonyItem(1);

		} else if (go.name.Equals ("ColonyCityInfo")) {
			
			SMSendManager.GetInstance().RequestColonyInfo();

		} else if (go.name.Equals ("ColonyCityList")) {
			
			SMSendManager.GetInstance().RequestColonyList(6, 0);

		} else if (go.name.Equals ("ColonyExplosive")) {
			
			SMSendManager.GetInstance().RequestColonyExplosiveAttack(3, 1, 1);

		} else if (go.name.Equals ("ColonyInitMoveTime")) {
			
			SMSendManager.GetInstance().RequestInitMoveWaitTime();

		} else if (go.name.Equals ("ColonyMove")) {
			
			SMSendManager.GetInstance().RequestMoveColonyCity(6);

		} else if (go.name.Equals ("ColonyPlunder")) {
			
			SMSendManager.GetInstance().RequestPlunderColonyCity(6,1);
			
		} else if (go.name.Equals ("ColonyRanking")) {
			
			SMSendManager.GetInstance().RequestColonyRanking(1);

		} else if (go.name.Equals ("ColonyRankingRequital")) {
			
			SMSendManager.GetInstance().RequestReceiveRankingRequital();
			
		} else if (go.name.Equals ("ColonyScan")) {
			
			SMSendManager.GetInstance().RequestScanColonyCity(6);
			
		} else if (go.name.Equals ("ColonyShopBuy")) {
			
			SMSendManager.GetInstance().RequestBuyMadalShopItem(1);
			
		} else if (go.name.Equals ("ColonyShopList")) {
			
			SMSendManager.GetInstance().RequestMadalShopItemList(0);
			
		} else if (go.name.Equals ("ConscriptionBuy")) {
			
			SMSendManager.GetInstance().RequestConriptionSoldier(100);
			
		} else if (go.name.Equals ("ConscriptionFree")) {
			
			SMSendManager.GetInstance().RequestConsriptionFree();
			
		} else if (go.name.Equals ("ReplayList")) {
			
			SMSendManager.GetInstance().RequestReplayList(4);
			
		} else if (go.name.Equals ("ReplayInfo")) {
			
			SMSendManager.GetInstance().RequestReplayInfo(1, 1);
			
		} else if (go.name.Equals ("DQuestInfo")) {
			
			SMSendManager.GetInstance().RequestDailyQuestInfo();
			
		} else if (go.name.Equals ("DQuestRequital")) {
			
			SMSendManager.GetInstance().RequestDailyQuestRequital(113);
			
		} else if (go.name.Equals ("QuestInfo")) {
			
			SMSendManager.GetInstance().RequestQuestInfo();
			
		} else if (go.name.Equals ("QuestRequital")) {
			
			SMSendManager.GetInstance().RequestQuestRequital(2);
			
		} else if (go.name.Equals ("SQuestAccept")) {
			
			SMSendManager.GetInstance().RequestSenateQuestAccept(1);
			
		} else if (go.name.Equals ("SQuestClear")) {
			
			SMSendManager.GetInstance().RequestSenateQuestClear();
			
		} else if (go.name.Equals ("SQuestInfo")) {
			
			SMSendManager.GetInstance().RequestSenateQuestInfo();
			
		} else if (go.name.Equals ("SQuestRequital")) {
			
			SMSendManager.GetInstance().RequestSenateQuestRequital();
			
		} else if (go.name.Equals ("SQuestReset")) {
			
			SMSendManager.GetInstance().RequestSenateQuestReset();
			
		} else if(go.name.Equals("ReceiveList")) {
			
		} else if(go.name.Equals("SendList")) {
			
			SMSendManager.GetInstance().RequestSendMailList(0);

		} else if(go.name.Equals("DeleteMail")) {
			
			double[] ids = new double[1]{ 1 };
			
		} else if(go.name.Equals("MailSend")) {
			
			// All four arguments are literals, including a string with non-ASCII characters and
			// punctuation, so no label needs to be set for this button.
			SMSendManager.GetInstance().RequestMailSend("234432", "AAAA", "만국 기념하는 한글맘춈 @#$%#^$%^#$%#", true);
			
		} else if(go.name.Equals("MailReplay")) {
			
			SMSendManager.GetInstance().RequestMailBattleReplay(2);
			
		} else if(go.name.Equals("BuyTBox")) {
			
			SMSendManager.GetInstance().RequestBuyTreasureBox(10);
			
		} else if(go.name.Equals("OpenTBox")) {
			
			SMSendManager.GetInstance().RequestOpenTreasureBox();
			
		} else if(go.name.Equals("WorkShopInfo")) {
			
			SMSendManager.GetInstance().ReqeustWorkShopInfo();

		} else if(go.name.Equals("WorkShopArtisan")) {
			
			SMSendManager.GetInstance().ReqeustWorkShopArtisan();
			
		} else if(go.name.Equals("WorkShopVisit")) {
			
			SMSendManager.GetInstance().ReqeustVisitArtisan(7);
			
		} else if(go.name.Equals("WorkShopReset")) {
			
			SMSendManager.GetInstance().ReqeustResetVisitArtisan();
			
		} else if(go.name.Equals("WorkShopEmploy")) {
			
			SMSendManager.GetInstance().ReqeustEmployArtisan(6);
			
		} else if(go.name.Equals("MakeShipInfo")) {
			
			SMSendManager.GetInstance().ReqeustMakeShipInfo();
			
		} else if(go.name.Equals("MakeShipRebirth")) {
			
			SMSendManager.GetInstance().ReqeustRebirthWorker(1);
			
		} else if(go.name.Equals("MakeShipList")) {
			
			SMSendManager.GetInstance().ReqeustMakeShipRoomList(0);
			
		} else if(go.name.Equals("MakeShipMake")) {
			
			SMSendManager.GetInstance().ReqeustMakeShipRoom(1, 0, 0, 0);
			
		} else if(go.name.Equals("MakeShipJoin")) {
			
			SMSendManager.GetInstance().ReqeustJoinMakeShipRoom(82);
			
		} else if(go.name.Equals("MakeShipCancel")) {
			
			SMSendManager.GetInstance().ReqeustCancelMakrShipRoom();
			
		} else if(go.name.Equals("MakeShipStart")) {
			
			SMSendManager.GetInstance().ReqeustStartMakeShip();
			
		} else if(go.name.Equals("MakeShipLeave")) {
			
			SMSendManager.GetInstance().ReqeustLeaveMakeShipRoom();
			
		} else if(go.name.Equals("MakeShipKick")) {
			
			SMSendManager.GetInstance().ReqeustKickMakeShipRoom(9);
			
		} else if(go.name.Equals("MakeShipMode")) {
			
			SMSendManager.GetInstance().ReqeustChangeMakeMode(1);
			
		} else if(go.name.Equals("PlayerRanking")) {
			
			SMSendManager.GetInstance().ReqeustRanking(2, 0, 1);
			
		} else if(go.name.Equals("PlayerRankingInfo")) {
			
			SMSendManager.GetInstance().ReqeustRankingPlayerInfo(9);
			
		} else if(go.name.Equals("ColonyRanking")) {
			
			SMSendManager.GetInstance().RequestColonyRanking(2);
			
		} else if(go.name.Equals("ColonyRequital")) {
			
			SMSendManager.GetInstance().RequestReceiveRankingRequital();
			
		} else if(go.name.Equals("RouletteInfo")) {
			
			SMSendManager.GetInstance().ReqeustRouletteInfo();
			
		} else if(go.name.Equals("RouletteStart")) {
			
			SMSendManager.GetInstance().ReqeustRouletteStart();
			
		} else if(go.name.Equals("SEJoin")) {
			
			SMSendManager.GetInstance().RequestSEventJoin();
			
		} else if(go.name.Equals("SEMove")) {

			// The label text must be a plain integer. int.Parse throws a FormatException on empty
			// or non-numeric text, which ends this click without sending anything.
			string overlapType = Util.CommonUtil.GetInstance().GetLabel(_lbs, "SECityID").text;
			
			SMSendManager.GetInstance().RequestSEventMove(int.Parse(overlapType));

		} else if(go.name.Equals("SEPlunder")) {
			
			SMSendManager.GetInstance().RequestSEventPlunder();
			
		} else if(go.name.Equals("SEExit")) {
			
			SMSendManager.GetInstance().RequestSEventExit();
			
		} else if(go.name.Equals("SESkill")) {

			// Both values are read before either is parsed, and both must be integers. For
			// example, labels "3" and "7" become RequestSEventSkill(3, 7).
			string skillId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "ESkillID").text;
			string targetIndex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "SETargetCityID").text;
			
			SMSendManager.GetInstance().RequestSEventSkill(int.Parse(skillId), int.Parse(targetIndex));
			
		} else if(go.name.Equals("SEAttackBuff")) {
			
			// Attack and defence buffs share one request method and differ only in the argument: 1
			// here, 2 in the next branch.
			SMSendManager.GetInstance().RequestSEventBuff(1);
			
		} else if(go.name.Equals("SEDefenceBuff")) {
			
			SMSendManager.GetInstance().RequestSEventBuff(2);
			
		} else if(go.name.Equals("HarborInfo")) {
			
			SMSendManager.GetInstance().RequestHarborInfo(1);
			
		} else if(go.name.Equals("HarborTransport")) {
			
			SMSendManager.GetInstance().RequestHarborTransport();
			
		} else if(go.name.Equals("HarborConquest")) {
			
			SMSendManager.GetInstance().RequestHarborConquest(1);
			
		} else if(go.name.Equals("HarborGiveUp")) {
			
			SMSendManager.GetInstance().RequestHarborGiveUp();
			
		} else if(go.name.Equals("HarborJoin")) {
			
			SMSendManager.GetInstance().RequestHarborJoin();

		} else if(go.name.Equals("HarborExit")) {
			
			SMSendManager.GetInstance().RequestHarborExit();

		} else if(go.name.Equals("HarborBuff")) {
			
			SMSendManager.GetInstance().RequestHarborBuff(1);

		} else if(go.name.Equals("HarborStart")) {

			// Reads the start index from its own label, which is separate from the LbOpenIndex
			// label the HarborOpen branch uses.
			string startIndex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbStartIndex").text;
			
			SMSendManager.GetInstance().RequestHarborStart(int.Parse(startIndex));

		} else if(go.name.Equals("HarborOpen")) {
			
			string openIndex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpenIndex").text;
			
			SMSendManager.GetInstance().RequestHarborOpen(int.Parse(openIndex));
							
		} else if(go.name.Equals("JewelryList")) {
			
			SMSendManager.GetInstance().RequestJewelryList();
			
		} else if(go.name.Equals("JewelryEquip")) {
			
			// The item id is parsed as a double while the jewel and position ids are ints. Text
			// such as "12" gives 12.0 for the first, and a value like "4.5" is accepted only by
			// double.Parse.
			string itemId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJEquipItemID").text;
			string jewelId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJEquipJewelryID").text;
			string position = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJEquipPositionID").text;

			// Parsing happens inline in the argument list, left to right. If any of the three
			// labels fails to parse, no request is sent.
			SMSendManager.GetInstance().RequestJewelryEquip(double.Parse(itemId), int.Parse(jewelId), int.Parse(position));
			
		} else if(go.name.Equals("JewelryDismount")) {

			// Reads from the Dismount labels, which are distinct from the Equip labels above, so
			// each operation keeps its own inputs.
			string itemId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJDismountItemID").text;
			string jewelId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJDismountJewelryID").text;

			SMSendManager.GetInstance().RequestJewelryDismount(double.Parse(itemId), int.Parse(jewelId));
			
		} else if(go.name.Equals("JewelryComposition")) {

			// Despite the local's name, the label read is the composition jewelry id, parsed as an
			// int.
			string itemId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJCompositionJewelryID").text;

			SMSendManager.GetInstance().RequestJewelryComposition(int.Parse(itemId));
			
		} else if(go.name.Equals("JewelryChange")) {
			
			// Three integers are read: two jewelry ids and a count. For example, "5", "6" and "2"
			// produce RequestJewelryChange(5, 6, 2).
			string itemId1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJChangeJewelryID1").text;
			string itemId2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJChangeJewelryID2").text;
			string count = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJChangeCount").text;
			
			SMSendManager.GetInstance().RequestJewelryChange(int.Parse(itemId1), int.Parse(itemId2), int.Parse(count));
			
		} else if(go.name.Equals("JewelryBuy")) {
			
			// Jewelry id and count are both parsed as int.
			string itemId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJBuyJewelryID").text;
			string count = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJBuyCount").text;

			SMSendManager.GetInstance().RequestJewelryBuy(int.Parse(itemId), int.Parse(count));

		} else if(go.name.Equals("JewelryOpen")) {

			// The item id is a double and the position is an int, the same split as JewelryEquip.
			string itemId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJOpenItemID").text;
			string position = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJOpenPositionID").text;

			SMSendManager.GetInstance().RequestJewelryOpen(double.Parse(itemId), int.Parse(position));
		} else if(go.name.Equals("ColoFormationInfo")) {
			
			SMSendManager.GetInstance().RequestColosseumBattleFormationInfo();
			
		} else if(go.name.Equals("ColoArrange")) {

			// The single integer from LbColoSelect is passed to
			// RequestColosseumSelectFormationInfo.
			string battleformindex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbColoSelect").text;
			
			SMSendManager.GetInstance().RequestColosseumSelectFormationInfo(int.Parse(battleformindex));
			
		} else if(go.name.Equals("ColoSelect")) {
			
			// The owner hero id is parsed as a double and the other two values as ints, in the
			// argument order the request takes.
			string battleformationid = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbColoEBattleformationID").text;
			string ownerheroid = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbColoOwnerHeroID").text;
			string positionindex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbColoPositionIndex").text;
			
			SMSendManager.GetInstance().RequestColosseumArrangeHero(int.Parse(battleformationid), double.Parse(ownerheroid), int.Parse(positionindex));
			
		} else if(go.name.Equals("GuildNotice")) {
			
			SMSendManager.GetInstance().RequestGetGuildNotice();
			
		} else if(go.name.Equals("GuildNewNotice")) {
			
		} else if(go.name.Equals("GuildOpinionList")) {
			
			// Offset and limit come from labels so paging can be stepped by hand. Both must parse
			// as int.
			string off = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpinionOffset").text;
			string limit = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpinionLimit").text;
			
			SMSendManager.GetInstance().RequestOpinionList(int.Parse(off), int.Parse(limit));
			
		} else if(go.name.Equals("GuildNewOpinion")) {
			
			string title = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpinionTitle").text;
			string contents = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpinionContents").text;
			
		} else if(go.name.Equals("GuildDeleteOpinion")) {
			
			string opinionId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbOpinionID").text;
			
		} else if (go.name.Equals ("JarInfo")) {
			
			SMSendManager.GetInstance ().RequestJarInfo ();
			
		} else if (go.name.Equals ("JarOpen")) {
			
			// The jar index comes from the label, and the second argument is always false in this
			// branch.
			string jarIndex = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJarIndex").text;
			
			SMSendManager.GetInstance ().RequestJarOpen (int.Parse(jarIndex), false);
			
		} else if (go.name.Equals ("JarInit")) {
			
			// This is the last branch. A clicked name after this point falls through with only the
			// earlier log line.
			SMSendManager.GetInstance ().RequestInitJarTable ();
		}
	}

	/// <summary>
	/// The one helper that calls NetWorkManager, reached through a GetInstance property with no
	/// call parentheses, instead of SMSendManager.
	/// </summary>
	public void RoomList(){
		
		NetWorkManager.GetInstance.RequestRoomList ();
	}
	
	/// <summary>
	/// Reads the room id from LbJoinRoom and parses it as a double, so ids in the label may be
	/// large or contain a decimal part.
	/// </summary>
	public void JoinRoom(){
		
		string gameId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbJoinRoom").text;

		// double.Parse throws a FormatException on empty or non-numeric text, so the join request
		// below is sent only for a parseable label.
		double id = double.Parse (gameId);
		
		SMSendManager.GetInstance ().RequestCBattleJoinGameRoom (id);
	}
	
	/// <summary>
	/// Unlike JoinRoom and LeaveRoom, takes no label input. All four room settings are literals.
	/// </summary>
	public void CreateRoom(){
		
		SMSendManager.GetInstance ().RequestCBattleMakeGameRoom (2, 0, 0, false);
	}
	
	/// <summary>
	/// Uses its own label, LbLeaveRoom, so the join and leave ids can differ.
	/// </summary>
	public void LeaveRoom(){
		
		string gameId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbLeaveRoom").text;
		double id = double.Parse (gameId);
		
		SMSendManager.GetInstance ().RequestCBattleLeaveGameRoom (id);
	}
	
	/// <summary>
	/// Takes no id, so it acts on whatever room the client's current state refers to.
	/// </summary>
	public void CBattleStart(){
		
		SMSendManager.GetInstance ().RequestCBattleGameStart ();
	}
	
	/// <summary>
	/// The kicked user id is read from LbKickUser as a double, following the same parse-then-send
	/// steps as LeaveRoom.
	/// </summary>
	public void CBattleKick(){
		
		string userId = Util.CommonUtil.GetInstance().GetLabel(_lbs, "LbKickUser").text;
		double id = double.Parse (userId);
		
		SMSendManager.GetInstance ().RequestCBattleKickUser (id);
	}
	
	public void CBattleBreakUp(){
		
		SMSendManager.GetInstance ().RequestCBattleBreakUpGameRoom ();
		
	}
	
	public void LeaveGuestRoom(){
		
		SMSendManager.GetInstance ().RequestCBattleExitLobby ();
	}
	
	public void FarmList(){
		
		SMSendManager.GetInstance ().RequestFarmList (1, 1);
	}
	
	/// <summary>
	/// Uses the same farm id, 5, as FarmGiveUp, so the two buttons occupy and release the same
	/// target.
	/// </summary>
	public void FarmOccupation(){
		
		SMSendManager.GetInstance ().RequestFarmOccupation (5);
		
	}
	
	public void FarmGiveUp(){
		
		SMSendManager.GetInstance ().RequestFarmGiveUp (5);
	}
	
	public void MineList(){
		
		SMSendManager.GetInstance ().RequestMineList (2, 2);
	}
	
	/// <summary>
	/// Uses mine id 23, the same as MineGiveUp.
	/// </summary>
	public void MineOccupation(){
		
		SMSendManager.GetInstance ().RequestMineOccupation (23);
		
	}
	
	public void MineGiveUp(){
		
		SMSendManager.GetInstance ().RequestMineGiveUp (23);
	}
	
	public void TradeInfo(){
		
		SMSendManager.GetInstance ().RequestTradeInfo ();
	}
	
	/// <summary>
	/// Sends the literal 92, the same value OccupationLiberation passes.
	/// </summary>
	public void TradeSend(){
		
		SMSendManager.GetInstance ().RequestTradeSend (92);
		
	}
	
	public void TradeSCancel(){
		
		SMSendManager.GetInstance ().RequestTradeSendCancel ();
	}
	
	public void TradeRAccept(){
		
		// Accept is sent with 1 and refuse with 2, so the two receive-side buttons target
		// different values.
		SMSendManager.GetInstance ().RequestTradeReceiveAccept (1);
		
	}
	
	public void TradeRRefuse(){
		
		SMSendManager.GetInstance ().RequestTradeReceiveRefuse (2);
	}
	
	public void TradeForceTrade(){
		
		SMSendManager.GetInstance ().RequestTradeForceTrade ();
	}
	
	public void AreaList(){
		
		// Its two literal arguments are forwarded unchanged.
		SMSendManager.GetInstance ().RequestAreaList (1, 2);
	}
	
	public void AreaAttack(){
	}
	
	public void AreaOccupation(){
		
		// The id 91 differs from the 92 used by OccupationLiberation.
		SMSendManager.GetInstance ().RequestAreaOccupation (91);
		
	}
	
	public void OccupatioinInfo(){
		
		SMSendManager.GetInstance ().RequestOccupationInfo ();
	}
	
	public void OccupationLiberation(){
		
		SMSendManager.GetInstance ().RequestOccupationLiberation (92);
		
	}
	
	public void CityList(){
		
		// Calls the Reqeust-spelled method names on SMSendManager exactly as declared there.
		// Correcting the spelling here alone would not compile.
		SMSendManager.GetInstance ().ReqeustCityList (0);
	}
	
	public void CityMigration(){
		
		SMSendManager.GetInstance ().ReqeustCityMigration (10);
		
	}
	
	public void Inestment(){
		
		// Both arguments are literals, and the 0 is passed through unchanged.
		SMSendManager.GetInstance ().ReqeustCityInventment (5, 0);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
