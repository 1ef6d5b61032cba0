using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model.UserData.vo;
using Model.GameData.vo;

/// <summary>
/// 원로원 퀘스트 탭1
/// </summary>
public class VMissionHardTap : MonoBehaviour
{
	
	/// <summary>
	/// 퀘스트 리스트가 순서대로 나열된 패널 
	/// </summary>
	private GameObject questPanel;
	
	/// <summary>
	/// 탭1 리스트 퀘스트 버튼을 일렬로 나열한 UI Grid 
	/// </summary>
	private UIGrid questGrid = null;
	
	/// <summary>
	/// 퀘스트 오브젝트 목록
	/// </summary>
	private List<VoUdSenateQuestObject> qo = null;

	/// <summary>
	/// 제네럴 퀘스트 관련 호올드 object 	
	/// </summary>
	private SortedList qoGroup = null;

	/// <summary>
	/// 현자택경 우측 탭2을 변경하기 위해 선택된 퀘스트 리스트 버튼 인덱스값
	/// 까막은 인덱스.
	/// 기본 : 처음 접속시에 선택된 상태값
	/// 접속후 클릭 하더라도 이값은 변함이 없다.	
	/// </summary>
	private int activeBtn1;

	/// <summary>
	/// 퀘스트번호 : 8-2-2.
	/// </summary>
	private int requestId = 0;
	
	private UILabel[] qdLbl;
	
	/// <summary>
	///  퀘스트 버튼 생성하여 유지
	/// </summary>
	private GameObject[] qBtn;
	
	private GameObject aBtn0;
	
	private GameObject aBtn1;
	
	private GameObject aBtn4;
	
	private bool isConfirmed = false;
	
	private Transform _tab2 = null;
	private UILabel[] _tab2Label = null;

	/// <summary>
	/// 탭 레이블 초기화
	/// </summary>
	private void Awake()
	{
		// The screen is found by its clone name, so only one instance of the tab is expected at a
		// time.
		qdLbl = GameObject.Find ("MissionHardTap(Clone)").GetComponentsInChildren<UILabel> ();
		_tab2 = transform.Find("Tap2/LabelSystem");
		_tab2Label = _tab2.GetComponentsInChildren<UILabel>();
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_DESCRIBE").text = GameDataManager.GetInstance().GetLang("UI_TASK_DESCRIBE");
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_EXPLAIN").text = GameDataManager.GetInstance().GetLang("UI_TASK_EXPLAIN");
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_RAWARD").text = GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD");
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_DIFF").text = GameDataManager.GetInstance().GetLang("UI_TASK_DIFF");
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_DESCRIBE").text = GameDataManager.GetInstance().GetLang("UI_TASK_DESCRIBE");
		Util.CommonUtil.GetInstance().GetLabel(_tab2Label, "UI_TASK_SCHEDULE").text = GameDataManager.GetInstance().GetLang("UI_TASK_SCHEDULE");
		
		//갱신
		this.transform.Find("Tap1/UI_BTN_UPDATE/UI_HARDMISSION_BTN_UPDATE").GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_HARDMISSION_BTN_UPDATE");
		
	}

	/// <summary>
	/// 탭1 리스트 퀘스트 버튼 생성하여 조작 ,
	/// 레퍼런스는  VChangeCountryPage 이부분 그래로 가져와 사용
	/// </summary>
	public void tabInit()
	{
		// Old buttons are destroyed before the rebuild. This needs qBtn from an earlier questTap,
		// so tabInit must not run before questStart.
		for (int i =0; i<qBtn.Length; i++) {
			Destroy(qBtn[i]);
		}
		questStart ();
	}
	
	
	/// <summary>
	/// 원로원퀘스트 탭에 나올 버튼 인스턴스를 생성
	/// </summary>
	public void questStart() {

		//퀘스트 패널 가져오기
		questPanel = GameObject.Find ("MissionHardTap(Clone)/Tap1/ScrollPanel");
		questGrid = questPanel.GetComponentInChildren<UIGrid>();

		//퀘스트 리스트 가져오기
		questGet ();
	}
	
	/// <summary>
	/// 퀘스트 리스트 가져오기
	/// </summary>
	private void questGet() {

		//퀘스트 리스트 오브젝트 가져오기
		qo = UserDataManager.GetInstance().Quest._senateQuest._senateList;
		//qoGroup 객체생성
		qoGroup = new SortedList ();

		//금일 퀘스트 수행수
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_HARDMISSION_MISSIONCOMPLETE").text = GameDataManager.GetInstance().GetLang("UI_HARDMISSION_MISSIONCOMPLETE").Replace("{1}", UserDataManager.GetInstance().Quest._senateQuest.DailyCount.ToString());


		// 현자택경 - 긴급 임무 최고난이도 별 갯수 출력
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_HARDMISSION_TFTOPSTAR").text = GameDataManager.GetInstance().GetLang("UI_HARDMISSION_TFTOPSTAR");
		// 가능한 퀘스트 난이도(별) 레벨을 표시func	
		for(int i=0; i < UserDataManager.GetInstance().Quest._senateQuest.MaxLevel; i++)
		{			
			// Appends one star string per MaxLevel, so MaxLevel 3 shows three stars after the
			// heading; 0 shows only the heading.
			Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_HARDMISSION_TFTOPSTAR").text += GameDataManager.GetInstance().GetLang("UI_TASK_DIFF_STAR");
		}
		
		//퀘스트 순위 int + 값 가져오기, 원본 리스트를 탐색하는 것은 모든 노드를 돌므로 
		//검색함수 SortList로 변환하여 검색함수를 사용하도록 한다.
		foreach(VoUdSenateQuestObject questInfo in qo) {
			// The list is keyed by quest Index. A duplicate Index makes SortedList.Add throw.
			// GetByIndex(i) returns entries in ascending Index order, so button i shows the i-th
			// smallest Index. That holds whatever order the source list has.
			qoGroup.Add(questInfo.Index, questInfo);
		}

		questTap ();
	}
	
	
	/// <summary>
	/// 퀘스트 탭 상단
	/// (맵에서 리턴시에는 퀘스트 탭 초기화 하지않고 패널 상태값을 그대로 두기로 함)
	/// </summary>
	private void questTap() {

		//서버에서 호출 한 퀘스트 값 가져오기
		requestId = UserDataManager.GetInstance ().Quest._senateQuest.SelectedQuestIndex;
		//호출한 퀘스트 중앙 정렬(퀘스트 버튼 시작 시 자동정렬)
		activeBtn1 = requestId > 0 ? requestId -1 : 0;

		//퀘스트 리스트 자동 위치 이동
		int listPos = ((activeBtn1-3>0) ? activeBtn1-3 : 0);

		//key : NGUI 퀘스트리스트 자동position 사이즈
		GameObject _qPanel = GameObject.Find("MissionHardTap(Clone)/Tap1/ScrollPanel");			
		_qPanel.transform.localPosition = new Vector3(_qPanel.transform.localPosition.x, -5.9f + listPos*80, _qPanel.transform.localPosition.z);
		UIPanel _qPanelUi =  _qPanel.GetComponent<UIPanel>();
		_qPanelUi.clipRange = new Vector4(_qPanelUi.clipRange.x, -26.6f - listPos*80, _qPanelUi.clipRange.z, _qPanelUi.clipRange.w);			
		_qPanel.GetComponentInChildren<UIGrid>().repositionNow = true;

		//퀘스트 크리어 상태 알림 boolean
		this.isConfirmed = false;
		
		//퀘스트 갯수만큼 버튼 동적 생성 
		qBtn = new GameObject[qoGroup.Count];		
		for (int i = 0; i < qoGroup.Count; i++) {
			
			//버튼 동적 생성
			qBtn[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/QusetHardBtn"));
			// Buttons are parented to the grid, and repositionNow below lays them out on the
			// grid's next update.
			qBtn[i].transform.parent = questGrid.transform;
			qBtn[i].transform.localScale = new Vector3(1f, 1f, 1f);
			qBtn[i].transform.localPosition = new Vector3 (0f, 0f, -2f);
			
			//활성화 된 버튼 고정 (라디오 버튼 처럼 ), 
			//기존 다른 버튼의 [UICheckbox.cs]이벤트에서 게임오브젝트 "Tap1/ScrollPanel" 값을 가져올 수 있게 한다.
			// UI_BTN_UPDATE 버튼은 게임오브젝트  ScrollPanel의 하위에 없다.
			qBtn[i].GetComponent<UICheckbox> ().radioButtonRoot = questPanel.transform;

			//이름 생성, OnClickEvent 등에서 이름별 구분으로 파싱
			qBtn[i].name = "QusetHardBtn" + i;

			//현자 택경시 자동 선택되는 퀘스트 그룹 선주 활성화(라디오 체크로 선택하기에 부여해준다는 부여해준다 )
			if(i == activeBtn1 ) {
				// startsChecked is set before the checkbox starts, which makes this button the
				// initially checked radio member.
				qBtn[i].GetComponent<UICheckbox>().startsChecked = true;
				if(requestId > 0) {
					qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "question_icon";
				}else {
					qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "quest_null";
				}
			}else {
				qBtn[i].GetComponent<UICheckbox>().startsChecked = false;
				qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "quest_null";
			}
			//수락중인 퀘스트 리스트 확인
			if(((VoUdSenateQuestObject)qoGroup.GetByIndex(i)).ClearCount >= (((VoUdSenateQuestObject)qoGroup.GetByIndex(i)).Level)) {
				this.isConfirmed = true;
				qBtn[i].transform.Find("Sprite (check_m01)").GetComponent<UISprite>().spriteName = "exclamation_icon";
			}

			qBtn[i].GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang(((VoUdSenateQuestObject) qoGroup.GetByIndex(i)).eobj.Name);
			// Removing the handler before adding it keeps exactly one subscription per button,
			// even when this runs again on the same object.
			UIEventListener.Get(qBtn[i]).onClick -= OnClickEvent;
			UIEventListener.Get(qBtn[i]).onClick += OnClickEvent;
		}
		//퀘스트 갯수만큼 버튼 동적 생성 재정렬
		_qPanel.GetComponentInChildren<UIGrid> ().repositionNow = true;
		
		//퀘스트 버튼  리스트 상세보기(좌측 퀘스트 리스트에 선택된 값을 강제 전송)
		aBtn0 = GameObject.Find ("UI_BTN_UPDATE");
		// UI_BTN_UPDATE is looked up by bare name and is not under ScrollPanel, so it is not
		// rebuilt with the quest buttons; its handler is re-bound on every rebuild instead.
		UIEventListener.Get (this.aBtn0).onClick -= OnClickEvent;
		UIEventListener.Get (this.aBtn0).onClick += OnClickEvent;
		
		//퀘스트 캔슬버튼 자동 값 입력
		detailTap(activeBtn1);
	}
	
	/// <summary>
	/// 원로원퀘스트 탭2
	/// </summary>
	/// <param name="qaIdx">Qa index.</param>
	private void detailTap(int qaIdx) {
		
		//선택된 퀘스트 리스트에서 인덱스값으로 선택 정보 출력
		VoUdSenateQuestObject selInfo = ((VoUdSenateQuestObject)qoGroup.GetByIndex(qaIdx));
		
		//퀘스트 명칭, 난이도, 설명 출력
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_HARD_0001_NAME").text = GameDataManager.GetInstance().GetLang(selInfo.eobj.Name);
		
		//퀘스트 난이도(별로 출력)
		//출력할 난이도가 없으면 빈값을 세팅한다.
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_DIFF_STAR").text = string.Empty;
		for(int i=0; i < selInfo.Level; i++)
		{			
			Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_DIFF_STAR").text += GameDataManager.GetInstance().GetLang("UI_TASK_DIFF_STAR");
		}
        
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_HARD_0001_DESP").text = GameDataManager.GetInstance().GetLang(selInfo.eobj.Desc).Replace("{1}", selInfo.Level.ToString());
		
		//퀘스트 달성 진행 횟수
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_FINISH").text = selInfo.ClearCount.ToString() + " / "+ selInfo.Level.ToString();
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "EVENT_HARD_0001_README").text = GameDataManager.GetInstance().GetLang(selInfo.eobj.ReadMe);
		
		//보상
		
		//난이도(UI_TASK_DIFF_STAR)별 보상식  ({1}) -> VoUdSenateQuestObject(int :Index, int :level, :int clearCnt, :int extemp int cdate)
		VoUdSenateQuestObject hardQuestObj = new VoUdSenateQuestObject(0, selInfo.Level, 0, 0, 0);
		
		//외교 실적 : ExploitPN * (유저 레벨)
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_GONGGE").text = GameDataManager.GetInstance().GetLang("UI_TASK_GONGGE") + " [ffffff]" + Util.CommonUtil.GetInstance().ConvNumToStr(hardQuestObj.eobj.ExploitPN * UserDataManager.GetInstance().Player.GetUserLevel());
		
		//명성 포인트 ({2})
		Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_MONEY").text = GameDataManager.GetInstance().GetLang("UI_TRAINING_TAB3_VIP0") + " [ffffff]" + hardQuestObj.eobj.RecivePoint;
		
		
		//COMMON_ICON_SILVER:은화, COMMON_ICON_GOLD:금화, COMMON_ICON_STONE: 젬
		//보상 아이템
		UISprite qtBgSpt = GameObject.Find("MissionHardTap(Clone)/Tap2/Image/Quest_GetItemImage").GetComponent<UISprite>();
		UISprite qtItemSpt = GameObject.Find ("MissionHardTap(Clone)/Tap2/Image/Sprite (FP_itemsel02)").GetComponent<UISprite>();

		// When there is no reward item, both item sprites are hidden and the labels are emptied.
		// Item types other than 1, 2 and 3 leave the previous name and sprite in place.
		if(selInfo.Item != null) {
			qtBgSpt.alpha = 100f;
			qtItemSpt.alpha = 100f;
			Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEM").text = GameDataManager.GetInstance().GetLang("UI_TASK_RAWARD_ITEM");
			if(selInfo.Item.EItemTypeID == 1) {
				VoGdNormalItem _ni = GameDataManager.GetInstance().GetNormalItemData(selInfo.Item.idx);
				Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(selInfo.Item.EGradeID) + GameDataManager.GetInstance().GetLang(_ni.Name);
				qtBgSpt.spriteName = _ni.ImageName;
			}else if(selInfo.Item.EItemTypeID == 2) {
				VoGdPartsItem _pi = GameDataManager.GetInstance().GetPartItemData(selInfo.Item.idx);
				Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(selInfo.Item.EGradeID) + GameDataManager.GetInstance().GetLang(_pi.Name);
				qtBgSpt.spriteName = _pi.ImageName;
			}else if(selInfo.Item.EItemTypeID == 3) {
				VoGdTreasureBoxItem _ti = GameDataManager.GetInstance().GetTreasureBoxItemIData(selInfo.Item.idx);
				Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = Util.CommonUtil.GetInstance().GetItemGradeColer(selInfo.Item.EGradeID) + GameDataManager.GetInstance().GetLang(_ti.Name);
				qtBgSpt.spriteName = _ti.ImageName;
			}			
		}else {
			qtBgSpt.alpha = 0f;
			qtItemSpt.alpha = 0f;
			Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEM").text = string.Empty;
			Util.CommonUtil.GetInstance().GetLabel(qdLbl, "UI_TASK_RAWARD_ITEMName").text = string.Empty;
		}
		
		
		//퀘스트 수락 , 퀘스트 포기 버튼(레이블명칭 동적 변경, 이빈트 동적 바인딩)
		aBtn1 = GameObject.Find ("MissionHardTap(Clone)/Tap2/UI_TASK_BTN_ACTION_1");
		aBtn4 = GameObject.Find ("MissionHardTap(Clone)/Tap2/UI_TASK_BTN_ACTION_4");
		aBtn4.GetComponentInChildren<UISprite>().alpha = 0f;
		aBtn4.GetComponentInChildren<UILabel> ().text = string.Empty;
        // The instant-finish button starts hidden and unbound on every call. It is shown and bound
        // only for the accepted quest that is not yet complete.
        UIEventListener.Get(aBtn4).onClick -= OnClickEvent;
		//퀘스트 미수행
		if (UserDataManager.GetInstance().Quest._senateQuest.SelectedQuestIndex < 0) {
			aBtn1.GetComponentInChildren<UILabel> ().text = GameDataManager.GetInstance().GetLang ("UI_TASK_ACTION_1");
			UIEventListener.Get (this.aBtn1).onClick -= OnClickEvent;
			UIEventListener.Get (this.aBtn1).onClick += OnClickEvent;
		//기존 수락 중인 퀘스트를 변경시       
		} else if (requestId - 1 == qaIdx) {
			if(this.isConfirmed) {
				aBtn1.GetComponentInChildren<UILabel> ().text = GameDataManager.GetInstance().GetLang ("UI_TASK_ACTION_3");
				UIEventListener.Get (this.aBtn1).onClick -= OnClickEvent;
				UIEventListener.Get (this.aBtn1).onClick += OnClickEvent;
			}else {
				aBtn1.GetComponentInChildren<UILabel> ().text = GameDataManager.GetInstance().GetLang ("UI_TASK_ACTION_2");
				UIEventListener.Get (this.aBtn1).onClick -= OnClickEvent;
				UIEventListener.Get (this.aBtn1).onClick += OnClickEvent;
				
				//퀘스트 취소(하루 1회 인스턴트 완료)
				aBtn4.GetComponentInChildren<UILabel> ().text = GameDataManager.GetInstance().GetLang ("UI_TASK_ACTION_4");
				aBtn4.GetComponentInChildren<UISprite>().alpha = 100f;
				UIEventListener.Get (this.aBtn4).onClick -= OnClickEvent;
				UIEventListener.Get (this.aBtn4).onClick += OnClickEvent;
			}
		} else {
			aBtn1.GetComponentInChildren<UILabel> ().text = GameDataManager.GetInstance().GetLang ("UI_TASK_ACTION_1");
			UIEventListener.Get (this.aBtn1).onClick -= OnClickEvent;
			UIEventListener.Get (this.aBtn1).onClick += OnClickEvent;
		}
		
	}
	
	/// <summary>
	/// 원로원 퀘스트 갱신
	/// </summary>
	private void sqUpdate()
	{
		// The point check allows an exact match. The price shown in the popup comes from the same
		// world config value.
		if (GameDataManager.GetInstance ().GetWorldConfig ().SanateQuestListResetPoint <= UserDataManager.GetInstance().Player.GetPoint()) {
			//원로원 퀘스트 갱신 (실제상용)
			SMSendManager.GetInstance().RequestSenateQuestReset ();
		} else {
			string msg = GameDataManager.GetInstance().GetLang("ERROR_230002");
			// If points are short, OK on this popup leads to the gold purchase page rather than
			// retrying the request.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, new PopupEventDispatcher.OnClickOK (this.buyGold));
		}
	}
	
	/// <summary>
	/// 퀘스트 갱신 - 골드구입 페이지로 이동
	/// </summary>
	void buyGold()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction(36);//골드 구입페이지
	}
	
	/// <summary>
	/// 원로원 퀘스트 완료
	/// 포기시도 완료 처리
	/// </summary>
	private void sqClear()
	{
		if (GameDataManager.GetInstance ().GetWorldConfig ().SanateQuestClearPoint <= UserDataManager.GetInstance().Player.GetPoint()) {
			//원로원 퀘스트 완료(선택된 탭의 퀘스트 완료 원로원 단축함수 호출)
			SMSendManager.GetInstance().RequestSenateQuestClear ();
		} else {
			string msg = GameDataManager.GetInstance().GetLang("ERROR_230002");
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, new PopupEventDispatcher.OnClickOK (this.buyGold));
		}		
	}
	
	/// <summary>
	/// 원로원 퀘스트 핸들 스위치
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickEvent(GameObject go) {
		
		//퀘스트 버튼 선택
		if(go.name.IndexOf("QusetHardBtn") == 0) {
			//선택된 버튼에 상세 퀘스트 정보를 탭2에 출력			
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

			// The button index is read back from the name suffix set when the buttons were built
			// ("QusetHardBtn" + i). Clicking the button that is already selected does nothing, so
			// tab 2 is only rebuilt when the selection changes.
			if (this.activeBtn1 != int.Parse(go.name.Substring("QusetHardBtn".Length))) {
				this.activeBtn1 = int.Parse(go.name.Substring("QusetHardBtn".Length));
				detailTap (this.activeBtn1);
			}
			//퀘스트 갱신
		}else if(go.name.IndexOf("UI_BTN_UPDATE") == 0) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
			//혜택을 받을수 있다면
			if(GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).IsQuestReset == 1) {

				string msg = GameDataManager.GetInstance().GetLang("UI_HARDMISSION_MSGBOX_FLUSH");
				msg = msg.Replace("{1}", GameDataManager.GetInstance().GetWorldConfig().SanateQuestListResetPoint.ToString()).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, new PopupEventDispatcher.OnClickOK (this.sqUpdate));//원로원 퀘스트 갱신함수 실행
				//혜택을 받을수 없다면
			}else {
				string msg = GameDataManager.GetInstance().GetLang("ERROR_230004");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
			}
			//하단 우측
		}else if(go.name.IndexOf("UI_TASK_BTN_ACTION_1") == 0) {
			
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

			//원로원 퀘스트 (미수행 시 퀘스트 수행)
			if (go.GetComponentInChildren<UILabel> ().text == GameDataManager.GetInstance().GetLang("UI_TASK_ACTION_1")) {
				
				//이전 퀘스트 수행중 이라면
				if(requestId > 0) {
					string msg = GameDataManager.GetInstance().GetLang("ERROR_230001");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					//원로원 퀘스트 수행 횟수 초과시 
				}else if(UserDataManager.GetInstance().Quest._senateQuest.DailyCount >= 6) {
                    //원로원 퀘스트 시간 구조 코드명칭 변경
					string msg = Util.CommonUtil.GetInstance().ConvTimeSpan(GameTime.GetInstance().GetremainTimeDaily(5, 0, true), "ERROR_230003_GL");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
					
				} else {
					//원로원 퀘스트 미수행시
					SMSendManager.GetInstance ().RequestSenateQuestAccept (this.activeBtn1+1);
				}			
				
				//원로원 퀘스트 포기	
			} else if (go.GetComponentInChildren<UILabel> ().text == GameDataManager.GetInstance().GetLang("UI_TASK_ACTION_2")) {
				SMSendManager.GetInstance ().RequestGiveUpSenateQuest ();
				//원로원 퀘스트 완료	
			} else if (go.GetComponentInChildren<UILabel> ().text == GameDataManager.GetInstance().GetLang("UI_TASK_ACTION_3")) {
				SMSendManager.GetInstance ().RequestSenateQuestRequital ();
			}
			
			//아이템을 사용한 퀘스트 취소
		} else if (go.name.IndexOf("UI_TASK_BTN_ACTION_4") == 0) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_2, false);
			// The instant finish is gated by the same tier lookup, using IsDailyQeustComplete
			// instead.
			if(GameDataManager.GetInstance().GetVIPByLevel(UserDataManager.GetInstance().Player.GetEVIPID()).IsDailyQeustComplete == 1) {
				string msg = GameDataManager.GetInstance().GetLang("UI_HARDMISSION_MSGBOX_FLUSH2");
				msg = msg.Replace("{1}", GameDataManager.GetInstance().GetWorldConfig().SanateQuestClearPoint.ToString()).Replace("{2}", Util.CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Player.GetPoint()));
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, msg, string.Empty, new PopupEventDispatcher.OnClickOK (this.sqClear));
			}else {
				string msg = GameDataManager.GetInstance().GetLang("ERROR_230004");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msg, string.Empty, null);
			}
		}
		
		
	}


	/// <summary>
	/// 상위 disable 및 메모리 청소(갱신, 완료, )
	/// </summary>
	void OnDisable()
	{
		// Disabling destroys the whole screen, so it cannot be hidden and shown again. OnDestroy
		// then unbinds the handlers.
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// 퀘스트 off 시(메모리 청소 때문 임시)
	/// </summary>
	void OnDestroy(){
		
		//버튼 이벤트 해제
		if(qBtn.Length > 0) {
			for (int i=0; i<qBtn.Length; i++) {
				UIEventListener.Get(qBtn[i]).onClick -= OnClickEvent;
			}
		}
		
		// These buttons live in the shared screen hierarchy, so the handlers are removed
		// explicitly rather than left to the destroy.
		UIEventListener.Get(this.aBtn0).onClick -= OnClickEvent;
		UIEventListener.Get(this.aBtn1).onClick -= OnClickEvent;
		UIEventListener.Get(this.aBtn4).onClick -= OnClickEvent;
		
		//해제
		questPanel = null;
		questGrid = null;
		qo = null;
		qoGroup = null;
		
		activeBtn1 = 0;
		requestId = 0;
		
		qdLbl = null ;
		qBtn = null ;
		
		isConfirmed = false;
		
		aBtn0 = null ;
		aBtn1 = null ;
		aBtn4 = null ;
		
	}
	
}
