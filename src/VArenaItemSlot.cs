/*
 * Drives one arena item slot in the UI. Awake finds four named children and the first child label,
 * then hides the selection frame, the check mark and the icon. SlotSetting then puts the slot into
 * one of three states by item number: a negative number shows the lock and marks the slot empty,
 * zero marks it unused, and a positive number looks up the arena item's translated name and its
 * icon sprite. CheckM, SelItem and their counterparts afterwards only toggle the check mark and
 * the selection frame.
 */
using UnityEngine;
using Model.UserData.vo;
using Model.UserData;
using Model.GameData.vo;
using Util;

public class VArenaItemSlot : MonoBehaviour {

	GameObject check_m01;
	GameObject FP_itemsel;
	GameObject itemlock;
	GameObject ItemImage;
	UILabel itemName;

	public int SlotNo;
	public bool IsNotUse;
	public bool IsEmptySlot;

	public int itemNo;

	void Awake()
	{
		SlotNo = 0;
		check_m01 = this.transform.Find("check_m01").gameObject;
		FP_itemsel = this.transform.Find("FP_itemsel").gameObject;
		itemlock = this.transform.Find("itemlock").gameObject;
		ItemImage = this.transform.Find("ItemImage").gameObject;
		// Takes the first UILabel found among the children, so the item name label has to be the
		// first one in the hierarchy.
		itemName = this.gameObject.GetComponentInChildren<UILabel>();
		FP_itemsel.SetActive(false);
		check_m01.SetActive(false);
		ItemImage.SetActive(false);
		itemName.text = string.Empty;
	}

	public void InitSlot()
	{
		IsEmptySlot = false;
		IsNotUse = false;
		FP_itemsel.SetActive(false);
		check_m01.SetActive(false);
		ItemImage.SetActive(false);
	}

	public void SlotSetting(int __itemNo)
	{
		IsEmptySlot = false;
		IsNotUse = false;
		itemName.text = string.Empty;

		itemNo = __itemNo;
		if (itemNo < 0)
		{
			itemlock.SetActive(true);
			IsEmptySlot = true;
		}
		if (itemNo == 0)
		{
			IsNotUse = true;
			itemlock.SetActive(false);
		}
		if (itemNo > 0)
		{
			itemlock.SetActive(false);
			ItemImage.SetActive(true);
			itemName.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().ArenaItem(__itemNo).Name);
			this.ItemImage.GetComponent<UISprite>().spriteName = GameDataManager.GetInstance().ArenaItem(itemNo).IconName;
		}
	}

	public void CheckM()
	{
		// Only an unused slot (item number 0) can show the check mark; for empty or filled slots
		// this call does nothing.
		if (itemNo == 0)
		{
			IsNotUse = true;
			check_m01.SetActive(true);
			itemlock.SetActive(false);
		}
	}

	public void DisableCheckM()
	{
		check_m01.SetActive(false);
	}

	public void SelItem()
	{
		FP_itemsel.SetActive(true);
	}

	public void NotSelItem()
	{
		FP_itemsel.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
	}
}
