/*
 * Runs a large popup made of a row of VBtnLargePopup tab buttons plus one content prefab, loaded
 * from Resources, for the selected tab. OpenLargePopup loads the button group config for the
 * requested index and the player level into _configDatas. AddVLargePopupButton then sets up the
 * buttons, and AddTab instantiates the content and fades the popup and content widgets in with
 * TweenColor. Clicking a tab swaps the content through ChangeTab, while the close button and Start
 * run CloseLargePopup, which hides the buttons, zeroes widget alpha, destroys the content and
 * deactivates. OnEnable and OnDisable keep the popup listed in UIEventDispatcher.PopupList, and
 * the quest count methods write badge counts to fixed button slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model.GameData.vo;

/// <summary>
///  큰 팝업  전체 컨트롤 부분 
/// </summary>
public class VMLargePopup : MonoBehaviour
{

    private List<VoUiLargePopup>    _confData;     //!< 팝업 설정 정보
    /// <summary>
    /// The widget arrays here are filled once in Awake with the default GetComponentsInChildren, so
    /// they hold only children of this popup that were active at that moment and never widgets of
    /// content prefabs added later.
    /// </summary>
    private UIButton[]              _btns;         //!< 버튼
    private UILabel[]               _lbs;          //!< 라벨
    private UIFilledSprite[]        _fsprites;     //!< fill sprite
    private UISlicedSprite[]        _ssprites;     //!< Sliced sprite
    private UISprite[]              _sprites;      //!< sprite

    /* for Target prefab */
    private UILabel[]               _pfLbs;         //!< 프리팹 안의 라벨
    /// <summary>
    /// The _pf arrays are refilled by AddTab from the current content instance and cleared by
    /// ArrayDestory before each refill.
    /// </summary>
    private UIFilledSprite[]        _pfFsprites;    //!< 프리팹 안의 fill sprite
    private UISlicedSprite[]        _pfSsprites;    //!< 프리팹 안의 sliced sprite
    private UISprite[]              _pfSprites;     //!< 프리팹 안의 sprite

    /// <summary>
    /// Buttons are addressed by fixed slot as well as by order: slots 0, 1, 2 and 3 are used
    /// directly by the quest count methods and the special cases in AddVLargePopupButton.
    /// </summary>
    private VBtnLargePopup[]        _vbtns;          //!< 팝업내 버튼 리스트
    /// <summary>
    /// Reloaded on every OpenLargePopup; AddVLargePopupButton writes entry i into _vbtns[i], so a
    /// group's list must not be longer than the button array.
    /// </summary>
    private List<VoUiLargePopup>    _configDatas;    //!< 팝업내 버튼 정보
    /// <summary>
    /// Popup index of the shown tab; OnClickEvent compares against it so that clicking the current
    /// tab does not reload the content.
    /// </summary>
    private int                     _selectIdx;      //!< 현재 선택된 팝업 버튼

    /// <summary>
    /// The one content instance currently shown, destroyed before a new one is created.
    /// </summary>
    private GameObject _goAddPrefab;
    /// <summary>
    /// Resources folder prefix, set in Awake, to which AddTab appends the config's prefab name.
    /// </summary>
    private string _path;


    /// <summary>
    /// 퀘스트 일반
    /// </summary>
    public void questCntUnit() {
        /* 보유중인 퀘스트 리스트 */
        int _cnt = 0;
        // Counts completed quests outside the group id that GameDataManager marks as invisible;
        // for example three complete quests with one of them in that group give a badge of 2.
        foreach ( Model.UserData.vo.VoUdQuestObject qobj in UserDataManager.GetInstance().Quest._quest._questList ) {
            if (qobj.IsComplete && qobj.eobj.EQuestGroupID != GameDataManager.GetInstance().UnvisibleQuestGroupId) {
                _cnt++;
            }
        }
        // Only slot 0 receives the count; with fewer than one button nothing is written.
        if ( _vbtns != null ) {
            for ( int i=0; i<_vbtns.Length; i++ ) {
                if ( i == 0 ) {
                    _vbtns[i].SetQuestCnt(_cnt);
                }
            }
        }
    }

    /// <summary>
    /// 퀘스트 일일
    /// </summary>
    public void questCntUnitDay() {
        /* 보유중인 퀘스트 리스트 */
        int _cnt = 0;
        // A daily quest counts once its progress count reaches the config TargetCount, again
        // skipping the invisible group; the result goes only to slot 1.
        foreach ( Model.UserData.vo.VoUdDailyQuestObjet qobj in UserDataManager.GetInstance().Quest._dailyQuest.ListQuest ) {
            if (qobj.count >= qobj.eobj.TargetCount && qobj.eobj.EQuestGroupID != GameDataManager.GetInstance().UnvisibleQuestGroupId) {
                _cnt++;
            }
        }
        if ( _vbtns != null ) {
            for ( int i=0; i<_vbtns.Length; i++ ) {
                if ( i == 1 ) {
                    _vbtns[i].SetQuestCnt(_cnt);
                }
            }
        }
    }

    /// <summary>
    /// 퀘스트 어려운
    /// </summary>
    public void questCntUnitHard() {
        /* 보유중인 퀘스트 리스트 */
        int _cnt = 0;
        // A senate quest counts when ClearCount has reached Level, with no group filter; the
        // result goes only to slot 3.
        foreach ( Model.UserData.vo.VoUdSenateQuestObject qobj in UserDataManager.GetInstance().Quest._senateQuest._senateList ) {
            if (qobj.ClearCount >= qobj.Level ) {
                _cnt++;
            }
        }
        if ( _vbtns != null ) {
            for ( int i=0; i<_vbtns.Length; i++ ) {
                if ( i == 3 ) {
                    _vbtns[i].SetQuestCnt(_cnt);
                }
            }
        }
    }

    /// <summary>
    /// 팝업 초기화
    /// </summary>
    void Awake()
    {
        // Every later method depends on these cached references, so Awake must run before any of
        // them.
        _path = "Prefabs/Popup/LargePopup";
        _btns = GetComponentsInChildren<UIButton>();
        _vbtns = GetComponentsInChildren<VBtnLargePopup>();
        _ssprites = gameObject.GetComponentsInChildren<UISlicedSprite>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _fsprites = gameObject.GetComponentsInChildren<UIFilledSprite>();
        _sprites = gameObject.GetComponentsInChildren<UISprite>();
    }

    void Start()
    {
        // The popup begins hidden with all widget alpha at 0, so the first OpenLargePopup fades in
        // from transparent.
        CloseLargePopup();
        // Start runs once per component, so the click and refresh handlers are attached only once.
        AddEvent();
    }

    void OnEnable()
    {
        // The Contains check keeps the popup from being listed twice when it is enabled
        // repeatedly.
        if ( !UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject) )
            UIEventDispatcher.GetInstance().PopupList.Add(this.gameObject);
    }

    void OnDisable()
    {
        if ( UIEventDispatcher.GetInstance().PopupList.Contains(this.gameObject) )
            UIEventDispatcher.GetInstance().PopupList.Remove(this.gameObject);
    }

    /// <summary>
    /// 이벤트 연결
    /// </summary>
    private void AddEvent()
    {
        // Every cached UIButton, the close button included, routes clicks to OnClickEvent.
        foreach ( UIButton _btn in _btns )
            UIEventListener.Get(_btn.gameObject).onClick += OnClickEvent;
        
        // Lets other code ask for the button row to be rebuilt through OnRefreshLargePopupBtn.
        UIEventDispatcher.GetInstance().OnRefreshLargePopupBtn += OnRefreshBtn;
    }


    /// <summary>
    /// 버튼 클릭 이벤트 처리
    /// </summary>
    /// <param name="go">버튼 게임오브젝트</param>
    void OnClickEvent(GameObject go)
    {
        // The click sound plays for every button, including the close button.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // 닫기 버튼 클릭
        if ( go.name == "CloseBtn" ) {
            // The dispatcher is notified before the popup tears itself down.
            PopupEventDispatcher.GetInstance().CloseLargePopActiont();
            CloseLargePopup();
            return ;
        }

        // 그외
        foreach ( VBtnLargePopup _btn in _vbtns )
            _btn.BtnSelected(false);

        // All buttons were deselected just above; clicking a UIButton without VBtnLargePopup
        // leaves them all deselected.
        VBtnLargePopup _vbtn = go.GetComponent<VBtnLargePopup>();
        if ( _vbtn != null ) {
            _vbtn.BtnSelected(true);
            // Reclicking the selected tab only restores its highlight and returns without
            // rebuilding the content.
            if ( _selectIdx == _vbtn.Data.idx ) {
                return ;
            }
            _selectIdx = _vbtn.Data.idx;
            ChangeTab(_selectIdx); 
        }

    }


    public void OnRefreshBtn(int idx)
    {
        // Rebuilds the buttons from the current _configDatas with the given index as the
        // selection; the content prefab is not touched.
        AddVLargePopupButton(idx);
    }


    /// <summary>
    /// 큰 팝업내 작은 버튼 및 컨텐츠 추가
    /// </summary>
    /// <param name="idx">열고자 하는 팝업 번호 / 번호는 동일하게 가져가고 탭은 번호를 알 수 없기 때문에</param>
    public void OpenLargePopup(int idx)
    {

        // A popup reopened while already open drops its old content first.
        if ( _goAddPrefab != null ) {
            Destroy(_goAddPrefab);
            _goAddPrefab = null;
        }

        gameObject.SetActive(true);

        _selectIdx = idx;                           //!< 열려진 팝업 번호 IDX
        _configDatas = null; 
        // The group is fetched with the requested index before any redirect, so when 36 is
        // redirected to 42 the buttons still come from group 36, while selection and content use
        // 42.
        _configDatas = GameDataManager.GetInstance().GetLargeBtnGroupData(_selectIdx, UserDataManager.GetInstance().Player.GetLevel());
        // GameObject.Find resolves the path against active objects, and Instantiate names copies
        // with a "(Clone)" suffix.
        if ( _selectIdx == 36 && GameObject.Find("VCoin/tutoani04(Clone)") ) {
            _selectIdx = 42;
        }
        
        // Buttons and content both use the possibly redirected index.
        AddVLargePopupButton(_selectIdx);    // 팝업 버튼 추가
        AddTab(_selectIdx);                  // 탭 컨텐츠 추가

        // Each widget fades from its current alpha, 0 after CloseLargePopup, to 1 over 0.2 seconds
        // while keeping its RGB.
        if ( _sprites != null ) {
            foreach ( UISprite sp in _sprites) {
                TweenColor.Begin(sp.gameObject, 0.2f, new Color(sp.color.r, sp.color.g, sp.color.b, 1f));
            }
        }

        if ( _fsprites != null ) {
            foreach ( UIFilledSprite fsp in _fsprites ) {
                TweenColor.Begin(fsp.gameObject, 0.2f, new Color(fsp.color.r, fsp.color.g, fsp.color.b, 1f));
            }
        }

        if ( _lbs != null ) {
            foreach ( UILabel lb in _lbs ) {
                TweenColor.Begin(lb.gameObject, 0.2f, new Color(lb.color.r, lb.color.g, lb.color.b, 1f));
            }
        }

        if ( _ssprites != null ) {
            foreach ( UISlicedSprite ssp in _ssprites ) {
                TweenColor.Begin(ssp.gameObject, 0.2f, new Color(ssp.color.r, ssp.color.g, ssp.color.b, 1f));
            }
        }
    }

    /// <summary>
    /// 큰 팝업 닫기
    /// </summary>
    public void CloseLargePopup()
    {
        // Clearing Data makes the per-button checks in AddVLargePopupButton skip these buttons
        // until they are filled again.
        foreach ( VBtnLargePopup _btn in _vbtns ) {
            _btn.Data = null; 
            _btn.gameObject.SetActive(false);
        }
        

        // Alpha is set to 0 at once so the next open starts its fade from transparent.
        if ( _sprites != null ) {
            foreach ( UISprite sp in _sprites) {
                sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, 0f);
            }
        }

        if ( _lbs != null ) {
            foreach ( UILabel lb in _lbs ) {
                lb.color = new Color(lb.color.r, lb.color.g, lb.color.b, 0f);
            }
        }


        if ( _fsprites != null ) {
            foreach ( UIFilledSprite fsp in _fsprites ) {
                fsp.color = new Color(fsp.color.r, fsp.color.g, fsp.color.b, 0f);
            }
        }


        if ( _ssprites != null ) {
            foreach ( UISlicedSprite ssp in _ssprites ) {
                ssp.color = new Color(ssp.color.r, ssp.color.g, ssp.color.b, 0f);
            }
        }

        if ( _goAddPrefab != null) {
            Destroy(_goAddPrefab);
            _goAddPrefab = null;
        }


        // Deactivation fires OnDisable, which removes the popup from PopupList.
        gameObject.SetActive(false);

        // Releases assets that are no longer referenced, such as those of the content destroyed
        // above.
        Resources.UnloadUnusedAssets();

    }


    /// <summary>
    /// 큰 팝업에 탭 변경하기
    /// </summary>
    /// <param name="idx">팝업 IDX</param>
    private void ChangeTab(int idx) 
    {
        // AddTab overwrites _goAddPrefab with the new instance.
        if ( _goAddPrefab != null ) {
            Destroy(_goAddPrefab);
        }

        AddTab(idx);
    }

    /// <summary>
    /// 큰 팝업에 탭 추가하기
    /// 선택된 버튼에 해당하는 탭 추가
    /// </summary>
    /// <param name="idx">팝업 IDX</param>
    private void AddTab(int idx) 
    {
        // The prefab path is _path plus "/" plus the config PfName.
        VoUiLargePopup _config = GameDataManager.GetInstance().GetLargePopConfigData(idx);
        _goAddPrefab = (GameObject) Instantiate(Resources.Load(_path + "/" + _config.PfName));
        _goAddPrefab.transform.parent = gameObject.transform;
        _goAddPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        // The local position takes the popup's world x and y and the prefab's own world z.
        _goAddPrefab.transform.localPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, _goAddPrefab.transform.position.z);

        // Clears the arrays of the previous content before they are refilled from the new
        // instance.
        ArrayDestory();

        _pfLbs = _goAddPrefab.GetComponentsInChildren<UILabel>();
        _pfFsprites = _goAddPrefab.GetComponentsInChildren<UIFilledSprite>();
        _pfSsprites = _goAddPrefab.GetComponentsInChildren<UISlicedSprite>();
        _pfSprites = _goAddPrefab.GetComponentsInChildren<UISprite>();

        // Content widgets are set to alpha 0 and then tweened to alpha 1 over 0.3 seconds, keeping
        // their RGB.
        foreach ( UISlicedSprite spr in _pfSsprites)
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);

        foreach ( UILabel lb in _pfLbs)
            lb.color = new Color(lb.color.r, lb.color.g, lb.color.b, 0f);

        foreach ( UIFilledSprite spr in _pfFsprites )
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);

        foreach ( UISlicedSprite spr in _pfSsprites )
            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0f);

        foreach ( UISlicedSprite spr in _pfSsprites)
            TweenColor.Begin( spr.gameObject, 0.3f, new Color(spr.color.r, spr.color.g, spr.color.b, 1f));

        foreach ( UILabel lb in _pfLbs)
            TweenColor.Begin( lb.gameObject, 0.3f, new Color(lb.color.r, lb.color.g, lb.color.b, 1f));

        foreach ( UIFilledSprite spr in _pfFsprites )
            TweenColor.Begin( spr.gameObject, 0.3f, new Color(spr.color.r, spr.color.g, spr.color.b, 1f));
        
        foreach ( UISlicedSprite spr in _pfSsprites )
            TweenColor.Begin( spr.gameObject, 0.3f, new Color(spr.color.r, spr.color.g, spr.color.b, 1f));


        // For tabs 24, 25, 27 and 28 the new content is found by its clone name and its questStart
        // is called; 26 has no branch and nothing runs for it.
        if ( idx >= 24 && idx <= 28 ) {
            if ( idx == 24 ) {
                GameObject.Find("MissionTap(Clone)").GetComponent<VMissionTap>().questStart();
            } else if ( idx == 25 ) {
                GameObject.Find("MissionDayTap(Clone)").GetComponent<VMissionDayTap>().questStart();

            } else if ( idx == 27 ) {
                GameObject.Find("MissionHardTap(Clone)").GetComponent<VMissionHardTap>().questStart();

            } else if ( idx == 28 ) {
                GameObject.Find("TaskBoxTap(Clone)").GetComponent<VTaskBoxTap>().questStart();
            }
        }

    }

    /// <summary>
    /// 추가 프리팹의 하위 객체들 배열에 담겨 있는것 비우기
    /// </summary>
    private void ArrayDestory()
    {
        // Each element is nulled before the array reference itself is dropped.
        if ( _pfLbs != null ) {
            for ( int i = 0; i < _pfLbs.Length; i++ ) {
                _pfLbs[i] = null;
            }

            _pfLbs = null;
        }

        if ( _pfFsprites != null ) {
            for ( int i = 0; i < _pfFsprites.Length; i++ ) {
                _pfFsprites[i] = null;
            }

            _pfFsprites = null;
        }

        if ( _pfSsprites != null ) {
            for ( int i = 0; i < _pfSsprites.Length; i++ ) {
                _pfSsprites[i] = null;
            }

            _pfSsprites = null;
        }

        if ( _pfSprites != null ) {
            for ( int i = 0; i < _pfSprites.Length; i++ ) {
                _pfSprites[i] = null;
            }

            _pfSprites = null;
        }
    }

    /// <summary>
    /// 선택된 팝업 번호에 맞는 버튼 추가
    /// </summary>
    /// <param name="idx">열릴 팝업 번호</param>
    private void AddVLargePopupButton(int idx)
    {
        // Every button is reset first: data cleared, quest badge hidden and object deactivated.
        foreach ( VBtnLargePopup _btn in _vbtns ) {
            _btn.Data = null; 
            _btn.SetQuestCntDisable();
            _btn.gameObject.SetActive(false);
        }

		// Popup 43 shows no buttons at all.
		if ( idx == 43) { 
			return ;
		}

        // Popup 61 also shows no buttons.
        if ( idx == 61 ) {
            return ;
        }

        // 세력 버튼
        if ( idx == 41 || idx == 55) {

            // For 41 and 55 the first config entry goes to slot 2 and is shown selected.
            _vbtns[2].Data = _configDatas[0];
            _vbtns[2].gameObject.SetActive(true);
            _vbtns[2].BtnSelected(true);
            _vbtns[2].ChangeIcon(_vbtns[2].Data.IconName);
            _vbtns[2].SetLabel(GameDataManager.GetInstance().GetLang(_vbtns[2].Data.Name));

            // Slot 3 takes the second config entry only when Config.Update_HardLevelMap is on, and
            // for 55 the highlight moves from slot 2 to slot 3.
            if ( Config.Update_HardLevelMap ) {
                _vbtns[3].Data = _configDatas[1];
                _vbtns[3].gameObject.SetActive(true);
                _vbtns[3].BtnSelected(false);

                if ( idx == 55 ) {
                    _vbtns[2].BtnSelected(false);
                    _vbtns[3].BtnSelected(true);
                }
                _vbtns[3].ChangeIcon(_vbtns[3].Data.IconName);
                _vbtns[3].SetLabel(GameDataManager.GetInstance().GetLang(_vbtns[3].Data.Name));
            }

            return;
        }

        
        // 일반 버튼
        for (int idxBtn = 0; idxBtn < _configDatas.Count; idxBtn++) {
            // In the general case config entry i goes to button slot i.
            _vbtns[idxBtn].Data = _configDatas[idxBtn];

            // The button for entry 40 is shown only while the player has a current confederation
            // battle room.
            if (_configDatas[idxBtn].idx == 40) {
                if ( UserDataManager.GetInstance().ConfederationBattle.GetCurrentJoinRoom() != null ) {
                    _vbtns[idxBtn].gameObject.SetActive(true);
                } else {
                    _vbtns[idxBtn].gameObject.SetActive(false);
                }
            } else {
                _vbtns[idxBtn].gameObject.SetActive(true);
            }
                    
            // The button whose entry index equals the requested popup index is highlighted.
            if (idx == _vbtns[idxBtn].Data.idx) 
                _vbtns[idxBtn].BtnSelected(true);
            else 
                _vbtns[idxBtn].BtnSelected(false);

            // The feature flag checks run after activation, so they can hide entries 56, 46 and 54
            // that were just shown.
            if ( _vbtns[idxBtn].Data.idx == 56 && Config.Update_Jewelry == false ) {
                _vbtns[idxBtn].gameObject.SetActive(false);
            }

            if ( GameDataManager.GetInstance().isRoulette == 0 ) {
                if (_vbtns[idxBtn].Data.idx == 46) {
                    _vbtns[idxBtn].gameObject.SetActive(false);
                }
            }

            if (_vbtns[idxBtn].Data.idx == 54 && Config.Update_Highroulette == false) {
                _vbtns[idxBtn].gameObject.SetActive(false);
            }


            // The icon and label are set even on buttons that ended up hidden.
            _vbtns[idxBtn].ChangeIcon(_vbtns[idxBtn].Data.IconName);
            _vbtns[idxBtn].SetLabel(GameDataManager.GetInstance().GetLang(_vbtns[idxBtn].Data.Name));

        }

        // For popup 19 a guild id of -1 hides slots 1 to 5 and leaves slot 0; otherwise slots 0 to
        // 5 are all activated, overriding the earlier hides, so this case needs at least six
        // buttons.
        if (idx == 19) {
            if (UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1) {
                for (int i = 1; i < 6; i++) {
                    _vbtns[i].gameObject.SetActive(false);
                }
            } else {
                for (int i = 0; i < 6; i++) {
                    _vbtns[i].gameObject.SetActive(true);
                }
            }
        } else if ( idx == 16 ) {
            // For popup 16, slot 2 is hidden while building 23 is at level 40 or below.
            if ( UserDataManager.GetInstance().Building.GetBuildingLevel(23) <= 40)
				_vbtns[2].gameObject.SetActive(false);
        } else if ( idx == 24 ) {

            // 일반 퀘스트 설정
            if ( _vbtns != null ) {
                for ( int i=0; i<_vbtns.Length; i++ ) {
                    
                    // Slots without data were reset at the top and are skipped.
                    if ( _vbtns[i].Data == null)
                        continue;

                    // 일반
                    if ( _vbtns[i].Data.idx == 24 ) {
                        int _cnt = 0;
                        foreach ( Model.UserData.vo.VoUdQuestObject qobj in UserDataManager.GetInstance().Quest._quest._questList ) {
                            if (qobj.IsComplete) {
                                _cnt++;
                            }
                        }
                        // This raw count is then overwritten by questCntUnit, which writes a
                        // filtered count to slot 0 whatever slot holds entry 24.
                        _vbtns[i].SetQuestCnt(_cnt);
						questCntUnit();
                    // 일일
                    } else if ( _vbtns[i].Data.idx == 25 ) {
                        int _cnt = 0;
                        foreach ( Model.UserData.vo.VoUdDailyQuestObjet qobj in UserDataManager.GetInstance().Quest._dailyQuest.ListQuest ) {
                            if (qobj.count >= qobj.eobj.TargetCount) {
                                _cnt++;
                            }
                        }
                        // The same applies here: questCntUnitDay then writes the filtered daily
                        // count to slot 1.
                        _vbtns[i].SetQuestCnt(_cnt);
						questCntUnitDay();
                    // 어려움
                    } else if ( _vbtns[i].Data.idx == 27 ) {
                        int _cnt = 0;
                        foreach ( Model.UserData.vo.VoUdSenateQuestObject qobj in UserDataManager.GetInstance().Quest._senateQuest._senateList ) {
                            if (qobj.ClearCount >= qobj.Level ) {
                                _cnt++;
                            }
                        }
                        // questCntUnitHard writes the same rule's count again, but always to slot
                        // 3.
                        _vbtns[i].SetQuestCnt(_cnt);
						questCntUnitHard();
                    }
                }
            }
        }
    }

}
