/*
 * Runs a gold-priced roulette panel with 24 board positions. It shows gold and offering counts,
 * buys offerings, starts spins and animates each result the server sends. Awake caches the UI and
 * requests roulette info. RouletteInit picks one reward entry per slot ID from a seed and shuffles
 * which slot ID sits at each board position. RouletteChange takes a result, posts it to chat and
 * slides in the spinning panel; when that tween ends, startRoulette steps the highlight around the
 * board. When the highlight lands, slotEnd blinks the box and either requests the next spin while
 * _rAutoType stays positive, or slides back so that RoulEnd reshuffles the board and refreshes the
 * labels.
 */
using Model.GameData.vo;
using Model.UserData.vo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class VGoldRouletteTap : MonoBehaviour {
	/// <summary>
	/// Offering count last read from the player, shown in labels 7 and 10.
	/// </summary>
	int _pOffer;
	/// <summary>
	/// Seed from the last RouletteChange; RouletteInit reuses it to rebuild the board between
	/// spins.
	/// </summary>
	int _randomSeed;
	/// <summary>
	/// Winning slot ID from the server, 1 to 24; IDs below 13 are item rewards, the rest are
	/// gold-table rewards keyed by ID.
	/// </summary>
	int _type;
	/// <summary>
	/// Amount shown after "+" for rewards with slot ID 13 or above.
	/// </summary>
	int _rVal;

	/// <summary>
	/// Spins still to run. slotEnd decrements it after each spin, and the Stop button sets it to 0
	/// so the stepping coroutine stops scheduling itself.
	/// </summary>
	int _rAutoType;
	/// <summary>
	/// Offering count confirmed in the buy popup and sent by BuyOffering.
	/// </summary>
	int _buyOffering;

	UILabel[] _rlLbl;

	UICheckbox _cb;

	/// <summary>
	/// Full reward table; RouletteInit picks one entry from it for each slot ID.
	/// </summary>
	List<VoGdHighRoulette> _rlListAll;
	GameObject _rSt;
	GameObject _rSe;
	GameObject _selectBox;

	/// <summary>
	/// The 24 board positions, with index 0 holding List1.
	/// </summary>
	GameObject[] _slotObj;

	GameObject _bl;
	GameObject _ul;
	GameObject _btnB;
	GameObject _btnS;
	GameObject _btnE;
	GameObject closeBtn;

	/// <summary>
	/// Chosen reward per slot ID, indexed by ID minus 1; it is sized to the whole table but only
	/// the first 24 entries are filled.
	/// </summary>
	VoGdHighRoulette[] _rlList;
	/// <summary>
	/// Board permutation: _rv[p] is the slot ID shown at position p+1.
	/// </summary>
	int[] _rv;
	/// <summary>
	/// Pause between highlight steps; it grows by 0.01 per step once the winner has been reached.
	/// </summary>
	float _delayTime;
	/// <summary>
	/// Set once the highlight has reached the winning slot in the current spin.
	/// </summary>
	bool _itemChk=false;

	int _highofferingPrice;

	/// <summary>
	/// Text of the reward under the highlight, reused by the result popup.
	/// </summary>
	string _endMsg;

	/// <summary>
	/// Caches every UI reference first, so offerInit and the label writes further down depend on
	/// the lookups above them.
	/// </summary>
	void Awake () {
		_slotObj=new GameObject[24];

		for(int i=1; i<=24; i++) {
			_slotObj[i-1]=transform.Find("RoulList/List"+i).gameObject;
		}

		_selectBox=transform.Find("Sprite (rsel)").gameObject;

		_btnB=transform.Find("RouletteSetting/Child/SacrificeBuyBtn").gameObject;
		_btnS=transform.Find("RouletteSetting/Child/StartBtn").gameObject;
		_btnE=transform.Find("RouletteStarting/Child/StopBtn").gameObject;

		_bl=transform.Find("RouletteSetting/Child/SacrificeBuy").gameObject;
		_ul=transform.Find("RouletteSetting/Child/SacrificeUse").gameObject;
		// closeBtn is found by a global path outside this object, so its handler is removed before
		// being added; this keeps a repeated Awake from subscribing twice.
		closeBtn=GameObject.Find("VMLargePopup/LargePopupButtons/CloseBtn").gameObject;

		_highofferingPrice=GameDataManager.GetInstance().GetPlayerConfig().HighOfferingPrice;

		UIEventListener.Get(_btnE).onClick+=OnClickEvent;
		UIEventListener.Get(closeBtn).onClick-=OnClickEvent;
		UIEventListener.Get(closeBtn).onClick+=OnClickEvent;

		// Label slots 0-13 line up with the lookups below; slots 7 and 10 are written by
		// offerInit, and slots 11 and 12 by startRoulette.
		_rlLbl=new UILabel[14];
		_rlLbl[0]=transform.Find("RouletteSetting/Child/LabelSystem/Label1").GetComponent<UILabel>();
		_rlLbl[1]=_bl.GetComponentInChildren<UILabel>();

		_rlLbl[2]=transform.Find("RouletteSetting/Child/LabelSystem/UI_ROULETTE_Label1").GetComponent<UILabel>();
		_rlLbl[3]=transform.Find("RouletteSetting/Child/LabelSystem/UI_ROULETTE_GOLD_WORD").GetComponent<UILabel>();
		_rlLbl[4]=_btnB.GetComponentInChildren<UILabel>();

		_rlLbl[5]=transform.Find("RouletteSetting/Child/LabelSystem/Label2").GetComponent<UILabel>();
		_rlLbl[6]=_ul.GetComponentInChildren<UILabel>();
		_rlLbl[7]=transform.Find("RouletteSetting/Child/AutoCheckBtn/UI_ROULETTE_POINT_WORD").GetComponent<UILabel>();
		_rlLbl[8]=transform.Find("RouletteSetting/Child/AutoCheckBtn/UI_ROULETTE_POINT_WORD2").GetComponent<UILabel>();
		_rlLbl[9]=_btnS.GetComponentInChildren<UILabel>();

		_rlLbl[10]=transform.Find("RouletteStarting/Child/UI_ROULETTE_POINT_WORD").GetComponent<UILabel>();
		_rlLbl[11]=transform.Find("RouletteStarting/Child/UI_REWARD_0001_TYPE").GetComponent<UILabel>();
		_rlLbl[12]=transform.Find("RouletteStarting/Child/ITEM_0295_DESP").GetComponent<UILabel>();
		_rlLbl[13]=_btnE.GetComponentInChildren<UILabel>();

		_rlLbl[0].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY_NAME_GOLD");
		_rlLbl[1].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_NAME");
		_rlLbl[2].text=CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_POINT_GOLD"), _highofferingPrice);
		// "{1}" in the template becomes the player's formatted point balance; BuyEnd repeats this.
		_rlLbl[3].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_GOLD_WORD").Replace("{1}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
		_rlLbl[4].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY");

		_rlLbl[5].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_USE_NAME_GOLD");
		_rlLbl[6].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_NAME");

		_rlLbl[8].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD2_GOLD");
		_rlLbl[9].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_START_WORD");

		_rlLbl[11].text=string.Empty;
		_rlLbl[12].text=string.Empty;
		_rlLbl[13].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_STOP_WORD");

		_cb=transform.Find("RouletteSetting/Child/AutoCheckBtn").GetComponent<UICheckbox>();

		_rSt=transform.Find("RouletteStarting/Child").gameObject;
		_rSe=transform.Find("RouletteSetting/Child").gameObject;

		offerInit();
		// Both count fields start at 1 and auto-spin starts off.
		_rlLbl[6].text="1";
		_cb.isChecked=false;

		_rlListAll=GameDataManager.GetInstance().GetPlayer().getHighRouletteList();

		_rv=new int[24];

		// The request goes last, after every field it may feed is ready.
		SMSendManager.GetInstance().ReqeustHighRouletteInfo();
	}

	/// <summary>
	/// Re-arms the setting panel's click handlers; rTab runs first so that repeated calls never
	/// leave the same handler attached twice.
	/// </summary>
	void sTab() {
		rTab();

		UIEventListener.Get(_btnB).onClick+=OnClickEvent;
		UIEventListener.Get(_btnS).onClick+=OnClickEvent;

		UIEventListener.Get(_bl).onClick+=OnClickEvent;
		UIEventListener.Get(_ul).onClick+=OnClickEvent;

		UIEventListener.Get(_cb.gameObject).onClick+=OnClickEvent;
	}

    /// <summary>
    /// Detaches the setting panel handlers so nothing there reacts while a spin runs; StopBtn and
    /// CloseBtn stay attached.
    /// </summary>
    void rTab()
    {

        UIEventListener.Get(_btnB).onClick -= OnClickEvent;
        UIEventListener.Get(_btnS).onClick -= OnClickEvent;

        UIEventListener.Get(_bl).onClick -= OnClickEvent;
        UIEventListener.Get(_ul).onClick -= OnClickEvent;

        UIEventListener.Get(_cb.gameObject).onClick -= OnClickEvent;
    }

	void offerInit() {
		_pOffer=UserDataManager.GetInstance().Player.GetHighOffering();

		_rlLbl[7].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD_GOLD")+" "+_pOffer;
		_rlLbl[10].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD_GOLD")+" "+_pOffer;
	}

	void Start () {
		sTab();
		_rSt.SetActive(false);
	}

	public void RouletteInit(int rs) {
		// _is is the slot ID being filled and _ts the running sum of SelectRate for it.
		int _is=1;
		int _ts=0;

		_rlList=new VoGdHighRoulette[_rlListAll.Count];

		// Only entries whose SlotID equals the slot being filled are counted. Example: slot 1 has
		// rates 30, 50 and 20, and rs is 60; the sums are 30, then 80, and 80 > 60 picks the
		// second entry, after which the search moves to slot 2 with the sum reset.
		foreach(VoGdHighRoulette rl in _rlListAll) {
			if(rl.SlotID==_is) {
				_ts+=rl.SelectRate;
				if(_ts>rs) {
					_rlList[_is-1]=rl;
					_is++;
					_ts=0;
				}
			}
		}

		int t;
		int r;

		for(int i=1; i<=24; i++) {
			_rv[i-1]=i;
		}

		// Swaps each position with a random one; Random.Range with int bounds excludes the
		// maximum, so r runs from 1 to 23.
		for(int i=1; i<=24; i++) {
			r=Random.Range(1, 24);
			t=_rv[i-1];

			_rv[i-1]=_rv[r-1];
			_rv[r-1]=t;
		}

		for(int i=0; i<24; i++) {
			// Sprite names are "r" plus the two-digit slot ID, e.g. 7 gives "r07" and 12 gives
			// "r12".
			_slotObj[i].GetComponentInChildren<UISprite>().spriteName="r"+((_rv[i]<10)?"0":string.Empty)+_rv[i];
		}
	}

	/// <summary>
	/// Takes a spin result: rs is kept as the next board seed, type is the winning slot ID, rVal
	/// the gold amount, and itemid the parts item to name.
	/// </summary>
	public void RouletteChange(int rs, int type, int rVal, int itemid) {
		_randomSeed=rs;
		_type=type;
		_rVal=rVal;

		// Builds a system chat line that announces the reward.
		VoUdChatMsg suitem=new VoUdChatMsg();
		suitem.IsSystem=39;
		suitem.ChatType=1;
		suitem.SendNick=string.Empty;
		suitem.ChatMsg=new string[1];

		// The result is looked up by slot ID in _rlList, so RouletteInit must have filled it
		// beforehand.
		VoGdHighRoulette rl=_rlList[_type-1];

        if (_type < 13)
        {
            if (rl.EItemTypeID == 1)
            {
                VoGdNormalItem vgni = GameDataManager.GetInstance().GetNormalItemData(rl.EItemID);

                suitem.ChatMsg[0] = GameDataManager.GetInstance().GetLang(vgni.Name) + " x" + rl.ItemCount;
            }
            else if (rl.EItemTypeID == 2)
            {
                // Parts rewards take their name from itemid rather than from the table entry.
                VoGdPartsItem vgpi = GameDataManager.GetInstance().GetPartItemData(itemid);

                suitem.ChatMsg[0] = GameDataManager.GetInstance().GetLang(vgpi.Name) + " x" + rl.ItemCount;

                // For parts with IsComposition 0 the count is dropped from the text.
                if (vgpi.EGradeID > -3)
                {
                    if (vgpi.IsComposition == 0)
                    {
                        suitem.ChatMsg[0]=GameDataManager.GetInstance().GetLang(vgpi.Name);
                    }
                    else if(vgpi.IsComposition==1){
                        suitem.ChatMsg[0]=GameDataManager.GetInstance().GetLang(vgpi.Name)+" x"+rl.ItemCount;
                    }
                }
            }
            else if (rl.EItemTypeID == 3)
            {
                VoGdTreasureBoxItem vgti = GameDataManager.GetInstance().GetTreasureBoxItemIData(rl.EItemID);

                suitem.ChatMsg[0] = GameDataManager.GetInstance().GetLang(vgti.Name) + " x" + rl.ItemCount;
            }
        }
        else {
            // The key is built from the zero-padded ID, e.g. type 15 gives
            // "UI_REWARD_GOLD_0015_TYPE", followed by " +" and the amount.
            suitem.ChatMsg[0]=GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_"+_type.ToString("0000")+"_TYPE")+" +"+_rVal;
        }

		suitem.ChatMsg[0]="[ "+suitem.ChatMsg[0]+" ]";

		SMReceiveManager.GetInstance().netReciveChatting.Send(suitem);

		_rSt.SetActive(true);

		// Slides the setting panel out to x 700 and the spinning panel to 0; when the latter tween
		// ends, NGUI calls RouletteItemGet on this object by name.
		TweenPosition.Begin(_rSe.gameObject, 0.3f, new Vector3(700.0f, 0.0f, 0.0f));

		TweenPosition tp=TweenPosition.Begin(_rSt.gameObject, 0.3f, new Vector3(0.0f, 0.0f, 0.0f));
		tp.eventReceiver=gameObject;
		tp.callWhenFinished="RouletteItemGet";
	}

	/// <summary>
	/// Tween callback from rouletteTop: hides the spinning panel, rebuilds the board from the
	/// stored seed and refreshes the counts.
	/// </summary>
	void RoulEnd() {
		_rSt.SetActive(false);
		RouletteInit(_randomSeed);
		BuyEnd();
	}

	/// <summary>
	/// Rereads the gold and offering counts into labels 3, 7 and 10.
	/// </summary>
	public void BuyEnd() {
		_rlLbl[3].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_GOLD_WORD").Replace("{1}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
		_pOffer=UserDataManager.GetInstance().Player.GetHighOffering();
		_rlLbl[7].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD_GOLD")+" "+_pOffer;
		_rlLbl[10].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD_GOLD")+" "+_pOffer;
	}

	/// <summary>
	/// Tween callback from RouletteChange; resets the step delay and the winner flag for this spin,
	/// then starts stepping from position 1.
	/// </summary>
	void RouletteItemGet() {
		_rSe.SetActive(false);

		_pOffer=UserDataManager.GetInstance().Player.GetHighOffering();
		_rlLbl[10].text=GameDataManager.GetInstance().GetLang("UI_ROULETTE_POINT_WORD_GOLD")+" "+_pOffer;

		_delayTime=0.05f;
		_itemChk=false;

		StartCoroutine(startRoulette(1));
	}

	/// <summary>
	/// One highlight step at board position slotId (1-24); each step starts the next one as a new
	/// coroutine.
	/// </summary>
	IEnumerator startRoulette(int slotId) {
		_selectBox.transform.localPosition=new Vector3(_slotObj[slotId-1].transform.localPosition.x, _slotObj[slotId-1].transform.localPosition.y, _selectBox.transform.localPosition.z);
		_rSt.transform.Find("RoulImage/RouletteItemImage").GetComponent<UISprite>().spriteName="r"+((_rv[slotId-1]<10)?"0"+_rv[slotId-1]:_rv[slotId-1].ToString());

		// _rv gives the slot ID at this position, and _rlList gives its reward entry.
		VoGdHighRoulette tempRl=_rlList[_rv[slotId-1]-1];

        if (tempRl.SlotID < 13)
        {
            if (tempRl.EItemTypeID == 1)
            {
                VoGdNormalItem reItem = GameDataManager.GetInstance().GetNormalItemData(tempRl.EItemID);
                _endMsg = GameDataManager.GetInstance().GetLang(reItem.Name) + " x" + tempRl.ItemCount;
                _rlLbl[11].text = _endMsg;
                _rlLbl[12].text = GameDataManager.GetInstance().GetLang(reItem.ItemDesc);
            }
            else if (tempRl.EItemTypeID == 2)
            {
                VoGdPartsItem reItem = GameDataManager.GetInstance().GetPartItemData(tempRl.EItemID);
                _endMsg = GameDataManager.GetInstance().GetLang(reItem.Name) + " x" + tempRl.ItemCount;
                _rlLbl[11].text = _endMsg;
                _rlLbl[12].text = GameDataManager.GetInstance().GetLang(reItem.Desc);
            }
            else if (tempRl.EItemTypeID == 3)
            {
                VoGdTreasureBoxItem reItem = GameDataManager.GetInstance().GetTreasureBoxItemIData(tempRl.EItemID);
                _endMsg = GameDataManager.GetInstance().GetLang(reItem.Name) + " x" + tempRl.ItemCount;
                _rlLbl[11].text = _endMsg;
                _rlLbl[12].text = GameDataManager.GetInstance().GetLang(reItem.ItemDesc);
            }
        }
        else {
            // Gold-table rewards: the title and description keys use the zero-padded slot ID, and
            // "{1}" in the description receives the amount.
            _endMsg=GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_"+tempRl.SlotID.ToString("0000")+"_TYPE");
            _rlLbl[11].text=_endMsg;

            string itemVal=string.Empty;

            switch(tempRl.SlotID) {
				case 13:
				// Coin, exploit, fame and food scale with player level, e.g. Coin 100 at level 80
				// shows 8000; the other IDs show the table value unchanged.
				itemVal=(tempRl.Coin*UserDataManager.GetInstance().Player.GetLevel()).ToString();
				break;
				case 14:
				itemVal=tempRl.Point.ToString();
				break;
				case 15:
				itemVal=(tempRl.Exploit*UserDataManager.GetInstance().Player.GetLevel()).ToString();
				break;
				case 16:
				itemVal=(tempRl.Fame*UserDataManager.GetInstance().Player.GetLevel()).ToString();
				break;
				case 17:
				itemVal=(tempRl.Food*UserDataManager.GetInstance().Player.GetLevel()).ToString();
				break;
				case 18:
				itemVal=tempRl.MilitaryCommand.ToString();
				break;
				case 19:
				itemVal=tempRl.TreasureBox.ToString();
				break;
				case 20:
				itemVal=tempRl.Bugle.ToString();
				break;
				case 21:
				itemVal=tempRl.Defence.ToString();
				break;
				case 22:
				itemVal=tempRl.Cart.ToString();
				break;
				case 23:
				itemVal=tempRl.ArenaPoint.ToString();
				break;
				case 24:
				itemVal=tempRl.ExpBook.ToString();
				break;
            }

            _rlLbl[12].text=GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_"+tempRl.SlotID.ToString("0000")+"_DESP").Replace("{1}", itemVal);
        }

		// _rv is a permutation, so the winning slot ID appears once per lap.
		if(_rv[slotId-1]==_type) {
			_itemChk=true;
		}

		// After the winner is first reached, each step is 0.01 s slower. Trace: the first arrival
		// gives 0.06 s, which is not above 0.1, so the highlight runs one more full lap; 24 steps
		// later the delay is 0.30 s and it stops there.
		if(_itemChk) {
			_delayTime+=0.01f;
		}

		int tempId;

		// Wraps from position 24 back to 1.
		if(slotId>=24) {
			tempId=1;
		} else {
			tempId=slotId+1;
		}

		if(_rv[slotId-1]==_type && _delayTime>0.1f) {
			// slotEnd starts blinking while the popups below open.
			StartCoroutine(slotEnd(0));
            if(_type<13) {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_endMsg, false);
            } else {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_endMsg+" +"+_rVal, false);
            }

			// Parts rewards add a second popup and, for grades above 3, a placard message stored
			// in UIEventDispatcher.getItemMsg.
			if(tempRl.EItemTypeID==2) {
				VoGdPartsItem reItem=GameDataManager.GetInstance().GetPartItemData(tempRl.EItemID);

				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(reItem.Name)+" x"+tempRl.ItemCount, false);

				if(reItem.EGradeID>3) {
					string nick=UserDataManager.GetInstance().Player.GetNickName();
                    if(reItem.IsComposition==0) {
                        UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(reItem.Name));
                    } else if(reItem.IsComposition==1) {
						VoUdItem partItem=UserDataManager.GetInstance().Item.GetPartsItem2(reItem.idx);
						// With none owned or fewer than ItemCount, the placard names the item this
						// part composes into (CompositionEItemID); otherwise it shows the owned
						// count against CompositionCount.
						if(partItem==null || (partItem!=null && partItem.Count<tempRl.ItemCount)){ // 부족함
							UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(GameDataManager.GetInstance().GetPartItemData(reItem.idx).CompositionEItemID).Name));
						} else { // 충분함
	                        UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(reItem.Name)).Replace("{3}", partItem.Count.ToString()).Replace("{4}", reItem.CompositionCount.ToString());
	                    }
                    }
                }
            }

			// A pending placard text is shown once as a top message and then cleared.
			string itemMsg=UIEventDispatcher.GetInstance().getItemMsg;

			if(itemMsg!=string.Empty) {
				UILabel ul=GameObject.Find("ItemMessage").GetComponent<UILabel>();
				ul.text=itemMsg;
				GameObject.Find("VMController").GetComponent<VMController>().TopMessage(ul);
				UIEventDispatcher.GetInstance().getItemMsg=string.Empty;
			}
		} else if(_rAutoType>0) {
			yield return new WaitForSeconds(_delayTime);
			StartCoroutine(startRoulette(tempId));
		}
	}

	/// <summary>
	/// Blinks the selection box: cnt 0-6 gives seven toggles 0.25 s apart, visible on even cnt, so
	/// the box ends up shown after 1.75 s.
	/// </summary>
	IEnumerator slotEnd(int cnt) {
		if(cnt<7) {
			if(cnt%2==1) {
				_selectBox.SetActive(false);
			} else {
				_selectBox.SetActive(true);
			}
			cnt++;
			yield return new WaitForSeconds(0.25f);
			StartCoroutine(slotEnd(cnt));
		} else {
			// One spin is finished; with spins left the board is rebuilt and the next start is
			// requested, otherwise the view returns to the setting panel.
			_rAutoType--;
			if(_rAutoType>0) {
				RouletteInit(_randomSeed);
				SMSendManager.GetInstance().ReqeustHighRouletteStart();
			} else {
				rouletteTop();
			}
		}
	}

	/// <summary>
	/// Re-arms the setting handlers and slides the panels back; RoulEnd runs when the spinning
	/// panel's tween ends.
	/// </summary>
	void rouletteTop() {
		sTab();

		_rSe.SetActive(true);

		TweenPosition.Begin(_rSe.gameObject, 0.3f, new Vector3(0.0f, 0.0f, 0.0f));

		TweenPosition tp=TweenPosition.Begin(_rSt.gameObject, 0.3f, new Vector3(-700.0f, 0.0f, 0.0f));
		tp.eventReceiver=gameObject;
		tp.callWhenFinished="RoulEnd";
	}

	/// <summary>
	/// Confirm callback of the buy popup; sends the count saved in _buyOffering.
	/// </summary>
	void BuyOffering() {
		SMSendManager.GetInstance().ReqeustBuyHighOffering(_buyOffering);
	}

	void buyGold() {
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);
	}

	/// <summary>
	/// Dispatches on the clicked object's name; any other name, such as the count fields and the
	/// auto checkbox, only plays a click sound.
	/// </summary>
	void OnClickEvent(GameObject go) {
		if(go.name=="SacrificeBuyBtn") {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2);
			int reVal;
			// The count to buy is read from the SacrificeBuy label text; unparsable text gives 0,
			// which leads to the count error popup.
			bool outChk=int.TryParse(_rlLbl[1].text, out reVal);

			if(outChk==true) {
				_rAutoType=reVal;
			} else {
				_rAutoType=0;
			}

			if(UserDataManager.GetInstance().Player.GetLevel()>=70) {
                // Cost is count times HighOfferingPrice, e.g. 3 at 50 costs 150; when points are
                // short, no popup opens.
                if (UserDataManager.GetInstance().Player.GetPoint() >= reVal * _highofferingPrice) {
                    if (reVal > 0)
                    {
						_buyOffering=reVal;

						string bMsg=GameDataManager.GetInstance().GetLang("UI_ROULETTE_BUY_MESSAGE_GOLD").Replace("{1}", (reVal*_highofferingPrice).ToString()).Replace("{2}", reVal.ToString()).Replace("{3}", CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, bMsg, string.Empty, BuyOffering);
                    }
                    else
                    {
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT2_ERROR_GOLD"), string.Empty, null);
                    }
                }
			} else {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR3_GOLD"), GameDataManager.GetInstance().GetLang("ERROR_TITLE2"), null);
			}
		} else if(go.name=="StartBtn") {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

			if(UserDataManager.GetInstance().Player.GetLevel()>=70) {
				if(UserDataManager.GetInstance().Player.GetHighOffering()>0) {
					// With auto checked, the spin count is every owned offering; otherwise the
					// SacrificeUse label sets it.
					if(_cb.isChecked==true) {
						_rAutoType=UserDataManager.GetInstance().Player.GetHighOffering();
					} else {
						int uv;
						bool outChk=int.TryParse(_rlLbl[6].text, out uv);

						if(outChk==true) {
							_rAutoType=uv;
						} else {
							_rAutoType=0;
						}
					}
					if(_rAutoType>0) {
						// The count may not exceed owned offerings; on success the setting
						// handlers are detached before the start request goes out.
						if(UserDataManager.GetInstance().Player.GetHighOffering()>=_rAutoType) {
							rTab();
							SMSendManager.GetInstance().ReqeustHighRouletteStart();
						} else {
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR2_GOLD").Replace("{1}", UserDataManager.GetInstance().Player.GetHighOffering().ToString()), string.Empty, null);
						}
					} else {
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_COUNT_ERROR_GOLD"), string.Empty, null);
					}
				} else {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR1_GOLD"), string.Empty, null);
				}
			} else {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_ROULETTE_ERROR3_GOLD"), GameDataManager.GetInstance().GetLang("ERROR_TITLE2"), null);
			}
		} else if(go.name=="StopBtn") {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

			// Ends the chain in startRoulette, then reports the current result at once instead of
			// waiting for the animation.
			_rAutoType=0;

			if(_type<13) {
				VoGdHighRoulette rl=_rlList[_type-1];

				if(rl.EItemTypeID==1) {
					VoGdNormalItem vgni=GameDataManager.GetInstance().GetNormalItemData(rl.EItemID);

					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(vgni.Name)+" x"+rl.ItemCount, false);
				} else if(rl.EItemTypeID==2) {
					VoGdPartsItem vgpi=GameDataManager.GetInstance().GetPartItemData(rl.EItemID);

					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(vgpi.Name)+" x"+rl.ItemCount, false);

					if(vgpi.EGradeID>3) {
						string nick=UserDataManager.GetInstance().Player.GetNickName();

						if(vgpi.IsComposition==0) {
							UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(vgpi.Name));
						} else if(vgpi.IsComposition==1) {
							VoUdItem partItem=UserDataManager.GetInstance().Item.GetPartsItem2(vgpi.idx);
							if(partItem==null || (partItem!=null && partItem.Count<rl.ItemCount)){ // 부족함
								UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_16").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPartItemData(GameDataManager.GetInstance().GetPartItemData(vgpi.idx).CompositionEItemID).Name));
							} else { // 충분함
								UIEventDispatcher.GetInstance().getItemMsg=GameDataManager.GetInstance().GetLang("UI_CHAT_PLACARD_TEMPLATE_9").Replace("{1}", nick).Replace("{2}", GameDataManager.GetInstance().GetLang(vgpi.Name)).Replace("{3}", partItem.Count.ToString()).Replace("{4}", vgpi.CompositionCount.ToString());
							}
						}
					}
				} else if(rl.EItemTypeID==3) {
					VoGdTreasureBoxItem vgti=GameDataManager.GetInstance().GetTreasureBoxItemIData(rl.EItemID);

					PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang(vgti.Name)+" x"+rl.ItemCount, false);
				}
			} else {
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(GameDataManager.GetInstance().GetLang("UI_REWARD_GOLD_"+_type.ToString("0000")+"_TYPE")+" +"+_rVal, false);
			}

			string itemMsg=UIEventDispatcher.GetInstance().getItemMsg;

			if(itemMsg!=string.Empty) {
				UILabel ul=GameObject.Find("ItemMessage").GetComponent<UILabel>();
				ul.text=itemMsg;
				GameObject.Find("VMController").GetComponent<VMController>().TopMessage(ul);
				UIEventDispatcher.GetInstance().getItemMsg=string.Empty;
			}

			// Returns to the setting panel right away.
			rouletteTop();
		} else if(go.name=="CloseBtn") {
			// Drops any pending placard and the close handler added in Awake.
			UIEventDispatcher.GetInstance().getItemMsg=string.Empty;
			UIEventListener.Get(closeBtn).onClick-=OnClickEvent;
		} else {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		}
	}

	/// <summary>
	/// Disabling the popup destroys its GameObject.
	/// </summary>
	void OnDisable () {
		Destroy(gameObject);
	}

    /// <summary>
    /// Detaches every handler added by Awake and sTab except closeBtn's, then clears the cached
    /// fields and references.
    /// </summary>
    void Destroy()
    {
		UIEventListener.Get(_cb.gameObject).onClick-=OnClickEvent;

		UIEventListener.Get(_bl).onClick-=OnClickEvent;
		UIEventListener.Get(_ul).onClick-=OnClickEvent;

		UIEventListener.Get(_btnB).onClick-=OnClickEvent;
		UIEventListener.Get(_btnS).onClick-=OnClickEvent;
		UIEventListener.Get(_btnE).onClick-=OnClickEvent;

		_pOffer=0;

		_randomSeed=0;
		_type=0;
		_rVal=0;

		_rAutoType=0;
		_buyOffering=0;

		_rlLbl=null;

		_cb=null;

		_rlListAll=null;
		_rSt=null;
		_rSe=null;
		_selectBox=null;

		_slotObj=null;

		_btnB=null;
		_btnS=null;
		_btnE=null;

		_rlList=null;
		_rv=null;

		_delayTime=0.0f;
		_itemChk=false;
    }
}
