/*
 * Button offering one stat-reset option. It shows the option's name and a cost string, and it can
 * be locked behind an optional "VIP_Lock" panel. HeroResetStatData must be set before SetBtnName
 * is called.
 */
using Model.GameData.vo;
using Util;

public class VBtnHeroResetStat : UnityEngine.MonoBehaviour {
	public VoGdEHeroResetStat HeroResetStatData;

	private UILabel[] _lbs;
	private UIPanel[] _panels;
	private UILabel _lbBtnName;
	private UILabel _lbCost;
	private UIPanel _maskPanel;
	
	void Awake () 
	{
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_panels = this.gameObject.GetComponentsInChildren<UIPanel>();
		
		_lbBtnName = CommonUtil.GetInstance().GetLabel(_lbs,"lb_btnName");
		_lbCost = CommonUtil.GetInstance().GetLabel(_lbs,"lb_Cost");
		_maskPanel = CommonUtil.GetInstance().GetPanel(_panels,"VIP_Lock");
		
		// The lock panel may be absent from a button, so a missing panel is allowed here and in
		// SetLockMask.
		if(_maskPanel!=null)
			_maskPanel.gameObject.SetActive(false);
	}
	
	public void SetBtnName()
	{
		this._lbBtnName.text = HeroResetStatData.Name;
	}
	
	public void SetCost(string cost)
	{
		this._lbCost.text = cost;
	}
	
	public void SetLockMask()
	{
		if(_maskPanel == null) return;
		
		_maskPanel.gameObject.SetActive(true);
		// Recentres the collider and disables this script, while the button GameObject itself
		// stays active.
		GetComponent<UnityEngine.BoxCollider>().center = new UnityEngine.Vector3(0,0,0);
		enabled = false;
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnDestroy () 
	{
	}

}
