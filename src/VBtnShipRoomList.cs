using UnityEngine;
using Model.UserData.vo;
using Util;

/// <summary>
/// Open ship-building room of the room list: owner, ship and members.
/// </summary>
public class VBtnShipRoomList : MonoBehaviour
{
	// A room has three player slots.
	const int MAX_MEMBER = 3;

	VoUdMakeShipRoom _data;
	bool _isJoin;
	UILabel[] _lbs;

	void Awake()
	{
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
	}

	public void SetData(VoUdMakeShipRoom data, bool isJoin)
	{
		_data = data;
		_isJoin = isJoin;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_NickName").text = data.NickName;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ShipName").text = GameDataManager.GetInstance().GetLang(data.ship.Name);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_MemberCount").text = data.MemberCount + "/" + MAX_MEMBER;
	}

	public VoUdMakeShipRoom GetData()
	{
		return _data;
	}

	/// <summary>
	/// The list allows joining, the room is not full and a guild room (guild id above 0) is the
	/// player's guild's.
	/// </summary>
	public bool IsJoin()
	{
		return _isJoin && _data.MemberCount < MAX_MEMBER
			&& (_data.OwnerGuildID <= 0 || _data.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID());
	}
}
