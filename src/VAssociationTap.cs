/*
 * Drives a panel of twelve artisan buttons and a detail view for the selected artisan, with a
 * button that sends an employ request. Awake caches child widgets, wires the click handlers and
 * workshop events, then asks for artisan info. The info reply and hero clicks both rebuild the
 * list from workshop data and then refresh the detail view. The employ reply shows popups,
 * rebuilds the list, re-reads the selection from the matching button, and refreshes the detail
 * view. _currentData and _bVisit are the shared selection state that the detail view reads.
 */
using Model.GameData.vo;
using UnityEngine;
using Util;

public class VAssociationTap : MonoBehaviour {
    
    public GameObject 	HeroGo01;
    public GameObject 	HeroGo02;
    public GameObject 	HeroGo03;
    public GameObject 	HeroGo04;
    public GameObject 	HeroGo05;
    public GameObject 	HeroGo06;
    public GameObject 	HeroGo07;
    public GameObject 	HeroGo08;
    public GameObject 	HeroGo09;
    public GameObject 	HeroGo10;
    public GameObject 	HeroGo11;
    public GameObject 	HeroGo12;
    public GameObject 	HeroGO;
    
    /// <summary>
    /// Slot i shows artisan i+1, and every loop here assumes exactly twelve non-null entries filled
    /// from the inspector fields.
    /// </summary>
    private GameObject[]	_arrHero;
    private VoGdArtisan		_currentData;
    /// <summary>
    /// This flag picks the detail branch in setDetailTab and decides whether OnClickBtn sends a
    /// request or shows an error.
    /// </summary>
    private bool _bVisit; //고용된 인력 여부. 

    private UILabel[] 			_lbs;
    private UIImageButton[] 	_btns;
    private UISprite[] 			_sprs;
    private UILabel				_txtEffect;
    private UILabel				_txtDesc;
    private UILabel				_txtCost;
    private UIImageButton		_btnEmplooy;
    private UISprite			_sprBG;
    private UISprite            _sprSkillIcon;

    void Awake() {

        // These arrays are the pools that the CommonUtil lookups below search, so the named
        // widgets must be children of this object.
        this._lbs  = this.gameObject.GetComponentsInChildren<UILabel>();
		this._btns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		this._sprs = this.gameObject.GetComponentsInChildren<UISprite>();
		
		this._arrHero = new GameObject[12];
		this._arrHero[0] = this.HeroGo01;
		this._arrHero[1] = this.HeroGo02;
		this._arrHero[2] = this.HeroGo03;
		this._arrHero[3] = this.HeroGo04;
		this._arrHero[4] = this.HeroGo05;
		this._arrHero[5] = this.HeroGo06;
		this._arrHero[6] = this.HeroGo07;
		this._arrHero[7] = this.HeroGo08;
		this._arrHero[8] = this.HeroGo09;
		this._arrHero[9] = this.HeroGo10;
		this._arrHero[10] = this.HeroGo11;		
		this._arrHero[11] = this.HeroGo12;
		for (int i = 0 ; i < 12 ; i ++) {
			UIEventListener.Get(this._arrHero[i]).onClick += this.OnClickHero;	
		}
		
		this._txtEffect 	= 	CommonUtil.GetInstance().GetLabel(this._lbs, "UI_ASSOCIATION_MASTER_DESC_1");
		this._txtDesc		= 	CommonUtil.GetInstance().GetLabel(this._lbs, "UI_ASSOCIATION_MASTER_GOT");
		this._txtCost		= 	CommonUtil.GetInstance().GetLabel(this._lbs, "UI_ASSOCIATION_COST");
		this._btnEmplooy 	= 	CommonUtil.GetInstance().GetImgButton(this._btns, "MasterBuy");
		this._sprBG			= 	CommonUtil.GetInstance().GetSprite(this._sprs, "sprBackground");
        this._sprSkillIcon  =   CommonUtil.GetInstance().GetSprite(this._sprs, "sprSkillIcon");

		UIEventListener.Get(this._btnEmplooy.gameObject).onClick 		+= this.OnClickBtn;
		// The same handlers are removed in OnDestroy; otherwise the dispatcher singletons would
		// keep calling into a destroyed component.
		WorkshopEventDispatcher.GetInstance().OnReciveEmployArtisan		+= this.OnReciveData;
		WorkshopEventDispatcher.GetInstance().OnReciveArtisanInfo 		+= this.OnReciveList;

		GameDataManager.GetInstance().SetLang(this._lbs); // @  다국어데이타 설정

        // The request is sent last, so both reply handlers are already subscribed when the reply
        // comes back.
        SMSendManager.GetInstance().ReqeustWorkShopArtisan();
    }


    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// Undoes every subscription made in Awake, in the same shape, before dropping references.
    /// </summary>
    void OnDestroy() {
        for (int i = 0 ; i < 12 ; i ++) {
			UIEventListener.Get(this._arrHero[i]).onClick -= this.OnClickHero;
			this._arrHero[i] = null;
		}
		this._arrHero = null;
		UIEventListener.Get(this._btnEmplooy.gameObject).onClick 	-= this.OnClickBtn;
		this._txtEffect 	= null;
		this._txtDesc		= null;
		this._txtCost		= null;
		this._btnEmplooy	= null;
		
		this._lbs	= null;
		
		this._btns	= null;
		
		WorkshopEventDispatcher.GetInstance().OnReciveEmployArtisan		-= this.OnReciveData;
		WorkshopEventDispatcher.GetInstance().OnReciveArtisanInfo 		-= this.OnReciveList;
    }
	
	/// <summary>
	/// The list is built before the detail view, because setDetailTab falls back to slot 0's button
	/// data when nothing is selected yet.
	/// </summary>
	public void OnReciveList () {
		this.setListTab();
		this.setDetailTab();	
	}
	
	/// <summary>
	/// Each mission value above zero adds one award popup carrying that number; for example (0, 5,
	/// 0) gives the "got" popup plus one award popup showing 5.
	/// </summary>
	public void OnReciveData ( int mission1 , int mission2 , int mission3 ) {

        PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( GameDataManager.GetInstance().GetLang("UI_ASSOCIATION_MASTER_GOT") ,false);
		if ( mission1 > 0 ) PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT") , string.Empty , mission1.ToString()) ,false);
		if ( mission2 > 0 ) PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT") , string.Empty , mission2.ToString()) ,false);
		if ( mission3 > 0 ) PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GUILD_AWARD_EVT") , string.Empty , mission3.ToString()) ,false);
        setListTab();
        // Rebuilding the list replaces each button's data, so the selection is matched again by
        // idx to pick up the fresh data and hired flag.
        if ( _currentData != null ) {
            for (int i = 0 ; i < 12 ; i ++) {
                VBtnVisitArtisan btn = this._arrHero[i].GetComponent<VBtnVisitArtisan>();
                if ( btn.GetData() != null && btn.GetData().idx == _currentData.idx ) {
                    _currentData	= btn.GetData();
                    _bVisit			= btn.GetVisit();
                }
            }
        }
        setDetailTab();
    }
	
	//임시고용
	public void OnClickBtn ( GameObject go ) {
		// This needs a selection; _currentData is only filled once setDetailTab has run after the
		// info reply or a hero click.
		if ( _bVisit == false ) {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);

			SMSendManager.GetInstance().ReqeustEmployArtisan(this._currentData.idx);
			
		} else {
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( GameDataManager.GetInstance().GetLang("ERROR_430505") ,false);
		}
	}
	
	/// <summary>
	/// Copies the clicked button's data and hired flag into the shared selection, then redraws both
	/// tabs.
	/// </summary>
	public void OnClickHero ( GameObject go ) {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        _currentData 	= go.GetComponent<VBtnVisitArtisan>().GetData();
		_bVisit			= go.GetComponent<VBtnVisitArtisan>().GetVisit();
		this.setListTab();
		this.setDetailTab ();
	}

	/**
	 * @ method 	: setListTab
	 * @ descript	: 전체리스트 탭을 갱신한다.
	 */
	private void setListTab () {
		// This array is read by index 0 to 11; a null slot gets SetData with an explicit false,
		// and any other slot uses the one-argument overload. Both use the static artisan i+1.
		VoGdArtisan[] vo = UserDataManager.GetInstance().WorkShop.GetMeetArtisanInfor();

		for (int i = 0 ; i < 12 ; i ++) {
			if ( vo[i] == null ) {
				this._arrHero[i].GetComponent<VBtnVisitArtisan>().SetData ( GameDataManager.GetInstance().GetEArtisan(i+1), false );		
			} else {
				this._arrHero[i].GetComponent<VBtnVisitArtisan>().SetData ( GameDataManager.GetInstance().GetEArtisan(i+1) );
			}			
		}
	}
	
	private void setDetailTab () {
		// With no selection, the first slot becomes the default, so the detail view always has
		// data to show.
		if ( _currentData == null ) {
			_currentData 	= _arrHero[0].GetComponent<VBtnVisitArtisan>().GetData();
			_bVisit			= _arrHero[0].GetComponent<VBtnVisitArtisan>().GetVisit();
		}


		this.HeroGO.GetComponent<VBtnWorkshopArtisan>().SetData( this._currentData );
		this.HeroGO.GetComponent<VBtnWorkshopArtisan>().SetVisited( this._bVisit );

        _sprSkillIcon.spriteName	= this._currentData.IconName;
		this._txtEffect.text 		= GameDataManager.GetInstance().GetLang(this._currentData.Desc) ;
		// A hired artisan has its cost cleared and uses one sprite for every button state. The
		// other branch shows NeedPoint in the cost text and uses a separate pressed sprite.
		if ( this._bVisit == true ) { // 고용된 인력우
			this._txtDesc.text 		= GameDataManager.GetInstance().GetLang("UI_ASSOCIATION_MASTER_GOT");
			this._txtCost.text 		= string.Empty;
			this._sprBG.spriteName 	= "img_UI_botten_03";

			this._btnEmplooy.normalSprite	= "img_UI_botten_03";
			this._btnEmplooy.pressedSprite	= "img_UI_botten_03";
			this._btnEmplooy.hoverSprite	= "img_UI_botten_03";
			
		} else {
			this._txtDesc.text 		= string.Empty;
			this._txtCost.text 		= CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_ASSOCIATION_COST"),this._currentData.NeedPoint);
			this._sprBG.spriteName 	= "button_cash01";
			
			this._btnEmplooy.normalSprite	= "button_cash01";
			this._btnEmplooy.pressedSprite	= "button_cash02";
			this._btnEmplooy.hoverSprite	= "button_cash02";
		}
	}
	
	/// <summary>
	/// Disabling the panel destroys its whole GameObject, which in turn triggers the OnDestroy
	/// cleanup.
	/// </summary>
	void OnDisable (){
		GameObject.Destroy(this.gameObject);
	}

}
