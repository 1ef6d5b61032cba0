using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// One item tile of the colony item shop (Prefabs/Popup/LargePopup/ColonyItem). VTeamExplosivesTap
/// sets the item, registers the click, moves the selection animation and reads ColonyItemData back
/// for the detail pane and the purchase.
/// </summary>
public class VColonyItem : MonoBehaviour
{
	public VoGdColonyItem ColonyItemData;

	private UISprite _spItem;
	private UISprite _spItemMask;
	private UILabel _lbCount;
	private GameObject _goSelectAni;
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
		t = transform.Find("lb_itemCnt");
		_lbCount = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("SelectAni");
		_goSelectAni = t != null ? t.gameObject : null;
		if (_goSelectAni != null) _goSelectAni.SetActive(false);
	}

	public void SetItemData(VoGdColonyItem data)
	{
		Bind();
		ColonyItemData = data;
		string icon = data != null ? data.IconName : string.Empty;
		if (_spItem != null)
		{
			_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
			_spItem.spriteName = icon;
		}
		if (_spItemMask != null) _spItemMask.spriteName = icon;
		// A pack of several units shows its size.
		if (_lbCount != null) _lbCount.text = data != null && data.ItemCount > 1 ? "x" + data.ItemCount : string.Empty;
	}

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

	void OnDestroy()
	{
		ColonyItemData = null;
		_spItem = null;
		_spItemMask = null;
		_lbCount = null;
		_goSelectAni = null;
	}
}
