/*
 * Harbor marker on the world map. SetData stores the harbor record, places the button at the
 * record's x and y, applies the port art, and sizes the name tag to fit the localized name; the
 * three steps run in that order on each call.
 */
using Model.GameData.vo;
using Util;

public class VBtnPort : UnityEngine.MonoBehaviour {

	VoGdHarbor _data;
	int	_xPos;
	int _yPos;
	
	UISprite _sprImg;
	UISprite _sprNameTag;
	UILabel _txtName;
	
	UILabel[] _lbs;
	UISprite[] _sprites;
	
	
	void Awake()
	{
		_lbs	 	= this.gameObject.GetComponentsInChildren<UILabel>();
		_sprites 	= this.gameObject.GetComponentsInChildren<UISprite>();
		
		_sprImg		= CommonUtil.GetInstance().GetSprite(_sprites,"Sprite (word_city01)");
		_sprNameTag	= CommonUtil.GetInstance().GetSprite(_sprites,"Sprite (wordnametag01)");
		_txtName 	= CommonUtil.GetInstance().GetLabel(_lbs,"Label");
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnDestroy ()
	{
		_lbs	 	= null;
		_sprites 	= null;
		
		_sprImg		= null;
		_sprNameTag	= null;
		_txtName	= null;
	}
	
	public void SetData(VoGdHarbor data)
	{
		_data = data;
		_xPos = _data.xPos;
		_yPos = _data.yPos;
		
		setPos();
		setBackground();
		setLabel();
	}
	
	void setPos()
	{
		// The marker sits at z -1 regardless of the record.
		this.gameObject.transform.localPosition = new UnityEngine.Vector3(_xPos , _yPos, -1);
	}
	
	void setBackground()
	{
		_sprImg.spriteName = "world_port";
		// The Vector2 is widened to a Vector3 with z set to 0.
		_sprImg.gameObject.transform.localScale = new UnityEngine.Vector2(106,78);
	}
	
	void setLabel()
	{
		string name = GameDataManager.GetInstance().GetLang(_data.Name);
		// Names longer than seven characters get the wider 198-unit tag and all others the
		// 154-unit one, so an 8-character name uses "worldnametag04".
		if(name.Length>7)
		{
			_sprNameTag.spriteName = "worldnametag04";	
			_sprNameTag.gameObject.transform.localScale = new UnityEngine.Vector2(198,32);
		}
		else
		{
			_sprNameTag.spriteName = "worldnametag03";
			_sprNameTag.gameObject.transform.localScale = new UnityEngine.Vector2(154,32);
		}
		_txtName.text = name;
	}
	
	public VoGdHarbor GetData()
	{
		return _data;
	}
}
