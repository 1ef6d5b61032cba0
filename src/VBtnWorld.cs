using UnityEngine;
using Util;

/// <summary>
/// City on the world map, drawn in the colours of the country holding it.
/// </summary>
public class VBtnWorld : MonoBehaviour
{
	VoGdCity _data;
	VoUdCity _userData;

	UISprite[] _sps;
	UISprite _spCity;
	UISprite _spFlag;
	UILabel _lbCityName;

	void Awake()
	{
		_sps = gameObject.GetComponentsInChildren<UISprite>();
		_spCity = CommonUtil.GetInstance().GetSprite(_sps, "spCity");
		_spFlag = CommonUtil.GetInstance().GetSprite(_sps, "spFlag");
		_lbCityName = transform.Find("lb_CityName").GetComponent<UILabel>();
	}

	public void SetData(VoGdCity data, VoUdCity userData)
	{
		_data = data;
		_userData = userData;
		// z -1 keeps the city in front of the map, as the harbors are.
		transform.localPosition = new Vector3(data.PosX, data.PosY, -1f);
		_spCity.spriteName = "world_city0" + userData.ECountryTypeID;
		// Country 0 is nobody's city and has no flag.
		_spFlag.gameObject.SetActive(userData.ECountryTypeID > 0);
		_spFlag.spriteName = "areaplag0" + userData.ECountryTypeID;
		_lbCityName.text = GameDataManager.GetInstance().GetLang(data.Name);
	}

	public VoGdCity GetData()
	{
		return _data;
	}

	public VoUdCity GetUserData()
	{
		return _userData;
	}
}
