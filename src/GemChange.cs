/*
 * Drives a storage tab where the player converts owned gems of one stat type into another stat
 * type of the same level. StartTab builds one list button per catalogue gem. UpdateCntMsg shows
 * only the gems the player owns and picks a selection. Tab1Update then fills the detail panel and
 * price, and JewelryImgUpdate offers the other types at that level. The change button reads the
 * amount, validates it and asks for confirmation; the popup's action rechecks funds before sending
 * the change request. A jewel change event reruns UpdateCntMsg, and EndTab destroys the list
 * buttons that StartTab created.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.GameData.vo;

public class GemChange : MonoBehaviour {

	/// <summary>
	/// List buttons, one per entry of _jewelDL at the same position. StartTab fills this array and
	/// EndTab destroys its objects.
	/// </summary>
	private GameObject[] _jewelGO;
	/// <summary>
	/// Seven target-type buttons, Gem1 to Gem7. An EItemStatTypeID of n maps to slot n-1, so IDs
	/// are expected to lie in 1..7.
	/// </summary>
	private GameObject[] _jewelType;
	private List<VoGdJewelry> _jewelDL;
	private GameObject _tab1;
	private GameObject _changeBtn;
	private VoGdJewelry _selectJewel;
	private string[] _jewelTypeMsg;
	private UILabel[] _tab1Label;
	/// <summary>
	/// Stat type ID the gem will be changed into. JewelryImgUpdate or a type button click sets it,
	/// and TargetJewel and the confirmation text read it.
	/// </summary>
	private int _changeType;
	private int _changeCnt;
	/// <summary>
	/// Unit price of one gem change, in coins or points as chosen by _isCoin in Tab1Update.
	/// </summary>
	private int _changeCost;
	private Boolean _isCoin;

	void Awake() {
		// Seven templates, one per stat type. UpdateCntMsg fills {1} with the level, {2} with the
		// stat value and {3} with the owned count.
		_jewelTypeMsg = new String[7];
		for(int i=0; i<_jewelTypeMsg.Length; i++)
		{
			_jewelTypeMsg[i] = GameDataManager.GetInstance().GetLang("UI_GEM_NUMBER_"+(i+1)); 
		}

		_tab1 = transform.Find("Tap1").gameObject;
		_tab1Label = _tab1.GetComponentsInChildren<UILabel>();
		_changeBtn = _tab1.transform.Find("ChangeBtn").gameObject;
		UIEventListener.Get(_changeBtn).onClick += new UIEventListener.VoidDelegate(OnClickChange);

		_jewelType = new GameObject[7];
		for(int i=0; i<_jewelType.Length; i++)
		{
			Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "GemName"+(i+1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_NAME_MESSAGE_"+(i+1));
			_jewelType[i] = _tab1.transform.Find("Button/Gem"+(i+1)).gameObject;
			UIEventListener.Get(_jewelType[i]).onClick += new UIEventListener.VoidDelegate(OnClickJewelType);
		}
		// This subscription lasts for the component's lifetime and is removed in OnDestroy, not in
		// EndTab.
		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelChangeEvent += new EventDispatcher.JewelEventDispatcher.OnJewelChangeDelegate(ChangeUpdate);
	}

	public void StartTab(){
		InitJewel();
	}

	private void InitJewel (){
		_jewelDL = GameDataManager.GetInstance().GetJewelryList();
		_jewelGO = new GameObject[_jewelDL.Count];
		for (int i = 0; i < _jewelGO.Length; i++) {
			_jewelGO[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/GemListBtn"));
			_jewelGO[i].transform.parent = transform.Find("Tap2/Button");
			_jewelGO[i].transform.localScale = new Vector3(1f,1f,1f);
			_jewelGO[i].transform.localPosition = new Vector3(0,0,-1);
			_jewelGO[i].GetComponent<UICheckbox>().radioButtonRoot = _jewelGO[i].transform.parent;
			// Gives a two-digit, one-based name, such as jewelry03 for index 2. The click handler
			// parses it back with Substring(7).
			_jewelGO[i].name = "jewelry"+(i+1).ToString("00");
			_jewelGO[i].transform.Find("GemIamge").GetComponent<UISprite>().spriteName = _jewelDL[i].IconName;
			UIEventListener.Get(_jewelGO[i]).onClick += new UIEventListener.VoidDelegate(OnClickJewel);
		}
		UpdateCntMsg();
	}
	private void UpdateCntMsg(){
		Boolean isSelect = false;
		// Owned counts are indexed both by _jewelDL position and by a gem's idx-1, so the two
		// lists must stay aligned.
		int[] jd = UserDataManager.GetInstance().Item.Jewelry.ListJewelry;
		for(int i=0; i<_jewelGO.Length; i++){
			if(jd[i] > 0){
				_jewelGO[i].SetActive(true);
				_jewelGO[i].GetComponentInChildren<UILabel>().text = _jewelTypeMsg[(_jewelDL[i].EItemStatTypeID)-1].Replace("{1}","Lv."+_jewelDL[i].Level).Replace("{2}",_jewelDL[i].StatValue.ToString()).Replace("{3}",UserDataManager.GetInstance().Item.Jewelry.ListJewelry[i].ToString());
				// Only the first owned entry decides the selection. A previous selection is kept
				// if that gem is still owned; otherwise this first owned entry becomes selected.
				if(!isSelect){
					if(_selectJewel != null && jd[_selectJewel.idx-1] > 0){
						_jewelGO[(_selectJewel.idx-1)].GetComponentInChildren<UICheckbox>().isChecked = true;
					}else{
						_selectJewel = _jewelDL[i];
						_jewelGO[i].GetComponentInChildren<UICheckbox>().isChecked = true;
					}
					isSelect = true;
				}
			}else{
				_jewelGO[i].SetActive(false);
			}
			// The grid is repositioned once, after the last entry, so hidden buttons leave no
			// gaps.
			if(i == (_jewelGO.Length-1))
				_jewelGO[i].transform.parent.GetComponent<UIGrid>().Reposition();

		}
		// With no owned gems the detail panel is hidden and Tab1Update is skipped, since there is
		// nothing to select.
		if(isSelect){
			_tab1.SetActive(true);
			Tab1Update();
		}else{
			_tab1.SetActive(false);
		}
	}
	private void Tab1Update(){
		Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "lb_GemName").text = GameDataManager.GetInstance().GetLang(_selectJewel.Name);
		_tab1.transform.Find("Image/GemImage").GetComponent<UISprite>().spriteName = _selectJewel.IconName;
		// Each new selection resets the amount to 1, and OnClickChange later reads it back from
		// this label.
		Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "CntLabel").text = "1";
		VoGdJewelryGrade rt = GameDataManager.GetInstance().GetJewelGrade(_selectJewel.Level);
		// A positive coin price selects coin payment. Otherwise the point price is used and the
		// button switches to its cash sprites.
		if(rt.ChangePriceCoin > 0){
			_isCoin = true;
			_changeCost = rt.ChangePriceCoin;
			Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "lb_ChangePay").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_016").Replace("{1}",_changeCost.ToString());
			_changeBtn.GetComponentInChildren<UIImageButton>().normalSprite = "img_UI_botten_01";
			_changeBtn.GetComponentInChildren<UIImageButton>().hoverSprite = "img_UI_botten_02";
			_changeBtn.GetComponentInChildren<UIImageButton>().pressedSprite = "img_UI_botten_02";
			_changeBtn.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_01";
			_changeBtn.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GEM_TRANSFORM");
		}else{
			_isCoin = false;
			_changeCost = rt.ChangePricePoint;
			Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "lb_ChangePay").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_017").Replace("{1}",_changeCost.ToString());
			_changeBtn.GetComponentInChildren<UIImageButton>().normalSprite = "button_cash01";
			_changeBtn.GetComponentInChildren<UIImageButton>().hoverSprite = "button_cash02";
			_changeBtn.GetComponentInChildren<UIImageButton>().pressedSprite = "button_cash02";
			_changeBtn.GetComponentInChildren<UISprite>().spriteName = "button_cash01";
			_changeBtn.GetComponentInChildren<UILabel>().text = "[422828]"+GameDataManager.GetInstance().GetLang("UI_GEM_TRANSFORM");
		}
		JewelryImgUpdate();
	}
	private void JewelryImgUpdate(){
		// Starts at the highest type ID so the scan settles on the lowest other type at the
		// selected level. For example, selecting type 2 with types 1 to 7 present gives 1. If no
		// other type exists at that level, the value stays 7.
		_changeType = 7;
		foreach (VoGdJewelry jewel in _jewelDL)
		{
			if(_selectJewel.Level == jewel.Level){
				if(_selectJewel.EItemStatTypeID == jewel.EItemStatTypeID){
					// The gem's own type button is hidden, so changing a gem into its own type is
					// not offered.
					_jewelType[(jewel.EItemStatTypeID-1)].SetActive(false);
				}else{
					if(_changeType > jewel.EItemStatTypeID){
						_changeType = jewel.EItemStatTypeID;
						_jewelType[(_changeType-1)].GetComponent<UICheckbox>().isChecked = true;
					}
					_jewelType[(jewel.EItemStatTypeID-1)].SetActive(true);
					_jewelType[(jewel.EItemStatTypeID-1)].transform.Find("GemImage"+jewel.EItemStatTypeID).GetComponent<UISprite>().spriteName = jewel.IconName;
				}
			}
		}
		// Type buttons that match no gem at this level keep whatever visibility an earlier
		// selection left them with.
		_jewelType[0].transform.parent.GetComponent<UIGrid>().Reposition();
	}
	private void OnClickJewel(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		// A name such as jewelry05 yields 5, which maps to list index 4.
		int idx = int.Parse(go.name.Substring(7));
		_selectJewel = _jewelDL[idx-1];
		Tab1Update();
	}
	private void OnClickJewelType(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		// The names Gem1 to Gem7 yield the target type ID directly; for example, Gem4 gives 4.
		_changeType = int.Parse(go.name.Substring(3));
	}
	private void OnClickChange(GameObject go){
		// A non-numeric label leaves _changeCnt at 0, which falls into the first branch.
		int.TryParse(Util.CommonUtil.GetInstance().GetLabel(_tab1Label, "CntLabel").text, out _changeCnt);
		if(_changeCnt <= 0){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			string msg = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_018");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg);
		}else if(_changeCnt > UserDataManager.GetInstance().Item.Jewelry.ListJewelry[_selectJewel.idx-1]){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			string msg = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_019").Replace("{1}",UserDataManager.GetInstance().Item.Jewelry.ListJewelry[_selectJewel.idx-1].ToString() );
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg);
		}else if(_isCoin){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			// The total shown is the amount times the unit price; for example, 3 gems at 200 coins
			// each gives 600. The current coin balance fills {4}.
			string msg = GameDataManager.GetInstance().GetLang("UI_GEM_COMFIG_MESSAGE_004").Replace("{1}",(_changeCnt*_changeCost).ToString()).Replace("{2}",_changeCnt.ToString()).Replace("{3}","Lv."+_selectJewel.Level+" "+GameDataManager.GetInstance().GetLang("UI_GEM_NAME_MESSAGE_"+_changeType)).Replace("{4}",UserDataManager.GetInstance().Player.GetCoin().ToString());
			// JewelryCoinChange runs as the popup's action, so funds are checked again at that
			// moment.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, JewelryCoinChange);
		}else{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
			string msg = GameDataManager.GetInstance().GetLang("UI_GEM_COMFIG_MESSAGE_002").Replace("{1}",(_changeCnt*_changeCost).ToString()).Replace("{2}",_changeCnt.ToString()).Replace("{3}","Lv."+_selectJewel.Level+" "+GameDataManager.GetInstance().GetLang("UI_GEM_NAME_MESSAGE_"+_changeType)).Replace("{4}",UserDataManager.GetInstance().Player.GetPoint().ToString());
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, JewelryPointChange);
		}
	} 
	/// <summary>
	/// Finds the catalogue gem with the selected level and the chosen target type and returns its
	/// idx, or -1 when none matches.
	/// </summary>
	private int TargetJewel(){
		foreach (VoGdJewelry jewel in _jewelDL){
			if(jewel.Level == _selectJewel.Level && jewel.EItemStatTypeID == _changeType){
				return jewel.idx ;
			}
		}
		return -1;
	}
	private void JewelryCoinChange(){
		if((_changeCnt*_changeCost) > UserDataManager.GetInstance().Player.GetCoin()){
			string msg = GameDataManager.GetInstance().GetLang("ERROR_50703");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg);
		}else{
			SMSendManager.GetInstance().RequestJewelryChange(_selectJewel.idx , TargetJewel() ,_changeCnt);
		}
	}
	private void JewelryPointChange(){
		if((_changeCnt*_changeCost) > UserDataManager.GetInstance().Player.GetPoint()){
			// When points fall short, the popup's action opens the purchase screen through buyGold
			// instead of sending the request.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_80001"), string.Empty, buyGold);
		}else{
			SMSendManager.GetInstance().RequestJewelryChange(_selectJewel.idx , TargetJewel() ,_changeCnt );
		}
	}

	private void buyGold(){
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	private void ChangeUpdate(){
		UpdateCntMsg();
	}
	/// <summary>
	/// Removes the click handlers and destroys the list buttons. The array itself is kept, so
	/// StartTab must run again to rebuild it.
	/// </summary>
	public void EndTab(){
		if(_jewelGO != null){
			for(int i=0; i<_jewelGO.Length; i++){
				UIEventListener.Get(_jewelGO[i]).onClick -= new UIEventListener.VoidDelegate(OnClickJewel);
				Destroy(_jewelGO[i]);
			}
		}
	}
	void OnDestroy(){
		// Unsubscribes the change event and the button listeners, then destroys the seven type
		// buttons.
		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelChangeEvent -= new EventDispatcher.JewelEventDispatcher.OnJewelChangeDelegate(ChangeUpdate);
		_jewelTypeMsg = null;
		UIEventListener.Get(_changeBtn).onClick -= new UIEventListener.VoidDelegate(OnClickChange);
		for(int i=0; i<_jewelType.Length; i++){
			UIEventListener.Get(_jewelType[i]).onClick -= new UIEventListener.VoidDelegate(OnClickJewelType);
			Destroy(_jewelType[i]);
		}
		_jewelGO = null;
		_jewelType = null;
		_jewelDL = null;
		_selectJewel = null;
		_tab1Label = null;
		_tab1 = null;
	}
}
