/*
 * Hero entry in a formation list. Awake finds its name label and check-mark sprite among its
 * children by object name. Callers store the hero's user and game data through the properties and
 * drive the label and mark with the two setters.
 */
using Model.UserData.vo;
using Model.GameData.vo;
using Util;
using Model;

public class VBtnHeroFormation : UnityEngine.MonoBehaviour {
	
	UILabel _lbHeroName;
	UILabel[] _lbs;
	
	UISprite _sprVCheckMark;
	UISprite[] _sprs;
	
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
		
		_sprs = this.gameObject.GetComponentsInChildren<UISprite>();
		_sprVCheckMark = CommonUtil.GetInstance().GetSprite(_sprs,"VCheckmark");
	}
	
	
	public void SetHeroName(string val)
	{
		this._lbHeroName.text = val;
	}
	
	public void SetVCheckMark(bool flg)
	{
		// Shows or hides the mark by activating its GameObject; Awake must have run first or the
		// field is still null.
		_sprVCheckMark.gameObject.SetActive(flg);
	}
	
	void Update () {
	}
}
