/*
 * Sells the one point product set through SetPointData, either by a direct test request in debug
 * builds or through Google Play billing. The purchase button asks the server for a billing key,
 * and ScBillingKeyEvent then queries the store inventory. Purchased but unconsumed products are
 * consumed first, and _isOwnerItemExist tells the consume callback to buy afterwards. A successful
 * purchase goes to the server with the signed data and signature from the verification callback.
 * The server's reply lists the rewards and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;

using Model.UserData.vo;
using Model.GameData.vo;

public class VEverydayPurchasePopup : MonoBehaviour {

	private UIImageButton[] _arrImageButton;
	private UILabel[] _arrLabel;
	
	/// <summary>
	/// True only while a consume started by the inventory check is pending;
	/// ConsumePurchaseSucceededEvent then starts the real purchase. Failures, clicks and each
	/// purchase step reset it.
	/// </summary>
	private bool _isOwnerItemExist = false;
	
	/// <summary>
	/// Key from the server's billing key reply, passed with the product ID to every purchaseProduct
	/// call.
	/// </summary>
	private string _billingKey = string.Empty;
	
	/// <summary>
	/// Must be set through SetPointData before the purchase button is used: BuyItem,
	/// ScBillingKeyEvent, the inventory and consume callbacks and OnScBuyPointEvent read it.
	/// </summary>
	private VoGdPoint _currentPointData;
	
	private List<VoGdPoint> _pointList;
	
	private string _strERROR_BUY_GOLD_25;
	private string _strERROR_BUY_GOLD_23;
	
	private GooglePurchase _currentPurchase;
	
	/// <summary>
	/// Filled by PurchaseCompleteAwaitingVerificationEvent and sent to the server in
	/// PurchaseSucceededEvent, so they hold whatever the latest verification callback delivered.
	/// </summary>
	private string _signedData;
	private string _signature;
	private VoGdPoint tempProduct;
	
	/// <summary>
	/// Labels are localized, and the Google billing plugin is started only when the Android store
	/// type is Google Play, with automatic signature checks off; the signed data and signature go
	/// to the server instead.
	/// </summary>
	void Awake() {
		_arrLabel = gameObject.GetComponentsInChildren<UILabel>();
		_arrImageButton = gameObject.GetComponentsInChildren<UIImageButton>();

		GameDataManager.GetInstance().SetLang ( _arrLabel );
		
		_strERROR_BUY_GOLD_23 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_23");
		_strERROR_BUY_GOLD_25 = GameDataManager.GetInstance().GetLang("ERROR_BUY_GOLD_25");
		
		if ( Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay ) {
			GoogleIAB.init( string.Empty );
			GoogleIAB.setAutoVerifySignatures( false );
		}
	}

	// Use this for initialization
	void Start () {	
		// Server point events are subscribed for every store type; the billing plugin handlers are
		// added only inside AddEvent.
		InitGoogleAB();
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPointDataListEvent += OnScPointDataListEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyPointEvent += OnScBuyPointEvent;

		AddEvent ();
	}

	private void AddEvent() {
		if ( Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay ) {
			GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
			GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
			
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScBillingKeyEvent += ScBillingKeyEvent;
		}
		
		for ( int i = 0; i < _arrImageButton.Length; i++ ) {
			UIEventListener.Get( _arrImageButton[i].gameObject ).onClick += OnClickEvent;
		}
	}
	
	public void SetPointData( VoGdPoint pointData ){
		_currentPointData = pointData;
	}

	private void InitGoogleAB() {
		if ( Config.AndroidStoreType != (int)Config.AndroidStoreTypes.GooglPlay ) {
			return;
		}
		GoogleIAB.init( string.Empty );
		GoogleIAB.setAutoVerifySignatures( false );
	}

	private void OnClickEvent( GameObject go ) {
		EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		
		_isOwnerItemExist = false;
		
		if( go.name == "PurchaseBtn" ) {//item purchase
			BuyItem();
		}
		else if( go.name == "CloseBtn") {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The loading indicator opens first. Debug builds skip the store and send CsBuyPoint with
	/// fixed test strings. Google Play builds only ask the server for a billing key, and the
	/// purchase continues in ScBillingKeyEvent. With any other store type only the loading
	/// indicator opens.
	/// </summary>
	private void BuyItem() {
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		if ( Config.IsDebug ) {
			Debug.Log ( "product id : " + _currentPointData.productId );
			SMSendManager.GetInstance().SendPlayer.CsBuyPoint(_currentPointData.productId, string.Empty, "iap_test", "iap_test", "unityplayer");
		} else if ( Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay ) {
			SMSendManager.GetInstance().SendPlayer.CsBillingKey();
		}
	}
	
	/// <summary>
	/// The key is stored even when empty. An empty or null key shows an error message and stops the
	/// flow; otherwise the inventory query for the current product continues it.
	/// </summary>
	private void ScBillingKeyEvent( string key ) {
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		_isOwnerItemExist = false;
		
		_billingKey = key;
		if ( string.IsNullOrEmpty(key) ) {
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction ( 0, GameDataManager.GetInstance().GetLang("BUY_GOLD_KEY_ERROR_001"), string.Empty, null );
		}else {
			GoogleIAB.queryInventory(new string[] { _currentPointData.productId });
		}
	}
	
	/// <summary>
	/// Records in GameDataManager that Google billing is supported and closes the loading
	/// indicator; the unsupported handler below does the same with false.
	/// </summary>
	private void BillingSupportedEvent() {
		GameDataManager.GetInstance().IsGooglIapSupport = true;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	private void BillingNotSupportedEvent( string errorMsg ) {
		GameDataManager.GetInstance().IsGooglIapSupport = false;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	/// <summary>
	/// Inventory, consume and purchase failures all close the loading indicator and show a message
	/// built from the store's error text.
	/// </summary>
	private void QueryInventoryFailedEvent( string errorMsg ) {
		_isOwnerItemExist = false;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction ( 0, errorMsg, string.Empty, null );
	}
	
	/// <summary>
	/// Chooses between buying at once and clearing old purchases first. With no purchases it buys
	/// now. With one purchase in the Purchased state it consumes it and buys from the consume
	/// callback, and with one in any other state it buys now. With several it consumes every
	/// Purchased one together, or buys now if none are. Example: three entries with two Purchased
	/// call consumeProducts with those two IDs.
	/// </summary>
	private void QueryInventorySucceededEvent( List<GooglePurchase> listPurchase, List<GoogleSkuInfo> skus ) {
		Prime31.Utils.logObject(listPurchase);
		Prime31.Utils.logObject(skus);
		_isOwnerItemExist = false;
		
		if ( listPurchase.Count > 0 ) {
			if ( listPurchase.Count == 1 ) {
				if ( listPurchase[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased ) {
					_isOwnerItemExist = true;
					GoogleIAB.consumeProduct(listPurchase[0].productId);
				} else {
					_isOwnerItemExist = false;
					GoogleIAB.purchaseProduct ( _currentPointData.productId, _billingKey );
				}
			} else if ( listPurchase.Count > 1 ) {
				List<string> _list = new List<string>();
				for ( int i=0; i < listPurchase.Count; i++ ) {
					if( listPurchase[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased ) {
						_list.Add(listPurchase[i].productId);
					}
				}
				if ( _list.Count > 0 ) {
					string[] _arrList = _list.ToArray();
					_isOwnerItemExist = true;
					GoogleIAB.consumeProducts(_arrList);
				} else {
					_isOwnerItemExist = false;
					GoogleIAB.purchaseProduct ( _currentPointData.productId, _billingKey );
				}
			}
		} else {
			GoogleIAB.purchaseProduct ( _currentPointData.productId, _billingKey );
		}
	}
	
	private void ConsumePurchaseFailedEvent( string errorMsg ) {
		_isOwnerItemExist = false;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction ( 0, errorMsg, string.Empty, null );
	}
	
	/// <summary>
	/// If more than one consume success arrives, only the first starts a purchase, because the flag
	/// is cleared right after it. The consume that follows a finished purchase finds the flag false
	/// and starts nothing.
	/// </summary>
	private void ConsumePurchaseSucceededEvent( GooglePurchase purchase ) {

		if ( _isOwnerItemExist ) {
			GoogleIAB.purchaseProduct ( _currentPointData.productId, _billingKey );
		}
			
		_isOwnerItemExist = false;
	}
	
	private void PurchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
		_signedData = purchaseData;
		_signature = signature;
	}
	
	private void PurchaseFailedEvent( string errorMsg ) {
		_isOwnerItemExist = false;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction ( 0, GameDataManager.GetInstance().GetLang("BUYGOLD_CANCEL_MSG") + "(" + errorMsg + ")" , string.Empty, null );
		
	}
	
	/// <summary>
	/// Closes the loading indicator before the server answers. It sends the product ID, developer
	/// payload, stored signed data, signature and the android_play tag to the server, then consumes
	/// the product so the store no longer holds it as owned.
	/// </summary>
	private void PurchaseSucceededEvent( GooglePurchase purchase ) {
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		_isOwnerItemExist = false;
		
		SMSendManager.GetInstance().SendPlayer.CsBuyPoint(purchase.productId, purchase.developerPayload, _signedData, _signature, "android_play" );
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	/// <summary>
	/// Builds one comma-separated reward text that starts with the point amount, shows it in an
	/// alarm popup and destroys the popup. Example: 100 points and one normal item give the point
	/// text, a comma, then the item name and its count text.
	/// </summary>
	public void OnScBuyPointEvent() {
		Debug.Log ( "OnScBuyPointEvent()" );

		string strTmp = string.Empty;
		strTmp = _currentPointData.point + " " + GameDataManager.GetInstance().GetLang ( "UI_REWARD_0014_TYPE" );
		
		// The id, type and count arrays are read in parallel by index. Type 1 is a normal item,
		// type 2 a parts item wrapped in its grade color and closed with the NGUI [-] tag, and
		// type 3 a treasure box; any other type adds nothing.
		if( UserDataManager.GetInstance().GetItemListId != null ) {
			int[] _item_list_id = UserDataManager.GetInstance().GetItemListId;
			int[] _item_list_type = UserDataManager.GetInstance().GetItemListType;
			int[] _item_list_count = UserDataManager.GetInstance().GetItemListCount;
			
			for( int i = 0; i < _item_list_id.Length; i++ ) {
				if( _item_list_type[i] == 2 ) {
					if( strTmp.Length > 0 )
						strTmp += ", ";
					VoGdPartsItem _partItem = GameDataManager.GetInstance().GetPartItemData(_item_list_id[i]);
					strTmp += Util.CommonUtil.GetInstance().GetItemGradeColer(_partItem.EGradeID) + GameDataManager.GetInstance().GetLang( _partItem.Name ) + "[-] " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _item_list_count[i].ToString());
				} else if( _item_list_type[i] == 1 ) {
					if( strTmp.Length > 0 )
						strTmp += ", ";
					VoGdNormalItem _normalItem = GameDataManager.GetInstance().GetNormalItemData(_item_list_id[i]);
					strTmp += GameDataManager.GetInstance().GetLang( _normalItem.Name ) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _item_list_count[i].ToString());
				} else if( _item_list_type[i] == 3 ) {
					if( strTmp.Length > 0 )
						strTmp += ", ";
					VoGdTreasureBoxItem _treasureItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(_item_list_id[i]);
					strTmp += GameDataManager.GetInstance().GetLang( _treasureItem.Name ) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", _item_list_count[i].ToString());
				}
			}
		}
		
		if( UserDataManager.GetInstance().buyOffering > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += GameDataManager.GetInstance().GetLang ( "UI_REWARD_0025_TYPE" ) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().buyOffering.ToString());
		}
		
		if( UserDataManager.GetInstance().buyHighOffering > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += GameDataManager.GetInstance().GetLang ( "UI_REWARD_0026_TYPE" ) + " " + GameDataManager.GetInstance().GetLang("BattleResultNumber").Replace("{1}", UserDataManager.GetInstance().buyHighOffering.ToString());
		}
		
		if( UserDataManager.GetInstance().buyHero != null ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += GameDataManager.GetInstance().GetLang( GameDataManager.GetInstance().GetHeroData ( UserDataManager.GetInstance().buyHero.EHeroID ).Name );
		}
		
		if( UserDataManager.GetInstance().buyMilitaryCommand > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += GameDataManager.GetInstance().GetLang ( "UI_REWARD_0018_TYPE" ) + " " + Util.CommonUtil.GetInstance().ConvTagMsg( GameDataManager.GetInstance().GetLang("BattleResultNumber"), UserDataManager.GetInstance().buyMilitaryCommand);
		}
		
		if( UserDataManager.GetInstance().buyJewelryCount != null ) {
			// Jewelry IDs and counts are paired by index, looping over the length of the count
			// array.
			for ( int i = 0; i < UserDataManager.GetInstance().buyJewelryCount.Length; i++ ) {
				if( strTmp.Length > 1 )
					strTmp += ", ";
				string jewelryName = GameDataManager.GetInstance().GetJewelry ( UserDataManager.GetInstance().buyJewelryId[i] ).Name;
				jewelryName = GameDataManager.GetInstance().GetLang ( jewelryName );
				strTmp += jewelryName + Util.CommonUtil.GetInstance().ConvTagMsg ( GameDataManager.GetInstance().GetLang("BattleResultNumber") ,UserDataManager.GetInstance().buyJewelryCount[i] );
			}
		}
		
		if( UserDataManager.GetInstance().AAwakeItemPerBattle > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += Util.CommonUtil.GetInstance().ConvTagMsg ( GameDataManager.GetInstance().GetLang("Awake_heroItems1"), UserDataManager.GetInstance().AAwakeItemPerBattle );
		}
		
		if( UserDataManager.GetInstance().BAwakeItemPerBattle > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += Util.CommonUtil.GetInstance().ConvTagMsg ( GameDataManager.GetInstance().GetLang("Awake_heroItems2"), UserDataManager.GetInstance().BAwakeItemPerBattle );
		}
		
		if( UserDataManager.GetInstance().CAwakeItemPerBattle > 0 ) {
			if( strTmp.Length > 1 )
				strTmp += ", ";
			strTmp += Util.CommonUtil.GetInstance().ConvTagMsg ( GameDataManager.GetInstance().GetLang("Awake_heroItems3"), UserDataManager.GetInstance().CAwakeItemPerBattle );
		}
		
		PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction ( strTmp, false );
		
		// Destroying an active object runs OnDisable first, so the popup list entry and the event
		// package popup are handled there.
		Destroy(gameObject);
	}
	
	private void OnScPointDataListEvent() {

	}

	/// <summary>
	/// Registers the popup in the shared PopupList at most once per enable.
	/// </summary>
	void OnEnable() {
		if ( !UIEventDispatcher.GetInstance().PopupList.Contains ( gameObject ) )
			UIEventDispatcher.GetInstance().PopupList.Add ( gameObject );
	}
	
	/// <summary>
	/// Any deactivation, including the close button, destroys the popup, so it cannot be reopened;
	/// the event package item popup is closed too.
	/// </summary>
	void OnDisable() {
		if ( UIEventDispatcher.GetInstance().PopupList.Contains ( gameObject ) )
			UIEventDispatcher.GetInstance().PopupList.Remove ( gameObject );
		
		PopupEventDispatcher.GetInstance().CloseEventPackageItemPopupAction();
		Destroy ( gameObject );
	}

	/// <summary>
	/// Prunes the shared PointList. With exactly one entry the list is set to null; otherwise every
	/// entry whose PointType is not 0 is removed, and i steps back so the shifted next element is
	/// checked. Example: types 0, 2, 3, 0 leave 0, 0.
	/// </summary>
	void OnDestroy() {
		if ( GameDataManager.GetInstance().PointList != null ) {
			if ( GameDataManager.GetInstance().PointList.Count == 1 ) {
				GameDataManager.GetInstance().PointList = null;
			} else {
				for ( int i = 0; i < GameDataManager.GetInstance().PointList.Count; i++ ) {
					if ( GameDataManager.GetInstance().PointList[i].PointType != 0 ) {
						GameDataManager.GetInstance().PointList.Remove ( GameDataManager.GetInstance().PointList[i] );
						i--;
					}
				}
			}
		}
		
		// Clears the player's event package data whenever this popup is destroyed.
		UserDataManager.GetInstance().Player._eventPackageData = null;
		
		// Click and server event handlers are unhooked here; the billing plugin handlers follow
		// under the same store check used when adding them.
		for ( int i = 0; i < _arrImageButton.Length; i++ ) {
			UIEventListener.Get( _arrImageButton[i].gameObject ).onClick -= OnClickEvent;
		}

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScPointDataListEvent -= OnScPointDataListEvent;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScBuyPointEvent -= OnScBuyPointEvent;
		
		if ( Config.AndroidStoreType == (int)Config.AndroidStoreTypes.GooglPlay ) {
			GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
			GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
			GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
			
			EventDispatcher.NetworkEventDispatcher.GetInstance().ScBillingKeyEvent -= ScBillingKeyEvent;
		}
	}
}
