using System;
using System.IO;
using Xunit;

// System mail (notes/jobs.md 2.N): the notices tab of the mail popup (large popup 29, VReceiveSysMailTab). A player whose castle is
// attacked (Area.ATTACK, as in WorldAreaJobTests) finds a battle report there at the next start, its battle attached: "Watch the
// battle" (Mail.REPLAY -> MAIL_REPLAY) plays it back on screen 4 and leaving it brings the mail popup back.
public static class SystemMailJobs
{
    public class Report
    {
        [Fact]
        public void TheAttackedPlayerReadsTheBattleReportAndWatchesTheBattle()
        {
            using var game = new PlayerRun();
            game.Run(City.SignUpAndEnter("bea@mail.test", "Bea").Then(WorldAreaJobs.Area.HeroInFormation).Then("click VBtnWorld", "wait 1",
                "click ECITY_NAME_7", "wait 1", "click btn3", "click Okbtn", "wait 1"));
            string prefs = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N") + ".prefs");
            try
            {
                game.Run(new[] { "--prefs", prefs }, City.SignUpAndEnter("aldo@mail.test", "Aldo").Then(WorldAreaJobs.Area.HeroInFormation)
                    .Then("click VBtnWorld", "wait 1", "click ECITY_NAME_7", "wait 1", "click btn1", "wait 1", "click VBtnCastle1", "wait 1",
                    "click btn1", "wait 3"));
            }
            finally { File.Delete(prefs); }
            var o = game.Run(Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn", "click VBtnMail",
                "wait 1", "click VLargePopupBtn2", "wait 1", "click BtnMailList0", "wait 1", "show SysMailTap(Clone)", "click UI_MAIL_BTN_REPLY",
                "wait 3", "show VMBattlePlay(Clone)/Image", "click BattleSkipBtn", "wait 3", "click BattleOutBtn", "wait 2", "show VMLargePopup",
                "click VLargePopupBtn1", "wait 1", "click VLargePopupBtn2", "wait 1", "show MailList"));
            Assert.Contains("Sprite (mail02) sprite mail01", o[^14]);
            Assert.Contains("UI_MAIL_USER_NAME \"Bea\"\n    UI_MAIL_TITLE_24 \"Battle report\"\n    UI_MAIL_TEMPLATE_24 \"Aldo attacked your castle.", o[^14]);
            Assert.Contains("UI_MAIL_BTN_REPLY \"Watch the battle\"", o[^14]);
            Assert.Contains("BattlePlayerName1 \"Aldo\"", o[^11]);
            Assert.Contains("BattlePlayerName2 \"Bea\"", o[^11]);
            Assert.Contains("Label \"Notices\"", o[^6]);   // the mail popup is back; its tab closed with it and opens again
            Assert.Contains("sprite mail01\n    UI_MAIL_SENDER \"\"\n    UI_MAIL_TITLE_24 \"Battle report\"", o[^1]);
        }
    }
}
