/*
 * Tests the colosseum, its hero slots and the timed event battles by chaining the shared command
 * arrays below with Then, running them in a PlayerRun and checking the UI text in the returned
 * array. That array holds one entry per command, clicks, waits and clock changes included, so
 * o[^n] is the n-th command counted back from the last. Adding or removing a command after an
 * asserted one shifts that assertion's index. Where two accounts meet, the defender goes first
 * with Run and the challenger follows with RunOnAnotherDevice against the same server, so the
 * defender is already there to be listed.
 */
using System;
using Xunit;

// The colosseum and the event battles (notes/jobs.md 2.L, from "Boss team battle" on), for veteran characters (level 70, every
// feature open). A challenger is a second account in another Player run against the same server, with its own prefs file.
public static class EventColosseumJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);
    /// <summary>
    /// Opens VBuild6's first button, puts the first listed hero in formation slot 5 and closes the
    /// large popup, so the account has a hero in its battle formation.
    /// </summary>
    static readonly string[] HeroInFormation = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn1", "click FormationHeroBtn5",
        "wait 1", "click VMLargePopup/LargePopupButtons/CloseBtn" };
    /// <summary>
    /// Opens the training grounds' colosseum (btn3); each colosseum test starts its own steps from
    /// here.
    /// </summary>
    static readonly string[] OpenColosseum = { "click VBuild2-1", "click btn3", "wait 1" };

    /// <summary>
    /// Challenges, rewards, stat points, the colosseum formation and its store, each on a fresh
    /// veteran run.
    /// </summary>
    public class Colosseum
    {
        /// <summary>
        /// Bea is refused a reward at 0 ranking points and beats Aldo. She pays 10 gold to skip the
        /// wait before another challenge and takes the reward with Type3 picked. She spends 4 of
        /// its 100 colosseum points on stats and gets 2 back through the normal exchange. Then Aldo
        /// starts again and replays the fight from his battle log.
        /// </summary>
        [Fact]
        public void AnotherPlayerIsChallengedTheWaitClearedTheRewardTakenAndSpentOnStatsAndTheReplayPlays()
        {
            // Veteran runs start with 10,000 gold, as the store and slot popups show; every
            // lb_UIPoint total in this file counts down from it.
            using var game = new PlayerRun(veterans: true);
            // Aldo only needs a hero in his battle formation; running him first on this device is
            // what puts him in Bea's list as Challenger1.
            game.Run(Enter("Aldo").Then(HeroInFormation));
            var o = game.RunOnAnotherDevice(Enter("Bea").Then(HeroInFormation).Then(OpenColosseum).Then(ColosseumSlots.HeroInColosseumFormation).Then("click AWARDBTN", "show VMMsgPopup",
                "click Okbtn", "show ArenaBattle(Clone)", "click Challenger1/UIPanel/ChallengeBtn", "wait 2", "show",
                "click BattleSkipBtn", "wait 2", "show", "click BattleOutBtn", "wait 1", "click Challenger1/UIPanel/ChallengeBtn", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show LabelSystem", "click AWARDBTN", "click ArenabPopup/Type3", "click ArenabPopup/OkBtn", "wait 1", "show VMAlarmPopup",
                "show lb_UICoin", "show lb_UIPoint", "click VLargePopupBtn2", "wait 1", "click ARENATabbtn2", "click Sprite (arrow01)", "click Sprite (arrow01)",
                "click ApplyBtn", "show VMMsgPopup", "click Okbtn", "wait 1", "show StatUP1", "show UI_ARENA_HAVEPOINT", "click ARENATabbtn3",
                "click GoldChangeBtn", "click Type3", "show CheckBtn", "click ArenaPopup/CloseBtn",
                "click NomalChangeBtn", "show VMMsgPopup", "click Okbtn", "wait 1", "show VMAlarmPopup"));
            Assert.Contains("lb_MsgText \"You need more ranking points for a reward (you have 0).\"", o[^44]);
            Assert.Contains("UI_TIGER_ARENA_TODAY_CAN_CHALLENGE \"Challenges left today: 5\"", o[^42]);
            Assert.Contains("PlayName \"Aldo\"", o[^42]);
            Assert.Contains("BattlePlayerName2 \"Aldo\"", o[^39]);
            Assert.Contains("lb_MsgText \"Clear the waiting time for 10 gold?\"", o[^32]);
            Assert.Contains("UI_TIGER_ARENA_TODAY_CAN_CHALLENGE \"Challenges left today: 4\"", o[^29]);
            Assert.Contains("UI_TIGER_ARENA_MYRANKING_DESP7 \"Next challenge in 00:00:00\"", o[^29]);
            // One win brings 10 ranking points, enough for the reward that was refused at 0.
            Assert.Contains("UI_TIGER_ARENA_MYRANKING_DESP8 \"Ranking points: 10\"", o[^29]);
            Assert.Contains("100 colosseum points\"", o[^24]);
            Assert.Contains("lb_UICoin \"510,000\"", o[^23]);
            Assert.Contains("lb_UIPoint \"9,980\"", o[^22]);   // 10 gold for the wait, 10 for the doubled reward
            // Two arrow clicks make 2 stat points for 4 colosseum points, so 100 - 4 = 96 is
            // checked below.
            Assert.Contains("lb_MsgText \"Spend 4 colosseum points? (you have 100)\"", o[^15]);
            Assert.Contains("UI_HERO_ATK_ACCRUEPOINT \"2\"", o[^12]);
            Assert.Contains("UI_ARENA_HAVEPOINT \"Your colosseum points: 96\"", o[^11]);
            Assert.Contains("Type1 unchecked (button)", o[^7]);
            Assert.Contains("Type2 unchecked (button)", o[^7]);
            Assert.Contains("Type3 checked (button)", o[^7]);
            Assert.Contains("lb_MsgText \"Return the points for 2 colosseum points?\"", o[^4]);
            Assert.Contains("lb_AlarmMsg \"+2 colosseum points\"", o[^1]);
            // Back on Aldo's device: a new start on the first server, the season popup closed,
            // then his colosseum battle log, which lists Bea's challenge.
            o = game.Run(Start.NextStart.Then("click ServerBtn1", "click Okbtn", "wait 3", "click SeasonPopup/CloseBtn").Then(OpenColosseum).Then(
                "show BattleLog", "click BattleLog/List_UI_TIGER_ARENA_WORLD_TIPS(Clone)/ReplayBtn", "wait 2", "show", "click BattleSkipBtn", "wait 2", "show ResultPopUp"));
            Assert.Matches("lb_Replay \"[0-9/ :]+: Bea challenged you and (won|lost)[.]\"", o[^7]);
            Assert.Contains("BattlePlayerName1 \"Aldo\"", o[^4]);
            Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Defeat\"", o[^1]);   // Aldo's side: Bea's win is his defeat
        }

        /// <summary>
        /// Nero puts the second listed hero in colosseum formation slot 4 (shown as hero_2), then
        /// selects the second formation, named Square.
        /// </summary>
        [Fact]
        public void AHeroIsPlacedInAColosseumFormationAndAnotherFormationSelected()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Nero").Then(OpenColosseum).Then("click VLargePopupBtn3", "wait 1", "click HeroSelectBtn2",
                "click FormationHeroBtn4", "wait 1", "show FormationHeroBtn4", "click FormationBtn2", "click FormationSelectBtn", "wait 1",
                "show Tap3"));
            Assert.Contains("RecruitmentHeroImage sprite hero_2", o[^5]);
            Assert.Contains("FormationBtn2 (button)\n    spJinbgx sprite", o[^1]);
            Assert.Contains("lb_UI_FOMATION_0001_NAME \"Square\"", o[^1]);
        }

        /// <summary>
        /// Buying before any item is clicked is refused for colosseum points. Item2 costs 50 gold
        /// (10,000 to 9,950); it is then picked in the slots tab as ArenaItem1 and worn in slot 1.
        /// </summary>
        [Fact]
        public void TheStoreSellsForGoldButNotWithoutColosseumPointsAndTheItemIsEquipped()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Rufus").Then(OpenColosseum).Then("click VLargePopupBtn4", "wait 1", "click StorageItemDownBtn",
                "show VMMsgPopup", "click Okbtn", "click Item2", "click StorageItemDownBtn", "show VMMsgPopup", "click Okbtn", "wait 1",
                "show VMAlarmPopup", "show lb_UIPoint", "click VLargePopupBtn2", "wait 1", "click ArenaItem1", "click ArenaSlot1",
                "show EquipmentPopup", "click EquipBtn", "wait 1", "show ArenaSlot1"));
            Assert.Contains("lb_MsgText \"You do not have enough colosseum points.\"", o[^17]);
            Assert.Contains("lb_MsgText \"Buy it for 50 gold? (you have 10000)\"", o[^13]);
            Assert.Contains("lb_AlarmMsg \"Champion's helm x1\"", o[^10]);
            Assert.Contains("lb_UIPoint \"9,950\"", o[^9]);
            Assert.Contains("UI_NewEquipmen_STAT2 \"Bravery 5\"", o[^4]);
            Assert.Contains("lb_SlotItemName \"Champion's helm\"", o[^1]);
        }
    }

    /// <summary>
    /// Event battles follow the game clock; a PlayerRun.Clock command sets the time between the
    /// other commands.
    /// </summary>
    public class EventBattles
    {
        // Cato logs in at 12:00, while the winter event is open (05:00, the first army reset, to 21:00): he has it, and not the summer
        // event (20:00 to 24:00).
        [Fact]
        public void TheWinterBattleCountsDownAndTheAutumnBattleOpensItsMap()
        {
            using var game = new PlayerRun(veterans: true);
            // The footer first shows the winter icon (img_bottenniv_14). After 21:00 it shows
            // img_bottenniv_16 and a tap only gives a message, until Clock 05:00 opens the winter
            // map again.
            var o = game.Run(Enter("Cato").Then("show UIFooter", "click VBtAreaBattle", "wait 2", "show VMBattleMap(Clone)", PlayerRun.Clock("21:00"), "wait 1",
                "show VMBattleMap(Clone)", "show VBtAreaBattle", "click VBtAreaBattle", "show VMMsgPopup", "click Okbtn", "click VBtArousalBattle", "wait 2",
                "show VMBattleMap(Clone)", PlayerRun.Clock("05:00"), "wait 1", "click VBtAreaBattle", "wait 2", "show VMBattleMap(Clone)"));
            Assert.Contains("spAreaBattleIcon sprite img_bottenniv_14", o[^19]);
            Assert.DoesNotContain("img_bottenniv_18", o[^19]);
            Assert.Contains("lb_Name \"Pirate Cove\"", o[^16]);   // the winter event's map, Campania
            Assert.Contains("no active object VMBattleMap(Clone)", o[^13]);   // 21:00: it closes, back to the city
            Assert.Contains("spAreaBattleIcon sprite img_bottenniv_16", o[^12]);
            Assert.Matches("lb_MsgText \"The winter event (opens in [0-9hm ]+|opens soon)[.]\"", o[^10]);
            Assert.Contains("lb_Name \"Bandit Camp\"", o[^6]);
            Assert.Contains("lb_Name \"Pirate Cove\"", o[^1]);   // the army reset opens the winter event again
        }

        // A level 5 character: the winter and autumn battles need level 40; the summer event, open from 20:00 and so at the next
        // log-in (its button was not there when the footer took its buttons), needs level 30.
        [Fact]
        public void BelowTheirLevelsTheEventBattlesStayShut()
        {
            // Without veterans the character is level 5, below each event's level.
            using var game = new PlayerRun();
            var o = game.Run(Enter("Cato").Then("click VBtAreaBattle", "show lb_MsgText", "click Okbtn", "click VBtArousalBattle", "show lb_MsgText",
                "click Okbtn", PlayerRun.Clock("20:00"), "wait 1"));
            // The summer button is only looked for after a fresh start through LastServerBtn1 on
            // the same device, after 20:00, because the first session's footer was built before
            // 20:00.
            var next = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn",
                "click VBtEventBattle", "show lb_MsgText"));
            Assert.Contains("\"This battle opens at level 40.\"", o[^7]);
            Assert.Contains("\"This battle opens at level 40.\"", o[^4]);
            Assert.Contains("\"The event battle opens at level 30.\"", next[^1]);
        }

        [Fact]
        public void TheSummerEventIsJoinedAndACityScannedTakenAndPlunderedBeforeLeaving()
        {
            using var game = new PlayerRun(veterans: true);
            // The clock is set to 20:00 before signing up, so the footer offers the summer event
            // as the city opens. Only the first scan is charged (10,000 to 9,990 gold), since the
            // one at 00:00 is refused; the plunder's 7,000 coins make 507,000.
            var o = game.Run(new[] { PlayerRun.Clock("20:00") }.Then(Enter("Livia")).Then("click VBtEventBattle", "wait 2", "show EventBattle(Clone)",
                "click VBtnScan", "show VMMsgPopup", "click Okbtn",
                "wait 1", "click BtnSummerEventCity_4", "wait 1", "show BtnSummerEventCity_4", "click VBtnPlunder", "wait 1",
                "show VMAlarmPopup", "show lb_UICoin", "click VBtnCity", "wait 1", "show EventBattle(Clone)", "show UIFooter",
                "click VBtEventBattle", "wait 2", "click VBtnScan", PlayerRun.Clock("00:00"), "signal closed", "await closed", "click Okbtn",
                "wait 1", "show VMMsgPopup", "show lb_UIPoint", "show EventBattle(Clone)", "show UIFooter",
                PlayerRun.Clock("20:00"), "wait 1", "show UIFooter", "click VBtEventBattle", "wait 2", "show EventBattle(Clone)"));
            Assert.Matches("PlunderImage_Animation_(x2|x4|Fever) sprite", o[^32]);   // 20:00, the event's start: its bonus cities
            Assert.Contains("lb_MsgText \"Scan the cities for 10 gold?\"", o[^30]);
            Assert.Contains("Flag sprite areaplag01", o[^25]);   // taken for the player's country 1
            Assert.Contains("Remain \"1\"", o[^25]);           // the player is there
            Assert.Contains("lb_AlarmMsg \"Plundered 7000 coins, 700 food and 70 exploit.\"", o[^22]);
            Assert.Contains("lb_UICoin \"507,000\"", o[^21]);
            Assert.Contains("no active object EventBattle(Clone)", o[^18]);
            Assert.Contains("VBtEventBattle", o[^17]);
            Assert.Contains("lb_MsgText \"The event battle is over.\"", o[^10]);   // a scan as it ends: refused
            Assert.Contains("lb_UIPoint \"9,990\"", o[^9]);
            Assert.Contains("no active object EventBattle(Clone)", o[^8]);   // 00:00, the event's end: back to the city, its button gone
            Assert.DoesNotContain("VBtEventBattle", o[^7]);
            Assert.Contains("VBtEventBattle (button)\n        spEventBattleIcon sprite img_bottenniv_18", o[^4]);   // 20:00 again
            Assert.Matches("PlunderImage_Animation_(x2|x4|Fever) sprite", o[^1]);
        }
    }

    // Colosseum hero slots (Colosseum.OEPNSLOT / INITSLOT) and the colosseum's own formations in its fights (Colosseum.BATTLE).
    public class ColosseumSlots
    {
        /// <summary>
        /// Opens the colosseum formation tab, puts the first listed hero in its slot 5 and goes
        /// back to the first tab; it is run right after OpenColosseum, here and in the Colosseum
        /// test.
        /// </summary>
        internal static readonly string[] HeroInColosseumFormation = { "click VLargePopupBtn3", "wait 1", "click HeroSelectBtn1",
            "click FormationHeroBtn5", "wait 1", "click VLargePopupBtn1", "wait 1" };

        /// <summary>
        /// Otho defends with only his battle formation, and Pia beats him with her colosseum
        /// formation and takes the reward. She then resets the slots and opens slot 2, and for slot
        /// 3 she is asked 20 of the 40 colosseum points she still holds.
        /// </summary>
        [Fact]
        public void TheColosseumFormationFightsAndItsWinPaysForASlotOpenedAfterTheSlotsAreReset()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(Enter("Otho").Then(HeroInFormation));   // a hero in the battle formation, none in the colosseum's
            var o = game.RunOnAnotherDevice(Enter("Pia").Then(OpenColosseum).Then(HeroInColosseumFormation).Then("click Challenger1/UIPanel/ChallengeBtn",
                "wait 2", "click BattleSkipBtn", "wait 2", "show ResultPopUp", "click BattleOutBtn", "wait 1", "click AWARDBTN",
                "click ArenabPopup/OkBtn", "wait 1", "click VLargePopupBtn2", "wait 1", "click SlotBackBtn", "click Okbtn", "wait 1",
                "click ArenaSlot2", "click Okbtn", "wait 1", "show ArenaSlot2", "click ArenaSlot3", "show VMMsgPopup"));
            Assert.Contains("lb_UI_SINGLEBATTLE_TYPE \"You defeated Otho!\"", o[^17]);
            // Once opened, slot 2 no longer shows the itemlock sprite.
            Assert.DoesNotContain("itemlock", o[^3]);
            Assert.Contains("lb_MsgText \"Open this slot for 20 colosseum points? (you have 40)\"", o[^1]);
        }

        /// <summary>
        /// A reset on a fresh veteran costs 1 gold and returns 0 colosseum points, and slot 2 stays
        /// locked. A second reset is refused because only the first slot is open, and opening slot
        /// 2 fails for want of points.
        /// </summary>
        [Fact]
        public void TheSlotsAreResetForGoldButNotTwiceAndALockedSlotNeedsColosseumPoints()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Galba").Then(OpenColosseum).Then("click VLargePopupBtn2", "wait 1", "click SlotBackBtn", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show VMAlarmPopup", "show lb_UIPoint", "show ArenaSlot2", "click SlotBackBtn", "show VMMsgPopup",
                "click Okbtn", "click ArenaSlot2", "click Okbtn", "wait 1", "show VMMsgPopup"));
            Assert.Contains("lb_MsgText \"Reset the hero's slots for 1 gold? (you have 10000)\"", o[^13]);
            Assert.Contains("lb_AlarmMsg \"+0 colosseum points\"", o[^10]);
            Assert.Contains("lb_UIPoint \"9,999\"", o[^9]);
            Assert.Contains("itemlock sprite", o[^8]);
            Assert.Contains("lb_MsgText \"Only the first slot is open: there is nothing to reset.\"", o[^6]);
            Assert.Contains("lb_MsgText \"You do not have enough colosseum points to open the slot.\"", o[^1]);
        }
    }
}
