using UnityEngine;

/// <summary>
/// A city on the world map (Prefabs/World/WorldMapObject, named after the city). VMWorld sets the
/// city row and the server's city state, registers the click and passes both back to the world
/// popup. The button places itself at the city's map position; the flag and the city art follow
/// the country holding the city.
/// </summary>
public class VBtnWorld : MonoBehaviour
{
	private VoGdCity _data;
	private VoUdCity _userData;

	private UISprite _spCity;
	private UISprite _spFlag;
	private UILabel _lbCityName;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("spCity");
		_spCity = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("spFlag");
		_spFlag = t != null ? t.GetComponent<UISprite>() : null;
		t = transform.Find("lb_CityName");
		_lbCityName = t != null ? t.GetComponent<UILabel>() : null;
	}

	public void SetData(VoGdCity data, VoUdCity userData)
	{
		Bind();
		_data = data;
		_userData = userData;
		if (_data == null) return;

		// z -1 keeps the city in front of the map, as the harbors are.
		transform.localPosition = new Vector3(_data.PosX, _data.PosY, -1f);

		int country = _userData != null ? _userData.ECountryTypeID : _data.ECountryTypeID;
		if (_spCity != null) _spCity.spriteName = "world_city0" + country;
		if (_spFlag != null)
		{
			// Country 0 is nobody's city: no flag.
			_spFlag.gameObject.SetActive(country > 0);
			_spFlag.spriteName = "areaplag0" + country;
		}
		if (_lbCityName != null)
		{
			string name = GameDataManager.GetInstance().GetLang(_data.Name);
			_lbCityName.text = name ?? string.Empty;
		}
	}

	public VoGdCity GetData()
	{
		return _data;
	}

	public VoUdCity GetUserData()
	{
		return _userData;
	}

	void OnDestroy()
	{
		_data = null;
		_userData = null;
		_spCity = null;
		_spFlag = null;
		_lbCityName = null;
	}
}
