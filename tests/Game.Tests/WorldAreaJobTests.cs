using System;
using Xunit;

// More world map and area jobs (notes/jobs.md 2.J, 2.C): investing in a city and moving to it from the world map's city popup (ecity 6
// Syracuse: a free city of country 1), a second player's castle in the area, attacking and conquering one (battle playback), the
// vassals tab (large popup 4), the truce on the own castle, dealer dispatch (large popup 10) and the farm map (screen 7). A second
// player is a second account in another Player run against the same server, with its own prefs file.
public static class WorldAreaJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);
    static readonly string[] Syracuse = { "click VBtnWorld", "wait 1", "click ECITY_NAME_6", "wait 1" };

    public class World
    {
        [Fact]
        public void InvestingRaisesTheCitysProsperityAndStartsTheInvestmentWait()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Ivo").Then(Syracuse).Then("click btn4", "wait 1", "click PROSPERITY3", "click OkBtn", "show lb_MsgText", "click Okbtn",
                "click ECITY_NAME_6", "wait 1", "click btn4", "wait 1", "click PROSPERITY1", "show InvestPopup", "click OkBtn", "wait 1",
                "show VMAlarmPopup", "click ECITY_NAME_6", "wait 1", "show VMSmallPopup"));
            Assert.Contains("lb_MsgText \"Not enough coins to invest.\"", o[^14]);   // 15120 coins for the third step
            Assert.Contains("PROSPERITY1 checked (button)\n    lb_1point \"1512 coins\"", o[^7]);
            Assert.Contains("lb_AlarmMsg \"You invested in the city.\\nFame +10\"", o[^4]);
            Assert.Contains("UI_MSGBOX_CITYINFO_GUSY \"Prosperity: 121\"", o[^1]);
            Assert.Contains("UI_MSGBOX_CITY_BTN_INVEST \"00:09:5", o[^1]);
        }

        [Fact]
        public void MigratingMovesTheCityThereAndStartsTheMigrationWait()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Mia").Then(Syracuse).Then("click btn3", "wait 1", "show VMMsgPopup", "click Okbtn", "wait 1",
                "click CITY_0003", "wait 1", "show WorldPopup/btn3", "click btn3", "wait 1", "show VMMsgPopup", "click Okbtn",
                "click VBtnLocal", "wait 1", "click VBtnLocal", "wait 1", "show UITitle"));
            Assert.Contains("lb_MsgText \"Move your city here?\"", o[^15]);
            Assert.Contains("UI_MSGBOX_CITY_BTN_MOVE \"00:59:5", o[^10]);
            Assert.Contains("lb_MsgText \"You moved not long ago: wait for the migration time.\"", o[^7]);
            Assert.Contains("lb_HereAreaName \"Syracuse\"", o[^1]);
        }

        // Living in Londinium (ecity 21: the world map opens on page 1), the migration wait of an hour, over a minute later, is cleared
        // for 59 gold (a gold a started minute left) from another page-1 city's move button; after a move there, 41 gold do not clear
        // the new wait (60).
        [Fact]
        public void InAPageOneCityTheMigrationWaitIsClearedForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Lucan").Then("click VBtnWorld", "wait 1", "click ECITY_NAME_21", "wait 1", "click btn3", "click Okbtn", "wait 1",
                "click VBtnLocal", "wait 1", "click VBtnWorld", "wait 75", "show VMWorld(Clone)", "click ECITY_NAME_22", "wait 1", "click btn3",
                "show VMMsgPopup", "click Okbtn", "wait 1", "show lb_UIPoint", "click ECITY_NAME_22", "wait 1", "click btn3", "click Okbtn", "wait 1",
                "click ECITY_NAME_21", "wait 1", "click btn3", "show VMMsgPopup", "click Okbtn", "wait 1", "show VMMsgPopup", "show lb_UIPoint"));
            Assert.DoesNotContain("Athens", o[^21]);
            Assert.Contains("lb_CityName \"Londinium\"", o[^21]);
            Assert.Contains("lb_MsgText \"Clear the migration wait for 59 gold? (you have 100)\"", o[^17]);
            Assert.Contains("lb_UIPoint \"41\"", o[^14]);
            Assert.Contains("lb_MsgText \"Clear the migration wait for 60 gold? (you have 41)\"", o[^5]);
            Assert.Contains("lb_MsgText \"Not enough gold. Buy gold?\"", o[^2]);
            Assert.Contains("lb_UIPoint \"41\"", o[^1]);
        }
    }

    public class Area
    {
        internal static readonly string[] HeroInFormation = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn1", "click FormationHeroBtn5",
            "wait 1", "click VMLargePopup/LargePopupButtons/CloseBtn" };

        // Bea moves to Massilia (a free port of country 2: moving there makes her of its people); Aldo (country 1) enters Massilia from
        // the world map, attacks her castle (Area.ATTACK) and the battle plays; Bea, online, hears of it (AREA_ATTACKED): her soldiers go
        // down by her losses.
        [Fact]
        public void APlayerOfAnotherPeopleIsAttackedAndLosesTheSoldiersOfTheFight()
        {
            using var game = new PlayerRun();
            var bea = System.Threading.Tasks.Task.Run(() => game.Run(Enter("Bea").Then(HeroInFormation).Then("click VBtnWorld", "wait 1",
                "click ECITY_NAME_7", "wait 1", "click btn3", "click Okbtn", "wait 1", "show lb_UIArmy", "signal bea-moved", "await attacked", "wait 2",
                "show lb_UIArmy")));
            var aldo = game.RunOnAnotherDevice(new[] { "await bea-moved" }.Then(Enter("Aldo")).Then(HeroInFormation).Then("click VBtnWorld", "wait 1", "click ECITY_NAME_7", "wait 1",
                "click btn1", "wait 1", "click VBtnCastle1", "wait 1", "show VMSmallPopup", "click btn1", "wait 3", "show VMBattlePlay(Clone)/Image", "signal attacked"));
            var o = bea.Result;
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Bea\"", aldo[^4]);
            Assert.Contains("lb_Resbtn1Name \"Attack\"", aldo[^4]);
            Assert.Contains("BattlePlayerName1 \"Aldo\"", aldo[^1]);
            Assert.Contains("BattlePlayerName2 \"Bea\"", aldo[^1]);
            Assert.Contains("lb_UIArmy \"300\"", o[^3]);
            Assert.Contains("lb_UIArmy \"200\"", o[^1]);
        }

        [Fact]
        public void AConqueredNeighbourIsListedAmongTheVassalsAndIsSetFree()
        {
            using var game = new PlayerRun(veterans: true);
            game.RunOnAnotherDevice(Enter("Vito").Then(HeroInFormation));
            var o = game.Run(Enter("Nero").Then(HeroInFormation).Then("click VBtnLocal", "wait 1", "click VBtnCastle1", "wait 1",
                "show VMSmallPopup", "click btn3", "wait 3", "show lb_UI_SINGLEBATTLE_RESULT"));
            Assert.Contains("lb_btn3 \"Conquer\"", o[^4]);
            Assert.Contains("\"Victory\"", o[^1]);
            o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn", "click VBtnLocal",
                "wait 1", "click VBtnCastle2", "wait 1", "show VMSmallPopup", "click btn3", "wait 1", "show ConquestTap(Clone)",
                "click ConquestProtectBtn", "wait 1", "show List", "click ConquestFreeBtn", "wait 1", "show ConquestTap(Clone)"));
            Assert.Contains("lb_UI_MSGBOX_RES_TIME \"Vassals:  Vito\"", o[^10]);
            Assert.Contains("Vassal1 checked (button)\n      ConquestPlayerName \"Vito\"", o[^7]);
            Assert.Contains("ConquestColonyPlayerNameText \"Vito\"", o[^7]);
            Assert.Contains("ConquestPlayerName \"Vito\"\n    Sprite (check_s02) sprite", o[^4]);
            Assert.Contains("UI_SLAVE_NONE \"You have no vassals.\"", o[^1]);
        }

        [Fact]
        public void ATruceIsBoughtOnTheOwnCastleAndItsTimeRunsOnTheTruceButton()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Tito").Then("click VBtnLocal", "wait 1", "click VBtnCastle1", "wait 1", "click btn4", "wait 1",
                "show TrucePopup(Clone)", "click Type2", "click OkBtn", "wait 1", "show VMSmallPopup"));
            Assert.Contains("Type2 unchecked (button)\n      UI_TRUCE_TPYE2 \"8 hours\"\n      lb_UI_TRUCE_TYPE1_USEGOLD2 \"10 gold\"", o[^5]);
            Assert.Contains("btn4 (button off)\n      lb_btn4 \"07:59:5", o[^1]);
        }

        [Fact]
        public void ASecondPlayersCastleStandsBesideTheFirstAndOpensItsInfo()
        {
            using var game = new PlayerRun();
            game.Run(Enter("Aldo"));
            var o = game.RunOnAnotherDevice(Enter("Bea").Then("click VBtnLocal", "wait 1", "show VMArea(Clone)", "click VBtnCastle1", "wait 1",
                "show VMSmallPopup"));
            Assert.Contains("VBtnCastle1 (button)", o[^4]);
            Assert.Contains("lb_Castle \"Aldo\"", o[^4]);
            Assert.Contains("lb_Castle \"Bea\"", o[^4]);
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Aldo\"", o[^1]);
        }
    }

    // Large popup 10 (building 20's btn2): a dealer is sent, brings back a part and a wait starts.
    public class Dispatch
    {
        static readonly string[] Open = { "click VBuild11", "click btn2", "wait 1" };

        [Fact]
        public void ADispatchedDealerBringsAPartThatIsSold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Dido").Then(Open).Then("click AppointBtn", "wait 1", "show DispatchTap(Clone)", "click AppointSeilBtn", "wait 1",
                "show VMAlarmPopup", "show Tap2"));
            Assert.Contains("lb_RemainTime \"Next donation in 09:5", o[^5]);
            Assert.Contains("AppointBtn (button off)", o[^5]);
            Assert.Contains("Appoint_ITEMNAME \"Bronze Sword\"", o[^5]);
            Assert.Contains("UI_APPOINT_ITEM_GETVALUE \"Sells for 100 coins\"", o[^5]);
            Assert.Contains("lb_AlarmMsg \"Coins +100\"", o[^2]);
            Assert.Contains("Appoint_ITEMNAME \"\"", o[^1]);
        }

        [Fact]
        public void AMasterDealerIsCalledAndTheWaitIsClearedForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Dido").Then(Open).Then("click AppointBtn", "wait 1", "click GoldDispatchBtn1", "show lb_MsgText",
                "click Okbtn", "wait 1", "show Dealers", "click AppointFastBtn", "show lb_MsgText", "click Okbtn", "wait 1", "show DispatchTap(Clone)"));
            Assert.Contains("\"Call the master dealer for 20 gold?\"", o[^9]);
            Assert.Contains("AppointHORSEBtn3 checked (button)\n    lb_Dealer \"Horse master\"", o[^6]);
            Assert.Contains("\"Finish now for 10 gold?\"", o[^4]);
            Assert.Contains("lb_RemainTime \"Next donation in 00:00\"", o[^1]);
            Assert.Contains("AppointBtn (button)", o[^1]);
        }
    }

    // The farm map (screen 7, from the area's AreaMoveBtn2 at level 10+: veterans): Rome's 32 farms, 16 a page, held by its guard
    // (ebattlearmy 1, "Bandits") until won.
    public class Farms
    {
        static readonly string[] OpenFarms = { "click VBtnLocal", "wait 1", "click AreaMoveBtn2", "wait 1" };

        // Then the mine map (the title's AreaMoveBtn1, level 21+): its first mine is won from its guard and held (the player title
        // allows one mine).
        [Fact]
        public void TheFarmMapPagesAndShowsASitesInfo()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Fabia").Then(Area.HeroInFormation).Then(OpenFarms).Then("show VMResourceProductMap(Clone)", "click NextAreaBtn",
                "wait 1", "show UITitle", "click VBtnFarm2", "wait 1", "show VMSmallPopup", "click btn_VClose", "click AreaMoveBtn1", "wait 1",
                "click MineBtn(Clone)#2", "wait 1", "show MainImage", "click btn_VClose", "click MineBtn(Clone)", "wait 1", "click btn1", "wait 3",
                "click BattleSkipBtn", "wait 2", "click BattleOutBtn", "wait 2",
                "click MineBtn(Clone)", "wait 1", "show VMSmallPopup"));
            Assert.Contains("VBtnFarm16 (button)\n    Background sprite farm01", o[^25]);
            Assert.Contains("lb_HereArea \"2\"\n  lb_minArea \"1\"\n  lb_MaxArea \"2\"", o[^22]);
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Farm\"\n    lb_UI_MSGBOX_RES_Level \"Level 1\"", o[^19]);
            Assert.Contains("lb_UI_MSGBOX_RES_OCCUPY \"Held by: Bandits\"\n    btn1 (button)\n      lb_Resbtn1Name \"Occupy\"", o[^19]);
            // The mine map's sites share one name: the second is mine02 (eresourceproduct 2).
            Assert.Contains("MainImage sprite mine02", o[^13]);
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Mine\"", o[^1]);
            Assert.Contains("lb_UI_MSGBOX_RES_OCCUPY \"Held by: Fabia\"\n    btn1 (button)\n      lb_Resbtn1Name \"Give up\"", o[^1]);
        }

        [Fact]
        public void AFarmWonFromItsGuardIsHeldThenGivenUp()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Fabia").Then(Area.HeroInFormation).Then(OpenFarms).Then("click VBtnFarm2", "wait 1", "click btn1", "wait 1",
                "show VMBattlePlay(Clone)/Image", "click BattleSkipBtn", "wait 2", "show lb_UI_SINGLEBATTLE_RESULT", "click BattleOutBtn", "wait 2",
                "click VBtnFarm2", "wait 1", "show VMSmallPopup", "click btn1", "wait 1", "click VBtnFarm2", "wait 1", "show VMSmallPopup"));
            Assert.Contains("BattlePlayerName2 \"Bandits\"", o[^14]);
            Assert.Contains("\"Victory\"", o[^11]);
            Assert.Contains("lb_UI_MSGBOX_RES_TIME \"Time left: 00:1", o[^6]);
            Assert.Contains("lb_UI_MSGBOX_RES_OCCUPY \"Held by: Fabia\"\n    btn1 (button)\n      lb_Resbtn1Name \"Give up\"", o[^6]);
            Assert.Contains("lb_Resbtn1Name \"Occupy\"", o[^1]);
        }
    }
}
