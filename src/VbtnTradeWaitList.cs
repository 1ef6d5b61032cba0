/*
 * Button for one trade-wait list entry. It holds a VoUdTradeDealer and shows the player's nickname
 * in the label named "ConquestPlayerName". Refresh clears both the data and the text.
 */
using Model.UserData.vo;
using UnityEngine;

public class VbtnTradeWaitList : MonoBehaviour
{
	private VoUdTradeDealer _data;

	private UILabel[] _lbs;

	private UILabel _txtName;

	private void Awake()
	{
		this._lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		this._txtName = Util.CommonUtil.GetInstance().GetLabel(this._lbs, "ConquestPlayerName");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetData(VoUdTradeDealer data)
	{
		this._data = data;
		// SetData must run after Awake has found _txtName.
		this._txtName.text = this._data.PlayerNickName;
	}

	public VoUdTradeDealer GetData()
	{
		return this._data;
	}

	public void Refresh()
	{
		this._data = null;
		this._txtName.text = string.Empty;
	}
}
