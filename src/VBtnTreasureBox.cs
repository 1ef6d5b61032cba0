using UnityEngine;

/// <summary>
/// One of the twenty treasure boxes of the treasure tab (Tap1/TreasureList/TreasureBtn1..20).
/// VTreasureTab numbers the boxes through Idx, registers the click and opens or closes them from
/// the jar table state; a closed box sends the open request when clicked, an open one does nothing.
/// </summary>
public class VBtnTreasureBox : MonoBehaviour
{
	/// <summary>1-based box number sent with the open request.</summary>
	public int Idx { get; set; }

	/// <summary>True after SetOpen, false after SetClose (and at start).</summary>
	public bool IsOpen { get; private set; }

	private GameObject _goClose;
	private GameObject _goOpen;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("spClose");
		_goClose = t != null ? t.gameObject : null;
		t = transform.Find("spOpen");
		_goOpen = t != null ? t.gameObject : null;
		Show();
	}

	public void SetOpen()
	{
		Bind();
		IsOpen = true;
		Show();
	}

	public void SetClose()
	{
		Bind();
		IsOpen = false;
		Show();
	}

	private void Show()
	{
		if (_goClose != null) _goClose.SetActive(!IsOpen);
		if (_goOpen != null) _goOpen.SetActive(IsOpen);
	}

	void OnDestroy()
	{
		_goClose = null;
		_goOpen = null;
	}
}
