/*
 * Sends workshop and ship-building requests to the server. The workshop calls query info and
 * artisans, and visit, reset or employ an artisan. The "MakeShip.*" calls handle the shared
 * building room: listing, creating, joining, leaving, kicking, changing mode and starting. Every
 * payload key starts with "W", and every call goes through NetWorkManager.RequestMessage with a
 * new SFSObject, so no room or artisan state is held here.
 */
using Sfs2X.Entities.Data;
using UnityEngine;

public class NetSendWorkShop : NetSendBase
{
    public NetSendWorkShop() { }

    public void CsWorkShopInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("WorkShop.INFO", dataSFSObject);
    }

    public void CsWorkShopArtisan()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("WorkShop.ARTISAN", dataSFSObject);
    }

    public void CsVisitArtisan(int eartisanid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // Visit and employ both send the artisan id as an int under "W1"; only the command name
        // differs.
        dataSFSObject.PutInt("W1", eartisanid);

        NetWorkManager.GetInstance.RequestMessage("WorkShop.VISIT", dataSFSObject);
    }

    public void CsResetVisitArtisan()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("WorkShop.RESET", dataSFSObject);
    }

    public void CsEmployArtisan(int eartisanid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("W1", eartisanid);

        NetWorkManager.GetInstance.RequestMessage("WorkShop.EMPLOY", dataSFSObject);
    }

    public void CsMakeShipInfo()
    {
        ISFSObject dataSFSObject = new SFSObject();
        
        // Ship-building info is requested under "MakeShip.INFO", not under a "WorkShop." command.
        NetWorkManager.GetInstance.RequestMessage("MakeShip.INFO", dataSFSObject);
    }

    public void CsRebirthWorker(int idx)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // Although it sits with the workshop calls, this request is sent under the "MakeShip."
        // command prefix.
        dataSFSObject.PutInt("W1", idx);

        NetWorkManager.GetInstance.RequestMessage("MakeShip.REBIRTH", dataSFSObject);
    }

    public void CsMakeShipRoomList(int pageindex)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("W1", pageindex);          // 페이지 인덱스

        NetWorkManager.GetInstance.RequestMessage("MakeShip.LIST", dataSFSObject);
    }
    
    /// <summary>
    /// All four fields are ints, including the guild-only flag, so the caller passes 1 or 0 as
    /// noted next to W3, not a bool.
    /// </summary>
    public void CsMakeShipRoom(int eshipid, int limitlevel, int isguild, int eshipmakemodeid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("W1", eshipid);                // 제작할 배 아이디
        dataSFSObject.PutInt("W2", limitlevel);             // LIMIT Level
        dataSFSObject.PutInt("W3", isguild);                // 상단만 공개(1), 전체(0)
        dataSFSObject.PutInt("W4", eshipmakemodeid);        // 조합 모드

        NetWorkManager.GetInstance.RequestMessage("MakeShip.MAKE", dataSFSObject);
    }

    public void CsInitRemainTime()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("MakeShip.INIT", dataSFSObject);
    }
    
    public void CsJoinMakeShipRoom(double roomid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        // Room ids are sent as doubles, which are exact only for whole numbers up to 2^53.
        dataSFSObject.PutDouble("W1", roomid);               // 코스트 차감, 현재 인원 증가, Users 정보 세팅

        NetWorkManager.GetInstance.RequestMessage("MakeShip.JOIN", dataSFSObject);
    }

    public void CsCancelMakrShipRoom()
    {
        ISFSObject dataSFSObject = new SFSObject();

        // Cancel, start and leave send empty payloads, so none of them names a room in the
        // request.
        NetWorkManager.GetInstance.RequestMessage("MakeShip.CANCEL", dataSFSObject);
    }

    public void CsStartMakeShip()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("MakeShip.START", dataSFSObject);
    }

    public void CsLeaveMakeShipRoom()
    {
        ISFSObject dataSFSObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("MakeShip.LEAVE", dataSFSObject);
    }

    public void CsKickMakeShipRoom(double ownerplayerid)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutDouble("W1", ownerplayerid);        // 킥 당한 플랫이의 OwnerPlayerID

        NetWorkManager.GetInstance.RequestMessage("MakeShip.KICK", dataSFSObject);
    }

    public void CsChangeMakeMode(int eshipMakeModeID)
    {
        ISFSObject dataSFSObject = new SFSObject();
        dataSFSObject.PutInt("W1", eshipMakeModeID);

        // Writes the mode id to the Unity console on every call, before the request is sent.
        Debug.Log("MODE: " + eshipMakeModeID);
        NetWorkManager.GetInstance.RequestMessage("MakeShip.MODE", dataSFSObject);
    }
}
