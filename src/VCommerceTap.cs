using UnityEngine;
using System.Collections.Generic;



using EventDispatcher;
using Util;
using Model.UserData.vo;

public class VCommerceTap : MonoBehaviour
{

	UIImageButton[] _imgBtns;
		UILabel[] _lbs;		
		UISprite[] _sps;	
		UICheckbox[] _checkboxs;

	
	

	public GameObject DisableReciveTradeTabGO2;
	public GameObject ActiveReciveTradeTabGO;
	public GameObject ActiveSendTradeTabGO;
	public GameObject DisableReciveTradeTabGO;
	public GameObject DisableSendTradeTabGO;
	UILabel _txtTab2Area;
	UILabel _txtTab2Level;
	UILabel _txtTab2Name;
	UILabel _txtTab2getGoldCount;
	UILabel _txtTab2ActiveMax;
	UILabel _txtTab2ActiveCurrent;
	UILabel _txtTab2DisableMax;
	UILabel _txtTab2DisableCurrent;
	

	UILabel _txtTab3Area;
	UILabel _txtTab3Level;
	UILabel _txtTab3Name;
	UILabel _txtTab3getGoldCount;
	UILabel _txtTab3ActiveMax;
	UILabel _txtTab3ActiveCurrent;
	UILabel _txtTab3DisableMax;
	UILabel _txtTab3DisableCurrent;
	
	bool _bSendTrade;
	bool _bReciveTrade;

	VoUdTradeDealer _currentReceiveTradeData;
	List<VoUdTradeDealer> _receiveTradeDataList;
	VoUdTradeDealer _currentSendTradeData;

	#region MonoBehaviour 함수
	void Awake()
	{
		_receiveTradeDataList = new List<VoUdTradeDealer>();
		_imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_sps = this.gameObject.GetComponentsInChildren<UISprite>();
		_checkboxs = this.gameObject.GetComponentsInChildren<UICheckbox>();

		_txtTab2Area = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_AreaText");
		_txtTab2Level = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_LevelText");
		_txtTab2Name = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_NameText");
		_txtTab2getGoldCount = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_StipendText");  
		_txtTab2ActiveMax = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_TraderMaxText");
		_txtTab2ActiveCurrent = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Active_TraderMinText");
		_txtTab2DisableMax = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Disable_TraderMaxText");
		_txtTab2DisableCurrent = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab2_Disable_TraderMinText");

		_txtTab3Area = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_AreaText");
		_txtTab3Level = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_LevelText");
		_txtTab3Name = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_NameText");
		_txtTab3getGoldCount = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_StipendText");
		_txtTab3ActiveMax = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_TraderMaxText");
		_txtTab3ActiveCurrent = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Active_TraderMinText");
		_txtTab3DisableMax = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Disable_TraderMaxText");
		_txtTab3DisableCurrent = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Tab3_Disable_TraderMinText");

		foreach (UICheckbox item in _checkboxs)
		{
			UIEventListener.Get(item.gameObject).onClick += OnTouchWaitList;
		}
		foreach (UIImageButton item in _imgBtns)
		{
			UIEventListener.Get(item.gameObject).onClick += OnTouchBtn;
		}

		ActiveReciveTradeTabGO.SetActive(false);
		DisableReciveTradeTabGO2.SetActive(false);
		ActiveSendTradeTabGO.SetActive(false);
		DisableReciveTradeTabGO.SetActive(false);
		DisableSendTradeTabGO.SetActive(false);

		GameDataManager.GetInstance().SetLang(_lbs);

		SMSendManager.GetInstance().RequestTradeInfo();

		NetworkEventDispatcher.GetInstance().ScTradeInfor += OnResultTradeInfor;
		NetworkEventDispatcher.GetInstance().ScTradeSendCancel += OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReciveAccept += OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReceiveRefuse += OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeForceTrade += OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReceive += OnReceiveTrade; 
		NetworkEventDispatcher.GetInstance().ScTradeSendAccept += OnReceiveTrade;
		NetworkEventDispatcher.GetInstance().ScTradeSendRefuse += OnReceiveTradeRefuse;
		NetworkEventDispatcher.GetInstance().ScTradeReceiveCancel += OnReceiveCancle;
	}

	

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
	void OnDestroy()
	{
		NetworkEventDispatcher.GetInstance().ScTradeInfor -= OnResultTradeInfor;
		NetworkEventDispatcher.GetInstance().ScTradeSendCancel -= OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReciveAccept -= OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReceiveRefuse -= OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeForceTrade -= OnTradRequest;
		NetworkEventDispatcher.GetInstance().ScTradeReceive -= OnReceiveTrade;
		NetworkEventDispatcher.GetInstance().ScTradeSendAccept -= OnReceiveTrade;
		NetworkEventDispatcher.GetInstance().ScTradeSendRefuse -= OnReceiveTradeRefuse;
		NetworkEventDispatcher.GetInstance().ScTradeReceiveCancel -= OnReceiveCancle;

		_txtTab2Area = null;
		_txtTab2Level = null;
		_txtTab2Name = null;
		_txtTab2getGoldCount = null;
		_txtTab2ActiveMax = null;
		_txtTab2ActiveCurrent = null;
		_txtTab2DisableMax = null;
		_txtTab2DisableCurrent = null;
		DisableReciveTradeTabGO2 = null;

		_txtTab3Area = null;
		_txtTab3Level = null;
		_txtTab3Name = null;
		_txtTab3getGoldCount = null;
		_txtTab3ActiveMax = null;
		_txtTab3ActiveCurrent = null;
		_txtTab3DisableMax = null;
		_txtTab3DisableCurrent = null;
		foreach(UICheckbox item in _checkboxs)
		{
			UIEventListener.Get(item.gameObject).onClick -= OnTouchWaitList;
		}
		foreach (UIImageButton item in _imgBtns)
		{
			UIEventListener.Get(item.gameObject).onClick -= OnTouchBtn;
		}
		
		
		_receiveTradeDataList.Clear();
		_receiveTradeDataList = null;
		_currentReceiveTradeData =null;
		_currentSendTradeData = null;

		_imgBtns = null;
		_lbs = null;
		_sps = null;
		_checkboxs = null;
	}

	public void OnReceiveTradeRefuse()
	{ 
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("UI_TRADE_REFUSE"),false);
		SMSendManager.GetInstance().RequestTradeInfo();
	}
	
	public void OnReceiveTrade()
	{
		SMSendManager.GetInstance().RequestTradeInfo();
	}
    public void OnReceiveCancle()
    {
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("UI_TRADE_CANCLE"), false);
        SMSendManager.GetInstance().RequestTradeInfo();
    }
	public void OnReceiveTrade(int coin, int dnt)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2, false);
        string s = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TRADE_SUCCESS"), Util.CommonUtil.GetInstance().ConvNumToStr(coin));
		if (dnt > 0)
		{
            s += "\n\n" + GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_101").Replace("{1}", dnt.ToString());
		}
        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(s, false);

		SMSendManager.GetInstance().RequestTradeInfo();
	}
	public void OnTouchWaitList(GameObject go)
	{
		VbtnTradeWaitList waitTrade = go.GetComponent<VbtnTradeWaitList>();
		VoUdTradeDealer data = waitTrade.GetData();
		if (data != null)
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);	
			_currentReceiveTradeData = data;
			setReciveTab();
		}
	}
	void OnTouchBtn(GameObject go)
	{
		switch (go.name)
		{
			case "CARAVANBtn":	
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				SMSendManager.GetInstance().RequestTradeSend(_currentReceiveTradeData.OwnerPlayerID);		
				break;
			case "CommercCancelBtn":
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				SMSendManager.GetInstance().RequestTradeReceiveRefuse(_currentReceiveTradeData.OwnerTradeStateID);
				break;
			case "CommerceAgreeBtn":
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				SMSendManager.GetInstance().RequestTradeReceiveAccept(_currentReceiveTradeData.OwnerTradeStateID);
				break;
			case "ConquestFreeBtn":
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				SMSendManager.GetInstance().RequestTradeSendCancel();
				break;
			case "TaxCashUseBtn":
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("UI_TRADE_MSGBOX_FORCE_TRADE").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint())), string.Empty, OnForceYes);
				break;
		}

	}

	void OnForceYes()
	{
		SMSendManager.GetInstance().RequestTradeForceTrade();
	}

	void OnResultTradeInfor()
	{
		ActiveReciveTradeTabGO.SetActive(false);
		ActiveSendTradeTabGO.SetActive(false);
		DisableReciveTradeTabGO.SetActive(false);
		DisableSendTradeTabGO.SetActive(false);
		DisableReciveTradeTabGO2.SetActive(false);
		
		_bSendTrade = UserDataManager.GetInstance().Trade.GetSendDeler() == null ? false: true;
		_bReciveTrade = UserDataManager.GetInstance().Trade.GetReceiveDealerCount() > 0 ? true : false;

		if (_bSendTrade)
		{
			ActiveSendTradeTabGO.SetActive(true);
		}
		else
		{
			DisableSendTradeTabGO.SetActive(true);
		}

		if (_bReciveTrade)
		{
			_receiveTradeDataList = UserDataManager.GetInstance().Trade.GetReceiveTradeList();
			ActiveReciveTradeTabGO.SetActive(true);
		}
		else
		{
			DisableReciveTradeTabGO.SetActive(true);
			DisableReciveTradeTabGO2.SetActive(true);
		}

		setSendTab();
		setReciveTab();
		setWaitListTab();
	}
	void OnTradRequest()
	{
		SMSendManager.GetInstance().RequestTradeInfo();
	}
	void OnTradRequest(int coin, int dnt)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.ALARM_2, false);
        string s = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TRADE_SUCCESS"), coin);
		if (dnt > 0)
		{
            s += "\n\n" + GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_101").Replace("{1}", dnt.ToString());
		}
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(s, false);

		_currentReceiveTradeData = null;
		_currentSendTradeData = null;
		OnResultTradeInfor();		
	}

	#endregion

	void setSendTab() 
	{
		if (_bSendTrade)
		{
			_currentSendTradeData = UserDataManager.GetInstance().Trade.GetSendDeler();
			_txtTab3Area.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(_currentSendTradeData.ECityID).Name);
			_txtTab3Level.text = _currentSendTradeData.PlayerLevel.ToString();
			_txtTab3Name.text = _currentSendTradeData.PlayerNickName;
			_txtTab3getGoldCount.text = _currentSendTradeData.TradeProfit.ToString();			
			_txtTab3ActiveMax.text = GameDataManager.GetInstance().GetTrade(UserDataManager.GetInstance().Trade.GetTrade().BuildingLevel).SendTraderCount.ToString();
			_txtTab3ActiveCurrent.text = UserDataManager.GetInstance().Trade.GetTrade().SendCount.ToString();
		}
		else
		{
			_txtTab3DisableMax.text = GameDataManager.GetInstance().GetTrade(UserDataManager.GetInstance().Building.GetBuildingLevel(20)).SendTraderCount.ToString();
			_txtTab3DisableCurrent.text = UserDataManager.GetInstance().Trade.GetTrade().SendCount.ToString();
		}
	}

	void setReciveTab()
	{
		if (_bReciveTrade)
		{
			_currentReceiveTradeData = _currentReceiveTradeData == null ? _receiveTradeDataList[0] : _currentReceiveTradeData;
			_txtTab2Area.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(_currentReceiveTradeData.ECityID).Name);
			_txtTab2Level.text = _currentReceiveTradeData.PlayerLevel.ToString();
			_txtTab2Name.text = _currentReceiveTradeData.PlayerNickName;
			_txtTab2getGoldCount.text = _currentReceiveTradeData.TradeProfit.ToString();
			_txtTab2ActiveMax.text = GameDataManager.GetInstance().GetTrade(UserDataManager.GetInstance().Trade.GetTrade().BuildingLevel).ReceiveTraderCount.ToString();
			_txtTab2ActiveCurrent.text = UserDataManager.GetInstance().Trade.GetTrade().ReceiveCount.ToString();
		}
		else
		{
			_txtTab2DisableMax.text = GameDataManager.GetInstance().GetTrade(UserDataManager.GetInstance().Building.GetBuildingLevel(20)).ReceiveTraderCount.ToString();
			_txtTab2DisableCurrent.text = UserDataManager.GetInstance().Trade.GetTrade().ReceiveCount.ToString();
		}
	}

	void setWaitListTab()
	{
		for (int i = 0; i < _checkboxs.Length; i++ )
		{
			_checkboxs[i].gameObject.GetComponent<VbtnTradeWaitList>().Refresh();
			_checkboxs[i].gameObject.SetActive(false);
		}
		if (_bReciveTrade)
		{
			int ct = UserDataManager.GetInstance().Trade.GetReceiveDealerCount();
			if (ct > 5)
			{
				for (int i = 0; i < _checkboxs.Length; i++)
				{
					VoUdTradeDealer dealer = _receiveTradeDataList[i];
					if(dealer != null)
					{
						_checkboxs[i].gameObject.GetComponent<VbtnTradeWaitList>().SetData(_receiveTradeDataList[i]);
						_checkboxs[i].gameObject.SetActive(true);
					}
				}
			}
			else
			{
				for (int i = 0; i < ct; i++)
				{
					VoUdTradeDealer dealer = _receiveTradeDataList[i];
					if (dealer != null)
					{
						_checkboxs[i].gameObject.GetComponent<VbtnTradeWaitList>().SetData(_receiveTradeDataList[i]);
						_checkboxs[i].gameObject.SetActive(true);
					}
				}
			}
		}


	}

	void OnDisable ()
	{
		Destroy(gameObject);
	}
}
