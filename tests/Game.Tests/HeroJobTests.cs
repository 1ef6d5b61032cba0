/*
 * Drives a fresh Player through the training grounds' hiring and training popups and checks the
 * labels it prints. Each test chains Enter with a shared opening and its own commands, then reads
 * Run's result from the end: Run gives one block per typed command, so o[^1] is the last command's
 * output and o[^n] the n-th command back. Each PlayerRun starts its own server and is disposed at
 * the test's end, so every test begins with a newly seeded character and reusing a name such as
 * Hilda causes no clash.
 */
using Xunit;

// The training grounds' hero jobs (notes/jobs.md 2.F, first rows), each from the start with the commands a person types: a new
// character enters the city (seed: heroes Marcus lv 5, Lucius, Gaius; the tavern's Titus 500 coins, Quintus, Decimus; 5,000 coins,
// 100 gold, 2 experience books, 2 training slots), taps the training grounds (VBuild2-1), then training (btn1, large popup 11) or
// hiring (btn2, large popup 12). Amounts are the data's: ehero, eplayertitle HeroCount 5, evip (2 extra hero slots, 3 training
// slots), espendtable, etrainingtime, etrainingtype, etrainingneedresource (level 5: 500 coins), etrainingexp, worldconfig.
public static class HeroJobs
{
    /// <summary>
    /// Makes the e-mail address from the nickname, so each test needs only one name.
    /// </summary>
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);

    public class Hiring
    {
        /// <summary>
        /// The wait gives the hiring popup (large popup 12) a second to open before the next
        /// command looks at it.
        /// </summary>
        static readonly string[] OpenHiring = { "click VBuild2-1", "click btn2", "wait 1" };

        [Fact]
        public void TheTabListsTheOwnedHeroesAndTheTavernsHeroes()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Hilda").Then(OpenHiring).Then("show GetHeroTap(Clone)/Tap1", "show T2ScrollButton"));
            Assert.Contains("lb_getheroCnt \"Heroes: 3 / 5\"", o[^2]);
            Assert.Contains("T1HeroSelectBtn3 unchecked (button)\n      lb_HeroName \"Gaius\"", o[^2]);
            // [^>]* cannot cross a "> " command echo, so this needs all three tavern heroes in the
            // one block, in this order.
            Assert.Matches("lb_HeroName \"Titus\"[^>]*lb_HeroName \"Quintus\"[^>]*lb_HeroName \"Decimus\"", o[^1]);
        }

        [Fact]
        public void HiringATavernHeroCostsItsCoins()
        {
            using var game = new PlayerRun();
            // Eight commands follow OpenHiring, so o[^7] is the cost label shown after Titus is
            // picked and o[^3] the owned list after the hire is confirmed.
            var o = game.Run(Enter("Hilda").Then(OpenHiring).Then("click T2HeroSelectBtn1", "show lb_gethero_need_point", "click GetHeroBtn",
                "click Okbtn", "wait 1", "show GetHeroTap(Clone)/Tap1", "show T2ScrollButton", "show lb_UICoin"));
            // 5,000 seed coins minus Titus's 500 gives the 4,500 checked below.
            Assert.Contains("\"Cost: 500 coins\"", o[^7]);
            Assert.Contains("lb_getheroCnt \"Heroes: 4 / 5\"", o[^3]);
            Assert.Contains("T1HeroSelectBtn4 unchecked (button)\n      lb_HeroName \"Titus\"", o[^3]);
            // A hired hero leaves the tavern's list as it joins the owned list as fourth.
            Assert.DoesNotContain("Titus", o[^2]);
            Assert.Contains("lb_UICoin \"4,500\"", o[^1]);
        }

        [Fact]
        public void DismissingAHeroTakesItOffTheList()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Hilda").Then(OpenHiring).Then("click T1HeroSelectBtn3", "click OutHeroBtn", "show VMMsgPopup", "click Okbtn",
                "wait 1", "show GetHeroTap(Clone)/Tap1"));
            // o[^4] is the confirmation popup shown before Okbtn; the count then drops from 3 to
            // 2.
            Assert.Contains("lb_MsgText \"Dismiss Gaius?\"", o[^4]);
            Assert.Contains("lb_getheroCnt \"Heroes: 2 / 5\"", o[^1]);
            Assert.DoesNotContain("Gaius", o[^1]);
        }

        [Fact]
        public void BuyingAHeroSlotRaisesTheCapForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Hilda").Then(OpenHiring).Then("click T1HeroSelectBtn3", "click AddHeroBtn", "show VMMsgPopup", "click Okbtn",
                "wait 1", "show lb_getheroCnt", "show lb_UI_AddHeroBtn", "show lb_UIPoint", "click OutHeroBtn", "show VMMsgPopup", "click Okbtn",
                "wait 1", "show GetHeroTap(Clone)/Tap1"));
            // 13 commands follow OpenHiring: o[^11] is the first popup, o[^8] to o[^6] the three
            // labels after buying, o[^4] the dismissal popup.
            Assert.Contains("lb_MsgText \"Add a recruit slot for 20 gold? (Gold: 100)\"", o[^11]);
            // One bought slot raises the cap from 5 to 6 and uses one of the 2 extra slots; gold
            // goes from 100 to 80 for the 20 asked.
            Assert.Contains("lb_getheroCnt \"Heroes: 3 / 6\"", o[^8]);
            Assert.Contains("lb_UI_AddHeroBtn \"Extra slots 1 / 2\"", o[^7]);
            Assert.Contains("lb_UIPoint \"80\"", o[^6]);
            // The hero picked before the slot was bought stays the one that is dismissed.
            Assert.Contains("lb_MsgText \"Dismiss Gaius?\"", o[^4]);
            Assert.DoesNotContain("Gaius", o[^1]);
            Assert.Contains("Marcus", o[^1]);
        }
    }

    public class Training
    {
        /// <summary>
        /// Button 1 of the training grounds opens large popup 11.
        /// </summary>
        static readonly string[] OpenTraining = { "click VBuild2-1", "click btn1", "wait 1" };
        /// <summary>
        /// Radio button 2 is the 2-hour length (the "2 hours" row, 01:59 left after the wait), and
        /// the wait lets the start reach the server.
        /// </summary>
        static readonly string[] StartTwoHours = { "click TrainingRadioBtn2", "click TrainingStartButton", "wait 2" };

        [Fact]
        public void StartingTrainingCostsCoinsAndCountsDown()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then("show Tap3").Then(StartTwoHours)
                .Then("show TrainingTap(Clone)/Tap1", "show UI_HERO_TRAN_TRAN_TIME", "show lb_UICoin"));
            // o[^7] is Tap3 before any start. The 750 shown for 2 hours is what the coins drop by
            // below (5,000 to 4,250).
            Assert.Contains("TriningTime \"2 hours\"\n    TrainingGold \"750\"", o[^7]);
            // The 8-hour row costs gold and needs VIP 1, so SpDisable marks it unavailable to this
            // character.
            Assert.Contains("TriningTime \"8 hours\"\n    TrainingGold \"10\"\n    lb_training_tab3_vip \"VIP 1\"\n    SpDisable", o[^7]);
            Assert.Contains("lb_hiroTrainCnt \"1 / 2\"\n  HeroSelectBtn1 (button)\n    lb_HeroName \"Marcus\"\n    lb_TrainingType \"Training\"", o[^3]);
            // The prefix leaves the last seconds digit open, since the wait makes the exact second
            // vary.
            Assert.Contains("\"Time left: 01:59:5", o[^2]);
            Assert.Contains("lb_UICoin \"4,250\"", o[^1]);
        }

        [Fact]
        public void ChangingTheModeCostsItsGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then(StartTwoHours).Then("click TrainingModeRadioBtn1", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show Tap4", "show HeroSelectBtn1", "show lb_UIPoint"));
            // Switching to Hard asks 5 gold, and 100 minus 5 gives the 95 checked below.
            Assert.Contains("lb_MsgText \"Switch to Hard training for 5 gold? (Gold: 100)\"", o[^6]);
            Assert.Contains("lb_hero_tran_type \"Mode: hard\"", o[^3]);
            Assert.Contains("lb_TrainingType \"Hard training\"", o[^2]);
            Assert.Contains("lb_UIPoint \"95\"", o[^1]);
        }

        [Fact]
        public void EndingTrainingFreesTheSlot()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then(StartTwoHours).Then("click TrainingEndButton", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show TrainingTap(Clone)/Tap1"));
            // After Okbtn the slot count goes back from 1 to 2 free, and the hero's training type
            // is blank.
            Assert.Contains("lb_MsgText \"Stop the training? (Gold: 100)\"", o[^4]);
            Assert.Contains("lb_hiroTrainCnt \"0 / 2\"\n  HeroSelectBtn1 (button)\n    lb_HeroName \"Marcus\"\n    lb_TrainingType \"\"", o[^1]);
        }

        // The training grounds (level 1, and 24 and 25 counted as 1 as the city shows them): 300 experience a boost.
        [Fact]
        public void AnExperienceBookAddsExperienceThenTheBoostWaits()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then(StartTwoHours).Then("click TrainingExpADDBtn1", "wait 1", "show Tap2"));
            // One book gives the 300 experience. The two seed books become one, and the next boost
            // waits about ten minutes (09:5 after one second).
            Assert.Contains("lb_TrainingHeroNeedPer \"300\"", o[^1]);
            Assert.Contains("lb_hero_tran_tufei_lingcost \"Experience books: 1\"", o[^1]);
            Assert.Contains("lb_hero_tran_tufei_time \"Boost again in 09:5", o[^1]);
            // While the boost waits, the add button is replaced by the one that skips the wait.
            Assert.Contains("TrainingExpFastBtn2 (button)", o[^1]);
            Assert.DoesNotContain("TrainingExpADDBtn1", o[^1]);
        }

        [Fact]
        public void TheBoostsWaitIsSkippedForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then(StartTwoHours).Then("click TrainingExpADDBtn1", "wait 1",
                "click TrainingExpFastBtn2", "show VMMsgPopup", "click Okbtn", "wait 1", "show Tap2", "show lb_UIPoint"));
            // Skipping the wait costs 10 gold (100 to 90), and the add button comes back in place
            // of the skip button.
            Assert.Contains("lb_MsgText \"Finish the training now for 10 gold? (Gold: 100)\"", o[^5]);
            Assert.Contains("TrainingExpADDBtn1 (button)", o[^2]);
            Assert.DoesNotContain("TrainingExpFastBtn2", o[^2]);
            Assert.Contains("lb_UIPoint \"90\"", o[^1]);
        }

        [Fact]
        public void GoldBuysExperience()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then(StartTwoHours).Then("click TrainingExpADDBtn2", "show GoldSpeedPopup",
                "click GlodExpBtn1", "wait 1", "show lb_TrainingHeroNeedPer", "show lb_UIPoint"));
            // o[^5] is the gold popup before a choice. Its first option gives the same 300
            // experience as a book for 1 gold (100 to 99).
            Assert.Contains("UI_HERO_TRAN_TUFEI_GLODFIRST \"300 experience\"", o[^5]);
            Assert.Contains("lb_TrainingHeroNeedPer \"300\"", o[^2]);
            Assert.Contains("lb_UIPoint \"99\"", o[^1]);
        }

        // With the gold spent, a mode that costs gold is refused.
        [Fact]
        public void BuyingATrainingSlotForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then("click TrainingAddBtn", "show VMMsgPopup", "click Okbtn", "wait 1",
                "show lb_hiroTrainCnt", "show lb_UIPoint").Then(StartTwoHours).Then("click TrainingModeRadioBtn1", "click Okbtn", "wait 1",
                "show VMMsgPopup", "show lb_hero_tran_type", "show lb_UIPoint"));
            // 15 commands follow OpenTraining: o[^14] is the slot popup, o[^11] and o[^10] the
            // count and gold after it, o[^3] the refusal.
            Assert.Contains("lb_MsgText \"Add a training slot for 100 gold? (Gold: 100)\"", o[^14]);
            // The slot costs all 100 gold and raises the free slots from 2 to 3.
            Assert.Contains("lb_hiroTrainCnt \"0 / 3\"", o[^11]);
            Assert.Contains("lb_UIPoint \"0\"", o[^10]);
            // Okbtn confirms the 5-gold switch; the server's refusal then opens this popup, and
            // the mode stays normal.
            Assert.Contains("lb_MsgText \"Not enough gold. Buy gold?\"", o[^3]);
            Assert.Contains("lb_hero_tran_type \"Mode: normal\"", o[^2]);
            Assert.Contains("lb_UIPoint \"0\"", o[^1]);
        }

        // A minute's training: when the time left reaches 0 the game asks for the hero's state (Hero.CHECK), which ends it. The minute
        // gave (60 + 60 + 60) x 1 / 60 experience (etrainingexp level 1 of buildings 4, 24, 25).
        [Fact]
        public void WhenTheTimeIsUpTheStateCheckEndsTheTraining()
        {
            using var game = new PlayerRun();
            // No length is picked, so the training started is the minute's. The 62-second wait
            // lets the countdown pass 0 and the Hero.CHECK answer come back before Tap1 is shown.
            var o = game.Run(Enter("Tiro").Then(OpenTraining).Then("click TrainingStartButton", "wait 1", "show HeroSelectBtn1", "wait 62",
                "show TrainingTap(Clone)/Tap1", "show lb_TrainingHeroNeedPer"));
            // o[^4], read one second after the start, shows the hero still in training; o[^2]
            // shows it ended.
            Assert.Contains("lb_TrainingType \"Training\"", o[^4]);
            Assert.Contains("lb_hiroTrainCnt \"0 / 2\"\n  HeroSelectBtn1 (button)\n    lb_HeroName \"Marcus\"\n    lb_TrainingType \"\"", o[^2]);
            Assert.Contains("lb_TrainingHeroNeedPer \"3\"", o[^1]);
        }
    }
}
