using Xunit;

// The jobs of the start level (notes/jobs.md 2.A), each in a fresh Player with the commands a person types. The accounts are
// the game server stand-in's: player@mail.test (character "Marcus" on Local 1) and new@mail.test (no character), password secret1.
static class Start
{
    public const string Boot = "wait 4", CloseLanguages = "click Popup Menu/Button", EmailLogIn = "click LorroviaLogin";

    public static string[] LogIn(string email, string password) =>
        new[] { Boot, CloseLanguages, EmailLogIn, "type UserID " + email, "type UserPW " + password, "click Connection", "wait 1" };

    public static string[] Then(this string[] first, params string[] more) => [.. first, .. more];
}

public class BootJobs
{
    [Fact]
    public void DownloadsTheDataWithAProgressBarThenShowsTheLogInAndTheLanguagePicker()
    {
        using var game = new PlayerRun();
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
        var o = game.Run(new[] { "--system-language", "Korean" }, Start.Boot, "show TermsPopup(Clone)", "click CheckTerms1",
            "click TermsConfirmBtn", "click CheckTerms1", "click TermsConfirmBtn", "show");
        Assert.Contains("TermsConfirmBtn (button off)", o[1]);
        Assert.Contains("게임 이용약관", o[1]);
        Assert.Contains("has its collider disabled", o[3]);
        Assert.Contains("clicked Panel/TermsPopup(Clone)/Button/TermsConfirmBtn", o[5]);
        Assert.DoesNotContain("TermsPopup", o[6]);
    }

    [Fact]
    public void ChoosingALanguageShowsTheNextMessagesInIt()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.Boot, "click LanguageBtn/Language", "click Language09", "show SelectLanguagePopup(Clone)",
            Start.CloseLanguages, Start.EmailLogIn, "click Connection", "show VMMsgPopup");
        Assert.Contains("Language sprite language_select_09", o[3]);
        Assert.Contains("lb_MsgText \"이메일 주소를 입력해 주세요.\"", o[7]);
    }

    [Fact]
    public void BackClosesThePopupThenAsksToQuitAndOkQuits()
    {
        using var game = new PlayerRun();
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
        var o = game.Run(Start.Boot, Start.CloseLanguages, Start.EmailLogIn, "click Connection", "show VMMsgPopup",
            "click Okbtn", "type UserID player@mail.test", "click Connection", "show VMMsgPopup");
        Assert.Contains("lb_MsgText \"Enter your e-mail address.\"", o[4]);
        Assert.Contains("lb_MsgText \"Enter your password.\"", o[8]);
    }

    [Fact]
    public void AWrongPasswordShowsTheErrorPopup()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.LogIn("player@mail.test", "wrong1").Then("show"));
        Assert.Contains("lb_MsgText \"The e-mail address or password is wrong.\"", o[^1]);
        Assert.DoesNotContain("ServerSelectPopup", o[^1]);
    }

    [Fact]
    public void LoggingInListsTheServersAndTheNextStartLogsInWithTheSavedEmail()
    {
        using var game = new PlayerRun();
        var first = game.Run(Start.LogIn("player@mail.test", "secret1").Then("show ServerSelectPopup(Clone)"));
        Assert.Contains("lb_UserName \"Marcus\"", first[^1]);
        var second = game.Run(Start.Boot, "show", "click StartBtn", "wait 1", "show ServerSelectPopup(Clone)");
        Assert.Contains("StartPanel(Clone)", second[1]);
        Assert.Contains("lb_chName \"Local 1\"", second[4]);
    }

    [Fact]
    public void GooglePlayGamesAndFacebookAnswerNotSignedIn()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.Boot, Start.CloseLanguages, "click GoogleLogin", "click Okbtn", "wait 1", "show",
            "click FacebookLogin", "click Okbtn", "wait 2.5", "show VMMsgPopup");
        Assert.DoesNotContain("VMMsgPopup", o[5]);
        Assert.DoesNotContain("VMLoading", o[5]);
        Assert.Contains("lb_MsgText \"Error Response:\\nnot signed in\"", o[9]);
    }
}

public class AccountJobs
{
    [Fact]
    public void SignUpOpensTheCreateIdScreenWhoseScriptIsMissing()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.Boot, Start.CloseLanguages, Start.EmailLogIn, "click JoinBtn", "show CreateID(Clone)");
        Assert.StartsWith("CreateID(Clone)\n", o[4].Substring(o[4].IndexOf('\n') + 1));
    }

    [Fact]
    public void ChangingThePasswordLogsOutAndTheNewPasswordLogsIn()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.Boot, Start.CloseLanguages, Start.EmailLogIn, "click PWSearchBtn", "type Email player@mail.test",
            "type Pwd secret2", "type CheckPwd secret2", "click btnCreate", "wait 1", "show VMMsgPopup", "click Okbtn", "click BackBtn",
            Start.EmailLogIn, "type UserID player@mail.test", "type UserPW secret2", "click Connection", "wait 1", "show ServerSelectPopup(Clone)");
        Assert.Contains("lb_MsgText \"Your password has been changed. Please log in again.\"", o[9]);
        Assert.Contains("lb_UserName \"Marcus\"", o[^1]);
    }

    [Fact]
    public void LoggingOutGoesBackToTheLogIn()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.LogIn("player@mail.test", "secret1").Then("show", "click LogoutBtn", "show"));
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
        var o = game.Run(Start.LogIn("player@mail.test", "secret1").Then("show HelpPopup", "click CloseBtn", "show HelpPopup",
            "click ServerList", "show ServerListPopup"));
        Assert.Contains("Notice \"", o[^5]);
        Assert.NotEqual(o[^5].Substring(o[^5].IndexOf("Notice")), o[^3].Substring(o[^3].IndexOf("Notice")));
        Assert.Contains("PopServerBtn1 (button)", o[^1]);
    }

    [Fact]
    public void PickingANewServerAsksTheServerThenOpensTheNicknameScreenWhoseScriptIsMissing()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.LogIn("new@mail.test", "secret1").Then("click ServerBtn1", "show VMMsgPopup", "click Okbtn", "wait 1",
            "show CreateName(Clone)"));
        Assert.Contains("lb_MsgText \"Enter Local 1?\"", o[^4]);
        Assert.StartsWith("CreateName(Clone)\n", o[^1].Substring(o[^1].IndexOf('\n') + 1));
    }

    [Fact]
    public void EnteringAServerWithACharacterLogsInToTheGameZone()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.LogIn("player@mail.test", "secret1").Then("click LastServerBtn1", "click Okbtn", "wait 2", "show"));
        Assert.Contains("clicked Panel/ServerSelectPopup(Clone)/LastServerListGrid/LastServerBtn1", o[^4]);
        Assert.DoesNotContain("VMMsgPopup", o[^1]);
        Assert.DoesNotContain("error:", string.Concat(o));
    }

    [Fact]
    public void AServerMarkedMergedOffersTheTransferOfItsCharacter()
    {
        using var game = new PlayerRun();
        var o = game.Run(Start.LogIn("player@mail.test", "secret1").Then("show ServerChange", "click CharBtn/ServerBtn1", "show CheckPopup",
            "click ServerChangeBtn", "click Okbtn", "wait 2", "show"));
        Assert.Contains("lb_NickName \"", o[^7]);
        Assert.Contains("agreecheckbox checked", o[^5]);
        Assert.DoesNotContain("VMMsgPopup", o[^1]);
        Assert.DoesNotContain("error:", string.Concat(o));
    }
}
