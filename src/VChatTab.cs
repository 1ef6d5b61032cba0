/*
 * Runs the chat window. It mirrors the shared chat and system message lists from UserDataManager
 * as clickable label prefabs on two panels. Tab and type buttons switch which messages show and
 * how new ones are sent, and item showcase messages are packed into a string array. Awake caches
 * components, localized strings and click hooks; Start creates labels for messages already stored
 * and then subscribes to the network chat event, which adds one label per received message and
 * redraws. Every button and label click goes to OnClickEvent, which branches on the clicked
 * object's name, while two ints hold the view filter and the send mode.
 */
using System;
using System.Collections.Generic;
using EventDispatcher;
using Model.GameData.vo;
using Model.UserData.vo;
using UnityEngine;
using Util;

public class VChatTab : MonoBehaviour
{
	private UILabel[] _lbs = null;
	private UISprite[] _sps = null;
	/// <summary>
	/// Input field holding the text to send; Update reselects it after Enter so typing can
	/// continue.
	/// </summary>
	private UIInput _lbChatInPutLabel = null;
	/// <summary>
	/// Shows the current send mode name, and in whisper mode its text is the receiver nick that
	/// EnterBtn copies into ReceiveNick, so an empty text there blocks sending.
	/// </summary>
	private UILabel _lbChatTypeLabel = null;

	/// <summary>
	/// Name entry field in the ChatUserName panel; OkBtn copies its text into the chat type label
	/// as the whisper target.
	/// </summary>
	private UILabel _lbNameInputLabel = null;

	private UIImageButton[] _imgBtns = null;
	private UIButton[] _btns = null;

	/// <summary>
	/// Group of send-type buttons, toggled by ChatJumptBtn and by each type button and tracked by
	/// _isJumpVisible.
	/// </summary>
	private GameObject _goJumpBtnGrop = null;
	private GameObject _goChatUserName = null;

	//채팅 패널, 시스템 패널
	private GameObject _ChatPanel = null;
	/// <summary>
	/// System message panel, shown only when the view type is 5; _ChatPanel holds every other kind
	/// of message.
	/// </summary>
	private GameObject _ChatPanel2 = null;
	private string _strERROR_20001 = null;
	private string _strERROR_20002 = null;
	private string _strERROR_20003 = null;
	private string _strERROR_20004 = null;
	private string _strERROR_20005 = null;
	private string _strERROR_20006 = null;
	private string _strERROR_20007 = null;
	private string _strERROR_20008 = null;
	private string _strERROR_20009 = null;
	private string _strERROR_20010 = null;
	private string _strERROR_20011 = null;
	private string _strERROR_20012 = null;
	private string _strERROR_20013 = null;
	string _strUI_CHATTING_ERROR1 = null;
	string _strERROR_CHAT_MYSELF = null;
	//채팅창 타입명
	string _strUI_CHAT_TYPE_1 = null;
	string _strUI_CHAT_TYPE_2 = null;
	string _strUI_CHAT_TYPE_5 = null;
	string _strUI_CHAT_TYPE_7 = null;
	//채팅타입없이 뿌리는 채팅타입
	private int _chatViewType;
	//타입별 입력방식
	private int _chatInputType;
	//채팅 시간체크
	private float _timeA = 0f;
	//점프버튼
	private bool _isJumpVisible = false;
	//초기화 기준점
	private int _basePosY;
	//기준 Line간격
	private int _baseLine1Width;
	//자랑하기 기준 Line 간격
	private int _baseLine2Width;
	//자랑하기 아이템 팝업
	GameObject boastPopup;

	/// <summary>
	/// Labels on _ChatPanel, capped at 50 by removing index 0; SetChatLabels rebinds label i to
	/// ChatMsgList entry i, so the two lists are read by the same index.
	/// </summary>
	private List<VChatLabel> _chatLabels;
	/// <summary>
	/// Same as _chatLabels for system messages on _ChatPanel2, read against SysMsgList.
	/// </summary>
	private List<VChatLabel> _sysLabels;
	/// <summary>
	/// Set when the whisper target came from clicking a chat label, so CloseBtn keeps that target
	/// instead of clearing it; OkBtn and CloseBtn reset it.
	/// </summary>
	private bool isNickClick = false;

	/// <summary>
	/// Caches child components, localized strings and click listeners; it must run before Start,
	/// which relies on the label lists and panels set up here.
	/// </summary>
	private void Awake()
	{
		// Layout constants: the newest label sits at y -365 and each older shown label 45 units
		// higher.
		_basePosY = -365;
		_baseLine1Width = 45;
		_baseLine2Width = 50;

		// Only one showcase popup variant is used: the jewel variant when Config.Update_Jewelry is
		// set, which also makes ShowBoastItem fill the jewel socket labels; the other variant is
		// hidden.
		if (Config.Update_Jewelry) {
			boastPopup = transform.Find("BoastItemPopupJewel").gameObject;

			boastPopup.transform.parent.Find("BoastItemPopup").gameObject.SetActive(false);
		} else {
			boastPopup = transform.Find("BoastItemPopup").gameObject;

			boastPopup.transform.parent.Find("BoastItemPopupJewel").gameObject.SetActive(false);
		}

		_lbs = gameObject.GetComponentsInChildren<UILabel>();

		// Found by global name, so one object called InputBtn must be in the scene; its click is
		// hooked here and unhooked in OnDestroy.
		_lbChatInPutLabel = GameObject.Find("InputBtn").GetComponent<UIInput>();
		_sps = GetComponentsInChildren<UISprite>();
		UIEventListener.Get(_lbChatInPutLabel.gameObject).onClick += OnClickEvent;

		_lbNameInputLabel = CommonUtil.GetInstance().GetLabel(_lbs, "NameInputLabel");

		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_goJumpBtnGrop = GameObject.Find("JumpBtn");
		_goChatUserName = GameObject.Find("ChatUserName");

		_lbChatTypeLabel = CommonUtil.GetInstance().GetLabel(_lbs, "ChatTypeLabel");

		_isJumpVisible = false;

		_ChatPanel = transform.Find("Tap/Chat").gameObject;
		_ChatPanel2 = transform.Find("Tap/Chat2").gameObject;

		_chatLabels = new List<VChatLabel>();
		_sysLabels = new List<VChatLabel>();

		//GM 아이콘 온오프 처리
		if (UserDataManager.GetInstance().IsGameMaster > 0)
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "ChatTypeBtnGM").gameObject.SetActive(true);
		else
			CommonUtil.GetInstance().GetImgButton(_imgBtns, "ChatTypeBtnGM").gameObject.SetActive(false);

		
		// Error and tab name texts are looked up once here; the tab names are written back to
		// _lbChatTypeLabel whenever the send mode changes.
		_strERROR_20001 = GameDataManager.GetInstance().GetLang("ERROR_20001");
		_strERROR_20002 = GameDataManager.GetInstance().GetLang("ERROR_20002");
		_strERROR_20003 = GameDataManager.GetInstance().GetLang("ERROR_20003");
		_strERROR_20004 = GameDataManager.GetInstance().GetLang("ERROR_20004");
		_strERROR_20005 = GameDataManager.GetInstance().GetLang("ERROR_20005");
		_strERROR_20006 = GameDataManager.GetInstance().GetLang("ERROR_20006");
		_strERROR_20007 = GameDataManager.GetInstance().GetLang("ERROR_20007");
		_strERROR_20008 = GameDataManager.GetInstance().GetLang("ERROR_20008");
		_strERROR_20009 = GameDataManager.GetInstance().GetLang("ERROR_20009");
		_strERROR_20010 = GameDataManager.GetInstance().GetLang("ERROR_20010");
		_strERROR_20011 = GameDataManager.GetInstance().GetLang("ERROR_20011");
		_strERROR_20012 = GameDataManager.GetInstance().GetLang("ERROR_20012");
		_strERROR_20013 = GameDataManager.GetInstance().GetLang("ERROR_20013");
		_strUI_CHAT_TYPE_1 = GameDataManager.GetInstance().GetLang("UI_CHAT_TYPE_1");
		_strUI_CHAT_TYPE_2 = GameDataManager.GetInstance().GetLang("UI_CHAT_TYPE_2");
		_strUI_CHAT_TYPE_5 = GameDataManager.GetInstance().GetLang("UI_CHAT_TYPE_5");
		_strUI_CHAT_TYPE_7 = GameDataManager.GetInstance().GetLang("UI_CHAT_TYPE_7");
		_strUI_CHATTING_ERROR1 = GameDataManager.GetInstance().GetLang("UI_CHATTING_ERROR1");

		_strERROR_CHAT_MYSELF = GameDataManager.GetInstance().GetLang("ERROR_CHAT_MYSELF");
		// Localizes every child label found above before the windows are hidden.
		GameDataManager.GetInstance().SetLang(_lbs);

		// Start state: send-type group, whisper name panel and showcase popup all hidden.
		_goJumpBtnGrop.SetActive(_isJumpVisible);
		_goChatUserName.SetActive(false);
		boastPopup.SetActive(false);
		AddEvent();
	}
	/// <summary>
	/// Disabling the window destroys it, so OnDestroy's cleanup runs and a new instance must be
	/// created to show chat again.
	/// </summary>
	void OnDisable()
	{

		Destroy(gameObject);
	}

	/// <summary>
	/// Routes clicks of every image button, button and the showcase popup to OnClickEvent, which
	/// tells them apart by object name.
	/// </summary>
	private void AddEvent()
	{
		foreach (UIImageButton go in _imgBtns)
		{
			UIEventListener.Get(go.gameObject).onClick += OnClickEvent;
		}
		foreach (UIButton go in _btns)
		{
			UIEventListener.Get(go.gameObject).onClick += OnClickEvent;
		}
		UIEventListener.Get(boastPopup).onClick += OnClickEvent;
	}

	/// <summary>
	/// Handles one received message: obj only chooses the panel, and the text comes from the last
	/// entry of the matching UserDataManager list, so that list must already hold the new message.
	/// A label prefab is created, parented, hooked, capped at 50, and the active view is redrawn.
	/// </summary>
	private void OnScReceiveChatMsgEvent(VoUdChatMsg obj)
	{
		GameObject obj1 = Instantiate(Resources.Load("Prefabs/lb_chatMsg")) as GameObject;
		// Player chat (-1), GM chat (0), room invitations (301, 302), item showcases (600) and 700
		// go to the chat panel; any other IsSystem value goes to the system panel.
		VChatLabel chatLabel = obj1.GetComponent<VChatLabel>();
		//일반채팅일때
		if (obj.IsSystem == -1 || obj.IsSystem == 0 || obj.IsSystem == 301 || obj.IsSystem == 302 || obj.IsSystem == 600 || obj.IsSystem == 700)
		{
			if (!_ChatPanel)
			{
				return;
			}
			// An empty list means there is nothing to bind, so the handler returns before touching
			// the label.
			int chatSize1 = UserDataManager.GetInstance().ChatMsgList.Count;
			if (chatSize1 == 0)
			{
				return;
			}

			chatLabel.ChatData = UserDataManager.GetInstance().ChatMsgList[chatSize1 - 1];
			obj1.transform.parent = _ChatPanel.transform;
			// Scale 21 is used for every label prefab, here and in Start.
			obj1.transform.localScale = new Vector3(21f, 21f, 0f);
			UIEventListener.Get(obj1).onClick += OnClickEvent;

			_chatLabels.Add(obj1.GetComponent<VChatLabel>());
			// The oldest label at index 0 is unhooked before it is destroyed so no listener stays
			// on it. Example: the 51st label removes label 0 and the list returns to 50.
			if (_chatLabels.Count > 50)
			{
				UIEventListener.Get(_chatLabels[0].gameObject).onClick -= OnClickEvent;
				Destroy(_chatLabels[0].gameObject);
				_chatLabels.RemoveAt(0);
			}
		}
		else
		{
			if (!_ChatPanel2)
			{
				return;
			}
			int chatSize1 = UserDataManager.GetInstance().SysMsgList.Count;
			if (chatSize1 == 0)
			{
				return;
			}

			chatLabel.ChatData = UserDataManager.GetInstance().SysMsgList[chatSize1 - 1];
			obj1.transform.parent = _ChatPanel2.transform;
			obj1.transform.localScale = new Vector3(21f, 21f, 0f);
			UIEventListener.Get(obj1).onClick += OnClickEvent;

			_sysLabels.Add(obj1.GetComponent<VChatLabel>());
			if (_sysLabels.Count > 50)
			{
				UIEventListener.Get(_sysLabels[0].gameObject).onClick -= OnClickEvent;
				Destroy(_sysLabels[0].gameObject);
				_sysLabels.RemoveAt(0);
			}
		}

		//지역 채팅창에 들어올 리스트들
		if (_chatViewType == 5)
		{
			// View type 5 (system tab) redraws the system panel; every other view redraws the chat
			// panel with its filter.
			SetSysLabels();
		}
		else
		{
			SetChatLabels();
		}
	}

	/// <summary>
	/// 라벨을 재뿌린다.
	/// </summary>
	private void SetSysLabels()
	{
		// Shows only the system panel and rebinds and repositions the system labels from newest to
		// oldest.
		_ChatPanel.SetActive(false);
		_ChatPanel2.SetActive(true);

		int chatSize = UserDataManager.GetInstance().SysMsgList.Count;
		int ObjSize = _sysLabels.Count;
		if (chatSize == 0)
		{
			return;
		}
		int li = 0;
		int yLi = 0;
		// Walks from the newest message down; yLi counts placed labels, so position follows
		// display order. Example: with 3 messages, index 2 goes to y -365, index 1 to -320, index
		// 0 to -275.
		for (int i = chatSize - 1; i >= 0; i--)
		{
			if (i > ObjSize - 1)
			{
				return;
			}

			_sysLabels[i].InitLabel();
			// Turning the object off and on before binding makes Unity call OnEnable on its
			// components again.
			_sysLabels[i].gameObject.SetActive(false);
			_sysLabels[i].gameObject.SetActive(true);
			_sysLabels[i].ChatData = UserDataManager.GetInstance().SysMsgList[i];
			_sysLabels[i].SetLabel();
			_sysLabels[i].gameObject.transform.localPosition = new Vector3(0, _basePosY + yLi * _baseLine1Width, 0);
			yLi++;
		}
	}

	/// <summary>
	/// 라벨을 재뿌린다.
	/// </summary>
	private void SetChatLabels()
	{
		// Shows only the chat panel; every label is first hidden, then only those passing the view
		// filter are shown and stacked, so hidden labels leave no gap.
		_ChatPanel2.SetActive(false);
		_ChatPanel.SetActive(true);

		int chatSize = UserDataManager.GetInstance().ChatMsgList.Count;
		int ObjSize = _chatLabels.Count;
		if (chatSize == 0)
		{
			return;
		}
		int li = 0;
		int yLi = 0;
		//채팅을 뒤에서부터 뿌린다. 최신것만 채우니까
		for (int i = chatSize - 1; i >= 0; i--)
		{
			if (i > ObjSize - 1)
			{
				return;
			}

			_chatLabels[i].InitLabel();
			// Hidden by default; one of the branches below shows it again.
			_chatLabels[i].gameObject.SetActive(false);
			//전체채팅기준
			if (_chatViewType == 1)
			{
				// View type 1 (all) shows every label; other views show a label only when its
				// ChatData.ChatType equals the view type.
				_chatLabels[i].gameObject.SetActive(true);
				_chatLabels[i].ChatData = UserDataManager.GetInstance().ChatMsgList[i];
				_chatLabels[i].SetLabel();
				// yLi grows only for shown labels, so they stack 45 units apart starting at -365.
				_chatLabels[i].gameObject.transform.localPosition = new Vector3(0, _basePosY + yLi * _baseLine1Width, 0);
				yLi++;
			}
			//타입별 기준
			else if (_chatLabels[i].ChatData.ChatType == _chatViewType)
			{
				_chatLabels[i].gameObject.SetActive(true);
				_chatLabels[i].ChatData = UserDataManager.GetInstance().ChatMsgList[i];
				_chatLabels[i].SetLabel();
				_chatLabels[i].gameObject.transform.localPosition = new Vector3(0, _basePosY + yLi * _baseLine1Width, 0);
				yLi++;
			}
		}
	}

	/// <summary>
	/// Single handler for every hooked click. Label clicks are handled first by the label's
	/// IsSystem value, then the object name is matched in two separate if chains, so one name can
	/// hit both, as ChatTypeBtnGM does. Every click plays the button sound.
	/// </summary>
	private void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

		//채팅룸 찾기
		if (go.GetComponent<VChatLabel>() != null)
		{
			// For a label, IsSystem selects the action: -1 starts a whisper, 301 or 302 joins a
			// room, 600 opens the item showcase popup.
			int chatType = go.GetComponent<VChatLabel>().ChatData.IsSystem;
			string sendNick = go.GetComponent<VChatLabel>().ChatData.SendNick;
			//채팅귓속말로 입력
			if (chatType == -1 && !string.IsNullOrEmpty(sendNick) && sendNick != UserDataManager.GetInstance().Player.GetNickName())
			{
				// Clicking another player's message switches to whisper mode with that nick as
				// both the name field and the target; own messages and messages with no sender do
				// nothing here.
				_chatInputType = 4;
				_goChatUserName.SetActive(true);
				_lbNameInputLabel.text = sendNick;
				_lbChatTypeLabel.text = sendNick;

				// Marks the target as chosen by click, so closing the name panel keeps it.
				isNickClick = true;
			}

			//아크로폴리스 메세지 클릭
			if (chatType == 301 || chatType == 302)
			{
				//내가 보낸 메시지가 아닐시
				if (sendNick != UserDataManager.GetInstance().Player.GetNickName())
				{
					// The room id is the last string of the message; a missing or unparsable value
					// leaves id 0 and nothing happens. Example: {"text", "12345"} passes 12345 to
					// RequestCBattleJoinGameRoom.
					string[] roomMsg = go.GetComponent<VChatLabel>().ChatData.ChatMsg;
					int chatSize = roomMsg == null ? 0 : roomMsg.Length;
					double id = 0;
					if (chatSize > 0 && !double.TryParse(roomMsg[chatSize - 1], out id))
					{
						id = 0;
					}
					if (id > 0)
					{
						//아크 폴리스에 하나라도 들어가 있는 사람의 입장은 막는다.
						if (UserDataManager.GetInstance().Harbor.IsEnterHarborBattle(UserDataManager.GetInstance().Player.GetOwnerPlayerID()))
						{
							// A player already in a harbor battle gets an error popup instead of
							// joining.
							string msgStr = GameDataManager.GetInstance().GetLang("ERROR_350210");
							PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, msgStr);
							return;
						}

						//해당 방으로 입장한다.	
						PopupEventDispatcher.GetInstance().CloseLargePopActiont();
						// The large popup is closed before the join request is sent.
						SMSendManager.GetInstance().RequestCBattleJoinGameRoom(id);
					}

				}
			}
			//아이템 자랑하기 일때
			if(chatType == 600)
			{
				// ShowBoastItem checks the packed fields itself and shows nothing if they do not
				// parse.
				ShowBoastItem(go);
			}
		}
		// Send path: checks run in a fixed order, and the first failure shows a popup and stops;
		// only a message that passes all of them is sent and starts the 1.5 second cooldown.
		if (go.name == "EnterBtn")
		{
			//길드 체크
			if (_chatInputType == 3 && UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
			{
				// Guild mode needs a guild; an owner guild id of -1 blocks sending.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_20013);
				return;
			}
			//귓속말 타입인데 보낼 상대가 없을시
			if (_chatInputType == 4 && string.IsNullOrEmpty(_lbChatTypeLabel.text))
			{
				// Whisper mode reads the receiver from the chat type label, so an empty label
				// means there is no receiver.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_20008);
				return;
			}
			//채팅내용 검사
			string strChatMsg = _lbChatInPutLabel.text;
			// When CheckWords reports a match on the lowercased text and the player is not a GM,
			// the text becomes ReplaceWords of the lowercased form, so such a message goes out all
			// lowercase; otherwise the case is kept.
			if (GameDataManager.GetInstance().CheckWords(strChatMsg.ToLower()) && UserDataManager.GetInstance().IsGameMaster == 0)
			{
				strChatMsg = GameDataManager.GetInstance().ReplaceWords(strChatMsg.ToLower());
			}
			//채팅내용이 없을시
			if (string.IsNullOrEmpty(strChatMsg))
			{
				// Checked after filtering, so a message that the filter leaves empty is also
				// refused.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_20005);
				return;
			}
			//채팅내용이 100글자 넘길시
			if (strChatMsg.Length > 100)
			{
				// Length limit: 100 characters pass, 101 are refused.
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_20006);
				return;
			}
			//시간체크
			if (Time.time - _timeA <= 1.5f)
			{
				// Cooldown: a send within 1.5 seconds of the last one is refused. Example: last
				// send at 10.0 and Enter at 11.2 gives 1.2, which is refused, while 11.6 passes.
				// _timeA is also set in Start, so the first 1.5 seconds after opening are blocked
				// too.
				PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction(_strERROR_20003);
				return;
			}
			//전송내용
			VoUdChatMsg chatMsg = new VoUdChatMsg();
			// Player text is a one-element array, and IsSystem -1 marks it as player chat, which
			// is what lets its label start a whisper when clicked.
			chatMsg.ChatMsg = new string[] { strChatMsg };
			chatMsg.IsSystem = -1;
			//채팅타입지정
			chatMsg.ChatType = _chatInputType;
			//국가채팅
			if (_chatInputType == 2)
			{
				// Country and guild modes attach the id that scopes the message.
				chatMsg.ECountryTypeID = UserDataManager.GetInstance().Player.GetEcountryTypeID();
			}
			//길드채팅
			if (_chatInputType == 3)
			{
				chatMsg.OwnerGuildID = UserDataManager.GetInstance().Player.GetOwnerGuildID();
			}
			//귓속말
			if (_chatInputType == 4)
			{
				chatMsg.ReceiveNick = _lbChatTypeLabel.text;

			}
			//GM 채팅
			if (_chatInputType == 99)
			{
				// GM mode 99 is never sent as a type: it goes out as IsSystem 0 with ChatType 1.
				chatMsg.IsSystem = 0;
				chatMsg.ChatType = 1;
			}

			chatMsg.SendNick = UserDataManager.GetInstance().Player.GetNickName();
			SMSendManager.GetInstance().SendChatting.CsSendMsg(chatMsg);
			// Records the send time for the cooldown and clears the input only after a send, so
			// refused text stays in the field.
			_timeA = Time.time;
			_lbChatInPutLabel.text = string.Empty;
		}
		//전체  탭
		else if (go.name == "ChatTap1")
		{
			// Tabs 1 to 3 also store the type in GameDataManager.ChatType, which Start reads to
			// reopen on the country or guild tab; tabs 4 and 5 do not store it.
			GameDataManager.GetInstance().ChatType = 1;
			_chatViewType = 1;
			SetChatLabels();
			
			_chatInputType = 1;
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_1;
		}
		//국가탭
		else if (go.name == "ChatTap2")
		{
			GameDataManager.GetInstance().ChatType = 2;
			_chatViewType = 2;
			
			SetChatLabels();
			_chatInputType = 2;
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_2;
		}
		//길드탭
		else if (go.name == "ChatTap3")
		{
			GameDataManager.GetInstance().ChatType = 3;
			_chatViewType = 3;
			SetChatLabels();
			_chatInputType = 3;
			// The guild tab shows the UI_CHAT_TYPE_5 name; ChatTypeBtn3 uses the same text.
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_5;
		}
		//개별탭
		else if (go.name == "ChatTap4")
		{
			// The whisper tab shows the name panel; switching in from another mode clears the old
			// target, while staying in whisper mode keeps it.
			_chatViewType = 4;
			SetChatLabels();

			_goChatUserName.SetActive(true);
			if (_chatInputType != 4)
				_lbChatTypeLabel.text = string.Empty;
			_chatInputType = 4;
		}
		//시스템채팅 버튼
		else if (go.name == "ChatTap5")
		{
			// The system tab sends in all-chat mode, as there is no system send type.
			_chatViewType = 5;
			SetSysLabels();

			_chatInputType = 1;
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_1;
		}
		else if (go.name == "ChatTypeBtnGM")
		{
			// Shows all chat; the second if chain below also matches this name and sets GM send
			// mode.
			_chatViewType = 1;
		}
		//점프버튼 온오프
		if (go.name == "ChatJumptBtn")
		{
			// Each send-type button also toggles the group, so picking a type closes the group
			// that was open.
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
		}
		//점프버튼 채팅타입1
		else if (go.name == "ChatTypeBtn1")
		{
			_chatInputType = 1;
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_1;
		}
		//점프버튼 채팅타입2
		else if (go.name == "ChatTypeBtn2")
		{
			_chatInputType = 2;
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_2;
		}
		//점프버튼 채팅타입3
		else if (go.name == "ChatTypeBtn3")
		{
			_chatInputType = 3;
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
			_lbChatTypeLabel.text = _strUI_CHAT_TYPE_5;
		}
		//점프버튼 채팅타입4
		else if (go.name == "ChatTypeBtn4")
		{
			if (_chatInputType != 4)
				_lbChatTypeLabel.text = string.Empty;
			_chatInputType = 4;
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
			_goChatUserName.SetActive(true);
		}
		//점프버튼 GM 채팅타입
		else if (go.name == "ChatTypeBtnGM")
		{
			// GM send mode 99; the label text is fixed and not localized.
			_chatInputType = 99;
			_isJumpVisible = !_isJumpVisible;
			if (_goJumpBtnGrop)
			{
				_goJumpBtnGrop.SetActive(_isJumpVisible);
			}
			_lbChatTypeLabel.text = "GM";
		}
		//개별대화 유저 초기화
		else if (go.name == "CloseBtn")
		{
			// Closing the name panel keeps a target picked by clicking a message and otherwise
			// clears it.
			if (!isNickClick)
				_lbChatTypeLabel.text = string.Empty;

			_goChatUserName.SetActive(false);

			isNickClick = false;
		}
		//개별대화 유저 값 잡기
		else if (go.name == "OkBtn")
		{
			isNickClick = false;

			// An empty name hides the panel, clears the target and shows an error; the player's
			// own nick is refused; any other name becomes the whisper target.
			string UserName = _lbNameInputLabel.text;
			if (string.IsNullOrEmpty(UserName))
			{
				_goChatUserName.SetActive(false);
				_lbChatTypeLabel.text = UserName;
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_20008);
				return;
			}
			//닉네임이 자기자신일때
			else if (UserName == UserDataManager.GetInstance().Player.GetNickName())
			{
				_goChatUserName.SetActive(false);
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strERROR_CHAT_MYSELF);
				return;
			}
			else
			{
				_lbChatTypeLabel.text = UserName;
				_goChatUserName.SetActive(false);
			}
		}
		//자랑하기 팝업 입력시
		else if(go.name.Contains("BoastItemPopup"))
		{
			// A click on either showcase popup variant closes it.
			boastPopup.SetActive(false);
		}
	}

	/// <summary>
	/// 장비타입 채팅
	/// </summary>
	public void SendBoastMyItem(VoUdItem voUdItem, int chatType, int setCount)
	{
		// Packs the item into a 15-string message with IsSystem 600: 0 item id, 1 level, 2 and 3
		// main and sub stat, 4/6/8 option ids, 5/7/9 option values, 10 to 13 jewel ids, 14
		// setCount. ShowBoastItem and IsBoastMsgValid read this same layout, so the indexes must
		// change together. A null item sends nothing.
		if (voUdItem == null)
			return;

		//아이템 자랑하기
		//1. 아이템 코드
		string itemCode = voUdItem.EItemID.ToString();
		//4,5,6 부가옵션
		VoGdPartsItem iData = GameDataManager.GetInstance().GetPartItemData(voUdItem.EItemID);
		int addStatS1 = 0;
		int addStatS2 = 0;
		int addStatS3 = 0;
		//영웅, 전설이 아니면 옵션이 없다
		if (iData.EGradeID < 4)
		{
			// Grade below 4 sends -1 for each option id, which ShowBoastItem shows as the gray
			// no-option text; at grade 4 or higher a missing option stays 0.
			addStatS1 = -1;
			addStatS2 = -1;
			addStatS3 = -1;
		}
		else
		{
			if(voUdItem.GetAddAbility(1) != null)
				addStatS1 = voUdItem.GetAddAbility(1).idx;
			if (voUdItem.GetAddAbility(2) != null)
				addStatS2 = voUdItem.GetAddAbility(2).idx;
			if (voUdItem.GetAddAbility(3) != null)
				addStatS3 = voUdItem.GetAddAbility(3).idx;
		}
		
		//7,8,9 부가옵션
		double addStatV1 = voUdItem.GetAddAbilityValue(1);
		double addStatV2 = voUdItem.GetAddAbilityValue(2);
		double addStatV3 = voUdItem.GetAddAbilityValue(3);
		//소수점 계산
		if (addStatV1 < 0.1f && addStatV1 > 0)
		{
			// Values above 0 and below 0.1 are scaled by 100. Example: 0.05 becomes 5, while 0.5
			// and 0 stay as they are.
			addStatV1 *= 100;
		}
		if (addStatV2 < 0.1f && addStatV2 > 0)
		{
			addStatV2 *= 100;
		}
		if (addStatV3 < 0.1f && addStatV3 > 0)
		{
			addStatV3 *= 100;
		}
		//10,11,12,13 보석

		int[] jewelryInfo = voUdItem.EJewelryID;

		// The item's jewel array must hold at least four ids, read at indexes 0 to 3.
		VoUdChatMsg chatMsg = new VoUdChatMsg();
		chatMsg.ChatMsg = new string[] {
			itemCode,
			voUdItem.GetLevel().ToString(),
			
			GameDataManager.GetInstance().GetItemMainStat(iData, voUdItem.GetLevel()).ToString(),
			GameDataManager.GetInstance().GetItemSubStat(iData, voUdItem.GetLevel()).ToString(),

			addStatS1.ToString(),
			addStatV1.ToString(),

			addStatS2.ToString(),
			addStatV2.ToString(),

			addStatS3.ToString(),
			addStatV3.ToString(),

			jewelryInfo[0].ToString(),
			jewelryInfo[1].ToString(),
			jewelryInfo[2].ToString(),
			jewelryInfo[3].ToString(),
			setCount.ToString()
		};

		chatMsg.IsSystem = 600;
		//채팅타입지정
		chatMsg.ChatType = chatType;
		// Switches this window's send and view types to the message's type; the view change takes
		// effect the next time labels are redrawn.
		_chatInputType = chatType;
		_chatViewType = chatType;
		//국가채팅
		if (chatType == 2)
		{
			chatMsg.ECountryTypeID = UserDataManager.GetInstance().Player.GetEcountryTypeID();
		}
		//길드채팅
		else if (chatType == 3)
		{
			chatMsg.OwnerGuildID = UserDataManager.GetInstance().Player.GetOwnerGuildID();
		}
		chatMsg.SendNick = UserDataManager.GetInstance().Player.GetNickName();
		SMSendManager.GetInstance().SendChatting.CsSendMsg(chatMsg);
		// Starts the same cooldown as a typed message.
		_timeA = Time.time;
		return;
	}

	/// <summary>
	/// 아이템 자랑하기 팝업
	/// </summary>
	void ShowBoastItem(GameObject go)
	{
		// Fills the showcase popup from a received 600 message, reading the layout written by
		// SendBoastMyItem and looking up item, set and jewel data locally by id.
		VoUdChatMsg data = go.GetComponent<VChatLabel>().ChatData;
		// Validation comes first, so every index read with int.Parse below has already parsed
		// once.
		if (data == null || !IsBoastMsgValid(data.ChatMsg))
		{
			return;
		}

		int itemId = int.Parse(data.ChatMsg[0]);
		//아이템 읽기
		VoGdPartsItem itemData = GameDataManager.GetInstance().GetPartItemData(itemId);
		if (itemData == null)
		{
			return;
		}

		boastPopup.SetActive(true);

		// NGUI color tags, one for values and one for active set bonuses.
		string addValueColor = "[FFF200]";
		string addSetColor = "[5DFF00]";

		//세트 표시넘길거 표시숨김
		CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect2").gameObject.SetActive(false);
		CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect3").gameObject.SetActive(false);
		CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect5").gameObject.SetActive(false);

		string strImg = string.Empty;

		CommonUtil.GetInstance().GetSprite(_sps, "spPopItemImage").spriteName = itemData.ImageName;
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_equpmentPopItemName").text = CommonUtil.GetInstance().GetItemGradeColer(itemData.EGradeID) + GameDataManager.GetInstance().GetLang(itemData.Name);

		strImg = addValueColor + GameDataManager.GetInstance().GetItemMainStat(itemData, int.Parse(data.ChatMsg[1]));
		// The stat name key is built from the type id. Example: type 3 gives key
		// ITEM_ADDEFFECT2_0003, followed by the colored value.
		CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_ADDEFFECT2").text = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + itemData.MainEItemStatTypeID) + " " + strImg;
		Debug.Log("item :" + itemData.Name);
		// Type 7 uses a template with the value inserted by ConvTagMsg instead of name plus value.
		if (itemData.MainEItemStatTypeID == 7)
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_ADDEFFECT2").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), GameDataManager.GetInstance().GetItemMainStat(itemData, int.Parse(data.ChatMsg[1])));
			strImg = string.Empty;
		}

		if (itemData.SubEItemStatTypeID == 7)
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_ADDEFFECT2_0007").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_0007"), addValueColor + GameDataManager.GetInstance().GetItemSubStat(itemData, int.Parse(data.ChatMsg[1])));
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_ADDEFFECT2_0007").text = GameDataManager.GetInstance().GetLang("ITEM_ADDEFFECT2_000" + itemData.SubEItemStatTypeID) + addValueColor + GameDataManager.GetInstance().GetItemSubStat(itemData, int.Parse(data.ChatMsg[1]));
		}

		CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_REQUIRE").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_REQUIRE");
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ITEM_LEVEL_REQUIRE_level").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("lb_ITEM_LEVEL_LABLE"), addValueColor + itemData.WearLevel);
		CommonUtil.GetInstance().GetLabel(_lbs, "ITEM_LEVEL_LABLE").text = GameDataManager.GetInstance().GetLang("ITEM_LEVEL_LABLE");
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ITEM_LEVEL_LABLE").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("lb_ITEM_LEVEL_LABLE"), addValueColor + data.ChatMsg[1]);
		CommonUtil.GetInstance().GetLabel(_lbs, "ItemAddAbility").text = GameDataManager.GetInstance().GetLang("ItemAddAbility");
		string txtItem = string.Empty;
		// Option text: id -1 in field 4 gives the gray no-option text, 0 gives the other no-option
		// text, otherwise each option whose id is above 0 is added with commas between. Example:
		// ids 12, 0, 7 give the texts for 12 and 7 separated by one comma.
		for (int i = 0; i < 3; i++)
		{
			if (int.Parse(data.ChatMsg[4]) == -1)
			{
				txtItem = "[D4D4D4]" + GameDataManager.GetInstance().GetLang("ItemAddAbility_None");
				break;
			}
			if (int.Parse(data.ChatMsg[4]) == 0)
			{
				txtItem = GameDataManager.GetInstance().GetLang("ItemAddAbility_None2");
				break;
			}
			else
			{
				if (i > 0 && int.Parse(data.ChatMsg[2 * i + 4]) > 0)
					txtItem += ", ";
				if (int.Parse(data.ChatMsg[2 * i + 4]) > 0)
				txtItem += CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Itemaddability" + data.ChatMsg[i * 2 + 4]), data.ChatMsg[i * 2 + 5]);
			}
			
		}
		CommonUtil.GetInstance().GetLabel(_lbs, "lb_ItemAddAbility").text = addValueColor + txtItem;

		// Without a set id the plain set texts are shown; otherwise three set bonuses are built,
		// each turned green when field 14 reaches 2, 3 or 5 pieces.
		if (itemData.ESetItemID <= 0)
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemName").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Use_SetItemName"), string.Empty);
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility4");
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility5");
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("Use_SetItemAbility6");
		}
		else
		{
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemName").text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Use_SetItemName"), GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).Name));

			string iGettxt = string.Empty;
			iGettxt = GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).Name;
			iGettxt = CommonUtil.GetInstance().GetItemGradeColer(itemData.EGradeID) + GameDataManager.GetInstance().GetLang(iGettxt) + "[-]";
			iGettxt = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("Use_SetItemName"), iGettxt);
			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemName").text = iGettxt;


			string TempTxt = string.Empty;
			double TempValue1 = 0;
			double TempValue2 = 0;
			double TempValue3 = 0;

			VoGdItemAddAbilityType TempType = new VoGdItemAddAbilityType();

			TempType = GameDataManager.GetInstance().GetEItemAbilityTypeData(GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).EItemAddAbilityTypeID2);
			TempValue1 = GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).AddValue2;


			// Set values below 1 are scaled by 100 and formatted with ##.#. Example: 0.15 becomes
			// 15 and prints as 15, while 2.5 stays and prints as 2.5.
			if (TempValue1 < 1)
			{
				TempValue1 *= 100;
			}
			TempTxt = CommonUtil.GetInstance().ConvTagMsg(TempType.Name, TempValue1.ToString("##.#")).ToString();
			TempTxt = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(TempTxt), TempValue1.ToString("##.#"));

			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility1").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility1").Replace("{1}", TempTxt);
			// Example: a setCount of 3 highlights the first two bonuses, and 5 or more highlights
			// all three.
			if (int.Parse(data.ChatMsg[14]) >= 2)
			{
				CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect2").gameObject.SetActive(true);
				CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility1").text = addSetColor + GameDataManager.GetInstance().GetLang("New_SetItemAbility1").Replace("{1}", TempTxt);
			}

			TempType = GameDataManager.GetInstance().GetEItemAbilityTypeData(GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).EItemAddAbilityTypeID3);
			TempValue2 = GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).AddValue3;

			if (TempValue2 < 1)
			{
				TempValue2 *= 100;
			}
			TempTxt = CommonUtil.GetInstance().ConvTagMsg(TempType.Name, TempValue2.ToString("##.#")).ToString();
			TempTxt = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(TempTxt), TempValue2.ToString("##.#"));


			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility2").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility2").Replace("{1}", TempTxt);
			if (int.Parse(data.ChatMsg[14]) >= 3)
			{
				CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect3").gameObject.SetActive(true);
				CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility2").text = addSetColor + GameDataManager.GetInstance().GetLang("New_SetItemAbility2").Replace("{1}", TempTxt);
			}

			TempType = GameDataManager.GetInstance().GetEItemAbilityTypeData(GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).EItemAddAbilityTypeID5);
			TempValue3 = GameDataManager.GetInstance().GetESetItemData(itemData.ESetItemID).AddValue5;
			if (TempValue3 < 1)
			{
				TempValue3 *= 100;
			}
			TempTxt = CommonUtil.GetInstance().ConvTagMsg(TempType.Name, TempValue3.ToString("##.#")).ToString();

			TempTxt = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang(TempTxt), TempValue3.ToString("##.#"));


			CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility3").text = GameDataManager.GetInstance().GetLang("New_SetItemAbility3").Replace("{1}", TempTxt);
			if (int.Parse(data.ChatMsg[14]) >= 5)
			{
				CommonUtil.GetInstance().GetSprite(_sps, "spSetEffect5").gameObject.SetActive(true);
				CommonUtil.GetInstance().GetLabel(_lbs, "SetItemAbility3").text = addSetColor + GameDataManager.GetInstance().GetLang("New_SetItemAbility3").Replace("{1}", TempTxt);
			}
		}

		// Only the jewel popup variant shows sockets: fields 10 to 13 map to JewelryType1 to 4,
		// negative and zero ids pick fixed socket texts, positive ids show the jewel's stat type,
		// level and value, and an unknown id leaves the label unchanged.
		if (Config.Update_Jewelry)
		{
			for (int i = 0; i < 4; i++)
			{
				if (int.Parse(data.ChatMsg[i + 10]) < 0)
				{
					CommonUtil.GetInstance().GetLabel(_lbs, "JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET2");
				}
				else if (int.Parse(data.ChatMsg[i + 10]) == 0)
				{
					CommonUtil.GetInstance().GetLabel(_lbs, "JewelryType" + (i + 1)).text = GameDataManager.GetInstance().GetLang("UI_GEM_SOCKET1");
				}
				else
				{
					VoGdJewelry jewelry = GameDataManager.GetInstance().GetJewelry(int.Parse(data.ChatMsg[i + 10]));
					if (jewelry != null)
					{
						CommonUtil.GetInstance().GetLabel(_lbs, "JewelryType" + (i + 1)).text = CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_GEM_TYPE_" + jewelry.EItemStatTypeID), jewelry.Level.ToString(), jewelry.StatValue.ToString());
					}
				}
			}
		}
	}

	/// <summary>
	/// Requires at least 15 fields and int-parsable values at every index ShowBoastItem reads with
	/// int.Parse; the option values at 5, 7 and 9 are only shown as text and are not checked.
	/// </summary>
	private static bool IsBoastMsgValid(string[] msg)
	{
		if (msg == null || msg.Length < 15)
			return false;
		int[] intIndexes = { 0, 1, 4, 6, 8, 10, 11, 12, 13, 14 };
		int value;
		foreach (int idx in intIndexes)
		{
			if (!int.TryParse(msg[idx], out value))
				return false;
		}
		return true;
	}


	/// <summary>
	/// Runs after Awake: sets all-chat mode, builds labels for messages already stored, restores a
	/// saved country or guild tab, then subscribes to the network chat event so received messages
	/// arrive only after the label lists are filled.
	/// </summary>
	private void Start()
	{
		_ChatPanel2.SetActive(false);
		//chat칸 초기화
		_timeA = Time.time;
		_chatInputType = 1;
		_chatViewType = 1;
		_lbChatTypeLabel.text = _strUI_CHAT_TYPE_1;

		//체팅 내용이 있을시
		int ChatListSize = UserDataManager.GetInstance().ChatMsgList.Count;
		if (ChatListSize > 0)
		{
			int li = 0;
			int yLi = 0;
			// Labels are created newest first and placed 45 units apart from y -365; SetChatLabels
			// then rebinds them by index.
			for (int i = ChatListSize - 1; i >= 0; i--)
			{
				GameObject obj = Instantiate(Resources.Load("Prefabs/lb_chatMsg")) as GameObject;
				obj.transform.parent = _ChatPanel.transform;
				obj.transform.localScale = new Vector3(21f, 21f, 0f);
				_chatLabels.Add(obj.GetComponent<VChatLabel>());
				UIEventListener.Get(obj).onClick += OnClickEvent;
				VChatLabel chatLabel = obj.GetComponent<VChatLabel>();
				chatLabel.ChatData = UserDataManager.GetInstance().ChatMsgList[i];
				chatLabel.SetLabel();
				obj.gameObject.transform.localPosition = new Vector3(0, _basePosY + yLi * _baseLine1Width, 0);
				yLi++;
			}
			SetChatLabels();
			int ChatType = GameDataManager.GetInstance().ChatType;
			// GameDataManager.ChatType outlives this window; only 2 and 3 restore a tab, and any
			// other value opens on the all tab.
			if (ChatType == 2 || ChatType == 3)
			{
				transform.Find("Tap/Button/TapBtn/ChatTap" + ChatType).GetComponent<UICheckbox>().startsChecked = true;
				_chatViewType = ChatType;				
				SetChatLabels();
				_chatInputType = ChatType;
				if (ChatType == 2)
				{
					_lbChatTypeLabel.text = _strUI_CHAT_TYPE_2;
				}
				else
				{
					_lbChatTypeLabel.text = _strUI_CHAT_TYPE_5;
				}
			}
			else
			{
				transform.Find("Tap/Button/TapBtn/ChatTap1").GetComponent<UICheckbox>().startsChecked = true;
			}
		}
		else
		{
			transform.Find("Tap/Button/TapBtn/ChatTap1").GetComponent<UICheckbox>().startsChecked = true;
		}

		//2. 시스템 채팅을 읽는다.
		int SysListSize = UserDataManager.GetInstance().SysMsgList.Count;
		if (SysListSize > 0)
		{
			int li = 0;
			int yLi = 0;
			// System labels are built the same way on _ChatPanel2, which stays hidden until the
			// system tab is chosen.
			for (int i = SysListSize - 1; i >= 0; i--)
			{
				GameObject obj = Instantiate(Resources.Load("Prefabs/lb_chatMsg")) as GameObject;
				obj.transform.parent = _ChatPanel2.transform;
				obj.transform.localScale = new Vector3(21f, 21f, 0f);
				_sysLabels.Add(obj.GetComponent<VChatLabel>());
				UIEventListener.Get(obj).onClick += OnClickEvent;
				VChatLabel chatLabel = obj.GetComponent<VChatLabel>();
				chatLabel.ChatData = UserDataManager.GetInstance().SysMsgList[i];
				chatLabel.SetLabel();
				obj.gameObject.transform.localPosition = new Vector3(0, _basePosY + yLi * _baseLine1Width, 0);
				yLi++;
			}
		}
		// Subscribed last; OnDestroy removes this handler.
		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent += OnScReceiveChatMsgEvent;
	}

	/// <summary>
	/// Releasing Enter or keypad Enter acts like clicking EnterBtn, then reselects the input field
	/// so the next message can be typed.
	/// </summary>
	private void Update()
	{
		//입력 버튼 eneter버튼 입력시
		if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
		{
			OnClickEvent(GameObject.Find("EnterBtn"));
			_lbChatInPutLabel.selected = true;
		}
	}

	/// <summary>
	/// Removes the input, popup, label and network hooks added in Awake, Start and
	/// OnScReceiveChatMsgEvent, then drops the cached references.
	/// </summary>
	void OnDestroy()
	{
		if (_lbChatInPutLabel != null)
		{
			UIEventListener.Get(_lbChatInPutLabel.gameObject).onClick -= OnClickEvent;
		}
		
		UIEventListener.Get(boastPopup).onClick -= OnClickEvent;

		EventDispatcher.NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent -= OnScReceiveChatMsgEvent;
		foreach (VChatLabel label in _sysLabels)
		{
			UIEventListener.Get(label.gameObject).onClick -= OnClickEvent;
		}
		_sysLabels.Clear();
		_sysLabels = null;
		foreach (VChatLabel label in _chatLabels)
		{
			UIEventListener.Get(label.gameObject).onClick -= OnClickEvent;
		}
		_chatLabels.Clear();
		_chatLabels = null;
		_lbs = null;
		_lbChatInPutLabel = null;
		_lbChatTypeLabel = null;
		_imgBtns = null;
		_btns = null;
		_goJumpBtnGrop = null;
		_goChatUserName = null;
		boastPopup = null;
	}
}
