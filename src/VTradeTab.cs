/*
 * Runs a market tab where the player trades food for coin at the current price: one pair of
 * controls works within a daily limit, and a second pair works at double the price without that
 * limit check. Awake caches the child widgets, subscribes to network events and asks the server
 * for market info. Each server reply runs TradeCheck to recompute the four availability flags,
 * then redraws the tabs from those flags. The slider callbacks turn a slider position into a food
 * amount between 100 and a cap and store it in the matching *Value field. OnClickEvent sends that
 * stored amount with the trade request, so the flags must be set before any tab is drawn or any
 * slider is read.
 */
using UnityEngine;

public class VTradeTab : MonoBehaviour {
	/// <summary>
	/// Filled once in Awake. Every later lookup by object name goes through these arrays rather
	/// than the live hierarchy.
	/// </summary>
	UIImageButton[] _imgBtns;
	UILabel[] _lbs;
	UISprite[] _sps;
	UISlider[] _slds;

	/// <summary>
	/// Written only by the Check methods. Each flag gates its slider callback and decides whether
	/// SetTab2 or SetTab3 enables or disables the matching controls.
	/// </summary>
	bool IsBuy;
	bool IsSell;
	bool IsBlackBuy;
	bool IsBlackSell;

	/// <summary>
	/// Amounts sent by OnClickEvent. A passing Check method resets them to the 100 lot, and the
	/// slider callbacks overwrite them.
	/// </summary>
	int BuyFoodValue;
	int SellFoodValue;
	int BlackFoodValue;
	int BlackSellFoodValue;

	/// <summary>
	/// Localized templates that ConvTagMsg fills with a formatted number for the slider labels.
	/// </summary>
	string UI_MSGBOX_COMMON_GOLD;
	string UI_MSGBOX_COMMON_FOOD;

	/// <summary>
	/// Found by object name in Awake and passed to ActiveSlider and UnActiveSlider.
	/// </summary>
	UISlider BuySlider;
	UISlider SellSlider;
	UISlider BlackSlider;
	UISlider BlackSellSlider;

	bool bEnoughCoin;

	void Awake()
	{
		// These caches must be filled before SetLabels and the slider lookups below, which search
		// them.
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton> ();
		_lbs = gameObject.GetComponentsInChildren<UILabel> ();
		_sps = gameObject.GetComponentsInChildren<UISprite> ();
		_slds = gameObject.GetComponentsInChildren<UISlider> ();

		BuyFoodValue = 0;
		SellFoodValue = 0;
		BlackFoodValue = 0;
		BlackSellFoodValue = 0;

		UI_MSGBOX_COMMON_GOLD = GameDataManager.GetInstance ().GetLang ("UI_MSGBOX_COMMON_GOLD");
		UI_MSGBOX_COMMON_FOOD = GameDataManager.GetInstance ().GetLang ("UI_MSGBOX_COMMON_FOOD");

		BuySlider = Util.CommonUtil.GetInstance ().GetSlider (_slds, "FoodBuySlider");
		SellSlider = Util.CommonUtil.GetInstance ().GetSlider (_slds, "FoodSellSlider");
		BlackSlider = Util.CommonUtil.GetInstance ().GetSlider (_slds, "GrundFoodBuySlider");
		BlackSellSlider = Util.CommonUtil.GetInstance ().GetSlider (_slds, "GrundFoodSellSlider");

		// The market request comes after AddEvent, so OnScMarketInfoEvent is already subscribed
		// when the reply is dispatched.
		SetLabels ();
		AddEvent ();

		//처음 데이터
		SMSendManager.GetInstance ().RequestMarketInfo ();
	}

	void SetLabels()
	{
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZAAR_b_BazaarMessage").text = GameDataManager.GetInstance ().GetLang ("UI_BAZAAR_b_BazaarMessage");
		// Each label under Tap1/Label uses its own object name as the language key; labels named
		// "Label" keep their text.
		UILabel[] ptextlabs = transform.Find ("Tap1/Label").GetComponentsInChildren<UILabel> ();
		foreach (UILabel obj in ptextlabs) 
		{
			if (obj.name == "Label")
				continue;

			obj.text = GameDataManager.GetInstance().GetLang(obj.name);
		}

		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_GETBAZAAR_BTN_BUY").text = GameDataManager.GetInstance ().GetLang ("UI_GETBAZAAR_BTN_BUY");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_GETBAZAAR_BTN_SELL").text = GameDataManager.GetInstance ().GetLang ("UI_GETBAZAAR_BTN_SELL");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZAAR_b_Bazaar").text = GameDataManager.GetInstance ().GetLang ("UI_BAZAAR_b_Bazaar");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_GETBAZAAR_BTN_CRAZEBUY").text = GameDataManager.GetInstance ().GetLang ("UI_GETBAZAAR_BTN_CRAZEBUY");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_GETBAZAAR_BTN_CRAZESELL").text = GameDataManager.GetInstance ().GetLang ("UI_GETBAZAAR_BTN_CRAZESELL");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZAAR_b_BazaarBLACKDetail").text = GameDataManager.GetInstance ().GetLang ("UI_BAZAAR_b_BazaarBLACKDetail");
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZAAR_b_BlackBazaar").text = GameDataManager.GetInstance ().GetLang ("UI_BAZAAR_b_BlackBazaar");
	}

	void AddEvent()
	{
		// All five subscriptions are paired with removals in OnDestroy.
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketInfoEvent += OnScMarketInfoEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBuyFoodEvent += OnScMarketBuyFoodEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketSellFoodEvent += OnScMarketSellFoodEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBlackEvent += OnScMarketBlackEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBlackSellEvent += OnScMarketBlackSellEvent;

		foreach (UIImageButton oBtn in _imgBtns) 
		{
			// Every child button shares this one handler, which branches on the button's object
			// name.
			UIEventListener.Get (oBtn.gameObject).onClick += OnClickEvent;
		}
	}

	void CheckBuyFood()
	{
		// Remaining daily limit is the maximum for the building level minus what has already been
		// traded today. Less than the minimum lot of 100 disables normal buying.
		int vCanBuy =	GameDataManager.GetInstance ().GetMaxTradeValue(UserDataManager.GetInstance ().Building.GetBuildingLevel(11)) - UserDataManager.GetInstance ().Player.GetTradeValue();
		if (vCanBuy < 100) {	IsBuy = false;return; }


		// The coin check uses the cost of one 100-food lot; at a price of 1.5 that is 150 coins.
		int vCurCouponPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (100));	//식량 100개를 구매했을 때 지불하게 되는 코팡
		if (UserDataManager.GetInstance ().Player.GetCoin () < vCurCouponPrice) {IsBuy = false;return;}
		
		int vMaxBuyFood = UserDataManager.GetInstance ().Player.GetMaxFood () - UserDataManager.GetInstance ().Player.GetFood ();	//식량 최대보유량-식량보유량
		// Free storage must also fit a full lot, or buying is switched off.
		if (vMaxBuyFood < 100) {IsBuy = false;	return;}

		// On success the amount resets to the minimum lot, matching the slider at position 0. On
		// failure the old amount stays, but SetTab2 disables the button.
		BuyFoodValue = 100;

		IsBuy = true;
	}
	void CheckSellFood()
	{
		// Selling draws on the same remaining daily limit as buying.
		int vCanSell = GameDataManager.GetInstance ().GetMaxTradeValue(UserDataManager.GetInstance ().Building.GetBuildingLevel(11)) - UserDataManager.GetInstance ().Player.GetTradeValue();
		if (vCanSell < 100) {	IsSell = false;return; }

		if (UserDataManager.GetInstance ().Player.GetFood () < 100) {IsSell = false; return;}

		int vMaxHaveCoupon = UserDataManager.GetInstance ().Player.GetMaxCoin () - UserDataManager.GetInstance ().Player.GetCoin ();
		// Free coin space is converted to food at the current price and must cover 100 food. With
		// a price of 2 and 150 free coins this gives 75, so selling is off.
		if ((int)(vMaxHaveCoupon / UserDataManager.GetInstance ().Player.GetCurrentPrices ()) < 100) {IsSell = false;return;}
		
		SellFoodValue = 100;

		IsSell = true;
	}
	/// <summary>
	/// This check has no daily limit, and a lot costs twice the normal price, 200 times the price.
	/// </summary>
	void CheckBlack()
	{
		int vBlackBuyPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (200));
		if (UserDataManager.GetInstance ().Player.GetCoin () < vBlackBuyPrice) {	IsBlackBuy = false;	return;	}

		int vMaxBuyFood = UserDataManager.GetInstance ().Player.GetMaxFood () - UserDataManager.GetInstance ().Player.GetFood ();	//식량 최대보유량-식량보유량
		if (vMaxBuyFood < 100) {IsBlackBuy = false;	return;}

		BlackFoodValue = 100;

		IsBlackBuy = true;
	}
	void CheckBlackSell()
	{
		if (UserDataManager.GetInstance ().Player.GetFood () < 100) {IsBlackSell = false;	return;	}

		int vMaxHaveCoupon = UserDataManager.GetInstance ().Player.GetMaxCoin () - UserDataManager.GetInstance ().Player.GetCoin ();
		// This side needs at least 100 free coins, compared as a raw coin count without going
		// through the price.
		if (vMaxHaveCoupon < 100) {	IsBlackSell = false;return;}
		
		BlackSellFoodValue = 100;

		IsBlackSell = true;
	}

	/// <summary>
	/// The four checks are independent; each writes only its own flag and amount, so their order
	/// does not matter.
	/// </summary>
	void TradeCheck()
	{
		CheckBuyFood ();
		CheckSellFood ();
		CheckBlack ();
		CheckBlackSell ();
	}

	/// <summary>
	/// The info, buy and sell replies redraw all three tabs, after TradeCheck has refreshed the
	/// flags that SetTab2 and SetTab3 read.
	/// </summary>
	void OnScMarketInfoEvent()
	{
		TradeCheck ();

		SetTab1 ();
		SetTab2 ();
		SetTab3 ();
	}

	void OnScMarketBuyFoodEvent()
	{
		TradeCheck ();

		SetTab1 ();
		SetTab2 ();
		SetTab3 ();
	}
	
	void OnScMarketSellFoodEvent()
	{
		TradeCheck ();

		SetTab1 ();
		SetTab2 ();
		SetTab3 ();
	}

	/// <summary>
	/// The black-market replies skip SetTab1, so the price and traded-today labels keep their last
	/// drawn values.
	/// </summary>
	void OnScMarketBlackEvent()
	{
		TradeCheck ();

		SetTab2 ();
		SetTab3 ();
	}
	void OnScMarketBlackSellEvent()
	{
		TradeCheck ();

		SetTab2 ();
		SetTab3 ();
	}

	void Start () 
	{
	
	}

	/// <summary>
	/// Because timeA starts at 1, the first refresh happens once Time.time passes 2 seconds; after
	/// that it repeats about once per second.
	/// </summary>
	float timeA = 1;
	void Update () 
	{
		if (Time.time - timeA > 1.0f) 
		{
			timeA = Time.time;
			//남은시간
			System.TimeSpan vCurBazaarRemainTime = GameTime.GetInstance ().GetremainTimeDaily (5, 0, true, 0,0);
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZAAR_b_BazaarDetail").text = Util.CommonUtil.GetInstance ().ConvTimeSpan (vCurBazaarRemainTime, "UI_BAZAAR_b_BazaarDetail_GL",true);
		}
	}

	void SetTab1()
	{
		// The current price is shown with two decimals.
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "TradelaPrice").text = UserDataManager.GetInstance ().Player.GetCurrentPrices ().ToString ("0.00");//장터 시세
		// An equal price falls to the else branch and shows the rising arrow and text.
		if (UserDataManager.GetInstance ().Player.GetCurrentPrices () < UserDataManager.GetInstance ().Player.GetPrevPrices ()) {	//당일시세 < 전일시세
			Util.CommonUtil.GetInstance ().GetSprite (_sps, "FoodChangeImg").spriteName = "arrow03";
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "TradeUpdown").text = GameDataManager.GetInstance().GetLang("UI_Tradedown");						//떨어지는 추세 에요!
		} else {																											//당일시세 >= 전일시세
			Util.CommonUtil.GetInstance ().GetSprite (_sps, "FoodChangeImg").spriteName = "arrow04";
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "TradeUpdown").text = GameDataManager.GetInstance().GetLang("UI_TradeUp");	
		}

		// The amount traded today is shown against the daily maximum for the current building
		// level.
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "TradelTradeMin").text = string.Empty + UserDataManager.GetInstance ().Player.GetTradeValue ();	//오늘 거래량
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "TradelTradeMax").text = Util.CommonUtil.GetInstance ().ConvNumToStr (GameDataManager.GetInstance ().GetMaxTradeValue (UserDataManager.GetInstance ().Building.GetBuildingLevel (11)));
	}
	/// <summary>
	/// The enabling branches zero the slider through ActiveSlider and then call the slider callback
	/// at 0, so the labels show the 100-food lot. The disabling branches clear the labels and zero
	/// and lock the slider.
	/// </summary>
	void SetTab2()
	{
		//buy
		if (IsBuy) {																									//구매가능 상태
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BUYOUT_TIPS").text = string.Empty;				//알림메세지
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BUY_BUYTITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_BUY_BUYTITLE");		//구매 제목 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BUY_TITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_BUY_TITLE");			//구매 활성화
			ActiveSlider(BuySlider);																					//슬라이더 활성화

		
			ActiveButton("FoodBuyButton");																				//구매버튼 활성화

			// This must follow ActiveSlider and relies on IsBuy, so TradeCheck has to have run
			// first.
			OnBuySlider (0);																							//슬라이더 0으로

		} else {
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BUYOUT_TIPS").text = GameDataManager.GetInstance().GetLang("UI_MARKET_BUYOUT_TIPS");	//알림메시지 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BUY_BUYTITLE").text = string.Empty;				//구매 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BUY_TITLE").text = string.Empty;					//구매 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodBuyMinText").text = string.Empty;						//슬라이더 최소것 없앰
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodBuyMaxText").text = string.Empty;						//슬라이더 최대것 없앰
			UnActiveSlider(BuySlider);																					//슬라이더 비활성화

			UnActiveButton("FoodBuyButton");																			//구매버튼 비활성화
		}
		//sell
		if (IsSell) {																									//판매 가능상태 
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_SEILOUT_TIPS").text = string.Empty;				//알림메시지 없앰
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SEIL_SELLED").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_SEIL_SELLED");	//판매 텍스트 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SEIL_SELLTITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_SEIL_SELLTITLE");//판매 제목 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMinText").text = string.Empty;						//슬라이더 최소 텍스트 비움
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMaxText").text = string.Empty;						//슬라이더 최대 텍스트 비움
			ActiveSlider(SellSlider);																					//슬라이더 활성화
			ActiveButton("FoodSellButton");																				//판매버튼 활성화
			OnSellSlider(0);																							//슬라이더 초기화
		} else {
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_SEILOUT_TIPS").text = GameDataManager.GetInstance().GetLang("UI_MARKET_SEILOUT_TIPS");	//알림 진입
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SEIL_SELLED").text = string.Empty;				//판매 제목 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SEIL_SELLTITLE").text = string.Empty;				//판매 가능 제목 제거
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMinText").text = string.Empty;						//슬라이더 최소값
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMaxText").text = string.Empty;						//슬라이더 최대값
			UnActiveSlider(SellSlider);																					//슬라이더 비활성화

			UnActiveButton("FoodSellButton");																			//판매 버튼 비활성화
		}
	}
	/// <summary>
	/// Maps the slider value val onto a food amount: 0 gives the 100 lot and 1 gives the cap.
	/// </summary>
	public void OnBuySlider(float val)
	{
		if (!IsBuy) {	return;	}

		//구매할 수 있는 총량
		int vCanBuy =	GameDataManager.GetInstance ().GetMaxTradeValue(UserDataManager.GetInstance ().Building.GetBuildingLevel(11)) - UserDataManager.GetInstance ().Player.GetTradeValue();	

		// If the coins cannot pay for the whole remaining limit, the cap drops to the food the
		// coins can buy. Example: price 1.5, limit left 1000, coins 600. The full cost is 1500,
		// which is more than 600, so the cap becomes 400.
		int vMaxPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * vCanBuy);											//최대 코팡
		if (UserDataManager.GetInstance ().Player.GetCoin () < vMaxPrice)	{																//가진 코팡 < 최대 코팡
			vCanBuy = (int)(UserDataManager.GetInstance ().Player.GetCoin () / UserDataManager.GetInstance ().Player.GetCurrentPrices ());			//구입할 수 있는 식량 < 살 수 있는 식량
		}

		int vCouponPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (100));										//식량 100개를 구매했을 때 지불하게 되는 코팡

		int vMinValue = 100;

		// The cap is then bounded by free storage; with 2000 free it stays at 400.
		vCanBuy = System.Math.Min (vCanBuy, UserDataManager.GetInstance ().Player.GetMaxFood () - UserDataManager.GetInstance ().Player.GetFood ());
		// vSlValue is the extra food above the 100 lot. At val 0.5 with a cap of 400 it is
		// (400-100)*0.5 = 150.
		float vSlValue = (vCanBuy - vMinValue) * val;																						

		// Cost is the truncated price of the extra food plus the lot cost: (int)(1.5*150) + 150 =
		// 375 coins for 250 food.
		int vMinPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * vSlValue) + vCouponPrice;						//구매시 드는 비용 코팡 * 슬라이더 밸류
		int vMaxFood = (int)(vSlValue + vMinValue);

		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodBuyMinText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_GOLD, Util.CommonUtil.GetInstance ().ConvNumToStr (vMinPrice));												//최소 코팡
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodBuyMaxText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_FOOD, Util.CommonUtil.GetInstance ().ConvNumToStr (vMaxFood));																//구매 할 식량
		BuyFoodValue = vMaxFood;																											//구입 할 밸류
	}
	public void OnSellSlider(float val)
	{
		if (!IsSell) {	return;	}

		int vCanSell = GameDataManager.GetInstance ().GetMaxTradeValue(UserDataManager.GetInstance ().Building.GetBuildingLevel(11)) - UserDataManager.GetInstance ().Player.GetTradeValue();
		// The sell cap is the smallest of the remaining daily limit, the food held and the food
		// the free coin space can pay for.
		vCanSell = System.Math.Min (vCanSell, (int)((UserDataManager.GetInstance ().Player.GetMaxCoin () - UserDataManager.GetInstance ().Player.GetCoin ()) / UserDataManager.GetInstance ().Player.GetCurrentPrices ()));
		// The cap is finally bounded by the food actually held.
		if (UserDataManager.GetInstance ().Player.GetFood () < vCanSell) {vCanSell = UserDataManager.GetInstance ().Player.GetFood ();}	//판매 가능한 수가 식량보유량보다 클 때 

		int vMinValue = 100;																								//최소 판매 식량
		int vCouponPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (100));										//식량 100개를 판매했을 때 지불해줌

		// Example: price 2, limit left 800, free coins 1000, food 300. The cap is min(800, 500,
		// 300) = 300. At val 1 the extra is 200, so 300 food sells for (int)(2*200) + 200 = 600
		// coins.
		float vSlValue = (vCanSell - vMinValue) * val;
		int vSellFood = (int)(vSlValue + vMinValue);
		int vGetCoupon = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * vSlValue) + vCouponPrice;
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMinText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_FOOD, Util.CommonUtil.GetInstance ().ConvNumToStr (vSellFood));			//판매할 식량
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "FoodSellMaxText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_GOLD, Util.CommonUtil.GetInstance ().ConvNumToStr (vGetCoupon));			//받을 코팡
		SellFoodValue = vSellFood;																											//판매식량
	}
	/// <summary>
	/// Same mapping as OnBuySlider, but the daily limit is not consulted and every coin figure is
	/// doubled.
	/// </summary>
	public void OnBlackSlider(float val)
	{
		if (!IsBlackBuy) {	return;	}

		int vCanBuy =	UserDataManager.GetInstance ().Player.GetMaxFood() - UserDataManager.GetInstance ().Player.GetFood ();		//식량 최대량 - 식량 보유량
		// Coins divided by twice the price give the food affordable at the doubled rate; with
		// price 1.5 and 900 coins that is 300.
		double vMaxPrice = UserDataManager.GetInstance ().Player.GetCoin () / (UserDataManager.GetInstance ().Player.GetCurrentPrices () * 2);	//보유 코팡 / 2배 코팡 = 최대 가능 식량
		vCanBuy = System.Math.Min (vCanBuy, (int) vMaxPrice);																			//식량 최대량이랑 최대가능을 비교해서 적은 것을 선택
			
		int vCouponPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (100));									//식량 100개를 구매했을 때 지불하게 되는 코팡

		int vMinValue = 100;

		float vSlValue = (vCanBuy - vMinValue) * val;

		// The doubling is applied after truncation. With a cap of 300 at val 1, (int)(1.5*200 +
		// 150)*2 = 900, which is all the coins.
		int vMinPrice =((int) (UserDataManager.GetInstance ().Player.GetCurrentPrices () * vSlValue + vCouponPrice)) *2;					//최소 구매 가격 * 2배
		int vMaxFood = (int)(vSlValue + vMinValue);

		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMinText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_GOLD, Util.CommonUtil.GetInstance ().ConvNumToStr (vMinPrice));
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMaxText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_FOOD, Util.CommonUtil.GetInstance ().ConvNumToStr (vMaxFood));
		BlackFoodValue = vMaxFood;																											//구입 할 밸류
	}
	public void OnBlackSellSlider(float val)
	{
		if (!IsBlackSell) {	return;	}

		// vCanSell starts as free coin space in coins. It is bounded by the coins that all held
		// food would fetch at half price, and then converted back to food by multiplying by 2 and
		// dividing by the price.
		int vCanSell = UserDataManager.GetInstance ().Player.GetMaxCoin () - UserDataManager.GetInstance ().Player.GetCoin ();
		double vMaxPrice = UserDataManager.GetInstance ().Player.GetFood () * UserDataManager.GetInstance ().Player.GetCurrentPrices () / 2;
		vCanSell = System.Math.Min (vCanSell, (int) vMaxPrice);																			//판매가능한 식량보다 클 경우
		// Example: price 2, free coins 300, food 1000. Half-price value is 1000, the minimum is
		// 300 coins, and 300*2/2 gives 300 food.
		vCanSell = (int)(vCanSell * 2 / UserDataManager.GetInstance ().Player.GetCurrentPrices ());										//판매량(두배 계산)

		int vCouponPrice = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * (100));									//식량 100개를 판매했을 때 지불해줌

		int vMinValue = 100;																											//최소 판매 식량

		float vSlValue = (vCanSell - vMinValue) * val;
		int vSellFood = (int)(vSlValue + vMinValue);
		// The payout is halved with integer division. In the example at val 1 the extra is 200, so
		// (int)(400 + 200)/2 = 300 coins, exactly the free space.
		int vGetCoupon = (int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * vSlValue + vCouponPrice) / 2;

		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMinText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_FOOD, Util.CommonUtil.GetInstance ().ConvNumToStr (vSellFood));
		Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMaxText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_GOLD, Util.CommonUtil.GetInstance ().ConvNumToStr (vGetCoupon));

		BlackSellFoodValue = vSellFood;																									//판매식량
	}
	/// <summary>
	/// The buy side writes the position-0 labels directly, 200 times the price for 100 food,
	/// instead of calling OnBlackSlider(0). BlackFoodValue therefore stays at the 100 set by
	/// CheckBlack until the slider moves.
	/// </summary>
	void SetTab3()
	{
		if (IsBlackBuy) {
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BLACKBUYOUT_TIPS").text = string.Empty;				//알림메세지
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BLACKBUY_BUYTITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_BUY_BUYTITLE");	//구매 제목 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BLACKBUY_TITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_BUY_TITLE");			//구매 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMinText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_GOLD, Util.CommonUtil.GetInstance ().ConvNumToStr ((int)(UserDataManager.GetInstance ().Player.GetCurrentPrices () * 200)));		//슬라이더 0
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMaxText").text = Util.CommonUtil.GetInstance ().ConvTagMsg (UI_MSGBOX_COMMON_FOOD, 100);								//슬라이더 1

			ActiveSlider(BlackSlider);																					//슬라이더 활성화
			ActiveButton("GrundFoodBuyButton");																			//구매버튼 활성화
		} else {
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BLACKBUYOUT_TIPS").text = GameDataManager.GetInstance().GetLang("UI_MARKET_BLACKBUYOUT_TIPS");	//알림메시지 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BLACKBUY_BUYTITLE").text = string.Empty;			//구매 제목 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_BLACKBUY_TITLE").text = string.Empty;				//구매 제목 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMinText").text = string.Empty;				//슬라이더 0 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodBuyMaxText").text = string.Empty;				//슬라이더 1 비활성화
			UnActiveSlider(BlackSlider);																			//슬라이더 비활성화

			UnActiveButton("GrundFoodBuyButton");																	//구매버튼 비활성화
		}
		//sell
		if (IsBlackSell) {																							//판매 가능상태 
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BLACKSELLOUT_TIPS").text = string.Empty;		//알림메시지 없앰
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SELL_TITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_SEIL_SELLTITLE");	//판매 텍스트 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SELL_SELLTITLE").text = GameDataManager.GetInstance().GetLang("UI_BAZZZR_SEIL_SELLED");	//판매 제목 활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMinText").text = string.Empty;		//슬라이더 최소 텍스트 비움
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMaxText").text = string.Empty;		//슬라이더 최대 텍스트 비움
			ActiveSlider(BlackSellSlider);																			//슬라이더 활성화
			ActiveButton("GrundFoodSellButton");																	//판매버튼 활성화
			// The sell side fills its labels and resets BlackSellFoodValue through the callback,
			// as SetTab2 does.
			OnBlackSellSlider(0);																					//슬라이더 초기화
		} else {
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_MARKET_BLACKSELLOUT_TIPS").text = GameDataManager.GetInstance().GetLang("UI_MARKET_SEILOUT_TIPS");	//알림 진입
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SELL_TITLE").text = string.Empty;		//판매 텍스트 비활성화
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "UI_BAZZZR_SELL_SELLTITLE").text = string.Empty;	//판매 가능 제목 제거
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMinText").text = string.Empty;		//슬라이더 최소값
			Util.CommonUtil.GetInstance ().GetLabel (_lbs, "GrundFoodSellMaxText").text = string.Empty;		//슬라이더 최대값
			UnActiveSlider(BlackSellSlider);																		//슬라이더 비활성화

			UnActiveButton("GrundFoodSellButton");																	//판매 버튼 비활성화
		}
	}

	/// <summary>
	/// Sends the stored amount for the pressed button. The server's reply then triggers one of the
	/// handlers above, which rechecks and redraws. Any other button only plays the click sound.
	/// </summary>
	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance ().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

		if (go.name == "FoodBuyButton") 				
		{
			SMSendManager.GetInstance ().RequestMarketBuy (BuyFoodValue);
		}
		else if (go.name == "FoodSellButton") 
		{
			SMSendManager.GetInstance ().RequestMarketSell (SellFoodValue);
		}
		else if (go.name == "GrundFoodBuyButton") 
		{
			// Black buy and black sell share one request; the second argument is 0 for buying and
			// 1 for selling.
			SMSendManager.GetInstance ().RequestMarketBlack (BlackFoodValue,0);
		}
		else if (go.name == "GrundFoodSellButton") 
		{
			SMSendManager.GetInstance ().RequestMarketBlack (BlackSellFoodValue,1);
		}

	}
	void ActiveButton(string btnname)
	{
		Util.CommonUtil.GetInstance ().GetImgButton (_imgBtns, btnname).isEnabled = true;
	}
	void UnActiveButton(string btnname)
	{
		Util.CommonUtil.GetInstance ().GetImgButton (_imgBtns, btnname).isEnabled = false;
	}
	/// <summary>
	/// Enables the slider and every child collider so it takes input again, then resets its
	/// position to 0.
	/// </summary>
	void ActiveSlider(UISlider sliderobj)
	{
		sliderobj.enabled = true;
		
		BoxCollider[] bcs = sliderobj.GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider bc in bcs) 
		{
			bc.enabled = true;
		}

		sliderobj.sliderValue = 0;
	}
	/// <summary>
	/// Resets the position before disabling, so a later ActiveSlider starts from 0 as well.
	/// </summary>
	void UnActiveSlider(UISlider sliderobj)
	{
		sliderobj.sliderValue = 0;
		sliderobj.enabled = false;
		BoxCollider[] bcs = sliderobj.GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider bc in bcs) 
		{
			bc.enabled = false;
		}
	}

	/// <summary>
	/// Hiding the tab destroys it, so the tab is never reused. A new instance runs Awake again,
	/// including the market info request.
	/// </summary>
	void OnDisable()
	{	Destroy(gameObject);	}

	/// <summary>
	/// Removes the five handlers added in AddEvent, so the shared dispatcher keeps no reference to
	/// a destroyed tab.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketInfoEvent -= OnScMarketInfoEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBuyFoodEvent -= OnScMarketBuyFoodEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketSellFoodEvent -= OnScMarketSellFoodEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBlackEvent -= OnScMarketBlackEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance ().ScMarketBlackSellEvent -= OnScMarketBlackSellEvent;

		_imgBtns = null;
		_lbs = null;
	}
}
