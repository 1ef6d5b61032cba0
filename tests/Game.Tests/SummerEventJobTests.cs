using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The summer city-capture event's actions (notes/jobs.md 2.L "Summer event actions", screen 16) for veteran characters (level 70, the
// event open, 10,000 gold, 200 exploit). Joining, scanning, moving, plundering and leaving: EventColosseumJobTests.EventBattles.
// The event is open from 20:00 UTC (summereventconfig): each test's first Player moves the server's clock there (Open).
public class SummerEventJobs
{
    static string[] Enter(string who) => City.SignUpAndEnter(who + "@mail.test", who);
    static string[] Join(string who) => Enter(who).Then("click VBtEventBattle", "wait 3");
    static string[] Open(string[] commands) => new[] { PlayerRun.Clock("20:00") }.Then(commands);

    // A buff for gold (+5% attack and defence, the client's step) and two for exploit (70 each: exploitPN x level); a third is
    // refused by the client, 60 exploit being left.
    [Fact]
    public void BuffsAreRaisedForGoldAndExploitUntilTheExploitRunsOut()
    {
        using var game = new PlayerRun(veterans: true);
        var o = game.Run(Open(Join("Livia")).Then("click VBtnGoldBuff", "click Okbtn", "wait 1", "click VBtnExBuff", "click Okbtn", "wait 1",
            "click VBtnExBuff", "show VMMsgPopup", "click Okbtn", "wait 1", "show EventBattleUILeft", "show lb_UIPoint", "click VBtnExBuff",
            "show VMMsgPopup"));
        Assert.Contains("lb_MsgText \"Raise your buffs for 70 exploit? (you have 130)\"", o[^7]);
        Assert.Contains("ABuffPer \"Attack +15%\"", o[^4]);
        Assert.Contains("DBuffPer \"Defence +15%\"", o[^4]);
        Assert.Contains("lb_UIPoint \"9,990\"", o[^3]);
        Assert.Contains("lb_MsgText \"Not enough exploit.\"", o[^1]);
    }

    // Reinforcements (skill 1) bought for 10 gold and used: the army is filled up to its cap and the skill is gone.
    [Fact]
    public void ReinforcementsAreBoughtAndFillTheArmy()
    {
        using var game = new PlayerRun(veterans: true);
        var o = game.Run(Open(Join("Marcus")).Then("click VBtnSkill1", "click Okbtn", "wait 1", "show VBtnSkill1", "click VBtnSkill1", "click Okbtn",
            "wait 1", "show VMAlarmPopup", "show EventBattleUILeft", "show VBtnSkill1"));
        Assert.Contains("sprSkill1 sprite EventBattleSkill1", o[^7]);
        Assert.Contains("lb_AlarmMsg \"Reinforcements filled your army.\"", o[^3]);
        Assert.Contains("EventBattleAmy \"Army 70000/70000\"", o[^2]);
        Assert.Contains("sprSkill1 sprite EventBattleDSkill1", o[^1]);
    }

    // A raid (skill 3) aimed at a city nobody is in fails: the skill is spent.
    [Fact]
    public void ARaidOnACityWithNobodyInItFails()
    {
        using var game = new PlayerRun(veterans: true);
        var o = game.Run(Open(Join("Titus")).Then("click VBtnSkill3", "click Okbtn", "wait 1", "click VBtnSkill3", "click BtnSummerEventCity_4",
            "wait 1", "show VMAlarmPopup", "show VBtnSkill3"));
        Assert.Contains("lb_AlarmMsg \"The skill failed.\"", o[^2]);
        Assert.Contains("sprSkill3 sprite EventBattleDSkill3", o[^1]);
    }

    // Cato (country 1) takes city 4 and leaves the game; Livia (country 1) buys a forced march (skill 2) and marches from her capital
    // to city 4: she is there (scanned: two players) and waits to move on.
    [Fact]
    public void AForcedMarchTakesThePlayerToACityOfHerCountry()
    {
        using var game = new PlayerRun(veterans: true);
        game.RunOnAnotherDevice(Open(Join("Cato")).Then("click BtnSummerEventCity_4", "wait 1"));
        var o = game.Run(Join("Livia").Then("click VBtnScan", "click Okbtn", "wait 1", "click VBtnSkill2", "click Okbtn", "wait 1",
            "click VBtnSkill2", "click BtnSummerEventCity_4", "wait 1", "show BtnSummerEventCity_4", "show MoveTime", "show VBtnSkill2"));
        Assert.Contains("Remain \"2\"", o[^3]);
        Assert.Matches("MoveTime \"Move in (01:00|00:5[0-9])\"", o[^2]);
        Assert.Contains("sprSkill2 sprite EventBattleDSkill2", o[^1]);
    }

    // Aldo (country 1) takes city 4 and watches his panel; Bea (country 2) sabotages city 4 (skill 4) from her capital: Aldo is told
    // and waits a minute longer to plunder.
    [Fact]
    public void SabotageMakesThePlayersInAnEnemyCityWaitToPlunder()
    {
        using var game = new PlayerRun(veterans: true);
        var watch = Enumerable.Range(0, 35).SelectMany(_ => new[] { "wait 1", "show lb_AlarmMsg", "show PlunderTime" }).ToArray();
        var aldo = Task.Run(() => game.RunOnAnotherDevice(Open(Join("Aldo")).Then("click BtnSummerEventCity_4").Then(watch)));
        Task.Delay(3000).Wait();
        var b = game.Run(Enter("Bea").Then("click VBtnWorld", "wait 1", "click ECITY_NAME_7", "wait 1", "click btn3", "click Okbtn", "wait 1",
            "click VBtEventBattle", "wait 2", "click VBtnSkill4", "click Okbtn", "wait 1", "click VBtnSkill4", "click BtnSummerEventCity_4",
            "wait 1", "show VMAlarmPopup"));
        var a = aldo.Result;
        Assert.Contains("lb_AlarmMsg \"Your skill struck Aldo.\"", b[^1]);
        Assert.Contains(a, x => x.Contains("lb_AlarmMsg \"Bea sabotaged you: your plunder waits longer.\""));
        Assert.Contains(a, x => Regex.IsMatch(x, "PlunderTime \"Plunder in (01:00|00:5[0-9])\""));   // 0 -> 60 s
    }

    // Aldo (country 1) joins, scans and takes city 4, then watches his map. Bea moves to Alexandria (country 2) and joins at her
    // capital, city 2: Aldo's map shows her there. She moves into city 4, where Aldo is: an attack, 300 soldiers against 300, the
    // attacker wins on a tie. City 4 is country 2's with Bea in it; Aldo is told and is back at his capital.
    [Fact]
    public void APlayerOfAnotherCountryJoinsAndBeatsThePlayerInTheCityShesMovingTo()
    {
        using var game = new PlayerRun(veterans: true);
        var watch = Enumerable.Range(0, 35).SelectMany(_ => new[] { "wait 1", "show lb_AlarmMsg", "show BtnSummerEventCity_2" }).ToArray();
        var aldo = Task.Run(() => game.RunOnAnotherDevice(Open(Join("Aldo")).Then("click VBtnScan", "click Okbtn", "wait 1", "click BtnSummerEventCity_4")
            .Then(watch).Then("show BtnSummerEventCity_1", "show BtnSummerEventCity_4")));
        Task.Delay(3000).Wait();
        var b = game.Run(Enter("Bea").Then("click VBtnWorld", "wait 1", "click ECITY_NAME_7", "wait 1", "click btn3", "click Okbtn", "wait 1",
            "click VBtEventBattle", "wait 2", "click BtnSummerEventCity_4", "wait 1", "show VMAlarmPopup", "show BtnSummerEventCity_4"));
        var a = aldo.Result;
        Assert.Contains("lb_AlarmMsg \"You beat Aldo.\"", b[^2]);
        Assert.Contains("Flag sprite areaplag02", b[^1]);
        Assert.Contains(a, x => x.Contains("Flag sprite areaplag02\n  Remain \"1\""));   // Bea at city 2
        Assert.Contains(a, x => x.Contains("lb_AlarmMsg \"Bea beat you: you are back at your capital.\""));
        Assert.Contains("Remain \"1\"", a[^2]);   // Aldo
        Assert.Contains("Flag sprite areaplag02\n  Remain \"1\"", a[^1]);   // Bea
    }
}
