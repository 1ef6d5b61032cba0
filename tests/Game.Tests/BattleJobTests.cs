using Xunit;

// The battle map's jobs (notes/jobs.md L, U, G): a new character (seed: heroes Marcus, Lucius, Gaius, 300 soldiers, 100 gold; the
// formation Wedge empty) puts Lucius (100 soldiers) in its formation, opens the battle map (footer VBtBattle, screen 3: Latium's
// Bandit Camp, 100 bandits, and Rebel Fort) and fights (screen 4, the playback). A fight's side with at least as many soldiers wins;
// each side loses as many as the smaller one had. The camp's hero, Flavius, joins with the first win.
public class BattleJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);
    static readonly string[] PlaceLucius = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn2", "click FormationHeroBtn5", "wait 1", "back" };
    static readonly string[] OpenBanditCamp = { "click VBtBattle", "wait 1", "click NPCUnitType1(Clone)", "wait 1" };
    static readonly string[] FightBandits = [.. PlaceLucius, .. OpenBanditCamp, "click Battle_ATTACK_BTN", "wait 1"];
    static readonly string[] SkipAndLeave = { "click BattleSkipBtn", "click BattleOutBtn", "wait 1" };

    [Fact]
    public void TheBattleMapShowsItsArmiesAndAnArmysAttacksLeft()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Varro").Then(OpenBanditCamp).Then("show VMBattleMap(Clone)", "show pfBattleSmallPopup(Clone)"));
        Assert.Contains("NPCUnitType1(Clone) (button)\n    lb_Name \"Bandit Camp\"", o[^2]);
        Assert.Contains("NPCUnitType2(Clone) (button)\n    lb_Name \"Rebel Fort\"", o[^2]);
        Assert.Contains("lb_UI_MSGBOX_NPC_LEVEL \"Level 1\"", o[^1]);
        Assert.Contains("lb_UI_MSGBOX_NPC_NUMLIMIT \"Attacks left today: 5\"", o[^1]);
        Assert.Contains("lb_ITEM_ID_0001_NAME \"Construction Speed-up\"", o[^1]);
    }

    [Fact]
    public void AttackingAnArmyPlaysTheFightToItsRewardsAndBackToTheMap()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Sulla").Then(FightBandits).Then("show BattlePlayerName2", "wait 8", "show ResultPopUp", "click BattleOutBtn", "wait 1",
            "show TutorialPopup", "click tutoBoxCollider", "show tutoBoxCollider",
            "show VMBattleMap(Clone)", "show lb_UIArmy", "show lb_UIPublicly", "click NPCUnitType1(Clone)", "wait 1", "show lb_UI_MSGBOX_NPC_NUMLIMIT",
            "back", "click VBtnLocal", "wait 1", "click VBuild2-1", "click btn2", "wait 1", "show GetHeroTap(Clone)/Tap1"));
        Assert.Contains("BattlePlayerName2 \"Bandits\"", o[^21]);
        Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Victory\"", o[^19]);
        Assert.Contains("Lb_MyUnitNumber \"100\"", o[^19]);
        Assert.Contains("lb_BattleGetItemName \"Construction Speed-up x1\"", o[^19]);
        Assert.Contains("TutorialLabel \"Flavius has joined your army!\"", o[^16]);   // the camp's hero (ebattlearmy EHeroID 7, DropHeroRate 1)
        Assert.StartsWith("> show tutoBoxCollider\nno active object", o[^14]);
        Assert.Contains("Flag sprite\n    lb_Name \"Bandit Camp\"", o[^13]);
        Assert.Contains("lb_UIArmy \"200\"", o[^12]);
        Assert.Contains("lb_UIPublicly \"220\"", o[^11]);   // the seed's 200 exploit and the popup's "Merit: 20"
        Assert.Contains("\"Attacks left today: 4\"", o[^8]);
        Assert.Contains("lb_getheroCnt \"Heroes: 4 / 5\"", o[^1]);
        Assert.Contains("T1HeroSelectBtn1 checked (button)\n      lb_HeroName \"Flavius\"", o[^1]);
    }

    [Fact]
    public void AnArmysReplayPlaysBackShowsAUnitAndCanBeSkippedReplayedAndLeft()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Cinna").Then(FightBandits).Then(SkipAndLeave).Then("click NPCUnitType1(Clone)", "wait 1", "click Battle_REPORT_BTN",
            "wait 1", "show RePlayBtn1", "click RePlayBtn1", "wait 1", "click BattleUnit_2(Clone)", "show lb_battleUnitName_My", "click MCloseBtn",
            "click BattleSkipBtn", "show ResultPopUp", "click ReplayBtn",
            "show VMBattlePlay(Clone)", "click BattleSkipBtn", "click BattleOutBtn", "wait 1", "show VMBattleMap(Clone)"));
        Assert.Contains("RePlayUserName \"Cinna\"\n  lb_ITEM_NEED_HERO_LEVEL \"Level 5\"", o[^14]);
        Assert.Contains("lb_battleUnitName_My \"Lucius\"", o[^10]);
        Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Victory\"", o[^7]);
        Assert.DoesNotContain("ResultPopUp", o[^5]);
        Assert.Contains("BattlePlayerName1 \"Cinna\"", o[^5]);
        Assert.Contains("lb_Name \"Bandit Camp\"", o[^1]);
    }

    [Fact]
    public void StormingAnArmyCostsTheSpendTablesGold()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Crassus").Then(PlaceLucius).Then(OpenBanditCamp).Then("click Battle_STORM_BTN", "show VMMsgPopup", "click Okbtn", "wait 1")
            .Then(SkipAndLeave).Then("show lb_UIPoint"));
        Assert.Contains("lb_MsgText \"Attack now for 5 gold? (Gold: 100)\"", o[^7]);
        Assert.Contains("lb_UIPoint \"95\"", o[^1]);
    }

    // Lucius has no soldier left after the fight, and every soldier is with a hero: the battle wait is skipped for gold, then the next
    // attack gets ZERO_SOLDIER. Its OK opens the barracks; the soldiers recruited go to Lucius, and the next attack plays its battle.
    [Fact]
    public void TheBattleWaitIsSkippedForGoldAndAnAttackWithoutSoldiersOpensTheSoldierPopup()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Marius").Then(FightBandits).Then(SkipAndLeave).Then(OpenBanditCamp[2..]).Then("click Battle_ATTACK_BTN",
            "show VMMsgPopup", "click Okbtn", "wait 1", "show lb_UIPoint", "click Battle_ATTACK_BTN", "wait 1", "show VMMsgPopup", "click Okbtn",
            "show SoliderPopup", "slide Slider 1", "click btn1", "wait 1", "show lb_UIArmy").Then(OpenBanditCamp[2..])
            .Then("click Battle_ATTACK_BTN", "wait 1", "click BattleSkipBtn", "show ResultPopUp"));
        Assert.Contains("lb_MsgText \"Skip the battle wait for 1 gold? (Gold: 100)\"", o[^19]);
        Assert.Contains("lb_UIPoint \"99\"", o[^16]);
        Assert.Contains("lb_MsgText \"You have no soldiers. Recruit some now?\"", o[^13]);
        Assert.Contains("SoliderPopup\n  lb_barracksSoldier", o[^11]);
        Assert.Contains("lb_UIArmy \"1,000\"", o[^7]);
        Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Victory\"", o[^1]);
        Assert.Contains("Lb_MyUnitNumber \"100\"", o[^1]);
    }

    // Marcus (slot 4) takes the bandits' blow; Lucius then clears the Brigands' Hideout (ebattlearmy 6), the story army after the Bandit
    // Camp, whose first clear opens the story step 1000 (VSingleBattle).
    [Fact]
    public void ClearingTheLandsArmyOpensTheNextLand()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Pompey").Then(PlaceLucius[..^1]).Then("click HeroSelectBtn1", "click FormationHeroBtn4", "wait 1", "back")
            .Then(OpenBanditCamp).Then("click Battle_ATTACK_BTN", "wait 1").Then(SkipAndLeave).Then("click NPCUnitType2(Clone)#2", "wait 1",
            "show lb_MAP_NPC_ID_0001_NAME", "click Battle_ATTACK_BTN", "click Okbtn", "wait 1", "click Battle_ATTACK_BTN", "wait 1").Then(SkipAndLeave)
            .Then("wait 1", "show TutorialLabel", "click tutoBoxCollider", "show TutorialPopup", "click VBtBattle", "wait 1", "show MapMovePopup(Clone)",
            "click MapMoveBtn2", "wait 1", "show VMBattleMap(Clone)"));
        Assert.Contains("\"Brigands' Hideout\"", o[^19]);
        Assert.Contains("TutorialLabel \"Army defeated. Keep going to meet stronger enemies.\"", o[^9]);
        Assert.StartsWith("> show TutorialPopup\nno active object", o[^7]);
        Assert.Contains("lb_CurrentMapName \"Latium\"", o[^4]);
        Assert.Contains("MapMoveBtn2 unchecked (button)\n      HeroImage sprite map_2\n      MAP_NAME \"Campania\"", o[^4]);
        Assert.Contains("lb_Name \"Pirate Cove\"", o[^1]);
    }

    // The tutorial's first hero, Marcus, put in the formation, fights the battle map's armies in turn: the Bandit Camp (Flavius
    // joins), then, once recruiting has given him soldiers again, the story armies 6, 10 and 11 (Latium's places 3-5, steps 1000, 1002,
    // 1004) and Mutineers' Tower (ebattlearmy 20), whose first clear opens the story steps 1501-1510: texts, the world map button, a text
    // there, Carthage (CITY_0002, drawn for a player with no country), its Migrate button and the migration's OK; the player moves there
    // and stays without a country.
    [Fact]
    public void ABeginnersFirstBattleMapGivesTheTutorialsFirstHero()
    {
        using var game = new PlayerRun(beginners: true);
        string[] tap = { "click tutoBoxCollider", "wait 2" };
        string[] fightNext = { "click NPCUnitType2(Clone)#2", "wait 1", "show lb_MAP_NPC_ID_0001_NAME", "click Battle_ATTACK_BTN", "click Okbtn", "wait 1",
            "click Battle_ATTACK_BTN", "wait 1", "click BattleSkipBtn", "click BattleOutBtn", "wait 2", "show TutorialLabel" };
        var o = game.Run(Enter("Nova").Then("click CancelBtn", "click VBtBattle", "wait 1", "click VBtnLocal", "wait 1", "click VBuild6", "click btn1",
            "wait 1", "show FormationTab(Clone)/Tap1", "click HeroSelectBtn1", "click FormationHeroBtn5", "wait 1", "back", "wait 1")
            .Then(OpenBanditCamp).Then("click Battle_ATTACK_BTN", "wait 1").Then(SkipAndLeave).Then("wait 1", "click tutoBoxCollider", "click NPCUnitType2(Clone)#2", "wait 1",
            "click Battle_ATTACK_BTN", "click Okbtn", "wait 1", "click Battle_ATTACK_BTN", "wait 1", "show lb_MsgText", "click Okbtn",
            "slide Slider 1", "click btn1", "wait 1", "click NPCUnitType2(Clone)#2", "wait 1", "click Battle_ATTACK_BTN", "wait 1", "click BattleSkipBtn", "click BattleOutBtn", "wait 2",
            "show TutorialLabel").Then(tap).Then(fightNext).Then(tap).Then(fightNext).Then(tap).Then(fightNext)
            .Then(tap).Then(tap).Then(tap).Then(tap).Then(tap).Then("show VBtnWorld", "click VBtnWorld", "wait 2",
            "show TutorialLabel").Then(tap).Then("show TutorialLabel", "show CITY_0002", "click CITY_0002", "wait 1", "show btn3", "click btn3", "wait 1",
            "show VMMsgPopup", "click Okbtn", "wait 1", "show"));
        Assert.Contains("HeroSelectBtn1 (button)\n    lb_HeroName \"Marcus\"", o[27]);
        Assert.Contains("lb_MsgText \"You have no soldiers. Recruit some now?\"", o[51]);
        Assert.Contains("TutorialLabel \"Army defeated. Keep going to meet stronger enemies.\"", o[63]);   // army 6: step 1000
        Assert.Contains("\"Smugglers' Den\"", o[68]);
        Assert.Contains("TutorialLabel \"Army defeated. Keep going to meet stronger enemies.\"", o[77]);   // army 10: step 1002
        Assert.Contains("\"Rustlers' Camp\"", o[82]);
        Assert.Contains("TutorialLabel \"Army defeated. Keep going to meet stronger enemies.\"", o[91]);   // army 11: step 1004
        Assert.Contains("\"Mutineers' Tower\"", o[96]);
        Assert.Contains("TutorialLabel \"Army defeated. Keep going to meet stronger enemies.\"", o[105]);
        Assert.Contains("VBtnWorld (button)\n  tutoani04(Clone)", o[^17]);
        Assert.Contains("TutorialLabel \"This is the world map, with every city of the empire.\"", o[^14]);
        Assert.Contains("TutorialLabel \"Carthage is open to you: tap it.\"", o[^11]);
        Assert.Contains("lb_CityName \"Carthage\"\n  tutoani04(Clone)", o[^10]);
        Assert.Contains("UI_MSGBOX_CITY_BTN_MOVE \"Migrate\"\n  tutoani04(Clone)", o[^7]);
        Assert.Contains("Okbtn (button)\n      UI_MSGBOX_STD_BTN_OK \"OK\"\n      tutoani04(Clone)", o[^4]);
        Assert.DoesNotContain("TutorialPopup", o[^1]);
        Assert.DoesNotContain("tutoBoxCollider", o[^1]);
        Assert.Contains("CITY_0002 (button)", o[^1]);
        Assert.DoesNotContain("error:", string.Concat(o));
    }
}
