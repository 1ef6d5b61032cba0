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

    // A part (epartsitem 1, level 1) is picked and strengthened: Item.UPGRADE -> ITEM_UPGRADE, level 2 for the 100 coins the tab shows
    // (ereinforcement level 2 PNValue 100 x epartstype 1 EGradeID1 1); the seed's 5000 coins become 4900.
    [Fact]
    public void StrengtheningAPartRaisesItsLevelAndSpendsTheCoins()
    {
        using var game = new PlayerRun();
        var o = game.Run(City.SignUpAndEnter("anvil@mail.test", "Hephaestus").Then(OpenFromWaitingPanel)
            .Then("click ItemBtn1", "wait 1", "show StrengthenTap(Clone)", "click ItemUpgradeBtn", "wait 1", "show VMAlarmPopup", "show StrengthenTap(Clone)",
                "show lb_UICoin", "click ItemUpgradeBtn", "show lb_MsgText"));
        Assert.DoesNotContain("error:", string.Join("\n", o));
        Assert.Contains("ITEM_LEVEL_LABLE \"Strength+1 -> +2\"", o[^8]);
        Assert.Contains("UpGradeCoin \"Cost: 100 coins\"", o[^8]);
        Assert.Contains("lb_AlarmMsg \"The strengthening succeeded!\"", o[^5]);
        Assert.Contains("ITEM_LEVEL_LABLE \"Strength+2 -> +3\"", o[^4]);
        Assert.Contains("UI_EQUIPSTRENGTH_MONEY \"Coins: 4900\"", o[^4]);
        Assert.Contains("UpGradeCoin \"Cost: 200 coins\"", o[^4]);
        Assert.Contains("\"4,900\"", o[^3]);
        Assert.Contains("lb_MsgText \"Upgrade the Forge to strengthen this item further.\"", o[^1]);   // +3 is past the new character's forge
    }
}
