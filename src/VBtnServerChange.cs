using UnityEngine;

/// <summary>
/// One of the player's characters in the server-change screen (Panel/CharBtn/ServerBtn1..3).
/// VServerChange sets the channel entry, registers the click and reads _uChannelInfo and
/// ServerName back for the confirm popup. The button shows the server name, the nickname and the
/// character's hero portrait.
/// </summary>
public class VBtnServerChange : MonoBehaviour
{
	/// <summary>The player's character on that channel.</summary>
	public VoUdChannle _uChannelInfo;

	/// <summary>Channel name of the entry's channel; empty when the channel is not listed.</summary>
	public string ServerName { get; private set; }

	private UILabel _lbServerName;
	private UILabel _lbNickName;
	private UISprite _spHero;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		if (ServerName == null) ServerName = string.Empty;
		Transform t = transform.Find("lb_ServerName");
		_lbServerName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_NickName");
		_lbNickName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("spHero");
		_spHero = t != null ? t.GetComponent<UISprite>() : null;
	}

	public void SetData(VoUdChannle data)
	{
		Bind();
		_uChannelInfo = data;
		ServerName = string.Empty;
		if (data == null) return;

		if (GameDataManager.GetInstance().ChannelInfo != null)
		{
			VoGdChannelInfo info = GameDataManager.GetInstance().GetChannelInfo(data.ChannelId);
			if (info != null && info.ChannelName != null) ServerName = info.ChannelName;
		}

		if (_lbServerName != null) _lbServerName.text = ServerName;
		if (_lbNickName != null) _lbNickName.text = data.NickName ?? string.Empty;
		if (_spHero != null) _spHero.spriteName = HeroSprite(data.herotype);
	}

	/// <summary>The same portraits as the confirm popup: 1 Ares, 2 Elen, 3 Diana, 4 Guy.</summary>
	private static string HeroSprite(int herotype)
	{
		switch (herotype)
		{
			case 1: return "Hero_397";
			case 2: return "Hero_398";
			case 3: return "Hero_400";
			case 4: return "Hero_396";
		}
		return string.Empty;
	}

	void OnDestroy()
	{
		_uChannelInfo = null;
		_lbServerName = null;
		_lbNickName = null;
		_spHero = null;
	}
}
