/*
 * Shows a popup offering four arena reward choices, each labelled with its gold cost, and sends
 * the chosen one to the server. Awake reads the reward type list, finds child widgets by name,
 * fills the labels and hides the object, and OnShow makes it visible again. Clicking OK runs
 * sendRequest, which takes the first ticked checkbox, checks the player's gold through checkGold
 * and asks SMSendManager for that reward index. A gold shortfall closes this popup and opens a
 * message whose action opens a purchase popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData;
using Model.GameData.vo;

public class VArenaReqPopup : MonoBehaviour {
	UIImageButton[] _btns;
	UICheckbox[] _checkboxs;
	UILabel[] _lbs;
	
	UIImageButton _btnOk;
	UIImageButton _btnClose;

	UICheckbox _check1;
	UICheckbox _check2;
	UICheckbox _check3;
	UICheckbox _check4;

	UILabel _txtPoint1;
	UILabel _txtPoint2;
	UILabel _txtPoint3;
	UILabel _txtPoint4;

	UILabel _txtType1;
	UILabel _txtType2;
	UILabel _txtType3;
	UILabel _txtType4;

	string _strUI_COLOSSEUM_GOLD;
	/// <summary>
	/// Reward types from game data. The code indexes entries 0 to 3, so the list needs at least
	/// four. Checkbox n maps to entry 4 - n.
	/// </summary>
	List<VoGdColosseumRequitalType> _tList;

	void Awake () {
		_tList = GameDataManager.GetInstance().ArenaRequitalType();

		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_checkboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();

		_btnOk = Util.CommonUtil.GetInstance().GetImgButton(_btns, "OkBtn");
		_btnClose = Util.CommonUtil.GetInstance().GetImgButton(_btns, "CloseBtn");

		_check1 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type1");
		_check2 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type2");
		_check3 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type3");
		_check4 = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "Type4");

		_txtPoint1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE1_USEGOLD1");
		_txtPoint2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE1_USEGOLD2");
		_txtPoint3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE1_USEGOLD3");
		_txtPoint4 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE1_USEGOLD4");

		_txtType1 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE1");
		_txtType2 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE2");
		_txtType3 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE3");
		_txtType4 = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_ARENAPOPUP_TYPE4");

		_strUI_COLOSSEUM_GOLD = GameDataManager.GetInstance().GetLang("UI_COLOSSEUM_GOLD");

		// Labels run in reverse list order: point label 1 shows entry 3's cost and point label 4
		// shows entry 0's, matching the index sendRequest sends for each checkbox.
		_txtPoint1.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLOSSEUM_GOLD, _tList[3].NeedPoint);
		_txtPoint2.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLOSSEUM_GOLD, _tList[2].NeedPoint);
		_txtPoint3.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLOSSEUM_GOLD, _tList[1].NeedPoint);
		_txtPoint4.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_COLOSSEUM_GOLD, _tList[0].NeedPoint);

		_txtType1.text = GameDataManager.GetInstance().GetLang("UI_ARENAPOPUP_TYPE1");
		_txtType2.text = GameDataManager.GetInstance().GetLang("UI_ARENAPOPUP_TYPE2");
		_txtType3.text = GameDataManager.GetInstance().GetLang("UI_ARENAPOPUP_TYPE3");
		_txtType4.text = GameDataManager.GetInstance().GetLang("UI_ARENAPOPUP_TYPE4");

		UIEventListener.Get(_btnOk.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick += OnClickEvent;
		// Checkbox clicks also reach OnClickEvent, which plays the button sound but has no case
		// for their names, so here they only make the sound.
		UIEventListener.Get(_check1.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick += OnClickEvent;

		GameDataManager.GetInstance().SetLang(_lbs);

		// Starts hidden once setup is done; OnShow is what displays it.
		gameObject.SetActive(false);
	}
	

	void Start () {
	
	}

	void Update () {
	
	}

	public void OnShow () {
		gameObject.SetActive(true);
	}

	public void OnClickEvent(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);	

		// Dispatch goes by the clicked object's name, so renaming OkBtn or CloseBtn in the scene
		// disconnects those buttons.
		switch(go.name) {
		case "OkBtn": 
			sendRequest();
			break;
		case "CloseBtn": 
			closePopup();
			break;
		}
	}

	void closePopup() {
		gameObject.SetActive(false);
	}

	void sendRequest() {
		// If the reward was already received, it returns without sending and the popup stays open.
		if (UserDataManager.GetInstance().Colosseum._playerColosseum.ReceiveRequital) {
			return;
		}

		// Only the first ticked box in order 1 to 4 is used. Example: boxes 2 and 3 both ticked
		// checks entry 2's cost and sends index 2.
		if (_check1.isChecked) {
			if (checkGold(_tList[3].NeedPoint)) {
				SMSendManager.GetInstance().RequestColosseumReceiveRequital(3);
			}
		} else if (_check2.isChecked) {
			if (checkGold(_tList[2].NeedPoint)) {
				SMSendManager.GetInstance().RequestColosseumReceiveRequital(2);
			}
		} else if (_check3.isChecked) {
			if (checkGold(_tList[1].NeedPoint)) {
				SMSendManager.GetInstance().RequestColosseumReceiveRequital(1);
			}
		} else if (_check4.isChecked) {
			// The fourth choice sends index 0 without calling checkGold.
			SMSendManager.GetInstance().RequestColosseumReceiveRequital(0);	
		}

		// Every path past the guard closes the popup, whether or not a request went out.
		closePopup();
	}

	/// <summary>
	/// The player's point total must be at least the cost, and an equal amount passes. On a
	/// shortfall it closes this popup first, then opens a message whose action callback is buyGold.
	/// </summary>
	bool checkGold(int val) {
		if (UserDataManager.GetInstance().Player.GetPoint() >= val) {
			return true;
		}

		closePopup();

		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, buyGold);
		return false;
	}

	void buyGold() {
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}

	/// <summary>
	/// Detaches the click handlers added in Awake and drops the widget references.
	/// </summary>
	void OnDestroy() {
		UIEventListener.Get(_btnOk.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_btnClose.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_check1.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_check2.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_check3.gameObject).onClick -= OnClickEvent;

		_btns = null;
		_checkboxs = null;
		_lbs = null;

		_btnOk = null;
		_btnClose = null;

		_check1 = null;
		_check2 = null;
		_check3 = null;

		_txtPoint1 = null;
		_txtPoint2 = null;
		_txtPoint3 = null;
	}
}
