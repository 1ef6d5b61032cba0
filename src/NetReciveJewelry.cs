using Sfs2X.Entities.Data;

/// <summary>
/// Gem replies. Gem counts are the new totals for the gem ids named in the reply; sockets are
/// numbered 1 to 4, as in the requests. Keys start with J, like the requests.
/// </summary>
public class NetReciveJewelry : NetReciveBase
{
	public NetReciveJewelry()
	{
	}

	/// <summary>
	/// J1 holds the owned count of every gem, indexed by gem id minus 1 and as long as the gem
	/// table. The embed tab is filled from this reply rather than from its own tab start, so it is
	/// started here once the counts are stored.
	/// </summary>
	public void ScJewelryList(ISFSObject dt)
	{
		int[] counts = dt.GetIntArray("J1");
		UserDataManager.GetInstance().Item.SetJewelry(counts);

		GemEnchant enchant = UnityEngine.Object.FindObjectOfType(typeof(GemEnchant)) as GemEnchant;
		if (enchant != null)
		{
			enchant.StartTab();
		}
	}

	/// <summary>
	/// J1 item id, J2 gem id and J3 socket echo the request; J4 is the count of that gem left and
	/// J5 the player's coin after the insert cost.
	/// </summary>
	public void ScJewelryEquip(ISFSObject dt)
	{
		double ownerItemId = dt.GetDouble("J1");
		int jewelryId = dt.GetInt("J2");
		int positionId = dt.GetInt("J3");

		UserDataManager.GetInstance().Item.EquipJewelry(ownerItemId, positionId, jewelryId);
		UserDataManager.GetInstance().Item.SetJewelryCount(jewelryId, dt.GetInt("J4"));
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("J5"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnItemSlotRefreshAction();
	}

	/// <summary>
	/// J1 item id and J2 gem id echo the request, J3 is the socket the gem came out of (the request
	/// names the gem, not the socket), J4 the gem's new count and J5 the player's points after the
	/// removal cost.
	/// </summary>
	public void ScJewelryDismount(ISFSObject dt)
	{
		double ownerItemId = dt.GetDouble("J1");
		int jewelryId = dt.GetInt("J2");
		int positionId = dt.GetInt("J3");

		UserDataManager.GetInstance().Item.DismountJewelry(ownerItemId, positionId);
		UserDataManager.GetInstance().Item.SetJewelryCount(jewelryId, dt.GetInt("J4"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("J5"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnItemSlotRefreshAction();
	}

	/// <summary>
	/// J1 and J2 are the ingredient gem id and its new count, J3 and J4 the composed gem id and its
	/// new count.
	/// </summary>
	public void ScJewelryComposition(ISFSObject dt)
	{
		UserDataManager.GetInstance().Item.SetJewelryCount(dt.GetInt("J1"), dt.GetInt("J2"));
		UserDataManager.GetInstance().Item.SetJewelryCount(dt.GetInt("J3"), dt.GetInt("J4"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelComposeAction();
	}

	/// <summary>
	/// J1 and J2 are the traded-in gem id and its new count, J3 and J4 the received gem id and its
	/// new count. A trade is paid in coin or points depending on the gem level, so both totals come
	/// back: J5 coin, J6 points.
	/// </summary>
	public void ScJewelryChange(ISFSObject dt)
	{
		UserDataManager.GetInstance().Item.SetJewelryCount(dt.GetInt("J1"), dt.GetInt("J2"));
		UserDataManager.GetInstance().Item.SetJewelryCount(dt.GetInt("J3"), dt.GetInt("J4"));
		UserDataManager.GetInstance().Player.UpdateCoin(dt.GetInt("J5"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("J6"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelChangeAction();
	}

	/// <summary>
	/// J1 gem id, J2 its new count, J3 the player's points after the purchase. Gems are bought on
	/// the compose tab, which refreshes on the compose event.
	/// </summary>
	public void ScJewelryBuy(ISFSObject dt)
	{
		UserDataManager.GetInstance().Item.SetJewelryCount(dt.GetInt("J1"), dt.GetInt("J2"));
		UserDataManager.GetInstance().Player.UpdatePoint(dt.GetInt("J3"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelComposeAction();
	}

	/// <summary>
	/// J1 item id and J2 socket echo the request; the socket becomes empty (0). Opening costs
	/// diamond items: J3 is the owner item id of the diamond stack and J4 its new count.
	/// </summary>
	public void ScJewelryOpen(ISFSObject dt)
	{
		UserDataManager.GetInstance().Item.OpenSlot(dt.GetDouble("J1"), dt.GetInt("J2"));
		UserDataManager.GetInstance().Item.SetItemCount(dt.GetDouble("J3"), dt.GetInt("J4"));

		EventDispatcher.JewelEventDispatcher.GetInstance().OnItemSlotRefreshAction();
	}
}
