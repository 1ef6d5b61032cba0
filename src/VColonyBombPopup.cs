/*
 * Shows a popup for using one of three explosive types against another player's colony and sends
 * the attack request. Awake looks up child widgets by name, wires their clicks and subscribes to
 * the colony dispatcher, then hides the object. The popup therefore stays hidden but still reacts
 * when OnClickColonyBomb calls OnShow. OnShow stores the target city, user id and name that later
 * clicks read, and OK runs sendRequest, which validates through checkBomb before asking the
 * server. The server reply arrives through OnReciveColonyBombAttack as OnSucess, which closes the
 * popup and reports the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Model.UserData.vo;
using Util;
using Model.GameData.vo;

public class VColonyBombPopup : MonoBehaviour {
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
	/// Target city from the last OnShow; checkBomb compares it against the neighbours of the
	/// player's own colony city, while the request itself sends _userId.
	/// </summary>
	private int _cityId = 0;
	private double _userId = 0;
	private string _userName = string.Empty;

	private void Awake(){
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_checkboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();	
		_btnOk = Util.CommonUtil.GetInstance().GetImgButton(_btns, "OkBtn");
		_btnClose = Util.CommonUtil.GetInstance().GetImgButton(_btns, "CloseBtn");
		_check1 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type1");
		_check2 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type2");
		_check3 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type3");
		_txtPoint1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_TOKEN1_HAVE");
		_txtPoint2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_TOKEN2_HAVE");
		_txtPoint3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_SETTLEMENT_TEAM_TOKEN3_HAVE");
		UIEventListener.Get(_btnOk.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick += this.OnClickEvent;
		// The checkboxes also route here, but their names match no case in OnClickEvent, so
		// clicking them only plays the button sound.
		UIEventListener.Get(_check1.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick += this.OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick += this.OnClickEvent;
		GameDataManager.GetInstance().SetLang(_lbs);
		ColonyEventDispatcher.GetInstance().OnClickColonyBomb += OnShow;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttack += OnSucess;

		// Hiding comes after the dispatcher subscriptions because OnShow relies on those handlers
		// to reactivate the object later.
		gameObject.SetActive(false);
	}

	#region Mono
	private void OnEnable ()
	{
		// The popup is registered in the shared PopupList while visible; the Contains check keeps
		// it from being added twice.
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
		ColonyEventDispatcher.GetInstance().OnClickColonyBomb -= OnShow;
		ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttack -= OnSucess;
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
	public void OnSucess(int type)
	{	
		closePopup();
		PopupEventDispatcher.GetInstance().CloseSmallPopEventAction ();
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction (0, conStr(type), string.Empty, null);
	}

	/// <summary>
	/// Builds the success tip from the explosive's master data. The translated bomb name, the
	/// target's name cached by OnShow, the defence decrease and the migration time increase are
	/// substituted into the tag message in that order.
	/// </summary>
	private string conStr(int type)
	{
		string str = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN_USE_TIP");
		VoGdExplosive data=GameDataManager.GetInstance().GetBombData(type);
		string[] sourceArray = {GameDataManager.GetInstance().GetLang(data.Name),_userName,data.DecreaseDefence.ToString(),data.IncreaseMigrationTime.ToString()};
		return CommonUtil.GetInstance().ConvTagMsg(str,sourceArray);
	}

	public void OnShow(int id,double userId,string userName)
	{
		gameObject.SetActive(true);
		_cityId = id;
		_userId=userId;
		_userName=userName;
		// Labels show the player's held counts; Explosive indices 0, 1 and 2 back Type1, Type2 and
		// Type3, the same indices checkBomb tests.
		_txtPoint1.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN1_HAVE2"),UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[0]);
		_txtPoint2.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN2_HAVE2"),UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[1]);
		_txtPoint3.text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN3_HAVE2"),UserDataManager.GetInstance().Colony.GetPlayerColony().Explosive[2]);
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
		// Only the first checked box counts, tested from Type1 to Type3. The bomb type sent is the
		// index plus one (Type2 sends 2), and the page sent is colonyPage minus one. If no box is
		// checked, OK does nothing and the popup stays open.
		if(_check1.isChecked)
		{
			if(checkBomb (0))
				SMSendManager.GetInstance ().RequestColonyExplosiveAttack (_userId, 1,UIEventDispatcher.GetInstance().colonyPage-1);
		}
		else if(_check2.isChecked)
		{
			if(checkBomb (1))
				SMSendManager.GetInstance ().RequestColonyExplosiveAttack (_userId, 2,UIEventDispatcher.GetInstance().colonyPage-1);
		}
		else if(_check3.isChecked)
		{
			if(checkBomb (2))
				SMSendManager.GetInstance ().RequestColonyExplosiveAttack (_userId, 3,UIEventDispatcher.GetInstance().colonyPage-1);
		}
	}


	private bool checkBomb(int index)
	{
		// Makes two checks in order: the target must be one of the six MoveCity entries of the
		// player's current colony city, and the player must hold at least one explosive of that
		// index. Either failure hides the popup, opens an error message and sends no request.
		VoGdColonyCity gdCity=GameDataManager.GetInstance().GetColonyCity(UserDataManager.GetInstance().Colony.GetPlayerColony().EColonyCityID);
		if (gdCity.MoveCity1 == _cityId ||
			gdCity.MoveCity2 == _cityId ||
			gdCity.MoveCity3 == _cityId ||
			gdCity.MoveCity4 == _cityId ||
			gdCity.MoveCity5 == _cityId ||
			gdCity.MoveCity6 == _cityId)
		{
			if (UserDataManager.GetInstance ().Colony.GetPlayerColony ().Explosive [(index)] >= 1) {
				return  true;
			} else {
				closePopup();
				//爆弾が足りません。
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction (0, GameDataManager.GetInstance().GetLang ("ERROR_641304"), string.Empty, null);
				return false;
			}
		}else
		{
			closePopup();
			//CItyの隣接都市ではないです。
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0,GameDataManager.GetInstance().GetLang ("ERROR_641303"), string.Empty, null);
			return false;
		}
	}
}
