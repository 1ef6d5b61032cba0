/*
 * Holds the player's guild state on the client: the player's own guild, membership record and join
 * request, plus lists of searched guilds, guild members, join requests and member opinions. Most
 * update methods write to one of the three player-owned objects and return early while it is null,
 * so callers must first set them through SetPlayerGuild, SetPlayerGuildMember and
 * SetPlayerGuildRequest. List entries are matched by their owner ID, and adding an entry whose ID
 * already exists usually copies the new values into the stored object instead of adding a second
 * one. Leaving or disbanding a guild clears the player-owned objects and calls UserDataManager so
 * the player's guild ID follows.
 */
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdGuild : DaoUdBase
    {
        // Guild Member
        private VoUdGuildMember _playerGuildMember;
        /// <summary>
        /// Members matched by OwnerGuildMemberID; the player's entry here can be a different object
        /// from _playerGuildMember, which is why title updates write to both.
        /// </summary>
        private List<VoUdGuildMember> _guildMemberList;

        // Guild Request
        private VoUdGuildRequest _playerGuildRequest;
        /// <summary>
        /// Join requests matched by OwnerGuildRequestID.
        /// </summary>
        private List<VoUdGuildRequest> _guildRequestList;

        // Guild Information
        private VoUdGuild _playerGuild;
        /// <summary>
        /// Guilds from search results, matched by OwnerGuildID; GuildRelease and DeleteAllGuild
        /// remove entries from it.
        /// </summary>
        private List<VoUdGuild> _guildList;

		//Opinion
		private List<VoUdGuildMemberOpinion> 	_guildOpinionList;
        // 가장 최근 갱신된 페이징 수 
        private int _totalPage;


        /// <summary>
        /// Lists start empty rather than null, so the list getters always return a usable list; the
        /// player-owned objects stay null until set.
        /// </summary>
        public DaoUdGuild()
        {
            _playerGuild = null;
            _guildList = new List<VoUdGuild>();

            _playerGuildMember = null;
            _guildMemberList = new List<VoUdGuildMember>();

            _playerGuildRequest = null;
            _guildRequestList = new List<VoUdGuildRequest>();

			_guildOpinionList = new List<VoUdGuildMemberOpinion>();
        }

        // 공용성 데이터가 날짜가 지나면 , 0 으로 reset.
        public void ResetDailyData()
        {
            // Before a membership record is set there is nothing to reset.
            if (_playerGuildMember == null) return;

            _playerGuildMember.DayNonationCoin = 0;
        }

        public void SetguildresearchLevel(int val)
        {
        }

        public int GetguildresearchLevel()
        {
            return 0;
        }

        // 검색을 통해서 들어온 길드정보 를 ,관리한다. 검색결과 용.
        public void AddGuild(VoUdGuild obj)
        {
            // When the result is the player's own guild, SetPlayerGuild is called on
            // UserDataManager's Guild object with this same instance, so that object also becomes
            // the player's guild.
            if (obj.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID())
            {
                UserDataManager.GetInstance().Guild.SetPlayerGuild(obj);
            }


            // The loop does not break, so every stored entry with the same ID is overwritten
            // through SetGuild; obj itself is stored only when none matched. Example: with stored
            // IDs [5, 8], adding ID 8 updates the second entry and the count stays 2.
            bool bFind = false;
            foreach (VoUdGuild guild in _guildList)
            {
                if (guild.OwnerGuildID == obj.OwnerGuildID)
                {
                    guild.SetGuild(obj);
                    bFind = true;
                }
            }

            if (!bFind)
            {
                _guildList.Add(obj);
            }

        }

        /// <summary>
        /// Returns the stored list itself, so changes made by the caller change this state.
        /// </summary>
        public List<VoUdGuild> GetGuildList()
        {
            return _guildList;
        }

        // 플레이어의 길드 정보를 세팅
        public void SetPlayerGuild(VoUdGuild obj)
        {
            // Stores the reference, so later edits to obj show up in the player's guild.
            _playerGuild = obj;

            // 플레이어의 길드 아이디와 , 길드 정보의 길드id를 일치 시킴. 
            UserDataManager.GetInstance().Player.UpdateOwnerGuildID(_playerGuild);
        }

        // 플레이어의 길드 정보를 리턴
        public VoUdGuild GetPlayerGuild()
        {
            return _playerGuild;
        }


        public void SetPlayerGuildInfo(string createrNickName, double createtime)
        {
            // Creator details are dropped when no player guild is set yet.
            if (_playerGuild == null) return;

            _playerGuild.CreaterNickName = createrNickName;
            _playerGuild.CreateTime = createtime;
        }

        // 플레이어의 길드생성요청.
        public void SetPlayerGuildRequest(VoUdGuildRequest obj)
        {
            _playerGuildRequest = obj;
        }

        // 플레이어의 길드요청 정보를 리턴
        public VoUdGuildRequest GetPlayerGuildRequest()
        {
            return _playerGuildRequest;
        }

        // 플레이어의 길드 멤버를 세팅
        public void SetPlayerGuildMember(VoUdGuildMember obj)
        {
            _playerGuildMember = obj;
        }

        // 플레이어의 길드 멤버 정보를 리턴.
        public VoUdGuildMember GetPlayerGuildMember()
        {
            return _playerGuildMember;
        }

        // 검색결과 가장 최근의 total 페이징 수를 세팅
        public void SetTotalPage(int page)
        {
            _totalPage = page;
        }

        // 최근에 사용된 페이징 수를 리턴 
        public int GetTotalPage()
        {
            return _totalPage;
        }

        // 해당 길드에서 탈퇴한다.
        public void GuildSecession(double ownerguildid)
        {
            // Nothing changes unless the ID matches the current guild; unlike GuildRelease, the
            // guild, member and request lists are left as they are.
            if (_playerGuild == null)
                return;

            if (_playerGuild.OwnerGuildID != ownerguildid)
                return;

            _playerGuild = null;
            _playerGuildMember = null;

            // 플레이어의 길드 id를 null.
            UserDataManager.GetInstance().Player.UpdateOwnerGuildID(null);
        }

        // 길드를 해체한다.
        public void GuildRelease(double ownerguildid)
        {
            // 플레이어의 길드 정보를 삭제한다.
            if (_playerGuild != null && _playerGuild.OwnerGuildID == ownerguildid)
            {
                // Each store keyed by guild ID is cleared in turn; the lists are walked backward
                // so RemoveAt does not shift entries not yet visited. Example: [A, B, A] removing
                // A deletes index 2, then index 0, leaving [B].
                _playerGuild = null;
            }

            // 로비 리스트에서 해당 길드를 지운다.
            for (int i = _guildList.Count - 1; i >= 0; --i)
            {
                if (_guildList[i].OwnerGuildID == ownerguildid)
                {
                    _guildList.RemoveAt(i);
                }
            }

            // 플레이어의 멤버 정보를 삭제한다.
            if (_playerGuildMember != null && _playerGuildMember.OwnerGuildID == ownerguildid)
            {
                _playerGuildMember = null;
            }

            // 해당 길드의 맴버 정보를 지운다.
            for (int i = _guildMemberList.Count - 1; i >= 0; --i)
            {
                if (_guildMemberList[i].OwnerGuildID == ownerguildid)
                {
                    _guildMemberList.RemoveAt(i);
                }
            }

            // 길드 가입 요청 정보를 지운다.
            if (_playerGuildRequest != null && _playerGuildRequest.OwnerGuildID == ownerguildid)
            {
                _playerGuildRequest = null;
            }

            // 해당 길드의 길드 가입 요청 정보를 지운다.
            for (int i = _guildRequestList.Count - 1; i >= 0; --i)
            {
                if (_guildRequestList[i].OwnerGuildID == ownerguildid)
                {
                    _guildRequestList.RemoveAt(i);
                }
            }

            // 플레이어의 길드 id를 null.
            if (UserDataManager.GetInstance().Player.GetOwnerGuildID() == ownerguildid)
            {
                UserDataManager.GetInstance().Player.UpdateOwnerGuildID(null);
            }
        }

        // 모든 길드정보를 지운다.
        public void DeleteAllGuild()
        {
            // Same result as clearing the list: it ends empty.
            for (int i = _guildList.Count - 1; i >= 0; --i)
            {
                _guildList.RemoveAt(i);
            }
        }

        // 길드맴버 추가
        public void AddGuildMember(VoUdGuildMember obj)
        {
            // Stops at the first entry with the same member ID and copies obj into it through
            // SetGuildMember; obj is added only when no entry matches.
            foreach (VoUdGuildMember member in _guildMemberList)
            {
                if (member.OwnerGuildMemberID == obj.OwnerGuildMemberID)
                {
                    member.SetGuildMember(obj);
                    return;
                }
            }

            _guildMemberList.Add(obj);
        }

        // 멤버 정보를 싹지운다( 가져오기 전에먼저 지운다)
        public void DeleteGuildMember()
        {
            // Called before loading members so stale entries do not remain.
            _guildMemberList.Clear();
        }

        // member 정보를 관리하기 위한 용도로 사용자 관리를 한다. Manager 쪽에서 이걸 호출해주면, active된 캐릭터만,이 리스트에 추가된다.
        public void AddGuildMember(double ownerguildmemberid, string nickname, int eguildtitleid)
        {
            // A new record gets only ID, name and title, with other fields at their defaults; an
            // existing record keeps its other fields and has only name and title overwritten.
            VoUdGuildMember member = GetGuildMember(ownerguildmemberid);
            if (member == null)
            {
                member = new VoUdGuildMember();
                member.OwnerGuildMemberID = ownerguildmemberid;
                member.MemberName = nickname;
                member.EGuildTitleID = eguildtitleid;

                _guildMemberList.Add(member);
            }
            else
            {
                member.MemberName = nickname;
                member.EGuildTitleID = eguildtitleid;
            }
        }

        // 길드 가입멤버
        public VoUdGuildMember GetGuildMember(double ownerguildmemberid)
        {
            // Linear search returning the first match, or null when the ID is not in the list.
            foreach (VoUdGuildMember member in _guildMemberList)
            {
                if (member.OwnerGuildMemberID == ownerguildmemberid)
                {
                    return member;
                }
            }
            return null;
        }

        // 길드 전체 멤버 정보
        public List<VoUdGuildMember> GetGuildMember()
        {
            // Returns the stored list itself, not a copy.
            return _guildMemberList;
        }

        // 길드 멤버
        public List<VoUdGuildMember> GetGuildMember(int guildTitleId)
        {
            // Always builds 30 placeholder members with empty names; matches fill slots from index
            // 0 in list order and the rest stay empty. Example: three members with title 2 fill
            // slots 0 to 2, and slots 3 to 29 keep empty names.
            List<VoUdGuildMember> newList = new List<VoUdGuildMember>();
            for (int i = 0; i < 30; i++)
            {
                VoUdGuildMember member = new VoUdGuildMember();
                member.MemberName = string.Empty;
                newList.Add(member);
            }

            int k = 0;
            for (int i = 0; i < _guildMemberList.Count; i++)
            {
                if (_guildMemberList[i].EGuildTitleID == guildTitleId)
                {
                    // Fields are copied into the placeholders, so editing the returned list does
                    // not change the stored members.
                    newList[k].EGuildTitleID = guildTitleId;
                    newList[k].MemberName = _guildMemberList[i].MemberName;
                    newList[k].OwnerGuildMemberID = _guildMemberList[i].OwnerGuildMemberID;

                    k++;
                }
            }

            return newList;
        }

        // 플레이어의 직급을 변경한다.
        public void UpdatePlayerGuildTitleID(int eguildtitleid)
        {
            // Without a membership record nothing is updated, including the member list.
            if (_playerGuildMember == null) return;

            _playerGuildMember.EGuildTitleID = eguildtitleid;
            // The list entry is updated too because it may be a separate object; if the player is
            // not in the list, only the player record changes.
            VoUdGuildMember player = GetGuildMember(_playerGuildMember.OwnerGuildMemberID);
            if (player == null) return;

            player.EGuildTitleID = eguildtitleid;
        }

        // 특정 멤버의 길드 직급을 변경한다.
        public void UpdateMemberGuildTitleID(double ownerguildmemberid, int eguildtitleid)
        {
            // The player record is updated on its own, so it changes even when the member list
            // does not hold the player.
            if (_playerGuildMember != null && _playerGuildMember.OwnerGuildMemberID == ownerguildmemberid)
            {
                _playerGuildMember.EGuildTitleID = eguildtitleid;
            }

            // Only the first matching list entry gets the new title.
            foreach (VoUdGuildMember member in _guildMemberList)
            {
                if (member.OwnerGuildMemberID == ownerguildmemberid)
                {
                    member.EGuildTitleID = eguildtitleid;
                    return;
                }
            }
        }

        // 모든 해당사항 업데이트
        public void UpdateMemberGuildTitleID(int eguildtitleid)
        {
            // Applies the title to the player: the player record, then the first list entry with
            // the player's member ID; with no player record nothing changes.
            if (_playerGuildMember != null)
            {
                _playerGuildMember.EGuildTitleID = eguildtitleid;

                foreach (VoUdGuildMember member in _guildMemberList)
                {
                    if (member.OwnerGuildMemberID == _playerGuildMember.OwnerGuildMemberID)
                    {
                        member.EGuildTitleID = eguildtitleid;
                        return;
                    }
                }
            }
        }

        // 특정 길드멤버를 지운다.
        public void DeleteGuildMember(double ownerguildmemberid)
        {
            // Scans from the end and removes just the first match it finds there.
            for (int i = _guildMemberList.Count - 1; i >= 0; --i)
            {
                if (_guildMemberList[i].OwnerGuildMemberID == ownerguildmemberid)
                {
                    _guildMemberList.RemoveAt(i);
                    return;
                }
            }
        }

        // 길드를 탈퇴 
        public void LeaveGuild(double ownerguildid)
        {
            // With no guild object held, the player's guild ID is still cleared.
            if (_playerGuild == null)
            {
                //캐릭터에 연결된 길드의 asn을 null로 설정하고 서버DB도 갱신해준다.
                UserDataManager.GetInstance().Player.UpdateOwnerGuildID(null);
                return;
            }

            // Unlike GuildRelease, the guild, member and request lists and the player's join
            // request are kept.
            _playerGuild = null;
            _playerGuildMember = null;

            //캐릭터에 연결된 길드의 asn을 null로 설정하고 서버DB도 갱신해준다.
            UserDataManager.GetInstance().Player.UpdateOwnerGuildID(null);
        }

        // 길드 마크 레벨 업그레이드
        public void UpgradeMarkLevel(int marklevel, int maxmembercount)
        {
            // Mark level and maximum member count are set together and only on the player's guild.
            if (_playerGuild == null)
                return;

            _playerGuild.MarkLevel = marklevel;
            _playerGuild.MaxMemberCount = maxmembercount;
        }

        // 길드 가입 요청을 추가
        public void AddGuildRequest(VoUdGuildRequest obj)
        {
            // Same merge rule as members: the first entry with the same request ID takes obj's
            // values through SetGuildRequest, otherwise obj is added.
            foreach (VoUdGuildRequest request in _guildRequestList)
            {
                if (request.OwnerGuildRequestID == obj.OwnerGuildRequestID)
                {
                    request.SetGuildRequest(obj);
                    return;
                }
            }

            _guildRequestList.Add(obj);
        }

        // 모든 길드 가입요청 리스트를 리턴
        public List<VoUdGuildRequest> GetGuildRequestList()
        {
            return _guildRequestList;
        }

        // 플레이어의 길드 가입요청정보를 지운다.
        public void DeletePlayerGuildRequest(double ownerguildrequestid)
        {
            if (_playerGuildRequest == null)
                return;

            // A request with another ID leaves the player's request unchanged.
            if (_playerGuildRequest.OwnerGuildRequestID == ownerguildrequestid)
            {
                _playerGuildRequest = null;
            }
        }

        // 플레이어의 길드 가입요청정보를 지운다.
        public void DeletePlayerGuildRequest()
        {
            // Clears the player's request whatever its ID.
            _playerGuildRequest = null;
        }


        // 길드 가입요청정보를 지운다.
        public void DeleteGuildRequest(double ownerguildrequestid)
        {
            // Scans from the end and removes just the first match it finds there.
            for (int i = _guildRequestList.Count - 1; i >= 0; --i)
            {
                if (_guildRequestList[i].OwnerGuildRequestID == ownerguildrequestid)
                {
                    _guildRequestList.RemoveAt(i);
                    return;
                }
            }
        }

        // 모든 길드 가입요청을 지운다.
        public void DeleteAllGuildRequest()
        {
            // The list ends empty after the loop and Clear.
            for (int i = _guildRequestList.Count - 1; i >= 0; --i)
            {
                _guildRequestList.RemoveAt(i);
            }

            _guildRequestList.Clear();
        }

        // 길드기부..

        // 전체 길드 기부코인 현황 업데이트
        public void UpdateTotalDonationCoin(int donationcoin)
        {
            if (_playerGuildMember == null) return;

            // Replaces the stored total with the given value; nothing is added to it.
            _playerGuildMember.DonationCoin = donationcoin;
        }

        // 당일길드기부코인을 해당 레벨로 갱신
        public void UpdateDayDonationCoin(int donationcoin)
        {
            if (_playerGuildMember == null) return;

            // The field that ResetDailyData sets back to 0.
            _playerGuildMember.DayNonationCoin = donationcoin;
        }

        // 길드기부목록에서 선택한 연구소 ID업데이트
        public void UpdateSelectResearchID(int researchid)
        {
            if (_playerGuildMember == null) return;

            // Stored on the player's membership record, so nothing is kept without one.
            _playerGuildMember.SelectedResearchID = researchid;
        }

        // 연구소의 레벨 업데이트
        public void UpdateGuildResearchLevel(int researchid, int level)
        {
            if (_playerGuild == null) return;

            // researchid is used as the key of the guild's _levelList, so it must be valid for
            // that collection.
            _playerGuild._levelList[researchid] = level;
        }

        // 길드의 레벨 업데이트 and 누적금액 초기화
        public void UpdateGuildResearchLevel(int researchid, int level, int donatincoin)
        {
            if (_playerGuild == null) return;

            // Besides the level, the donation stored for that research is overwritten with
            // donatincoin.
            _playerGuild._levelList[researchid] = level;
            _playerGuild._DonationList[researchid] = donatincoin;
        }

        // 길드원의 일신상의 한마디 업데이트
        public void UpdatePlayerMessage(string msg)
        {
            if (_playerGuildMember == null) return;

            // Ignored when no membership record is set.
            _playerGuildMember.MemberMessage = msg;
        }

        // 길드의 한마디 업데이트
        public void UpdateGuildMessage(string msg)
        {
            if (_playerGuild == null) return;

            // Ignored when no player guild is set.
            _playerGuild.GuildMessage = msg;
        }

        // 항만이송횟수
        // 유저이송횟수 업데이트
        public void UpdateHarborTotalCount(int count)
        {
            if (_playerGuildMember == null) return;

            // Passed through the member's own setter rather than written to the field here.
            _playerGuildMember.SetHarborTotalCount(count);
        }

        // 받은 물건 횟수
        public void UpdateHarborReciveCount(int count)
        {
            // Passed through the member's setter; ignored without a membership record.
            if (_playerGuildMember == null) return;

            _playerGuildMember.SetHarborReciveCount(count);
        }

        // 받을수 있는 물건의 최대 횟수
        public int GetMaxTransportCount()
        {
            // Without a membership record the maximum reads as 0.
            if (_playerGuildMember == null) return 0;

            return _playerGuildMember.HarborTotalCount;
        }

        // 현재 받은 물건의 개수
        public int GetCurrentTransportCount()
        {
            // Without a membership record the count reads as 0.
            if (_playerGuildMember == null) return 0;

            return _playerGuildMember.HarborReceiveCount;
        }

        // 알리기 및 건의 시스템
        public List<VoUdGuildMemberOpinion> GetOpinionList()
        {
            // Returns the stored list itself, not a copy.
            return _guildOpinionList;
        }

        /// <summary>
        /// An opinion whose ID is already stored is ignored and the stored object is left
        /// unchanged, unlike the other add methods, which copy the new values in.
        /// </summary>
        public void AddGuildOpinion(VoUdGuildMemberOpinion obj)
        {
            foreach(VoUdGuildMemberOpinion item in _guildOpinionList)
            {
                if (item.OwnerGuildMemberOpinionID == obj.OwnerGuildMemberOpinionID)
                {
                    return;
                }
            }
            _guildOpinionList.Add(obj);
        }

        /// <summary>
        /// Puts the entry at the front with no duplicate check, so the same ID can then appear
        /// twice.
        /// </summary>
        public void AddGuildOpinionAtFirst(VoUdGuildMemberOpinion obj)
        {
            _guildOpinionList.Insert(0,obj);
        }

        public void ClearGuildOpinion()
        {
            // Empties the list; the list object itself is kept.
            _guildOpinionList.Clear();
        }

    }
}
