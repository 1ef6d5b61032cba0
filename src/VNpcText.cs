using UnityEngine;
using Util;

/// <summary>
/// Name plate over one side of a battle lane: the fighter's name and a short message.
/// </summary>
public class VNpcText : MonoBehaviour
{
	UILabel[] _lbs;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
	}

	public void SetText(string name, string msg)
	{
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_Name").text = name;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_Msg").text = msg;
	}
}
