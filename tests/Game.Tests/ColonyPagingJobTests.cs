using System;
using System.Linq;
using Xunit;

// The colony list's pages and the farm/mine check when the holding time is over, each from the start with the
// commands a person types. The characters are veterans (level 70).
public static class ColonyPagingJobs
{
    public class ColonyPaging
    {
        // Eleven colonists of country 1 in its home camp: the camp's list shows ten a page, Next asks for the second (index 1) with the
        // eleventh, Back for the first again.
        [Fact]
        public void ElevenColonistsFillTwoPagesOfTheCampsList()
        {
            using var game = new PlayerRun(veterans: true);
            string[] names = { "Aulus", "Balbus", "Caius", "Decimus", "Faustus", "Gnaeus", "Lucius", "Marcus", "Numerius", "Publius", "Quintus" };
            foreach (var two in names.Take(10).Chunk(2))   // two phones at a time
                System.Threading.Tasks.Task.WaitAll(two.Select(n => System.Threading.Tasks.Task.Run(() =>
                    game.RunOnAnotherDevice(City.SignUpAndEnter(n + "@mail.test", n).Then("click VBtnColony", "wait 3")))).ToArray());
            var o = game.RunOnAnotherDevice(City.SignUpAndEnter("quintus@mail.test", "Quintus").Then("click VBtnColony", "wait 2", "click BtnColony_1",
                "wait 1", "click btn4", "wait 1", "show ColonyList(Clone)", "click NextBtn", "wait 1", "show ColonyList(Clone)", "click BackBtn",
                "wait 1", "show ColonyList(Clone)"));
            Assert.Equal(10, o[^7].Split("lb_Name \"LV70 ").Length - 1);
            Assert.Contains("lb_Name \"LV70 Numerius\"", o[^7]);
            Assert.DoesNotContain("Quintus", o[^7]);
            Assert.Contains("NextBtn", o[^7]);
            Assert.DoesNotContain("BackBtn", o[^7]);
            Assert.Equal(1, o[^4].Split("lb_Name \"LV70 ").Length - 1);
            Assert.Contains("lb_Name \"LV70 Quintus\"", o[^4]);
            Assert.Contains("BackBtn", o[^4]);
            Assert.DoesNotContain("NextBtn", o[^4]);
            Assert.Contains("lb_Name \"LV70 Aulus\"", o[^1]);
            Assert.DoesNotContain("Quintus", o[^1]);
        }
    }

    // Rome's farm held for ecity OccupationTime (20 s): when it runs out the client's timer asks Farm.CHECK, the yield (ecity
    // FoodProductValue 100 x eresourceproduct 2 FarmProductPN 1) comes in and the farm goes back to its guard.
    public class FarmCheck
    {
        [Fact]
        public void AFarmHeldPastItsTimeYieldsFoodAndGoesBackToItsGuard()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("fabia@mail.test", "Fabia").Then(WorldAreaJobs.Area.HeroInFormation).Then("click VBtnLocal",
                "wait 1", "click AreaMoveBtn2", "wait 1", "click VBtnFarm2", "wait 1", "click btn1", "wait 1", "click BattleSkipBtn", "wait 2",
                "click BattleOutBtn", "wait 2", "show lb_UIFood", "wait 18", "show lb_UIFood", "click VBtnFarm2", "wait 1", "show VMSmallPopup"));
            Assert.Contains("\"300,000\"", o[^6]);
            Assert.Contains("\"300,100\"", o[^4]);
            Assert.Contains("lb_UI_MSGBOX_RES_OCCUPY \"Held by: Bandits\"\n    btn1 (button)\n      lb_Resbtn1Name \"Occupy\"", o[^1]);
        }
    }
}
