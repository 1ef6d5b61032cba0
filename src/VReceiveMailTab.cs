/*
 * Shows a paged list of received mail with a detail pane and action buttons. Awake wires the
 * buttons and MailEventDispatcher events and requests the first page. Each list response arrives
 * in OnReciveData, which adds list buttons for new entries and fills the detail pane. Clicking a
 * list item stores it in _currentData and requests a read, and the read event redraws the details.
 * Dragging past the end of the list requests the next page. setDetailTab sets _currentMailType
 * from the shown mail, and that one value drives both setButton's visibility and OnClickButton's
 * behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class VReceiveMailTab : MonoBehaviour
{
	public enum ReciveMailType
	{
		USER_MAIL,
		SYSTEM_MAIL,
		SYSTEM_MAIL_REPLAY,
		GUILD_MAIL,
	}
	
	UIImageButton[] _btns;
	UILabel[] _lbs;
	
	UILabel _txtBtn1;
	UILabel _txtBtn2;
	UILabel _txtBtn3;
	
	UIImageButton _btn1;
	UIImageButton _btn2;
	UIImageButton _btn3;
	
	UILabel _txtSender;
	UILabel _txtReciver;
	UILabel _txtTitle;
	UILabel _txtComment;
	
	public GameObject MailSendFormGO;
	VFormSendMail _sendForm;
	
	List<VoUdMail> _dataList;
	/// <summary>
	/// Mail shown in the detail pane; null means setDetailTab falls back to the first list entry.
	/// </summary>
	VoUdMail _currentData;
	/// <summary>
	/// List buttons in the same order as _dataList, so button i shows entry i; setListTab relies on
	/// this to append only the missing ones.
	/// </summary>
	List<GameObject> _arrBtns;
	UIDraggablePanel _panel;
	UIGrid _grid;
	
	int _maxPage;
	int _currentPage = 1;
	ReciveMailType _currentMailType;
	/// <summary>
	/// Set from the shown mail in setDetailTab and used as the prefilled recipient when the reply
	/// form opens for USER_MAIL.
	/// </summary>
	string beforeConvSender = string.Empty; //직전 보낸사람의 닉네임
	
	public GameObject GoDragPanel;
	private double[] _arrNo ;
	
	void Awake()
	{
		_arrBtns = new List<GameObject>();
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
		
		_txtBtn1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_DEL_ALL");
		_txtBtn2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_NEW");
		_txtBtn3 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_REPLY");
		
		_btn1 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_DEL_ALL");
		_btn2 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_NEW");
		_btn3 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_REPLY");

		_txtSender = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SENDER");
		_txtReciver = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_USER_NAME");
		_txtTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TITLE_24");
		_txtComment = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TEMPLATE_24");
		_txtComment.text = string.Empty;
		
		_grid = GoDragPanel.GetComponent<UIGrid>();
		_panel = GoDragPanel.GetComponent<UIDraggablePanel>();
		// Every subscription made in Awake is removed in OnDestroy, so the two lists must stay
		// matched.
		_panel.onDragFinished += OnDragFinished;
		
		_sendForm = MailSendFormGO.GetComponent<VFormSendMail>();
		
		MailEventDispatcher.GetInstance().OnReciveMailList += this.OnReciveData;

		foreach(UIImageButton btn in _btns) {
			UIEventListener.Get(btn.gameObject).onClick += this.OnClickButton;	
		}
		
		MailSendFormGO.SetActive(false);
		
		MailEventDispatcher.GetInstance().OnReadMail += this.OnReadMail;
		MailEventDispatcher.GetInstance().OnSendMail += this.OnSucessSendMail;
		MailEventDispatcher.GetInstance().OnDeleteMail += this.OnDeleteMail;
		
		// Nothing is drawn here; the list appears only when the dispatcher raises
		// OnReciveMailList.
		sendReqReciveList();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// OnDestroy
	void OnDestroy()
	{
		MailEventDispatcher.GetInstance().OnReciveMailList -= this.OnReciveData;
		MailEventDispatcher.GetInstance().OnReadMail -= this.OnReadMail;
		MailEventDispatcher.GetInstance().OnSendMail -= this.OnSucessSendMail;
		MailEventDispatcher.GetInstance().OnDeleteMail -= this.OnDeleteMail;
		
		foreach(UIImageButton btn in _btns) {
			UIEventListener.Get(btn.gameObject).onClick -= this.OnClickButton;
		}
		
		GoDragPanel = null;
		// Must run before _arrBtns is set to null below, because removeItems iterates it.
		removeItems();
		
		_arrBtns = null;
		_btns = null;
		_lbs = null;
		
		_txtBtn1 = null;
		_txtBtn2 = null;
		_txtBtn3 = null;
	
		_btn1 = null;
		_btn2 = null;
		_btn3 = null;

		_txtSender = null;
		_txtReciver = null;
		_txtTitle = null;
		_txtComment = null;
		
		// Unhooked before _panel is cleared two lines later.
		_panel.onDragFinished -= OnDragFinished;
		_grid = null;
		_panel = null;
		_sendForm = null;
		
		DestroyImmediate( MailSendFormGO );
		MailSendFormGO = null;
	}
	
	// 우편 목록 데이타
	public void OnReciveData()
	{
		_maxPage = UserDataManager.GetInstance().Mail.GetMaxReceiveCount();

		// Four mails per page, with at least one page: 9 mails gives ceil(9/4) = 3, and 0 mails
		// gives 1.
		_maxPage = _maxPage == 0 ? 1 : (int) Math.Ceiling((double)_maxPage / 4);
		
		// setListTab runs first so _dataList is refreshed before setDetailTab reads it.
		setListTab();
		setDetailTab();
	}
	

	public void OnDragFinished()
	{
		// Loads the next page only when the panel has been dragged past its content height minus
		// 283 and pages remain, so _currentPage never passes _maxPage.
		if( GoDragPanel.transform.localPosition.y > (_panel.bounds.size.y - 283) &&_currentPage < _maxPage )
		{
			_currentPage++;
			sendReqReciveList();
		}
	}
	
	public void OnReadMail()
	{
		// Redraws the details with the mail picked in OnClickListItem rather than the first entry.
		if(_currentData != null) {
			setDetailTab();
			_sendForm.Hide();
		}
	}
	
	public void OnDeleteMail()
	{
		// Clearing the buttons lets setListTab rebuild from index 0, and the null selection makes
		// the detail pane show the first mail once page 1 arrives.
		removeItems();
		_currentPage = 1;
		_currentData = null;
		sendReqReciveList();
	}
	
	public void OnSucessSendMail()
	{
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS5"), GameDataManager.GetInstance().GetLang("ERROR_TITLE1"), null);
		_sendForm.Hide();
		
		// No request is sent; the buttons are rebuilt from the cached list, and _currentData is
		// cleared only afterwards so the detail pane shows the first mail.
		removeItems();
		
		setListTab();
		_currentData = null;
		setDetailTab();
	}
	
	// 버튼 클릭 정보 
	public void OnClickButton(GameObject go) {
		
		// The type comes from the mail last shown by setDetailTab; before any mail is shown it is
		// the enum default, USER_MAIL.
		switch(_currentMailType) 
		{
		case ReciveMailType.USER_MAIL :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			} else if( go.name == "UI_MAIL_BTN_REPLY" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show(beforeConvSender);
				
			}
			break;
			
		case ReciveMailType.SYSTEM_MAIL_REPLAY :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			} else if( go.name == "UI_MAIL_BTN_REPLY" && _currentData != null ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				// For this type the reply button asks for the battle replay instead of opening the
				// send form.
				SMSendManager.GetInstance().RequestMailBattleReplay(_currentData.OwnerMailReplayID);
			}
			break;
			
		case ReciveMailType.SYSTEM_MAIL :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			}
			break;
		case ReciveMailType.GUILD_MAIL :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			}
			break;
		}
		
		// Checked after the switch so delete-all works for every mail type.
		if( go.name == "UI_MAIL_BTN_DEL_ALL" ){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("UI_MAIL_DELETE_CONFIRM"), string.Empty, this.OnYes);
		}
	}

	// yes -> 모든 우편 삭제
	public void OnYes()
	{
		int cnt = _dataList.Count;

		// An empty list sends nothing; otherwise one request covers all mail, with -1 in place of
		// a single ID.
		if(cnt > 0)
		{
			SMSendManager.GetInstance().RequestDeleteReceiveMail(-1, 1);
		}
	}
	
	// 우편 목록중 하나 선택
	public void OnClickListItem(GameObject go) {
		
		_currentData = go.GetComponent<VBtnMailList>().GetData();
		
		if(_currentData != null) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			// The button is marked read at once; the server's read event then calls OnReadMail to
			// redraw the details.
			go.GetComponent<VBtnMailList>().ReadMail();
			SMSendManager.GetInstance().RequestMailRead(_currentData.OwnerMailID);
		}
	}
	
	// 우편 목록 요청
	private void sendReqReciveList() {
		// _currentPage counts from 1 but the request counts from 0, so page 1 is sent as 0.
		SMSendManager.GetInstance().RequestReceiveMailList(_currentPage - 1, 1);
	}
	
	// 받은 메일정보 셋팅
	private void setListTab() {
		int cnt = 0;
		if(_arrBtns != null) {
			cnt = _arrBtns.Count;
		}
		
		_dataList = UserDataManager.GetInstance().Mail.GetReceiveMailList();
		
		// Buttons are only appended: with 4 buttons and 8 listed mails the loop creates
		// BtnMailList4 to BtnMailList7 for entries 4 to 7. Equal counts return early without
		// repositioning the grid.
		if(cnt == _dataList.Count)
		{
			return;
		}
		
		for (int i = 0; i < _dataList.Count - cnt; i++) {
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/MailBtn"));
			Transform goT = go.transform;
			goT.parent = GoDragPanel.transform;
			goT.localPosition = Vector3.zero;
			goT.localRotation = Quaternion.identity;
			goT.localScale = Vector3.one;
			go.layer = GoDragPanel.layer;
			// Sharing the panel as radio root keeps only one list button checked at a time.
			go.GetComponent<UICheckbox>().radioButtonRoot = GoDragPanel.transform;
			go.name = "BtnMailList" + (cnt + i);
			
			VBtnMailList btn = go.AddComponent<VBtnMailList>();
			btn.SetData(_dataList[cnt + i]);
			
			UIEventListener.Get(go).onClick += this.OnClickListItem;
			
			_arrBtns.Add(go);
		}
		_grid.Reposition();
	}
	
	private void setDetailTab() {

		// Cleared first, so an empty list leaves a blank pane while the mail type and buttons keep
		// their last state.
		_txtSender.text = string.Empty;
		_txtReciver.text = string.Empty;
		_txtTitle.text = string.Empty;
		_txtComment.text = string.Empty;
		
		if(_dataList != null && _dataList.Count > 0)
		{
			_currentData = _currentData ?? _dataList[0];
			
			_txtReciver.text = UserDataManager.GetInstance().Player.GetNickName();
			_txtTitle.text = _currentData.Title;
			_txtSender.text = _currentData.SenderNickName; //보낸사람
			beforeConvSender = _currentData.SenderNickName; //직전에 보낸사람(답장용)

			string dateFormat = GameDataManager.GetInstance().GetLang("CONV_DATE_TIME");
			string msgText = string.Empty;
			
			msgText = _currentData.Contents;			
			// The body is the contents, a blank line, then the receive time converted from
			// milliseconds and formatted with the localized CONV_DATE_TIME pattern.
			string comment = msgText + "\n\n" + GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_currentData.ReceiveTime).ToString(dateFormat);
			
			_txtComment.text = comment;
	
			// 메일 타입 처리
			if(_currentData.EMailEventTypeID == 39 || _currentData.EMailEventTypeID == 40)
			{
				// 대항전, 영지전 상대에게 받은 우편
				_currentMailType = ReciveMailType.GUILD_MAIL;
			}
			else if(_currentData.EMailEventTypeID == -1)
			{
				// 일반 사용자가 보낸 메일, 일반 시스템에서 보낸 메일 · 단체 메일
				_currentMailType = ReciveMailType.USER_MAIL;
			}
			else if(_currentData.OwnerMailReplayID == -1)
			{
				// 시스템에서 보낸 레퍼런스 메일(캠페인)
				_currentMailType = ReciveMailType.SYSTEM_MAIL;
			}
			else
			{
				// 시스템에서 보낸 레퍼런스 메일 - 전투 다시보기 처리
				_currentMailType = ReciveMailType.SYSTEM_MAIL_REPLAY;
			}
			
			// The checks above run in order: event IDs 39 and 40 win first, then event ID -1, then
			// a replay ID of -1, and anything else is treated as a replay mail.
			setButton();
		}
	}	
	
	// 버튼 설정
	private void setButton() {
		// _btn2 stays visible for every type; _btn3 shows only for USER_MAIL and
		// SYSTEM_MAIL_REPLAY, with its label switched between reply and battle text. _btn1 is
		// never changed here.
		switch(_currentMailType) 
		{
			case ReciveMailType.GUILD_MAIL : // 우편 회신 불가능
				_btn2.gameObject.SetActive(true);
				_btn3.gameObject.SetActive(false);
				break;
			case ReciveMailType.USER_MAIL : //  우편 회신 가능
				_btn2.gameObject.SetActive(true);
				_btn3.gameObject.SetActive(true);
				_txtBtn3.text = GameDataManager.GetInstance().GetLang("UI_MAIL_BTN_REPLY");
				break;
			case ReciveMailType.SYSTEM_MAIL : // 우편 회신 불가능
				_btn2.gameObject.SetActive(true);
				_btn3.gameObject.SetActive(false);
				break;
			case ReciveMailType.SYSTEM_MAIL_REPLAY : // 우편 회신 가능
				_btn2.gameObject.SetActive(true);
				_btn3.gameObject.SetActive(true);
				_txtBtn3.text = GameDataManager.GetInstance().GetLang("UI_MAIL_BATTLE_GROUP");
				break;
		}
	}
	
	// 메일 리스트 제거
	private void removeItems() {

		for (int i = 0; i < _arrBtns.Count; i++)
		{
			// DestroyImmediate removes each button at once, so a rebuild and grid reposition in
			// the same frame no longer count it.
			DestroyImmediate(_arrBtns[i]);
			_arrBtns[i] = null;
		}
		_arrBtns.Clear();
	}
	
	void OnDisable()
	{
		// Disabling the tab destroys its GameObject, which runs OnDestroy and removes all event
		// subscriptions.
		Destroy(this.gameObject);
	}
}
