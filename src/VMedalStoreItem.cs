/*
 * Displays one medal-shop slot. SetItemData takes the shop entry's item type and looks up the
 * matching normal, parts, or treasure-box data from GameDataManager. It then applies that item's
 * image to the slot sprites. Select and deselect toggle a highlight animation and switch the item
 * sprite between scales 100 and 80. The lookups are kept in public fields for other code to read.
 */
using UnityEngine;

public class VMedalStoreItem : MonoBehaviour
{
    public Model.GameData.vo.VoGdMedalShopItem GdMedalItemData;
    public Model.GameData.vo.VoGdNormalItem GdTimeItemData;
    public Model.GameData.vo.VoGdPartsItem GdPartsItemData;
	public Model.GameData.vo.VoGdTreasureBoxItem GdTreasureBoxItemData;

    private UISprite[] _sps;
    private UILabel[] _lbs;
    private UISpriteAnimation _selectAni;

	void Awake()
    {
        // Sprites and labels are cached once, and later methods find their targets by object name
        // within these arrays.
        this._sps = gameObject.GetComponentsInChildren<UISprite>();
        this._lbs = gameObject.GetComponentsInChildren<UILabel>();

        // The count background and the selection animation both start hidden.
        Util.CommonUtil.GetInstance().GetSprite(this._sps, "spCountBackGround").gameObject.SetActive(false);
        this._selectAni = gameObject.GetComponentInChildren<UISpriteAnimation>();
        this._selectAni.gameObject.SetActive(false);
    }

    public void SetItemData(Model.GameData.vo.VoGdMedalShopItem data)
    {
        GdMedalItemData = data;
        // The type checks are independent: 1 is a normal item, 2 a parts item, 3 a treasure box.
        // Any other type leaves the image and these data fields unchanged.
        if (GdMedalItemData.EItemTypeID == 1)
        { // normal item
            GdTimeItemData = GameDataManager.GetInstance().GetNormalItemData((int)GdMedalItemData.EItemID);
            SetItemImg(GdTimeItemData.ImageName);
        }
        if (GdMedalItemData.EItemTypeID == 2)
        { // parts item
            GdPartsItemData = GameDataManager.GetInstance().GetPartItemData((int)GdMedalItemData.EItemID);
            SetItemImg(GdPartsItemData.ImageName);
        }
		if (GdMedalItemData.EItemTypeID == 3)
		{ // treasure item
			GdTreasureBoxItemData = GameDataManager.GetInstance().GetTreasureBoxItemIData((int)GdMedalItemData.EItemID);
			SetItemImg(GdTreasureBoxItemData.ImageName);
		}
		
        SetItemCnt(data.GetCurrentCount());
    }

    private void SetItemCnt(int cnt)
    {
        // The count label is found by name among the cached labels.
        UILabel lb = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_itemCnt");
        lb.text = string.Empty;
    }

    private void SetItemImg(string name)
    {
		
        foreach (UISprite sp in _sps)
        {
			
            // The item sprite and its mask get the same sprite name at different scales, 80 and
            // 100. The 80 matches the unselected scale in StopSelectAni.
            if (sp.name == "spStItem")
            {
                sp.transform.localScale = new Vector3(80, 80, 0);
                sp.spriteName = name;
            }
            if (sp.name == "spStItemMask")
            {
                sp.transform.localScale = new Vector3(100, 100, 0);
                sp.spriteName = name;
            }
        }
    }

    public void PlaySelectAni()
    {
        foreach (UISprite sp in _sps)
        {
            if (sp.name == "spStItem")
            {
                // While selected, the item sprite grows from 80 to the mask's 100.
                sp.transform.localScale = new Vector3(100, 100, 0);
            }
        }
        this._selectAni.gameObject.SetActive(true);

    }

    public void StopSelectAni()
    {
        foreach (UISprite sp in _sps)
        {
            if (sp.name == "spStItem")
            {
                sp.transform.localScale = new Vector3(80, 80, 0);
            }
        }
        this._selectAni.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        GdMedalItemData = null;
        GdTimeItemData = null;
        GdPartsItemData = null;
		GdTreasureBoxItemData = null;
        
        _sps = null;
        _lbs = null;
        _selectAni = null;
    }
}
