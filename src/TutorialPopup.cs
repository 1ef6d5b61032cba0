/*
 * Runs a tutorial overlay that moves forward by step index. OpenTutoPop looks up a tutorial
 * record, places a screen-wide collider and types the record's localized text one character at a
 * time in textDelay. Once typing ends, a record whose ani is "0" blinks a "Next >>" prompt in
 * textUpdate and waits for a tap on that collider. Any other record goes to tutoAni, which pulls
 * one scene object forward, parents an effect prefab to it and hooks its click. OnClickEvent then
 * advances _idx, stores progress in GameConfig's Tutorial value and asks UIEventDispatcher to
 * reopen at the next index while the records share a step value. CloseTutoPop undoes the
 * highlight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model.UserData.vo;

/// <summary>
/// Expects children Anchor, Anchor/TutorialLabel, Anchor/bottom_r/Next and Anchor/TutoTitle, each
/// holding a UILabel. Every other object it touches is found by name with GameObject.Find, which
/// returns only active objects, so a renamed or inactive object makes the matching step fail with a
/// null reference.
/// </summary>
public class TutorialPopup : MonoBehaviour {
	/// <summary>
	/// Seconds waited after each typed character. textUpdate scales it by 65 and 10, so the default
	/// 0.01 gives a prompt shown for 0.65 s and hidden for 0.1 s.
	/// </summary>
	private float _delayTime = 0.01f;
	/// <summary>
	/// The three labels are looked up again on every open, not cached across steps.
	/// </summary>
	private UILabel 		_nextLbl;
	private UILabel 		_textLbl;
	private UILabel 		_titleLbl;
	/// <summary>
	/// _backCd is the collider on cdObj, created fresh for each step; _backCd2 is the collider on
	/// cdObj2, which exists only while textDelay is typing.
	/// </summary>
	private BoxCollider 	_backCd;
	private BoxCollider 	_backCd2;
	/// <summary>
	/// The scene object the current step highlights. Most tutoAni branches save its z in
	/// zPositonTemp before moving it to -95, and CloseTutoPop moves it back.
	/// </summary>
	private GameObject		_tutoPosition;
	private GameObject		_tutoPosition2;
	/// <summary>
	/// Effect instance parented to the highlighted object. textDelay sets it to null before
	/// choosing a path, so OnClickBackKey reads null as "no effect is showing".
	/// </summary>
	private GameObject 		_tutoani;
	/// <summary>
	/// Second effect, assigned only by step 27; CloseTutoPop destroys it together with _tutoani.
	/// </summary>
	private GameObject 		_tutoani2;
	/// <summary>
	/// Label whose z OnClickEvent resets to -2 for the steps where tutoAni raised it to -94.1.
	/// </summary>
	private GameObject		zPositionGo;
	/// <summary>
	/// cdObj is named "tutoBoxCollider" and cdObj2 "tutoBoxCollider2"; OnClickEvent and
	/// OnClickBackKey tell them apart by those names.
	/// </summary>
	private GameObject		cdObj;
	private GameObject		cdObj2;
	/// <summary>
	/// Localized message for the current step, after any {1} substitution; textDelay types it.
	/// </summary>
	private string 			_text;
	/// <summary>
	/// Keeps textUpdate rescheduling itself. CloseTutoPop clears it, and so does step 4005, to stop
	/// the blink.
	/// </summary>
	private bool 			updateChk = false;
	/// <summary>
	/// Raised by a tap on cdObj2 while text is typing. textDelay reads it on its next character and
	/// stops waiting for the rest of the text.
	/// </summary>
	private bool			chk2 = false;
	/// <summary>
	/// Record for the step on screen: msg is the language key, ani is the effect prefab name or
	/// "0", and step groups indices that run back to back without closing the popup.
	/// </summary>
	private Model.GameData.vo.VoGdTutorial	tutoObj;
	/// <summary>
	/// Record for the index OnClickEvent is about to move to; null when no record exists for it.
	/// </summary>
	private Model.GameData.vo.VoGdTutorial	tutoNextObj;
	/// <summary>
	/// Snapshot of GameConfig's Tutorial value taken when the popup opens. Its decimal digits
	/// decide which optional steps are skipped, and step 501 rewrites its last digit.
	/// </summary>
	private int 			_tutoIdx;
	/// <summary>
	/// Index of the step on screen. OnClickEvent advances it, and it can differ from the idx
	/// argument after the 813 to 819 substitution.
	/// </summary>
	private int 			_idx;
	/// <summary>
	/// Original local z of _tutoPosition, saved before the object is moved to -95 so CloseTutoPop
	/// can put it back.
	/// </summary>
	private float 			zPositonTemp;
	/// <summary>
	/// Set by TutoStart once the player answers the offer at step 29, so the reopen goes past the
	/// question.
	/// </summary>
	private bool			continueTuto = false;
	
	/// <summary>
	/// Callback of the message popup raised at step 29. It turns tutorial mode on, hides the season
	/// popup that OpenTutoPop showed again, and reopens step 29 with continueTuto set so the
	/// question is not asked twice.
	/// </summary>
	private void TutoStart()
	{
		Config.isTutorial = true;
		GameObject.Find("VMController").GetComponent<VMController>().GoSeasonPopup.SetActive(false);
		continueTuto = true;
		OpenTutoPop(29);
	}
	
	/// <summary>
	/// Entry point for every step. It must run before any click can advance, because it creates
	/// cdObj and sets _idx and tutoObj, which OnClickEvent reads. A step with empty text goes
	/// straight to tutoAni without typing.
	/// </summary>
	public void OpenTutoPop(int idx)
	{
		// Read fresh on each call, so a value written by step 501 or by OnClickEvent affects the
		// skip checks of the very next open.
		_tutoIdx = GameConfig.GetInstance().Tutorial;
		
		// Digit tests on the saved progress. Step 39 returns early when the last digit is 1
		// (4531). Step 514 returns when the last two digits exceed 9 (1234 gives 34). Step 416
		// returns when the last four exceed 999 (12345 gives 2345). The 100000 written when step
		// 40 is reached leaves all three at 0, so none of them is skipped on that value. An early
		// return creates no collider and leaves _idx as it was.
		if((idx == 39 && _tutoIdx%10 == 1) // 행성공격(스킵)
		|| (idx == 514 && _tutoIdx%100 > 9)
		|| (idx == 416 && _tutoIdx%10000 > 999))	// 건물 업그레이드 방법 or 전투(스킵)
		{
			return;
		}

		// 튜토리얼 스킵 물어봄.
		if(idx == 29 && continueTuto == false)
		{
			Config.isTutorial = false;
			GameObject.Find("VMController").GetComponent<VMController>().GoSeasonPopup.SetActive(true);
			
			string _msg = GameDataManager.GetInstance().GetLang("Messege_tutorial_option");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(
				2, _msg, string.Empty, TutoStart);
			return;
		}
		
		// 업그레이드 미 해금
		if(Config.Update_Awaken == false
		&& idx == 813)
		{
			idx = 819;
		}
		
		// 악마들의 장난 처리를 위해 사용함.
		if(idx == 16 || idx == 28 || idx == 38
		|| idx == 415 || idx == 513 || idx == 819)
		{
			zPositionGo = GameObject.Find("VLargePopupBtn1/Label");
		}
		else if(idx == 705 || idx == 707)
		{
			zPositionGo = GameObject.Find("UITitle/lb_HereAreaName");
		}
		
		// Set before the collider is created and the record is looked up, so textDelay, tutoAni
		// and OnClickEvent all see the index after any substitution.
		_idx = idx;

		// box collider 생성
		cdObj = new GameObject("tutoBoxCollider");
        cdObj.AddComponent("BoxCollider");
		_backCd = ((BoxCollider)cdObj.GetComponent<BoxCollider>());
		// cdObj is created with no parent, so it sits at the scene root. Its collider covers a 5x5
		// area with zero depth and is centred at z -0.18, 0.02 further along z than the typing
		// collider at -0.2.
		_backCd.size = new Vector3(5.0f, 5.0f, 0.0f);
		_backCd.center = new Vector3(0.0f, 0.0f, -0.18f);
		
		// Pushes the popup's Anchor to local z -50 and keeps its x and y.
		transform.Find("Anchor").localPosition = new Vector3(
			transform.Find("Anchor").localPosition.x, transform.Find("Anchor").localPosition.y, -50.0f);
		
		// A fresh record for each call; OnClickEvent later compares this record's step with the
		// step of the next index's record.
		tutoObj = GameDataManager.GetInstance().Tutorial(idx);
		
		// string 테이블
		_text = GameDataManager.GetInstance().GetLang(tutoObj.msg);
		
		// 튜토리얼 UI열고, 텍스트 연출 담담
		if(_idx == 1112 || _idx == 1113)
		{
			// Steps 1112 and 1113 fill {1} with the hero name held by UIEventDispatcher plus a
			// trailing space, then clear that name so it is used only once. With name "A", "Hello
			// {1}!" becomes "Hello A !".
			_text = _text.Replace("{1}", (System.String.Empty + UIEventDispatcher.GetInstance().clearHeroName + " "));
			UIEventDispatcher.GetInstance().clearHeroName = string.Empty;
		}

		// A non-empty message shows the popup and types it. An empty one hides the popup and goes
		// straight to the highlight, so such a step has no typing collider and no blink.
		if(_text.Length > 0)
		{
			gameObject.SetActive(true);
			
			_textLbl = transform.Find("Anchor/TutorialLabel").GetComponentInChildren<UILabel>();
			_nextLbl = transform.Find("Anchor/bottom_r/Next").GetComponentInChildren<UILabel>();
			_titleLbl = transform.Find("Anchor/TutoTitle").GetComponentInChildren<UILabel>();
			
			// Both labels start empty: textDelay appends to _textLbl, and textUpdate decides
			// between showing and hiding by comparing _nextLbl's text.
			_textLbl.text = string.Empty;
			_nextLbl.text = string.Empty;
			
			// Indices 900 to 912 show the upgrade tips title; every other step clears the title.
			if(_idx > 899 && _idx < 913)
			{
				_titleLbl.text = GameDataManager.GetInstance().GetLang("UI_HOME_UPGRADE_TIPS_TITLE");
			}
			else
			{
				_titleLbl.text = string.Empty;
			}
			
			// Step 32 moves the collider centre of StorageTabbtn3 to z -15.25 without moving its
			// transform; step 31 had put that centre at -95.
			if(_idx == 32)
			{
				GameObject.Find("StorageTabbtn3").GetComponent<BoxCollider>().center = new Vector3(
					GameObject.Find("StorageTabbtn3").GetComponent<BoxCollider>().center.x, 
					GameObject.Find("StorageTabbtn3").GetComponent<BoxCollider>().center.y, -15.25f);
			}
			
			// Steps 34 and 36 put the use button's label back to z 0 after steps 33 and 35 raised
			// it to -94.1.
			if(_idx == 34 || _idx == 36)
			{
				GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition = new Vector3(
					GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.x, 
					GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.y, 0.0f);
			}
			
			// Depends on _tutoPosition still being ItemUpgradeBtn from step 604. It brings the
			// label that step 604 pushed to -100 back to -1, so opening 605 without 604 first
			// would look under some other object.
			if(_idx == 605)
			{
				Transform _t = _tutoPosition.transform.Find("UI_EQUIPSTRENGTH_BTN_WEAPON_UP");
				_t.localPosition = new Vector3(_t.localPosition.x, _t.localPosition.y, -1.0f);
			}
			
			// Step 4005 recentres the world map on (161, 87) only at scale 1. It also clears
			// updateChk so a blink left running from an earlier step stops after its current wait.
			if(_idx == 4005)
			{
				if(GameObject.Find("VMWorld(Clone)").transform.localScale.x == 1.0f)
				{
					TweenPosition.Begin(GameObject.Find("VMWorld(Clone)"), 0.3f, 
						new Vector3(161.0f, 87.0f, 0.0f));		
				}
				
				updateChk = false;
			}
			
			// Typing runs as a coroutine, so OpenTutoPop returns at once and the rest of the step
			// continues from textDelay.
			StartCoroutine(textDelay());
		}
		else
		{
			gameObject.SetActive(false);
			
			// With no text there is no typing and no blink; the target is highlighted at once
			// while the popup itself stays hidden.
			tutoAni();
		}
	}
	
	/// <summary>
	/// Types _text into _textLbl, waiting after characters, then picks what follows. A tap on
	/// cdObj2 sets chk2, which the loop turns into specialChk. That stops the waits, so the rest of
	/// the text appears in the same frame unless a later ']' turns waiting back on. Characters from
	/// '[' through the next ']' are also added without a wait, so bracketed markup appears in one
	/// frame.
	/// </summary>
	private IEnumerator textDelay()
	{
		bool specialChk = false;
		chk2 = false;
		
		// Second collider at z -0.2. OnClickEvent only raises chk2 for it, and OnClickBackKey
		// finds it by name to skip the typing.
		cdObj2 = new GameObject("tutoBoxCollider2");
        cdObj2.AddComponent("BoxCollider");
		_backCd2 = ((BoxCollider)cdObj2.GetComponent<BoxCollider>());
		_backCd2.size = new Vector3(5.0f, 5.0f, 0.0f);
		_backCd2.center = new Vector3(0.0f, 0.0f, -0.2f);

		UIEventListener.Get(_backCd2.gameObject).onClick += OnClickEvent;
		
		// Example: for "A[FF0000]B" (10 characters), waits follow A, the closing ']' and B, which
		// makes three waits. The ']' clears specialChk before the wait check, so it gets a wait.
		for(int i = 0; i < _text.Length; i++)
		{ 
			if(chk2)
			{
				chk2 = false;
				specialChk = true;
			}
			
			_textLbl.text += _text.Substring(i, 1);
			
			if(_text.Substring(i, 1) == "[")
			{
				specialChk = true;
			}
			else if(_text.Substring(i, 1) == "]")
			{
				specialChk = false;
			}
			
			if(specialChk == false)
			{
				yield return new WaitForSeconds(_delayTime);
			}
		} 

		// Typing is done: the typing collider is unhooked and destroyed, which leaves cdObj as the
		// popup's only collider.
		UIEventListener.Get(_backCd2.gameObject).onClick -= OnClickEvent;
		Object.Destroy(cdObj2);

		// Set to null before either path, so OnClickBackKey treats the step as having no effect
		// until tutoAni or worldAni assigns one.
		_tutoani = null;
		// An ani of "0" means a text-only step: the blink starts and the step waits for a tap on
		// cdObj. Removing the handler before adding it keeps exactly one subscription.
		if(tutoObj.ani == "0")
		{
			updateChk = true;
			StartCoroutine(textUpdate());
			
			UIEventListener.Get(_backCd.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_backCd.gameObject).onClick += OnClickEvent;
		}
		else
		{
			tutoAni();
		}
	}
	
	/// <summary>
	/// Chooses the highlight target by _idx. The usual branch finds an object by name and hooks
	/// OnClickEvent to it, removing first so it is never added twice. It then saves the object's z
	/// in zPositonTemp, moves it to local z -95, and parents an instance of the prefab named by
	/// tutoObj.ani under it at an offset set by that branch. An index with no branch does nothing,
	/// and cdObj is then left with no click handler.
	/// </summary>
	private void tutoAni()
	{
		if(_idx == 4 || _idx == 101)
		{
			_tutoPosition = GameObject.Find("VBtnColony");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			// The prefab path is "Prefabs/Effect/" plus the record's ani value. Resources.Load
			// returns null for a missing prefab, and instantiating null throws.
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			// Setting the parent keeps the world transform, which is why local scale and position
			// are set again right after.
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-7.0f, -5.0f, 0.0f);
		}			
		else if(_idx == 9)
		{
			_tutoPosition = GameObject.Find("VBtnCity");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}	
		else if(_idx == 13 || _idx == 25)
		{
			_tutoPosition = GameObject.Find("VBtnQuestion");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;

			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);

			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-3.0f, 6.0f, 0.0f);
		}
		else if(_idx == 16)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			// Step 16 brings the first large-popup button's label to -94.1 in addition to the
			// close button. When that button's count badge exists, the badge and its label go to
			// -95 and -96. zPositionGo already refers to the label, so OnClickEvent resets it to
			// -2.
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			// GameObject.Find returns null for a missing or inactive object, and the implicit bool
			// test keeps the two lookups below from running without the badge.
			if(GameObject.Find("VLargePopupBtn1/qcnt"))
			{
				GameObject _upCntObj = GameObject.Find("VLargePopupBtn1/qcnt");
				_upCntObj.transform.localPosition = new Vector3(
					_upCntObj.transform.localPosition.x, _upCntObj.transform.localPosition.y, -95.0f);
				
				GameObject _upCntlbObj = GameObject.Find("VLargePopupBtn1/lb_qcnt");
				_upCntlbObj.transform.localPosition = new Vector3(
					_upCntlbObj.transform.localPosition.x, _upCntlbObj.transform.localPosition.y, -96.0f);
			}
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 17)
		{
			_tutoPosition = GameObject.Find("VBuild0");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			// Pans the city map toward the target. xOff is half of how much wider the background,
			// scaled by itself and its parent, is than a 640-high screen at this aspect; yOff is
			// the same against 640. Example: width 1600, parent scale 1 and aspect 1.5 give xOff =
			// (1600 - 960) / 2 = 320; height 1200 gives yOff = 280.
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			// Here both offsets are capped from above by the target's own position. A target at
			// (150, 400) gives (150, 280), and the parent tweens to (-150, -280) over 0.3 s. Only
			// this upper bound is applied, so a target at x = -500 passes through as -500.
			xOff = ((xOff < _tutoPosition.transform.localPosition.x) 
				? xOff : _tutoPosition.transform.localPosition.x);
			yOff = ((yOff < _tutoPosition.transform.localPosition.y) 
				? yOff : _tutoPosition.transform.localPosition.y);
			
			// The tween moves the target's parent, not the background found above, and keeps the
			// parent's z.
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 19 || _idx == 301)
		{
			// Step 19 highlights btn4, and the appearance of btn4 is also what lets a click on
			// VBuild0 advance step 17 in OnClickEvent.
			_tutoPosition = GameObject.Find("btn4");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;

			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 21 || _idx == 23)
		{
			// The waiting button's click takes its own path in OnClickEvent, which also requests
			// the server time.
			_tutoPosition = GameObject.Find("VbtnUIWaiting");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;

			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(2.0f, -2.0f, 0.0f);
			
			// Step 23 also places the two construction-site prefabs, at scale 330, under VBuild2-1
			// and VBuild7. Step 501 later hides the TutoBuilding2 clone.
			if(_idx == 23)
			{
				GameObject build1 = (GameObject)Instantiate(Resources.Load("Prefabs/Area/TutoBuilding1"));
				build1.transform.parent = GameObject.Find("VBuild2-1").transform;
				build1.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
				build1.transform.localScale = new Vector3(330.0f, 330.0f, 1.0f);
				
				GameObject build2 = (GameObject)Instantiate(Resources.Load("Prefabs/Area/TutoBuilding2"));
				build2.transform.parent = GameObject.Find("VBuild7").transform;
				build2.transform.localPosition = new Vector3(-3.0f, 0.0f, -1.0f);
				build2.transform.localScale = new Vector3(330.0f, 330.0f, 1.0f);
			}
		}
		else if(_idx == 27)
		{
			_tutoPosition = GameObject.Find("UI_TASK_BTN");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			// Step 27 raises UI_TASK_ACTION_3 to -94.1. When VLargePopupBtn1's badge exists, it
			// also raises that badge and its label to -95 and -96.
			GameObject.Find("UI_TASK_BTN/UI_TASK_ACTION_3").transform.localPosition = new Vector3(
				GameObject.Find("UI_TASK_BTN/UI_TASK_ACTION_3").transform.localPosition.x,
				GameObject.Find("UI_TASK_BTN/UI_TASK_ACTION_3").transform.localPosition.y, -94.1f);
			
			if(GameObject.Find("VLargePopupBtn1/qcnt"))
			{
				GameObject _upCntObj = GameObject.Find("VLargePopupBtn1/qcnt");
				_upCntObj.transform.localPosition = new Vector3(
					_upCntObj.transform.localPosition.x, _upCntObj.transform.localPosition.y, -95.0f);
				
				GameObject _upCntlbObj = GameObject.Find("VLargePopupBtn1/lb_qcnt");
				_upCntlbObj.transform.localPosition = new Vector3(
					_upCntlbObj.transform.localPosition.x, _upCntlbObj.transform.localPosition.y, -96.0f);
			}
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			// A second effect, qtuto01, marks QusetBtn0 without hooking a click. It is kept in the
			// _tutoani2 field so CloseTutoPop destroys it, and its Point child is hidden.
			_tutoPosition2 = GameObject.Find("QusetBtn0");
			_tutoani2 = Instantiate((GameObject)Resources.Load("Prefabs/Effect/qtuto01")) as GameObject;
			_tutoani2.transform.parent = _tutoPosition2.transform;
			
			_tutoani2.transform.localScale = new Vector3(0.8f, 1.0f, 1.0f);
			_tutoani2.transform.localPosition = new Vector3(-3.0f, -1.0f, -1.0f);
			
			_tutoani2.transform.Find("Point").gameObject.SetActive(false);
		}
		else if(_idx == 28)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		} 
		else if(_idx == 29)
		{
			// Closes the alarm popup through PopupEventDispatcher before the build button is
			// highlighted.
			PopupEventDispatcher.GetInstance().CloseAlarmPopEventAction();
			
			_tutoPosition = GameObject.Find("VBtnBuildup");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-3.0f, 6.0f, 0.0f);
		} 
		else if(_idx == 30)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		} 
		else if(_idx == 31)
		{
			// Step 31 moves the tab's collider centre to -95 instead of its transform, and places
			// the effect at local z -50. Step 32 later sets that centre to -15.25.
			_tutoPosition = GameObject.Find("StorageTabbtn3");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.GetComponent<BoxCollider>().center = new Vector3(
				_tutoPosition.GetComponent<BoxCollider>().center.x, 
				_tutoPosition.GetComponent<BoxCollider>().center.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, -50.0f);
		} 
		else if(_idx == 33)
		{
			// Clicks the storage entry whose item data idx is 2001 through StorageTab.itemClick,
			// so the use button acts on that item. If no entry matches, nothing is selected.
			GameObject _sTab = GameObject.Find("StorageTap(Clone)");
			
			foreach(VBtnStorageItem btn1 in _sTab.GetComponentsInChildren<VBtnStorageItem>())
			{ 
				if(btn1._TBoxItemData.idx == 2001)
				{
					_sTab.GetComponent<StorageTab>().itemClick(btn1.gameObject);
					break;
				}
			}

			_tutoPosition = GameObject.Find("StorageItemUseBtn");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition = new Vector3(
				GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.x,
				GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.y, -94.1f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		} 
		else if(_idx == 35)
		{
			PopupEventDispatcher.GetInstance().CloseAlarmPopEventAction();
			
			// Same as step 33, with item idx 2066, after the alarm popup is closed.
			GameObject _sTab = GameObject.Find("StorageTap(Clone)");
			
			foreach(VBtnStorageItem btn1 in _sTab.GetComponentsInChildren<VBtnStorageItem>())
			{ 
				if(btn1._TBoxItemData.idx == 2066)
				{
					_sTab.GetComponent<StorageTab>().itemClick(btn1.gameObject);
					break;
				}
			}
			
			_tutoPosition = GameObject.Find("StorageItemUseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition = new Vector3(
				GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.x,
				GameObject.Find("StorageItemUseBtn/UI_WAREHOUSE_BTN_USE").transform.localPosition.y, -94.1f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
			// _tutoani2 here is a local that hides the field of the same name, and _tutoani3 is
			// also a local. Neither instance reaches CloseTutoPop, so both stay parented under
			// VCoin and VBtBattle.
			GameObject _tutoani2 = Instantiate((GameObject)Resources.Load("Prefabs/Effect/tutoani04")) as GameObject;
			_tutoani2.transform.parent = GameObject.Find("VCoin").transform;
			
			_tutoani2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani2.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);
			
			_tutoani2.transform.Find("Point").gameObject.SetActive(false);
			
			GameObject _tutoani3 = Instantiate((GameObject)Resources.Load("Prefabs/Effect/tutoani04")) as GameObject;
			_tutoani3.transform.parent = GameObject.Find("VBtBattle").transform;
			
			_tutoani3.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			_tutoani3.transform.localPosition = new Vector3(-7.0f, -4.0f, 7.0f);
			
			// On the copy placed over the battle button, the children 1, 3, 5, 6 and Point are
			// switched off.
			_tutoani3.transform.Find("1").gameObject.SetActive(false);
			_tutoani3.transform.Find("3").gameObject.SetActive(false);
			_tutoani3.transform.Find("5").gameObject.SetActive(false);
			_tutoani3.transform.Find("6").gameObject.SetActive(false);
			
			_tutoani3.transform.Find("Point").gameObject.SetActive(false);
		} 
		else if(_idx == 37)
		{
			_tutoPosition = GameObject.Find("CongratulationPopup/CloseBtn");

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 38)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 39)
		{
			// Same pan as step 17, against VBuild7, but y takes the larger of -yOff and the
			// target's y. With yOff 280 and a target at y = -400 the result is -280, so the parent
			// tweens to y = 280.
			_tutoPosition = GameObject.Find("VBuild7");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((xOff < _tutoPosition.transform.localPosition.x) 
				? xOff : _tutoPosition.transform.localPosition.x);
			yOff = ((-yOff < _tutoPosition.transform.localPosition.y) 
				? _tutoPosition.transform.localPosition.y : -yOff);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-18.0f, 200.0f, -2.0f);
			// Built from raw components rather than Quaternion.Euler; steps 416 and 514 set the
			// same value.
			_tutoani.transform.localRotation = new Quaternion(0.0f, 0.0f, 180.0f, 0.0f);
		}
		else if(_idx == 202)
		{
			// Battle-map variant in which both axes take the larger of the negated offset and the
			// target position, so only the lower bound applies. Example: xOff 320 and a target at
			// x = -500 give -320, and the parent tweens to x = 320. OnClickEvent accepts the click
			// only once Battle_ATTACK_BTN exists.
			_tutoPosition = GameObject.Find("NPCUnitType1(Clone)");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMBattleMap(Clone)/BattleMainMap");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((-xOff < _tutoPosition.transform.localPosition.x) 
				? _tutoPosition.transform.localPosition.x : -xOff);
			yOff = ((-yOff < _tutoPosition.transform.localPosition.y) 
				? _tutoPosition.transform.localPosition.y : -yOff);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 204)
		{
			_tutoPosition = GameObject.Find("Battle_ATTACK_BTN");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 401)
		{
			_tutoPosition = GameObject.Find("btn1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 403)
		{
			_tutoPosition = GameObject.Find("TrainingStartButton");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 406)
		{
			_tutoPosition = GameObject.Find("TrainingExpADDBtn1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 409)
		{
			// VLargePopupBtn4 is used only while its label shows the UI_MENU_GROWUP text;
			// otherwise VLargePopupBtn5 is taken without checking its label.
			_tutoPosition = GameObject.Find("VLargePopupBtn4");
			if(_tutoPosition.transform.Find("Label").GetComponent<UILabel>().text != GameDataManager.GetInstance().GetLang("UI_MENU_GROWUP"))
			{
				_tutoPosition = GameObject.Find("VLargePopupBtn5");
			}
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 412)
		{
			_tutoPosition = GameObject.Find("GowupChangeBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 413)
		{
			// The target comes from NurtureTap.GetRepBtn rather than from a name lookup.
			_tutoPosition = GameObject.Find("NurtureTap(Clone)").GetComponent<NurtureTap>().GetRepBtn();
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 415)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 416)
		{
			// Step 416 is also one of the three steps that OpenTutoPop can skip based on the saved
			// progress digits.
			_tutoPosition = GameObject.Find("VBtBattle");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 200.0f, -2.0f);
			_tutoani.transform.localRotation = new Quaternion(0.0f, 0.0f, 180.0f, 0.0f);
		}
		else if(_idx == 501)
		{
			// 건설1에 있는 카페 건설부지 삭제
			GameObject go = GameObject.Find("TutoBuilding2(Clone)");
			// Hides the TutoBuilding2 clone placed in step 23, if it is still in the scene.
			if(go)
			{
				go.SetActive(false);
			}
			
			// 튜토리얼 키값
			GameConfig.GetInstance().Tutorial = (_tutoIdx/10) * 10 + 1;
			
			// The write just above keeps every digit of the snapshot except the last, which
			// becomes 1. Both 4530 and 4537 become 4531, the value on which OpenTutoPop skips step
			// 39.
			_tutoPosition = GameObject.Find("btn1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 503)
		{
			_tutoPosition = GameObject.Find("StorageItemDownBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 505)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 507)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn4");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 509)
		{
			// Finds the equipment entry by matching an lb_itemName label whose text is exactly
			// "[FFFFFF]" followed by the localized ITEM_ID_0001_NAME.
			Transform[] items = GameObject.Find("EquipItemGrid").GetComponentsInChildren<Transform>();
			int itemIdx = 0;
			int itemIdxO = 0;
			foreach(Transform item in items)
			{
				if(item.gameObject.name == "lb_itemName")
				{
					if(item.gameObject.GetComponentInChildren<UILabel>().text == "[FFFFFF]" + GameDataManager.GetInstance().GetLang("ITEM_ID_0001_NAME"))
					{
						// The parent's name is read as "EquipmentItemBtn" plus a number. That
						// prefix is 16 characters, so "EquipmentItemBtn7" yields 7; a name with a
						// non-numeric tail makes int.Parse throw.
						itemIdx = int.Parse(item.parent.gameObject.name.Substring(16));
						break;
					}
				}
			}
			
			// Entries past the fifth scroll the list by 80 per row. Item 7 gives 2 rows, so the
			// panel moves up by 160 while its clip range y moves down by 160, keeping the clipped
			// window where it was as the content shifts. With no match itemIdx stays 0, nothing
			// scrolls, and EquipmentItemBtn0 falls back to EquipmentItemBtn1.
			itemIdxO = (itemIdx > 5) ? itemIdx-5 : 0;
			GameObject panel = GameObject.Find("Tab1ScrollPanel(Clone)");
			panel.transform.localPosition = new Vector3(
				panel.transform.localPosition.x, 
				panel.transform.localPosition.y+(itemIdxO*80), 
				panel.transform.localPosition.z);
			UIPanel panelComp = panel.GetComponent<UIPanel>();
			panelComp.clipRange = new Vector4(
				panelComp.clipRange.x, 
				panelComp.clipRange.y-(itemIdxO*80), 
				panelComp.clipRange.z, 
				panelComp.clipRange.w);
			
			_tutoPosition = GameObject.Find("EquipmentItemBtn"+itemIdx);
			if(!_tutoPosition)
			{
				_tutoPosition = GameObject.Find("EquipmentItemBtn1");
			}

			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			// Dragging is turned off so the list stays where it was scrolled; OnClickEvent turns
			// it back on when step 509 is clicked.
			GameObject.Find("Tab1ScrollPanel(Clone)").GetComponent<UIDraggablePanel>().enabled = false;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-3.0f, -1.0f, 0.0f);
		}
		else if(_idx == 511)
		{
			_tutoPosition = GameObject.Find("EquipBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 513)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 514)
		{
			// x uses the lower bound (the larger of -xOff and the target's x), and y uses the
			// upper bound (the smaller of yOff and the target's y). This is the reverse of the
			// pairing used by steps 39 and 931.
			_tutoPosition = GameObject.Find("VBuild2-1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((-xOff < _tutoPosition.transform.localPosition.x) 
				? _tutoPosition.transform.localPosition.x : -xOff);
			yOff = ((yOff < _tutoPosition.transform.localPosition.y) 
				? yOff : _tutoPosition.transform.localPosition.y);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-18.0f, 200.0f, -2.0f);
			_tutoani.transform.localRotation = new Quaternion(0.0f, 0.0f, 180.0f, 0.0f);
		}
		else if(_idx == 601)
		{
			_tutoPosition = GameObject.Find("VBtnBuildup");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-3.0f, 6.0f, 0.0f);
		}
		else if(_idx == 604)
		{
			_tutoPosition = GameObject.Find("ItemUpgradeBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;

			// The upgrade button's WEAPON_UP label goes to -100, past the button's -95; step 605
			// in OpenTutoPop brings it back to -1.
			Transform _t = _tutoPosition.transform.Find("UI_EQUIPSTRENGTH_BTN_WEAPON_UP");
			_t.localPosition = new Vector3(_t.localPosition.x, _t.localPosition.y, -100.0f);

			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 607)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 702)
		{
			_tutoPosition = GameObject.Find("VBtnLocal");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-7.0f, -4.0f, 0.0f);
		}
		else if(_idx == 705)
		{
			_tutoPosition = GameObject.Find("BackAreaBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			// The area-name label is raised to -94.1 here and reset to -2 in OnClickEvent through
			// zPositionGo.
			GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition = new Vector3(
				GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition.x,
				GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);
		}
		else if(_idx == 707)
		{
			_tutoPosition = GameObject.Find("Sprite (areatitledeco)");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition = new Vector3(
				GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition.x,
				GameObject.Find("UITitle/lb_HereAreaName").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(0.005f, 0.015f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -0.11f, -4.0f);
		}
		else if(_idx == 708)
		{
			_tutoPosition = GameObject.Find("ConfirmBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);
		}
		else if(_idx == 710)
		{
			_tutoPosition = GameObject.Find("VBtnLocal");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-7.0f, -4.0f, 0.0f);
		}
		else if(_idx == 802)
		{
			_tutoPosition = GameObject.Find("VBtnHeroTrain");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-3.0f, 6.0f, 0.0f);
		}
		else if(_idx == 804)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn2");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 807)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn3");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 809)
		{
			// Picks the selection button of the first active hero whose EHeroID is 1, with buttons
			// numbered from 1, so a match at list position 2 gives HeroSelectBtn3. With no match,
			// _tutoPosition keeps the object from the previous step.
			List<VoUdHero> aHeros = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
			for(int	i = 0; i < aHeros.Count; i++)
			{
				if(aHeros[i].EHeroID == 1)
				{
					_tutoPosition = GameObject.Find("HeroSelectBtn"+(i+1).ToString());
					break;
				}
			}
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);
		}
		else if(_idx == 810)
		{
			// Scans formation slots 9 down to 1 and skips unusable ones; filled slots also have
			// their hero image moved to z -47. Each empty slot overwrites idxTemp, so the lowest
			// empty slot wins. A filled slot is taken only while nothing is chosen yet, so with no
			// empty slot the highest filled one is used. Example: 9 filled, 5 empty, 3 filled, 1
			// empty gives 1; only 9 and 4 filled with the rest unusable gives 9.
			int idxTemp = 0;
			for(int i = 9; i > 0; i--)
			{
				_tutoPosition = GameObject.Find("FormationHeroBtn" + i);
				
				if(_tutoPosition.GetComponent<VBtnHeroFormationPosition>().IsNotUseSlot == true)
				{
					continue;
				}
				if(_tutoPosition.GetComponent<VBtnHeroFormationPosition>().IsEmpty == true)
				{
					idxTemp = i;
				}
				else
				{
					if(idxTemp == 0)
					{
						idxTemp = i;
					}
					
					//영웅이 있을 경우.
					_tutoPosition.transform.Find("RecruitmentHeroImage").localPosition 
						= new Vector3(0.0f, 0.0f, -47);
				}
			}
			
			// When every slot is unusable, idxTemp stays 0 and _tutoPosition is left at
			// FormationHeroBtn1, the last object the loop looked up.
			if(idxTemp > 0)
			{
				_tutoPosition = GameObject.Find("FormationHeroBtn" + idxTemp);
			}
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
		}
		else if(_idx == 814)
		{
			_tutoPosition = GameObject.Find("VLargePopupBtn5");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
		}
		else if(_idx == 819)
		{
			_tutoPosition = GameObject.Find("CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			GameObject.Find("VLargePopupBtn1/Label").transform.localPosition = new Vector3(
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.x,
				GameObject.Find("VLargePopupBtn1/Label").transform.localPosition.y, -94.1f);
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 921)
		{
			// Same bound pairing as step 514, for the same building, with the effect offset 20 to
			// the left.
			_tutoPosition = GameObject.Find("VBuild2-1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((-xOff < _tutoPosition.transform.localPosition.x) 
				? _tutoPosition.transform.localPosition.x : -xOff);
			yOff = ((yOff < _tutoPosition.transform.localPosition.y) 
				? yOff : _tutoPosition.transform.localPosition.y);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-20.0f, 0.0f, -2.0f);
		}
		else if(_idx == 922)
		{
			_tutoPosition = GameObject.Find("btn3");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 931)
		{
			// Same bound pairing as step 39, applied to VBuild1-1.
			_tutoPosition = GameObject.Find("VBuild1-1");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((xOff < _tutoPosition.transform.localPosition.x) 
				? xOff : _tutoPosition.transform.localPosition.x);
			yOff = ((-yOff < _tutoPosition.transform.localPosition.y) 
				? _tutoPosition.transform.localPosition.y : -yOff);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
		}
		else if(_idx == 932)
		{
			_tutoPosition = GameObject.Find("btn2");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 1506)
		{
			_tutoPosition = GameObject.Find("VBtnWorld");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-7.0f, -4.0f, 0.0f);
		}
		else if(_idx == 1508)
		{
			_tutoPosition = GameObject.Find("CITY_0002");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			// World-map variant: both axes use the lower bound, as in step 202. OnClickEvent
			// accepts a click on CITY_0002 only once btn1 exists.
			GameObject _cityBgObj = GameObject.Find("VMWorld(Clone)/WorldBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((-xOff < _tutoPosition.transform.localPosition.x) 
				? _tutoPosition.transform.localPosition.x : -xOff);
			yOff = ((-yOff < _tutoPosition.transform.localPosition.y) 
				? _tutoPosition.transform.localPosition.y : -yOff);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 1509)
		{
			_tutoPosition = GameObject.Find("btn3");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 1510)
		{
			_tutoPosition = GameObject.Find("Okbtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 2002)
		{
			_tutoPosition = GameObject.Find("VBtnCommunity");
			
			// This branch hooks no click and does not move the target's z. cdObj and the effect
			// are handed to VUICommunity.animInit instead.
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(65.0f, 200.0f, -2.0f);
			
			GameObject.Find("UICommunity").GetComponent<VUICommunity>().animInit(cdObj, _tutoani);
		}
		else if(_idx == 2101)
		{
			_tutoPosition = GameObject.Find("VBtnTaskbox");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
		}
		else if(_idx == 4001)
		{
			_tutoPosition = GameObject.Find("VBtnWorld");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-7.0f, -4.0f, 0.0f);
		}
		else if(_idx == 4002)
		{
			// World-map steps pan first and place the effect only when the tween ends. At scale 1
			// the x target shrinks as screens get wider: aspect 1.5 gives 441, and 16:9 gives 441
			// - 0.278 * 430, about 321.6. At any other scale the map returns to the origin.
			GameObject obj = GameObject.Find("VMWorld(Clone)");
			if(obj.transform.localScale.x == 1.0f)
			{
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(441.0f - (((float)Screen.width / (float)Screen.height - 1.5f) 
					* 430.0f), -229.0f, 0.0f));
			}
			else
			{
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(0.0f, 0.0f, 0.0f));
			}
			
			// TweenPosition.Begin leaves a TweenPosition on the object. Its finish callback is
			// pointed at worldAni on this GameObject by method name, so worldAni must keep that
			// name.
			TweenPosition tween = obj.GetComponent<TweenPosition>();
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "worldAni";
		}
		else if(_idx == 4003)
		{
			GameObject obj = GameObject.Find("VMWorld(Clone)");
			if(obj.transform.localScale.x == 1.0f)
			{
				// Mirror of 4002 toward the left: -439 plus the same aspect correction, at the
				// same y of -229.
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(-439.0f + (((float)Screen.width / (float)Screen.height - 1.5f) 
					* 430.0f), -229.0f, 0.0f));
			}
			else
			{
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(0.0f, 0.0f, 0.0f));
			}
			
			TweenPosition tween = obj.GetComponent<TweenPosition>();
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "worldAni";
		}
		else if(_idx == 4004)
		{
			GameObject obj = GameObject.Find("VMWorld(Clone)");
			if(obj.transform.localScale.x == 1.0f)
			{
				// Same x as step 4003, with y at +229 instead of -229.
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(-439.0f + (((float)Screen.width / (float)Screen.height - 1.5f) 
					* 430.0f), 229.0f, 0.0f));
			}
			else
			{
				TweenPosition.Begin(obj, 0.3f, 
					new Vector3(0.0f, 0.0f, 0.0f));
			}
			
			TweenPosition tween = obj.GetComponent<TweenPosition>();
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "worldAni";
		}
		else if(_idx == 5001 || _idx == 5101)
		{
			// City pan with the same bound pairing as step 39, for VBuild6, shared by steps 5001
			// and 5101.
			_tutoPosition = GameObject.Find("VBuild6");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			zPositonTemp = _tutoPosition.transform.localPosition.z;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			GameObject _cityBgObj = GameObject.Find("VMCity(Clone)/VCityBG");
			float sx = _cityBgObj.transform.localScale.x;
			float xOff = (sx * _cityBgObj.transform.parent.localScale.x - 640.0f 
				* ((float)Screen.width / (float)Screen.height)) * 0.5f;                        
			
			float sy = _cityBgObj.transform.localScale.y;
			float yOff = (sy * _cityBgObj.transform.parent.localScale.y - 640.0f) * 0.5f;
			
			xOff = ((xOff < _tutoPosition.transform.localPosition.x) 
				? xOff : _tutoPosition.transform.localPosition.x);
			yOff = ((-yOff < _tutoPosition.transform.localPosition.y) 
				? _tutoPosition.transform.localPosition.y : -yOff);
			
			TweenPosition.Begin(_tutoPosition.transform.parent.gameObject, 0.3f, new Vector3(
				-xOff, -yOff, _tutoPosition.transform.parent.localPosition.z));
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 5003 || _idx == 5102)
		{
			// The path form of Find picks the btn2 under the building popup clone, not the first
			// btn2 anywhere.
			_tutoPosition = GameObject.Find("pfVBuildingPopup(Clone)/btn2");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 5006 || _idx == 5104)
		{
			_tutoPosition = GameObject.Find("lb_skillType3");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			// The skill-type label targets get the effect at 0.04 scale, where most targets use 1.
			_tutoani.transform.localScale = new Vector3(0.04f, 0.04f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 5008 || _idx == 5009)
		{
			_tutoPosition = GameObject.Find("lb_skillType2");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(0.04f, 0.04f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else if(_idx == 5011)
		{
			_tutoPosition = GameObject.Find("LargePopupButtons/CloseBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(-37.0f, -37.0f, 0.0f);
		}
		else if(_idx == 5106)
		{
			_tutoPosition = GameObject.Find("Tech2Slot/Tech15Btn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 15.0f, 0.0f);
		}
		else if(_idx == 5107)
		{
			// Targets the tech upgrade button when it is present, otherwise the fast-finish
			// button.
			if(GameObject.Find("Button/ThchUpGradeBtn"))
				_tutoPosition = GameObject.Find("Button/ThchUpGradeBtn");
			else
				_tutoPosition = GameObject.Find("Button/TechFastBtn");
			
			UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
			UIEventListener.Get(_tutoPosition.gameObject).onClick += OnClickEvent;
			
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, -95.0f);
			
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = _tutoPosition.transform;
			
			_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_tutoani.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Finish callback of the tween started by steps 4002 to 4004. It parents the effect under
	/// CITY_0003, CITY_0005 or CITY_0004 respectively, then, like a text-only step, starts the
	/// blink and waits for a tap on cdObj.
	/// </summary>
	private void worldAni()
	{
		if(_idx == 4002)
		{
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = GameObject.Find("CITY_0003").transform;
		}
		else if(_idx == 4003)
		{
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = GameObject.Find("CITY_0005").transform;
		}
		else if(_idx == 4004)
		{
			_tutoani = Instantiate((GameObject)Resources.Load("Prefabs/Effect/" + tutoObj.ani)) as GameObject;
			_tutoani.transform.parent = GameObject.Find("CITY_0004").transform;
		}
		
		_tutoani.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_tutoani.transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		
		// These steps advance through the background collider, so OnClickEvent's tutoBoxCollider
		// path adds one to _idx. Because _tutoani is now set, OnClickBackKey ignores them and a
		// tap is needed.
		updateChk = true;
		StartCoroutine(textUpdate());
		
		UIEventListener.Get(_backCd.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get(_backCd.gameObject).onClick += OnClickEvent;
	}
	
	/// <summary>
	/// Blinks the Next prompt, shown for 0.65 s and hidden for 0.1 s with the default delay. Each
	/// pass starts a fresh coroutine instead of looping. The label text itself is the state, so the
	/// first pass after typing, with the label empty, shows the prompt.
	/// </summary>
	private IEnumerator textUpdate()
	{
		if(_nextLbl.text == "Next >>")
		{
			_nextLbl.text = string.Empty;
			yield return new WaitForSeconds(_delayTime * 10.0f);
		}
		else
		{
			_nextLbl.text = "Next >>";
			yield return new WaitForSeconds(_delayTime * 65.0f);
		}
		
		// updateChk is checked only after the wait, so clearing it stops the chain at the end of
		// the current phase, and the prompt is cleared then.
		if(updateChk)
		{
			StartCoroutine(textUpdate());
		}
		else
		{
			_nextLbl.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Public hook for the back key. While text is typing it acts as a skip tap on cdObj2. After
	/// typing it acts only when no effect is showing; if cdObj is gone by then, Find returns null
	/// and OnClickEvent takes its null path, which hides the popup.
	/// </summary>
	public void OnClickBackKey()
	{
		if(GameObject.Find("tutoBoxCollider2"))
		{
			OnClickEvent(GameObject.Find("tutoBoxCollider2"));
		}
		else if(_tutoani == null)
		{
			OnClickEvent(GameObject.Find("tutoBoxCollider"));
		}
	}
	
	/// <summary>
	/// Single handler for both colliders and every highlighted object, which it tells apart by the
	/// clicked object's name. Each advancing path unhooks itself, destroys cdObj, moves _idx on and
	/// may store progress. It then compares the current record's step with the next record's: equal
	/// steps close and reopen at the new index through UIEventDispatcher, while a different or
	/// missing record only closes.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		// 악마들의 장난 처리를 위해 사용함.
		if(_idx == 16 || _idx == 28 || _idx == 415 || _idx == 513
		|| _idx == 705 || _idx == 707 || _idx == 819)
		{
			// The saved label goes back to z -2 on any click during these steps, including a skip
			// tap while text is typing.
			zPositionGo.transform.localPosition = new Vector3(
				zPositionGo.transform.localPosition.x, 
				zPositionGo.transform.localPosition.y, -2.0f);
		}
		
		if(go != null)
		{
			if(go.name.Equals("tutoBoxCollider"))
			{
				UIEventListener.Get(_backCd.gameObject).onClick -= OnClickEvent;
				Object.Destroy(cdObj);

				// Step 1016 jumps to 4000 instead of 1017; it is the only background path that
				// does not add one.
				if(_idx == 1016)
				{
					_idx = 4000;
				}
				else 
				{
					// Step 4005 opens country selection on the world map before moving on to 4006.
					if(_idx == 4005)
					{
						GameObject.Find("VMWorld(Clone)").GetComponent<VMWorld>().OpenCountrySelect();
					}
					
					// Step 9's city button leaves the colony for the world map; step 11 on are in the city.
					if(_idx == 10)
					{
						GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.City;
					}
					
					_idx++;
				}

				// Progress is stored only for indices below 36 other than 15, 16, 19, 23 and 27.
				// Finishing step 12 stores 13, while finishing step 14 stores nothing because 15
				// is excluded.
				if(_idx != 15 && _idx != 16 && _idx != 19 && _idx != 23 && _idx != 27 && _idx < 36)
				{
					GameConfig.GetInstance().Tutorial = _idx;
				}

				tutoNextObj = GameDataManager.GetInstance().Tutorial(_idx);
				if(tutoNextObj != null){
					// An equal step value means the next index belongs to the same run, so the
					// popup reopens at it at once. Otherwise the popup is hidden here and this
					// handler opens nothing further.
					if(tutoObj.step == tutoNextObj.step)
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
						UIEventDispatcher.GetInstance().OpenTutoPopClickAction(_idx);
					}
					else
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
						gameObject.SetActive(false);
					}
				}
				else
				{
					UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
					gameObject.SetActive(false);
				}
			}
			else if(go.name.Equals("tutoBoxCollider2"))
			{
				// A tap while text is typing only raises the skip flag; textDelay does the rest.
				chk2 = true;
			}
			else if(go.name.Equals("VBuild0"))
			{
				// Step 17's building click counts only once btn4 exists, the button that step 19
				// highlights. Before that the click is ignored and the hook stays. This path
				// stores no progress and does not hide the popup itself.
				if(GameObject.Find("btn4"))
				{
					UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
					Object.Destroy(cdObj);
				
					_idx++;
					
					tutoNextObj = GameDataManager.GetInstance().Tutorial(_idx);
					if(tutoNextObj != null)
					{
						if(tutoObj.step == tutoNextObj.step)
						{
							UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
							UIEventDispatcher.GetInstance().OpenTutoPopClickAction(_idx);
						}
						else
						{
							UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
						}
					}
					else
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
					}
				}
			}
			else if(go.name.Equals("VbtnUIWaiting"))
			{
				// Requests the server time before moving on from the waiting button. Of the
				// indices this path reaches, only 24 is stored as progress.
				SMSendManager.GetInstance().SendPlayer.CsServerTime();

				UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
				Object.Destroy(cdObj);
			
				_idx++;
				
				if(_idx == 24)
				{
					GameConfig.GetInstance().Tutorial = _idx;
				}

				tutoNextObj = GameDataManager.GetInstance().Tutorial(_idx);
				if(tutoNextObj != null)
				{
					if(tutoObj.step == tutoNextObj.step)
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
						UIEventDispatcher.GetInstance().OpenTutoPopClickAction(_idx);
					}
					else
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
					}
				}
				else
				{
					UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
				}
			}
			else
			{
				// Any other target. Clicks on the battle unit need Battle_ATTACK_BTN present, and
				// clicks on the listed buildings or CITY_0002 need btn1 present. Until then the
				// click is ignored and the hook is kept, so the player can tap again.
				bool flag = false;
				if(go.name.Equals("NPCUnitType1(Clone)"))
				{
					if(GameObject.Find("Battle_ATTACK_BTN"))
					{
						flag = true;
					}
				}
				else if(go.name.Equals("VBuild7") || go.name.Equals("VBuild2-1")
					|| go.name.Equals("VBuild1-1") || go.name.Equals("CITY_0002"))
				{
					if(GameObject.Find("btn1"))
					{
						flag = true;
					}
				}
				else
				{
					flag = true;
				}
				
				if(flag == false)
					return;
					
				UIEventListener.Get(_tutoPosition.gameObject).onClick -= OnClickEvent;
				Object.Destroy(cdObj);
				
				// 장비 스크롤 대응.
				if(_idx == 509)
				{
					// Gives the equipment list back its dragging, which tutoAni turned off for
					// step 509.
					GameObject.Find("Tab1ScrollPanel(Clone)").GetComponent<UIDraggablePanel>().enabled = true;
				}
				
				_idx++;

				// Progress is stored below 50 except for 14 and 26. Reaching 40 stores 100000
				// instead, which zeroes the last four digits that OpenTutoPop tests.
				if(_idx != 14 && _idx != 26 && _idx < 50)
				{
					if(_idx == 40)
					{
						GameConfig.GetInstance().Tutorial = 100000;
					}
					else
					{
						GameConfig.GetInstance().Tutorial = _idx;
					}
				}

				tutoNextObj = GameDataManager.GetInstance().Tutorial(_idx);
				if(tutoNextObj != null)
				{
					if(tutoObj.step == tutoNextObj.step)
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
						
						// Step 205 is not opened here; its index is kept in UIEventDispatcher's
						// tutoIdxTemp instead.
						if(_idx != 205)
						{
							UIEventDispatcher.GetInstance().OpenTutoPopClickAction(_idx);
						}
						else
						{
							UIEventDispatcher.GetInstance().tutoIdxTemp = _idx;
						}
						
					}
					else
					{
						UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
					}
				}
				else
				{
					UIEventDispatcher.GetInstance().CloseTutoPopClickAction();
					
					// When no record exists for the next index, some ends chain into another run:
					// reaching 820 opens 200.
					if(_idx == 820)
					{
						UIEventDispatcher.GetInstance().OpenTutoPopClickAction(200);
					}
					else if(_idx == 40)
					{
						// Reaching 40 opens 500 only while the inventory holds fewer items than
						// its maximum.
						if(UserDataManager.GetInstance().Item.GetInventoryItemCount() < UserDataManager.GetInstance().Item.GetMaxInventoryCount())
						{
							UIEventDispatcher.GetInstance().OpenTutoPopClickAction(500);
						}
					}
					else if(_idx == 515)		//훈련소 튜토
					{
						// Reaching 515 opens 400 only if the player's exploit is at least twice
						// the training need for their level and the first active hero has no
						// training time set.
						if(UserDataManager.GetInstance().Player.GetExploit() < GameDataManager.GetInstance().GetTrainingNeedRes(UserDataManager.GetInstance().Player.GetLevel()).NeedExploit*2)
						{
							return;
						}
						List<VoUdHero> aHeros = UserDataManager.GetInstance().Hero.GetAllActiveHeros();
						if(aHeros.Count > 0 && aHeros[0].ETrainingTimeID > 0)
						{
							return;
						}
						UIEventDispatcher.GetInstance().OpenTutoPopClickAction(400);
					}
				}
			}
		}
		else
		{
			// Null path, reached from OnClickBackKey when tutoBoxCollider cannot be found. It
			// hides the popup without advancing _idx or storing progress, and at step 204 it keeps
			// 205 in tutoIdxTemp.
			UIEventListener.Get(_backCd.gameObject).onClick -= OnClickEvent;
			Object.Destroy(cdObj);
			
			gameObject.SetActive(false);
			
			if(_idx == 204)
			{
				UIEventDispatcher.GetInstance().tutoIdxTemp = 205;
			}
		}
	}
	
	/// <summary>
	/// Public teardown of the highlight. It stops the blink, and for steps with an effect it moves
	/// _tutoPosition back to its saved z and destroys both effect fields. It leaves colliders and
	/// click hooks alone; OnClickEvent removes those.
	/// </summary>
	public void CloseTutoPop()
	{
		updateChk = false;
		
		// Text-only steps never moved a target, so their z is left untouched.
		if(tutoObj.ani != "0")
		{
			_tutoPosition.transform.localPosition = new Vector3(
				_tutoPosition.transform.localPosition.x, _tutoPosition.transform.localPosition.y, zPositonTemp);
		
			Object.Destroy(_tutoani);
			Object.Destroy(_tutoani2);
		}
	}
	
	/// <summary>
	/// Drops references and resets counters when the component is destroyed. Nothing is destroyed
	/// here, so a cdObj or effect still in the scene at that point stays there.
	/// </summary>
	private void OnDestroy()
	{
		_nextLbl = null;
		_textLbl = null;
		_titleLbl = null;
		
		_backCd = null;
		_backCd2 = null;
		
		_tutoPosition = null;
		_tutoPosition2 = null;
		
		_tutoani = null;
		_tutoani2 = null;
		
		cdObj = null;
		cdObj2 = null;
		
		_text = null;
		updateChk = false;
		tutoObj = null;
		tutoNextObj = null;
		
		_delayTime = 0.0f;
		
		_idx = 0;
	}
}
