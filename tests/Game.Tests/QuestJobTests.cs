using Xunit;

// The quest jobs (notes/jobs.md 2.R), each from the start with the commands a person types: a new character enters the city (seed:
// story quest 1 done, daily quest 113 at 1 of 1, 114 at 0 of 3, senate quest 1 accepted and done; 5,000 coins, 100 gold), taps the
// quest button (VBtnQuestion, large popup 24: tabs 24 story, 25 daily, 26 events, 27 senate) and claims a reward. Amounts are equest's rows.
public static class QuestJobs
{
    static string[] OpenQuests(string email) => City.SignUpAndEnter(email, "Quintus").Then("click VBtnQuestion", "wait 1");

    public class Story
    {
        [Fact]
        public void ClaimingADoneQuestGivesItsRewardAndOpensTheNextOne()
        {
            using var game = new PlayerRun();
            var o = game.Run(OpenQuests("story@mail.test").Then("show Tap3", "click UI_TASK_BTN", "wait 1", "show VMAlarmPopup",
                "show MissionTap(Clone)", "show lb_UICoin"));
            Assert.Contains("EVENT_0001_NAME \"Raise the City Hall\"", o[^6]);
            Assert.Contains("UI_TASK_1 \"coins 500\"\n  UI_TASK_2 \"Exploit 20\"", o[^6]);
            Assert.Contains("lb_AlarmMsg \"Coins: +500, Exploit: +20\"", o[^3]);
            Assert.Contains("Label \"Grow the City Hall\"", o[^2]);
            Assert.Contains("UI_TASK_STATUS_YES \"In progress \"", o[^2]);
            Assert.Contains("lb_UICoin \"5,500\"", o[^1]);
        }
    }

    public class Daily
    {
        [Fact]
        public void ClaimingADoneDailyQuestGivesItsReward()
        {
            using var game = new PlayerRun();
            var o = game.Run(OpenQuests("daily@mail.test").Then("click VLargePopupBtn2", "wait 1", "show Tap3", "click UI_TASK_BTN", "wait 1",
                "show VMAlarmPopup", "show MissionDayTap(Clone)", "show VBtnQuestion"));
            Assert.Contains("UI_TASK_STATUS_YES \"Done 1/1\"", o[^6]);
            Assert.Contains("lb_AlarmMsg \"Food: +300, Fame: +10\"", o[^3]);
            Assert.DoesNotContain("Collect taxes", o[^2]);
            Assert.Contains("UI_TASK_STATUS_YES \"In progress 0/3\"", o[^2]);
            Assert.Contains("lb_qcnt \"2\"", o[^1]);   // the story and the senate quest left to claim (3 before)
        }
    }

    public class Slide
    {
        // The hint under the HUD (VMMainUI UIQuestSlide): a done quest first, then the title of the open quest of lowest TutorialOrderId.
        [Fact]
        public void TheHintTellsOfTheDoneQuestThenOfTheNextOne()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("slide@mail.test", "Quintus").Then("show UIQuestSlide", "click VBtnQuestion", "wait 1",
                "click UI_TASK_BTN", "wait 1", "show UIQuestSlide"));
            Assert.Contains("Label \"A quest is complete!\"", o[^6]);
            Assert.Contains("Label \"Next: the City Hall at level 6\"", o[^1]);
        }
    }

    public class Senate
    {
        // Seed: senate quests Patrol (level 1, accepted, 1 of 1 won), Escort (2), Punish (3); esenatequest ExploitPN 10/20/30 x the
        // player's level 5, RecivePoint 2/4/6 gold. Refresh and instant clear are for VIP levels whose evip row allows them (not level 0).
        [Fact]
        public void TheDoneQuestIsClaimedThenAnotherAcceptedAndGivenUp()
        {
            using var game = new PlayerRun();
            var o = game.Run(OpenQuests("senate@mail.test").Then("click VLargePopupBtn4", "wait 1", "show Tap2", "click UI_TASK_BTN_ACTION_1",
                "wait 1", "show VMAlarmPopup", "click UI_TASK_BTN_ACTION_1", "wait 1", "show MissionHardTap(Clone)", "click UI_TASK_BTN_ACTION_1",
                "wait 1", "show UI_TASK_BTN_ACTION_1", "click UI_BTN_UPDATE", "show lb_MsgText"));
            Assert.Contains("UI_TASK_FINISH \"1 / 1\"", o[^12]);
            Assert.Contains("UI_TASK_GONGGE \"Exploit 50\"", o[^12]);
            Assert.Contains("Label \"Claim\"", o[^12]);
            Assert.Contains("lb_AlarmMsg \"Exploit: +50, Gold +2\"", o[^9]);
            Assert.Contains("UI_HARDMISSION_MISSIONCOMPLETE \"Done today: 1\"", o[^6]);
            Assert.DoesNotContain("Patrol the roads", o[^6]);
            Assert.Contains("EVENT_HARD_0001_NAME \"Escort the grain\"", o[^6]);
            Assert.Contains("Label \"Give up\"", o[^6]);
            Assert.Contains("Label \"Finish now\"", o[^6]);
            Assert.Contains("Label \"Accept\"", o[^3]);
            Assert.Contains("lb_MsgText \"Your VIP level is too low for this.\"", o[^1]);
        }
    }
}
