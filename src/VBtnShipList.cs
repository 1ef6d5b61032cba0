using UnityEngine;
using Model.GameData.vo;

/// <summary>
/// One ship of the ship list (Prefabs/Popup/LargePopup/buttons/ShipBtn, added as BtnShipList{level}).
/// VListShip adds this component after instantiating the button, gives it a ship level and, on
/// click, announces GetData() through WorkshopEventDispatcher.OnClickShipAction.
/// </summary>
public class VBtnShipList : MonoBehaviour
{
	/// <summary>Highest ship id looked at when the ship of a level is not the row with that id.</summary>
	private const int MAX_SHIP_ID = 200;

	private VoGdShip _data;

	private UILabel _lbShipName;
	private UILabel _lbShipLevel;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("lb_ShipName");
		_lbShipName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_ShipLevel");
		_lbShipLevel = t != null ? t.GetComponent<UILabel>() : null;
	}

	/// <summary>
	/// Shows the ship of the given level. The ship table has one row per level, normally with
	/// idx equal to Level; when it does not, the row with that Level is searched for.
	/// </summary>
	public void SetData(int level)
	{
		Bind();
		_data = FindShip(level);

		if (_lbShipLevel != null) _lbShipLevel.text = "Lv." + level;
		if (_lbShipName != null)
		{
			string name = _data != null ? GameDataManager.GetInstance().GetLang(_data.Name) : null;
			_lbShipName.text = name ?? string.Empty;
		}
	}

	public VoGdShip GetData()
	{
		return _data;
	}

	private static VoGdShip FindShip(int level)
	{
		VoGdShip ship = GameDataManager.GetInstance().GetEShip(level);
		if (ship != null && ship.Level == level) return ship;
		for (int id = 1; id <= MAX_SHIP_ID; id++)
		{
			VoGdShip s = GameDataManager.GetInstance().GetEShip(id);
			if (s != null && s.Level == level) return s;
		}
		return ship;
	}

	void OnDestroy()
	{
		_data = null;
		_lbShipName = null;
		_lbShipLevel = null;
	}
}
