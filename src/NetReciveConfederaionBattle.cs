/*
 * Handles server messages for the confederation battle: room lists, room creation and joining,
 * membership changes, and the battle result. Each Sc handler reads keyed values from an ISFSObject
 * and turns room and user entries into VoUdBattleRoom and VoUdBattleUser through GetGameRoomInfo
 * and GetUserInfo. It writes them into the ConfederationBattle and Player state held by the
 * UserDataManager singleton. Most handlers then raise a NetworkEventDispatcher or
 * PopupEventDispatcher action, so state must be written before the action fires for views to read
 * the new data. ScConfederationBattleStart applies rewards, the battle log and clear records, then
 * switches the screen.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Model.UserData;
using Model;
using Model.UserData.vo;
using Model.GameData.vo;
using Util;

/// <summary>
/// Receiver for confederation battle messages; it declares no fields of its own, so every handler
/// works through the UserDataManager and GameDataManager singletons.
/// </summary>
public class NetReciveConfederaionBattle : NetReciveBase
{

    public NetReciveConfederaionBattle() : base()
    {

    }

    /// <summary>
    /// Reads the count under Cb2 and passes it straight to listeners without storing it.
    /// </summary>
    public void ScBattleCount(ISFSObject dt)
    {
        int count = dt.GetInt("Cb2");
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBattleCountAction(count);
    }

    /// <summary>
    /// Rebuilds the room list from scratch. Clearing first means rooms missing from the new List
    /// array disappear, and an empty array leaves no rooms. The join-guest-room action fires only
    /// after every room has been added, so listeners see the full list.
    /// </summary>
    public void ScGameRoomList(ISFSObject dt)
    {
        UserDataManager.GetInstance().ConfederationBattle.ClearGameRoom();
        ISFSArray rooms = dt.GetSFSArray("List");
        for (var i = 0; i < rooms.Size(); ++i)
        {
            UserDataManager.GetInstance().ConfederationBattle.AddRoom(GetGameRoomInfo(rooms.GetSFSObject(i)));
        }
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScJoinGuestRoomAction();
    }

    public void ScLeaveGuestRoom(ISFSObject dt)
    {

    }

    /// <summary>
    /// Maps keys C1 to C10 onto a VoUdBattleRoom. The constructor takes them in a different order
    /// than the keys: C4 comes first, and C2 comes after C6. Keep the argument order in step with
    /// the constructor when adding fields.
    /// </summary>
    public VoUdBattleRoom GetGameRoomInfo(ISFSObject isfsobj)
    {
        int countryCode = isfsobj.GetInt("C1");
        int maxPlayerCount = isfsobj.GetInt("C2");
        int idx = isfsobj.GetInt("C3");
        double cRoomID = isfsobj.GetDouble("C4");
        string roomname = isfsobj.GetUtfString("C5");
        int currentPlayers = isfsobj.GetInt("C6");
        bool active = isfsobj.GetBool("C7");
        int EBCities = isfsobj.GetInt("C8");
        double battleBoss = isfsobj.GetDouble("C9");
        bool mafia = isfsobj.GetBool("C10");

        return new VoUdBattleRoom(cRoomID, countryCode, roomname, idx, currentPlayers, maxPlayerCount, active, EBCities, battleBoss, mafia);
    }

    // 연합 방 생성
    public void ScMakeGameRoom(ISFSObject dt)
    {
        // C1 holds the new room, C2 the single creating player, C3 hit-point data and C4 the
        // military command value.
        ISFSObject room = dt.GetSFSObject("C1");
        VoUdBattleRoom info = GetGameRoomInfo(room);
        UserDataManager.GetInstance().ConfederationBattle.SetCurrentJoinRoom(info);
        // 참여자 리스트 
        ISFSObject player = dt.GetSFSObject("C2");
        // Only the one player in C2 is added here; later arrivals come through ScAddGameRoomUser.
        info.AddUser(GetUserInfo(player));

        ISFSObject hp = dt.GetSFSObject("C3");
        SMReceiveManager.GetInstance().UpdateHpInfo(hp);

        int cmd = dt.GetInt("C4");
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);

        PopupEventDispatcher.GetInstance().OpenLargePopAction(40); // 연합 전투 참가 창으로 바로 감.

        // Records the city of the room's boss, found through eobj.idx, as the player's last battle
        // city ID.
        VoGdBattleBoss boss = GameDataManager.GetInstance().GetBattleBoss(info.eobj.idx);
        UserDataManager.GetInstance().Player.UpdateLastCBattleID(boss.EBattleCityID);
    }

    /// <summary>
    /// Maps Cu1 (a double), Cu2 (a string) and Cu3 (an int) onto a VoUdBattleUser in that order.
    /// </summary>
    public VoUdBattleUser GetUserInfo(ISFSObject dt)
    {
        double cu1 = dt.GetDouble("Cu1");
        string cu2 = dt.GetUtfString("Cu2");
        int cu3 = dt.GetInt("Cu3");

        return new VoUdBattleUser(cu1, cu2, cu3);
    }
    /// <summary>
    /// The new room is the message root itself, not wrapped in a sub-object, and listeners are told
    /// its RoomID.
    /// </summary>
    public void ScAddGameRoom(ISFSObject dt)
    {
        VoUdBattleRoom info = GetGameRoomInfo(dt);
        UserDataManager.GetInstance().ConfederationBattle.AddRoom(info);
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScAddRoomAction(info.RoomID);
    }


    /// <summary>
    /// Joining replaces the current room with C1, then rebuilds its member list from the C2 array.
    /// </summary>
    public void ScJoinGameRoom(ISFSObject dt)
    {
        ISFSObject guestroom = dt.GetSFSObject("C1");
        VoUdBattleRoom info = GetGameRoomInfo(guestroom);
        UserDataManager.GetInstance().ConfederationBattle.SetCurrentJoinRoom(info);

        ISFSArray userList = dt.GetSFSArray("C2");
        // If the current room reads back as null after being set, the handler returns before the
        // user list, hit points, command value and popup are applied.
        if(UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom() == null)
        {
            return;
        }
        // Clearing first keeps the member list equal to C2 even if the room already held users; an
        // empty C2 leaves it with none.
        UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom().ClearAllUser();
        for (var i = 0; i < userList.Size(); ++i)
        {
            ISFSObject user = userList.GetSFSObject(i);

            UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom().AddUser(GetUserInfo(user));
        }
 
        ISFSObject hp = dt.GetSFSObject("C3");
        SMReceiveManager.GetInstance().UpdateHpInfo(hp);

        int cmd = dt.GetInt("C4");
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);

        PopupEventDispatcher.GetInstance().OpenLargePopAction(40); // 연합 전투 참가 창으로 바로 감.
    }
    /// <summary>
    /// Adds one user to the current room and refreshes the room view. Only when the current room's
    /// RoomID equals the local player's ID does it also show a top message with the new headcount.
    /// </summary>
    public void ScAddGameRoomUser(ISFSObject dt)
    {
        UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom().AddUser(GetUserInfo(dt));
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateRoomUserAction();


        VoUdBattleRoom guestRoom = UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom();
        if(guestRoom != null && guestRoom.RoomID == UserDataManager.GetInstance().Player.GetPlayerID())
        {
            VoGdBattleBoss boss = GameDataManager.GetInstance().GetBattleBoss(guestRoom.eobj.idx);
            VoGdBattleCity city = GameDataManager.GetInstance().GetBattleCity(boss.EBattleCityID);

            // Fills the localized template: {1} with the city name, {2} with the room's user count
            // including the one just added, and {3} with its maximum. With 3 of 4 seats filled,
            // {2} becomes 3 and {3} becomes 4.
            string alarm = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_ALARM").Replace("{1}", GameDataManager.GetInstance().GetLang(city.Name))
                                                                                        .Replace("{2}", guestRoom.GetUserSize().ToString())
                                                                                        .Replace("{3}", guestRoom.eobj.MaxPlayerCount.ToString());
            // Requires scene objects named ItemMessage (with a UILabel) and VMController, since
            // the Find results are used directly; the label text is set before TopMessage receives
            // it.
            UILabel msg = GameObject.Find("ItemMessage").GetComponent<UILabel>();
            msg.text = alarm;
            GameObject.Find("VMController").GetComponent<VMController>().TopMessage(msg);
        }
    }
    /// <summary>
    /// Sets the user count of the room whose ID is Cb1 to Cb2, then passes that room ID to
    /// listeners.
    /// </summary>
    public void ScGameRoomCount(ISFSObject dt)
    {
        double cRoomID = dt.GetDouble("Cb1");
        int counter = dt.GetInt("Cb2");
        UserDataManager.GetInstance().ConfederationBattle.UpdateUserCount(cRoomID, counter);
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateUserCountAction(cRoomID);
    }

    /// <summary>
    /// 당사자 아닌 사람에게
    /// </summary>
    /// <param name="dt"></param>
    public void ScGameRoomBanned(ISFSObject dt)
    {
        // The current room is cleared before anything else is read, so listeners of the banned
        // action see no joined room.
        UserDataManager.GetInstance().ConfederationBattle.ClearCurrentJoinRoom();
        ISFSArray roomlist = dt.GetSFSArray("C1");
        for (var i = 0; i < roomlist.Size(); ++i)
        {
            GetGameRoomInfo(roomlist.GetSFSObject(i));
        }

        // C2 carries the updated military command value, applied before the banned action fires.
        int cmd = dt.GetInt("C2");
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScGameRoomBannedAction();
    }

    /// <summary>
    /// 내 방 없어짐. 그런 다움 리스트 받은 거 없앰.
    /// </summary>
    /// <param name="dt"></param>
    public void ScLeaveGameRoom(ISFSObject dt)
    {
        // Leaving clears the current room and applies the C2 command value before the guide popup
        // opens.
        UserDataManager.GetInstance().ConfederationBattle.ClearCurrentJoinRoom();
        ISFSArray userList = dt.GetSFSArray("C1");
        for (var i = 0; i < userList.Size(); ++i)
        {
            GetGameRoomInfo(userList.GetSFSObject(i));
        }

        int cmd = dt.GetInt("C2");
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);
        PopupEventDispatcher.GetInstance().OpenLargePopAction(39); // 연합 전투 가이드 팝업창. 
    }


    /// <summary>
    /// 자동 매칭 취소 한 사람에게 옴.
    /// </summary>
    /// <param name="dt"></param>
    public void ScRemoveGameRoom(ISFSObject dt)
    {
        // C1 is an array of room IDs; the same array is removed from the stored rooms and then
        // handed to listeners.
        double[] removeRoomID = dt.GetDoubleArray("C1");
        UserDataManager.GetInstance().ConfederationBattle.RemoveRooms(removeRoomID);
        EventDispatcher.NetworkEventDispatcher.GetInstance().ScRemoveGameRoomAction(removeRoomID);
    }

    public void ScExitGameRoom(ISFSObject dt)
    {

        // Cb1 is the room a user left and Cb2 the ID removed from its member list.
        double cRoomID = dt.GetDouble("Cb1");
        double ownerPlayerID = dt.GetDouble("Cb2");
        Debug.Log("ExitGameRoom CRoomID: " + cRoomID + " OwnerPlayerID: " + ownerPlayerID);
        if (UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom() == null)
        {
            return;
        }
        // Only the room the player is currently in is updated. Exits from other rooms are ignored,
        // as is any exit when no room is joined.
        if (UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom().RoomID == cRoomID)
        {
            UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom().RemoveUser(ownerPlayerID);
            EventDispatcher.NetworkEventDispatcher.GetInstance().ScUpdateRoomUserAction();
        }
    }

    public void ScBreakGameRoom(ISFSObject dt)
    {
        // Breaking up a room clears the current room and applies the C2 command value before the
        // break-up action fires.
        UserDataManager.GetInstance().ConfederationBattle.ClearCurrentJoinRoom();
        ISFSArray userList = dt.GetSFSArray("C1");
        for (var i = 0; i < userList.Size(); ++i)
        {
            GetGameRoomInfo(userList.GetSFSObject(i));
        }
        int cmd = dt.GetInt("C2");
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);

        EventDispatcher.NetworkEventDispatcher.GetInstance().ScBreakUpGameRoomAction();
    }

    /// <summary>
    /// Applies a reward block from C2: each CIA entry is added as an item, each DA ID is deleted,
    /// and the type, ID and count arrays are stored. Items are added before deletions run.
    /// </summary>
    public void ReceiveBattleResultItem(ISFSObject dt)
    {
        ISFSObject obj = dt.GetSFSObject("C2");
        ISFSArray itemCObject = obj.GetSFSArray("CIA");
        List<VoUdItem> pItem = new List<VoUdItem>();
        int[] pTypeArray = obj.GetIntArray("CITA");
        int[] pIDArray = obj.GetIntArray("CIIA");
        int[] pCorArray = obj.GetIntArray("CICA");
        double[] deleteItem = obj.GetDoubleArray("DA");

        Debug.Log("CIA " + obj.IsNull("CIA"));

        for (var i = 0; i < itemCObject.Size(); i++)
        {
            ISFSObject pcommonItem = itemCObject.GetSFSObject(i);
            pItem.Add(SMReceiveManager.GetInstance().AddItem(pcommonItem));
        }

        foreach (var d in deleteItem)
        {
            UserDataManager.GetInstance().Item.DeleteItem(d);
        }

        // The three arrays are stored as received, replacing any from an earlier battle.
        UserDataManager.GetInstance().CorpBattleItemType = pTypeArray;
        UserDataManager.GetInstance().CorpBattleItemId = pIDArray;
        UserDataManager.GetInstance().CorpBattleItemCount = pCorArray;
    }

    /// <summary>
    /// Applies awakening counts and per-battle awakening rewards; it does nothing when
    /// Config.Update_Awaken is off.
    /// </summary>
    public void ReceiveBattleResultAwakeItem(ISFSObject dt)
    {
        if (!Config.Update_Awaken) return;

        ISFSObject isfsobject = dt.GetSFSObject("C2");

        int cUAC = isfsobject.GetInt("CA");
        int cUAD = isfsobject.GetInt("CB");
        int cUAH = isfsobject.GetInt("CC");

        UserDataManager.GetInstance().Player.UpdateAwakeningCount(cUAC, cUAD, cUAH);

        int CRA = isfsobject.GetInt("CRA");
        int CRB = isfsobject.GetInt("CRB");
        int CRC = isfsobject.GetInt("CRC");

        // The three per-battle values are reset to 0 and then set only from positive values, so a
        // zero or negative CRA, CRB or CRC leaves 0. For example, CRA 2, CRB 0 and CRC -1 give 2,
        // 0 and 0.
        UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
        UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
        UserDataManager.GetInstance().CAwakeItemPerBattle = 0;

        if (CRA > 0)
        {
            UserDataManager.GetInstance().AAwakeItemPerBattle = CRA;
        }
        if (CRB > 0)
        {
            UserDataManager.GetInstance().BAwakeItemPerBattle = CRB;
        }
        if (CRC > 0)
        {
            UserDataManager.GetInstance().CAwakeItemPerBattle = CRC;
        }

        UserDataManager.GetInstance().Player.UpdateAwakeningCount(cUAC, cUAD, cUAH);
    }

    // 끝나고 결과
    public void ScConfederationBattleStart(ISFSObject dt)
    {
        // C5 becomes the game-wide random seed; C4 is the battle boss index used for the boss
        // lookup and the clear record.
        int randomSeed = dt.GetInt("C5");
        int idx = dt.GetInt("C4");
        GameDataManager.GetInstance().RandomSeed = randomSeed;

        Debug.Log("ConfederationBattleStart randomseed : " + randomSeed);
        // 캐릭 id 배열
        ISFSArray userDataArray = dt.GetSFSArray("C1");
        List<BattleUserData> multiUsers = new List<BattleUserData>();
        // Each C1 entry becomes a BattleUserData; the list is stored as the battle's multi-user
        // data.
        for (var i = 0; i < userDataArray.Size(); i++)
        {
            ISFSObject _tempData = userDataArray.GetSFSObject(i);
            multiUsers.Add(SMReceiveManager.GetInstance().AddBattleInfo(_tempData));
        }

        VoGdBattleBoss info = GameDataManager.GetInstance().GetBattleBoss(idx);
        // The boss data is wrapped with -1 as the first argument and set as the player's battle
        // enemy army data.
        BattleNpcData battleData = new BattleNpcData(-1, info);
        UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(battleData);
        UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData = multiUsers;


        // Rewards and clear records apply only when C6 is exactly 1. Any other value skips them
        // but is still stored as CorpBattleIsWin.
        int isWin = dt.GetInt("C6");

        VoUdItem bonusItem = null;
        if (isWin == 1)
        {
            //보상 정보 추출
            ISFSObject unit = dt.GetSFSObject("C2");

            //아이템
            if (!unit.IsNull("CIA"))
            {
                // Same handling as ReceiveBattleResultItem, reading from C2, and skipped entirely
                // when CIA is null.
                ISFSArray itemCObject = unit.GetSFSArray("CIA");
                List<VoUdItem> pItem = new List<VoUdItem>();
                int[] pTypeArray = unit.GetIntArray("CITA");
                int[] pIDArray = unit.GetIntArray("CIIA");
                int[] pCorArray = unit.GetIntArray("CICA");
                double[] deleteItem = unit.GetDoubleArray("DA");

                Debug.Log("CIA " + unit.IsNull("CIA"));

                for (var i = 0; i < itemCObject.Size(); i++)
                {
                    ISFSObject pcommonItem = itemCObject.GetSFSObject(i);
                    pItem.Add(SMReceiveManager.GetInstance().AddItem(pcommonItem));
                }

                foreach (var d in deleteItem)
                {
                    UserDataManager.GetInstance().Item.DeleteItem(d);
                }

                UserDataManager.GetInstance().CorpBattleItemType = pTypeArray;
                UserDataManager.GetInstance().CorpBattleItemId = pIDArray;
                UserDataManager.GetInstance().CorpBattleItemCount = pCorArray;
            }


            if (Config.Update_Awaken)
            {
                // Same reset-then-set rule as ReceiveBattleResultAwakeItem: non-positive CRA, CRB
                // and CRC leave the per-battle values at 0.
                int cUAC = unit.GetInt("CA");
                int cUAD = unit.GetInt("CB");
                int cUAH = unit.GetInt("CC");

                UserDataManager.GetInstance().Player.UpdateAwakeningCount(cUAC, cUAD, cUAH);
                int CRA = unit.GetInt("CRA");
                int CRB = unit.GetInt("CRB");
                int CRC = unit.GetInt("CRC");

                UserDataManager.GetInstance().AAwakeItemPerBattle = 0;
                UserDataManager.GetInstance().BAwakeItemPerBattle = 0;
                UserDataManager.GetInstance().CAwakeItemPerBattle = 0;

                if (CRA > 0)
                {
                    UserDataManager.GetInstance().AAwakeItemPerBattle = CRA;
                }
                if (CRB > 0)
                {
                    UserDataManager.GetInstance().BAwakeItemPerBattle = CRB;
                }
                if (CRC > 0)
                {
                    UserDataManager.GetInstance().CAwakeItemPerBattle = CRC;
                }

                UserDataManager.GetInstance().Player.UpdateAwakeningCount(cUAC, cUAD, cUAH);
            }

            // The three received amounts are reset to 0 first, so any of CE, CT or CO absent from
            // C2 reports nothing gained.
            string[] unitKeyList = unit.GetKeys();
            UserDataManager.GetInstance().receiveExploit = 0;
            UserDataManager.GetInstance().receiveOffering = 0;
            UserDataManager.GetInstance().receiveTresureBox = 0;

            foreach (string key in unitKeyList)
            {
                if (key.Equals("CE"))
                {
                    // The gain is the new total minus the stored total: exploit 120 and CE 150
                    // give receiveExploit 30. The subtraction must run before UpdateExploit
                    // overwrites the stored value; the same holds for CT and CO.
                    UserDataManager.GetInstance().receiveExploit = unit.GetInt("CE") - UserDataManager.GetInstance().Player.GetExploit();
                    UserDataManager.GetInstance().Player.UpdateExploit(unit.GetInt("CE"));
                }
                if (key.Equals("CT"))
                {
                    UserDataManager.GetInstance().receiveTresureBox = unit.GetInt("CT") - UserDataManager.GetInstance().Player.GetTreasureBox();
                    UserDataManager.GetInstance().Player.UpdateTreasureBox(unit.GetInt("CT"));
                }
                if (key.Equals("CO"))
                {
                    UserDataManager.GetInstance().receiveOffering = unit.GetInt("CO") - UserDataManager.GetInstance().Player.GetOffering();
                    UserDataManager.GetInstance().Player.UpdateOffering(unit.GetInt("CO"));
                }
            }
        }

        // C12 carries an extra bonus; its text is built into bonusItemName and flagged for an
        // alarm.
        if (!dt.IsNull("C12"))
        {
            VoGdBattleCity battleCityData = GameDataManager.GetInstance().GetBattleCity(info.EBattleCityID);
            ISFSObject cObj = dt.GetSFSObject("C12");

            string bonusItemName = string.Empty;
            // The name comes from the battle city's EItemTypeID and EItemID, not from the item
            // just added. Type 1 reads normal items, 2 part items and 3 treasure boxes; any other
            // type leaves the name empty.
            if (!cObj.IsNull("R1"))
            {
                VoUdItem item = SMReceiveManager.GetInstance().AddItem(cObj.GetSFSObject("R1"));
                if (battleCityData.EItemTypeID == 2)
                {
                    bonusItemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(battleCityData.EItemID).Name);
                }
                if (battleCityData.EItemTypeID == 1)
                {
                    bonusItemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(battleCityData.EItemID).Name);
                }
                if (battleCityData.EItemTypeID == 3)
                {
                    bonusItemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(battleCityData.EItemID).Name);
                }
            }
            if (Config.Update_Awaken)
            {
                if (!cObj.IsNull("R2"))
                {
                    // Deltas are the new counts R2, R3 and R4 minus the current counts, read
                    // before UpdateAwakeningCount overwrites them. A count of 5 with R2 at 7 gives
                    // d0 of 2, and only positive deltas add text.
                    int d0 = cObj.GetInt("R2") - UserDataManager.GetInstance().Player.GetAwakeningCount_A();
                    int d1 = cObj.GetInt("R3") - UserDataManager.GetInstance().Player.GetAwakeningCount_B();
                    int d2 = cObj.GetInt("R4") - UserDataManager.GetInstance().Player.GetAwakeningCount_C();


                    if (d0 > 0)
                    {
                        bonusItemName += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems1"), d0) + " ";
                    }

                    if (d1 > 0)
                    {
                        bonusItemName += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems2"), d1) + " ";
                    }

                    if (d2 > 0)
                    {
                        bonusItemName += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems3"), d2) + " ";
                    }
                    UserDataManager.GetInstance().Player.UpdateAwakeningCount(cObj.GetInt("R2"), cObj.GetInt("R3"), cObj.GetInt("R4"));
                }
            }
            // R9 points are appended only when R8 is present, Config.Update_Colosseum is on and R9
            // is above 0.
            if (!cObj.IsNull("R8") && Config.Update_Colosseum)
            {
                int league = cObj.GetInt("R8");
                int point = cObj.GetInt("R9");
                if (point > 0)
                {
                    bonusItemName += GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_0023_TYPE") + " " + point.ToString(); // 레이드_결과창_국가_포인트
                }
            }

            GameDataManager.GetInstance().isNpcAllClaerBonusItemName = bonusItemName;
            GameDataManager.GetInstance().isNpcAllClaerAlarm = true;
        }

        ///전투 로그
        UserDataManager.GetInstance().BattleLog = null;
        // The battle log is replaced, not appended to; each C99 element is cast to a string and
        // parsed by VoBattLog.SetData.
        UserDataManager.GetInstance().BattleLog = new List<VoBattLog>();
        ISFSArray battleArr = dt.GetSFSArray("C99");

        foreach (string s in (IEnumerable)battleArr)
        {
            var temp = new VoBattLog();
            temp.SetData(s);
            UserDataManager.GetInstance().BattleLog.Add(temp);
        }

        Debug.Log("ScConfederationBattleStart isWin : " + isWin + " rndSeed: " + randomSeed);
        if (isWin == 1)
        {
            VoGdBattleCity battleCityInfo = GameDataManager.GetInstance().GetBattleCity(info.EBattleCityID);
            // Battle city 200 records the clear against the boss info. Any other city records it
            // under 100000 plus the boss index, so idx 35 becomes 100035.
            if(battleCityInfo.idx == 200)
            {
                UserDataManager.GetInstance().BattleInfo.UpdateBattleClear(info, 1);
            }
            else
            {
                UserDataManager.GetInstance().BattleInfo.UpdateBattleClear(100000 + idx, 1);
            }
        }


        // C3 is the ID of the finished room, which is removed from the stored room list.
        UserDataManager.GetInstance().ConfederationBattle.RemoveRoom(dt.GetDouble("C3")); // 없앰.

        UserDataManager.GetInstance().CorpBattleIsWin = isWin;
        UserDataManager.GetInstance().CorpBattleGetItemData = bonusItem;

        GameDataManager.GetInstance().ScreenChange = 5;

        // ScreenChange is set and the large popup closed first; the timer, hit-point, bonus and
        // command updates below still run afterwards.
        PopupEventDispatcher.GetInstance().CloseLargePopActiont();

        //  추가 종료 타임 업데이트 
        ISFSObject waittingObject = dt.GetSFSObject("C7");
        SMReceiveManager.GetInstance().AddWaittingTime(waittingObject);

        //hp 정보 업데이트
        ISFSObject hpInfoData = dt.GetSFSObject("C8");
        SMReceiveManager.GetInstance().UpdateHpInfo(hpInfoData);

        //연합 전투 보상 아이템
        ISFSObject bonusItemData = dt.GetSFSObject("C9");
        // When C9 is present, its item is added and the item's own type picks the name lookup.
        // Because this runs after the C12 block, its name replaces any C12 bonus text.
        if (bonusItemData != null)
        {
            VoUdItem item = SMReceiveManager.GetInstance().AddItem(bonusItemData);
            string itemName = string.Empty;
            if (item.EItemTypeID == 2)
            {
                itemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(item.EItemID).Name);
            }
            if (item.EItemTypeID == 1)
            {
                itemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(item.EItemID).Name);
            }
            if (item.EItemTypeID == 3)
            {
                itemName = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(item.EItemID).Name);
            }
            GameDataManager.GetInstance().isNpcAllClaerAlarm = true;
            GameDataManager.GetInstance().isNpcAllClaerBonusItemName = itemName;
        }

        //군령 업데이트
        int cmd = dt.GetInt("C10");
        // C10 is the new military command value and C11 the game buff, both applied last.
        UserDataManager.GetInstance().Player.UpdateMilitaryCommand(cmd);

        int GameBuff = dt.GetInt("C11");
        UserDataManager.GetInstance().Player.UpdateGameBuff(GameBuff);
    }

    private void meFeedHandler(string error, object result)
    {
        
    }

}
