/*
 * Keeps the lobby's list of battle rooms and remembers which of them the player has joined. Rooms
 * are added, found and removed by RoomID. Removing the joined room also clears the joined-room
 * reference, so the two never disagree for that id. Lookups return the stored objects themselves,
 * so a change such as UpdateUserCount is seen by anyone holding that room.
 */
using System.Collections.Generic;
using Model;
using Model.UserData.vo;

public class DaoUdConfederatonBattle
{
    // 룸 리스트를 관리한다.
    public List<VoUdBattleRoom> listrooms;

    // 내가 입장한 방. 로비로 가면 지운다.
    private VoUdBattleRoom CurrentJoinRoom = null;

    public DaoUdConfederatonBattle()
    {
        listrooms = new List<VoUdBattleRoom>();
        CurrentJoinRoom = null;
    }

    // 로비 룸 리스트 
    public List<VoUdBattleRoom> GetBattleRoomList()
    {
        // Returns the field itself, so a caller that adds to or removes from the result changes
        // this store.
        return listrooms;
    }

    // 룸 추가
    public void AddRoom(VoUdBattleRoom obj)
    {
        listrooms.Add(obj);
    }

    // 룸 삭제
    public void RemoveRooms(double[] aryroomid)
    {
        foreach (double roomid in aryroomid)
            RemoveRoom(roomid);

    }

    // 룸 삭제
    public void RemoveRoom(double roomid)
    {
        // 만약 내가 들어있는 방이면 , 지워버린다. 
        if (CurrentJoinRoom != null && CurrentJoinRoom.RoomID == roomid)
        {
            ClearCurrentJoinRoom();
        }

        // Walks backward so RemoveAt does not shift items not yet visited; every room with the id
        // is removed, not just the first.
        for (int i = listrooms.Count - 1; i >= 0; --i)
        {
            if (listrooms[i].RoomID == roomid)
            {
                listrooms.RemoveAt(i);
            }
        }
    }

    // 룸 가져오기
    public VoUdBattleRoom GetBattleRoom(double roomid)
    {
        foreach (VoUdBattleRoom room in listrooms)
        {
            if (room.RoomID == roomid)
            {
                return room;
            }
        }

        return null;
    }

    /// <summary>
    /// Empties the room list but leaves the joined-room reference as it was.
    /// </summary>
    public void ClearGameRoom()
    {
        listrooms.Clear();
    }

    // 룸의 유저 수를 갱신한다.
    public void UpdateUserCount(double roomid, int usercount)
    {
        foreach (VoUdBattleRoom room in listrooms)
        {
            if (room.RoomID == roomid)
            {
                room.UserCount = usercount;
                return;
            }
        }
    }

    // 방에 입장하는 경우 ,해당 방을 기억한다.
    // 만약 강제로 로비로 이동하는 경우 , 지운다.
    public void SetCurrentJoinRoom(double roomid)
    {
        // If no listed room has this id, the joined room stays unchanged.
        foreach (VoUdBattleRoom room in listrooms)
        {
            if (room.RoomID == roomid)
            {
                CurrentJoinRoom = room;
                return;
            }
        }
    }

    public void SetCurrentJoinRoom(VoUdBattleRoom obj)
    {
        CurrentJoinRoom = obj;
    }

    public VoUdBattleRoom GetCurrentJoinRoom()
    {
        return CurrentJoinRoom;
    }

    public void ClearCurrentJoinRoom()
    {
        CurrentJoinRoom = null;
    }
}
