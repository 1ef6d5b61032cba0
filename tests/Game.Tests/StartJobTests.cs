/*
 * Drives the start-up screens with scripted commands and checks what each step prints. Start
 * builds the command lists a person would type (boot, sign-up, log-in, character creation, a later
 * start), and Then chains them into one array. Each test passes such an array to PlayerRun.Run,
 * which returns one output string per command, so o[i] or o[^n] picks the result of a given
 * command. A PlayerRun keeps its accounts across Run calls: a first Run can sign up or create a
 * character, and a later Run starts again with them in place. An optional leading array of launch
 * arguments, such as a system language or a signed-in account, is passed ahead of the commands.
 */
using Xunit;

// The jobs of the start level (notes/jobs.md 2.A), each with the commands a person types, in fresh Players that share one game
// server stand-in (PlayerRun). The server starts without accounts: a test signs up through the sign-up screen first.
static class Start
{
    /// <summary>
    /// Password is the one every SignUp types into both password fields, so a later LogIn of that
    /// account with anything other than "secret1" fails, which the wrong-password test relies on.
    /// </summary>
    public const string Boot = "wait 4", CloseLanguages = "click Popup Menu/Button", EmailLogIn = "click LorroviaLogin", Password = "secret1";
    /// <summary>
    /// Tests that enter a game zone assert that this message is absent from their last output,
    /// which shows the zone connection held through the final wait.
    /// </summary>
    public const string GameZoneLost = "The connection to the server was lost.";

    // From the first start: a new account, which ends on the server list (logged in; the next start offers to log in with it).
    public static string[] SignUp(string email) =>
        new[] { Boot, CloseLanguages, EmailLogIn, "click JoinBtn", "type Email " + email, "type Pwd " + Password, "type CheckPwd " + Password,
            "click btnCreate", "wait 1", "click Okbtn" };

    // From the log-in screen.
    public static string[] LogIn(string email, string password) =>
        new[] { EmailLogIn, "type UserID " + email, "type UserPW " + password, "click Connection", "wait 1" };

    // From the server list: a character on the server of that button, which ends logged in to the game zone.
    public static string[] NewCharacter(string serverButton, string nickname) =>
        new[] { "click " + serverButton, "click Okbtn", "wait 1", "type NickName " + nickname, "click btnCreate", "wait 1" };

    // A later start, with the e-mail saved by the last log-in: the server list (the log-in given the time a loaded two-core machine takes).
    public static readonly string[] NextStart = { Boot, "click StartBtn", "wait 3" };

    /// <summary>
    /// Then copies both arrays into a new one and leaves first unchanged, so shared arrays such as
    /// NextStart can be reused by many tests. Because more is params, a whole array, or a slice
    /// such as SignUp(...)[3..], can be appended as well as single commands.
    /// </summary>
    public static string[] Then(this string[] first, params string[] more) => [.. first, .. more];
}

public class BootJobs
{
    [Fact]
    public void DownloadsTheDataWithAProgressBarThenShowsTheLogInAndTheLanguagePicker()
    {
        using var game = new PlayerRun();
        // o[0] is the scene before Boot's four-second wait and shows the download bar; o[2] comes
        // after the wait and shows the log-in panel with the download object gone.
        var o = game.Run("show", Start.Boot, "show");
        Assert.Contains("AssetBundleLodingBar slider", o[0]);
        Assert.DoesNotContain("AssetBundle(Clone)", o[2]);
        Assert.Contains("LoginPanel(Clone)", o[2]);
        Assert.Contains("Language sprite language_select_01", o[2]);
    }

    [Fact]
    public void OnAKoreanDeviceTheTermsMustBeTickedBeforeConfirming()
    {
        using var game = new PlayerRun();
        // The first array holds launch arguments, not commands, so o[1] is the terms popup.
        // Confirm is tried at o[2] with no box ticked and at o[4] with only CheckTerms1 ticked,
        // and both clicks hit a disabled collider. Only the click at o[6], after both boxes are
        // ticked, goes through, and o[7] shows the popup gone.
        var o = game.Run(new[] { "--system-language", "Korean" }, Start.Boot, "show TermsPopup(Clone)", "click TermsConfirmBtn",
            "click CheckTerms1", "click TermsConfirmBtn", "click CheckTerms2", "click TermsConfirmBtn", "show",
            Start.EmailLogIn, "click Connection", "show VMMsgPopup");
        Assert.Contains("CheckTerms1 unchecked", o[1]);
        Assert.Contains("TermsConfirmBtn (button off)", o[1]);
        Assert.Contains("게임 이용약관", o[1]);
        Assert.Contains("has its collider disabled", o[2]);
        Assert.Contains("has its collider disabled", o[4]);
        Assert.Contains("clicked Panel/TermsPopup(Clone)/Button/TermsConfirmBtn", o[6]);
        Assert.DoesNotContain("TermsPopup", o[7]);
        Assert.Contains("lb_MsgText \"Enter your e-mail address.\"", o[10]);
    }

    // Korean again, then a sign-up (from the Join button) into the city: its rows without a translation are in English.
    [Fact]
    public void ChoosingALanguageShowsTheNextMessagesInIt()
    {
        using var game = new PlayerRun();
        // Language09 turns the messages Korean (o[7]) and Language05 turns them back to English
        // (o[14]); Language09 is then chosen again before signing up. SignUp(...)[3..] drops its
        // first three commands, Boot, CloseLanguages and EmailLogIn, because this run has already
        // done them and is still on the e-mail log-in screen.
        var o = game.Run(new[] { Start.Boot, "click LanguageBtn/Language", "click Language09", "show SelectLanguagePopup(Clone)",
            Start.CloseLanguages, Start.EmailLogIn, "click Connection", "show VMMsgPopup",
            "click Okbtn", "click Language/text", "click LanguageBtn/Language", "click Language05", Start.CloseLanguages, "click Connection", "show VMMsgPopup",
            "click Okbtn", "click Language/text", "click LanguageBtn/Language", "click Language09", Start.CloseLanguages }
            .Then(Start.SignUp("kim@mail.test")[3..]).Then(Start.NewCharacter("ServerBtn1", "Kim"))
            .Then("wait 2", "show SeasonPopup", "click SeasonPopup/CloseBtn", "show FacebookPopup(Clone)"));
        Assert.Contains("Language sprite language_select_09", o[3]);
        Assert.Contains("lb_MsgText \"이메일 주소를 입력해 주세요.\"", o[7]);
        Assert.Contains("lb_MsgText \"Enter your e-mail address.\"", o[14]);
        Assert.Contains("UI_SEASON_Title \"Season\"", o[^3]);
        Assert.Contains("Facebook_label1 \"Connect with Facebook\"", o[^1]);
    }

    [Fact]
    public void BackClosesThePopupThenAsksToQuitAndOkQuits()
    {
        using var game = new PlayerRun();
        // The first back closes the language picker shown after boot, so o[2] no longer lists it.
        // The second back, with no popup left, opens the quit prompt, and o[6], the wait after Ok,
        // records the quit.
        var o = game.Run(Start.Boot, "back", "show", "back", "show EndMsgPopup(Clone)", "click Okbtn", "wait 1");
        Assert.DoesNotContain("SelectLanguagePopup", o[2]);
        Assert.Contains("Okbtn (button)", o[4]);
        Assert.Contains("the game quit", o[6]);
    }
}

public class LogInJobs
{
    [Fact]
    public void AnEmptyFieldIsRefusedBeforeAnythingIsSent()
    {
        using var game = new PlayerRun();
        // o[4] is the reply to Connection with both fields empty, which asks for the e-mail first;
        // after only the e-mail is typed, o[8] asks for the password.
        var o = game.Run(Start.Boot, Start.CloseLanguages, Start.EmailLogIn, "click Connection", "show VMMsgPopup",
            "click Okbtn", "type UserID player@mail.test", "click Connection", "show VMMsgPopup");
        Assert.Contains("lb_MsgText \"Enter your e-mail address.\"", o[4]);
        Assert.Contains("lb_MsgText \"Enter your password.\"", o[8]);
    }

    [Fact]
    public void AWrongPasswordShowsTheErrorPopup()
    {
        using var game = new PlayerRun();
        // SignUp leaves the player logged in on the server list, so LogoutBtn is needed to get
        // back to the log-in screen. o[^1] is the show after LogIn's wait, and it must not list
        // the server popup.
        var o = game.Run(Start.SignUp("ann@mail.test").Then("click LogoutBtn").Then(Start.LogIn("ann@mail.test", "wrong1")).Then("show"));
        Assert.Contains("lb_MsgText \"The e-mail address or password is wrong.\"", o[^1]);
        Assert.DoesNotContain("ServerSelectPopup", o[^1]);
    }

    [Fact]
    public void TheNextStartLogsInWithTheSavedEmailAndListsTheServersAndCharacters()
    {
        using var game = new PlayerRun();
        // This first Run leaves an account with a character on Local 1 and a saved e-mail; the
        // second Run is a later start that uses both.
        game.Run(Start.SignUp("ann@mail.test").Then(Start.NewCharacter("ServerBtn1", "Marcus")));
        // o[1] is the start panel, offered in place of the log-in; after StartBtn, o[4] lists
        // Local 1 with the character's name beside it and Local 2 without one.
        var o = game.Run(Start.Boot, "show", "click StartBtn", "wait 1", "show ServerSelectPopup(Clone)");
        Assert.Contains("StartPanel(Clone)", o[1]);
        Assert.Matches("lb_chName \"Local 1\"\\s*lb_UserName \"Marcus\"", o[4]);
        Assert.Contains("lb_chName \"Local 2\"", o[4]);
    }

    [Fact]
    public void GooglePlayGamesAndFacebookAnswerNotSignedIn()
    {
        using var game = new PlayerRun();
        // Google brings up neither a message popup nor a loading screen at o[5], while Facebook,
        // after its 2.5-second wait, shows the not-signed-in error at o[9].
        var o = game.Run(Start.Boot, Start.CloseLanguages, "click GoogleLogin", "click Okbtn", "wait 1", "show",
            "click FacebookLogin", "click Okbtn", "wait 2.5", "show VMMsgPopup");
        Assert.DoesNotContain("VMMsgPopup", o[5]);
        Assert.DoesNotContain("VMLoading", o[5]);
        Assert.Contains("lb_MsgText \"Error Response:\\nnot signed in\"", o[9]);
    }

    // --signed-in: the device's account logs in with Facebook, then (after logging out) with Google Play Games, whose player keeps
    // the achievements button in the city; moving the city unlocks an achievement.
    [Fact]
    public void ASignedInAccountLogsInWithFacebookAndGoogleAndUnlocksAchievements()
    {
        using var game = new PlayerRun();
        // "--signed-in ann" gives the device an account, so both social log-ins succeed, and o[5]
        // lists a server button after the Facebook log-in. o[^10] is the AchivementBtn click,
        // counted from the end past the twelve commands after NewCharacter. The moves that follow
        // (world map, city 6, btn3, Ok) change the player's city, and the log shows an achievement
        // unlocked by them.
        var o = game.Run(new[] { "--signed-in", "ann" }, new[] { Start.Boot, Start.CloseLanguages, "click FacebookLogin", "click Okbtn", "wait 2.5",
            "show ServerListGrid", "click LogoutBtn", "click GoogleLogin", "click Okbtn", "wait 1" }.Then(Start.NewCharacter("ServerBtn1", "Gaius"))
            .Then("wait 2", "click SeasonPopup/CloseBtn", "click AchivementBtn", "click FacebookPopup(Clone)/Button/CloseBtn", "click VBtnWorld",
            "wait 1", "click ECITY_NAME_6", "wait 1", "click btn3", "wait 1", "click Okbtn", "wait 1"));
        Assert.Contains("ServerBtn1 (button)", o[5]);
        Assert.Contains("clicked VMController/VMMainUI/Achivement/AchivementBtn", o[^10]);
        Assert.Contains("PlayGameServices: would show the achievements of ann", game.Log.ToString());
        Assert.Contains("PlayGameServices: achievement unlocked", game.Log.ToString());
    }
}

public class AccountJobs
{
    [Fact]
    public void SigningUpChecksTheFieldsThenCreatesTheAccountAndListsTheServers()
    {
        using var game = new PlayerRun();
        // o[4] shows the new-account form, o[9] is the reply to mismatched passwords (secret1
        // against secret2), and o[14] follows the corrected create. The fresh account has no
        // character, so the server list shows no last-server button.
        var o = game.Run(Start.Boot, Start.CloseLanguages, Start.EmailLogIn, "click JoinBtn", "show CreateID(Clone)",
            "type Email ann@mail.test", "type Pwd secret1", "type CheckPwd secret2", "click btnCreate", "show VMMsgPopup", "click Okbtn",
            "type CheckPwd secret1", "click btnCreate", "wait 1", "show VMMsgPopup", "click Okbtn", "show ServerSelectPopup(Clone)");
        Assert.Contains("UI_SIGNUP_TITLE_2 \"New account\"", o[4]);
        Assert.Contains("lb_MsgText \"The passwords do not match.\"", o[9]);
        Assert.Contains("lb_MsgText \"Your account has been created.\"", o[14]);
        Assert.Contains("lb_chName \"Local 1\"", o[^1]);
        Assert.Contains("lb_chName \"Local 2\"", o[^1]);
        Assert.DoesNotContain("LastServerBtn", o[^1]);
    }

    [Fact]
    public void ChangingThePasswordLogsOutAndTheNewPasswordLogsIn()
    {
        using var game = new PlayerRun();
        // PWSearchBtn opens a form with the same Email, Pwd and CheckPwd fields as sign-up. o[^9]
        // is its reply, counted back past the final show, LogIn's five commands, BackBtn and
        // Okbtn. The final server list proves that secret2 now logs in.
        var o = game.Run(Start.SignUp("ann@mail.test").Then("click LogoutBtn", Start.EmailLogIn, "click PWSearchBtn", "type Email ann@mail.test",
            "type Pwd secret2", "type CheckPwd secret2", "click btnCreate", "wait 1", "show VMMsgPopup", "click Okbtn", "click BackBtn")
            .Then(Start.LogIn("ann@mail.test", "secret2")).Then("show ServerSelectPopup(Clone)"));
        Assert.Contains("lb_MsgText \"Your password has been changed. Please log in again.\"", o[^9]);
        Assert.Contains("lb_chName \"Local 1\"", o[^1]);
    }

    [Fact]
    public void LoggingOutGoesBackToTheLogIn()
    {
        using var game = new PlayerRun();
        // o[^3] is the show before logging out and o[^1] is the show after it.
        var o = game.Run(Start.SignUp("ann@mail.test").Then("show", "click LogoutBtn", "show"));
        Assert.Contains("ServerSelectPopup(Clone)", o[^3]);
        Assert.Contains("LoginPanel(Clone)", o[^1]);
        Assert.DoesNotContain("ServerSelectPopup", o[^1]);
    }
}

public class ServerJobs
{
    [Fact]
    public void TheServerListShowsTheNoticesOneByOne()
    {
        using var game = new PlayerRun();
        // SignUp ends on the server list, where the notices open one at a time. o[^7] shows the
        // first notice, closing it reveals the second at o[^5], and after the second close none is
        // left at o[^3]. ServerList then opens the popup that lists both servers.
        var o = game.Run(Start.SignUp("ann@mail.test").Then("show HelpPopup", "click CloseBtn", "show HelpPopup", "click CloseBtn",
            "show ServerSelectPopup(Clone)", "click ServerList", "show ServerListPopup"));
        Assert.Contains("Notice \"Welcome!", o[^7]);
        Assert.Contains("Notice \"Maintenance", o[^5]);
        Assert.DoesNotContain("HelpPopup", o[^3]);
        Assert.Contains("PopServerBtn1 (button)", o[^1]);
        Assert.Contains("PopServerBtn2 (button)", o[^1]);
    }

    // The sign-up and log-in replies' web notice (wn_a) opens over the server list until "don't show today" is ticked.
    [Fact]
    public void TheWebNoticeOpensOnSignUpAndLogInUntilNotTodayIsTicked()
    {
        using var game = new PlayerRun();
        // Each Run is a new start. up ends on the sign-up's notice; o ticks TodayButton and closes
        // the notice during a later start; next, a third start, finds no notice open.
        var up = game.Run(Start.SignUp("ann@mail.test").Then("show WebViewPopup"));
        Assert.Contains("TodayButton unchecked (button)", up[^1]);
        var o = game.Run(Start.NextStart.Then("show WebViewPopup", "click TodayButton", "click WebViewPopup/Button/End/Close"));
        var next = game.Run(Start.NextStart.Then("show WebViewPopup"));
        Assert.Contains("TodayButton unchecked (button)", o[^3]);
        Assert.Contains("WebViewObject: would show http://notice.gameservice.example/event.html", game.Log.ToString());
        Assert.Contains("no active object WebViewPopup", next[^1]);
    }

    [Fact]
    public void ANewServerAsksForAFreeNicknameAndAHeroThenLogsInToTheGameZone()
    {
        using var game = new PlayerRun();
        game.Run(Start.SignUp("ann@mail.test").Then(Start.NewCharacter("ServerBtn1", "Marcus")));
        // The first Run made Marcus on Local 1, and the nickname check on Local 2 still refuses
        // that name (o[10]). o[15] is the show after Livia is checked and hero 3 is picked, before
        // btnCreate.
        var o = game.Run(Start.NextStart.Then("click ServerBtn2", "show VMMsgPopup", "click Okbtn", "wait 1", "show CreateName(Clone)",
            "type NickName Marcus", "click btnCheck", "show VMMsgPopup", "click Okbtn", "type NickName Livia", "click btnCheck", "click HeroBtn3",
            "show", "click btnCreate", "wait 2", "show VMMsgPopup"));
        Assert.Contains("lb_MsgText \"Enter Local 2?\"", o[4]);
        Assert.Contains("UI_CREATENAME_TITLE \"Choose a nickname and your first hero\"", o[7]);
        Assert.Contains("lb_MsgText \"This nickname is already taken.\"", o[10]);
        Assert.Contains("NickName input \"Livia\"", o[15]);
        Assert.Contains("spHero sprite Hero_400", o[15]);
        Assert.DoesNotContain("VMMsgPopup", o[15]);
        // GetRange(0, 16) covers the outputs up to that show, so no error may appear anywhere
        // before the character is created.
        Assert.DoesNotContain("error:", string.Concat(o.GetRange(0, 16)));
        Assert.DoesNotContain(Start.GameZoneLost, o[^1]);
    }

    [Fact]
    public void EnteringAServerWithACharacterLogsInToTheGameZone()
    {
        using var game = new PlayerRun();
        game.Run(Start.SignUp("ann@mail.test").Then(Start.NewCharacter("ServerBtn1", "Marcus")));
        // LastServerBtn1 is the shortcut to the server last played, here Local 1 from the first
        // Run. o[4] asks to enter it, and o[^1] follows the two-second wait after Ok.
        var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "show VMMsgPopup", "click Okbtn", "wait 2", "show VMMsgPopup"));
        Assert.Contains("clicked Panel/ServerSelectPopup(Clone)/LastServerListGrid/LastServerBtn1", o[3]);
        Assert.Contains("lb_MsgText \"Enter Local 1?\"", o[4]);
        Assert.DoesNotContain("error:", string.Concat(o.GetRange(0, 5)));
        Assert.DoesNotContain(Start.GameZoneLost, o[^1]);
        Assert.Equal("gcm-" + UnityEngine.SystemInfo.deviceUniqueIdentifier, game.PushIds());   // the device's push id, not "pid"
    }

    [Fact]
    public void ACharacterOnTheMergedServerMovesToTheOtherWhenTheBoxIsTicked()
    {
        using var game = new PlayerRun();
        game.Run(Start.SignUp("ann@mail.test").Then(Start.NewCharacter("ServerBtn2", "Marcus")));
        // The character is on Local 2, which this start offers to move (ServerChange at o[3]). The
        // move button first refuses while agreecheckbox is unticked (o[7]), and once the box is
        // ticked it asks for confirmation (o[11]).
        var o = game.Run(Start.NextStart.Then("show ServerChange", "click CharBtn/ServerBtn1", "show CheckPopup", "click ServerChangeBtn",
            "show VMMsgPopup", "click Okbtn", "click agreecheckbox", "click ServerChangeBtn", "show VMMsgPopup", "click Okbtn", "wait 2", "show VMMsgPopup"));
        Assert.Contains("lb_ServerName \"Local 2\"", o[3]);
        Assert.Contains("lb_NickName \"Marcus\"", o[3]);
        Assert.Contains("agreecheckbox unchecked", o[5]);
        Assert.Contains("lb_MsgText \"Tick the box to agree first.\"", o[7]);
        Assert.Contains("lb_MsgText \"Move the character Marcus from Local 2 to the merged server?\"", o[11]);
        Assert.DoesNotContain("error:", string.Concat(o.GetRange(0, 12)));
        Assert.DoesNotContain(Start.GameZoneLost, o[^1]);
        // A later start lists Marcus under Local 1 and no longer offers the move.
        var after = game.Run(Start.NextStart.Then("show ServerSelectPopup(Clone)"));
        Assert.Matches("lb_chName \"Local 1\"\\s*lb_UserName \"Marcus\"", after[^1]);
        Assert.DoesNotContain("ServerChange", after[^1]);
    }
}
