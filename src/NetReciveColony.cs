/*
 * Applies server replies for the colony (fortress) feature to the client's state. Each Sc handler
 * reads an Sfs2X object by short keys such as C1 or CS3 and writes the values into the
 * UserDataManager and GameDataManager singletons. It then signals the UI through
 * ColonyEventDispatcher or NetworkEventDispatcher, and in some cases calls a live view directly.
 * The Convert helpers turn nested server objects into value objects that the handlers add to those
 * shared stores. No handler depends on another having run first. Each one only needs its keys to
 * be present with the expected types and array lengths.
 */
using Model.GameData;
using Model.GameData.vo;
using Model.UserData;
using Model.UserData.vo;
using UnityEngine;
using EventDispatcher;

/// <summary>
/// Holds no state of its own. Every handler reads and writes the shared singletons, so a later
/// handler overwrites whatever an earlier one stored in the same field.
/// </summary>
public class NetReciveColony : NetReciveBase
{
	public NetReciveColony()
	{
	}
    // 城市资讯 
    public VoUdColonyCity ConvertColonyCity(Sfs2X.Entities.Data.ISFSObject isfsobj)
    {
        return new VoUdColonyCity(isfsobj.GetInt("C1"), isfsobj.GetInt("C2"));
    }

    /// <summary>
    /// Fills a full player colony record from C1 (a double), a flat int array under C2 and a
    /// scan-time array under C3. Unlike the other converters, it also writes scan times into the
    /// colony store as a side effect.
    /// </summary>
    public VoUdPlayerColony ConvertPlayerColony(Sfs2X.Entities.Data.ISFSObject isfsobj)
    {
        VoUdPlayerColony voPlayerColony = new VoUdPlayerColony();

        voPlayerColony.OwnerPlayerColonyID = isfsobj.GetDouble("C1"); // OwnerPlayerColonyID

        // Each position in C2 is a fixed field, so the array needs at least 22 entries (indices 0
        // to 21). A shorter array throws IndexOutOfRangeException partway through and leaves the
        // record half filled.
        int[] _status = isfsobj.GetIntArray("C2");
        voPlayerColony.ColonyPoint              = _status[0];
        voPlayerColony.Medal                    = _status[1];
        voPlayerColony.Bugle                    = _status[2];
        voPlayerColony.Cart                     = _status[3];
        voPlayerColony.Defence                  = _status[4];
        // These lines write into existing Explosive, PlunderCount and PlunderTime arrays rather
        // than assigning new ones. The record's constructor must therefore already give Explosive
        // three slots and the plunder arrays four.
        voPlayerColony.Explosive[0]             = _status[5];
        voPlayerColony.Explosive[1]             = _status[6];
        voPlayerColony.Explosive[2]             = _status[7];
        // The plunder data arrives interleaved as count and time pairs for slots 0 to 3. For
        // example, _status[12] and _status[13] become the count and time of slot 2.
        voPlayerColony.PlunderCount[0]          = _status[8];
        voPlayerColony.PlunderTime[0]           = _status[9];
        voPlayerColony.PlunderCount[1]          = _status[10];
        voPlayerColony.PlunderTime[1]           = _status[11];
        voPlayerColony.PlunderCount[2]          = _status[12];
        voPlayerColony.PlunderTime[2]           = _status[13];
        voPlayerColony.PlunderCount[3]          = _status[14];
        voPlayerColony.PlunderTime[3]           = _status[15];
        voPlayerColony.EColonyCityID            = _status[16];
        voPlayerColony.MoveRemainTime           = _status[17];
        voPlayerColony.BuyBugle                 = _status[18];
        voPlayerColony.BuyDefence               = _status[19];
        voPlayerColony.BuyCart                  = _status[20];
        voPlayerColony.BuyExplosive             = _status[21];



        // The array is kept on the record and also copied into the colony store, where position i
        // is stored for key i + 1. For example, [300, 0, 120] gives key 1 → 300, key 2 → 0 and key
        // 3 → 120. An empty array stores nothing.
        voPlayerColony.ScanEndTime = isfsobj.GetIntArray("C3");
        for (int i = 0; i < voPlayerColony.ScanEndTime.Length; i++)
        {
            UserDataManager.GetInstance().Colony.SetPlayerScanTime(i + 1, voPlayerColony.ScanEndTime[i]);
        }


        return voPlayerColony;
    }

    /// <summary>
    /// Reads the reduced form used for player lists: ID, name, level, country type, city and
    /// defence. Other fields keep their defaults from the record's constructor. ScColonyList,
    /// ScColonyAttack, ScNonPlayer and ScColonyExplosive all build their lists with it.
    /// </summary>
    public VoUdPlayerColony ConvertSimplePlayerColony(Sfs2X.Entities.Data.ISFSObject isfsobj)
    {
        VoUdPlayerColony voPlayerColony = new VoUdPlayerColony();

        voPlayerColony.OwnerPlayerColonyID      = isfsobj.GetDouble("C1"); // OwnerPlayerColonyID
        voPlayerColony.Name                     = isfsobj.GetUtfString("C2"); // Name
        voPlayerColony.Level                    = isfsobj.GetInt("C3"); // Level
        voPlayerColony.ECountryTypeID           = isfsobj.GetInt("C4"); // ECountryTypeID
        voPlayerColony.EColonyCityID            = isfsobj.GetInt("C5"); // EColonyCityID
        voPlayerColony.Defence                  = isfsobj.GetInt("C6"); // Defence

        return voPlayerColony;
    }


    
    /// <summary>
    /// Ranking entries use P keys instead of C keys. P6 is read as a bool, not an int.
    /// </summary>
    public VoUdColonyRanking ConvertColonyRanking(Sfs2X.Entities.Data.ISFSObject isfsobj)
    {
        VoUdColonyRanking voPlayerColonyRanking = new VoUdColonyRanking();        

        voPlayerColonyRanking.Ranking                     	= isfsobj.GetInt("P1"); // Ranking
		voPlayerColonyRanking.OwnerPlayerID                	= isfsobj.GetDouble("P2"); // OwnerPlayerID
		voPlayerColonyRanking.NickName                    	= isfsobj.GetUtfString("P3"); // NickName
		voPlayerColonyRanking.Level                     	= isfsobj.GetInt("P4"); // Level
		voPlayerColonyRanking.ColonyPoint                 	= isfsobj.GetInt("P5"); // ColonyPoint
		voPlayerColonyRanking.IsReceiveRequital			    = isfsobj.GetBool("P6");

        return voPlayerColonyRanking;
    }

    /// <summary>
    /// Used by none of the handlers shown here. It passes C1 and C2 straight to the VoUdColonyItem
    /// constructor.
    /// </summary>
    public VoUdColonyItem ConvertColonyItem(Sfs2X.Entities.Data.ISFSObject isfsobj)
    {        
		// value2 reads C1 and value3 reads C2.
		int value2 		= isfsobj.GetInt("C1");
		int value3		= isfsobj.GetInt("C2");
		return new VoUdColonyItem(value2, value3);        
    }


    /// <summary>
    /// 堡垒列表和个人堡垒资讯    
    /// </summary>
    /// <param name="dt"></param>
    public void ScColonyInfo(Sfs2X.Entities.Data.ISFSObject dt)
    {       

        // Each element of C1 becomes one city and is added to the store. Adding does not clear
        // existing cities first, so any clearing or deduplication is left to AddColonyCity.
        Sfs2X.Entities.Data.ISFSArray colonyCityList = dt.GetSFSArray("C1");

        for (int i = 0; i < colonyCityList.Size(); i++)
        {            
            Sfs2X.Entities.Data.ISFSObject tempComposeUnitObj = colonyCityList.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddColonyCity(ConvertColonyCity(tempComposeUnitObj));
        }

        // The player's own colony comes from the nested C2 object. Converting it also stores the
        // scan times as a side effect.
        Sfs2X.Entities.Data.ISFSObject playerColonyData = dt.GetSFSObject("C2");
        UserDataManager.GetInstance().Colony.SetPlayerColony(ConvertPlayerColony(playerColonyData));

        // C3 needs at least six ints. The first three are total points for keys 1, 2 and 3, and
        // the last three are day points for the same keys. ScColonyPoint reads this same layout.
        int[] _status = dt.GetIntArray("C3");
        UserDataManager.GetInstance().Colony.SetTotalPoint(1, _status[0]);
        UserDataManager.GetInstance().Colony.SetTotalPoint(2, _status[1]);
        UserDataManager.GetInstance().Colony.SetTotalPoint(3, _status[2]);
        UserDataManager.GetInstance().Colony.SetDayPoint(1, _status[3]);
        UserDataManager.GetInstance().Colony.SetDayPoint(2, _status[4]);
        UserDataManager.GetInstance().Colony.SetDayPoint(3, _status[5]);


        // The info event fires only after cities, the player's colony and the points are all
        // stored, so listeners read the new values.
        ColonyEventDispatcher.GetInstance().OnReciveColonyInforAction();


        // GameObject.Find returns null when no active object named "Colony(Clone)" exists. The
        // timer refresh then only runs while that colony view is on screen.
        GameObject vmObj = GameObject.Find("Colony(Clone)");

        if (vmObj)
        {
            vmObj.GetComponent<VMColony>().updateTimer();
        }

    }

    /// <summary>
    /// 堡垒内玩家列表 (包含自己)
    /// </summary>
    public void ScColonyList(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // C1 is the full list of players in the current fortress.
        Sfs2X.Entities.Data.ISFSArray playerColonyList = dt.GetSFSArray("C1");

        // The list is cleared before refilling, so it holds exactly the players in this reply. An
        // empty C1 leaves it empty.
        UserDataManager.GetInstance().Colony.ClearColonyPlayers();
        
        for (int i = 0; i < playerColonyList.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject playerObj = playerColonyList.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddColonyPlayers(ConvertSimplePlayerColony(playerObj));
        }

        // The player count and scan time are stored against the city ID from C2. Both go into the
        // same store that ConvertPlayerColony fills by position.
        int eColonyCityID       = dt.GetInt("C2"); // 堡垒id
        int playerCount         = dt.GetInt("C3"); // 玩家数量
        UserDataManager.GetInstance().Colony.UpdateColonyPlayerCount(eColonyCityID, playerCount);

        int scanEndTime         = dt.GetInt("C4"); // player 冷却时间
        UserDataManager.GetInstance().Colony.SetPlayerScanTime(eColonyCityID, scanEndTime);

        ColonyEventDispatcher.GetInstance().OnReciveColonyListAction();
    }
    /// <summary>
    /// 移动堡垒结果
    /// </summary>
    public void ScColonyMove(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // C1 to C3 describe the player's own move: its cost, the remaining wait and the target
        // city. All three go to the store in one call.
        int moveCost 		 = dt.GetInt("C1");
        int moveRemainTime 	 = dt.GetInt("C2");
        int moveToECOlonyCity = dt.GetInt("C3");

        UserDataManager.GetInstance().Colony.SetPlayerMoveCity(moveCost, moveRemainTime, moveToECOlonyCity);




        // C4 and C5 are a separate city update. That city's country type is overwritten, so a move
        // can change which side holds a city.
        int eColonyCityId_1 = dt.GetInt("C4");
        int eCountryTypeId_1 = dt.GetInt("C5");

        UserDataManager.GetInstance().Colony.SetCityECountryTypeID(eColonyCityId_1, eCountryTypeId_1);

       

        ColonyEventDispatcher.GetInstance().OnReciveColonyMoveAction();
    }
    /// <summary>
    /// 堡垒掠夺成功
    /// </summary>
    public void ScColonyPlunder(Sfs2X.Entities.Data.ISFSObject dt)
    {

        // The plunder count and time are stored per city ID. The colony point from C4 goes to the
        // player's point total rather than to a colony field.
        int eColonyCityID 	 = dt.GetInt("C1");
        int plunderCount 	 = dt.GetInt("C2");
        int plunderTime 	 = dt.GetInt("C3");

        UserDataManager.GetInstance().Colony.SetPlayerPlunderInfo(eColonyCityID, plunderCount, plunderTime);

        int colonyPoint     = dt.GetInt("C4");
        UserDataManager.GetInstance().Player.UpdatePoint(colonyPoint);

        int coin            = dt.GetInt("C5");
        // The difference is taken before UpdateCoin replaces the stored value, which is why it
        // must come first. For example, with 100 stored and 150 received, costCoin is 50, which is
        // the amount passed to the plunder event. Computed after the update, it would always be 0.
        int costCoin        = coin - UserDataManager.GetInstance().Player.GetCoin();
        UserDataManager.GetInstance().Player.UpdateCoin(coin);

        int exploit = dt.GetInt("C6");
        // Uses the same before-update difference as the coin step, applied to exploit.
        int costcExploit = exploit - UserDataManager.GetInstance().Player.GetExploit();
        UserDataManager.GetInstance().Player.UpdateExploit(exploit);


        // The event at the end reads PlunderEItemID and PlunderItemCount from this game-data
        // entry. A city ID with no entry in the game data leaves nothing to read them from.
        VoGdColonyCity voGdColonyCity = GameDataManager.GetInstance().GetColonyCity(eColonyCityID);


        int expBook = dt.GetInt("C7");
        // Uses the same before-update difference for experience books, which gives the amount
        // received.
        int getExpBook = expBook - UserDataManager.GetInstance().Player.GetExpBook();
        UserDataManager.GetInstance().Player.UpdateExpBook(expBook);
        


        // Each element of C8 is passed to SMReceiveManager.AddItem unchanged, one at a time. An
        // empty array adds no items.
        Sfs2X.Entities.Data.ISFSArray itemList = dt.GetSFSArray("C8");
        for (int i = 0; i < itemList.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject itemObj = itemList.GetSFSObject(i);
            SMReceiveManager.GetInstance().AddItem(itemObj);
        }

        int ePlunderTypeID = dt.GetInt("C9");
        VoGdPlunderType voGdPlunderType = GameDataManager.GetInstance().GetPlunderType(ePlunderTypeID);

        ColonyEventDispatcher.GetInstance().OnReciveColonyPlunderAction(
            colonyPoint, 
            costcExploit, 
            costCoin, 
            voGdColonyCity.PlunderEItemID, 
            voGdColonyCity.PlunderItemCount, 
			getExpBook, 
            ePlunderTypeID);
    }
    /// <summary>
    /// 搜寻堡垒内的玩家
    /// </summary>
    public void ScColonyScan(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int point           = dt.GetInt("C1");
        int scanEndTime     = dt.GetInt("C2");
        int eColonyCityId   = dt.GetInt("C3");

        UserDataManager.GetInstance().Player.UpdatePoint(point);
        UserDataManager.GetInstance().Colony.SetPlayerScanTime(eColonyCityId, scanEndTime);

        ColonyEventDispatcher.GetInstance().OnReciveColonyScanAction();
    }
    /// <summary>
    /// 攻击堡相同阵营堡垒里的玩家
    /// </summary>
    public void ScColonyAttack(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // The battle block C1 carries both sides (B1 attacker, B2 defender), the result (B3), two
        // HP values (B4 and B5), the random seed (B6) and an HP object (B7). These go to
        // UserDataManager and GameDataManager for whatever plays or shows the battle.
        Sfs2X.Entities.Data.ISFSObject battleInfo = dt.GetSFSObject("C1");
        Sfs2X.Entities.Data.ISFSObject attacker     = battleInfo.GetSFSObject("B1");
        UserDataManager.GetInstance().BattleInfo.BattleUserData = SMReceiveManager.GetInstance().AddBattleInfo(attacker);

        Sfs2X.Entities.Data.ISFSObject defencer     = battleInfo.GetSFSObject("B2");
        UserDataManager.GetInstance().BattleInfo.BattleEnemyData = SMReceiveManager.GetInstance().AddBattleInfo(defencer);

        // The same win/lose int is stored both as ResourceBattleIsWin and, further down, as the
        // dispatcher's WinType.
        int winlose = battleInfo.GetInt("B3");

        UserDataManager.GetInstance().ResourceBattleIsWin = winlose;

        int result = battleInfo.GetInt("B4");
        int result2 = battleInfo.GetInt("B5");
        UserDataManager.GetInstance().ResourceBattleAttHp = result;
        UserDataManager.GetInstance().ResourceBattleDefHp = result2;

        GameDataManager.GetInstance().RandomSeed = battleInfo.GetInt("B6");

        Sfs2X.Entities.Data.ISFSObject hp3 = battleInfo.GetSFSObject("B7");

        GameDataManager.GetInstance().IsFullHP = hp3.GetInt("HP3");
        SMReceiveManager.GetInstance().UpdateHpInfo(hp3);

        ColonyEventDispatcher.GetInstance().WinType = winlose;

        // C2 holds the player's colony state after the battle, under CS keys. CS10 and CS11 go to
        // the dispatcher's Medal and Point instead of the store.
        Sfs2X.Entities.Data.ISFSObject playerColony = dt.GetSFSObject("C2");

        int colonyPoint     = playerColony.GetInt("CS1"); // ColonyPoint
        int medal           = playerColony.GetInt("CS2"); // Medal
        int bugle           = playerColony.GetInt("CS3"); // Bugle

        int defence         = playerColony.GetInt("CS4"); // Defence
        int EColonyCityID   = playerColony.GetInt("CS5"); // EColonyCityID

        int id1             = playerColony.GetInt("CS6"); // ECountryTypeID
        int value1          = playerColony.GetInt("CS7"); 
        int id2             = playerColony.GetInt("CS8"); // ECountryTypeID
        int value2          = playerColony.GetInt("CS9"); 

        ColonyEventDispatcher.GetInstance().Medal = playerColony.GetInt("CS10");
        ColonyEventDispatcher.GetInstance().Point = playerColony.GetInt("CS11");


        UserDataManager.GetInstance().Colony.SetPlayerColonyPoint(colonyPoint);
        UserDataManager.GetInstance().Colony.SetPlayerMedal(medal);
        UserDataManager.GetInstance().Colony.SetPlayerBugle(bugle);
        UserDataManager.GetInstance().Colony.SetPlayerDefence(defence);
        UserDataManager.GetInstance().Colony.SetPlayerEColonyCityID(EColonyCityID);
        // Two city and country-type pairs are applied, so the battle can change ownership of up to
        // two cities.
        UserDataManager.GetInstance().Colony.SetCityECountryTypeID(id1, value1);
        UserDataManager.GetInstance().Colony.SetCityECountryTypeID(id2, value2);



        // The player list key is C11 inside the C2 object, not at the top level. The list returned
        // by GetColonyPlayers is cleared before refilling.
        Sfs2X.Entities.Data.ISFSArray colonyRankers = playerColony.GetSFSArray("C11");
        UserDataManager.GetInstance().Colony.GetColonyPlayers().Clear();
        for (int i = 0; i < colonyRankers.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject userInfo = colonyRankers.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddColonyPlayers(ConvertSimplePlayerColony(userInfo));
        }

        // Raises no ColonyEventDispatcher action. The handler ends by setting ScreenChange to 4
        // after every other value is stored.
        GameDataManager.GetInstance().ScreenChange = 4;
    }
    /// <summary>
    /// 相同阵营堡垒里的玩家被攻击
    /// </summary>
    public void ScColonyAttacked(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // Runs on the defending side. It applies the player's new defence and city, one city's
        // country type and the HP object.
        int defence = dt.GetInt("C1");
        int eColonyCityId = dt.GetInt("C2");
        UserDataManager.GetInstance().Colony.SetPlayerDefence(defence);
        UserDataManager.GetInstance().Colony.SetPlayerEColonyCityID(eColonyCityId);

        int id1 = dt.GetInt("C3");
        int value1 = dt.GetInt("C4");
        UserDataManager.GetInstance().Colony.SetCityECountryTypeID(id1, value1);

        Sfs2X.Entities.Data.ISFSObject hp3 = dt.GetSFSObject("C5");
        SMReceiveManager.GetInstance().UpdateHpInfo(hp3);

        // The attacker's nickname, the result and the city ID are passed to the attacked event for
        // display.
        string NickName = dt.GetUtfString("C6");
        int winlose = dt.GetInt("C7");

        ColonyEventDispatcher.GetInstance().OnReciveColonyAttackedAction(NickName, winlose, eColonyCityId);
    }

    /// <summary>
    /// 没有其他玩家
    /// </summary>
    public void ScNonPlayer(Sfs2X.Entities.Data.ISFSObject dt)
    {
 
        // Replaces the colony player list with C1, the same way ScColonyList does, then raises the
        // battle-failed event.
        Sfs2X.Entities.Data.ISFSArray colonyRankers = dt.GetSFSArray("C1");

        UserDataManager.GetInstance().Colony.ClearColonyPlayers();
        for (int i = 0; i < colonyRankers.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject userInfo = colonyRankers.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddColonyPlayers(ConvertSimplePlayerColony(userInfo));
        }

        ColonyEventDispatcher.GetInstance().OnReciveColonyBattleFailedAction();
    }

    /// <summary>
    /// 对不同阵营堡垒使用爆破弹成功
    /// </summary>
    public void ScColonyExplosive(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // The three explosive counts go to slots 0, 1 and 2. These are the same slots that
        // ScBuyColonyItem and ScReceiveRankingRequital write.
        int Explosive0          = dt.GetInt("C1"); // International explosive
        int Explosive1          = dt.GetInt("C2");
        int Explosive2          = dt.GetInt("C3");
        UserDataManager.GetInstance().Colony.SetPlayerExplosive(0, Explosive0);
        UserDataManager.GetInstance().Colony.SetPlayerExplosive(1, Explosive1);
        UserDataManager.GetInstance().Colony.SetPlayerExplosive(2, Explosive2);

        int HomeTime            = dt.GetInt("C4"); // Time to return his homeland
        bool AttackedInColony   = dt.GetBool("C5"); // Countries under attack

        // The player list is cleared and rebuilt from C6, so players who left the fortress are
        // dropped.
        Sfs2X.Entities.Data.ISFSArray colonyRankers = dt.GetSFSArray("C6");
        UserDataManager.GetInstance().Colony.ClearColonyPlayers();
        for (int i = 0; i < colonyRankers.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject userInfo = colonyRankers.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddColonyPlayers(ConvertSimplePlayerColony(userInfo));
        }


        // The colony point value replaces the stored one; it is not added to it.
        int colonyPoint             = dt.GetInt("C7"); // 获得的堡垒积分
        UserDataManager.GetInstance().Colony.SetPlayerColonyPoint(colonyPoint);

        int success                 = dt.GetInt("C8");

        // The bomb event, which receives HomeTime, fires before the general update event.
        ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttackAction(HomeTime);
        ColonyEventDispatcher.GetInstance().OnReciveColonyUpdateAction();
    }
    /// <summary>
    /// 相同阵营堡垒里的玩家使用爆破弹
    /// </summary>
    /// <param name="dt"></param>
    public void ScColonyExplosived(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // Runs on the side hit by an explosive. It receives new defence, city, move wait and
        // per-slot plunder wait times.
        int DefenceValue 	= dt.GetInt("C1");
        int ColonyCityId 	= dt.GetInt("C2");
        int MoveWaitTime 	= dt.GetInt("C3");
        int[] PlunderWaitTime = dt.GetIntArray("C4");

        UserDataManager.GetInstance().Colony.SetPlayerDefence(DefenceValue);
        UserDataManager.GetInstance().Colony.SetPlayerEColonyCityID(ColonyCityId);
        UserDataManager.GetInstance().Colony.SetPlayerMoveWaitTime(MoveWaitTime);

        // The timer is refreshed only if the colony view exists, as in ScColonyInfo.
        GameObject vmObj = GameObject.Find("Colony(Clone)");
        if (vmObj)
        {
            vmObj.GetComponent<VMColony>().updateTimer();
        }


        // 堡垒占领时间加长
        for (int i = 0; i < PlunderWaitTime.Length; i++)
        {
            // Plunder wait times are stored by zero-based position. Position 0 goes to index 0,
            // unlike scan times, which use i + 1.
            UserDataManager.GetInstance().Colony.SetPlayerPlunderWaitTime(i, PlunderWaitTime[i]);
        }

        // One city's country type is updated from C5 and C6 before the notification fires.
        int defenceID_1 	= dt.GetInt("C5");
        int defenceValue_1 	= dt.GetInt("C6");

        UserDataManager.GetInstance().Colony.SetCityECountryTypeID(defenceID_1, defenceValue_1);

        string NickName = dt.GetUtfString("C7");
        int winlose     = dt.GetInt("C8");
        // 提示通知
        ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttackedAction(NickName, winlose, ColonyCityId);
    }

    /// <summary>
    /// 购买堡垒内使用的物品
    /// </summary>
    public void ScBuyColonyItem(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // C1 is the bought item's ID and C2 its new value. The item's type comes from the game
        // data, not from the reply.
        int voItemId = dt.GetInt("C1");
        int ItemValue = dt.GetInt("C2");
        VoUdPlayerColony voPlayerColony = UserDataManager.GetInstance().Colony.GetPlayerColony();
        VoGdColonyItem voGdItem = GameDataManager.GetInstance().GetColonyItem(voItemId);

        // For each known type, the stored count is set to C2 as an absolute value, and the
        // matching Buy counter grows by the game data's ItemCount. Types not listed in the switch
        // change neither.
        switch (voGdItem.EColonyItemTypeID)
        {
            case (int)Constant.EItemID.InternationalExplosive:
                UserDataManager.GetInstance().Colony.SetPlayerExplosive(0, ItemValue);
                // All three explosive types add to the one shared BuyExplosive counter. For
                // example, buying a special explosive with ItemCount 5 when BuyExplosive is 2
                // makes it 7, while only explosive slot 1 is set to C2.
                voPlayerColony.BuyExplosive += voGdItem.ItemCount;
                break;

            case (int)Constant.EItemID.SpecialExplosive:
                UserDataManager.GetInstance().Colony.SetPlayerExplosive(1, ItemValue);
                voPlayerColony.BuyExplosive += voGdItem.ItemCount;
                break;

            case (int)Constant.EItemID.NuclearExplosive:
                UserDataManager.GetInstance().Colony.SetPlayerExplosive(2, ItemValue);
                voPlayerColony.BuyExplosive += voGdItem.ItemCount;
                break;

            case (int)Constant.EItemID.Bugle:
                UserDataManager.GetInstance().Colony.SetPlayerBugle(ItemValue);
                voPlayerColony.BuyBugle += voGdItem.ItemCount;
                break;

            case (int)Constant.EItemID.Cart:
                UserDataManager.GetInstance().Colony.SetPlayerCart(ItemValue);
                voPlayerColony.BuyCart += voGdItem.ItemCount;
                break;

            case (int)Constant.EItemID.Defence:
                UserDataManager.GetInstance().Colony.SetPlayerDefence(ItemValue);
                voPlayerColony.BuyDefence += voGdItem.ItemCount;
                break;

            // This case sets exploit instead of a colony count and also reads a cart count from
            // C4. No Buy counter is changed here.
            case (int)Constant.EItemID.Exploit_1:
                UserDataManager.GetInstance().Player.UpdateExploit(ItemValue);
                int cartCount = dt.GetInt("C4");
                UserDataManager.GetInstance().Colony.SetPlayerCart(cartCount);

                break;
        }

        // The C3 value goes to UpdatePoint whatever type was bought.
        int price = dt.GetInt("C3");
        UserDataManager.GetInstance().Player.UpdatePoint(price);

        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyColonyItemAction();
    }
    /// <summary>
    /// 初始化堡垒移动时间
    /// </summary>
    public void ScInitMoveTime(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // The C1 value is stored as the cart count before the move wait time is reset.
        int id = dt.GetInt("C1");
        UserDataManager.GetInstance().Colony.SetPlayerCart(id);

        UserDataManager.GetInstance().Colony.InitPlayerMoveWaitTime();

        // The timer refresh comes after the reset, so an open colony view reads the new wait time.
        GameObject vmObj = GameObject.Find("Colony(Clone)");
        if (vmObj)
        {
            vmObj.GetComponent<VMColony>().updateTimer();
        }

        ColonyEventDispatcher.GetInstance().OnReciveInitColonyMoveTimeAction();
    }
    /// <summary>
    /// 堡垒排行榜
    /// </summary>
    public void ScColonyRanking(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // Rankings are kept per city ID.
        int eColonyCityID = dt.GetInt("C1");
        Sfs2X.Entities.Data.ISFSArray rankingList = dt.GetSFSArray("C2");


		// InitRanking runs before the adds, so that city's ranking holds only this reply's
		// entries. An empty C2 leaves it with none.
		UserDataManager.GetInstance().Colony.InitRanking(eColonyCityID);

        for (int i = 0; i < rankingList.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject rankingObj = rankingList.GetSFSObject(i);
            UserDataManager.GetInstance().Colony.AddRanking(eColonyCityID, ConvertColonyRanking(rankingObj));
        }

        // The ranking tab is refreshed only if it is currently in the scene. Otherwise the stored
        // ranking waits for the next time the tab opens.
        GameObject tabRankings = GameObject.Find("TeamRankingTap(Clone)");
        if (tabRankings)
        {
            tabRankings.GetComponent<VTeamRankingTap>().tabStart(0,0,0,0, false);
        }
    }
    /// <summary>
    /// 领取侵占堡垒奖励
    /// </summary>
    public void ScReceiveRankingRequital(Sfs2X.Entities.Data.ISFSObject dt)
    {
        {
            // C1 to C3 are written to explosive slots 0 to 2 as absolute values.
            int id_1 = dt.GetInt("C1");
            int id_2 = dt.GetInt("C2");
            int id_3 = dt.GetInt("C3");
            UserDataManager.GetInstance().Colony.SetPlayerExplosive(0, id_1);
            UserDataManager.GetInstance().Colony.SetPlayerExplosive(1, id_2);
            UserDataManager.GetInstance().Colony.SetPlayerExplosive(2, id_3);
        }


        // Only the medal from C7 is stored. The team point from C9 is used only when the ranking
        // tab is open.
        int Medal = dt.GetInt("C7");
        int PlayerPoint = dt.GetInt("C8");
        int TeamPoint = dt.GetInt("C9");
        UserDataManager.GetInstance().Colony.SetPlayerMedal(Medal);

        // C10 is optional. Calling IsNull first means a reply without a reward item adds nothing.
        if (!dt.IsNull("C10"))
        {
            Sfs2X.Entities.Data.ISFSObject item = dt.GetSFSObject("C10");
            // 物品
            SMReceiveManager.GetInstance().AddItem(item);
        }



        GameObject tabRankings = GameObject.Find("TeamRankingTap(Clone)");
        if (tabRankings)
        {   
            // The team point from C9 goes to the open ranking tab. The update event fires only in
            // this branch, so no event is raised when the tab is closed.
            GameObject.Find("TeamRankingTap(Clone)").GetComponent<VTeamRankingTap>().GetEnd(TeamPoint);// TeamPoint

            ColonyEventDispatcher.GetInstance().OnReciveColonyUpdateAction();
        }
    }

    /// <summary>
    /// 勳章交易所，取得商品列表
    /// </summary>
    public void ScMedalShopList(Sfs2X.Entities.Data.ISFSObject  dt)
    {
        // Matches each server entry to the medal shop's game-data items by idx and sets that
        // item's current count. Entries whose idx matches no item are ignored. Every item that
        // shares a matching idx is updated, which takes items × entries comparisons.
        var itemsGds = GameDataManager.GetInstance().GetMedalShopItem();
        Sfs2X.Entities.Data.ISFSArray items = dt.GetSFSArray("List");
        for (int i = 0; i < items.Size(); i++)
        {
            Sfs2X.Entities.Data.ISFSObject itemData = items.GetSFSObject(i);

            // For example, an entry with C1 = 3 and C2 = 10 sets the count of each item whose idx
            // is 3 to 10.
            int idx = itemData.GetInt("C1");
            int currentCount = itemData.GetInt("C2");
            for (int j = 0; j < itemsGds.Count; j++)
            {
                if (idx == itemsGds[j].idx)
                {
                    itemsGds[j].SetCurrentCount(currentCount);
                }
            }
        }

        EventDispatcher.NetworkEventDispatcher.GetInstance().ScMedalShopListAction();
    }

    /// <summary>
    /// 勳章交易所，購買物品
    /// </summary>
    /// <param name="dt"></param>
    public void ScBuyMedalShopItem(Sfs2X.Entities.Data.ISFSObject dt)
    {
        // The bought item is added, and the medal total is replaced with C2.
        Sfs2X.Entities.Data.ISFSObject getItem = dt.GetSFSObject("C1");
        SMReceiveManager.GetInstance().AddItem(getItem);
        
        int medal = dt.GetInt("C2");
        UserDataManager.GetInstance().Colony.SetPlayerMedal(medal);

        // Only the shop item whose idx equals C3 has its count set to C4, using the same matching
        // as ScMedalShopList.
        int idx = dt.GetInt("C3");
        int currentCount  = dt.GetInt("C4");


        var itemsGds = GameDataManager.GetInstance().GetMedalShopItem();
        for (int j = 0; j < itemsGds.Count; j++)
        {
            if (idx == itemsGds[j].idx)
            {
                itemsGds[j].SetCurrentCount(currentCount);
            }
        }

        // The item ID in C5 is read as a double and removed from the player's items after the new
        // item is added.
        double oldItemId = dt.GetDouble("C5");
        UserDataManager.GetInstance().Item.DeleteItem(oldItemId);

        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyMedalShopItemAction();
    }

    /// <summary>
    /// 離開堡壘
    /// </summary>
    public void ScExitColony(Sfs2X.Entities.Data.ISFSObject dt)
    {
    }

    /// <summary>
    /// C1 holds country types by position, starting at city ID 4. For example, [2, 1, 3] sets
    /// cities 4, 5 and 6 to 2, 1 and 3. Cities below 4 are not touched.
    /// </summary>
    public void ScColonyUpdate(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int[] _status = dt.GetIntArray("C1");

        for (int i = 0; i < _status.Length; i++)
        {
            UserDataManager.GetInstance().Colony.SetCityECountryTypeID(i + 4, _status[i]);
        }
        ColonyEventDispatcher.GetInstance().OnReciveColonyUpdateAction();
    }

    /// <summary>
    /// Uses the same six-value layout as C3 in ScColonyInfo. C1 needs at least six ints: totals for
    /// keys 1 to 3, then day points for keys 1 to 3.
    /// </summary>
    public void ScColonyPoint(Sfs2X.Entities.Data.ISFSObject dt)
    {
        int[] _status = dt.GetIntArray("C1");

        UserDataManager.GetInstance().Colony.SetTotalPoint(1, _status[0]);
        UserDataManager.GetInstance().Colony.SetTotalPoint(2, _status[1]);
        UserDataManager.GetInstance().Colony.SetTotalPoint(3, _status[2]);
        UserDataManager.GetInstance().Colony.SetDayPoint(1, _status[3]);
        UserDataManager.GetInstance().Colony.SetDayPoint(2, _status[4]);
        UserDataManager.GetInstance().Colony.SetDayPoint(3, _status[5]);



        EventDispatcher.NetworkEventDispatcher.GetInstance().ScColonyPointUpdateAction();
    }
}
