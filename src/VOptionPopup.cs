/*
 * Drives an options popup with sound, system-message and three push-notification toggles, plus a
 * coupon entry panel and notice and terms buttons. Awake localizes the labels and wires the coupon
 * panel, which then starts hidden. OpenOptionPop shows the popup, adds a collider child, finds the
 * main buttons and subscribes them, and initSnd, initPush and initSMsg set each On/Off pair from
 * stored settings. One OnClickEvent handles every click by the clicked object's name, and by its
 * parent's name for On/Off buttons. CloseOptionPop undoes OpenOptionPop, so the two calls must be
 * paired.
 */
using UnityEngine;


public class VOptionPopup : MonoBehaviour {
	
	private GameObject ocObj;
	private BoxCollider obcd;
	
	private GameObject CloseBtn;
	
	private GameObject NoticeBtn;
	private GameObject TermsBtn;
	private GameObject CouponBtn;
	
	private GameObject CouponInputOkBtn;
	private GameObject CouponCloseBtn;
	/// <summary>
	/// Index i of PushOnBtn, PushOffBtn and pushFlg is the same push option; pushFlg true means
	/// that option is on.
	/// </summary>
	private GameObject[] PushOnBtn = new GameObject[3];
	private GameObject[] PushOffBtn = new GameObject[3];
	private bool[] pushFlg = new bool[3];
	
	private GameObject SdOffBtn;
	private GameObject SdOnBtn;
	private GameObject SMsgOffBtn;
	private GameObject SMsgBtn;
	private bool soundFlg;
	private bool sMsgFlg;
	
	/// <summary>
	/// Push settings packed as decimal digits: a nonzero hundreds digit turns option 1 off, the
	/// tens digit option 2 and the units digit option 3. For example, 110 means options 1 and 2 off
	/// and option 3 on.
	/// </summary>
	private int tempPCNT;
	
	private GameObject _inputCouponPop;
	private UILabel[] _lbs = null;
	private UILabel _inputLb;
	
	private UIImageButton[] _imgbtns;
	
	private void Awake()
	{
		_lbs = GetComponentsInChildren<UILabel>();
		
		_inputLb = Util.CommonUtil.GetInstance().GetLabel(_lbs, "CouponInputLabel");
		
		_imgbtns = GetComponentsInChildren<UIImageButton>();
		
		GameDataManager.GetInstance().SetLang(_lbs);	
		_inputCouponPop = transform.Find("Couponpopup").gameObject;
		// The two coupon buttons are subscribed once, here, and CloseOptionPop leaves them
		// subscribed, so they keep working across repeated opens.
		CouponInputOkBtn = _inputCouponPop.transform.Find("Button/CouponInputOkBtn").gameObject;
		CouponCloseBtn = _inputCouponPop.transform.Find("Button/CouponCloseBtn").gameObject;
		
		UIEventListener.Get (CouponInputOkBtn).onClick += OnClickEvent;
		UIEventListener.Get (CouponCloseBtn).onClick += OnClickEvent;
		
		_inputCouponPop.SetActive (false);
		
		if( UserDataManager.GetInstance().IsGameMaster > 0 )
		{
		}
	}
	
	//240619 추가
	public void OpenOptionPop()
	{
		gameObject.SetActive (true);
		
		// A new collider object is made on every open and destroyed in CloseOptionPop. Its local
		// scale of 480 times a collider size of 5 spans 2400 units in x and y of the popup's
		// space, with zero depth.
		ocObj = new GameObject("OptionBoxCollider");
		ocObj.transform.parent = transform;
		ocObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		ocObj.transform.localScale = new Vector3(480f, 480f, 480f);
		
		ocObj.AddComponent("BoxCollider");
		obcd = ocObj.GetComponent<BoxCollider>();
		obcd.size = new Vector3(5f, 5f, 0f);
		obcd.center = new Vector3(0f, 0f, 0f);
		
		CloseBtn = transform.Find("Button/CloseBtn").gameObject;
		NoticeBtn = transform.Find("Button/NoticeBtn").gameObject;
		TermsBtn = transform.Find("Button/TermsBtn").gameObject;
        if (UserDataManager.GetInstance().IsGameMaster <= 0)
        {
        }
		
		// Each open adds one handler per button and each close removes one. Opening twice without
		// closing would make OnClickEvent run twice per click.
		UIEventListener.Get (CloseBtn).onClick += OnClickEvent;
		UIEventListener.Get (NoticeBtn).onClick += OnClickEvent;
		UIEventListener.Get (TermsBtn).onClick += OnClickEvent;
		
		
		
		initSnd();
		initPush();
		initSMsg();
		
	}
	
	
	private void initSMsg()
	{
		SMsgOffBtn = transform.Find("SystemMassgaeOption/OffBtn").gameObject;
		SMsgBtn = transform.Find("SystemMassgaeOption/OnBtn").gameObject;
		
		UIEventListener.Get (SMsgOffBtn).onClick += OnClickEvent;
		UIEventListener.Get (SMsgBtn).onClick += OnClickEvent;
		
		// Exactly one of the On/Off pair starts checked, matching the stored flag.
		sMsgFlg = GameConfig.GetInstance().SystemMessage;
		if(sMsgFlg == true)
		{
			SMsgBtn.GetComponent<UICheckbox>().startsChecked = true; 
			SMsgOffBtn.GetComponent<UICheckbox>().startsChecked = false;
		}
		else
		{
			SMsgBtn.GetComponent<UICheckbox>().startsChecked = false; 
			SMsgOffBtn.GetComponent<UICheckbox>().startsChecked = true;
		}
	}
	
	
	
	
	private void initSnd()
	{
		SdOffBtn = transform.Find("SoundOption/OffBtn").gameObject;
		SdOnBtn = transform.Find("SoundOption/OnBtn").gameObject;
				
		UIEventListener.Get (SdOnBtn).onClick += OnClickEvent;
		UIEventListener.Get (SdOffBtn).onClick += OnClickEvent;
		
		soundFlg = GameConfig.GetInstance().Sound;
		if(soundFlg == true)
		{
			SdOnBtn.GetComponent<UICheckbox>().startsChecked = true; 
			SdOffBtn.GetComponent<UICheckbox>().startsChecked = false;
		}
		else
		{
			SdOnBtn.GetComponent<UICheckbox>().startsChecked = false; 
			SdOffBtn.GetComponent<UICheckbox>().startsChecked = true;
		}
	}
	
	private void initPush()
	{
		PushOffBtn[0] = transform.Find("PushBtn/PushOption1/OffBtn").gameObject;
		PushOnBtn[0] = transform.Find("PushBtn/PushOption1/OnBtn").gameObject;

		PushOffBtn[1] = transform.Find("PushBtn/PushOption2/OffBtn").gameObject;
		PushOnBtn[1] = transform.Find("PushBtn/PushOption2/OnBtn").gameObject;
		
		PushOffBtn[2] = transform.Find("PushBtn/PushOption3/OffBtn").gameObject;
		PushOnBtn[2] = transform.Find("PushBtn/PushOption3/OnBtn").gameObject;
		
		UIEventListener.Get (PushOffBtn[0]).onClick += OnClickEvent;
		UIEventListener.Get (PushOnBtn[0]).onClick += OnClickEvent;
		
		UIEventListener.Get (PushOffBtn[1]).onClick += OnClickEvent;
		UIEventListener.Get (PushOnBtn[1]).onClick += OnClickEvent;
		
		UIEventListener.Get (PushOffBtn[2]).onClick += OnClickEvent;
		UIEventListener.Get (PushOnBtn[2]).onClick += OnClickEvent;
		
		// Read once per open. After this, tempPCNT is kept up to date locally as toggles change,
		// not reread from the player.
		tempPCNT = UserDataManager.GetInstance().Player.GetPushOption();
		// Zero or negative counts as all options on. Traced with 110: 110 > 99 gives option 1 off,
		// 110 % 100 = 10 > 9 gives option 2 off, and 110 % 10 = 0 gives option 3 on.
		if( tempPCNT > 0 )
		{
			pushFlg[0] = tempPCNT>99 ? false:true;
			pushFlg[1] = tempPCNT%100>9	? false:true;
			pushFlg[2] = tempPCNT%10>0 ? false:true;			
		}
		else
		{
			pushFlg[0] = true;
			pushFlg[1] = true;
			pushFlg[2] = true;
		}
				
		for(int i=0; i<pushFlg.Length; i++)
		{
			if(pushFlg[i] == true)
			{
				PushOnBtn[i].GetComponent<UICheckbox>().startsChecked = true; 
				PushOffBtn[i].GetComponent<UICheckbox>().startsChecked = false;
			}
			else
			{
				PushOnBtn[i].GetComponent<UICheckbox>().startsChecked = false; 
				PushOffBtn[i].GetComponent<UICheckbox>().startsChecked = true;
			}
		}
	}
	
	private void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		
		// These coupon checks are separate ifs, not an else chain, so a click still falls through
		// to the name checks below. Those checks cannot match coupon button names.
		if( go.name.Equals ("CouponCloseBtn" ) ) {
			_inputLb.text = string.Empty;
			_inputCouponPop.SetActive (false);
		}
		if( go.name.Equals( "CouponInputOkBtn" ) ) {
			string text = _inputLb.text;
			if (text.Length == 0) {
				string nullCoupon = GameDataManager.GetInstance().GetLang("UI_COUPON_ERROR1");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, nullCoupon);
				return;
			}
			
			
			
            // Validation order is empty, then length 8, then characters. Each failure shows its
            // own localized message and leaves the panel open.
            if (text.Length != 8)
            {
                string lengthCoupon = GameDataManager.GetInstance().GetLang("UI_COUPON_ERROR2");
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, lengthCoupon);
                return;
            }

			string langCoupon = GameDataManager.GetInstance().GetLang("UI_COUPON_ERROR3");

			char[] cs = text.ToCharArray();

			foreach (char c in cs)
			{
				// Only characters whose Unicode category is decimal digit, lowercase letter or
				// uppercase letter pass. This includes letters and digits from any script, not
				// only ASCII.
				if (char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.DecimalDigitNumber
					&& char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.LowercaseLetter
					&& char.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.UppercaseLetter)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, langCoupon);
					return;
				}
			}
			// The code is uppercased after validation, so "ab12cd34" is sent as "AB12CD34". The
			// panel hides without waiting for the server's answer.
			text = text.ToUpper();
			
            SMSendManager.GetInstance().SendPlayer.CsReceiveCoupon(text);
            _inputCouponPop.SetActive(false);
            
		}
		if( go.name.Equals( "CouponBtn" ) ) {        // 쿠폰입력
		}
		
		//230419 추가
		if( go.name.Equals ("CloseBtn" ) ) {
			CloseOptionPop();
		} else if( go.name.Equals( "NoticeBtn" ) ) {
			// The options popup closes before the help popup opens with index 1.
			CloseOptionPop();
			PopupEventDispatcher.GetInstance().OpenHelpPopClickAction(1);
		} else if( go.name.Equals( "TermsBtn" ) ) {
			// Looks up the object named "UILeft" on every click, so it must exist in the scene
			// with a VUILeft component.
			GameObject.Find("UILeft").GetComponent<VUILeft>().WebView(Config.TermsURL);
		} else if( go.name.Equals( "OnBtn" ) ) {        //ON버튼 클릭한 경우
			if(go.transform.parent.name.Equals("SoundOption"))			//사운드 옵션이면
			{
				// Clicking On while sound is already on does nothing, so the current BGM is not
				// restarted.
				if(GameConfig.GetInstance().Sound == false)
				{
					GameConfig.GetInstance().Sound = true;
					
					//게임 화면이면 전투 BGM을 재생한다
					if( GameDataManager.GetInstance().ScreenChange == 3 || GameDataManager.GetInstance().ScreenChange == 4 || GameDataManager.GetInstance().ScreenChange == 5) {
						BGMSoundManager.GetInstance().PlayBGMSound( BGMSoundManager.BGM_SOUND.BATTLE );			
	                }else{
	                    BGMSoundManager.GetInstance().PlayBGMSound( BGMSoundManager.BGM_SOUND.CITY );
	                }
				}
			}
			else if(go.transform.parent.name.Equals("PushOption1"))
			{
				// A request is sent only when the digit actually changes. Turning option 1 on
				// clears the hundreds digit, so 110 becomes 10.
				if( tempPCNT>99)
				{
					tempPCNT %= 100; 
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("PushOption2"))
			{
				if(tempPCNT%100>9)
				{
					// Keeps the hundreds and units digits and drops the tens digit, so 115 becomes
					// 105.
					tempPCNT = tempPCNT/100*100 + tempPCNT%10; 
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("PushOption3"))
			{
				if(tempPCNT%10>0)
				{
					// Drops the units digit, so 111 becomes 110.
					tempPCNT = tempPCNT/10*10; 
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("SystemMassgaeOption"))
			{
				GameConfig.GetInstance().SystemMessage = true;
				Debug.Log("onon");
			}
		}
		else if( go.name.Equals( "OffBtn" ) ) {		//OFF 버튼 클릭한 경우
			if(go.transform.parent.name.Equals("SoundOption"))			//사운드 옵션이면
			{
				if(GameConfig.GetInstance().Sound == true)
				{
					GameConfig.GetInstance().Sound = false;
					BGMSoundManager.GetInstance().StopBGMSound();
				}
			}
			else if(go.transform.parent.name.Equals("PushOption1"))
			{
				// True only when the hundreds digit is zero, meaning option 1 is currently on. The
				// digit is then set to 1, so 11 becomes 111.
				if(tempPCNT-tempPCNT%100==0)
				{
					tempPCNT %= 100; 
					tempPCNT += 100;
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("PushOption2"))
			{
				// True only when the tens digit is zero. The tens digit is cleared and then set to
				// 1, so 105 becomes 115.
				if(tempPCNT%100-tempPCNT%10==0)
				{
					tempPCNT = tempPCNT/100*100 + tempPCNT%10; 
					tempPCNT += 10;
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("PushOption3"))
			{
				// True only when the units digit is zero. Adding 1 sets it, so 110 becomes 111.
				if(tempPCNT%10==0)
				{
					tempPCNT = tempPCNT/10*10; 
					tempPCNT += 1;
					SMSendManager.GetInstance().ReqeustSavePushOption(tempPCNT);
				}
			}
			else if(go.transform.parent.name.Equals("SystemMassgaeOption"))
			{
				// Unlike sound and push, the system-message flag is written on every click, even
				// if it is unchanged.
				GameConfig.GetInstance().SystemMessage = false;
			}
		}
		
		return;
	}
	
	
	/// <summary>
	/// Relies on the fields that OpenOptionPop sets. Calling this before any open finds those
	/// objects still null.
	/// </summary>
	public void CloseOptionPop()
	{
		//230419 추가-------
		Destroy(obcd);
		// The collider component is destroyed along with its object, and both fields are cleared
		// so the next open builds a fresh pair.
		Destroy(ocObj);
		obcd = null;
		ocObj = null;
		
		UIEventListener.Get (CloseBtn).onClick -= OnClickEvent;
		UIEventListener.Get (NoticeBtn).onClick -= OnClickEvent;
		UIEventListener.Get (TermsBtn).onClick -= OnClickEvent;

		destroySnd();
		destroyPush();
		destroySMsg();
		
		// Deactivating triggers OnDisable, which removes the popup from PopupList.
		gameObject.SetActive( false );				
	}
	
	private void destroySnd()
	{
		//230419 추가-------
		UIEventListener.Get (SdOffBtn).onClick -= OnClickEvent;
		UIEventListener.Get (SdOnBtn).onClick -= OnClickEvent;
	}
	
	private void destroyPush()
	{
		//240328 추가-------
		UIEventListener.Get (PushOffBtn[0]).onClick -= OnClickEvent;
		UIEventListener.Get (PushOnBtn[0]).onClick -= OnClickEvent;
		
		UIEventListener.Get (PushOffBtn[1]).onClick -= OnClickEvent;
		UIEventListener.Get (PushOnBtn[1]).onClick -= OnClickEvent;
		
		UIEventListener.Get (PushOffBtn[2]).onClick -= OnClickEvent;
		UIEventListener.Get (PushOnBtn[2]).onClick -= OnClickEvent;
		
	}

	private void destroySMsg()
	{
		//230419 추가-------
		UIEventListener.Get (SMsgBtn).onClick -= OnClickEvent;
		UIEventListener.Get (SMsgOffBtn).onClick -= OnClickEvent;
	}

	//240619 추가
	private void OnEnable()
	{
		// The Contains check keeps at most one entry for this popup in the shared PopupList,
		// however many times it is enabled.
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
	}
	
	private void OnDisable()
	{
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}
}
