/*
 * Fills one guild member row. Awake caches the name, level and title labels and the office mark
 * sprite by child name, and SetData stores the member and redraws at once. show localises the
 * level text and the guild title name through the game data manager.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnGuildMemberList : MonoBehaviour
{
	private UISprite[] _sprs;
	private UILabel[] _lbs;

	private UILabel _txtName;
	private UILabel _txtGuildOffice;
	private UILabel _txtLevel;
	private UISprite _sprOfficeMark;

	private VoUdGuildMember _data;

	void Awake()
	{
		_sprs = transform.gameObject.GetComponentsInChildren<UISprite>();
		_lbs = transform.gameObject.GetComponentsInChildren<UILabel>();
		_sprOfficeMark = CommonUtil.GetInstance().GetSprite(_sprs, "office_mark");
		_txtName = CommonUtil.GetInstance().GetLabel(_lbs, "PlayerName");
		_txtLevel = CommonUtil.GetInstance().GetLabel(_lbs, "PlayerLevel");
		_txtGuildOffice = CommonUtil.GetInstance().GetLabel(_lbs, "GROUP_TITLE_0001");
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		_sprs = null;
		_lbs = null;
		_sprOfficeMark = null;
		_txtName = null;
		_txtLevel = null;
		_txtGuildOffice = null;
	}

	public void SetData(VoUdGuildMember data) 
	{
		_data = data;

		show();
	}

	public VoUdGuildMember GetData() 
	{
		return _data;
	}

	#region private method
	private void show()
	{
		_txtName.text = _data.MemberName;
		// The localised level template has its tag replaced by the member's level through
		// ConvTagMsg.
		_txtLevel.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_LEVEL"),_data.Level.ToString());
		_txtGuildOffice.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetGuildTitle(_data.EGuildTitleID).Name);
		// Title ID 1 shows no office mark. Higher titles use gun0 plus the ID minus one, so title
		// 3 gives gun02.
		if(_data.EGuildTitleID == 1) _sprOfficeMark.gameObject.SetActive(false);
		else {
			_sprOfficeMark.gameObject.SetActive(true);
			_sprOfficeMark.spriteName = "gun0"+(_data.EGuildTitleID-1);
		}
	}
	#endregion
}
