/*
 * Runs a soldier recruitment popup in which a slider chooses how many soldiers to recruit, up to
 * the barracks cap. Awake caches the child widgets, and Start wires the click handlers, loads the
 * localized strings and calls InitSolderPopup to read the cap, the current soldiers, the food and
 * the food rate. Every frame, Update turns the slider position into a soldier count and a food
 * cost, and OnClickEvent checks those same shared fields before sending a buy request. A free
 * recruit button is locked while the player's free-recruit wait time is above zero, and the
 * _isFreeWait flag tracks that lock.
 */
using UnityEngine;

public class VMSolderPopup : MonoBehaviour {

	private UILabel[]			_lbs;	
	private UIImageButton[]		_imgBtns;
	private UIButton[]			_btns;
	private UIImageButton		_btn1;
	private UIImageButton		_btn2;
	
	private UILabel				_lb_barracksFood;
	private UILabel				_lb_barracksSoldier;
	private UILabel				_lb_btn2;	// 무료 or ad
	private UISlider			_slider;
	private int					_maxSolderCount;
	private int					_getSolderCount;
	/// <summary>
	/// These initializers read the player data when the component is created, and InitSolderPopup
	/// reads them again when the popup is opened.
	/// </summary>
	private int					_curFood = UserDataManager.GetInstance().Player.GetFood();
	private int					_curSolderCount = UserDataManager.GetInstance().Player.GetSoldierCount();
	private float				_solderfoodRate;
	private int					_needFood;
	private bool				_isFreeWait;	// 한시간 대기 체크

	private string				_strUI_SMALLPOP_SOLDER_COUNT;
	private string				_strUI_MSGBOX_COMMON_FOOD;
	private string				_strUI_MSGBOX_COMMON_BTN_YI;

	void Awake()
	{
		_getSolderCount = 0;
		_lbs				= base.gameObject.GetComponentsInChildren<UILabel>();
		_imgBtns			= base.gameObject.GetComponentsInChildren<UIImageButton>();
		_btns				= base.gameObject.GetComponentsInChildren<UIButton>();
		// Label of the free button, which shows either the localized button text or a countdown.
		_lb_btn2 			= Util.CommonUtil.GetInstance().GetLabel(_lbs, "UI_MSGBOX_COMMON_BTN_YI");	// 무료 or ad
		_slider				= GetComponentInChildren<UISlider>();

		_lb_barracksFood 	= Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_barracksFood");
		_lb_barracksSoldier = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_barracksSoldier");

		// Applies localized text to every cached label before Start looks up the format strings.
		GameDataManager.GetInstance().SetLang(_lbs);

	}

	public void InitSolderPopup()
	{
		_slider.sliderValue = 0f;

		_curFood 			= UserDataManager.GetInstance().Player.GetFood();
		_curSolderCount 	= UserDataManager.GetInstance().Player.GetSoldierCount();
		
		// A level below 1 is raised to 1 before the lookup, so a level of 0 still reads the
		// level-1 soldier cap.
		int lv = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
		if(lv < 1){
			lv = 1;	
		}
		_maxSolderCount 	= GameDataManager.GetInstance().GetSaveLimitData(lv).MaxSoldierCount;
		_curFood 			= UserDataManager.GetInstance().Player.GetFood();
		_curSolderCount 	= UserDataManager.GetInstance().Player.GetSoldierCount();
		_solderfoodRate 	= GameDataManager.GetInstance().GetConsumeFood(UserDataManager.GetInstance().Building.GetBuildingLevel(13));
	}
	

	
	// Use this for initialization
	void Start () {

		foreach(UIImageButton obj in _imgBtns)
		{
			UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;	
			
			if(obj.name == "btn1") _btn1 = obj;
			if(obj.name == "btn2") _btn2 = obj;

		}

		foreach(UIButton obj in _btns)
		{
			UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;	
		}
		
		_strUI_SMALLPOP_SOLDER_COUNT = GameDataManager.GetInstance().GetLang("UI_SMALLPOP_SOLDER_COUNT");
		_strUI_MSGBOX_COMMON_FOOD = GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_FOOD");
		_strUI_MSGBOX_COMMON_BTN_YI = GameDataManager.GetInstance().GetLang("UI_MSGBOX_COMMON_BTN_YI");


		InitSolderPopup();


	}
	

	private void OnClickEvent(GameObject go)
	{
		if(go.name == "btn1")		// BUY
		{
			_curFood 			= UserDataManager.GetInstance().Player.GetFood();
			_curSolderCount 	= UserDataManager.GetInstance().Player.GetSoldierCount();

			string errorMsg = string.Empty;
			
			// Rejects a purchase when the slider gives zero soldiers or the food cost rounds down
			// to zero; both values come from the most recent Update.
			if( (_getSolderCount == 0 ) || ( _needFood == 0 ) )
			{
				errorMsg = GameDataManager.GetInstance().GetLang("ERROR_290035");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errorMsg, string.Empty);
				return;
			}
			
			// Example: a cap of 500, 400 current soldiers and 150 requested gives 550, so the
			// request is refused.
			if( (_getSolderCount + _curSolderCount) > _maxSolderCount )
			{
				errorMsg = GameDataManager.GetInstance().GetLang("ERROR_290033");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errorMsg, string.Empty);
				return;
			}
			
			// Food must be strictly greater than the cost, so holding exactly the needed amount is
			// also refused.
			if(_needFood >= _curFood)
			{
				errorMsg = GameDataManager.GetInstance().GetLang("ERROR_290032");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errorMsg, string.Empty);
				return;
			}

			// Only sends the request and closes the popup; the local food and soldier fields are
			// not changed here.
			SMSendManager.GetInstance().SendConsription.CsConsriptionBuy(_getSolderCount);
			PopupEventDispatcher.GetInstance().CloseSolderPopupAction();

			return;
		}
		
		
		if(go.name == "btn2")		// FREE
		{
			if(_isFreeWait)			// 대기 중에는 처리 하지 않는다
			{
				return;
			}

	
			int lv = UserDataManager.GetInstance().Building.GetBuildingLevel(13);
			if(lv < 1){
				lv = 1;	
			}
			// Despite its name, buildingLv holds the number of soldiers a free recruitment would
			// add at this level, and it is checked against the cap below.
			int buildingLv = GameDataManager.GetInstance().GetSaveLimitData(lv).FreeSoliderCount;
			_curSolderCount 	= UserDataManager.GetInstance().Player.GetSoldierCount();
			
			string errorMsg = string.Empty;
			
			
			int freeCount = UserDataManager.GetInstance().Player.ConscriptionFreeCount();
			
			// Once six free recruitments are used, the error text is built from the time left that
			// GetremainTimeDaily reports.
			if (6 <= freeCount)
			{
				errorMsg = Util.CommonUtil.GetInstance().ConvTimeSpan( GameTime.GetInstance().GetremainTimeDaily(5, 0, true, 0, 0), "ERROR_290002_GL", false );
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errorMsg, string.Empty);
				return;
			}
			
			if((buildingLv + _curSolderCount) > _maxSolderCount)
			{
				errorMsg = GameDataManager.GetInstance().GetLang("ERROR_290033");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, errorMsg, string.Empty);
				return;
			}
			
			// The earlier return already ensures freeCount is below 6 at this point.
			if(freeCount < 6)
			{
				SMSendManager.GetInstance().SendConsription.CsConsriptionFree();
				
				PopupEventDispatcher.GetInstance().CloseSolderPopupAction();
			}
			
			return;
		}
		
		if(go.name == "btnOther")	// MAX
		{
			// Update turns a slider value of 1 into every open slot on the next frame.
			_slider.sliderValue = 1;
			return ;
		}
		
		if(go.name == "CloseBtn")	// CLOSE	
		{
			PopupEventDispatcher.GetInstance().CloseSolderPopupAction();
			return ;			
			
		}
	}
	
	void Update()
	{
		// Open slots below the cap; zero or a negative value means no soldiers can be recruited.
		int waitingSolder = _maxSolderCount - _curSolderCount;
		_getSolderCount 	= 0;
		_needFood = 0;
		if(waitingSolder <= 0)
		{
			_getSolderCount = 0;
			_needFood = 0;
		}
		else
		{	
			// Example: a cap of 500 with 200 soldiers gives 300 open slots; a slider at 0.5 gives
			// 150 soldiers, and at a rate of 40 the cost is (150/100)*40 = 60. Both int casts
			// truncate.
			_getSolderCount = (int)(waitingSolder * _slider.sliderValue);
			_needFood = (int)( (_getSolderCount/100f) * _solderfoodRate);
		}
		
		
		// 연구서에 따른 식량 변화 적용
		if(0 < UserDataManager.GetInstance().Research.GetResearchLevel((int)_gameDefine.RESEARCH_SERIES.REDUCTION_OF_SOLDIER_FOOD_QUOTA))
		{
			Model.GameData.vo.VoGdResearch research = GameDataManager.GetInstance().GetResearchData((int)_gameDefine.RESEARCH_SERIES.REDUCTION_OF_SOLDIER_FOOD_QUOTA);
			// The cost is cut by DefaultFoodConsume times the research level. Example: a cost of
			// 60 with a factor of 0.05 at level 2 becomes 60 - 60*0.1 = 54.
			_needFood = (int)( _needFood - _needFood * (research.DefaultFoodConsume * UserDataManager.GetInstance().Research.GetResearchLevel((int)_gameDefine.RESEARCH_SERIES.REDUCTION_OF_SOLDIER_FOOD_QUOTA)) );
		}
		
		_lb_barracksSoldier.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_SMALLPOP_SOLDER_COUNT, _getSolderCount);
		_lb_barracksFood.text = Util.CommonUtil.GetInstance().ConvTagMsg(_strUI_MSGBOX_COMMON_FOOD, _needFood);
		
		
		//---------------------------------------
		// 무료 모병 관련 표시
		//---------------------------------------
		int remainTime = UserDataManager.GetInstance().Player.ConscriptionFreeRemainTime();
				
		// While a wait time remains, the button gets a different sprite, shows the countdown and
		// is disabled.
		if(0 < remainTime)
		{
			_btn2.GetComponentInChildren<UISlicedSprite>().spriteName = "img_UI_botten_03";
			_lb_btn2.text = GameTime.GetInstance().ConvertSecToMin(remainTime);
			_btn2.enabled = false;
			_isFreeWait = true;
		}
		else
		{
			
			// The button is restored only on the first frame after the wait ends, because
			// _isFreeWait is cleared right after.
			if(_isFreeWait)
			{
				_btn2.normalSprite = "img_UI_botten_01";
				_btn2.hoverSprite = "img_UI_botten_02";
				_btn2.pressedSprite = "img_UI_botten_02";				
				
				_lb_btn2.text = _strUI_MSGBOX_COMMON_BTN_YI;
				_btn2.enabled = true;
			}
			_isFreeWait = false;			
		}
		
	}

	void OnDestroy()
	{
		// Releases the cached widget references when the popup is destroyed.
		_lbs				= null;
		_imgBtns			= null;
		_btns				= null;
		
		_btn1				= null;
		_btn2				= null;

		_lb_barracksFood	= null;
		_lb_barracksSoldier = null;
		_lb_btn2			= null;
		
		_slider				= null;
	}
	
}
