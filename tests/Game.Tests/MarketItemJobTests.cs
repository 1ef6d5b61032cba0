/*
 * Drives the Player through each market, storehouse and store job and checks what it printed.
 * Every test starts a PlayerRun, signs up a character with City.SignUpAndEnter, taps the building
 * with the class's Open array, then types the job's commands. Run returns one block per command,
 * starting with its "> command" echo, so o[^n] is the output of the command n places from the end
 * of the list. The amounts asserted are the seed's values put through the job, such as 5,000 coins
 * less a price.
 */
using Xunit;

// The market's and the storehouse's jobs (notes/jobs.md 2.K market, 2.M storage and store), each from the start with the commands a
// person types: a new character enters the city (seed: 5,000 coins, 3,000 food, 100 gold; the day's food price 1.5, yesterday's 1.2;
// items: Construction Speed-up x5, a Bronze Sword, a Treasure Box, a Reorganize Key Box; a bag of 50), taps the market (VBuild5) or
// the storehouse (VBuild4: btn1 storage, btn2 store). Amounts are the data's: emarket, enormalitem, etreasureboxitem, espendtable,
// eshopitem, ecashshopitem.
public static class MarketItemJobs
{
    public class Market
    {
        /// <summary>
        /// Building 5's first button opens the market popup; the wait gives its reply a frame to
        /// arrive.
        /// </summary>
        static readonly string[] OpenMarket = { "click VBuild5", "click btn1", "wait 1" };

        [Fact]
        public void BuyingFoodAtTheDaysPriceCountsAgainstTheDailyAmount()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("market@mail.test", "Mercator").Then(OpenMarket).Then("show Tap2", "click FoodBuyButton", "wait 1",
                "show Tap1", "show lb_UICoin", "show lb_UIFood"));
            // At 1.50 a unit, 100 food costs 100 × 1.5 = 150 coins.
            Assert.Contains("FoodBuyMinText \"Coins: 150\"\n  FoodBuyMaxText \"Food: 100\"\n  FoodBuyButton (button)", o[^6]);
            // Today's 1.50 is above yesterday's 1.2, hence the rising arrow and message.
            Assert.Contains("TradelaPrice \"1.50\"\n  FoodChangeImg sprite arrow04\n  TradeUpdown \"The price is rising!\"\n  TradelTradeMin \"100\"\n  TradelTradeMax \"1000\"", o[^3]);
            // 5,000 − 150 = 4,850 coins and 3,000 + 100 = 3,100 food, so the purchase took the
            // minimum amount of 100.
            Assert.Contains("lb_UICoin \"4,850\"", o[^2]);
            Assert.Contains("lb_UIFood \"3,100\"", o[^1]);
        }

        [Fact]
        public void TheBlackMarketPaysHalfOutsideTheDailyAmount()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("market@mail.test", "Mercator").Then(OpenMarket).Then("show GrundFoodSellMaxText",
                "click GrundFoodSellButton", "wait 1", "show TradelTradeMin", "show lb_UICoin", "show lb_UIFood"));
            // Half of the 150 coins that 100 food costs at the day's price.
            Assert.Contains("GrundFoodSellMaxText \"Coins: 75\"", o[^6]);
            Assert.Contains("TradelTradeMin \"0\"", o[^3]);
            // The 100 food sold for 75 coins: 5,000 + 75 and 3,000 − 100.
            Assert.Contains("lb_UICoin \"5,075\"", o[^2]);
            Assert.Contains("lb_UIFood \"2,900\"", o[^1]);
        }
    }

    public class Storage
    {
        /// <summary>
        /// Building 4's first button is the storage, its second (OpenStore) the store.
        /// </summary>
        static readonly string[] OpenStorage = { "click VBuild4", "click btn1", "wait 1" };

        [Fact]
        public void TheTabsListTheItemsOfTheirKindAndSellingAStackBringsItsPrice()
        {
            using var game = new PlayerRun();
            // Sixteen commands follow, so o[^16] is the first show and o[^1] the last, after
            // switching to tab 2.
            var o = game.Run(City.SignUpAndEnter("storage@mail.test", "Horatia").Then(OpenStorage).Then("show StorageTap(Clone)",
                "type StorageItemNumberBtn 9", "click StorageItemSellBtn", "show lb_MsgText", "click Okbtn", "type StorageItemNumberBtn 2",
                "click StorageItemSellBtn", "wait 1", "show VMAlarmPopup", "click StorageItemMaxNumBtn", "click StorageItemSellBtn", "wait 1",
                "show VMAlarmPopup", "show lb_UICoin", "click StorageTabbtn2", "show StorageTap(Clone)"));
            // The four seed items fill 4 of the bag's 50 slots.
            Assert.Contains("Item1 (button)\n          spStItem sprite item_1005", o[^16]);
            Assert.Contains("lb_warehouseGrid \"Bag: 4/50\"", o[^16]);
            Assert.Contains("lb_itemName \"Construction Speed-up\"\n  lb_itemCount \"X 5\"", o[^16]);
            Assert.Contains("lb_UI_STORAGE_LABEL5 \"Sells for 10 coins\"", o[^16]);
            // Asking to sell 9 of a stack of 5 is refused.
            Assert.Contains("lb_MsgText \"You do not have that many.\"", o[^13]);
            // Selling 2 at 10 coins each pays 20.
            Assert.Contains("lb_AlarmMsg \"Coins +20\"", o[^8]);
            // The max button then picks the 3 left, paying 30, for 5,000 + 20 + 30 = 5,050 in all.
            Assert.Contains("lb_AlarmMsg \"Coins +30\"", o[^4]);
            Assert.Contains("lb_UICoin \"5,050\"", o[^3]);
            Assert.Contains("lb_itemName \"Bronze Sword\"", o[^1]);
            Assert.Contains("lb_MainSkill \"Normal Attack +10\"\n    lb_SubSkill \"Skill Attack +5\"", o[^1]);
            // With the speed-up stack sold out, one slot fewer is used: 4 − 1 = 3.
            Assert.Contains("lb_warehouseGrid \"Bag: 3/50\"", o[^1]);
        }

        [Fact]
        public void OpeningTheKeyBoxShowsTheCongratulationAndItsSpeedUpsJoinTheStack()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("storage@mail.test", "Horatia").Then(OpenStorage).Then("click StorageTabbtn3", "show lb_itemName",
                "click StorageItemUseBtn", "wait 1", "show CongratulationPopup_Camera(Clone)", "click CongratulationPopup/CloseBtn", "wait 1",
                "click StorageTabbtn1", "show lb_itemCount"));
            Assert.Contains("lb_itemName \"Reorganize Key Box\"", o[^8]);
            Assert.Contains("UI_CONGRATULATION_TITLE \"Congratulations!\"", o[^5]);
            // The stack of 5 speed-ups grows to 7, so the box added 2.
            Assert.Contains("lb_itemCount \"X 7\"", o[^1]);
        }

        [Fact]
        public void ABagSlotIsBoughtForGold()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("storage@mail.test", "Horatia").Then(OpenStorage).Then("click StoragePlusBtn", "show VMMsgPopup",
                "click Okbtn", "wait 1", "show lb_warehouseGrid", "show lb_UIPoint"));
            Assert.Contains("lb_MsgText \"Add a bag slot for 100 gold?\"", o[^5]);
            // The bag grows from 50 to 51 slots, and the 100 gold is all spent.
            Assert.Contains("lb_warehouseGrid \"Bag: 4/51\"", o[^2]);
            Assert.Contains("lb_UIPoint \"0\"", o[^1]);
        }
    }

    public class Store
    {
        /// <summary>
        /// The second button opens the store, whose first tab is the coin shop.
        /// </summary>
        static readonly string[] OpenStore = { "click VBuild4", "click btn2", "wait 1" };

        [Fact]
        public void TheCoinShopSellsParts()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("store@mail.test", "Emptor").Then(OpenStore).Then("show StoreTap(Clone)", "click StorageItemDownBtn",
                "wait 1", "show UI_WAREHOUSE_GRID", "show lb_UICoin"));
            Assert.Contains("Item3 (button)\n          spStItem sprite parts_3", o[^5]);
            Assert.Contains("lb_ItemName \"Bronze Sword\"", o[^5]);
            Assert.Contains("UI_SHOP_BUY_MONEY \"500 coins\"", o[^5]);
            // The sword takes a fifth slot, and 5,000 − 500 leaves 4,500 coins.
            Assert.Contains("UI_WAREHOUSE_GRID \"Bag: 5/50\"", o[^2]);
            Assert.Contains("lb_UICoin \"4,500\"", o[^1]);
        }

        [Fact]
        public void TheGoldShopListsTodaysBoxesAndSellsOne()
        {
            using var game = new PlayerRun();
            var o = game.Run(City.SignUpAndEnter("store@mail.test", "Emptor").Then(OpenStore).Then("click StoreTabbtn4", "wait 1",
                "show StoreTap1", "show UI_VIPSHOP_COUNT", "click StorageItemDownBtn", "show VMMsgPopup", "click Okbtn", "wait 1",
                "show UI_VIPSHOP_COUNT", "show lb_UIPoint"));
            Assert.Contains("Item1 (button)\n        spStItem sprite treasure_1", o[^8]);
            // Three boxes may be bought today, and one purchase leaves 2/3.
            Assert.Contains("UI_VIPSHOP_COUNT \"3/3\"", o[^7]);
            Assert.Contains("lb_MsgText \"Spend 20 gold on Treasure Box? (Gold: 100)\"", o[^5]);
            Assert.Contains("UI_VIPSHOP_COUNT \"2/3\"", o[^2]);
            // 100 gold less the box's 20 leaves 80.
            Assert.Contains("lb_UIPoint \"80\"", o[^1]);
        }
    }
}
