/*
 * Drives a tax collection panel: it shows city figures, the collection counts, the active tax
 * event and the normal or paid "fast" collect buttons, and turns clicks into tax or waiting-time
 * requests through SMSendManager. Start caches the child widgets, sets up the default layout and
 * the cached VIP row, places the collect buttons, subscribes to network events and then asks for
 * tax info. Incoming events only redraw from UserDataManager state through SetSystemLabels,
 * SetTexEvent and SetTaxReceiveBtn. Update counts down the fast button while _isFast is set.
 * Disabling the panel destroys it, and OnDestroy unsubscribes and drops the cached arrays.
 */
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.vo;

public class VTexTab : MonoBehaviour
{
	/// <summary>
	/// Widget arrays are collected once in Start from all children; every later lookup searches
	/// these arrays by object name through CommonUtil.
	/// </summary>
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	private UIButton[] _btns;
	private UISprite[] _sprites;
	/// <summary>
	/// True while the fast-collect button is shown and holds waiting-time data; Update only reads
	/// that data when this is set.
	/// </summary>
	private bool _isFast;
	/// <summary>
	/// Point cost last computed for a fast collect, shown in the confirm popup.
	/// </summary>
	private int _fastSpendPoint;
	/// <summary>
	/// Waiting-time ID taken from the fast button on click and sent later by the confirm callback.
	/// </summary>
	private double _owtimeId;
	/// <summary>
	/// Remaining waiting time, refreshed every frame by Update and used for the fast-collect price.
	/// </summary>
	private int _taxWTime;
	/// <summary>
	/// Tax event choice: 0 for radio button 1 and 1 for radio button 2; it defaults to 0 if no
	/// radio button is clicked.
	/// </summary>
	private int _eTaxSelIdx;
	
	private int _curVip;
	/// <summary>
	/// VIP row read once here; the forced-collection limit checked on click comes from this cached
	/// row.
	/// </summary>
	private VoGdVIP _gdVip;
	
	void Start()
	{
		_fastSpendPoint = 0;
		_owtimeId = 0;
		_taxWTime = 0;
		_eTaxSelIdx = 0;
		_isFast = false;
		
		_lbs 	= gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns= gameObject.GetComponentsInChildren<UIImageButton>();
		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_sprites = gameObject.GetComponentsInChildren<UISprite>();
		
		// This initial layout is the same as the no-event branch of SetTexEvent, so the event area
		// starts hidden until tax data arrives.
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSecEventTitleText").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaEventTitleText").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaNotEventText").text = GameDataManager.GetInstance().GetLang("UI_LARGEPOP_TAX_EVENT_NOTHING");
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect2Text").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect1Text").text = string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tax_label1").text = GameDataManager.GetInstance().GetLang("Tax_label1");

		Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn1").gameObject.SetActive(false);
		Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn2").gameObject.SetActive(false);
		Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventSelectBtn").gameObject.SetActive(false);
		
		Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox1").gameObject.SetActive(false);
		Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox2").gameObject.SetActive(false);
		
		GameDataManager.GetInstance().SetLang(_lbs);

        // These two detail labels are set after SetLang, so these are the last texts Start writes
        // to them.
        if (!Config.Update_Jewelry)
        {
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_LEVY_l_LevyDetail1").text = GameDataManager.GetInstance().GetLang("UI_LEVY_l_LevyDetail1_F");
            Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_LEVY_l_LevyDetail2").text = string.Empty;
        }

        _curVip = UserDataManager.GetInstance().Player.GetEVIPID();
		_gdVip = GameDataManager.GetInstance().GetVIPByLevel(_curVip);
        
		// The buttons are placed and the handlers attached before Init sends the request, so a
		// reply event finds the handlers already registered.
		SetTaxReceiveBtn();
		AddEvent();
		Init();
    }

    private void Init()
    {
        // Init reads the receive count that is stored locally right after sending the info
        // request. A count below 1 disables every image button's component, including the event
        // buttons.
        SMSendManager.GetInstance().SendTax.CsTaxInfo();

        int receiveCount = UserDataManager.GetInstance().Tax.GetDayReceiveTaxCount();
        if (receiveCount < 1)
        {
            foreach (UIImageButton imgBtn in _imgBtns) imgBtn.enabled = false;
        }
    }

    private void AddEvent()
    {
        foreach (UIImageButton imgBtn in _imgBtns)
        {
            // Every image button and plain button sends its clicks to OnClickEvent, which picks
            // the action by the clicked object's name.
            UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
        }
		
		foreach (UIButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }

        //-set event handler
        EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateReciveTaxEvent += OnUpdateReciveTaxEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ReciveTaxDataComplateEvent += OnReciveTaxDataComplateEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().TaxEventResultEvent += OnTaxEventResultEvent;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWaittingTimeInitEvent += OnWaittingTimeInitEvent;
    }
	
	public void OnTaxEventResultEvent()
	{
		// SetSystemLabels calls SetTexEvent again, so the event area is redrawn twice on this
		// path.
		SetTexEvent();
		SetSystemLabels();
	}

    public void OnReciveTaxDataComplateEvent()
    {
        SetSystemLabels();
    }

    public void OnUpdateReciveTaxEvent()
    {
        SetSystemLabels();
        SetTaxReceiveBtn();
    }
	
	public void OnWaittingTimeInitEvent()
	{
		SetTaxReceiveBtn();
	}

    private void buyGold()
    {
        // Used as the OK callback of the "not enough gold" popups.
        PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
    }

    private void OnClickEvent(GameObject go)
    {
		
        // The radio buttons only store the choice. Nothing is sent until TaxEventSelectBtn is
        // clicked.
        if (go.name == "TaxEventRadioBtn1" || go.name == "TaxEventRadioBtn2")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
            if (go.name == "TaxEventRadioBtn1")
            {
                _eTaxSelIdx = 0;
            }
			
            if (go.name == "TaxEventRadioBtn2")
            {
                _eTaxSelIdx = 1;
            }
        }
		else if(go.name == "TaxEventSelectBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			SMSendManager.GetInstance().SendTax.CsChoiceEvent(_eTaxSelIdx);	
		}
		
		//-領取稅收
        else if (go.name == "TaxReceiveBtn")
		{
            // The coin cap comes from the save-limit row for the level of building 3. A player who
            // already holds that cap or more gets ERROR_150003 and no request is sent.
            int buildingLevel = UserDataManager.GetInstance().Building.GetBuildingLevel(3);
            int saveCoinMax = GameDataManager.GetInstance().GetSaveLimitData(buildingLevel).MaxCoin;
            int myCoin = UserDataManager.GetInstance().Player.GetCoin();

			if (myCoin >= saveCoinMax)
			{
				string data = GameDataManager.GetInstance().GetLang("ERROR_150003");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, data, string.Empty, null);
				return;
			}

            // A count of 0 or less shows a tip instead. The tip holds the span from
            // GetremainTimeDaily, formatted by ConvTimeSpan.
            int curTaxReceiveCnt = UserDataManager.GetInstance().Tax.GetDayReceiveTaxCount();
            if (curTaxReceiveCnt > 0)
            {
                SMSendManager.GetInstance().SendTax.CsTaxReceive();
            }
            else
            {
                string data = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true, 0, 0), "UI_TIPS_TAX_GET_OVER_GL", false);
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, data, string.Empty, null);
                return;
            }
        }

        //-稅收速領-金幣收稅
        else if (go.name == "TaxCashUseBtn")
        {
            // The spend row is looked up by the next forced-collection number. For example, after
            // 2 forced collections today, row 3 supplies ForcedTaxGold.
            VoGdSpendTable spendVO = GameDataManager.GetInstance().GetSpendData(UserDataManager.GetInstance().Tax.GetDayForcedReceiveTaxCount() + 1);

            // The daily forced-collection limit comes from the VIP row cached in Start. A player
            // at the limit gets the timed ERROR_150101_GL tip.
            if (UserDataManager.GetInstance().Tax.GetDayForcedReceiveTaxCount() < _gdVip.MaxForcedTaxCount)
            {
                // Equal points are enough here, since the check is `<=`.
                if (spendVO.ForcedTaxGold <= UserDataManager.GetInstance().Player.GetPoint())
                {
                    SMSendManager.GetInstance().SendTax.CsForcedTaxReceive();
                }
                else
                {
                    string data = GameDataManager.GetInstance().GetLang("ERROR_20001");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, data, string.Empty, buyGold);
                }
            }
            else
            {
                string data = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true, 0, 0), "ERROR_150101_GL", false);
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, data, string.Empty, null);
            }
        }

        //-稅收速領-時間收稅
        else if (go.name == "TaxReceiveFastBtn")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);

            // `_taxWTime / 60` is integer division, so partial minutes are dropped. For example,
            // 150 gives 2, so the cost is TaxWaittingTimePoint × 2. Any value under 60 gives 0,
            // and the cost is then raised to the floor of 1.
            _fastSpendPoint = (int)(GameDataManager.GetInstance().GetWorldConfig().TaxWaittingTimePoint * (_taxWTime / 60));
			
			if (_fastSpendPoint < 1) 
			{
				_fastSpendPoint = 1;
			}
			
            // The button's Data was set by SetTaxReceiveBtn while it was shown.
            _owtimeId = go.gameObject.GetComponent<VFastBtn>().Data.OwnerWaittingTimeID;

            string msgData = string.Empty;
            string msgData2 = string.Empty;
			
            // The comparison is strict: a player whose points exactly equal the cost gets
            // ERROR_110002 and the buy-gold prompt.
            if (_fastSpendPoint < UserDataManager.GetInstance().Player.GetPoint())
            {
                // The callback reads _owtimeId when OK is pressed, so it sends the ID from the
                // most recent fast click.
                PopupEventDispatcher.OnClickOK callFunc1 = delegate
                {
                    ReceiveFastCallbackFunc();
                };
				
                // The message is the cost followed by the localized text, with {1} replaced by the
                // player's current points.
                msgData = _fastSpendPoint.ToString() + GameDataManager.GetInstance().GetLang("UI_LEFTMSG_GLOD").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
                msgData2 = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TIPS_CD");

                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msgData, msgData2, callFunc1);
            }
            else
            {
                msgData = GameDataManager.GetInstance().GetLang("ERROR_110002");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msgData, string.Empty, buyGold);
            }
        }
    }

    public void ReceiveFastCallbackFunc()
    {
        // Sends only the ID. The button and labels are redrawn when ScWaittingTimeInitEvent
        // arrives.
        SMSendManager.GetInstance().SendWaittingTime.CsWaittingTimeInit(_owtimeId);
    }
	
	private void SetTaxReceiveBtn()
	{
		// Only the first entry of the waiting-time list for type 1 is used.
		System.Collections.Generic.List<VoUdWaittingTime> wtList = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(1);
		
		// With no entry, the plain collect button comes back, the fast button's Data is cleared,
		// and _isFast is switched off so Update stops reading that Data.
		if ((wtList == null) || (wtList.Count == 0))
		{
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.GetComponent<VFastBtn>().Data = null;
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveBtn").gameObject.SetActive(true);
			_isFast = false;
			return;
		}
		
		// A first entry whose RemainTime is 0 or less changes nothing, so the buttons and _isFast
		// keep their previous state.
		if (wtList[0].RemainTime > 0)
		{
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveBtn").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.GetComponent<VFastBtn>().Data = wtList[0];
			_isFast = true;
		}
	}

    private void Update()
    {
		if (_isFast)
		{
			// RemainTime is read from the Data object each frame; this method does not count it
			// down.
			_taxWTime = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.GetComponent<VFastBtn>().Data.RemainTime;

			if (_taxWTime > 0)
			{
				Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxReceiveFastBtn").gameObject.GetComponent<VFastBtn>().SetLabel(GameTime.GetInstance().ConvertSecToMin(_taxWTime));
			}
			else
			{
				// Once the time reaches 0, SetTaxReceiveBtn runs each frame. It swaps the buttons
				// back only after the list is empty.
				SetTaxReceiveBtn();
			}
		}
    }
	
	private int GetTotalHouseLevel()
	{
		// Adds up the levels of the ten listed building IDs into one figure for the house-level
		// label.
		int total= UserDataManager.GetInstance().Building.GetBuildingLevel(2)   +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(5)   +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(7)	+
			       UserDataManager.GetInstance().Building.GetBuildingLevel(8)   +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(12)  +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(14)  +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(15)  +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(17)  +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(19)  +
			       UserDataManager.GetInstance().Building.GetBuildingLevel(22);
		
		return total;
	}
	
	private void SetSystemLabels()
	{
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaCityLevel").text = UserDataManager.GetInstance().Player.GetUserLevel() + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaHouseLevel").text = GetTotalHouseLevel() + string.Empty;
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "Taxlaloyalty").text = UserDataManager.GetInstance().Player.GetCityLoyalty() + string.Empty;
        // Shows the formatted prosperity, then a line break, then the share rate in parentheses
        // followed by "%".
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaProsperity").text = Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().PlayerCity.GetProsperity()) + "\n(" + UserDataManager.GetInstance().PlayerCity.GetSharerate() + "%)";
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaScienceLevel").text = UserDataManager.GetInstance().Tax.GetGuildresearchlevel() + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaTempleLevel").text = UserDataManager.GetInstance().Building.GetBuildingLevel(16) + string.Empty;
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaTheaterLevel").text = UserDataManager.GetInstance().Building.GetBuildingLevel(18) + string.Empty;
        SetTexEvent();

        // This uses the same next-forced-collection row as the click handler, so the shown cost
        // and the rate match what the next forced collect checks.
        VoGdSpendTable spendVO = GameDataManager.GetInstance().GetSpendData(UserDataManager.GetInstance().Tax.GetDayForcedReceiveTaxCount() + 1);

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxMinCount").text = UserDataManager.GetInstance().Tax.GetDayReceiveTaxCount() + string.Empty;

        int sessionTaxCnt = GameDataManager.GetInstance().GetSessionData(UserDataManager.GetInstance().Player.GetESeasonID()).GetTaxCount();
        int vipId = UserDataManager.GetInstance().Player.GetEVIPID();
        // VIP level 7 or higher adds 10 to the displayed maximum. For example, a season tax count
        // of 20 shows as 30.
        if (vipId >= 7)
        {
            sessionTaxCnt += 10;
        }

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxMaxCount").text = sessionTaxCnt + string.Empty;

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaMoneyGainText").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_SHIPBUILDING_CARTOON_MONEY"), Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Tax.GetTaxCoin));

        Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaCashUseText").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_HERO_BTN_ADD_GlodExpFirst_COST"), spendVO.ForcedTaxGold + string.Empty);
        Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_LEVY_GOLD_MONEY").text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_LEVY_GOLD_MONEY_GL"), spendVO.ForcedTaxIncreaseCoinRate);
    }

	private void SetTexEvent()
	{
		// Only an event ID greater than 0 shows the event texts, radio buttons, select button and
		// boxes. Zero or less restores the hidden default layout.
		int eTaxEvenId = UserDataManager.GetInstance().Tax.GetETaxEventID();
		
		if (eTaxEvenId > 0)
		{
			VoGdTaxEvent voGdTaxEvent = GameDataManager.GetInstance().GetTaxEventData(eTaxEvenId);
			
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSecEventTitleText").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Name);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaEventTitleText").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Desc);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect1Text").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Title1);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect2Text").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Title2);
		
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn1").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn2").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TaxEventSelect1").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Select1);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_TaxEventSelect2").text = GameDataManager.GetInstance().GetLang(voGdTaxEvent.Tax_Select2);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaNotEventText").text = GameDataManager.GetInstance().GetLang("UI_LARGEPOP_TAX_EVENT_NOTHINGx01");
			
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventSelectBtn").gameObject.SetActive(true);
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox1").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox2").gameObject.SetActive(true);
		}
		else
		{
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSecEventTitleText").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaEventTitleText").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaNotEventText").text = GameDataManager.GetInstance().GetLang("UI_LARGEPOP_TAX_EVENT_NOTHING");
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect2Text").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "TaxlaSelect1Text").text = string.Empty;
			
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn1").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventRadioBtn2").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "TaxEventSelectBtn").gameObject.SetActive(false);
			
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox1").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "spBox2").gameObject.SetActive(false);
		}
	}

    private void OnDisable()
    {
        // Disabling destroys the panel object, so this component is never shown again once hidden.
        Destroy(gameObject);
    }
	
	private void OnDestroy()
	{
        //-remove event handler
        EventDispatcher.NetworkEventDispatcher.GetInstance().UpdateReciveTaxEvent -= OnUpdateReciveTaxEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ReciveTaxDataComplateEvent -= OnReciveTaxDataComplateEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().TaxEventResultEvent -= OnTaxEventResultEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScWaittingTimeInitEvent -= OnWaittingTimeInitEvent;
		
		// Each cached array is cleared slot by slot and then released. The null checks cover the
		// case where Start never ran.
		if (_lbs != null)
		{
			for (int i = 0; i < _lbs.Length; i++)
			{
				_lbs[i] = null;
			}
			_lbs = null;
		}
		
		if (_imgBtns != null)
		{
			for (int i = 0; i < _imgBtns.Length; i++)
			{
				_imgBtns[i] = null;
			}
			_imgBtns = null;
		}
		
		if (_btns != null)
		{
			for (int i = 0; i < _btns.Length; i++)
			{
				_btns[i] = null;
			}
			_btns = null;
		}
	}
}
