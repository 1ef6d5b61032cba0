using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// Large artisan card: a visit choice (one checked at a time) or the association tab's detail card.
/// </summary>
public class VBtnWorkshopArtisan : MonoBehaviour
{
	VoGdArtisan _data;
	int _slotIndex;

	UISprite[] _sps;
	UILabel[] _lbs;

	void Awake()
	{
		_sps = gameObject.GetComponentsInChildren<UISprite>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
	}

	// Keeps the slot index given last.
	public void SetData(VoGdArtisan data)
	{
		SetData(data, _slotIndex);
	}

	public void SetData(VoGdArtisan data, int slotIndex)
	{
		_data = data;
		_slotIndex = slotIndex;
		CommonUtil.GetInstance().GetSprite(_sps, "spArtisan").spriteName = data.ImageName;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_Name").text = GameDataManager.GetInstance().GetLang(data.Name);
	}

	// Shows the mark of an artisan already met.
	public void SetVisited(bool visited)
	{
		transform.Find("spVisited").gameObject.SetActive(visited);
	}

	public void SetCheck(bool check)
	{
		GetComponent<UICheckbox>().isChecked = check;
	}

	public VoGdArtisan GetData()
	{
		return _data;
	}

	public int GetSlotIndex()
	{
		return _slotIndex;
	}
}
