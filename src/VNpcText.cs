using UnityEngine;

/// <summary>
/// Name plate over one side of a battle lane (the RedText / BlueText prefabs): the fighter's name
/// and a short message (ready, win streak...). VBattleGroup shows the object before calling
/// SetText.
/// </summary>
public class VNpcText : MonoBehaviour
{
	private UILabel _lbName;
	private UILabel _lbMsg;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("lb_Name");
		_lbName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_Msg");
		_lbMsg = t != null ? t.GetComponent<UILabel>() : null;
	}

	public void SetText(string name, string msg)
	{
		Bind();
		if (_lbName != null) _lbName.text = name;
		if (_lbMsg != null) _lbMsg.text = msg;
	}

	void OnDestroy()
	{
		_lbName = null;
		_lbMsg = null;
	}
}
