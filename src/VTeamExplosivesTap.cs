/*
 * Builds a colony item shop tab: a paged, scrollable list of every colony item on one side and a
 * detail pane for the selected item on the other, with purchase checks before any request is sent.
 * Awake caches child UI components, localizes labels, loads message templates and subscribes to
 * the buy-result network event. Start builds the list (SetTab1), which selects the first item,
 * then fills the detail pane (SetTab2). Clicking an item changes the selection and redraws the
 * pane; the buy button checks VIP purchase caps and gold or carts, then opens a confirm popup
 * whose OK sends the request. The server's buy reply triggers SetTab2 again, and OnDestroy
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model.GameData.vo;
using Model.UserData.Dao;
using Util;

public class VTeamExplosivesTap : MonoBehaviour
{
	/// <summary>
	/// Items per slot page; the page count is the item count divided by this, rounded up.
	/// </summary>
	private const int ITEM_MAX_COUNT = 9;
	//----------------------------------------------
	private UIButton[]				_btns;
	/// <summary>
	/// Every image button under this object is routed to OnClickEvent in Awake, including the buy
	/// button named "StorageItemDownBtn".
	/// </summary>
	private UIImageButton[]			_imgBtns;
	private	UILabel[]				_lbs;
	private UISprite[]				_sps;
	//----------------------------------------------
	private List<GameObject>		_itemGrids;
	/// <summary>
	/// Every item object in list order; index 0 becomes the default selection and StopSelAni walks
	/// this list.
	/// </summary>
	private List<GameObject>		_btnItems;	
	//----------------------------------------------
	private UIPanel					_tab1Panel;
	/// <summary>
	/// Item shown in the detail pane and bought by buyItem; RemoveItems sets it to null, which the
	/// buy handler checks.
	/// </summary>
	private VColonyItem				_selectedItem;
	/// <summary>
	/// Parented to this object, unlike the scroll panel, which sits under the panel found by name.
	/// </summary>
	private GameObject				_scrollBar;
	private GameObject				_scrollPanel;
	//----------------------------------------------
	private List<VoGdColonyItem>	_ItemList;
	//----------------------------------------------
	private UISprite				_itemImage;
	
	/// <summary>
	/// Message templates whose {n} tags are filled through ConvTagMsg or Replace when the detail
	/// pane or popups are built.
	/// </summary>
	private string					_str_UI_SETTLEMENT_BUY_TOKEN1_HAVE;		//보유	: {1}
	private string					_str_UI_SETTLEMENT_BUY_TOKEN1_HAVEEXPLOIT;//보유	: {1}
	private string					_str_UI_SETTLEMENT_BUY_TOKEN1_TODAY;	//금일	: {1} / {2}
	private string					_str_UI_SETTLEMENT_BUY_TOKEN1_VIPREQUIRY;//조건	: VIP {1} 이상
	private string					_str_UI_SETTLEMENT_BUY_TOKEN1_DESP;		//설명
	private string					_str_UI_SHOP_BUY_POINT;					//{1} : Gold
	private string					_str_UI_SHOP_BUY_CART;					//{1} : cart
	/// <summary>
	/// Shown when gold is short; its popup's OK opens the gold shop.
	/// </summary>
	private string					_strERROR_20001;						//Gold가 부족합니다.
	private string					_strERR_COLONY_VIPLEVEL;
	private string					_strERR_CART;
	private string					_strUI_SETTLEMENT_BUY_TOKEN1_COUNT;
	//==============================================
	private void Awake()
	{
		_btns		= gameObject.GetComponentsInChildren<UIButton>();
		_imgBtns	= gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs		= gameObject.GetComponentsInChildren<UILabel>();
		_sps 		= gameObject.GetComponentsInChildren<UISprite>();
		//----------------------------------------------
		_tab1Panel		= GameObject.Find("VColonyItemTab").GetComponent<UIPanel>();
		_itemImage		= CommonUtil.GetInstance().GetSprite( _sps, "ItemImage" );		
		//----------------------------------------------
		GameDataManager.GetInstance().SetLang( _lbs );
		_str_UI_SETTLEMENT_BUY_TOKEN1_TODAY		= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_TODAY");
		_str_UI_SETTLEMENT_BUY_TOKEN1_VIPREQUIRY= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_VIPREQUIRY");
		_str_UI_SETTLEMENT_BUY_TOKEN1_DESP 		= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_DESP");
		_str_UI_SHOP_BUY_POINT					= GameDataManager.GetInstance().GetLang("UI_SHOP_BUY_POINT");
		_str_UI_SHOP_BUY_CART					= GameDataManager.GetInstance().GetLang("UI_SHOP_BUY_CART");
		_strERROR_20001							= GameDataManager.GetInstance().GetLang("ERROR_20001");
		_str_UI_SETTLEMENT_BUY_TOKEN1_HAVE		= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_HAVE");
		_str_UI_SETTLEMENT_BUY_TOKEN1_HAVEEXPLOIT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_HAVEEXPLOIT");
		_strERR_COLONY_VIPLEVEL					= GameDataManager.GetInstance().GetLang("ERR_COLONY_VIPLEVEL_GL");
		_strERR_CART							= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_ERROR_CART");
		_strUI_SETTLEMENT_BUY_TOKEN1_COUNT		= GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BUY_TOKEN1_COUNT");
		//----------------------------------------------
		_selectedItem = null;
		//----------------------------------------------
		foreach( UIImageButton imgBtn in _imgBtns )
		{
			// Item objects created later are hooked separately in SetTab1, so every click on this
			// tab lands in OnClickEvent.
			UIEventListener.Get(imgBtn.gameObject).onClick += OnClickEvent;
		}
		// The dispatcher is a singleton, so OnDestroy must remove this handler or the dispatcher
		// would keep calling a destroyed tab.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyColonyItemEvent += OnScBuyColonyItemEvent;
	}
	//----------------------------------------------
	private void Start()
	{
		// Order matters: SetTab2 reads _selectedItem, which only SetTab1 assigns.
		SetTab1();
		SetTab2();
	}
	//----------------------------------------------
	private void SetTab1()
	{
		// Clears objects from any earlier build so rebuilding does not stack duplicates.
		RemoveItems();
		//----------------------------------------------
		_ItemList		= GameDataManager.GetInstance().GetColonyItemAll();
		_itemGrids		= new List<GameObject>();
		_btnItems		= new List<GameObject>();
		//----------------------------------------------
		_scrollPanel	= (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/StorageItemPanel"));
		_scrollPanel.transform.parent = _tab1Panel.transform;
		_scrollPanel.transform.localScale    = new Vector3( 1.0f, 1.0f, 1.0f );
		_scrollPanel.transform.localPosition = new Vector3( -327f, 78f, -1.0f );
		//----------------------------------------------
		_scrollBar		= (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ScrollBar"));
		_scrollBar.transform.parent = transform;
		_scrollBar.transform.localScale	   = new Vector3( 1.0f, 0.5f, 1.0f );
		_scrollBar.transform.localPosition = new Vector3( -447f, -231f, 0.0f );
		//----------------------------------------------
		_scrollPanel.AddComponent<UICenterOnChild>().AddCenter = new Vector2( -120f, 11f );
		//----------------------------------------------
		int itemCount	= _ItemList.Count;
		// Integer division rounds down and the remainder check below rounds up: 20 items give 2
		// plus 1, so 3 pages, while 18 items give exactly 2.
		int gridCount	= _ItemList.Count / ITEM_MAX_COUNT;
		//----------------------------------------------
		if( (_ItemList.Count % ITEM_MAX_COUNT) > 0 )
		{
			gridCount++;
		}
		//----------------------------------------------
		for( int i = 0; i < gridCount; i++ )
		{
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/StorageTab/ItemSlot"));
	        go.transform.parent		  = _scrollPanel.transform;
			go.transform.localScale	  = new Vector3( 1.0f, 1.0f, 1.0f );
			go.transform.localPosition= new Vector3( 0.0f, 0.0f, -1.0f );
			go.name					  = "ItemSlot" + (i+1).ToString();
			//----------------------------------------------
			_itemGrids.Add(go);
		}
		//----------------------------------------------
		int itemIndex = 0;
		//----------------------------------------------
		for( int i = 0; i < gridCount; i++ )
		{
			// itemIndex always equals i, so page i holds items 9i to 9i+8; with 20 items page 3
			// gets only j = 18 and 19, since the j < itemCount test skips the rest.
			for( int j = (itemIndex * ITEM_MAX_COUNT); j < ((itemIndex+1) * ITEM_MAX_COUNT); j++ )
			{
				if( j < itemCount )
				{
					GameObject item	 = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/ColonyItem"));
	      		  	item.transform.parent	   = _itemGrids[i].transform;
					item.transform.localScale  = new Vector3( 1.0f, 1.0f, 1.0f );
					item.transform.localPosition= new Vector3( 0.0f, 0.0f, -1.0f );
					// Item names are 1-based ("Item1" for j = 0).
					item.name					= "Item" + (j+1).ToString();
					item.GetComponent<VColonyItem>().SetItemData( _ItemList[j] );
					
					UIEventListener.Get(item.gameObject).onClick += OnClickEvent;
					_btnItems.Add(item);
				}
			}
			
			itemIndex++;
		}
		//----------------------------------------------		
		_selectedItem	= _btnItems[0].gameObject.GetComponent<VColonyItem>();
		//----------------------------------------------
		_selectedItem.GetComponent<VColonyItem>().PlaySelectAni();
		//----------------------------------------------
		_scrollPanel.GetComponent<UIGrid>().Reposition();
		_scrollPanel.GetComponent<UIDraggablePanel>().horizontalScrollBar = _scrollBar.GetComponent<UIScrollBar>();
	}
	//----------------------------------------------
	private void SetTab2()
	{
		int evipid	= UserDataManager.GetInstance().Player.GetEVIPID();
		// The detail pane is filled from the selected item's icon, description and name keys, then
		// from a fresh lookup of the item by idx.
		_itemImage.spriteName		= _selectedItem.ColonyItemData.IconName;
		string regMsg				= CommonUtil.GetInstance().ConvTagMsg( _str_UI_SETTLEMENT_BUY_TOKEN1_VIPREQUIRY, UserDataManager.GetInstance().Player.GetEVIPID(), evipid );
		CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_DESP").text = GameDataManager.GetInstance().GetLang(_selectedItem.ColonyItemData.Desc);
		CommonUtil.GetInstance().GetLabel( _lbs, "lb_ItemName").text = GameDataManager.GetInstance().GetLang(_selectedItem.ColonyItemData.Name);
		VoGdColonyItem item		= GameDataManager.GetInstance().GetColonyItem(_selectedItem.ColonyItemData.idx);
		
		// Amounts already bought, each checked below against the matching MaxBuy cap of the
		// player's VIP level.
		int bugle 		= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyBugle;
		int cart 		= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyCart;
		int defence 	= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyDefence;
		int explosive 	= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyExplosive;
		
		int userEvip	= UserDataManager.GetInstance().Player.GetEVIPID();
		//----------------------------------------------
		VoGdVIP data 	= GameDataManager.GetInstance().GetVIPByLevel(userEvip);
		//----------------------------------------------
		int maxCart 	= data.MaxBuyCart;
		int maxDefence	= data.MaxBuyDefence;
		int maxExplosive= data.MaxBuyExplosive;
		int maxBugle 	= data.MaxBuyBugle;
		//----------------------------------------------
		int buyPossibleCount	= 0;
		int maxBuyCount			= 0;
		int hasCount			= 0;
		//----------------------------------------------
		switch(item.EColonyItemTypeID)
		{
			case 1 :
				hasCount = UserDataManager.GetInstance().Colony.GetExplosiveCount(0);
				maxBuyCount 		= maxExplosive;
				// With a cap of 10 and 7 already bought, 3 purchases remain.
				buyPossibleCount 	= maxBuyCount - explosive;
				break;
			case 2 :
				hasCount = UserDataManager.GetInstance().Colony.GetExplosiveCount(1);
				maxBuyCount 		= maxExplosive;
				buyPossibleCount 	= maxBuyCount - explosive;
				break;
			case 3 :
				hasCount = UserDataManager.GetInstance().Colony.GetExplosiveCount(2);
				maxBuyCount 		= maxExplosive;
				buyPossibleCount 	= maxBuyCount - explosive;
				break;
			case 4 :
				hasCount = UserDataManager.GetInstance().Colony.GetPlayerBugle();
				maxBuyCount 		= maxBugle;
				buyPossibleCount 	= maxBuyCount - bugle;
				break;
			case 5 :
				hasCount = UserDataManager.GetInstance().Colony.GetPlayerCart();
				maxBuyCount 		= maxCart;
				buyPossibleCount 	= maxBuyCount - cart;
				break;
			case 6 :
				hasCount = UserDataManager.GetInstance().Colony.GetPlayerDefence();
				maxBuyCount 		= maxDefence;
				buyPossibleCount 	= maxBuyCount - defence;
				break;
			case 7 :
				hasCount = UserDataManager.GetInstance().Player.GetExploit();
				//구매 횟수제한 없다.
				break;
		}
		
		// Clamps so a counter already above the cap shows 0 instead of a negative number.
		if ( buyPossibleCount < 0 ){buyPossibleCount = 0;}
		
		// Type 7 is priced in carts: it shows owned exploit, no remaining-purchases line, and the
		// CartCount price; every other type shows the gold price.
		if(item.EColonyItemTypeID != 7)
		{
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_HAVE").text = CommonUtil.GetInstance().ConvTagMsg( _str_UI_SETTLEMENT_BUY_TOKEN1_HAVE, hasCount);
			
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_COUNT").text = CommonUtil.GetInstance().ConvTagMsg( _strUI_SETTLEMENT_BUY_TOKEN1_COUNT, buyPossibleCount, maxBuyCount);
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SHOP_BUY_POINT").text = CommonUtil.GetInstance().ConvTagMsg( _str_UI_SHOP_BUY_POINT, _selectedItem.ColonyItemData.ItemPrice);
		}
		else
		{
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_HAVE").text = CommonUtil.GetInstance().ConvTagMsg( _str_UI_SETTLEMENT_BUY_TOKEN1_HAVEEXPLOIT, hasCount);
			
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SETTLEMENT_BUY_TOKEN1_COUNT").text = string.Empty;
			CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_SHOP_BUY_POINT").text = CommonUtil.GetInstance().ConvTagMsg( _str_UI_SHOP_BUY_CART, item.CartCount);
		}
	}
	//----------------------------------------------
	private void RemoveItems()
	{
		// On the first build both lists are still null, so the loops are skipped.
		if( _btnItems != null )
		{
			foreach( GameObject go in _btnItems )
			{
				// Each handler is removed before its object is destroyed, mirroring the
				// subscription in SetTab1.
				UIEventListener.Get(go).onClick -= OnClickEvent;
				Destroy(go);
			}
			
			_btnItems.Clear();
		}
		
		_btnItems = null;
		//----------------------------------------------
		if( _itemGrids != null )
		{
			foreach( GameObject obj in _itemGrids )
			{
				Destroy(obj);
			}
			
			_itemGrids.Clear();
		}
		
		_itemGrids = null;
		//----------------------------------------------
		Destroy(_scrollBar);
		_scrollBar		= null;
		//----------------------------------------------
		Destroy(_scrollPanel);
		_scrollPanel	= null;
		//----------------------------------------------
		_selectedItem	= null;
	}
	//-------------------------------------------------
	private void StopSelAni()
	{
		foreach( GameObject go in _btnItems )
		{
			go.GetComponent<VColonyItem>().StopSelectAni();
		}
	}
	//-------------------------------------------------
	private void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1 );
		if(go.GetComponent<VColonyItem>() != null)
		{
			StopSelAni();
			go.GetComponent<VColonyItem>().PlaySelectAni();
			_selectedItem	= go.GetComponent<VColonyItem>();
			SetTab2();
			
		}

		// Buy flow; with no selection nothing happens.
		if(go.name == "StorageItemDownBtn")
		{
			if(null==_selectedItem)
			{
				return;
			}
			// Counters and caps are read again at click time rather than taken from the last
			// SetTab2 call.
			int nBugle 		= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyBugle;
			int nCart 		= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyCart;
			int nDefence 	= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyDefence;
			int nExplosive 	= UserDataManager.GetInstance().Colony.GetPlayerColony().BuyExplosive;
			
			int nUserEvip	= UserDataManager.GetInstance().Player.GetEVIPID();
			//----------------------------------------------
			VoGdVIP voVipData 	= GameDataManager.GetInstance().GetVIPByLevel(nUserEvip);
			//----------------------------------------------
			int nMaxCart 	= voVipData.MaxBuyCart;
			int nMaxDefence	= voVipData.MaxBuyDefence;
			int nMaxExplosive= voVipData.MaxBuyExplosive;
			int nMaxBugle 	= voVipData.MaxBuyBugle;

			int nColonyItemId = _selectedItem.ColonyItemData.idx;
			VoGdColonyItem voItem=GameDataManager.GetInstance().GetColonyItem(nColonyItemId);
			
			// Units added per purchase; with 8 bought, 3 per purchase and a cap of 10, 11 exceeds
			// 10 and the purchase is refused.
			int nColonyItemCount = voItem.ItemCount;
			// One message serves all four cap checks below.
			string strEViplevel =CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(1,0,true,0,0),"ERR_COLONY_VIPLEVEL_GL");
			if(voItem.EColonyItemTypeID == 1 || voItem.EColonyItemTypeID == 2 || voItem.EColonyItemTypeID == 3)
			{
				if(nExplosive + nColonyItemCount > nMaxExplosive)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,strEViplevel,string.Empty);
					return;

				}
			}
			else if(voItem.EColonyItemTypeID == 4)
			{
				if(nBugle + nColonyItemCount > nMaxBugle)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,strEViplevel,string.Empty);
					return;

				}
			}
			else if(voItem.EColonyItemTypeID == 5)
			{
				if(nCart + nColonyItemCount > nMaxCart)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,strEViplevel,string.Empty);
					return;
				}
			}
			else if(voItem.EColonyItemTypeID == 6)
			{
				if(nDefence + nColonyItemCount > nMaxDefence)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,strEViplevel,string.Empty);
					return;
				}
			}
			else if(voItem.EColonyItemTypeID == 7)
			{
			}
			else
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,GameDataManager.GetInstance().GetLang("ERROR_10101"),string.Empty);
				return;
			}
			
			if(voItem.EColonyItemTypeID != 7)
			{
				int itemPrice	= _selectedItem.ColonyItemData.ItemPrice;
				int point 		= UserDataManager.GetInstance().Player.GetPoint();
				//----------------------------------------------
				if(point < itemPrice)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,_strERROR_20001,string.Empty,buyGold);
						
					return;
				}

				// Confirm text: {1} price, {2} localized item name, {3} current gold.
				string strMsg = GameDataManager.GetInstance().GetLang("UI_USE_GOLD");
				strMsg = strMsg.Replace( "{1}", itemPrice.ToString() );
				strMsg = strMsg.Replace( "{2}", GameDataManager.GetInstance().GetLang(_selectedItem.ColonyItemData.Name) );
				strMsg = strMsg.Replace( "{3}", UserDataManager.GetInstance().Player.GetPoint().ToString() );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,strMsg,string.Empty,buyItem);
			}
			else 
			{
				// Type 7 spends carts, so cart stock is compared with its cart cost instead of
				// gold.
				int iCartItemValue	= _selectedItem.ColonyItemData.CartCount;
				int iCartValue 		= UserDataManager.GetInstance().Colony.GetPlayerCart();
				if(iCartValue < iCartItemValue)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,_strERR_CART,string.Empty);
					return;
				}

				string strMsg = GameDataManager.GetInstance().GetLang("UI_USE_CART");
				strMsg = strMsg.Replace( "{1}", iCartItemValue.ToString() );
				strMsg = strMsg.Replace( "{2}", GameDataManager.GetInstance().GetLang(_selectedItem.ColonyItemData.Name) );
				strMsg = strMsg.Replace( "{3}", UserDataManager.GetInstance().Colony.GetPlayerCart().ToString() );
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,strMsg,string.Empty,buyItem);
			}
		}			
	}
	//-------------------------------------------------
	private void buyItem()
	{
		// Sends only the item idx; the pane updates when the server's reply raises
		// ScBuyColonyItemEvent.
		SMSendManager.GetInstance().SendColony.CsBuyColonyItem( _selectedItem.ColonyItemData.idx );
	}
	//-------------------------------------------------
	private void buyGold()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
	}
	//-------------------------------------------------
	private void OnScBuyColonyItemEvent()
	{
		// Redraws just the detail pane with new counts; the item list is not rebuilt.
		SetTab2();
	}
	//-------------------------------------------------
	void OnDisable()
	{
		// Disabling destroys the object, so the tab is rebuilt the next time it is shown.
		Destroy(gameObject);
	}
	//-------------------------------------------------
	private void OnDestroy()
	{
		// Unsubscribes from the singleton dispatcher, then drops the cached references.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyColonyItemEvent	-= OnScBuyColonyItemEvent;
		//----------------------------------------------
		_btns				= null;
		_imgBtns			= null;
		_lbs				= null;
		_sps				= null;
		//----------------------------------------------
		_itemGrids			= null;
		_btnItems			= null;	
		//----------------------------------------------
		_tab1Panel			= null;
		_selectedItem		= null;
		_scrollBar			= null;
		_scrollPanel		= null;
		//----------------------------------------------
		_ItemList			= null;
	}
}
