/*
 * Drives a hero awakening screen: a paged list of awakening candidates, a before/after comparison
 * of the selected hero, and three awakening item counters checked against the required amounts.
 * Awake registers network and UI handlers, then builds the list from cached data or requests it;
 * the server reply reaches GetList, then SetTab, then SetLIst. SetLIst selects a hero and calls
 * SetTab2, which refreshes owned counts, the hero panel and the item panel. Update loads further
 * pages as the scroll panel moves. Item and awaken clicks send requests whose replies re-enter
 * SetTab2 or EndAwake. The selected hero is shared state in _curHeroId, _curIdx, bu_hero and
 * bg_hero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;
using Util;

public class ArousalTap : MonoBehaviour
{
	/// <summary>
	/// Heroes that can be awakened, read from user data. The number at the end of each list
	/// button's name is an index into this list, and _curIdx indexes it too.
	/// </summary>
	private List<VoUdHero> _aHero;

	/// <summary>
	/// Empty-list message, shown by HeroListMsg(true) only when _aHero has no entries.
	/// </summary>
	private GameObject _strEmptyList;
	private GameObject _tab2_top;
	private GameObject _tab2_bottom;
	private GameObject _deactiveBtn;
	private GameObject _activeBtn;

	/// <summary>
	/// Tooltip panels: _desc1 is the before army tooltip, _desc2 the before skill tooltip, _desc3
	/// the after army tooltip and _desc4 the after skill tooltip, each toggled by the matching
	/// OnPress handler.
	/// </summary>
	private GameObject _desc1;
	private GameObject _desc2;
	private GameObject _desc3;
	private GameObject _desc4;

	private GameObject _listGrid;
	/// <summary>
	/// One slot per entry of _aHero, filled a page at a time by SetLIst; slots at or beyond _endCnt
	/// stay null until their page is built.
	/// </summary>
	private GameObject[] _awakeHeroList;
	private SpringPanel _listPanel;
	/// <summary>
	/// Scroll target y recorded after the last page was built; Update loads another page only once
	/// the target differs from this value.
	/// </summary>
	private float _tempY;
	/// <summary>
	/// _listCnt counts the pages built so far; _endCnt is the exclusive end index of the built
	/// buttons, which ListClear uses as its loop bound.
	/// </summary>
	private int _listCnt;
	private int _endCnt;
	/// <summary>
	/// True while more pages may remain; SetLIst clears it when no hero is left to build, and this
	/// stops paging in Update.
	/// </summary>
	private bool _isLeft;
	
	/// <summary>
	/// Upper bound on how many of one item kind a single click sends, read from the world config.
	/// </summary>
	private int _awaken_max;
	
	/// <summary>
	/// Owned counts of the three item kinds, refreshed by UpdateAwakeItem and read by the click
	/// handlers.
	/// </summary>
	private int _have_a;
	private int _have_b;
	private int _have_c;
	
	/// <summary>
	/// For each item kind, *_min is the amount already held by the hero record and *_max the amount
	/// required by the hero's game data.
	/// </summary>
	private int i_min;
	private int i_max;
	
	private int w_min;
	private int w_max;
	
	private int b_min;
	private int b_max;
	
	/// <summary>
	/// Set when the held amount has reached the requirement; a set flag blocks further requests of
	/// that kind, and all three set shows the awaken button.
	/// </summary>
	private bool im_chk;
	private bool wm_chk;
	private bool bm_chk;
	
	// 공통
	private UILabel[] _lbl;
	private UISprite[] _spt;
	private UISlider[] _sld;

	/// <summary>
	/// OwnerHeroID of the selected hero. A value of 0 makes SetTab2 hide the detail panels.
	/// </summary>
	private Double _curHeroId;
	private int _curIdx;
	
	/// <summary>
	/// bu_hero is the user's hero record and bg_hero its game data entry. UpdateHeroTab sets both
	/// and UpdateItemTab reads them, so the item panel must be refreshed after the hero panel.
	/// </summary>
	private VoUdHero bu_hero;
	private VoGdHero bg_hero;
	/// <summary>
	/// Page size: each SetLIst call builds at most this many buttons.
	/// </summary>
	private int _maxCnt = 6;

	/// <summary>
	/// Widest tooltip background allowed; the after tooltips wrap and add rows beyond this width.
	/// </summary>
	private float maxLineWidth = 514; 
	
	private void Awake()
	{
		NetworkEventDispatcher.GetInstance().ScAwakeHeroInfoEvent += this.GetList;
		NetworkEventDispatcher.GetInstance().ScAwakeningEvent += this.SetTab2;
		NetworkEventDispatcher.GetInstance().ScAwakenHeroEvent += this.EndAwake;

		_awaken_max = GameDataManager.GetInstance().GetWorldConfig().AwakeningCount;
		
		// 공통
		_strEmptyList = this.transform.Find("Tap2/NoneArousal/ArousalMag1").gameObject;
		// 추가
		_tab2_top = this.transform.Find("Tap2/ArousalHeroInfor").gameObject;
		_tab2_bottom = this.transform.Find("Tap2/Arousal").gameObject;
		
		_desc1 = this.transform.Find("Tap2/ArousalHeroInfor/ArousalBeforeInfor/HeroDESP1").gameObject;
		_desc2 = this.transform.Find("Tap2/ArousalHeroInfor/ArousalBeforeInfor/HeroDESP2").gameObject;

		_desc3 = this.transform.Find("Tap2/ArousalHeroInfor/ArousalAfterInfor/HeroDESP1").gameObject;
		_desc4 = this.transform.Find("Tap2/ArousalHeroInfor/ArousalAfterInfor/HeroDESP2").gameObject;
		
		// 추가
		_listPanel = this.transform.Find("Tap1/ScrollPanel").GetComponent<SpringPanel>();
		
		// Collected once, so the lookups by name below only find children that exist now; list
		// buttons instantiated later are not in these arrays.
		_lbl = this.transform.GetComponentsInChildren<UILabel>();
		_spt = this.transform.GetComponentsInChildren<UISprite>();
		_sld = this.transform.GetComponentsInChildren<UISlider>();
		
		GameDataManager.GetInstance().SetLang(_lbl);

		// Press handlers on the four type labels show a tooltip while the label is held and hide
		// it on release.
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalBeforeHeroSkillType").gameObject).onPress += this.OnPressSkill1;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalAfterHeroSkillType").gameObject).onPress += this.OnPressSkill2;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalBeforeHeroArmyType").gameObject).onPress += this.OnPressArmy1;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalAfterHeroArmyType").gameObject).onPress += this.OnPressArmy2;
		
		_aHero = UserDataManager.GetInstance().Hero.GetAwakeHeroList();
		
		_activeBtn = this.transform.Find("Tap2/Arousal/ArousalActive").gameObject;
		
		_deactiveBtn = this.transform.Find("Tap2/Arousal/ArousalBtn").gameObject;
		
		// Every collider under both button groups routes to OnClickEvent, which tells the buttons
		// apart by GameObject name.
		BoxCollider[] deactiveBtns = _deactiveBtn.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in deactiveBtns){
			UIEventListener.Get(bc.gameObject).onClick += OnClickEvent;
		}
		
		BoxCollider[] activeBtns = _activeBtn.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in activeBtns){
			UIEventListener.Get(bc.gameObject).onClick += OnClickEvent;
		}		
		
		// With the flag set, the list read above is used at once. Otherwise the list is requested,
		// and the reply arrives through ScAwakeHeroInfoEvent in GetList.
		if(GameDataManager.GetInstance().isArousal) {
			SetTab();
		} else {
			SMSendManager.GetInstance().RequestAwakeningList();
		}
	}
	
	/// <summary>
	/// Runs after Awake has found the panels, so every tooltip starts hidden.
	/// </summary>
	private void Start()
	{
		_desc1.SetActive(false);
		_desc2.SetActive(false);
		_desc3.SetActive(false);
		_desc4.SetActive(false);
	}
	
	/// <summary>
	/// Handler for ScAwakeHeroInfoEvent; EndAwake also calls it after clearing the old list.
	/// </summary>
	private void GetList()
	{
		_aHero = UserDataManager.GetInstance().Hero.GetAwakeHeroList();
		SetTab();
	}
	
	/// <summary>
	/// A non-empty list creates a new grid, resets the panel and builds the first page. An empty
	/// list shows the message, clears the selection (id 0, index -1) and lets SetTab2 hide the
	/// details.
	/// </summary>
	private void SetTab()
	{
		if(_aHero.Count > 0) {
			HeroListMsg(false);
			
			_awakeHeroList = new GameObject[_aHero.Count];
			// A new grid instance is created each time; ListClear destroys the previous one before
			// EndAwake rebuilds.
			_listGrid = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/ScrollButton"));
			_listGrid.transform.parent = this.transform.Find("Tap1/ScrollPanel");
			_listGrid.transform.localPosition = new Vector3(-546.8233f,367.7383f,0f);
			_listGrid.transform.localScale = new Vector3(1f,1f,1f);
			// Resets the panel's y position and the y of its clip range to fixed values, so each
			// rebuilt list starts from the same scroll position.
			_listGrid.transform.parent.localPosition = new Vector3(_listGrid.transform.parent.localPosition.x,-262f,_listGrid.transform.parent.localPosition.z);
			_listGrid.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(_listGrid.transform.parent.GetComponent<UIPanel>().clipRange.x,187.1417f,_listGrid.transform.parent.GetComponent<UIPanel>().clipRange.z,_listGrid.transform.parent.GetComponent<UIPanel>().clipRange.w);
			
			_listCnt = 0;
			SetLIst();
		} else {
			HeroListMsg(true);
			_curHeroId = 0;
			_curIdx = -1;
			SetTab2();
		}
	}
	
	/// <summary>
	/// Builds page _listCnt. Example: with 14 heroes and _listCnt 2, muly is 12 and _endCnt is
	/// min(18, 14) = 14, so indices 12 and 13 are built and _listCnt becomes 3. The next call gets
	/// muly 18 &gt;= 14 and clears _isLeft.
	/// </summary>
	private void SetLIst()
	{
		int muly = _listCnt * _maxCnt;
		
		if(muly >= _aHero.Count) {
			_isLeft = false;
			return;
		}
		
		// Reset on every call, so the first button of each newly built page becomes checked and
		// selected, and SetTab2 runs for it.
		bool onceChk = true;
		
		_endCnt = (muly + _maxCnt) < _aHero.Count ? (muly + _maxCnt) : _aHero.Count;	
		for(int i = muly; i < _endCnt; i++) {
			_awakeHeroList[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/T2HeroSelectBtn1"));
			_awakeHeroList[i].transform.parent = _listGrid.transform;
			_awakeHeroList[i].transform.localPosition = new Vector3(0,0,-1);
			_awakeHeroList[i].transform.localScale = new Vector3(1f,1f,1f);		
			// The grid is the radio root, so checking one hero button unchecks its siblings.
			_awakeHeroList[i].GetComponent<UICheckbox>().radioButtonRoot = _awakeHeroList[i].transform.parent;
			// The suffix is the index into _aHero. OnClickEvent reads it back with Substring(13),
			// 13 being the length of "HeroSelectBtn".
			_awakeHeroList[i].name = ("HeroSelectBtn"+ i);
			_awakeHeroList[i].transform.Find("lb_HeroName").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetHeroData(_aHero[i].EHeroID).Name);
			
			UIEventListener.Get(_awakeHeroList[i]).onClick += this.OnClickEvent;
			
			if(onceChk) {
				onceChk = false;
				_awakeHeroList[i].GetComponent<UICheckbox>().isChecked = true;
				_curHeroId = _aHero[i].OwnerHeroID;
				_curIdx = i;
				SetTab2();
			}
			
			// After the page's last button, the grid is laid out and the current scroll target is
			// stored as the baseline Update compares against.
			if(i==_endCnt-1) {
				_awakeHeroList[i].transform.parent.GetComponent<UIGrid>().Reposition();

				_tempY = _listPanel.target.y;
				_isLeft = true;
			}
		}
		
		_listCnt++;
	}
	
	/// <summary>
	/// Also the handler for ScAwakeningEvent, so each item request's reply refreshes owned counts,
	/// the hero panel and the item progress.
	/// </summary>
	private void SetTab2()
	{
		UpdateAwakeItem();

		// 영웅이 하나라도 있을경우 
		if(_curHeroId > 0)
		{
			UpdateHeroTab();
			UpdateItemTab();
		}
		// 영웅이 하나도 없을경우 
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbl, "lb_Arousaltitle").text = string.Empty;
			
			_tab2_top.SetActive(false);
			_tab2_bottom.SetActive(false);
		}
	}

	/// <summary>
	/// Fills both columns. The before column uses the hero's own game data; the after column uses
	/// the game data entry named by its AwakeningEHeroID.
	/// </summary>
	private void UpdateHeroTab() {
		bu_hero = UserDataManager.GetInstance().Hero.GetHero(_curHeroId);

		//없을 경우 각성 테이블에서 가져온다
		if(bu_hero == null)
		{
			bu_hero = UserDataManager.GetInstance().Hero.GetAwakeHero(_curHeroId);
		}

		bg_hero = GameDataManager.GetInstance().GetHeroData(bu_hero.EHeroID);
		// Below, the after title id keeps the hero's offset from its base title. Example: user
		// title 12, base title 10, awakened base 20 gives 12 - 10 + 20 = 22.
		VoGdHero awake_hero = GameDataManager.GetInstance().GetHeroData(bg_hero.AwakeningEHeroID);

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_Arousaltitle").text = GameDataManager.GetInstance().GetLang("lb_Arousaltitle").Replace("{1}",awake_hero.AwakeningLevel.ToString());
					
		///////////////////////////// 각성 전 하단 ///////////////////////////// 
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(bu_hero.ESoldierTitleID).Name);

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(bg_hero.ESoldierID).Name);
		
		//녀석들 레벨업 없음
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroATK").text = bu_hero.GetTotalLeadership(false).ToString();
		// The before column passes false to these stat getters and the after column passes true.
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroINT").text = bu_hero.GetTotalIntellect(false).ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroMAG").text = bu_hero.GetTotalBrave(false).ToString();

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroLevel").text = bu_hero.Level.ToString();

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroName").text = GameDataManager.GetInstance().GetLang(bg_hero.Name);

		VoGdSkill base_skill = GameDataManager.GetInstance().GetSkillData(bg_hero.ESkillID);
		if(base_skill != null)
		{
			CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroSkillType").text = GameDataManager.GetInstance().GetLang(base_skill.Name);
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroSkillType").text = string.Empty;
		}
		
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroSoldier").text = CommonUtil.GetInstance().ConvNumToStr(bu_hero.SoldierCount);
		// The before maximum comes from GetHeroAwakeOrNot with false; the after maximum at the end
		// uses bu_hero with true.
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalBeforeHeroSoldierMax").text = UserDataManager.GetInstance().Hero.GetHeroAwakeOrNot(bu_hero.OwnerHeroID).GetMaxSoldierCount(false).ToString();

		CommonUtil.GetInstance().GetSprite(_spt, "ArousalBeforeHeroImage").spriteName = bg_hero.ImageName;

		///////////////////////////// 각성 전 원석 ///////////////////////////// 
		if(bg_hero.AwakeningLevel == 1)
		{
			// Decoration sprites follow the base hero's AwakeningLevel; any value other than 1 or
			// 2 uses the last pair.
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_B").spriteName = "FPhero_decobg02";
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_A").spriteName = "FPhero_decobg03";
		}
		else if(bg_hero.AwakeningLevel == 2)
		{
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_B").spriteName = "FPhero_decobg03";
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_A").spriteName = "FPhero_decobg03";
		}
		else
		{
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_B").spriteName = "FPhero_decobg01";
			CommonUtil.GetInstance().GetSprite(_spt, "FilledSprite (FPhero_decobg01)_A").spriteName = "FPhero_decobg02";
		}
		
		///////////////////////////// 각성 후 상단 ///////////////////////////// 
			
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroArmyLevel").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderTitleData(bu_hero.ESoldierTitleID - bg_hero.ESoldierTitleID + awake_hero.ESoldierTitleID).Name);

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroArmyType").text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetSolderData(awake_hero.ESoldierID).Name);

		int il = UserDataManager.GetInstance().GetHeroItemStatType(bu_hero.OwnerHeroID, 15, false);
		int wl = UserDataManager.GetInstance().GetHeroItemStatType(bu_hero.OwnerHeroID, 15, false);
		int bl = UserDataManager.GetInstance().GetHeroItemStatType(bu_hero.OwnerHeroID, 15, false);
		
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroATK").text = bu_hero.GetTotalLeadership(true).ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroINT").text = bu_hero.GetTotalIntellect(true).ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroMAG").text = bu_hero.GetTotalBrave(true).ToString();

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroLevel").text = bu_hero.Level.ToString();

		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroName").text = GameDataManager.GetInstance().GetLang(awake_hero.Name);

		VoGdSkill awake_skill = GameDataManager.GetInstance().GetSkillData(awake_hero.ESkillID);
		if(awake_skill != null)
		{
			CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroSkillType").text = GameDataManager.GetInstance().GetLang(awake_skill.Name);
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroSkillType").text = string.Empty;
		}
		
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroSoldier").text = CommonUtil.GetInstance().ConvNumToStr(bu_hero.SoldierCount);
		CommonUtil.GetInstance().GetLabel(_lbl, "lb_ArousalAfterHeroSoldierMax").text = bu_hero.GetMaxSoldierCount(true).ToString();
		
		CommonUtil.GetInstance().GetSprite(_spt, "ArousalAfterHeroImage").spriteName = awake_hero.ImageName;
	}

	/// <summary>
	/// Shows held against required for each kind. Example: 3 held of 5 required shows "3" and "/
	/// 5", puts the slider at 0.6 and leaves the flag false.
	/// </summary>
	private void UpdateItemTab() {
		i_min = bu_hero.AAwakeningItem;
		i_max = bg_hero.AAwakeningItem;
		
		w_min = bu_hero.BAwakeningItem;
		w_max = bg_hero.BAwakeningItem;
		
		b_min = bu_hero.CAwakeningItem;
		b_max = bg_hero.CAwakeningItem;
		
		im_chk = i_min >= i_max ? true : false;
		wm_chk = w_min >= w_max ? true : false;
		bm_chk = b_min >= b_max ? true : false;

		CommonUtil.GetInstance().GetLabel(_lbl, "InsigniaMin").text = i_min.ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "InsigniaMax").text = "/ " + i_max;
		
		CommonUtil.GetInstance().GetLabel(_lbl, "WineMin").text = w_min.ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "WineMax").text = "/ " + w_max;
		
		CommonUtil.GetInstance().GetLabel(_lbl, "BreadMin").text = b_min.ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "BreadMax").text = "/ " + b_max;
		
		CommonUtil.GetInstance().GetSlider(_sld, "InsigniaBar").sliderValue = (float)i_min/(float)i_max;
		CommonUtil.GetInstance().GetSlider(_sld, "WineBar").sliderValue = (float)w_min/(float)w_max;;
		CommonUtil.GetInstance().GetSlider(_sld, "BreadBar").sliderValue = (float)b_min/(float)b_max;;

		// The awaken button is shown only when all three requirements are met.
		bool awakeFlg = im_chk && wm_chk && bm_chk;
		AwakeningChk(awakeFlg);
	}

	/// <summary>
	/// The two button groups are always toggled to opposite states.
	/// </summary>
	private void AwakeningChk(bool flg) {
		_deactiveBtn.SetActive(!flg);
		_activeBtn.SetActive(flg);
	}
	
	/// <summary>
	/// Refreshes owned counts and item progress without redrawing the hero panel.
	/// </summary>
	private void HeroAddItem() {
		UpdateAwakeItem();
		UpdateItemTab();
	}
	
	/// <summary>
	/// Owned counts are kept in fields because the click handlers use them to limit request
	/// amounts.
	/// </summary>
	private void UpdateAwakeItem() {
		_have_a = UserDataManager.GetInstance().Player.GetAwakeningCount_A();
		_have_b = UserDataManager.GetInstance().Player.GetAwakeningCount_B();
		_have_c = UserDataManager.GetInstance().Player.GetAwakeningCount_C();
		
		CommonUtil.GetInstance().GetLabel(_lbl, "HaveInsignia").text = _have_a.ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "HaveWine").text = _have_b.ToString();
		CommonUtil.GetInstance().GetLabel(_lbl, "HaveBread").text = _have_c.ToString();		
	}
	
	private void HeroListMsg(bool flg)
	{
		_strEmptyList.SetActive(flg);
	}
	
	/// <summary>
	/// Loads the next page when the scroll target has moved since the last page, and only while
	/// more heroes than one page exist. A loading overlay is shown around the page build.
	/// </summary>
	private void Update()
	{
		//우측이동
		if (_isLeft && _awakeHeroList != null && _awakeHeroList.Length > _maxCnt && _listPanel.target.y != _tempY)
		{
			NetworkEventDispatcher.GetInstance().LoadingOpenAction();
			
			_tempY = _listPanel.target.y;
			SetLIst();
			
			NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		}
	}
	
	//옵저버들
	private void OnClickEvent(GameObject go)
	{
		// Matches only names that begin with the prefix, that is, list buttons.
		if (go.name.IndexOf("HeroSelectBtn") == 0)
		{
			int curIdx  = int.Parse(go.name.Substring(13));
			_curHeroId = _aHero[curIdx].OwnerHeroID;
			_curIdx = curIdx;
			SetTab2();
		}
		else if (go.name == "InsigniaBtn")
		{
			// Sends nothing once the requirement is met or none are owned.
			if(im_chk || _have_a == 0) return;
			
			// Sends min(owned, _awaken_max, remaining). Example: 30 owned, cap 10, 3 of 5 held
			// gives 10, then 2, so 2 are requested.
			int btn_a = _have_a > _awaken_max ? _awaken_max : _have_a;
			btn_a = btn_a > (i_max-i_min) ? (i_max-i_min) : btn_a;
			SMSendManager.GetInstance ().RequestAwakeningCount (_curHeroId,btn_a,0,0);
		}
		else if (go.name == "WineBtn")
		{
			if(wm_chk || _have_b == 0) return;
			
			int btn_w = _have_b > _awaken_max ? _awaken_max : _have_b;
			btn_w = btn_w > (w_max-w_min) ? (w_max-w_min) : btn_w;
			SMSendManager.GetInstance ().RequestAwakeningCount (_curHeroId,0,btn_w,0);
		}
		else if (go.name == "BreadBtn")
		{
			if(bm_chk || _have_c == 0) return; 
			
			int btn_b = _have_c > _awaken_max ? _awaken_max : _have_c;
			btn_b = btn_b > (b_max-b_min) ? (b_max-b_min) : btn_b;
			SMSendManager.GetInstance ().RequestAwakeningCount (_curHeroId,0,0,btn_b);
		}
		else if (go.name == "ArousalActiveBtn")
		{
			// Awakening is asked for only from the confirmation popup's OK callback, through
			// HeroAwakening.
			string msg = GameDataManager.GetInstance().GetLang("ArousalMsg1");
			
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, new PopupEventDispatcher.OnClickOK(HeroAwakening));
		}
	}

	private void HeroAwakening()
	{
		SMSendManager.GetInstance().RequestAwakeningHero(_curHeroId);
	}
	
	/// <summary>
	/// Handler for ScAwakenHeroEvent. With _delete set, the hero is removed from the awake list
	/// first; the list is then destroyed and rebuilt, which selects the first hero again.
	/// </summary>
	private void EndAwake(bool _delete)
	{
		if(_delete)
		{
			UserDataManager.GetInstance ().Hero.DeleteAwakeHero(_curHeroId);
		}
		
		ListClear ();
		GetList();
	}
	
	/// <summary>
	/// Built buttons run contiguously from 0 to _endCnt. When _endCnt is 0, nothing is destroyed
	/// and the grid is left in place.
	/// </summary>
	private void ListClear()
	{
		if(_endCnt > 0) {
			for(int i = 0 ; i < _endCnt ; i++) {
				UIEventListener.Get(_awakeHeroList[i]).onClick -= this.OnClickEvent;
				GameObject.Destroy(_awakeHeroList[i]);
			}
			
			_endCnt = 0;
			GameObject.Destroy(_listGrid);
		}
	}

	// 말풍선
	public void OnPressSkill1(GameObject go, bool bPress)
	{
		// Reads the hero through _curIdx. The description appears only for skill type id 1. Width
		// is relativeSize.x * 20 + 20 and height 31: relativeSize.x 10 gives 220 x 31.
		if(bPress)
		{
			VoGdHero base_hero = GameDataManager.GetInstance().GetHeroData(_aHero[_curIdx].EHeroID);
			VoGdSkill base_skill = GameDataManager.GetInstance().GetSkillData(base_hero.ESkillID);
		
			if(base_skill != null && base_skill.ESkillTypeID == 1)
			{
				string desc = GameDataManager.GetInstance().GetLang(base_skill.Name + "_DESP");

				_desc2.SetActive(true);

				_desc2.GetComponentInChildren<UILabel>().text = desc;

				float values = _desc2.GetComponentInChildren<UILabel>().relativeSize.x;

				_desc2.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(values * 20f + 20, 31, 1f);
			}
		}
		else
		{
			_desc2.SetActive(false);
		}
	}
	
	/// <summary>
	/// Like OnPressSkill1, but for the awakened form's skill, and it wraps long text.
	/// </summary>
	public void OnPressSkill2(GameObject go, bool bPress)
	{
		if(bPress)
		{
			VoGdHero awake_hero = GameDataManager.GetInstance().GetHeroData(_aHero[_curIdx].EHeroID);

			awake_hero = GameDataManager.GetInstance().GetHeroData(awake_hero.AwakeningEHeroID);
			
			VoGdSkill base_skill = GameDataManager.GetInstance().GetSkillData(awake_hero.ESkillID);
		
			if(base_skill != null && base_skill.ESkillTypeID == 1)
			{
				string desc = GameDataManager.GetInstance().GetLang(base_skill.Name + "_DESP");

				_desc4.SetActive(true);

				// Wrapping is off while the text is measured, so relativeSize.x reflects one line.
				_desc4.GetComponentInChildren<UILabel>().lineWidth = 0;  

				_desc4.GetComponentInChildren<UILabel>().text = desc;



				float values = _desc4.GetComponentInChildren<UILabel>().relativeSize.x;

				
				
				// Rows needed for the text. Example: relativeSize.x 40 gives 820 > 514, so the
				// label wraps at 494 and heightMult = ceil(820 / 514) = 2, giving a 514 x 62
				// background.
				float heightMult = Mathf.CeilToInt((values * 20f + 20f)/ maxLineWidth); 
				
				if(values * 20f + 20f > maxLineWidth ){
					_desc4.GetComponentInChildren<UILabel>().lineWidth = 494;
					
					_desc4.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31 *heightMult, 1f);


				}else{
					_desc4.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(values * 20f + 20, 31, 1f);
				}
				
				
			}
		}
		else
		{
			_desc4.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the base soldier description with the single-line sizing, and has no type check.
	/// </summary>
	public void OnPressArmy1(GameObject go, bool bPress)
	{
		if(bPress)
		{
			VoGdHero base_hero = GameDataManager.GetInstance().GetHeroData(_aHero[_curIdx].EHeroID);
			
			_desc1.SetActive(true);
		
			string chKey = GameDataManager.GetInstance().GetSolderData(base_hero.ESoldierID).Name;

			string desc = GameDataManager.GetInstance().GetLang(chKey + "_DESP");

			_desc1.GetComponentInChildren<UILabel>().text = desc;

			float values = _desc1.GetComponentInChildren<UILabel>().relativeSize.x;
			
			_desc1.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(values * 20f + 20, 31, 1f);
		}
		else
		{
			_desc1.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the awakened soldier description, with the same wrapping rule as OnPressSkill2.
	/// </summary>
	public void OnPressArmy2(GameObject go, bool bPress)
	{
		if(bPress)
		{
			VoGdHero awake_hero = GameDataManager.GetInstance().GetHeroData(_aHero[_curIdx].EHeroID);

			awake_hero = GameDataManager.GetInstance().GetHeroData(awake_hero.AwakeningEHeroID);
			
			_desc3.SetActive(true);
			_desc3.GetComponentInChildren<UILabel> ().lineWidth = 0;
			string chKey = GameDataManager.GetInstance().GetSolderData(awake_hero.ESoldierID).Name;

			string desc = GameDataManager.GetInstance().GetLang(chKey + "_DESP");

			
			
			_desc3.GetComponentInChildren<UILabel>().text = desc;

			float values = _desc3.GetComponentInChildren<UILabel>().relativeSize.x;

			float heightMult = Mathf.CeilToInt((values * 20f + 20f) / maxLineWidth); 
			if(values * 20f + 20f > maxLineWidth){
				_desc3.GetComponentInChildren<UILabel>().lineWidth = 494;
				_desc3.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(maxLineWidth, 31*heightMult, 1f);
			}else{
				_desc3.GetComponentInChildren<UISlicedSprite>().transform.localScale = new Vector3(values * 20f + 20, 31, 1f);
			}
		}
		else
		{
			_desc3.SetActive(false);
		}
	}

	/// <summary>
	/// Disabling destroys the whole object, so the cleanup in OnDestroy runs whenever the screen is
	/// hidden.
	/// </summary>
	private void OnDisable() {
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Removes every handler that Awake and SetLIst added, destroys the list, then drops
	/// references.
	/// </summary>
	private void OnDestroy()
	{
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalBeforeHeroSkillType").gameObject).onPress -= this.OnPressSkill1;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalAfterHeroSkillType").gameObject).onPress -= this.OnPressSkill2;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalBeforeHeroArmyType").gameObject).onPress -= this.OnPressArmy1;
		UIEventListener.Get(CommonUtil.GetInstance().GetLabel(_lbl,"lb_ArousalAfterHeroArmyType").gameObject).onPress -= this.OnPressArmy2;

		NetworkEventDispatcher.GetInstance().ScAwakeHeroInfoEvent -= this.GetList;
		NetworkEventDispatcher.GetInstance().ScAwakeningEvent -= this.SetTab2;
		NetworkEventDispatcher.GetInstance().ScAwakenHeroEvent -= this.EndAwake;
		
		ListClear();

		BoxCollider[] deactiveBtns = _deactiveBtn.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in deactiveBtns){
			UIEventListener.Get(bc.gameObject).onClick -= OnClickEvent;
		}
		
		BoxCollider[] activeBtns = _activeBtn.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in activeBtns){
			UIEventListener.Get(bc.gameObject).onClick -= OnClickEvent;
		}		
		
		_desc1 = null;
		_desc2 = null;
		_desc3 = null;
		_desc4 = null;
		_aHero = null;
		_strEmptyList = null;
		_tab2_top = null;
		_tab2_bottom = null;
		_deactiveBtn = null;
		_activeBtn = null;
		_listGrid = null;
		_awakeHeroList = null;
		_listPanel = null;
		_lbl = null;
		_spt = null;
		_sld = null;
		bu_hero = null;
		bg_hero = null;
	}
}
