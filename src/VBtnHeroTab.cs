/*
 * Hero tab button that shows a hero's name and training type in two labels found by name in Awake.
 * It also carries the hero's user and game data for whoever handles the tab.
 */
using Model.UserData.vo;
using Model.GameData.vo;
using Util;

public class VBtnHeroTab : UnityEngine.MonoBehaviour {
	
	UILabel _lbHeroName;
	UILabel _lbTrainingType;
	UILabel[] _lbs;
	
	VoUdHero _udHeroData;
	VoGdHero _gdHeroData;
	
	
	public VoUdHero UserHeroData {
		get{return this._udHeroData;}
		set{this._udHeroData = value;}
	}
	
	public VoGdHero GameHeroData {
		get{return this._gdHeroData;}
		set{this._gdHeroData = value;}
	}
	
	
	void Awake() {
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_lbHeroName = CommonUtil.GetInstance().GetLabel(_lbs,"lb_HeroName");
		_lbTrainingType = CommonUtil.GetInstance().GetLabel(_lbs,"lb_TrainingType");
	}
	
	public void SetHeroName(string val)
	{
		this._lbHeroName.text = val;
	}
	
	public void SetTrainingType(string val)
	{
		this._lbTrainingType.text = val;
	}
	
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Drops every reference on destroy, clearing the label array's entries before the array
	/// itself.
	/// </summary>
	void OnDestroy () {
		_udHeroData = null;
		_gdHeroData = null;
	
		_lbHeroName = null;
		_lbTrainingType = null;
		if(_lbs!=null) {
			for(int i = 0; i < _lbs.Length; i++) _lbs[i] = null;
			_lbs = null;
		}
	}
}
