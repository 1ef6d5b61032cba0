/*
 * Exercises the City Hall's tax and title tabs. Each of the two nested classes has an opening
 * sequence that its tests play after a fresh sign-up and before their own clicks and shows. One
 * test runs twice on the same PlayerRun, and its second run logs in again to find the levy wait
 * that the first run started. Outputs are read from the end of each run's result.
 */
using Xunit;

// The City Hall's jobs (notes/jobs.md 2.D tax, 2.B title promotion), each from the start with the commands a person types: a new
// character enters the city (seed: City Hall level 5, house levels 17, 5,000 coins, 100 gold, 200 exploit, fame 50, loyalty 100),
// taps the City Hall, then its tax (btn1) or title (btn2) button. Amounts are the data's: taxconfig (10 people x 10 coins a house
// level, 2 gold, loyalty -5, an event every time), etaxevent 1, espendtable, eplayertitle, etrainingneedresource, worldconfig.
public static class CityTaxJobs
{
    public class Tax
    {
        /// <summary>
        /// Taps the City Hall and its tax button, then waits a second for the tab.
        /// </summary>
        static readonly string[] OpenTax = { "click VBuild0", "click btn1", "wait 1" };

        [Fact]
        public void TheTaxTabShowsTheCityFiguresTodaysCollectionsAndTheIncome()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("tax@mail.test", "Tessa").Then(OpenTax).Then("show TaxTap(Clone)"));
            Assert.Contains("TaxlaHouseLevel \"17\"", o[^1]);
            // Income is 17 house levels x 10 people x 10 coins = 1,700 coins, and 3 of today's 3
            // collections remain.
            Assert.Contains("TaxMinCount \"3\"\n  TaxMaxCount \"3\"\n  TaxlaMoneyGainText \"1700 coins\"", o[^1]);
            // Collecting with gold is quoted at the spend table's 10 gold.
            Assert.Contains("TaxlaCashUseText \"Cost: 10 gold\"", o[^1]);
            Assert.Contains("TaxlaNotEventText \"Nothing is happening in the city.\"", o[^1]);
            Assert.Contains("TaxReceiveBtn (button)", o[^1]);
            // No levy wait is running yet, so the fast-collect button is absent.
            Assert.DoesNotContain("TaxReceiveFastBtn", o[^1]);
        }

        [Fact]
        public void CollectingBringsCoinsAndGoldAndUsesOneOfTodaysCollections()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("tax@mail.test", "Tessa").Then(OpenTax).Then("click TaxReceiveBtn", "wait 1",
                "show VMAlarmPopup", "show ItemMessage", "show TaxMinCount", "show lb_UICoin"));
            // The collection pays the 1,700 coins plus taxconfig's 2 gold.
            Assert.Contains("coins: +1700     Gold +2\"", o[^4]);
            Assert.Contains("ItemMessage \"You received 2 gold!\"", o[^3]);
            // 3 - 1 = 2 collections left today.
            Assert.Contains("TaxMinCount \"2\"", o[^2]);
            // 5,000 + 1,700 = 6,700 coins.
            Assert.Contains("lb_UICoin \"6,700\"", o[^1]);
        }

        [Fact]
        public void CollectingWithGoldCostsTheSpendTablesGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("tax@mail.test", "Tessa").Then(OpenTax).Then("click TaxCashUseBtn", "wait 1",
                "show VMAlarmPopup", "show lb_UIPoint", "show lb_UICoin"));
            // The message ends after the coins, with no gold bonus listed, unlike a plain
            // collection.
            Assert.Contains("lb_AlarmMsg \"coins: +1700\"", o[^3]);
            // 100 - 10 = 90 gold.
            Assert.Contains("lb_UIPoint \"90\"", o[^2]);
            Assert.Contains("lb_UICoin \"6,700\"", o[^1]);
        }

        [Fact]
        public void ATaxEventAfterACollectionIsAnsweredWithTheChosenSide()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("tax@mail.test", "Tessa").Then(OpenTax).Then("click TaxReceiveBtn", "wait 1",
                "show TaxTap(Clone)", "click TaxEventRadioBtn2", "click TaxEventSelectBtn", "wait 1", "show VMAlarmPopup", "show TaxTap(Clone)",
                "show lb_UICoin"));
            // taxconfig raises an event after every collection, so the tab now shows event 1 and
            // its choices.
            Assert.Contains("TaxlaSecEventTitleText \"Harvest festival\"", o[^7]);
            Assert.Contains("TaxEventRadioBtn2 (button)\n    lb_TaxEventSelect2 \"Tax the market instead\"", o[^7]);
            // The second choice costs 10 loyalty and pays 500 coins.
            Assert.Contains("lb_AlarmMsg \"Loyalty : +-10     Coins +500", o[^3]);
            // Loyalty is 100, minus 5 for the collection and 10 for the choice, which leaves 85.
            Assert.Contains("Taxlaloyalty \"85\"", o[^2]);
            // Once the event has been answered, its select button is gone.
            Assert.DoesNotContain("TaxEventSelectBtn", o[^2]);
            // 5,000 + 1,700 + 500 = 7,200 coins.
            Assert.Contains("lb_UICoin \"7,200\"", o[^1]);
        }

        // The levy wait a collection starts reaches the client with the next entry (PLAYER_INFO), so the player comes back later. The
        // tax tab quotes its skip; with the gold spent on a bag slot, the waiting panel's skip (quoted 1 gold more) is refused.
        [Fact]
        public void TheNextDayTheCollectionsWaitIsNotSkippedWithTooLittleGold()
        {
            using var game = new PlayerRun();
            // The first run only collects once, to start the levy wait; its output is not needed.
            game.Run(City.SignUpAndEnter("tax@mail.test", "Tessa").Then(OpenTax).Then("click TaxReceiveBtn", "wait 1"));
            // The second run logs in again on the same game, picks the last server and confirms.
            // It then closes the season popup and reopens the tax tab. Buying a bag slot at
            // VBuild4 then spends 100 of the 102 gold.
            var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn").Then(OpenTax)
                .Then("show TaxReceiveFastBtn", "click TaxReceiveFastBtn", "show VMMsgPopup", "click CancelBtn", "click VMLargePopup/LargePopupButtons/CloseBtn",
                    "click VBuild4", "click btn1", "wait 1", "click StoragePlusBtn", "click Okbtn", "wait 1", "click VMLargePopup/LargePopupButtons/CloseBtn",
                    "click VbtnUIWaiting", "wait 1", "click VWaitBuildBtn1", "show VMMsgPopup", "click Okbtn", "wait 1", "show VMMsgPopup", "show lb_UIPoint"));
            // About 29 minutes of the levy wait remain.
            Assert.Contains("lb_RemainTime \"29:", o[^20]);
            // 29 minutes at 1 gold a minute cost 29 gold. The 102 gold is the seed's 100 plus the
            // collection's 2.
            Assert.Contains("lb_MsgText \"29gold to finish now? (Gold: 102)\"", o[^18]);
            // The waiting panel quotes 30 gold for the same wait, against the 2 gold left after
            // the slot.
            Assert.Contains("lb_MsgText \"30gold to finish now? (Gold: 2)\"", o[^5]);
            Assert.Contains("lb_MsgText \"Not enough gold. Buy gold?\"", o[^2]);
            // The refused skip leaves the 2 gold untouched.
            Assert.Contains("lb_UIPoint \"2\"", o[^1]);
        }
    }

    public class Promotion
    {
        /// <summary>
        /// Taps the City Hall and its title button, then waits a second for the tab.
        /// </summary>
        static readonly string[] OpenTitle = { "click VBuild0", "click btn2", "wait 1" };

        [Fact]
        public void TheTitlesSalaryIsTakenOnce()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("title@mail.test", "Titus").Then(OpenTitle).Then("show PromotionTap(Clone)",
                "click PromotionBonusBtn", "wait 1", "show VMAlarmPopup", "show PromotionBonusBtn", "show lb_UICoin"));
            Assert.Contains("PromotionClassText \"Citizen\"", o[^6]);
            // The Citizen title pays a salary of 100 coins.
            Assert.Contains("PromotionStipendText \"100\"\n  PromotionBonusBtn (button)", o[^6]);
            Assert.Contains("PromotionNextClassText \"Decurion\"", o[^6]);
            Assert.Contains("PromotionFameBonus1Text \"Decurion of Rome\"", o[^6]);
            Assert.Contains("lb_AlarmMsg \"coins:100\"", o[^3]);
            // After the salary is taken, the bonus button is off.
            Assert.Contains("PromotionBonusBtn (button off)", o[^2]);
            // 5,000 + 100 = 5,100 coins.
            Assert.Contains("lb_UICoin \"5,100\"", o[^1]);
        }

        [Fact]
        public void DonatingExploitBringsFameThenWaitsAnHour()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("title@mail.test", "Titus").Then(OpenTitle).Then("click PromotioDonationBtn", "wait 1",
                "show VMAlarmPopup", "show PromotionTap(Clone)", "show lb_UIPublicly"));
            Assert.Contains("lb_AlarmMsg \"Fame:10\"", o[^3]);
            // Fame 50 + 10 = 60.
            Assert.Contains("PromotionFameText \"60\"", o[^2]);
            Assert.Contains("PromotioDonationBtn (button off)", o[^2]);
            // The donation button turns off for an hour, and the countdown shows 59 minutes after
            // one second.
            Assert.Contains("UI_ADVANCEMENT_g_CD_TIPS \"Next donation in 59:", o[^2]);
            // Exploit falls from 200 to 100 with the donation.
            Assert.Contains("lb_UIPublicly \"100\"", o[^1]);
        }
    }
}
