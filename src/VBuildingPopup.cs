/*
 * Drives the small popup that opens when a city building is clicked: it fills the popup's labels,
 * buttons and building sprite for the chosen building index and routes button clicks to upgrades,
 * large popups, server requests or error messages. Awake caches the child widgets and subscribes
 * InitBuildingPopup to the city click event. Each click then runs SetBuildingPopup and SetButtons
 * in turn, which store the index and barracks limits that OnClickEvent and Update read later. For
 * index 13, Update recomputes the soldier count and food cost from the slider on every frame and
 * drives the free-conscription countdown on btn2.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using Model.UserData.vo;
using Model.GameData.vo;

public class VBuildingPopup : MonoBehaviour
{
	/// <summary>
	/// GameObject names of the four main buttons. OnClickEvent matches the clicked object's name
	/// against them, and CommonUtil looks buttons up by them.
	/// </summary>
	public const string BTN1_NAME = "btn1";
	public const string BTN2_NAME = "btn2";
	public const string BTN3_NAME = "btn3";
	public const string BTN4_NAME = "btn4";
	
	/// <summary>
	/// Filled once in Awake from the popup's children and searched by GameObject name afterwards;
	/// OnDestroy clears them.
	/// </summary>
	private UIImageButton[] _popupImgBtns;
	private UILabel[] _popupLabels;
	private UISlicedSprite[] _popupSlSprites;
	private UISlider _slider;
	private UILabel _lb_barracksFood;
	private UILabel _lb_barracksSoldier;
	private UILabel _lb_btn2;
	private UIImageButton _btn2;

	/// <summary>
	/// These are read from the user data singleton when the component is constructed, and are read
	/// again before each use in the click handlers, Update and SetBuildingPopup.
	/// </summary>
	private int _curFood = UserDataManager.GetInstance ().Player.GetFood ();
	private int _curSolderCount = UserDataManager.GetInstance ().Player.GetSoldierCount ();
	private int _CostPoint      = 0;
	
	private double _OwnerWaittingTimeId;

	private string _msg;

	private string _strUI_SMALLPOP_MAXSOLDER_COUNT;
	private string _strUI_SMALLPOP_BANK_COUNT;
	private string _strUI_SMALLPOP_SOLDER_COUNT;
	private string _strUI_MSGBOX_COMMON_FOOD;
	private string _strUI_MSGBOX_COMMON_BTN_YI;
	private string _strUI_SMALLPOPUP_FREE_CONSCRIPTION_COUNT;

	
	/// <summary>
	/// Barracks limit taken from the save-limit table for the building level in SetBuildingPopup;
	/// it stays 0 until a barracks popup has been shown, and both Update and the recruit checks
	/// compare against it.
	/// </summary>
	private int _maxSolderCount = 0;
	/// <summary>
	/// Recomputed on every frame by Update while index 13 is shown; btn1 sends this count and
	/// rejects the request when it or the food cost is 0.
	/// </summary>
	private int _getSolderCount = 0;
	/// <summary>
	/// Food cost per 100 soldiers, as Update divides the soldier count by 100 before multiplying by
	/// this rate.
	/// </summary>
	private float _solderfoodRate = 0;
	private int _needFood = 0;
	private int _curBuildingIdx = 0;
	private int _consriptionCnt = 0;
	
	/// <summary>
	/// True while Update sees a free-conscription countdown above zero; btn2 returns early for
	/// index 13 while it is set.
	/// </summary>
	private bool _isFreeWait = false;

	// Use this for initialization
	void Awake()
	{
		_curBuildingIdx = 0;
		_getSolderCount = 0;
		// GetComponentsInChildren without includeInactive returns only active children, so these
		// caches hold only widgets that were active at Awake; the popup later hides buttons by
		// scaling them, not by deactivating them.
		_popupImgBtns = GetComponentsInChildren<UIImageButton>();
		_popupLabels = GetComponentsInChildren<UILabel>();
		_popupSlSprites = GetComponentsInChildren<UISlicedSprite>();
		_slider = GetComponentInChildren<UISlider>();
		_lb_barracksFood = CommonUtil.GetInstance().GetLabel( _popupLabels, "lb_barracksFood" );
		_lb_barracksSoldier = CommonUtil.GetInstance().GetLabel( _popupLabels, "lb_barracksSoldier" );
		this._strUI_MSGBOX_COMMON_FOOD = GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_FOOD");
		this._strUI_SMALLPOP_MAXSOLDER_COUNT = GameDataManager.GetInstance().GetLang("UI_SMALLPOP_MAXSOLDER_COUNT");
		this._strUI_SMALLPOP_BANK_COUNT = GameDataManager.GetInstance().GetLang("UI_SMALLPOP_BANK_COUNT");
		this._strUI_SMALLPOP_SOLDER_COUNT = GameDataManager.GetInstance().GetLang("UI_SMALLPOP_SOLDER_COUNT");
		this._strUI_MSGBOX_COMMON_BTN_YI = GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_BTN_YI");
		this._strUI_SMALLPOPUP_FREE_CONSCRIPTION_COUNT = GameDataManager.GetInstance().GetLang("UI_SMALLPOPUP_FREE_CONSCRIPTION_COUNT");

		this._lb_btn2 = CommonUtil.GetInstance().GetLabel(this._popupLabels,"lb_btn2");
		this._btn2 = CommonUtil.GetInstance().GetImgButton(this._popupImgBtns, BTN2_NAME);

		// Runs after the caches are filled because AddEvent walks _popupImgBtns to attach click
		// listeners.
		AddEvent();
	}
	
	void Start()
	{
		
	}

	
	/// <summary>
	/// Handler for the building click event. It stores the index first because both setup methods
	/// read it. SetButtons must run after SetBuildingPopup, because it overrides the btn3 scale
	/// that SetBuildingPopup derived from the label text. It then moves the tutorial counter on for
	/// certain building groups.
	/// </summary>
	void InitBuildingPopup(int idx)
	{
		_curBuildingIdx = idx;
		SetBuildingPopup();
		SetButtons();

		int tutorialStep = GameConfig.GetInstance().Tutorial;
		if(tutorialStep != 111111)
		{
			if(_curBuildingIdx == 2 	// 술집
				|| _curBuildingIdx == 5	// 학교
				|| _curBuildingIdx == 7	// 창고
				|| _curBuildingIdx == 8	// 기술국
				|| _curBuildingIdx == 12 // 병영
				|| _curBuildingIdx == 14 // 외교국
				|| _curBuildingIdx == 15 // 암시장
				|| _curBuildingIdx == 17 // 무기고
				|| _curBuildingIdx == 19 // 첩보국
				|| _curBuildingIdx == 22) // 감옥
			{
				// Sets the hundreds digit to 1 while keeping the other digits, e.g. step 2045:
				// 2045 % 1000 = 45 < 99, so the new value is 2*1000 + 100 + 45 = 2145.
				if ((tutorialStep % 1000) < 99)
				{
					GameConfig.GetInstance().Tutorial = (tutorialStep / 1000) * 1000 + 100 + (tutorialStep % 100);
					UIEventDispatcher.GetInstance().OpenTutoPopClickAction(300);
				}
			}
			else if(_curBuildingIdx == 4)	// 대회전
			{
				// Sets the tens digit to 1 while keeping the others, e.g. step 2103: 2103 % 100 =
				// 3 < 9, so the new value is 2100 + 10 + 3 = 2113.
				if( (tutorialStep % 100) < 9)
				{
					//처음 퀘스트 실행 후 누를 시 (화살표)말풍선 제거
					GameObject obj = GameObject.Find("TutoBuilding1(Clone)");
					if(obj)
					{
						obj.SetActive(false);
					}
					GameConfig.GetInstance().Tutorial = ((tutorialStep / 100) * 100) + (1 * 10) + (tutorialStep % 10);
				}
			}
			else if(_curBuildingIdx == 6)	// 무역소
			{
				// Runs only when the ones digit is 0 and sets it to 1, e.g. 2110 becomes 2111.
				if( (tutorialStep % 10) == 0)
				{
					//처음 퀘스트 실행 후 누를 시 (화살표)말풍선 제거
					GameObject obj = GameObject.Find("TutoBuilding2(Clone)");
					if(obj)
					{
						obj.SetActive(false);
					}
					GameConfig.GetInstance().Tutorial = ((tutorialStep / 10) * 10) + 1;
				}
			}
		}
	}
	
	void AddEvent()
	{
		// OnDestroy removes this handler with a new delegate on the same method; C# delegate
		// equality matches on target and method, so that removal succeeds.
		EventDispatcher.CityEventDispatcher.GetInstance().BClickEvent += new EventDispatcher.CityEventDispatcher.BuildingClickEventDelegate( InitBuildingPopup );
		foreach(UIImageButton img in _popupImgBtns)
		{
			// Every cached button is wired here, including btnOther, which matches none of the BTN
			// names in OnClickEvent except in the index 13 slider case.
			UIEventListener.Get(img.gameObject).onClick += OnClickEvent;
		}
	}

	
	public void AccBuildingWaittingCallbackFunc()
	{
	}

	/// <summary>
	/// Dispatches first on the clicked button's name and then on _curBuildingIdx. Many branches
	/// only show a message popup and return without further action.
	/// </summary>
	void OnClickEvent(GameObject go)
	{
		int idx = 0;

		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		// The btnOther button sets the recruit slider to its maximum; Update then turns this into
		// the full remaining capacity on the next frame.
		if(go.name == "btnOther" && _curBuildingIdx == 13)
		{
			_slider.sliderValue = 1F;
		}
		
		if ( go.name == BTN1_NAME)
		{			
			if(_curBuildingIdx == 13)
			{
				// Read fresh here because the cached values may be stale since construction or the
				// last popup setup.
				_curFood = UserDataManager.GetInstance().Player.GetFood();
				_curSolderCount = UserDataManager.GetInstance ().Player.GetSoldierCount ();
				string errormsg = string.Empty;

				// The recruit checks run in order: barracks already full, then nothing selected,
				// then not enough food. Having exactly as much food as needed is also rejected,
				// because the comparison is >=.
				if( _curSolderCount >= _maxSolderCount )
				{
					errormsg = GameDataManager.GetInstance().GetLang("ERROR_290033");/*병사수가 가득찼어요.*/
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
					return;
				}

				if(_getSolderCount == 0 || _needFood == 0)
				{
					errormsg = GameDataManager.GetInstance().GetLang("ERROR_290035");/*모병수가 0명 입니다.*/
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
					return;
				}

				if(_needFood >= _curFood )
				{
					errormsg = GameDataManager.GetInstance().GetLang("ERROR_290032");/*병사 병사에 드는 식량이 보유식량보다 많습니다.*/
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
					return;
				}

				// After the request is sent the slider goes back to 0, so Update shows 0 soldiers
				// and 0 food from the next frame on.
				SMSendManager.GetInstance().SendConsription.CsConsriptionBuy( _getSolderCount );
				_slider.sliderValue = 0;
			}
			else
			{
				// LinkLargePopIndex was written into the button's VBtnSmallPopup by
				// SetBuildingPopup from the building table; it is 0 when the button's label text
				// was empty.
				idx = go.GetComponent<VBtnSmallPopup>().LinkLargePopIndex;
				PopupEventDispatcher.GetInstance().OpenLargePopAction(idx);
			}
		}
		else if (go.name == BTN2_NAME)
		{
			if(_curBuildingIdx == 13)
			{
				if(_isFreeWait)
				{
					return;
				}
				int level = UserDataManager.GetInstance().Building.GetBuildingLevel (_curBuildingIdx);
				int freeSolderCount = GameDataManager.GetInstance().GetSaveLimitData( level ).FreeSoliderCount;
				_curSolderCount = UserDataManager.GetInstance().Player.GetSoldierCount ();
				
				string errormsg = string.Empty;

				// The daily free-recruit count is capped at 6, the same constant SetBuildingPopup
				// uses for _consriptionCnt. When the cap is reached, the error text includes the
				// time remaining from GetremainTimeDaily.
				int cnt= UserDataManager.GetInstance().Player.ConscriptionFreeCount();

				if( cnt >= 6 )
				{
					errormsg = CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true), "ERROR_290002_GL", false);/*오늘 모병횟수를 초과하였습니다.{0}*/
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
						return;
				}
				else if (freeSolderCount + _curSolderCount > _maxSolderCount)
				{
					errormsg = GameDataManager.GetInstance().GetLang("ERROR_290033");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
					return;
				}

				if( cnt < 6 )
				{
					SMSendManager.GetInstance().SendConsription.CsConsriptionFree( );
				}
			}
			else if (_curBuildingIdx == 23)
			{
				// Building 23's btn2 needs that building at level 41 or higher; below that it
				// shows a message instead of the linked large popup.
				if (UserDataManager.GetInstance().Building.GetBuildingLevel(23) < 41)
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("shiperror_message1"), string.Empty);
				}
				else
				{
					idx = go.GetComponent<VBtnSmallPopup>().LinkLargePopIndex;
					PopupEventDispatcher.GetInstance().OpenLargePopAction(idx);
				}
			}
			else if(_curBuildingIdx == 2 || 	// 술집
 				   _curBuildingIdx == 5	||	// 학교
 				   _curBuildingIdx == 7	||	// 창고
				   _curBuildingIdx == 8	||	// 기술국
 				   _curBuildingIdx == 12|| 	// 병영
				   _curBuildingIdx == 14||	// 외교국
				   _curBuildingIdx == 15||	// 암시장
 				   _curBuildingIdx == 17||	// 무기고
				   _curBuildingIdx == 19||	// 첩보국
				   _curBuildingIdx == 22) 	// 감옥
			{
				// Buildings in this index group need the player level to reach the world config's
				// LimitLevelEnterBar; otherwise the request goes to the server and no popup opens
				// here.
				if (GameDataManager.GetInstance().GetWorldConfig().LimitLevelEnterBar > UserDataManager.GetInstance().Player.GetLevel())
				{
					string errormsg = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_PUPENTER_ERROR"), GameDataManager.GetInstance().GetWorldConfig().LimitLevelEnterBar);
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
				}
				else
				{
					SMSendManager.GetInstance().RequestBarInfo( );
				}
			}
			else
			{
				idx = go.GetComponent<VBtnSmallPopup>().LinkLargePopIndex;
				PopupEventDispatcher.GetInstance().OpenLargePopAction(idx);
			}
		}
		else if (go.name == BTN3_NAME)
		{
			// Indices 4, 24 and 25 require player level 70. SetButtons also greys out this button
			// below that level, but the check here still applies.
			if(_curBuildingIdx == 4 || _curBuildingIdx == 24 || _curBuildingIdx == 25) //대회전장, 순회사막, 무역소 퀘스트
			{
				if( UserDataManager.GetInstance().Player.GetLevel() < 70)
				{
					/* 대회전, 순회사막, 무역소는 70레벨 이상에서 사용 가능합니다.*/
					string errormsg= GameDataManager.GetInstance().GetLang("UI_ARENA_INFOR");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
				}
				else
				{
					idx = go.GetComponent<VBtnSmallPopup>().LinkLargePopIndex;
					PopupEventDispatcher.GetInstance().OpenLargePopAction( idx );
					
					return;
				}
			}
			else
			{
				idx = go.GetComponent<VBtnSmallPopup>().LinkLargePopIndex;
				PopupEventDispatcher.GetInstance().OpenLargePopAction( idx );
			}
		}
		else if (go.name == BTN4_NAME)
		{
			// The upgrade path checks each gate in turn and returns with a message at the first
			// failure: building level against player level, the required NPC clear, the city level
			// cap, the build queue, then coins. The player-level gate does not apply to index 1.
			int curLv = UserDataManager.GetInstance().Building.GetBuildingLevel( _curBuildingIdx );
			if( UserDataManager.GetInstance().Player.GetLevel() <= curLv && _curBuildingIdx != 1)
			{
				string errormsg= GameDataManager.GetInstance().GetLang("ERROR_370004");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
				return;
			}
			// Uses the unclamped level plus one, so a building at level 0 reads spend data for
			// level 1.
			VoGdSpendTable tmp = GameDataManager.GetInstance().GetSpendData( curLv + 1  );

			// A non-zero MaxLevelNpcId means the next level needs that battle NPC cleared. The
			// message replaces {1} with the NPC's battle city name and {2} with the army name.
			if (tmp.MaxLevelNpcId > 0 && UserDataManager.GetInstance().BattleInfo.GetBattleNpcClear(tmp.MaxLevelNpcId) == 0)
			{
				string errormsg = GameDataManager.GetInstance().GetLang("UI_LEVELMESSAGE").Replace("{1}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetBattleCity(GameDataManager.GetInstance().GetBattleArmyData(tmp.MaxLevelNpcId).EBattleCityID).Name)).Replace("{2}", GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetBattleArmyData(tmp.MaxLevelNpcId).Name));
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
				return;
			}

			VoGdCity city = GameDataManager.GetInstance().GetCity( UserDataManager.GetInstance().Player.GetECityId () );
			// 제한 건물 레벨 이상 신규 건물업그레이드 불가
			if (city.LevelLimit <= curLv)
			{
				string errormsg = GameDataManager.GetInstance().GetLang("ERROR_370003");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, string.Empty);
				return;
			}
			
			// The same type value 6 is passed to CheckBuildingWaittingAcc below.
			List<VoUdWaittingTime> list = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList (6);
			// 큐 체크
			if( UserDataManager.GetInstance().Player.GetMaxDevelopBuildingCount() <= list.Count )
			{
				string errormsg = GameDataManager.GetInstance().GetLang("UI_BUILDING_UPGRADE_CD");
				//소모 코인 창 표시
				if(list.Count > 0)
				{
					bool isBuildingWaitting = false;
					foreach(VoUdWaittingTime waittingData in list)
					{
						if(waittingData.IsWait == 0)
						{
							isBuildingWaitting = true;
							break;
						}
					}
					if(!isBuildingWaitting)
					{
						Check.GetInstance ().CheckBuildingWaittingAcc (list[0], 6);
						return;
					}
				}
			}
			
			// The coin table is read with a level of at least 1, matching the cost shown by
			// SetBuildingPopup.
			if (curLv < 1) 
				curLv = 1;
			
			//소모 코인
			int needCoin = GameDataManager.GetInstance().GetBuildingUpgradeCoin (_curBuildingIdx, curLv);
			int curCoin = UserDataManager.GetInstance().Player.GetCoin();
			
			// A cost of 0 or less does nothing and shows no message.
			if ( needCoin > 0 )
			{
				// The comparison is strict, so holding exactly the needed coins, e.g. 500 of 500,
				// shows the not-enough-coins error.
				if (needCoin < curCoin)
				{
					// The upgrade's time goes to a queue slot that still takes time (IsWait 0), or to a new slot (0).
					VoUdWaittingTime slot = list.Find(w => w.IsWait == 0);
					SMSendManager.GetInstance().RequestBuildingUpgrade( _curBuildingIdx, slot != null ? slot.OwnerWaittingTimeID : 0 );
				}
				else
				{
					string errortitle = GameDataManager.GetInstance().GetLang("ERROR_TITLE1");
					string errormsg = GameDataManager.GetInstance().GetLang("ERROR_50703");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errormsg, errortitle);
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Only index 13 has per-frame work: the recruit preview and the free-recruit button state.
		if(_curBuildingIdx == 13)
		{
			_curSolderCount = UserDataManager.GetInstance().Player.GetSoldierCount();
			int remainSolderCnt = _maxSolderCount - _curSolderCount;
			_getSolderCount = 0;
			_needFood = 0;
			
			if(remainSolderCnt <= 0)
			{
				_getSolderCount = 0;
				_needFood = 0;
			}
			else
			{
				// For example, max 1000, current 400 and slider 0.5 give (int)(600 * 0.5) = 300
				// soldiers; with a rate of 20 the food is (int)(3 * 20) = 60.
				_getSolderCount = (int)(remainSolderCnt * _slider.sliderValue);
				_needFood = (int)((_getSolderCount / 100f) * _solderfoodRate);
			}
			
			// Research 12 lowers the food by DefaultFoodConsume times its level, as a fraction,
			// e.g. 0.05 at level 2 turns 60 into (int)(60 - 6) = 54.
			if( 0 < UserDataManager.GetInstance().Research.GetResearchLevel ( 12 ) )
			{
				VoGdResearch vo = GameDataManager.GetInstance().GetResearchData( 12 );
				_needFood = (int)(_needFood - ( _needFood * ( vo.DefaultFoodConsume * UserDataManager.GetInstance().Research.GetResearchLevel ( 12 ) ) ) );
			}
			
			_lb_barracksSoldier.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_SMALLPOP_SOLDER_COUNT, CommonUtil.GetInstance().ConvNumToStr(_getSolderCount));
			_lb_barracksFood.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_COMMON_FOOD, CommonUtil.GetInstance().ConvNumToStr(_needFood));
			
			int remainSecond = UserDataManager.GetInstance().Player.ConscriptionFreeRemainTime();
			
			// While the countdown runs, btn2 shows the greyed sprite and the remaining time. The
			// sprites and label are restored only on the frame where _isFreeWait goes from true to
			// false, so later frames leave them alone.
			if(remainSecond > 0)
			{
				this._btn2.GetComponentInChildren<UISlicedSprite>().spriteName = "img_UI_botten_03";
				
				this._lb_btn2.text = GameTime.GetInstance().ConvertSecToMin(remainSecond);
				this._btn2.enabled = false;
				this._isFreeWait = true;
			}
			else
			{
				if(this._isFreeWait)
				{
					this._btn2.normalSprite = "img_UI_botten_01";
					this._btn2.hoverSprite = "img_UI_botten_02";
					this._btn2.pressedSprite = "img_UI_botten_02";
					this._lb_btn2.text = this._strUI_MSGBOX_COMMON_BTN_YI;
					this._btn2.enabled = true;
				}
				
				this._isFreeWait = false;
			}
		}
	}

	
	/// <summary>
	/// Runs after SetBuildingPopup on each building click and adjusts btn3 and btn2 on top of the
	/// scales and sprites that method set.
	/// </summary>
	void SetButtons()
	{
		int userLv = UserDataManager.GetInstance().Player.GetUserLevel();
		
		foreach (UIImageButton imgBtn in _popupImgBtns)
		{			
			if (imgBtn.name == BTN3_NAME)
			{
				// For indices 1 and 6, btn3 is hidden by scaling it to 0.01 while the user level
				// is below 30. This uses GetUserLevel, unlike the GetLevel checks elsewhere.
				if (_curBuildingIdx == 1 || _curBuildingIdx == 6)
				{
					if (userLv < 30)
					{
						imgBtn.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					}
					else
					{
						imgBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				else if ( _curBuildingIdx == 4 || _curBuildingIdx == 24 || _curBuildingIdx == 25 ) //대회전장, 순회사막, 무역소 퀘스트
				{
					// When Config.Update_Colosseum is set, the button is shown with its normal
					// sprites, and below player level 70 it is disabled with the grey sprite.
					// Otherwise it is hidden.
					if (Config.Update_Colosseum)
					{
						imgBtn.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
						imgBtn.enabled = true;
						imgBtn.normalSprite = "img_UI_botten_01";
						imgBtn.hoverSprite = "img_UI_botten_02";
						imgBtn.pressedSprite = "img_UI_botten_02";

						if (UserDataManager.GetInstance().Player.GetLevel() < 70)
						{
							imgBtn.target.spriteName = "img_UI_botten_03";
							imgBtn.enabled = false;
						}
					}
					else
					{
						imgBtn.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					}
				}
			}
			
			if ( imgBtn.name == BTN2_NAME)
			{
				// btn2 is re-enabled and its sprites reset on every popup, so a disabled state
				// from an earlier building does not carry over.
				imgBtn.isEnabled = true;
				imgBtn.normalSprite = "img_UI_botten_01";
				imgBtn.hoverSprite = "img_UI_botten_02";
				imgBtn.pressedSprite = "img_UI_botten_02";
				imgBtn.disabledSprite = "img_UI_botten_03";
				if(	_curBuildingIdx == (int)Enums.BuildingIdx.House1 		// 술집
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House2 		// 학교
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House3 	// 창고
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House4 	// 기술국
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House5	// 병영
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House6 	// 외교국
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House7 	// 암시장
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House8 		// 무기고
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House9 	// 첩보국
					|| _curBuildingIdx == (int)Enums.BuildingIdx.House10 	// 감옥
					)
				{
					// For buildings House1 to House10, btn2 is disabled while the player level is
					// below LimitLevelEnterBar, the same limit OnClickEvent checks.
					if (UserDataManager.GetInstance().Player.GetLevel() < GameDataManager.GetInstance().GetWorldConfig().LimitLevelEnterBar)
					{
						imgBtn.isEnabled = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fills every cached label for the current index. As a side effect, for Barracks it loads the
	/// limits that Update and OnClickEvent use. It also writes each button's large-popup link and
	/// sets button and slider visibility by scale.
	/// </summary>
	void SetBuildingPopup()
	{
		SetSprites();

		//슬라이더 가리기
		_slider.transform.localScale  = new Vector3(0.01f, 0.01f, 0.01f);
		UIImageButton imgBtn = null;
		
		int curBuildingLv = UserDataManager.GetInstance().Building.GetBuildingLevel( _curBuildingIdx );
		
		if (curBuildingLv < 1) 
			curBuildingLv = 1;
		
		// This cost is shown on the cost labels and uses the level clamped to at least 1, as in
		// the btn4 handler.
		int needCoin = GameDataManager.GetInstance().GetBuildingUpgradeCoin (_curBuildingIdx, curBuildingLv);
	
		
		VoUiBuilding buildingData = null;
		VBtnSmallPopup vBtnSmallPopup = null;
		
		foreach (UILabel lb in _popupLabels)
		{ 
			buildingData = GameDataManager.GetInstance().GetIdxToBuildingData(_curBuildingIdx);
			vBtnSmallPopup = null;
			
			// Every label is blanked first, so any label not matched below ends up empty until it
			// is set again, e.g. lb_barracksMsg after the loop.
			lb.text = string.Empty;
			
			if (lb.name ==  "lb_InputBuildingName")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Name);
			}
			
			if (lb.name == "lb_InputBuildingDesc")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Description);
				// These barracks fields are set only here, inside the lb_InputBuildingDesc branch,
				// so they are loaded only if that label exists in the popup.
				if(_curBuildingIdx == (int)Enums.BuildingIdx.Barracks)
				{
					_consriptionCnt = 6 - UserDataManager.GetInstance().Player.ConscriptionFreeCount();
					
					_maxSolderCount = GameDataManager.GetInstance().GetSaveLimitData( curBuildingLv ).MaxSoldierCount;
					_curFood = UserDataManager.GetInstance().Player.GetFood();
					_curSolderCount = UserDataManager.GetInstance ().Player.GetSoldierCount ();
					_solderfoodRate = GameDataManager.GetInstance().GetConsumeFood( UserDataManager.GetInstance().Building.GetBuildingLevel( (int)Enums.BuildingIdx.Barracks ) );
					
					lb.text = lb.text + "\n" + CommonUtil.GetInstance().ConvTagMsg(_strUI_SMALLPOP_MAXSOLDER_COUNT, CommonUtil.GetInstance().ConvNumToStr( _maxSolderCount));
				}
				
					
				// Bank appends MaxCoin and Storehouse appends MaxFood for the clamped level, both
				// formatted with the same bank-count template.
				if( _curBuildingIdx == (int)Enums.BuildingIdx.Bank 	//1개 건물당 저장가능한 코인갯수
					|| _curBuildingIdx == (int)Enums.BuildingIdx.Storehouse)	// 1개 건물당 저장가능한 식량갯수
				{
					int iMaxCoinOrFood = 0;
					if (_curBuildingIdx == (int)Enums.BuildingIdx.Bank)
					{
						iMaxCoinOrFood = GameDataManager.GetInstance().GetSaveLimitData(curBuildingLv).MaxCoin;
					}
					if (_curBuildingIdx == (int)Enums.BuildingIdx.Storehouse)
					{
						iMaxCoinOrFood = GameDataManager.GetInstance().GetSaveLimitData(curBuildingLv).MaxFood;
					}

					lb.text = lb.text + "\n" + CommonUtil.GetInstance().ConvTagMsg(_strUI_SMALLPOP_BANK_COUNT, CommonUtil.GetInstance().ConvNumToStr(iMaxCoinOrFood));
				}
			}
			
			if (lb.name ==  "lb_BuildingLv")
			{
				lb.text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_BTN_UPGRADE");
			}
			
			// Barracks writes its upgrade rows into labels with the _b suffix, while every other
			// building uses the plain names.
			if( _curBuildingIdx == (int)Enums.BuildingIdx.Barracks)
			{
				
				if (lb.name ==  "lb_Upgrede_b")
				{
					lb.text = GameDataManager.GetInstance().GetLang("UI_BUILDING_POP_MSG1");
				}
				
				if (lb.name ==  "lb_BuildingTime_b")
				{
					lb.text = GameDataManager.GetInstance().GetLang("UI_BUILDING_POP_MSG2");
				}
				
				if (lb.name == "lb_InputBuildingCost_b")
				{
					lb.text = CommonUtil.GetInstance().ConvNumToStr(needCoin) + GameDataManager.GetInstance().GetLang("UI_TASK_MONEY");
				}
				
				if (lb.name ==  "lb_ImputBuildingTime_b")
				{
					// The table time is scaled by today's upgrade count and then multiplied by 60
					// before formatting, e.g. 30 with rate 0.1 and 2 upgrades today gives 36,
					// shown from 2160 seconds.
					int time =  (int)(GameDataManager.GetInstance().GetBuildingDevTime( curBuildingLv, _curBuildingIdx ) * (1 + (GameDataManager.GetInstance().GetWorldConfig().BuildingUpgradeCountIncreaseWaittingTimeRate * UserDataManager.GetInstance().Building.GetDayBuildingUpgradeCount())));
					lb.text = GameTime.GetInstance().ConvertSecToMin(time * 60);
				}
				
				if (lb.name == "lb_barracksFood")
				{
					lb.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_COMMON_FOOD, "0");
				}
				
				if (lb.name == "lb_barracksSoldier")
				{
					lb.text = CommonUtil.GetInstance().ConvTagMsg(_strUI_SMALLPOP_SOLDER_COUNT, "0");
				}
			}
			else
			{
				if (lb.name ==  "lb_Upgrede")
				{
					lb.text = GameDataManager.GetInstance().GetLang("UI_BUILDING_POP_MSG1");
				}
				
				if (lb.name ==  "lb_BuildingTime")
				{
					lb.text = GameDataManager.GetInstance().GetLang("UI_BUILDING_POP_MSG2");
				}
				
				if (lb.name == "lb_InputBuildingCost")
				{
					lb.text = CommonUtil.GetInstance().ConvNumToStr(needCoin) + GameDataManager.GetInstance().GetLang("UI_TASK_MONEY");
				}
				
				if (lb.name ==  "lb_ImputBuildingTime")
				{
					int time =  (int)(GameDataManager.GetInstance().GetBuildingDevTime( curBuildingLv, _curBuildingIdx ) * (1 + (GameDataManager.GetInstance().GetWorldConfig().BuildingUpgradeCountIncreaseWaittingTimeRate * UserDataManager.GetInstance().Building.GetDayBuildingUpgradeCount())));
					lb.text = GameTime.GetInstance().ConvertSecToMin(time * 60);
				}
			}
			
			if (lb.name == "lb_InputBuildingLv")
			{
				lb.text = curBuildingLv.ToString();
			}
			      
			if (lb.name == "lb_btn1")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Btn1);
				imgBtn = CommonUtil.GetInstance().GetImgButton( _popupImgBtns, BTN1_NAME );
				vBtnSmallPopup = imgBtn.GetComponent<VBtnSmallPopup>();
				
				// An empty localized label hides the button by scaling it to 0.01 and sets its
				// link to 0; otherwise it shows the button and takes the table's large-popup
				// index, which OnClickEvent opens.
				if (string.IsNullOrEmpty(lb.text))
				{
					imgBtn.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					vBtnSmallPopup.LinkLargePopIndex = 0;
				}
				else
				{
					imgBtn.transform.localScale = new Vector3(1f, 1f, 1f);
					vBtnSmallPopup.LinkLargePopIndex = buildingData.Btn1_LpopIdx;
				}

			}
			
			if (lb.name == "lb_btn2")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Btn2);
				imgBtn = CommonUtil.GetInstance().GetImgButton( _popupImgBtns, BTN2_NAME );
				vBtnSmallPopup = imgBtn.GetComponent<VBtnSmallPopup>();
				
				if (string.IsNullOrEmpty(lb.text))
				{
					imgBtn.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					vBtnSmallPopup.LinkLargePopIndex = 0;
				}
				else
				{
					imgBtn.transform.localScale = new Vector3(1f, 1f, 1f);
					vBtnSmallPopup.LinkLargePopIndex = buildingData.Btn2_LpopIdx;
				}

			}
			
			if (lb.name == "lb_btn3")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Btn3);
				imgBtn = CommonUtil.GetInstance().GetImgButton( _popupImgBtns, BTN3_NAME );
				vBtnSmallPopup = imgBtn.GetComponent<VBtnSmallPopup>();
				
				if (string.IsNullOrEmpty(lb.text))
				{
					imgBtn.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					vBtnSmallPopup.LinkLargePopIndex = 0;
				}
				else
				{
					imgBtn.transform.localScale = new Vector3(1f, 1f, 1f);
					vBtnSmallPopup.LinkLargePopIndex = buildingData.Btn3_LpopIdx;
				}
			}
			
			// btn4 has no VBtnSmallPopup link because its click always goes to the upgrade path in
			// OnClickEvent.
			if (lb.name == "lb_btn4")
			{
				lb.text = GameDataManager.GetInstance().GetLang(buildingData.Btn4);
				imgBtn = CommonUtil.GetInstance().GetImgButton( _popupImgBtns, BTN4_NAME );
				
				if (string.IsNullOrEmpty(lb.text))
				{
					imgBtn.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				}
				else
				{
					imgBtn.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
		
		//모병소 버튼 위치 조정
		if(_curBuildingIdx == 13)
		{
			CommonUtil.GetInstance().GetLabel( _popupLabels, "lb_barracksMsg" ).text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_CONSCRIPTION");
			CommonUtil.GetInstance().GetLabel( _popupLabels, "lb_btnOther" ).text = GameDataManager.GetInstance().GetLang("UI_MSGBOX_BTN_MAX");
			CommonUtil.GetInstance().GetImgButton( _popupImgBtns, "btnOther").transform.localScale = new Vector3(1f, 1f, 1f);
			
			_slider.transform.localScale  = new Vector3(0.75F, 0.75F, 0.75F);
		}
		else if(_curBuildingIdx == (int)Enums.BuildingIdx.Pottery)	// 조선소 (the ship building, id 23)
		{
			//B2_1_7팝업에 이동에 해당하는 버튼
			this._btn2.transform.localScale = new Vector3(1f, 1f, 1f);
			//B2_1_10팝업에서 무역중지에 해당하는 버튼
			CommonUtil.GetInstance().GetImgButton( _popupImgBtns, "btnOther").transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		}
		else if(_curBuildingIdx == 2 || 	// 술집
				_curBuildingIdx == 5 || 	// 학교
				_curBuildingIdx == 7 || 	// 창고
				_curBuildingIdx == 8 || 	// 기술국
				_curBuildingIdx == 12|| 	// 병영
				_curBuildingIdx == 14|| 	// 외교국
				_curBuildingIdx == 15|| 	// 암시장
				_curBuildingIdx == 17|| 	// 무기고
				_curBuildingIdx == 19|| 	// 첩보국
				_curBuildingIdx == 22) 		// 감옥
		{
			// For this index group, btn2 visibility follows Config.Update_Bar, and btnOther is
			// hidden at 0.001 scale.
			if (Config.Update_Bar)
			{
				this._btn2.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				this._btn2.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
			}

			CommonUtil.GetInstance().GetImgButton( _popupImgBtns, "btnOther").transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		}
		else
		{
			CommonUtil.GetInstance().GetImgButton( _popupImgBtns, "btnOther").transform.localScale = new Vector3(0.01f, 0.01f, 0.01f); 
		}
		
		imgBtn = null;
	}
	
	/// <summary>
	/// Sets the sprite of the child named VBuilding from the building's ObjName. Names containing
	/// VBuild1- or VBuild2- map to a shared sprite, and any other name is used as the sprite name
	/// directly.
	/// </summary>
	void SetSprites()
	{
		foreach (UISlicedSprite slSprite in _popupSlSprites)
		{
			if (slSprite.name == "VBuilding")
			{
				string resourceName = GameDataManager.GetInstance().GetIdxToBuildingData(_curBuildingIdx).ObjName;
				if( resourceName.Contains("VBuild1-"))
				{
					slSprite.spriteName = "VBuild1";
				}
				else if( resourceName.Contains("VBuild2-"))
				{
					slSprite.spriteName = "VBuild2";
				}
				else
				{
					slSprite.spriteName = resourceName;
				}
			}
		}
	}
	
	
	void OnDestroy()
	{
		// Removes the building click handler so the dispatcher singleton no longer calls
		// InitBuildingPopup on this component after it is destroyed.
		EventDispatcher.CityEventDispatcher.GetInstance().BClickEvent -= new EventDispatcher.CityEventDispatcher.BuildingClickEventDelegate( InitBuildingPopup );
		
		// The cached arrays are emptied and released; the widgets themselves are not destroyed
		// here.
		if(_popupImgBtns != null)
		{
			for( int i = 0; i < _popupImgBtns.Length; i++)
			{
				_popupImgBtns[i] = null;
			}
			_popupImgBtns = null;
		}
		
		if(_popupLabels != null)
		{
			for( int i = 0; i < _popupLabels.Length; i++)
			{
				_popupLabels[i] = null;
			}
			_popupLabels = null;
		}

		if(_popupSlSprites != null)
		{
			for( int i = 0; i < _popupSlSprites.Length; i++)
			{
				_popupSlSprites[i] = null;
			}
			_popupSlSprites = null;
		}

		if( ( null != _slider ) )
			_slider = null;
	}
}
