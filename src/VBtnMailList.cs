/*
 * One row in the mail list. SetData stores a mail record and at once fills in the sender, title
 * and received time, and sets the envelope icon from the read flag. ReadMail later switches the
 * icon to the read image without touching the record.
 */
using Model.UserData.vo;
using Util;



public class VBtnMailList : UnityEngine.MonoBehaviour {
	
	UILabel[] _lbs;
	UISprite[] _spr;
	UISprite _sprMailMark;
	UILabel _txtName;
	UILabel _txtTitle;
	UILabel _txtTime;
	
	
	VoUdMail _data;
	
	
	void Awake()
	{
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_spr = this.gameObject.GetComponentsInChildren<UISprite>();
		_sprMailMark = CommonUtil.GetInstance().GetSprite(_spr, "Sprite (mail02)");
		_txtName = CommonUtil.GetInstance().GetLabel(_lbs,"UI_MAIL_SENDER");
	    _txtTitle = CommonUtil.GetInstance().GetLabel(_lbs,"UI_MAIL_TITLE_24");
		_txtTime = CommonUtil.GetInstance().GetLabel(_lbs,"UI_MAIL_TIME");
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnDestroy ()
	{
		_sprMailMark	= null;
		_txtName	= null;
		_txtTitle	= null;
		_txtTime	= null;
	}
	
	public void SetData(VoUdMail data)
	{
		_data = data;
		show();
	}
	
	public VoUdMail GetData()
	{
		return _data;
	}

	public void ReadMail()
	{
		_sprMailMark.spriteName = "mail01";
	}
	
	void show()
	{			
		_txtName.text = _data.SenderNickName;
		_txtTitle.text = _data.Title;
		string date_format = GameDataManager.GetInstance().GetLang("CONV_DATE_TIME2");
		// ReceiveTime is a millisecond timestamp, converted to a date and formatted with a pattern
		// taken from the language table.
		_txtTime.text = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_data.ReceiveTime).ToString(date_format);
				
		
		// Only an IsRead value of 1 counts as read; any other value shows the unread icon.
		if(_data.IsRead == 1)
		{
			_sprMailMark.spriteName = "mail01";
		}else{
			_sprMailMark.spriteName = "mail02";
		}
	}
}
