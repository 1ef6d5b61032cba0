/*
 * Fills one grid tile from a player item, a cash item or a shop item. Each setter keeps its
 * source, then looks up the item's game data by type to pick the sprite. The select animation
 * enlarges the tile's item sprite while it plays.
 */
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;

/// <summary>
/// Item tile of the storage, store and arena store grids.
/// </summary>
public class VBtnStorageItem : MonoBehaviour
{
	public VoUdItem _UserItemData;
	public VoUdCashItem _cashItemData;
	public VoGdShopItem _shopItemData;
	public VoGdNormalItem _NormalItemData;
	public VoGdPartsItem _PartsItemData;
	public VoGdTreasureBoxItem _TBoxItemData;

	UISprite[] _sps;
	UILabel[] _lbs;
	UISprite _spItem;
	GameObject _selectAni;

	void Awake()
	{
		_sps = gameObject.GetComponentsInChildren<UISprite>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_spItem = CommonUtil.GetInstance().GetSprite(_sps, "spStItem");
		_selectAni = transform.Find("SelectAni").gameObject;
		_selectAni.SetActive(false);

		// The count and the jewels show only on the player's own items.
		CommonUtil.GetInstance().GetSprite(_sps, "spCountBackGround").gameObject.SetActive(false);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemCnt").text = string.Empty;
		for (int i = 1; i <= 4; i++)
		{
			transform.Find("JewImage" + i).gameObject.SetActive(false);
		}
	}

	public void SetUserItemData(VoUdItem data)
	{
		_UserItemData = data;
		SetItem(data.EItemTypeID, data.EItemID);
		// A single item shows no count: Count 1 leaves the badge hidden as Awake set it, while
		// Count 3 shows it with "3".
		if (data.Count > 1)
		{
			CommonUtil.GetInstance().GetSprite(_sps, "spCountBackGround").gameObject.SetActive(true);
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemCnt").text = data.Count.ToString();
		}
		if (data.EItemTypeID == 2)
		{
			// Jewel slot i drives JewImage i+1, and a slot id of 0 or less hides that image, so a
			// part with ids {5, 0} shows JewImage1 only.
			for (int i = 0; i < data.EJewelryID.Length; i++)
			{
				Transform jewel = transform.Find("JewImage" + (i + 1));
				jewel.gameObject.SetActive(data.EJewelryID[i] > 0);
				if (data.EJewelryID[i] > 0)
					jewel.GetComponent<UISprite>().spriteName = GameDataManager.GetInstance().GetJewelry(data.EJewelryID[i]).IconName;
			}
		}
	}

	public void SetItemData(VoUdCashItem data)
	{
		_cashItemData = data;
		SetItem(data.EItemTypeID, data.EItemID);
	}

	// The coin shop sells parts only.
	public void SetItemData(VoGdShopItem data)
	{
		_shopItemData = data;
		SetItem(2, data.EItemID);
	}

	// Type 1 is a normal item, 2 a part, 3 a treasure box; the other two data fields stay null.
	void SetItem(int type, int id)
	{
		// Any other type sets no data field and leaves the sprite as it was.
		if (type == 1)
		{
			_NormalItemData = GameDataManager.GetInstance().GetNormalItemData(id);
			SetItemImg(_NormalItemData.ImageName);
		}
		if (type == 2)
		{
			_PartsItemData = GameDataManager.GetInstance().GetPartItemData(id);
			SetItemImg(_PartsItemData.ImageName);
		}
		if (type == 3)
		{
			_TBoxItemData = GameDataManager.GetInstance().GetTreasureBoxItemIData(id);
			SetItemImg(_TBoxItemData.ImageName);
		}
	}

	void SetItemImg(string name)
	{
		// 80 is the resting size that StopSelectAni returns to; the mask sprite takes the same
		// name so both layers show one item.
		_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
		_spItem.spriteName = name;
		CommonUtil.GetInstance().GetSprite(_sps, "spStItemMask").spriteName = name;
	}

	public void PlaySelectAni()
	{
		// The sprite is enlarged from 80 to 100 while selected; a later SetItemImg puts it back to
		// 80.
		_spItem.transform.localScale = new Vector3(100f, 100f, 0f);
		_selectAni.SetActive(true);
	}

	public void StopSelectAni()
	{
		_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
		_selectAni.SetActive(false);
	}
}
