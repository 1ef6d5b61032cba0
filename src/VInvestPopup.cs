/*
 * Shows a popup for investing coin into a world-map city, offering 1, 5 or 10 investment units
 * priced from the city's prosperity. WorldMapCityInvestClick opens it through OnOpenPopup, which
 * caches the city and the three prices. OK then runs sendRequest, which checks the player's coin
 * against the cached price before requesting. WorldMapCityInvestSuccess calls OnSuccess, which
 * closes this popup and the small popup.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.UserData.vo;
using Util;
using Model.GameData.vo;

public class VInvestPopup : MonoBehaviour {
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
	/// Price template read once in Awake and reused for all three labels.
	/// </summary>
	private string templateStr;

	/// <summary>
	/// City from the last OnOpenPopup; sendRequest sends its ECityID.
	/// </summary>
	private VoUdCity _currentData;

	/// <summary>
	/// Prices computed in OnOpenPopup for 1, 5 and 10 units. sendRequest checks coin against these
	/// cached values, so the price shown is the one checked.
	/// </summary>
	private int point1;
	private int point2;
	private int point3;

	void Awake ()
	{
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_checkboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();	
		_btnOk = Util.CommonUtil.GetInstance().GetImgButton(_btns, "OkBtn");
		_btnClose = Util.CommonUtil.GetInstance().GetImgButton(_btns, "CloseBtn");
		// Button captions are set directly from language keys rather than by the SetLang pass over
		// all labels further down.
		_btnOk.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_BTN_OK");
		_btnClose.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_BTN_CANCEL");
		_check1 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "PROSPERITY1");
		_check2 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "PROSPERITY2");
		_check3 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "PROSPERITY3");
		_txtPoint1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_1point");
		_txtPoint2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_2point");
		_txtPoint3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_3point");
		templateStr = GameDataManager.GetInstance().GetLang("UI_PROSPERITY_4");
		UIEventListener.Get(_btnOk.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check1.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick += this.OnClickEvent;

		WorldEventDispatcher.GetInstance().WorldMapCityInvestClick += this.OnOpenPopup;
		WorldEventDispatcher.GetInstance().WorldMapCityInvestSuccess += this.OnSuccess;

		GameDataManager.GetInstance().SetLang(_lbs);
		// The object is hidden last, after the world event subscriptions, so OnOpenPopup can
		// reopen it.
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

		WorldEventDispatcher.GetInstance().WorldMapCityInvestClick -= this.OnOpenPopup;
		WorldEventDispatcher.GetInstance().WorldMapCityInvestSuccess -= this.OnSuccess;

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

		point1 = 0;
		point2 = 0;
		point2 = 0;
	}
	#endregion

	#region User Events
	public void OnOpenPopup(VoUdCity data)
	{
		gameObject.SetActive(true);
		_currentData = data;
		point1 = calculateGold (data.Prosperity,1);
		point2 = calculateGold (data.Prosperity,5);
		point3 = calculateGold (data.Prosperity,10);
		_txtPoint1.text = CommonUtil.GetInstance().ConvTagMsg(templateStr,CommonUtil.GetInstance().ConvNumToStr(point1));
		_txtPoint2.text = CommonUtil.GetInstance().ConvTagMsg(templateStr,CommonUtil.GetInstance().ConvNumToStr(point2));
		_txtPoint3.text = CommonUtil.GetInstance().ConvTagMsg(templateStr,CommonUtil.GetInstance().ConvNumToStr(point3));
	}

	public void OnSuccess()
	{	
		closePopup ();
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction ();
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
		// The first checked box wins, in the order PROSPERITY1, 2, then 3, and sends a count of 1,
		// 5 or 10 with the cached city's id. With no box checked, OK does nothing.
		if(_check1.isChecked)
		{
			if (checkGold (point1))
				SMSendManager.GetInstance ().ReqeustCityInventment (1, _currentData.ECityID);
		}
		else if(_check2.isChecked)
		{
			if (checkGold (point2))
				SMSendManager.GetInstance ().ReqeustCityInventment (5, _currentData.ECityID);
		}
		else if(_check3.isChecked)
		{
			if (checkGold (point3))
				SMSendManager.GetInstance ().ReqeustCityInventment (10, _currentData.ECityID);
		}
	}

	/// <summary>
	/// The price per unit is 1500 plus a tenth of prosperity, truncated by integer division, times
	/// the count. For prosperity 2345, 2345/10 is 234, so one unit costs 1734, five cost 8670 and
	/// ten cost 17340.
	/// </summary>
	private int calculateGold(int tmp,int count)
	{
		int tScale = 0;
		tScale = (1500 + tmp / 10)*count;
		return tScale;
	}

	/// <summary>
	/// Compares the player's coin, not points, with the price. On a shortage it hides the popup,
	/// shows an error and sends no request.
	/// </summary>
	private bool checkGold(int val)
	{
		if (UserDataManager.GetInstance ().Player.GetCoin () >= val) {
			return true;
		} else {
			closePopup ();
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0,GameDataManager.GetInstance().GetLang ("ERROR_70806"), string.Empty, null);
			return false;
		}
	}
}
