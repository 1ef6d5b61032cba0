using System;
using System.Threading.Tasks;
using Xunit;

// The boss team battle's room list (notes/jobs.md L "Boss team battle: join room"): large popup 39 (TeamJoinTap) joins the lobby
// (CBattle.LOBBYJOIN -> CBATTLE_ROOMLIST) and lists its rooms (VConfederationRoom rows: boss, leader, members); the lobby's pushes
// keep it current (CBATTLE_USERCOUNT, CBATTLE_REMOVEROOM); a row joins its room (CBattle.JOINGAMEROOM -> the room, popup 40).
public static class TeamJoinJobs
{
    static string[] Enter(string nick) => City.SignUpAndEnter(nick.ToLowerInvariant() + "@mail.test", nick);

    static readonly string[] BossPopup = { "click VBtBattle", "wait 1", "click NPCUnitType4(Clone)", "wait 1", "click Battle_ATTACK_BTN", "wait 1" };

    public class RoomList
    {
        [Fact]
        public void ANewRoomComesToTheOpenListAPlayerJoinsItFromThereLeavesAndSeesItGoWhenItIsBrokenUp()
        {
            using var game = new PlayerRun();
            // Bea signs up first (player 1001) and opens the list, Aldo (1002) then makes his room
            var bea = Task.Run(() => game.RunOnAnotherDevice(Enter("Bea").Then(BossPopup).Then("click VLargePopupBtn2", "wait 1", "signal bea-lists",
                "await room-made", "wait 2", "show TeamJoinTap(Clone)", "click ConfederationRoomBtn1002", "wait 1", "show TeamRoomTap(Clone)",
                "click TEAM_OUtBtn", "wait 1", "show TeamJoinTap(Clone)", "signal bea-left", "await broken-up", "wait 2", "show TeamJoinTap(Clone)")));
            game.Run(new[] { "await bea-lists" }.Then(Enter("Aldo")).Then(BossPopup).Then("click TEAM_CreateBtn", "wait 1", "signal room-made",
                "await bea-left", "click TEAM_WithdrawalBtn", "wait 1", "signal broken-up"));
            var b = bea.Result;
            Assert.Contains("GROUPBOSS_1_NAME \"Gallic Warlord\"", b[^9]);   // the new room came to the open list
            Assert.Contains("TEAM_PlayerName \"Aldo\"", b[^9]);
            Assert.Contains("TEAM_HNUMBER \"1/4\"", b[^9]);
            Assert.Contains("PlayerName \"Aldo\"", b[^6]);
            Assert.Contains("PlayerName \"Bea\"", b[^6]);
            Assert.Contains("UI_TEAM_CUR_TEAM_NUMBER \"Members 2/4\"", b[^6]);
            Assert.Contains("TEAM_HNUMBER \"1/4\"", b[^3]);   // the list again after leaving: Aldo alone
            Assert.Contains("\nTeamJoinTap(Clone)\n", b[^1]);
            Assert.DoesNotContain("ConfederationRoomBtn1002", b[^1]);   // broken up
        }
    }
}
