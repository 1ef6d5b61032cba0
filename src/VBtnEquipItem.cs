/*
 * Shows or hides the icon of one equipment slot. Awake finds the child sprite named spEquipItem
 * and hides it, SetEquipItem shows it with the given sprite name, and SetEmptyItem hides it again.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnEquipItem : MonoBehaviour {
	private UISprite[] _sps;
	private UISprite _itemImage;

	public VoUdItem UserItemData;

	void Awake()
	{
		_sps = transform.gameObject.GetComponentsInChildren<UISprite>();
		_itemImage = CommonUtil.GetInstance().GetSprite(_sps, "spEquipItem");
		_itemImage.gameObject.SetActive(false);
	}

	public void SetEmptyItem()
	{
		_itemImage.gameObject.SetActive(false);
	}

	public void SetEquipItem(string name)
	{
		_itemImage.gameObject.SetActive(true);
		_itemImage.spriteName = name;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		_sps = null;
		_itemImage = null;
	}
}
