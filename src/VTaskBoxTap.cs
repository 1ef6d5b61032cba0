/*
 * Drives a treasure-chest tab: it fills the tab's texts from treasure box config 1 and the
 * player's box counts, wires three buttons and turns clicks into buy or open requests sent to the
 * server. Awake finds the tab object, caches its labels and writes the fixed texts once. tabInit
 * must then be called to fill the count texts and hook the buttons. A buy click checks gold and
 * opens a confirm popup whose OK runs cbBuy or cbsBuy, which check the daily and capacity limits
 * before sending. Disabling the component destroys it, and OnDestroy unhooks the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;
using Model.GameData.vo;
using Model.UserData.Dao;

public class VTaskBoxTap : MonoBehaviour {
	/// <summary>
	/// Found by global name in Awake, so it is whichever active "TaskBoxTap(Clone)" object Unity
	/// returns first, not necessarily this component's own object.
	/// </summary>
	private GameObject goTemp;
	
	/// <summary>
	/// All labels under goTemp; GetLabel picks one out by object name, so the label objects must be
	/// named after their language keys.
	/// </summary>
	private UILabel[] qdLbl;
	
	/// <summary>
	/// Sized to the label count, but Awake writes fixed indexes 0 to 8, so the tab needs at least
	/// nine child labels or those writes throw.
	/// </summary>
	private string[] tempLbl;

	/// <summary>
	/// Config row 1 supplies both pack sizes and prices, the box cap (MaxCount) and the daily
	/// purchase cap (MaxDailyBuyCount).
	/// </summary>
	private VoGdTreasureBoxConfig tbc;
	private DaoUdPlayer dup;


	/// <summary>
	/// Buy button for the first pack (TreasureBoxCount1 boxes at TreasureBoxPrice1); cBtn2 is the
	/// second pack.
	/// </summary>
	private GameObject cBtn1;
	private GameObject cBtn2;

	// 보물상자 열기
	private GameObject cBtn3;
	
	private void Awake() {
		goTemp = GameObject.Find("TaskBoxTap(Clone)");
		
		goTemp.GetComponentInChildren<tk2dSprite>().SetSprite("chest");

		qdLbl = goTemp.GetComponentsInChildren<UILabel>();
		
		tempLbl = new string[qdLbl.Length];

		// Config and player references are cached once; questStart reads live counts from dup on
		// each call.
		tbc 			= GameDataManager.GetInstance().GetTreasureBoxConfigData(1);
		dup 			= UserDataManager.GetInstance().Player;

		tempLbl[0] = GameDataManager.GetInstance().GetLang("UI_CHEST_DESC1");
		tempLbl[1] = GameDataManager.GetInstance().GetLang("UI_CHEST_DESC2");
		tempLbl[2] = GameDataManager.GetInstance().GetLang("UI_CHEST_DESC3");
		tempLbl[3] = GameDataManager.GetInstance().GetLang("UI_CHEST_DESC4");
		tempLbl[4] = GameDataManager.GetInstance().GetLang("UI_CHEST_DESC5");
		tempLbl[5] = GameDataManager.GetInstance().GetLang("UI_CHEST_BTN_BUY_1");
		tempLbl[6] = GameDataManager.GetInstance().GetLang("UI_CHEST_BTN_BUY_2");
		// 1 : 나의 상자 : {1} 개
		tempLbl[7] = GameDataManager.GetInstance().GetLang("UI_CHEST_NUM");
		tempLbl[8] = GameDataManager.GetInstance().GetLang("UI_CHEST_BTN_OPEN");

		// DESC5 and the box count are not set here because they depend on counts that change after
		// purchases; questStart fills them.
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_DESC1" ).text = tempLbl[0];	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_DESC2" ).text = tempLbl[1];	
		// The {1} tag takes the box cap, e.g. MaxCount 10 gives "10"; DESC4's {2} takes the daily
		// purchase cap.
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_DESC3" ).text = tempLbl[2].Replace("{1}",tbc.MaxCount.ToString());	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_DESC4" ).text = tempLbl[3].Replace("{2}",tbc.MaxDailyBuyCount.ToString());	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_BTN_BUY_1" ).text = tempLbl[5];	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_BTN_BUY_2" ).text = tempLbl[6];	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_BTN_OPEN" ).text = tempLbl[8];	
		
	}

	/// <summary>
	/// Puts the closed sprite back half a second after the tab is shown, undoing the "chestopen"
	/// sprite set when a box was opened.
	/// </summary>
	IEnumerator boxOpenDelay() {
		yield return new WaitForSeconds(.5f);
		goTemp.GetComponentInChildren<tk2dSprite>().SetSprite("chest");		
	}

	/// <summary>
	/// Entry point each time the tab is shown: restart the sprite reset and refresh counts and
	/// buttons.
	/// </summary>
	public void tabInit(){

		StartCoroutine(boxOpenDelay());
		questStart();
	}
		
	public void questStart(){

		// {3} is today's purchases and {4} the remaining allowance; with MaxDailyBuyCount 5 and 2
		// bought, the text shows 2 and 3.
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_DESC5" ).text = tempLbl[4].Replace("{3}",dup.GetTreasureBoxBuyCount().ToString()).Replace("{4}",(tbc.MaxDailyBuyCount - dup.GetTreasureBoxBuyCount()).ToString());	
		CommonUtil.GetInstance().GetLabel( qdLbl, "UI_CHEST_NUM" ).text = tempLbl[7].Replace("{1}",dup.GetTreasureBox().ToString());	

		// Paths are relative to goTemp; a missing child makes Find return null and .gameObject
		// throw.
		cBtn1 = goTemp.transform.Find("Tap1/UI_CHEST_BTN1").gameObject;
		cBtn2 = goTemp.transform.Find("Tap1/UI_CHEST_BTN2").gameObject;
		cBtn3 = goTemp.transform.Find("Tap2/ChestBtn").gameObject;	
		
		// Removing before adding keeps exactly one handler per button across repeated tabInit
		// calls; removing a delegate that is not attached does nothing in C#.
		UIEventListener.Get(cBtn1).onClick -= OnClickEvent;
		UIEventListener.Get(cBtn2).onClick -= OnClickEvent;
		UIEventListener.Get(cBtn3).onClick -= OnClickEvent;
		
		UIEventListener.Get(cBtn1).onClick += OnClickEvent;
		UIEventListener.Get(cBtn2).onClick += OnClickEvent;
		UIEventListener.Get(cBtn3).onClick += OnClickEvent;
	}

	/// <summary>
	/// Runs from the confirm popup's OK. With MaxDailyBuyCount 5, 4 bought and a pack of 2, 6
	/// exceeds 5 and ERROR_410203 is shown; only if both caps hold is the request sent.
	/// </summary>
	private void cbBuy(){
		if(tbc.MaxDailyBuyCount < dup.GetTreasureBoxBuyCount() + tbc.TreasureBoxCount1) {
			string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410203");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,errMsg,string.Empty);
			return;
		}
		
		if(tbc.MaxCount < dup.GetTreasureBox() + tbc.TreasureBoxCount1) {
			string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410202");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,errMsg,string.Empty);
			return;
		}
		
		SMSendManager.GetInstance().SendPlayer.CsBuyTreasureBox(tbc.TreasureBoxCount1);
	}

	/// <summary>
	/// Same checks as cbBuy, applied to the second pack size before its request.
	/// </summary>
	private void cbsBuy(){
		if(tbc.MaxDailyBuyCount < dup.GetTreasureBoxBuyCount() + tbc.TreasureBoxCount2) {
			string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410203");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,errMsg,string.Empty);
			return;
		}
		
		if(tbc.MaxCount < dup.GetTreasureBox() + tbc.TreasureBoxCount2) {
			string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410202");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,errMsg,string.Empty);
			return;
		}
		
		SMSendManager.GetInstance().SendPlayer.CsBuyTreasureBox(tbc.TreasureBoxCount2);
	}

	/// <summary>
	/// Buttons are told apart by object name, which must match the names used in questStart's
	/// paths.
	/// </summary>
	private void OnClickEvent(GameObject go) {
		if(go.name.Equals("UI_CHEST_BTN1")) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2 );
			
			// With enough gold the popup shows price {1} and formatted current gold {2}, and OK
			// runs cbBuy; otherwise OK opens the gold shop through buyGold.
			if(tbc.TreasureBoxPrice1 <= dup.GetPoint()) {
				string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410303");
				errMsg = errMsg.Replace("{1}", tbc.TreasureBoxPrice1.ToString()).Replace("{2}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,errMsg,string.Empty, cbBuy);
			}else {
				string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410201");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,errMsg,string.Empty,buyGold);
			}
		}else if(go.name.Equals("UI_CHEST_BTN2")) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2 );
			
			if(tbc.TreasureBoxPrice2 <= dup.GetPoint()) {
				string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410303");
				errMsg = errMsg.Replace("{1}", tbc.TreasureBoxPrice2.ToString()).Replace("{2}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,errMsg,string.Empty, cbsBuy);
			}else {
				string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410201");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL,errMsg,string.Empty,buyGold);
			}
		} else if(go.name.Equals("ChestBtn")) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1 );
			// The open sprite is shown immediately, before any server reply; nothing is sent when
			// the player holds zero boxes.
			if(dup.GetTreasureBox() > 0) {
				goTemp.GetComponentInChildren<tk2dSprite>().SetSprite("chestopen");
				
				SMSendManager.GetInstance().SendPlayer.CsOpenTreasureBox();
			}else {
				string errMsg = GameDataManager.GetInstance().GetLang("ERROR_410302");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK,errMsg,string.Empty);
			}
		}
	}
	
	private void buyGold() {
		PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.BUY_GOLD);
	}

	/// <summary>
	/// Disabling destroys the component's object, so the tab is rebuilt rather than reused when
	/// shown again.
	/// </summary>
	private void OnDisable() {
		Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// Unhooks the three buttons and drops references so the singletons holding listeners do not
	/// keep calling into a dead component.
	/// </summary>
	private void OnDestroy() {
		
		UIEventListener.Get(cBtn1).onClick -= OnClickEvent;
		UIEventListener.Get(cBtn2).onClick -= OnClickEvent;
		UIEventListener.Get(cBtn3).onClick -= OnClickEvent;

		goTemp = null;
		
		qdLbl = null;

		tempLbl = null;
		
		tbc = null;
		dup = null;
		
		cBtn1 = null;
		cBtn2 = null;
		cBtn3 = null;
	}
}
