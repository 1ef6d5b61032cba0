/*
 * Keeps the player's cash items in three lists, one for each item type 1, 2 and 3, and merges
 * updates into them by item id. AddItem sends an item to the matching Add method. Each Add method
 * overwrites the Count of an entry that already has the same EItemID and keeps the stored object;
 * otherwise it appends the new object. The Get methods return the live lists, so changes made
 * through them change this store.
 */
using System.Collections.Generic;

public class DaoUdCashItem : Model.UserData.Dao.DaoUdBase
{
	System.Collections.Generic.List<VoUdCashItem>	_listTimeItem;
	System.Collections.Generic.List<VoUdCashItem>	_listPartsItem;
	System.Collections.Generic.List<VoUdCashItem>	_listTreasureBoxItem;
	
	public DaoUdCashItem()
	{
		_listTimeItem		= new System.Collections.Generic.List<VoUdCashItem>();
		_listPartsItem		= new System.Collections.Generic.List<VoUdCashItem>();
		_listTreasureBoxItem= new System.Collections.Generic.List<VoUdCashItem>();
	}

	public void AddItem(VoUdCashItem obj)
	{
		// Any EItemTypeID other than 1, 2 or 3 is dropped and nothing is stored.
		if(obj.EItemTypeID == 1) {
			AddTimeItem(obj);
		}
		else if(obj.EItemTypeID == 2) {
			AddPartsItem(obj);
		}
		else if(obj.EItemTypeID == 3) {
			AddTreasureBoxItem(obj);
		}
	}
	
	public void AddTimeItem(VoUdCashItem obj)
	{
		foreach( VoUdCashItem item in _listTimeItem )
		{
			if( item.EItemID == obj.EItemID )
			{
				item.Count = obj.Count;
				return;
			}
		}
		_listTimeItem.Add(obj);
	}
	
	public void AddPartsItem(VoUdCashItem obj)
	{
		foreach( VoUdCashItem item in _listPartsItem )
		{
			if( item.EItemID == obj.EItemID )
			{
				item.Count = obj.Count;
				return;
			}
		}
		_listPartsItem.Add(obj);
	}
	
	public void AddTreasureBoxItem(VoUdCashItem obj)
	{
		foreach( VoUdCashItem item in _listTreasureBoxItem )
		{
			if( item.EItemID == obj.EItemID )
			{
				item.Count = obj.Count;
				return;
			}
		}
		_listTreasureBoxItem.Add(obj);
	}
	
	public System.Collections.Generic.List<VoUdCashItem> GetTimeItemList() {
		return _listTimeItem;
	}
	
	public System.Collections.Generic.List<VoUdCashItem> GetPartsItemList() {
		return _listPartsItem;
	}
	
	public System.Collections.Generic.List<VoUdCashItem> GetTreasureBoxItemList() {
		return _listTreasureBoxItem;
	}
	
	/// <summary>
	/// Unlike the Add methods, this does not stop at the first match and searches all three lists,
	/// so every entry with this id gets the count.
	/// </summary>
	public void SetItemCount(int eitemid, int count) {
		foreach( VoUdCashItem item in _listTimeItem ) {
			if( item.EItemID == eitemid ) {
				item.Count = count;
			}
		}
		foreach( VoUdCashItem item in _listPartsItem ) {
			if( item.EItemID == eitemid ) {
				item.Count = count;
			}
		}
		foreach( VoUdCashItem item in _listTreasureBoxItem ) {
			if( item.EItemID == eitemid ) {
				item.Count = count;
			}
		}
	}
}
