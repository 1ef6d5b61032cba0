/*
 * Drives a guild member list panel. Awake finds its labels and buttons by child name, subscribes
 * to guild and mail dispatcher events, clears the cached member list and requests page 0. When a
 * member list event fires, OnMemberList reads the members from UserDataManager, works out the page
 * count, creates or rebinds the list buttons in the drag panel, and fills the info pane for the
 * selected member, or for the player when none is selected. The selected member sets _memberType,
 * and _memberType decides which action buttons setButton shows and what OnClickButton does.
 * Dragging past the bottom requests the next page, and a refresh rebuilds the panel and starts
 * again at page 0.
 */
using System.Collections.Generic;
using Model.UserData.vo;
using Util;
using UnityEngine;

/// <summary>
/// 길드 멤버리스트
/// </summary>
public class VGuildMemberTab : MonoBehaviour
{
	/// <summary>
	/// All image buttons under this object, gathered once in Awake; the named buttons below are
	/// picked out of this array.
	/// </summary>
	private UIImageButton[] _btns;
	/// <summary>
	/// All labels under this object, gathered once in Awake and passed to GetLabel and SetLang.
	/// </summary>
	private	UILabel[] _lbs;
	
	/// <summary>
	/// Set in setInforTab. TYPE_01 is the player viewing themself with a guild title ID other than
	/// 7. TYPE_02 is the player viewing themself with ID 7. TYPE_03 is a player with ID 7 viewing
	/// another member. TYPE_04 is anyone else viewing another member.
	/// </summary>
	public enum MemberType
	{
		TYPE_01,
		TYPE_02,
		TYPE_03,
		TYPE_04,
	}
	
	/// <summary>
	/// Needs both UIGrid and UIDraggablePanel components; removeObject replaces this object, so
	/// _grid and the drag handler are fetched again after each replacement.
	/// </summary>
	public GameObject GoDragPanel;
	private UIGrid _grid;
	
	//멤버 정보 텍스트
	private UILabel _txtPlayerLevel;
	private UILabel _txtPlayerLocate;		//지역
	private UILabel _txtPlayerName;
	private UILabel _txtPlayerOffice;		//직급
	private UILabel _txtPlayerContribute;
	private UILabel _txtPlayerUniontitle;
	private UILabel _txtPlayerTime;
	private UILabel _txtPlayerMessage;
	
	//버튼
	private UIImageButton _btnMsg;
	private UIImageButton _btnUpgrade;
	private UIImageButton _btnMail;
	private UIImageButton _mailCancel;
	private UIImageButton _mailSend;
	
	/// <summary>
	/// Starts empty; OnMemberList sets it to the list returned by Guild.GetGuildMember. Index i
	/// here matches index i in _btnList.
	/// </summary>
	private List<VoUdGuildMember>	_dataList;
	private List<GameObject> _btnList;
	
	/// <summary>
	/// Null means "no selection": setInforTab then falls back to the player's own member record.
	/// </summary>
	private VoUdGuildMember		_currentData;
	private MemberType			_memberType;	//각 버튼 타입
	
	//페이지 관련 리스트
	private int _currentIndex = 0;
	/// <summary>
	/// Page count from OnMemberList. _currentIndex is the zero-based page last requested.
	/// </summary>
	private int _maxPage = 0;
	
	/// <summary>
	/// Subscriptions made here are removed in OnDestroy, so the singletons do not keep calling into
	/// a destroyed panel.
	/// </summary>
	void Awake()
	{
		_btnList = new List<GameObject>();
		_dataList = new List<VoUdGuildMember>();
		_btns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_grid = GoDragPanel.GetComponent<UIGrid>();
		GoDragPanel.GetComponent<UIDraggablePanel>().onDragFinished += OnDragFinished;
		
		MailEventDispatcher.GetInstance().OnSendMail += OnResponse;
		
		// A hidden copy of DummyScrolGO is kept under GoDragPanel; removeObject uses it as the
		// parent for the replacement panel.
		dummyScroll = (GameObject) NGUITools.AddChild(DummyScrolGO, GoDragPanel);
		dummyScroll.SetActive(false);
		
		// The mail form stays hidden until btn3 is clicked.
		mailTab = transform.Find("Tap3").gameObject;
		mailTab.SetActive(false);
				
		_txtPlayerLevel 		= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerLevel");
		_txtPlayerLocate		= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerLocate");
		_txtPlayerName 			= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerName");
		_txtPlayerOffice		= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerOffice");
		_txtPlayerContribute	= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerContribute");
		_txtPlayerUniontitle	= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerUniontitle");
		_txtPlayerTime			= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerLastTime");
		_txtPlayerMessage 		= CommonUtil.GetInstance().GetLabel(_lbs, "PlayerMessage");
		
		_btnMsg 		= CommonUtil.GetInstance().GetImgButton( _btns, "btn1");
		_btnUpgrade		= CommonUtil.GetInstance().GetImgButton( _btns, "btn2");
		_btnMail 		= CommonUtil.GetInstance().GetImgButton( _btns, "btn3");
		
		_mailCancel		= CommonUtil.GetInstance().GetImgButton( _btns, "MailCancelBtn");
		_mailSend		= CommonUtil.GetInstance().GetImgButton( _btns, "MailSendBtn");
		
		_txtbtn1		= CommonUtil.GetInstance().GetLabel( _lbs, "UI_CREATEGROUP_Cancel");
		_txtbtn2		= CommonUtil.GetInstance().GetLabel( _lbs, "UI_CREATEGROUP_TITLE");
		
		_mailName = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS1");
		_mailTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS3");
		_mailText = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS2");
		
		_templateStr01 = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_MESSAGE");
		_templateStr02 = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_UPGRADE");
		_templateStr03 = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_PLACARD");
		_templateStr04 = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_TRANSFER");
		_templateStr05 = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_OUT");
		
		UIEventListener.Get( _btnMsg.gameObject ).onClick 			+= OnClickButton;
		UIEventListener.Get( _btnUpgrade.gameObject ).onClick 		+= OnClickButton;
		UIEventListener.Get( _btnMail.gameObject ).onClick 			+= OnClickButton;
		UIEventListener.Get( _mailCancel.gameObject ).onClick 		+= OnClickButton;
		UIEventListener.Get( _mailSend.gameObject ).onClick 		+= OnClickButton;
		
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberList 			+= OnMemberList;
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefresh	+= OnRefresh;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned				+= OnBannedGuild;
		
		// Cached members are cleared before page 0 is requested (_currentIndex is 0 here).
		UserDataManager.GetInstance().Guild.DeleteGuildMember();
		SMSendManager.GetInstance().RequestGuildMemeberList(_currentIndex);
		
		// Applies localized text to every collected label in one pass.
		GameDataManager.GetInstance().SetLang(_lbs);
	}
	
	/// <summary>
	/// The action buttons stay hidden until setInforTab calls setButton.
	/// </summary>
	void Start ()
	{
		_btnMsg.gameObject.SetActive(false);
		_btnUpgrade.gameObject.SetActive(false);
		_btnMail.gameObject.SetActive(false);
	}
	
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The handlers are removed in the same way Awake added them. The last step clears the guild
	/// member list shared through UserDataManager, which _dataList may point to.
	/// </summary>
	void OnDestroy()
	{
		UIEventListener.Get( _btnMsg.gameObject ).onClick 			-= OnClickButton;
		UIEventListener.Get( _btnUpgrade.gameObject ).onClick 		-= OnClickButton;
		UIEventListener.Get( _btnMail.gameObject ).onClick 			-= OnClickButton;
		UIEventListener.Get( _mailCancel.gameObject ).onClick 		-= OnClickButton;
		UIEventListener.Get( _mailSend.gameObject ).onClick 		-= OnClickButton;
		
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberList 			-= OnMemberList;
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefresh	-= OnRefresh;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned				-= OnBannedGuild;
		
		_btns = null;
		_lbs = null;
		
		_grid = null;

		_txtPlayerLevel = null;
		_txtPlayerLocate = null;
		_txtPlayerName = null;
		_txtPlayerOffice = null;
		_txtPlayerContribute = null;
		_txtPlayerUniontitle = null;
		_txtPlayerTime = null;
		_txtPlayerMessage = null;
		
		_btnMsg = null;
		_btnUpgrade = null;
		_btnMail = null;
		
		_txtbtn1 = null;
		_txtbtn2 = null;
		
		GoDragPanel.GetComponent<UIDraggablePanel>().onDragFinished -= OnDragFinished;
		MailEventDispatcher.GetInstance().OnSendMail -= OnResponse;
		
		destroyObject();
		_btnList.Clear();
		_btnList = null;
		
		GoDragPanel = null;
		DummyScrolGO = null;
		dummyScroll = null;
		UserDataManager.GetInstance().Guild.GetGuildMember().Clear();
	}
	
	public void OnBannedGuild()
	{
		// Shows the banned message, then closes the large popup that holds this tab.
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_BANNED_GUILD"),string.Empty,null);
		PopupEventDispatcher.GetInstance().CloseLargePopActiont();
	}
	
	//전체 리스트를 가지고 온다.
	public void OnMemberList()
	{
		// Members arrive 12 per page. For example, MemberCount 25 gives ceil(25/12f) = 3 pages.
		// Zero is forced to 1, so page 0 still counts as valid.
		_dataList = UserDataManager.GetInstance().Guild.GetGuildMember();
		_maxPage = UserDataManager.GetInstance().Guild.GetPlayerGuild().MemberCount;
		_maxPage = _maxPage == 0 ? 1 : (int)System.Math.Ceiling(_maxPage/12f);
		setListTab();
		setInforTab();
	}
	
	//리스트 갱신 공개 직위 승급 추방 승계를 가지고 온다
	public void OnRefresh()
	{
		// The buttons are destroyed and the panel is replaced, so the later setListTab finds
		// _btnList empty and builds one button for every cached member. Selection and page index
		// also go back to their start values.
		removeObject();
		_currentData = null;
		_currentIndex = 0;
		OnMemberList();
	}
	
	private void OnResponse ()
	{
		// Sent-mail event: closes the mail form and confirms with a popup.
		mailTab.SetActive(false);
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS5"),string.Empty,null);
	}
	
	#region 버튼 클릭 관련
	/// <summary>
	/// Fixed offset in the OnDragFinished threshold.
	/// </summary>
	float _tmpY = 200f;
	
	/// <summary>
	/// Mail buttons are handled by name first. The switch then acts only on "btn1" and "btn2", so
	/// mail clicks pass through it without effect.
	/// </summary>
	public void OnClickButton(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
		
		if(go.name=="btn3"){
			//메일 전송 탭을 오픈시킨다.
			mailTab.SetActive(true);
			// The localized prompts are also used as placeholders: MailSendBtn treats a label
			// still equal to its prompt as empty.
			_mailName.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_PLACARD");
			_mailTitle.text = GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS3");
			_mailText.text = GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS6");
		}else if(go.name=="MailSendBtn"){
			// Checks run in order, and each failure shows an error popup and returns before
			// sending. An empty or unchanged title is checked first, then an empty or unchanged
			// body, then a title over 25 characters, then a body over 150.
			if(_mailTitle.text.Length == 0 || _mailTitle.text == GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS3")) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS3"),GameDataManager.GetInstance().GetLang("ERROR_TITLE1"),null);
				return;
			}
			
			if(_mailText.text.Length == 0 || _mailText.text == GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS6")) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS2"),GameDataManager.GetInstance().GetLang("ERROR_TITLE1"),null);
				return;
			}
			
			if(_mailTitle.text.Length > 25) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS8"),GameDataManager.GetInstance().GetLang("ERROR_TITLE1"),null);
				return;
			}

			if(_mailText.text.Length > 150) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS4"),GameDataManager.GetInstance().GetLang("ERROR_TITLE1"),null);
				return;
			}
			
			SMSendManager.GetInstance().RequestMailSend(string.Empty,_mailTitle.text,_mailText.text,true);
		}else if(go.name=="MailCancelBtn"){
			mailTab.SetActive(false);
		}

		// Needs _currentData to be set; setInforTab always sets it before setButton shows any
		// action button.
		switch(_memberType)
		{
			case MemberType.TYPE_01:
				if(go.name=="btn1"){
					//메시지 전송 변경 팝업
					PopupEventDispatcher.GetInstance().InputMsgPopupOpenAction(GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_TITLE"),_currentData.MemberMessage,OnChangeMsgNotice);
				}else if(go.name=="btn2"){
					//직위 승급
					if(_currentData.EGuildTitleID==6)
					{
						// A guild title ID of 6 gets an error popup instead of an upgrade request.
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50504_01"),string.Empty,null);
					}else{
						//직위 승급 팝업
						SMSendManager.GetInstance().RequestGuildMemberTitleUpgrade();
					}
				}
			break;
			case MemberType.TYPE_02:
				if(go.name=="btn1"){
					// btn1 edits the member's own message. btn2 edits the guild notice, with the
					// current GuildMessage as the starting text.
					PopupEventDispatcher.GetInstance().InputMsgPopupOpenAction(GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_TITLE"),_currentData.MemberMessage,OnChangeMsg);
				}else if(go.name=="btn2"){
					PopupEventDispatcher.GetInstance().InputMsgPopupOpenAction(GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_TITLE"),UserDataManager.GetInstance().Guild.GetPlayerGuild().GuildMessage,OnChangeGuildMsg);
				}
			break;
			case MemberType.TYPE_03:
				if(go.name=="btn1"){
					// Both confirm popups (type 1) put the member's name into the localized text
					// through conStr. Confirming runs TransmissionGuildMaster or BanGuildMasterBan
					// on the current selection.
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,conStr(GameDataManager.GetInstance().GetLang("UI_GuildMasterTIP")),string.Empty,TransmissionGuildMaster);
				}else if(go.name=="btn2"){
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,conStr(GameDataManager.GetInstance().GetLang("UI_GuildExpulsion")),string.Empty,BanGuildMasterBan);
				}
			break;
			case MemberType.TYPE_04:
				//버튼이 없음
				if(go.name=="btn1"){
				}else if(go.name=="btn2"){
				}
			break;
		}
	}
	
	public void TransmissionGuildMaster()
	{
		// Uses _currentData as it is when the popup is confirmed.
		SMSendManager.GetInstance().RequestGuildMasterTransmission(_currentData.OwnerGuildMemberID);
	}
	
	public void BanGuildMasterBan()
	{
		SMSendManager.GetInstance().RequestKickGuildMember(_currentData.OwnerGuildMemberID);
	}
	
	private string conStr(string str)
	{
		// Fills the tag in the localized text with the selected member's name.
		return CommonUtil.GetInstance().ConvTagMsg(str,_currentData.MemberName);
	}
	
	#endregion
	
	#region 이벤트
	
	public void OnDragFinished()
	{
		// The next page is fetched once the panel is dragged past 200 + (bounds height − 447) and
		// a further page exists. For example, a bounds height of 600 needs y > 353. With _maxPage
		// 3, only pages 1 and 2 can be requested.
		if(GoDragPanel.transform.localPosition.y>_tmpY+(GoDragPanel.GetComponent<UIDraggablePanel>().bounds.size.y-447) && _currentIndex+1<_maxPage)
		{
			_currentIndex++;
			SMSendManager.GetInstance().RequestGuildMemeberList(_currentIndex);
		}
	}
	
	public void OnChangeMsgNotice(string msg)
	{
		// Sends the same member-message request as OnChangeMsg.
		SMSendManager.GetInstance().RequestGuildMemeberMessage(msg);
	}
	
	public void OnChangeGuildMsg(string msg)
	{
		SMSendManager.GetInstance().RequestGuildNoticeChange(msg);
	}
	
	public void OnChangeMsg(string msg)
	{
		SMSendManager.GetInstance().RequestGuildMemeberMessage(msg);
	}
	
	public void OnClickMemberList(GameObject go)
	{
		// Reads the member bound to the clicked list button; a button with no data is ignored.
		VoUdGuildMember tmp = go.GetComponent<VBtnGuildMemberList>().GetData();
		
		if(tmp!=null){
			
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
			
			_currentData 		= tmp;
			setInforTab();
		}
	}
	
	#endregion
	
	#region 갱신을 위한 오브젝트 제거 및 버튼 설정
	
	/// <summary>
	/// When the counts match, each existing button gets new data in place. Otherwise buttons are
	/// added only for entries past the current count. For example, 12 buttons and 24 members add 12
	/// buttons bound to _dataList[12..23]. If the difference is zero or negative, nothing is added.
	/// </summary>
	private void setListTab()
	{
		int tmpCnt = _dataList.Count;
		int addCnt = 0;
		
		if(tmpCnt==_btnList.Count) {
			for(int i=0;i<tmpCnt;i++) {
				_btnList[i].GetComponent<VBtnGuildMemberList>().SetData(_dataList[i]);
			}
		}else{
			int preCnt = _btnList.Count;
			var loadObj = Resources.Load("Prefabs/Popup/LargePopup/buttons/GuildMemberListBtn");
			addCnt = tmpCnt-preCnt;
			
			for(int i=0;i<addCnt;i++) {
				var instObj = (GameObject)Instantiate(loadObj);
				var trsObj	= instObj.transform;
				
				trsObj.parent = GoDragPanel.transform;
				trsObj.localPosition = Vector3.zero;
				trsObj.localRotation = Quaternion.identity;
				trsObj.localScale = Vector3.one;
				instObj.layer = GoDragPanel.layer;
				// Names restart at MemberBtn0 in each added batch.
				instObj.name = "MemberBtn"+i;
				
				// All buttons share the panel as their radio group root; the first button of each
				// added batch starts checked.
				instObj.GetComponent<UICheckbox>().radioButtonRoot = GoDragPanel.transform;
				instObj.GetComponent<UICheckbox>().startsChecked = i==0?true:false;
				
				UIEventListener.Get( instObj ).onClick += OnClickMemberList;
				
				var tmpComp = instObj.AddComponent<VBtnGuildMemberList>();
				tmpComp.SetData(_dataList[preCnt+i]);
				_btnList.Add( instObj );
			}
			
			// The grid is laid out again only when buttons were added.
			_grid.Reposition();
		}
	}
	
	private void setInforTab()
	{
		// With no selection, the player's own member record is shown.
		_currentData = _currentData == null ? UserDataManager.GetInstance().Guild.GetPlayerGuildMember() : _currentData;
		_txtPlayerLevel.text 		= _currentData.Level.ToString();
		_txtPlayerLocate.text		= GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(_currentData.ECityID).Name);
		_txtPlayerName.text			= _currentData.MemberName;
		_txtPlayerContribute.text 	= _currentData.DonationCoin.ToString();
		_txtPlayerOffice.text		= GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPlayerTitleData(_currentData.EPlayerTitleID).Name);
		_txtPlayerUniontitle.text	= GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetGuildTitle(_currentData.EGuildTitleID).Name);
		// LastConnectTime is read as Java epoch milliseconds and formatted with the localized
		// CONV_DATE_TIME3 pattern.
		_txtPlayerTime.text			= GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_currentData.LastConnectTime).ToString(GameDataManager.GetInstance().GetLang("CONV_DATE_TIME3"));
		_txtPlayerMessage.text 		= _currentData.MemberMessage;
		
		//버튼 타입 설정	-내가 마스터일때, 내가임원일떄, 일반일떄, 내자신일때
		if(_currentData.OwnerGuildMemberID == UserDataManager.GetInstance().Guild.GetPlayerGuildMember().OwnerGuildMemberID)
		{
			_memberType = MemberType.TYPE_01;
			if(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID==7)
			{
				_memberType = MemberType.TYPE_02;
			}
		}else{
			_memberType = MemberType.TYPE_04;
			if(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID==7)
			{
				_memberType = MemberType.TYPE_03;
			}
		}
		setButton();
	}
	
	private UILabel _txtbtn1;
	private UILabel _txtbtn2;
	
	private string _templateStr01;
	private string _templateStr02;
	private string _templateStr03;
	private string _templateStr04;
	private string _templateStr05;
	
	private void setButton()
	{
		switch(_memberType)
		{
			case MemberType.TYPE_01:
				_btnMsg.gameObject.SetActive(true);
				_btnUpgrade.gameObject.SetActive(true);
				
				// The mail button shows only when the player's guild title data has SendMail equal
				// to 1.
				if(GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).SendMail ==1)
					_btnMail.gameObject.SetActive(true);
				else
				_btnMail.gameObject.SetActive(false);
				
				// Only TYPE_01, TYPE_02 and TYPE_03 relabel the two buttons; TYPE_04 hides every
				// button and leaves the labels as they were.
				_txtbtn1.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_MESSAGE");
				_txtbtn2.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_UPGRADE");
				
			break;
			case MemberType.TYPE_02:
				_btnMsg.gameObject.SetActive(true);
				_btnUpgrade.gameObject.SetActive(false);
				_btnMail.gameObject.SetActive(true);
				
				_txtbtn1.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_MESSAGE");
				_txtbtn2.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_PLACARD");
			break;
			case MemberType.TYPE_03:
				_btnMsg.gameObject.SetActive(true);
				_btnUpgrade.gameObject.SetActive(true);
				_btnMail.gameObject.SetActive(false);
				
				_txtbtn1.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_TRANSFER");
				_txtbtn2.text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_BTN_OUT");
			break;
			case MemberType.TYPE_04:
				_btnMsg.gameObject.SetActive(false);
				_btnUpgrade.gameObject.SetActive(false);
				_btnMail.gameObject.SetActive(false);
			break;
		}
	}
	
	private bool checkUpgrade()
	{
		// Looks up the title one ID above the member's current one. Returns true when the member's
		// Ranking is at least that title's NeedRanking.
		if(GameDataManager.GetInstance().GetGuildTitle(_currentData.EGuildTitleID+1).NeedRanking <= _currentData.Ranking){
			return true;
		}
		
		return false;
	}
	
	private void removeData()
	{
		// Each slot is set to null and then the list is cleared. When _dataList is the manager's
		// list, that shared list is emptied too.
		int cnt = _dataList.Count;
		
		for(int i=0;i<cnt;i++) {
			_dataList[i] = null;
		}
		
		_dataList.Clear();
	}
	
	private void removeObject()
	{
		// DestroyImmediate removes the buttons at once, so OnRefresh can rebuild in the same
		// frame.
		foreach(var tmpObj in _btnList) 
		{
			UIEventListener.Get( tmpObj ).onClick  	-= OnClickMemberList;
			DestroyImmediate(tmpObj);
		}
		
		_btnList.Clear();
		
		GoDragPanel.GetComponent<UIDraggablePanel>().onDragFinished -= OnDragFinished;
		DestroyImmediate(GoDragPanel);
		GoDragPanel = null;
		_grid = null;
		
		// A new panel is made from DummyScrolGO under dummyScroll and placed at a fixed local
		// position. Its grid and drag handler are then wired up again.
		GoDragPanel = (GameObject) NGUITools.AddChild(DummyScrolGO, dummyScroll);
		GoDragPanel.name = "Button";
		GoDragPanel.SetActive(true);
		GoDragPanel.transform.localPosition = new Vector3(-322, 108, -9);
		_grid = GoDragPanel.GetComponent<UIGrid>();
		GoDragPanel.GetComponent<UIDraggablePanel>().onDragFinished += OnDragFinished;
	}
	
	/// <summary>
	/// Used from OnDestroy. Destroy here is deferred rather than immediate, and the drag panel
	/// itself is left alone.
	/// </summary>
	private void destroyObject()
	{
		foreach(var tmpObj in _btnList) 
		{
			UIEventListener.Get( tmpObj ).onClick  	-= OnClickMemberList;
			Destroy(tmpObj);
		}
		
		_btnList.Clear();
	}
	
	#endregion
	
	#region 각종 개별 레이블
	/// <summary>
	/// Template for the scroll panel, set from outside this class. It is copied once in Awake and
	/// again on each removeObject.
	/// </summary>
	public GameObject DummyScrolGO;
	private GameObject dummyScroll;
	
	/// <summary>
	/// The mail form, found as child "Tap3"; its three labels hold the title and body text that get
	/// checked and sent.
	/// </summary>
	private GameObject 	mailTab;
	private UILabel _mailName;
	private UILabel _mailTitle;
	private UILabel _mailText;
	
	#endregion
}
