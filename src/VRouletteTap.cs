/*
 * Drives a 24-slot roulette panel: it builds the board, spends offerings to spin, moves a selector
 * around the slots and announces the prize. Awake wires labels and buttons and requests roulette
 * info. RouletteInit picks one reward entry per slot ID from a seed and shuffles which slot
 * picture sits at each board position. The start button sends a start request, and RouletteChange
 * takes a result, posts it as a system chat line and slides the spinning panel in; when that tween
 * ends, the startRoulette coroutine begins. The selector steps until it stops on the winning slot,
 * and slotEnd blinks it and then either requests the next spin while _rAutoType stays positive or
 * slides the settings panel back through rouletteTop and RoulEnd.
 */
using Model.GameData;
using Model.GameData.vo;
using Model.UserData.vo;
using UnityEngine;
using Util;

public class VRouletteTap : MonoBehaviour
{
	/// <summary>
	/// Offering count last read from the player, shown on labels 7 and 10.
	/// </summary>
	private int _pOffer;
	
	/// <summary>
	/// Seed stored by RouletteChange and reused by RouletteInit whenever the board is rebuilt
	/// between and after spins.
	/// </summary>
	private int _randomSeed;
	
	/// <summary>
	/// Winning slot ID from 1 to 24; below 13 it is an item reward, and from 13 up it is a resource
	/// reward whose amount is _rVal.
	/// </summary>
	private int _type;
	
	private int _rVal;
	
	/// <summary>
	/// Spins still to run. It is set from a label or the checkbox and decremented after each blink
	/// sequence in slotEnd; at 0, startRoulette schedules no further step.
	/// </summary>
	private int _rAutoType;
	
	/// <summary>
	/// Offering count of a pending purchase, read by BuyOffering once the confirm popup is
	/// accepted.
	/// </summary>
	private int _buyOffering;
	
	/// <summary>
	/// Fourteen labels indexed as assigned in Awake; entries 1 and 6 also serve as count inputs
	/// parsed by the click handler.
	/// </summary>
	private UILabel[] _rlLbl;
	
	private UICheckbox _cb;
	
	/// <summary>
	/// Every roulette entry, grouped by SlotID; RouletteInit chooses from it.
	/// </summary>
	private System.Collections.Generic.List<VoGdRoulette> _rlListAll;
	
	private GameObject _rSt;
	
	private GameObject _rSe;
	
	private GameObject _selectBox;
	
	/// <summary>
	/// Board positions 0 to 23, one per child List1 to List24.
	/// </summary>
	private GameObject[] _slotObj;
	
	private GameObject _bl;
		
	private GameObject _ul;
	
	private GameObject _btnB;
	
	private GameObject _btnS;
	
	private GameObject _btnE;
	
	private GameObject closeBtn;
	
	/// <summary>
	/// Chosen entry per slot ID, stored at index SlotID - 1 by RouletteInit.
	/// </summary>
	private VoGdRoulette[] _rlList;
	
	/// <summary>
	/// Permutation of 1 to 24: _rv[p] is the slot ID drawn at board position p.
	/// </summary>
	private int[] _rv;
	
	/// <summary>
	/// Seconds between selector steps; it grows by 0.01 per step once the winning slot has been
	/// passed.
	/// </summary>
	private float _delayTime;
	
	/// <summary>
	/// Turns true when the selector first reaches the winning slot and stays true for the rest of
	/// that spin.
	/// </summary>
	private bool _itemChk;

	private string _endMsg;
	
	/// <summary>
	/// Points per offering; n offerings cost n * offeringPrice.
	/// </summary>
	private int offeringPrice;
	
	
	private void Awake()
	{
		this._slotObj = new GameObject[24];
		
		for(int i = 1; i <= 24; ++i)
		{
			// Child ListN fills index N - 1, so board position i matches child List(i+1).
			_slotObj[i - 1] = base.transform.Find("RoulList/List" + i).gameObject;
		}
		this._selectBox = base.transform.Find("Sprite (rsel)").gameObject;
		this._btnB = base.transform.Find("RouletteSetting/Child/SacrificeBuyBtn").gameObject;
		this._btnS = base.transform.Find("RouletteSetting/Child/StartBtn").gameObject;
		this._btnE = base.transform.Find("RouletteStarting/Child/StopBtn").gameObject;
		this._bl = base.transform.Find("RouletteSetting/Child/SacrificeBuy").gameObject;
		this._ul = base.transform.Find("RouletteSetting/Child/SacrificeUse").gameObject;
		
		// Looked up by a scene-wide path rather than under this transform.
		this.closeBtn = GameObject.Find("VMLargePopup/LargePopupButtons/CloseBtn").gameObject;
		this.offeringPrice = GameDataManager.GetInstance().GetPlayerConfig().OfferingPrice;
		
		// StopBtn is wired only here and rTab never detaches it, so it stays usable while the
		// setting buttons are off during a spin.
		UIEventListener.Get(_btnE).onClick += OnClickEvent;
		
		// Removing before adding keeps the handler from being attached twice to the shared close
		// button.
		UIEventListener.Get(this.closeBtn).onClick -= OnClickEvent;
		UIEventListener.Get(this.closeBtn).onClick += OnClickEvent;
		
		this._rlLbl = new UILabel[14];
		this._rlLbl[0] = base.transform.Find("RouletteSetting/Child/LabelSystem/Label1").GetComponent< UILabel >();
		this._rlLbl[1] = this._bl.GetComponentInChildren< UILabel >();
		this._rlLbl[2] = base.transform.Find("RouletteSetting/Child/LabelSystem/UI_ROULETTE_Label1").GetComponent< UILabel >();
		this._rlLbl[3] = base.transform.Find("RouletteSetting/Child/LabelSystem/UI_ROULETTE_GOLD_WORD").GetComponent< UILabel >();
		this._rlLbl[4] = this._btnB.GetComponentInChildren< UILabel >();
		this._rlLbl[5] = base.transform.Find("RouletteSetting/Child/LabelSystem/Label2").GetComponent< UILabel >();
		this._rlLbl[6] = this._ul.GetComponentInChildren< UILabel >();
		this._rlLbl[7] = base.transform.Find("RouletteSetting/Child/AutoCheckBtn/UI_ROULETTE_POINT_WORD").GetComponent< UILabel >();
		this._rlLbl[8] = base.transform.Find("RouletteSetting/Child/AutoCheckBtn/UI_ROULETTE_POINT_WORD2").GetComponent< UILabel >();
		this._rlLbl[9] = this._btnS.GetComponentInChildren< UILabel >();
		this._rlLbl[10] = base.transform.Find("RouletteStarting/Child/UI_ROULETTE_POINT_WORD").GetComponent< UILabel >();
		this._rlLbl[11] = base.transform.Find("RouletteStarting/Child/UI_REWARD_0001_TYPE").GetComponent< UILabel >();
		this._rlLbl[12] = base.transform.Find("RouletteStarting/Child/ITEM_0295_DESP").GetComponent< UILabel >();
		this._rlLbl[13] = _btnE.GetComponentInChildren< UILabel >();
		this._rlLbl[0].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY_NAME");
		this._rlLbl[1].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_NAME");
		this._rlLbl[2].text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_POINT"), this.offeringPrice);
		// Fills the {1} placeholder with the player's formatted point total.
		this._rlLbl[3].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_GOLD_WORD").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
		this._rlLbl[4].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY");
		this._rlLbl[5].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_USE_NAME");
		this._rlLbl[6].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_NAME");
		this._rlLbl[8].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD2");
		this._rlLbl[9].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_START_WORD");
		this._rlLbl[11].text = string.Empty;
		this._rlLbl[12].text = string.Empty;
		this._rlLbl[13].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_STOP_WORD");
		this._cb = base.transform.Find("RouletteSetting/Child/AutoCheckBtn").GetComponent< UICheckbox >();
		this._rSt = base.transform.Find("RouletteStarting/Child").gameObject;
		this._rSe = base.transform.Find("RouletteSetting/Child").gameObject;		
		// Must run after labels 7 and 10 are assigned above, because it writes into them.
		offerInit();
		// Default spin count, which StartBtn reads when the auto checkbox is unchecked.
		this._rlLbl[6].text = "1";
		this._cb.isChecked = false;
		this._rlListAll = GameDataManager.GetInstance().GetPlayer().getRouletteList();
		this._rv = new int[24];
		
		SMSendManager.GetInstance().ReqeustRouletteInfo();
	}
	
	/// <summary>
	/// Removes the setting-panel handlers before adding them, so repeated calls leave one
	/// subscription per button.
	/// </summary>
	private void sTab()
	{
		this.rTab();
		UIEventListener.Get(_btnB).onClick += OnClickEvent;
		UIEventListener.Get(_btnS).onClick += OnClickEvent;
		UIEventListener.Get(_bl).onClick += OnClickEvent;
		UIEventListener.Get(_ul).onClick += OnClickEvent;
		UIEventListener.Get(_cb.gameObject).onClick += OnClickEvent;
	}
	
	/// <summary>
	/// Detaches the setting-panel buttons, so buying and starting are blocked during a spin;
	/// StopBtn and CloseBtn stay attached.
	/// </summary>
	private void rTab()
	{
		UIEventListener.Get(_btnB).onClick -= OnClickEvent;
		UIEventListener.Get(_btnS).onClick -= OnClickEvent;
		UIEventListener.Get(_bl).onClick -= OnClickEvent;
		UIEventListener.Get(_ul).onClick -= OnClickEvent;
		UIEventListener.Get(_cb.gameObject).onClick -= OnClickEvent;
	}
	
	private void offerInit()
	{
		_pOffer = UserDataManager.GetInstance().Player.GetOffering();
		
		this._rlLbl[7].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD") + " " + _pOffer;
		this._rlLbl[10].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD") + " " + _pOffer;
	}
	
	private void Start()
	{
		// OChk 0 means the tutorial has not been shown; it is set to 1 before opening, so the
		// tutorial opens once.
		if(GameConfig.GetInstance().OChk == 0)
		{
			GameConfig.GetInstance().OChk = 1;
			
			UIEventDispatcher.GetInstance().OpenTutoPopClickAction(8888);
		}
		
		sTab();
		this._rSt.SetActive(false);
	}
	
	/// <summary>
	/// Walks _rlListAll on the assumption that entries are grouped by SlotID in ascending order.
	/// For the current slot it sums SelectRate and takes the first entry whose running sum exceeds
	/// rs. For example, rates 30, 50, 20 with rs 60 give sums 30 then 80, so the second entry is
	/// chosen. Later entries of that slot are skipped because their SlotID no longer equals rCnt.
	/// </summary>
	public void RouletteInit(int rs)
	{
		int rCnt = 1;
		
		int sel = 0;

		// Sized to the whole entry list, but only one index per slot ID is filled.
		this._rlList = new VoGdRoulette[this._rlListAll.Count];
		
		foreach(VoGdRoulette rl in _rlListAll)
		{
			if(rl.SlotID == rCnt)
			{
				sel += rl.SelectRate;
				
				// If a slot's rates never sum past rs, rCnt does not advance, and that slot and
				// all later ones stay null.
				if(sel > rs)
				{
					this._rlList[rCnt - 1] = rl;
					
					rCnt++;

					sel = 0;
				}
			}
		}
		
		for(int i = 1; i <= 24; ++i)
		{
			this._rv[i - 1] = i;
		}
		
		int temp, rand;
		
		
		for(int k=1; k <= 24; ++k)
		{
		
			// Random.Range with int arguments excludes the maximum, so rand runs from 1 to 23;
			// position 24 still moves when k reaches 24.
			rand = UnityEngine.Random.Range(1, 24);

			temp = this._rv[k - 1];
			this._rv[k - 1] = this._rv[rand - 1];
			this._rv[rand - 1] = temp;
		}
		
		
		for(int i = 0; i < 24; ++i)
		{
			// Sprite names are padded to two digits: slot 7 gives "r07" and slot 12 gives "r12".
			_slotObj[i].GetComponentInChildren< UISprite>().spriteName = "r" + ((this._rv[i] < 10)?"0":string.Empty) + this._rv[i];
		}
	}
	
	public void RouletteChange(int rs, int type, int rVal, int itemid)
	{
		this._randomSeed = rs;
		this._type = type;
		this._rVal = rVal;
		
		VoUdChatMsg vocm = new VoUdChatMsg();
		vocm.IsSystem = 19;
		vocm.ChatType = 1;
		vocm.SendNick = string.Empty;
		vocm.ChatMsg = new string[1];
		
		// Entry for the winning slot, as chosen by the latest RouletteInit.
		VoGdRoulette vog = this._rlList[_type - 1];
		
		if(_type < 13)
		{
			if(vog.EItemTypeID == 1)
			{
				VoGdNormalItem itemvo = GameDataManager.GetInstance().GetNormalItemData(vog.EItemID);

				vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount;
			}
			else if(vog.EItemTypeID == 2)
			{
				// The parts name here comes from the itemid argument, not from vog.EItemID.
				VoGdPartsItem itemvo = GameDataManager.GetInstance().GetPartItemData(itemid);
				
				vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount;
				
				if(itemvo.EGradeID > -3) {
					// Composition 0 shows the bare name; composition 1 keeps the count.
					if(itemvo.IsComposition == 0) {
						vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang(itemvo.Name);
					} else if(itemvo.IsComposition==1) {
						vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount;
					}
				}
				
			}
			else if(vog.EItemTypeID == 3)
			{
				VoGdTreasureBoxItem itemvo = GameDataManager.GetInstance().GetTreasureBoxItemIData(vog.EItemID);
				
				vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount;
			}
		}
		else
		{
			// The key is padded to two digits (for example, _type 15 gives UI_REWARD_0015_TYPE)
			// and is followed by the amount as +_rVal.
			vocm.ChatMsg[0] = GameDataManager.GetInstance().GetLang("UI_REWARD_00" + (_type<10?"0"+_type:_type.ToString()) + "_TYPE") + " +" + _rVal;
		}
		
		vocm.ChatMsg[0] = "[ " + vocm.ChatMsg[0] + " ]";
		
		SMReceiveManager.GetInstance().netReciveChatting.Send(vocm);
		
		_rSt.SetActive(true);
		
		// The setting panel slides out to x = 700 while the spinning panel slides to the origin.
		TweenPosition.Begin(_rSe.gameObject, 0.3f, new Vector3(700f, 0f, 0f));
		
		TweenPosition tp;
		
		tp = TweenPosition.Begin(_rSt.gameObject, 0.3f, new Vector3(0f, 0f, 0f));
		
		// When the tween finishes, NGUI sends RouletteItemGet to this object, and that starts the
		// selector.
		tp.eventReceiver = base.gameObject;
		tp.callWhenFinished = "RouletteItemGet";
		
	}
	
	/// <summary>
	/// Tween callback from rouletteTop: hides the spinning panel, rebuilds the board from the
	/// stored seed and refreshes the labels.
	/// </summary>
	private void RoulEnd()
	{
		this._rSt.SetActive(false);
		this.RouletteInit(this._randomSeed);
		this.BuyEnd();
	}
	
	/// <summary>
	/// Refreshes the point and offering labels from the player's current values.
	/// </summary>
	public void BuyEnd()
	{
		this._rlLbl[3].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_GOLD_WORD").Replace("{1}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
		this._pOffer = UserDataManager.GetInstance().Player.GetOffering();
		
		this._rlLbl[7].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD") + " " + _pOffer;
		this._rlLbl[10].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD") + " " + _pOffer;
	}
	
	/// <summary>
	/// Hides the setting panel, resets the speed state and starts stepping from board position 1.
	/// </summary>
	private void RouletteItemGet()
	{
		this._rSe.SetActive(false);
		
		this._pOffer = UserDataManager.GetInstance().Player.GetOffering();		
		this._rlLbl[10].text = GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD") + " " + _pOffer;
		
		this._delayTime = 0.05f;
		this._itemChk = false;
		
		StartCoroutine(this.startRoulette(1));
	}
	
	/// <summary>
	/// Each call handles one selector step: it shows board position slotId and then either finishes
	/// the spin or waits _delayTime and starts a new coroutine for the next position.
	/// </summary>
	private System.Collections.IEnumerator startRoulette(int slotId)
	{
		// Moves the selection box onto the slot and keeps its own z.
		this._selectBox.transform.localPosition = new Vector3(this._slotObj[slotId - 1].transform.localPosition.x, this._slotObj[slotId - 1].transform.localPosition.y, this._selectBox.transform.localPosition.z);
		
		this._rSt.transform.Find("RoulImage/RouletteItemImage").GetComponent<UISprite>().spriteName = "r" + ((this._rv[slotId - 1] < 10)?"0"+ this._rv[slotId - 1] : this._rv[slotId - 1].ToString()); 

		// Reward behind this position: _rv maps position to slot ID, and _rlList maps slot ID to
		// entry.
		VoGdRoulette tempRl = this._rlList[this._rv[slotId - 1] - 1];
		
		if(tempRl.SlotID < 13) 
		{
			if(tempRl.EItemTypeID == 1)
			{
				VoGdNormalItem normalItem = GameDataManager.GetInstance().GetNormalItemData(tempRl.EItemID);

				this._endMsg = GameDataManager.GetInstance().GetLang(normalItem.Name) + " x" + tempRl.ItemCount;
				this._rlLbl[11].text = this._endMsg;
				this._rlLbl[12].text = GameDataManager.GetInstance().GetLang(normalItem.ItemDesc);
			}
			else if(tempRl.EItemTypeID == 2)
			{
				VoGdPartsItem partitem = GameDataManager.GetInstance().GetPartItemData(tempRl.EItemID);
				
				this._endMsg = GameDataManager.GetInstance().GetLang(partitem.Name) + " x" + tempRl.ItemCount;
				this._rlLbl[11].text = this._endMsg;
				this._rlLbl[12].text = GameDataManager.GetInstance().GetLang(partitem.Desc);
			}
			else if(tempRl.EItemTypeID == 3)
			{
				VoGdTreasureBoxItem tbitem = GameDataManager.GetInstance().GetTreasureBoxItemIData(tempRl.EItemID);
				
				this._endMsg = GameDataManager.GetInstance().GetLang(tbitem.Name) + " x" + tempRl.ItemCount;
				this._rlLbl[11].text = this._endMsg;
				this._rlLbl[12].text = GameDataManager.GetInstance().GetLang(tbitem.ItemDesc);
			}
		}
		else
		{
			// SlotID is 13 or more here, so two digits follow UI_REWARD_00.
			this._endMsg = GameDataManager.GetInstance().GetLang("UI_REWARD_00" + tempRl.SlotID + "_TYPE");
			this._rlLbl[11].text = this._endMsg;
			
			string itemVal = string.Empty;
			
			// Coin, exploit, fame and food scale with player level (Coin 10 at level 5 shows 50);
			// the other resources show the raw value.
			if(tempRl.SlotID == 13)
				itemVal = (tempRl.Coin * UserDataManager.GetInstance().Player.GetLevel()).ToString();
				
			else if(tempRl.SlotID == 14)
				itemVal = tempRl.Point.ToString();
				
			else if(tempRl.SlotID == 15)
				itemVal = (tempRl.Exploit * UserDataManager.GetInstance().Player.GetLevel()).ToString();
				
			else if(tempRl.SlotID == 16)
				itemVal = (tempRl.Fame * UserDataManager.GetInstance().Player.GetLevel()).ToString();
				
			else if(tempRl.SlotID == 17)
				itemVal = (tempRl.Food * UserDataManager.GetInstance().Player.GetLevel()).ToString();
				
			else if(tempRl.SlotID == 18)
				itemVal = tempRl.MilitaryCommand.ToString();
				
			else if(tempRl.SlotID == 19)
				itemVal = tempRl.TreasureBox.ToString();
				
			else if(tempRl.SlotID == 20)
				itemVal = tempRl.Bugle.ToString();
				
			else if(tempRl.SlotID == 21)
				itemVal = tempRl.Defence.ToString();
				
			else if(tempRl.SlotID == 22)
				itemVal = tempRl.Cart.ToString();
				
			else if(tempRl.SlotID == 23)
				itemVal = tempRl.Medal.ToString();
				
			else if(tempRl.SlotID == 24)
				itemVal = tempRl.ExpBook.ToString();
			
			this._rlLbl[12].text = GameDataManager.GetInstance().GetLang("UI_REWARD_000" + tempRl.SlotID + "_DESP").Replace("{1}", itemVal.ToString());
		}
		
		// _rv is a permutation, so the winning slot ID sits at exactly one board position per lap.
		if(this._rv[slotId - 1] == this._type) 
		{
			this._itemChk = true;
		}
		
		if(this._itemChk)
		{
			this._delayTime += 0.01f;
		}
		
		int tempId;
		
		// Position 24 wraps back to 1.
		if(slotId >= 24) 
		{
			tempId = 1;
		} 
		else 
		{
			tempId = slotId + 1;
		}
		
		
		// Stop rule: the first visit to the winning slot raises the delay to 0.06, which is not
		// over 0.1, so stepping continues. The delay then grows by 0.01 each step through a full
		// 24-step lap, and the selector stops on the second visit at 0.30.
		if((this._rv[slotId - 1] == this._type) && (this._delayTime > 0.1f))
		{
			// slotEnd runs the blink and decides whether another spin follows.
			StartCoroutine(slotEnd(0));
			
			// Resource rewards append their amount.
			if(_type < 13)
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(this._endMsg, false);
			else
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(this._endMsg + " +" + _rVal, false);
			
			// Parts items above grade 3 also set a placard message that names the player.
			if(tempRl.EItemTypeID == 2)
			{
				VoGdPartsItem partitem2 = GameDataManager.GetInstance().GetPartItemData(tempRl.EItemID);
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(partitem2.Name) + " x" + tempRl.ItemCount, false);
				if(partitem2.EGradeID > 3) {
					string nickname = UserDataManager.GetInstance().Player.GetNickName();
					
					if(partitem2.IsComposition == 0) {
						UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nickname).Replace("{2}", GameDataManager.GetInstance().GetLang(partitem2.Name));
					}
					else if(partitem2.IsComposition == 1) {
						// With composition 1, the placard names the composed result item when the
						// player holds none of this item or fewer than the reward count; otherwise
						// it reports the held count against CompositionCount.
						VoUdItem uitem = UserDataManager.GetInstance().Item.GetPartsItem2( partitem2.idx);
						if(uitem == null || (uitem != null && uitem.Count < tempRl.ItemCount)) {
							UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nickname).Replace("{2}", 
								GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(GameDataManager.GetInstance().GetPartItemData(partitem2.idx).CompositionEItemID).Name));
						} else {
							UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", nickname).Replace("{2}", GameDataManager.GetInstance().GetLang(partitem2.Name)).Replace("{3}", uitem.Count.ToString()).Replace("{4}", partitem2.CompositionCount.ToString());
						}
					}
				}
			}
			
			// A pending placard message is shown once through VMController.TopMessage and then
			// cleared.
			string uid = UIEventDispatcher.GetInstance().getItemMsg;
			if(uid != string.Empty)
			{
				UILabel lbl = GameObject.Find("ItemMessage").GetComponent< UILabel >();
				lbl.text = uid;
				GameObject.Find("VMController").GetComponent< VMController>().TopMessage(lbl);
				UIEventDispatcher.GetInstance().getItemMsg = string.Empty;
			}
		}
		else if(_rAutoType > 0)
		{
			// Runs only while spins remain; with _rAutoType at 0, as StopBtn sets it, no next step
			// is scheduled and the selector halts.
			yield return new WaitForSeconds(_delayTime);
			StartCoroutine(startRoulette(tempId));
		}
	}
	
	/// <summary>
	/// For cnt 0 to 6 it shows the box on even counts and hides it on odd ones, so it blinks and
	/// ends visible after seven 0.25 s waits (1.75 s).
	/// </summary>
	private System.Collections.IEnumerator slotEnd(int cnt)
	{
		if(cnt < 7)
		{
			if(cnt%2 == 1)
			{
				this._selectBox.SetActive(false);
			}
			else
			{
				this._selectBox.SetActive(true);
			}
			
			cnt++;
			
			yield return new WaitForSeconds(0.25f);

			StartCoroutine(slotEnd(cnt));
		}
		else
		{
			// One spin is used up. With spins left, the board is rebuilt from the stored seed and
			// another start is requested without returning to the setting panel.
			_rAutoType--;
			if(_rAutoType > 0)
			{
				RouletteInit(this._randomSeed);
				
				SMSendManager.GetInstance().ReqeustRouletteStart();
			}
			else
			{
				this.rouletteTop();
			}
		}
	}
	
	/// <summary>
	/// Re-enables the setting handlers and slides the setting panel back to the origin while the
	/// spinning panel moves to x = -700; the tween's finish calls RoulEnd.
	/// </summary>
	private void rouletteTop()
	{
		this.sTab();
		this._rSe.SetActive(true);
		
		TweenPosition.Begin(this._rSe.gameObject, 0.3f, new Vector3(0f, 0f, 0f));
		
		TweenPosition tp;
		
		tp = TweenPosition.Begin(this._rSt.gameObject, 0.3f, new Vector3(-700f, 0f, 0f));
		
		tp.eventReceiver = base.gameObject;
		tp.callWhenFinished = "RoulEnd";
	}
	
	/// <summary>
	/// Confirm-popup callback that sends the purchase for the count stored in _buyOffering.
	/// </summary>
	private void BuyOffering()
	{
		SMSendManager.GetInstance().ReqeustBuyOffering(this._buyOffering);
	}
	
	/// <summary>
	/// Callback from the not-enough-points popup.
	/// </summary>
	private void buyGold()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}
	
	/// <summary>
	/// Dispatches by the clicked object's name; every handler wired in this class routes here.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		if(go.name == "SacrificeBuyBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
			
			int rcnt;
			
			// TryParse leaves rcnt at 0 on failure, so non-numeric label text leads to the
			// count-error popup whenever points are not negative.
			bool chk = int.TryParse(this._rlLbl[1].text, out rcnt);
			
			if(chk)
				this._rAutoType = rcnt;
			else
				this._rAutoType = 0;
			
			// For example, 3 offerings at a price of 100 need at least 300 points.
			if(UserDataManager.GetInstance().Player.GetPoint() >= (rcnt * this.offeringPrice))
			{
				if(rcnt > 0)
				{
					this._buyOffering = rcnt;
					
					string msg = GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY_MESSAGE").Replace("{1}", (rcnt * this.offeringPrice).ToString()).Replace("{2}", rcnt.ToString()).Replace("{3}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				
					// BuyOffering runs only if the player confirms this popup.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, this.BuyOffering);
				}
				else
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT2_ERROR"), string.Empty, null);
				}
			}
			else
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("ERROR_20001"), string.Empty, this.buyGold);
			}
		}
		
		else if(go.name == "StartBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			
			if(UserDataManager.GetInstance().Player.GetOffering() > 0)
			{
				// Auto mode spins once per offering held; otherwise the count comes from label 6.
				if(this._cb.isChecked)
				{
					this._rAutoType = UserDataManager.GetInstance().Player.GetOffering();
				}
				else
				{
					int rcnt;
			
					bool chk = int.TryParse(this._rlLbl[6].text, out rcnt);
			
					if(chk)
						this._rAutoType = rcnt;
					else
						this._rAutoType = 0;
				}
				
				if(this._rAutoType > 0)
				{
					// The requested count may not exceed the offerings held.
					if(UserDataManager.GetInstance().Player.GetOffering() >= this._rAutoType)
					{
						// The setting buttons are detached before the request, so no second start
						// can be sent during the spin.
						rTab();
						
						SMSendManager.GetInstance().ReqeustRouletteStart();
					}
					else
					{
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR2").Replace("{1}", UserDataManager.GetInstance().Player.GetOffering().ToString()), string.Empty, null);
					}
				}
				else
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_ERROR"), string.Empty, null);
				}
			}
			else
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR1"), string.Empty, null);
			}
			
			
		
		}
		
		else if(go.name == "StopBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			
			// Zeroing the spin count halts the running startRoulette at its next step, and the
			// stored result is announced at once instead of after the animation.
			this._rAutoType = 0;
			
			if(_type < 13)
			{
				VoGdRoulette vog = this._rlList[_type - 1];
			
				if(vog.EItemTypeID == 1)
				{
					VoGdNormalItem itemvo = GameDataManager.GetInstance().GetNormalItemData(vog.EItemID);
		
					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount, false);
				}
				else if(vog.EItemTypeID == 2)
				{
					VoGdPartsItem itemvo = GameDataManager.GetInstance().GetPartItemData(vog.EItemID);
					
					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount, false);
					if(itemvo.EGradeID > 3) {
						string nickname = UserDataManager.GetInstance().Player.GetNickName();
						
						if(itemvo.IsComposition == 0) {
							UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nickname).Replace("{2}", GameDataManager.GetInstance().GetLang(itemvo.Name));
						}
						else if(itemvo.IsComposition == 1) {
							VoUdItem uitem = UserDataManager.GetInstance().Item.GetPartsItem2( itemvo.idx);
							if(uitem == null || (uitem != null && uitem.Count < vog.ItemCount)) {
								UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nickname).Replace("{2}", 
									GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(GameDataManager.GetInstance().GetPartItemData(itemvo.idx).CompositionEItemID).Name));
							} else {
								UIEventDispatcher.GetInstance().getItemMsg = GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", nickname).Replace("{2}", GameDataManager.GetInstance().GetLang(itemvo.Name)).Replace("{3}", uitem.Count.ToString()).Replace("{4}", itemvo.CompositionCount.ToString());
							}
						}
						
					}
				}
				else if(vog.EItemTypeID == 3)
				{
					VoGdTreasureBoxItem itemvo = GameDataManager.GetInstance().GetTreasureBoxItemIData(vog.EItemID);
					
					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(itemvo.Name) + " x" + vog.ItemCount, false);
				}
			}
			else 
			{
		
				// Same padded key format as in RouletteChange, followed by the amount.
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("UI_REWARD_00" + (_type<10?"0"+_type:_type.ToString()) + "_TYPE") + " +" + _rVal, false);
			}
			
			string uid = UIEventDispatcher.GetInstance().getItemMsg;
			if(uid != string.Empty)
			{
				UILabel lbl = GameObject.Find("ItemMessage").GetComponent< UILabel >();
				lbl.text = uid;
				GameObject.Find("VMController").GetComponent< VMController>().TopMessage(lbl);
				UIEventDispatcher.GetInstance().getItemMsg = string.Empty;
			}
			
			// Returns to the setting panel; RoulEnd then rebuilds the board.
			this.rouletteTop();
		}
		
		else if(go.name == "CloseBtn")
		{
			// Clears any pending placard message and detaches this handler from the shared close
			// button.
			UIEventDispatcher.GetInstance().getItemMsg = string.Empty;
			
			UIEventListener.Get(this.closeBtn).onClick -= OnClickEvent;
		}
		
		else
		{
			// SacrificeBuy, SacrificeUse and the auto checkbox reach this branch and only play a
			// sound.
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		}
	}
	
	private void OnDisable()
	{
		// Resolves to UnityEngine.Object.Destroy, because the class's own Destroy takes no
		// arguments; disabling the panel removes its object.
		Destroy(base.gameObject);
	}
	
	/// <summary>
	/// Detaches every button handler and resets all state fields and references.
	/// </summary>
	private void Destroy()
	{
		UIEventListener.Get(this._cb.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(this._bl).onClick -= OnClickEvent;
		UIEventListener.Get(this._ul).onClick -= OnClickEvent;
		UIEventListener.Get(this._btnB).onClick -= OnClickEvent;
		UIEventListener.Get(this._btnS).onClick -= OnClickEvent;
		UIEventListener.Get(this._btnE).onClick -= OnClickEvent;
		
		this._pOffer = 0;
		
		this._randomSeed = 0;
		
		this._type = 0;
		
		this._rVal = 0;
		
		this._rAutoType = 0;
		
		this._buyOffering = 0;
		
		this._rlLbl = null;
		this._cb = null;
		this._rlListAll = null;
		this._rSt = null;
		this._rSe = null;
		this._selectBox = null;
		this._slotObj = null;
		this._btnB = null;
		this._btnS = null;
		this._btnE = null;
		this._rlList = null;
		this._rv = null;
		this._delayTime = 0;
		this._itemChk = false;
	}
}
