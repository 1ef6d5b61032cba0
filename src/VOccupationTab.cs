/*
 * Builds an occupation screen with three parts: an owner panel for the lord player (if there is
 * one), a five-slot checkbox list of occupied players, and a right panel showing whichever listed
 * player is selected. Awake looks up the named child widgets, hooks clicks and network events, and
 * asks the server for occupation data. Every reply that changes data goes through
 * OnOccupationInfor, which takes a snapshot of the model and redraws owner panel, list and right
 * panel in that order. Clicking a slot only changes _currentData and redraws the right panel. The
 * release and protect buttons send requests whose replies return through the same network events.
 */
using UnityEngine;
using Util;
using EventDispatcher;
using Model.UserData.vo;

public class VOccupationTab : MonoBehaviour
{
	private UIImageButton[] _imgBtns = null;
	private UILabel[] _lbs = null;
	private UISprite[] _sps = null;

	private UICheckbox[] _checkboxs = null;

	public GameObject NoneMsgGO = null;

	private UIFilledSprite[] _filledspr = null;

	private UILabel _txtOwnerLevel = null;
	private UILabel _txtOwnerName = null;
	private UILabel _txtOwnerOffice = null;
	private UILabel _txtOwnerAlliance = null;
	private UILabel _txtOwnerArea = null;

	private UILabel _txtOppLevel = null;
	private UILabel _txtOppName = null;
	private UILabel _txtOppOffice = null;
	private UILabel _txtOppAlliance = null;
	private UILabel _txtOppArea = null;

	private UILabel _txtTotalGold = null;

	private UILabel _txtDesc1 = null;
	private UILabel _txtDesc2 = null;

	private UILabel _lb_UI_SLAVE_BTN_PROTECT = null;

	private UIImageButton _btnRelease = null;

	private UIImageButton _ProtectBtn = null;

	private UIFilledSprite _sprOwner = null;
	private UIFilledSprite _sprOpp = null;

	/// <summary>
	/// Player selected in the list and shown in the right panel. Null means nothing is chosen yet,
	/// and setOccupationTab then falls back to list entry 0.
	/// </summary>
	private VoUdOccupationPlayer _currentData = null;

	/// <summary>
	/// Latest occupation snapshot from the user-data model. It is set only in OnOccupationInfor, so
	/// the button handlers and setOccupationTab depend on a server reply having already arrived.
	/// </summary>
	private VoUdOccupation _occupationData = null;

	/// <summary>
	/// True when the snapshot has a lord player; setOwnerTab uses it to decide whether to fill or
	/// blank the owner panel.
	/// </summary>
	private bool _bOwner = false;


	void Awake()
	{
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_sps = gameObject.GetComponentsInChildren<UISprite>();
		_checkboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		_filledspr = gameObject.GetComponentsInChildren<UIFilledSprite>();

		// Each widget is looked up by the given string in the arrays collected above, so these
		// strings must match the prefab's children.
		_txtOwnerLevel = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestConquerorPlayerLevelText");
		_txtOwnerName = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestConquerorPlayerNameText");
		_txtOwnerAlliance = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestConquerorGuildText");
		_txtOwnerOffice = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestConquerorClassText");
		_txtOwnerArea = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestConquerorAreaText");

		_txtOppLevel = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyPlayerLevelText");
		_txtOppName = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyPlayerNameText");
		_txtOppOffice = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyClassText");
		_txtOppAlliance = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyGuildText");
		_txtOppArea = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyAreaText");

		_txtTotalGold = CommonUtil.GetInstance().GetLabel(_lbs, "ConquestColonyGoldText");

		_txtDesc1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_RELATIONSHIP_LASTCOMMITTIME");
		_txtDesc2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_RELATIONSHIP_LASTCOMMITTIME_NONE");

		_lb_UI_SLAVE_BTN_PROTECT = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SLAVE_BTN_PROTECT");

		_btnRelease = CommonUtil.GetInstance().GetImgButton(_imgBtns, "ConquestFreeBtn");

		_ProtectBtn = CommonUtil.GetInstance().GetImgButton(_imgBtns, "ConquestProtectBtn");

		_sprOwner = CommonUtil.GetInstance().GetFillSprite(_filledspr, "ConquestConquerorImage");
		_sprOpp = CommonUtil.GetInstance().GetFillSprite(_filledspr, "ConquestColonyImage");

		// Both last-commit texts start hidden; once data arrives, setOccupationTab shows at most
		// one of them.
		_txtDesc1.gameObject.SetActive(false);
		_txtDesc2.gameObject.SetActive(false);

		GameDataManager.GetInstance().SetLang(_lbs);

		foreach (UICheckbox btn in _checkboxs)
		{
			// All checkboxes share one click handler, which reads the slot's player through its
			// VBtnOccupationList component.
			UIEventListener.Get(btn.gameObject).onClick += OnTouchWaitList;
		}

		foreach(UIImageButton btm in _imgBtns)
		{
			// All image buttons route to OnTouchBtn, which tells them apart by GameObject name.
			UIEventListener.Get(btm.gameObject).onClick += OnTouchBtn;
		}

		// The reply is handled by OnOccupationInfor through the ScOccupation subscription below;
		// until it arrives, _occupationData stays null.
		SMSendManager.GetInstance().RequestOccupationInfo();

		// The info event and both protect events share OnOccupationInfor, so any of these replies
		// triggers a full redraw. A liberation reply goes to OnResult instead, which asks for
		// fresh info.
		NetworkEventDispatcher.GetInstance().ScOccupation += OnOccupationInfor;
		NetworkEventDispatcher.GetInstance().ScOccupationLiberation += OnResult;
		NetworkEventDispatcher.GetInstance().ScOccupationReleaseProtectEvent += OnOccupationInfor;
		NetworkEventDispatcher.GetInstance().ScOccupationSelectProtectEvent += OnOccupationInfor;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnDestroy()
	{
		// Removes exactly the handlers added in Awake, so the shared dispatcher stops calling into
		// this destroyed tab.
		NetworkEventDispatcher.GetInstance().ScOccupation -= OnOccupationInfor;
		NetworkEventDispatcher.GetInstance().ScOccupationLiberation -= OnResult;
		NetworkEventDispatcher.GetInstance().ScOccupationReleaseProtectEvent -= OnOccupationInfor;
		NetworkEventDispatcher.GetInstance().ScOccupationSelectProtectEvent -= OnOccupationInfor;

		foreach (UICheckbox btn in _checkboxs)
		{
			UIEventListener.Get(btn.gameObject).onClick -= OnTouchWaitList;
		}
		
		foreach (UIImageButton btn in _imgBtns)
		{
			UIEventListener.Get(btn.gameObject).onClick -= OnTouchBtn;
		}

		_imgBtns = null;
		_lbs = null;
		_sps = null;
		_checkboxs = null; 

		_txtOwnerLevel = null;
		_txtOwnerName = null;
		_txtOwnerAlliance = null;
		_txtOwnerOffice = null;
		_txtOwnerArea = null;

		_txtOppLevel = null;
		_txtOppName = null;
		_txtOppOffice = null;
		_txtOppAlliance = null;
		_txtOppArea = null;

		_txtTotalGold = null;

		_txtDesc1 = null;
		_txtDesc2 = null;

		_btnRelease = null;

		_sprOwner = null;
		_sprOpp = null;

		NoneMsgGO = null;
	}

//--------------------------------------------------
//	UIEvent METHOD
//--------------------------------------------------
	// 대기자 및 점령군 선택
	public void OnTouchWaitList(GameObject go)
	{
		// Every slot's checkbox must carry VBtnOccupationList; its data is set by setListTab.
		VBtnOccupationList checkBtn = go.GetComponent<VBtnOccupationList>();

		VoUdOccupationPlayer voData = checkBtn.GetData();
		// Null data makes the click do nothing: no sound and no change of selection.
		if(voData != null)
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

			_currentData = voData; 

			// Redraws only the right panel; the owner panel and the list stay as they are.
			setOccupationTab();
		}
	}

	void OnTouchBtn(GameObject go)
	{
		// The case strings must match the button names used in Awake.
		switch(go.name)
		{
		case "ConquestFreeBtn":
			{
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				// Frees the selected player. The reply reaches OnResult, which requests info again
				// so the list is rebuilt.
				SMSendManager.GetInstance().RequestOccupationLiberation(_currentData.OwnerPlayerID);
			}
			break;
		case "ConquestProtectBtn":
			{
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
				// Works as a toggle: if the selected player is already the protected one,
				// protection is released, otherwise it moves to the selected player.
				// setOccupationTab makes the same check to choose the button label.
				if(_currentData.OwnerPlayerID == _occupationData.ProtectPlayerID)
				{
					SMSendManager.GetInstance().SendOccupation.CsReleaseProtectPlayer();
				}
				else
				{
					SMSendManager.GetInstance().SendOccupation.CsSelectProtectPlayer(_currentData.OwnerPlayerID);
				}
			}
			break;
		}
	}

// Event Methods
	void OnResult()
	{
		// Liberation changes the list, so fresh occupation info is requested; its reply arrives
		// through ScOccupation.
		SMSendManager.GetInstance().RequestOccupationInfo();
	}

	void OnOccupationInfor()
	{
		_occupationData = UserDataManager.GetInstance().Occupation.GetPlayerOccupation();

		if(_occupationData._lordPlayer == null)
		{
			_bOwner = false;
		}
		else
		{
			_bOwner = true;
		}

		// Clearing the selection makes setOccupationTab pick list entry 0, which matches the first
		// checkbox that setListTab marks. The list must be rebuilt before the right panel reads
		// it.
		_currentData = null;
		setOwnerTab();
		setListTab();
		setOccupationTab();
	}

	void setOwnerTab()
	{
		if(_bOwner)
		{
			_sprOwner.gameObject.SetActive(true);
			VoUdOccupationPlayer vo = _occupationData._lordPlayer;
			_txtOwnerLevel.text = vo.Level.ToString();
			_txtOwnerName.text = vo.NickName;
			// Title and city names come from game data by ID and are then translated as language
			// keys.
			_txtOwnerOffice.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPlayerTitleData(vo.EPlayerTitleID).Name);
			_txtOwnerAlliance.text = vo.GuildName;
			_txtOwnerArea.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(vo.ECityID).Name);
		}
		else
		{
			// With no lord, the portrait is hidden and all owner labels are blanked.
			_sprOwner.gameObject.SetActive(false);
			_txtOwnerLevel.text = string.Empty;
			_txtOwnerName.text = string.Empty;
			_txtOwnerOffice.text = string.Empty;
			_txtOwnerAlliance.text = string.Empty;
			_txtOwnerArea.text = string.Empty;
		}
	}

	void setListTab()
	{
		// cnt may exceed five; only the first five entries get a slot.
		int cnt = _occupationData._listLiegePlayer.Count;

		// Slots run from 1 to 5, so index i-1 addresses the checkbox. With cnt = 3, slots 1–3 are
		// shown and slots 4–5 hidden.
		for(int i=1;i<=5;i++)
		{
			if(i > cnt)
			{
				_checkboxs[i-1].gameObject.SetActive(false);
			}
			else
			{
				VoUdOccupationPlayer vo = _occupationData._listLiegePlayer[i-1];

				// A null entry leaves its checkbox in whatever active state it already had.
				if(vo != null)
				{
					_checkboxs[i-1].gameObject.SetActive(true);
					// The protected player's ID is passed along with each entry.
					_checkboxs[i-1].gameObject.GetComponent<VBtnOccupationList>().SetData(vo, _occupationData.ProtectPlayerID);
				}
			}
		}

		// An empty list shows the placeholder message.
		if(cnt == 0)
		{
			NoneMsgGO.SetActive(true);
		}
		else
		{
			NoneMsgGO.SetActive(false);
			// Checks only the first slot, which is the one setOccupationTab selects after a
			// refresh.
			for(int i=0;i<5;i++)
			{
				if(i == 0)
				{
					_checkboxs[i].isChecked = true;
				}
				else
				{
					_checkboxs[i].isChecked = false;
				}
			}
		}

	}

	void setOccupationTab()
	{
		if(_occupationData._listLiegePlayer.Count > 0)
		{
			_sprOpp.gameObject.SetActive(true);

			// A selection made by clicking is kept; after a refresh _currentData is null, so entry
			// 0 is used.
			_currentData = (_currentData == null) ? _occupationData._listLiegePlayer[0] : _currentData;

			_txtOppLevel.text = _currentData.Level.ToString();
			_txtOppName.text = _currentData.NickName;
			_txtOppOffice.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetPlayerTitleData(_currentData.EPlayerTitleID).Name);
			_txtOppAlliance.text = _currentData.GuildName;
			_txtOppArea.text = GameDataManager.GetInstance().GetLang(GameDataManager.GetInstance().GetCity(_currentData.ECityID).Name);

			// A coin total below 1 counts as none: the gold text is cleared and the "none"
			// description is shown instead of the last-receive time.
			if(_currentData.Coin < 1)
			{
				_txtDesc1.gameObject.SetActive(false);
				_txtDesc2.gameObject.SetActive(true);

				_txtTotalGold.text = string.Empty;
			}
			else
			{
				// The language template is filled with the coin count formatted by ConvNumToStr.
				_txtTotalGold.text
					= CommonUtil.GetInstance().ConvTagMsg(GameDataManager.GetInstance().GetLang("UI_RELATIONSHIP_TOTALCOMMIT"), CommonUtil.GetInstance().ConvNumToStr(_currentData.Coin));

				_txtDesc1.gameObject.SetActive(true);
				_txtDesc2.gameObject.SetActive(false);
				// LastReceiveTime is converted as Java epoch milliseconds and shown in DateTime's
				// default ToString format.
				_txtDesc1.text = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_currentData.LastReceiveTime).ToString();
			}

			// Same comparison as in the protect click handler, so the label names the action a
			// click will take.
			if(_currentData.OwnerPlayerID == _occupationData.ProtectPlayerID)
			{
				_lb_UI_SLAVE_BTN_PROTECT.text = GameDataManager.GetInstance().GetLang("UI_SLAVE_BTN_FREE");
			}
			else
			{
				_lb_UI_SLAVE_BTN_PROTECT.text = GameDataManager.GetInstance().GetLang("UI_SLAVE_BTN_PROTECT");
			}
		}
		else
		{
			// With no occupied players, the right panel is blanked and its portrait, release
			// button and protect button are hidden.
			_txtOppLevel.text = string.Empty;
			_txtOppName.text = string.Empty;
			_txtOppOffice.text = string.Empty;
			_txtOppAlliance.text = string.Empty;
			_txtOppArea.text = string.Empty;
			_txtTotalGold.text = string.Empty;

			_txtDesc1.gameObject.SetActive(false);
			_txtDesc2.gameObject.SetActive(false);

			_btnRelease.gameObject.SetActive(false);

			_sprOpp.gameObject.SetActive(false);

			_ProtectBtn.gameObject.SetActive(false);
		}


	}

	void OnDisable()
	{		
		// Disabling the tab destroys it, so reopening it creates a new instance whose Awake
		// requests the data again.
		Destroy(gameObject);
	}

}
