using System;
using Xunit;

// The options and system jobs (notes/jobs.md 2.T, 2.V), each from the start with the commands a person types: a new character enters
// the city and opens the options from the community menu (VUILeft's VBtnOption), or sends the app to the background (pause), or
// loses the game server. The web view, the browser and the store are stand-ins that log what they would show (PlayerRun.Log).
public static class OptionSystemJobs
{
    static string[] Options(string email, params string[] more) => City.SignUpAndEnter(email, "Octavia").Then("click VBtnOption").Then(more);

    public class Popup
    {
        [Fact]
        public void SoundAndSystemMessagesAreTurnedOffByTheirOffButtons()
        {
            using var game = new PlayerRun();
            var o = game.Run(Options("opt@mail.test", "show SoundOption", "click SoundOption/OffBtn", "click SystemMassgaeOption/OffBtn",
                "show SoundOption", "show SystemMassgaeOption"));
            Assert.Contains("OnBtn checked (button)\n  OffBtn unchecked", o[^5]);
            Assert.Contains("OnBtn unchecked (button)\n  OffBtn checked", o[^2]);
            Assert.Contains("OnBtn unchecked (button)\n  OffBtn checked", o[^1]);
        }

        // Player.OPTION stores the push flags on the server: the next entry (PLAYER_INFO) brings them back.
        [Fact]
        public void APushOptionTurnedOffIsOffAtTheNextEntry()
        {
            using var game = new PlayerRun();
            game.Run(Options("push@mail.test", "click PushOption2/OffBtn", "wait 1"));
            var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn", "click VBtnOption",
                "show PushBtn"));
            Assert.Contains("PushOption1\n    OnBtn checked (button)\n    OffBtn unchecked", o[^1]);
            Assert.Contains("PushOption2\n    OnBtn unchecked (button)\n    OffBtn checked", o[^1]);
        }

        [Fact]
        public void NoticesSayThereAreNoneWhenTheBoardIsEmpty()
        {
            using var game = new PlayerRun();
            var o = game.Run(Options("notice@mail.test", "click NoticeBtn", "show VMMsgPopup", "show OptionPopup"));
            Assert.Contains("lb_MsgText \"There are no notices.\"", o[^2]);
            Assert.Contains("no active object OptionPopup", o[^1]);
        }

        [Fact]
        public void TheTermsOpenInTheWebViewAndClose()
        {
            using var game = new PlayerRun();
            var o = game.Run(Options("terms@mail.test", "click TermsBtn", "show WebViewPopup", "click WebViewPopup/Button/Close", "show WebViewPopup"));
            Assert.Contains("Close (button)", o[^3]);
            Assert.Contains("no active object WebViewPopup", o[^1]);
            Assert.Contains("WebViewObject: would show http://www.publisher.example/policykr.html", game.Log.ToString());
        }
    }

    public class Community
    {
        [Fact]
        public void HelpOpensTheHelpPageInThePlayersLanguage()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("help@mail.test", "Octavia").Then("click VBtnHelp", "show WebViewPopup"));
            Assert.Contains("Close (button)", o[^1]);
            Assert.Contains("WebViewObject: would show http://help.gameservice.example/English", game.Log.ToString());
        }

        // No Facebook app on this device: the page opens in the browser. The achievements button is kept for a Google Play
        // Games sign-in only, and that stand-in answers "not signed in", so an e-mail player has none.
        [Fact]
        public void TheCommunityPageOpensInTheBrowserAndThereIsNoAchievementsButton()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("board@mail.test", "Octavia").Then("click VBtnWebBoard", "show"));
            Assert.Contains("Application.OpenURL: https://www.facebook.com/examplegame", game.Log.ToString());
            Assert.DoesNotContain("Achivement", o[^1]);
        }

        [Fact]
        public void BackAsksToQuitWithTheStoreLinkAndOkQuits()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("quit@mail.test", "Octavia").Then("back", "show EndMsgPopup(Clone)", "click CallShop",
                "click Okbtn", "wait 1"));
            Assert.Contains("CallShop (button)", o[^4]);
            Assert.Contains("Application.OpenURL: market://search?q=pub:ExamplePublisher", game.Log.ToString());
            Assert.Contains("the game quit", o[^1]);
        }
    }

    public class Session
    {
        // Ten minutes away: the seed's 10-minute build is done.
        [Fact]
        public void ResumingCountsTheTimersDownByTheTimeAway()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("pause@mail.test", "Octavia").Then("show lb_timergroup", "pause 600", "show lb_timergroup"));
            Assert.Contains("lb_UIWaitingTimeMsg1 \"Building\"\n  lb_UIWaitingTime1 \"09:", o[^3]);
            Assert.Contains("lb_UIWaitingTimeMsg1 \"\"\n  lb_UIWaitingTime1 \"\"", o[^1]);
        }

        [Fact]
        public void ResumingAfterMoreThanFifteenMinutesEndsTheGame()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("away@mail.test", "Octavia").Then("pause 901", "show VMMsgPopup", "click Okbtn", "wait 1"));
            Assert.Contains("lb_MsgText \"" + Start.GameZoneLost + " The game will close.\"", o[^3]);
            Assert.Contains("the game quit", o[^1]);
        }

        [Fact]
        public void LosingTheServerEndsTheGame()
        {
            using var game = new PlayerRun();
            var o = game.RunThenStopServer(City.SignUpAndEnter("lost@mail.test", "Octavia"), "wait 2", "show VMMsgPopup", "click Okbtn");
            Assert.Contains("lb_MsgText \"" + Start.GameZoneLost + " The game will close.\"", o[^2]);
            Assert.Contains("the game quit", o[^1]);
        }

        // The local clock runs on through ten minutes away; opening the timers panel (Player.SERVERTIME) sets it to the server's.
        [Fact]
        public void OpeningTheTimersSetsTheClockToTheServersTime()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("clock@mail.test", "Octavia").Then("pause 600", "click VbtnUIWaiting", "wait 1",
                "show UIWaitingTime/lb_UI_TIME_CLOCK"));
            var now = DateTime.UtcNow.AddHours(Config.TimeDifference);
            Assert.Matches("lb_UI_TIME_CLOCK \"Spring (" + now.AddMinutes(-1).ToString("HH:mm") + "|" + now.ToString("HH:mm") + ")\"", o[^1]);
        }
    }
}
