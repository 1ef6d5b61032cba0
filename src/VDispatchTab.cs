/*
 * Drives a dispatch screen where the player picks one of eight dealer checkboxes (four horse, four
 * cloak), pays coin to start a dispatch and then keeps or sells the item it returns. Awake caches
 * the child widgets and localized strings, subscribes to four network events and asks the server
 * for dispatch info. Each server reply refreshes two areas: SetTab1 redraws the dealer buttons and
 * their unlock state, and SetTab2 redraws the start button, the cost line and the reward panel.
 * The selected dealer (_selectDealer) and the returned item (_UdItem) are the shared state that
 * clicks, server replies and redraws all read and overwrite.
 */
using System;
using UnityEngine;
using Model.UserData.vo;
using Model.GameData.vo;
using EventDispatcher;

public class VDispatchTab : MonoBehaviour
{
		/// <summary>
		/// Widget arrays gathered once in Awake from every child; all later lookups search them by
		/// GameObject name, so renaming a child in the scene breaks the matching lookup.
		/// </summary>
		private UIImageButton[] 		_imgBtns;
		private UILabel[] 				_lbs;
		private UISprite[] 				_sps;
		private UICheckbox[] 			_cbs;
		/// <summary>
		/// Dispatch record cached in Awake and read by InitCheckBox and SetTab2; SetTab1 fetches
		/// its own copy from the player on each call instead.
		/// </summary>
		private VoUdDispatch 			_UdDispatch 	= null;
		/// <summary>
		/// Dealer button currently chosen; it stays null until the first info reply, a start reply
		/// or a click sets it, and SetTab2 leaves the cost line blank while it is null.
		/// </summary>
		private VBtnDispatchDealer		_selectDealer	= null;
		/// <summary>
		/// Item handed back by the last successful start reply; it stays set until the player
		/// confirms or a sell reply arrives, and while it is set the reward panel and its two
		/// buttons are shown.
		/// </summary>
		private VoUdItem				_UdItem			= null;
		private UILabel					_lbTime;
		private string					_strTimeMsg;
		/// <summary>
		/// One title label shared by both dealer kinds, so cloak selections also write their titles
		/// into it.
		/// </summary>
		private UILabel					_lb_UI_APPOINT_TITLE_HORSE_0001;
		/// <summary>
		/// Localized titles for levels 1 to 4 of each dealer kind, looked up once so that selection
		/// changes only assign text.
		/// </summary>
		private string					_strUI_APPOINT_TITLE_HORSE_0001;
		private string					_strUI_APPOINT_TITLE_HORSE_0002;
		private string					_strUI_APPOINT_TITLE_HORSE_0003;
		private string					_strUI_APPOINT_TITLE_HORSE_0004;
		private string					_strUI_APPOINT_TITLE_CLOAK_0001;
		private string					_strUI_APPOINT_TITLE_CLOAK_0002;
		private string					_strUI_APPOINT_TITLE_CLOAK_0003;
		private string					_strUI_APPOINT_TITLE_CLOAK_0004;
		private GameObject					_goldBtn1;
		private GameObject					_goldBtn2;
	
	/// <summary>
	/// The widget arrays must be filled before any GetLabel or GetCheckbox lookup below, because
	/// those lookups search the arrays.
	/// </summary>
	void Awake()
	{
		_imgBtns 	= gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs 		= gameObject.GetComponentsInChildren<UILabel>();
		_sps 		= gameObject.GetComponentsInChildren<UISprite>();
		_cbs 		= gameObject.GetComponentsInChildren<UICheckbox>();
		_lb_UI_APPOINT_TITLE_HORSE_0001 	= Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_APPOINT_TITLE_HORSE_0001");
		_selectDealer = null;
		_UdItem		  = null;
		_UdDispatch = UserDataManager.GetInstance().Player.GetDispatch();
		_lbTime				= Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_RemainTime");
		_strTimeMsg			= GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_CD_TIPS");
		_strUI_APPOINT_TITLE_HORSE_0001		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_HORSE_0001");
		_strUI_APPOINT_TITLE_HORSE_0002		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_HORSE_0002");
		_strUI_APPOINT_TITLE_HORSE_0003		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_HORSE_0003");
		_strUI_APPOINT_TITLE_HORSE_0004		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_HORSE_0004");
		_strUI_APPOINT_TITLE_CLOAK_0001		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_CLOAK_0001");
		_strUI_APPOINT_TITLE_CLOAK_0002		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_CLOAK_0002");
		_strUI_APPOINT_TITLE_CLOAK_0003		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_CLOAK_0003");
		_strUI_APPOINT_TITLE_CLOAK_0004		= GameDataManager.GetInstance().GetLang("UI_APPOINT_TITLE_CLOAK_0004");
		Util.CommonUtil.GetInstance().GetLabel(_lbs,"UI_APPOINT_BTN_ACTION").text 		= GameDataManager.GetInstance().GetLang("UI_APPOINT_BTN_ACTION");
		Util.CommonUtil.GetInstance().GetLabel(_lbs,"BTN_APPOINT_CONFIRM").text 		= GameDataManager.GetInstance().GetLang("BTN_APPOINT_CONFIRM");
		Util.CommonUtil.GetInstance().GetLabel(_lbs,"BTN_APPOINT_SEIL").text 			= GameDataManager.GetInstance().GetLang("BTN_APPOINT_SEIL");
		Util.CommonUtil.GetInstance().GetLabel(_lbs,"UI_APPOINT_BTN_ACTION").text 		= GameDataManager.GetInstance().GetLang("UI_APPOINT_BTN_ACTION");
		Util.CommonUtil.GetInstance().GetLabel(_lbs,"BTN_APPOINT_APPOINT").text 		= GameDataManager.GetInstance().GetLang("BTN_APPOINT_APPOINT");
		// The two gold buttons are found by fixed paths rather than through the arrays, so they
		// depend on the exact scene hierarchy.
		_goldBtn1 = this.transform.Find("Tap1/GoldDispatch/GoldDispatchBtn1").gameObject;
		_goldBtn2 = this.transform.Find("Tap1/GoldDispatch/GoldDispatchBtn2").gameObject;
		this.transform.Find("Tap1/GoldDispatch/GoldDispatchBtn1/GoldDispatch").GetComponent<UILabel>().text 		= GameDataManager.GetInstance().GetLang("GoldDispatch");
		this.transform.Find("Tap1/GoldDispatch/GoldDispatchBtn2/GoldDispatch").GetComponent<UILabel>().text 		= GameDataManager.GetInstance().GetLang("GoldDispatch");
		// Handlers are attached before the info request is sent, so the reply cannot arrive with
		// no listener in place.
		AddEvent();
		SMSendManager.GetInstance().RequestDispatchInfo();
	}

	/// <summary>
	/// Subscribes to the four dispatch replies and sends every image button and checkbox click to
	/// one handler, which tells them apart by GameObject name.
	/// </summary>
	private void AddEvent()
	{
		NetworkEventDispatcher.GetInstance().ScDispatchInfoEvent+= OnScDispatchInfoEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchStartEvent+= OnScDispatchStartEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchInitEvent+= OnScDispatchInitEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchSellEvent+= OnScDispatchSellEvent;

		foreach (UIImageButton btn in _imgBtns)
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;

		foreach (UICheckbox c in _cbs)
			UIEventListener.Get(c.gameObject).onClick += OnClickEvent;
	}

	/// <summary>
	/// After a sell reply the returned item is dropped, so SetTab2 hides the reward panel.
	/// </summary>
	private void OnScDispatchSellEvent()
	{
		_UdItem = null;
		SetTab2();
	}

	/// <summary>
	/// On the first info reply with nothing selected, horse dealer 1 becomes the default choice; a
	/// selection made earlier is kept.
	/// </summary>
	private void OnScDispatchInfoEvent()
	{
		if(_selectDealer == null)
		{
			Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
			_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
			_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
		}
		SetTab1();
		SetTab2();
	}

	/// <summary>
	/// Moves the selection after a start reply: with nothing selected it defaults to horse 1, and
	/// at level 4 it resets to horse button 1. Otherwise it moves to the next level of the same
	/// dealer kind if that level is unlocked, or falls back to level 1 of that kind. When f_flag is
	/// true and level 3 of the current kind is unlocked, it jumps straight to level 3.
	/// </summary>
	private void InitCheckBox(bool f_flag = false)
	{
		if(_selectDealer == null)
		{
			Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
			_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
			_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
			return;
		}
		if(_selectDealer.GetDispatchDealer().DealerLevel == 4)
		{
			Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
			_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
			// This branch selects horse button 1 and sets the matching level 1 horse title.
			_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
			return;
		}
		// Any type other than the horse dealer takes the cloak branch below.
		if(_selectDealer.GetDispatchDealer().EDealerTypeID == (int)Enums.DealerType.HorseDealer)
		{
			if(_UdDispatch.HorseDealer3 && f_flag)
			{
				Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").isChecked = true;
				_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").GetComponent<VBtnDispatchDealer>();
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0003;
				return;
			}
			// Example: a horse dealer at level 2 gives case 3, which selects horse button 3 when
			// HorseDealer3 is true and otherwise horse button 1. A level outside 1 to 3 matches no
			// case and the selection stays as it is.
			switch(_selectDealer.GetDispatchDealer().DealerLevel + 1)
			{
				case 2:
					if(_UdDispatch.HorseDealer2)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn2").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn2").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0002;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
					}
					break;
				case 3:
					if(_UdDispatch.HorseDealer3)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0003;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
					}
					break;
				case 4:
					if(_UdDispatch.HorseDealer4)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn4").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn4").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0004;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
					}
					break;
			}
		}
		else
		{
			// Mirrors the horse branch, using the MentleDealer unlock flags together with the
			// cloak buttons and titles.
			if(_UdDispatch.MentleDealer3 && f_flag)
			{
				Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").isChecked = true;
				_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").GetComponent<VBtnDispatchDealer>();
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0003;
				return;
			}
			switch(_selectDealer.GetDispatchDealer().DealerLevel + 1)
			{
				case 2:
					if(_UdDispatch.MentleDealer2)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn2").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn2").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0002;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0001;
					}
					break;
				case 3:
					if(_UdDispatch.MentleDealer3)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0003;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0001;
					}
					break;
				case 4:
					if(_UdDispatch.MentleDealer4)
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn4").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn4").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0004;
					}
					else
					{
						Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").isChecked = true;
						_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").GetComponent<VBtnDispatchDealer>();
						_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0001;
					}
					break;
			}
		}
	}

	/// <summary>
	/// A non-null item means the dispatch produced a reward, so it is stored for the reward panel
	/// and the selection advances without the level-3 jump. A null item passes true to InitCheckBox
	/// instead. Both paths redraw both areas afterwards.
	/// </summary>
	private void OnScDispatchStartEvent(VoUdItem obj)
	{
		if(obj != null)
		{
			// InitCheckBox runs before _UdItem is assigned, and it does not read _UdItem.
			InitCheckBox(false);
			_UdItem = obj;
		}
		else
		{
			InitCheckBox(true);
		}
		SetTab1();
		SetTab2();
	}

	private void OnScDispatchInitEvent()
	{
		SetTab2();
	}

	/// <summary>
	/// Draws both areas once at startup, before any server reply has arrived, using whatever
	/// dispatch data the player already holds.
	/// </summary>
	void Start()
	{
		SetTab1();
		SetTab2();
	}

	/// <summary>
	/// Pushes each button's fixed slot number and unlock flag: slots 1–4 are the horse levels and
	/// 5–8 the cloak levels, and level 1 of each kind is always passed true.
	/// </summary>
	private void SetTab1()
	{
		VoUdDispatch tmpUd 	= UserDataManager.GetInstance().Player.GetDispatch();
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn1").GetComponent<VBtnDispatchDealer>().SetData(1, true);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn2").GetComponent<VBtnDispatchDealer>().SetData(2, tmpUd.HorseDealer2);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").GetComponent<VBtnDispatchDealer>().SetData(3, tmpUd.HorseDealer3);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn4").GetComponent<VBtnDispatchDealer>().SetData(4, tmpUd.HorseDealer4);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn1").GetComponent<VBtnDispatchDealer>().SetData(5, true);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn2").GetComponent<VBtnDispatchDealer>().SetData(6, tmpUd.MentleDealer2);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").GetComponent<VBtnDispatchDealer>().SetData(7, tmpUd.MentleDealer3);
		Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn4").GetComponent<VBtnDispatchDealer>().SetData(8, tmpUd.MentleDealer4);
		// A gold button is shown only while level 3 of its dealer kind is still locked, so
		// unlocking it hides the button on the next call.
		_goldBtn1.SetActive(!tmpUd.HorseDealer3);
		_goldBtn2.SetActive(!tmpUd.MentleDealer3);
	}

	/// <summary>
	/// Returns without drawing if no dispatch record was cached.
	/// </summary>
	private void SetTab2()
	{
		if(_UdDispatch == null)
			return;
		// While a dispatch is waiting, the start button's collider and component are disabled and
		// all three states use the same sprite, so it cannot be pressed. The else branch restores
		// its collider, component and separate normal and hover/pressed sprites.
		if(_UdDispatch.IsWait)
		{
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").GetComponent<BoxCollider>().enabled = false;
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").normalSprite		= "img_UI_botten_03";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").hoverSprite		= "img_UI_botten_03";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").pressedSprite	= "img_UI_botten_03";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_03";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").enabled = false;
		}
		else
		{
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").GetComponent<BoxCollider>().enabled = true;
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").normalSprite		= "img_UI_botten_01";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").hoverSprite		= "img_UI_botten_02";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").pressedSprite		= "img_UI_botten_02";
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").enabled = true;
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointBtn").gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_01";
		}

		// The fast-finish button is visible only while remaining time is above zero.
		if(_UdDispatch.RemainTime > 0f)
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointFastBtn").gameObject.SetActive(true);
		else
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointFastBtn").gameObject.SetActive(false);

		if(_selectDealer == null)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_APPOINT_HORSE_COST").text 	= string.Empty;
			SetRequitalItemUI();
		}
		else
		{
			// Builds text such as "<cost label> : <formatted NeedCoin><currency suffix>" from the
			// selected dealer's coin cost.
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_APPOINT_HORSE_COST").text 	= 
				GameDataManager.GetInstance().GetLang("UI_APPOINT_HORSE_COST") +
				" : " + Util.CommonUtil.GetInstance().ConvNumToStr(_selectDealer.GetDispatchDealer().NeedCoin) +
				GameDataManager.GetInstance().GetLang("UI_LEVY_MONEYCHANGE");
			SetRequitalItemUI();
		}
	}

	/// <summary>
	/// Fills or clears the reward panel from _UdItem. The confirm and sell buttons are visible only
	/// while an item is held, which keeps OnClickEvent's sell path from being reached without one
	/// in normal use.
	/// </summary>
	public void SetRequitalItemUI()
	{
		if(_UdItem == null)
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "Appoint_ITEMNAME").text 		= string.Empty;
			Util.CommonUtil.GetInstance().GetSprite(_sps, "AppointItemImage").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0001").text 		= string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0007").text 		= string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_0001").text 		= string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_APPOINT_ITEM_GETVALUE").text 	= string.Empty;
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointConfirmBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointSeilBtn").gameObject.SetActive(false);
		}
		else
		{
			// Item stats come from static part data looked up by the item's type id, not from the
			// item instance.
			VoGdPartsItem tmpPart	= GameDataManager.GetInstance().GetPartItemData(_UdItem.GetEItemID());
			string tmpName 			= GameDataManager.GetInstance().GetLang(tmpPart.Name);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "Appoint_ITEMNAME").text 		= Util.CommonUtil.GetInstance().GetItemGradeColer(tmpPart.EGradeID) + tmpName;
			Util.CommonUtil.GetInstance().GetSprite(_sps, "AppointItemImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sps, "AppointItemImage").spriteName= tmpPart.ImageName;

			// The effect text key is built by appending the stat type number, e.g. stat type 3
			// gives "ITEM_EFFECT2_0003". The localized text is then filled with the default stat
			// value.
			string tmpMainEffect	= GameDataManager.GetInstance().GetLang("ITEM_EFFECT2_000" +((int)(tmpPart.MainEItemStatTypeID)));
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0001").text 		= 
				Util.CommonUtil.GetInstance().ConvTagMsg(tmpMainEffect, tmpPart.MainDefaultStat);
			// A sub stat type of 0 means the item has no second effect, so that label is cleared.
			if(tmpPart.SubEItemStatTypeID == 0)
			{
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0007").text 		= string.Empty;
			}
			else
			{
				string tmpSubEffect	= GameDataManager.GetInstance().GetLang("ITEM_EFFECT2_000" +((int)(tmpPart.SubEItemStatTypeID)));
				Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_EFFECT_0007").text 		= 
					Util.CommonUtil.GetInstance().ConvTagMsg(tmpSubEffect, tmpPart.SubDefaultStat);
			}
			
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_0001").text 		= "[603913]Lv:" + tmpPart.WearLevel;
			string tmpCost			= GameDataManager.GetInstance().GetLang("UI_APPOINT_ITEM_GETVALUE");
			// The sale value is the part's static Price, formatted into the localized template.
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_APPOINT_ITEM_GETVALUE").text 	= Util.CommonUtil.GetInstance().ConvTagMsg(tmpCost, Util.CommonUtil.GetInstance().ConvNumToStr(tmpPart.Price));
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointConfirmBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "AppointSeilBtn").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Polls the remaining time every frame; the float is truncated to whole seconds, and negative
	/// values leave the label untouched.
	/// </summary>
	void Update()
	{
		int tmpTime		= (int)UserDataManager.GetInstance().Player.GetDispatchRemainTime();
		if(0 <= tmpTime)
		{
			_lbTime.text	= Util.CommonUtil.GetInstance().ConvTagMsg(_strTimeMsg, GameTime.GetInstance().ConvertSecToMin(tmpTime));
			// While the time reads exactly 0, SetTab2 runs on every frame in which it stays 0.
			// This lets the start button and fast button update as soon as the countdown ends.
			if(tmpTime == 0)
				SetTab2();
		}
	}

	/// <summary>
	/// Routes every subscribed click by GameObject name. Exact names come first, then substring
	/// matches for the dealer and gold buttons, so a new button whose name contains one of those
	/// substrings would fall into that branch.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		// The fast button plays its own sound and returns before the shared click sound below.
		if(go.name == "AppointFastBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
			Check.GetInstance().CheckDispatch();
			return;
		}
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		if(go.name == "AppointBtn")
		{
			if(_selectDealer == null)
				return;
			// The coin check runs on the client before the start request is sent. Example: with
			// 500 coin and NeedCoin 800, an error popup opens and no request is sent.
			if(UserDataManager.GetInstance().Player.GetCoin() < _selectDealer.GetDispatchDealer().NeedCoin)
			{
				string tmpMsg = GameDataManager.GetInstance().GetLang("ERROR_50703");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, tmpMsg, string.Empty);
				return;
			}
			SMSendManager.GetInstance().RequestDispatchStart(_selectDealer.GetDispatchDealer().idx);
			Debug.Log("dispatch id :" + _selectDealer.GetDispatchDealer().idx);
		}
		else if(go.name == "AppointConfirmBtn")
		{
			_UdItem = null;
			SetTab2();
		}
		else if(go.name == "AppointSeilBtn")
		{
			// Selling sends the held item's owner id; the panel is cleared only when the sell
			// reply arrives.
			if(_UdItem == null)
				return;
			SMSendManager.GetInstance().RequestDispatchSell(_UdItem.GetOwnerItemID());
		}
		else if(go.name.Contains("AppointHORSEBtn"))
		{
			// A horse click selects that button's dealer and shows the horse title for its level;
			// levels outside 1 to 4 leave the title as it was.
			_selectDealer = go.GetComponent<VBtnDispatchDealer>();
			if(_selectDealer.GetDispatchDealer().DealerLevel == 1)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0001;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 2)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0002;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 3)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0003;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 4)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_HORSE_0004;
			}
			SetTab1();
			SetTab2();
		}
		else if(go.name.Contains("AppointCLOAKBtn"))
		{
			// The cloak branch works the same way but writes the cloak titles into the shared
			// title label.
			_selectDealer = go.GetComponent<VBtnDispatchDealer>();
			if(_selectDealer.GetDispatchDealer().DealerLevel == 1)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0001;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 2)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0002;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 3)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0003;
			}
			if(_selectDealer.GetDispatchDealer().DealerLevel == 4)
			{
				_lb_UI_APPOINT_TITLE_HORSE_0001.text		= _strUI_APPOINT_TITLE_CLOAK_0004;
			}
			SetTab1();
			SetTab2();
		}
		else if(go.name.Contains("GoldDispatchBtn"))
		{
			VoUdDispatch tmpUd 	= UserDataManager.GetInstance().Player.GetDispatch();
			string tmpMessage = GameDataManager.GetInstance().GetLang("GoldDispatchMsg");
			// The confirmation text is filled with the point price from world config. The popup
			// runs the purchase callback only for a button whose level-3 dealer is still locked.
			tmpMessage = Util.CommonUtil.GetInstance().ConvTagMsg(tmpMessage, GameDataManager.GetInstance().GetWorldConfig().DispatchMoveDealerPoint);
			if(go.name == "GoldDispatchBtn1" && !tmpUd.HorseDealer3)
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, tmpMessage, string.Empty, BuyGoldDispatchHorse);
			if(go.name == "GoldDispatchBtn2" && !tmpUd.MentleDealer3)
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, tmpMessage, string.Empty, BuyGoldDispatchMentle);
		}
	}

	/// <summary>
	/// Checks the player's points against the same world-config price shown in the popup. When they
	/// are enough, it requests the horse dealer move with argument 1 and preselects horse button 3
	/// right away, without waiting for a reply. Because OnScDispatchInfoEvent keeps any existing
	/// selection, that preselection stays in place.
	/// </summary>
	private void BuyGoldDispatchHorse()
	{
		if(UserDataManager.GetInstance().Player.GetPoint() < GameDataManager.GetInstance().GetWorldConfig().DispatchMoveDealerPoint)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_110401"), string.Empty);
			return;
		}
		SMSendManager.GetInstance().RequestDispatchMoveDealer(1);
		_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointHORSEBtn3").GetComponent<VBtnDispatchDealer>();
	}

	/// <summary>
	/// Same as the horse purchase, but sends argument 2 and preselects cloak button 3.
	/// </summary>
	private void BuyGoldDispatchMentle()
	{
		if(UserDataManager.GetInstance().Player.GetPoint() < GameDataManager.GetInstance().GetWorldConfig().DispatchMoveDealerPoint)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_110401"), string.Empty);
			return;
		}
		SMSendManager.GetInstance().RequestDispatchMoveDealer(2);
		_selectDealer = Util.CommonUtil.GetInstance().GetCheckbox(_cbs, "AppointCLOAKBtn3").GetComponent<VBtnDispatchDealer>();
	}

	/// <summary>
	/// Disabling the screen destroys it, so it is rebuilt from Awake each time it is opened again.
	/// </summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Unsubscribes the same four handlers that AddEvent attached, so the dispatcher singleton
	/// stops calling into this destroyed component. The references are then cleared.
	/// </summary>
	void OnDestroy()
	{
		NetworkEventDispatcher.GetInstance().ScDispatchInfoEvent-= OnScDispatchInfoEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchStartEvent-= OnScDispatchStartEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchInitEvent-= OnScDispatchInitEvent;
		NetworkEventDispatcher.GetInstance().ScDispatchSellEvent-= OnScDispatchSellEvent;
		_imgBtns 		= null;
		_lbs 			= null;
		_sps 			= null;
		_cbs 			= null;
		_UdDispatch		= null;
		_selectDealer	= null;
		_UdItem			= null;
		_lbTime			= null;
	}
}
