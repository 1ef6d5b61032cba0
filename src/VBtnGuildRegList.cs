/*
 * Fills one row of a guild join request list. Awake caches the name and level labels by child
 * name, SetData stores the request and writes its name and localised level at once, and GetData
 * returns the request. SetData needs a non-null request, because show reads it directly.
 */
using UnityEngine;

using Model.UserData;
using Model.UserData.vo;
using Model.GameData;
using Model.GameData.vo;

using Util;

public class VBtnGuildRegList : MonoBehaviour
{
	private UILabel[] _lbs;
	private UILabel _txtName;
	private UILabel _txtLevel;

	private VoUdGuildRequest _data;

	void Awake()
	{
		_lbs = transform.gameObject.GetComponentsInChildren<UILabel>();
		_txtName = CommonUtil.GetInstance().GetLabel(_lbs, "PlayerName");
		_txtLevel = CommonUtil.GetInstance().GetLabel(_lbs, "PlayerLevel");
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
		_txtName = null;
		_txtLevel = null;
		_data = null;
	}

	public void SetData(VoUdGuildRequest data) 
	{
		_data = data;
		
		show();
	}
	
	public VoUdGuildRequest GetData() 
	{
		return _data;
	}

	#region private method
	private void show()
	{
		_txtName.text = _data.Name;
		_txtLevel.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_LEVEL"), _data.Level.ToString());
	}
	#endregion
}
