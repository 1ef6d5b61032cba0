using Xunit;

// The heroes' equipment, gem, growth and awakening jobs (notes/jobs.md 2.F, the rows after the formation): a veteran character
// (seed.json "Veteran": level 70, every Config.Update_* feature on; heroes Marcus, Lucius, Gaius; parts: swords +1 and +3 and an
// armor in the storage, a helmet worn by Marcus) enters the city.
public static class EquipmentGemJobs
{
    static string[] Enter(string who, params string[] more) => City.SignUpAndEnter(who + "@mail.test", who).Then(more);

    // The forge (VBuild7), equipment (btn2, large popup 9, EquipmentItemTab).
    public class Equipment
    {
        static readonly string[] Open = { "click VBuild7", "click btn2", "wait 1" };

        // The sword slot lists the three swords (the iron one first); the bronze +3 one is compared with the empty slot and worn
        // (Item.EQUIP -> ITEM_EQUIP), taken off again (Item.DISMOUNT), then the helmet too with everything (Item.ALLDISMOUNT).
        [Fact]
        public void APartIsWornTakenOffAndAllTakenOff()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Armatus", Open).Then("click EquipmentButton1", "click EquipmentItemBtn2", "show NewEquipment",
                "click EquipBtn", "wait 1", "show EquipmentTap(Clone)", "click EquipmentOffBtn", "wait 1", "show Tap2",
                "click EquipmentAllOffBtn", "wait 1", "show Tap2"));
            Assert.DoesNotContain("error:", string.Join("\n", o));
            Assert.Contains("ITEM_LEVEL_LABLE \"Strength +3\"\n  ITEM_ADDEFFECT2 \"Normal Attack 14\"", o[^10]);
            Assert.Contains("lb_itemName \"Bronze Sword +3\"\n          lb_EquipmentHeroName \"Marcus\"", o[^7]);
            Assert.Contains("lb_itemName \"Bronze Sword +1\"\n          lb_EquipmentHeroName \"\"", o[^7]);
            Assert.Contains("EquipmentButton1 (button)\n      spEquipItem sprite parts_1\n    EquipmentButton2 (button)\n      spEquipItem sprite parts_2", o[^7]);
            Assert.Contains("EquipmentButton1 (button)\n  EquipmentButton2 (button)\n    spEquipItem sprite parts_2", o[^4]);
            Assert.Contains("EquipmentButton2 (button)\n  EquipmentButton3", o[^1]);
        }

        // Taking off with no worn piece picked is refused on the spot (ERROR_180102).
        [Fact]
        public void TakingOffWithNoSlotPickedIsRefused()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Nudus", Open).Then("click EquipmentOffBtn", "show lb_MsgText"));
            Assert.Contains("\"Pick a worn piece first.\"", o[^1]);
        }
    }

    // The training grounds (VBuild2-1), training (btn1), then the growth tab (VLargePopupBtn4, large popup 15, NurtureTap).
    public class Growth
    {
        static readonly string[] Open = { "click VBuild2-1", "click btn1", "wait 1", "click VLargePopupBtn4", "wait 1" };

        // The exploit re-roll (level 70 x 10 = 700 exploit) is refused with the seed's 200; the 20 gold one rolls each stat +8
        // (eheroresetstat 1: Hero.RESETSTAT), the first time for the free re-roll, and the rolled stats are kept (Hero.CHANGESTAT).
        // The next one costs its gold; the VIP 1 one is refused at VIP 0.
        [Fact]
        public void StatsAreReRolledForGoldAndKept()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Crescens", Open).Then("click GowupChangeBtn", "show lb_MsgText", "click Okbtn", "click NurtureLvBtn3/VIP_Lock",
                "show NurtureLvBtn3", "click NurtureLvBtn2",
                "click GowupChangeBtn", "wait 1", "show Tap3", "show lb_UIPoint", "click GowupREPLACEBtn", "wait 1", "show Tap3", "click GowupChangeBtn",
                "wait 1", "show lb_UIPoint", "click NurtureLvBtn3", "click GowupChangeBtn", "wait 1", "show VMMsgPopup", "show lb_UIPoint"));
            Assert.DoesNotContain("error:", string.Join("\n", o));
            Assert.Contains("\"Not enough exploit.\"", o[^20]);
            // The VIP 3 re-roll is locked at VIP 0: its lock takes the tap.
            Assert.Contains("NurtureLvBtn3 unchecked (button)\n  lb_btnName \"Gold+\"\n  lb_Cost \"50 gold\"\n  VIP_Lock sprite (button)", o[^17]);
            Assert.Contains("UI_GROWUP_HERO_ATTRIBUTE_SEE \"Free re-rolls: 0\"", o[^13]);
            Assert.Contains("lb_ATKvalue \"50+50(max)\"", o[^13]);
            Assert.Contains("lb_ATKvalueChange \"50+58(max)\"", o[^13]);
            Assert.Contains("GowupREPLACEBtn (button)", o[^13]);
            Assert.Contains("lb_UIPoint \"10,000\"", o[^12]);
            Assert.Contains("lb_ATKvalue \"50+58(max)\"", o[^9]);
            Assert.Contains("lb_ATKvalueChange \"50+ ?\"", o[^9]);
            Assert.Contains("lb_UIPoint \"9,980\"", o[^6]);
            Assert.Contains("lb_MsgText \"Your VIP level is too low for this.\"", o[^2]);
            Assert.Contains("lb_UIPoint \"9,980\"", o[^1]);
        }

        // Flavius (level 55) is reborn after the confirmation (Hero.REBIRTH): level 1, the next rebirth from level 52.
        [Fact]
        public void AHeroPastLevel51IsReborn()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Renatus", Open).Then("click HeroSelectBtn4", "click NurtureGrowupBtn", "show lb_MsgText", "click Okbtn",
                "wait 1", "show Tap2"));
            Assert.Contains("\"Rebirth this hero?\"", o[^4]);
            Assert.Contains("lb_NurtureHeroLevel \"1\"", o[^1]);
            Assert.Contains("UI_GROWUP_REBORN_TIPS \"Rebirth from level 52\"\n  NurtureGrowupBtn (button off)", o[^1]);
        }
    }

    // The forge (VBuild7), equipment (btn2), then the gem tab (VLargePopupBtn5, large popup 56, GemTab; the veteran has 4 rubies
    // and 2 sapphires of level 1, 2 diamonds, and an iron sword with a ruby in socket 1, socket 2 empty, socket 3 closed).
    public class Gems
    {
        static readonly string[] Open = { "click VBuild7", "click btn2", "wait 1", "click VLargePopupBtn5", "wait 1" };

        // A second ruby is refused (one gem of a kind a part, ERROR_490505); a sapphire is set in socket 2 for 100 coins
        // (Jewelry.EQUIP), socket 3 opened with a diamond (Jewelry.OPEN), the ruby taken out for 10 gold (Jewelry.DISMOUNT).
        [Fact]
        public void GemsAreSetInAPartTakenOutAndASocketOpened()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Gemma", Open).Then("click item1", "click jewelry01", "click ItemJew2", "show lb_MsgText", "click Okbtn",
                "click jewelry03", "click ItemJew2", "show lb_MsgText", "click Okbtn", "wait 1", "click ItemJew3", "click Okbtn", "wait 1",
                "click ItemJew1", "show lb_MsgText", "click Okbtn", "wait 1", "show Enchant/Tap2", "show lb_UICoin"));
            Assert.DoesNotContain("error:", string.Join("\n", o));
            Assert.Contains("\"A gem of that kind is already set in this part.\"", o[^16]);
            Assert.Contains("\"Set Sapphire (+5) for 100 coins? (Coins: 500000)\"", o[^12]);
            Assert.Contains("\"Remove Ruby (+5) for 10 gold? (Gold: 10000)\"", o[^5]);
            Assert.Contains("ItemJew1 (button)\n      lb_Jew \"\"\n    ItemJew2 (button)\n      lb_Jew \"Sapphire(+5)\"", o[^2]);
            Assert.Contains("ItemJew3 (button)\n      lb_Jew \"\"\n  LabelSystem", o[^2]);
            Assert.Contains("UI_GEM_DIAMOND \"Diamonds: 1\"", o[^2]);
            Assert.Contains("\"499,900\"", o[^1]);
        }

        // Three level-1 rubies make a level-2 one (Jewelry.COMPOSITION); the ruby left is exchanged for a sapphire for 100 coins
        // (Jewelry.CHANGE).
        [Fact]
        public void GemsAreComposedAndExchanged()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Iaspis", Open).Then("click GemTabbtn2", "wait 1", "show Compose", "click ComposeBtn", "wait 1",
                "show Compose", "click GemTabbtn3", "wait 1", "click ChangeBtn", "show lb_MsgText", "click Okbtn", "wait 1", "show Change/Tap2"));
            Assert.DoesNotContain("error:", string.Join("\n", o));
            Assert.Contains("lb_HeveGemCount \"Have 4 / need 3\"\n      ComposeBtn (button)", o[^11]);
            Assert.Contains("lb_Gem \"Lv.2 attack gem +10 (x1)\"", o[^8]);
            Assert.Contains("lb_HeveGemCount \"Have 1 / need 3\"\n  Tap2", o[^8]);
            Assert.Contains("\"Exchange 1 for Lv.1 defence gem for 100 coins? (Coins: 500000)\"", o[^4]);
            Assert.DoesNotContain("jewelry01", o[^1]);
            Assert.Contains("lb_Gem \"Lv.1 defence gem +5 (x3)\"", o[^1]);
        }
    }

    // The training grounds (VBuild2-1), training (btn1), then awakening (VLargePopupBtn3, large popup 58, ArousalTap): Flavius
    // (ehero 7, awakened as ehero 8 for 3 of each awakening item; the veteran holds 5 of each) is the one hero listed.
    public class Awakening
    {
        // The insignias are fed twice (Hero.AWAKENING_COUNT: 3, then nothing once enough), the wine and bread once; then the hero is
        // awakened (Hero.AWAKENING) and leaves the list.
        [Fact]
        public void AHeroIsFedItsItemsAndAwakened()
        {
            using var game = new PlayerRun(veterans: true);
            var o = game.Run(Enter("Vigilia", "click VBuild2-1", "click btn1", "wait 1", "click VLargePopupBtn3", "wait 1").Then(
                "show ArousalHeroInfor", "click InsigniaBtn", "wait 1", "click InsigniaBtn", "wait 1", "click WineBtn", "wait 1",
                "click BreadBtn", "wait 1", "show Tap2/Arousal", "click ArousalActiveBtn", "show lb_MsgText", "click Okbtn", "wait 1",
                "show ArousalTap(Clone)"));
            Assert.DoesNotContain("error:", string.Join("\n", o));
            Assert.Contains("lb_ArousalBeforeHeroName \"Flavius\"", o[^15]);
            Assert.Contains("lb_ArousalAfterHeroName \"Flavius the Awakened\"", o[^15]);
            Assert.Contains("HaveInsignia \"2\"\n  InsigniaMin \"3\"\n  InsigniaMax \"/ 3\"", o[^6]);
            Assert.Contains("ArousalActiveBtn (button)", o[^6]);
            Assert.Contains("\"Awaken this hero?\"", o[^4]);
            Assert.Contains("ArousalMag1 \"No hero can be awakened.\"", o[^1]);
        }
    }
}
