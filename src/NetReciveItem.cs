/*
 * Applies item-related server replies that arrive as SmartFoxServer SFSObject payloads. Each Sc
 * handler reads fixed keys, writes the values into the UserDataManager singleton's Item, Player,
 * Colony, CashItem, Hero and Colosseum stores, then raises the matching NetworkEventDispatcher
 * event and sometimes an alarm popup. ConvertItem is the one mapping from a keyed item object to a
 * VoUdItem. The ScItemList overload that takes an array applies ConvertItem to each element, and
 * most handlers that receive whole items go through these two. Where a popup shows a change, the
 * shown amount is computed from the stored value before that value is overwritten. Optional fields
 * are guarded with IsNull checks and Config feature flags.
 */
using Sfs2X.Entities.Data;
using System;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// Reply keys are local to each handler: a key such as I1 means an owner hero ID in ScItemEquip, an
/// item ID in ScItemDismount and a nested item object in ScItemUpgrade. Read each key as the
/// handler that owns it defines it.
/// </summary>
public class NetReciveItem : NetReciveBase
{
	/// <summary>
	/// Converts one item object and hands it to the Item store's SetItem, then returns the
	/// converted item. A null from ConvertItem returns null before the store is touched.
	/// </summary>
	public VoUdItem AddItem(ISFSObject dt)
	{
		VoUdItem voItem = ConvertItem(dt);
		if(voItem == null)
		{
			return null;
		}

		UserDataManager.GetInstance().Item.SetItem(voItem);
		return voItem;
	}//AddItem

	/// <summary>
	/// Builds a new VoUdItem from I1 to I10 and stores nothing itself. I11 to I14 are read only
	/// when Config.Update_Jewelry is on, as jewelry indexes 1 to 4. I15 to I20 are read only when
	/// Config.Update_SetItem is on, as three int and double pairs with indexes 1 to 3. Callers
	/// decide whether the result reaches the store.
	/// </summary>
	public VoUdItem ConvertItem(ISFSObject dt)
	{
		VoUdItem voItem = new VoUdItem();

		// The owner item ID read here is the double that GetItem, DeleteItem and SetOwnerHeroID in
		// the other handlers use to find this item again. The owner hero ID is 0 when no hero
		// holds the item, the value the unequip handlers write.
		voItem.SetOwnerItemID(dt.GetDouble("I1"));
		voItem.SetOwnerHeroID(dt.GetDouble("I2"));
		voItem.SetEItemID(dt.GetInt("I3"));
		voItem.SetEItemTypeID(dt.GetInt("I4"));
		voItem.SetLevel(dt.GetInt("I5"));
		voItem.SetMainStat(dt.GetInt("I6"));
		voItem.SetSubStat(dt.GetInt("I7"));
		voItem.SetCount(dt.GetInt("I8"));
		// The temp flag and remaining time come in as ints. ScItemRegister later sets both to 0 on
		// the stored item, which turns it into a regular item.
		voItem.SetIsTempItem(dt.GetInt("I9"));
		voItem.SetRemainTime(dt.GetInt("I10"));

		// When a flag is off, its keys are never read, and the new VoUdItem keeps whatever its
		// constructor set for those fields.
		if (Config.Update_Jewelry)
		{
			voItem.SetEJewelryID(1, dt.GetInt("I11"));
			voItem.SetEJewelryID(2, dt.GetInt("I12"));
			voItem.SetEJewelryID(3, dt.GetInt("I13"));
			voItem.SetEJewelryID(4, dt.GetInt("I14"));
		}

		// Each call takes an int and a double from consecutive keys, so index 2 uses I17 and I18.
		// ScItemResetAddAbility rewrites the same three indexes on a stored item from its own
		// keys.
		if (Config.Update_SetItem)
		{
			voItem.SetAddAbility(1, dt.GetInt("I15"), dt.GetDouble("I16"));
			voItem.SetAddAbility(2, dt.GetInt("I17"), dt.GetDouble("I18"));
			voItem.SetAddAbility(3, dt.GetInt("I19"), dt.GetDouble("I20"));
		}

		return voItem;
	}//ConvertItem

	/// <summary>
	/// A null reply changes nothing. It1_a goes to ScItemList, which ignores a null array. It1_b is
	/// still stored as the parts item count after that, whether or not the array held anything.
	/// </summary>
	public void ScPartsItemList(ISFSObject dt)
	{
		if(dt == null)
		{
			return;
		}
		
		ISFSArray list = dt.GetSFSArray("It1_a");
		int inventoryItemCount = dt.GetInt("It1_b");
		
		ScItemList(list);
		
		UserDataManager.GetInstance().Item.SetPartsItemCount(inventoryItemCount);
	}//ScPartsItemList

	/// <summary>
	/// Converts and stores each element in order. A null array is ignored and an empty one stores
	/// nothing. Nothing here removes items, so an item the store holds but this array leaves out
	/// stays in the store. The other ScItemList overload takes the whole reply object and calls
	/// this one.
	/// </summary>
	public void ScItemList(ISFSArray isfsary)
	{
		if(isfsary == null)
		{
			return;
		}

		for (int i = 0; i < isfsary.Size(); i++)
		{
			ISFSObject c_dt = isfsary.GetSFSObject(i);
			VoUdItem voItem = ConvertItem(c_dt);
			UserDataManager.GetInstance().Item.SetItem(voItem);
		}
	}//ScItemList

	/// <summary>
	/// Sorts the caller's list in place, ascending by EPartType. For example, part types 3, 1, 2
	/// come out as 1, 2, 3. Items with equal part types compare as 0, and List.Sort is not stable,
	/// so their relative order may change. A null list throws.
	/// </summary>
	public void SortPartsItemList(List<VoUdItem> list)
	{
		list.Sort(delegate (VoUdItem x, VoUdItem y)
				{
					if(x.EPartType == y.EPartType) {
						return 0;
					}else if(x.EPartType > y.EPartType) {
						return 1;
					}
					return -1;
				}
				);
	}//SortPartsItemList

	//아이템 착용해제
	public void ScItemAddDismount(ISFSObject dt)
	{
		// I1 is an array of item IDs that are unequipped together. Each ID gets owner hero 0, the
		// same "no owner" value ScItemEquip and ScItemDismount write.
		double[] list = dt.GetDoubleArray("I1");
		for (int i = 0; i < list.Length; i++)
		{
			UserDataManager.GetInstance().Item.SetOwnerHeroID(list[i], 0);
		}

		// The inventory count is taken as sent by the server, not counted locally. Every
		// equip-related handler here overwrites it the same way before its event fires.
		int inventoryItemCount = dt.GetInt("I2");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemAddDismountAction();
	}//ScItemAddDismount

	//아이템 장착
	public void ScItemEquip(ISFSObject dt)
	{
		// I1 is the hero, I2 the item being equipped, and I3 the item it replaces. An I3 of 0
		// means no item was displaced.
		double ownerHeroID = dt.GetDouble("I1");
		double ownerItemID = dt.GetDouble("I2");
		double changeItemID = dt.GetDouble("I3");

		// The new item is assigned before the displaced one is cleared. For example, hero 7
		// equipping item 100 over item 55 leaves item 100 with owner 7 and item 55 with owner 0.
		UserDataManager.GetInstance().Item.SetOwnerHeroID(ownerItemID, ownerHeroID);
		if(changeItemID != 0)
		{
			UserDataManager.GetInstance().Item.SetOwnerHeroID(changeItemID, 0);
		}

		int inventoryItemCount = dt.GetInt("I4");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemEquipAction();
	}//ScItemEquip

	//아이템 착용해제
	public void ScItemDismount(ISFSObject dt)
	{
		// Single-item form of ScItemAddDismount: one ID from I1 gets owner 0, then the inventory
		// count from I2 is stored.
		double ownerItemID = dt.GetDouble("I1");
		UserDataManager.GetInstance().Item.SetOwnerHeroID(ownerItemID, 0);

		int inventoryItemCount = dt.GetInt("I2");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDismountAction();
	}//ScItemDismount

	//아이템 판매
	public void ScItemSell(ISFSObject dt)
	{
		// It5_b is passed to UpdateCoin, and the popup shows it minus the stored coins, so it is
		// used as the coin total after the sale. It5_c is the count left in the stack.
		double itemID = dt.GetDouble("It5_a");
		int modifyCoin = dt.GetInt("It5_b");
		int itemCount = dt.GetInt("It5_c");
		int inventoryItemCount = dt.GetInt("It5_d");

		// The gained amount must be computed before UpdateCoin runs below, or the difference would
		// be 0. For example, stored 1000 and It5_b 1250 puts 250 in place of "{1}" in the language
		// text.
		string tStr = GameDataManager.GetInstance().GetLang("UI_TIPS_WEAPONUP_DOWN_LEVEL").Replace("{1}",(modifyCoin - UserDataManager.GetInstance().Player.GetCoin()).ToString());
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(tStr,false);

		UserDataManager.GetInstance().Player.UpdateCoin(modifyCoin);
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		// A remaining count of 0 deletes the item. Any other count is written onto the stored
		// item. If the item is not in the store, the method returns after coins and inventory
		// count are already updated, and ScItemSellAction is not raised.
		if(itemCount == 0)
		{
			UserDataManager.GetInstance().Item.DeleteItem(itemID);
		}
		else
		{
			VoUdItem voItem = UserDataManager.GetInstance().Item.GetItem(itemID);
			if(voItem == null)
			{
				return;
			}

			voItem.SetCount(itemCount);
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemSellAction();
	}//ScItemSell

	//아이템 구매
	public void ScItemBuy(ISFSObject dt)
	{
		// The bought item is stored first. Then coin and point totals, the inventory count, and
		// the cash item count for cash ID It5 (set to It6) are applied.
		ISFSObject item = dt.GetSFSObject("It1");
		VoUdItem voItem = ConvertItem(item);
		
		UserDataManager.GetInstance().Item.SetItem(voItem);
		
		int modifyCoin = dt.GetInt("It2");
		int modiftPoint = dt.GetInt("It3");
		UserDataManager.GetInstance().Player.UpdateCoin(modifyCoin);
		UserDataManager.GetInstance().Player.UpdatePoint(modiftPoint);
		
		int inventoryItemCount = dt.GetInt("It4");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);
		
		int cashID = dt.GetInt("It5");
		int cnt = dt.GetInt("It6");
		UserDataManager.GetInstance().CashItem.SetItemCount(cashID, cnt);
		
		// When I7 is present, the item with that ID is deleted after the purchase is stored. When
		// it is absent, nothing is deleted.
		if (dt.IsNull("I7") == false)
		{
			double del_I7 = dt.GetDouble("I7");
			UserDataManager.GetInstance().Item.DeleteItem(del_I7);
		}
		
		// Listeners of ScItemBuyAction receive the converted VoUdItem, not a lookup from the
		// store.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemBuyAction(voItem);
	}//ScItemBuy

	/// <summary>
	/// I1 is the upgraded item, which replaces the stored one. I2 and I3 are coin and point totals.
	/// I4 is a waiting-time object passed on to SMReceiveManager. I5 is the result code. I8 and I9
	/// are the reinforcement rates before and after.
	/// </summary>
	public void ScItemUpgrade(ISFSObject dt)
	{
		ISFSObject voIt5 = dt.GetSFSObject("I1");
		int modifyCoin = dt.GetInt("I2");
		int modifyPoint = dt.GetInt("I3");
		ISFSObject voWt = dt.GetSFSObject("I4");
		int scUpgradeResultData = dt.GetInt("I5");
		
		VoUdItem voItem = ConvertItem(voIt5);
		UserDataManager.GetInstance().Item.SetItem(voItem);
		
		UserDataManager.GetInstance().Player.UpdateCoin(modifyCoin);
		UserDataManager.GetInstance().Player.UpdatePoint(modifyPoint);
		
		SMReceiveManager.GetInstance().AddWaittingTime(voWt);
		
		UserDataManager.GetInstance().Item.SetBeforeReinforcementRate(dt.GetInt("I8"));
		UserDataManager.GetInstance().Item.SetCurrentReinforcementRate(dt.GetInt("I9"));
		
		// The event fires after all stores are updated and before the result popup is opened.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemUpgradeAction();
		
		string msg = string.Empty;
		
		// Only 1 counts as success and plays the alarm sound. A 0 or any other value shows the
		// failure text with no sound.
		if (scUpgradeResultData == 1)
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_1, false);
			msg = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_SUCCESS");
		}
		else
		{
			msg = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_FAIL");
		}
		
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
	}//ScItemUpgrade

	/// <summary>
	/// The downgraded item from I1 replaces the stored one. I2 is then applied as the new coin
	/// total.
	/// </summary>
	public void ScItemDowngrade(ISFSObject dt)
	{
		ISFSObject item = dt.GetSFSObject("I1");
		VoUdItem voItem = ConvertItem(item);
		
		UserDataManager.GetInstance().Item.SetItem(voItem);

		int modifyCoin = dt.GetInt("I2");
		int currentCoin = UserDataManager.GetInstance().Player.GetCoin();
		// Computed before UpdateCoin so it reflects the change. For example, stored 500 and I2 300
		// gives -200, which ConvTagMsg puts into the message.
		int negativeChargeCoin = modifyCoin - currentCoin;
		
		UserDataManager.GetInstance().Player.UpdateCoin(modifyCoin);
		
		string msg = GameDataManager.GetInstance().GetLang("UI_TIPS_WEAPONUP_DOWN_LEVEL");
		msg = Util.CommonUtil.GetInstance().ConvTagMsg(msg, negativeChargeCoin);
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDowngradeAction();
	}//ScItemDowngrade

	/// <summary>
	/// I1 is the list category, I2 the item array, I3 the inventory count, and I4 and I5 an
	/// optional waiting hero list with its count.
	/// </summary>
	public void ScItemList(ISFSObject dt)
	{
		int listCategory = dt.GetInt("I1");
		ISFSArray isfsary = dt.GetSFSArray("I2");
		ScItemList(isfsary);
		
		// The temporary item list counts as loaded once a temp-item (type 4) list reply has been
		// applied, even if it is empty.
		if (listCategory == (int)Enums.ItemType.TempItem)
		{
			GameDataManager.GetInstance().IsTempItemLoadComp = true;
		}

		int inventoryItemCount = dt.GetInt("I3");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		// WaittingHeroCnt is set from I5 only when the I4 array is present. Otherwise the stored
		// count is left as it was.
		ISFSArray waitingList = dt.GetSFSArray("I4");
		if(waitingList != null)
		{
			SMReceiveManager.GetInstance().AddHeroList(waitingList);
			UserDataManager.GetInstance().Hero.WaittingHeroCnt = dt.GetInt("I5");
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemListAction();
	}//ScItemList

	/// <summary>
	/// Turns a stored temporary item into a regular one in place by zeroing its temp flag and
	/// remaining time. An unknown ID returns before the inventory count is written and before
	/// ScItemRegisterAction is raised.
	/// </summary>
	public void ScItemRegister(ISFSObject dt)
	{
		double itemID = dt.GetDouble("It10_a");
		int inventoryItemCount = dt.GetInt("It10_b");

		VoUdItem voItem = UserDataManager.GetInstance().Item.GetItem(itemID);
		if(voItem == null)
		{
			return;
		}
		
		voItem.SetIsTempItem(0);
		voItem.SetRemainTime(0);

		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemRegisterAction();
	}//ScItemRegister

	/// <summary>
	/// Applies the result of opening a box. It adjusts the counts of the two items involved,
	/// overwrites many player and colony totals with reply values, and stores any new items. It
	/// then builds one reward message from reply deltas and the box's static game data. That
	/// message is shown unless the box is the chaos reorganize gacha key.
	/// </summary>
	public void ScTreasureBoxOpen(ISFSObject dt)
	{
		// I1 and I2 are one item and its remaining count. An ID of 0 or less skips this block. A
		// count of 0 or less deletes the item, and any other count is written to the stored item.
		double ownerItemID6 = dt.GetDouble("I1");
		if(0 < ownerItemID6)
		{
			int count6 = dt.GetInt("I2");

			if(count6 <= 0)
			{
				UserDataManager.GetInstance().Item.DeleteItem(ownerItemID6);
			}
			else
			{
				VoUdItem voItem = UserDataManager.GetInstance().Item.GetItem(ownerItemID6);
				voItem.Count = count6;
			}
		}
		
		// The stored item for I3 and its treasure box game data are read before I4 can delete that
		// item below. This voNormalItem supplies the box's fixed rewards and the choice between
		// fixed and random rewards for the whole message.
		double ownerItemID7 = dt.GetDouble("I3");
		VoUdItem voUdItem = UserDataManager.GetInstance().Item.GetItem(ownerItemID7);
		VoGdTreasureBoxItem voNormalItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(voUdItem.EItemID);
		
		if(0 < ownerItemID7)
		{
			int count7 = dt.GetInt("I4");
			
			if(count7 <= 0)
			{
				UserDataManager.GetInstance().Item.DeleteItem(ownerItemID7);
			}
			else
			{
				VoUdItem voItem = UserDataManager.GetInstance().Item.GetItem(ownerItemID7);
				voItem.Count = count7;
			}
		}
		
		// I5, the gained food, is used only for the message. I6 is the new food total written to
		// Player. I7, the gained point, is likewise message-only.
		int receiveFood = dt.GetInt("I5");
		int currentFood = dt.GetInt("I6");
		UserDataManager.GetInstance().Player.UpdateFood(currentFood);
		
		int receivePoint = dt.GetInt("I7");
		
		int currentCoin = dt.GetInt("I8");
		UserDataManager.GetInstance().Player.UpdateCoin(currentCoin);
		
		int currentExploit = dt.GetInt("I9");
		UserDataManager.GetInstance().Player.UpdateExploit(currentExploit);
		
		int currentFame = dt.GetInt("I10");
		UserDataManager.GetInstance().Player.UpdateFame(currentFame);
		
		int currentMilitaryCommand = dt.GetInt("I11");
		UserDataManager.GetInstance().Player.UpdateMilitaryCommand(currentMilitaryCommand);
		
		// Explosives 0 to 2 come from I12 to I14 as totals. The message later shows Explosive1 to
		// Explosive3 from the box data, not a difference of these values.
		int currentExplosive1 = dt.GetInt("I12");
		UserDataManager.GetInstance().Colony.SetPlayerExplosive(0, currentExplosive1);
		
		int currentExplosive2 = dt.GetInt("I13");
		UserDataManager.GetInstance().Colony.SetPlayerExplosive(1, currentExplosive2);
		
		int currentExplosive3 = dt.GetInt("I14");
		UserDataManager.GetInstance().Colony.SetPlayerExplosive(2, currentExplosive3);
		
		// I16 is the medal total. I15, read next, is the gained chaos medal and is used only in
		// the message.
		int currentMedal = dt.GetInt("I16");
		UserDataManager.GetInstance().Colony.SetPlayerMedal(currentMedal);
		
		int receiveChaosMedal = dt.GetInt("I15");

		// I17 is message-only. I18 is passed straight to Colosseum.SetStatPoint.
		int receiveGold = dt.GetInt("I17");
		
		int modifyGoldStatPoint = dt.GetInt("I18");
		UserDataManager.GetInstance().Colosseum.SetStatPoint(modifyGoldStatPoint);
		
		// I19 holds newly received items and is optional.
		ISFSArray normalItemList = dt.GetSFSArray("I19");
		if(normalItemList != null)
		{
			ScItemList(normalItemList);
		}
		
		int inventoryItemCount = dt.GetInt("I20");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);
		
		// I21 is always read and passed to DeleteItem, with no IsNull check.
		double del_I21 = dt.GetDouble("I21");
		UserDataManager.GetInstance().Item.DeleteItem(del_I21);

		int modifyPoint = dt.GetInt("I25");
		UserDataManager.GetInstance().Player.UpdatePoint(modifyPoint);

		// Stays 0 unless I26 is present and jewelry is enabled. The message block re-reads I26 to
		// get the jewelry name.
		int receiveJewelryCount = 0;
		if (dt.IsNull("I26") == false && Config.Update_Jewelry)
		{
			int receiveJewelryID = dt.GetInt("I26");
			receiveJewelryCount = dt.GetInt("I27");
			UserDataManager.GetInstance().Item.AddJewelryCount(receiveJewelryID, receiveJewelryCount);
		}

		int receiveExpBook = dt.GetInt("I28");
		UserDataManager.GetInstance().Player.UpdateExpBook(receiveExpBook);

		if(dt.IsNull("I29") == false)
		{
			UserDataManager.GetInstance().Player.UpdateOffering( dt.GetInt("I29") );
		}
		if (dt.IsNull("I30") == false && Config.Update_Highroulette)
		{
			UserDataManager.GetInstance().Player.UpdateHighOffering(dt.GetInt("I30"));
		}

		string msg = string.Empty;

		// Each gain is the reply total minus the stored total, kept only when positive. For
		// example, stored A of 4 and I31 of 6 gives +2. All three gains must be computed before
		// UpdateAwakeningCount overwrites the stored totals.
		int receiveAwakeningCountA = 0;
		int receiveAwakeningCountB = 0;
		int receiveAwakeningCountC = 0;
		if (dt.IsNull("I31") == false && Config.Update_Awaken)
		{
			int awaking_a = dt.GetInt("I31");
			int awaking_b = dt.GetInt("I32");
			int awaking_c = dt.GetInt("I33");

			if(awaking_a - UserDataManager.GetInstance().Player.GetAwakeningCount_A() > 0)
			{
				receiveAwakeningCountA = awaking_a - UserDataManager.GetInstance().Player.GetAwakeningCount_A();
			}
			if(awaking_b - UserDataManager.GetInstance().Player.GetAwakeningCount_B() > 0)
			{
				receiveAwakeningCountB = awaking_b - UserDataManager.GetInstance().Player.GetAwakeningCount_B();
			}
			if(awaking_c - UserDataManager.GetInstance().Player.GetAwakeningCount_C() > 0)
			{
				receiveAwakeningCountC = awaking_c - UserDataManager.GetInstance().Player.GetAwakeningCount_C();
			}


			
			UserDataManager.GetInstance().Player.UpdateAwakeningCount(awaking_a, awaking_b, awaking_c);
		}

		// Reset on every open so a value from an earlier box does not carry over. For example,
		// stored boxes 2 and I34 5 sets 3 and starts the message with the box label " x3".
		UserDataManager.GetInstance().receiveTresureBox = 0;
		
		if (dt.IsNull("I34") == false)
		{
			int treasureBox = dt.GetInt("I34");
			int sub = treasureBox - UserDataManager.GetInstance().Player.GetTreasureBox();

			if(sub > 0)
			{
				UserDataManager.GetInstance().receiveTresureBox = sub;
				msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0019_TYPE") + " x" + sub + "  ";
			}

			UserDataManager.GetInstance().Player.UpdateTreasureBox(treasureBox);
		}
		
		
		// The difference from the stored VIP points is taken before UpdateVIPPoint. It appears in
		// the message only when positive.
		int receiveVIPPoint = 0;
		if (dt.IsNull("I35") == false)
		{
			int currentVIPPoint = dt.GetInt("I35");
			receiveVIPPoint = currentVIPPoint - UserDataManager.GetInstance().Player.GetVIPPoint();

			UserDataManager.GetInstance().Player.UpdateVIPPoint(currentVIPPoint);
		}
		
		if (dt.IsNull("I36") == false)
		{
			int currentBugle = dt.GetInt("I36");
			UserDataManager.GetInstance().Colony.SetPlayerBugle(currentBugle);
		}
		
		if (dt.IsNull("I37") == false)
		{
			int currentCart = dt.GetInt("I37");
			UserDataManager.GetInstance().Colony.SetPlayerCart(currentCart);
		}
		
		
		// IsReceiveRandomRequital 0 lists the box's 15 fixed reward slots. Each slot's type
		// selects the normal, parts or treasure box table for its name, and slots of other types
		// add nothing. A value of 1 uses the reply's single random reward. Any other value adds no
		// item lines.
		if(voNormalItem.IsReceiveRandomRequital == 0)
		{
			if (voNormalItem.EItemTypeID1 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID1).Name) + " x" + voNormalItem.ItemCount1 + "   ";
			}
			else if (voNormalItem.EItemTypeID1 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID1).Name) + " x" + voNormalItem.ItemCount1 + "   ";
			}
			else if (voNormalItem.EItemTypeID1 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID1).Name) + " x" + voNormalItem.ItemCount1 + "   ";
			}
			
			// Slots 2 to 15 repeat the same three-way choice as slot 1, each using its own
			// EItemTypeID, EItemID and ItemCount fields.
			if (voNormalItem.EItemTypeID2 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID2).Name) + " x" + voNormalItem.ItemCount2 + "   ";
			}
			else if (voNormalItem.EItemTypeID2 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID2).Name) + " x" + voNormalItem.ItemCount2 + "   ";
			}
			else if (voNormalItem.EItemTypeID2 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID2).Name) + " x" + voNormalItem.ItemCount2 + "   ";
			}
			
			if (voNormalItem.EItemTypeID3 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID3).Name) + " x" + voNormalItem.ItemCount3 + "   ";
			}
			else if (voNormalItem.EItemTypeID3 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID3).Name) + " x" + voNormalItem.ItemCount3 + "   ";
			}
			else if (voNormalItem.EItemTypeID3 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID3).Name) + " x" + voNormalItem.ItemCount3 + "   ";
			}
			
			if (voNormalItem.EItemTypeID4 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID4).Name) + " x" + voNormalItem.ItemCount4 + "   ";
			}
			else if (voNormalItem.EItemTypeID4 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID4).Name) + " x" + voNormalItem.ItemCount4 + "   ";
			}
			else if (voNormalItem.EItemTypeID4 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID4).Name) + " x" + voNormalItem.ItemCount4 + "   ";
			}
			
			if (voNormalItem.EItemTypeID5 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID5).Name) + " x" + voNormalItem.ItemCount5 + "   ";
			}
			else if (voNormalItem.EItemTypeID5 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID5).Name) + " x" + voNormalItem.ItemCount5 + "   ";
			}
			else if (voNormalItem.EItemTypeID5 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID5).Name) + " x" + voNormalItem.ItemCount5 + "   ";
			}
			
			if (voNormalItem.EItemTypeID6 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID6).Name) + " x" + voNormalItem.ItemCount6 + "   ";
			}
			else if (voNormalItem.EItemTypeID6 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID6).Name) + " x" + voNormalItem.ItemCount6 + "   ";
			}
			else if (voNormalItem.EItemTypeID6 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID6).Name) + " x" + voNormalItem.ItemCount6 + "   ";
			}
			
			if (voNormalItem.EItemTypeID7 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID7).Name) + " x" + voNormalItem.ItemCount7 + "   ";
			}
			else if (voNormalItem.EItemTypeID7 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID7).Name) + " x" + voNormalItem.ItemCount7 + "   ";
			}
			else if (voNormalItem.EItemTypeID7 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID7).Name) + " x" + voNormalItem.ItemCount7 + "   ";
			}
			
			if (voNormalItem.EItemTypeID8 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID8).Name) + " x" + voNormalItem.ItemCount8 + "   ";
			}
			else if (voNormalItem.EItemTypeID8 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID8).Name) + " x" + voNormalItem.ItemCount8 + "   ";
			}
			else if (voNormalItem.EItemTypeID8 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID8).Name) + " x" + voNormalItem.ItemCount8 + "   ";
			}
			
			if (voNormalItem.EItemTypeID9 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID9).Name) + " x" + voNormalItem.ItemCount9 + "   ";
			}
			else if (voNormalItem.EItemTypeID9 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID9).Name) + " x" + voNormalItem.ItemCount9 + "   ";
			}
			else if (voNormalItem.EItemTypeID9 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID9).Name) + " x" + voNormalItem.ItemCount9 + "   ";
			}
			
			if (voNormalItem.EItemTypeID10 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID10).Name) + " x" + voNormalItem.ItemCount10 + "   ";
			}
			else if (voNormalItem.EItemTypeID10 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID10).Name) + " x" + voNormalItem.ItemCount10 + "   ";
			}
			else if (voNormalItem.EItemTypeID10 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID10).Name) + " x" + voNormalItem.ItemCount10 + "   ";
			}
			
			if (voNormalItem.EItemTypeID11 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID11).Name) + " x" + voNormalItem.ItemCount11 + "   ";
			}
			else if (voNormalItem.EItemTypeID11 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID11).Name) + " x" + voNormalItem.ItemCount11 + "   ";
			}
			else if (voNormalItem.EItemTypeID11 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID11).Name) + " x" + voNormalItem.ItemCount11 + "   ";
			}
			
			if (voNormalItem.EItemTypeID12 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID12).Name) + " x" + voNormalItem.ItemCount12 + "   ";
			}
			else if (voNormalItem.EItemTypeID12 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID12).Name) + " x" + voNormalItem.ItemCount12 + "   ";
			}
			else if (voNormalItem.EItemTypeID12 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID12).Name) + " x" + voNormalItem.ItemCount12 + "   ";
			}
			
			if (voNormalItem.EItemTypeID13 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID13).Name) + " x" + voNormalItem.ItemCount13 + "   ";
			}
			else if (voNormalItem.EItemTypeID13 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID13).Name) + " x" + voNormalItem.ItemCount13 + "   ";
			}
			else if (voNormalItem.EItemTypeID13 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID13).Name) + " x" + voNormalItem.ItemCount13 + "   ";
			}
			
			if (voNormalItem.EItemTypeID14 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID14).Name) + " x" + voNormalItem.ItemCount14 + "   ";
			}
			else if (voNormalItem.EItemTypeID14 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID14).Name) + " x" + voNormalItem.ItemCount14 + "   ";
			}
			else if (voNormalItem.EItemTypeID14 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID14).Name) + " x" + voNormalItem.ItemCount14 + "   ";
			}
			
			if (voNormalItem.EItemTypeID15 == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(voNormalItem.EItemID15).Name) + " x" + voNormalItem.ItemCount15 + "   ";
			}
			else if (voNormalItem.EItemTypeID15 == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(voNormalItem.EItemID15).Name) + " x" + voNormalItem.ItemCount15 + "   ";
			}
			else if (voNormalItem.EItemTypeID15 == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(voNormalItem.EItemID15).Name) + " x" + voNormalItem.ItemCount15 + "   ";
			}
		}
		else if(voNormalItem.IsReceiveRandomRequital == 1)
		{
			// I22 to I24 are read only on the random reward path. A slot type that is not 1, 2 or 3
			// (normal, parts or treasure-box item) adds nothing to the message.
			int randomEItemID = dt.GetInt("I22");
			int randomType = dt.GetInt("I23");
			int randomCnt = dt.GetInt("I24");

			if(randomType == (int)Enums.ItemType.TimeItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(randomEItemID).Name) + " x" + randomCnt + "   ";
			}
			if(randomType == (int)Enums.ItemType.PartsItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(randomEItemID).Name) + " x" + randomCnt + "   ";
			}
			if(randomType == (int)Enums.ItemType.TreasureItem)
			{
				msg += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(randomEItemID).Name) + " x" + randomCnt + "   ";
			}
		}

		// The event fires once all stores are updated, before the message is finished and the
		// popup opens.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScTreasureBoxOpenAction();

		// A line break separates the item and box lines from the resource lines only when there is
		// at least one item or box line.
		if(msg != string.Empty)
		{
			msg += "\n";
		}

		// Food, point, chaos medal, gold, jewelry, awakening and VIP lines use gains taken from
		// the reply. Exploit, fame, explosives, ReceivePoint, MCValue, ExpBook, Offering,
		// HighOffering, Bugle and Cart show the box's configured amounts from game data.
		if(receiveFood > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0017_TYPE") + " : +" + receiveFood + "  ";
		}
		if(receivePoint > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0013_TYPE") + " : +" + receivePoint + "  ";
		}
		if(voNormalItem.ExploitValue > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0015_TYPE") + " : +" + voNormalItem.ExploitValue + "  ";
		}
		if(voNormalItem.FameValue > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0016_TYPE") + " : +" + voNormalItem.FameValue + "  ";
		}
		if(voNormalItem.Explosive1 > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0001") + " : +" + voNormalItem.Explosive1 + "  ";
		}
		if(voNormalItem.Explosive2 > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0002") + " : +" + voNormalItem.Explosive2 + "  ";
		}
		if(voNormalItem.Explosive3 > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_0003") + " : +" + voNormalItem.Explosive3 + "  ";
		}
		if(voNormalItem.ReceivePoint > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0014_TYPE") + " : +" + voNormalItem.ReceivePoint + "  ";
		}
		if(voNormalItem.MCValue > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + " : +" + voNormalItem.MCValue + "  ";
		}
		if(receiveChaosMedal > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0023_TYPE") + " : +" + receiveChaosMedal + "  ";
		}

		if(receiveGold > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_0023_TYPE") + " : +" + receiveGold + "  ";
		}
		if(receiveJewelryCount > 0 && Config.Update_Jewelry)
		{
			int receiveJewelryID = dt.GetInt("I26");
			msg += GameDataManager.GetInstance().GetLang( GameDataManager.GetInstance().GetJewelry(receiveJewelryID).Name ) + " : +" + receiveJewelryCount + "  ";
		}
		if(0 < voNormalItem.ExpBook)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0024_TYPE") + " : +" + voNormalItem.ExpBook + "  ";
		}
		if (voNormalItem.Offering > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + " : +" + voNormalItem.Offering + "  ";
		}
		if(voNormalItem.HighOffering > 0 && Config.Update_Highroulette)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0026_TYPE") + " : +" + voNormalItem.HighOffering + "  ";
		}
		if(0 < receiveAwakeningCountA && Config.Update_Awaken)
		{
			msg += GameDataManager.GetInstance().GetLang("AWAKE_HERO_ITEM1") + " : +" + receiveAwakeningCountA + "  ";
		}
		if(0 < receiveAwakeningCountB && Config.Update_Awaken)
		{
			msg += GameDataManager.GetInstance().GetLang("AWAKE_HERO_ITEM2") + " : +" + receiveAwakeningCountB + "  ";
		}
		if(0 < receiveAwakeningCountC && Config.Update_Awaken)
		{
			msg += GameDataManager.GetInstance().GetLang("AWAKE_HERO_ITEM3") + " : +" + receiveAwakeningCountC + "  ";
		}

		
		// The VIP line is built by ConvTagMsg from a language template rather than the "label :
		// +n" form the other lines use.
		if (receiveVIPPoint > 0)
		{
			msg += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_VIPPoint_Message1_GL"), receiveVIPPoint);
		}
		if (voNormalItem.Bugle > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0020_TYPE") + " : +" + voNormalItem.Bugle + "  ";
		}
		if (voNormalItem.Cart > 0)
		{
			msg += GameDataManager.GetInstance().GetLang("UI_REWARD_0022_TYPE") + " : +" + voNormalItem.Cart + "  ";
		}

		// For the chaos reorganize gacha key, a different popup opens and the built message is not
		// shown. Every other box opens the alarm popup, even when the message is empty.
		if (voNormalItem.idx == (int)ChaosConstantData.CHAOS_ITEM.ChaosReorganizeGachaKey)
		{
			PopupEventDispatcher.GetInstance().OpenCongPopClickAction();
		}
		else
		{
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(msg, false);
		}
	}//ScTreasureBoxOpen

	/// <summary>
	/// Each element of List gives an item ID, a type and a count (Ci01 to Ci03), which are added to
	/// the cash item store. Unlike ScItemList, there is no null check, so the reply must carry
	/// List.
	/// </summary>
	public void ScCashItemList(ISFSObject dt)
	{
		ISFSArray list = dt.GetSFSArray("List");
		
		for (int i = 0; i < list.Size(); i++)
		{
			ISFSObject c_dt = list.GetSFSObject(i);
			
			int itemID = c_dt.GetInt("Ci01");
			int itemType = c_dt.GetInt("Ci02");
			int count = c_dt.GetInt("Ci03");
			
			UserDataManager.GetInstance().CashItem.AddItem(new VoUdCashItem(itemID, itemType, count));
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScCashItemListAction();
	}//ScCashItemList


	//장비강화 리스트
	public void ScReinforcementInfo(ISFSObject dt)
	{
		// Items in I1 are optional. I4 and I5 follow the same waiting hero pattern as ScItemList.
		// The reinforcement rates come from I2 and I3 here, while ScItemUpgrade reads them from I8
		// and I9.
		ISFSArray list = dt.GetSFSArray("I1");
		if(list != null)
		{
			ScItemList(list);
		}

		ISFSArray waitingList = dt.GetSFSArray("I4");
		if(waitingList != null)
		{
			SMReceiveManager.GetInstance().AddHeroList(waitingList);
			UserDataManager.GetInstance().Hero.WaittingHeroCnt = dt.GetInt("I5");
		}

		UserDataManager.GetInstance().Item.SetBeforeReinforcementRate( dt.GetInt("I2") );
		UserDataManager.GetInstance().Item.SetCurrentReinforcementRate( dt.GetInt("I3") );
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReinforcementInfoAction();
	}//ScReinforcementInfo

	//장비 리스트
	public void ScEquipItemList(ISFSObject dt)
	{
		// A missing List is tolerated because ScItemList ignores a null array. The event is raised
		// either way.
		ISFSArray list = dt.GetSFSArray("List");
		ScItemList(list);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScEquipItemListAction();
	}//ScEquipItemList

	//세트 아이템 정련
	public void ScItemResetAddAbility(ISFSObject dt)
	{
		// The item from I1 must already be in the store. Its three ability indexes are overwritten
		// from I2 to I7, then I8 is stored as the point total and I9 as the reset count.
		double itemID = dt.GetDouble("I1");
		VoUdItem voItem = UserDataManager.GetInstance().Item.GetItem(itemID);
		voItem.SetAddAbility(1, dt.GetInt("I2"), dt.GetDouble("I3"));
		voItem.SetAddAbility(2, dt.GetInt("I4"), dt.GetDouble("I5"));
		voItem.SetAddAbility(3, dt.GetInt("I6"), dt.GetDouble("I7"));

		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("I8"));
		UserDataManager.GetInstance().Player.UpdateItemResetCount(dt.GetInt("I9"));

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScitemChangeAction();
	}//ScItemResetAddAbility
	
    public void ScChangeAllItem(ISFSObject dt) 
    {
		// I1 and I2 are parallel arrays: element i of I2 becomes the owner of item i, and 0 means
		// unequipped. For example, [10, 11] with [7, 0] gives item 10 to hero 7 and unequips item
		// 11. I2 must be at least as long as I1, and every ID must be in the store.
		double[] itemID = dt.GetDoubleArray("I1");
		double[] ownerHeroID = dt.GetDoubleArray("I2");

		for (int i = 0; i < itemID.Length; i++)
		{
			VoUdItem sendData = UserDataManager.GetInstance().Item.GetItem(itemID[i]);
			// The owner is written directly on the stored object's property rather than through
			// Item.SetOwnerHeroID, which the other equip handlers use.
			sendData.OwnerHeroID = ownerHeroID[i];
		}

		int inventoryItemCount = dt.GetInt("I3");
		UserDataManager.GetInstance().Item.SetInventoryItemCount(inventoryItemCount);

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScHeroEquipmentChangeAction();
    }//ScChangeAllItem

}//end of class NetReciveItem
