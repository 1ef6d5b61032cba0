/*
 * Row listing a player in an occupation. SetData stores the record, shows the nickname, and ticks
 * the protected marker when the record's owner ID equals the given one. Refresh clears the record
 * and the name but leaves the marker as it was.
 */
using Model.UserData.vo;
using Util;

public class VBtnOccupationList : UnityEngine.MonoBehaviour {
	VoUdOccupationPlayer	_data;
	
	UILabel[] _lbs;
	UILabel	_txtName;
	
	UnityEngine.GameObject _protectedCheck;
	
	void Awake()
	{
		_lbs 			= this.gameObject.GetComponentsInChildren<UILabel>();
		_txtName		= CommonUtil.GetInstance().GetLabel(_lbs,"ConquestPlayerName");
		_protectedCheck	= this.transform.Find("Sprite (check_s02)").gameObject;
		
		_protectedCheck.SetActive(false);
	}
	
	void Start () {
	}
	
	void Update () {
	}

	public void SetData(VoUdOccupationPlayer data, double pOwnerPlayerId)
	{
		_data = data;
		// 보호중인 영웅인 경우 표시를 한다.
		if(pOwnerPlayerId == _data.OwnerPlayerID)
		{
			_protectedCheck.SetActive(true);
		}
		else
		{
			_protectedCheck.SetActive(false);
		}
		
		// SetData reads the record's fields directly, so a null record throws.
		_txtName.text = _data.NickName;
	}
	
	public VoUdOccupationPlayer GetData()
	{
		return _data;
	}
	
	public void Refresh()
	{
		_data = null;
		_txtName.text = string.Empty;
	}
}
