/// <summary>
/// Runs an NGUI equipment strengthening panel: a scrollable list of reinforceable items, an info
/// view and an added-ability view of the selected item, and upgrade and downgrade controls with
/// costs, success rate and a cooldown timer. Awake caches child widgets by name and subscribes to
/// network events, and Start sends the reinforcement-info request whose reply event builds the list
/// and fills the views. Clicks from the image buttons, the checkboxes, the BoastItem button and
/// each spawned item button all go to OnClickEvent, which branches on the GameObject name and sends
/// requests through SMSendManager. Server replies come back as events that refresh the list labels
/// and views. The shared state is _selectItemData, the item every view and request reads; it
/// becomes the first listed item and changes when an item button is clicked. Update polls the
/// waiting-time list every frame to drive the timer label.
/// </summary>
public class VStrengthenTab : UnityEngine.MonoBehaviour
{
	private UISprite[] _sps;

	private UIPanel[] _panels;

	private UILabel[] _lbs;

	/// <summary>
	/// Labels under the info tab only, so a name such as "ITEM_NAME" that the info tab shares with
	/// the ability tab resolves to the info tab's label.
	/// </summary>
	private UILabel[] _lbInfo;

	/// <summary>
	/// Labels under the ability tab only, looked up by ItemAbilityChange for the same reason as
	/// _lbInfo.
	/// </summary>
	private UILabel[] _lbAblt;

	private UIImageButton[] _imgbtns;

	private UIButton[] _btns;

	private UICheckbox[] _checkboxs;

	/// <summary>
	/// The item list last read from GetPartsItem(0); SetTab1 and Tab1Reset replace it.
	/// </summary>
	private System.Collections.Generic.List<Model.UserData.vo.VoUdItem> _itemsData;

	/// <summary>
	/// The item every view and request acts on; null until AddItemComponent adds the first
	/// reinforceable item or a list button is clicked.
	/// </summary>
	private Model.UserData.vo.VoUdItem _selectItemData;

	private UIGrid _tab1Grid;

	private UIPanel _tab1ScrollPanel;

	private UISprite _itemimage;

	private UISprite _itemimage2;

	/// <summary>
	/// When checked, an upgrade spends points as well (see GetUpgradeNeedPoint) and sends mode 1
	/// instead of 0.
	/// </summary>
	private UICheckbox _pointupgradecheckbox;

	private UILabel _lbTimer;

	/// <summary>
	/// One entry per spawned list button, in creation order; Tab1Reset matches entries to fresh
	/// data by OwnerItemID.
	/// </summary>
	private System.Collections.Generic.List<VBtnEquipItemList> _itemBtnList;

	private UILabel _lb_UI_EQUIPSTRENGTH_MONEY;

	/// <summary>
	/// Only one of this and itemAbilityTab is active at a time; their activeInHierarchy decides
	/// which view an item click refreshes.
	/// </summary>
	private UnityEngine.GameObject itemInfoTab;

	private UnityEngine.GameObject itemAbilityTab;

	public VStrengthenTab()
	{
	}

	private void Awake()
	{
		// Passing true includes inactive children, so widgets in hidden tabs are cached too.
		_panels = this.gameObject.GetComponentsInChildren<UIPanel>(true);
		_btns = this.gameObject.GetComponentsInChildren<UIButton>(true);
		// Transform.Find returns null for a missing path, so GetComponent would then throw; the
		// hierarchy must contain this path.
		_tab1Grid = this.transform.Find("Tap1/ScrollPanel/ScrollButton").GetComponent<UIGrid>();
		_tab1ScrollPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "ScrollPanel");
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>(true);
		_lb_UI_EQUIPSTRENGTH_MONEY = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_EQUIPSTRENGTH_MONEY");
		_sps = this.gameObject.GetComponentsInChildren<UISprite>(true);
		_imgbtns = this.gameObject.GetComponentsInChildren<UIImageButton>(true);
		_checkboxs = this.gameObject.GetComponentsInChildren<UICheckbox>(true);
		_itemimage = Util.CommonUtil.GetInstance().GetSprite(_sps, "ItemImage");
		_itemimage2 = Util.CommonUtil.GetInstance().GetSprite(_sps, "ItemImage2");
		// Both item images stay hidden until SetTab2 or ItemAbilityChange has a selection to show.
		_itemimage.gameObject.SetActive(false);
		_itemimage2.gameObject.SetActive(false);
		itemInfoTab = this.transform.Find("Tap2/ItemInforTap").gameObject;
		itemAbilityTab = this.transform.Find("Tap2/ItemAbilityTap").gameObject;
		_lbInfo = itemInfoTab.GetComponentsInChildren<UILabel>(true);
		_lbAblt = itemAbilityTab.GetComponentsInChildren<UILabel>(true);
		GameDataManager.GetInstance().SetLang(_lbInfo);
		GameDataManager.GetInstance().SetLang(_lbAblt);
		// The tab checkboxes are hidden during setup and shown again in Start.
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemInforBtn").gameObject.SetActive(false);
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemAbilityBtn").gameObject.SetActive(false);
		// The ability view starts hidden so the info view is the default, matching the checkbox
		// states Start sets.
		itemAbilityTab.SetActive(false);
		_pointupgradecheckbox = Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemGoldUpgradeBtn");
		_pointupgradecheckbox.isChecked = false;
		_itemBtnList = new System.Collections.Generic.List<VBtnEquipItemList>();
		_lbTimer = Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_CD_MS_LIGHT");
		GameDataManager.GetInstance().SetLang(_lbs);
		// Subscribing here in Awake ensures the handlers are attached before Start sends the
		// request whose reply they handle.
		AddEvent();
	}

	/// <summary>
	/// Each network subscription here has a matching removal in OnDestroy. Item list buttons are
	/// not wired here; AddItemComponent wires each one as it is created.
	/// </summary>
	public void AddEvent()
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReinforcementInfoEvent += new EventDispatcher.NetworkEventDispatcher.ScReinforcementInfoDelegate(OnScItemListEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemUpgradeEvent += new EventDispatcher.NetworkEventDispatcher.ScItemUpgradeDelegate(OnItemUpgradeEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDowngradeEvent += new EventDispatcher.NetworkEventDispatcher.ScItemDowngradeDelegate(OnItemDowngradeEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWaittingTimeInitEvent += new EventDispatcher.NetworkEventDispatcher.ScWaittingTimeInitDelegate(OnWaittingTimeInitEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemChangeEvent += new EventDispatcher.NetworkEventDispatcher.ScItemChangeDelegate(OnScItemChange);
		// Every image button and checkbox, including the tab checkboxes, shares the one click
		// handler, which tells them apart by GameObject name.
		for (int i = 0; i < _imgbtns.Length; i++)
		{
			UIEventListener.Get(_imgbtns[i].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickEvent);
		}
		for (int j = 0; j < _checkboxs.Length; j++)
		{
			UIEventListener.Get(_checkboxs[j].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickEvent);
		}
		UIEventListener.Get(Util.CommonUtil.GetInstance().GetButton(_btns, "BoastItem").gameObject).onClick += new UIEventListener.VoidDelegate(OnClickEvent);
	}

	private void Start()
	{
		// The reply raises ScReinforcementInfoEvent, handled by OnScItemListEvent, which builds
		// the list and fills both views.
		global::SMSendManager.GetInstance().RequestReinforcememtInfo(false, false);
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemInforBtn").gameObject.SetActive(true);
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemAbilityBtn").gameObject.SetActive(true);
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemInforBtn").isChecked = true;
		Util.CommonUtil.GetInstance().GetCheckbox(_checkboxs, "ItemAbilityBtn").isChecked = false;
	}

	/// <summary>
	/// Only the first entry of the waiting list for key 5 is read. While it waits (IsWait == 1) the
	/// remaining time gets a color tag prefix; otherwise it is shown plain.
	/// </summary>
	private void Update()
	{
		System.Collections.Generic.List<Model.UserData.vo.VoUdWaittingTime> waittingTimeList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(5);
		if (waittingTimeList.Count > 0)
		{
			if (waittingTimeList[0].IsWait == 1)
			{
				_lbTimer.text = "[FF0000]" + GameTime.GetInstance().ConvertSecToMin(waittingTimeList[0].RemainTime);
			}
			else
			{
				_lbTimer.text = GameTime.GetInstance().ConvertSecToMin(waittingTimeList[0].RemainTime) + string.Empty;
			}
		}
		else
		{
			// With no waiting entry the timer is cleared, the normal upgrade button is shown, and
			// the fast button is hidden with its Data cleared.
			_lbTimer.text = string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.GetComponent<VFastBtn>().Data = null;
		}
	}

	/// <summary>
	/// Appends a button for each reinforceable item; nothing here removes buttons added earlier. A
	/// null or empty list returns before the grid is touched, leaving the selection as it was.
	/// </summary>
	private void SetTab1()
	{
		_itemsData = UserDataManager.GetInstance().Item.GetPartsItem(0);
		if (_itemsData == null)
		{
			return;
		}
		if (_itemsData.Count == 0)
		{
			return;
		}
		for (int i = 0; i < _itemsData.Count; i++)
		{
			// The index is the position in _itemsData, so names skip numbers for skipped items: if
			// only entries 0 and 2 are reinforceable the buttons are ItemBtn1 and ItemBtn3.
			AddItemComponent(_itemsData[i], i);
		}
		// Reposition runs once after all buttons are added so the grid lays them out together.
		_tab1Grid.Reposition();
	}

	/// <summary>
	/// Updates the data behind existing list buttons after an upgrade, downgrade or ability change
	/// without creating or removing buttons. Each button is matched to the new list by OwnerItemID;
	/// a button whose item is no longer listed keeps its old data.
	/// </summary>
	public void Tab1Reset()
	{
		_itemsData = UserDataManager.GetInstance().Item.GetPartsItem(0);
		for (int i = 0; i < _itemBtnList.Count; i++)
		{
			for (int j = 0; j < _itemsData.Count; j++)
			{
				if (_itemBtnList[i].UserItemData.OwnerItemID == _itemsData[j].OwnerItemID)
				{
					_itemBtnList[i].UserItemData = _itemsData[j];
					_itemBtnList[i].SetItemName();
				}
			}
		}
	}

	/// <summary>
	/// Creates one list button for an item and fills it with item, part and owner-hero data. Null
	/// items and items whose part data has IsReinforcement other than 1 are skipped.
	/// </summary>
	public void AddItemComponent(Model.UserData.vo.VoUdItem obj, int idx)
	{
		if (obj == null)
		{
			return;
		}
		Model.GameData.vo.VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(obj.GetEItemID());
		if (partItemData.IsReinforcement != 1)
		{
			return;
		}
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Popup/LargePopup/buttons/EquipmentItemBtn"));
		// Setting parent keeps the world transform, so scale and local position are reset
		// afterwards to place the button in grid space.
		gameObject.transform.parent = _tab1Grid.transform;
		gameObject.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -1f);
		// Giving every item checkbox the scroll panel as radio root groups them, so checking one
		// unchecks the others.
		gameObject.GetComponent<UICheckbox>().radioButtonRoot = _tab1ScrollPanel.transform;
		// The "ItemBtn" prefix is what OnClickEvent matches with Contains to treat this as an item
		// selection.
		gameObject.name = "ItemBtn" + (idx + 1).ToString();
		_itemBtnList.Add(gameObject.GetComponent<VBtnEquipItemList>());
		// Hero data is filled only when the item has an owning hero ID above zero.
		if (obj.GetOwnerHeroID() > 0.0)
		{
			Model.UserData.vo.VoUdHero hero = UserDataManager.GetInstance().Hero.GetHero(obj.GetOwnerHeroID());
			_itemBtnList[_itemBtnList.Count - 1].UserHeroData = hero;
			_itemBtnList[_itemBtnList.Count - 1].GameHeroData = GameDataManager.GetInstance().GetHeroData(hero.EHeroID);
			_itemBtnList[_itemBtnList.Count - 1].SetHeroName();
		}
		_itemBtnList[_itemBtnList.Count - 1].UserItemData = obj;
		_itemBtnList[_itemBtnList.Count - 1].GameItemData = partItemData;
		_itemBtnList[_itemBtnList.Count - 1].SetHeroName();
		_itemBtnList[_itemBtnList.Count - 1].SetItemName();
		_itemBtnList[_itemBtnList.Count - 1].SetEquipIcon();
		// The first item added while nothing is selected becomes the selection and is shown
		// checked.
		if (_selectItemData == null)
		{
			gameObject.GetComponent<UICheckbox>().isChecked = true;
			_selectItemData = obj;
		}
		UIEventListener.Get(gameObject.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickEvent);
	}

	/// <summary>
	/// Fills the ability view for the selected item; with no selection it hides the image and
	/// clears the three ability labels.
	/// </summary>
	private void ItemAbilityChange()
	{
		if (_selectItemData == null)
		{
			_itemimage2.gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_Itemaddability1").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_Itemaddability2").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_Itemaddability3").text = string.Empty;
		}
		else
		{
			Model.GameData.vo.VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(_selectItemData.EItemID);
			_itemimage2.gameObject.SetActive(true);
			_itemimage2.spriteName = partItemData.ImageName;
			Util.CommonUtil.GetInstance().GetLabel(_lbAblt, "ITEM_NAME").text = Util.CommonUtil.GetInstance().GetItemGradeColer(partItemData.EGradeID) + GameDataManager.GetInstance().GetLang(partItemData.Name);
			// Grades below 4 have no added abilities: the change button is hidden and every slot
			// shows the "none" text.
			if (partItemData.EGradeID < 4)
			{
				Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemAbilityChangeBtn").gameObject.SetActive(false);
			}
			else
			{
				Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemAbilityChangeBtn").gameObject.SetActive(true);
			}
			// Slots are numbered 1 to 3 for GetAddAbility and the label names, while i runs 0 to
			// 2.
			for (int i = 0; i < 3; i++)
			{
				string text = "lb_Itemaddability";
				string text2 = string.Empty;
				if (partItemData.EGradeID < 4)
				{
					Util.CommonUtil.GetInstance().GetLabel(_lbAblt, text + (i + 1).ToString()).text = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
					continue;
				}
				if (_selectItemData.GetAddAbility(i + 1) != null)
				{
					text2 = GameDataManager.GetInstance().GetLang(_selectItemData.GetAddAbility(i + 1).Name);
					double addAbilityValue = _selectItemData.GetAddAbilityValue(i + 1);
					// The threshold is float 0.1 widened to double. Values under it are shown as
					// percentages: 0.05 becomes 5, while 0.1 or 12 stay as they are.
					if (addAbilityValue < 0.10000000149011612)
					{
						addAbilityValue *= 100.0;
					}
					Util.CommonUtil.GetInstance().GetLabel(_lbAblt, text + (i + 1).ToString()).text = text2.Replace("{1}", addAbilityValue.ToString());
					continue;
				}
				// An empty slot within the grade's slot count shows "ItemAddAbility_None3", and
				// one beyond it shows "none". With a slot count of 2 and no abilities, slots 1 and
				// 2 show None3 and slot 3 shows none.
				if (GameDataManager.GetInstance().GetAddAbilitySlotCount(partItemData.EGradeID) >= i + 1)
				{
					Util.CommonUtil.GetInstance().GetLabel(_lbAblt, text + (i + 1).ToString()).text = GameDataManager.GetInstance().GetLang("ItemAddAbility_None3");
				}
				else
				{
					Util.CommonUtil.GetInstance().GetLabel(_lbAblt, text + (i + 1).ToString()).text = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
				}
			}
		}
	}

	/// <summary>
	/// Fills the info view: image, name, wear-level requirement, current-to-next level, main and
	/// sub stat, added-ability summary and description. With no selection it clears those fields
	/// and returns.
	/// </summary>
	private void SetTab2()
	{
		if (_selectItemData == null)
		{
			_itemimage.gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_NAME").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_TFREQUIRE").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_LABLE").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0001").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HOME_FORCES_NUM").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_DESP").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_lb_ItemAddAbility").text = string.Empty;
			return;
		}
		_itemimage.gameObject.SetActive(true);
		Model.GameData.vo.VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(_selectItemData.EItemID);
		_itemimage.spriteName = partItemData.ImageName;
		Util.CommonUtil.GetInstance().GetLabel(_lbInfo, "ITEM_NAME").text = Util.CommonUtil.GetInstance().GetItemGradeColer(partItemData.EGradeID) + GameDataManager.GetInstance().GetLang(partItemData.Name);
		string lang = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE_LEVEL");
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_TFREQUIRE").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE") + Util.CommonUtil.GetInstance().ConvTagMsg(lang, string.Empty + partItemData.WearLevel);
		string lang2 = GameDataManager.GetInstance().GetLang("ITEM_NEED_HERO_LEVEL");
		// Both the current level and the next are passed, so level 7 shows as 7 and 8.
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_LABLE").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_LABLE") + Util.CommonUtil.GetInstance().ConvTagMsg(lang2, _selectItemData.Level, _selectItemData.Level + 1);
		VoGdItemStatType eItemStatType = GameDataManager.GetInstance().GetEItemStatType(partItemData.MainEItemStatTypeID);
		string lang3 = GameDataManager.GetInstance().GetLang(eItemStatType.Name);
		// The main stat is shown at the current level next to its value at the next level.
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0001").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang3, _selectItemData.GetMainStat(), UserDataManager.GetInstance().Item.GetItemNextLevelMainStat(_selectItemData));
		VoGdItemStatType eItemStatType2 = GameDataManager.GetInstance().GetEItemStatType(partItemData.SubEItemStatTypeID);
		// Sub stat types are optional; with none the sub stat label is blanked.
		if (eItemStatType2 != null)
		{
			string lang4 = GameDataManager.GetInstance().GetLang(eItemStatType2.Name);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HOME_FORCES_NUM").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang4, _selectItemData.GetSubStat(), UserDataManager.GetInstance().Item.GetItemNextLevelSubStat(_selectItemData));
		}
		else
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_HOME_FORCES_NUM").text = string.Empty;
		}
		string text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_lb_ItemAddAbility").text = string.Empty;
		// Builds a one-line ability summary. Grade below 4 gives one "none" line, and an empty
		// slot 1 gives "ItemAddAbility_None2" and stops, so abilities in slots 2 and 3 are not
		// shown then.
		for (int i = 0; i < 3; i++)
		{
			string text2 = string.Empty;
			if (partItemData.EGradeID < 4)
			{
				text = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
				break;
			}
			if (_selectItemData.GetAddAbility(i + 1) == null && i == 0)
			{
				text = GameDataManager.GetInstance().GetLang("ItemAddAbility_None2");
				break;
			}
			if (_selectItemData.GetAddAbility(i + 1) != null)
			{
				// The separator is added before each present ability after slot 1, so abilities in
				// slots 1 and 3 give "A, C".
				if (i > 0)
				{
					text += ", ";
				}
				text2 = GameDataManager.GetInstance().GetLang(_selectItemData.GetAddAbility(i + 1).Name);
				double addAbilityValue = _selectItemData.GetAddAbilityValue(i + 1);
				if (addAbilityValue < 0.10000000149011612)
				{
					addAbilityValue *= 100.0;
				}
				text += text2.Replace("{1}", addAbilityValue.ToString());
			}
		}
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "Use_lb_ItemAddAbility").text = text;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_DESP").text = GameDataManager.GetInstance().GetLang(partItemData.Desc);
	}

	/// <summary>
	/// Fills the upgrade controls: coin total, point-upgrade option, success rate with trend arrow,
	/// upgrade cost or fast button, and downgrade refunds.
	/// </summary>
	private void SetTab3()
	{
		string lang = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_MONEY");
		_lb_UI_EQUIPSTRENGTH_MONEY.text = Util.CommonUtil.GetInstance().ConvTagMsg(lang, Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetCoin()));
		// The VIP level's IsReinforcement decides whether point upgrades are offered; when they
		// are not, the checkbox is also unchecked so a hidden check cannot turn on point mode.
		if (GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).IsReinforcement == 0)
		{
			_pointupgradecheckbox.isChecked = false;
			_pointupgradecheckbox.gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StrengthenChangeTIP").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_EQUIPSTRENGTH_SUCTIPS").gameObject.SetActive(false);
		}
		else
		{
			_pointupgradecheckbox.gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_StrengthenChangeTIP").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_EQUIPSTRENGTH_SUCTIPS").gameObject.SetActive(true);
			int upgradeNeedPoint = GetUpgradeNeedPoint();
			string lang2 = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_SUCTIPS");
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_EQUIPSTRENGTH_SUCTIPS").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang2, upgradeNeedPoint);
		}
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "SuccessRate").text = UserDataManager.GetInstance().Item.GetCurrentReinforcementRate() + "%";
		int beforeReinforcementRate = UserDataManager.GetInstance().Item.GetBeforeReinforcementRate();
		int currentReinforcementRate = UserDataManager.GetInstance().Item.GetCurrentReinforcementRate();
		// Only a drop in rate (current below before) shows arrow03; a rise and an unchanged rate
		// both show arrow04.
		if (beforeReinforcementRate < currentReinforcementRate)
		{
			Util.CommonUtil.GetInstance().GetSprite(_sps, "StrengthenChangeImage").spriteName = "arrow04";
		}
		else if (currentReinforcementRate < beforeReinforcementRate)
		{
			Util.CommonUtil.GetInstance().GetSprite(_sps, "StrengthenChangeImage").spriteName = "arrow03";
		}
		else
		{
			Util.CommonUtil.GetInstance().GetSprite(_sps, "StrengthenChangeImage").spriteName = "arrow04";
		}
		// The coin and rate labels above are filled even with no selection; only the item-specific
		// costs and buttons are cleared and hidden here.
		if (_selectItemData == null)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UpGradeCoin").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin2").text = string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.GetComponent<VFastBtn>().Data = null;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin").text = string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn2").gameObject.SetActive(false);
			return;
		}
		System.Collections.Generic.List<Model.UserData.vo.VoUdWaittingTime> waittingTimeList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(5);
		// With no waiting entry, or one that is not waiting, the cost and normal upgrade button
		// are shown; while waiting only the fast button is shown.
		if (waittingTimeList.Count == 0)
		{
			int upGradeNeedCoin = GetUpGradeNeedCoin(_selectItemData);
			string lang3 = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_COST");
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UpGradeCoin").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang3, Util.CommonUtil.GetInstance().ConvNumToStr(upGradeNeedCoin));
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(false);
		}
		else if (waittingTimeList[0].IsWait == 1)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UpGradeCoin").text = string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(true);
		}
		else
		{
			int upGradeNeedCoin2 = GetUpGradeNeedCoin(_selectItemData);
			string lang4 = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_COST");
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UpGradeCoin").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang4, Util.CommonUtil.GetInstance().ConvNumToStr(upGradeNeedCoin2));
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(false);
		}
		// Level 1 and below cannot be downgraded, so both downgrade buttons and refunds are
		// hidden.
		if (_selectItemData.GetLevel() <= 1)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin2").text = string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn2").gameObject.SetActive(false);
		}
		else
		{
			string lang5 = GameDataManager.GetInstance().GetLang("UI_TIPS_WEAPONUP_DOWN_LEVEL");
			// The false and true refunds feed the two downgrade buttons, matching the false and
			// true flags that OnClickEvent and StorageItemDownOk send.
			int downGradeRefundCoin = Check.GetInstance().GetDownGradeRefundCoin(_selectItemData, false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang5, Util.CommonUtil.GetInstance().ConvNumToStr(downGradeRefundCoin));
			downGradeRefundCoin = Check.GetInstance().GetDownGradeRefundCoin(_selectItemData, true);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DownGradeCoin2").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang5, Util.CommonUtil.GetInstance().ConvNumToStr(downGradeRefundCoin));
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemDowngradeBtn2").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Full refresh for the reinforcement-info reply, the only handler that builds list buttons.
	/// </summary>
	private void OnScItemListEvent()
	{
		SetTab1();
		SetTab2();
		SetTab3();
	}

	/// <summary>
	/// After an upgrade the existing buttons only need new data, so Tab1Reset is used instead of
	/// SetTab1.
	/// </summary>
	public void OnItemUpgradeEvent()
	{
		Tab1Reset();
		SetTab2();
		SetTab3();
	}

	public void OnItemDowngradeEvent()
	{
		Tab1Reset();
		SetTab2();
		SetTab3();
	}

	/// <summary>
	/// Runs when the waiting time is reset: the normal upgrade button and its cost return and the
	/// fast button is hidden. With no selection the cost passed on is -1.
	/// </summary>
	public void OnWaittingTimeInitEvent()
	{
		string lang = GameDataManager.GetInstance().GetLang("UI_EQUIPSTRENGTH_COST");
		int upGradeNeedCoin = GetUpGradeNeedCoin(_selectItemData);
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "UpGradeCoin").text = Util.CommonUtil.GetInstance().ConvTagMsg(lang, Util.CommonUtil.GetInstance().ConvNumToStr(upGradeNeedCoin));
		Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeBtn").gameObject.SetActive(true);
		Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.SetActive(false);
		Util.CommonUtil.GetInstance().GetImgButton(_imgbtns, "ItemUpgradeFastBtn").gameObject.GetComponent<VFastBtn>().Data = null;
	}

	/// <summary>
	/// Points needed to cover the gap to 100% success: a rate of 70 needs 30, and a rate of 100
	/// needs 0.
	/// </summary>
	public int GetUpgradeNeedPoint()
	{
		return 100 - UserDataManager.GetInstance().Item.GetCurrentReinforcementRate();
	}

	/// <summary>
	/// Returns the coins for the next level, or -1 for a null item. The cost is the per-level base
	/// times the factor for the item's part type and grade.
	/// </summary>
	public int GetUpGradeNeedCoin(Model.UserData.vo.VoUdItem obj)
	{
		if (obj == null)
		{
			return -1;
		}
		int num = obj.GetLevel() + 1;
		Model.GameData.vo.VoGdPartsItem partItemData = GameDataManager.GetInstance().GetPartItemData(obj.EItemID);
		int reinforcementPN = GameDataManager.GetInstance().GetReinforcementPN(num);
		int ePartsTypeReinforcemetPN = GameDataManager.GetInstance().GetEPartsTypeReinforcemetPN(partItemData.EPartsTypeID, partItemData.EGradeID);
		// The next level above 145 is scaled by ReinforcementAddRate145 and truncated by the cast.
		// With base 200, factor 3 and rate 1.5, level 144 to 145 costs 600 and level 145 to 146
		// costs 900.
		if (145 < num)
		{
			return (int)((double)(reinforcementPN * ePartsTypeReinforcemetPN) * GameDataManager.GetInstance().GetWorldConfig().ReinforcementAddRate145);
		}
		// The product is an unchecked int multiply, so it wraps if it passes int.MaxValue.
		return reinforcementPN * ePartsTypeReinforcemetPN;
	}

	/// <summary>
	/// OK callback of the not-enough-points message; opens large popup 36.
	/// </summary>
	private void buyGold()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}

	/// <summary>
	/// Plays the button sound for every click, then branches on the clicked object's name. The item
	/// check comes first and uses Contains, so any name holding "ItemBtn" counts as an item
	/// selection.
	/// </summary>
	private void OnClickEvent(UnityEngine.GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		if (go.name.Contains("ItemBtn"))
		{
			_selectItemData = go.GetComponent<VBtnEquipItemList>().UserItemData;
			// Only the visible view is refreshed, but the upgrade controls always are.
			if (itemInfoTab.activeInHierarchy)
			{
				SetTab2();
			}
			SetTab3();
			if (itemAbilityTab.activeInHierarchy)
			{
				ItemAbilityChange();
			}
		}
		else if (go.name.Contains("ItemUpgradeBtn"))
		{
			if (_selectItemData == null)
			{
				string lang = GameDataManager.GetInstance().GetLang("ERROR_210014");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang, string.Empty, null);
				return;
			}
			// The refinery building level must reach the target level: upgrading a level 9 item
			// needs building level 10.
			int num = _selectItemData.Level + 1;
			if (UserDataManager.GetInstance().Building.GetRefineryBuildingLevel() < num)
			{
				string lang2 = GameDataManager.GetInstance().GetLang("ERROR_90005");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang2, string.Empty, null);
				return;
			}
			int upGradeNeedCoin = GetUpGradeNeedCoin(_selectItemData);
			if (UserDataManager.GetInstance().Player.GetCoin() < upGradeNeedCoin)
			{
				string lang3 = GameDataManager.GetInstance().GetLang("ERROR_110001");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang3, string.Empty, null);
				return;
			}
			// Checks run in order: selection, building level, coins, then points, and the first
			// failure shows its message and stops.
			if (_pointupgradecheckbox.isChecked)
			{
				int upgradeNeedPoint = GetUpgradeNeedPoint();
				if (UserDataManager.GetInstance().Player.GetPoint() < upgradeNeedPoint)
				{
					string lang4 = GameDataManager.GetInstance().GetLang("ERROR_80001");
					// The not-enough-points message offers buyGold as its OK action.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, lang4, string.Empty, new PopupEventDispatcher.OnClickOK(buyGold));
				}
				else
				{
					global::SMSendManager.GetInstance().RequestItemUpgrade(_selectItemData.OwnerItemID, 1);
				}
			}
			else
			{
				global::SMSendManager.GetInstance().RequestItemUpgrade(_selectItemData.OwnerItemID, 0);
			}
		}
		else if (go.name.Equals("ItemDowngradeBtn"))
		{
			if (_selectItemData.GetLevel() <= 1)
			{
				string lang5 = GameDataManager.GetInstance().GetLang("ERROR_90303");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lang5, string.Empty, null);
			}
			else
			{
				global::SMSendManager.GetInstance().RequestItemDowngrade(_selectItemData.OwnerItemID, false);
			}
		}
		else if (go.name.Equals("ItemDowngradeBtn2"))
		{
			string text = string.Empty;
			if (_selectItemData.GetLevel() <= 1)
			{
				text = GameDataManager.GetInstance().GetLang("ERROR_90303");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, text, string.Empty, null);
			}
			else
			{
				text = GameDataManager.GetInstance().GetLang("ERROR_90307");
				// This downgrade is sent only after the player confirms, through
				// StorageItemDownOk.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, text, string.Empty, new PopupEventDispatcher.OnClickOK(StorageItemDownOk));
			}
		}
		else if (go.name.Contains("ItemUpgradeFastBtn"))
		{
			Check.GetInstance().CheckStrengthTimeAcc();
		}
		else if (go.name == "ItemAbilityBtn")
		{
			itemInfoTab.SetActive(false);
			itemAbilityTab.SetActive(true);
			ItemAbilityChange();
		}
		else if (go.name == "ItemInforBtn")
		{
			itemInfoTab.SetActive(true);
			itemAbilityTab.SetActive(false);
			SetTab2();
			SetTab3();
		}
		else if (go.name == "ItemAbilityChangeBtn")
		{
			// Ability changes apply only to grade 4 and above, matching the visibility of the
			// change button.
			if (GameDataManager.GetInstance().GetPartItemData(_selectItemData.EItemID).EGradeID >= 4)
			{
				if (_selectItemData.GetAddAbility(1) == null && _selectItemData.GetAddAbility(2) == null && _selectItemData.GetAddAbility(3) == null)
				{
					// With no ability in any slot the confirmation is a plain one that calls
					// ChangeItemAbility directly, with no coin check.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("change_ItemAbilityMSG2"), string.Empty, new PopupEventDispatcher.OnClickOK(ChangeItemAbility));
				}
				else
				{
					// The price comes from spend data for the next reset (reset count plus one),
					// shown in the message and checked again in OnItemAbilityChange.
					int num2 = UserDataManager.GetInstance().Player.GetItemResetCount() + 1;
					string text2 = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("change_ItemAbilityMSG1"), GameDataManager.GetInstance().GetSpendData(num2).ResetAddAbilityPrice);
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, text2, string.Empty, new PopupEventDispatcher.OnClickOK(OnItemAbilityChange));
				}
			}
		}
		else if (go.name == "BoastItem")
		{
			if (_selectItemData == null)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("BoastItemMsg1"), string.Empty, null);
			}
			else
			{
				// Toggles the panel holding the chat-type buttons below.
				Util.CommonUtil.GetInstance().GetPanel(_panels, "JumpBtn").gameObject.SetActive(!Util.CommonUtil.GetInstance().GetPanel(_panels, "JumpBtn").gameObject.activeInHierarchy);
			}
		}
		else if (go.name.Contains("ChatTypeBtn"))
		{
			Util.CommonUtil.GetInstance().GetPanel(_panels, "JumpBtn").gameObject.SetActive(false);
			// Hero lookup may give null for an unequipped item, in which case the set-wear number
			// sent stays 0.
			Model.UserData.vo.VoUdHero hero = UserDataManager.GetInstance().Hero.GetHero(_selectItemData.GetOwnerHeroID());
			int setItemWearNumber = 0;
			if (hero != null)
			{
				setItemWearNumber = UserDataManager.GetInstance().GetCheckSetItemWearNumber(hero.OwnerHeroID, GameDataManager.GetInstance().GetPartItemData(_selectItemData.EItemID).ESetItemID);
			}
			if (go.name == "ChatTypeBtn1")
			{
				UserDataManager.GetInstance().SendBoastMyItem(_selectItemData, 1, setItemWearNumber);
			}
			else if (go.name == "ChatTypeBtn2")
			{
				UserDataManager.GetInstance().SendBoastMyItem(_selectItemData, 2, setItemWearNumber);
			}
			else if (go.name == "ChatTypeBtn3")
			{
				// An owner guild ID of -1 means no guild, so sending on channel 3 is refused with
				// a message.
				if (UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1.0)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_20013"), string.Empty, null);
				}
				else
				{
					UserDataManager.GetInstance().SendBoastMyItem(_selectItemData, 3, setItemWearNumber);
				}
			}
		}
	}

	private void ChangeItemAbility()
	{
		global::SMSendManager.GetInstance().SendItem.CsItemResetAddAbility(_selectItemData.GetOwnerItemID());
	}

	/// <summary>
	/// Sends the reset only when coins are strictly greater than the price; otherwise nothing
	/// happens and no message is shown.
	/// </summary>
	private void OnItemAbilityChange()
	{
		int num = UserDataManager.GetInstance().Player.GetItemResetCount() + 1;
		if (UserDataManager.GetInstance().Player.GetCoin() > GameDataManager.GetInstance().GetSpendData(num).ResetAddAbilityPrice)
		{
			ChangeItemAbility();
		}
	}

	/// <summary>
	/// Refreshes after an item change. The info view is not refreshed here, only the list labels,
	/// the ability view and the controls.
	/// </summary>
	private void OnScItemChange()
	{
		Tab1Reset();
		ItemAbilityChange();
		SetTab3();
	}

	/// <summary>
	/// The level is checked again when OK is pressed before the downgrade with flag true is sent.
	/// </summary>
	private void StorageItemDownOk()
	{
		if (_selectItemData.GetLevel() > 1)
		{
			global::SMSendManager.GetInstance().RequestItemDowngrade(_selectItemData.OwnerItemID, true);
		}
	}

	/// <summary>
	/// Disabling the panel destroys it, so it is rebuilt rather than reused when shown again;
	/// OnDestroy then runs the cleanup.
	/// </summary>
	private void OnDisable()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDestroy()
	{
		// Removal with a new delegate works because C# delegates compare equal when they have the
		// same target and method.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReinforcementInfoEvent -= new EventDispatcher.NetworkEventDispatcher.ScReinforcementInfoDelegate(OnScItemListEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemUpgradeEvent -= new EventDispatcher.NetworkEventDispatcher.ScItemUpgradeDelegate(OnItemUpgradeEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemDowngradeEvent -= new EventDispatcher.NetworkEventDispatcher.ScItemDowngradeDelegate(OnItemDowngradeEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWaittingTimeInitEvent -= new EventDispatcher.NetworkEventDispatcher.ScWaittingTimeInitDelegate(OnWaittingTimeInitEvent);
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScItemChangeEvent -= new EventDispatcher.NetworkEventDispatcher.ScItemChangeDelegate(OnScItemChange);
		if (_sps != null)
		{
			for (int i = 0; i < _sps.Length; i++)
			{
				_sps[i] = null;
			}
			_sps = null;
		}
		if (_panels != null)
		{
			for (int j = 0; j < _panels.Length; j++)
			{
				_panels[j] = null;
			}
			_panels = null;
		}
		if (_lbs != null)
		{
			for (int k = 0; k < _lbs.Length; k++)
			{
				_lbs[k] = null;
			}
			_lbs = null;
		}
		if (_imgbtns != null)
		{
			for (int l = 0; l < _imgbtns.Length; l++)
			{
				_imgbtns[l] = null;
			}
			_imgbtns = null;
		}
		if (_checkboxs != null)
		{
			for (int m = 0; m < _checkboxs.Length; m++)
			{
				_checkboxs[m] = null;
			}
			_checkboxs = null;
		}
		if (_itemBtnList != null)
		{
			for (int n = 0; n < _itemBtnList.Count; n++)
			{
				_itemBtnList[n] = null;
			}
			_itemBtnList = null;
		}
		if (_itemsData != null)
		{
			for (int num = 0; num < _itemsData.Count; num++)
			{
				_itemsData[num] = null;
			}
			_itemsData = null;
		}
		// This lookup uses _btns, which is not cleared above, so it still finds the button after
		// the other arrays are nulled.
		UIEventListener.Get(Util.CommonUtil.GetInstance().GetButton(_btns, "BoastItem").gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickEvent);
		_selectItemData = null;
		_tab1Grid = null;
		_tab1ScrollPanel = null;
		_itemimage = null;
		_pointupgradecheckbox = null;
	}
}
