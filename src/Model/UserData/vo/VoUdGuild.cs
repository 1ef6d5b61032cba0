/*
 * Guild profile record. SetGuild copies identity, country, mark, master, level, membership,
 * message and creation fields from another instance and writes them to the Unity console with
 * Debug.Log.
 */
using UnityEngine;
using Model.GameData.vo;

namespace Model.UserData.vo
{
    /// <summary>
    /// 프로필
    /// 길드정보
    /// </summary>
    public class VoUdGuild
    {
        public double OwnerGuildID;
        public string GuildName;
        public int ECountryTypeID;
        public int EGuildMarkID;
        public int MarkLevel;
        public double OwnerMasterID;
        public string MasterNickName;
        public int Level;
        public int MemberCount;
        public int MaxMemberCount;
        public string GuildMessage;

        public string CreaterNickName;
        public double CreateTime;

        public string GuildNotice;
        public string NoticeWriter;
        public double NoticeTime;

        public int OpinoinSize;

        /// <summary>
        /// Both arrays hold 11 entries, indices 0 to 10, and are zeroed by the constructor.
        /// </summary>
        public int[] _levelList;			// 각길드 레벨에 따른 길드의 qol 버프수치 값
        public int[] _DonationList;		// 길드 레벨업 필요 도네이션값


        public VoUdGuild()
        {
            _levelList = new int[11];
            _DonationList = new int[11];
            for (int i = 0; i < _levelList.Length; i++)
            {
                _DonationList[i] = 0;
                _levelList[i] = 0;
            }
        }

        /// <summary>
        /// Notice fields, OpinoinSize and both arrays are not copied and keep this instance's
        /// values; obj must not be null.
        /// </summary>
        public void SetGuild(VoUdGuild obj)
        {
            OwnerGuildID = obj.OwnerGuildID;
            GuildName = obj.GuildName;
            ECountryTypeID = obj.ECountryTypeID;
            EGuildMarkID = obj.EGuildMarkID;
            MarkLevel = obj.MarkLevel;
            OwnerMasterID = obj.OwnerMasterID;
            MasterNickName = obj.MasterNickName;
            Level = obj.Level;
            MemberCount = obj.MemberCount;
            MaxMemberCount = obj.MaxMemberCount;
            GuildMessage = obj.GuildMessage;

            CreaterNickName = obj.CreaterNickName;
            CreateTime = obj.CreateTime;

            Debug.Log("SetGuild Guild ID: " + OwnerGuildID + " GuildName: " + GuildName + "obj.MasterNickName :" + MasterNickName + "Mark Level :" + MarkLevel + "obj.MemberCount :" + MemberCount);
        }
    }
}
