/*
 * Runs an NGUI guild panel with three parts: a paged, draggable list of guilds, a detail area for
 * one chosen guild with action buttons that depend on context, and a create tab with an emblem
 * picker. Awake finds child widgets by name, subscribes to GuildEventDispatcher events and asks
 * SMSendManager for page 0. Server replies come back as events; the handlers read the guild list
 * from UserDataManager and add or rebuild buttons. setOwnerTab picks an OwnerTabButtonType,
 * setOwnerTabButton sets the buttons for that type, and OnClickButton switches on the same type to
 * act. OnDestroy removes the subscriptions and clears the shared guild list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using Model.UserData.vo;
using Util;

public class VGuildJoinTab : MonoBehaviour 
{

	/// <summary>
	/// Chooses which bottom tab switchTabType shows: JoinTap for LIST, CreateTap for CREATE.
	/// </summary>
	private enum GuildTabType{
		LIST,
		CREATE
		
	}
	/// <summary>
	/// Chosen by setOwnerTab, then read by setOwnerTabButton for labels and visibility and by
	/// OnClickButton for actions, so all three must agree. TYPE_04 hides both buttons, and its
	/// click branches do nothing.
	/// </summary>
	public enum OwnerTabButtonType{
		TYPE_01,	// else
		TYPE_02,	// 길드 창시자
		TYPE_03,	// 길드 신청 가입
		TYPE_04,
		TYPE_05    // 부길드 장
	}
	private GuildTabType _tabType;
	/// <summary>
	/// Player country ID, read once in Awake; used in create-tab background sprite names and passed
	/// to every emblem button.
	/// </summary>
	private int _userContyType;	// 유저의 국가
	/// <summary>
	/// Keeps its previous value when setOwnerTab assigns nothing: no guild, no pending request and
	/// an empty list. Starts as TYPE_01.
	/// </summary>
	private OwnerTabButtonType _buttonType;
	/// <summary>
	/// Guild shown in the detail area; null means none is selected. It is set by list clicks, by a
	/// search result, or by setOwnerTab to _guildList[0] when the player belongs to a guild.
	/// </summary>
	private VoUdGuild _currentData;
	private string _msg = string.Empty;
	/// <summary>
	/// Stays null until OnChangeGuildMsg sends a message; OnRefresh copies it to the label only
	/// when it is non-null.
	/// </summary>
	private string _noticeMsg = null;
	/// <summary>
	/// Panel x when the list is scrolled fully left. The start value -158 matches the x that
	/// removeObject gives a rebuilt panel. setListTab overwrites it on page 0, and OnDragFinished
	/// and SetSearchList use it.
	/// </summary>
	private float _tmpX = -158f;
	
	#region UI object
	/// <summary>
	/// Filled once in Awake; CommonUtil lookups search these arrays by name, so widgets created
	/// later are not in them.
	/// </summary>
	private UILabel[]			_lbs=null;
	private UIImageButton[]		_btns=null;
	private UISprite[]			_sprs=null;
	private UIInput[]			_ipts=null;
	private UIPanel[]			_pns=null;

	/// <summary>
	/// The list returned by UserDataManager, fetched again on each list event; list buttons take
	/// their data from it by position.
	/// </summary>
	private List<VoUdGuild>		_guildList=null;
	/// <summary>
	/// List buttons in grid order. Its count tells setListTab how many guilds already have buttons.
	/// </summary>
	private List<GameObject>	_btnList=null;
	/// <summary>
	/// Emblem buttons, added in index order 43 down to 1, so the last element is emblem 1.
	/// </summary>
	private List<GameObject>	_btnList2=null;
	
	
	// main obj
	private GameObject 	_goJoinTab				= null;
	private GameObject 	_goCreateTab			= null;
	
	// own
	private UILabel		_txtOwnGuildName		= null;
	private UILabel		_txtOwnGuildContry		= null;
	private UILabel		_txtOwnGuildLeader		= null;
	private UILabel		_txtOwnGuildMember		= null;
	private UILabel		_txtOwnGuildMesg		= null;
	private UILabel		_txtOwnGuildLevel		= null;
	private UISprite	_sprOwnGuildMark		= null;
	private UISprite	_sprOwnGuildMarkBg		= null;
	private UISprite	_sprOwnGuildMarkLevel	= null;
	
	
	private UIImageButton _btn1					= null;
	private UIImageButton _btn2					= null;
	private UILabel		_txtBtn1Label			= null;
	private UILabel		_txtBtn2Label			= null;

	/// <summary>
	/// Templates for the country and member-count lines; ConvTagMsg fills them in setOwnerTab.
	/// </summary>
	private string		_templeteStr01			= string.Empty;
	private string		_templeteStr02			= string.Empty;
	
	/// <summary>
	/// Localized button captions; the number in each name does not match the button type that uses
	/// it (TYPE_02 shows Type4, for example).
	/// </summary>
	private string		_btn2LabelType1			= string.Empty;
	private string		_btn2LabelType2			= string.Empty;
	private string		_btn2LabelType3			= string.Empty;
	private string		_btn2LabelType4			= string.Empty;
	private string		_btn2LabelType5			= string.Empty;
	#endregion
	#region Drag and drop
	public GameObject 	GODragPanel				= null;		// drap and drop panel
	public GameObject 	GODragGrid				= null; 	// drag and drop grid
	
	private UIDraggablePanel	_panel			= null;
	private UIGrid				_grid			= null;
	private int					_currentPageIndex = 0;
	private int					_maxPage 		= 0;
	private UILabel 			_txtTemp1		= null;
	private UILabel 			_txtTemp2		= null;
	/// <summary>
	/// Fires when a drag ends; it only moves the page index and sends the request. New buttons are
	/// appended later, when OnReciveListData runs.
	/// </summary>
	public void OnDragFinished()
	{
		
		// Triggers when the panel is dragged left past _tmpX minus (content width - 580). Example:
		// _tmpX -158 and content width 1200 give a threshold of -778, so x = -800 requests the
		// next page. With _maxPage 3, only pages 1 and 2 can be requested this way.
		if(GODragPanel.transform.localPosition.x < _tmpX-(_panel.bounds.size.x-580f) && _currentPageIndex+1 < _maxPage)
		{
			_currentPageIndex++;
			SMSendManager.GetInstance().RequestGuildList(_currentPageIndex);
			Debug.Log("OnDragFinished");
		}
		
	}
	#endregion
		
	#region Big />
	/// <summary>
	/// Hidden by setOwnerTab when no guild is selected.
	/// </summary>
	public GameObject		GuildMarkGO				= null;		
	#endregion
	#region guildcreattab
	public GameObject 	GOCreateTabDragPanel		= null;		// drap and drop panel

	private UIDraggablePanel	_panelCreateTab			= null;
	private UIGrid				_gridCreateTab			= null;
	private UIImageButton 		_btnCreate				= null;
	private UIImageButton 		_btnCancel				= null;
	private UISprite			_sprCreateContyType		= null;
	private UISprite			_sprCreateEm			= null;
	private UILabel				_txtCreateName			= null;
	private UILabel				_txtCreateMsg			= null;
	
	/// <summary>
	/// Inactive clone of the drag panel made in Awake. removeObject clones it again to replace the
	/// destroyed list panel.
	/// </summary>
	private GameObject			dummyScroll				= null;
	public GameObject 			SlotParentGO			= null;

	/// <summary>
	/// Emblem index sent with the create request; set to 1 by addEmblem and resetCreatTab to match
	/// the "em01" preview.
	/// </summary>
	private int					_selectedEmblemIndex	= 0;

	#endregion

	#region SET TEST API

	// 스크롤 리스트 만들기.
	private void Awake() 
	{
		// Order matters here: both lists must exist before addEmblem fills _btnList2, and the
		// widget arrays must be filled before any lookup by name.
		_btnList=new List<GameObject>();
		_btnList2=new List<GameObject>();
		_lbs 			= gameObject.GetComponentsInChildren<UILabel>();
		_btns 			= gameObject.GetComponentsInChildren<UIImageButton>();
		_sprs			= gameObject.GetComponentsInChildren<UISprite>();
		_ipts			= gameObject.GetComponentsInChildren<UIInput>();
		_pns			= gameObject.GetComponentsInChildren<UIPanel>();

		_goJoinTab 				= GameObject.Find("JoinTap");
		_goCreateTab 			= GameObject.Find("CreateTap");
		
		
		_txtOwnGuildName 		= CommonUtil.GetInstance().GetLabel(_lbs,"own_UI_GROUPNAME");
		_txtOwnGuildContry 		= CommonUtil.GetInstance().GetLabel(_lbs,"own_UI_GROUPJOIN_COUNTRY");
		_txtOwnGuildMember 		= CommonUtil.GetInstance().GetLabel(_lbs,"own_UI_GROUPJOIN_NUMBER");
		_txtOwnGuildLeader 		= CommonUtil.GetInstance().GetLabel(_lbs,"own_UI_LeaderName");
		_txtOwnGuildMesg		= CommonUtil.GetInstance().GetLabel(_lbs,"own_GuildMassage");
		_txtOwnGuildLevel 		= CommonUtil.GetInstance().GetLabel(_lbs, "own_GuildLevel");
		_txtTemp1 		= CommonUtil.GetInstance().GetLabel(_lbs,"UI_NONE_GUILD");
		_txtTemp2		= CommonUtil.GetInstance().GetLabel(_lbs, "UI_NONE_CREATE_GUILD");
		
		_txtBtn1Label	= CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPJOIN_BTN_APPLY");
		_txtBtn2Label	= CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPJOIN_BTN_CREATE");
		
		_sprOwnGuildMark		= CommonUtil.GetInstance().GetSprite(_sprs,"own_GuildMark");
		_sprOwnGuildMarkBg		= CommonUtil.GetInstance().GetSprite(_sprs, "own_GroupMARKBG");
		_sprOwnGuildMarkLevel	= CommonUtil.GetInstance().GetSprite(_sprs, "own_GuildLevelMark");
		
		_btn1					= CommonUtil.GetInstance().GetImgButton(_btns,"btn1");
		_btn2					= CommonUtil.GetInstance().GetImgButton(_btns,"btn2");
		
		UIEventListener.Get(_btn1.gameObject).onClick+=OnClickButton;
		UIEventListener.Get(_btn2.gameObject).onClick+=OnClickButton;
		
		// 검색 버튼
		UIEventListener.Get(CommonUtil.GetInstance().GetImgButton(_btns,"CorpsSearchBtn").gameObject).onClick+=OnClickButton;
		UIEventListener.Get(CommonUtil.GetInstance().GetInput(_ipts,"CorpsInputBtn").gameObject).onClick+=OnClickButton;
		

		// Captions and templates are read before SetLang localizes the collected labels.
		_btn2LabelType1			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_BTN_APPLY");
		_btn2LabelType2			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_BTN_CREATE");
		_btn2LabelType3			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_BTN_CANCEL");
		_btn2LabelType4			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_BTN_QUIT");
		_btn2LabelType5			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_BTN_LEAVEWORD");
		
		_templeteStr01			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_COUNTRY");
		_templeteStr02			= GameDataManager.GetInstance().GetLang("UI_GROUPJOIN_NUMBER");
		
		GameDataManager.GetInstance().SetLang(_lbs);
		
		// 길드 리시브
		GuildEventDispatcher.GetInstance().OnReciveGuildList		+= OnReciveListData;
		// Every dispatcher handler added here has a matching removal in OnDestroy, so the
		// singleton stops calling into this component once it is destroyed.
		GuildEventDispatcher.GetInstance().OnReciveGuildRequest		+= OnResultGuildRequest;
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestCancle += OnResultGuildCancle;
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestExit += OnResultGuildExit;
		GuildEventDispatcher.GetInstance().OnReciveGuildCreate		+= OnResultGuildCreate;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned		+= OnBannedGuild;
		GuildEventDispatcher.GetInstance().OnReciveGuildJoinAccept	+= OnReciveGuildJoinAccept;
		GuildEventDispatcher.GetInstance().OnReciveGuildJoinRefuse	+= OnReciveGuildJoinRefuse;
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefresh += OnRefresh;
		GuildEventDispatcher.GetInstance().OnReciveGuildSearchList	+= OnGuildSearch;	// 길드 검색
		
		// ui 정보 요청
		SMSendManager.GetInstance().RequestGuildList(_currentPageIndex);		//	리스트 
		
		// drop and drap
		_panel 								= GODragPanel.GetComponent<UIDraggablePanel>();
		_grid 								= GODragGrid.GetComponent<UIGrid>();
		// Drag paging is tied to this panel; SetSearchList unhooks it, and removeObject hooks it
		// onto the replacement panel.
		_panel.onDragFinished 				+= OnDragFinished;
		// The clone copies the panel as it is now and is kept inactive as a template for
		// removeObject.
		dummyScroll							= (GameObject)NGUITools.AddChild(SlotParentGO, GODragPanel);
		dummyScroll.SetActive(false);
		
		// 길드 가입 유저의 국가
		
		_userContyType = UserDataManager.GetInstance().Player.GetEcountryTypeID();
		
		#region guildcreattab
		// 길드 드랍테스트
		_panelCreateTab 					= GOCreateTabDragPanel.GetComponent<UIDraggablePanel>();
		// The create tab's grid is taken from the same object as its draggable panel, and
		// addEmblem repositions it once the emblem buttons exist.
		_gridCreateTab 						= GOCreateTabDragPanel.GetComponent<UIGrid>();
		_btnCreate							= CommonUtil.GetInstance().GetImgButton(_btns,"GuildCreateBtn");
		_btnCancel 							= CommonUtil.GetInstance().GetImgButton(_btns,"GuildCancelBtn");
		UIEventListener.Get(_btnCreate.gameObject).onClick					+= OnClickCreateTab;
		UIEventListener.Get(_btnCancel.gameObject).onClick 					+= OnClickCreateTab;
		_sprCreateContyType					= CommonUtil.GetInstance().GetSprite(_sprs,"CountryMark");
		_sprCreateEm						= CommonUtil.GetInstance().GetSprite(_sprs,"GuildMark");
		// Same preview as resetCreatTab. With country 2, the background becomes "GroupMARKBG02".
		_sprCreateEm.spriteName 			= "em01";
		_sprCreateContyType.spriteName 	= "GroupMARKBG0"+_userContyType.ToString();
		_txtCreateName						= CommonUtil.GetInstance().GetLabel(_lbs,"lbl_name");
		_txtCreateMsg						= CommonUtil.GetInstance().GetLabel(_lbs,"lbl_msg");
		addEmblem();
		#endregion
		// The component starts on the list tab; the create tab is shown only through btn2 in
		// TYPE_01.
		_tabType = GuildTabType.LIST;
		switchTabType();
	}
	
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Mirrors Awake. Destroying list and emblem buttons and clearing the shared guild list means
	/// the next panel starts with no buttons and no guilds.
	/// </summary>
	void OnDestroy(){
		Debug.Log("Destroy");
		GuildEventDispatcher.GetInstance().OnReciveGuildList		-= OnReciveListData;
		GuildEventDispatcher.GetInstance().OnReciveGuildRequest		-= OnResultGuildRequest;
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestCancle -= OnResultGuildCancle;
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestExit -= OnResultGuildExit;
		GuildEventDispatcher.GetInstance().OnReciveGuildCreate		-= OnResultGuildCreate;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned		-= OnBannedGuild;
		GuildEventDispatcher.GetInstance().OnReciveGuildJoinAccept 	-= OnReciveGuildJoinAccept;
		GuildEventDispatcher.GetInstance().OnReciveGuildJoinRefuse	-= OnReciveGuildJoinRefuse;
		GuildEventDispatcher.GetInstance().OnReciveGuildSearchList	-= OnGuildSearch;	// 길드 검색
		GuildEventDispatcher.GetInstance().OnReciveGuildMemberListRefresh -= OnRefresh;

		UIEventListener.Get(_btn1.gameObject).onClick-=OnClickButton;
		UIEventListener.Get(_btn2.gameObject).onClick-=OnClickButton;
		
		_lbs 					= null;
		_btns 					= null;
		_sprs					= null;
		_goJoinTab 				= null;
		_goCreateTab 			= null;
		
		_txtOwnGuildName 		= null;
		_txtOwnGuildContry 		= null;
		_txtOwnGuildMember 		= null;
		_txtOwnGuildLeader 		= null;
		_txtOwnGuildMesg		= null;
		_txtOwnGuildLevel 		= null;
		_txtTemp1 		= null;
		_txtTemp2 		= null;
		
		GuildMarkGO				= null;
		_sprOwnGuildMark		= null;
		_sprOwnGuildMarkBg		= null;
		_sprOwnGuildMarkLevel	= null;
		
		_btn1					= null;
		_btn2					= null;

		_currentPageIndex		= 0;
		
		// Must run before _btnList is set to null, because it loops over that list.
		DestroyObject();
		_btnList				= null;
		
		_panel 					= null;
		_grid					= null;
		_ipts					= null;

		#region guildcreattab
		UIEventListener.Get(_btnCreate.gameObject).onClick					-= OnClickCreateTab;
		UIEventListener.Get(_btnCancel.gameObject).onClick 					-= OnClickCreateTab;
		_panelCreateTab 						= null;
		_gridCreateTab 						= null;
		_btnCreate							= null;
		_btnCancel 							= null;
		_sprCreateContyType					= null;
		_sprCreateEm						= null;
		_txtCreateName						= null;
		_txtCreateMsg						= null;
		// Must run before _btnList2 is set to null for the same reason.
		removeEmblem();
		_btnList2								=null;
		
		dummyScroll							= null;
		SlotParentGO							= null;
		#endregion
		
		UserDataManager.GetInstance().Guild.GetGuildList().Clear();
	}
	#endregion

	#region Recive
	/// <summary>
	/// Shows the success popup, works out the owner area again, and passes 19 to the large popup's
	/// refresh action, as the exit and create handlers do.
	/// </summary>
	public void OnReciveGuildJoinAccept(){
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_JOIN_GUILD_SUCESS"),string.Empty,null);
		setOwnerTab();
		UIEventDispatcher.GetInstance().OnRefreshLargePopupBtnAction(19);
	}
	public void OnReciveGuildJoinRefuse(){
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_JOIN_GUILD_FAILED"),string.Empty,null);
		UIEventDispatcher.GetInstance().OnRefreshLargePopupBtnAction(19);
	}

	/// <summary>
	/// Shows the banned message and then closes the whole large popup.
	/// </summary>
	public void OnBannedGuild(){
		
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_BANNED_GUILD"),string.Empty,null);
		PopupEventDispatcher.GetInstance().CloseLargePopActiont();
	}
	#endregion
	#region EventClick
	/// <summary>
	/// Dispatches on the clicked object's name. Create sends the trimmed name, the untrimmed
	/// message and the emblem index, and only if checkCreateGuild passes.
	/// </summary>
	public void OnClickCreateTab(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1,false);
		
		switch(go.name){
		    
		case "GuildCreateBtn":
			if(checkCreateGuild()){
				
				SMSendManager.GetInstance().RequestGuildCreate(_txtCreateName.text.Trim(), _txtCreateMsg.text, _selectedEmblemIndex);
			}
				
			break;
			
		case "GuildCancelBtn":
			
			_tabType = GuildTabType.LIST;
			switchTabType();
			break;
		}
	}
	
	/// <summary>
	/// Callback of the leave-confirm popup; OnResultGuildExit handles the server reply.
	/// </summary>
	private void deleteGuild(){
		
		SMSendManager.GetInstance().RequestGuildSecession();
	}
	
	/// <summary>
	/// Shared handler for btn1, btn2, the search button and the search input. The type switch acts
	/// only on the btn1 and btn2 names, so search clicks pass through it to the name check below. A
	/// click on the input field matches nothing.
	/// </summary>
	public void OnClickButton(GameObject go){
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1,false);
		
		switch(_buttonType){
		case OwnerTabButtonType.TYPE_01:
			if(go.name == "btn1"){
				// Passing true makes a failed check show its error popup.
				if(checkGuildJoin(true))
					SMSendManager.GetInstance().RequestGuildRequest(_currentData.OwnerGuildID);
			}else if(go.name == "btn2"){
				_tabType = GuildTabType.CREATE;
				switchTabType();
			}

			break;
		case OwnerTabButtonType.TYPE_02:
		
			// In TYPE_02 only btn2 (quit) is visible, so btn1 is not handled.
			if(go.name == "btn2"){
				if(checkGuildExit()){
					_msg = GameDataManager.GetInstance().GetLang("UI_GuildOutTIP");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,_msg,string.Empty,deleteGuild);
				}
			}
			break;
		case OwnerTabButtonType.TYPE_03:
			
			if(go.name == "btn2")
			{	// 가입 대기중 취소버튼
				SMSendManager.GetInstance().RequestGuildReqeustCancel();
			}
			break;
		case OwnerTabButtonType.TYPE_04:
		
			if(go.name == "btn1"){
			}else if(go.name == "btn2"){
				
			}

			break;
		case OwnerTabButtonType.TYPE_05:
			// In TYPE_05, btn1 is quit behind the leave check and confirm popup. btn2 opens an
			// input popup filled with the player's guild message, and OnChangeGuildMsg receives
			// the result.
			if(go.name == "btn1"){
				
				if(checkGuildExit()){
					_msg = GameDataManager.GetInstance().GetLang("UI_GuildOutTIP");
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1,_msg,string.Empty,deleteGuild);
				}
			}else if(go.name == "btn2"){
				
				PopupEventDispatcher.GetInstance().InputMsgPopupOpenAction(GameDataManager.GetInstance().GetLang("UI_MSGBOX_MESSAGE_TITLE"),UserDataManager.GetInstance().Guild.GetPlayerGuild().GuildMessage,OnChangeGuildMsg);
			}

			break;
		}
		// 검색
		if(go.name == "CorpsSearchBtn"){
			string str = CommonUtil.GetInstance().GetInput(_ipts,"CorpsInputBtn").text;
			if(str.Length == 0){			
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_CORPS_ERROR2_GL"),string.Empty,null);
				return;
			}
			SMSendManager.GetInstance().RequestGuildSearch(str);
		}
	}
	#endregion
	/// <summary>
	/// A search result replaces the paged list with one button and stops drag paging.
	/// </summary>
	public void OnGuildSearch(VoUdGuild guild){
		
		// ResetList empties _btnList, and SetSearchList adds the found guild to it.
		ResetList();
		SetSearchList(guild);
	}

	/// <summary>
	/// Destroys the list buttons but keeps the panel, unlike removeObject; _guildList is left
	/// unchanged.
	/// </summary>
	public void ResetList()
	{
		for(int i = 0 ; i < _btnList.Count ; i ++)
		{
			UIEventListener.Get(_btnList[i].gameObject).onClick-=OnClickList;
			DestroyImmediate(_btnList[i].gameObject);
			_btnList[i]				= null;
		}
		_btnList.Clear();
	}
	
	/// <summary>
	/// A null result returns before anything else, so after ResetList the list stays empty. Drag
	/// paging stays unhooked until removeObject builds a new panel after an exit or create.
	/// </summary>
	public void SetSearchList(VoUdGuild guild){
		
		if(guild == null){
			Debug.Log("SetSearchList data is null");
			return;
		}
		
		_panel.onDragFinished 				-= OnDragFinished;
		
		GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/GuildListBtn"));
		
		if (go != null && GODragGrid != null)
		{
			Transform t			= go.transform;
			t.parent			= GODragGrid.transform;
			t.localPosition		= Vector3.zero;
			t.localRotation		= Quaternion.identity;
			t.localScale		= Vector3.one;
			go.layer				= GODragGrid.layer;
			
			// Making the grid the radio root lets only one list button be checked at a time.
			go.GetComponent<UICheckbox>().radioButtonRoot = GODragGrid.transform;
		}
		
		go.name=					"BtnGuildList";
		UIEventListener.Get(go).onClick+=OnClickList;
		if(_btnList == null){
			
			_btnList=new List<GameObject>();
		}
		// 리스트에 추가 해주고 스크롤 세팅
		_btnList.Add(go);
		
		VBtnGuildList vbtn=go.AddComponent<VBtnGuildList>();
		vbtn.SetData(guild);
		_grid.Reposition();
		
		// 첫번째 위치로 만들어줌 왼쪽에 서 스크롤 끝까지 가도록..
		GODragPanel.transform.localPosition = new Vector3(_tmpX,GODragPanel.transform.localPosition.y,GODragPanel.transform.localPosition.z);
		// Resets the clip offset to 0 to match the panel moved back to _tmpX.
		Vector4 vec4 = GODragPanel.GetComponent<UIPanel>().clipRange;
		
		vec4.x = 0f;
		
		GODragPanel.GetComponent<UIPanel>().clipRange = vec4;

		// The found guild becomes the selection, and setOwnerTab then chooses the buttons for it.
		_currentData = guild;
		setOwnerTab();
	}
	
	/// <summary>
	/// Messages over 100 characters are refused; exactly 100 is accepted. The label changes only
	/// when the refresh event reaches OnRefresh.
	/// </summary>
	public void OnChangeGuildMsg(string msg){
		
		if(msg.Length > 100)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_GUILD_MESSAGE_LEN_ERR"),string.Empty,null);
			return;
		}
		SMSendManager.GetInstance().RequestGuildNoticeChange(msg);
		_noticeMsg = msg;
	}

	public 	void OnRefresh() {
		if(_noticeMsg != null)
			_txtOwnGuildMesg.text = _noticeMsg;
	}
	
	/// <summary>
	/// If the clicked button holds no data, the previous selection is kept.
	/// </summary>
	public void OnClickList(GameObject go){
		
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1,false);

		VBtnGuildList vbtnGuildList=go.GetComponent<VBtnGuildList>();
		_currentData = (vbtnGuildList.GetData() == null)?_currentData:vbtnGuildList.GetData();

		if(_currentData != null){
			setOwnerTab();
		}
	}
	
	// event call
	public void OnReciveListData(){
		
		// Handles every page reply; the shared list already holds all guilds received so far, in
		// order.
		_guildList=UserDataManager.GetInstance().Guild.GetGuildList();
		
		// 리스트 맥스 계산($총길드수-(페이지당 표시될 길드수 8)) 
		_maxPage 	= UserDataManager.GetInstance().Guild.GetTotalPage();
		// The total is treated as a guild count and split into pages of 8, rounding up: 17 gives
		// ceil(2.125) = 3, and 0 gives 1.
		_maxPage 	= (_maxPage == 0)?1:(int)Math.Ceiling(_maxPage/8f);
		
		// Later pages only append buttons and leave the selection alone.
		if(_currentPageIndex == 0 ){	// 첫 페이지로 넘어올때만 오너 정보 갱신함
			setOwnerTab();
		}
		
		setListTab();
		
	}
	
	/// <summary>
	/// Request and cancel replies only work out the owner area again from the new request state.
	/// </summary>
	public void OnResultGuildRequest(){
		
		setOwnerTab();
	}
	public void OnResultGuildCancle(){
		
		setOwnerTab();
	}
	/// <summary>
	/// Rebuilds from scratch: removeObject replaces the panel, and clearing the shared list lets
	/// setListTab start from zero buttons. The selection and page are reset, then page 0 is
	/// requested.
	/// </summary>
	public void OnResultGuildExit(){
		UIEventDispatcher.GetInstance().OnRefreshLargePopupBtnAction(19);
		
		removeObject();
		
		UserDataManager.GetInstance().Guild.GetGuildList().Clear();
		
		_currentData = null;
		_currentPageIndex = 0;
		
		SMSendManager.GetInstance().RequestGuildList(_currentPageIndex);
		
		Debug.Log("OnResultGuildExit");
	}
	/// <summary>
	/// Same rebuild as an exit, after switching back to the list tab.
	/// </summary>
	public void OnResultGuildCreate(){
		
		_tabType = GuildTabType.LIST;
		switchTabType();
		UIEventDispatcher.GetInstance().OnRefreshLargePopupBtnAction(19);
		removeObject();
		
		UserDataManager.GetInstance().Guild.GetGuildList().Clear();
		
		_currentData = null;
		_currentPageIndex = 0;
		// ui 정보 요청
		SMSendManager.GetInstance().RequestGuildList(_currentPageIndex);
		
		Debug.Log("OnResultGuildCreate");
	}
	#region override
	// 하단 탭 변경
	void switchTabType(){
		
		// Opening CREATE resets the name and message to localized defaults, the scroll position
		// and the emblem choice each time.
		switch(_tabType){
			
		case GuildTabType.LIST:
			
			_goJoinTab.SetActive(true);
			_goCreateTab.SetActive(false);
			break;
			
		case GuildTabType.CREATE:
			
			_goJoinTab.SetActive(false);
			_goCreateTab.SetActive(true);
			
			_txtCreateName.text = GameDataManager.GetInstance().GetLang("UI_GUILD_TITLE_INIT");
			_txtCreateMsg.text = GameDataManager.GetInstance().GetLang("UI_GUILD_MESSAGE_INIT");
			GOCreateTabDragPanel.GetComponent<UIDraggablePanel>().ResetPosition();
			resetCreatTab();
			break;
		}
		
		
	}
	#endregion
	#region setdata
	void setOwnerTab(){
		
		// Both null-selection cases come first, so the later branches that read
		// _currentData.OwnerGuildID run only with a selection. With no guild (ID -1), a pending
		// request gives TYPE_03, and no request with a non-empty list gives TYPE_01.
		if(_currentData == null && UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
		{
			VoUdGuildRequest request = UserDataManager.GetInstance().Guild.GetPlayerGuildRequest();

			// 플레이어 길드 없음 - 길드 있는지 확인 - 길드 없음
			if(request == null)
			{
				// 미가입자 리스트 있음
				if(_guildList.Count > 0)
				{
					_buttonType=OwnerTabButtonType.TYPE_01;
				}
			}
			else
			{
				_buttonType=OwnerTabButtonType.TYPE_03;
			}
		}
		else if(_currentData == null && UserDataManager.GetInstance().Player.GetOwnerGuildID() != -1)
		{
			// 리스트의 첫번째 배열에 플레이어 길드가 있음
			_currentData = _guildList[0];
			// Player in a guild and nothing selected: the first list entry is taken as the
			// player's guild. A title with IsChangeMessage 1 gives TYPE_05; any other title gives
			// TYPE_02.
			if(GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).IsChangeMessage == 1)
			{
				_buttonType=OwnerTabButtonType.TYPE_05;	// 부관리자
			}
			else
			{
				_buttonType = OwnerTabButtonType.TYPE_02;	// 관리자 버튼
			}
		}
		else if(_currentData != null && UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
		{
			// 길드 가입 신청
			VoUdGuildRequest request = UserDataManager.GetInstance().Guild.GetPlayerGuildRequest();
			// A selection with no guild gives TYPE_03 when it is the requested guild and TYPE_01
			// otherwise.
			if(request != null && _currentData.OwnerGuildID == request.OwnerGuildID)
			{
				_buttonType=OwnerTabButtonType.TYPE_03;
			}
			else
			{
				_buttonType=OwnerTabButtonType.TYPE_01;
			}
		}
		else if(_currentData.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID() && GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).IsChangeMessage == 1)
		{
			// The selected guild is the player's own and the title allows message changes.
			_buttonType=OwnerTabButtonType.TYPE_05;	// 부관리자
		}
		else if(_currentData.OwnerGuildID == UserDataManager.GetInstance().Player.GetOwnerGuildID())
		{
			// The player's own guild, with a title that cannot change the message.
			_buttonType=OwnerTabButtonType.TYPE_02;
		}
		else
		{
			// Any other guild while the player is in a guild: no buttons.
			_buttonType=OwnerTabButtonType.TYPE_04;
		}

		// With no selection, only the name and message are blanked; the country, member, leader
		// and level labels keep their last text.
		if(_currentData == null)
		{
			GuildMarkGO.SetActive(false);
			_txtTemp1.gameObject.SetActive(true);
			_txtOwnGuildMesg.text			= string.Empty;
			_txtOwnGuildName.text			= string.Empty;
		}
		else
		{
			GuildMarkGO.SetActive(true);
			_txtTemp1.gameObject.SetActive(false);
			_txtOwnGuildName.text			= _currentData.GuildName;
			// The lang key is built from the country ID: 3 gives "FORCE_0003_NAME".
			_txtOwnGuildContry.text			= CommonUtil.GetInstance().ConvTagMsg(_templeteStr01,GameDataManager.GetInstance().GetLang("FORCE_000" + _currentData.ECountryTypeID + "_NAME"));
			_txtOwnGuildMember.text			= CommonUtil.GetInstance().ConvTagMsg(_templeteStr02,_currentData.MemberCount.ToString(),_currentData.MaxMemberCount.ToString());
			_txtOwnGuildLeader.text			= _currentData.MasterNickName;
			_txtOwnGuildMesg.text			= _currentData.GuildMessage;
			_txtOwnGuildLevel.text			= _currentData.Level.ToString();
			
			// Mark IDs are padded to two digits: 7 gives "em07", 12 gives "em12".
			_sprOwnGuildMark.spriteName		= "em" + string.Format("{0:D2}",_currentData.EGuildMarkID);
			_sprOwnGuildMarkBg.spriteName	= "GroupMARKBG0" + _currentData.ECountryTypeID;	//국가
			
			// Mark levels 0 and 1 hide the level sprite; level 3 shows "GroupLevel_0003".
			if(_currentData.MarkLevel < 2)
			{
				_sprOwnGuildMarkLevel.gameObject.SetActive(false);
			}
			else
			{
				_sprOwnGuildMarkLevel.gameObject.SetActive(true);
				_sprOwnGuildMarkLevel.spriteName= "GroupLevel_00" + string.Format("{0:D2}",_currentData.MarkLevel);	// 마크 레벨
			}
		}

		setOwnerTabButton();	// 하단 버튼 세팅
	}


	/// <summary>
	/// TYPE_01 shows apply only when checkGuildJoin(false) passes, with no popup, and always shows
	/// create. TYPE_02 shows quit, and TYPE_03 shows cancel, both on btn2. TYPE_05 shows quit on
	/// btn1 and leave word on btn2.
	/// </summary>
	void setOwnerTabButton(){
		
		switch(_buttonType){
			
		case OwnerTabButtonType.TYPE_01:
			if(checkGuildJoin(false))
			{
				_btn1.gameObject.SetActive(true);
			}
			else
			{
				_btn1.gameObject.SetActive(false);
			}
			_btn2.gameObject.SetActive(true);
			_txtBtn1Label.text = _btn2LabelType1;
			_txtBtn2Label.text = _btn2LabelType2;
			
			
			break;
			
		case OwnerTabButtonType.TYPE_02:
			_btn1.gameObject.SetActive(false);
			_btn2.gameObject.SetActive(true);
			_txtBtn2Label.text = _btn2LabelType4;
			
			
			break;
			
		case OwnerTabButtonType.TYPE_03:
			_btn1.gameObject.SetActive(false);
			_btn2.gameObject.SetActive(true);
			_txtBtn2Label.text = _btn2LabelType3;
			
			
			break;
			
		case OwnerTabButtonType.TYPE_04:
			_btn1.gameObject.SetActive(false);
			_btn2.gameObject.SetActive(false);
			
			break;
		case OwnerTabButtonType.TYPE_05:
			_btn1.gameObject.SetActive(true);
			_btn2.gameObject.SetActive(true);
			_txtBtn1Label.text = _btn2LabelType4;
			_txtBtn2Label.text = _btn2LabelType5;

			break;
		}

	}

	// 리스트 탭 리스트 세팅
	void setListTab(){
		
		// Appends buttons only for guilds that have none yet. Example: 8 buttons and 16 guilds
		// give range 8 and count 8, so the new buttons hold guilds 8 to 15. If the counts are
		// equal, existing buttons keep their data; if there are fewer guilds than buttons, the
		// loop does not run.
		int count = _guildList.Count;
		
		if(count == 0)
		{
			// Shows the empty-list label when no guilds were received.
			_txtTemp2.gameObject.SetActive(true);
		}
		else
		{
			_txtTemp2.gameObject.SetActive(false);
		}
		
		if(_btnList.Count == count)	// 리스트 중복 방지
		{
			
			return;
		}
		
		int range			= _btnList.Count;
		count				-= range;
		
		for (int i					= 0; i < count; i ++ )
		{
			GameObject go			= (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/GuildListBtn"));
			if (go != null && GODragGrid != null)
			{
				Transform t			= go.transform;
				t.parent			= GODragGrid.transform;
				t.localPosition		= Vector3.zero;
				t.localRotation		= Quaternion.identity;
				t.localScale		= Vector3.one;
				go.layer				= GODragGrid.layer;
				
				go.GetComponent<UICheckbox>().radioButtonRoot = GODragGrid.transform;
			}
			
			// Names use the loop index, so each appended page starts again at "BtnGuildList0".
			go.name					= "BtnGuildList" + i;
			UIEventListener.Get(go).onClick+=OnClickList;
			_btnList.Add(go);
			
			VBtnGuildList vbtn		= go.AddComponent<VBtnGuildList>();
			vbtn.SetData(_guildList[range+i]);
			
			
		}
		_grid.Reposition();
		
		// After repositioning page 0, the panel x is recorded as the leftmost point that
		// OnDragFinished measures from.
		if(_currentPageIndex == 0){
			
			_tmpX = GODragPanel.transform.localPosition.x;
		}
		
	}
	
	/// <summary>
	/// Destroys the buttons and the whole drag panel, then clones dummyScroll as a new active panel
	/// named "scroll" at (-158, -69) and hooks drag paging onto it. GameObject.Find finds only
	/// active objects by name, so the new grid must be the active object called "Slot".
	/// </summary>
	void removeObject(){
		
		int count		= _btnList.Count;
		for(int i = 0 ; i < count ; i ++)
		{
			UIEventListener.Get(_btnList[i]).onClick-=OnClickList;
			DestroyImmediate(_btnList[i].gameObject);
			_btnList[i]				= null;
		}
		
		
		_panel.onDragFinished 				-= OnDragFinished;
		
		
		DestroyImmediate(GODragPanel.gameObject);
		GODragPanel				= null;
		_panel						= null;
		GODragGrid				= null;
		_grid						= null;
		
		GODragPanel = (GameObject)NGUITools.AddChild(SlotParentGO, dummyScroll);
		GODragPanel.SetActive(true);
		GODragPanel.transform.localPosition = new Vector3(-158,-69f);
		GODragPanel.name	= "scroll";
		
		_panel 					= GODragPanel.GetComponent<UIDraggablePanel>();
		_panel.onDragFinished 	+= OnDragFinished;
		GODragGrid 				= GameObject.Find("Slot");
		_grid 					= GODragGrid.GetComponent<UIGrid>();
		
		_btnList.Clear();
	}

	/// <summary>
	/// Teardown only: unlike removeObject, it builds no new panel and just drops the references.
	/// </summary>
	void DestroyObject(){
		
		Debug.Log("DestroyObject");
		//   CScrll 파괴
		int count			= _btnList.Count;
		for(int i = 0 ; i < count ; i ++)
		{
			UIEventListener.Get(_btnList[i]).onClick-=OnClickList;
			DestroyImmediate(_btnList[i].gameObject);
			_btnList[i]		= null;
		}
		_btnList.Clear();
		
		GODragPanel				= null;
		GODragGrid				= null;
	}
	#endregion
	
	// 길드 가입 : 버튼 활성화 체크
	private bool checkGuildJoin(bool showmsg){
		// Checks run in order: a selection exists, the country matches (fails silently), the guild
		// has room (ERROR_51404) and no request is pending (ERROR_51403). Popups appear only when
		// showmsg is true. Example: 20 of 20 members returns false.
		bool isJoin = false;
		if(_currentData == null)
		{
			return isJoin;
		}
		
		// 현재 국가 확인
		if(_currentData.ECountryTypeID == UserDataManager.GetInstance().Player.GetEcountryTypeID())
		{
			isJoin = true;
		}
		else
		{
			return false;
		}
		
		// 길드 길원 수 확인
		
		if(_currentData.MemberCount < _currentData.MaxMemberCount)
		{
			isJoin = true;
		}
		else
		{
			if(showmsg)
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_51404"),string.Empty,null);
			return false;
		}
		
		if(UserDataManager.GetInstance().Guild.GetPlayerGuildRequest() == null)
		{
			isJoin = true;
		}
		else
		{
			if(showmsg)
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_51403"),string.Empty,null);
			return false;
		}
		
		return isJoin;
	}
	
	// 길드 탈퇴 : 버튼 활성 체크
	private bool checkGuildExit()
	{
		
		// Leaving is blocked with ERROR_50302 when the player's title ID is 7 and the guild has
		// more than one member; a lone member with that title may leave.
		if(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID == 7 && UserDataManager.GetInstance().Guild.GetPlayerGuild().MemberCount > 1)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50302"),string.Empty,null);
			return false;
		}
		return true;
	}
	
	#region 엠블럼
	private void addEmblem()
	{
		// Creates 43 buttons, indices 43 down to 1, as a radio group. The last one created, emblem
		// 1, is checked to match the "em01" preview.
		for(int i = 43 ; i > 0 ; i -- )
		{

			GameObject go	= (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/EmblemBtn"));
			
			Transform t		= go.transform;
				t.parent			= GOCreateTabDragPanel.transform;
				t.localPosition		= Vector3.zero;
				t.localRotation		= Quaternion.identity;
				t.localScale		= Vector3.one;
				go.layer				= GOCreateTabDragPanel.layer;
			
			go.name = "EmblemBtn"+i;
			go.GetComponent<UICheckbox>().radioButtonRoot = GOCreateTabDragPanel.transform;
			go.GetComponent<UICheckbox>().startsChecked = false;
			UIEventListener.Get(go).onClick 	+= OnClickCreateList;
			
			VBtnEmblemList vBtnGuildList 		= go.AddComponent<VBtnEmblemList>();
			vBtnGuildList.SetIndex(i,_userContyType);
			_btnList2.Add(go);
		}
		
		_btnList2[_btnList2.Count-1].GetComponent<UICheckbox>().isChecked = true;
		_selectedEmblemIndex = 1;
		_gridCreateTab.Reposition();

	}
	
	/// <summary>
	/// Sets the preview to the clicked emblem and stores its index for the create request; the
	/// background sprite comes from the player's country again.
	/// </summary>
	public void OnClickCreateList(GameObject go){
		
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1,false);
		VBtnEmblemList vbtnGuildList	= go.GetComponent<VBtnEmblemList>();
		_sprCreateContyType.spriteName 		= "GroupMARKBG0"+_userContyType.ToString();
		_sprCreateEm.spriteName 			= vbtnGuildList.GetEmblemName();
		_selectedEmblemIndex				= vbtnGuildList.GetIndex();
	}
	
	/// <summary>
	/// Destroys the emblem buttons; only OnDestroy calls it.
	/// </summary>
	private void removeEmblem(){
		int count = _btnList2.Count;
		for(int i = 0 ; i < count ; i ++)
		{
			UIEventListener.Get(_btnList2[i]).onClick-=OnClickCreateList;
			DestroyImmediate(_btnList2[i].gameObject);
			_btnList2[i]				= null;
		}
		
		_btnList2.Clear();
	}

	/// <summary>
	/// Checks emblem 1 again, the last entry in _btnList2, and restores the same preview that Awake
	/// set.
	/// </summary>
	private void resetCreatTab(){
		
		_btnList2[_btnList2.Count-1].GetComponent<UICheckbox>().isChecked = true;
		_sprCreateEm.spriteName 			= "em01";
		_sprCreateContyType.spriteName 	= "GroupMARKBG0" + _userContyType.ToString();
		_selectedEmblemIndex = 1;
	}
	#endregion
	
	// 길드 생성
	// 길드 BIN 테이블 유저 국가 같은지 확인, 유저의 길원수 
	private bool checkCreateGuild(){
		
		// All three checks run on every call, so one click can show several error popups. The
		// result is true only when the name, message and country all pass.
		bool result1 = false;
		bool result2 = false;
		bool result3 = false;
		
		string str1	= _txtCreateName.text;
		string str2 = _txtCreateMsg.text;
		
		str1		= str1.Trim();
		if(str1.Length > 0)
		{
			int byteLen = Encoding.UTF8.GetByteCount(str1);	// 언어별 길이에 따른 바이트수..
			
			// The name is refused only when both limits are exceeded: more than 10 UTF-8 bytes and
			// more than 6 characters in the untrimmed text. "ABCDEFGHIJK" (11 bytes, 11 chars) is
			// refused. A 4-syllable Hangul name (12 bytes, 4 chars) passes.
			if(byteLen > 10 && _txtCreateName.text.Length > 6)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50007"),string.Empty,null);
				result1				= false;

			}
			else
			{
				result1				= true;
			}
		}
		else
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50001"),string.Empty,null);
			result1					= false;
		}
		
		if(str2.Length > 0)
		{
			// The message is not trimmed, so spaces count toward the limit; 1 to 100 characters
			// pass.
			if(str2.Length > 100)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_GUILD_MESSAGE_LEN_ERR"),string.Empty,null);
				result2= false;
				
			}
			else
			{
				result2							= true;
			}
		}
		else
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50005"),string.Empty,null);
			result2				= false;
		}
		
		// A player country ID of 0 blocks guild creation with ERROR_50004.
		if(UserDataManager.GetInstance().Player.GetEcountryTypeID() == 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_50004"),string.Empty,null);
			result3= false;
		}
		else
		{
			result3	= true;
		}
		
		return result1 && result2 && result3;
	}
	
	/// <summary>
	/// Returns true when every character is a Hangul syllable (U+AC00–U+D7A3) or compatibility jamo
	/// (U+3131–U+318E); an empty string returns true.
	/// </summary>
	private bool checkHangul(string str){
		
		bool result = true;
		
		char[]  c=str.ToCharArray();
        foreach(char str_tmp1 in c)
        {	    
			if (('\uAC00' <= str_tmp1 && str_tmp1 <= '\uD7A3') || ('\u3131' <= str_tmp1 && str_tmp1 <= '\u318E'))
         	{     
				
         	}
			else
			{
				result = false;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Disabling the panel destroys its GameObject, so hiding it ends this component's life and
	/// runs OnDestroy's cleanup.
	/// </summary>
	void OnDisable()//삭제
    {
        Destroy(gameObject);
    }
}
