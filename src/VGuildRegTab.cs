/*
 * Shows a guild's pending join requests as generated row buttons beside a detail panel, with
 * accept and refuse buttons for the selected request. Awake finds widgets by name through
 * CommonUtil, requests the request list and subscribes to guild events. Each list or refresh event
 * reloads _dataList from UserDataManager, destroys and rebuilds the rows, then fills the detail
 * panel. _currentData is the selection shared by row clicks, the detail panel and the accept and
 * refuse actions. It is cleared after each action, so the next refresh falls back to the first
 * request.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Model;
using Util;

public class VGuildRegTab : MonoBehaviour
{
	private UIImageButton[] _btns;
	private UILabel[] _lbs;
	private UICheckbox[] _checkBox;
	private UIImageButton _btnAccecpt;
	private UIImageButton _btnRefuse;
	private UILabel _txtLevel;
	private UILabel _txtName;
	private UILabel _txtLocate;
	private UILabel _txtOffice;
	private UILabel _txtMSg;
	private UILabel _txtTotalCount;
	private UILabel _txtNoReq;
	
	private List<VoUdGuildRequest> _dataList;
	
	/// <summary>
	/// Null means no selection: setInforTab then picks the first request, and OnClickBtn ignores
	/// clicks.
	/// </summary>
	private VoUdGuildRequest _currentData;
	public GameObject GOCreateTabDragPanel;
	public GameObject GODragGrid;
	/// <summary>
	/// Tracks the rows created under Tap1/checkbox; nonVisibleList uses it to unhook and destroy
	/// exactly those rows.
	/// </summary>
	public List<UICheckbox> _arrCheckBox ;
	public GameObject _guildReqMember;
	public UIGrid _grid;
	public GameObject RegReqGO;
	
	private void Awake()
	{
		
		_arrCheckBox = new List< UICheckbox >();
		_btns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();
		_checkBox = this.gameObject.GetComponentsInChildren<UICheckbox>();

		_btnAccecpt = Util.CommonUtil.GetInstance().GetImgButton(_btns,"GuildAgreeBtn");
		_btnRefuse = Util.CommonUtil.GetInstance().GetImgButton(_btns,"GuildRefuseBtn");
		
		_txtLevel = Util.CommonUtil.GetInstance().GetLabel(_lbs,"PlayerLevel2");
		_txtName = Util.CommonUtil.GetInstance().GetLabel(_lbs,"PlayerName2");
		_txtLocate = Util.CommonUtil.GetInstance().GetLabel(_lbs,"PlayerLocate");
		_txtOffice = Util.CommonUtil.GetInstance().GetLabel(_lbs,"PlayerOffice");
		_txtMSg = Util.CommonUtil.GetInstance().GetLabel(_lbs,"PlayerMessage");
		_txtTotalCount = Util.CommonUtil.GetInstance().GetLabel(_lbs,"UI_GROUPAPPLICATION_TITLE");
		_txtNoReq = Util.CommonUtil.GetInstance().GetLabel(_lbs,"GuildRegMessage");
		
		SMSendManager.GetInstance().RequestGuildRequestList(0);
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestList += OnRequestList;
		GuildEventDispatcher.GetInstance().OnReciveGuildRegMemberListRefresh += OnRequestList;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned += OnBannedGuild;
		
		_arrCheckBox = new List< UICheckbox >();
		_grid = this.transform.Find("Tap1/checkbox").GetComponent<UIGrid>();
		
		GameDataManager.GetInstance().SetLang(_lbs);
	}

	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// nonVisibleList must run before _arrCheckBox is set to null, because it iterates that list to
	/// destroy the rows.
	/// </summary>
	void OnDestroy()
	{
		GuildEventDispatcher.GetInstance().OnReciveGuildRequestList -= OnRequestList;
		GuildEventDispatcher.GetInstance().OnReciveGuildRegMemberListRefresh -= OnRequestList;
		GuildEventDispatcher.GetInstance().OnReciveGuildBanned -= OnBannedGuild;
		
		if(_btnAccecpt != null){
			UIEventListener.Get(_btnAccecpt.gameObject).onClick -= OnClickBtn;
			_btnAccecpt = null;
		}
		
		if(_btnRefuse != null){
			UIEventListener.Get(_btnRefuse.gameObject).onClick -= OnClickBtn;
			_btnRefuse = null;
		}
		
		nonVisibleList();
		
		_btns = null;
		_lbs = null;
		_checkBox = null;
		
		_txtLevel = null;
		_txtName = null;
		_txtLocate = null;
		_txtOffice = null;
		_txtMSg = null;
		_txtTotalCount = null;
		_txtNoReq = null;
		
		RegReqGO = null;
		
		for (int i=0; i<_arrCheckBox.Count; i++) {
			_arrCheckBox[i] =null;
		}
		_arrCheckBox = null;

	}
	
	/// <summary>
	/// Shows the localized ban message, then closes the large popup.
	/// </summary>
	public void OnBannedGuild()
	{
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("UI_BANNED_GUILD"),string.Empty,null);
		PopupEventDispatcher.GetInstance().CloseLargePopActiont();
	}
	
	public void OnRequestList()
	{
		_dataList = UserDataManager.GetInstance().Guild.GetGuildRequestList();
		setListTab();
		setInforTab();
	}
	
	public void OnClickBtn(GameObject go)
	{
		// Both actions need a selected request and a guild title whose IsRequestAccept is not 0.
		if(_currentData==null) return;
		
		if(GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).IsRequestAccept == 0) {
			//권한없음 에러
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("ERROR_51202"),string.Empty,null);
			return;
		}
		
		switch(go.name)
		{
		case "GuildAgreeBtn":
			EffectSoundManager.GetInstance ().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
			SMSendManager.GetInstance().RequestGuildReqeustAccept(_currentData.OwnerGuildRequestID);
			// Clearing the selection makes the next list refresh fall back to the first request
			// instead of the one just handled.
			_currentData = null;
			break;
		case "GuildRefuseBtn":
			EffectSoundManager.GetInstance ().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
			SMSendManager.GetInstance().RequestGuildReqeustRefuse(_currentData.OwnerGuildRequestID);
			_currentData = null;
			break;
		}
	}
	
	public void OnClickList(GameObject go)
	{
		// Each row carries its request in VBtnGuildRegList; a click on a row without data changes
		// nothing.
		VoUdGuildRequest data = go.GetComponent<VBtnGuildRegList>().GetData();
		if(data!=null){
			EffectSoundManager.GetInstance ().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1);
			_currentData = data;
			setInforTab();
		}
	}
	
	private void setListTab()
	{
		int regCount = _dataList.Count;
		// With no requests, the list container and both action buttons are hidden and the
		// no-request message is shown instead.
		if(regCount == 0){
			RegReqGO.SetActive(false);
			_btnAccecpt.gameObject.SetActive(false);
			_btnRefuse.gameObject.SetActive(false);
			_txtNoReq.gameObject.SetActive(true);
		}else{
			RegReqGO.SetActive(true);
			_btnAccecpt.gameObject.SetActive(true);
			_btnRefuse.gameObject.SetActive(true);
			_txtNoReq.gameObject.SetActive(false);
			
			UIEventListener.Get(_btnAccecpt.gameObject).onClick += OnClickBtn;
			UIEventListener.Get(_btnRefuse.gameObject).onClick += OnClickBtn;
		}
		
		// The title is the localized template with the request count inserted by ConvTagMsg.
		_txtTotalCount.text = Util.CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GROUPAPPLICATION_TITLE"),regCount);
		
		// Old rows are removed before new ones are built, so row indexes line up with _dataList:
		// GuildRegMemberBtn1 holds _dataList[0] and sits at _arrCheckBox[0].
		nonVisibleList();

		if(regCount>0){
			for (int ii=0; ii<regCount; ii++) {
				
				GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/GuildRegMemberBtn"))as GameObject;
				go.transform.parent = transform.Find("Tap1/checkbox");
				go.name = "GuildRegMemberBtn"+(ii+1);
				go.transform.localScale = new Vector3(1f,1f,1f);
				_arrCheckBox.Add(go.GetComponent<UICheckbox >());
				// All rows share one radio root, so only one row can be checked at a time.
				_arrCheckBox[ii].radioButtonRoot = transform.Find("Tap1/checkbox");	
				UIEventListener.Get(go).onClick += OnClickList;
				go.GetComponent<VBtnGuildRegList>().SetData(_dataList[ii]);
				go.transform.localPosition = new Vector3(0f,0f,-1f);
				
			}
			_grid.repositionNow = true;	
			// The first row starts checked to match setInforTab's default choice of _dataList[0].
			_arrCheckBox[0].startsChecked = true;
		}
	}
	
	private void nonVisibleList(){
		// Does nothing while the grid has no children. Otherwise each row is unhooked and
		// destroyed immediately, so it is gone before new rows are added in the same call.
		if(_grid.transform.childCount ==0) return ;
		for (int i=0; i<_arrCheckBox.Count; i++) {
			UIEventListener.Get(_arrCheckBox[i].gameObject).onClick -= OnClickList;
			DestroyImmediate(_arrCheckBox[i].gameObject) ;
		}
		_arrCheckBox.Clear();

	}
	
	private void setInforTab ()
	{
		if(_dataList.Count>0){
			// Keeps an existing selection, otherwise uses the first request. The location reads as
			// the localized city name, a dot and the position id.
			_currentData = _currentData ?? _dataList[0];
			_txtLevel.text = _currentData.Level.ToString() ;
			_txtName.text = _currentData.Name;
			_txtLocate.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(_currentData.ECityID).Name) +"."+ _currentData.EObjectPositionID.ToString();
			_txtOffice.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPlayerTitleData(_currentData.EPlayerTitleID).Name);
			_txtMSg.text = string.Empty;
		}else{
			_txtLevel.text =string.Empty;
			_txtName.text =string.Empty;
			_txtLocate.text =string.Empty;
			_txtOffice.text =  string.Empty;
			_txtMSg.text = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Disabling the panel destroys it, which runs OnDestroy and its cleanup.
	/// </summary>
	private void OnDisable()
	{
		Destroy(gameObject);
	}

}
