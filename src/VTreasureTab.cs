/*
 * Drives a treasure box tab with twenty box buttons, twenty item views showing box contents, and a
 * reset button paid in coins. A box opens for free or for points. Start caches child components,
 * wires click handlers and numbers the boxes and items. It also subscribes SetJarData to three
 * network events. SetJarData pulls counts, open flags and items from the player data, and
 * ResetData then redraws labels, boxes and items in that order. OnClick sends open or reset
 * requests, and a confirmation popup calls OnBuyBoxOpen, which reads the box and price that
 * OnClick stored in fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.UserData.vo;
using Util;
using EventDispatcher;

public class VTreasureTab : MonoBehaviour 
{
	private VBtnTreasureBox[] _tBoxBtns;
	private VTreasureBoxItem[] _tBoxItems;
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	
	/// <summary>
	/// Daily counters, read again from the player data on every SetJarData call. The buy and reset
	/// counts pick the next price row, and the free count decides whether a box opens without a
	/// popup.
	/// </summary>
	private int _dayFreeCount;
	private int _dayBuyCount;
	private int _dayInitCount;
	
	private string _strHaveTreasureCount;
	private string _strTreasureGoldOpen;
	private string _strCOST_COIN;
	private int _costPoint;
	private string _strERROR_20001;
	
	private List<VoUdJarItem> _listJarItemData;
	/// <summary>
	/// Open flag per box, where index i belongs to the box whose Idx is i + 1.
	/// </summary>
	private bool[] _listJarOpenState;
	/// <summary>
	/// Idx of the box chosen in OnClick, kept for OnBuyBoxOpen; -1 means none, and every refresh or
	/// new click clears it.
	/// </summary>
	private int _selectBtnId;
	
	void Start () 
	{	
		_costPoint = 0;
		_selectBtnId = -1;

		// Collected from the whole child hierarchy, so these arrays hold the views in hierarchy
		// order, not Idx order; SetBox matches buttons by Idx for that reason.
		_tBoxBtns = gameObject.GetComponentsInChildren<VBtnTreasureBox>();
		_tBoxItems = gameObject.GetComponentsInChildren<VTreasureBoxItem>();
		
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		
		GameDataManager.GetInstance().SetLang(_lbs);
		
		foreach(UIImageButton imgBtn in _imgBtns){
			// Image buttons and box buttons share OnClick, which tells them apart by object name.
			UIEventListener.Get(imgBtn.gameObject).onClick += OnClick;
		}
		
		foreach(VBtnTreasureBox tBoxBtn in _tBoxBtns){
			UIEventListener.Get(tBoxBtn.gameObject).onClick += OnClick;
		}

//보물박스는 20개다 항상 20개..
		_strHaveTreasureCount = GameDataManager.GetInstance().GetLang("HaveTreasureCount");
		_strTreasureGoldOpen = GameDataManager.GetInstance().GetLang("TreasureGoldOpen");
		_strERROR_20001 = GameDataManager.GetInstance().GetLang("ERROR_20001");
		_strCOST_COIN = GameDataManager.GetInstance().GetLang("COST_COIN");

		//보물박스 인덱스 
		transform.Find("Tap1/TreasureList/TreasureBtn1").gameObject.GetComponent<VBtnTreasureBox>().Idx = 1;
		transform.Find("Tap1/TreasureList/TreasureBtn2").gameObject.GetComponent<VBtnTreasureBox>().Idx = 2;
		transform.Find("Tap1/TreasureList/TreasureBtn3").gameObject.GetComponent<VBtnTreasureBox>().Idx = 3;
		transform.Find("Tap1/TreasureList/TreasureBtn4").gameObject.GetComponent<VBtnTreasureBox>().Idx = 4;
		transform.Find("Tap1/TreasureList/TreasureBtn5").gameObject.GetComponent<VBtnTreasureBox>().Idx = 5;			
		transform.Find("Tap1/TreasureList/TreasureBtn6").gameObject.GetComponent<VBtnTreasureBox>().Idx = 6;
		transform.Find("Tap1/TreasureList/TreasureBtn7").gameObject.GetComponent<VBtnTreasureBox>().Idx = 7;
		transform.Find("Tap1/TreasureList/TreasureBtn8").gameObject.GetComponent<VBtnTreasureBox>().Idx = 8;
		transform.Find("Tap1/TreasureList/TreasureBtn9").gameObject.GetComponent<VBtnTreasureBox>().Idx = 9;
		transform.Find("Tap1/TreasureList/TreasureBtn10").gameObject.GetComponent<VBtnTreasureBox>().Idx = 10;
		transform.Find("Tap1/TreasureList/TreasureBtn11").gameObject.GetComponent<VBtnTreasureBox>().Idx = 11;
		transform.Find("Tap1/TreasureList/TreasureBtn12").gameObject.GetComponent<VBtnTreasureBox>().Idx = 12;
		transform.Find("Tap1/TreasureList/TreasureBtn13").gameObject.GetComponent<VBtnTreasureBox>().Idx = 13;
		transform.Find("Tap1/TreasureList/TreasureBtn14").gameObject.GetComponent<VBtnTreasureBox>().Idx = 14;
		transform.Find("Tap1/TreasureList/TreasureBtn15").gameObject.GetComponent<VBtnTreasureBox>().Idx = 15;
		transform.Find("Tap1/TreasureList/TreasureBtn16").gameObject.GetComponent<VBtnTreasureBox>().Idx = 16;
		transform.Find("Tap1/TreasureList/TreasureBtn17").gameObject.GetComponent<VBtnTreasureBox>().Idx = 17;
		transform.Find("Tap1/TreasureList/TreasureBtn18").gameObject.GetComponent<VBtnTreasureBox>().Idx = 18;
		transform.Find("Tap1/TreasureList/TreasureBtn19").gameObject.GetComponent<VBtnTreasureBox>().Idx = 19;
		transform.Find("Tap1/TreasureList/TreasureBtn20").gameObject.GetComponent<VBtnTreasureBox>().Idx = 20;
		
		//보물박스 상품 인덱스
		transform.Find("Tap2/GotItemList/Item1").gameObject.GetComponent<VTreasureBoxItem>().Idx = 1;
		transform.Find("Tap2/GotItemList/Item2").gameObject.GetComponent<VTreasureBoxItem>().Idx = 2;
		transform.Find("Tap2/GotItemList/Item3").gameObject.GetComponent<VTreasureBoxItem>().Idx = 3;
		transform.Find("Tap2/GotItemList/Item4").gameObject.GetComponent<VTreasureBoxItem>().Idx = 4;
		transform.Find("Tap2/GotItemList/Item5").gameObject.GetComponent<VTreasureBoxItem>().Idx = 5;			
		transform.Find("Tap2/GotItemList/Item6").gameObject.GetComponent<VTreasureBoxItem>().Idx = 6;
		transform.Find("Tap2/GotItemList/Item7").gameObject.GetComponent<VTreasureBoxItem>().Idx = 7;
		transform.Find("Tap2/GotItemList/Item8").gameObject.GetComponent<VTreasureBoxItem>().Idx = 8;
		transform.Find("Tap2/GotItemList/Item9").gameObject.GetComponent<VTreasureBoxItem>().Idx = 9;
		transform.Find("Tap2/GotItemList/Item10").gameObject.GetComponent<VTreasureBoxItem>().Idx = 10;
		transform.Find("Tap2/GotItemList/Item11").gameObject.GetComponent<VTreasureBoxItem>().Idx = 11;
		transform.Find("Tap2/GotItemList/Item12").gameObject.GetComponent<VTreasureBoxItem>().Idx = 12;
		transform.Find("Tap2/GotItemList/Item13").gameObject.GetComponent<VTreasureBoxItem>().Idx = 13;
		transform.Find("Tap2/GotItemList/Item14").gameObject.GetComponent<VTreasureBoxItem>().Idx = 14;
		transform.Find("Tap2/GotItemList/Item15").gameObject.GetComponent<VTreasureBoxItem>().Idx = 15;
		transform.Find("Tap2/GotItemList/Item16").gameObject.GetComponent<VTreasureBoxItem>().Idx = 16;
		transform.Find("Tap2/GotItemList/Item17").gameObject.GetComponent<VTreasureBoxItem>().Idx = 17;
		transform.Find("Tap2/GotItemList/Item18").gameObject.GetComponent<VTreasureBoxItem>().Idx = 18;
		transform.Find("Tap2/GotItemList/Item19").gameObject.GetComponent<VTreasureBoxItem>().Idx = 19;
		transform.Find("Tap2/GotItemList/Item20").gameObject.GetComponent<VTreasureBoxItem>().Idx = 20;

//jarTable delegate 등록 
		NetworkEventDispatcher.GetInstance().ScInitJarTableEvent += SetJarData;
		NetworkEventDispatcher.GetInstance().ScJarInfoEvent += SetJarData;
		//jarOpen 후 다시그림 
		NetworkEventDispatcher.GetInstance().ScJarOpenEvent += SetJarData;
		
		// If the jar table is not loaded yet, the reply to this request fires ScJarInfoEvent and
		// so reaches SetJarData; otherwise the cached data is drawn at once. This runs after the
		// Idx values above are assigned, so any redraw sees them.
		if(!GameDataManager.GetInstance().IsLoadComplateJarTable)
		{
			SMSendManager.GetInstance ().RequestJarInfo ();
		}
		else
		{
			SetJarData ();
		}
	}
	
	void SetJarData()
	{
		_selectBtnId = -1;
		//init,buy,free별 횟수 불러옴
		_dayFreeCount = UserDataManager.GetInstance().Player.GetFreeJarCount();
		_dayBuyCount = UserDataManager.GetInstance().Player.GetJarCountOfBuy();
		_dayInitCount = UserDataManager.GetInstance().Player.GetJarCountOfInit();
		
		_listJarOpenState = UserDataManager.GetInstance().Player.GetJarOpenState();
		
	//JarPN에 맞게 아이템 넣어 놓은것 
		_listJarItemData = UserDataManager.GetInstance().Player.GetJarPN();
		
		ResetData();
	}
	
	void ResetData()
	{
		SetCountLabel();
		SetBox();
		SetItem();
	}
	
	void SetCountLabel()
	{
		string strMsg = CommonUtil.GetInstance().ConvTagMsg(_strHaveTreasureCount, _dayFreeCount);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_HaveTreasureCount").text = strMsg;

		// The reset price comes from the spend row after today's reset count, so after two resets
		// the label shows InitJarCoin of row 3. OnClick uses the same row for its coin check.
		int coin = GameDataManager.GetInstance().GetSpendData(_dayInitCount + 1).InitJarCoin;
		string costCoin = CommonUtil.GetInstance().ConvTagMsg(_strCOST_COIN, coin);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_CostCoin").text = costCoin;
	}
	
	void OnClick(GameObject go)
	{
		_selectBtnId = -1;
		
		// Only an unopened box starts an open; clicks on open boxes leave _selectBtnId at -1.
		if(go.name.Contains("TreasureBtn") && go.GetComponent<VBtnTreasureBox>() != null){
			
			if(!go.GetComponent<VBtnTreasureBox>().IsOpen){	//열려있는지여부
				
				_selectBtnId = go.GetComponent<VBtnTreasureBox>().Idx;
				//무료이면 무료로
				if(_dayFreeCount > 0 ){
					// While free opens remain, the request goes out at once with the paid flag
					// false, and the ScJarOpenEvent reply redraws through SetJarData.
					SMSendManager.GetInstance().RequestJarOpen(_selectBtnId, false);
				}else{
					//골드에서 금액을정해준다 
					_costPoint = GameDataManager.GetInstance().GetSpendData(_dayBuyCount + 1).OpenJarPrice;
					// The price comes from row _dayBuyCount + 1, for example the fourth row after
					// three bought opens. ConvTagMsg puts it into the template, and the current
					// point balance replaces {2}. The request is sent only if the player confirms,
					// through OnBuyBoxOpen.
					string msg = CommonUtil.GetInstance().ConvTagMsg(_strTreasureGoldOpen, _costPoint ).Replace("{2}",UserDataManager.GetInstance().Player.GetPoint().ToString());
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, OnBuyBoxOpen);					

				}
				
			}
		}
		//자기돈으로 초기화 하는것
		if(go.name == "TreasureResetBtn"){
			
			// Coins are checked here before the reset request, using the same spend row as the
			// cost label.
			int coin = GameDataManager.GetInstance().GetSpendData(_dayInitCount + 1).InitJarCoin;
			if(UserDataManager.GetInstance().Player.GetCoin() >= coin)
			{
				SMSendManager.GetInstance ().RequestInitJarTable ();
			}
			else
			{
				//해당아이템이 부족합니다
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_50703"), string.Empty, null);					
			}
		}
	}
	
	void OnBuyBoxOpen(){
		
		// Points are checked again at confirmation time, against the price OnClick stored.
		int point = UserDataManager.GetInstance().Player.GetPoint();
		if( point >= _costPoint){
			
			//선택한 박스 오픈 요청
			if(_selectBtnId > 0){
				// _selectBtnId is positive only when OnClick chose a closed box. A refresh between
				// the click and the confirmation resets it to -1, and the error popup shows
				// instead.
				SMSendManager.GetInstance ().RequestJarOpen (_selectBtnId, true);
			}else{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("ERROR_10101"), string.Empty, null);					
			}
				
		}else{
			// With too few points, the popup's callback buyGold opens large popup 36.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, _strERROR_20001, string.Empty, buyGold);
		}
	}
	
	void buyGold(){
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	
	void SetBox()
	{
		// All boxes are closed first, so a box that was open before a reset is not left drawn
		// open.
		foreach (VBtnTreasureBox btn in _tBoxBtns) {
			
			btn.SetClose();
		}
		
		for(int i = 0; i < _listJarOpenState.Length;  i++){
			
			if(_listJarOpenState[i]){
				// For example, _listJarOpenState[4] true opens the button whose Idx is 5; a flag
				// with no matching button changes nothing.
				int idx = i + 1;
				foreach (VBtnTreasureBox btn in _tBoxBtns) {
					
					if(btn.Idx == idx){
						btn.SetOpen();
					}
				}
			}
		}
	}
	
	void SetItem()
	{
		// Item views are filled by array position, so the item list needs at least as many entries
		// as there are item views.
		for(int i = 0; i < _tBoxItems.Length;  i++ )
		{
			_tBoxItems[i].SetItem(_listJarItemData[i]);					
		}			
	}
	
	void OnDisable()
	{
		// Disabling the tab destroys it, so showing it again needs a new instance with a fresh
		// Start.
		Destroy(this.gameObject);
	}
		
	void OnDestroy()
	{
		// Removing the three handlers stops the dispatcher from calling SetJarData on a destroyed
		// object.
		NetworkEventDispatcher.GetInstance().ScInitJarTableEvent -= SetJarData;
		NetworkEventDispatcher.GetInstance().ScJarInfoEvent -= SetJarData;
		NetworkEventDispatcher.GetInstance().ScJarOpenEvent -= SetJarData;
		
		_tBoxBtns = null;
		_tBoxItems = null;
		
		_lbs = null;
		_imgBtns = null;
	}
}
