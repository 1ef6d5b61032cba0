using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// Ship button of the ship list, showing the ship of one level (ship ids are the levels).
/// </summary>
public class VBtnShipList : MonoBehaviour
{
	VoGdShip _data;
	UILabel[] _lbs;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
	}

	public void SetData(int level)
	{
		_data = GameDataManager.GetInstance().GetEShip(level);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ShipName").text = GameDataManager.GetInstance().GetLang(_data.Name);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ShipLevel").text = "Lv." + level;
	}

	public VoGdShip GetData()
	{
		return _data;
	}
}
