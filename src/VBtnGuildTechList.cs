/*
 * Shows one guild technology entry. SetData stores the tech index and guild, looks up the tech's
 * game data and draws it. show unlocks the entry when the player's guild level reaches the
 * required level and records the result for IsOpened. It then sets the localised name, the icon
 * and the level read from the guild's level list.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnGuildTechList : MonoBehaviour 
{
	private UISprite[] _spr;
	private UILabel[] _lbs;
	private UISprite _sprMask;
	private UISprite _sprTechImg;
	private UILabel _txtTechLevel;
	private UILabel _txtTechName;

	private VoUdGuild _data;
	private VoGdGuildResearch _gdData;

	private bool _bOpened;

	private int _techId;

	void Awake()
	{
		_spr = transform.gameObject.GetComponentsInChildren<UISprite>();
		_lbs = transform.gameObject.GetComponentsInChildren<UILabel>();
		_sprMask = CommonUtil.GetInstance().GetSprite(_spr, "fbSkilllock");
		_sprTechImg = CommonUtil.GetInstance().GetSprite(_spr, "spIconSkill");
		_txtTechLevel = CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_lv");
		_txtTechName = CommonUtil.GetInstance().GetLabel(_lbs, "UI_GROUPTECHNOLOGY_0002_NAME");
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetData(int index, VoUdGuild data)
	{
		_techId = index;
		_data = data;

		_gdData = GameDataManager.GetInstance().GetGuildTech(_techId);
		
		show();
	}

	public int GetIndex()
	{
		return _techId;
	}

	public bool IsOpened()
	{
		return _bOpened;
	}

	public VoUdGuild GetData()
	{
		return _data;
	}

	private void show()
	{
		// The lock check uses the player's own guild from user data, not the guild passed to
		// SetData.
		if(_gdData.NeedGuildLevel <= UserDataManager.GetInstance().Guild.GetPlayerGuild().Level) {
			_sprMask.gameObject.SetActive(false);
			_bOpened = true;
		} else {
			_sprMask.gameObject.SetActive(true);
			_bOpened = false;
		}
		_txtTechName.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetGuildTech(_techId).Name);
		// The tech index is padded to two digits, so tech 4 gives icon_gskill04. The guild's level
		// list must have an entry at this index.
		_sprTechImg.spriteName = "icon_gskill"+string.Format("{0:D2}", _techId);
		_txtTechLevel.text = _data._levelList[_techId].ToString();
	}

	void OnDestroy()
	{
		_spr = null;
		_lbs = null;
		_sprMask = null;
		_sprTechImg = null;
		_txtTechLevel = null;
		_txtTechName = null;
	}
}
