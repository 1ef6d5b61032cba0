using UnityEngine;
using Model.UserData.vo;

/// <summary>
/// One row of the waiting-time panel (VWaitBuildBtn1..12). VUIWaitingTime writes the row's message
/// and time through the two labels, shows the arrow while a timer runs and keeps the running timer
/// in Data; it also handles the click.
/// </summary>
public class VBtnWaitting : MonoBehaviour
{
	/// <summary>Timer shown by this row; null when the row is idle.</summary>
	public VoUdWaittingTime Data { get; set; }

	private UILabel _lbMsg;
	private UILabel _lbTime;
	private GameObject _goArrow;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("lb_Msg");
		_lbMsg = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_Time");
		_lbTime = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("spArrow");
		_goArrow = t != null ? t.gameObject : null;
	}

	public UILabel GetMsgLabel()
	{
		Bind();
		return _lbMsg;
	}

	public UILabel GetTimeLabel()
	{
		Bind();
		return _lbTime;
	}

	/// <summary>The arrow marks a row whose timer can be sped up.</summary>
	public void VisibleArrow(bool visible)
	{
		Bind();
		if (_goArrow != null) _goArrow.SetActive(visible);
	}

	void OnDestroy()
	{
		Data = null;
		_lbMsg = null;
		_lbTime = null;
		_goArrow = null;
	}
}
