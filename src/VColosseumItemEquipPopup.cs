/*
 * Shows the colosseum item a hero already has in one slot next to a candidate item, and lets the
 * player equip the candidate or close. Awake caches the arrows, icon, labels and buttons,
 * localizes the labels and hides the popup. Open stores the slot, item and hero, shows the popup
 * and calls UesEquipment to fill both panels. Button clicks are told apart by GameObject name:
 * close notifies the arena dispatcher, equip sends a request to the server, and both hide the
 * popup.
 */
using UnityEngine;
using System;
using Model.GameData.vo;
using Model.UserData.vo;

public class VColosseumItemEquipPopup : MonoBehaviour {
	/// <summary>
	/// Every UIImageButton under the popup, collected in Awake, each hooked to OnClickEvent.
	/// </summary>
	private UIImageButton[] _imgBtns;
	private UILabel[] _lbs;
	
	private VoUdHero _heroData;
	
	private GameObject _useImage;
	/// <summary>
	/// One arrow per stat row: indexes 0 to 3 match STAT1 to STAT4 of the new item panel.
	/// </summary>
	private GameObject[] _arrowImage;
	
	/// <summary>
	/// SlotNo is 1-based: it is read as EColosseumItemID[SlotNo-1], so slot 1 is element 0.
	/// </summary>
	public int SlotNo;
	public int ItemNo;

	void Awake() {
		_arrowImage = new GameObject[4];
		_arrowImage[0] = transform.Find("NewEquipmen/StatArrowImage1").gameObject;
		_arrowImage[1] = transform.Find("NewEquipmen/StatArrowImage2").gameObject;
		_arrowImage[2] = transform.Find("NewEquipmen/StatArrowImage3").gameObject;
		_arrowImage[3] = transform.Find("NewEquipmen/StatArrowImage4").gameObject;
		
		_useImage = transform.Find( "UesEquipment/spPopItemImage" ).gameObject;
		
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		
		foreach(UIImageButton _ib in _imgBtns) {
			UIEventListener.Get ( _ib.gameObject ).onClick += OnClickEvent;
		}
		
		GameDataManager.GetInstance().SetLang ( _lbs );
		
		// Hiding here keeps the popup invisible until Open; the children were already found and
		// wired above while it was active.
		gameObject.SetActive(false);
	}
	 
	/// <summary>
	/// The fields are stored even when hData is null, but the popup then stays hidden and no panel
	/// is filled. Example: Open(2, 105, hero) compares hero.EColosseumItemID[1] with item 105.
	/// </summary>
	public void Open ( int sNo, int iNo, VoUdHero hData ) {
		SlotNo = sNo;
		ItemNo = iNo;
		_heroData = hData;
		
		if( _heroData == null )
			return;
		
		gameObject.SetActive(true);
		
		UesEquipment();
	}
	
	private void SetNewEquipmen() {
	}
	
	/// <summary>
	/// Fills the left UesEquipment panel from the item in the slot and the right NewEquipmen panel
	/// from ItemNo, then sets one arrow per stat from the two values.
	/// </summary>
	private void UesEquipment() {
		if( _heroData == null)
			return;
		
		VoGdColosseumItem curItem = GameDataManager.GetInstance().ArenaItem(_heroData.EColosseumItemID[SlotNo-1]);
		VoGdColosseumItem newItem = GameDataManager.GetInstance().ArenaItem( ItemNo );
		int curATK, curSKILL, curINTELLECT, curSOLDIER;
		
		// A null lookup counts as an empty slot: the icon is hidden, the name is blank, and all
		// four stats are shown and compared as 0.
		if ( curItem == null )
		{
			curATK = 0;
			curSKILL = 0;
			curINTELLECT = 0;
			curSOLDIER = 0;
			
			_useImage.SetActive(false);
			transform.Find("UesEquipment/lb_equpmentPopItemName").GetComponent<UILabel>().text = string.Empty;
			transform.Find("UesEquipment/UI_UesEquipment_STAT1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", "0");
			transform.Find("UesEquipment/UI_UesEquipment_STAT2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", "0");
			transform.Find("UesEquipment/UI_UesEquipment_STAT3").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT_2").Replace("{1}", "0");
			transform.Find("UesEquipment/UI_UesEquipment_STAT4").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP_2").Replace("{1}", "0");
		}
		else
		{
			// The stat rows map LeaderShip to the ATK text, Brave to SKILL, Intellect to INT and
			// SoldierCount to HP.
			curATK = curItem.LeaderShip;
			curSKILL = curItem.Brave;
			curINTELLECT = curItem.Intellect;
			curSOLDIER = curItem.SoldierCount;
			
			_useImage.SetActive(true);
			_useImage.GetComponent<UISprite>().spriteName = curItem.IconName;
			transform.Find("UesEquipment/lb_equpmentPopItemName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang ( curItem.Name );
			transform.Find("UesEquipment/UI_UesEquipment_STAT1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", curATK.ToString());
			transform.Find("UesEquipment/UI_UesEquipment_STAT2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", curSKILL.ToString());
			transform.Find("UesEquipment/UI_UesEquipment_STAT3").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT_2").Replace("{1}", curINTELLECT.ToString());
			transform.Find("UesEquipment/UI_UesEquipment_STAT4").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP_2").Replace("{1}", curSOLDIER.ToString());
		}
		
		int newATK = newItem.LeaderShip;
		int newSKILL = newItem.Brave;
		int newINTELLECT = newItem.Intellect;
		int newSOLDIER = newItem.SoldierCount;
		
		transform.Find("NewEquipmen/lb_new_equpmentPopItemName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang ( newItem.Name );
		transform.Find("NewEquipmen/spNewPopItemImage").GetComponent<UISprite>().spriteName = newItem.IconName;
		transform.Find("NewEquipmen/UI_NewEquipmen_STAT1").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_ATK2").Replace("{1}", newATK.ToString());
		transform.Find("NewEquipmen/UI_NewEquipmen_STAT2").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_SKILL2").Replace("{1}", newSKILL.ToString());
		transform.Find("NewEquipmen/UI_NewEquipmen_STAT3").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_INT_2").Replace("{1}", newINTELLECT.ToString());
		transform.Find("NewEquipmen/UI_NewEquipmen_STAT4").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HERO_HP_2").Replace("{1}", newSOLDIER.ToString());
		
		// Equal values hide the arrow; a higher new value shows sprite arrow04 and a lower one
		// shows arrow03. Example: current ATK 10 and new 15 gives arrow04, new 10 hides it, and an
		// empty slot against a new 0 also hides it.
		if (newATK == curATK)
			_arrowImage[0].SetActive(false);
		else {
			_arrowImage[0].SetActive(true);
			if(newATK > curATK)
				_arrowImage[0].GetComponent<UISprite>().spriteName = "arrow04";
			else if(newATK < curATK)
				_arrowImage[0].GetComponent<UISprite>().spriteName = "arrow03";
		}
		
		if (newSKILL == curSKILL)
			_arrowImage[1].SetActive(false);
		else {
			_arrowImage[1].SetActive(true);
			if(newSKILL > curSKILL)
				_arrowImage[1].GetComponent<UISprite>().spriteName = "arrow04";
			else if(newSKILL < curSKILL)
				_arrowImage[1].GetComponent<UISprite>().spriteName = "arrow03";
		}
		
		if (newINTELLECT == curINTELLECT)
			_arrowImage[2].SetActive(false);
		else {
			_arrowImage[2].SetActive(true);
			
			if(newINTELLECT > curINTELLECT)
				_arrowImage[2].GetComponent<UISprite>().spriteName = "arrow04";
			else if(newINTELLECT < curINTELLECT)
				_arrowImage[2].GetComponent<UISprite>().spriteName = "arrow03";
		}
		
		if (newSOLDIER == curSOLDIER)
			_arrowImage[3].SetActive(false);
		else {
			_arrowImage[3].SetActive(true);
			
			if(newSOLDIER > curSOLDIER)
				_arrowImage[3].GetComponent<UISprite>().spriteName = "arrow04";
			else if(newSOLDIER < curSOLDIER)
				_arrowImage[3].GetComponent<UISprite>().spriteName = "arrow03";
		}
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	/// <summary>
	/// The click sound plays for every button, including ones that match neither name.
	/// </summary>
	private void OnClickEvent( GameObject go ) {
		EffectSoundManager.GetInstance().PlayEffectSound ( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		
		if( go.name == "CloseBtn") {
			EventDispatcher.ArenaEventDispatcher.GetInstance().OnScColosseumEquipItemPopupCloseAction();
			gameObject.SetActive(false);
		}
		
		if( go.name == "EquipBtn") {
			int oldItem = _heroData.EColosseumItemID[SlotNo-1];
			
			// The request carries the hero's owner ID, the candidate item and the 1-based slot;
			// the popup hides at once without waiting for a reply.
			SMSendManager.GetInstance().RequestColosseumItemEquip ( _heroData.OwnerHeroID, ItemNo, SlotNo );
			
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Drops the cached references when the object is destroyed.
	/// </summary>
	void OnDestroy() {
		_imgBtns = null;
		_lbs = null;
		
		_heroData = null;
		
		_useImage = null;
		_arrowImage = null;
	}
}
