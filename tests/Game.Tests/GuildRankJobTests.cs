/*
 * Drives the guild and ranking screens end to end by feeding typed commands to one shared
 * PlayerRun and asserting on the text it prints back. Each Run returns one entry per command, and
 * every entry begins with "> " and the command, so x[^n] is the output of the n-th command from
 * the end; adding or removing a command in a shared array shifts every index after it. A second
 * account runs through Second or its own prefs path, so that its login survives from one run to
 * the next. Later runs of an account log back in through Again.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// The guild ("corps", notes/jobs.md 2.P), opened from the HUD's VBtnCorps: large popup 19 (the guild list) without a guild, 57 (the
// notice board, with the member, tech, info and application tabs) in one. A second player is a second account in another Player
// run against the same server, with its own prefs file; for the pushes (joined, expelled) both Players run at once.
public static class GuildRankJobs
{
    /// <summary>
    /// Opening the guild button shows the list popup without a guild and the notice board with one,
    /// so the same two commands serve both states.
    /// </summary>
    static readonly string[] OpenGuild = { "click VBtnCorps", "wait 1" };
    /// <summary>
    /// Static initializers run in textual order, so OpenGuild must stay above this line or
    /// CreateLegio would read it while it is still null. It is internal so that RankingJobs can
    /// reuse it; its eight commands count toward every index taken after it.
    /// </summary>
    internal static readonly string[] CreateLegio = OpenGuild.Then("click btn2", "type NameInput Legio", "type MessageInput For Rome", "click EmblemBtn5",
        "click GuildCreateBtn", "wait 2");
    /// <summary>
    /// Logs an account back in on a later run through the last-server button, then closes the
    /// season notice so that the HUD can be clicked. It is private, which is why RankingJobs writes
    /// the same steps out by hand.
    /// </summary>
    static readonly string[] Again = Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn");

    // A second player's Player runs (its own prefs file, kept for its next start), on the same server.
    sealed class Second : IDisposable
    {
        /// <summary>
        /// A random name per instance keeps two tests' second players from sharing a login; the
        /// same path is reused by every Run of this instance, so the account is still there at its
        /// next start.
        /// </summary>
        readonly string prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
        readonly PlayerRun game;
        public Second(PlayerRun game) { this.game = game; }
        /// <summary>
        /// Passes the prefs option ahead of the commands through the same PlayerRun, so both
        /// accounts talk to one server.
        /// </summary>
        public System.Collections.Generic.List<string> Run(params string[] commands) => game.Run(new[] { "--prefs", prefs }, commands);
        /// <summary>
        /// Deletes only the prefs file; the PlayerRun itself is disposed by its own using.
        /// </summary>
        public void Dispose() => File.Delete(prefs);
    }

    public class Guild
    {
        [Fact]
        public void AGuildCreatedWithAnEmblemIsFoundByNameAndAnApplicationIsCancelledOrRefused()
        {
            using var game = new PlayerRun();
            // Declared after game, so it is disposed first, in reverse order of declaration.
            using var ann = new Second(game);
            // The empty name goes first to get the refusal, and the list popup is closed before
            // CreateLegio reopens it from the HUD.
            var h = game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(OpenGuild).Then("click btn2", "type NameInput", "click GuildCreateBtn",
                "show lb_MsgText", "click Okbtn", "click VMLargePopup/LargePopupButtons/CloseBtn").Then(CreateLegio).Then("show JoinTap"));
            // Counting back from show JoinTap at ^1: eight CreateLegio commands, then CloseBtn and
            // Okbtn put show lb_MsgText at ^12.
            Assert.Contains("lb_MsgText \"Enter a guild name.\"", h[^12]);
            Assert.Contains("BtnGuildList0 checked (button)\n          GuildName \"Legio\"\n          GuildMark sprite em05", h[^1]);
            Assert.Contains("own_UI_GROUPJOIN_NUMBER \"Members: 1/20\"\n  own_UI_LeaderName \"Hadrian\"\n  own_GuildMassage \"For Rome\"", h[^1]);
            // The search is typed in lower case against the guild named Legio.
            var a = ann.Run(City.SignUpAndEnter("ann@mail.test", "Ann").Then(OpenGuild).Then("type CorpsInputBtn legio", "click CorpsSearchBtn",
                "wait 1", "click BtnGuildList", "click btn1", "wait 1", "show btn2", "click btn2", "wait 1", "show JoinTap", "click btn1", "wait 1"));
            // After applying, the create button's label turns into the cancel, and clicking it at
            // btn2 brings back Apply on btn1.
            Assert.Contains("UI_GROUPJOIN_BTN_CREATE \"Cancel application\"", a[^6]);
            Assert.Contains("btn1 (button)\n    UI_GROUPJOIN_BTN_APPLY \"Apply\"", a[^3]);
            // Hadrian needs a new run to see Ann's application, since his first run ended before
            // she applied.
            h = game.Run(Again.Then(OpenGuild).Then("click VLargePopupBtn5", "wait 1", "show GuildRegTap(Clone)", "click GuildRefuseBtn", "wait 1",
                "show GuildRegTap(Clone)"));
            // Ann's row is read before GuildRefuseBtn, and the list is empty after it.
            Assert.Contains("PlayerName2 \"Ann\"\n    PlayerLevel2 \"5\"", h[^4]);
            Assert.Contains("UI_GROUPAPPLICATION_TITLE \"Applications: 0\"\n  GuildRegMessage \"No applications.\"", h[^1]);
        }

        [Fact]
        public void AnAcceptedMemberGetsTheMailToAllAndTheMastersTitle()
        {
            using var game = new PlayerRun();
            using var ann = new Second(game);
            game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(CreateLegio));
            // Ann only applies here; the acceptance is done in Hadrian's next run.
            ann.Run(City.SignUpAndEnter("ann@mail.test", "Ann").Then(OpenGuild).Then("click BtnGuildList0", "click btn1", "wait 1"));
            var h = game.Run(Again.Then(OpenGuild).Then("click VLargePopupBtn5", "wait 1", "click GuildAgreeBtn", "wait 1", "click VLargePopupBtn2",
                "wait 1", "show ListParent", "click btn3", "type MailTitle Muster", "type MailBody Gather at dawn.", "click MailSendBtn", "wait 1",
                "show VMMsgPopup", "click Okbtn", "click MemberBtn1", "click btn1", "show VMMsgPopup", "click Okbtn", "wait 1", "click btn2", "wait 1",
                "show GuildMemberTap(Clone)"));
            // show ListParent is the seventh of the 22 commands after OpenGuild, hence ^16; it is
            // taken before the mastership is handed over.
            Assert.Contains("PlayerName \"Hadrian\"\n      PlayerLevel \"Lv. 5\"\n      GROUP_TITLE_0001 \"Master\"", h[^16]);
            Assert.Contains("PlayerName \"Ann\"\n      PlayerLevel \"Lv. 5\"\n      GROUP_TITLE_0001 \"Recruit\"", h[^16]);
            Assert.Contains("lb_MsgText \"The mail was sent.\"", h[^10]);
            Assert.Contains("lb_MsgText \"Make Ann the guild master?\"", h[^6]);
            // After MemberBtn1 and btn1 hand the mastership to Ann, Hadrian drops to Soldier.
            Assert.Contains("PlayerName \"Ann\"\n        PlayerLevel \"Lv. 5\"\n        GROUP_TITLE_0001 \"Master\"", h[^1]);
            Assert.Contains("PlayerName \"Hadrian\"\n        PlayerLevel \"Lv. 5\"\n        GROUP_TITLE_0001 \"Soldier\"", h[^1]);
            // Ann's run starts after Hadrian's has finished, so the mail he sent with btn3 is
            // already waiting.
            var a = ann.Run(Again.Then("click VBtnMail", "wait 1", "show MailList", "click VBtnCorps", "wait 1", "click VLargePopupBtn2", "wait 1",
                "click btn1", "type MsgInput Ready", "click VMMsgInputPopup/Button/Okbtn", "wait 1", "show GuildMemberTap(Clone)"));
            // show MailList is the third of the twelve commands after Again, hence ^10.
            Assert.Contains("UI_MAIL_SENDER \"Hadrian\"\n    UI_MAIL_TITLE_24 \"Muster\"", a[^10]);
            Assert.Contains("PlayerName \"Ann\"\n  PlayerLevel \"5\"\n  PlayerLocate \"Rome\"\n  PlayerOffice \"Citizen\"\n  PlayerUniontitle \"Master\"", a[^1]);
            Assert.Contains("PlayerMessage \"Ready\"", a[^1]);
        }

        // Both players start again at once: Ann waits on the guild list while Hadrian accepts her, then expels her.
        [Fact]
        public void TheApplicantIsToldOfBeingAcceptedAndOfBeingExpelled()
        {
            using var game = new PlayerRun();
            using var ann = new Second(game);
            game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(CreateLegio));
            ann.Run(City.SignUpAndEnter("ann@mail.test", "Ann").Then(OpenGuild).Then("click BtnGuildList0", "click btn1", "wait 1"));
            // Ann's run goes on a pool thread so that both Players run at once; her waits of 8 and
            // 14 seconds decide when her two shows happen against Hadrian's accept and expel.
            // Shortening either side's waits can make a show run before the push has arrived.
            var annTask = Task.Run(() => ann.Run(Again.Then(OpenGuild).Then("wait 8", "show VMMsgPopup", "click Okbtn", "wait 14", "show VMMsgPopup")));
            var h = game.Run(Again.Then(OpenGuild).Then("wait 3", "click VLargePopupBtn5", "wait 1", "click GuildAgreeBtn", "wait 10",
                "click VLargePopupBtn2", "wait 1", "click MemberBtn1", "click btn2", "show VMMsgPopup", "click Okbtn", "wait 1", "show ListParent"));
            // Blocks until Ann's run ends; if it threw, Result rethrows it wrapped in an
            // AggregateException.
            var a = annTask.Result;
            Assert.Contains("lb_MsgText \"Expel Ann from the guild?\"", h[^4]);
            Assert.DoesNotContain("Ann", h[^1]);
            Assert.Contains("lb_MsgText \"You joined the guild.\"", a[^4]);
            Assert.Contains("lb_MsgText \"You were expelled from the guild.\"", a[^1]);
        }

        // The guild channel (ChatTap3) refuses a player outside a guild; in one, the line comes back on the guild tab and the ticker. The
        // channel picker has no GM channel: nothing sets IsGameMaster.
        [Fact]
        public void GuildChatNeedsAGuildAndReachesItsMembers()
        {
            using var game = new PlayerRun();
            // Used twice, once before the guild exists and once after, so the refusal and the
            // delivered line come from the same six commands.
            string[] say = { "click VBtnChatting", "wait 1", "click ChatTap3", "type InputBtn hello legion", "click EnterBtn", "wait 1" };
            // The popup is closed after CreateLegio because creating leaves the guild popup open,
            // as the first test's show JoinTap shows.
            var o = game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(say).Then("show VMMsgPopup", "click Okbtn",
                "click ChatJumptBtn", "show JumpBtn", "click VMLargePopup/LargePopupButtons/CloseBtn").Then(CreateLegio).Then(
                "click VMLargePopup/LargePopupButtons/CloseBtn").Then(say).Then("show Chat", "show UIChat"));
            // From show UIChat at ^1 back: six say commands, a close, eight CreateLegio commands
            // and a close put show JumpBtn at ^19 and show VMMsgPopup at ^22.
            Assert.Contains("lb_MsgText \"You are not in a guild.\"", o[^22]);
            Assert.Contains("ChatTypeBtn4 (button)", o[^19]);
            Assert.DoesNotContain("ChatTypeBtnGM", o[^19]);
            Assert.Contains("lb_chatMsg(Clone) \"[Guild] Hadrian: hello legion\"", o[^2]);
            Assert.Contains("lb_chat \"[Guild] Hadrian: hello legion\"", o[^1]);
        }

        [Fact]
        public void TheMasterSeesTheTechsUpgradesTheEmblemWritesTheNoticeAndAnOpinionAndLeaves()
        {
            using var game = new PlayerRun();
            // The 38 commands after CreateLegio fix the indices: show GuildTechTap is the 4th
            // (^35), the emblem prompt the 8th (^31), GuildInfoTap the 11th (^28), GuildNoticeTap
            // the 23rd (^16), Tap2 the 27th (^12) and own_GuildMassage the 34th (^5).
            var o = game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(CreateLegio).Then("click VLargePopupBtn3", "wait 1",
                "click TechBtn2", "show GuildTechTap(Clone)", "click VLargePopupBtn4", "wait 1", "click UI_BTN_UPDATE", "show VMMsgPopup", "click Okbtn",
                "wait 1", "show GuildInfoTap(Clone)", "click VLargePopupBtn6", "wait 1", "click UI_GUILDNOTICE_BTN", "type Input3 Muster at dawn",
                "click SendBtn", "wait 1", "click UI_GUILDNOTICE_BTN3", "type Input1 Grain", "type Input3 More grain", "click SendBtn", "wait 1",
                "show GuildNoticeTap(Clone)", "click MailBtn1", "click UI_GUILDNOTICE_BTN5", "wait 1", "show Tap2", "click VLargePopupBtn1",
                "wait 1", "click btn2", "type MsgInput Rome first", "click VMMsgInputPopup/Button/Okbtn", "wait 1", "show own_GuildMassage",
                "click btn1", "click Okbtn", "wait 1", "show VMLargePopup"));
            Assert.Contains("TechBtn2 checked (button)\n      spIconSkill sprite icon_gskill02\n      lb_tech_lv \"0\"\n      UI_GROUPTECHNOLOGY_0002_NAME \"Defence\"", o[^35]);
            Assert.Contains("UI_GROUPTECHNOLOGY_PROGRESS \"0/1000\"", o[^35]);
            Assert.Contains("lb_MsgText \"Upgrade the emblem for 50 gold? (Gold: 100)\"", o[^31]);
            Assert.Contains("UI_GROUPINFORMATION_MarkLEVEL \"2\"\n  UI_GROUPINFORMATION_GOLD \"100 gold\"", o[^28]);
            Assert.Contains("GuildMasterName1 \"Hadrian\"", o[^28]);
            Assert.Contains("UI_NOTICE_SENDER \"Hadrian\"", o[^16]);
            Assert.Contains("GUILD_NOTICE_LABEL5 \"Muster at dawn\"", o[^16]);
            Assert.Contains("MailBtn1 unchecked (button)\n          UI_MAIL_TITLE_24 \"Grain\"\n          UI_MAIL_SENDER \"Hadrian\"", o[^16]);
            // Tap2 is shown after MailBtn1 and UI_GUILDNOTICE_BTN5, and the opinion's button is no
            // longer listed.
            Assert.DoesNotContain("MailBtn1", o[^12]);
            Assert.Contains("own_GuildMassage \"Rome first\"", o[^5]);
            // The final btn1 and Okbtn leave the guild, so the popup falls back to the no-guild
            // view without the member tab's button.
            Assert.Contains("UI_NONE_CREATE_GUILD \"No guild yet.\"", o[^1]);
            Assert.DoesNotContain("VLargePopupBtn2", o[^1]);
        }
    }
}

// The rankings (notes/jobs.md 2.Q), opened from the HUD's VBtnRanking: large popup 45 with the player ranking, the fame ranking (47)
// and the faction ranking (48).
public static class RankingJobs
{
    static readonly string[] OpenRanking = { "click VBtnRanking", "wait 1" };

    public class Rankings
    {
        // Veterans (level 70) of one country: Ann sorts by level within Brutus, finds Hadrian (of the guild Legio) by name, opens his
        // profile and mails him.
        [Fact]
        public void ThePlayerRankingIsSortedSearchedAndAPlayerShownAndMailed()
        {
            // The veterans seed makes both accounts level 70, the level the ranking rows below
            // show.
            using var game = new PlayerRun(veterans: true);
            game.Run(City.SignUpAndEnter("hadrian@mail.test", "Hadrian").Then(GuildRankJobs.CreateLegio));
            // The same per-test prefs path as in Second, written out here and removed in the
            // finally block even when an assert fails.
            string prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
            try
            {
                // Ann's 21 commands after OpenRanking put the first show Slot at ^21, show Tap1 at
                // ^14, the searched show Slot at ^10, show Tap2 at ^7 and the mail popup at ^1.
                var a = game.Run(new[] { "--prefs", prefs }, City.SignUpAndEnter("ann@mail.test", "Ann").Then(OpenRanking).Then("show Slot",
                    "click RankSortBtn", "click JumpRnk2", "wait 1", "click LevelSortBtn", "click JumpLev2", "wait 1", "show Tap1",
                    "type UserNameSortBtn hadrian", "click SearchBtn", "wait 1", "show Slot", "click Slot/RankingBtn1001", "wait 1", "show Tap2",
                    "click MailBtn", "type Input2 Hello", "type Input3 Trade grain?", "click MailSendBtn", "wait 1", "show VMMsgPopup"));
                Assert.Contains("UserName \"Hadrian\"\n    Fame \"Fame : 50\"\n    Guild \"Guild:Legio\"", a[^21]);
                Assert.Contains("UserName \"Ann\"\n    Fame \"Fame : 50\"\n    Guild \"\"\n    Rank \"Rank 2\"", a[^21]);
                Assert.Contains("RankSortBtn (button)\n      Label \"Brutus\"", a[^14]);
                Assert.Contains("LevelSortBtn (button)\n      Label \"By level\"", a[^14]);
                Assert.Contains("UI_SETTLEMENT_TEAM_RANKING_MYRANKING \"My rank: 2\"", a[^14]);
                // After searching for hadrian, the list holds only matching names, so Ann's own
                // row is gone.
                Assert.DoesNotContain("Ann", a[^10]);
                Assert.Contains("UserName \"Hadrian\"", a[^7]);
                Assert.Contains("UserLevel \"70\"", a[^7]);
                Assert.Contains("HeroName \"Marcus\"\n        HeroLevel \"Lv. 5\"", a[^7]);
                Assert.Contains("VisitBtn (button)", a[^7]);
                Assert.Contains("lb_MsgText \"The mail was sent.\"", a[^1]);
            }
            finally { File.Delete(prefs); }
        }

        [Fact]
        public void TheFameRankingListsACountrysTopTenAndTheFactionRankingItsPoints()
        {
            using var game = new PlayerRun();
            // Of the eleven commands, the two show Ranker0 are at ^9 and ^5 and the two show Tap2
            // at ^8 and ^4, one pair before clicking JULIUS(Clone) and one after.
            var o = game.Run(City.SignUpAndEnter("cato@mail.test", "Cato").Then(OpenRanking).Then("click VLargePopupBtn2", "wait 1", "show Ranker0",
                "show Tap2", "click JULIUS(Clone)", "wait 1", "show Ranker0", "show Tap2", "click VLargePopupBtn3", "wait 2", "show Ranking"));
            Assert.Contains("UserName \"Cato\"\n  UserLevel \"5\"\n  UserPoint \"50\"\n  UserRank \"1\"", o[^9]);
            Assert.Contains("\"My rank: 1 (50 fame)\"", o[^8]);
            Assert.Contains("\"3 experience books, 3000 coins, 3000 food\"", o[^8]);
            // Once JULIUS(Clone) is picked, Cato is not in that list: the first row has no name
            // and his line says he is outside the top ten.
            Assert.Contains("UserName \"\"", o[^5]);
            Assert.Contains("\"Not in the top ten (50 fame)\"", o[^4]);
            Assert.Contains("lb_UI_B_FAMILY_NAME \"Brutus\"\n  CountryPointLabel1 \"0\"", o[^1]);
        }

        // The reward of one's fame rank is claimed in the fourth season only (FameRankingTap), once.
        [Fact]
        public void TheFameRankRewardIsClaimedInTheFourthSeason()
        {
            using var game = new PlayerRun();
            // Outside the fourth season the claim button is not active at all.
            var before = game.Run(City.SignUpAndEnter("fama@mail.test", "Fama").Then(OpenRanking).Then("click VLargePopupBtn2", "wait 1", "show GetawardBtn"));
            Assert.StartsWith("> show GetawardBtn\nno active object", before[^1]);
            // The season is set between runs, so the next login reads it.
            game.SeasonIs(4);
            // The same login as Again, spelled out because Again is private to GuildRankJobs.
            var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn").Then(OpenRanking)
                .Then("click VLargePopupBtn2", "wait 1", "click GetawardBtn", "wait 1", "show lb_UICoin", "show GetawardBtn"));
            // 5,000 seed coins plus the rank reward's 3,000 coins gives 8,000, and the button is
            // gone after one claim.
            Assert.Contains("lb_UICoin \"8,000\"", o[^2]);
            Assert.StartsWith("> show GetawardBtn\nno active object", o[^1]);
        }
    }
}
