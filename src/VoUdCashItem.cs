/*
 * Cash-shop entry that resolves its item data at construction. Type 1, 2 and 3 choose the normal,
 * part or treasure-box lookup, any other type leaves _item null, and _cashItem is looked up by
 * EItemID every time.
 */
using Model.GameData.vo;

public class VoUdCashItem
{
	public int EItemID;
	public int EItemTypeID;
	public int Count;
	public VoGdCashShopItem _cashItem;
	public VoGdItemBase _item;

	public VoUdCashItem(int eitemid, int eitemtypeid, int count)
	{
		EItemID = eitemid;
		EItemTypeID = eitemtypeid;
		Count = count;
		if (EItemTypeID == 1)
		{
			_item = GameDataManager.GetInstance().GetNormalItemData(EItemID);
		}
		else if (EItemTypeID == 2)
		{
			_item = GameDataManager.GetInstance().GetPartItemData(EItemID);
		}
		else if (EItemTypeID == 3)
		{
			_item = GameDataManager.GetInstance().GetTreasureBoxItemIData(EItemID);
		}
		_cashItem = GameDataManager.GetInstance().GetCashItem(EItemID);
	}
}
