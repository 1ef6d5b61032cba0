/*
 * Shows one guild entry in a list. Awake caches the name label and the mark, mark background and
 * level sprites by child name. SetData stores the guild and draws it, and GetData returns it.
 * switchPositon swaps this entry's position with another object, and CheckGuildId compares the
 * stored guild's owner ID.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnGuildList : MonoBehaviour {
	
	private UILabel[] _lbs;
	private UISprite[] _sprs;
	
	private VoUdGuild _data;
	
	private UILabel _txtGuildName;
	private UISprite _sprGuildMark;
	private UISprite _sprGuildMarkBg;
	private UISprite _sprGuildMarkLevel;
	
	void Awake()
	{
		_lbs = transform.gameObject.GetComponentsInChildren<UILabel>();
		_sprs = transform.gameObject.GetComponentsInChildren<UISprite>();
		
		_txtGuildName = CommonUtil.GetInstance().GetLabel(_lbs,"GuildName");
		_sprGuildMark = CommonUtil.GetInstance().GetSprite(_sprs,"GuildMark");
		_sprGuildMarkBg = CommonUtil.GetInstance().GetSprite(_sprs,"GroupMARKBG");
		_sprGuildMarkLevel = CommonUtil.GetInstance().GetSprite(_sprs,"GuildLevel");
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy()
	{
		_lbs = null;
		_sprs = null;
		
		_txtGuildName = null;
		_sprGuildMark = null;
		_sprGuildMarkBg = null;
		_sprGuildMarkLevel = null;
	}
	
	public void SetData(VoUdGuild data) 
	{
		_data = data;
		// A null guild is stored, but nothing is redrawn, so the entry keeps what it showed
		// before.
		if(_data == null) return;
		show ();
	}
	
	public VoUdGuild GetData() 
	{
		return _data;
	}
	
	#region private method
	private void show()
	{
		_txtGuildName.text = _data.GuildName;
		_sprGuildMark.spriteName = "em"+string.Format("{0:D2}", _data.EGuildMarkID);
		_sprGuildMarkBg.spriteName = "GroupMARKBG0"+_data.ECountryTypeID.ToString();
		// Mark levels below 2 hide the level badge. Level 3 gives GroupLevel_0003 through
		// two-digit padding.
		if(_data.MarkLevel < 2) _sprGuildMarkLevel.gameObject.SetActive(false);
		else {
			_sprGuildMarkLevel.gameObject.SetActive(true);
			_sprGuildMarkLevel.spriteName = "GroupLevel_00"+string.Format("{0:D2}", (_data.MarkLevel));
		}
	}
	#endregion
	
	public void switchPositon(GameObject go)
	{
		// The position is copied before it is overwritten, so the two objects trade places.
		Vector3 temp = this.gameObject.transform.localPosition;
		this.gameObject.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,go.transform.localPosition.z);
		go.transform.localPosition = temp;
	}
	
	public bool CheckGuildId(double index){
		return _data.OwnerGuildID == index;
	}
}
