/*
 * Drives a three-section research screen: it fills three rows of tech buttons from the research
 * table, shows the details and upgrade cost of the selected tech, and slides the skill panel
 * between the sections. Awake caches child components and localized strings. Start subscribes to
 * the two research network events and either requests the data or renders at once. Both responses
 * rebuild the rows through SetTab1 and then the detail view through SetTab2. SetTab2 stores the
 * required building level and the exploit cost that the upgrade click checks later, so it must run
 * for the selected tech before that click. Update refreshes the research timer every frame and
 * retitles the section headers when a spring drag settles on a section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;
using Model.GameData;
using Model.GameData.vo;
using Model.UserData.vo;

public class VTechTap : MonoBehaviour 
{
	/// <summary>
	/// Upgrade caps per research group: type 1 stops at maxMilitary, type 2 at maxHighSkill, type 3
	/// at maxFormation, and the tech named UI_TECHNOLOGY_0008_NAME stops at exactly maxEagleFlag.
	/// The same four tests appear in the upgrade click and in SetTab2.
	/// </summary>
	enum MaxLevel
	{
		maxHighSkill = 87,
		maxFormation = 35,
		maxMilitary = 175,
		maxEagleFlag = 87,
	}
	
	UIPanel 		_tab1SkillPanel;
	GameObject 		_tech1Slot;
	GameObject 		_tech2Slot;
	GameObject 		_tech3Slot;
	
	UIPanel[] 		_panels;
	UILabel[]		_lbs;
	UIImageButton[]	_imgBtn;

	/// <summary>
	/// SetTab1 fills _vBtnSkill1 with type 1 research, _vBtnSkill3 with type 2 and _vBtnSkill2 with
	/// type 3, so for the last two the slot number and the type number differ.
	/// </summary>
	VBtnTechTab[] 	_vBtnSkill1;
	VBtnTechTab[] 	_vBtnSkill2;
	VBtnTechTab[] 	_vBtnSkill3;
	
	SpringPanel 	_springPanel;
	UILabel 		_lbSkillType1;
	UILabel 		_lbSkillType2;
	UILabel 		_lbSkillType3;
	UILabel			_lbTimer;
	
	UISprite 		_spLeftSkillArr;
	UISprite 		_spRightSkillArr;
	
	UISprite		_spTab2TechImg;
	private string[] _strSkillType;

	List<VoGdResearch> 	_researchDatas;
	
	/// <summary>
	/// Tech shown in the detail view; SetTab1 defaults it to the first type 1 button when none is
	/// chosen yet.
	/// </summary>
	VBtnTechTab			_selectVbtnTechTab;
	/// <summary>
	/// Next required building level and exploit cost, computed by SetTab2 and read by the upgrade
	/// branch of OnClickEvent.
	/// </summary>
	int					_nextReqLevel;
	int					_spExploit;
	int					_speedPoint;
	double				_waittingTimeId;
	
	string				_strTechDesp;
	string				_strTechCost;
	string				_strTechReq;
	string				_strUI_TECHOLOGY_Publicly;
	UILabel				_lb_UI_TECHOLOGY_Publicly;
	/// <summary>
	/// SkillPanel transform that techMove slides and whose clip range it shifts.
	/// </summary>
	Transform tf;
	/// <summary>
	/// Distance in units the panel moves per techMove step.
	/// </summary>
	private int _val = 40;
	void Awake() {
		tf = transform.Find("Tap1/SkillPanel");
		
		_strUI_TECHOLOGY_Publicly = GameDataManager.GetInstance().GetLang("UI_TECHOLOGY_Publicly");

		_panels = gameObject.GetComponentsInChildren<UIPanel>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_imgBtn = gameObject.GetComponentsInChildren<UIImageButton>();
		_tab1SkillPanel = CommonUtil.GetInstance().GetPanel(_panels, "SkillPanel");
		
		// GameObject.Find searches the whole scene, not only this object's children, so these
		// names must be unique in the scene.
		_tech1Slot = GameObject.Find("Tech1Slot");
		_tech2Slot = GameObject.Find("Tech2Slot");
		_tech3Slot = GameObject.Find("Tech3Slot");
		
		_vBtnSkill1 = _tech1Slot.GetComponentsInChildren<VBtnTechTab>();
		_vBtnSkill2 = _tech2Slot.GetComponentsInChildren<VBtnTechTab>();
		_vBtnSkill3 = _tech3Slot.GetComponentsInChildren<VBtnTechTab>();
		
		_strSkillType = new string[3]{GameDataManager.GetInstance().GetLang("UI_SKILLTYPE1"), GameDataManager.GetInstance().GetLang("UI_SKILLTYPE2"), GameDataManager.GetInstance().GetLang("UI_SKILLTYPE3")};
		
		_spLeftSkillArr = GameObject.Find("spLeftSkill").GetComponent<UISprite>();
		_spRightSkillArr = GameObject.Find("spRightSkill").GetComponent<UISprite>();
		_spTab2TechImg = GameObject.Find("SelectedTechImage").GetComponent<UISprite>();
		
		_researchDatas = GameDataManager.GetInstance().GetResearchData();
		_strTechCost = GameDataManager.GetInstance().GetLang("UI_TECHNOLOGY_COST");
		_strTechReq = GameDataManager.GetInstance().GetLang("UI_TECHNOLOGY_REQUIRE");
		_strTechDesp = GameDataManager.GetInstance().GetLang("UI_TECHNOLOGY_DESP");
		_lb_UI_TECHOLOGY_Publicly = CommonUtil.GetInstance().GetLabel(_lbs, "UI_TECHOLOGY_Publicly");
		GameDataManager.GetInstance().SetLang(_lbs);
		
		// Only the second and third section headers get click handlers here; OnDestroy removes
		// exactly these two.
		UIEventListener.Get(transform.Find("Tap1/LabelSystem/lb_skillType2").gameObject).onClick+=OnClickEvent;
		UIEventListener.Get(transform.Find("Tap1/LabelSystem/lb_skillType3").gameObject).onClick+=OnClickEvent;
	}

	void Start () {
		_lbSkillType1 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_skillType1");
		_lbSkillType1.text = _strSkillType[0];
		
		_lbSkillType2 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_skillType2");
		_lbSkillType2.text = _strSkillType[1];
		
		_lbSkillType3 = CommonUtil.GetInstance().GetLabel(_lbs, "lb_skillType3");
		_lbSkillType3.text = _strSkillType[2];
		
		_lbTimer = CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_cd");
		
		foreach(UIImageButton imgBtn in _imgBtn) {
			UIEventListener.Get(imgBtn.gameObject).onClick+=OnClickEvent;
		}
		
		// Both network responses rebuild the whole view through SetTab1 and SetTab2.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchInfoEvent +=ScResearchInfo;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchUpgradeEvent+=ScResearchUpgradeComplate;
		
		// If research data is not loaded yet, the request's response raises ScResearchInfoEvent
		// and the view renders then; otherwise it renders now from the cached data.
		if(!GameDataManager.GetInstance().isResearchLoadComp) {
			SMSendManager.GetInstance().RequestResearchInfo();	
		}else {
			ScResearchInfo();	
		}
	}
	
	void SetTab1() {
		int v1Index = 0;
		int v3Index = 0;
		int v2Index = 0;
		// The level of building 10 decides unlocking: a tech whose BuildingLevel is above it is
		// not unlocked here, and its stored level is not read.
		int tLevel = UserDataManager.GetInstance().Building.GetBuildingLevel(10);
		
		// Each research entry goes to the next free button of its group's row, in list order. A
		// row needs at least as many buttons as its group has entries, or the array index goes out
		// of range.
		for (int index = 0; index< _researchDatas.Count; index++) {
			if(_researchDatas[index].EResearchTypeID == 1) {
				if(_selectVbtnTechTab == null)
					_selectVbtnTechTab = _vBtnSkill1[v1Index];
				
				_vBtnSkill1[v1Index].ResearchData = _researchDatas[index];				
				_vBtnSkill1[v1Index].SetSkillIcon(_researchDatas[index].ImageName);
				_vBtnSkill1[v1Index].SetTechLevel(0);
				_vBtnSkill1[v1Index].SetTechName(GameDataManager.GetInstance().GetLang(_researchDatas[index].Name));
				if(_researchDatas[index].BuildingLevel <= tLevel)
				{
					_vBtnSkill1[v1Index].SetSkillLock(false);
					int skillLevel = UserDataManager.GetInstance().Research.GetResearchLevel(_researchDatas[index].idx);
					// A negative stored level is shown as 0.
					if(skillLevel < 0) skillLevel = 0;
					_vBtnSkill1[v1Index].SetTechLevel(skillLevel);			
				}
				// Clicking a tech button selects it and redraws the detail view through
				// OnClickEvent.
				UIEventListener.Get(_vBtnSkill1[v1Index].gameObject).onClick+=OnClickEvent;
				v1Index++;
			}
			
			if(_researchDatas[index].EResearchTypeID == 2) {
				_vBtnSkill3[v3Index].ResearchData = _researchDatas[index];				
				_vBtnSkill3[v3Index].SetSkillIcon(_researchDatas[index].ImageName);
				_vBtnSkill3[v3Index].SetTechLevel(0);
				_vBtnSkill3[v3Index].SetTechName(GameDataManager.GetInstance().GetLang(_researchDatas[index].Name));
				if(_researchDatas[index].BuildingLevel <= tLevel)
				{
					_vBtnSkill3[v3Index].SetSkillLock(false);
					int skillLevel = UserDataManager.GetInstance().Research.GetResearchLevel(_researchDatas[index].idx);
					if(skillLevel < 0) 
					{
						skillLevel = 0;
						// For research idx 15, a negative stored level is shown as 1 instead of 0.
						if( _researchDatas[index].idx== 15)
							skillLevel = 1;
					}
					_vBtnSkill3[v3Index].SetTechLevel(skillLevel);	
				}
				UIEventListener.Get(_vBtnSkill3[v3Index].gameObject).onClick+=OnClickEvent;
				v3Index++;
			}
			if(_researchDatas[index].EResearchTypeID == 3) {
				_vBtnSkill2[v2Index].ResearchData = _researchDatas[index];				
				_vBtnSkill2[v2Index].SetSkillIcon(_researchDatas[index].ImageName);
				_vBtnSkill2[v2Index].SetTechName(GameDataManager.GetInstance().GetLang(_researchDatas[index].Name));
				if(_researchDatas[index].BuildingLevel <= tLevel)
				{
					_vBtnSkill2[v2Index].SetSkillLock(false);
					int skillLevel = UserDataManager.GetInstance().Research.GetResearchLevel(_researchDatas[index].idx);
					if(skillLevel < 0) skillLevel = 0;
					_vBtnSkill2[v2Index].SetTechLevel(skillLevel);	
				}
				UIEventListener.Get(_vBtnSkill2[v2Index].gameObject).onClick+=OnClickEvent;
				v2Index++;
			}
		}
	}
	
	void OnClickEvent(GameObject go) {
		Debug.LogError(" go == " + go.name);
		
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
	
		// Tech buttons select their tech. The name checks below handle the upgrade and speed-up
		// buttons, and the label check at the end handles the section headers.
		if(go.GetComponent<VBtnTechTab>() != null)
		{
			_selectVbtnTechTab = go.GetComponent<VBtnTechTab>();
			SetTab2();
		}
		if(go.name == "TechFastBtn") {
			Check.GetInstance().CheckTechTimeAcc();
		}
		if(go.name == "ThchUpGradeBtn") {
			
			// The checks run in order, and only the first failing one shows its popup: not enough
			// exploit, tech at its cap, building below the next required level (the message
			// depends on whether the tech is still at level 0), building below the tech's base
			// level. The upgrade is requested only if all of them pass.
			int LagExploit			= UserDataManager.GetInstance().Player.GetExploit();
			int buildLv				= UserDataManager.GetInstance().Building.GetBuildingLevel(10);
			
			if(LagExploit < _spExploit)
			{
				string str = GameDataManager.GetInstance().GetLang("ERROR_210001");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str);
			}
			else if((_selectVbtnTechTab.ResearchData.Name == "UI_TECHNOLOGY_0008_NAME" && _selectVbtnTechTab.SkillLevel == (int)MaxLevel.maxEagleFlag)
				|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 1 && (int)MaxLevel.maxMilitary <= _selectVbtnTechTab.SkillLevel)
				|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 2 && (int)MaxLevel.maxHighSkill <= _selectVbtnTechTab.SkillLevel)
				|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 3 && (int)MaxLevel.maxFormation <= _selectVbtnTechTab.SkillLevel))
			{
				string str = GameDataManager.GetInstance().GetLang("ERROR_210008");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str);
			}
			else if(buildLv < _nextReqLevel)
			{
				string str = string.Empty;
				if(_selectVbtnTechTab.SkillLevel == 0) {
					str = GameDataManager.GetInstance().GetLang("techerror_message1"); //0 : 업그레이드 시 필요 조건에 대한 에러메세지
					str = CommonUtil.GetInstance().ConvTagMsg(str, _nextReqLevel);
				}
				else
					str = GameDataManager.GetInstance().GetLang("ERROR_210002");
				
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str);
			}
			else if(_selectVbtnTechTab.ResearchData.BuildingLevel > buildLv)
			{
				string str = GameDataManager.GetInstance().GetLang("techerror_message1");
				// Here the {1} tag is replaced directly, while the branch above uses ConvTagMsg.
				str = str.Replace("{1}", _nextReqLevel.ToString());
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, str);
			}
			else {
				SMSendManager.GetInstance().RequestResearchUpgrade(_selectVbtnTechTab.ResearchData.idx);
			}
		}
		
		// Everything below applies only to clicked labels.
		if(!go.GetComponent<UILabel>())
			return;
		
		// The section a header leads to is chosen by the header's current text, which techMove and
		// Update swap as the sections change. Clicks on lb_skillType3 slide left (pre 1); all
		// other headers slide right (pre 2).
		if(go.GetComponent<UILabel>().text == GameDataManager.GetInstance().GetLang("UI_SKILLTYPE1"))
		{
			int pre = go.name == "lb_skillType3"? 1 : 2;
	 		// Each target pairs a panel x with a clip x whose sum stays near -156.06 (-159.5 +
	 		// 3.4393, 455.5 - 611.5605, -775.5 + 619.4391), which keeps the visible area fixed
	 		// while the content moves.
	 		StartCoroutine(techMove(tf.localPosition.x, tf.GetComponent<UIPanel>().clipRange.x, pre, -159.5f, 3.4393f, 1)); //to v1
		}
		else if(go.GetComponent<UILabel>().text == GameDataManager.GetInstance().GetLang("UI_SKILLTYPE2"))
		{
			int pre = go.name == "lb_skillType3"? 1 : 2;
	 		StartCoroutine(techMove(tf.localPosition.x, tf.GetComponent<UIPanel>().clipRange.x, pre, 455.5f, -611.5605f, 2)); //to v3
		}
		else if(go.GetComponent<UILabel>().text == GameDataManager.GetInstance().GetLang("UI_SKILLTYPE3"))
		{
			int pre = go.name == "lb_skillType3"? 1 : 2;
	 		StartCoroutine(techMove(tf.localPosition.x, tf.GetComponent<UIPanel>().clipRange.x, pre, -775.5f, 619.4391f, 3));//to v2
		}
	}
	
	/// <summary>
	/// Moves the panel one _val step per call, then starts itself again after a short wait; ps and
	/// cr move in opposite directions, so their sum is kept. Once ps has passed cur, it destroys
	/// any SpringPanel, snaps to cur and clip, and the next call, with pre 0, retitles the headers
	/// for tab. Example, going right from -159.5 to 455.5: after 16 steps x is 480.5, the next call
	/// snaps it to 455.5, and one more call sets the tab 2 layout.
	/// </summary>
	private IEnumerator techMove(float ps, float cr, int pre, float cur, float clip, int tab)
	{
		if(pre == 1)
		{
			if(ps < cur)
			{
				SpringPanel sp = tf.GetComponent<SpringPanel>();
				if(sp != null) Destroy(sp);
				pre = 0;
				ps = cur;
				cr = clip;
			}
			else
			{
				ps = ps - _val;
				cr = cr + _val;
			}
			tf.localPosition = new Vector3(ps, tf.localPosition.y, tf.localPosition.z);
			tf.GetComponent<UIPanel>().clipRange = new Vector4(cr, tf.GetComponent<UIPanel>().clipRange.y, tf.GetComponent<UIPanel>().clipRange.z, tf.GetComponent<UIPanel>().clipRange.w);
			yield return new WaitForSeconds(0.001f);
			StartCoroutine(techMove(ps, cr, pre, cur, clip, tab));
		}
		else if(pre == 2)
		{
			if(ps > cur)
			{
				SpringPanel sp = tf.GetComponent<SpringPanel>();
				if(sp != null) Destroy(sp);
				pre = 0;
				ps = cur;
				cr = clip;
			}
			else
			{
				ps = ps + _val;
				cr = cr - _val;
			}
			tf.localPosition = new Vector3(ps, tf.localPosition.y, tf.localPosition.z);
			tf.GetComponent<UIPanel>().clipRange = new Vector4(cr, tf.GetComponent<UIPanel>().clipRange.y, tf.GetComponent<UIPanel>().clipRange.z, tf.GetComponent<UIPanel>().clipRange.w);
			yield return new WaitForSeconds(0.01f);
			StartCoroutine(techMove(ps, cr, pre, cur, clip, tab));
		}
		else
		{
			// Tab 1 shows all three headers and both arrows. Tabs 2 and 3 blank one header and
			// hide one arrow. Update applies the same three layouts.
			if(tab == 1)
			{
				_lbSkillType1.text = _strSkillType[0];
				_lbSkillType2.text = _strSkillType[1];
				_lbSkillType3.text = _strSkillType[2];
				_spLeftSkillArr.gameObject.SetActive(true);
				_spRightSkillArr.gameObject.SetActive(true);
			}
			else if(tab == 2)
			{
				_lbSkillType1.text = _strSkillType[1];
				_lbSkillType2.text = string.Empty;
				_lbSkillType3.text = _strSkillType[0];
				_spLeftSkillArr.gameObject.SetActive(false);
				_spRightSkillArr.gameObject.SetActive(true);
			}
			else if(tab == 3)
			{
				_lbSkillType1.text = _strSkillType[2];
				_lbSkillType2.text = _strSkillType[0];
				_lbSkillType3.text = string.Empty;
				_spLeftSkillArr.gameObject.SetActive(true);
				_spRightSkillArr.gameObject.SetActive(false);
			}			
		}
	}

	void SetTab2() {
		// The player's current exploit is shown through the tag text of the Publicly label.
		string tempTxt = CommonUtil.GetInstance().ConvTagMsg(_strUI_TECHOLOGY_Publicly, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetExploit()));
		_lb_UI_TECHOLOGY_Publicly.text = tempTxt;
		
		
		_spTab2TechImg.spriteName = _selectVbtnTechTab.ResearchData.ImageName;
		CommonUtil.GetInstance().GetLabel(_lbs, "SelectedTechLevel").text = _selectVbtnTechTab.SkillLevel + string.Empty; 
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_t2Title").text = _selectVbtnTechTab.GetTechName();
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_t2Desc").text = GameDataManager.GetInstance().GetLang(_selectVbtnTechTab.ResearchData.ResearchDesc);
		
		// The wait grows with pending upgrades: reqtime = round(devTime * (1 + rate * count)). For
		// example, devTime 100 with rate 0.5 and 2 pending upgrades gives 200.
		int waitTmpCnt = UserDataManager.GetInstance().Research.GetUpgradeCount();
		int devTime = GameDataManager.GetInstance().GetResearchDevTime(_selectVbtnTechTab.SkillLevel, _selectVbtnTechTab.ResearchData.idx);
		int reqtime = (int)System.Math.Round((double)(devTime * (1+GameDataManager.GetInstance().GetWorldConfig().ResearchUpgradeCountIncreaseWaittingTimeRate*waitTmpCnt)));
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_desp").text = CommonUtil.GetInstance().ConvTagMsg(_strTechDesp, reqtime + string.Empty);
		
		
		int BuildingLevelPN		= _selectVbtnTechTab.ResearchData.BuildingLevelPN;
		// At level 0 the tech needs its base BuildingLevel; otherwise it needs (level + 1) *
		// BuildingLevelPN. For example, level 4 with PN 3 needs building level 15.
		_nextReqLevel = _selectVbtnTechTab.SkillLevel == 0?_selectVbtnTechTab.ResearchData.BuildingLevel:(_selectVbtnTechTab.SkillLevel+1) * BuildingLevelPN;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_require").text= CommonUtil.GetInstance().ConvTagMsg(_strTechReq, _nextReqLevel + string.Empty);
		// Exploit cost for the current level, compared with the player's exploit when the upgrade
		// button is clicked.
		_spExploit = GameDataManager.GetInstance().GetResearchDevExp(_selectVbtnTechTab.SkillLevel, _selectVbtnTechTab.ResearchData.idx);
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_cost").text = CommonUtil.GetInstance().ConvTagMsg(_strTechCost, CommonUtil.GetInstance().ConvNumToStr(_spExploit));
	
		// Waiting-time list 3 drives the buttons. An empty list shows the upgrade button and
		// clears the timer; a first entry with IsWait 1 swaps in the speed-up button.
		List<VoUdWaittingTime> tmpLst = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(3);
		if(tmpLst.Count <= 0) {
			CommonUtil.GetInstance().GetImgButton(_imgBtn, "ThchUpGradeBtn").gameObject.SetActive(true);
			CommonUtil.GetInstance().GetImgButton(_imgBtn, "TechFastBtn").gameObject.SetActive(false);
			_lbTimer.text = string.Empty;
		} else {
			if(tmpLst[0].IsWait == 1) {
				CommonUtil.GetInstance().GetImgButton(_imgBtn, "ThchUpGradeBtn").gameObject.SetActive(false);
				CommonUtil.GetInstance().GetImgButton(_imgBtn, "TechFastBtn").gameObject.SetActive(true);
			} else {
				CommonUtil.GetInstance().GetImgButton(_imgBtn, "ThchUpGradeBtn").gameObject.SetActive(true);
				CommonUtil.GetInstance().GetImgButton(_imgBtn, "TechFastBtn").gameObject.SetActive(false);
			}
		}
		// At the group cap, the time, exploit and cost texts are blanked and the requirement label
		// shows the max-level text, overriding what was set above.
		if((_selectVbtnTechTab.ResearchData.Name == "UI_TECHNOLOGY_0008_NAME" && _selectVbtnTechTab.SkillLevel == (int)MaxLevel.maxEagleFlag)
			|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 1 && (int)MaxLevel.maxMilitary <= _selectVbtnTechTab.SkillLevel)
			|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 2 && (int)MaxLevel.maxHighSkill <= _selectVbtnTechTab.SkillLevel)
			|| (_selectVbtnTechTab.ResearchData.EResearchTypeID == 3 && (int)MaxLevel.maxFormation <= _selectVbtnTechTab.SkillLevel))
		{	
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_desp").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "UI_TECHOLOGY_Publicly").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_cost").text = string.Empty;
			CommonUtil.GetInstance().GetLabel(_lbs, "lb_tech_require").text = GameDataManager.GetInstance().GetLang("UI_TECHNOLOGY_MAXLEVEL");
		}
	}
	
	/// <summary>
	/// Both network handlers do the same full redraw.
	/// </summary>
	private void ScResearchInfo() {
		SetTab1();
		SetTab2();
	}
	
	private void ScResearchUpgradeComplate() {
		SetTab1();
		SetTab2();
	}
	
	/// <summary>
	/// Runs every frame and updates the timer from the first entry of waiting list 3, in red
	/// through the NGUI [FF0000] colour tag while IsWait is 1. With no entries it resets the
	/// buttons the same way SetTab2 does.
	/// </summary>
	void Update() {
		List<VoUdWaittingTime> tmpLst = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(3);
		if(tmpLst.Count > 0) {
			if(tmpLst[0].IsWait== 1) {
				_lbTimer.text = "[FF0000]" + GameTime.GetInstance().ConvertSecToMin(tmpLst[0].RemainTime);
			} else {
				_lbTimer.text = GameTime.GetInstance().ConvertSecToMin(tmpLst[0].RemainTime) + string.Empty;
			}
		} else {
			CommonUtil.GetInstance().GetImgButton(_imgBtn, "ThchUpGradeBtn").gameObject.SetActive(true);
			CommonUtil.GetInstance().GetImgButton(_imgBtn, "TechFastBtn").gameObject.SetActive(false);
			_lbTimer.text = string.Empty;
		}
		
		// Looked up lazily until one is found. A SpringPanel destroyed by techMove compares equal
		// to null, so it is looked up again.
		if(_springPanel == null)
			_springPanel = _tab1SkillPanel.GetComponent<SpringPanel>();
		
		if(_springPanel != null && _springPanel.enabled == true)
		{
			// The truncated target x picks the section: -159.5 gives -159 (tab 1), -775.5 gives
			// -775 (tab 3), 455.5 gives 455 (tab 2). Each match applies the same header layout as
			// techMove's final step.
			int tar = (int)_springPanel.target.x;
			if(tar >= -160 && tar <= -158)
			{
				_lbSkillType1.text = _strSkillType[0];
				_lbSkillType2.text = _strSkillType[1];
				_lbSkillType3.text = _strSkillType[2];
				_spLeftSkillArr.gameObject.SetActive(true);
				_spRightSkillArr.gameObject.SetActive(true);
			}
			
			if(tar >= -776 && tar <= -758)
			{
				_lbSkillType1.text = _strSkillType[2];
				_lbSkillType2.text = _strSkillType[0];
				_lbSkillType3.text = string.Empty;
				_spLeftSkillArr.gameObject.SetActive(true);
				_spRightSkillArr.gameObject.SetActive(false);
			
			}
			if(tar <= 456 && tar >= 454)
			{
				_lbSkillType1.text = _strSkillType[1];
				_lbSkillType2.text = string.Empty;
				_lbSkillType3.text = _strSkillType[0];
				_spLeftSkillArr.gameObject.SetActive(false);
				_spRightSkillArr.gameObject.SetActive(true);
			}
		}
	}
	
	void OnDisable()
	{
		// Disabling the screen destroys it, so hiding it tears it down and runs OnDestroy.
		Destroy(gameObject);
	}
	void OnDestroy() {	
		// Removes the header handlers added in Awake and the network subscriptions added in Start,
		// so the destroyed instance gets no further events. It then drops the cached references.
		UIEventListener.Get(transform.Find("Tap1/LabelSystem/lb_skillType2").gameObject).onClick-=OnClickEvent;
		UIEventListener.Get(transform.Find("Tap1/LabelSystem/lb_skillType3").gameObject).onClick-=OnClickEvent;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchInfoEvent -=ScResearchInfo;
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScResearchUpgradeEvent-=ScResearchUpgradeComplate;
		
		_tab1SkillPanel = null;
		_tech1Slot = null;
		_tech2Slot = null;
		_tech3Slot = null;
		
		_panels = null;
		_lbs = null;
		_imgBtn = null;
	
		_vBtnSkill1 = null;
		_vBtnSkill2 = null;
		_vBtnSkill3 = null;
		
		_springPanel = null;
		
		_lbSkillType1 = null;
		_lbSkillType2 = null;
		_lbSkillType3 = null;
		
		_spLeftSkillArr = null;
		_spRightSkillArr = null;
		
		_strSkillType = null;
		
	}
}
