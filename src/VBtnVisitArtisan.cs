using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// Artisan portrait of the association and visit tabs; an artisan not met yet shows the lock.
/// </summary>
public class VBtnVisitArtisan : MonoBehaviour
{
	VoGdArtisan _data;
	bool _visit;

	UISprite _spArtisan;
	UILabel _lbName;
	GameObject _lock;

	void Awake()
	{
		_spArtisan = transform.Find("spArtisan").GetComponent<UISprite>();
		_lbName = transform.Find("lb_Name").GetComponent<UILabel>();
		_lock = transform.Find("spLock").gameObject;
	}

	/// <summary>
	/// visit: the player has met this artisan. A null artisan empties the slot.
	/// </summary>
	public void SetData(VoGdArtisan data, bool visit = true)
	{
		_data = data;
		_visit = data != null && visit;
		_spArtisan.gameObject.SetActive(data != null);
		_lock.SetActive(data != null && !visit);
		if (data == null)
		{
			_lbName.text = string.Empty;
			return;
		}
		_spArtisan.spriteName = data.ImageName;
		_lbName.text = GameDataManager.GetInstance().GetLang(data.Name);
	}

	public VoGdArtisan GetData()
	{
		return _data;
	}

	public bool GetVisit()
	{
		return _visit;
	}
}
