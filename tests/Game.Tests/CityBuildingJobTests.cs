/*
 * Drives the city screen with scripted player commands and checks the text that the show commands
 * print. Each test makes a fresh PlayerRun and feeds it the sign-up sequence followed by its own
 * commands. It then reads the outputs from the end of the result, so o[^1] is the last command's
 * output and o[^2] the one before. Clicks and waits change the game state that later show commands
 * report, so the order of commands is part of each test.
 */
using Xunit;

// The city's building jobs (notes/jobs.md 2.B), each from the start with the commands a person types: a new character enters the
// city (seed: City Hall level 5, Harbor 0, 5,000 coins, 100 gold, 5 construction speed-ups, 2 build slots, one build under way
// for 10 minutes). Amounts are the data's: ebuildingdevelopcoin / ebuildingdeveloptime (City Hall 5: 500 coins, 5 minutes; the
// Harbor's first level 8,000 coins), worldconfig (1 gold a minute, 3 free talks), espendtable (a slot 100 gold, a new visitor
// 2 gold), evip (3 build slots at VIP 0), ebarvisit (merchant: 500 coins, farmer, veteran).
public class CityBuildingJobs
{
    /// <summary>
    /// Puts the caller's commands after sign-up and city entry, giving one array that PlayerRun.Run
    /// plays in order.
    /// </summary>
    static string[] Enter(string email, params string[] more) => City.SignUpAndEnter(email, "Brutus").Then(more);

    [Fact]
    public void EnteringTheCityShowsItsBuildingsAndTheResourceBar()
    {
        // The run is disposed when the test ends, and each test builds its own.
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "show VMCity(Clone)", "show UICommon", "click lb_UIArmy", "show VMAlarmPopup",
            "drag VCityBG 100 50", "drag VBuild0 -1000 0", "pinch VCityBG 0.5", "drag VCityBG 100 0", "pinch VCityBG 2"));
        // Counting back over the nine added commands, o[^9] is "show VMCity(Clone)" and o[^8] is
        // "show UICommon". The click on lb_UIArmy gives o[^7], which is not checked.
        Assert.Contains("VBuild0 (button)\n    lb_Level \"5\"", o[^9]);
        Assert.Contains("VBuild1-1 (button)\n    lb_Level \"3\"", o[^9]);
        Assert.Contains("lb_UInickname \"Brutus\"\n  lb_UILevel \"5\"\n  lb_UIArmy \"300\" (button)\n  lb_UICoin \"5,000\" (button)\n  lb_UIFood \"3,000\" (button)\n  lb_UIPoint \"100\" (button)", o[^8]);
        // Clicking the army figure on the resource bar raises an alarm popup that names the
        // soldiers.
        Assert.Contains("lb_AlarmMsg \"Soldiers\"", o[^6]);
        // Dragged within the background's edges (1440 x 960 on a 960 x 640 screen), zoomed out to fit, then in again.
        Assert.Contains("it is now at (0.3, 0.15), scale 1", o[^5]);
        // The second drag starts on a building but still moves the background: x goes from 0.3 to
        // -0.5 and y stays at 0.15.
        Assert.Contains("it is now at (-0.5, 0.15), scale 1", o[^4]);
        // Zooming out by 0.5 stops at 0.667, which is 960 / 1440, the scale at which the
        // background's width fits the screen. It also recentres to (0, 0).
        Assert.Contains("it is now at (0, 0), scale 0.667", o[^3]);
        // At the fitted scale, a 100-pixel drag leaves the position at (0, 0).
        Assert.Contains("it is now at (0, 0), scale 0.667", o[^2]);
        // Pinching by 2 from 0.667 would give 1.333, but the scale reads 1.
        Assert.Contains("it is now at (0, 0), scale 1", o[^1]);
        // No command in the whole run may print an error line.
        Assert.DoesNotContain("error:", string.Concat(o));
    }

    [Fact]
    public void TappingABuildingShowsItsInfoPopup()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VBuild0", "show pfVBuildingPopup(Clone)"));
        Assert.Contains("lb_InputBuildingName \"City Hall\"\n  lb_InputBuildingLv \"5\"\n  lb_InputBuildingDesc \"The seat of your government.\"", o[^1]);
        // The City Hall's level-5 row gives the cost and time: 500 coins and 5 minutes, shown as
        // 05:00.
        Assert.Contains("lb_InputBuildingCost \"500coins\"\n  lb_BuildingTime \"Time\"\n  lb_ImputBuildingTime \"05:00\"", o[^1]);
        Assert.Contains("lb_btn1 \"Tax\"", o[^1]);
        Assert.Contains("lb_btn4 \"Upgrade\"", o[^1]);
    }

    // Each upgrade takes a free build slot in turn (the seed's build keeps the first); with both slots busy the game offers to
    // finish the first build instead.
    [Fact]
    public void UpgradingSpendsTheCoinsRaisesTheLevelAndAddsTheTimeToTheBuildQueue()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VBuild0", "click btn4", "wait 1", "show VMSmallPopup", "show VBuild0", "show UICommon",
            "show lb_timergroup", "click VBuild1-1", "click btn4", "wait 1", "click VBuild0", "click btn4", "show VMMsgPopup"));
        // One second after the upgrade the small popup has closed, so showing it reports that
        // there is no active object.
        Assert.Contains("no active object VMSmallPopup", o[^10]);
        Assert.Contains("lb_Level \"6\"", o[^9]);
        Assert.Contains("lb_UILevel \"6\"", o[^8]);
        // 5,000 - 500 = 4,500 coins.
        Assert.Contains("lb_UICoin \"4,500\"", o[^8]);
        // After one second the seed's 10-minute build reads 09:5x in row 1 and the new 5-minute
        // upgrade reads 04:5x in row 2. Only the prefix is matched because the seconds drift.
        Assert.Contains("lb_UIWaitingTimeMsg1 \"Building\"\n  lb_UIWaitingTime1 \"09:5", o[^7]);
        Assert.Contains("lb_UIWaitingTimeMsg2 \"Building\"\n  lb_UIWaitingTime2 \"04:5", o[^7]);
        // Only the start of the message is matched, up to the 5 speed-ups held.
        Assert.Contains("lb_MsgText \"Finish the construction now with 5 Construction Speed-up and ", o[^1]);
    }

    [Fact]
    public void AnUpgradeCostingMoreCoinsThanHeldIsRefusedByTheGame()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VBuild12", "show lb_InputBuildingCost", "click btn4", "wait 1", "show VMMsgPopup",
            "show lb_UICoin"));
        // VBuild12's first level costs 8,000 coins, more than the 5,000 held.
        Assert.Contains("lb_InputBuildingCost \"8000coins\"", o[^5]);
        Assert.Contains("lb_MsgText \"Not enough coins.\"", o[^2]);
        // The refused upgrade leaves the coin count unchanged.
        Assert.Contains("lb_UICoin \"5,000\"", o[^1]);
    }

    [Fact]
    public void SpeedingUpTheBuildUsesTheSpeedUpsThenGold()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VbtnUIWaiting", "wait 1", "click VWaitBuildBtn6", "show VMMsgPopup", "click Okbtn",
            "wait 1", "show VWaitBuildBtn6", "show lb_timergroup", "show lb_UIPoint"));
        // With 5 speed-ups and 100 gold held, finishing the 10-minute build is quoted as all 5
        // speed-ups plus 5 gold.
        Assert.Contains("lb_MsgText \"Finish the construction now with 5 Construction Speed-up and 5 gold? (You have 5 Construction Speed-up. Gold: 100)\"", o[^6]);
        // Once the build is finished, its row shows no time and no arrow.
        Assert.Contains("lb_Time \"\"", o[^3]);
        Assert.DoesNotContain("spArrow", o[^3]);
        Assert.Contains("lb_UIWaitingTimeMsg1 \"\"", o[^2]);
        // 100 - 5 = 95 gold.
        Assert.Contains("lb_UIPoint \"95\"", o[^1]);
    }

    [Fact]
    public void BuyingABuildSlotAddsARowUntilTheVipLimit()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VbtnUIWaiting", "wait 1", "click VBtnUIBuild", "show VMMsgPopup", "click Okbtn", "wait 1",
            "show WSGrid", "show lb_UIPoint", "click VBtnUIBuild", "show VMMsgPopup", "click Okbtn", "click VBuild0", "click btn4", "wait 1",
            "click VBuild1-1", "click btn4", "wait 1", "show WSGrid"));
        // Counting back over eighteen added commands, o[^15] is the first purchase's message and
        // o[^12] the grid after it.
        Assert.Contains("lb_MsgText \"Add a build slot for 100 gold? (Gold: 100)\"", o[^15]);
        // The bought slot appears as a third row, VWaitBuildBtn8, free to build.
        Assert.Contains("VWaitBuildBtn8 (button)\n    lb_Msg \"Can build\"", o[^12]);
        // 100 - 100 = 0 gold.
        Assert.Contains("lb_UIPoint \"0\"", o[^11]);
        // With 3 slots, the VIP 0 limit, the second purchase is refused.
        Assert.Contains("lb_MsgText \"No more slots can be added.\"", o[^9]);
        Assert.Contains("VWaitBuildBtn8 (button)\n    lb_Msg \"Building\"", o[^1]);   // the second upgrade takes the bought slot
    }

    [Fact]
    public void TheWaitingPanelListsTheQueuesAndItsTaxRowOpensTheTaxTab()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VbtnUIWaiting", "wait 1", "show UIWaitingTime", "click VWaitBuildBtn1", "wait 1",
            "show VMLargePopup"));
        // Only the clock's season word is matched, since the rest of the text changes with time.
        Assert.Contains("lb_UI_TIME_CLOCK \"Spring ", o[^4]);
        Assert.Contains("VWaitBuildBtn6 (button)\n      lb_Msg \"Building\"\n      lb_Time \"09:5", o[^4]);
        // With the seed's 2 slots, row 6 holds the running build and row 7 is free.
        Assert.Contains("VWaitBuildBtn7 (button)\n      lb_Msg \"Can build\"", o[^4]);
        // No row 8 exists until a slot is bought.
        Assert.DoesNotContain("VWaitBuildBtn8", o[^4]);
        // Tapping row 1 opens the large popup on its tax tab.
        Assert.Contains("Label \"Tax\"", o[^1]);
        Assert.Contains("TaxTap(Clone)", o[^1]);
    }

    [Fact]
    public void AtTheTavernATalkBringsTheVisitorsGiftAndANewVisitorCostsGold()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("city@mail.test", "click VBuild1-1", "click btn2", "wait 1", "show PupTap(Clone)", "click CommunicationBtn", "wait 1",
            "show VMAlarmPopup", "show PupTap(Clone)", "click RefreshBtn", "show VMMsgPopup", "click Okbtn", "wait 1", "show PupTap(Clone)",
            "show lb_UIPoint", "show lb_UICoin"));
        // The first visitor is the merchant, with 3 free talks left and a refresh price of 2 gold.
        Assert.Contains("HeroFace sprite barvisit_1\n  UI_INDEMNIFICATION_DESP \"A travelling merchant\"\n  UI_FREECOMMUNICATIONCOUNT \"Free talks left today: 3\"\n  UI_REFRESHGOLD \"New visitor: 2 gold\"", o[^12]);
        // A talk pays the merchant's 500 coins.
        Assert.Contains("lb_AlarmMsg \"Coins +500\"", o[^9]);
        // After the talk the next visitor, the farmer, is shown, and the free talks drop from 3 to
        // 2.
        Assert.Contains("UI_INDEMNIFICATION_DESP \"A farmer from the hills\"\n  UI_FREECOMMUNICATIONCOUNT \"Free talks left today: 2\"", o[^8]);
        Assert.Contains("lb_MsgText \"Call a new visitor for 2 gold?\"", o[^6]);
        // The paid refresh brings the veteran.
        Assert.Contains("UI_INDEMNIFICATION_DESP \"An old veteran\"", o[^3]);
        // 100 - 2 = 98 gold for the new visitor.
        Assert.Contains("lb_UIPoint \"98\"", o[^2]);
        // 5,000 + 500 = 5,500 coins from the merchant's talk.
        Assert.Contains("lb_UICoin \"5,500\"", o[^1]);
    }
}
