/*
 * Handles shipyard replies from the server: artisan visits, shipyard status, worker rebirth, and
 * the shared ship-building rooms that players list, create, join, leave and start. Each handler
 * reads fixed keys from an ISFSObject and writes them into UserDataManager, mostly into WorkShop
 * and sometimes into Player. In most cases it then fires a WorkshopEventDispatcher action so that
 * UI listeners refresh. ConvertRoom and the two ConvertWorker overloads turn room and worker
 * payloads into VoUdMakeShipRoom and VoUdMakeShipWorker objects, and the room handlers share them.
 * Most room messages identify the room by a double id in W1.
 */
using UnityEngine;
using System.Collections.Generic;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Logging;



using EventDispatcher;
using Model.UserData;
using Model.UserData.vo;


public class NetReciveWorkShop : NetReciveBase
{
    public NetReciveWorkShop()
    {

    }

    /// <summary>
    /// Builds a room from R1 to R8. R3 is resolved to a ship through GameDataManager.GetEShip, and
    /// R8 is a nested worker array converted by the list overload of ConvertWorker.
    /// </summary>
    public VoUdMakeShipRoom ConvertRoom(ISFSObject dt)
    {
        VoUdMakeShipRoom vo = new VoUdMakeShipRoom 
        { 
            RoomID = dt.GetDouble("R1")
            , NickName = dt.GetUtfString("R2")
            , ship = GameDataManager.GetInstance().GetEShip(dt.GetInt("R3"))
            , LimitLevel = dt.GetInt("R4")
            , NormalRate = dt.GetInt("R5")
            , HighRate = dt.GetInt("R6")
            , OwnerGuildID = dt.GetDouble("R7")
            , Workers = ConvertWorker(dt.GetSFSArray("R8"))
        };
        return vo;
    }
    /// <summary>
    /// Converts each element with the single-worker overload and keeps the server's order. An empty
    /// array yields an empty list, not null.
    /// </summary>
    public List< VoUdMakeShipWorker > ConvertWorker( ISFSArray dt )
    {
        List< VoUdMakeShipWorker > workers = new List< VoUdMakeShipWorker >();
        for(int i=0; i< dt.Size(); i++)
        {
            ISFSObject obj = dt.GetSFSObject(i);
            workers.Add( ConvertWorker(obj) );
        }
        
        return workers;
    }
    /// <summary>
    /// W4 is resolved to a make-mode object through GameDataManager.GetEShipMakeMode; the other
    /// fields are copied as sent.
    /// </summary>
    public VoUdMakeShipWorker ConvertWorker( ISFSObject dt )
    {
        VoUdMakeShipWorker vo = new VoUdMakeShipWorker 
        { 
            OwnerPlayerID = dt.GetDouble("W1")
            , NickName = dt.GetUtfString("W2")
            , Level = dt.GetInt("W3")
            , MakeMode = GameDataManager.GetInstance().GetEShipMakeMode(dt.GetInt("W4"))
        };
        return vo;
    }

    #region 감사의 방문
    /// <summary>
    /// Fills the whole artisan-visit state in one step: difficulty ids, last-visited artisans, the
    /// met artisan, the visitable artisan list and the visit count. All of it is stored before the
    /// event fires.
    /// </summary>
    public void ScVisitArtisanInfo(ISFSObject dt)
    {
        int[] baseId = dt.GetIntArray("W1");
        UserDataManager.GetInstance().WorkShop.SetDifficalty(baseId);
        

        int[] myId = dt.GetIntArray("W2");
        UserDataManager.GetInstance().WorkShop.SetLastVisitArtisan(myId);

        int meetid = dt.GetInt("W3");
        UserDataManager.GetInstance().WorkShop.SetMeetArtisanInfo(meetid);

        int[] visitartisanid = dt.GetIntArray("W4");
        UserDataManager.GetInstance().WorkShop.SetVisitArtisan(visitartisanid);

        foreach(int budget in visitartisanid)
        {

        }
        int visitcount = dt.GetInt("W5");
        UserDataManager.GetInstance().WorkShop.SetVisitCount(visitcount);
        WorkshopEventDispatcher.GetInstance().OnReciveVisitArtisanInfoAction();
    }

    public void ScArtisanInfo(ISFSObject dt)
    {
        int id = dt.GetInt("W1");
        UserDataManager.GetInstance().WorkShop.SetMeetArtisanInfo(id);
        WorkshopEventDispatcher.GetInstance().OnReciveArtisanInfoAction();
    }


    /// <summary>
    /// Records the meeting with artisan W1 in both the met list and the last-visited list. It then
    /// replaces the visit count and the visitable list with the server's values.
    /// </summary>
    public void ScMeetArtisan(ISFSObject dt)
    {

        int id = dt.GetInt("W1");
        UserDataManager.GetInstance().WorkShop.AddMeetArtisan(id);
        UserDataManager.GetInstance().WorkShop.AddLastVisitArtisan(id);
        int visitCount = dt.GetInt("W2");
        UserDataManager.GetInstance().WorkShop.SetVisitCount(visitCount);

        int[] myId = dt.GetIntArray("W3");
        UserDataManager.GetInstance().WorkShop.SetVisitArtisan(myId);

        int coinCount = dt.GetInt("W4");
        // This is computed before UpdateCoin runs, so it compares W4 against the balance held
        // before this message. For example, 1200 held and W4 = 1500 gives 300.
        int change = coinCount - UserDataManager.GetInstance().Player.GetCoin();
        UserDataManager.GetInstance().Player.UpdateCoin(coinCount);

        // W5 to W8 are passed only to the event; this handler does not add them to Player.
        int expbookGain = dt.GetInt("W5");
        int foodGain=    dt.GetInt("W6");
        int milicmdGain = dt.GetInt("W7");
        int warresultGain = dt.GetInt("W8");

        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisanAction(expbookGain, foodGain, milicmdGain, warresultGain);
    }

    /// <summary>
    /// Replaces the visitable-artisan list, and passes W2 to UpdatePoint.
    /// </summary>
    public void ScResetVisitArtisan(ISFSObject dt)
    {
        int[] myId = dt.GetIntArray("W1");
        UserDataManager.GetInstance().WorkShop.SetVisitArtisan(myId);
        
        
        int pointCount = dt.GetInt("W2");
        UserDataManager.GetInstance().Player.UpdatePoint(pointCount);

        WorkshopEventDispatcher.GetInstance().OnReciveMeetArtisanRefreshAction();



    }

    /// <summary>
    /// W1 is the employed artisan. W2 and W3 go to UpdatePoint and UpdateCoin, while W4 to W6 are
    /// passed only to the event.
    /// </summary>
    public void ScEmployArtisan(ISFSObject dt)
    {
        int id = dt.GetInt("W1");
        UserDataManager.GetInstance().WorkShop.SetEmployArtisan(id);

        int pointCount = dt.GetInt("W2");
        UserDataManager.GetInstance().Player.UpdatePoint(pointCount);

        int coinCount = dt.GetInt("W3");
        UserDataManager.GetInstance().Player.UpdateCoin(coinCount);

        int exp = dt.GetInt("W4");
        int food = dt.GetInt("W5");
        int cmd = dt.GetInt("W6");

        WorkshopEventDispatcher.GetInstance().OnReciveEmployArtisanAction(exp, food, cmd);



    }
    #endregion
    #region 조선소 정보

    /// <summary>
    /// Loads the full shipyard state before a single info event fires at the end. This includes the
    /// level, exp, rebirth and skill arrays, the counters, the prices, the player's room and the
    /// wait flag.
    /// </summary>
    public void ScWorkShopInfo(ISFSObject dt)
    {
        int[] level = dt.GetIntArray("W1");
        UserDataManager.GetInstance().WorkShop.SetLevel(level);

        int[] exp = dt.GetIntArray("W2");
        UserDataManager.GetInstance().WorkShop.SetExp(exp);

        int[] rebirth = dt.GetIntArray("W3");
        UserDataManager.GetInstance().WorkShop.SetRebirth(rebirth);

        int[] skill = dt.GetIntArray("W4");
        UserDataManager.GetInstance().WorkShop.SetWorkerSkill(skill);

        int makeCount = dt.GetInt("W5");
        UserDataManager.GetInstance().WorkShop.SetMakeCount(makeCount);


        int meetArtisanInfo = dt.GetInt("W6");
        UserDataManager.GetInstance().WorkShop.SetMeetArtisanInfo(meetArtisanInfo);

        int price = dt.GetInt("W7");
        UserDataManager.GetInstance().WorkShop.SetMakeShipPrice(price);

        // W8 is optional. When it is null, the player's existing room is left as it is rather than
        // cleared.
        ISFSObject room = dt.GetSFSObject("W8");
        if(room != null)
        {
            UserDataManager.GetInstance().WorkShop.SetPlayerRoom(ConvertRoom(room));
        }

        int remainTime = dt.GetInt("W9");
        UserDataManager.GetInstance().WorkShop.SetRemainTime(remainTime);

        int lastMakeShip = dt.GetInt("W10");
        int lastMakeShip2 = dt.GetInt("W11");
        UserDataManager.GetInstance().WorkShop.SetLastMakeShip(lastMakeShip2);

        int beforePrice = dt.GetInt("W12");
        UserDataManager.GetInstance().WorkShop.SetBeforeMakeShipPrice(beforePrice);


        int isWait = dt.GetInt("W13");
        UserDataManager.GetInstance().WorkShop.SetIsWait(isWait);


        
        WorkshopEventDispatcher.GetInstance().OnReciveShipBuingingInfoAction();
    }
    #endregion
    #region 조선공 환생

    /// <summary>
    /// WorkerRebirth receives W1 as the total level. The event fires before SetLastMakeShip, so
    /// listeners run before the last-make-ship value is updated from GetTotalLevel after the
    /// rebirth.
    /// </summary>
    public void ScWorkerRebirth(ISFSObject dt)
    {

        int totalLevel=dt.GetInt("W1");
        UserDataManager.GetInstance().WorkShop.WorkerRebirth(totalLevel);
        WorkshopEventDispatcher.GetInstance().OnReciveWorkerReBornAction();
        UserDataManager.GetInstance().WorkShop.SetLastMakeShip(UserDataManager.GetInstance().WorkShop.GetTotalLevel());
    }
    #endregion
    #region 방 목록

    /// <summary>
    /// RemoveAllRoom runs first, so W1 replaces the room list rather than merging into it, and an
    /// empty W1 leaves no rooms. W2 is passed to MakeShipCount.
    /// </summary>
    public void ScRoomList(ISFSObject dt)
    {
        ISFSArray rooms = dt.GetSFSArray("W1");
        UserDataManager.GetInstance().WorkShop.RemoveAllRoom();
        for(int i= 0; i< rooms.Size(); i++)
        {
            ISFSObject room = rooms.GetSFSObject(i);
            UserDataManager.GetInstance().WorkShop.AddRoom( ConvertRoom( room ) );
        }
        
        int CancelCount = dt.GetInt("W2");
        UserDataManager.GetInstance().WorkShop.MakeShipCount(CancelCount);

        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomListAction();


    }
    #endregion
    #region 방 생성


    /// <summary>
    /// W1 becomes the player's own room through SetPlayerRoom, whereas ScAddNewRoom adds a payload
    /// of the same shape to the shared list.
    /// </summary>
    public void ScMakeRoom(ISFSObject dt)
    {
        ISFSObject room = dt.GetSFSObject("W1");

        UserDataManager.GetInstance().WorkShop.SetPlayerRoom( ConvertRoom( room ) );
        WorkshopEventDispatcher.GetInstance().OnReciveMakeShipRoomAction();
    }


    public void ScAddNewRoom(ISFSObject dt)
    {
        ISFSObject room = dt.GetSFSObject("W1");

        UserDataManager.GetInstance().WorkShop.AddRoom( ConvertRoom( room ) );
        WorkshopEventDispatcher.GetInstance().OnReciveAddShipRoomAction();
    
    }



    #endregion
    #region 방 입장 / 대기 시간 초기화

    /// <summary>
    /// The W1 value, held in coin, is passed to UpdatePoint. InitRemainTime then resets the wait
    /// locally without any server time, and no event fires.
    /// </summary>
    public void ScInitRemainTime(ISFSObject dt)
    {
        int coin = dt.GetInt("W1");
        UserDataManager.GetInstance().Player.UpdatePoint(coin);
        UserDataManager.GetInstance().WorkShop.InitRemainTime();
    }
    #endregion

    #region 신청 / 승인

    /// <summary>
    /// Sets the joined room's full worker list. SetPlayerRoom takes rate before memberCount, the
    /// reverse of AddWorker in ScEnterWorker, so keep each argument order when editing.
    /// </summary>
    public void ScJoinRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        ISFSArray workers = dt.GetSFSArray("W2");
        List< VoUdMakeShipWorker > users = ConvertWorker(workers);
        int memberCount = dt.GetInt("W3");
        int rate = dt.GetInt("W4");
        UserDataManager.GetInstance().WorkShop.SetPlayerRoom(roomID, users, rate, memberCount );

        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomJoinAction();
    }
    /// <summary>
    /// Adds one arriving worker, W2, to room W1 and updates that room's member count and rate.
    /// </summary>
    public void ScEnterWorker(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        VoUdMakeShipWorker  user = ConvertWorker(dt.GetSFSObject("W2"));
        int memberCount = dt.GetInt("W3");
        int rate = dt.GetInt("W4");
        UserDataManager.GetInstance().WorkShop.AddWorker(roomID, user, memberCount, rate);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomEnterUserAction();
    }
    public void ScUpdateMemberCount(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        int memberCount = dt.GetInt("W2");
        UserDataManager.GetInstance().WorkShop.UpdateMemberCount(roomID, memberCount);
        WorkshopEventDispatcher.GetInstance().OnReciveUpdateShipRoomInfoAction();
    }
    #endregion
    #region 취소


    /// <summary>
    /// Unlike ScRoomList, this appends the returned rooms without clearing the list first.
    /// </summary>
    public void ScCancelRoom(ISFSObject dt)
    {
        ISFSArray rooms = dt.GetSFSArray("W1");
        for(int i= 0; i< rooms.Size(); i++)
        {
            ISFSObject room = rooms.GetSFSObject(i);
            UserDataManager.GetInstance().WorkShop.AddRoom( ConvertRoom( room ) );
        }
        int CancelCount = dt.GetInt("W2");
        UserDataManager.GetInstance().WorkShop.MakeShipCount(CancelCount);


        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomCancleAction();

    }

    /// <summary>
    /// ScBreakUpRoom and ScDeleteRoom both remove room W1 locally; they differ only in the event
    /// they fire.
    /// </summary>
    public void ScBreakUpRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        UserDataManager.GetInstance().WorkShop.RemoveRoom(roomID);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBreakeAction();
    }
    public void ScDeleteRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        UserDataManager.GetInstance().WorkShop.RemoveRoom(roomID);
        WorkshopEventDispatcher.GetInstance().OnReciveDeleteShipRoomAction();
    }   
    #endregion

    #region 제조 시작
    /// <summary>
    /// Starts a build. W1 is applied as coin, and W2 to W8 describe the result and are packed into
    /// BuildingShipData for the event. W9 to W16 refresh the shipyard state before the room is
    /// dropped.
    /// </summary>
    public void ScStartMakeShip(ISFSObject dt)
    {
        int coin = dt.GetInt("W1");

        UserDataManager.GetInstance().Player.UpdateCoin(coin);

        int resultCoin = dt.GetInt("W2");
        int shipCount = dt.GetInt("W3");
        // W4 is the only double in this message, and it fills addexp.
        double exp = dt.GetDouble("W4");
        int reduceTime = dt.GetInt("W5");

        int bigShip = dt.GetInt("W6");
        int addCount = dt.GetInt("W7");
        int isOcean = dt.GetInt("W8");

        int waittingTime = dt.GetInt("W9");
        UserDataManager.GetInstance().WorkShop.SetWaittingTime(waittingTime);


        int makeCount = dt.GetInt("W10");
        UserDataManager.GetInstance().WorkShop.SetMakeCount(makeCount);


        int[] level = dt.GetIntArray("W11");
        UserDataManager.GetInstance().WorkShop.SetLevel(level);

        int[] tempexp = dt.GetIntArray("W12");
        UserDataManager.GetInstance().WorkShop.SetExp(tempexp);

        int[] skill = dt.GetIntArray("W13");
        UserDataManager.GetInstance().WorkShop.SetWorkerSkill(skill);


        int pointCount = dt.GetInt("W14");
        UserDataManager.GetInstance().Player.UpdatePoint(pointCount);


        int isWait = dt.GetInt("W15");
        UserDataManager.GetInstance().WorkShop.SetIsWait(isWait);


        int lastMakeShip = dt.GetInt("W16");
        UserDataManager.GetInstance().WorkShop.SetLastMakeShip(lastMakeShip);


        BuildingShipData data = new BuildingShipData();
        data.addcount = addCount;
        data.addexp = exp;
        data.bigship = bigShip;
        data.isocean = isOcean;
        data.receivecoin = resultCoin;
        data.reducetime = reduceTime;
        data.shipcount = shipCount;
        // RemoveCurrentRoom runs before the event, so listeners already see the current room
        // removed.
        UserDataManager.GetInstance().WorkShop.RemoveCurrentRoom();
        WorkshopEventDispatcher.GetInstance().OnReciveMakeShipAction(data);

        // This check runs after SetLevel above, so it uses the new levels. The achievement call
        // happens only when the total is exactly 70, not when it is above 70.
        if(UserDataManager.GetInstance().WorkShop.GetTotalLevel() == 70)
        {
            GameDataManager.GetInstance().IncAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 0);
        }
    }
    #endregion
    #region 방 나가기
    /// <summary>
    /// ScLeaveRoom and ScBannedRoom remove the local player, identified by GetOwnerPlayerID, from
    /// room W1. ScExitWorker and ScKickRoom remove no user and only update the member count and
    /// rate of room W1.
    /// </summary>
    public void ScLeaveRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        double playerID = UserDataManager.GetInstance().Player.GetOwnerPlayerID();
        UserDataManager.GetInstance().WorkShop.DeleteRoomUser(roomID, playerID);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomLeaveAction();
    }
    public void ScExitWorker(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");

        int memberCount = dt.GetInt("W2");
        int rate = dt.GetInt("W3");

        UserDataManager.GetInstance().WorkShop.LeaveWorker(roomID, memberCount, rate);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomExitUserAction();
    }
    public void ScKickRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");

        int memberCount = dt.GetInt("W2");
        int rate = dt.GetInt("W3");

        UserDataManager.GetInstance().WorkShop.LeaveWorker(roomID, memberCount, rate);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanUserAction();
    }
    public void ScBannedRoom(ISFSObject dt)
    {
        double roomID = dt.GetDouble("W1");
        double playerID = UserDataManager.GetInstance().Player.GetOwnerPlayerID();
        UserDataManager.GetInstance().WorkShop.DeleteRoomUser(roomID, playerID);
        WorkshopEventDispatcher.GetInstance().OnReciveShipRoomBanedUserAction();
    }
    #endregion


    #region 조선 방식

    public void ScChangeMakeModeID(ISFSObject dt)
    {
        int id = dt.GetInt("w1");
    }

    #endregion
    #region SCRIPT1

    /// <summary>
    /// Removes every room id in W1, then fires the delete event once; the event still fires when W1
    /// is empty.
    /// </summary>
    public void ScCheckScheduler(ISFSObject dt)
    {
        double[] id = dt.GetDoubleArray("W1");
        foreach(double i in id)
        {
            UserDataManager.GetInstance().WorkShop.RemoveRoom(i);
        }
        WorkshopEventDispatcher.GetInstance().OnReciveDeleteShipRoomAction();
    }
    #endregion
}
