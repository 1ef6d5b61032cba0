using UnityEngine;

/// <summary>
/// One of the twenty boxes of the treasure tab, shown open or closed.
/// </summary>
public class VBtnTreasureBox : MonoBehaviour
{
	public int Idx { get; set; }
	public bool IsOpen { get; private set; }

	GameObject _close;
	GameObject _open;

	void Awake()
	{
		_close = transform.Find("spClose").gameObject;
		_open = transform.Find("spOpen").gameObject;
		SetClose();
	}

	public void SetOpen()
	{
		IsOpen = true;
		_close.SetActive(false);
		_open.SetActive(true);
	}

	public void SetClose()
	{
		IsOpen = false;
		_close.SetActive(true);
		_open.SetActive(false);
	}
}
