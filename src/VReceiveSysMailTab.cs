/*
 * Shows a paged list of received system mail with a detail pane and action buttons. Awake wires
 * the buttons and MailEventDispatcher events and requests the first page of the system list. Each
 * response lands in OnReciveData, which appends buttons for new entries from the system mail list
 * and fills the detail pane. Selecting an item requests a read whose event redraws the details,
 * and dragging past the end loads the next page. The mail type chosen in setDetailTab decides both
 * which buttons setButton shows and what OnClickButton does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class VReceiveSysMailTab : MonoBehaviour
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
	/// Mail in the detail pane; null makes setDetailTab use the first list entry.
	/// </summary>
	VoUdMail _currentData;
	/// <summary>
	/// List buttons kept in the same order as _dataList, so setListTab can append only entries
	/// beyond the current count.
	/// </summary>
	List<GameObject> _arrBtns;
	UIDraggablePanel _panel;
	UIGrid _grid;
	
	int _maxPage;
	int _currentPage = 1;
	ReciveMailType _currentMailType;
	
	public GameObject GoDragPanel;
	private double[] _arrNo ;
	
	void Awake()
	{
		_arrBtns = new List<GameObject>();
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
		
		_txtComment = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TEMPLATE_24");
		// Starts blank until the first list response fills it.
		_txtComment.text = string.Empty;
		
		_txtBtn1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_DEL_ALL");
		_txtBtn2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_NEW");
		_txtBtn3 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_REPLY");
		
		_btn1 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_DEL_ALL");
		_btn2 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_NEW");
		_btn3 = CommonUtil.GetInstance().GetImgButton(_btns,"UI_MAIL_BTN_REPLY");

		_txtSender = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SENDER");
		_txtReciver = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_USER_NAME");
		_txtTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TITLE_24");
		
		_grid = GoDragPanel.GetComponent<UIGrid>();
		_panel = GoDragPanel.GetComponent<UIDraggablePanel>();
		// Each subscription added in Awake has a matching removal in OnDestroy.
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
		
		// The list stays empty until OnReciveMailList fires.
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
		// Runs while _arrBtns still exists; it is set to null only afterwards.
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
		
		// Unhooked before _panel is set to null.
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
		_maxPage = UserDataManager.GetInstance().Mail.GetMaxReceiveSysCount();

		// Pages hold four mails, with a minimum of one: 5 mails gives ceil(5/4) = 2, and 0 mails
		// gives 1.
		_maxPage = _maxPage == 0 ? 1 : (int) Math.Ceiling((double)_maxPage / 4);
		
		setListTab();
		setDetailTab();
	}
	

	public void OnDragFinished()
	{
		// Fetches one more page only when the panel's offset passes its content height minus 283
		// and _currentPage is still below _maxPage.
		if( GoDragPanel.transform.localPosition.y > (_panel.bounds.size.y - 283) &&_currentPage < _maxPage )
		{
			_currentPage++;
			sendReqReciveList();
		}
	}
	
	public void OnReadMail()
	{
		// Shows the mail chosen in OnClickListItem instead of the first entry.
		if(_currentData != null) {
			setDetailTab();
			_sendForm.Hide();
		}
	}
	
	public void OnDeleteMail()
	{
		// With no buttons left and no selection, the reply for page 1 rebuilds the list from index
		// 0 and shows its first mail.
		removeItems();
		_currentPage = 1;
		_currentData = null;
		sendReqReciveList();
	}
	
	public void OnSucessSendMail()
	{
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS5"), GameDataManager.GetInstance().GetLang("ERROR_TITLE1"), null);
		_sendForm.Hide();
		
		removeItems();
		
		// Rebuilds from the cached list without a request; clearing _currentData afterwards makes
		// the details show the first entry.
		setListTab();
		_currentData = null;
		setDetailTab();
	}
	
	// 버튼 클릭 정보 
	public void OnClickButton(GameObject go) {
		
		// Depends on the type set by the last setDetailTab; USER_MAIL is the default before that.
		switch(_currentMailType) 
		{
		case ReciveMailType.USER_MAIL :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			} else if( go.name == "UI_MAIL_BTN_REPLY" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				// The recipient is prefilled from the sender label, so it follows whatever
				// setDetailTab last wrote there.
				_sendForm.Show(_txtSender.text);
			}
			break;
			
		case ReciveMailType.SYSTEM_MAIL_REPLAY :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			} else if( go.name == "UI_MAIL_BTN_REPLY" && _currentData != null ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				// The reply button here requests the battle replay rather than opening the form.
				SMSendManager.GetInstance().RequestMailBattleReplay(_currentData.OwnerMailReplayID);
			}
			break;
			
		case ReciveMailType.GUILD_MAIL :
		// Both types share one branch: only a new mail can be started.
		case ReciveMailType.SYSTEM_MAIL :
			if( go.name == "UI_MAIL_BTN_NEW" ) {
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
				_sendForm.Show();
			}
			break;
		}
		
		// Handled outside the switch so it applies to every mail type.
		if( go.name == "UI_MAIL_BTN_DEL_ALL" ){
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, GameDataManager.GetInstance().GetLang("UI_MAIL_DELETE_CONFIRM"), string.Empty, this.OnYes);
		}
	}

	// yes -> 모든 우편 삭제
	public void OnYes()
	{
		int cnt = _dataList.Count;

		if(cnt > 0)
		{
			// Nothing is sent for an empty list; -1 asks for all mail at once.
			SMSendManager.GetInstance().RequestDeleteReceiveMail(-1, 0);
		}
	}
	
	// 우편 목록중 하나 선택
	public void OnClickListItem(GameObject go) {
		
		_currentData = go.GetComponent<VBtnMailList>().GetData();
		
		if(_currentData != null) {
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			// The button is marked read right away; the read event then triggers OnReadMail.
			go.GetComponent<VBtnMailList>().ReadMail();
			SMSendManager.GetInstance().RequestMailRead(_currentData.OwnerMailID);
		}
	}
	
	// 우편 목록 요청
	private void sendReqReciveList() {
		// The local page starts at 1 and the request at 0: page 2 is sent as 1.
		SMSendManager.GetInstance().RequestReceiveMailList(_currentPage - 1, 0);
	}
	
	// 받은 메일정보 셋팅
	private void setListTab() {
		int cnt = 0;
		if(_arrBtns != null) {
			cnt = _arrBtns.Count;
		}
		
		_dataList = UserDataManager.GetInstance().Mail.GetReceiveSysMailList();
		
		// Only new entries get buttons: 3 buttons and 7 listed mails create BtnMailList3 to
		// BtnMailList6. Matching counts skip the grid reposition.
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
			// A shared radio root lets only one list button be checked at a time.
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

		// Blanked first, so an empty list shows nothing and leaves the type and buttons unchanged.
		_txtSender.text = string.Empty;
		_txtReciver.text = string.Empty;
		_txtTitle.text = string.Empty;
		_txtComment.text = string.Empty;
		
		if(_dataList != null && _dataList.Count > 0)
		{
			// Keeps the current selection, otherwise uses the first entry.
			_currentData = _currentData ?? _dataList[0];
			_txtSender.text = _currentData.SenderNickName;
			_txtReciver.text = UserDataManager.GetInstance().Player.GetNickName();
			_txtTitle.text = _currentData.Title;

			string dateFormat = GameDataManager.GetInstance().GetLang("CONV_DATE_TIME");
			// The receive time is converted from milliseconds and appended after a blank line in
			// the localized CONV_DATE_TIME format.
			string comment = _currentData.Contents + "\n\n" + GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_currentData.ReceiveTime).ToString(dateFormat);
			
			_txtComment.text = comment;

			// 메일 타입 처리
			if(_currentData.EMailEventTypeID == 39 || _currentData.EMailEventTypeID == 40)
			{
				// 대항전, 영지전 상대에게 받은 우편
				_currentMailType = ReciveMailType.GUILD_MAIL;
			}
			else if(_currentData.EMailEventTypeID == -1)
			{
				// 시스템에서 보낸 메일
				_currentMailType = ReciveMailType.USER_MAIL;
			}
			else if(_currentData.OwnerMailReplayID == -1d)
			{
				// 시스템에서 보낸 레퍼런스 메일(캠페인)
				_currentMailType = ReciveMailType.SYSTEM_MAIL;
			}
			else
			{
				// 시스템에서 보낸 레퍼런스 메일 - 전투 다시보기 처리
				_currentMailType = ReciveMailType.SYSTEM_MAIL_REPLAY;
			}
			
			// Classification above goes in order: event IDs 39 and 40, then event ID -1, then
			// replay ID -1, else a replay mail.
			setButton();
		}
	}	
	
	// 버튼 설정
	private void setButton() {
		// _btn2 is shown for all types; _btn3 only for USER_MAIL and SYSTEM_MAIL_REPLAY,
		// relabelled to match; _btn1 is left as is.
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
			// Destroyed immediately so the same frame's rebuild and grid layout do not include
			// these buttons.
			DestroyImmediate(_arrBtns[i]);
			_arrBtns[i] = null;
		}
		_arrBtns.Clear();
	}
	
	void OnDisable()
	{
		// Destroying the GameObject on disable runs OnDestroy, which drops every event
		// subscription.
		Destroy(this.gameObject);
	}
}
