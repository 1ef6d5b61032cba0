/*
 * Map entry button that shows a map name, a hero image taken from BattleCityData and a lock icon.
 * It marks selection through its checkbox's start state and a larger scale. BattleCityData must be
 * assigned before SetHeroImg is called.
 */
using Model.GameData.vo;
using Util;

public class VBtnMapMove : UnityEngine.MonoBehaviour {
	
	UILabel[] _lbs;
	UILabel _lb_UI_BATTLE_MAP_INFO_FINISH;
	UILabel _MAP_NAME;
	UISprite[] _sps;
	UISprite _heroImg;
	UISprite _lockImg;

	BattleMapData _battleMapData;
	public VoGdBattleCity BattleCityData;
	
	
	void Awake () {		
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		
		_lb_UI_BATTLE_MAP_INFO_FINISH = CommonUtil.GetInstance().GetLabel(_lbs,"lb_UI_BATTLE_MAP_INFO_FINISH");
		_MAP_NAME = CommonUtil.GetInstance().GetLabel(_lbs,"MAP_NAME");
		
		_heroImg = CommonUtil.GetInstance().GetSprite(_sps,"HeroImage");
		_lockImg = CommonUtil.GetInstance().GetSprite(_sps,"Sprite (mapmovelock)");
		
	}
	
	void Start () 
	{	
	}
	
	public void SetLock(bool flg)
	{
		_lockImg.gameObject.SetActive(flg);
	}
	
	public void SetComplateInfo(string comp)
	{
		// The argument is not used; the label is always emptied.
		_lb_UI_BATTLE_MAP_INFO_FINISH.text = string.Empty;
	}
	
	public void SetMpaName(string name)
	{
		_MAP_NAME.text = name;
	}
	
	public void SetHeroImg()
	{
		// Uses the city record's image name as the sprite name, so a null BattleCityData throws
		// here.
		_heroImg.spriteName = BattleCityData.ImageName;
	}
	
	public void Selected(bool flg)
	{
		if(flg){
			// Sets the checkbox's startsChecked value and scales the button to 1.3 in x and y;
			// false restores both to 1.
			this.gameObject.GetComponent<UICheckbox>().startsChecked = true;
			this.gameObject.transform.localScale = new UnityEngine.Vector3(1.3f, 1.3f, 1f);	
		}else{
			this.gameObject.GetComponent<UICheckbox>().startsChecked = false;
			this.gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);	
		}
	}
	
	void Update () {
	}
	
	void OnDestroy () 
	{
		_battleMapData=null;
		BattleCityData=null;
		_lbs=null;
		_lb_UI_BATTLE_MAP_INFO_FINISH=null;
		_MAP_NAME=null;
		_sps=null;
		_heroImg=null;
		_lockImg=null;
	}
}
