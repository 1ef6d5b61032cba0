/*
 * Shows a popup that offers three ways of plundering a colony city, each tied to a plunder type
 * from master data, and sends the chosen plunder request. Awake finds the widgets by name and
 * wires their clicks. It subscribes OnShow to OnClickColonyGet and OnSucess to
 * OnReciveColonyPlunder, then hides the object. OnShow records the city id and prints each type's
 * point cost, and OK runs sendRequest, which checks the player's points before requesting.
 * OnSucess turns the reward values from the plunder reply into a multi-line alarm message.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.UserData.vo;
using Util;
using Model.GameData.vo;

public class VGetSelectPopup : MonoBehaviour {
	private UIImageButton[] _btns = null;
	private UICheckbox[] _checkboxs = null;
	private UILabel[] _lbs = null;

	private UIImageButton _btnOk = null;
	private UIImageButton _btnClose = null;
	private UICheckbox _check1 = null;
	private UICheckbox _check2 = null;
	private UICheckbox _check3 = null;

	private UILabel _txtPoint1 = null;
	private UILabel _txtPoint2 = null;
	private UILabel _txtPoint3 = null;

	/// <summary>
	/// City picked in the last OnShow; sendRequest sends it together with the chosen plunder type's
	/// idx.
	/// </summary>
	private int _cityId = 0;

	private void Awake(){
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_checkboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();	
		_btnOk = Util.CommonUtil.GetInstance().GetImgButton(_btns, "OkBtn");
		_btnClose = Util.CommonUtil.GetInstance().GetImgButton(_btns, "CloseBtn");
		_check1 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "GENERALBtn");
		_check2 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "SPENDSECONDBtn");
		_check3 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "SPENDFIRSTBtn");
		_txtPoint1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_GET_GENERAL_NOTSPEND");
		_txtPoint2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDFIRST");
		_txtPoint3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDSECOND");
		UIEventListener.Get(_btnOk.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick += this.OnClickEvent;
		// Checkbox clicks reach OnClickEvent too, but no case matches their names, so they only
		// play the button sound.
		UIEventListener.Get(_check1.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick += this.OnClickEvent;
		GameDataManager.GetInstance().SetLang(_lbs);
		ColonyEventDispatcher.GetInstance().OnClickColonyGet += OnShow;
		ColonyEventDispatcher.GetInstance().OnReciveColonyPlunder += OnSucess;
		// The object is hidden only after subscribing, so the dispatcher can still open the popup
		// while it is inactive.
		gameObject.SetActive(false);
	}

	#region Mono
	private void OnEnable ()
	{
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
	}

	private void OnDisable ()
	{
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}

	void OnDestroy ()
	{
		UIEventListener.Get(_btnOk.gameObject).onClick -= this.OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick -= this.OnClickEvent;
		UIEventListener.Get(_check1.gameObject).onClick -= this.OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick -= this.OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick -= this.OnClickEvent;
		ColonyEventDispatcher.GetInstance().OnClickColonyGet -= OnShow;
		ColonyEventDispatcher.GetInstance().OnReciveColonyPlunder -= OnSucess;
		_btns = null;
		_checkboxs = null;
		_lbs =null;
		_btnOk = null;
		_btnClose = null;
		_check1 = null;
		_check2 = null;
		_check3 = null;
		_txtPoint1 = null;
		_txtPoint2 = null;
		_txtPoint3 = null;
	}
	#endregion

	#region User Events
	public void OnSucess(int point,int exploit,int coin,int item,int itemcount,int ebook,int pType)
	{	
		closePopup();
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction ();
		VoGdVIP vo=GameDataManager.GetInstance().GetVIPByLevel ((UserDataManager.GetInstance().Player.GetEVIPID ()));
		string _contentStr=System.String.Empty;
		// The VIP bonus prefix is added only when the player's VIP level has a ColonyPlunderPN
		// above 1. It is prepended to the tip with no separator.
		if(vo.ColonyPlunderPN>1)
		{
			_contentStr= CommonUtil.GetInstance().ConvTagMsg (GameDataManager.GetInstance ().GetLang ("UI_VIP_BONUS1"),vo.Level.ToString(),vo.ColonyPlunderPN.ToString());
		}
		string _str=GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING1");
		string _str1=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING2"),CommonUtil.GetInstance().ConvNumToStr(coin));
		string itemName=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(item).Name);
		string _str2=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING12"),itemName,itemcount.ToString());
		// The exploit and ebook lines share one slot. If both are positive, the ebook text
		// replaces the exploit text: exploit 50 and ebook 2 shows only the ebook line. If both are
		// zero, the slot stays empty.
		string _str3=string.Empty;
		if(exploit>0)
		{
			_str3=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING3"),CommonUtil.GetInstance().ConvNumToStr(exploit));
		}
		if(ebook>0)
		{
			_str3=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING11"),ebook);
		}
		VoGdPlunderType pt=GameDataManager.GetInstance().GetPlunderType (pType);
		string _str4=string.Empty;
		// A bonus item line is added only for a found plunder type with a positive item type. Item
		// type 1 reads the normal item table, 2 the part table and 3 the treasure box table; any
		// other value leaves the name empty.
		if(pt!=null&&pt.EItemTypeID>0)
		{
			string plunderName=string.Empty;
			if(pt.EItemTypeID==1)
			{
				plunderName=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetNormalItemData(pt.EItemID).Name);
			}
			if(pt.EItemTypeID==2)
			{
				plunderName=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(pt.EItemID).Name);
			}
			if(pt.EItemTypeID==3)
			{
				plunderName=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetTreasureBoxItemIData(pt.EItemID).Name);
			}
			_str4=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GAME_SOMETHING12"),plunderName,pt.ItemCount.ToString());
		}

		// All five parts are always joined with newlines, so an empty part still leaves a blank
		// line in the message.
		string _tip=_str+"\n"+_str1+"\n"+_str2+"\n"+_str3+"\n"+_str4;
		PopupEventDispatcher.GetInstance ().OpenAlarmPopEventAction (_contentStr+_tip,true);
	}

	public void OnShow(VoUdColonyCity data)
	{
		gameObject.SetActive(true);
		_cityId = data.EColonyCityID;
		//MasterData Use
		_txtPoint1.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET_GENERAL_NOTSPEND"),GameDataManager.GetInstance().GetPlunderType(1).NeedPoint);
		_txtPoint2.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDFIRST"),GameDataManager.GetInstance().GetPlunderType(2).NeedPoint);
		_txtPoint3.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_GET_GENERAL_SPENDSECOND"),GameDataManager.GetInstance().GetPlunderType(3).NeedPoint);
	}
	public void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		switch(go.name)
		{
		case "OkBtn":
			sendRequest();
			break;
		case "CloseBtn":
			closePopup ();
			break;
		}
	}
	#endregion

	private void closePopup()
	{
		gameObject.SetActive(false);
	}

	private void sendRequest()
	{
		// The first checked box wins, in the order GENERALBtn, SPENDSECONDBtn, SPENDFIRSTBtn,
		// which map to plunder types 1, 2 and 3. With no box checked, OK does nothing and the
		// popup stays open.
		if(_check1.isChecked)
		{
			if(checkGold (GameDataManager.GetInstance().GetPlunderType(1).NeedPoint))
				SMSendManager.GetInstance ().RequestPlunderColonyCity (_cityId, GameDataManager.GetInstance().GetPlunderType(1).idx);
		}
		else if(_check2.isChecked)
		{
			if(checkGold (GameDataManager.GetInstance().GetPlunderType(2).NeedPoint))
				SMSendManager.GetInstance ().RequestPlunderColonyCity (_cityId, GameDataManager.GetInstance().GetPlunderType(2).idx);
		}
		else if(_check3.isChecked)
		{
			if(checkGold (GameDataManager.GetInstance().GetPlunderType(3).NeedPoint))
				SMSendManager.GetInstance ().RequestPlunderColonyCity (_cityId, GameDataManager.GetInstance().GetPlunderType(3).idx);
		}
	}

	/// <summary>
	/// Compares the player's points with the cost. On a shortage it hides this popup, opens an
	/// error message with buyGold as its callback and sends no request.
	/// </summary>
	private bool checkGold(int val)
	{
		if (UserDataManager.GetInstance ().Player.GetPoint () >= val) {
			return true;
		} else {
			closePopup ();
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (1,GameDataManager.GetInstance().GetLang ("ERROR_20001"), string.Empty, buyGold);
			return false;
		}
	}

	private void buyGold()
	{
		PopupEventDispatcher.GetInstance ().OpenLargePopAction (36);
	}
}
