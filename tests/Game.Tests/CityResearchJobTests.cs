/*
 * Tests the laboratory, barracks, command purchase and tutorial in nested classes. Each test plays
 * a fresh sign-up and city entry, then a shared opening array joined with Then, and then its own
 * commands. The checks read outputs from the end of the returned array, so they depend on how many
 * commands follow the one being checked.
 */
using Xunit;

// The laboratory's research, the barracks' conscription, buying military command and the tutorial offer (notes/jobs.md 2.E, 2.G,
// 2.U), each from the start with the commands a person types: a new character enters the city (seed: Laboratory and Barracks
// level 1, 300 of 1,000 soldiers, 3,000 food, 100 gold, 200 exploit, 10 military command, 1 free recruit used today). Amounts are the
// data's: eresearch / eresearchdevelopexploit / eresearchdeveloptime (50 exploit, 300 s at level 0), esoldierconsume (10 food a 100),
// esavelimit (100 free soldiers), espendtable (10 gold a command), worldconfig (1 gold a minute of research, 3,600 s between free recruits).
public static class CityResearchJobs
{
    /// <summary>
    /// Opens the research tab: building 6, its second button, then a one-second wait for the tab to
    /// fill.
    /// </summary>
    static readonly string[] OpenResearch = { "click VBuild6", "click btn2", "wait 1" };
    /// <summary>
    /// Tapping the barracks opens its panel straight away, with no wait.
    /// </summary>
    static readonly string[] OpenBarracks = { "click VBuild8" };

    public class Research
    {
        [Fact]
        public void TheResearchTabAsksForTheLevelsAndFillsTheThreeCategories()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("lab@mail.test", "Livia").Then(OpenResearch).Then("show Techtap(Clone)"));
            Assert.Contains("lb_skillType1 \"Military\"", o[^1]);
            // The patterns allow any whitespace between the button, icon, name and level lines.
            Assert.Matches("Tech2Btn \\(button\\)\\s*spSkillIcon sprite tech_02\\s*lb_TechName \"Conscripts\"\\s*lb_TechLevel \"0\"", o[^1]);
            Assert.Matches("Tech12Btn \\(button\\)\\s*spSkillIcon sprite tech_12\\s*spLock sprite", o[^1]);   // needs Laboratory level 3
            Assert.Contains("lb_TechName \"Testudo\"", o[^1]);
            // Level 0 costs 50 exploit, against the 200 held.
            Assert.Contains("lb_tech_cost \"Cost: 50 exploit\"\n    UI_TECHOLOGY_Publicly \"Exploit: 200\"", o[^1]);
            Assert.Contains("ThchUpGradeBtn (button)", o[^1]);
        }

        [Fact]
        public void UpgradingSpendsExploitAndStartsTheResearchWait()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("lab@mail.test", "Livia").Then(OpenResearch).Then("click Tech2Btn", "click ThchUpGradeBtn",
                "wait 1", "show Tap2", "show Tech2Btn", "show lb_UIPublicly"));
            // After the upgrade the selected tech reads level 1, and its next level needs
            // Laboratory level 2.
            Assert.Contains("SelectedTechLevel \"1\"", o[^3]);
            Assert.Contains("lb_tech_require \"Needs Laboratory level 2\"", o[^3]);
            // One second into the 300-second wait the countdown reads 04:5x, and the speed-up
            // button shows.
            Assert.Matches("lb_tech_cd \"04:5\\d\"\\s*Button\\s*TechFastBtn \\(button\\)", o[^3]);
            Assert.Contains("lb_TechLevel \"1\"", o[^2]);
            // 200 - 50 = 150 exploit.
            Assert.Contains("lb_UIPublicly \"150\"", o[^1]);
        }

        [Fact]
        public void SpeedingUpEndsTheWaitForGold()
        {
            using var game = new PlayerRun();
            // No tech is clicked first, so the upgrade applies to whichever tech the tab selects
            // when it opens.
            var o = game.Run(City.SignUpAndEnter("lab@mail.test", "Livia").Then(OpenResearch).Then("click ThchUpGradeBtn", "wait 1",
                "click TechFastBtn", "show VMMsgPopup", "click Okbtn", "wait 2", "show Tap2", "show lb_UIPoint"));
            // About 4:59 remains, which at 1 gold a minute rounds up to 5 gold.
            Assert.Contains("lb_MsgTitle \"Speed up\"\n  lb_MsgText \"5gold to finish now? (Gold: 100)\"", o[^5]);
            // Once the wait has been paid off, the countdown is empty and the upgrade button is
            // back.
            Assert.Matches("lb_tech_cd \"\"\\s*Button\\s*ThchUpGradeBtn \\(button\\)", o[^2]);
            // 100 - 5 = 95 gold.
            Assert.Contains("lb_UIPoint \"95\"", o[^1]);
        }
    }

    public class Soldiers
    {
        [Fact]
        public void RecruitingTheMostTheBarracksHoldCostsFood()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("camp@mail.test", "Cato").Then(OpenBarracks).Then("click btnOther", "show lb_barracksFood",
                "click btn1", "wait 1", "show VMAlarmPopup", "show lb_UIArmy", "show lb_UIFood"));
            // Filling the barracks from 300 to 1,000 soldiers takes 700 recruits; at 10 food per
            // 100 that is 70 food.
            Assert.Contains("lb_barracksFood \"Food: 70\"", o[^6]);
            Assert.Contains("lb_AlarmMsg \"700 soldiers joined your army.\"", o[^3]);
            Assert.Contains("lb_UIArmy \"1,000\"", o[^2]);
            // 3,000 - 70 = 2,930 food.
            Assert.Contains("lb_UIFood \"2,930\"", o[^1]);
        }

        [Fact]
        public void AFreeRecruitBringsSoldiersAndTheNextOneWaitsAnHour()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("camp@mail.test", "Cato").Then(OpenBarracks).Then("click btn2", "wait 1",
                "show VMAlarmPopup", "show lb_UIArmy", "show btn2"));
            // The message spans two lines, so its newlines are escaped to match the single
            // expected string.
            Assert.Contains("lb_AlarmMsg \"100 soldiers joined your army.\\nFree recruits left: 4\"", o[^3].Replace("\n", "\\n"));
            // 300 + 100 free soldiers = 400.
            Assert.Contains("lb_UIArmy \"400\"", o[^2]);
            // The free-recruit button now counts down the 3,600-second gap and reads 59:5x after
            // one second.
            Assert.Matches("lb_btn2 \"59:5\\d\"", o[^1]);
        }
    }

    public class Command
    {
        [Fact]
        public void BuyingMilitaryCommandCostsTheSpendTablesGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("cmd@mail.test", "Brutus").Then("click CommandAddBtn", "show VMMsgPopup", "click Okbtn",
                "wait 1", "show lb_UIMCommand", "show lb_UIPoint"));
            // One command costs 10 gold from the spend table.
            Assert.Contains("lb_MsgText \"Buy military command for 10 gold? (Gold: 100)\"", o[^5]);
            Assert.Matches("lb_UIMCommand \"1[12]\"", o[^2]);   // the client itself adds one at :00 and :30 (SeasonTimer)
            // 100 - 10 = 90 gold.
            Assert.Contains("lb_UIPoint \"90\"", o[^1]);
        }
    }

    public class Tutorial
    {
        [Fact]
        public void ALevelOnePlayerIsOfferedTheTutorialAndStartingShowsItsFirstStep()
        {
            // With beginners set, the character starts at level 1, the level that brings the
            // tutorial offer.
            using var game = new PlayerRun(beginners: true);
            var o = game.Run(City.SignUpAndEnter("new@mail.test", "Nova").Then("show HelpPopup", "click HelpPopup/Button/CloseBtn", "show HelpPopup",
                "show lb_UILevel", "show VMMsgPopup", "click Okbtn", "wait 3", "show TutorialPopup"));
            Assert.Contains("Notice \"Welcome! Play the tutorial to get your first hero.\"", o[^8]);   // the seed's notice board, the last first
            // Closing the first notice reveals the next one on the board.
            Assert.Contains("Notice \"Server maintenance", o[^6]);
            Assert.Contains("lb_UILevel \"1\"", o[^5]);
            Assert.Contains("lb_MsgText \"Do you want to play the tutorial?\"", o[^4]);
            // The offer's OK button is labelled Start.
            Assert.Contains("UI_MSGBOX_STD_BTN_OK \"Start\"", o[^4]);
            // Three seconds after Start, the tutorial's first step is up.
            Assert.Contains("TutorialLabel \"Welcome to Rome, governor!", o[^1]);
        }
    }
}
