/*
 * Builds a shop tab of gold-purchase buttons from the point list and runs the purchase flow
 * through Google Play billing or, for the TStore store type, through AndroidBridge. Start uses the
 * cached PointList when it has at least 7 entries; otherwise it requests the list and waits for
 * OnScPointDataListEvent. Both paths call initButton, which subscribes the store callbacks and
 * creates one CashBtn per entry. A click records the chosen entry in _currentPointData and opens a
 * confirm popup wired to BuyGold. On Google Play the chain runs from billing key, to inventory
 * query, to optional consume, to purchase, to the CsBuyPoint receipt send, and the server's reply
 * arrives as OnScBuyPointEvent, which builds the result popup. _currentPointData, BillingKey and
 * _isOwenItemCnt are shared by all of these callbacks, so each step acts on whatever button was
 * clicked last.
 */
using UnityEngine;
using System.Collections.Generic;

public class VBuyGoldTab : MonoBehaviour 
{
	/// <summary>
	/// Found by name with a scene-wide GameObject.Find in Awake, so an object named GoldBtnGrid
	/// must exist before Awake runs; initButton parents every CashBtn under it and needs its UIGrid
	/// component.
	/// </summary>
	GameObject	_goldBtnGrid;
	/// <summary>
	/// Holds the same list instance as GameDataManager.PointList, so initButton's write to
	/// price_ko_vat changes the shared entries as well.
	/// </summary>
	List<Model.GameData.vo.VoGdPoint>	_pointDataList;
	/// <summary>
	/// Set only in OnClickEvent and null until the first click; BuyGold, the billing callbacks, the
	/// TStore success handler and OnScBuyPointEvent all read it to know which product is being
	/// bought.
	/// </summary>
	Model.GameData.vo.VoGdPoint	_currentPointData;
	/// <summary>
	/// Localized texts are fetched once in Awake through GetLang and reused by the popups below.
	/// </summary>
	string	_strUI_BUY_GOLD_CONFORM;
	string	_strUI_BUY_GOLD_CONFORM_IOS;
	string	_strUI_BUY_GOLD_SUCCESS;
	string	_strERROR_BUY_GOLD_22;
	string	_strERROR_BUY_GOLD_23;
	string	_strERROR_BUY_GOLD_24;
	string	_strERROR_BUY_GOLD_25;
	string	_strERROR_BUY_GOLD_26;
	string	_strBUYGOLD_CANCEL_MSG;
	/// <summary>
	/// Every UILabel under this object, handed to SetLang in Awake to localize the static texts.
	/// </summary>
	UILabel[]	_lbs;

	/// <summary>
	/// Set from the server key in ScBillingKeyEvent and passed as the second argument of every
	/// purchaseProduct call; purchaseSucceededEvent then sends purchase.developerPayload to the
	/// server.
	/// </summary>
	public string	BillingKey;
	/// <summary>
	/// True only while a consume started by queryInventorySucceededEvent is pending.
	/// consumePurchaseSucceededEvent checks it to decide whether to start the real purchase; every
	/// other billing handler resets it to false so that a consume after a completed purchase does
	/// not start another one.
	/// </summary>
	bool	_isOwenItemCnt;
	GooglePurchase	_currentPurchase;							// 現재 구매에 이용했던 Purchase 객체
	/// <summary>
	/// Written only by purchaseCompleteAwaitingVerificationEvent and never cleared, so
	/// purchaseSucceededEvent sends whatever values that callback stored last.
	/// </summary>
	string	_signedData = string.Empty;					// 서명 데이터
	string	_signature = string.Empty;					// 구매 정보에 대한 서명

	void Awake()
	{
		_lbs = GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
		
		_goldBtnGrid = GameObject.Find("GoldBtnGrid");
		_strUI_BUY_GOLD_CONFORM = GameDataManager.GetInstance().GetLang("UI_BUY_GOLD_CONFORM");
		_strUI_BUY_GOLD_SUCCESS = GameDataManager.GetInstance().GetLang("UI_BUY_GOLD_SUCCESS");

		_strUI_BUY_GOLD_CONFORM_IOS = GameDataManager.GetInstance().GetLang("UI_BUY_GOLD_CONFORM_IOS");

		_strERROR_BUY_GOLD_22 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_22");
		_strERROR_BUY_GOLD_23 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_23");
		_strERROR_BUY_GOLD_24 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_24");
		_strERROR_BUY_GOLD_25 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_25");
		_strERROR_BUY_GOLD_26 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_26");

        _strBUYGOLD_CANCEL_MSG = GameDataManager.GetInstance().GetLang("BUYGOLD_CANCEL_MSG");
        // A child named UI_GETGOLD_WARNING with a UILabel must exist under this object, or this
        // line throws during Awake.
        transform.Find("UI_GETGOLD_WARNING").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GETGOLD_WARNING");

        if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay)
        {
            GoogleIAB.init(string.Empty);					// google 결제 연동 초기화, 빈 문자열은 로컬보안(PC+Android 만 가능함)을 사용하겠다는 의미
            // Automatic signature checking is turned off here; the signed data and signature are
            // instead captured in purchaseCompleteAwaitingVerificationEvent and forwarded to the
            // server through CsBuyPoint.
            GoogleIAB.setAutoVerifySignatures(false);
        }

        if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.TStore)
        {
            // 티스토어 초기화
            try
            {
                // Any exception thrown during plugin or TStore setup is swallowed, so Awake still
                // finishes and the buttons are still built.
                AndroidBridge.Instance.InitPlugin();
                AndroidBridge.Instance.InitTStoreIap(Config.TAID);
            }
            catch (System.Exception)
            {
            }
        }
	}

	/// <summary>
	/// The message is only logged; any result simply triggers a point reload from the server.
	/// </summary>
	public void OnOFWResultReceived(string message)
	{
		Debug.Log("OnOFWResultReceived : " + message);
		SMSendManager.GetInstance().RequestReloadPoint();
	}

	/// <summary>
	/// Closes the loading overlay whatever the answer is; when offers are available nothing more
	/// happens here, otherwise an error alarm is shown.
	/// </summary>
	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();

		if (offersAvailable)
        {
		}
		else
        {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("VIDEO_OFFER_ERROR_1"), false);
		}
	}

	/// <summary>
	/// Three cases: CLOSE_FINISHED reloads points and shows the finish text, CLOSE_ABORTED shows
	/// the cancel text, and any other message is shown to the user verbatim.
	/// </summary>
	public void OnMBEResultReceived(string message)
	{
		Debug.Log("OnMBEResultReceived : " + message);

		if (message == "CLOSE_FINISHED")
        {
			SMSendManager.GetInstance().RequestReloadPoint();

			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("VIDEO_OFFER_FINISH"), false);
		}
        else if (message == "CLOSE_ABORTED")
        {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("VIDEO_OFFER_CANCEL"), false);
		}
        else
        {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(message, false);
		}
	}

	public void OnSPBrandEngageErrorReceived(string message)
	{
		Debug.Log("OnSPBrandEngageErrorReceived : " + message);
	}

    /// <summary>
    /// Disabling the tab destroys it, which runs OnDestroy and removes every subscription, so
    /// showing the tab again needs a fresh instance that goes through Awake and Start again.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Of the handlers from here down to HandleShowOffersFailed, only HandleGetTapPointsSucceeded
    /// does more than log: it also asks the server to reload points.
    /// </summary>
    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }

    void HandleGetTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleGetTapPointsSucceeded: " + points);

        SMSendManager.GetInstance().RequestReloadPoint();
    }

    public void HandleGetTapPointsFailed()
    {
        Debug.Log("C#: HandleGetTapPointsFailed");
    }

    public void HandleSpendTapPointsSucceeded(int points)
    {
        Debug.Log("C#: HandleSpendTapPointsSucceeded: " + points);
    }

    public void HandleSpendTapPointsFailed()
    {
        Debug.Log("C#: HandleSpendTapPointsFailed");
    }

    public void HandleAwardTapPointsSucceeded()
    {
        Debug.Log("C#: HandleAwardTapPointsSucceeded");
    }

    public void HandleAwardTapPointsFailed()
    {
        Debug.Log("C#: HandleAwardTapPointsFailed");
    }

    public void HandleTapPointsEarned(int points)
    {
        Debug.Log("C#: CurrencyEarned: " + points);
    }

    public void HandleGetFullScreenAdSucceeded()
    {
        Debug.Log("C#: HandleGetFullScreenAdSucceeded");
    }

    public void HandleGetFullScreenAdFailed()
    {
        Debug.Log("C#: HandleGetFullScreenAdFailed");
    }

    public void HandleGetDisplayAdSucceeded()
    {
        Debug.Log("C#: HandleGetDisplayAdSucceeded");
    }

    public void HandleGetDisplayAdFailed()
    {
        Debug.Log("C#: HandleGetDisplayAdFailed");
    }

    public void HandleVideoAdStarted()
    {
        Debug.Log("C#: HandleVideoAdStarted");
    }

    public void HandleVideoAdFailed()
    {
        Debug.Log("C#: HandleVideoAdFailed");
    }

    public void HandleVideoAdCompleted()
    {
        Debug.Log("C#: HandleVideoAdCompleted");
    }

    public void HandleShowOffersFailed()
    {
        Debug.Log("C#: HandleShowOffersFailed");
    }

	// EVENT

	
	/// <summary>
	/// Ons the sc point data list event.
	/// </summary>
	void OnScPointDataListEvent() 
	{ 
		// Reached when the server answers the CsPointList request sent from Start; the button
		// build then goes through the same initButton as the cached path.
		_pointDataList = GameDataManager.GetInstance().PointList;
        initButton();
	}

	
	/// <summary>
	/// Ons the sc buy point event.
	/// </summary>
	void OnScBuyPointEvent() 
	{
		string	msg = string.Empty;

		// The bonus line is used only when the point event is active and the entry's rate is
		// positive. For example, point 1000 at rate 10 gives bonus (int)(1000 * 0.1) = 100, filled
		// into UI_BUY_GOLD_SUCCESS2 as {1} and {2}. Every other case uses the plain success text
		// with just the point amount.
		if(GameDataManager.GetInstance().PointEventData.IsEvent == (int)ECommon.YES)
		{
			if(_currentPointData.rate > 0)
			{
				int	bonus = (int)((float)_currentPointData.point * (_currentPointData.rate / 100f));
				string	temp = GameDataManager.GetInstance().GetLang("UI_BUY_GOLD_SUCCESS2");
				// Each success text ends with a blank line so that the reward list appended in the
				// final popup starts on its own paragraph.
				msg = temp.Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr1(_currentPointData.point)).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr1(bonus))+"\n\n";
			}
			else
			{
				msg = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_BUY_GOLD_SUCCESS, Util.CommonUtil.GetInstance().ConvNumToStr1(_currentPointData.point))+"\n\n";
			}
		}
		else
		{
			msg = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_BUY_GOLD_SUCCESS, Util.CommonUtil.GetInstance().ConvNumToStr1(_currentPointData.point))+"\n\n";
		}

		// Rewards are appended to this string in a fixed order. Each block adds ", " only when
		// something is already present (Length > 1), so the first entry has no leading separator.
		string	strItemList = string.Empty;
		// 구매 획득 아이템
		if(UserDataManager.GetInstance().GetItemListId != null)
		{
			int[]	indexList = UserDataManager.GetInstance().GetItemListId;
			int[]	typeList = UserDataManager.GetInstance().GetItemListType;
			int[]	cntList = UserDataManager.GetInstance().GetItemListCount;

			// typeList and cntList are indexed with the same i as indexList, so the three arrays
			// must be the same length. Types other than parts, normal and treasure-box items are
			// left out of the list.
			for(int i=0; i<indexList.Length; i++)
			{
				if(typeList[i] == (int)Enums.ItemType.PartsItem)
				{
					if(strItemList.Length > 1)
						strItemList += ", ";

					Model.GameData.vo.VoGdPartsItem	item = GameDataManager.GetInstance().GetPartItemData(indexList[i]);
					// Parts items are wrapped in the grade colour prefix and the NGUI "[-]" tag,
					// which ends that colour, before the count text.
					strItemList += Util.CommonUtil.GetInstance().GetItemGradeColer(item.EGradeID) + GameDataManager.GetInstance().GetLang(item.Name) + "[-] " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", cntList[i].ToString());
				}
				else if(typeList[i] == (int)Enums.ItemType.TimeItem)
				{
					if(strItemList.Length > 1)
						strItemList += ", ";

					Model.GameData.vo.VoGdNormalItem	item = GameDataManager.GetInstance().GetNormalItemData(indexList[i]);
					strItemList += GameDataManager.GetInstance().GetLang(item.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", cntList[i].ToString());
				}
				else if(typeList[i] == (int)Enums.ItemType.TreasureItem)
				{
					if(strItemList.Length > 1)
						strItemList += ", ";

					Model.GameData.vo.VoGdTreasureBoxItem	item = GameDataManager.GetInstance().GetTreasureBoxItemIData(indexList[i]);
					strItemList += GameDataManager.GetInstance().GetLang(item.Name) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", cntList[i].ToString());
				}
			}
		}

		// 구매 보너스
		if(UserDataManager.GetInstance().buyOffering > 0)
		{
			if(strItemList.Length > 1)
				strItemList += ", ";

			strItemList += GameDataManager.GetInstance().GetLang("UI_REWARD_0025_TYPE") + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().buyOffering.ToString());
		}
		if(UserDataManager.GetInstance().buyHighOffering > 0)
		{
			if(strItemList.Length > 1)
				strItemList += ", ";

			strItemList += GameDataManager.GetInstance().GetLang("UI_REWARD_0026_TYPE") + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().buyHighOffering.ToString());
		}
		if(UserDataManager.GetInstance().buyHero != null)
		{
			if(strItemList.Length > 1)
				strItemList += ", ";

			strItemList += GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData(UserDataManager.GetInstance().buyHero.EHeroID).Name);
		}
		if(UserDataManager.GetInstance().buyMilitaryCommand > 0)
		{
			if(strItemList.Length > 1)
				strItemList += ", ";

			strItemList += GameDataManager.GetInstance().GetLang("UI_REWARD_0018_TYPE") + " " + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("BattleResultNumber"), UserDataManager.GetInstance().buyMilitaryCommand);
		}

		// 보석
		if(UserDataManager.GetInstance().buyJewelryCount != null)
		{
			// buyJewelryId is read with the same index as buyJewelryCount, so it must be at least
			// as long as the count array.
			for(int i=0; i<UserDataManager.GetInstance().buyJewelryCount.Length; i++)
			{
				if(strItemList.Length > 1)
					strItemList += ", ";

				string	str = GameDataManager.GetInstance().GetJewelry(UserDataManager.GetInstance().buyJewelryId[i]).Name;
				str = GameDataManager.GetInstance().GetLang(str);
				strItemList += str + Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("BattleResultNumber"), UserDataManager.GetInstance().buyJewelryCount[i]);
			}
		}

        // 각성 강화석
        if (UserDataManager.GetInstance().AAwakeItemPerBattle > 0)
        {
            if (strItemList.Length > 1)
                strItemList += ", ";

            strItemList += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems1"), UserDataManager.GetInstance().AAwakeItemPerBattle);
        }
        if (UserDataManager.GetInstance().BAwakeItemPerBattle > 0)
        {
            if (strItemList.Length > 1)
                strItemList += ", ";

            strItemList += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems2"), UserDataManager.GetInstance().BAwakeItemPerBattle);
        }
        if (UserDataManager.GetInstance().CAwakeItemPerBattle > 0)
        {
            if (strItemList.Length > 1)
                strItemList += ", ";

            strItemList += Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Awake_heroItems3"), UserDataManager.GetInstance().CAwakeItemPerBattle);
        }

		// Shown as popup type 0 with no callback; the text is the success message followed by the
		// comma-joined reward list, which can be empty.
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg + strItemList, string.Empty, null);
	}

	// INIT

	/// <summary>
	/// Inits the button.
	/// </summary>
	void initButton()
	{
        // Store callbacks are subscribed here rather than in Awake, and only for the configured
        // store type; OnDestroy removes the same set under the same conditions.
        if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay)
        {
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
            EventDispatcher.NetworkEventDispatcher.GetInstance().ScBillingKeyEvent += ScBillingKeyEvent;
        }

        if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.TStore)
        {
            // TStore 가능 조건
            EventDispatcher.TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentFailEvent += OnTIapRequestPaymentFailEvent;
            EventDispatcher.TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentSuccessEvent += OnTIapRequestPaymentSuccessEvent;
        }

        // Walks the list from last to first while naming each button CashBtn(i+1), so the names
        // still match list positions. The VAT price adds 10% truncated to int: price_ko 1000 gives
        // 1000 + (int)(1000 * 0.1f) = 1100.
        for (int i = _pointDataList.Count - 1; i >= 0; i--)
        {
            _pointDataList[i].price_ko_vat = _pointDataList[i].price_ko + (int)(_pointDataList[i].price_ko * 0.1f);
            // The prefab must exist at this Resources path and carry a VBtnCash component, which
            // receives the entry and later hands it back through PointData.
            GameObject go = ((GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/CashBtn")));
            go.transform.parent = _goldBtnGrid.transform;
            // Reparenting keeps the world transform, so scale and local position are reset to make
            // the new button fit the grid.
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(0, 0, -1);
            go.name = "CashBtn" + (i + 1).ToString();
            go.GetComponent<VBtnCash>().InitButton(_pointDataList[i]);

            UIEventListener.Get(go).onClick += OnClickEvent;
        }

        // Lays out all the buttons just added under the grid.
        _goldBtnGrid.GetComponent<UIGrid>().Reposition();
	}

	
	/// <summary>
	/// Raises the click event event.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickEvent_FreeBtn(GameObject go) 
	{ 
	}

    /// <summary>
    /// Clicking a button records its entry and shows a confirm popup of type 1 with BuyGold as the
    /// callback. No store call is made until BuyGold runs.
    /// </summary>
    void OnClickEvent(GameObject go)
    {
        _isOwenItemCnt = false;
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        _currentPointData = go.GetComponent<VBtnCash>().PointData;

        // The total bonus is the entry's fixed bonuspoint plus, during an event, the rate share of
        // point. For example, bonuspoint 50, point 1000 and rate 20 give 50 + 200 = 250, which
        // picks the three-value message; a total of 0 picks the two-value UI_BUY_GOLD_CONFORM_IOS2
        // message.
        int bonusPoint = _currentPointData.bonuspoint;

        if (GameDataManager.GetInstance().PointEventData.IsEvent == (int)ECommon.YES)
        {
            bonusPoint += (int)((float)_currentPointData.point * (_currentPointData.rate / 100f));
        }

        if (bonusPoint > 0)
        {
            string[] tempArr = new string[3];
            tempArr[0] = Util.CommonUtil.GetInstance().ConvNumToStr1(_currentPointData.point);
            // price_en goes into the message through plain ToString, without the number formatting
            // used for the point values.
            tempArr[1] = _currentPointData.price_en.ToString();
            tempArr[2] = Util.CommonUtil.GetInstance().ConvNumToStr1(bonusPoint);
            string msg = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_BUY_GOLD_CONFORM_IOS, tempArr);

            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, BuyGold);
        }
        else
        {
            string[] tempArr = new string[2];
            tempArr[0] = Util.CommonUtil.GetInstance().ConvNumToStr1(_currentPointData.point);
            tempArr[1] = _currentPointData.price_en.ToString();
            string msg = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_BUY_GOLD_CONFORM_IOS2"), tempArr);

            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, BuyGold);
        }
    }

    /// <summary>
    /// Opens the loading overlay, then branches. Debug builds send CsBuyPoint directly with fixed
    /// test strings. Google Play first asks the server for a billing key, and the flow continues in
    /// ScBillingKeyEvent. Any other store type calls DoPayment with t_productid, and the result
    /// arrives through the TIap events.
    /// </summary>
    void BuyGold()
    {
        EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();

        if (Config.IsDebug)
        {
            SMSendManager.GetInstance().SendPlayer.CsBuyPoint(_currentPointData.productId, string.Empty, "iap_test", "iap_test", "unityplayer");
        }
        else
        {
            if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay)
            {
                SMSendManager.GetInstance().SendPlayer.CsBillingKey();
            }
            else
            {
                AndroidBridge.Instance.DoPayment(_currentPointData.t_productid);
            }
        }
    }

	void Start() 
	{
		//add event
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPointDataListEvent += OnScPointDataListEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyPointEvent += OnScBuyPointEvent;
		
		// 세팅된 데이터가 없을 경우
		if(GameDataManager.GetInstance().PointList == null || GameDataManager.GetInstance().PointList.Count<7)
		{
			SMSendManager.GetInstance().SendPlayer.CsPointList();
		}
		else
		{
			_pointDataList = GameDataManager.GetInstance().PointList;
			initButton();
		}
	}

	void Update() 
	{ 
	}

	// user buy billing key
	void ScBillingKeyEvent(string key)
	{
		Debug.Log("ScBillingKeyEvent");
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();

		_isOwenItemCnt = false;
		_currentPurchase = null;
		BillingKey = key;	// 중복 실행 대책

		if(string.IsNullOrEmpty(key))
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("BUY_GOLD_KEY_ERROR_001"), string.Empty, null);
		}
		else
		{
			//구매 상품정보 확인후 구매
			Debug.Log("_currentPointData.productId : " + _currentPointData.productId);
			GoogleIAB.queryInventory (new string[] { _currentPointData.productId });
		}
	}

	void billingSupportedEvent()
	{
		GameDataManager.GetInstance().IsGooglIapSupport = true;
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}

	void billingNotSupportedEvent(string error)
	{
		GameDataManager.GetInstance().IsGooglIapSupport = false;
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}

	/// <summary>
	/// If a purchase is already owned, it must be consumed before this product can be bought again.
	/// One Purchased entry is consumed, with _isOwenItemCnt set so that the consume callback starts
	/// the purchase. Several entries have all their Purchased ones consumed together. When nothing
	/// is owned, whether the list is empty or holds no Purchased state, purchaseProduct is called
	/// directly.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("queryInventorySucceededEvent");
		Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);

		_isOwenItemCnt = false;
		if (purchases.Count > 0)
		{
			Debug.Log ("purchases[0].productId : " + purchases[0].productId + ", GooglePurchase.GooglePurchaseState : " + purchases[0].purchaseState);
			if (purchases.Count == 1)	// 상품이 하나면
			{
				if (purchases[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)	// 정상구매상품
				{
					_isOwenItemCnt = true;
					GoogleIAB.consumeProduct(purchases[0].productId);
				}
				else	// 정상구매상품 아니면 구매
				{
					_isOwenItemCnt = false;
					GoogleIAB.purchaseProduct(_currentPointData.productId, BillingKey);
				}
			}
			else if (purchases.Count > 1)	// 상품이 메타로 하나 이상이면
			{
				List<string> list = new List<string>();
				foreach (GooglePurchase purchaase in purchases)
				{
					if (purchaase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
					{
						list.Add(purchaase.productId);
					}
				}

				if (list.Count > 0)
				{
					string[] listArr = list.ToArray();
					_isOwenItemCnt = true;
					GoogleIAB.consumeProducts(listArr);
				}
				else
				{
					_isOwenItemCnt = false;
					GoogleIAB.purchaseProduct(_currentPointData.productId, BillingKey);
				}
			}
		}
		else
		{
			GoogleIAB.purchaseProduct(_currentPointData.productId, BillingKey);
		}
	}

	/// <summary>
	/// Closes the overlay and shows the raw error text, with "error" as the third popup argument.
	/// </summary>
	void queryInventoryFailedEvent(string error)
	{
		_isOwenItemCnt = false;
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction (0, error, "error");
	}

	/// <summary>
	/// Stores the raw purchase data and signature for the purchaseSucceededEvent that follows,
	/// which sends them to the server.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		_signedData = purchaseData;
		_signature = signature;
	}

	/// <summary>
	/// Sends the receipt to the server under the "android_play" tag, then consumes the product so
	/// it can be bought again. _isOwenItemCnt is cleared first so that this consume does not start
	/// a new purchase.
	/// </summary>
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		_currentPurchase = purchase;
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		_isOwenItemCnt = false;

		SMSendManager.GetInstance().SendPlayer.CsBuyPoint(purchase.productId, purchase.developerPayload, _signedData, _signature, "android_play");
		GoogleIAB.consumeProduct(purchase.productId);
	}

	/// <summary>
	/// Shows the cancel text with the store's error in parentheses and closes the loading overlay.
	/// </summary>
	void purchaseFailedEvent(string error)
	{
		_currentPurchase = null;
		_isOwenItemCnt = false;
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strBUYGOLD_CANCEL_MSG + "(" + error + ")", string.Empty, null);
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}

	/// <summary>
	/// After a pre-purchase consume (flag true), this starts the real purchase of the selected
	/// product; after the post-purchase consume it only logs. The flag is then cleared either way.
	/// </summary>
	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		if (_isOwenItemCnt)
		{
			GoogleIAB.purchaseProduct(_currentPointData.productId, BillingKey);
		}

		_isOwenItemCnt = false;
		Debug.Log("consumePurchaseSucceededEvent: " +  purchase);
	}

	/// <summary>
	/// Any consume failure ends the flow: the error is shown raw and the overlay is closed.
	/// </summary>
	void consumePurchaseFailedEvent(string error)
	{
		_isOwenItemCnt = false;
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, error, string.Empty, null);
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}

	void OnTIapRequestPaymentFailEvent(string error)
	{
		// The TStore error text is not shown; the user sees only the generic cancel message.
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strBUYGOLD_CANCEL_MSG, string.Empty, null);
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}

	void OnTIapRequestPaymentSuccessEvent(string data)
	{
		// The payment data string from TStore is sent to the server as the receipt, with
		// t_productid and the "android_tstore" tag.
		SMSendManager.GetInstance().SendPlayer.CsBuyPoint(_currentPointData.t_productid, string.Empty, data, string.Empty, "android_tstore");
	}

	/// <summary>
	/// Undoes everything Start and initButton subscribed, for the same store-type conditions. The
	/// Google Play path also unbinds the billing service, and the TStore teardown swallows any
	/// exception so that destruction always completes.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPointDataListEvent -= OnScPointDataListEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyPointEvent -= OnScBuyPointEvent;

        if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay)
        {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
            EventDispatcher.NetworkEventDispatcher.GetInstance().ScBillingKeyEvent -= ScBillingKeyEvent;

            GoogleIAB.unbindService();
        }

		if (Config.AndroidStoreType == (int)Config.AndroidStoreTypes.TStore)
		{
			// 티스토어 객체파괴
			try
			{
				EventDispatcher.TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentFailEvent -= OnTIapRequestPaymentFailEvent;
				EventDispatcher.TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentSuccessEvent -= OnTIapRequestPaymentSuccessEvent;

				AndroidBridge.Instance.DestroyTStoreIap();
			}
			catch (System.Exception)
			{
			}
		}
	}
}
