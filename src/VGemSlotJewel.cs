/*
 * Shows one jewel slot with a single icon, name label, lock marker and check marker, while
 * _curJewel keeps a value for each of four positions. SlotOn stores a position's value and redraws
 * the shared widgets from it, so the display reflects the last position set.
 */
using UnityEngine;

/// <summary>
/// 문장 슬롯
/// </summary>
public class VGemSlotJewel : MonoBehaviour
{
    
    private GameObject _jewelImg;
    private GameObject _checkImg;
    private GameObject _lockImg;
    private UILabel _jewelName;
    private int[] _curJewel;

    void Awake()
    {
        // Four positions. SlotOn and JewelOn index them 0 to 3, while InchantChk takes 1 to 4.
        _curJewel = new int[4];
        _checkImg = transform.Find("check_m01").gameObject;
        _lockImg = transform.Find("SlicedSprite (itemlock)").gameObject;
        _jewelImg = transform.Find("spStItem").gameObject;
        _jewelName = gameObject.GetComponentInChildren<UILabel>();
    }

    

    /// <summary>
    /// idx -1 shows the lock, 0 shows an empty slot, and a positive idx is a jewelry ID drawn with
    /// its icon, name and stat. Values below -1 are stored but change no widget. i selects the
    /// position and must be 0 to 3.
    /// </summary>
    public void SlotOn(int idx,int i)
    {
        _checkImg.SetActive(false);
        _curJewel[i] = idx;
        if (idx == -1)//lock
        {
            _lockImg.SetActive(true);
            _jewelImg.SetActive(false);
            _jewelName.text = string.Empty;
        }
        else if (idx == 0)// none
        {
            _lockImg.SetActive(false);
            _jewelImg.SetActive(false);
            _jewelName.text = string.Empty;
        }
        else if(idx > 0)
        {
            _lockImg.SetActive(false);
            _jewelImg.SetActive(true);
            Model.GameData.vo.VoGdJewelry nowJewelry = GameDataManager.GetInstance().GetJewelry(idx);
            _jewelImg.GetComponent<UISprite>().spriteName = nowJewelry.IconName;
            // Example: a jewelry with StatValue 5 shows its name followed by (+5).
            _jewelName.text = GameDataManager.GetInstance().GetLang(nowJewelry.Name) + "(+" + nowJewelry.StatValue + ")";
        }        
    }

    /// <summary>
    /// One-based: InchantChk(1) returns _curJewel[0], so after SlotOn(7, 2), InchantChk(3) returns
    /// 7.
    /// </summary>
    public int InchantChk(int idx)
    {
        return _curJewel[idx-1];
    }

    /// <summary>
    /// Zero-based, unlike InchantChk. The check marker appears only when the position is empty;
    /// nothing here hides it when the position is filled.
    /// </summary>
    public void JewelOn(int idx)
    {
        if (_curJewel[idx] == 0)
        {
            _checkImg.SetActive(true);
        }
        
    }

    public void JewelOff()
    {
        _checkImg.SetActive(false);
    }

    void OnDestroy()
    {
        _jewelImg = null;
        _checkImg = null;
        _lockImg = null;
        _jewelName = null;
        _curJewel = null;
    }
}
