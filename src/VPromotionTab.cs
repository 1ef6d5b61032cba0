/*
 * Builds the promotion screen in three parts: SetTab1 shows the current title, fame and pay with a
 * claim button; SetTab2 shows the next title and the donation button with its cooldown; SetTab3
 * shows a fixed explanation. Awake fetches the current title record by ID and the next one by ID +
 * 1. These records are reloaded when promotion info or a donation reply arrives, while the other
 * events only redraw. Update polls the donation cooldown every frame to keep the timer text
 * current and to re-enable donating when the cooldown reaches zero. Clicks send pay or donation
 * requests, and donation is first checked locally against the player's exploit.
 */
using UnityEngine;
using Util;
using EventDispatcher;
using Model.GameData.vo;

public class VPromotionTab : MonoBehaviour
{    
	private UIImageButton[] _imgBtns = null;	
	private UILabel[] _lbs = null;
	/// <summary>
	/// Cooldown label; Update rewrites it each frame while the remaining time is not negative.
	/// </summary>
	private UILabel _lbTime = null;	
	private UILabel _lbDesc = null;
	/// <summary>
	/// Language template for the cooldown text. It is read once here and filled with the remaining
	/// time in Update.
	/// </summary>
	private string _strTimeMsg;
	/// <summary>
	/// Record of the player's current title; SetTab1 reads its name and pay.
	/// </summary>
	private VoGdPlayerTitle _cutTitle;
	/// <summary>
	/// Record for title ID + 1. When it is null, SetTab2 shows the top-rank text and blanks the
	/// next-title fields.
	/// </summary>
	private VoGdPlayerTitle _nextTitle;
	/// <summary>
	/// Donation requirement for the player's level, set by SetTab2. OnClickEvent reads it, so
	/// SetTab2 must run before any donation click.
	/// </summary>
	private VoGdTrainingNeedResource _donationexploit;
    
	// Use this for initialization
	void Awake()
	{
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_lbTime = CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_CD_TIPS");		
		_strTimeMsg = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_CD_TIPS");
		_lbDesc = CommonUtil.GetInstance().GetLabel(_lbs, "Promotion_label1");
		_cutTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());
		// The next title is taken to be the next ID; if game data has no record for it, _nextTitle
		// is null.
		_nextTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID() + 1);
        
        AddEvent();
        
        // The reply arrives as ScPromotioinInfoEvent, which reloads both titles and redraws all
        // three tabs.
        SMSendManager.GetInstance().RequestPromotionInfo();
	}

    void AddEvent()
    {
        NetworkEventDispatcher.GetInstance().ScPromotioinInfoEvent += OnScPromotioinInfoEvent;
        NetworkEventDispatcher.GetInstance().ScReceivePayEvent += OnScReceivePayEvent;
        NetworkEventDispatcher.GetInstance().ScDonationEvent += OnScDonationEvent;
		NetworkEventDispatcher.GetInstance().UpdateEPlayerTitleIDEvent += OnUpdateEPlayerTitleIDEvent;

        foreach (UIImageButton btn in _imgBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
    }

	/// <summary>
	/// Redraws from the cached _cutTitle and _nextTitle; unlike the info and donation handlers, it
	/// does not look them up again.
	/// </summary>
	public void OnUpdateEPlayerTitleIDEvent()
	{
		SetTab1();
		SetTab2();
	}

	public void OnScPromotioinInfoEvent()
	{
		_cutTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());
		_nextTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID() + 1);
        SetTab1();
        SetTab2();
        SetTab3();
    }

	/// <summary>
	/// Claiming pay changes only the claim state shown by SetTab1.
	/// </summary>
	public void OnScReceivePayEvent()
    {
        SetTab1();
    }

	/// <summary>
	/// Titles are looked up again here before tabs 1 and 2 are redrawn.
	/// </summary>
	public void OnScDonationEvent()
    {
		_cutTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID());
		_nextTitle = GameDataManager.GetInstance().GetPlayerTitleData(UserDataManager.GetInstance().Player.GetEPlayerTitleID() + 1);
        SetTab1();
        SetTab2();
    }

	// Use this for initialization
	void Start()
	{
		// Fills all tabs from the data already on hand; the info reply redraws them again when it
		// arrives.
		SetTab1();
		SetTab2();
		SetTab3();
	}

	// Update is called once per frame
	void Update()
	{
		// A negative value skips the whole block and leaves the label as it is.
		int cdTime = UserDataManager.GetInstance().Player.GetDoationRemainTime();

		if (cdTime >= 0)
		{
			// The remaining time is read again for the text and formatted by ConvertSecToMin.
			_lbTime.text = CommonUtil.GetInstance().ConvTagMsg(_strTimeMsg, GameTime.GetInstance().ConvertSecToMin(UserDataManager.GetInstance().Player.GetDoationRemainTime()));

			// At zero, SetTab2 clears this label and re-enables the donation button. It runs on
			// every frame that the value stays at zero.
			if (cdTime == 0)
			{
				SetTab2();
			}
		}
	}

	void SetTab1()
	{
		CommonUtil.GetInstance().GetLabel(_lbs, "PromotionClassText").text = GameDataManager.GetInstance().GetLang(_cutTitle.Name);
		CommonUtil.GetInstance().GetLabel(_lbs, "PromotionFameText").text = CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetFame());
		CommonUtil.GetInstance().GetLabel(_lbs, "PromotionStipendText").text =  CommonUtil.GetInstance().ConvNumToStr(_cutTitle.Pay);

		//다국어
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_get").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_get");
		// These labels are named after their own language keys, so each label's name is passed to
		// GetLang.
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_BTN_RECEIVE").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_BTN_RECEIVE").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_presigeNow").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_presigeNow").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_Position").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_Position").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getCoins").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getCoins").name);

		// The claim button is enabled only when GetIsReceivePay returns true.
		if (UserDataManager.GetInstance().Player.GetIsReceivePay() == false)
        {
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotionBonusBtn").isEnabled = false;
        }
        else
        {
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotionBonusBtn").isEnabled = true;
        }
	}

	void SetTab2()
	{
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_advancement").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_advancement");
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_PositionNow").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_PositionNow").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_prestige").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_prestige").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getheros").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getheros").name);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_nextgetCoins").text = GameDataManager.GetInstance().GetLang(CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_nextgetCoins").name);

        // If there is no record for the next ID, the text under OFFICER_TITLE_0000 is shown and
        // the next-title details are blanked.
        if (_nextTitle == null)
        {
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotionNextClassText").text = GameDataManager.GetInstance().GetLang("OFFICER_TITLE_0000");
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotionNextFameText").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotionFameBonus1Text").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_nextgetCoins").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotioNextStipendText").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getheros").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_prestige").text = string.Empty;
        }
        else
        {
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotionNextClassText").text = GameDataManager.GetInstance().GetLang(_nextTitle.Name);
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotionNextFameText").text = CommonUtil.GetInstance().ConvNumToStr(_nextTitle.Fame);
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_nextgetCoins").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_nextgetCoins");
			// This text is replaced with the formatted pay after the country-type branch below.
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotioNextStipendText").text = GameDataManager.GetInstance().GetLang("PromotioNextStipendText");
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_getheros").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_getheros");
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_prestige").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_prestige");

            // Country type 0 gets no bonus text.
            if (UserDataManager.GetInstance ().Player.GetEcountryTypeID() == 0)
            {
				CommonUtil.GetInstance().GetLabel(_lbs, "PromotionFameBonus1Text").text = string.Empty;
            }
            else
            {
                string countrytype = string.Empty;
                // Pads idx to four digits for values below 100. Country type 2 with idx 7 gives
                // OFFICER_TITLE_2_0007; with idx 12 it gives OFFICER_TITLE_2_0012.
                if (_nextTitle.idx < 10)
                {
					countrytype = "OFFICER_TITLE_" + UserDataManager.GetInstance ().Player.GetEcountryTypeID() + "_000" + _nextTitle.idx;
                }
                else
                {
					countrytype = "OFFICER_TITLE_" + UserDataManager.GetInstance ().Player.GetEcountryTypeID() + "_00" + _nextTitle.idx;
                }

				CommonUtil.GetInstance().GetLabel(_lbs, "PromotionFameBonus1Text").text =  GameDataManager.GetInstance().GetLang(countrytype);
            }
            
			CommonUtil.GetInstance().GetLabel(_lbs, "PromotioNextStipendText").text = CommonUtil.GetInstance().ConvNumToStr(_nextTitle.Pay);
        }

		// The requirement is chosen by player level, not by title.
		_donationexploit = GameDataManager.GetInstance().GetTrainingNeedRes(UserDataManager.GetInstance().Player.GetLevel());
		
		string nextTitleIdx = CommonUtil.GetInstance().ConvNumToStr(_donationexploit.DonationExploit);

		// The template gets the exploit required and a tenth of it by integer division: 25 gives
		// 25 and 2.
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_TIPS_UPTITLE_GIVE").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_TIPS_UPTITLE_GIVE_GL"), _donationexploit.DonationExploit, (_donationexploit.DonationExploit / 10));

		// While cooldown remains, the button gets the other sprite and its UIImageButton and
		// BoxCollider are disabled so it can't be clicked. The cooldown text also replaces the
		// button caption.
		if (0 < UserDataManager.GetInstance().Player.GetDoationRemainTime())
		{	
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_03";			
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").enabled = false;			
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_BTN_CONTRIBUTE").text = string.Empty;
			// GetStrTime formats the time here, but on the next frame Update rewrites the same
			// label using ConvertSecToMin.
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_CD_TIPS").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_CD_TIPS"), GameTime.GetInstance().GetStrTime(UserDataManager.GetInstance().Player.GetDoationRemainTime()));
		}
		else
		{
			// When the cooldown is over, the button gets the normal sprite, clicks are enabled
			// again, the caption is restored and the timer text is cleared.
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").gameObject.GetComponentInChildren<UISprite>().spriteName = "img_UI_botten_01";			
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").enabled = true;
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "PromotioDonationBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_CD_TIPS").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_BTN_CONTRIBUTE").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_BTN_CONTRIBUTE");
		}
	}

	/// <summary>
	/// Text-only tab, drawn at Start and after each promotion info reply.
	/// </summary>
	void SetTab3()
	{
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_ADVANCEMENT_g_prestigeExplain").text = GameDataManager.GetInstance().GetLang("UI_ADVANCEMENT_g_prestigeExplain");
		_lbDesc.text = GameDataManager.GetInstance().GetLang("Promotion_label1_GL");
 	}

    //---------------------------------------------------
    //	UIEvent METHOD
    //---------------------------------------------------
    void OnClickEvent(GameObject go)
    {
        // The sound plays for every image button, including ones that match no case below.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        if (go.name == "PromotionBonusBtn")
        {
            SMSendManager.GetInstance().RequestReceivePay();
        }
        else if (go.name == "PromotioDonationBtn")
        {
            int myExploit = UserDataManager.GetInstance().Player.GetExploit();            

            // Exploit must strictly exceed the requirement. With 100 required, 100 is refused with
            // the ERROR_210001 popup and 101 sends the request.
            if (myExploit > _donationexploit.DonationExploit)
            {
                // The reply arrives as ScDonationEvent.
                SMSendManager.GetInstance().RequestDonation();
            }
            else
            {
                string errMsg = GameDataManager.GetInstance().GetLang("ERROR_210001");
                
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, errMsg, string.Empty, null);
            }
        }
    }

    void OnDisable()
    {		
		// Disabling the tab destroys it; OnDestroy then detaches the handlers, and a reopened tab
		// runs Awake again.
		Destroy(gameObject);		
    }

    void OnDestroy()
    {
        // Detaches everything AddEvent attached, so the shared dispatcher no longer calls into
        // this destroyed tab.
        NetworkEventDispatcher.GetInstance().ScPromotioinInfoEvent -= OnScPromotioinInfoEvent;
        NetworkEventDispatcher.GetInstance().ScReceivePayEvent -= OnScReceivePayEvent;
        NetworkEventDispatcher.GetInstance().ScDonationEvent -= OnScDonationEvent;
		NetworkEventDispatcher.GetInstance().UpdateEPlayerTitleIDEvent -= OnUpdateEPlayerTitleIDEvent;

        foreach (UIImageButton btn in _imgBtns)
        {
            UIEventListener.Get(btn.gameObject).onClick -= OnClickEvent;
        }

        _imgBtns = null;
        _lbs = null;
    }
}
