/*
 * Shows one gem item slot: a sprite, plus a label that reads either the empty-slot message or the
 * equipped item's grade-coloured name. SlotOn and SlotOff switch between those two states, and
 * Start sets the empty state on first use.
 */
using UnityEngine;

/// <summary>
/// 슬롯 보석
/// </summary>
public class VGemSlotItem : MonoBehaviour
{
    private GameObject _itemImg;
    private UILabel _itemName;

    void Awake()
    {
        _itemImg = transform.Find("spStItem").gameObject;
        // Takes the first UILabel found among the children as the name label.
        _itemName = gameObject.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        _itemImg.SetActive(false);
        _itemName.text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_002");
    }

    public void SlotOn(Model.GameData.vo.VoGdPartsItem item)
    {
        _itemImg.SetActive(true);
        _itemImg.GetComponent<UISprite>().spriteName = item.ImageName;
        // The colour string from GetItemGradeColer is put in front of the localized name.
        _itemName.text = Util.CommonUtil.GetInstance().GetItemGradeColer(item.EGradeID) + GameDataManager.GetInstance().GetLang(item.Name);
    }

    public void SlotOff()
    {
        _itemImg.SetActive(false);
        _itemName.text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_002");
    }

    void OnDestroy()
    {
        _itemImg = null;
        _itemName = null;
    }
}
