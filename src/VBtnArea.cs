/*
 * Places and decorates one city button on an occupation map. Awake caches named child sprites and
 * labels and hides the owner and suspension marks. SetData then moves the button to a spot in a
 * fixed table of 16 coordinates and fills in the name and level. It shows the owner mark for the
 * local player's city and the suspension mark while suspension time is at least 1. It also picks
 * the hostility, background and flag sprites from the record's ids.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using Model.UserData;
using UnityEngine;
using Model;
using Util;

public class VBtnArea : MonoBehaviour {

	UISprite _flg;
	UISprite _mark;
	UISprite _background;
	UISprite _ownerMark;
	UISprite _suspensionMark;
	UISprite _eHostilityMark;
	UILabel _cityName;
	UILabel _cityLevel;

	UISprite[] _sps;
	UILabel[] _labels;

    int[,] _cityPos;
	int _posIndex;
	VoUdOccupation _data;

    void Awake()
    {
        // Each row is an x,y local position. SetData indexes this table with the position id minus
        // one, so ids run from 1 to 16; for example, id 1 puts the button at (-14, 30).
        _cityPos = new int[16, 2] { { -14, 30 }, { -187, 143 }, { -359, 30 }, { -187, -89 }, { -14, -185 }, { 156, -89 }, { 322, 30 }, { 154, 147 }, { -356, 231 }, { -518, 147 }, { -518, -89 }, { -354, -185 }, { 329, -185 }, { 495, -89 }, { 495, 147 }, { 322, 231 } };

        _sps = this.gameObject.GetComponentsInChildren<UISprite>();
        _labels = this.gameObject.GetComponentsInChildren<UILabel>();
        _flg = CommonUtil.GetInstance().GetSprite(_sps, "Flag");
        _mark = CommonUtil.GetInstance().GetSprite(_sps, "Emblem");
        _background = CommonUtil.GetInstance().GetSprite(_sps, "Background");
        _ownerMark = CommonUtil.GetInstance().GetSprite(_sps, "Sprite");
        this._ownerMark.gameObject.SetActive(false);
        _suspensionMark = CommonUtil.GetInstance().GetSprite(_sps, "deff");
        this._suspensionMark.gameObject.SetActive(false);
        _eHostilityMark = CommonUtil.GetInstance().GetSprite(_sps, "ioss01");
        _cityName = CommonUtil.GetInstance().GetLabel(_labels, "lb_Castle");
        _cityLevel = CommonUtil.GetInstance().GetLabel(_labels, "lb_Level");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

	public void SetData(VoUdOccupation data){
		_data = data;
		_posIndex = data.EObjectPositionID;
		this.transform.localPosition = new Vector3(_cityPos[_posIndex-1,0],_cityPos[_posIndex-1,1],-2);
		_cityName.text = _data.NickName;
		_cityLevel.text = "Lv."+_data.Level;
		// SetData only switches the owner and suspension marks on; nothing in this class hides
		// them again after Awake.
		if(_data.OwnerPlayerID == UserDataManager.GetInstance().Player.GetPlayerID()){
			this._ownerMark.gameObject.SetActive(true);
		}

		if(_data.SuspensionTime >= 1){
			this._suspensionMark.gameObject.SetActive(true);
		}

		setMark(_data.EHostilityID);
		SetBackground(_data.ECountryTypeID);
		SetFlg(_data.ECountryTypeID,_data.EGuildMarkID);
	}

	public VoUdOccupation GetData(){
		return _data;
	}

	void setMark(int level){
		if(level > 0){
			// Moves the hostility mark left of the name label's centre by half the label's scaled
			// width plus 20, so it sits just before the city name. The sprite name ends with the
			// level, so level 2 gives ioss02.
			_eHostilityMark.gameObject.transform.localPosition = new Vector3(-20-_cityName.relativeSize.x*_cityName.transform.localScale.x*0.5f,_eHostilityMark.gameObject.transform.localPosition.y,_eHostilityMark.gameObject.transform.localPosition.z);
			this._eHostilityMark.spriteName = "ioss0"+level.ToString(); 
		}else{
			this._eHostilityMark.gameObject.SetActive(false);
		}
	}

	void SetFlg(int type,int groupId){
		// A guild mark id of -1 hides both the emblem and the flag. Otherwise the emblem uses a
		// two-digit id, so 7 gives em07.
		if(groupId == -1){
			this._mark.gameObject.SetActive(false);
			this._flg.gameObject.SetActive(false);
			return;
		}
		this._mark.spriteName = "em"+string.Format("{0:D2}",groupId); 
		this._flg.spriteName = "areaplag0"+type.ToString();
	}

	void SetBackground(int type){
		this._background.spriteName = "area_city0"+type.ToString();
	}
}
