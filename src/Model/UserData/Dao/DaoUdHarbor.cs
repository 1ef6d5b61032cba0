/*
 * Holds harbor state: the currently viewed port, a list of harbors, and the home and away battle
 * teams. The teams start null. SetHomeTeam and SetAwayTeam create them on first use and refill the
 * same objects after that, and DeleteHarborBattleData clears and nulls both. Most team accessors
 * dereference the team fields directly, so they need the matching setter to have run since the
 * last delete. Harbor definitions and localized names come from the GameDataManager singleton.
 */
using System.Collections.Generic;
using Model.UserData.vo;

namespace Model.UserData.Dao
{
    public class DaoUdHarbor : DaoUdBase
    {
        private List<Model.UserData.vo.VoUdHarbor> _harborList;
        /// <summary>
        /// Created in the constructor and then only changed in place, so a reference handed out by
        /// GetPortData sees later SetPortData changes.
        /// </summary>
        private Model.UserData.vo.VoUdHarbor _currentPortData;

        private VoUdHarborBattleTeam _homeTeam;
        private VoUdHarborBattleTeam _awayTeam;

        public int remaintime =0;


        public DaoUdHarbor()
        {
            _harborList = new List<Model.UserData.vo.VoUdHarbor>();
            _currentPortData = new Model.UserData.vo.VoUdHarbor();

            _homeTeam = null;
            _awayTeam = null;
        }

        public void SetPortData(int eharborid, double ownerguildid, string guildname)
        {
            // The harbor definition is looked up by id in static game data, and then the owner
            // fields are overwritten with the given guild.
            _currentPortData.EHarbor = GameDataManager.GetInstance().GetHarbor(eharborid);
            _currentPortData.GuildName = guildname;
            _currentPortData.OwnerGuildID = ownerguildid;
        }


        public void SetHarborInfo(int eharborid, double ownerguildid, string guildname)
        {
            VoUdHarbor harbor = GetHarbor(eharborid);

            if (harbor == null)
            {
                return;
            }

            harbor.OwnerGuildID = ownerguildid;
            harbor.GuildName = guildname;
        }

        public void SetHarborInfo(int eharborid, double ownerguildid)
        {
            VoUdHarbor harbor = GetHarbor(eharborid);

            if (harbor == null)
            {
                return;
            }

            harbor.OwnerGuildID = ownerguildid;
            // This overload takes no guild name from the caller and uses the harbor's own
            // localized name instead.
            harbor.GuildName = GameDataManager.GetInstance().GetLang( harbor.EHarbor.Name);
        }

        public VoUdHarbor CreateNewHarbor(int eharborid)
        {
            return new VoUdHarbor(eharborid);
        }

        /// <summary>
        /// Linear search on EHarbor.idx. When no harbor matches, a new VoUdHarbor for that id is
        /// built and returned without being added to _harborList, so edits made to it are not kept
        /// in the list.
        /// </summary>
        public VoUdHarbor GetHarbor(int eharborid)
        {
            foreach (VoUdHarbor voudHarbor in _harborList)
            {
                if (voudHarbor.EHarbor.idx == eharborid)
                {
                    return voudHarbor;
                }
            }

            return CreateNewHarbor(eharborid);
        }

        public void OpenHarborBattle()
        {

        }

        #region 하버전 팀화원작업 관련

        public bool IsEnterHarborBattle(double ownerplayerid)
        {
            // Returns false whenever either team is missing, even if the player is on the team
            // that does exist.
            if (_homeTeam == null || _awayTeam == null)
            {
                return false;
            }

            if (_homeTeam.IsEnterHarborBattle(ownerplayerid))
            {
                return true;
            }

            if (_awayTeam.IsEnterHarborBattle(ownerplayerid))
            {
                return true;
            }

            return false;
        }

        public void SetHomeTeam(int eharbornpcid)
        {
            // The first call builds the team; later calls reuse the same object and reset it from
            // the NPC id.
            if (_homeTeam == null)
            {
                _homeTeam = new VoUdHarborBattleTeam(eharbornpcid);
            }
            else
            {
                _homeTeam.SetHarborBattleTeam(eharbornpcid);
            }
        }

        public void SetHomeTeam(double ownerguildid, string guildname, int guildmarkid, int guildmarklevel, int guildlevel, List<BattleUserData> usetDataList, int gCountryTypeid)
        {
            // Reusing the existing team keeps any reference obtained from GetHomeTeam valid.
            // ClearBattleTeamData empties the old data before the new guild and user list are
            // applied.
            if (_homeTeam == null)
            {
                _homeTeam = new VoUdHarborBattleTeam(ownerguildid, guildname, guildmarkid, guildmarklevel, guildlevel, usetDataList, gCountryTypeid);
            }
            else
            {
                _homeTeam.ClearBattleTeamData();
                _homeTeam.SetHarborBattleTeam(ownerguildid, guildname, guildmarkid, guildlevel, usetDataList, gCountryTypeid);
            }
        }

        public void SetAwayTeam(double ownerguildid, string guildname, int guildmarkid, int guildmarklevel, int guildlevel, List<BattleUserData> usetDataList, int gCountryTypeid)
        {
            if (_awayTeam == null)
            {
                // Same create-or-refill rule as SetHomeTeam, applied to the away team.
                _awayTeam = new VoUdHarborBattleTeam(ownerguildid, guildname, guildmarkid, guildmarklevel, guildlevel, usetDataList, gCountryTypeid);
            }
            else
            {
                _awayTeam.ClearBattleTeamData();
                _awayTeam.SetHarborBattleTeam(ownerguildid, guildname, guildmarkid, guildlevel, usetDataList, gCountryTypeid);
            }
        }

        /// <summary>
        /// Requires SetHomeTeam to have run since the last DeleteHarborBattleData, because
        /// _homeTeam is used without a null check; the other home-team methods below share this
        /// precondition.
        /// </summary>
        public bool IsHomeTeam(double ownerguildid)
        {
            return _homeTeam.IsSameGuild(ownerguildid);
        }
        
        /// <summary>
        /// Same precondition for _awayTeam, shared by the other away-team methods below.
        /// </summary>
        public bool IsAwayTeam(double ownerguildid)
        {
            return _awayTeam.IsSameGuild(ownerguildid);
        }

        public void AddHomeTeamUser(BattleUserData bUserData)
        {
            _homeTeam.AddBattleUserData(bUserData);
        }

        public void AddAwayTeamUser(BattleUserData bUserData)
        {
            _awayTeam.AddBattleUserData(bUserData);
        }

        public List<BattleUserData> GetHomeTeamBattleDataList()
        {
            return _homeTeam.GetBattleUserDataList();
        }

        public List<BattleUserData> GetAwayTeamBattleDataList()
        {
            return _awayTeam.GetBattleUserDataList();
        }

        public VoUdHarborBattleTeam GetHomeTeam()
        {
            return _homeTeam;
        }
        public VoUdHarborBattleTeam GetAwayTeam()
        {
            return _awayTeam;
        }

        #endregion

        #region 하버전 정보 작업

        public string GetPortOwnerName()
        {
            return _currentPortData.GuildName;
        }

        public double GetPortOwnerGuildID()
        {
            return _currentPortData.OwnerGuildID;
        }

        public VoUdHarbor GetPortData()
        {
            return _currentPortData;
        }

        #endregion


        #region 하버전 종료후 삭제작업

        public void DeleteHomeBattleUserData(double opid)
        {
            _homeTeam.DeleteBattleUserData(opid);
        }

        public void DeleteAwayBattleUserData(double opid)
        {
            _awayTeam.DeleteBattleUserData(opid);
        }

        /// <summary>
        /// Each team is emptied before its reference is dropped, which also clears the data for
        /// anyone still holding the object from GetHomeTeam or GetAwayTeam. Afterwards
        /// IsEnterHarborBattle returns false until both teams are set again.
        /// </summary>
        public void DeleteHarborBattleData()
        {
            if (_homeTeam != null)
            {
                _homeTeam.ClearBattleTeamData();
                _homeTeam = null;
            }

            if (_awayTeam != null)
            {
                _awayTeam.ClearBattleTeamData();
                _awayTeam = null;
            }
        }

        #endregion

        #region 하버전 버프인원수 처리작업

        public void UpdateHomeBuff(double opid, int attbuffcnt, int defbuffcnt)
        {

            // Every entry with the given OwnerPlayerID gets both buff counts; if nothing matches,
            // nothing changes.
            foreach (BattleUserData bUserData in _homeTeam.GetBattleUserDataList())
            {
                
                if (bUserData.OwnerPlayerID == opid)
                {
                    bUserData.AttBuff = attbuffcnt;
                    bUserData.DefBuff = defbuffcnt;
                }
                
            }
        }

        public void UpdateAwayBuff(double opid, int attbuffcnt, int defbuffcnt)
        {
            
            // Same update as UpdateHomeBuff, applied to the away team's entries.
            foreach (BattleUserData bUserData in _awayTeam.GetBattleUserDataList())
            {
                if (bUserData.OwnerPlayerID == opid)
                {
                    bUserData.AttBuff = attbuffcnt;
                    bUserData.DefBuff = defbuffcnt;
                }
            }
            
        }

        #endregion

    }
}
