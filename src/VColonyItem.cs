/*
 * Item tile that shows an item's icon, its mask and a pack size. PlaySelectAni enlarges the icon
 * from 80 to 100 and shows SelectAni, and StopSelectAni undoes both. SetItemData only sets the
 * scale back to 80 and leaves SelectAni as it was.
 */
using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// Item tile of the colony item shop; a pack of several units shows its size.
/// </summary>
public class VColonyItem : MonoBehaviour
{
	public VoGdColonyItem ColonyItemData;

	UISprite _spItem;
	GameObject _selectAni;

	void Awake()
	{
		_spItem = transform.Find("spStItem").GetComponent<UISprite>();
		_selectAni = transform.Find("SelectAni").gameObject;
		_selectAni.SetActive(false);
	}

	public void SetItemData(VoGdColonyItem data)
	{
		ColonyItemData = data;
		_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
		_spItem.spriteName = data.IconName;
		transform.Find("spStItemMask").GetComponent<UISprite>().spriteName = data.IconName;
		// A pack of 3 shows "x3"; a count of 1 or less leaves the label empty.
		transform.Find("lb_itemCnt").GetComponent<UILabel>().text = data.ItemCount > 1 ? "x" + data.ItemCount : string.Empty;
	}

	public void PlaySelectAni()
	{
		_spItem.transform.localScale = new Vector3(100f, 100f, 0f);
		_selectAni.SetActive(true);
	}

	public void StopSelectAni()
	{
		_spItem.transform.localScale = new Vector3(80f, 80f, 0f);
		_selectAni.SetActive(false);
	}
}
