using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;

/// <summary>
/// One item tile of the storage grid (Prefabs/Popup/LargePopup/StorageTab/Item), shared by the
/// storage tab (the player's items), the store tab (coin shop and cash shop entries) and the arena
/// store (which draws the icon itself). The list sets the data and registers the click; on a click
/// it stops every tile's selection animation, plays this one's and reads the data fields back.
/// Exactly one of _NormalItemData / _PartsItemData / _TBoxItemData is set for an item of type 1 /
/// 2 / 3; the others stay null, which is how the store tab tells the kinds apart.
/// </summary>
public class VBtnStorageItem : MonoBehaviour
{
	/// <summary>The player's item (storage tab); null for shop entries.</summary>
	public VoUdItem _UserItemData;

	/// <summary>Cash shop entry (store tab, gold tabs); null otherwise.</summary>
	public VoUdCashItem _cashItemData;

	/// <summary>Coin shop entry (store tab, coin tab); null otherwise.</summary>
	public VoGdShopItem _shopItemData;

	/// <summary>Item data of type 1 (normal item).</summary>
	public VoGdNormalItem _NormalItemData;

	/// <summary>Item data of type 2 (equipment part).</summary>
	public VoGdPartsItem _PartsItemData;

	/// <summary>Item data of type 3 (treasure box).</summary>
	public VoGdTreasureBoxItem _TBoxItemData;

	private const int JEWEL_SLOT_COUNT = 4;

	private UISprite _spItem;
	private UISprite _spItemMask;
	private GameObject _goCountBg;
	private UILabel _lbCount;
	private GameObject _goSelectAni;
	private GameObject[] _goJewels;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("spStItem");
		_spItem = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("spStItemMask");
		_spItemMask = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("spCountBackGround");
		_goCountBg = t != null ? t.gameObject : null;
		t = transform.Find("lb_itemCnt");
		_lbCount = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("SelectAni");
		_goSelectAni = t != null ? t.gameObject : null;
		_goJewels = new GameObject[JEWEL_SLOT_COUNT];
		for (int i = 0; i < JEWEL_SLOT_COUNT; i++)
		{
			t = transform.Find("JewImage" + (i + 1));
			_goJewels[i] = t != null ? t.gameObject : null;
		}

		if (_goSelectAni != null) _goSelectAni.SetActive(false);
		SetCount(0);
		SetJewels(null);
	}

	/// <summary>Storage tab: one of the player's items.</summary>
	public void SetUserItemData(VoUdItem data)
	{
		Bind();
		ClearData();
		_UserItemData = data;
		if (data == null)
		{
			SetImage(string.Empty);
			return;
		}
		SetItemKind(data.EItemTypeID, data.EItemID, null);
		SetCount(data.Count);
		SetJewels(data.EItemTypeID == 2 ? data.EJewelryID : null);
	}

	/// <summary>Store tab, gold tabs: a cash shop entry (time item, part or treasure box).</summary>
	public void SetItemData(VoUdCashItem data)
	{
		Bind();
		ClearData();
		_cashItemData = data;
		if (data == null)
		{
			SetImage(string.Empty);
			return;
		}
		SetItemKind(data.EItemTypeID, data.EItemID, data._item);
	}

	/// <summary>Store tab, coin tab: a coin shop entry; these sell equipment parts.</summary>
	public void SetItemData(VoGdShopItem data)
	{
		Bind();
		ClearData();
		_shopItemData = data;
		if (data == null)
		{
			SetImage(string.Empty);
			return;
		}
		// The coin shop sells parts only: the loader links each entry to the part row of its
		// EItemID, and the store tab buys it by _PartsItemData.idx.
		SetItemKind(2, data.EItemID, data.PartsItem);
	}

	/// <summary>Shows the selection animation and the enlarged icon.</summary>
	public void PlaySelectAni()
	{
		Bind();
		if (_spItem != null) _spItem.transform.localScale = new Vector3(100f, 100f, 0f);
		if (_goSelectAni != null) _goSelectAni.SetActive(true);
	}

	public void StopSelectAni()
	{
		Bind();
		if (_spItem != null) _spItem.transform.localScale = new Vector3(80f, 80f, 0f);
		if (_goSelectAni != null) _goSelectAni.SetActive(false);
	}

	private void ClearData()
	{
		_UserItemData = null;
		_cashItemData = null;
		_shopItemData = null;
		_NormalItemData = null;
		_PartsItemData = null;
		_TBoxItemData = null;
		SetCount(0);
		SetJewels(null);
	}

	/// <summary>
	/// Fills the data field of the item's type (1 normal, 2 part, 3 treasure box) and shows its
	/// icon. known is a row already looked up by the caller's data; otherwise the row is read from
	/// the game data by id. Another type leaves every field null and the icon empty.
	/// </summary>
	private void SetItemKind(int typeId, int itemId, VoGdItemBase known)
	{
		string image = string.Empty;
		if (typeId == 1)
		{
			_NormalItemData = known as VoGdNormalItem ?? GameDataManager.GetInstance().GetNormalItemData(itemId);
			if (_NormalItemData != null) image = _NormalItemData.ImageName;
		}
		else if (typeId == 2)
		{
			_PartsItemData = known as VoGdPartsItem ?? GameDataManager.GetInstance().GetPartItemData(itemId);
			if (_PartsItemData != null) image = _PartsItemData.ImageName;
		}
		else if (typeId == 3)
		{
			_TBoxItemData = known as VoGdTreasureBoxItem ?? GameDataManager.GetInstance().GetTreasureBoxItemIData(itemId);
			if (_TBoxItemData != null) image = _TBoxItemData.ImageName;
		}
		SetImage(image);
	}

	private void SetImage(string spriteName)
	{
		if (_spItem != null)
		{
			_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
			_spItem.spriteName = spriteName;
		}
		if (_spItemMask != null) _spItemMask.spriteName = spriteName;
	}

	/// <summary>The count badge shows only for a stack of two or more.</summary>
	private void SetCount(int count)
	{
		bool show = count > 1;
		if (_goCountBg != null) _goCountBg.SetActive(show);
		if (_lbCount != null) _lbCount.text = show ? count.ToString() : string.Empty;
	}

	/// <summary>One jewel icon per socket holding a jewel (id above 0); the others are hidden.</summary>
	private void SetJewels(int[] jewelIds)
	{
		if (_goJewels == null) return;
		for (int i = 0; i < _goJewels.Length; i++)
		{
			if (_goJewels[i] == null) continue;
			int id = (jewelIds != null && i < jewelIds.Length) ? jewelIds[i] : 0;
			VoGdJewelry jewel = id > 0 ? GameDataManager.GetInstance().GetJewelry(id) : null;
			_goJewels[i].SetActive(jewel != null);
			if (jewel != null)
			{
				UISprite sp = _goJewels[i].GetComponent<UISprite>();
				if (sp != null) sp.spriteName = jewel.IconName;
			}
		}
	}

	void OnDestroy()
	{
		_UserItemData = null;
		_cashItemData = null;
		_shopItemData = null;
		_NormalItemData = null;
		_PartsItemData = null;
		_TBoxItemData = null;
		_spItem = null;
		_spItemMask = null;
		_goCountBg = null;
		_lbCount = null;
		_goSelectAni = null;
		_goJewels = null;
	}
}
