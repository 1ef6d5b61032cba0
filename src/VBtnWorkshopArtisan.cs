using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// A large artisan card: the three visit choices of the visit tab (SelectVisit1..3, slot index
/// 0..2, one checked at a time) and the detail card of the association tab (HeroGO). The tab
/// registers the click, marks the selected card through SetCheck and the artisans already met
/// through SetVisited.
/// </summary>
public class VBtnWorkshopArtisan : MonoBehaviour
{
	private VoGdArtisan _data;
	private int _slotIndex;

	private UISprite _spArtisan;
	private UILabel _lbName;
	private GameObject _goVisited;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("spArtisan");
		_spArtisan = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("lb_Name");
		_lbName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("spVisited");
		_goVisited = t != null ? t.gameObject : null;
	}

	/// <summary>Keeps the slot index given last.</summary>
	public void SetData(VoGdArtisan data)
	{
		SetData(data, _slotIndex);
	}

	public void SetData(VoGdArtisan data, int slotIndex)
	{
		Bind();
		_data = data;
		_slotIndex = slotIndex;

		bool has = _data != null;
		if (_spArtisan != null)
		{
			_spArtisan.gameObject.SetActive(has);
			if (has) _spArtisan.spriteName = _data.ImageName;
		}
		if (_lbName != null)
		{
			string name = has ? GameDataManager.GetInstance().GetLang(_data.Name) : null;
			_lbName.text = name ?? string.Empty;
		}
	}

	/// <summary>Shows the met mark on the card.</summary>
	public void SetVisited(bool visited)
	{
		Bind();
		if (_goVisited != null) _goVisited.SetActive(visited);
	}

	/// <summary>Checks or unchecks the card's own checkbox (the choices form one radio group).</summary>
	public void SetCheck(bool check)
	{
		UICheckbox cb = GetComponent<UICheckbox>();
		if (cb != null) cb.isChecked = check;
	}

	public VoGdArtisan GetData()
	{
		return _data;
	}

	public int GetSlotIndex()
	{
		return _slotIndex;
	}

	void OnDestroy()
	{
		_data = null;
		_spArtisan = null;
		_lbName = null;
		_goVisited = null;
	}
}
