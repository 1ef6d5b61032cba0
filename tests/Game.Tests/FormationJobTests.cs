using Xunit;

// The laboratory's formation jobs (notes/jobs.md F): a new character enters the city (seed: heroes Marcus, Lucius, Gaius; formations
// Wedge (ebattleformation 1, selected) and Square (2), both level 1 and empty), taps the laboratory (VBuild6), then formations (btn1,
// large popup 13).
public class FormationJobs
{
    static readonly string[] OpenFormations = { "click VBuild6", "click btn1", "wait 1" };
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);

    [Fact]
    public void SelectingAnotherFormationMarksIt()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Ferox").Then(OpenFormations).Then("click FormationBtn2", "click FormationSelectBtn", "wait 1",
            "show FormationTab(Clone)/Tap3"));
        Assert.Contains("lb_UI_FOMATION_0001_NAME \"Square\"", o[^1]);
        Assert.Contains("FormationBtn1 (button)\n    On_Position1 sprite FP_jinbase01", o[^1]);
        Assert.Contains("FormationBtn2 (button)\n    spJinbgx sprite", o[^1]);
    }

    [Fact]
    public void PlacingAHeroFillsTheSlot()
    {
        using var game = new PlayerRun();
        var o = game.Run(Enter("Ferox").Then(OpenFormations).Then("click HeroSelectBtn2", "click FormationHeroBtn5", "wait 1",
            "show FormationTab(Clone)/Tap1", "show FormationHeroBtn5"));
        Assert.Contains("HeroSelectBtn2 (button)\n    lb_HeroName \"Lucius\"\n    VCheckmark", o[^2]);
        Assert.Contains("RecruitmentHeroImage sprite hero_2", o[^1]);
    }
}
