/*
 * Server list button. Awake hides every sprite animation and sets the default background.
 * SetServerBtn then stores the channel, shows its name and, depending on Status, switches the
 * background and animations and disables pressing. IsNewServer switches to another background.
 */
using Util;

public class VBtnServer : UnityEngine.MonoBehaviour 
{
	UILabel[] 	_lbs;
	UISlicedSprite		_sps;
	UISpriteAnimation[] _serverani;
	UISpriteAnimation _serverCheckAni;
	
	public VoGdChannelInfo 	ServerInfoData;
	
	void Awake()
	{
		_lbs	= this.gameObject.GetComponentsInChildren<UILabel>();
		_sps	= this.gameObject.GetComponentInChildren<UISlicedSprite>();
		
		_serverani = this.gameObject.GetComponentsInChildren<UISpriteAnimation>();
		
		foreach(UISpriteAnimation ani in _serverani)
		{
			ani.gameObject.SetActive(false);
		}
		// "sl03" stays the background for any status other than 1 or 3, which replace it in
		// SetServerBtn.
		_sps.spriteName = "sl03";
		
		foreach(UISpriteAnimation ani in _serverani)
		{
			if(ani.name == "NewAni")
			{
				ani.gameObject.SetActive(false);
			}
		}
	}
	
	public void SetServerBtn(VoGdChannelInfo data)
	{
		// 서버의 id값은 여기서 넘긴다
		ServerInfoData = data;
		
		// 서버이름 
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_chName").text = data.ChannelName;
		
		// 온라인/오프라인
		if(data.Status == 1)
		{
			// Only the two named animations are touched; any others stay hidden from Awake.
			foreach(UISpriteAnimation item in _serverani)
			{
				if(item.name == "ServerCheckAni")
				{
					item.gameObject.SetActive(false);
				}else if(item.name == "ServerCheckAni_Eng")
				{
					item.gameObject.SetActive(true);
				}
			}
			_sps.spriteName = "sl02";
			
			// Disables both the UIButton and the UIButtonScale components; nothing in this class
			// turns them back on.
			this.GetComponent<UIButton>().enabled = false;
			this.GetComponent<UIButtonScale>().enabled = false;
		}
		
		// 서버 점검중 
		if(data.Status == 3)
		{
			_sps.spriteName = "sl04";
			this.GetComponent<UIButton>().enabled = false;
			this.GetComponent<UIButtonScale>().enabled = false;
		}
	}
	
	public void IsNewServer()
	{
		// Hides "NewAni", as Awake does, and sets the "sl01" background.
		foreach(UISpriteAnimation item in _serverani)
		{
			if(item.name == "NewAni")
			{
				item.gameObject.SetActive(false);
			}
		}
		_sps.spriteName = "sl01";
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void OnDestroy ()
	{
		_lbs	= null;
		_sps	= null;
		ServerInfoData = null;
	}
}
