/*
 * Shows a unit's nickname and its attack and defense buff values in child UILabels, which
 * CommonUtil looks up by name, with both buff labels starting at "0".
 */
using UnityEngine;

public class VAUnit : MonoBehaviour {
	public double OwnerPlayerID;
	
	private double DefBuff;
	private double AttBuff;
	
	public UILabel[] _lbs;
	

	// Use this for initialization
	void Awake () {
		// Labels are cached here once, so the setters below need Awake to have run first, and
		// labels added later are not found.
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ABuff").text = "0";
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "DBuff").text = "0";
	}
	
	public void SetNickName(string nickname) {
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UserName").text = nickname;
	}
	
	public void SetDefBuff(double dbuff) {
		DefBuff = dbuff;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "DBuff").text = DefBuff.ToString();
	}
	
	public void SetAttBuff(double abuff) {
		AttBuff = abuff;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ABuff").text = AttBuff.ToString();
	}
	
	void Start () {
	
	}
	void Update () {
	
	}
	void OnDestroy() {
		_lbs = null;
	}
}
