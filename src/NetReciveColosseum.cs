/*
 * Turns colosseum (arena) responses from SmartFoxServer, received as ISFSObject payloads, into
 * client state and UI events. The Convert methods read fixed keys and fixed array positions into
 * new value objects without storing them. The Sc handlers call those converters, write the results
 * into the UserDataManager singleton's Colosseum, Player, Item, Hero and BattleInfo stores, and
 * raise an ArenaEventDispatcher, NetworkEventDispatcher or PopupEventDispatcher event once their
 * writes are done. The battle and replay handlers also fill both sides of BattleInfo, the shared
 * random seed and the HP results, then set GameDataManager.ScreenChange to 4. GetReplayPlayer and
 * ReceiveColosseumBattleData build a BattleUserData from up to five hero sub-objects, placing each
 * hero by mapping its slot number to the formation's open slot index.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// Holds no fields of its own; every handler reads its payload and writes only into the
/// UserDataManager and GameDataManager singletons.
/// </summary>
public class NetReciveColosseum : NetReciveBase
{
	public NetReciveColosseum ()
	{
		
	}
	
	/// <summary>
	/// Needs a "C1" int array of at least eight entries, read by fixed position 0 to 7 into the
	/// fields in the order shown; a shorter array throws IndexOutOfRangeException. Nothing is
	/// stored here, because ScColosseumInfo passes the result to SetPlayerColosseum.
	/// </summary>
	public VoUdColosseumPlayer ConvertPlayer(ISFSObject isfsobj)
	{
		VoUdColosseumPlayer player = new VoUdColosseumPlayer ();
		int[] playerIntInfo = isfsobj.GetIntArray ("C1");
		player.RankingPoint = playerIntInfo [0];
		player.StatPoint = playerIntInfo [1];
		player.BattleCountOfDay = playerIntInfo [2];
		player.MaxBattleCount = playerIntInfo [3];
		player.RemainBattleTime = playerIntInfo [4];
		player.Ranking = playerIntInfo [5];
		player.RandomCount = playerIntInfo [6];
		player.TodayPullCount = playerIntInfo [7];
		player.ReceiveRequital = isfsobj.GetBool ("C2");
		return player;
	}
	
	/// <summary>
	/// Fills only the owner ID, nickname and hero ID used for opponent list entries; every other
	/// field keeps the value VoUdColosseumPlayer's constructor gives it.
	/// </summary>
	public VoUdColosseumPlayer ConvertSimplePlayer(ISFSObject isfsobj)
	{
		VoUdColosseumPlayer player = new VoUdColosseumPlayer ();
		player.OwnerPlayerID = isfsobj.GetDouble ("C1");
		player.NickName = isfsobj.GetUtfString ("C2");
		player.EHeroID = isfsobj.GetInt ("C3");
		return player;
	}
	
	/// <summary>
	/// Reads the keys I1 to I3. ScColosseumBuyItem and ScColosseumHeroInfo both use it, so a change
	/// to this layout affects both handlers.
	/// </summary>
	public VoUdColosseumItem ConvertItem(ISFSObject dt)
	{
		VoUdColosseumItem item = new VoUdColosseumItem ();
		item.OwnerColosseumItemID = dt.GetDouble ("I1");
		item.EColosseumItemID = dt.GetInt ("I2");
		item.Count = dt.GetInt ("I3");
		return item;
	}
	
	/// <summary>
	/// The "H2" int array needs at least 22 entries. Positions 1 to 6 are skipped, and positions 17
	/// to 21 are written into the new hero's EColosseumItemID array, which therefore must already
	/// hold five slots when VoUdHero is constructed.
	/// </summary>
	public VoUdHero ConvertHero(ISFSObject dt)
	{
		VoUdHero hero = new VoUdHero ();
		hero.OwnerHeroID = dt.GetDouble ("H1");
		int[] heroInfo = dt.GetIntArray ("H2");
		hero.EHeroID = heroInfo [0];
		hero.LeaderShip = heroInfo [7];
		hero.Brave = heroInfo [8];
		hero.Intellect = heroInfo [9];
		hero.SoldierCount = heroInfo [10];
		hero.NormalAttack = heroInfo [11];
		hero.NormalDefence = heroInfo [12];
		hero.SkillAttack = heroInfo [13];
		hero.SkillDefence = heroInfo [14];
		hero.MagicAttack = heroInfo [15];
		hero.MagicDefence = heroInfo [16];
		hero.EColosseumItemID [0] = heroInfo [17];
		hero.EColosseumItemID [1] = heroInfo [18];
		hero.EColosseumItemID [2] = heroInfo [19];
		hero.EColosseumItemID [3] = heroInfo [20];
		hero.EColosseumItemID [4] = heroInfo [21];
		return hero;
	}
	
	/// <summary>
	/// IsWin and Ranking are kept as ints exactly as sent.
	/// </summary>
	public VoUdColosseumReplay ConvertReplay(ISFSObject dt)
	{
		VoUdColosseumReplay replay = new VoUdColosseumReplay ();
		replay.OwnerColosseumReplayID = dt.GetDouble ("R1");
		replay.StartTime = dt.GetDouble ("R2");
		replay.AttackNickName = dt.GetUtfString ("R3");
		replay.AttackPlayerID = dt.GetDouble ("R4");
		replay.DefenceNickName = dt.GetUtfString ("R5");
		replay.DefencePlayerID = dt.GetDouble ("R6");
		replay.IsWin = dt.GetInt ("R7");
		replay.Ranking = dt.GetInt ("R8");
		
		return replay;
	}
	
	public VoUdColosseumBattleFormation ConvertBattleFormation(ISFSObject dt)
	{
		VoUdColosseumBattleFormation formation = new VoUdColosseumBattleFormation ();
		formation.EBattleFormationID = dt.GetInt ("C1");
		// Maps keys C2 to C6 onto hero slots 0 to 4: i = 1 gives tmp = 2, so key "C2" goes to slot
		// 0; i = 5 reads "C6" into slot 4. C1 and C7 lie outside this range because they hold the
		// formation ID and the selection flag.
		for (int i = 1; i < 6; i++) {
			int tmp = i + 1;
			formation.SetOwnerHeroID (i - 1, dt.GetDouble ("C" + tmp.ToString ()));
		}

		formation.IsSelected = dt.GetInt ("C7");
		return formation;
	}
	
	/// <summary>
	/// Each info packet replaces the opponent and replay lists rather than appending to them, since
	/// both lists are cleared before refilling. The event is raised only after the player, the
	/// opponents and the replays are all stored.
	/// </summary>
	public void ScColosseumInfo(ISFSObject dt)
	{
		ISFSObject C1 = dt.GetSFSObject ("C1");
		VoUdColosseumPlayer player = ConvertPlayer (C1);
		UserDataManager.GetInstance ().Colosseum.SetPlayerColosseum (player);
		
		// 상대
		UserDataManager.GetInstance ().Colosseum.ClearPlayersList ();
		// An empty "C2" array leaves the opponent list empty after the clear above.
		ISFSArray array = dt.GetSFSArray ("C2");
		for (int i = 0; i < array.Size(); i++) {
			ISFSObject tmp = array.GetSFSObject (i);
			VoUdColosseumPlayer otherPlayer = ConvertSimplePlayer (tmp);
			UserDataManager.GetInstance ().Colosseum.AddOtherPlayer (otherPlayer);
		}
		
		// 배속 정보
		UserDataManager.GetInstance ().Colosseum.ClearReplayList ();
		ISFSArray replayarray = dt.GetSFSArray ("C3");
		for (int i = 0; i < replayarray.Size(); i++) {
			ISFSObject tmp = replayarray.GetSFSObject (i);
			VoUdColosseumReplay replay = ConvertReplay (tmp);
			UserDataManager.GetInstance ().Colosseum.AddReplay (replay);
		}
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnBattleArenaIinfoAction ();
	}
	
	/// <summary>
	/// Stores the new daily maximum from C1 and passes C2 straight to Player.UpdatePoint; no event
	/// is raised.
	/// </summary>
	public void ScColosseumBuyCount(ISFSObject dt)
	{
		int maxvalue = dt.GetInt ("C1");
		UserDataManager.GetInstance ().Colosseum.SetMaxBattleCount (maxvalue);
		
		int point = dt.GetInt ("C2");
		UserDataManager.GetInstance ().Player.UpdatePoint (point);
	}
	
	public void ScColosseumRequital(ISFSObject dt)
	{
		// Marks the reward as received on the stored player object before any value is read from
		// the payload.
		UserDataManager.GetInstance ().Colosseum._playerColosseum.ReceiveRequital = true;
		
		int coin = dt.GetInt ("C1");
		int fame = dt.GetInt ("C2");
		int point = dt.GetInt ("C3");
		
		// C6 is optional and, when present, is passed to UpdatePoint before the coin, fame and
		// stat point values are applied.
		if (!dt.IsNull ("C6"))
		{
			int upDiamond = dt.GetInt ("C6");
			UserDataManager.GetInstance ().Player.UpdatePoint (upDiamond);
		}

		// The gains must be computed here, before UpdateCoin, SetStatPoint and UpdateFame
		// overwrite the stored values with the new totals. Otherwise each difference would be
		// zero. Example: stored coin 500 and C1 = 800 give tmpcoin 300, which the popup shows.
		int tmpcoin = coin - UserDataManager.GetInstance ().Player.GetCoin();
		int tmpFame = fame - UserDataManager.GetInstance ().Player.GetFame ();
		int tmpPoint = point - UserDataManager.GetInstance ().Colosseum.GetStatPoint ();
		
		UserDataManager.GetInstance ().Player.UpdateCoin (coin);
		UserDataManager.GetInstance ().Colosseum.SetStatPoint (point);
		UserDataManager.GetInstance ().Player.UpdateFame (fame);
		

		
		
		// The VIP prefix is built only when the level's ColosseumRequitalPN is above 1: 1.5
		// produces the prefix, while 1.0 leaves vipstr empty.
		VoGdVIP vip = GameDataManager.GetInstance ().GetVIPByLevel (UserDataManager.GetInstance ().Player.GetEVIPID () );
		string vipstr = string.Empty;
		if (vip.ColosseumRequitalPN > 1f)	{
			vipstr = Util.CommonUtil.GetInstance ().ConvTagMsg (
				GameDataManager.GetInstance ().GetLang ("UI_VIP_BONUS2"),
				vip.Level.ToString (), vip.ColosseumRequitalPN.ToString ());
		}
		
		// Only positive gains are listed, joined with ", " only when something already precedes
		// them; zero or negative differences add nothing.
		string contents = string.Empty;
		if (tmpcoin>0)
		{
			contents += Util.CommonUtil.GetInstance ().ConvTagMsg (
				GameDataManager.GetInstance ().GetLang ("UI_MSGBOX_PORT_PRODUCT2"),
				tmpcoin.ToString ());;
		}
		
		if (tmpFame>0)
		{
			if (contents==string.Empty)
				contents += Util.CommonUtil.GetInstance ().ConvTagMsg (
					GameDataManager.GetInstance ().GetLang ("UI_MSGBOX_PORT_PRODUCT4"),
					tmpFame.ToString ());
			else
				contents +=  ", " + Util.CommonUtil.GetInstance ().ConvTagMsg (
					GameDataManager.GetInstance ().GetLang ("UI_MSGBOX_PORT_PRODUCT4"),
					tmpFame.ToString ());;
		}
		
		if (tmpPoint>0)
		{
			if (contents==string.Empty)
				contents += Util.CommonUtil.GetInstance ().ConvTagMsg (
					GameDataManager.GetInstance ().GetLang ("UI_COLOSSEUM_POINT"),
					tmpPoint.ToString ());
			else
				contents +=  ", " + Util.CommonUtil.GetInstance ().ConvTagMsg (
					GameDataManager.GetInstance ().GetLang ("UI_COLOSSEUM_POINT"),
					tmpPoint.ToString ());
		}

		// Runs only when the Config.Update_Jewelry flag is on and C4 is present. C5 is then read
		// as the count, added to the item store and appended to the text with the jewelry's
		// localized name.
		if(Config.Update_Jewelry && !dt.IsNull ("C4"))
		{
			int tmpJewelryID = dt.GetInt ("C4");
			VoGdJewelry egdJewelry = GameDataManager.GetInstance ().GetJewelry(tmpJewelryID);
			int tmpJewelryCount = dt.GetInt ("C5");;
			UserDataManager.GetInstance ().Item.AddJewelryCount(tmpJewelryID, tmpJewelryCount);
			
			contents += ", " + GameDataManager.GetInstance ().GetLang (egdJewelry.Name) + " x" + tmpJewelryCount;
		}
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnColosseumRequitalAction ();
		// The popup text is the VIP prefix followed directly by the gains list, and it opens after
		// the arena event.
		PopupEventDispatcher.GetInstance ().OpenAlarmPopEventAction (vipstr + contents, false);
	}
	
	/// <summary>
	/// Passes C1 to UpdatePoint, resets the battle time through InitBattleTime, then raises the
	/// init time event.
	/// </summary>
	public void ScColosseumInitTime(ISFSObject dt)
	{
		int fame = dt.GetInt ("C1");
		UserDataManager.GetInstance ().Player.UpdatePoint (fame);
		UserDataManager.GetInstance ().Colosseum.InitBattleTime ();
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnColosseumInitTimeAction ();
	}
	
	public void ScColosseumBattle(ISFSObject dt)
	{
		// 전투 데이터
		ISFSObject C1 = dt.GetSFSObject ("C1");
		// Both battle sides are built by SMReceiveManager.AddBattleInfo from C1 (own side) and C2
		// (enemy side).
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(C1);
		ISFSObject C2 = dt.GetSFSObject ("C2");
		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(C2);
		
		// 승리여부
		int winValue = dt.GetInt ("C3");
		UserDataManager.GetInstance().ResourceBattleIsWin = winValue;
		
		int attackremainHp = dt.GetInt ("C4");
		UserDataManager.GetInstance().ResourceBattleAttHp = attackremainHp;
		
		int defenceremainHp = dt.GetInt ("C5");
		UserDataManager.GetInstance().ResourceBattleDefHp = defenceremainHp;
		
		// The seed is stored on GameDataManager with the other results; ScColosseumReplay sets the
		// same field from its own payload.
		GameDataManager.GetInstance ().RandomSeed = dt.GetInt ("C6");
		
		Debug.Log ("ServReceive ==> RandomSeed : " + GameDataManager.GetInstance ().RandomSeed
		                           + ", attHp : " + attackremainHp
		                           + ", defHp : " + defenceremainHp);
		// The opponent list is then replaced from C8 in the same clear-and-refill way as
		// ScColosseumInfo.
		UserDataManager.GetInstance().Colosseum.SetBattleRemainTime(dt.GetInt ("C7"));
		
		UserDataManager.GetInstance().Colosseum.ClearPlayersList();
		ISFSArray array = dt.GetSFSArray ("C8");
		for (int i = 0; i < array.Size(); i++) {
			ISFSObject tmp = array.GetSFSObject (i);
			VoUdColosseumPlayer otherPlayer = ConvertSimplePlayer (tmp);
			UserDataManager.GetInstance ().Colosseum.AddOtherPlayer (otherPlayer);
		}
		
		// C9 to C12 overwrite ranking point, stat point, battle count and ranking one at a time.
		UserDataManager.GetInstance().Colosseum.SetRankingPoint(dt.GetInt ("C9"));
		UserDataManager.GetInstance().Colosseum.SetStatPoint(dt.GetInt ("C10"));
		UserDataManager.GetInstance().Colosseum.SetBattleCount(dt.GetInt ("C11"));
		UserDataManager.GetInstance().Colosseum.SetRanking(dt.GetInt ("C12"));
		
		// The event is raised before ColosseumBatle and ScreenChange = 4 are set, and those two
		// writes come last, after all battle data is in place.
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnColosseumBattleAction (false);
		
		GameDataManager.GetInstance().ColosseumBatle=true;
		GameDataManager.GetInstance().ScreenChange = 4;
	}
	
	/// <summary>
	/// Replays end with the same screen switch as live battles, but the seed, HP and result come
	/// from the nested C1 object under R keys. The opponent list and the player's points are left
	/// untouched.
	/// </summary>
	public void ScColosseumReplay(ISFSObject dt)
	{
		ISFSObject C1 = dt.GetSFSObject ("C1");
		
		GameDataManager.GetInstance ().RandomSeed = C1.GetInt ("R1");
		int attackremainHp = C1.GetInt ("R2");
		UserDataManager.GetInstance().ResourceBattleAttHp = attackremainHp;
		
		int defenceremainHp = C1.GetInt ("R3");
		UserDataManager.GetInstance().ResourceBattleDefHp = defenceremainHp;
		
		// 승리여부
		UserDataManager.GetInstance().ResourceBattleIsWin = C1.GetInt ("R4");
		string myname = C1.GetUtfString ("R5");
		double myid = C1.GetDouble ("R6");
		string othername = C1.GetUtfString ("R7");
		double otherid = C1.GetDouble ("R8");
		
		// Own side and enemy side come from C2 and C3 here, where a live battle uses C1 and C2.
		ISFSObject C2 = dt.GetSFSObject ("C2");
		UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(C2);
		ISFSObject C3 = dt.GetSFSObject ("C3");
		UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(C3);
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnColosseumBattleAction (false);
		GameDataManager.GetInstance().ColosseumBatle=true;
		GameDataManager.GetInstance().ScreenChange = 4;
	}
	
	/// <summary>
	/// Name, level and title come from R1 to R3, while the owner ID comes from the caller. R4 is
	/// looked up as a formation in game data, and that formation's EResearchID selects the research
	/// row.
	/// </summary>
	public BattleUserData GetReplayPlayer(ISFSObject dt, double ownerplayerid)
	{
		BattleUserData battleUserData = new BattleUserData ();

		battleUserData.PlayerName = dt.GetUtfString ("R1");
		battleUserData.OwnerPlayerID = ownerplayerid;
		battleUserData.PlayerLevel = dt.GetInt ("R2");
		battleUserData.EPlayerTitleID = dt.GetInt ("R3");
		
		VoGdBattleFormaion formationData = GameDataManager.GetInstance ().GetBattleFormationData (dt.GetInt ("R4"));
		VoGdResearch researchdata = GameDataManager.GetInstance ().GetResearchData (formationData.EResearchID);

		// 연구에 대한 정보가 없어서 임시 정보로 입력함
		battleUserData.Research11 = 10;
		battleUserData.Research15 = 10;
		battleUserData.Research16 = 10;
		battleUserData.Research17 = 10;
		battleUserData.Research18 = 10;
		battleUserData.Research19 = 10;
		battleUserData.Research20 = 10;
		battleUserData.Research21 = 10;
		battleUserData.Research22 = 10;
		
		// Research 적용
		battleUserData.Critical = researchdata.DefaultCritical * battleUserData.Research18;
		
		// FormationId comes from the looked-up formation's idx, not from the R4 value directly.
		battleUserData.FormationId = formationData.idx;
		
		// Each of H1 to H5 is optional and handled in key order, so HeroDataList gains between
		// zero and five entries and missing slots leave no gap.
		if (!dt.IsNull ("H1")) {
			SetReplayHero (dt.GetSFSObject ("H1"), formationData, battleUserData);
		}
		if (!dt.IsNull ("H2")) {
			SetReplayHero (dt.GetSFSObject ("H2"), formationData, battleUserData);
		}
		if (!dt.IsNull ("H3")) {
			SetReplayHero (dt.GetSFSObject ("H3"), formationData, battleUserData);
		}
		if (!dt.IsNull ("H4")) {
			SetReplayHero (dt.GetSFSObject ("H4"), formationData, battleUserData);
		}
		if (!dt.IsNull ("H5")) {
			SetReplayHero (dt.GetSFSObject ("H5"), formationData, battleUserData);
		}
		
		return battleUserData;
	}
	
	/// <summary>
	/// "H1" must be an int array of at least 19 entries, and "H2" a double array of at least five.
	/// The finished hero is appended to battleUserData.HeroDataList.
	/// </summary>
	public void SetReplayHero(ISFSObject dt, VoGdBattleFormaion eformation, BattleUserData battleUserData)
	{
		int[] tmpShipArray = dt.GetIntArray ("H1");
			
		int shipidx = tmpShipArray [0];
		
		// DetailFormation에서 배치 index 정보 받음
		int formationindex = 0;
		// A slot number from 1 to 5 chooses the matching OpenSlotIndex of the formation: shipidx 3
		// gives OpenSlotIndex3. Any other value leaves FormationIndex at 0.
		if (shipidx == 1) {
			formationindex = eformation.OpenSlotIndex1;
		} else if (shipidx == 2) {
			formationindex = eformation.OpenSlotIndex2;
		} else if (shipidx == 3) {
			formationindex = eformation.OpenSlotIndex3;
		} else if (shipidx == 4) {
			formationindex = eformation.OpenSlotIndex4;
		} else if (shipidx == 5) {
			formationindex = eformation.OpenSlotIndex5;
		}
		
		// Element 1 goes to the BattleHeroData constructor; elements 2 to 18 fill the stats below
		// by position.
		BattleHeroData BattleHero = new BattleHeroData (tmpShipArray [1]);
		BattleHero.FormationIndex = formationindex;
		BattleHero.HeroLevel = tmpShipArray [2];
		BattleHero.SoldierTitleID = tmpShipArray [3];
		BattleHero.SolderCount = tmpShipArray [4];
		BattleHero.SumNormalAttack = tmpShipArray [5];
		BattleHero.SumNormalDefence = tmpShipArray [6];
		BattleHero.SumSkillAttack = tmpShipArray [7];
		BattleHero.SumSkillDefence = tmpShipArray [8];
		BattleHero.SumMagicAttack = tmpShipArray [9];
		BattleHero.SumMagicDefence = tmpShipArray [10];
		// The maximum troop count is copied from the starting count, so both are equal when the
		// hero is built.
		BattleHero.MaxSolderCount = BattleHero.SolderCount;
		
		// 보기 샤프에서 쓰이는 수치
		// leadership brave intellect baseleadership basebrave baseintellect PercentAttack PercentDefence
		BattleHero.SumLeaderShip = tmpShipArray [11];
		BattleHero.SumBrave = tmpShipArray [12];
		BattleHero.SumIntellect = tmpShipArray [13];
		BattleHero.BaseLeaderShip = tmpShipArray [14];
		BattleHero.BaseBrave = tmpShipArray [15];
		BattleHero.BaseIntellect = tmpShipArray [16];
		BattleHero.PercentAttack = tmpShipArray [17];
		BattleHero.PercentDefence = tmpShipArray [18];
		
		// Positions 0 to 4 of the double array fill damage reduction, evasion, critical, counter
		// and resist in that order.
		double[] itemArray = dt.GetDoubleArray ("H2");
		BattleHero.DecreaseDamage = itemArray [0];
		BattleHero.Evasion = itemArray [1];
		BattleHero.Critical = itemArray [2];
		BattleHero.CounterAttack = itemArray [3];
		BattleHero.Resist = itemArray [4];
		
		battleUserData.HeroDataList.Add (BattleHero);
	}
	
	/// <summary>
	/// Builds the same result as GetReplayPlayer but from S keys: name S1, owner ID S8, formation
	/// S2 and heroes S3 to S7. Level and title are fixed at 1.
	/// </summary>
	public BattleUserData ReceiveColosseumBattleData(ISFSObject dt)
	{
		BattleUserData battleUserData = new BattleUserData ();
		battleUserData.PlayerName = dt.GetUtfString ("S1");
		battleUserData.OwnerPlayerID = dt.GetDouble ("S8");
		battleUserData.PlayerLevel = 1;
		battleUserData.EPlayerTitleID = 1;
		int formationId = dt.GetInt ("S2");
		VoGdBattleFormaion formationData = GameDataManager.GetInstance ().GetBattleFormationData (formationId);
		VoGdResearch researchdata = GameDataManager.GetInstance ().GetResearchData (formationData.EResearchID);

		// 연구에 대한 정보가 없어서 임시 정보로 입력함
		battleUserData.Research11 = 10;
		battleUserData.Research15 = 10;
		battleUserData.Research16 = 10;
		battleUserData.Research17 = 10;
		battleUserData.Research18 = 10;
		battleUserData.Research19 = 10;
		battleUserData.Research20 = 10;
		battleUserData.Research21 = 10;
		battleUserData.Research22 = 10;
		
		// Research 적용
		battleUserData.Critical = researchdata.DefaultCritical * battleUserData.Research18;
		
		// Uses the S2 value directly, where GetReplayPlayer uses formationData.idx.
		battleUserData.FormationId = formationId;

		ISFSObject objectHero1 = dt.GetSFSObject ("S3");
		// Hero objects are checked against null rather than with IsNull; each null one is skipped,
		// and the rest are added in key order.
		if (objectHero1 != null) {
			ReceiveBattleHeroData (objectHero1, formationData, battleUserData);
		}
		
		ISFSObject objectHero2 = dt.GetSFSObject ("S4");
		if (objectHero2 != null) {
			ReceiveBattleHeroData (objectHero2, formationData, battleUserData);
		}
		
		ISFSObject objectHero3 = dt.GetSFSObject ("S5");
		if (objectHero3 != null) {
			ReceiveBattleHeroData (objectHero3, formationData, battleUserData);
		}
		
		ISFSObject objectHero4 = dt.GetSFSObject ("S6");
		if (objectHero4 != null) {
			ReceiveBattleHeroData (objectHero4, formationData, battleUserData);
		}
		
		ISFSObject objectHero5 = dt.GetSFSObject ("S7");
		if (objectHero5 != null) {
			ReceiveBattleHeroData (objectHero5, formationData, battleUserData);
		}
		
		return battleUserData;
	}
	
	/// <summary>
	/// Reads the same array layout as SetReplayHero, so a change to the hero layout must be made in
	/// both methods.
	/// </summary>
	public void ReceiveBattleHeroData(ISFSObject dt, VoGdBattleFormaion eformation, BattleUserData battleUserData)
	{
		int[] tmpShipArray = dt.GetIntArray ("H1");
		
		int shipidx = tmpShipArray [0];
		
		// DetailFormation에서 배치 index 정보 받음
		int formationindex = 0;
		if (shipidx == 1) {
			formationindex = eformation.OpenSlotIndex1;
		} else if (shipidx == 2) {
			formationindex = eformation.OpenSlotIndex2;
		} else if (shipidx == 3) {
			formationindex = eformation.OpenSlotIndex3;
		} else if (shipidx == 4) {
			formationindex = eformation.OpenSlotIndex4;
		} else if (shipidx == 5) {
			formationindex = eformation.OpenSlotIndex5;
		}
		
		BattleHeroData BattleHero = new BattleHeroData (tmpShipArray [1]);
		BattleHero.FormationIndex = formationindex;
		BattleHero.HeroLevel = tmpShipArray [2];
		BattleHero.SoldierTitleID = tmpShipArray [3];
		BattleHero.SolderCount = tmpShipArray [4];
		BattleHero.SumNormalAttack = tmpShipArray [5];
		BattleHero.SumNormalDefence = tmpShipArray [6];
		BattleHero.SumSkillAttack = tmpShipArray [7];
		BattleHero.SumSkillDefence = tmpShipArray [8];
		BattleHero.SumMagicAttack = tmpShipArray [9];
		BattleHero.SumMagicDefence = tmpShipArray [10];
		BattleHero.MaxSolderCount = BattleHero.SolderCount;
		
		// 보기 샤프에서 쓰이는 수치
		BattleHero.SumLeaderShip = tmpShipArray [11];
		BattleHero.SumBrave = tmpShipArray [12];
		BattleHero.SumIntellect = tmpShipArray [13];
		BattleHero.BaseLeaderShip = tmpShipArray [14];
		BattleHero.BaseBrave = tmpShipArray [15];
		BattleHero.BaseIntellect = tmpShipArray [16];
		BattleHero.PercentAttack = tmpShipArray [17];
		BattleHero.PercentDefence = tmpShipArray [18];
		
		double[] itemArray = dt.GetDoubleArray ("H2");
		BattleHero.DecreaseDamage = itemArray [0];
		BattleHero.Evasion = itemArray [1];
		BattleHero.Critical = itemArray [2];
		BattleHero.CounterAttack = itemArray [3];
		BattleHero.Resist = itemArray [4];
		
		battleUserData.HeroDataList.Add (BattleHero);
	}
	
	/// <summary>
	/// C1 and C2 are applied first. C3 (an item) is checked before C4 (a hero), so only the item is
	/// handled when both are present. The event's first argument is 0 for an item and 1 for a hero.
	/// When neither key is present, no event is raised.
	/// </summary>
	public void ScColosseumBuyItem(ISFSObject dt)
	{
		int statpoint = dt.GetInt ("C1");
		UserDataManager.GetInstance ().Colosseum.SetStatPoint (statpoint);
		
		int fame = dt.GetInt ("C2");
		UserDataManager.GetInstance ().Player.UpdatePoint(fame);
		
		if(!dt.IsNull ("C3"))
		{
			VoUdColosseumItem item = ConvertItem (dt.GetSFSObject ("C3"));

			UserDataManager.GetInstance ().Colosseum.AddItem (item);
			
			EventDispatcher.ArenaEventDispatcher.GetInstance ().OnBuyArenaItemAction (0, item.EColosseumItemID);
		} 
		else if(!dt.IsNull ("C4"))
		{
			VoUdHero hero = SMReceiveManager.GetInstance ().AddNewHero (dt.GetSFSObject ("C4"));
			
			EventDispatcher.ArenaEventDispatcher.GetInstance ().OnBuyArenaItemAction (1, hero.EHeroID);
		}
		
		
		
	}
	
	/// <summary>
	/// Items from C2 are added without clearing the store first, and C1 is not read. The event is
	/// raised even when the array is empty.
	/// </summary>
	public void ScColosseumHeroInfo(ISFSObject dt)
	{
		ISFSArray array = dt.GetSFSArray ("C2");

		for (int i = 0; i < array.Size(); i++) {
			ISFSObject item = array.GetSFSObject (i);
			VoUdColosseumItem eitem = ConvertItem (item);
			
			UserDataManager.GetInstance ().Colosseum.AddItem (eitem);
		}
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnArenaSettingInfoAction ();
	}
	
	/// <summary>
	/// Only the stat point is stored here; the hero ID and the C3 stat array are passed to
	/// listeners through the event.
	/// </summary>
	public void ScColosseumSetHeroStat(ISFSObject dt)
	{
		int statpoint = dt.GetInt ("C1");
		UserDataManager.GetInstance ().Colosseum.SetStatPoint (statpoint);
		
		double heroid = dt.GetDouble ("C2");
		int[] herotmp = dt.GetIntArray ("C3");
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnArenaSettingStatAction(heroid, herotmp);
	}
	
	/// <summary>
	/// Resets the hero's stats locally with InitStat. It writes the new stat point straight into
	/// the StatPoint field, and UpdatePoint receives C2.
	/// </summary>
	public void ScColosseumReturnHeroStat(ISFSObject dt)
	{
		double OwnerHeroId = dt.GetDouble ("C1");
		VoUdHero hero = UserDataManager.GetInstance ().Hero.GetHero (OwnerHeroId);
		hero.InitStat ();
		
		int fame = dt.GetInt ("C2");
		
		// Captured before the overwrite so the popup can show the refund: a stored 3 and a C3 of
		// 15 display "+12" in place of "{1}".
		int backupStat = UserDataManager.GetInstance ().Colosseum.GetStatPoint();
		
		int resetStatPoint = dt.GetInt ("C3");
		UserDataManager.GetInstance ().Colosseum._playerColosseum.StatPoint = resetStatPoint;

		UserDataManager.GetInstance ().Player.UpdatePoint (fame);	
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnArenaSettingReturnAction(OwnerHeroId);
		
		string contents = GameDataManager.GetInstance ().GetLang("UI_COLOSSEUM_POINT");
		contents = contents.Replace("{1}", "+" + (resetStatPoint - backupStat));
		PopupEventDispatcher.GetInstance ().OpenAlarmPopEventAction (contents, false);
	}
	
	/// <summary>
	/// Puts the C3 item ID into the given slot of the hero and sets its count to C4. An optional
	/// C5/C6 pair sets a second item's count as well.
	/// </summary>
	public void ScColosseumEquipItem(ISFSObject dt)
	{
		double OwnerHeroID = dt.GetDouble ("C1");
		int slotidx = dt.GetInt ("C2");
		int equipedItemId = dt.GetInt ("C3");
		int equipedItemCount = dt.GetInt ("C4");
			
		UserDataManager.GetInstance ().Colosseum.SetEquipItem(OwnerHeroID, slotidx, equipedItemId);
		UserDataManager.GetInstance ().Colosseum.SetItemCount(equipedItemId, equipedItemCount);
		
		if(!dt.IsNull ("C5"))
		{
			int slideItemId = dt.GetInt ("C5");
			int slideItemCount = dt.GetInt ("C6");
			UserDataManager.GetInstance ().Colosseum.SetItemCount(slideItemId, slideItemCount);
		}
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnScColosseumEquipItemtAction();
	}
	
	/// <summary>
	/// Writing item ID 0 empties the slot; C3 and C4 then set the count for that item ID, and the
	/// equip event is reused.
	/// </summary>
	public void ScColosseumReleaseItem(ISFSObject dt)
	{
		double OwnerHeroID = dt.GetDouble ("C1");
		int slotidx = dt.GetInt ("C2");
		UserDataManager.GetInstance ().Colosseum.SetEquipItem(OwnerHeroID, slotidx, 0);
		
		int slideItemId = dt.GetInt ("C3");
		int slideItemCount = dt.GetInt ("C4");
		UserDataManager.GetInstance ().Colosseum.SetItemCount(slideItemId, slideItemCount);
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnScColosseumEquipItemtAction();
	}
	
	/// <summary>
	/// Also stores ID 0 in the opened slot and the new stat point from C3, then raises the same
	/// equip event.
	/// </summary>
	public void ScColosseumOpenSlot(ISFSObject dt)
	{
		double OwnerHeroID = dt.GetDouble ("C1");
		int slotidx = dt.GetInt ("C2");
		UserDataManager.GetInstance ().Colosseum.SetEquipItem(OwnerHeroID, slotidx, 0);
		
		int statpoint = dt.GetInt ("C3");
		UserDataManager.GetInstance ().Colosseum.SetStatPoint(statpoint);
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnScColosseumEquipItemtAction();
	}
	
	/// <summary>
	/// Empties all of the hero's slots first; the stat point is saved before SetStatPoint so the
	/// popup can show the gain the same way as ScColosseumReturnHeroStat.
	/// </summary>
	public void ScColosseumInitSlot(ISFSObject dt)
	{
		double OwnerHeroID = dt.GetDouble ("C1");
		UserDataManager.GetInstance ().Colosseum.InitItemSlot(OwnerHeroID);
		
		int backupStat = UserDataManager.GetInstance ().Colosseum.GetStatPoint();
		
		int statpoint = dt.GetInt ("C2");
		UserDataManager.GetInstance ().Colosseum.SetStatPoint(statpoint);
		
		int fame = dt.GetInt ("C3");
		UserDataManager.GetInstance ().Player.UpdatePoint(fame);
		
		int[] itemids = dt.GetIntArray ("C4");
		int[] itemcount = dt.GetIntArray ("C5");
		// C4 and C5 are parallel arrays matched by index; a C5 shorter than C4 throws
		// IndexOutOfRangeException.
		for (int i = 0; i < itemids.Length; i++) {
			UserDataManager.GetInstance ().Colosseum.SetItemCount(itemids[i], itemcount[i]);
		}
		
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnScColosseumEquipItemtAction();
		
		string contents = GameDataManager.GetInstance().GetLang("UI_COLOSSEUM_POINT");
		contents = contents.Replace("{1}", "+" + (statpoint - backupStat));
		PopupEventDispatcher.GetInstance ().OpenAlarmPopEventAction (contents, false);
		
	}
	
	/// <summary>
	/// Passes C1 to UpdatePoint and stores the two remaining counts. The three rolled stats go into
	/// temporary storage through SetTmpRandomStat, and the separate ScColosseumSetRandomStat
	/// handler supplies the values passed to SetRandomStat.
	/// </summary>
	public void ScColosseumRandom(ISFSObject dt)
	{
		int fame = dt.GetInt ("C1");
		UserDataManager.GetInstance ().Player.UpdatePoint(fame);
		
		int willleftcount = dt.GetInt ("C2");
		int warleftcount = dt.GetInt ("C3");
		UserDataManager.GetInstance ().Colosseum.SetRandomCount(willleftcount, warleftcount);
		
		double OwnerHeroID = dt.GetDouble ("C4");
		int willstat = dt.GetInt ("C5");
		int warstat = dt.GetInt ("C6");
		int iqstat = dt.GetInt ("C7");
		
		UserDataManager.GetInstance ().Colosseum.SetTmpRandomStat(OwnerHeroID, willstat, warstat, iqstat);
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnArenaSettingRandomAction (OwnerHeroID);
	}
	
	/// <summary>
	/// Passes the three plain values and the three "_n" values to SetRandomStat in the order read,
	/// C2 to C7.
	/// </summary>
	public void ScColosseumSetRandomStat(ISFSObject dt)
	{
		double OwnerHeroID = dt.GetDouble ("C1");
		int Leadership = dt.GetInt ("C2");
		int Brave = dt.GetInt ("C3");
		int Intellect = dt.GetInt ("C4");
		int Leadership_n = dt.GetInt ("C5");
		int Brave_n = dt.GetInt ("C6");
		int Intellect_n = dt.GetInt ("C7");
		
		UserDataManager.GetInstance ().Colosseum.SetRandomStat(OwnerHeroID, Leadership, Brave, Intellect, Leadership_n, Brave_n, Intellect_n);
		EventDispatcher.ArenaEventDispatcher.GetInstance ().OnArenaSettingApplyAction (OwnerHeroID);
	}

	/// <summary>
	/// Formations are appended without clearing the list, and the load-complete flag is set before
	/// the network event is raised.
	/// </summary>
	public void ScColosseumFormationInfo(ISFSObject dt)
	{
		// 로비 - 편성에서 호출되는 패킷 수신
		ISFSArray array = dt.GetSFSArray ("C1");
		for (int i = 0; i < array.Size(); i++)
		{
			ISFSObject item = array.GetSFSObject (i);
			UserDataManager.GetInstance().Colosseum.AddColosseumBattleFormation(ConvertBattleFormation (item));
		}
		
		GameDataManager.GetInstance().IsColosseumBattleFormationLoadComp = true;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScColosseumFormationInfoAction ();
	}
	
	public void ScColosseumSelectFormation(ISFSObject dt)
	{
		// 로비 - 편성에서 호출되는 패킷 수신
		int idx = dt.GetInt ("C1");
		List<VoUdColosseumBattleFormation> formationList = UserDataManager.GetInstance().Colosseum.GetBattleFormationList();
		
		// Exactly those formations whose ID equals C1 get 1 and all others get 0, so an unknown ID
		// leaves none selected.
		foreach(VoUdColosseumBattleFormation form in formationList)
		{
			if(form.EBattleFormationID == idx)
				form.IsSelected = 1;
			else
				form.IsSelected = 0;
		}
		
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScColosseumSelectFormationAction ();
	}

	/// <summary>
	/// C1 is passed unchanged as the first argument of every SetOwnerHeroID call; C3 is the third
	/// argument of the first call, and C4, when not -1, the third argument of a second call.
	/// </summary>
	public void ScColosseumHeroArrange(ISFSObject dt)
	{
		// 로비 - 편성에서 호출되는 패킷 수신
		int index = dt.GetInt ("C1");
		double selectedownerheroid = dt.GetDouble ("C2");
		int changeformationindex = dt.GetInt ("C3");
		int idx = dt.GetInt ("C4");

		// 허수가 날라 오는 경우가 있어 아이디가 -1 인경우 제거
		if (selectedownerheroid == -1) {
			UserDataManager.GetInstance ().Colosseum.SetOwnerHeroID (index, 0, changeformationindex);
		} else {
			UserDataManager.GetInstance ().Colosseum.SetOwnerHeroID (index, selectedownerheroid, changeformationindex);
		}
		
		// A second call writes hero ID 0 with C4 as its third argument. For example, C1 = 2, C2 =
		// 77, C3 = 1 and C4 = 3 produce the calls (2, 77, 1) and then (2, 0, 3).
		if (idx != -1) {
			UserDataManager.GetInstance ().Colosseum.SetOwnerHeroID (index, 0, idx);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScColosseumHeroArrangeAction ();
	}
}
