/*
 * Fills one row of an equipment list from data the caller puts in the public fields before calling
 * the Set methods. Awake caches the hero and item labels, the slot icon and four jewel images,
 * which all start hidden. SetItemName writes the coloured name and level and reveals the jewel
 * images. SetHeroName fills the hero label only when hero game data is set, and SetEquipIcon picks
 * the slot icon from the parts type.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnEquipItemList : MonoBehaviour 
{
	private UILabel[] _lbs;
	private UILabel _lbHeroName;
	private UILabel _lbItemName;
	private UISprite _spItem;
	private UISprite[] _sps;

	public VoUdItem UserItemData;
	public VoUdHero UserHeroData;
	public VoGdPartsItem GameItemData;
	public VoGdHero GameHeroData;

	private GameObject[] _jewelSprite;

	void Awake()
	{
		_lbs = transform.gameObject.GetComponentsInChildren<UILabel>();
		_lbHeroName = CommonUtil.GetInstance().GetLabel(_lbs, "lb_EquipmentHeroName");
		_lbItemName = CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemName");

		_sps = transform.gameObject.GetComponentsInChildren<UISprite>();
		_spItem = CommonUtil.GetInstance().GetSprite(_sps, "SpEquip");

		_jewelSprite = new GameObject[4];
		for(int i = 0 ; i <_jewelSprite.Length ; i ++)
		{
			// Children must be named JewImage1 to JewImage4. Transform.Find gives null for a
			// missing child, and reading gameObject from it throws.
			_jewelSprite[i] = transform.Find("JewImage"+(i+1)).gameObject;
			_jewelSprite[i].SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetItemName()
	{
		_lbItemName.text = CommonUtil.GetInstance().GetItemGradeColer(GameItemData.EGradeID)
			+ GameDataManager.GetInstance ().GetLang (GameItemData.Name) + " +"+UserItemData.GetLevel();

		// Socket i maps to JewImage(i+1), so at most four sockets can be shown. A socket ID of
		// zero or less leaves its image in whatever state it already had.
		for(int i=0; i < UserItemData.EJewelryID.Length; i++)
		{
			int jewID = UserItemData.EJewelryID [i];
			if (jewID > 0) {
				_jewelSprite[i].SetActive(true);
				_jewelSprite [i].GetComponent<UISprite> ().spriteName = GameDataManager.GetInstance ().GetJewelry (jewID).IconName;
			}
		}
	}

	public void SetHeroName()
	{
		if (GameHeroData != null)
			_lbHeroName.text = GameDataManager.GetInstance ().GetLang (GameHeroData.Name);
	}

	public void SetEquipIcon()
	{
		// Parts type IDs 1 to 6 map to sword, armor, horse, cape, ring and flag. Any other ID
		// keeps the previous sprite.
		if(GameItemData.EPartsTypeID == 2)
				_spItem.spriteName = "equip_armor";
				
		if(GameItemData.EPartsTypeID == 4)
				_spItem.spriteName = "equip_cape";
				
		if(GameItemData.EPartsTypeID == 6)
			_spItem.spriteName = "equip_flag";
			
		if(GameItemData.EPartsTypeID == 3)
			_spItem.spriteName = "equip_horse";
			
		if(GameItemData.EPartsTypeID == 5)
			_spItem.spriteName = "equip_ring";
			
		if(GameItemData.EPartsTypeID == 1)
			_spItem.spriteName = "equip_sword";
	}

	
	private void OnDestroy()
	{
		_lbs = null;
		_lbHeroName = null;
		_lbItemName = null;
		_spItem = null;

		UserItemData = null;
		UserHeroData = null ;
		GameItemData = null;
		GameHeroData = null;
	}
}
