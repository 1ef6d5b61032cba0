using Xunit;

// Strengthening equipment (notes/jobs.md 2.M, large popup 8, VStrengthenTab): a new character enters the city and opens the
// strengthen tab from the waiting-time panel's shortcut (VbtnUIWaiting, VWaitBuildBtn5).
public class StrengthenJobs
{
    static readonly string[] OpenFromWaitingPanel = { "click VbtnUIWaiting", "wait 1", "click VWaitBuildBtn5", "wait 1" };

    [Fact]
    public void TheWaitingPanelShortcutOpensTheStrengthenTab()
    {
        using var game = new PlayerRun();
        var o = game.Run(City.SignUpAndEnter("forge@mail.test", "Vulcanus").Then(OpenFromWaitingPanel).Then("show StrengthenTap(Clone)"));
        var all = string.Join("\n", o);
        Assert.DoesNotContain("error:", all);
        Assert.Contains("ItemInforBtn checked (button)\n      Background sprite\n      UI_EQUIPSTRENGTH_TAB_INFO \"Info\"", o[^1]);
        Assert.Contains("UI_EQUIPSTRENGTH_TAB_ABILITY \"Abilities\"", o[^1]);
        Assert.Contains("ItemUpgradeBtn (button)\n    Background sprite\n    UI_EQUIPSTRENGTH_BTN_UPGRADE \"Strengthen\"", o[^1]);
        Assert.Contains("UI_EQUIPSTRENGTH_BTN_BOAST \"Brag\"", o[^1]);
    }
}
