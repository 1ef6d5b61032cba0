using Xunit;

// The quest jobs (notes/jobs.md 2.R), each from the start with the commands a person types: a new character enters the city (seed:
// story quest 1 done, daily quest 113 at 1 of 1, 114 at 0 of 3; 5,000 coins, 200 exploit, 3,000 food, fame 50), taps the quest
// button (VBtnQuestion, large popup 24) and claims a reward. Amounts are equest's rows.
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
            Assert.Contains("lb_qcnt \"1\"", o[^1]);   // the story quest left to claim (2 before)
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
}
