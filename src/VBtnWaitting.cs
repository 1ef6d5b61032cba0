using UnityEngine;
using Model.UserData.vo;
using Util;

/// <summary>
/// Row of the waiting-time panel: a message, a time and an arrow while its timer can be sped up.
/// </summary>
public class VBtnWaitting : MonoBehaviour
{
	// The running timer; null when the row is idle.
	public VoUdWaittingTime Data { get; set; }

	UILabel[] _lbs;
	UILabel _lbMsg;
	UILabel _lbTime;
	GameObject _arrow;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_lbMsg = CommonUtil.GetInstance().GetLabel(_lbs, "lb_Msg");
		_lbTime = CommonUtil.GetInstance().GetLabel(_lbs, "lb_Time");
		_arrow = transform.Find("spArrow").gameObject;
	}

	public UILabel GetMsgLabel()
	{
		return _lbMsg;
	}

	public UILabel GetTimeLabel()
	{
		return _lbTime;
	}

	public void VisibleArrow(bool visible)
	{
		_arrow.SetActive(visible);
	}
}
