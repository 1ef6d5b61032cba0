/*
 * A guild notice and opinion board panel: it finds its buttons and labels under fixed child paths
 * in Awake, hooks one shared click handler and three guild dispatcher events, then in Start
 * requests the current notice. Dispatcher callbacks refresh the cached guild (_ug) and redraw
 * either the notice area or a four-row page of opinions. Clicks route by GameObject name through
 * OnClickEvent, which opens the compose popup (Tap3), sends a notice or opinion, deletes the
 * selected opinion, or pages the list. Disabling the panel destroys it, and OnDestroy removes
 * every handler it added.
 */
using UnityEngine;
using System.Collections.Generic;
using Model.UserData.vo;
using Util;

public class VGuildNoticeTab : MonoBehaviour {
	
	private GameObject _tab3;

	private GameObject _btnAlter;
	private GameObject _btnNotice;
	private GameObject _btnAdd;
	private GameObject _btnAdd2;
	private GameObject _btnDel2;
	private GameObject _btnSend;
	private GameObject _btnCancel;
	/// <summary>
	/// Four fixed row buttons for one page of opinions; their names end in 1 to 4, which
	/// OnClickEvent parses back into an index into _ol.
	/// </summary>
	private GameObject[] _list;
	private GameObject _left;
	private GameObject _right;

	private UILabel _sender;
	private UILabel _time;
	private UILabel _text;

	private UILabel _popTitle;
	private UILabel _popText;

	private UILabel _listPage;

	private UILabel[] _tabLbl;
	/// <summary>
	/// Set only in NoticeUpdate, so ShowNotice, PopOpen and listInit read whatever guild was last
	/// fetched there.
	/// </summary>
	private VoUdGuild _ug;
	private List<VoUdGuildMemberOpinion> _ol;
	/// <summary>
	/// Opinion picked by clicking a row; reset to null on each list redraw and read by the delete
	/// button.
	/// </summary>
	private VoUdGuildMemberOpinion _od;

	/// <summary>
	/// 1 means editing the guild notice and 2 means writing a new opinion; set by the button that
	/// opened the popup and read by PopOpen and SendBtn.
	/// </summary>
	private int _writeType;
	/// <summary>
	/// One-based page number; page n covers opinions from offset (n-1)*4.
	/// </summary>
	private int _curPage;

	/// <summary>
	/// Lookups run here so every field exists before Start and before any dispatcher callback.
	/// </summary>
	void Awake(){
		BtnInit();
		LblInit();
		_tab3 = this.transform.Find("Tap3").gameObject;
		
		GuildEventDispatcher.GetInstance().OnReciveGuildNoticeInfo += GuildInfo;
		GuildEventDispatcher.GetInstance().OnReciveGuildNoticeUpdate += NoticeUpdate;
		GuildEventDispatcher.GetInstance().OnReciveGuildListUpdate += listInit;
	}


	private void LblInit() {
		_sender = this.transform.Find("Tap1/NOTICE/LabelSystem/UI_NOTICE_SENDER").GetComponent<UILabel>();
		_time = this.transform.Find("Tap1/NOTICE/LabelSystem/UI_NOTICE_SENDDAY").GetComponent<UILabel>();
		_text = this.transform.Find("Tap1/NOTICE/GUILD_NOTICE/GUILD_NOTICE_LABEL5").GetComponent<UILabel>();

		_popTitle = this.transform.Find("Tap3/Button/Input1").GetComponentInChildren<UILabel>();
		_popText = this.transform.Find("Tap3/Button/Input3").GetComponentInChildren<UILabel>();


		// Each label found here gets its text from the language table keyed by its own GameObject
		// name, so label names double as text keys.
		_tabLbl = this.GetComponentsInChildren<UILabel>();

		foreach(UILabel l in _tabLbl) {
			l.text = GameDataManager.GetInstance().GetLang(l.gameObject.name);
		}

		_listPage = this.transform.Find("Tap2/lb_page").GetComponent<UILabel>();

	}

	private void BtnInit() {
		_btnAlter = this.transform.Find("Tap1/NOTICE/Button/UI_GUILDNOTICE_BTN").gameObject;
		_btnNotice = this.transform.Find("Tap1/NOTICE/Button/UI_GUILDNOTICE_BTN2").gameObject;
		_btnAdd = this.transform.Find("Tap2/UI_GUILDNOTICE_BTN3").gameObject;
		_btnAdd2 = this.transform.Find("Tap2/GuildMasterBtn/UI_GUILDNOTICE_BTN4").gameObject;
		_btnDel2 = this.transform.Find("Tap2/GuildMasterBtn/UI_GUILDNOTICE_BTN5").gameObject;
		_btnSend = this.transform.Find("Tap3/Button/SendBtn").gameObject;
		_btnCancel = this.transform.Find("Tap3/Button/CancelBtn").gameObject;
		_list = new GameObject[4];
		_list[0] = this.transform.Find("Tap2/ScrollPanel/ScrollBTN/MailBtn1").gameObject;
		_list[1] = this.transform.Find("Tap2/ScrollPanel/ScrollBTN/MailBtn2").gameObject;
		_list[2] = this.transform.Find("Tap2/ScrollPanel/ScrollBTN/MailBtn3").gameObject;
		_list[3] = this.transform.Find("Tap2/ScrollPanel/ScrollBTN/MailBtn4").gameObject;
		_left = this.transform.Find("Tap2/BackPageBtn").gameObject;
		_right = this.transform.Find("Tap2/NextPageBtn").gameObject;

		
		UIEventListener.Get(_btnAlter).onClick += OnClickEvent;
		UIEventListener.Get(_btnNotice).onClick += OnClickEvent;
		UIEventListener.Get(_btnAdd).onClick += OnClickEvent;
		UIEventListener.Get(_btnAdd2).onClick += OnClickEvent;
		UIEventListener.Get(_btnDel2).onClick += OnClickEvent;
		UIEventListener.Get(_btnSend).onClick += OnClickEvent;
		UIEventListener.Get(_btnCancel).onClick += OnClickEvent;
		UIEventListener.Get(_list[0]).onClick += OnClickEvent;
		UIEventListener.Get(_list[1]).onClick += OnClickEvent;
		UIEventListener.Get(_list[2]).onClick += OnClickEvent;
		UIEventListener.Get(_list[3]).onClick += OnClickEvent;

		UIEventListener.Get(_left).onClick += OnClickEvent;
		UIEventListener.Get(_right).onClick += OnClickEvent;


	}

	
	// Use this for initialization
	void Start () {
		
		_curPage = 1;
		_tab3.SetActive(false);

		// Players whose guild title has ManageNotice 0 never see the notice edit button.
		if(GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).ManageNotice == 0) {
			_btnAlter.SetActive(false);
		}
		DeleteAuthorized(false);

		SMSendManager.GetInstance().RequestGetGuildNotice();
	}

	/// <summary>
	/// True shows the master add and delete buttons in place of the plain add button; the two
	/// layouts never show together.
	/// </summary>
	private void DeleteAuthorized (bool flg) {

		_btnAdd.SetActive(!flg);
		_btnAdd2.SetActive(flg);
		_btnDel2.SetActive(flg);

	}

	private void GuildInfo () {
		// Runs first so _ug is current before listInit reads its opinion count.
		NoticeUpdate();

		listInit();
	}

	private void ShowNotice() {

		_sender.text = _ug.NoticeWriter;
		_text.text = _ug.GuildNotice;
		
		// Notice time is Java epoch milliseconds, formatted with the language-table pattern under
		// CONV_DATE_TIME3.
		_time.text = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_ug.NoticeTime).ToString(GameDataManager.GetInstance().GetLang("CONV_DATE_TIME3"));
	}



	private void listInit () {
		// Any redraw drops the row selection and hides delete until a row is picked again.
		DeleteAuthorized(false);
		_od = null;

		_ol = UserDataManager.GetInstance().Guild.GetOpinionList();
		
		// Rows beyond the fetched list are hidden, so a page with 2 opinions shows rows 1 and 2
		// only.
		for(int i=0; i<4; i++) {
			if(_ol.Count > i) {
				_list[i].SetActive(true);
				_list[i].GetComponent<UICheckbox>().isChecked = false;
				_list[i].transform.Find("UI_MAIL_TITLE_24").GetComponent<UILabel>().text = _ol[i].Title;
				_list[i].transform.Find("UI_MAIL_SENDER").GetComponent<UILabel>().text = _ol[i].NickName;
				_list[i].transform.Find("UI_MAIL_TIME").GetComponent<UILabel>().text = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_ol[i].InsertTime).ToString(GameDataManager.GetInstance().GetLang("CONV_DATE_TIME3"));
			} else {
				_list[i].SetActive(false);
			}
		}

		// Rounds OpinoinSize/4 up: 9 opinions gives 2 + 1 = 3 pages; zero opinions still reads as
		// page 1 of 1.
		int pageCount = (_ug.OpinoinSize / 4) + ( (_ug.OpinoinSize % 4) == 0 ? 0 : 1);

		if(pageCount == 0) {
			pageCount = 1;
		}

		_listPage.text = _curPage + "/" + pageCount;

		// Back shows only from page 2 on, and Next only while a later page exists.
		if(_curPage < 2) {
			_left.SetActive(false);
		} else {
			_left.SetActive(true);
		}

		if(_curPage < pageCount) {
			_right.SetActive(true);
		} else {
			_right.SetActive(false);
		}

	}


	/// <summary>
	/// OnClickEvent
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		if(go.name == "UI_GUILDNOTICE_BTN2") {
			ShowNotice();
		} else if (go.name == "UI_GUILDNOTICE_BTN"){
			_writeType = 1;
			PopOpen();
		} else if (go.name == "UI_GUILDNOTICE_BTN3" || go.name == "UI_GUILDNOTICE_BTN4") {
			_writeType = 2;
			PopOpen();
		} else if (go.name == "UI_GUILDNOTICE_BTN5") {
			// Sends the selected opinion's ID with the current page; the delete button appears
			// only after a row click granted rights.
			SMSendManager.GetInstance().RequestDeleteGuildOpinion(_od.OwnerGuildMemberOpinionID, _curPage);
		} else if (go.name == "SendBtn") {

			if(_writeType == 1) {
				// Rejects text that still equals its placeholder (the language text keyed by the
				// label's name) or holds nothing but spaces, e.g. "   ".
				if (_popText.text != GameDataManager.GetInstance().GetLang(_popText.name) && _popText.text.Replace(" ",string.Empty).Length >0 ) {
					// The popup closes only after a valid send; on failure it stays open behind
					// the warning.
					SMSendManager.GetInstance().RequestGetGuildNotice(_popText.text);
					_tab3.SetActive(false);
				} else {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("GUILD_NOTICE_LABEL5"),string.Empty,null);					
				}
				
			} else if (_writeType == 2) {

				// Title is checked before body, so at most one warning shows per press.
				if (_popTitle.text == GameDataManager.GetInstance().GetLang(_popTitle.name) || _popTitle.text.Replace(" ",string.Empty).Length ==0 ) {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("GUILD_NOTICE_LABEL4"),string.Empty,null);

				} else if (_popText.text == GameDataManager.GetInstance().GetLang(_popText.name) || _popText.text.Replace(" ",string.Empty).Length == 0 ) {
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0,GameDataManager.GetInstance().GetLang("GUILD_NOTICE_LABEL5"),string.Empty,null);					

				} else {
	
					SMSendManager.GetInstance().RequestNewGuildOpinion(_popTitle.text,_popText.text,_curPage);
					_tab3.SetActive(false);
				}
			}
			

		} else if (go.name == "CancelBtn") {
			_tab3.SetActive(false);

		} else if (go.name.IndexOf("MailBtn") == 0) {
			// "MailBtn3" gives Substring(7) = "3", so index 2 of the current page.
			int i = int.Parse(go.name.Substring(7))-1;
			_od = _ol[i];
			_sender.text = _od.NickName;
			_time.text = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_od.InsertTime).ToString(GameDataManager.GetInstance().GetLang("CONV_DATE_TIME3"));
			_text.text = _od.Contents;
			
			// Delete rights come from a title with ManageOpinion 1 or from being the opinion's
			// author.
			if(GameDataManager.GetInstance().GetGuildTitle(UserDataManager.GetInstance().Guild.GetPlayerGuildMember().EGuildTitleID).ManageOpinion == 1 || UserDataManager.GetInstance().Guild.GetPlayerGuildMember().OwnerGuildMemberID == _od.OwnerGuildMemberID) {
				DeleteAuthorized(true);
			} else {
				DeleteAuthorized(false);
			}

		} else if (go.name == "BackPageBtn") {
			_curPage--;
			// Page 3 requests 4 opinions from offset (3-1)*4 = 8.
			SMSendManager.GetInstance().RequestOpinionList((_curPage-1)*4,4);
		} else if (go.name == "NextPageBtn") {
			_curPage++;
			SMSendManager.GetInstance().RequestOpinionList((_curPage-1)*4,4);
		}
	}

	private void PopOpen() {
		_tab3.SetActive(true);

		// Popup labels are reset to their language text each time it opens, clearing any previous
		// input.
		foreach(UILabel l in _tab3.transform.GetComponentsInChildren<UILabel>()) {
			l.text = GameDataManager.GetInstance().GetLang(l.gameObject.name);
		}

		BoxCollider box = this.transform.Find("Tap3/Button/Input1").GetComponent<BoxCollider>();

		if(_writeType == 1) {
			// The title input's collider z is made positive for notice mode and negative for
			// opinion mode; it is only ever negated, keeping its size.
			if(box.center.z < 0f) {
				box.center = new Vector3(box.center.x, box.center.y, -box.center.z);
			}

			box.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_GROUPMEMBER_NOTICE");
			
			// Prefills the body only when the shown text is non-blank, copying _ug.GuildNotice
			// rather than the label, which may show an opinion.
			if(_text.text.Replace(" ", string.Empty ).Length > 0) {
				_popText.text = _ug.GuildNotice;
			}
		} else if (_writeType == 2) {
			if(box.center.z > 0f) {
				box.center = new Vector3(box.center.x, box.center.y, -box.center.z);
			}
		}



	}

	private void NoticeUpdate () {
		_ug = UserDataManager.GetInstance().Guild.GetPlayerGuild();
		ShowNotice();
		
	}
	
	private void OnDisable()
	{
		// Hiding the panel destroys it outright, so it is never reused after being disabled.
		Destroy(this.gameObject);
	}
	
	void OnDestroy()
	{
		GuildEventDispatcher.GetInstance().OnReciveGuildNoticeInfo -= GuildInfo;
		GuildEventDispatcher.GetInstance().OnReciveGuildNoticeUpdate -= NoticeUpdate;
		GuildEventDispatcher.GetInstance().OnReciveGuildListUpdate -= listInit;
		// Removal matches by target and method, so this new delegate over OnClickEvent undoes each
		// subscription made in BtnInit.
		UIEventListener.VoidDelegate voidDele = OnClickEvent;
		
		UIEventListener.Get(_btnAlter).onClick -= voidDele;
		UIEventListener.Get(_btnNotice).onClick -= voidDele;
		UIEventListener.Get(_btnAdd).onClick -= voidDele;
		UIEventListener.Get(_btnAdd2).onClick -= voidDele;
		UIEventListener.Get(_btnDel2).onClick -= voidDele;
		UIEventListener.Get(_btnSend).onClick -= voidDele;
		UIEventListener.Get(_btnCancel).onClick -= voidDele;
		UIEventListener.Get(_list[0]).onClick -= voidDele;
		UIEventListener.Get(_list[1]).onClick -= voidDele;
		UIEventListener.Get(_list[2]).onClick -= voidDele;
		UIEventListener.Get(_list[3]).onClick -= voidDele;
		UIEventListener.Get(_left).onClick -= voidDele;
		UIEventListener.Get(_right).onClick -= voidDele;

	}  
}
