using System;
using System.Threading.Tasks;
using Xunit;

// The boss team battle (notes/jobs.md L "Boss team battle"): the battle map's boss (ebattlearmy 4, NPCTypeID 1 -> ebattleboss 4,
// its army ebossarmy 4) opens the battle popup with the boss's attempts left (CBattle.COUNT); attacking it opens room creation (large
// popup 38, TeamCreateTap, CBattle.MAKEGAMEROOM) and the room (40, TeamRoomTap); its leader invites to chat, another player joins from
// the chat line (CBattle.JOINGAMEROOM), leaves (LEAVEGAMEROOM), rejoins, is kicked (KICK), the room is broken up (BREAKUP); the leader
// starts the fight (CBattle.START): the team playback (screen 5, VNPCMultiBattle) with the boss's rewards
// (exploit, awakening stone A), and leaves it back to the battle map.
public static class TeamBattleJobs
{
    static readonly string[] HeroInFormation = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn2", "click FormationHeroBtn5", "wait 1", "back" };
    static readonly string[] CreateRoom = { "click VBtBattle", "wait 1", "click NPCUnitType4(Clone)", "wait 1", "click Battle_ATTACK_BTN", "wait 1",
        "click TEAM_CreateBtn", "wait 1" };

    static string[] Enter(string nick) => City.SignUpAndEnter(nick.ToLowerInvariant() + "@mail.test", nick);

    public class Room
    {
        [Fact]
        public void TheLeaderCreatesARoomFightsTheBossWithItAndGetsItsRewards()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Aldo").Then(HeroInFormation).Then("click VBtBattle", "wait 1", "click NPCUnitType4(Clone)", "wait 1",
                "show lb_UI_MSGBOX_NPC_NUMLIMIT", "click Battle_ATTACK_BTN", "wait 1", "show TeamCreateTap(Clone)", "click TEAM_CreateBtn", "wait 1",
                "show TeamRoomTap(Clone)", "click TEAM_BattleStartBtn", "wait 2", "show VMBattlePlay(Clone)/Image", "click BattleSkipBtn", "wait 1",
                "show ResultPopUp", "click BattleOutBtn", "wait 1", "click NPCUnitType4(Clone)", "wait 1", "show lb_UI_MSGBOX_NPC_NUMLIMIT"));
            Assert.Contains("\"Attacks left today: 10\"", o[^18]);
            Assert.Contains("GROUPBOSS_1_NAME \"Gallic Warlord\"", o[^15]);
            Assert.Contains("PlayerName \"Aldo\"", o[^12]);
            Assert.Contains("UI_TEAM_CUR_TEAM_NUMBER \"Members 1/4\"", o[^12]);
            Assert.Contains("BattlePlayerName2 \"Gallic Warlord\"", o[^9]);
            Assert.Contains("lb_UI_SINGLEBATTLE_TYPE \"Your team defeated Gallic Warlord!\"", o[^6]);
            Assert.Contains("lb_UI_SINGLEBATTLE_RESULT \"Victory: the enemy is beaten\"", o[^6]);
            Assert.Contains("lb_BattleGetItemName \"Awakening stone A x1\\nExploit 100\"", o[^6]);
            Assert.Contains("\"Attacks left today: 9\"", o[^1]);
        }

        [Fact]
        public void AnotherPlayerJoinsFromTheChatInvitationLeavesRejoinsIsKickedAndTheRoomIsBrokenUp()
        {
            using var game = new PlayerRun();
            var aldo = Task.Run(() => game.RunOnAnotherDevice(Enter("Aldo").Then("signal aldo-in").Then(CreateRoom).Then("await bea-chats",
                "click TEAM_InviteBtn", "signal invited", "await bea-joined", "wait 1", "show TeamRoomTap(Clone)", "signal aldo-saw-bea",
                "await bea-rejoined", "wait 1", "click PlayerBtn1002", "click TEAM_GetOutBtn", "wait 1", "show UI_TEAM_CUR_TEAM_NUMBER",
                "signal bea-kicked", "click TEAM_WithdrawalBtn", "wait 1", "show VMMsgPopup", "signal broken-up")));
            // Aldo signs up first (player 1001), Bea second (1002)
            var bea = Task.Run(() => game.Run(new[] { "await aldo-in" }.Then(Enter("Bea")).Then("click VBtnChatting", "wait 1", "signal bea-chats",
                "await invited", "wait 2", "show UIChat", "click lb_chatMsg(Clone)", "wait 1", "show TeamRoomTap(Clone)", "signal bea-joined",
                "await aldo-saw-bea", "click TEAM_OUtBtn", "wait 1", "show VLargePopupBtn3", "click VBtnChatting", "wait 1",
                "click lb_chatMsg(Clone)", "wait 1", "signal bea-rejoined", "await bea-kicked", "wait 2", "show VMMsgPopup", "click Okbtn", "await broken-up", "wait 1", "click VBtnChatting", "wait 1",
                "click lb_chatMsg(Clone)", "wait 1", "show VMMsgPopup")));
            var a = aldo.Result;
            var b = bea.Result;
            Assert.Contains("lb_chat \"[Notice] Aldo calls for a team against Gallic Warlord (1/4)\"", b[^20]);
            Assert.Contains("PlayerName \"Bea\"", b[^17]);
            Assert.Contains("TEAM_OUtBtn (button)", b[^17]);
            Assert.DoesNotContain("TEAM_BattleStartBtn", b[^17]);
            Assert.Contains("no active object", b[^14]);   // out of the room: its tab is gone
            Assert.Contains("lb_MsgText \"Aldo sent you out of the room.\"", b[^8]);
            Assert.Contains("lb_MsgText \"This team room is gone.\"", b[^1]);   // its invitation again, once it is broken up
            Assert.Contains("PlayerName \"Bea\"", a[^9]);
            Assert.Contains("UI_TEAM_CUR_TEAM_NUMBER \"Members 2/4\"", a[^9]);
            Assert.Contains("UI_TEAM_CUR_TEAM_NUMBER \"Members 1/4\"", a[^4]);   // Bea kicked
            Assert.Contains("lb_MsgText \"The team has been broken up.\"", a[^1]);
        }
    }
}
