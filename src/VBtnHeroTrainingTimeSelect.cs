/*
 * Selectable training-time option. It looks up its child labels and sprites by name on each call
 * instead of caching them. It shows cost, VIP requirement and duration text, and keeps the parsed
 * costs in SpPoint and SpCoin for the caller. TrainingTimeData must be set before SetLbVIPID is
 * called.
 */
using Model.GameData.vo;
using Util;

public class VBtnHeroTrainingTimeSelect : UnityEngine.MonoBehaviour {
	
	UILabel[] _lbs;
	UISprite[] _sprites;
	
	VoGdTrainingTime _data;
	
	int _spCoin;
	int _spPoint;
	
	public int SpPoint {get { return _spPoint;} set { _spPoint = value;}}
	public int SpCoin {get { return _spCoin;} set { _spCoin = value;}}
	
	public VoGdTrainingTime TrainingTimeData {
		get{return this._data;}
		set{this._data = value;}
	}
	
	
	void Awake()
	{
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_sprites = this.gameObject.GetComponentsInChildren<UISprite>();	
	}
	
	void Start () {
	}
	
	void Update () {
	}
	//소비하는 골드
	public void SetLbPoint(string val)
	{
		CommonUtil.GetInstance().GetLabel(_lbs,"TrainingGold").text = val;
		// int.Parse throws a FormatException on non-numeric text, after the label has already been
		// updated.
		_spPoint = int.Parse(val);
	}
	//소비하는 코인
	public void SetLbCoin(string val)
	{
		CommonUtil.GetInstance().GetLabel(_lbs,"TrainingGold").text = val;
		_spCoin = int.Parse(val);
	}
	//VIP레벨
	public void SetLbVIPID()
	{
		// A VIP ID of 0 uses a fixed text. Any other ID is inserted into a tagged template, so ID
		// 3 fills the template with "3".
		if(TrainingTimeData.EVIPID == 0)
		{
			CommonUtil.GetInstance().GetLabel(_lbs,"lb_training_tab3_vip").text = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_VIP0");
		}
		else
		{
			string temp = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_VIP");
			CommonUtil.GetInstance().GetLabel(_lbs,"lb_training_tab3_vip").text = CommonUtil.GetInstance().ConvTagMsg(temp,(TrainingTimeData.EVIPID).ToString());
		}
	}
	//훈련시간
	public void SetLbTime(string val)
	{
		// The argument is a language key, not display text; it is looked up before being shown.
		CommonUtil.GetInstance().GetLabel(_lbs,"TriningTime").text = GameDataManager.GetInstance().GetLang(val);
	}
	//선택여부에 따른 체크표시
	public void SetVisible(bool val)
	{
		// The two sprites are always set to opposite states: true shows SpDisable and hides
		// Checkmark2.
		CommonUtil.GetInstance().GetSprite(_sprites,"SpDisable").gameObject.SetActive(val);
		CommonUtil.GetInstance().GetSprite(_sprites,"Checkmark2").gameObject.SetActive(!val);
	}
	
	public void SetEnable(bool val)
	{
		// Only the UIButton component is toggled; the GameObject stays active.
		this.gameObject.GetComponent<UIButton>().enabled = val;
	}

	void OnDestroy ()
	{
		_lbs = null;
		_sprites = null;
	}
}
