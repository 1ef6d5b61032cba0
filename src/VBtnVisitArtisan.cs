using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// An artisan portrait button: the twelve artisans of the association tab (met or not) and the
/// five recent visits of the visit tab (empty slots get null). The tab registers the click and
/// reads the artisan and the met flag back. An artisan not met (visit false) shows the lock.
/// </summary>
public class VBtnVisitArtisan : MonoBehaviour
{
	private VoGdArtisan _data;
	private bool _visit;

	private UISprite _spArtisan;
	private UILabel _lbName;
	private GameObject _goLock;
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
		t = transform.Find("spLock");
		_goLock = t != null ? t.gameObject : null;
	}

	/// <summary>
	/// visit: the player has met (and can hire) this artisan. A null artisan empties the slot.
	/// </summary>
	public void SetData(VoGdArtisan data, bool visit = true)
	{
		Bind();
		_data = data;
		_visit = data != null && visit;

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
		if (_goLock != null) _goLock.SetActive(has && !_visit);
	}

	public VoGdArtisan GetData()
	{
		return _data;
	}

	public bool GetVisit()
	{
		return _visit;
	}

	void OnDestroy()
	{
		_data = null;
		_spArtisan = null;
		_lbName = null;
		_goLock = null;
	}
}
