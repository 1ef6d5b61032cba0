using System;
using System.Threading.Tasks;
using Xunit;

// The caravan trade (notes/jobs.md 2.K, large popup 5 from the trade building VBuild11, VCommerceTap), items, chests, roulettes
// and the gold shop (2.M). Veteran characters: the trade building needs a level.
public static class TradeShopJobs
{
    // Caravans: Ann sends one from her own area (Bob's castle, btn2: Trade.SEND) and sees it in her sent tab; Bob, in his trade tab
    // the while, gets it by the server's push (TRADE_RECEIVE), sends one back and answers; Ann's tab hears of it by the next pushes. A caravan
    // brings both sides worldconfig TraderDefaultProfit (500) coins and uses up one of the day's caravans (etrade: one each way).
    public class Caravan
    {
        static readonly string[] OpenTrade = { "click VBuild11", "click btn1", "wait 1" };
        static readonly string[] SendToBob = { "click VBtnLocal", "wait 1", "click VBtnCastle1", "wait 1", "click btn2", "wait 1", "show VMAlarmPopup",
            "click VBtnCastle2", "wait 1", "click btn1", "wait 1" };

        static string[] BobAgain(params string[] then) =>
            Start.NextStart.Then("click LastServerBtn1", "click Okbtn", "wait 2", "click SeasonPopup/CloseBtn").Then(OpenTrade).Then(then);

        [Fact]
        public void ACaravanSentFromTheAreaReachesTheOtherPlayerWhoAcceptsItAndBothGainCoins()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(City.SignUpAndEnter("bob@mail.test", "Bob"));
            var bob = Task.Run(() => game.Run(BobAgain("wait 22", "show CommerceTap(Clone)", "click CARAVANBtn", "wait 1", "click CARAVANBtn", "wait 1",
                "show VMMsgPopup", "click Okbtn", "click CommerceAgreeBtn", "wait 1", "show VMAlarmPopup",
                "show CommerceTap(Clone)", "show lb_UICoin")));
            var a = game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then(SendToBob).Then(OpenTrade).Then(
                "show CommerceTap(Clone)", "wait 18", "show CommerceTap(Clone)", "show lb_UICoin"));
            var b = bob.Result;
            Assert.Contains("lb_AlarmMsg \"The caravan has set out.\"", a[^12]);
            Assert.Contains("Tab3_Active_NameText \"Bob\"\n      Tab3_Active_StipendText \"500\"", a[^4]);
            Assert.Contains("Tab2_Active_NameText \"Ann\"\n      Tab2_Active_StipendText \"500\"", b[^12]);
            Assert.Contains("Trader1 checked (button)\n      ConquestPlayerName \"Ann\"", b[^12]);
            Assert.Contains("lb_MsgText \"You already have a caravan out.\"", b[^7]);   // a second one sent back
            Assert.Contains("lb_AlarmMsg \"The trade is done: +500 coins.\"", b[^3]);
            Assert.Contains("Tab2_Disable_TraderMinText \"0\"", b[^2]);
            Assert.Contains("Tab3_Active_NameText \"Ann\"", b[^2]);   // Bob sent one back (CARAVANBtn: Trade.SEND)
            Assert.Contains("Tab3_Disable_TraderMinText \"0\"", a[^2]);   // Ann's caravan came back (TRADE_SACCEPT)
            Assert.Contains("Tab2_Active_NameText \"Bob\"", a[^2]);   // and Bob's reached her (TRADE_RECEIVE)
            Assert.Contains("\"500,500\"", a[^1]);
            Assert.Contains("\"500,500\"", b[^1]);
        }

        // Bob refuses: Ann's caravan comes home (TRADE_SREFUSE), and the day's caravan is not used up.
        [Fact]
        public void ARefusedCaravanComesBackUnused()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(City.SignUpAndEnter("bob@mail.test", "Bob"));
            var bob = Task.Run(() => game.Run(BobAgain("wait 22", "click CommercCancelBtn", "wait 1", "show CommerceTap(Clone)")));
            var a = game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then(SendToBob).Then(OpenTrade).Then(
                "show Tab3", "wait 18", "show Tab3", "show lb_UICoin"));
            Assert.Contains("UI_TRADE_NO_CARAVAN", bob.Result[^1]);
            Assert.Contains("Tab3_Active_NameText \"Bob\"", a[^4]);
            Assert.Contains("Tab3_Disable_TraderMinText \"1\"", a[^2]);
            Assert.Contains("\"500,000\"", a[^1]);
        }

        // Cid's caravan and Ann's wait for Bob, whose tab shows Ann's (Trader2); Ann calls hers back (Trade.SCANCEL) and Bob, his tab still
        // on it, accepts a caravan no longer waiting. Ann sends another and finishes it at once for worldconfig ForcingTradePoint (10) gold
        // (Trade.FORCETRADE): the profit is hers without Bob's answer, who refuses it too late and then sends his own to Cid. A third of
        // Ann's is refused till the day's reset (ERROR_130001_GL).
        [Fact]
        public void ACaravanIsCalledBackThenAnotherIsFinishedWithGold()
        {
            using var game = new PlayerRun(veterans: true);
            game.Run(City.SignUpAndEnter("bob@mail.test", "Bob"));
            game.RunOnAnotherDevice(City.SignUpAndEnter("cid@mail.test", "Cid").Then(SendToBob));
            var bob = Task.Run(() => game.Run(BobAgain("await ann-sent", "wait 2", "click Trader2", "signal bob-on-ann",
                "await ann-called-back", "click CommerceAgreeBtn", "wait 1", "show VMMsgPopup", "click Okbtn", "await ann-sent-again", "wait 2",
                "click Trader2", "signal bob-on-ann-again", "await ann-finished", "click CommercCancelBtn", "wait 1", "show VMMsgPopup", "click Okbtn",
                "click LargePopupButtons/CloseBtn", "click VBtnLocal", "wait 1", "click VBtnCastle2", "wait 1", "click btn2", "wait 1", "show VMAlarmPopup")));
            var annSends = Array.ConvertAll(SendToBob, c => c.Replace("VBtnCastle2", "VBtnCastle3"));   // her own castle, the area's third
            var a = game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then(annSends).Then("signal ann-sent").Then(OpenTrade).Then(
                "await bob-on-ann", "click ConquestFreeBtn", "wait 1", "signal ann-called-back", "show Tab3", "click LargePopupButtons/CloseBtn").Then(annSends).Then(OpenTrade).Then(
                "signal ann-sent-again", "await bob-on-ann-again", "click TaxCashUseBtn", "show lb_MsgText", "click Okbtn", "wait 1", "signal ann-finished",
                "show VMAlarmPopup", "show Tab3", "show lb_UICoin", "show lb_UIPoint",
                "click LargePopupButtons/CloseBtn", "click VBtnLocal", "wait 1", "click VBtnCastle1", "wait 1", "click btn2", "show lb_MsgText"));
            var b = bob.Result;
            Assert.Contains("lb_MsgText \"That caravan is no longer waiting.\"", b[^16]);
            Assert.Contains("lb_MsgText \"That caravan is no longer waiting.\"", b[^10]);   // refused (Trade.RREFUSE) once finished with gold
            Assert.Contains("lb_AlarmMsg \"The caravan has set out.\"", b[^1]);   // and Bob's own caravan to Cid goes
            Assert.Contains("Tab3_Disable_TraderMinText \"1\"", a[^31]);
            Assert.Contains("\"Finish the trade now for gold? (You have 10000 gold.)\"", a[^14]);
            Assert.Contains("lb_AlarmMsg \"coins: +500\"", a[^11]);
            Assert.Contains("Tab3_Disable_TraderMinText \"0\"", a[^10]);
            Assert.Contains("\"500,500\"", a[^9]);
            Assert.Contains("\"9,990\"", a[^8]);
            Assert.Matches("lb_MsgText \"No caravans left today\\. More in (\\d+h )?\\d+m\\.\"", a[^1]);   // the day's caravans are used up
        }
    }

    // The storage (VBuild4, btn1: large popup 6, StorageTab) of a veteran: a temporary speed-up in the temporary bag, the Bronze Sword +3
    // among the parts.
    public class Storage
    {
        static readonly string[] OpenStorage = { "click VBuild4", "click btn1", "wait 1" };

        // Taking the temporary speed-up (Item.REGISTER) moves it into the storage: the bag counts one more, the temporary tab is empty.
        [Fact]
        public void ATemporaryItemIsTakenIntoTheStorage()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("keep@mail.test", "Servius").Then(OpenStorage).Then("click StorageTabbtn4", "wait 1",
                "show StorageTap1", "show lb_warehouseGrid", "click StorageItemGetBtn", "wait 1", "show StorageTap(Clone)"));
            Assert.Contains("Item1 (button)\n        spStItem sprite item_1005", o[^5]);
            Assert.Contains("\"Bag: 9/50\"", o[^4]);
            Assert.DoesNotContain("Item1", o[^1]);
            Assert.Contains("lb_warehouseGrid \"Bag: 10/50\"", o[^1]);
        }

        // Taking a part back to level 1 from the storage (Item.DOWNGRADE to level 1) refunds each level: ereinforcement PNValue of
        // levels 2 and 1 (100, 0) x worldconfig PartsDownGradeRate 0.5.
        [Fact]
        public void APartIsTakenBackToLevelOneForARefund()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("refund@mail.test", "Servius").Then(OpenStorage).Then("click StorageTabbtn2", "wait 1",
                "click Item3", "show lb_itemStrengthenLevel", "click StorageItemDownBtn", "show lb_MsgText", "click Okbtn", "wait 1",
                "show VMAlarmPopup", "show lb_itemStrengthenLevel", "show lb_UICoin"));
            Assert.Contains("\"Level 3\"", o[^8]);
            Assert.Contains("\"Downgrade this gear for a refund?\"", o[^6]);
            Assert.Contains("lb_AlarmMsg \"Coins +50\"", o[^3]);
            Assert.Contains("\"Level 1\"", o[^2]);
            Assert.Contains("\"500,050\"", o[^1]);
        }
    }

    // The strengthen tab (VBuild7, btn1 the store, then VLargePopupBtn3: large popup 8, VStrengthenTab) of a veteran, whose forge wait runs full (IsWait 1).
    public class Strengthen
    {
        static readonly string[] OpenForge = { "click VBuild7", "click btn1", "wait 1", "click VLargePopupBtn3", "wait 1", "click ItemBtn4" };

        // The Bronze Sword +3 goes one level down (Item.DOWNGRADE) for 50 coins, then down to +1 after the confirmation.
        [Fact]
        public void APartGoesDownALevelThenDownToTheFirst()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("smith@mail.test", "Faber").Then(OpenForge).Then("click ItemDowngradeBtn", "wait 1",
                "show VMAlarmPopup", "show ITEM_LEVEL_LABLE", "click ItemDowngradeBtn2", "show lb_MsgText", "click Okbtn", "wait 1",
                "show ItemBtn4", "show lb_UICoin"));
            Assert.Contains("lb_AlarmMsg \"Coins +50\"", o[^8]);
            Assert.Contains("\"Strength+2 -> +3\"", o[^7]);
            Assert.Contains("\"Downgrade this gear for a refund?\"", o[^5]);
            Assert.Contains("lb_itemName \"Bronze Sword +1\"", o[^2]);
            Assert.Contains("\"500,050\"", o[^1]);
        }

        // The full forge wait (about 10 minutes) is finished for gold (Check.CheckStrengthTimeAcc -> WaittingTime.INIT): worldconfig
        // ReinforcementWaittingTimePoint 1 a whole minute left, + 1; strengthening is offered again.
        [Fact]
        public void TheForgeWaitIsFinishedForGold()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("hasty@mail.test", "Celer").Then(OpenForge).Then("show ItemUpgradeFastBtn",
                "click ItemUpgradeFastBtn", "show lb_MsgText", "click Okbtn", "wait 1", "show StrengthenTap(Clone)", "show lb_UIPoint"));
            Assert.Contains("UI_EQUIPSTRENGTH_BTN_FAST \"Speed up\"", o[^7]);
            Assert.Contains("\"Finish the forging now for 10 gold? (Gold: 10000)\"", o[^5]);
            Assert.Contains("UI_CD_MS_LIGHT \"\"\n  ItemUpgradeBtn (button)", o[^2]);
            Assert.DoesNotContain("ItemUpgradeFastBtn", o[^2]);
            Assert.Contains("\"9,990\"", o[^1]);
        }

        // Bragging the sword in the all channel (BoastItem, ChatTypeBtn1: Chattting.SENDMSG, IsSystem 600): Ann, in the chat, sees it.
        [Fact]
        public void AnItemBraggedInTheAllChannelReachesTheOtherPlayersChat()
        {
            using var game = new PlayerRun(veterans: true);
            var ann = Task.Run(() => game.RunOnAnotherDevice(City.SignUpAndEnter("ann@mail.test", "Ann").Then("click VBtnChatting", "wait 16", "show Chat")));
            var o = game.Run(City.SignUpAndEnter("brag@mail.test", "Jactator").Then("wait 2").Then(OpenForge).Then("click BoastItem", "show JumpBtn",
                "click ChatTypeBtn1", "wait 1", "show JumpBtn"));
            var a = ann.Result;
            Assert.Contains("ChatTypeBtn1 (button)", o[^4]);
            Assert.Contains("no active object JumpBtn", o[^1]);   // the channel picker closes on sending
            Assert.Contains("lb_chatMsg(Clone) \"[All] Jactator: [Bronze Sword]\"", a[^1]);
        }

        // The veteran's Gilded Helmet (grade 4: eitemgrade AddAbilityCount 3) has its three bonus slots drawn (Item.RESETABILITY), then
        // drawn anew for espendtable ResetAddAbilityPrice 20 gold; each draw is charged.
        [Fact]
        public void TheBonusAbilitiesOfAHelmetAreDrawnThenDrawnAnewForGold()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("draw@mail.test", "Sortitor").Then("click VBuild7", "click btn1", "wait 1", "click VLargePopupBtn3", "wait 1", "click ItemBtn6",
                "click ItemAbilityBtn", "show ItemAbilityTap", "click ItemAbilityChangeBtn", "show lb_MsgText", "click Okbtn", "wait 1",
                "show ItemAbilityTap", "click ItemAbilityChangeBtn", "show lb_MsgText", "click Okbtn", "wait 1", "show lb_UIPoint"));
            Assert.Contains("ITEM_NAME \"Gilded Helmet\"\n  lb_Itemaddability1 \"Open slot\"", o[^11]);
            Assert.Contains("\"Draw the bonus abilities?\"", o[^9]);
            Assert.DoesNotContain("Open slot", o[^6]);
            Assert.Matches("lb_Itemaddability3 \"(Attack|Defence|Critical) \\+([1-9]|10)%\"", o[^6]);
            Assert.Contains("\"Draw new bonus abilities for 20 gold?\"", o[^4]);
            Assert.Contains("\"9,960\"", o[^1]);
        }
    }

    // The treasure group (VBtnTaskbox: large popup 60 and its tabs; the chests are large popup 28, VTaskBoxTap).
    public class Treasure
    {
        static readonly string[] OpenChests = { "click VBtnTaskbox", "wait 1", "click VLargePopupBtn2", "wait 1" };

        // Five chests bought for 45 gold (treasureboxconfig: Player.BUYTBOX), then one opened (Player.OPENTBOX) for the 100 coins of
        // etreasureboxitem 1.
        [Fact]
        public void ChestsAreBoughtForGoldAndOneIsOpenedForCoins()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("chest@mail.test", "Arca").Then(OpenChests).Then("show Tap2", "click UI_CHEST_BTN2",
                "show lb_MsgText", "click Okbtn", "wait 1", "show TaskBoxTap(Clone)", "show lb_UIPoint", "click ChestBtn", "wait 1",
                "show UI_CHEST_NUM", "show lb_UICoin"));
            Assert.Contains("UI_CHEST_NUM \"My chests: 1\"", o[^11]);
            Assert.Contains("\"Buy for 45 gold? (Gold: 100)\"", o[^9]);
            Assert.Contains("UI_CHEST_DESC5 \"Bought today: 5, left: 5\"", o[^6]);
            Assert.Contains("UI_CHEST_NUM \"My chests: 6\"", o[^6]);
            Assert.Contains("\"55\"", o[^5]);
            Assert.Contains("\"My chests: 5\"", o[^2]);
            Assert.Contains("\"5,100\"", o[^1]);
        }

        // The jar board (large popup 60, VTreasureTab: Event.JARINFO): jar 3 opened with the day's free open wins the first prize, 500
        // coins (Event.JAROPEN); jar 5 costs espendtable OpenJarPrice 10 gold and wins 300 food; a new board (Event.JARINIT) for 1000
        // coins closes the jars again.
        [Fact]
        public void JarsAreOpenedFreeThenForGoldAndANewBoardIsBought()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("jar@mail.test", "Urna").Then("click VBtnTaskbox", "wait 1", "show lb_HaveTreasureCount",
                "click TreasureBtn3", "wait 1", "show TreasureBtn3", "show Item1", "show lb_UICoin", "click TreasureBtn5", "show lb_MsgText",
                "click Okbtn", "wait 1", "show Item2", "show lb_UIPoint", "show lb_UIFood", "click TreasureResetBtn", "wait 1",
                "show TreasureBtn3", "show Item1", "show lb_UICoin"));
            Assert.Contains("\"Free jars left: 1\"", o[^18]);
            Assert.Contains("spOpen sprite", o[^15]);
            Assert.Contains("spCk sprite\n  spItem sprite MoneyIcon1_1\n  lb_pn \"x500\"", o[^14]);
            Assert.Contains("\"5,500\"", o[^13]);
            Assert.Contains("\"Open this jar for 10 gold? (Gold: 100)\"", o[^11]);
            Assert.Contains("spCk sprite\n  spItem sprite FoodIcon2_1\n  lb_pn \"x300\"", o[^8]);
            Assert.Contains("\"90\"", o[^7]);
            Assert.Contains("\"3,300\"", o[^6]);
            Assert.Contains("spClose sprite", o[^3]);
            Assert.DoesNotContain("spCk", o[^2]);
            Assert.Contains("\"4,500\"", o[^1]);
        }

        // The wheel (VBtnRoulette: large popup 46, VRouletteTap; a veteran has it, isRoulette): after its first-time tip, an offering is
        // bought for playerconfig OfferingPrice 10 gold (Player.BUYOFFERING), then one is spun (Player.ROULETTE): the wheel runs, stops
        // on the slot the server drew and the setting panel comes back with one offering less.
        [Fact]
        public void AnOfferingIsBoughtForGoldAndSpunOnTheWheel()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("wheel@mail.test", "Fortuna").Then("click VBtnRoulette", "wait 3", "show TutorialLabel",
                "click tutoBoxCollider", "wait 1", "show AutoCheckBtn", "click SacrificeBuyBtn", "show lb_MsgText", "click Okbtn", "wait 1",
                "show AutoCheckBtn", "show UI_ROULETTE_GOLD_WORD", "click StartBtn", "wait 1", "show RouletteStarting", "wait 12",
                "show RouletteStarting", "show AutoCheckBtn"));
            Assert.Contains("\"Spend offerings on the wheel to win its prizes.\"", o[^16]);
            Assert.Contains("\"Offerings: 3\"", o[^13]);
            Assert.Contains("\"Buy 1 offerings for 10 gold? (Gold: 10000)\"", o[^11]);
            Assert.Contains("\"Offerings: 4\"", o[^8]);
            Assert.Contains("\"Gold: 9990\"", o[^7]);
            Assert.Contains("StopBtn (button)", o[^4]);
            Assert.DoesNotContain("StopBtn", o[^2]);
            Assert.Contains("\"Offerings: 3\"", o[^1]);
        }

        // The gold wheel (large popup 54, VGoldRouletteTap, Config.Update_Highroulette): a high offering for playerconfig
        // HighOfferingPrice 50 gold (Player.BUYHIGHOFFERING), spun (Player.HIGHROULETTE).
        [Fact]
        public void AHighOfferingIsBoughtAndSpunOnTheGoldWheel()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(City.SignUpAndEnter("gwheel@mail.test", "Plutus").Then("click VBtnRoulette", "wait 3", "click tutoBoxCollider",
                "wait 1", "click VLargePopupBtn4", "wait 1", "click SacrificeBuyBtn", "show lb_MsgText", "click Okbtn", "wait 1",
                "show AutoCheckBtn", "click StartBtn", "wait 12", "show AutoCheckBtn"));
            Assert.Contains("\"Buy 1 high offerings for 50 gold? (Gold: 10000)\"", o[^7]);
            Assert.Contains("\"High offerings: 1\"", o[^4]);
            Assert.Contains("\"High offerings: 0\"", o[^1]);
        }
    }

    // The gold shop (the HUD's gold, VCoin: large popup 36, VBuyGoldTab): the packs come from the server (Point.PtList); a purchase
    // asks for a billing key (Point.BillingKey) and goes to the store, whose stand-in answers unpaid: the purchase is not made and
    // the gold stays as it was.
    public class GoldShop
    {
        [Fact]
        public void AGoldPackIsOfferedButTheStoreDoesNotSellIt()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("gold@mail.test", "Midas").Then("click VCoin", "wait 1", "show GoldBtnGrid", "click CashBtn2",
                "show lb_MsgText", "click Okbtn", "wait 2", "show lb_MsgText", "show lb_UIPoint"));
            Assert.Contains("CashBtn2 (button)\n    Sprite (chashlv1) sprite\n    lb_gold \"500Gold\"\n    lb_bouns \"500\"\n    lb_price \"$4.99\"", o[^7]);
            Assert.Contains("\"Buy 500 gold for $4.99? (+50 bonus gold)\"", o[^5]);
            Assert.Contains("\"The purchase was not made.(billing not supported: gold_550 not bought)\"", o[^2]);
            Assert.Contains("\"100\"", o[^1]);
        }
    }
}
