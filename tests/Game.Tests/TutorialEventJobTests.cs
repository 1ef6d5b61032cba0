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
    // during the tutorial), then the colony's city button. Step 10 takes the player back to the city, where the level-1 chain goes on
    // (T: a text step, read out and tapped on; a name: its target tapped): the quests, the city hall's upgrade, the waiting list, the
    // quest's reward, the skip question (Start), the storage's boxes (the welcome box 2001 and box 2066), the forge (step 39); at 40
    // the forge's store, the storage and equipment (500-514: a Bronze Sword bought and worn by the beginner's hero), then the
    // training ground (400-416: training, an experience book refused past the player's level, growth's re-roll kept); the battle
    // button's tap ends it.
    [Fact]
    public void TheTutorialsStepsGoOnByTapOrBackKeyAndPointAtTheirTargets()
    {
        using var game = new PlayerRun(beginners: true);
        var enter = City.SignUpAndEnter("tuto@mail.test", "Tuto");
        var colony = enter.Then("click Okbtn", "wait 1.5", "back", "show TutorialLabel", "back",
            "wait 3", "show TutorialLabel", "click tutoBoxCollider", "wait 4", "click tutoBoxCollider", "wait 3", "show TutorialLabel",
            "show VBtnColony", "click VBtnColony", "wait 3", "show Colony(Clone)", "back", "back", "back", "back", "back", "back", "back",
            "wait 3", "show VBtnCity", "click VBtnCity", "wait 3", "click tutoBoxCollider", "wait 1");
        var walk = new[] { "show TutorialLabel", "T", "T", "show VBtnQuestion", "VBtnQuestion", "T", "T", "CloseBtn", "VBuild0", "T", "btn4",
            "T", "VbtnUIWaiting", "T", "VbtnUIWaiting", "T", "VBtnQuestion", "T", "UI_TASK_BTN", "CloseBtn", "Okbtn", "VBtnBuildup",
            "VLargePopupBtn1", "StorageTabbtn3", "T", "StorageItemUseBtn", "show lb_AlarmMsg", "T", "StorageItemUseBtn", "T", "CongratulationPopup/CloseBtn",
            "CloseBtn", "VBuild7", "show TutorialLabel", "T", "btn1", "T", "StorageItemDownBtn", "T", "VLargePopupBtn1", "T",
            "VLargePopupBtn4", "T", "show EquipItemGrid", "EquipmentItemBtn1", "T", "EquipBtn", "T", "CloseBtn", "VBuild2-1", "T", "btn1",
            "T", "TrainingStartButton", "T", "T", "TrainingExpADDBtn1", "Okbtn", "T", "T", "VLargePopupBtn4", "T", "T", "GowupChangeBtn",
            "GowupREPLACEBtn", "show TutorialLabel", "T", "CloseBtn", "show VBtBattle", "VBtBattle", "show TutorialPopup", "show tutoBoxCollider" }
            .SelectMany(c => c == "T" ? new[] { "back", "back" } : c.StartsWith("show") ? new[] { c } : new[] { "click " + c, "wait 2" });
        var o = game.Run(colony.Then(walk.ToArray()));
        Assert.Contains("TutorialLabel \"Welcome to Rome, governor! Your city is small now: let us make it great.\"", o[enter.Length + 3]);
        Assert.Contains("TutorialLabel \"The city hall is the heart of your city", o[enter.Length + 6]);
        Assert.Contains("TutorialLabel \"Tap the colony button to have a look.\"", o[enter.Length + 11]);
        Assert.Contains("VBtnColony (button)\n  tutoani04(Clone)\n    1 sprite", o[enter.Length + 12]);
        Assert.StartsWith("> show Colony(Clone)\nColony(Clone)", o[enter.Length + 15]);
        Assert.Contains("VBtnCity (button)\n  tutoani04(Clone)", o[colony.Length - 5]);
        Assert.Contains("TutorialLabel \"A great city needs a strong city hall.", o[colony.Length]);
        Assert.Contains("VBtnQuestion (button)\n  lb_qcnt \"3\"\n  tutoani04(Clone)", o[colony.Length + 5]);
        Assert.Contains("lb_AlarmMsg \"Coins : +500", o[colony.Length + 50]);   // the welcome box
        Assert.Contains("TutorialLabel \"The forge sells arms for your heroes. Open its store.\"", o[colony.Length + 63]);
        Assert.Contains("EquipmentItemBtn1 checked (button)\n    Background sprite\n    SpEquip sprite equip_sword\n    lb_itemName \"Bronze Sword +1\"\n    lb_EquipmentHeroName \"\"\n    tutoani04(Clone)", o[colony.Length + 82]);
        Assert.Contains("TutorialLabel \"The new stats are your hero's now.", o[^10]);
        Assert.Contains("VBtBattle (button)\n  spBattleIcon sprite img_bottenniv_03\n  UI_SCENE_2 \"Battle\"\n  tutoani04(Clone)", o[^5]);
        Assert.StartsWith("> show TutorialPopup\nno active object", o[^2]);
        Assert.StartsWith("> show tutoBoxCollider\nno active object", o[^1]);
        Assert.DoesNotContain("error:", string.Concat(o));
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
