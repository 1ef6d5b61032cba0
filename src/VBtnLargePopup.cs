/*
 * Icon button for a large popup menu. It holds an icon sprite, a round frame sprite, a caption
 * label and a quest-count badge made of a sliced sprite and a label. The badge starts hidden and
 * is shown by SetQuestCnt only for data in group 6. BtnSelected swaps the frame art, sizes and
 * offset between a selected look and a normal look, and remembers the current one so repeated
 * calls do nothing.
 */
using Model.GameData.vo;
using Util;

public class VBtnLargePopup : UnityEngine.MonoBehaviour {

	UIFilledSprite _icon;
	UIFilledSprite _round;
	UISlicedSprite _qcnt;
	UILabel _lbQCnt;
	UILabel _lb;

	UILabel[] _lbs;

	VoUiLargePopup _data;
	
	bool _isFlag = false;
	
	 public VoUiLargePopup Data
	 {
	     get { return _data; }
	     set { _data = value; }
	 }
	
	void Awake () {
		UIFilledSprite[] sps =  this.gameObject.GetComponentsInChildren<UIFilledSprite>();
		_icon = CommonUtil.GetInstance().GetFillSprite(sps, "FSIcon");
		_round = CommonUtil.GetInstance().GetFillSprite(sps, "FSRound");
		
		// Takes the first UISlicedSprite found among the children as the badge background.
		_qcnt = this.gameObject.GetComponentInChildren<UISlicedSprite>();
		
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_lb = CommonUtil.GetInstance().GetLabel(_lbs, "Label");
		
		_lbQCnt = CommonUtil.GetInstance().GetLabel(_lbs, "lb_qcnt");		
		_lbQCnt.gameObject.SetActive(false);
		
		_qcnt.gameObject.SetActive(false);	
		
	}

	void Start () {
	}
	
	void Update () {
	}
	
	public void SetQuestCnt(int cnt)
	{
		// With no Data, or with any other group, the call does nothing and the badge keeps its
		// current state.
		if(Data!=null && Data.Group == 6)
		{
			_lbQCnt.gameObject.SetActive(true);
			_qcnt.gameObject.SetActive(true);	
			_lbQCnt.text = cnt.ToString();
		}
	}
	
	public void SetQuestCntDisable()
	{
		_lbQCnt.gameObject.SetActive(false);
		_qcnt.gameObject.SetActive(false);	
		
		// Resets the count text to "0" while the badge is hidden.
		_lbQCnt.text = "0";
	}
	
	public void BtnSelected(bool flg)
	{
		// _isFlag starts false, so a first call with false changes nothing and the scene's own
		// sizes stay until the button is first selected.
		if(_isFlag == flg)
		{
			return;			
		}
		
		if(flg)
		{
			_round.spriteName = "FPnav_decoA01";
			// Sprite size here is set through localScale, changing only x and y and keeping z. The
			// selected frame also moves down 7 units, and the normal branch moves it back to 0.
			_round.transform.localScale = new UnityEngine.Vector3(155, 118,_round.transform.localScale.z);
			_round.transform.localPosition = new UnityEngine.Vector3(_round.transform.localPosition.x,-7, _round.transform.localPosition.z);
			_icon.transform.localScale = new UnityEngine.Vector3(79f,78,_icon.transform.localScale.z);
		}else{
			_round.spriteName = "FPnav_decoB01";
			_round.transform.localScale = new UnityEngine.Vector3(77,84,_round.transform.localScale.z);
			_round.transform.localPosition = new UnityEngine.Vector3(_round.transform.localPosition.x,0,_round.transform.localPosition.z);
			_icon.transform.localScale = new UnityEngine.Vector3(55,55,_icon.transform.localScale.z);
		}
		
		_isFlag = flg;
	}
	
	public void ChangeIcon(string name)
	{
		_icon.spriteName = name;
	}
	
	public void SetLabel(string str)
	{
		_lb.text = str;
	}
}
