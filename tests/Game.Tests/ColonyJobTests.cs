using System;
using Xunit;

// The colony jobs (notes/jobs.md 2.J, "Colony"), each from the start with the commands a person types. The colony opens from level
// 25, so the characters are veterans (level 70, 10,000 gold). A new colonist sits in its country's home camp (colony city 1 for
// country 1) with colonyconfig's 5 carts, 100 defence and 3 small explosives; colony city 5 is country 1's, 6 country 2's, 7 nobody's.
public static class ColonyJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who).Then("click VBtnColony", "wait 2");
    static readonly string[] MoveTo5 = { "click BtnColony_5", "wait 1", "click btn3", "click Okbtn", "wait 1" };

    public class Colony
    {
        [Fact]
        public void TheFooterOpensTheColonyMapWithItsCitiesAndTheColonistsHud()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Cato").Then("show Colony(Clone)", "show UIColonyLeft", "click BtnColony_5", "wait 1", "show VMSmallPopup"));
            Assert.Contains("BtnColony_1 (button)\n    Background sprite cocity05\n    Animation sprite", o[^5]);   // its home camp
            Assert.Contains("BtnColony_7 (button)", o[^5]);
            Assert.Contains("lb_UI_SETTLEMENT_CARRIAGE_HAVE \"Carts: 5\"", o[^4]);
            Assert.Contains("lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE \"Small explosives: 3/10\"", o[^4]);
            Assert.Contains("lb_UI_MSGBOX_RES_DESP \"Colony\\nBrutus\"", o[^1]);
            Assert.Contains("lb_btn3 \"Move\"", o[^1]);
        }

        [Fact]
        public void BelowLevel25TheColonyStaysShut()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Cato").Then("show lb_MsgText", "show Colony(Clone)"));
            Assert.Contains("\"Your level is too low for colonies.\"", o[^2]);
            Assert.Contains("no active object Colony(Clone)", o[^1]);
        }

        [Fact]
        public void TheColonistMovesScansAndPlundersAColony()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Cato").Then(MoveTo5).Then("show UIColonyLeftBottom", "click BtnColony_5", "wait 1", "click btn2",
                "show lb_MsgText", "click Okbtn", "wait 1", "show btn2", "click btn1", "wait 1", "click SPENDSECONDBtn", "click SPENDFIRSTBtn",
                "show GetSelectPopup", "click GetSelectPopup/OkBtn", "wait 1", "show VMAlarmPopup"));
            Assert.Contains("\"Next move in 00:09:59\"", o[^16]);
            Assert.Contains("\"Scan this colony for 10 gold? (You have 10000 gold.)\"", o[^12]);
            Assert.Contains("lb_btn2 \"00:04:59\"", o[^9]);
            // eplundertype 2 (SPENDSECONDBtn) costs 20 gold, 3 (SPENDFIRSTBtn) 50: one radio group, the last ticked is taken.
            Assert.Contains("SPENDFIRSTBtn checked (button)\n    UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDSECOND \"Plunder most (50 gold)\"", o[^4]);
            Assert.Contains("SPENDSECONDBtn unchecked (button)\n    UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDFIRST \"Plunder more (20 gold)\"", o[^4]);
            Assert.Contains("\"Plunder done!\\nCoins +4000\\nConstruction Speed-up x1\\nExploit +400\\nConstruction Speed-up x1\"", o[^1]);   // 200%, 1 item 1005
        }

        // The move wait takes a cart each 100 s left (600 s: 6 carts); with 5 the cart shop (large popup 44) opens, one is bought, the
        // wait is cleared (Colony.INITMOVETIME) and the colonist moves on to colony city 7.
        [Fact]
        public void CartsBoughtInTheColonyShopClearTheMoveWait()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Cato").Then(MoveTo5).Then("click BtnColony_7", "wait 1", "click btn3", "show lb_MsgText", "click Okbtn",
                "show lb_MsgText", "click Okbtn", "wait 1", "click Item4", "click StorageItemDownBtn", "click Okbtn", "wait 1",
                "show lb_UI_SETTLEMENT_BUY_TOKEN1_HAVE", "click VMLargePopup/LargePopupButtons/CloseBtn", "click BtnColony_7", "wait 1",
                "click btn3", "click Okbtn", "wait 1", "show UIColonyLeft", "show BtnColony_7"));
            Assert.Contains("\"You cannot move yet. Use 6 carts to move now?\"", o[^18]);
            Assert.Contains("\"You need 6 carts. Buy carts?\"", o[^16]);
            Assert.Contains("\"You have: 6\"", o[^9]);
            Assert.Contains("\"Carts: 0\"", o[^2]);
            Assert.Contains("BtnColony_7 (button)\n  Background sprite cocity01\n  Animation sprite", o[^1]);
        }

        // A second colonist of the same country in the home camp: the camp's list shows both, one page; a colonist of one's own
        // country cannot be attacked. Close goes back to the map, VBtnCity leaves the colony for the world map.
        [Fact]
        public void TheHomeCampListsItsColonistsAndLeavingOpensTheWorldMap()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(Enter("Cato"));
            var o = game.RunOnAnotherDevice(Enter("Livia").Then("click BtnColony_1", "wait 1", "click btn4", "wait 1", "show ColonyList(Clone)",
                "click ColonyList(Clone)/BtnColony_1", "wait 1", "show VMSmallPopup", "click Close", "wait 1", "show Colony(Clone)",
                "click VBtnCity", "wait 2", "show VMWorld(Clone)"));
            Assert.Contains("lb_Name \"LV70 Cato\"", o[^10]);
            Assert.Contains("lb_Name \"LV70 Livia\"", o[^10]);
            Assert.DoesNotContain("NextBtn", o[^10]);
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Cato\"", o[^7]);
            Assert.DoesNotContain("btn1", o[^7]);
            Assert.Contains("BtnColony_1 (button)", o[^4]);
            Assert.Contains("lb_CityName \"Athens\"", o[^1]);
        }

        // The country ranking (large popup 32): the colonist ranks first in country 1 and takes its reward (ecolonyranking 1: 100
        // medals), then trades 50 of them in the medal shop (large popup 31) for one of today's 5.
        [Fact]
        public void TheRankingRewardsMedalsThatTheMedalShopTakes()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Cato").Then("click VBtnCountryRanking", "wait 1", "show Ranker0", "show Tap2", "click GetawardBtn", "wait 1",
                "show VMAlarmPopup", "click VMLargePopup/LargePopupButtons/CloseBtn", "click VBtnColonyShop", "wait 1", "click StorageItemDownBtn",
                "show lb_MsgText", "click Okbtn", "wait 1", "show ColonyStoreTap(Clone)", "show UIColonyLeft"));
            Assert.Contains("UserName \"Cato\"\n  UserLevel \"70\"\n  UserPoint \"0\"\n  UserRank \"1\"", o[^14]);
            Assert.Contains("UI_SETTLEMENT_TEAM_RANKING_MYRANKING3 \"Rank 1\"", o[^13]);
            Assert.Contains("\"Medals +100, Small explosives +3, Construction Speed-up + 1\"", o[^10]);
            Assert.Contains("\"Trade 50 medals for this?\"", o[^5]);
            Assert.Contains("lb_UI_SETTLEMENT_BUY_TOKEN1_TODAY \"Today: 4/5\"", o[^2]);
            Assert.Contains("lb_UI_SETTLEMENT_TEAM_CONVERT_CURRENTMADEL \"Your medals: 50\"", o[^2]);
            Assert.Contains("\"Small explosives: 6/10\"", o[^1]);
        }

        // Nero moves to Alexandria's country (ecity 7, country 2) on the world map, so his colonist starts in home camp 2, and moves to
        // colony city 6. Cato (country 1, a hero in formation) moves to colony 5 next to it, opens colony 6's list, throws a small
        // explosive at Nero (his defence 100 -> 90) and attacks him: the battle plays (screen 4), and leaving it shows the result over the
        // list (Nero's defence 90 -> 70).
        [Fact]
        public void AColonistOfAnotherCountryIsBombedAndAttackedFromTheNextColony()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(City.SignUpAndEnter("nero@mail.test", "Nero").Then("click VBtnWorld", "wait 1", "click ECITY_NAME_7", "wait 1", "click btn3",
                "click Okbtn", "wait 1", "click VBtnColony", "wait 2", "click BtnColony_6", "wait 1", "click btn3", "click Okbtn", "wait 1"));
            var o = game.RunOnAnotherDevice(City.SignUpAndEnter("cato@mail.test", "Cato").Then("click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn1",
                "click FormationHeroBtn5", "wait 1", "click VMLargePopup/LargePopupButtons/CloseBtn", "click VBtnColony", "wait 2").Then(MoveTo5).Then(
                "click BtnColony_6", "wait 1", "click btn4", "wait 1", "click ColonyList(Clone)/BtnColony_6", "wait 1", "show VMSmallPopup",
                "click btn2", "click Type1", "click ColonyBombPopup/OkBtn", "wait 1", "show lb_MsgText", "click Okbtn", "show ColonyList(Clone)/BtnColony_6",
                "click ColonyList(Clone)/BtnColony_6", "wait 1", "click btn1", "wait 3", "show VMBattlePlay(Clone)/Image", "click BattleSkipBtn", "wait 3", "click BattleOutBtn", "wait 2", "show lb_MsgText",
                "show ColonyList(Clone)/BtnColony_6"));
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Nero\"", o[^19]);
            Assert.Contains("lb_Resbtn1Name \"Attack\"", o[^19]);
            Assert.Contains("\"Small explosive hit Nero: defence -10, moves 600 s later.\"", o[^14]);
            Assert.Contains("lb_Defence \"Defence 90\"", o[^12]);
            Assert.Contains("BattlePlayerName2 \"Nero\"", o[^7]);
            Assert.Contains("\"Enemy defence -20, your defence -5, medals +10, points +20\"", o[^2]);   // ecolonybattle 6, a win
            Assert.Contains("lb_Defence \"Defence 70\"", o[^1]);
        }
    }
}
