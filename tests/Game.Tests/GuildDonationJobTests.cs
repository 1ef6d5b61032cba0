using Xunit;

// The guild tech donation (notes/jobs.md 2.P): a member opens the guild (VBtnCorps: large popup 57 group), the tech tab
// (VLargePopupBtn3, VGuildTechTab), picks a tech, drags the amount slider (TechSlider: the day's allowance, 200 coins a player
// level, times its value) and donates (Guild.DONATION); a tech levels up when its donations reach eguildresearchdevelopcoin's cost.
public static class GuildDonationJobs
{
    public class Donation
    {
        static readonly string[] OpenTech = { "click VBtnCorps", "wait 1", "click btn2", "type NameInput Legio", "type MessageInput For Rome",
            "click EmblemBtn5", "click GuildCreateBtn", "wait 1", "click VLargePopupBtn3", "wait 1" };

        [Fact]
        public void NothingIsRefusedThenHalfTheAllowanceAndTheRestRaiseTheTech()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("donor@mail.test", "Hadrian").Then(OpenTech).Then("click UpLevelBTN", "show lb_MsgText",
                "click Okbtn", "slide TechSlider 0.5", "click UpLevelBTN", "wait 1", "show lb_MsgText", "click Okbtn", "wait 1",
                "show UI_GROUPTECHNOLOGY_PROGRESS", "slide TechSlider 1", "click UpLevelBTN", "wait 1", "click Okbtn", "wait 1",
                "show GuildTechTap(Clone)", "show lb_UICoin", "click TechBtn6", "show UpLevelBTN"));
            Assert.Contains("lb_MsgText \"Choose an amount within today's donation limit. The limit resets in", o[^18]);
            Assert.Contains("lb_MsgText \"You donated 500 coins.\"", o[^13]);
            Assert.Contains("UI_GROUPTECHNOLOGY_PROGRESS \"500/1000\"", o[^10]);
            Assert.Contains("TechBtn1 checked (button)\n      spIconSkill sprite icon_gskill01\n      lb_tech_lv \"1\"", o[^4]);
            Assert.Contains("SelectedTechLevel \"1\"\n  UI_GROUPTECHNOLOGY_REQUIRE \"Guild level 1 needed\"\n  UI_GROUPTECHNOLOGY_PROGRESS \"0/2000\"", o[^4]);
            Assert.Contains("UI_GROUPTECHNOLOGY_NOW \"Donated today: 1000/1000\"", o[^4]);
            Assert.Contains("lb_UICoin \"4,000\"", o[^3]);
            Assert.Contains("no active object UpLevelBTN", o[^1]);   // tech 6 needs a higher guild level: no donating
        }
    }
}
