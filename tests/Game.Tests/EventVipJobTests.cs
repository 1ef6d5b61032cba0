using Xunit;

// The event and VIP jobs (notes/jobs.md 2.S, 2.V), each from the start with the commands a person types: the event tab (large popup
// 26, the quest button's third tab; seed: 120 points in event A, whose reward is earned at 100, 80 in event B, earned at 100), the VIP
// tab (large popup 37, beside the gold shop), and what a later day's first log-in brings (LoginBonus: the day's gift, and for a
// veteran the connect event's reward).
public static class EventVipJobs
{
    public class EventTab
    {
        // Event A: the standings, the rank and its reward (eeventrequitalpn 1: 3,000 coins), claimed once; event B: not earned yet.
        [Fact]
        public void TheRankRewardIsClaimedOnceAndAnUnearnedOneIsRefused()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("event@mail.test", "Hadrian").Then("click VBtnQuestion", "wait 1", "click VLargePopupBtn3",
                "wait 1", "show EventTap(Clone)", "click GetawardBtn", "wait 1", "show VMAlarmPopup", "show Tap2", "show lb_UICoin",
                "click EventTabbtn2", "wait 1", "show Tap2", "click GetawardBtn", "wait 1", "show lb_MsgText"));
            Assert.Contains("UserName \"Hadrian\"\n          UserPoint \"120\"\n          UserRank \"1\"", o[^12]);
            Assert.Contains("lb_EventName \"Tax collector's race\"", o[^12]);
            Assert.Contains("lb_EventRequital \"3000\"", o[^12]);
            Assert.Contains("GetawardBtn (button)", o[^12]);
            Assert.Contains("lb_AlarmMsg \"coins: +3000\"", o[^9]);
            Assert.DoesNotContain("GetawardBtn", o[^8]);
            Assert.Contains("lb_UICoin \"8,000\"", o[^7]);
            Assert.Contains("lb_EventRequital \"80/100\"", o[^4]);
            Assert.Contains("lb_MsgText \"This event's reward is not earned yet.\"", o[^1]);
        }
    }

    public class Vip
    {
        // The gold shop (VCoin), its VIP tab: no gold bought (Point.SPoint), 100 more for VIP 1 (evip), the level cards; back to the shop.
        [Fact]
        public void TheVipTabShowsTheGoldMissingForTheNextLevel()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("vip@mail.test", "Hadrian").Then("click VCoin", "wait 1", "click VLargePopupBtn2", "wait 1",
                "show VipGradeTap(Clone)", "click GoldBtn", "wait 1", "show GetGoldTap(Clone)"));
            Assert.Contains("lb_UI_VIP_GOLDCOUNT \"Gold bought: 0\"", o[^4]);
            Assert.Contains("UI_VIP_NEED_2 \"Buy 100 more gold to reach VIP 1.\"", o[^4]);
            Assert.Contains("lb_UI_VIP_VIPMSG \"Your VIP level is 0.\"", o[^4]);
            Assert.Contains("VipInfo10\n        VIPInfoLabel \"VIP 10\"", o[^4]);
            Assert.Contains("VIPInfoLabel \"VIP 3\"\n        lb_UI_VIP_LVL1_1 \"All the benefits of VIP 2\\nFinish caravans at once with gold", o[^4]);
            Assert.Contains("GetGoldTap(Clone)", o[^1]);
        }
    }

    public class LaterDay
    {
        // A new character's first entry brings nothing; the next day's log-in the connect event's notice (SEVENT) at once and, when
        // the season notice closes, the day's gift (a treasure box).
        [Fact]
        public void ALaterDaysLogInBringsTheEventRewardAndTheDaysGift()
        {
            using var game = new PlayerRun(veterans: true);
            var first = game.Run(City.SignUpAndEnter("later@mail.test", "Hadrian").Then("wait 1", "show VMMsgPopup", "show CallshopIcon"));
            game.DayPasses();
            var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "show VMMsgPopup", "click Okbtn",
                "click SeasonPopup/CloseBtn", "wait 1", "show VMMsgPopup", "show lb_UICoin"));
            Assert.Contains("no active object VMMsgPopup", first[^2]);
            Assert.Contains("CSbackground sprite (button)", first[^1]);   // MoreGameFlag: the publisher link
            Assert.Contains("lb_MsgTitle \"Event\"\n  lb_MsgText \"Coins: 1000\"", o[^6]);
            Assert.Contains("lb_MsgTitle \"Rewards\"\n  lb_MsgText \"Treasure Box x1\"", o[^2]);
            Assert.Contains("lb_UICoin \"501,000\"", o[^1]);
        }
    }
}
