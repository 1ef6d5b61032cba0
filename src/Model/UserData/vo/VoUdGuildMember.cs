/*
 * Guild member, member opinion post, join request and harbor records. Members and requests refresh
 * field by field from another instance, while the member's harbor counts are only changed through
 * their own setters. A harbor record resolves its game-data harbor when built from an id.
 */
namespace Model.UserData.vo
{
    public class VoUdGuildMember
    {
        public double OwnerGuildMemberID;
        public double OwnerGuildID;
        /// <summary>
        /// Starts as an empty string rather than null until set.
        /// </summary>
        public string MemberName = string.Empty;
        public int ECityID;
        public int Level;
        public int EPlayerTitleID;
        public int EGuildTitleID;

        public int DonationCoin;		// 영지 업그레이드에 기여한 기부 돈 / 금화
        public string MemberMessage;
        public int SelectedResearchID;	// 현재 선택된 조사

        public int DayNonationCoin;		// 하루에 영지업그레이드에 기여할수있는 돈
        public double LastDonationTime;	// 영지 업그레이드에 기부한 시간

        public int Ranking;

        public int HarborTotalCount;	// 이번주 항구점령으로 받게되는 총 황금보급자 수
        public int HarborReceiveCount;	// 이지 주에 받은 황금보급자의 수

        public double LastConnectTime; // 연결이 끊긴 시간

        public VoUdGuildMember() { }

        /// <summary>
        /// Copies every field except HarborTotalCount and HarborReceiveCount, which keep their
        /// values and change only through SetHarborTotalCount and SetHarborReciveCount.
        /// </summary>
        public void SetGuildMember(VoUdGuildMember obj)
        {
            OwnerGuildMemberID = obj.OwnerGuildMemberID;
            OwnerGuildID = obj.OwnerGuildID;
            MemberName = obj.MemberName;

            ECityID = obj.ECityID;
            Level = obj.Level;
            EPlayerTitleID = obj.EPlayerTitleID;
            EGuildTitleID = obj.EGuildTitleID;

            DonationCoin = obj.DonationCoin;
            MemberMessage = obj.MemberMessage;
            SelectedResearchID = obj.SelectedResearchID;

            DayNonationCoin = obj.DayNonationCoin;
            LastDonationTime = obj.LastDonationTime;
            Ranking = obj.Ranking;

            LastConnectTime = obj.LastConnectTime;
        }

        /// <summary>
        /// Sets only the harbor total; SetGuildMember never touches it.
        /// </summary>
        public void SetHarborTotalCount(int count)
        {
            HarborTotalCount = count;
        }

        public void SetHarborReciveCount(int count)
        {
            HarborReceiveCount = count;
        }
    }

    public class VoUdGuildMemberOpinion
    {
        public double OwnerGuildMemberOpinionID;
        public double OwnerGuildMemberID;
        public string Title;
        public string Contents;
        public string NickName;
        public double InsertTime;

        public VoUdGuildMemberOpinion() { }
    }

    public class VoUdGuildRequest
    {
        public double OwnerGuildRequestID;
        public double OwnerGuildID;
        public int Level;
        public string Name;
        public int ECityID;
        public int EObjectPositionID;
        public int EPlayerTitleID;

        public double RequestTime;

        public VoUdGuildRequest() { }

        /// <summary>
        /// OwnerGuildID is not copied, so this request keeps its own guild id.
        /// </summary>
        public void SetGuildRequest(VoUdGuildRequest obj)
        {
            OwnerGuildRequestID = obj.OwnerGuildRequestID;
            Level = obj.Level;
            Name = obj.Name;
            ECityID = obj.ECityID;
            EObjectPositionID = obj.EObjectPositionID;

            EPlayerTitleID = obj.EPlayerTitleID;
            RequestTime = obj.RequestTime;
        }
    }

    public class VoUdHarbor
    {
        public double OwnerGuildID;
        public Model.GameData.vo.VoGdHarbor EHarbor;
        public string GuildName;
        public int RemainTime;	// 군주가 얼마나 오래 유지했는지 시간이 흘러감

        /// <summary>
        /// Leaves EHarbor null; only the id constructor fills it.
        /// </summary>
        public VoUdHarbor() { }

        /// <summary>
        /// Looks up the harbor's game data by id once, at construction.
        /// </summary>
        public VoUdHarbor(int EHarborID)
        {
            EHarbor = GameDataManager.GetInstance().GetHarbor(EHarborID);
        }
    }
}
