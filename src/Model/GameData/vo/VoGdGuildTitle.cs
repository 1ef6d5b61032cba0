/*
 * Guild title record. Most members are int fields named Is-something or after an action, next to a
 * member cap and contribution, food and ranking values. Public fields only, no methods.
 */
namespace Model.GameData.vo
{
    public class VoGdGuildTitle
    {
        public int idx;
        public string Name;
        public int IsRetire;
        public int IsKick;
        public int IsRequestAccept;
        public int IsChangeGuildMark;
        public int IsChangeMessage;
        public int IsGuildWar;
        public int IsTransfer;
        public int MaxTitleMember;
        public int NeedContribution;
        public int FoodReceiveCount;
        public int NeedRanking;
        public int SendMail;
        public int ManageNotice;
        public int ManageOpinion;
    }
}
