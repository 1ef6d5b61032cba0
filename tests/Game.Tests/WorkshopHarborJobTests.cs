using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The workshop (notes/jobs.md 2.H): building 23's artisan visits (large popup 16, VVisitTab), the artisan guild (17, VAssociationTap)
// and the shipyard (18, VShipBuildingTab), from the start with the commands a person types. Veteran characters (level 70, the
// workshop at 70: the shipyard opens from 41; 500,000 coins, 10,000 gold). The workshop a new character starts with (WorkshopState):
// artisans 1-3 to visit, five visits a day, none met; shipwrights at levels 10 and 2 (shipyard level 12), ten builds a day.
// The harbor (2.I): the world map's port popup, its conquest, collection and giving up (HarborGroup).
// Amounts are the data's: artisanconfig (20 coins a player level a visit, 5 gold for new artisans), eartisan (50 gold to employ),
// eship (level n: costs n x 100, sells for n x 150), shipconfig (600 s between builds).
public static class WorkshopHarborJobs
{
    static readonly string[] OpenVisits = { "click VBuild13", "click btn1", "wait 1" };
    static readonly string[] OpenShipyard = { "click VBuild13", "click btn2", "wait 1" };

    public class Artisans
    {
        [Fact]
        public void TheVisitTabShowsTheMissionsTodaysArtisansAndTheVisitsLeft()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("art@mail.test", "Fabia").Then(OpenVisits).Then("show VMLargePopup"));
            Assert.Contains("Label \"Artisans\"", o[^1]);
            Assert.Contains("Label \"Shipbuilding\"", o[^1]);   // the third tab: the workshop is past level 40
            Assert.Contains("UI_GUILD_MASTER_NAME_1 \"Carpenter + Ropemaker\"\n      UI_GUILD_EVT_AWARD_MONEY_01 \"Reward: 7000 coins\"", o[^1]);
            Assert.Contains("UI_GUILD_RIGHT_TITLE \"Visits left today: 5\"", o[^1]);
            Assert.Matches("SelectVisit1 checked \\(button\\)\\s*spArtisan sprite artisan_1\\s*lb_Name \"Carpenter\"", o[^1]);
            Assert.Contains("lb_Name \"Sailmaker\"", o[^1]);
        }

        // Meeting Carpenter too completes the easy mission (eartisanevent 1: level 70 x 100 coins), which pays on top of the visit. The sixth visit of the day is
        // refused with the time to the daily reset (ERROR_430303_GL).
        [Fact]
        public void VisitingTheCheckedArtisanGivesCoinsAndListsTheMeeting()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("art@mail.test", "Fabia").Then(OpenVisits).Then("click SelectVisit2", "click VisitBtn",
                "wait 1", "show VMAlarmPopup", "show Visit", "show Meet", "show lb_UICoin", "click SelectVisit1", "click VisitBtn", "wait 1",
                "show VMAlarmPopup", "show lb_UICoin", "click VisitBtn", "wait 1", "click VisitBtn", "wait 1", "click VisitBtn", "wait 1",
                "click VisitBtn", "show lb_MsgText"));
            Assert.Contains("lb_AlarmMsg \"The artisan gave you 1400 coins.\"", o[^17]);
            Assert.Contains("\"Visits left today: 4\"", o[^16]);
            Assert.Matches("SelectVisit2 checked \\(button\\)\\s*spArtisan sprite artisan_2\\s*lb_Name \"Ropemaker\"\\s*spVisited", o[^16]);
            Assert.Matches("MeetArtistGO01 \\(button\\)\\s*spArtisan sprite artisan_2\\s*lb_Name \"Ropemaker\"", o[^15]);
            Assert.Contains("lb_UICoin \"501,400\"", o[^14]);
            Assert.Contains("lb_AlarmMsg \"Mission complete: 7000 coins.\"", o[^10]);
            Assert.Contains("lb_UICoin \"509,800\"", o[^9]);
            Assert.Matches("lb_MsgText \"No visits left today\\. More in (\\d+h )?\\d+m\\.\"", o[^1]);   // the sixth visit of the day
        }

        [Fact]
        public void NewArtisansCostFiveGoldAfterAsking()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("art@mail.test", "Fabia").Then(OpenVisits).Then("click RefreshBtn", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show Visit", "show lb_UIPoint"));
            Assert.Contains("lb_MsgText \"Call new artisans for 5 gold? (Gold: 10000)\"", o[^5]);
            Assert.Matches("lb_Name \"Caulker\"[\\s\\S]*lb_Name \"Blacksmith\"[\\s\\S]*lb_Name \"Cooper\"", o[^2]);
            Assert.Contains("lb_UIPoint \"9,995\"", o[^1]);
        }

        [Fact]
        public void TheGuildListsTheTwelveArtisansAndEmployingOneUnlocksIt()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("art@mail.test", "Fabia").Then(OpenVisits).Then("click VLargePopupBtn2", "wait 1",
                "show AssociationTap(Clone)", "click HeroGo05", "click MasterBuy", "wait 1", "show VMAlarmPopup", "show HeroGo05", "show lb_UIPoint",
                "click MasterBuy", "wait 1", "show VMAlarmPopup", "show lb_UIPoint"));
            Assert.Matches("HeroGo12 \\(button\\)\\s*spArtisan sprite artisan_12\\s*lb_Name \"Master builder\"\\s*spLock", o[^11]);
            Assert.Contains("UI_ASSOCIATION_COST \"Employ for 50 gold\"", o[^11]);
            Assert.Contains("lb_AlarmMsg \"Employed\"", o[^7]);
            Assert.DoesNotContain("spLock", o[^6]);
            Assert.Contains("lb_UIPoint \"9,950\"", o[^5]);
            // The employed artisan's button only tells so: no second hire, no second charge.
            Assert.Contains("lb_AlarmMsg \"This artisan is employed already.\"", o[^2]);
            Assert.Contains("lb_UIPoint \"9,950\"", o[^1]);
        }
    }

    // The client's rules the visits rest on (DaoUdWorkShop): the last five visits keep the newest, oldest first; the met artisans
    // come as a bit mask (bit n-1: artisan n).
    [Collection("Engine")]
    public class Rules
    {
        [Fact]
        public void TheLastFiveVisitsDropTheOldestAndTheMetMaskMarksArtisansByBit()
        {
            Download.StartLevel();
            try
            {
                var w = new Model.UserData.Dao.DaoUdWorkShop();
                for (int id = 1; id <= 6; id++) w.AddLastVisitArtisan(id);
                Assert.Equal(new[] { 2, 3, 4, 5, 6 }, System.Linq.Enumerable.Select(w.GetLastVisitArtisan(), a => a.idx));
                w.SetMeetArtisanInfo(5);
                var met = w.GetMeetArtisanInfor();
                Assert.Equal(1, met[0].idx);
                Assert.Null(met[1]);
                Assert.Equal(3, met[2].idx);
                Assert.Null(met[11]);
            }
            finally { EngineHost.Reset(); }
        }
    }

    public class Shipyard
    {
        [Fact]
        public void TheShipyardShowsTheShipwrightsAndRebirthSetsTheFirstBackToLevelOne()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("yard@mail.test", "Nerva").Then(OpenShipyard).Then("show Workers", "show WorkerInfo",
                "show UI_SHIPBUILDING_INFO", "click RebornBtn", "show VMMsgPopup", "click Okbtn", "wait 1", "show WorkerInfo", "show Worker01"));
            Assert.Matches("Worker01 \\(button\\)\\s*spWorker sprite worker_10\\s*lb_Level \"Lv.10\"\\s*Worker02 \\(button\\)\\s*spWorker sprite worker_2", o[^9]);
            Assert.Matches("Worker03 \\(button\\)\\s*lb_Level \"\"\\s*spLock", o[^9]);
            Assert.Contains("UI_SHIPBUILDING_TIPS \"Level 10\"", o[^8]);
            Assert.Contains("UI_SHIPBUILDING_TIPS_FUNC1 \"Skill 1: Steady hands\"", o[^8]);
            Assert.Contains("\"Shipyard level 12: success +2%, great success +2%. Ships sell for 180 coins (rising).\"", o[^7]);
            Assert.Contains("lb_MsgText \"Rebirth sets this shipwright back to level 1. Go on?\"", o[^5]);
            Assert.Contains("UI_SHIPBUILDING_TIPS \"Level 1\"\n  UI_SHIPBUILDING_TIPS_REBORN \"Reborn\"", o[^2]);
            Assert.DoesNotContain("RebornBtn", o[^2]);
            Assert.Contains("lb_Level \"Lv.1\"", o[^1]);
        }

        // Alone: the build opens a room with the player only; starting it plays the result's steps, then the cooldown runs.
        [Fact]
        public void BuildingAShipAlonePlaysTheResultAndStartsTheCooldown()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("yard@mail.test", "Nerva").Then(OpenShipyard).Then("click BtnShipList3",
                "show UI_SHIPBUILDING_SHIP_DETAIL_1", "click ShipBuildingBtn", "wait 1", "show Team", "click StartBtn", "wait 4",
                "show ResultAnimation", "show lb_UICoin", "show Basic", "wait 2.5", "show ResultAnimation", "show Worker02", "show UI_SHIPBUILDING_INFO"));
            Assert.Contains("\"Level 3 ship: costs 300 coins, sells for 450. Success 62%, great success 12%.\"", o[^13]);
            Assert.Contains("UI_SHIPBUILDING_START_MEMBER_NAME1 \"Nerva\"", o[^10]);
            Assert.Contains("StartBtn (button)", o[^10]);
            Assert.Contains("UI_SHIPBUILDING_CARTOON_AWARD_NUM \"1 ship(s) built\"", o[^7]);
            Assert.Contains("UI_SHIPBUILDING_CARTOON_MONEY \"450 coins\"", o[^7]);
            Assert.Contains("lb_UICoin \"500,150\"", o[^6]);
            Assert.Contains("UI_SHIPBUILDING_INFO2 \"Builds left today: 9/10\"", o[^5]);
            Assert.Matches("UI_SHIPBUILDING_CD \"Next build in 00:09:5\\d\"", o[^5]);
            Assert.Contains("UI_SHIPBUILDING_SHIP_BTN_BUILD \"Speed up\"", o[^5]);
            Assert.StartsWith("> show ResultAnimation\nno active object", o[^3]);
            Assert.Contains("lb_Level \"Lv.3\"", o[^2]);   // the ship's 30 experience: the level-2 shipwright past eshipworkerexp's 20
            Assert.Contains("\"Shipyard level 13: ", o[^1]);
        }

        // After the day's ten builds, the eleventh is refused with the time to the daily reset (ERROR_440503_GL).
        [Fact]
        public void SpeedingUpEndsTheCooldownForGold()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("yard@mail.test", "Nerva").Then(OpenShipyard).Then("click ShipBuildingBtn", "wait 1",
                "click StartBtn", "wait 7", "click ShipBuildingBtn", "show VMMsgPopup", "click Okbtn", "wait 1", "show Basic", "show lb_UIPoint")
                .Then(Enumerable.Range(2, 9).SelectMany(_ => new[] { "click ShipBuildingBtn", "wait 1", "click StartBtn", "wait 1",
                    "click ShipBuildingBtn", "click Okbtn", "wait 1" }).ToArray()).Then("click ShipBuildingBtn", "show lb_MsgText"));
            int more = 9 * 7 + 2;   // builds 2-10, each sped up, and the eleventh
            Assert.Contains("lb_MsgText \"Build now for 6 gold? (Gold: 10000)\"", o[^(5 + more)]);
            Assert.Contains("UI_SHIPBUILDING_CD \"\"", o[^(2 + more)]);
            Assert.Contains("UI_SHIPBUILDING_SHIP_BTN_BUILD \"Build\"", o[^(2 + more)]);
            Assert.Contains("lb_UIPoint \"9,994\"", o[^(1 + more)]);
            Assert.Matches("lb_MsgText \"No builds left today\\. More in (\\d+h )?\\d+m\\.\"", o[^1]);
        }

        // Two players at once: Nerva opens a team room (the server pushes it to Otho's room list), picks a make mode; Otho joins
        // (Nerva's room shows him), quits (it shows him gone), joins again and is sent out; Nerva dismisses the room.
        [Fact]
        public void ATeamRoomIsJoinedLeftAndKickedFromAndDismissed()
        {
            using var game = new PlayerRun(veterans: true);
            var nerva = Task.Run(() => game.Run(City.SignUpAndEnter("yard@mail.test", "Nerva").Then(OpenShipyard).Then("wait 4",
                "click ShipTeamBtn", "show TeamCreate", "click CreateBtn", "wait 1", "click ExpUpbtn1", "wait 9", "show Team", "wait 5",
                "show Player", "show UI_SHIPBUILDING_TEAM_ITEM_PER", "wait 7", "click Player2", "wait 1", "show Player", "show UI_SHIPBUILDING_TEAM_ITEM_PER",
                "click DismissBtn", "wait 1", "show Basic")));
            var otho = Task.Run(() => game.RunOnAnotherDevice(City.SignUpAndEnter("ship@mail.test", "Otho").Then(OpenShipyard).Then(
                "click ShipTeamBtn", "wait 9", "show RoomList", "click BtnShipRoomList0", "wait 1", "show Team", "wait 7", "click QuitBtn",
                "wait 1", "show Basic", "wait 4", "click ShipTeamBtn", "wait 1", "show RoomList", "click BtnShipRoomList0", "wait 9", "show VMMsgPopup")));
            var n = nerva.Result;
            var o = otho.Result;
            Assert.Contains("UI_SHIPBUILDING_TEAM_LATEST \"Ship: Merchant ship\"", n[^17]);
            Assert.Contains("ExpUpbtn1 checked", n[^12]);
            Assert.Contains("UI_SHIPBUILDING_START_MEMBER_NAME2 \"Otho\"", n[^12]);
            Assert.Contains("\"Success 64%, great success 14%\"", n[^12]);   // the ship's 60/10 and each member's skills' +2/+2
            Assert.DoesNotContain("Otho", n[^10]);
            Assert.Contains("\"Success 62%, great success 12%\"", n[^9]);   // alone again (MAKESHIP_EXIT): the ship's and Nerva's
            Assert.DoesNotContain("Otho", n[^5]);
            Assert.Contains("\"Success 62%, great success 12%\"", n[^4]);   // and after the kick (MAKESHIP_KICK)
            Assert.Contains("ShipBuildingBtn (button)", n[^1]);
            Assert.Matches("lb_NickName \"Nerva\"\\s*lb_ShipName \"Merchant ship\"\\s*lb_MemberCount \"1/3\"", o[^15]);
            Assert.Contains("UI_SHIPBUILDING_START_MEMBER_NAME1 \"Nerva\"", o[^12]);
            Assert.Contains("\"Success 64%, great success 14%\"", o[^12]);
            Assert.Contains("QuitBtn (button)", o[^12]);
            Assert.DoesNotContain("StartBtn", o[^12]);
            Assert.Contains("ShipBuildingBtn (button)", o[^8]);
            Assert.Contains("lb_MemberCount \"1/3\"", o[^4]);   // the listed room's count, sent after the list
            Assert.Contains("lb_MsgText \"Nerva sent you out of the room.\"", o[^1]);
        }
    }

    // The harbor (notes/jobs.md 2.I): the ports on the world map (eharbor 1, Ostia: shown from the start, ShowEBattleArmyID 0).
    public class Harbor
    {
        // The popup quotes the goods (the player's level x eharbor's FoodPN, CoinPN...) and the holder (none yet); collecting needs a guild.
        [Fact]
        public void TappingAPortAsksForItAndTheHarborPopupShowsItsGoodsAndHolder()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("port@mail.test", "Galba").Then("click VBtnWorld", "wait 1", "show EHARBOR_NAME_1",
                "click EHARBOR_NAME_1", "wait 1", "show VMSmallPopup", "click btn5", "show VMMsgPopup"));
            Assert.Contains("Label \"Ostia\"", o[^6]);
            Assert.Contains("lb_InputBuildingName \"Ostia\"", o[^3]);
            Assert.Contains("UI_MSGBOX_PORT_PRODUCT \"Food: 140\"\n      UI_MSGBOX_PORT_PRODUCT2 \"Coins: 210\"", o[^3]);
            Assert.Contains("UI_MSGBOX_PORT_OWER \"Held by: \"", o[^3]);
            Assert.Contains("lb_MsgText \"Join a guild to collect from a port.\"", o[^1]);
        }

        // A port is conquered by a guild whose member beat the harbor's guards (eharbor ReceiveEBattleArmyID: army 1, the Bandit Camp);
        // the holding guild's members collect once a day (the popup's quote, gold the port's Point; a second time, the time to the
        // reset: ERROR_350502_GL; again after midnight UTC) and its master gives the port up.
        [Fact]
        public void AGuildConquersAPortCollectsItsGoodsAndGivesItUp()
        {
            string[] fight = { "click VBuild6", "click btn1", "wait 1", "click HeroSelectBtn1", "click FormationHeroBtn5", "wait 1", "click CloseBtn",
                "click VBtBattle", "wait 2", "click NPCUnitType1(Clone)", "wait 1", "click Battle_ATTACK_BTN", "wait 3", "click BattleSkipBtn", "wait 2",
                "click BattleOutBtn", "wait 2" };
            string[] guild = { "click VBtnCorps", "wait 1", "click btn2", "type NameInput Legio", "type MessageInput For Rome", "click EmblemBtn5",
                "click GuildCreateBtn", "wait 1", "click CloseBtn" };
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("port@mail.test", "Galba").Then(fight).Then(guild).Then("click VBtnWorld", "wait 1",
                "click EHARBOR_NAME_1", "wait 1", "click btn6", "wait 1", "show WorldProtPopup", "click btn_VClose", "click EHARBOR_NAME_1", "wait 1",
                "show UI_PORTWAR_LEFTTIMES", "click btn5", "wait 1", "show VMAlarmPopup", "show lb_UIPoint", "click btn5", "show lb_MsgText", "click Okbtn",
                PlayerRun.Clock("00:01"), "click btn_VClose", "click EHARBOR_NAME_1", "wait 1", "show UI_PORTWAR_LEFTTIMES", "click btn5", "wait 1", "show VMAlarmPopup",
                "click btn7", "wait 1", "show VMSmallPopup",
                "click EHARBOR_NAME_1", "wait 1", "show UI_PORTWAR_LEFTTIMES"));
            Assert.Contains("UI_MSGBOX_PORT_OWER \"Held by: Galba\"", o[^26]);
            Assert.Contains("\"Collections today: 1/1\"", o[^22]);
            Assert.Contains("lb_AlarmMsg \"The port sent 140 food, 210 coins, 70 exploit, 70 fame and 10 gold.\"", o[^19]);
            Assert.Contains("lb_UIPoint \"10,010\"", o[^18]);
            Assert.Matches("lb_MsgText \"The port's goods were collected today\\. Collect again in (\\d+h )?\\d+m\\.\"", o[^16]);   // a second collection
            Assert.Contains("\"Collections today: 1/1\"", o[^10]);   // the next day (UTC, on the server's clock)
            Assert.Contains("lb_AlarmMsg \"The port sent 140 food, 210 coins, 70 exploit, 70 fame and 10 gold.\"", o[^7]);
            Assert.StartsWith("> show VMSmallPopup\nno active object", o[^4]);
            Assert.Contains("\"Collections today: 0/0\"", o[^1]);
        }
    }
}
