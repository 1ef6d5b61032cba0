using Xunit;

// The harbor war (notes/jobs.md 2.I, last rows): the footer's world battle button (VBtWorldBattle) joins the war over the first port
// (Harbor.JOIN -> the lobby, screen 18, VGuildBattleWaitting); there buffs are bought (GbuffBtn: 5 gold), the chat opens (large popup
// 43), the player leaves (BattleSkipBtn -> Harbor.EXIT -> back to the city); when the port's wait is over (eharbor BattleWaittingTime:
// 35 s) the stand-in fights the war and the playback runs (screen 19, VGuildBattleStart). Nobody holds the port: its guards defend
// (eharbornpc 1: the Bandits). Veteran characters; the attacking guild is made with the guild popup.
public static class HarborWarJobs
{
    static readonly string[] Guild = { "click VBtnCorps", "wait 1", "click btn2", "type NameInput Legio", "type MessageInput For Rome",
        "click EmblemBtn5", "click GuildCreateBtn", "wait 1", "click CloseBtn" };
    static readonly string[] Join = { "click VBtWorldBattle", "wait 1" };

    public class Lobby
    {
        [Fact]
        public void JoiningFromTheFooterShowsThePlayersGuildAgainstThePortsGuards()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("war@mail.test", "Hadrian").Then(Guild).Then(Join).Then("show VMBattlePlay(Clone)"));
            Assert.Contains("BattlePlayerName1 \"Legio\"", o[^1]);
            Assert.Contains("BattlePlayerName2 \"Guards of Ostia\"", o[^1]);
            Assert.Contains("AEmblem sprite em05", o[^1]);
            Assert.DoesNotContain("GRightTop", o[^1]);   // the guards have no guild banner
            Assert.Matches("AGuildNumber \"1/50\"\\s*DGuildNumber \"1/50\"", o[^1]);
            Assert.Matches("UI_BATTLEGROUP_TIME \"3[45]\"", o[^1]);
            Assert.Matches("AUnit1\\s*UserName \"Hadrian\"[\\s\\S]*DUnit1\\s*UserName \"Bandits\"", o[^1]);
        }

        [Fact]
        public void ABuffForFiveGoldRaisesThePlayersAttackAndDefence()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("buff@mail.test", "Hadrian").Then(Join).Then("click GbuffBtn", "show lb_MsgText",
                "click Okbtn", "wait 1", "show lb_UI_BATTLEGROUP_BUFF", "show AUnit1"));
            Assert.Contains("\"Raise your buffs for 5 gold? (you have 10000)\"", o[^5]);
            Assert.Contains("\"Buffs: attack +1, defence +1\"", o[^2]);
            Assert.Matches("ABuff \"1\"\\s*DBuff \"1\"", o[^1]);
        }

        [Fact]
        public void TheChatButtonOpensTheChatAndTheLobbyShowsTheLastLine()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("chat@mail.test", "Hadrian").Then(Join).Then("click ChatBtn", "wait 1", "show VMLargePopup",
                "type InputBtn Ave", "click EnterBtn", "wait 1", "click CloseBtn", "show lb_chat"));
            Assert.Contains("ChatTap(Clone)", o[^6]);
            Assert.Contains("lb_chat \"[All] Hadrian: Ave\"", o[^1]);
        }

        [Fact]
        public void LeavingAsksFirstThenGoesBackToTheCity()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("leave@mail.test", "Hadrian").Then(Join).Then("click GuildWar(Clone)/BattleSkipBtn",
                "show lb_MsgText", "click Okbtn", "wait 1", "show VMBattlePlay(Clone)", "show VBtWorldBattle"));
            Assert.Contains("\"Leave the harbor war?\"", o[^5]);
            Assert.StartsWith("> show VMBattlePlay(Clone)\nno active object", o[^2]);
            Assert.Contains("VBtWorldBattle (button)", o[^1]);
        }
    }

    public class Playback
    {
        // The player's hero beats the Bandits (as in the port conquest): the guild takes the port, so the next war's defender is Legio.
        [Fact]
        public void WhenTheWaitIsOverTheWarIsPlayedAndTheWinnersGuildHoldsThePort()
        {
            string[] formation = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn1", "click FormationHeroBtn5", "wait 1", "click CloseBtn" };
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("play@mail.test", "Hadrian").Then(formation).Then(Guild).Then(Join).Then("wait 35",
                "show BattleUnit(Clone)", "click BattleSkipBtn", "wait 1", "show ResultPopUp", "click BattleOutBtn", "wait 2", "click VBtWorldBattle",
                "wait 1", "show Image"));
            Assert.Matches("BlueText\\(Clone\\)\\s*lb_Name \"Hadrian\"[\\s\\S]*RedText\\(Clone\\)\\s*lb_Name \"Bandits\"", o[^9]);
            Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Victory: the enemy is beaten\"", o[^6]);
            Assert.Contains("ResultWinImage sprite", o[^6]);
            Assert.Contains("BattlePlayerName2 \"Legio\"", o[^1]);
        }
    }
}
