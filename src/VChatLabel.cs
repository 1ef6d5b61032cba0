using UnityEngine;

/// <summary>
/// One chat line (the label itself), showing the message of ChatData.
/// </summary>
public class VChatLabel : MonoBehaviour
{
	public VoUdChatMsg ChatData { get; set; }

	UILabel _lb;

	void Awake()
	{
		_lb = GetComponent<UILabel>();
	}

	// Clears the text; ChatData is kept.
	public void InitLabel()
	{
		_lb.text = string.Empty;
	}

	public void SetLabel()
	{
		_lb.text = GameDataManager.GetInstance().MakeMessage(ChatData);
	}
}
