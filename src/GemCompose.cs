/*
 * Drives a storage tab where the player combines gems of one catalogue entry into the entry that
 * follows it in the list. StartTab builds a button for each catalogue gem, hiding level 1 entries
 * and, when Config.Update_LimitJewelryLv6 is set, levels above 6. UpdateCntMsg then labels each
 * button with its counts. Selecting an entry runs UpdateComposeLabel, which shows the result gem
 * and, from the preceding list entry, the source gem with its owned and needed counts. The compose
 * button sends the request, and a compose event refreshes both the list and the panels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Model.GameData.vo;

public class GemCompose : MonoBehaviour {

	private GameObject[] _jewelGO;
	private List<VoGdJewelry> _jewelDL;
	private string[] _jewelTypeMsg;
	private VoGdJewelry _selectJewel;
	private UILabel[] _curLabel;
	private UILabel[] _preLabel;
	private GameObject _curObject;
	private GameObject _preObject;
	private GameObject _buyBtn;
	private GameObject _composeBtn;
	private GameObject _inputBtn;
	/// <summary>
	/// Sale price of the selected gem's grade. ComposeResult sets it, and the buy prompt and
	/// BuyJewel use it as the unit price.
	/// </summary>
	private int _jewelpoint;
	private int _jcnt;
	private String _jewelName;

	void Awake(){
		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelComposeEvent += new EventDispatcher.JewelEventDispatcher.OnJewelComposeDelegate(JewelCompose);
		_jewelTypeMsg = new String[7];
		for(int i=0; i<_jewelTypeMsg.Length; i++)
		{
			_jewelTypeMsg[i] = GameDataManager.GetInstance().GetLang("UI_GEM_NUMBER_"+(i+1)); 
		}
		_curObject = transform.Find("Tap1/CurJewelObject").gameObject;
		_preObject = transform.Find("Tap1/PreJewelObject").gameObject;
		_curLabel = _curObject.GetComponentsInChildren<UILabel>();
		_preLabel = _preObject.GetComponentsInChildren<UILabel>();
		Util.CommonUtil.GetInstance().GetLabel(_preLabel, "Label1").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_007");
		Util.CommonUtil.GetInstance().GetLabel(_preLabel, "Label").text = GameDataManager.GetInstance().GetLang("UI_GEM_COMPOSE");
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "Label1").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_008");
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "Label").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_009");
		_buyBtn = transform.Find("Tap1/CurJewelObject/GemBuyBtn").gameObject;
		_composeBtn = transform.Find("Tap1/PreJewelObject/ComposeBtn").gameObject;
		// The buy button starts hidden, and only the compose button gets the OnClickBtn listener
		// here.
		_buyBtn.gameObject.SetActive(false);
		UIEventListener.Get(_composeBtn).onClick += new UIEventListener.VoidDelegate(OnClickBtn);
	}

	void Start () {

	}

	private void InitJewel (){
		_jewelDL = GameDataManager.GetInstance().GetJewelryList();
		_jewelGO = new GameObject[_jewelDL.Count];
		for (int i = 0; i < _jewelDL.Count; i++) {
			_jewelGO[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/GemListBtn"));
			_jewelGO[i].transform.parent = transform.Find("Tap2/Button");
			_jewelGO[i].transform.localScale = new Vector3(1f,1f,1f);
			_jewelGO[i].transform.localPosition = new Vector3(0,0,-1);
			_jewelGO[i].GetComponent<UICheckbox>().radioButtonRoot = _jewelGO[i].transform.parent;
			// One-based two-digit names such as jewelry02 let OnClickJewel recover the list index
			// with Substring(7).
			_jewelGO[i].name = "jewelry"+(i+1).ToString("00");
			_jewelGO[i].transform.Find("GemIamge").GetComponent<UISprite>().spriteName = _jewelDL[i].IconName;
			UIEventListener.Get(_jewelGO[i]).onClick += new UIEventListener.VoidDelegate(OnClickJewel);
			// UpdateComposeLabel shows no source panel for level 1, so these buttons are hidden.
			if(_jewelDL[i].Level == 1){
				_jewelGO[i].SetActive(false);
			}
			if(Config.Update_LimitJewelryLv6 && _jewelDL[i].Level > 6){
				_jewelGO[i].SetActive(false);
			}
			// Index 1 is preselected: its panels are filled now and its checkbox starts checked.
			if(i == 1){
				UpdateComposeLabel(i);
				_jewelGO[i].GetComponent<UICheckbox>().startsChecked = true;
			}		
			if(i == (_jewelDL.Count-1))
				_jewelGO[i].transform.parent.GetComponent<UIGrid>().Reposition();
		}
		UpdateCntMsg();
	}
	private void UpdateCntMsg(){
		// Re-reads the catalogue on each call, so _jewelGO must still match its length.
		_jewelDL = GameDataManager.GetInstance().GetJewelryList();
		for(int i=0; i<_jewelDL.Count;i++){
			if(_jewelDL[i].Level == 1){
				continue;
			}else if(Config.Update_LimitJewelryLv6 && _jewelDL[i].Level >= 7){
				continue;
			}
			// Compares the owned count of the preceding entry, which is the source gem, with this
			// grade's NeedCount. For example, 4 owned against a need of 3 wraps the label in an
			// NGUI colour tag.
			if(UserDataManager.GetInstance().Item.Jewelry.ListJewelry[i-1] >= GameDataManager.GetInstance().GetJewelGrade(_jewelDL[i].Level).NeedCount){
				_jewelGO[i].transform.GetComponentInChildren<UILabel>().text = "[A9E719]"+_jewelTypeMsg[(_jewelDL[i].EItemStatTypeID)-1].Replace("{1}","Lv."+_jewelDL[i].Level).Replace("{2}",_jewelDL[i].StatValue.ToString()).Replace("{3}",UserDataManager.GetInstance().Item.Jewelry.ListJewelry[i].ToString())+"[-]";
			}else{
				_jewelGO[i].transform.GetComponentInChildren<UILabel>().text = _jewelTypeMsg[(_jewelDL[i].EItemStatTypeID)-1].Replace("{1}","Lv."+_jewelDL[i].Level).Replace("{2}",_jewelDL[i].StatValue.ToString()).Replace("{3}",UserDataManager.GetInstance().Item.Jewelry.ListJewelry[i].ToString());
			}
		}

	}
	private void ComposeResult(){
		_curObject.transform.Find("Image/Sprite (Item_0038)").GetComponent<UISprite>().spriteName = _selectJewel.IconName;
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "TapTitle").text = GameDataManager.GetInstance().GetLang(_selectJewel.Name);
		// The owned count is looked up by idx-1, so a gem's idx must equal its list position plus
		// one.
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "lb_GemCount").text = " x"+UserDataManager.GetInstance().Item.Jewelry.ListJewelry[_selectJewel.idx-1];
		_jewelName = GameDataManager.GetInstance().GetLang(_selectJewel.Name);
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "lb_GemUpgradeName").text = _jewelName;
		Util.CommonUtil.GetInstance().GetLabel(_curLabel, "lb_GemUpgradeStat").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_011").Replace("{1}",GameDataManager.GetInstance().GetLang("UI_GEM_EMBED_TYPE_ADD_"+_selectJewel.EItemStatTypeID).Replace("{1}",_selectJewel.StatValue.ToString()));
		_jewelpoint = GameDataManager.GetInstance().GetJewelGrade(_selectJewel.Level).SalePrice;
		// A zero sale price hides the buy-gold label and clears Label2.
		if(_jewelpoint > 0 ){
			Util.CommonUtil.GetInstance().GetLabel(_curLabel,  "lb_GemUpgradeBuyGold").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetLabel(_curLabel,  "lb_GemUpgradeBuyGold").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_012").Replace("{1}",_jewelpoint.ToString());
		}else{
			Util.CommonUtil.GetInstance().GetLabel(_curLabel,  "lb_GemUpgradeBuyGold").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_curLabel,  "Label2").text = String.Empty;
		}
	}
	private void UpdateComposeLabel(int idx){
		_selectJewel = _jewelDL[idx];
		ComposeResult();
		if(_selectJewel.Level == 1){
			_preObject.SetActive(false);
		}else{
			_preObject.SetActive(true);
			// The code treats the previous list entry as the source gem for the selected one.
			VoGdJewelry preGem = _jewelDL[(idx-1)];
			_preObject.transform.Find("Image/Sprite (Item_0038)").GetComponent<UISprite>().spriteName = preGem.IconName;
			Util.CommonUtil.GetInstance().GetLabel(_preLabel, "lb_GemName").text = GameDataManager.GetInstance().GetLang(preGem.Name);
			Util.CommonUtil.GetInstance().GetLabel(_preLabel, "lb_GemStat").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_011").Replace("{1}",GameDataManager.GetInstance().GetLang("UI_GEM_EMBED_TYPE_ADD_"+preGem.EItemStatTypeID).Replace("{1}",preGem.StatValue.ToString()));
			int haveGem = UserDataManager.GetInstance().Item.Jewelry.ListJewelry[idx-1];
			int needGem = GameDataManager.GetInstance().GetJewelGrade(_selectJewel.Level).NeedCount;
			Util.CommonUtil.GetInstance().GetLabel(_preLabel, "lb_HeveGemCount").text = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_013").Replace("{1}",haveGem.ToString()).Replace("{2}",needGem.ToString());
			// For example, 2 owned against a need of 3 hides the compose button, while 3 or more
			// shows it.
			if(haveGem < needGem){
				_composeBtn.SetActive(false);
			}else{
				_composeBtn.SetActive(true);
			}
		}
	}
	private void OnClickJewel(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		// jewelry04 parses to 4 and selects list index 3.
		int idx = int.Parse(go.name.Substring(7));
		UpdateComposeLabel(idx-1);
	}
	private void OnClickBtn(GameObject go){
		if(go.name == "GemBuyBtn"){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
			_jcnt = 0;
			if(_jcnt >0 ){
				string msg = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_014").Replace("{1}",(_jcnt*_jewelpoint).ToString()).Replace("{2}",_jcnt.ToString()).Replace("{3}",_jewelName).Replace("{4}",UserDataManager.GetInstance().Player.GetPoint().ToString());
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, BuyJewel);
			}else{
				string msg = GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_015");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg);
			}
		}else if(go.name == "ComposeBtn"){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			// Sends idx-1, the selected gem's list position, with the composition request.
			SMSendManager.GetInstance().RequestJewelryComposition(_selectJewel.idx-1);
		}
	}
	private void BuyJewel(){
		// Total cost is the amount times the sale price. If points fall short, the popup's action
		// opens the purchase screen through buyGold.
		if(UserDataManager.GetInstance().Player.GetPoint() < _jcnt*_jewelpoint){
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_80001"), string.Empty, buyGold);
		}else{
			SMSendManager.GetInstance().RequestJewelryBuy(_selectJewel.idx , _jcnt);
		}
	}

	private void buyGold(){
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	/// <summary>
	/// Runs on the compose event: refreshes the list counts, then redraws the panels for the same
	/// selection at list index idx-1.
	/// </summary>
	private void JewelCompose(){
		UpdateCntMsg();
		UpdateComposeLabel((_selectJewel.idx-1));
	}
	public void StartTab(){
		InitJewel();
	}
	/// <summary>
	/// Removes the click handlers and destroys the list buttons, which StartTab rebuilds.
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
		// Unsubscribes the compose event and the compose button listener, then drops the held
		// references.
		EventDispatcher.JewelEventDispatcher.GetInstance().OnJewelComposeEvent -= new EventDispatcher.JewelEventDispatcher.OnJewelComposeDelegate(JewelCompose);
		UIEventListener.Get(_composeBtn).onClick -= new UIEventListener.VoidDelegate(OnClickBtn);
		_buyBtn = null;
		_composeBtn = null;
		_inputBtn = null;
		_jewelGO = null;
		_jewelDL = null;
		_jewelTypeMsg = null;
		_curLabel = null;
		_preLabel = null;
		_curObject = null;
		_preObject = null;
	}
}
