/*
 * Runs a gem-enchant panel: a hero filter row, a jewel inventory grid and a grid of part items,
 * plus one item slot and four socket slots on the right. Clicking an item (filtered by the chosen
 * hero) selects it and fills the sockets; clicking a jewel highlights the open sockets; clicking a
 * socket opens a confirm popup to unlock it, insert the chosen jewel or remove the socketed one,
 * and the callback sends the matching server request. State shared across these steps lives in
 * fields (_selectItem, _curJewel, _slotId, _slotCnt, _jewelType). When the jewel refresh event
 * fires, ItemSlotOpen redraws the selection. StartTab must run before items can be clicked, and
 * EndTab destroys the item buttons it made.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;


public class GemEnchant : MonoBehaviour {

	/// <summary>
	/// Hero filter buttons; index 0 is the extra "all heroes" button, and the rest follow
	/// GetAllActiveHeros order.
	/// </summary>
	GameObject[] _heroGO;
	/// <summary>
	/// One button per entry of _jewelList, same index.
	/// </summary>
	GameObject[] _jewelGO;
	/// <summary>
	/// Item buttons parallel to _itemList; button i is named "item"+(i+1), and that suffix is how
	/// clicks map back to _itemList.
	/// </summary>
	GameObject[] _itemGO;
	List<Model.GameData.vo.VoGdJewelry> _jewelList;
	List<Model.UserData.vo.VoUdItem> _itemList;

	/// <summary>
	/// Right-side item slot; its object name "ItemSlot" makes a click on it deselect the item in
	/// OnClickList.
	/// </summary>
	GameObject _inchantItem;
	/// <summary>
	/// The four socket slots, named ItemJew1..ItemJew4, so the parsed _slotId is 1-based.
	/// </summary>
	GameObject[] _inchantJewel;

	Model.UserData.vo.VoUdItem _selectItem;
	/// <summary>
	/// Jewel chosen in the grid for insertion; null means nothing is armed, and a socket click then
	/// does nothing for an empty socket.
	/// </summary>
	Model.GameData.vo.VoGdJewelry _curJewel;

	Model.GameData.vo.VoGdJewelry _socketJewel;
	Model.GameData.vo.VoGdJewelryGrade _curGrade;
	Model.GameData.vo.VoGdJewelryGrade _socketGrade;

	/// <summary>
	/// Number of open sockets for the selected item's grade, set in SelectItemInit; loops over
	/// _inchantJewel stop here.
	/// </summary>
	int _slotCnt;
	int _slotId;
	/// <summary>
	/// Result of DiamondChk taken when the unlock popup opens, read later by OpenSlot.
	/// </summary>
	int _uitemCnt;
	/// <summary>
	/// Stat type of the jewel in each socket, 0 when empty or closed; used to reject a second jewel
	/// of the same stat type.
	/// </summary>
	int[] _jewelType;
	UILabel[] _lbs;

	void Awake () {
		// Removed again in OnDestroy.
		EventDispatcher.JewelEventDispatcher.GetInstance().OnItemSlotRefreshEvent += ItemSlotOpen;
		_lbs = GetComponentsInChildren<UILabel>();

		// Both grids must be built before the slot lookups below, because OnClickList and
		// OnClickJewel are attached to every button created here.
		listInit();
		jewelryInit();
		_inchantItem=transform.Find("Tap2/Button/ItemSlot").gameObject;
		_inchantJewel=new GameObject[4];
		_inchantJewel[0]=transform.Find("Tap2/Button/ItemJew1").gameObject;
		_inchantJewel[1]=transform.Find("Tap2/Button/ItemJew2").gameObject;
		_inchantJewel[2]=transform.Find("Tap2/Button/ItemJew3").gameObject;
		_inchantJewel[3]=transform.Find("Tap2/Button/ItemJew4").gameObject;
		UIEventListener.Get(_inchantItem).onClick += OnClickList;
		UIEventListener.Get(_inchantJewel[0]).onClick += OnClickJewel;
		UIEventListener.Get(_inchantJewel[1]).onClick += OnClickJewel;
		UIEventListener.Get(_inchantJewel[2]).onClick += OnClickJewel;
		UIEventListener.Get(_inchantJewel[3]).onClick += OnClickJewel;
		_jewelType=new int[4];
		_jewelType[0]=0;
		_jewelType[1]=0;
		_jewelType[2]=0;
		_jewelType[3]=0;

		transform.Find("Tap2/LabelSystem/Label").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_006");

		//EquipHeroName
        CommonUtil.GetInstance().GetLabel(_lbs, "EquipHeroName").text = " ";

	}
	/// <summary>
	/// Sockets stay hidden until an item is selected and SelectItemInit turns on the open ones.
	/// </summary>
	void Start () {
		_inchantJewel[0].SetActive(false);
		_inchantJewel[1].SetActive(false);
		_inchantJewel[2].SetActive(false);
		_inchantJewel[3].SetActive(false);

	}
	/// <summary>
	/// Builds the hero filter row as radio checkboxes under Tap1/Button, with the "all" button
	/// checked by default.
	/// </summary>
	void listInit(){
		List<Model.UserData.vo.VoUdHero> heroList=UserDataManager.GetInstance().Hero.GetAllActiveHeros();
		_heroGO=new GameObject[heroList.Count+1];
		_heroGO[0]=Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/HeroSelectBtn")) as GameObject;
		_heroGO[0].transform.parent = transform.Find("Tap1/Button");
		_heroGO[0].transform.localPosition = new Vector3 (0, 0, -1);
		_heroGO[0].transform.localScale = new Vector3 (0.9f, 0.9f, 1);
		_heroGO[0].GetComponent<UICheckbox>().radioButtonRoot = _heroGO[0].transform.parent;
		// The suffix 0 reaches itemUpdate through OnClickList and means show every item.
		_heroGO[0].name="HeroSelectBtn0";
		_heroGO[0].transform.Find("HeroLavel").gameObject.SetActive(false);
		_heroGO[0].transform.Find("Sprite (img_UI_lvss_font14)").gameObject.SetActive(false);
		_heroGO[0].transform.Find("HeroImage").GetComponent<UISprite>().atlas = Resources.Load("atlas/Aicon", typeof(UIAtlas)) as UIAtlas;
		_heroGO[0].transform.Find("HeroImage").GetComponent<UISprite>().spriteName="Nv_icon11";
		_heroGO[0].transform.Find("txtHeroName").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_001");
		_heroGO[0].GetComponent<UICheckbox>().startsChecked=true;
		int cnt=1;
		foreach (Model.UserData.vo.VoUdHero tmp in heroList) {
			_heroGO[cnt]=Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/HeroSelectBtn")) as GameObject;
			_heroGO[cnt].transform.parent = transform.Find("Tap1/Button");
			_heroGO[cnt].transform.localPosition = new Vector3 (0, 0, -1);
			_heroGO[cnt].transform.localScale = new Vector3 (0.9f, 0.9f, 1);
			_heroGO[cnt].GetComponent<UICheckbox>().radioButtonRoot = _heroGO[cnt].transform.parent;
			// "HeroSelectBtn" is 13 characters, so OnClickList's Substring(13) gives back this
			// EHeroID; for example "HeroSelectBtn7" gives 7.
			_heroGO[cnt].name="HeroSelectBtn"+tmp.EHeroID;
			_heroGO[cnt].transform.Find("HeroLavel").GetComponent<UILabel>().text=tmp.Level.ToString();
			_heroGO[cnt].transform.Find("HeroImage").GetComponent<UISprite>().spriteName=GameDataManager.GetInstance().GetHeroData(tmp.EHeroID).ImageName;
			// Frame sprite by awakening level: 1 gives decobg02, above 1 gives decobg03, anything
			// else decobg01.
			if (GameDataManager.GetInstance().GetHeroData(tmp.EHeroID).AwakeningLevel==1) {
				_heroGO[cnt].transform.Find("Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName="FPhero_decobg02";
			} else if (GameDataManager.GetInstance().GetHeroData(tmp.EHeroID).AwakeningLevel>1){
				_heroGO[cnt].transform.Find("Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName="FPhero_decobg03";
			} else {
				_heroGO[cnt].transform.Find("Sprite (FPhero_decobg01)").GetComponent<UISprite>().spriteName="FPhero_decobg01";
			}


			_heroGO[cnt].transform.Find("txtHeroName").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData(tmp.EHeroID).Name);
			_heroGO[cnt].GetComponent<UICheckbox>().startsChecked=false;
			cnt++;
		}
		// One Reposition after all children are added lays out the grid once.
		_heroGO[0].transform.parent.GetComponent<UIGrid>().Reposition();

		for (int i = 0; i < _heroGO.Length; i++) {
			UIEventListener.Get(_heroGO[i]).onClick += OnClickList;
		}
	}

	/// <summary>
	/// Builds one inventory button per game-data jewelry, showing the owned count, with the four
	/// socket icons hidden.
	/// </summary>
	void jewelryInit () {
		_jewelList=GameDataManager.GetInstance().GetJewelryList();

		_jewelGO = new GameObject[_jewelList.Count];


		int a=0;
		foreach (Model.GameData.vo.VoGdJewelry tmp in _jewelList) {
			_jewelGO[a] = Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ArenaItem")) as GameObject;
			_jewelGO[a].transform.parent = transform.Find("Tap1/ItemPanel/ItemSlot1");
			_jewelGO[a].transform.localScale = new Vector3 (1f, 1f, 1f);
			_jewelGO[a].transform.localPosition = new Vector3 (0, 0, -1);
			_jewelGO[a].GetComponent<UICheckbox>().radioButtonRoot = _jewelGO[a].transform.parent;
			// Two-digit names such as "jewelry03"; OnClickJewel parses the part after "jewelry"
			// and passes that number to GetJewelry, so position+1 is used as the jewelry id.
			_jewelGO[a].name = "jewelry"+(a+1).ToString("00");
			_jewelGO[a].transform.GetComponentInChildren<UILabel>().text=UserDataManager.GetInstance().Item.Jewelry.GetJewelryCount(tmp.idx).ToString();
			_jewelGO[a].transform.Find("spStItem").GetComponent<UISprite>().spriteName=tmp.IconName;
			_jewelGO[a].transform.Find("spStItemMask").GetComponent<UISprite>().spriteName=tmp.IconName;
			_jewelGO[a].transform.Find("JewImage1").gameObject.SetActive(false);
			_jewelGO[a].transform.Find("JewImage2").gameObject.SetActive(false);
			_jewelGO[a].transform.Find("JewImage3").gameObject.SetActive(false);
			_jewelGO[a].transform.Find("JewImage4").gameObject.SetActive(false);
			UIEventListener.Get(_jewelGO[a]).onClick += OnClickJewel;
			a++;
		}
		// Guarded because an empty list leaves no child to reach the grid through.
		if (_jewelGO.Length>0) _jewelGO[0].transform.parent.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Collects the user's items with EItemTypeID 2 whose part data has IsComposition 0 and makes a
	/// button for each; runs on every StartTab.
	/// </summary>
	void itemInit(){
		_itemList=new List<Model.UserData.vo.VoUdItem>();
		foreach (Model.UserData.vo.VoUdItem tmp in UserDataManager.GetInstance().Item.Listitem) {
			if (tmp.EItemTypeID==2){
				Model.GameData.vo.VoGdPartsItem wTmp=GameDataManager.GetInstance().GetPartItemData(tmp.EItemID);
				if (wTmp.IsComposition==0){
					_itemList.Add(tmp);
				}
			}
		}


		// _itemList is never null here, so only the count matters; with no items _itemGO is left
		// as it was.
		if (_itemList != null && _itemList.Count>0){
			_itemGO=new GameObject[_itemList.Count];

			int cnt=0;
			foreach (Model.UserData.vo.VoUdItem tmp in _itemList) {
				_itemGO[cnt] = Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ArenaItem")) as GameObject;
				_itemGO[cnt].transform.parent = transform.Find("Tap1/ItemPanel/ItemSlot1");
				_itemGO[cnt].transform.localScale = new Vector3 (1f, 1f, 1f);
				_itemGO[cnt].transform.localPosition = new Vector3 (0, 0, -1);
				_itemGO[cnt].GetComponent<UICheckbox>().radioButtonRoot = _itemGO[cnt].transform.parent;
				_itemGO[cnt].name = "item"+(cnt+1);
				_itemGO[cnt].transform.Find("spStItem").GetComponent<UISprite>().spriteName=GameDataManager.GetInstance().GetPartItemData(tmp.EItemID).ImageName;
				_itemGO[cnt].transform.Find("spStItemMask").GetComponent<UISprite>().spriteName=GameDataManager.GetInstance().GetPartItemData(tmp.EItemID).ImageName;
				// Reads this button's "item" name to find its data, so the name must be set first.
				ItemJewelSet(_itemGO[cnt]);
				_itemGO[cnt].transform.Find("spCountBackGround").gameObject.SetActive(false);
				UIEventListener.Get(_itemGO[cnt]).onClick += OnClickList;
				cnt++;
			}
			_itemGO[0].transform.parent.GetComponent<UIGrid>().Reposition();
		}
	}
	/// <summary>
	/// Shows all item buttons for idx 0; otherwise shows only items whose owner hero has EHeroID
	/// idx and hides the rest, then lays out the grid once on the last pass.
	/// </summary>
	void itemUpdate(int idx){
		if (_itemList == null || _itemList.Count==0) {
			return;
		}
		if (idx == 0) {
			for (int i=0;i<_itemList.Count;i++) {
				_itemGO[i].SetActive(true);
				ItemJewelSet(_itemGO[i]);
				if (i==_itemGO.Length-1) _itemGO[0].transform.parent.GetComponent<UIGrid>().Reposition();
			}
		} else {
			for (int i=0;i<_itemList.Count;i++) {
				Model.UserData.vo.VoUdHero heroTmp=UserDataManager.GetInstance().Hero.GetHero(_itemList[i].OwnerHeroID);
				if (heroTmp!=null && heroTmp.EHeroID==idx){
					_itemGO[i].SetActive(true);
					ItemJewelSet(_itemGO[i]);
				} else {
					_itemGO[i].SetActive(false);
				}
				if (i==_itemGO.Length-1) _itemGO[0].transform.parent.GetComponent<UIGrid>().Reposition();
			}
		}
	}
	/// <summary>
	/// Shows the socketed jewel icons on an item button: socket i shows JewImage(i+1) with that
	/// jewel's icon when its id is above 0, and is hidden otherwise.
	/// </summary>
	void ItemJewelSet(GameObject go){
		// A null go means "the selected item": the button is found by matching OwnerItemID and
		// rebuilding its "itemN" path, so _selectItem must be set.
		if (go==null ) {
			for (int i=0;i<_itemList.Count;i++) {
				if (_itemList[i].OwnerItemID==_selectItem.OwnerItemID) {
					go=transform.Find("Tap1/ItemPanel/ItemSlot1/item"+(i+1)).gameObject;
					break;
				}
			}
		}
		// "item" is 4 characters, so "item12" gives 12 and maps to _itemList[11].
		int num=int.Parse(go.name.Substring(4));
		Model.UserData.vo.VoUdItem tmp=_itemList[num-1];

		for (int i=0;i<tmp.EJewelryID.Length;i++) {
			if (tmp.EJewelryID[i]>0) {
				go.transform.Find("JewImage"+(i+1)).gameObject.SetActive(true);
				go.transform.Find("JewImage"+(i+1)).GetComponent<UISprite>().spriteName= GameDataManager.GetInstance().GetJewelry(tmp.EJewelryID[i]).IconName;
			} else {
				go.transform.Find("JewImage"+(i+1)).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Refreshes the jewel grid from the user's count array, which is read by the same position as
	/// _jewelGO; jewels with a count of 0 are hidden.
	/// </summary>
	void jewelryUpdate() {
		int[] tmp=UserDataManager.GetInstance().Item.Jewelry.ListJewelry;
		for (int i=0;i<_jewelGO.Length;i++) {
			if (tmp[i]>0) {
				_jewelGO[i].SetActive(true);
				_jewelGO[i].GetComponentInChildren<UILabel>().text=tmp[i].ToString();
			} else {
				_jewelGO[i].SetActive(false);
			}
			if (i==_jewelGO.Length-1) _jewelGO[0].transform.parent.GetComponent<UIGrid>().Reposition();
		}

	}
	/// <summary>
	/// Returns the Count of the first owned item with EItemID 1013, or 0 if none is found; shown in
	/// UI_GEM_DIAMOND and checked before a socket unlock.
	/// </summary>
	int DiamondChk(){
		foreach(Model.UserData.vo.VoUdItem tmp in UserDataManager.GetInstance().Item.GetItemList()) {
			if (tmp.EItemID==1013) {
				return tmp.Count;
			}
		}
		return 0;
	}
	/// <summary>
	/// Called when the tab opens: rebuilds the item grid, shows the current 1013 count, clears the
	/// jewel labels and refreshes the jewel counts.
	/// </summary>
	public void StartTab(){
		//Item Slot Set 상관없이 전체리스트 초기화
		itemInit();
		transform.Find("Tap2/LabelSystem/UI_GEM_DIAMOND").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang("UI_GEM_DIAMOND").Replace("{1}",DiamondChk().ToString());

		transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text=string.Empty;
		transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text=string.Empty;

		jewelryUpdate();
	}
	/// <summary>
	/// Unhooks and destroys the item buttons; _itemGO still holds the destroyed references until
	/// the next StartTab rebuilds it.
	/// </summary>
	public void EndTab(){
		if (_itemList != null && _itemList.Count>0){
			for (int i = 0; i < _itemGO.Length; i++) {
				UIEventListener.Get(_itemGO[i]).onClick -= OnClickList;
				Destroy(_itemGO[i]);
			}
		}
	}
	/// <summary>
	/// Handles both grid jewels and right-side sockets, told apart by name prefix.
	/// </summary>
	void OnClickJewel(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

		if(go.name.IndexOf("jewelry")==0){
			// _inchantItem is set in Awake and only cleared in OnDestroy.
			if (_inchantItem!=null){
				int num=int.Parse(go.name.Substring(7));
				_curJewel=GameDataManager.GetInstance().GetJewelry(num);
				//슬롯 표시
				for (int i=0;i<_slotCnt;i++){
					_inchantJewel[i].GetComponent<VGemSlotJewel>().JewelOn(i);
				}
				transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang(_curJewel.Name);
				transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text=" x"+UserDataManager.GetInstance().Item.Jewelry.GetJewelryCount(_curJewel.idx).ToString();
			}

		} else if (go.name.IndexOf("ItemJew")==0){
			// "ItemJew" is also 7 characters, so ItemJew3 gives _slotId 3.
			_slotId=int.Parse(go.name.Substring(7));

			//장착, 삽입, 제거여부 체크
			int inchantStat=go.GetComponent<VGemSlotJewel>().InchantChk(_slotId);
			// As handled below: -1 is a locked socket, 0 is an empty one, and any other value is
			// the id of the socketed jewel to remove.
			if (inchantStat == -1) {
				//슬롯확장시
				_uitemCnt =DiamondChk();
				string lang =GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_003").Replace("{1}", _uitemCnt.ToString());
				// Type 1 with a callback is a confirm popup; OpenSlot runs only if the user
				// accepts.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lang, string.Empty, OpenSlot);
			} else if (inchantStat == 0){
				//장착시
				if (_curJewel!=null){
					//보석소지
					int cnt=UserDataManager.GetInstance().Item.Jewelry.GetJewelryCount(_curJewel.idx);
					if (cnt>0){
						//장착중인 보석
						for (int i=0;i<_slotCnt;i++){
							// A jewel whose stat type is already socketed is rejected: the armed
							// jewel is cleared, the highlights are turned off and an error popup
							// is shown.
							if (_jewelType[i]==_curJewel.EItemStatTypeID){
								_curJewel=null;
								for (int j=0;j<_slotCnt;j++){
									_inchantJewel[j].GetComponent<VGemSlotJewel>().JewelOff();
								}
								string errLang =GameDataManager.GetInstance().GetLang("ERROR_490505");
								PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errLang, string.Empty);
								return;
							}
						}
						//비용체크
						_curGrade=GameDataManager.GetInstance().GetJewelGrade(_curJewel.Level);
						// The prompt fills {1} with the insert cost from the jewel's grade, {2}
						// with the name plus "(+StatValue)", and {3} with the coins owned now.
						string lang =GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_004").Replace("{1}", _curGrade.InsertCoin.ToString()).Replace("{2}", GameDataManager.GetInstance().GetLang (_curJewel.Name)+" (+"+_curJewel.StatValue+")").Replace("{3}", UserDataManager.GetInstance().Player.GetCoin().ToString());
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lang, string.Empty, inJewel);
					}

				}
			} else {
				//제거시
				_socketJewel=GameDataManager.GetInstance().GetJewelry(inchantStat);
				_socketGrade=GameDataManager.GetInstance().GetJewelGrade(_socketJewel.Level);
				string lang =GameDataManager.GetInstance().GetLang("UI_GEM_MESSAGE_005").Replace("{1}", _socketGrade.RemovePoint.ToString()).Replace("{2}", GameDataManager.GetInstance().GetLang(_socketJewel.Name)+" (+"+_socketJewel.StatValue+")").Replace("{3}", UserDataManager.GetInstance().Player.GetPoint().ToString());
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lang, string.Empty, outJewel);

			}
		}
	}
	/// <summary>
	/// Confirm callback for inserting; it checks the cost again when accepted, because coins can
	/// change while the popup is open.
	/// </summary>
	void inJewel(){
		//보석 off
		for (int i=0;i<_slotCnt;i++){
			_inchantJewel[i].GetComponent<VGemSlotJewel>().JewelOff();
		}

		//비용체크
		if (UserDataManager.GetInstance().Player.GetCoin() >= _curGrade.InsertCoin) {
			//요청
			SMSendManager.GetInstance().RequestJewelryEquip(_selectItem.OwnerItemID, _curJewel.idx, _slotId);
		} else {
			_curJewel=null;
			string lang =GameDataManager.GetInstance().GetLang("ERROR_50703");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang, string.Empty);
		}
	}
	/// <summary>
	/// Confirm callback for removing; if points are short, a second confirm popup leads to buyGold.
	/// </summary>
	void outJewel(){
		if (UserDataManager.GetInstance().Player.GetPoint() >= _socketGrade.RemovePoint) {
			//요청
			SMSendManager.GetInstance().RequestJewelryDismount(_selectItem.OwnerItemID, _socketJewel.idx);
		} else {
			string lang =GameDataManager.GetInstance().GetLang("ERROR_80001");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lang, string.Empty, buyGold);
		}
	}
	void buyGold (){
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}

	/// <summary>
	/// Uses the count taken when the popup opened, so any count above 0 allows the request.
	/// </summary>
	void OpenSlot(){
		//요청
		if (_uitemCnt > 0) {
			SMSendManager.GetInstance().RequestJewelryOpen(_selectItem.OwnerItemID,_slotId);
		} else {
			string lang =GameDataManager.GetInstance().GetLang("ERROR_490403");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang, string.Empty);
		}
	}

	/// <summary>
	/// Returns the display name of the hero owning the selected item, or null when no such hero is
	/// found.
	/// </summary>
	string FindEquipHero(){
		Model.UserData.vo.VoUdHero heroTmp=UserDataManager.GetInstance().Hero.GetHero(_selectItem.GetOwnerHeroID());
		if (heroTmp == null) {
			return null;
		} else {
			string heroName=GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData (heroTmp.EHeroID).Name);
			return heroName;
		}
	}

	/// <summary>
	/// Separate if blocks, not else-if; the prefixes cannot overlap, because IndexOf is
	/// case-sensitive and "ItemSlot" does not match "item".
	/// </summary>
	void OnClickList(GameObject go) {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

		if(go.name.IndexOf("HeroSelectBtn")==0){
			// Resets the item panel's position and clip range so the filtered list starts
			// unscrolled.
			transform.Find("Tap1/ItemPanel").localPosition=new Vector3(-395.8765f,-60.9329f,0);
			transform.Find("Tap1/ItemPanel").GetComponent<UIPanel>().clipRange = new Vector4(180.6801f, -88.97f, 468f, 286.1f);

			int num=int.Parse(go.name.Substring(13));
			itemUpdate(num);
			// Changing the filter drops the current selection, since it may now be hidden.
			deactiveItemSlot();
		}

		if(go.name.IndexOf("item")==0 ){
			// Selecting an item disarms any jewel picked for the previous item.
			_curJewel=null;

			int num=int.Parse(go.name.Substring(4));
			_selectItem=_itemList[num-1];
			SelectItemInit();

			//리스트 표시
			Model.GameData.vo.VoGdPartsItem itemData=GameDataManager.GetInstance().GetPartItemData(_selectItem.EItemID);
			transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang(itemData.Name);
			transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text=string.Empty;


			// FindEquipHero runs twice; both calls read the same _selectItem.
			if (FindEquipHero()!=null) {

                CommonUtil.GetInstance().GetLabel(_lbs, "EquipHeroName").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("EquipHeroName"), FindEquipHero());
			} else {
				CommonUtil.GetInstance().GetLabel(_lbs, "EquipHeroName").text = string.Empty;
			}

		}
		if (go.name.IndexOf("ItemSlot")==0) {
			deactiveItemSlot();
		}
	}

	/// <summary>
	/// Clears the selection, its labels and the sockets; after this, socket actions that read
	/// _selectItem must not run until an item is picked again.
	/// </summary>
	void deactiveItemSlot(){
		//리스트 표기 지우기
		transform.Find("Tap1/LabelSystem/lb_ItemName").GetComponent<UILabel>().text=string.Empty;
		transform.Find("Tap1/LabelSystem/lb_ItemCount").GetComponent<UILabel>().text=string.Empty;

		CommonUtil.GetInstance().GetLabel(_lbs, "EquipHeroName").text = string.Empty;

		foreach (GameObject tmp in _inchantJewel) {
			tmp.SetActive(false);
		}
		_selectItem=null;
		_inchantItem.GetComponent<VGemSlotItem>().SlotOff();
	}
	/// <summary>
	/// Fills the right side for _selectItem: the item slot, the open-socket count from the item
	/// grade, and each socket's jewel and stat type.
	/// </summary>
	void SelectItemInit () {
		//보석갯수
		transform.Find("Tap2/LabelSystem/UI_GEM_DIAMOND").GetComponent<UILabel>().text=GameDataManager.GetInstance().GetLang("UI_GEM_DIAMOND").Replace("{1}",DiamondChk().ToString());

		//ItemSlot 표시
		Model.GameData.vo.VoGdPartsItem itemGD=GameDataManager.GetInstance().GetPartItemData(_selectItem.EItemID);
		_inchantItem.GetComponent<VGemSlotItem>().SlotOn(itemGD);

		//보석갯수 오픈슬롯만 활성화
		_slotCnt=GameDataManager.GetInstance().GetJewelrySlotCnt(itemGD.EGradeID);
		for (int i=0;i<_inchantJewel.Length;i++) {
			if (i<_slotCnt) {
				_inchantJewel[i].SetActive(true);
				// EJewelryID is read only for open sockets, so it needs at least _slotCnt entries.
				_inchantJewel[i].GetComponent<VGemSlotJewel>().SlotOn(_selectItem.EJewelryID[i],i);
				if (_selectItem.EJewelryID[i]<=0) {
					_jewelType[i]=0;
				} else {
					_jewelType[i]=GameDataManager.GetInstance().GetJewelry(_selectItem.EJewelryID[i]).EItemStatTypeID;
				}
			} else {
				_inchantJewel[i].SetActive(false);
				_jewelType[i]=0;
			}
		}
	}
	/// <summary>
	/// Runs on the refresh event after an equip, dismount or unlock: disarms the jewel, redraws the
	/// selected item's button and sockets, and refreshes the jewel counts.
	/// </summary>
	void ItemSlotOpen(){
		_curJewel =null;
		ItemJewelSet(null);
		SelectItemInit();
		jewelryUpdate();
	}

	/// <summary>
	/// Unhooks every listener added in Awake, listInit and jewelryInit and destroys the objects
	/// this component created; item buttons are left to EndTab.
	/// </summary>
	void OnDestroy() {
		EventDispatcher.JewelEventDispatcher.GetInstance().OnItemSlotRefreshEvent -= ItemSlotOpen;

		//우측 인챈트 슬롯 이벤트
		UIEventListener.Get(_inchantItem).onClick -= OnClickList;
		UIEventListener.Get(_inchantJewel[0]).onClick -= OnClickJewel;
		UIEventListener.Get(_inchantJewel[1]).onClick -= OnClickJewel;
		UIEventListener.Get(_inchantJewel[2]).onClick -= OnClickJewel;
		UIEventListener.Get(_inchantJewel[3]).onClick -= OnClickJewel;

		for (int i = 0; i < _heroGO.Length; i++) {
			UIEventListener.Get(_heroGO[i]).onClick -= OnClickList;
			Destroy(_heroGO[i]);
		}
		_heroGO=null;
		for (int i = 0; i < _jewelGO.Length; i++) {
			UIEventListener.Get(_jewelGO[i]).onClick -= OnClickJewel;
			Destroy (_jewelGO[i]);
		}
		_jewelGO = null;
		_itemGO = null;
		_jewelList = null;
		_itemList = null;
		Destroy (_inchantItem);
		_inchantItem = null;
		foreach (GameObject  tmp in _inchantJewel) {
			Destroy (tmp);
		}
		_inchantJewel = null;
		_selectItem = null;
	}

}
