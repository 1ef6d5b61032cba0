using System.Linq;
using Xunit;

// The tutorial's jobs (notes/jobs.md 2.U) and the event and system jobs of 2.S/2.V, from the start in the Player.
public class TutorialJobs
{
    // A level-1 player who turned the tutorial down and then raised the city hall to level 2 finds, on the next start, the
    // tutorial's blinking hints on the battle and coin buttons (VMController.Start: the tutorial stage moves to 100000). Raising the
    // City Hall on opens its steps (NetReciveBuilding): at level 3 the province and its areas, at 10 two texts, at 11 the research.
    [Fact]
    public void TheNextStartAtLevelTwoBlinksOnTheBattleAndCoinButtons()
    {
        using var game = new PlayerRun(beginners: true);
        game.Run(City.SignUpAndEnter("blink@mail.test", "Blink").Then("click CancelBtn", "click VBuild0", "click btn4", "wait 1"));
        string[] upgrade = { "click VBuild0", "click btn4", "wait 0.5", "pause 600", "wait 2" }, rise = [.. upgrade[..4], "wait 0.5"], tap = { "click tutoBoxCollider", "wait 2" };
        var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "show lb_UILevel", "show VBtBattle", "show VCoin")
            .Then(upgrade).Then("show TutorialLabel").Then(tap).Then(tap).Then("click VBtnLocal", "wait 2").Then(tap).Then(tap)
            .Then("click BackAreaBtn", "wait 2").Then(tap).Then("click Sprite (areatitledeco)", "click ConfirmBtn", "wait 2").Then(tap)
            .Then("click VBtnLocal", "wait 1").Then(Enumerable.Repeat(rise, 7).SelectMany(c => c).ToArray()).Then("wait 1", "show TutorialPopup")
            .Then(tap).Then(tap).Then("click VBuild0", "click btn1", "wait 1", "click TaxReceiveBtn", "wait 1", "click LargePopupButtons/CloseBtn")
            .Then(upgrade).Then("show TutorialLabel").Then(tap).Then("click VBuild6", "wait 2").Then(tap).Then("click btn2", "wait 2").Then(tap)
            .Then(tap).Then("click lb_skillType3", "wait 2").Then(tap).Then("click lb_skillType2", "click lb_skillType2", "wait 2").Then(tap)
            .Then("click LargePopupButtons/CloseBtn", "show"));
        Assert.Contains("lb_UILevel \"2\"", o[6]);
        Assert.Contains("tutoani04(Clone)\n    2 sprite\n    4 sprite\n", o[7]);   // parts 1, 3, 5, 6 and the pointer hidden
        Assert.Contains("tutoani04(Clone)\n    1 sprite", o[8]);
        Assert.Contains("TutorialLabel \"Your city hall is level 3: the provinces open to you.\"", o[14]);
        Assert.Contains("TutoTitle \"Upgrade tips\"\n    TutorialLabel \"Your city hall is level 10.\"", o[72]);
        Assert.Contains("TutorialLabel \"City hall level 11: the laboratory's research awaits.\"", o[88]);
        Assert.DoesNotContain("TutorialPopup", o[^1]);
        Assert.DoesNotContain("tutoBoxCollider", o[^1]);
        Assert.DoesNotContain("error:", string.Concat(o));
    }

    // The tutorial started from its offer: its text types itself out (a tap or the back key shows it all at once), then each text
    // step goes on with a tap anywhere (the catcher tutoBoxCollider) or the back key; a step with a target points at it (etuto's
    // ani: the effect put under the target) and goes on when the target is tapped: the colony button (open to a level-1 player
    // during the tutorial), then the colony's city button; the last step's tap closes the tutorial.
    [Fact]
    public void TheTutorialsStepsGoOnByTapOrBackKeyAndPointAtTheirTargets()
    {
        using var game = new PlayerRun(beginners: true);
        var enter = City.SignUpAndEnter("tuto@mail.test", "Tuto");
        var o = game.Run(enter.Then("click Okbtn", "wait 0.5", "back", "show TutorialLabel", "back",
            "wait 3", "show TutorialLabel", "click tutoBoxCollider", "wait 4", "click tutoBoxCollider", "wait 3", "show TutorialLabel",
            "show VBtnColony", "click VBtnColony", "wait 3", "show Colony(Clone)", "back", "back", "back", "back", "back", "back", "back",
            "wait 3", "show VBtnCity", "click VBtnCity", "wait 3", "click tutoBoxCollider", "show TutorialPopup"));
        Assert.Contains("TutorialLabel \"Welcome to Rome, governor! Your city is small now: let us make it great.\"", o[enter.Length + 3]);
        Assert.Contains("TutorialLabel \"The city hall is the heart of your city", o[enter.Length + 6]);
        Assert.Contains("TutorialLabel \"Tap the colony button to have a look.\"", o[enter.Length + 11]);
        Assert.Contains("VBtnColony (button)\n  tutoani04(Clone)\n    1 sprite", o[enter.Length + 12]);
        Assert.StartsWith("> show Colony(Clone)\nColony(Clone)", o[enter.Length + 15]);
        Assert.Contains("VBtnCity (button)\n  tutoani04(Clone)", o[^5]);
        Assert.StartsWith("> show TutorialPopup\nno active object", o[^1]);
    }
}

// The Facebook invitation (notes/jobs.md 2.S): the Facebook stand-in has nobody signed in, so connecting ends on its error.
public class FacebookJobs
{
    [Fact]
    public void ConnectingFromTheMenuEndsNotSignedInAndNotTodayClosesTheInvitation()
    {
        using var game = new PlayerRun();
        var o = game.Run(City.SignUpAndEnter("fb@mail.test", "Fabius").Then("click VBtnFacebook", "show Facebook_label1", "click FacebookBtn",
            "wait 3", "show VMMsgPopup", "click Okbtn", "click DayCheckBtn", "wait 1", "show FacebookPopup(Clone)"));
        Assert.Contains("Facebook_label1 \"Connect with Facebook\"", o[^8]);
        Assert.Contains("lb_MsgText \"Error Response:\\nnot signed in\"", o[^5]);
        Assert.StartsWith("> show FacebookPopup(Clone)\nno active object", o[^1]);
    }

    // --signed-in: connecting links the device's account (its reward: 100 gold), the invitation goes to the account's three friends,
    // and the link is reset (once).
    [Fact]
    public void ASignedInAccountConnectsInvitesItsFriendsAndUnlinks()
    {
        using var game = new PlayerRun();
        var o = game.Run(new[] { "--signed-in", "fay" }, City.SignUpAndEnter("fay@mail.test", "Fabia").Then("click VBtnFacebook", "click FacebookBtn",
            "wait 3", "show FacebookPopup2(Clone)", "show lb_UIPoint", "click FaceFriendsBtn", "wait 1", "show UI_FACEBOOK_MESSAGE2",
            "click ResetSync", "click Okbtn", "wait 1", "show FacebookPopup(Clone)"));
        Assert.Contains("UI_FACEBOOK_MESSAGE2 \"Friends invited: 0 (today: 0)\"", o[^9]);
        Assert.Contains("lb_UIPoint \"200\"", o[^8]);
        Assert.Contains("UI_FACEBOOK_MESSAGE2 \"Friends invited: 3 (today: 3)\"", o[^5]);
        Assert.Contains("Facebook_label10 \"Connect\"", o[^1]);
    }
}
