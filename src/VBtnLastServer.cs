/*
 * Button for the server the user last played on. SetLastServerBtn stores the user's channel
 * record, finds the channel with the matching ID in the game data list, and fills the server name
 * and nickname labels.
 */
using Util;

public class VBtnLastServer : UnityEngine.MonoBehaviour {

	UILabel[]		_lbs;
	UISprite		_sps;
	
	public VoGdChannelInfo 	ServerInfoData;
	public VoUdChannle 		UserServerInfoData;
	
	void Awake()
	{
		_lbs	= this.gameObject.GetComponentsInChildren<UILabel>();
		_sps		= this.gameObject.GetComponentInChildren<UISprite>();
		_sps.spriteName = "sli2";
	}
	
	public void SetLastServerBtn(VoUdChannle userServerInfo)
	{
		UserServerInfoData = userServerInfo;
		
		System.Collections.Generic.List<VoGdChannelInfo> 	serverInfo 	= GameDataManager.GetInstance().ChannelInfo;
		
		// There is no break, so if several channels share the ID the last one wins. With no match,
		// ServerInfoData keeps whatever it held before.
		foreach(VoGdChannelInfo data in serverInfo)
		{
			if(data.Idx == UserServerInfoData.ChannelId)
			{
				ServerInfoData = data;
			}
		}
		
		//서버이름 
		if( ServerInfoData != null)
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_chName").text = ServerInfoData.ChannelName;
		}
		
		// 유저의 닉네임
		if(UserServerInfoData != null)
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_UserName").text = userServerInfo.NickName;
		}
	}
	
	public void IsLastConnectServer()
	{
		// Switches the background from the "sli2" set in Awake to "sli".
		_sps.spriteName = "sli";
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnDestroy()
	{
		_lbs	= null;
		_sps		= null;
		
		ServerInfoData = null;
		UserServerInfoData = null;
	}
}
