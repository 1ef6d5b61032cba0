using Xunit;

// The world map and area jobs (notes/jobs.md 2.J), each from the start with the commands a person types: a new character (seed:
// Rome, city 1, page 1, country 1, so no faction choice) opens the world map from the footer (VBtnWorld, City.LIST), taps a city
// (ecity 3 Athens; Rome and city 2 are not drawn for a country-1 player), enters its area (btn1, Area.LIST), or goes to its own
// area (VBtnLocal), taps its castle (Area.INFO) and edits the city message (Player.MESSAGE).
public static class WorldJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);

    public class World
    {
        [Fact]
        public void TheWorldMapListsTheCitiesAndATapOpensTheCityPopup()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Wanda").Then("click VBtnWorld", "wait 1", "show VMWorld(Clone)", "click CITY_0003", "wait 1", "show VMSmallPopup"));
            Assert.Contains("lb_CityName \"Athens\"", o[^4]);
            Assert.Contains("lb_CityName \"Alexandria\"", o[^4]);
            Assert.DoesNotContain("Rome", o[^4]);
            Assert.Contains("CITY_0001 \"Athens\"", o[^1]);
            Assert.Contains("UI_MSGBOX_CITYINFO_GUSY \"Prosperity: 150\"", o[^1]);
            Assert.Contains("UI_MSGBOX_CITY_BTN_ENTER \"Enter\"", o[^1]);
        }

        [Fact]
        public void EnteringACityShowsItsAreaWithThePlayersTheServerHasThere()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Wanda").Then("click VBtnWorld", "wait 1", "click CITY_0003", "wait 1", "click btn1", "wait 1",
                "show UITitle", "show VMArea(Clone)"));
            Assert.Contains("lb_HereAreaName \"Athens\"\n  lb_HereArea \"1\"", o[^2]);
            Assert.DoesNotContain("VBtnCastle", o[^1]);
        }

        // A beginner (no country, in Rome) takes Deserters' Hold (ebattlearmy 49) with the tutorial's first hero; the tutorial goes on
        // (steps 1015-1016, 4000-4005: to the world map, over the three home cities) to the faction choice (VMWorld.OpenCountrySelect).
        // Closed, the choice opens again with the world map; country 3 moves the city to Corinth (ecity 5), and Rome is no longer drawn.
        [Fact]
        public void ABeginnerWhoTakesDesertersHoldChoosesACountryAndMovesToItsCity()
        {
            using var game = new PlayerRun(beginners: true);
            string[] tap = { "wait 3", "click tutoBoxCollider" };
            var o = game.Run(Enter("Nerva").Then("click CancelBtn", "click VBtBattle", "wait 1", "click VBtnLocal", "wait 1").Then(WorldAreaJobs.Area.HeroInFormation)
                .Then("click VBtBattle", "wait 1", "click NPCUnitType2(Clone)", "wait 1", "click Battle_ATTACK_BTN", "wait 1", "click BattleSkipBtn",
                "click BattleOutBtn").Then(tap).Then(tap).Then(tap).Then("wait 3", "click VBtnWorld").Then(tap).Then(tap).Then(tap).Then(tap)
                .Then("show CountrySelectPopup(Clone)", "click CountrySelectPopup(Clone)/CloseBtn", "click VBtnLocal", "wait 1", "click VBtnWorld", "wait 1", "click Country3Btn",
                "show VMMsgPopup", "click Okbtn", "wait 1", "click Okbtn", "show VMWorld(Clone)", "click VBtnLocal", "wait 1", "click VBtnLocal", "wait 1",
                "show UITitle"));
            Assert.Contains("Country3Btn (button)", o[^17]);
            Assert.Contains("lb_MsgText \"Side with this faction and settle in its homeland?\"", o[^10]);
            Assert.Contains("lb_CityName \"Corinth\"", o[^6]);
            Assert.DoesNotContain("Rome", o[^6]);
            Assert.Contains("lb_HereAreaName \"Corinth\"", o[^1]);
        }
    }

    public class OwnCity
    {
        static readonly string[] OwnArea = { "click VBtnLocal", "wait 1" };

        [Fact]
        public void TheOwnCastlesMessageIsEditedThenGoingHomeShowsTheCity()
        {
            using var game = new PlayerRun();
            var o = game.Run(Enter("Wanda").Then(OwnArea).Then("show VMArea(Clone)", "click VBtnCastle1", "wait 1", "show VMSmallPopup",
                "click btn2", "type MsgInput Welcome to my city", "click Okbtn", "wait 1", "click VBtnCastle1", "wait 1", "show VMSmallPopup",
                "click btn1", "wait 1", "show VMCity(Clone)"));
            Assert.Contains("VBtnCastle1 (button)", o[^14]);
            Assert.Contains("lb_Castle \"Wanda\"\n    lb_Level \"Lv.5\"", o[^14]);
            Assert.Contains("lb_UI_MSGBOX_RES_TITLE \"Wanda\"", o[^11]);
            Assert.Contains("lb_UI_MSGBOX_RES_YIELD \"Lord: none\"", o[^11]);
            Assert.Contains("lb_Resbtn1Name \"Go home\"", o[^11]);
            Assert.Contains("lb_UI_MSGBOX_RES_DESP \"Welcome to my city\"", o[^4]);
            Assert.Contains("VBuild0 (button)", o[^1]);
        }
    }
}
