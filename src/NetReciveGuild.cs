/*
 * Turns guild replies from the server into local guild state and notifies the UI. Four Convert
 * methods map an ISFSObject with keys "G1" onward into guild, member, join-request and opinion
 * objects. The Sc handlers read a reply, convert nested objects or arrays with those methods, and
 * write the results into UserDataManager's Guild or Player data. Most handlers then raise one
 * GuildEventDispatcher event so views can redraw from the updated data. Some handlers clear a list
 * before refilling it, while others call the add methods without clearing. The key order is fixed
 * per message, so any change to a server layout must be mirrored here.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

using Model.UserData.vo;
using Model.GameData.vo;
using Model.Static;

/*          Script 설명                                                                                */
/*------------------------------------------------------------------------------------------------*/
/* NetReceive_Guild
* 길드!!! [recive Script]
*/
/*------------------------------------------------------------------------------------------------*/



public class NetReciveGuild : NetReciveBase
{
    /// <summary>
    /// Fills a new VoUdGuild from fixed keys. G1–G10 are the basic fields, and G11–G30 hold a level
    /// and donation pair for each research type in enum order, for example ATTACK from G11 and G12
    /// and DEFENCE from G13 and G14. The notice keys G31–G33 are read only when not null, so a
    /// guild without a notice keeps the VoUdGuild defaults for those fields.
    /// </summary>
    public VoUdGuild ConvertGuild(ISFSObject isfsobj)
    {
        VoUdGuild data = new VoUdGuild();

        //길드 번호
        data.OwnerGuildID = isfsobj.GetDouble("G1");
        //길드 이름
        data.GuildName = isfsobj.GetUtfString("G2");
        //길드 레벨
        data.Level = isfsobj.GetInt("G3");
        //길드 마크 모양
        data.EGuildMarkID = isfsobj.GetInt("G4");
        //길드 마크 레벨
        data.MarkLevel = isfsobj.GetInt("G5");
        //국적
        data.ECountryTypeID = isfsobj.GetInt("G6");
        //가입 멤버수
        data.MemberCount = isfsobj.GetInt("G7");
        //가입 최대 멤버수
        data.MaxMemberCount = isfsobj.GetInt("G8");
        //길드장 닉네임
        data.MasterNickName = isfsobj.GetUtfString("G9");
        //길드메시지
        data.GuildMessage = isfsobj.GetUtfString("G10");

        //기술
        data._levelList[(int)EGuildResearchTypeItem.ATTACK] = isfsobj.GetInt("G11");
        // The enum value is used directly as the array index, so both arrays must be long enough
        // to hold the largest research type used here.
        data._DonationList[(int)EGuildResearchTypeItem.ATTACK] = isfsobj.GetInt("G12");

        data._levelList[(int)EGuildResearchTypeItem.DEFENCE] = isfsobj.GetInt("G13");
        data._DonationList[(int)EGuildResearchTypeItem.DEFENCE] = isfsobj.GetInt("G14");

        data._levelList[(int)EGuildResearchTypeItem.HP] = isfsobj.GetInt("G15");
        data._DonationList[(int)EGuildResearchTypeItem.HP] = isfsobj.GetInt("G16");

        data._levelList[(int)EGuildResearchTypeItem.CRITICAL] = isfsobj.GetInt("G17");
        data._DonationList[(int)EGuildResearchTypeItem.CRITICAL] = isfsobj.GetInt("G18");

        data._levelList[(int)EGuildResearchTypeItem.AVOID] = isfsobj.GetInt("G19");
        data._DonationList[(int)EGuildResearchTypeItem.AVOID] = isfsobj.GetInt("G20");

        data._levelList[(int)EGuildResearchTypeItem.MOVE] = isfsobj.GetInt("G21");
        data._DonationList[(int)EGuildResearchTypeItem.MOVE] = isfsobj.GetInt("G22");

        data._levelList[(int)EGuildResearchTypeItem.SHIELD] = isfsobj.GetInt("G23");
        data._DonationList[(int)EGuildResearchTypeItem.SHIELD] = isfsobj.GetInt("G24");

        data._levelList[(int)EGuildResearchTypeItem.SHIELDATTACK] = isfsobj.GetInt("G25");
        data._DonationList[(int)EGuildResearchTypeItem.SHIELDATTACK] = isfsobj.GetInt("G26");

        data._levelList[(int)EGuildResearchTypeItem.SHIELDDEFENCE] = isfsobj.GetInt("G27");
        data._DonationList[(int)EGuildResearchTypeItem.SHIELDDEFENCE] = isfsobj.GetInt("G28");

        data._levelList[(int)EGuildResearchTypeItem.SHIELDHP] = isfsobj.GetInt("G29");
        data._DonationList[(int)EGuildResearchTypeItem.SHIELDHP] = isfsobj.GetInt("G30");

        if (!isfsobj.IsNull("G31"))
        {
            data.GuildNotice = isfsobj.GetUtfString("G31");
        }

        if (!isfsobj.IsNull("G32"))
        {
            data.NoticeWriter = isfsobj.GetUtfString("G32");
        }

        if (!isfsobj.IsNull("G33"))
        {
            data.NoticeTime = isfsobj.GetDouble("G33");
        }

        return data;
    }

    /// <summary>
    /// Reads the member record from G1–G12. The G8 title codes follow the numbering in the inline
    /// comment, and ScMasterTransmission relies on it when it passes 1 for the guild master.
    /// </summary>
    public VoUdGuildMember ConvertGuildMember(ISFSObject isfsobj)
    {
        VoUdGuildMember data = new VoUdGuildMember();

        data.OwnerGuildMemberID = isfsobj.GetDouble("G1");
        data.OwnerGuildID = isfsobj.GetDouble("G2");
        data.MemberName = isfsobj.GetUtfString("G3");              //이름
        data.ECityID = isfsobj.GetInt("G4");
        data.Level = isfsobj.GetInt("G5");
        data.EPlayerTitleID = isfsobj.GetInt("G6");
        data.DonationCoin = isfsobj.GetInt("G7");
        data.EGuildTitleID = isfsobj.GetInt("G8");  // 1-길드장   2-간부   3-정식멤버   4-가입신청자   5-None
        data.Ranking = isfsobj.GetInt("G9");         //현재 개인 랭킹
        data.MemberMessage = isfsobj.GetUtfString("G10");
        data.DayNonationCoin = isfsobj.GetInt("G11");
        data.LastConnectTime = isfsobj.GetDouble("G12");

        return data;
    }

    /// <summary>
    /// Builds a join request from G1–G7. Unlike the guild record, none of its keys are checked for
    /// null before reading.
    /// </summary>
    public VoUdGuildRequest ConvertGuildRequest(ISFSObject isfsobj)
    {
        VoUdGuildRequest data = new VoUdGuildRequest();

        data.OwnerGuildRequestID = isfsobj.GetDouble("G1");
        data.OwnerGuildID = isfsobj.GetDouble("G2");
        data.Level = isfsobj.GetInt("G3");
        data.Name = isfsobj.GetUtfString("G4");
        data.ECityID = isfsobj.GetInt("G5");
        data.EObjectPositionID = isfsobj.GetInt("G6");
        data.EPlayerTitleID = isfsobj.GetInt("G7");
        return data;
    }

    /// <summary>
    /// Builds an opinion from G1–G6 and writes its nickname, title and contents to the Unity log on
    /// every conversion, so each list reply logs one line per entry.
    /// </summary>
    public VoUdGuildMemberOpinion ConvertGuildOpinion(ISFSObject isfsobj)
    {
        VoUdGuildMemberOpinion data = new VoUdGuildMemberOpinion();
        data.OwnerGuildMemberOpinionID = isfsobj.GetDouble("G1");
        data.OwnerGuildMemberID = isfsobj.GetDouble("G2");
        data.NickName = isfsobj.GetUtfString("G3");
        data.Title = isfsobj.GetUtfString("G4");
        data.Contents = isfsobj.GetUtfString("G5");
        data.InsertTime = isfsobj.GetDouble("G6");
        Debug.Log("NickName: " + data.NickName + " Title: " + data.Title + " Contents: " + data.Contents);
        return data;
    }

    /// <summary>
    /// 길드 리스트 받기
    /// </summary>
    public void ScGuildList(ISFSObject dt)
    {
        // Each G1 entry is converted and passed to AddGuild in array order. G2 is the total page
        // count for paging the guild list.
        ISFSArray guildList = dt.GetSFSArray("G1");
        for (int i = 0; i < guildList.Size(); i++)
        {
            ISFSObject obj = guildList.GetSFSObject(i);

            UserDataManager.GetInstance().Guild.AddGuild(ConvertGuild(obj));

        }
        UserDataManager.GetInstance().Guild.SetTotalPage(dt.GetInt("G2"));

        //내 길드 정보 가입되어 있는 상태면 정보를 넘겨줌 없을 경우 null
        ISFSObject mguild = dt.GetSFSObject("G3");
        if (mguild != null)
        {
            VoUdGuildMember data = SMReceiveManager.GetInstance().ConvertGuildMember(mguild);
            UserDataManager.GetInstance().Guild.SetPlayerGuildMember(data);
        }

        //가입 신청 정보
        ISFSObject reqguild = dt.GetSFSObject("G4");
        // Like G3, G4 is checked for null. When either key is missing, the stored member or
        // request is not touched.
        if (reqguild != null)
        {
            VoUdGuildRequest data = SMReceiveManager.GetInstance().ConvertGuildRequest(reqguild);
            UserDataManager.GetInstance().Guild.SetPlayerGuildRequest(data);
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildListAction();
    }

 
    /// <summary>
    /// 길드 생성
    /// </summary>
    public void ScGuildCreate(ISFSObject dt)
    {
        ISFSObject guild = dt.GetSFSObject("G1");
        VoUdGuild data = ConvertGuild(guild);
        // The new guild is stored as the player's guild before UpdateOwnerGuildID receives the
        // same object, so the player's guild ID comes from the converted data.
        UserDataManager.GetInstance().Guild.SetPlayerGuild(data);

        //길드 아이디가 +되는거로 플레이어 데이터의 길드 아이디 업데이트
        UserDataManager.GetInstance().Player.UpdateOwnerGuildID(data);

        //길드 생성 비용 차감후 데이터 전달
        int exploit = dt.GetInt("G2"); //공적
        UserDataManager.GetInstance().Player.UpdateExploit(exploit);

        GuildEventDispatcher.GetInstance().OnReciveGuildCreateCompleteAction();
    }

 
    /// <summary>
    /// 길드 검색
    /// </summary>
    public void ScGuildSearch(ISFSObject dt)
    {
        // A search returns a single guild in G1. It is converted and handed to the event without
        // being stored.
        ISFSObject guild = dt.GetSFSObject("G1");
        //이런저런 정보셋팅
        VoUdGuild data = ConvertGuild(guild);


        GuildEventDispatcher.GetInstance().OnReciveGuildSearchListAction(data);
    }

 
    /// <summary>
    /// 길드 가입 신청
    /// </summary>
    public void ScGuildReqeust(ISFSObject dt)
    {
        ISFSObject requestInfo = dt.GetSFSObject("G1");
        VoUdGuildRequest data = ConvertGuildRequest(requestInfo);

        // Only the player's own pending request is replaced. The guild's request list is not
        // touched here.
        UserDataManager.GetInstance().Guild.SetPlayerGuildRequest(data);

        GuildEventDispatcher.GetInstance().OnReciveGuildRequestAction();
    }

 
    /// <summary>
    /// 길드 탈퇴
    /// </summary>
    public void ScGuildSecession(ISFSObject dt)
    {
        double ownerGuildMemberID = dt.GetDouble("G1");
        UserDataManager.GetInstance().Guild.GuildSecession(ownerGuildMemberID);

        GuildEventDispatcher.GetInstance().OnReciveGuildRequestExitAction();
    }

 
    /// <summary>
    /// 길드 해산
    /// </summary>
    public void ScGuildRelease(ISFSObject dt)
    {
        double ownerGuildID = dt.GetDouble("G1");
        UserDataManager.GetInstance().Guild.GuildRelease(ownerGuildID);

        // Secession and release raise the same exit event. They differ only in whether a member ID
        // or a guild ID is passed to the guild data.
        GuildEventDispatcher.GetInstance().OnReciveGuildRequestExitAction();
    }


    /// <summary>
    /// 길드장 위임
    /// </summary>
    public void ScMasterTransmission(ISFSObject dt)
    {
        ISFSObject guild = dt.GetSFSObject("G1");
        VoUdGuild data = ConvertGuild(guild);
        // The refreshed guild is stored before the player's title is set to 1 (guild master). The
        // previous master's member ID and new title then come from G2 and G3.
        UserDataManager.GetInstance().Guild.SetPlayerGuild(data);
        //플레이어 직위 변경(길드장)
        UserDataManager.GetInstance().Guild.UpdatePlayerGuildTitleID(1);

        //이전 길드장을 정식 멤버로 강등
        double ownerGuildMemberID = dt.GetDouble("G2");
        int changeGuildTitleID = dt.GetInt("G3");
        UserDataManager.GetInstance().Guild.UpdateMemberGuildTitleID(ownerGuildMemberID, changeGuildTitleID);

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }


    /// <summary>
    /// 길드 직위 변경
    /// </summary>
    public void ScGuildTitleChange(ISFSObject dt)
    {
        // A title change always updates two members, G1/G2 and then G3/G4. Both updates happen
        // before a single refresh event is raised.
        double ownerGuildMemberID = dt.GetDouble("G1");
        int GuildTitleID = dt.GetInt("G2");
        UserDataManager.GetInstance().Guild.UpdateMemberGuildTitleID(ownerGuildMemberID, GuildTitleID);

        ownerGuildMemberID = dt.GetDouble("G3");
        GuildTitleID = dt.GetInt("G4");
        UserDataManager.GetInstance().Guild.UpdateMemberGuildTitleID(ownerGuildMemberID, GuildTitleID);
        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }

    /// <summary>
    /// 길드 임기 변경
    /// </summary>
    public void ScGuildTitleUpgrade(ISFSObject dt)
    {
        double ownerGuildMemberID = dt.GetDouble("G1");
        int GuildTitleID = dt.GetInt("G2");
        UserDataManager.GetInstance().Guild.UpdateMemberGuildTitleID(ownerGuildMemberID, GuildTitleID);

        // Unlike ScGuildTitleChange, the second member is optional. G3 is tested for null, and
        // only then are G3 and G4 read.
        if (!dt.IsNull("G3"))
        {
            ownerGuildMemberID = dt.GetDouble("G3");
            GuildTitleID = dt.GetInt("G4");
            UserDataManager.GetInstance().Guild.UpdateMemberGuildTitleID(ownerGuildMemberID, GuildTitleID);
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }
 
    /// <summary>
    /// 길드원 리스트 받기
    /// </summary>
    public void ScGuildMemberList(ISFSObject dt)
    {
        // Members arrive under the key "List" rather than G1. Each entry is converted in full and
        // added.
        ISFSArray guildList = dt.GetSFSArray("List");
        for (int i = 0; i < guildList.Size(); i++)
        {
            ISFSObject obj = guildList.GetSFSObject(i);
            VoUdGuildMember data = ConvertGuildMember(obj);
            UserDataManager.GetInstance().Guild.AddGuildMember(data);
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListAction();
    }

 
    /// <summary>
    /// 길드원 제명
    /// </summary>
    public void ScGuildMemberKick(ISFSObject dt)
    {
        //변경되는 인원
        double ownerGuildMemberID = dt.GetDouble("G1");
        // Only the member ID is sent. The member is removed locally before the list refresh event.
        UserDataManager.GetInstance().Guild.DeleteGuildMember(ownerGuildMemberID);

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }

 
    /// <summary>
    /// 유저 추방
    /// </summary>
    public void ScGuildKiked(ISFSObject dt)
    {
        double ownerGuildID = dt.GetDouble("G1");


        //유저 추방
        UserDataManager.GetInstance().Guild.LeaveGuild(ownerGuildID);

        GuildEventDispatcher.GetInstance().OnReciveGuildBannedAction();
    }

 
    /// <summary>
    /// 길드원 메세지 변경
    /// </summary>
    public void ScGuildMemberMessage(ISFSObject dt)
    {
        string message = dt.GetUtfString("G1");

        // Only the message text is sent, and it goes to UpdatePlayerMessage without any member ID.
        UserDataManager.GetInstance().Guild.UpdatePlayerMessage(message);

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }

 
    /// <summary>
    /// 길드 마크 레벨업
    /// </summary>
    public void ScGuildMarkUpgrade(ISFSObject dt)
    {
        // Keys are read out of numeric order. G1 (mark level) and G3 (next point) go to the guild,
        // while G2 replaces the player's point.
        int markLevel = dt.GetInt("G1");
        int nextPoint = dt.GetInt("G3");
        UserDataManager.GetInstance().Guild.UpgradeMarkLevel(markLevel , nextPoint);

        int changePoint = dt.GetInt("G2");
        UserDataManager.GetInstance().Player.UpdatePoint(changePoint);

        GuildEventDispatcher.GetInstance().OnReciveGuildMarkLevelUpAction();
    }


    /// <summary>
    /// 길드정보
    /// </summary>
    public void ScGuildState(ISFSObject dt)
    {
        //메세지
        string guildMsg = dt.GetUtfString("G1");
        double laseConnectTime = dt.GetDouble("G2");

        UserDataManager.GetInstance().Guild.SetPlayerGuildInfo(guildMsg, laseConnectTime);

        // G3 entries carry only a member ID, a message and a ranking. They therefore use the
        // three-value AddGuildMember rather than ConvertGuildMember.
        ISFSArray guildList = dt.GetSFSArray("G3");
        for (int i = 0; i < guildList.Size(); i++)
        {
            ISFSObject obj = guildList.GetSFSObject(i);


            double OwnerGuildMemberID = obj.GetDouble("G1");
            string MemberMessage = obj.GetUtfString("G2");
            int CurrentRanking = obj.GetInt("G3");
            UserDataManager.GetInstance().Guild.AddGuildMember(OwnerGuildMemberID, MemberMessage, CurrentRanking);

        }

        GuildEventDispatcher.GetInstance().OnReciveGuildInforAction();
    }
    public void ScGuildNotice(ISFSObject dt)
    {
        string message = dt.GetUtfString("G1");

        // Updates the guild message from G1 and reuses the member-list refresh event instead of a
        // notice event.
        UserDataManager.GetInstance().Guild.UpdateGuildMessage(message);

        GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefreshAction();
    }
    /// <summary>
    /// 길드 가입 신청 리스트
    /// </summary>
    public void ScGuildRequestList(ISFSObject dt)
    {
        // Request entries under "List" are added with no DeleteAllGuildRequest call beforehand,
        // unlike the accept and refuse replies.
        ISFSArray guildList = dt.GetSFSArray("List");
        for (int i = 0; i < guildList.Size(); i++)
        {
            ISFSObject obj = guildList.GetSFSObject(i);

            VoUdGuildRequest data = ConvertGuildRequest(obj);
            UserDataManager.GetInstance().Guild.AddGuildRequest(data);
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildRequestListAction();
    }

 
    /// <summary>
    /// 길드 가입 신청 취소
    /// </summary>
    public void ScGuildRequestCancel(ISFSObject dt)
    {
        double ownerGuildID = dt.GetDouble("G1");
        // This is the overload taking the guild ID. ScGuildRequestJoin calls the one without an
        // argument.
        UserDataManager.GetInstance().Guild.DeletePlayerGuildRequest(ownerGuildID);

        GuildEventDispatcher.GetInstance().OnReciveGuildRequestCancleAction();
    }


    /// <summary>
    /// 길드원 가입 수락
    /// </summary>
    public void ScGuildRequestAccept(ISFSObject dt)
    {
        //제외시켜야되는 ownerGuildRequestID
        double ownerGuildRequestID = dt.GetDouble("G1");
        UserDataManager.GetInstance().Guild.DeleteGuildRequest(ownerGuildRequestID);

        //가입자 길드 멤버 정보
        ISFSObject regGuildMember = dt.GetSFSObject("G2");
        VoUdGuildMember member = ConvertGuildMember(regGuildMember);
        //데이터 갱신
        UserDataManager.GetInstance().Guild.AddGuildMember(member);

        //갱신된 가입 신청 리스트 넘겨주기
        ISFSArray reqList = dt.GetSFSArray("G3");
        //요청리스트 모두 삭제후 갱신
        UserDataManager.GetInstance().Guild.DeleteAllGuildRequest();
        // The accepted request is first deleted by ID. The whole list is then cleared and rebuilt
        // from G3, so the stored requests come only from this reply even if the single delete
        // found nothing.
        for (int i = 0; i < reqList.Size(); i++)
        {
            ISFSObject obj = reqList.GetSFSObject(i);
            VoUdGuildRequest data = ConvertGuildRequest(obj);
            UserDataManager.GetInstance().Guild.AddGuildRequest(data);
        }
        GuildEventDispatcher.GetInstance().OnReciveGuildRegMemberListRefreshAction();
    }


    /// <summary>
    /// 길드원 가입 승낙(가입 유저에게 데이터가 날라옴)
    /// </summary>
    public void ScGuildRequestJoin(ISFSObject dt)
    {
        //가입된 길드 정보
        ISFSObject joinGuild = dt.GetSFSObject("G1");
        // Sent to the joining player. The guild and the player's own member record are stored in
        // that order, then the pending request is removed.
        VoUdGuild guild = ConvertGuild(joinGuild);
        //유저 정보 업데이트
        UserDataManager.GetInstance().Guild.SetPlayerGuild(guild);

        //가입된 유저 정보 본인 길드 멤버에 추가
        ISFSObject joinGuildMember = dt.GetSFSObject("G2");
        VoUdGuildMember member = ConvertGuildMember(joinGuildMember);
        UserDataManager.GetInstance().Guild.SetPlayerGuildMember(member);

        //가입 신청된 요청서 삭제
        UserDataManager.GetInstance().Guild.DeletePlayerGuildRequest();

        GuildEventDispatcher.GetInstance().OnReciveGuildJoinAcceptAction();
    }
 
    /// <summary>
    /// 길드원 가입 거절
    /// </summary>
    public void ScGuildRequestRefuse(ISFSObject dt)
    {
        //제외시켜야되는 ownerGuildRequestID
        double ownerGuildRequestID = dt.GetDouble("G1");
        UserDataManager.GetInstance().Guild.DeleteGuildRequest(ownerGuildRequestID);
        //갱신된 가입 신청 리스트 넘겨주기
        ISFSArray reqList = dt.GetSFSArray("G2");
        //요청리스트 모두 삭제후 갱신
        UserDataManager.GetInstance().Guild.DeleteAllGuildRequest();
        // Uses the same clear-and-rebuild step as ScGuildRequestAccept. This reply carries no new
        // member, and the refreshed list arrives in G2.
        for (int i = 0; i < reqList.Size(); i++)
        {
            ISFSObject obj = reqList.GetSFSObject(i);
            VoUdGuildRequest data = ConvertGuildRequest(obj);
            UserDataManager.GetInstance().Guild.AddGuildRequest(data);
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildRegMemberListRefreshAction();
    }

 
    /// <summary>
    /// 가입 거절 유저 받는 패킷
    /// </summary>
    public void ScGuildRequestRefused(ISFSObject dt)
    {
        // Received by the refused player. The request ID from G1 goes to DeletePlayerGuildRequest
        // before the refuse event is raised.
        double ownerGuildRequestID = dt.GetDouble("G1");
        //인벤에서 가입 신청했던 정보가 삭제됨
        UserDataManager.GetInstance().Guild.DeletePlayerGuildRequest(ownerGuildRequestID);


        GuildEventDispatcher.GetInstance().OnReciveGuildJoinRefuseAction();
    }

 
    /// <summary>
    /// 길드 기술 리스트
    /// </summary>
    public void ScGuildResearch(ISFSObject dt)
    {
        VoUdGuild pguild = UserDataManager.GetInstance().Guild.GetPlayerGuild();

        // Without a stored player guild, the reply is dropped and no event is raised.
        if (pguild == null)
        {
            return;
        }

        // Uses the same level and donation pairs as ConvertGuild, shifted down by ten keys, so
        // ATTACK reads G1 and G2 here instead of G11 and G12. Values are written directly into the
        // stored guild object.
        pguild._levelList[(int)EGuildResearchTypeItem.ATTACK] = dt.GetInt("G1");
        pguild._DonationList[(int)EGuildResearchTypeItem.ATTACK] = dt.GetInt("G2");

        pguild._levelList[(int)EGuildResearchTypeItem.DEFENCE] = dt.GetInt("G3");
        pguild._DonationList[(int)EGuildResearchTypeItem.DEFENCE] = dt.GetInt("G4");

        pguild._levelList[(int)EGuildResearchTypeItem.HP] = dt.GetInt("G5");
        pguild._DonationList[(int)EGuildResearchTypeItem.HP] = dt.GetInt("G6");

        pguild._levelList[(int)EGuildResearchTypeItem.CRITICAL] = dt.GetInt("G7");
        pguild._DonationList[(int)EGuildResearchTypeItem.CRITICAL] = dt.GetInt("G8");

        pguild._levelList[(int)EGuildResearchTypeItem.AVOID] = dt.GetInt("G9");
        pguild._DonationList[(int)EGuildResearchTypeItem.AVOID] = dt.GetInt("G10");

        pguild._levelList[(int)EGuildResearchTypeItem.MOVE] = dt.GetInt("G11");
        pguild._DonationList[(int)EGuildResearchTypeItem.MOVE] = dt.GetInt("G12");

        pguild._levelList[(int)EGuildResearchTypeItem.SHIELD] = dt.GetInt("G13");
        pguild._DonationList[(int)EGuildResearchTypeItem.SHIELD] = dt.GetInt("G14");


        pguild._levelList[(int)EGuildResearchTypeItem.SHIELDATTACK] = dt.GetInt("G15");
        pguild._DonationList[(int)EGuildResearchTypeItem.SHIELDATTACK] = dt.GetInt("G16");

        pguild._levelList[(int)EGuildResearchTypeItem.SHIELDDEFENCE] = dt.GetInt("G17");
        pguild._DonationList[(int)EGuildResearchTypeItem.SHIELDDEFENCE] = dt.GetInt("G18");

        pguild._levelList[(int)EGuildResearchTypeItem.SHIELDHP] = dt.GetInt("G19");
        pguild._DonationList[(int)EGuildResearchTypeItem.SHIELDHP] = dt.GetInt("G20");

        GuildEventDispatcher.GetInstance().OnGuildResearchAction();
    }

 
    /// <summary>
    /// 길드 기술 기부
    /// </summary>
    public void ScGuildResearchDonation(ISFSObject dt)
    {
        int researchID = dt.GetInt("G1");
        int donationID = dt.GetInt("G2");
        int level = dt.GetInt("G3");

        // G1–G3 update one research entry. G4 is passed to UpdateCoin, and G5 and G6 go to the
        // total and daily donation updates before the success event.
        UserDataManager.GetInstance().Guild.UpdateGuildResearchLevel(researchID, donationID, level);


        int point = dt.GetInt("G4");
        UserDataManager.GetInstance().Player.UpdateCoin(point);

        int totalDonationCoin = dt.GetInt("G5");
        UserDataManager.GetInstance().Guild.UpdateTotalDonationCoin(totalDonationCoin);

        int dayDonationCoin = dt.GetInt("G6");
        UserDataManager.GetInstance().Guild.UpdateDayDonationCoin(dayDonationCoin);
        GuildEventDispatcher.GetInstance().OnSucessGuildTechDonationAction();
    }

 
    /// <summary>
    /// 길드 기술 선택
    /// </summary>
    public void ScGuildResearchSelect(ISFSObject dt)
    {
        int researchType = dt.GetInt("G1");
    
        // Stores the selected research type only. No event is raised, so views pick up the change
        // the next time they read the guild data.
        UserDataManager.GetInstance().Guild.UpdateSelectResearchID(researchType);
    }

 
    /// <summary>
    /// 길드 공지 설정
    /// </summary>
    public void ScSetGuildNotice(ISFSObject dt)
    {
        //길드 오브젝트 갱신
        ISFSObject guild = dt.GetSFSObject("G1");
        VoUdGuild data = ConvertGuild(guild);
        // The guild is replaced first, then the opinion list is cleared and refilled from G2.
        UserDataManager.GetInstance().Guild.SetPlayerGuild(data);

        //의견란 갱신
        ISFSArray opinionList = dt.GetSFSArray("G2");

        UserDataManager.GetInstance().Guild.ClearGuildOpinion();

        for (int i = 0; i < opinionList.Size(); i++)
        {
            ISFSObject obj = opinionList.GetSFSObject(i);

            UserDataManager.GetInstance().Guild.AddGuildOpinion(ConvertGuildOpinion(obj));
        }
        // The opinion count from G3 is set on data, the same object passed to SetPlayerGuild
        // above, after the list has been filled.
        data.OpinoinSize = dt.GetInt("G3");

        GuildEventDispatcher.GetInstance().OnReciveGuildNoticeInfoAction();
    }


    /// <summary>
    /// 새로운 공지 갱신
    /// </summary>
    public void ScNewGuildNotice(ISFSObject dt)
    {
        VoUdGuild vopGuild = UserDataManager.GetInstance().Guild.GetPlayerGuild();
        // Writes into the object returned by GetPlayerGuild, so a player guild must already be
        // stored when this reply arrives.
        vopGuild.GuildNotice = dt.GetUtfString("G1");
        vopGuild.NoticeWriter = dt.GetUtfString("G2");
        vopGuild.NoticeTime = dt.GetDouble("G3");

        GuildEventDispatcher.GetInstance().OnReciveGuildNoticeUpdateAction();
    }

 
    /// <summary>
    /// 의견 리스트
    /// </summary>
    public void ScOpinionList(ISFSObject dt)
    {
        // The list is cleared before the entries under "List" are added in array order.
        UserDataManager.GetInstance().Guild.ClearGuildOpinion();

        ISFSArray opinionList = dt.GetSFSArray("List");
        for (int i = 0; i < opinionList.Size(); i++)
        {
            ISFSObject obj = opinionList.GetSFSObject(i);

            UserDataManager.GetInstance().Guild.AddGuildOpinion(ConvertGuildOpinion(obj));
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildListUpdateAction();
    }

 
    /// <summary>
    /// 새 의견
    /// </summary>
    public void ScNewOpinion(ISFSObject dt)
    {
        VoUdGuildMemberOpinion guildMemberOpinion = ConvertGuildOpinion(dt.GetSFSObject("G1"));
        // The new opinion from G1 goes to the front through AddGuildOpinionAtFirst. The G2 entries
        // are then added without clearing, and G3 sets the count on the player's guild.
        UserDataManager.GetInstance().Guild.AddGuildOpinionAtFirst(guildMemberOpinion);

        //의견란 갱신
        ISFSArray opinionList = dt.GetSFSArray("G2");
        for (int i = 0; i < opinionList.Size(); i++)
        {
            ISFSObject obj = opinionList.GetSFSObject(i);

            UserDataManager.GetInstance().Guild.AddGuildOpinion(ConvertGuildOpinion(obj));
        }
        int opinionSize = dt.GetInt("G3");
        UserDataManager.GetInstance().Guild.GetPlayerGuild().OpinoinSize = opinionSize;
        GuildEventDispatcher.GetInstance().OnReciveGuildListUpdateAction();
    }

 
    /// <summary>
    /// 의견 삭제
    /// </summary>
    public void ScDeleteOpinion(ISFSObject dt)
    {
        double ownerGuildMemberOpinionID = dt.GetDouble("G1");

        //의견란 갱신
        ISFSArray opinionList = dt.GetSFSArray("G2");
        for (int i = 0; i < opinionList.Size(); i++)
        {
            ISFSObject obj = opinionList.GetSFSObject(i);

            UserDataManager.GetInstance().Guild.AddGuildOpinion(ConvertGuildOpinion(obj));
        }
        int opinionSize = dt.GetInt("G3");
        UserDataManager.GetInstance().Guild.GetPlayerGuild().OpinoinSize = opinionSize;
        //의견 갱신후 이전 의견 삭제
        List<VoUdGuildMemberOpinion> OpinionList = UserDataManager.GetInstance().Guild.GetOpinionList();
        // Scans from the end so that RemoveAt does not shift entries not yet visited, and stops at
        // the first match. Only one opinion with the G1 ID is removed, the last one in the list,
        // and this happens after the G2 entries were added. Example: IDs [5, 7, 5] with G1 = 5
        // leave [5, 7].
        for (int i = OpinionList.Count - 1; 0 <= i; i--)
        {
            //서버랑 같은지 확인
            if (OpinionList[i].OwnerGuildMemberOpinionID == ownerGuildMemberOpinionID)
            {
                OpinionList.RemoveAt(i);
                break;
            }
        }

        GuildEventDispatcher.GetInstance().OnReciveGuildListUpdateAction();
    }
}
