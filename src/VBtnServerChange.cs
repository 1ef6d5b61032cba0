using UnityEngine;
using Util;

/// <summary>
/// One of the player's characters in the server-change screen: server, nickname and hero portrait.
/// </summary>
public class VBtnServerChange : MonoBehaviour
{
	public VoUdChannle _uChannelInfo;
	public string ServerName { get; private set; }

	UILabel[] _lbs;
	UISprite _spHero;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_spHero = transform.Find("spHero").GetComponent<UISprite>();
	}

	public void SetData(VoUdChannle data)
	{
		_uChannelInfo = data;
		ServerName = GameDataManager.GetInstance().GetChannelInfo(data.ChannelId).ChannelName;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ServerName").text = ServerName;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_NickName").text = data.NickName;
		// The same portraits as the confirm popup of VServerChange.
		switch (data.herotype)
		{
			case 1: _spHero.spriteName = "Hero_397"; break; // ARES
			case 2: _spHero.spriteName = "Hero_398"; break; // ELEN
			case 3: _spHero.spriteName = "Hero_400"; break; // DIANA
			case 4: _spHero.spriteName = "Hero_396"; break; // GUY
		}
	}
}
