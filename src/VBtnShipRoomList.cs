using UnityEngine;
using Model.UserData.vo;

/// <summary>
/// One open ship-building room of the room list (Prefabs/Popup/LargePopup/buttons/JointBtn, added as
/// BtnShipRoomList{n}). VListShipRoom adds this component, sets the room and whether the list
/// allows joining, and on click sends the join request when IsJoin() (else ERROR_440509).
/// </summary>
public class VBtnShipRoomList : MonoBehaviour
{
	/// <summary>Players a room holds (the room form has three player slots).</summary>
	private const int MAX_MEMBER = 3;

	private VoUdMakeShipRoom _data;
	private bool _isJoin;

	private UILabel _lbNickName;
	private UILabel _lbShipName;
	private UILabel _lbMemberCount;
	private bool _bound;

	void Awake()
	{
		Bind();
	}

	private void Bind()
	{
		if (_bound) return;
		_bound = true;
		Transform t = transform.Find("lb_NickName");
		_lbNickName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_ShipName");
		_lbShipName = t != null ? t.GetComponent<UILabel>() : null;
		t = transform.Find("lb_MemberCount");
		_lbMemberCount = t != null ? t.GetComponent<UILabel>() : null;
	}

	public void SetData(VoUdMakeShipRoom data, bool isJoin)
	{
		Bind();
		_data = data;
		_isJoin = isJoin;

		if (_lbNickName != null) _lbNickName.text = _data != null && _data.NickName != null ? _data.NickName : string.Empty;
		if (_lbShipName != null)
		{
			string name = _data != null && _data.ship != null ? GameDataManager.GetInstance().GetLang(_data.ship.Name) : null;
			_lbShipName.text = name ?? string.Empty;
		}
		if (_lbMemberCount != null) _lbMemberCount.text = _data != null ? _data.MemberCount + "/" + MAX_MEMBER : string.Empty;
	}

	public VoUdMakeShipRoom GetData()
	{
		return _data;
	}

	/// <summary>
	/// The room can be joined from this list: the list allows joining, the room is not full and,
	/// for a guild-only room (a guild id above 0), the player is in that guild.
	/// </summary>
	public bool IsJoin()
	{
		if (!_isJoin || _data == null) return false;
		if (_data.MemberCount >= MAX_MEMBER) return false;
		if (_data.OwnerGuildID > 0 && _data.OwnerGuildID != UserDataManager.GetInstance().Player.GetOwnerGuildID()) return false;
		return true;
	}

	void OnDestroy()
	{
		_data = null;
		_lbNickName = null;
		_lbShipName = null;
		_lbMemberCount = null;
	}
}
