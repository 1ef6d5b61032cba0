using Xunit;

// The event package (notes/jobs.md 2.S and 3): a new character is offered the starter package (PLAYER_INFO PEVENT) when the season
// notice closes. The billing stand-in answers unpaid, so buying it ends on the store's refusal, and nothing is granted.
public class EventPackageJobs
{
    [Fact]
    public void TheStarterPackageOfferedAfterTheSeasonNoticeIsNotBoughtAndClosingItGrantsNothing()
    {
        using var game = new PlayerRun(beginners: true);
        var o = game.Run(Start.SignUp("pack@mail.test").Then(Start.NewCharacter("ServerBtn1", "Pack")).Then("wait 3",
            "click SeasonPopup/CloseBtn", "wait 1", "show EverydayPurchasePopup(Clone)", "click PurchaseBtn", "wait 2",
            "show lb_MsgText", "click VMMsgPopup/Button/Okbtn", "click EverydayPurchasePopup(Clone)/CloseBtn", "wait 1",
            "show EverydayPurchasePopup(Clone)", "show lb_UIPoint"));
        Assert.Contains("PackageItem \"Starter package: 300 gold + Treasure Box\"\n  PackagePrice \"$1.99\"", o[^9]);
        Assert.Contains("lb_MsgText \"The purchase was not made.(billing not supported: package_starter not bought)\"", o[^6]);
        Assert.StartsWith("> show EverydayPurchasePopup(Clone)\nno active object", o[^2]);
        Assert.Contains("lb_UIPoint \"100\"", o[^1]);   // the seed's gold
    }
}
