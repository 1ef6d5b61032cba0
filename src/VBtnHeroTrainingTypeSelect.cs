/*
 * Selectable training-type option that works like the training-time button. It caches its check
 * and background sprites in Awake and controls them separately: SetVisible drives the background
 * and SetCheck drives the check mark. It shows a cost label, whose parsed value is kept in
 * SpPoint, and a VIP requirement read from TrainingTypeData, which must be set first.
 */
using Model.GameData.vo;
using Util;

public class VBtnHeroTrainingTypeSelect : UnityEngine.MonoBehaviour {
	
	UILabel[] _lbs;
	UISprite[] _sprites;
	
	VoGdTrainingType _data;
	
	UISprite _checksprite;
	UISprite _backgroundsprite;
	
	int _spPoint;
	
	public int SpPoint {get { return _spPoint;} set { _spPoint = value;}}
	
	public VoGdTrainingType TrainingTypeData {
		get{return this._data;}
		set{this._data = value;}
	}
	
	void Awake () {
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_sprites = this.gameObject.GetComponentsInChildren<UISprite>();
		
		_checksprite = CommonUtil.GetInstance().GetSprite(_sprites,"Checkmark2");
		_backgroundsprite = CommonUtil.GetInstance().GetSprite(_sprites,"SpDisable");
	}
	
	public void SetLbPoint(string val)
	{
		CommonUtil.GetInstance().GetLabel(_lbs,"TrainingTypeGold").text = val;
		// Throws on non-numeric text, after the label text has already been set.
		_spPoint = int.Parse(val);
	}
	
	public void SetLbVIPID()
	{
		if(TrainingTypeData.EVIPID == 0)
		{
			// Reuses the tab 3 language keys; only the target label differs.
			CommonUtil.GetInstance().GetLabel(_lbs,"lb_training_tab4_vip").text = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_VIP0");
		}
		else
		{
			string temp = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_VIP");
			CommonUtil.GetInstance().GetLabel(_lbs,"lb_training_tab4_vip").text = CommonUtil.GetInstance().ConvTagMsg(temp,(TrainingTypeData.EVIPID).ToString());
		}
	}
	
	public void SetVisible(bool val)
	{
		// Inverted: passing true hides the SpDisable sprite.
		_backgroundsprite.gameObject.SetActive(!val);
	}
	
	public void SetCheck(bool val)
	{
		_checksprite.gameObject.SetActive(val);
	}
	
	public void SetEnable(bool val)
	{
		this.gameObject.GetComponent<UIButton>().enabled = val;
	}
}
