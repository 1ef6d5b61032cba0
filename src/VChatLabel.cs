using UnityEngine;

/// <summary>
/// One chat line (Prefabs/lb_chatMsg: the line is the label itself). VChatTab keeps a list of
/// them per panel, sets ChatData, redraws through InitLabel / SetLabel and on click reads ChatData
/// back (whisper to the sender, join a room from a room message).
/// </summary>
public class VChatLabel : MonoBehaviour
{
	public VoUdChatMsg ChatData { get; set; }

	private UILabel _label;

	private UILabel Label()
	{
		if (_label == null)
		{
			_label = GetComponent<UILabel>();
			if (_label == null) _label = GetComponentInChildren<UILabel>();
		}
		return _label;
	}

	void Awake()
	{
		Label();
	}

	/// <summary>Clears the text; ChatData is kept.</summary>
	public void InitLabel()
	{
		UILabel lb = Label();
		if (lb != null) lb.text = string.Empty;
	}

	/// <summary>Writes the chat text of ChatData, built by GameDataManager.MakeMessage.</summary>
	public void SetLabel()
	{
		UILabel lb = Label();
		if (lb == null) return;
		lb.text = ChatData != null ? GameDataManager.GetInstance().MakeMessage(ChatData) : string.Empty;
	}

	void OnDestroy()
	{
		ChatData = null;
		_label = null;
	}
}
