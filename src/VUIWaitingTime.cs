/*
 * Drives a slide-in panel of waiting-time buttons, plus a season label and a game clock; each
 * button shows either a countdown or a ready message for one activity. Start caches the child
 * buttons, labels and localized strings, parks the grid off-screen, and subscribes to click,
 * network and city events. Open fills every button from user data through InitButton and slides
 * the panel in. While _isOpen is set, Update rewrites the labels each frame from each button's
 * VBtnWaitting.Data and clears that data once its RemainTime is no longer positive. Trade events
 * refresh only the trade button, building-count events refresh only the building slots, and Close
 * slides the panel out and hides the grid when its tween ends.
 */
using System;
using System.Collections.Generic;
using Model.UserData.vo;
using EventDispatcher;
using Util;
using UnityEngine;


public class VUIWaitingTime : MonoBehaviour
{
    /// <summary>
    /// Every UIButton under this object, in GetComponentsInChildren order; InitButton, AddEvent and
    /// Update all walk this array.
    /// </summary>
    private UIButton[] _btns;
    private UIGrid _grid;
    /// <summary>
    /// Seven building-queue slots, filled in Start from the buttons named VWaitBuildBtn6 to
    /// VWaitBuildBtn12, so slot i maps to the name suffix i + 6.
    /// </summary>
    private UIButton[] _buildingWaittingBtn;
    private UILabel[] _lbs;
    //겨절관련 라벨
    private UILabel _lb_season;
    private UILabel _lb_UI_TIME_CLOCK;
    //시작 그리드 좌표
    private float _initGridX;
    private float _initgridY;
    private float _initgridZ;
    //팝업 열림닫힘
    private Boolean _isOpen;
    private double _curOwnerWaittingId;
    private int _curPoint;
    string _msg;
    string _title;

    /// <summary>
    /// Localized strings cached once in Start so Update doesn't fetch them every frame.
    /// </summary>
    string str_UI_LEFTMSG_LEVY_CAN;
    string str_UI_LEFTMSG_TRAIN_COODING;
    string str_UI_LEFTMSG_TECH_COOLING;
    string str_UI_LEFTMSG_TECH_CAN;
	string str_UI_TIME_CLOCK;
    string str_UI_LEFTMSG_NPC;

    /// <summary>
    /// Four season names; a season id n selects UI_SEASON[n - 1], so Update expects ids from 1 to
    /// 4.
    /// </summary>
    string[] UI_SEASON;

    /// <summary>
    /// Color prefix shared by the weapon-upgrade and building branches of Update; each branch sets
    /// it just before use, so a red prefix from one button doesn't carry over to the next.
    /// </summary>
    private string msgColor = string.Empty;
    /// <summary>
    /// The trade button, which refreshTradeSlot writes to directly instead of searching _btns.
    /// </summary>
    private UIButton _btnTrade;

    /// <summary>
    /// Must run before Open, Update or any event handler, since they all read the references and
    /// strings cached here.
    /// </summary>
    void Start()
    {
        _btns = this.gameObject.GetComponentsInChildren<UIButton>();
        // The grid is looked up by name across the whole scene, taking the first object called
        // WSGrid.
        _grid = GameObject.Find("WSGrid").GetComponent<UIGrid>();
        _lbs = this.gameObject.GetComponentsInChildren<UILabel>();
        _lb_season = CommonUtil.GetInstance().GetLabel(_lbs, "lb_season");
        _lb_UI_TIME_CLOCK = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_TIME_CLOCK");
        _initGridX = _grid.transform.localPosition.x;
        _initgridY = _grid.transform.localPosition.y;
        _initgridZ = _grid.transform.localPosition.z;

        // Building slot names start at suffix 6, so index 0 holds VWaitBuildBtn6 and index 6 holds
        // VWaitBuildBtn12; SetBuildingWaittingBtn fills them in this order.
        _buildingWaittingBtn = new UIButton[7];


        _buildingWaittingBtn[0] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn6");
        _buildingWaittingBtn[1] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn7");
        _buildingWaittingBtn[2] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn8");
        _buildingWaittingBtn[3] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn9");
        _buildingWaittingBtn[4] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn10");
        _buildingWaittingBtn[5] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn11");
        _buildingWaittingBtn[6] = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn12");
        _btnTrade = CommonUtil.GetInstance().GetButton(_btns, "VWaitBuildBtn2");

        str_UI_LEFTMSG_LEVY_CAN = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_LEVY_CAN");
        str_UI_LEFTMSG_TRAIN_COODING = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TRAIN_COODING");
        
        str_UI_LEFTMSG_TECH_COOLING = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TECH_COOLING");
        str_UI_LEFTMSG_TECH_CAN = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TECH_CAN");

		str_UI_TIME_CLOCK = GameDataManager.GetInstance().GetLang("UI_TIME_CLOCK");
        str_UI_LEFTMSG_NPC = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_NPC");

        UI_SEASON = new string[4];
        UI_SEASON[0] = GameDataManager.GetInstance().GetLang("UI_SEASON_1");
        UI_SEASON[1] = GameDataManager.GetInstance().GetLang("UI_SEASON_2");
        UI_SEASON[2] = GameDataManager.GetInstance().GetLang("UI_SEASON_3");
        UI_SEASON[3] = GameDataManager.GetInstance().GetLang("UI_SEASON_4");

        // The grid starts parked 600 units above its design position until Open moves it back.
        BtnWaitHidden();
        AddEvent();
        

    }

    /// <summary>
    /// Rebuilds every fixed button from current user data, then the building slots, and repositions
    /// the grid so hidden buttons leave no gaps. Called from Open, on building level-up and when a
    /// training slot is added.
    /// </summary>
    private void InitButton()
    {
        for (int i = 0; i < _btns.Length; i++)
        {
            // A button is handled only if its name matches its position, so the button at index i
            // must be called VWaitBuildBtn(i + 1). For example, index 2 is handled only if it is
            // named VWaitBuildBtn3; any button out of that order is skipped, so the child order in
            // the hierarchy matters.
            string name = "VWaitBuildBtn" + (i + 1).ToString();
            if (_btns[i].name == name)
            {

                if (_btns[i].name == "VWaitBuildBtn1")
                {
                    // List type 1 drives this button; a non-empty list shows the cooling message
                    // and stores its first entry as Data so Update can count it down and a click
                    // can act on it.
                    if (UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(1).Count > 0)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_LEVY_COOLING");
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                        _btns[i].GetComponent<VBtnWaitting>().Data = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(1)[0];
                    }
                    else
                    {
                        // With no entry, the remaining daily tax count picks the ready or the
                        // finished message, and Data is cleared so Update and clicks treat the
                        // button as idle.
                        if (UserDataManager.GetInstance().Tax.GetDayReceiveTaxCount() > 0)
                            _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_LEVY_CAN");
                        else
                            _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_LEVY_END");
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                    }
                }
                // Hidden below user level 31; otherwise the text follows one of the four trade
                // states, and a state outside those four leaves the label as it was.
                if (_btns[i].name == "VWaitBuildBtn2")
                {
                    //order UnVisable Trade 거래 메뉴가 Unvisable한 상태이면 숨김
                    if (UserDataManager.GetInstance().Player.GetUserLevel() < 31)
                    {
                        _btns[i].gameObject.SetActive(false);
                    }
                    else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.SEND)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_APPLYED");
                        _btns[i].gameObject.SetActive(true);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                    }
                    else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.RECEIVED)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_APPLY");
                        _btns[i].gameObject.SetActive(true);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                    }
                    else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.IMPOSSIBLE)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_END");
                        _btns[i].gameObject.SetActive(true);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                    }
                    else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.NORMAL)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_CAN");	
                        _btns[i].gameObject.SetActive(true);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                    }
                }

                if (_btns[i].name == "VWaitBuildBtn3")
                {
                    // Hidden below user level 12; otherwise list type 3 picks between a countdown
                    // with its first entry as Data and the ready message.
                    if (UserDataManager.GetInstance().Player.GetUserLevel() < 12)
                    {
                        _btns[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        List<VoUdWaittingTime> list = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(3);
                        if (list != null && list.Count > 0)
                        {
                            _btns[i].GetComponent<VBtnWaitting>().Data = list[0];
                            _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = GameTime.GetInstance().ConvertSecToMin(list[0].RemainTime);
                            _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = str_UI_LEFTMSG_TECH_COOLING;
                            _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                        }
                        else
                        {
                            _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                            _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = str_UI_LEFTMSG_TECH_CAN;
                            _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        }
                    }

                }

                if (_btns[i].name == "VWaitBuildBtn4")
                {
                    // The message is a tag template filled with the current and maximum training
                    // counts, so 2 of 3 gives the params {"2", "3"}. It is shown with or without a
                    // countdown, and the arrow appears only when list type 4 yields a time.
                    string sMsg = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TRAIN_COODING");
                    int maxInt = UserDataManager.GetInstance().Player.GetMaxHeroTrainingCount();
                    int userInt = UserDataManager.GetInstance().Hero.GetCountTrainHero();
                    string sTime = string.Empty;

                    
                    
                    List<VoUdWaittingTime> list = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(4);
                    if (list != null && list.Count > 0)
                    {
                        sTime = GameTime.GetInstance().ConvertSecToMin(list[0].RemainTime);
                        _btns[i].GetComponent<VBtnWaitting>().Data = list[0];
                    }

                    string[] param = { userInt + string.Empty, maxInt + string.Empty };
                    if (sTime != string.Empty)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                    }
                    else
                    {
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                    }
                    _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = sTime;
                    _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = CommonUtil.GetInstance().ConvTagMsg(sMsg, param);
                }
                if (_btns[i].name == "VWaitBuildBtn5")
                {

                    // List type 5 works like the tax button: its first entry becomes Data with a
                    // countdown, or else the ready message is shown and Data is cleared.
                    List<VoUdWaittingTime> list = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(5);
                    if (list != null && list.Count > 0)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_WEAPONUP_COOLING");
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                        _btns[i].GetComponent<VBtnWaitting>().Data = list[0];
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = GameTime.GetInstance().ConvertSecToMin(list[0].RemainTime);
                    }
                    else
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_WEAPONUP_CAN");
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                    }
                }
                if (_btns[i].name == "VBtnUITraining")
                {

                }
            }
        }
        // Building slots are rebuilt after the fixed buttons, and Reposition runs last so the grid
        // lays out whatever the SetActive calls above changed.
        SetBuildingWaittingBtn();
        _grid.Reposition();
    }

    /// <summary>
    /// Shows the first GetMaxDevelopBuildingCount slots with the ready message, hides the rest,
    /// clears every slot's Data, then hands the list type 6 entries to the slots in order. For
    /// example, with a maximum of 3 and two entries, slots 0 to 2 (VWaitBuildBtn6 to 8) are shown
    /// and slots 0 and 1 receive data, which Update then turns into countdowns.
    /// </summary>
    private void SetBuildingWaittingBtn()
    {
        int BuildingWaittingMax = UserDataManager.GetInstance().Player.GetMaxDevelopBuildingCount();

        for (int i = 0; i < _buildingWaittingBtn.Length; i++)
        {
            if (i < BuildingWaittingMax)
            {
                _buildingWaittingBtn[i].gameObject.SetActive(true);
                _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_BUILDING_CAN");
                _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;

            }
            else
            {
                _buildingWaittingBtn[i].gameObject.SetActive(false);
            }
            _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().Data = null;
        }

        // Entry i goes to slot i, so the list is expected to hold at most seven entries, the size
        // of the slot array.
        List<VoUdWaittingTime> list = UserDataManager.GetInstance().WaittingTime.GetWaittingTimeList(6);
        for (int i = 0; i < list.Count; i++)
        {
            _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().Data = list[i];
        }
    }

    /// <summary>
    /// Called once from Start; every child button shares OnClickEvent, which branches on the
    /// clicked object's name.
    /// </summary>
    private void AddEvent()
    {
        foreach (UIButton btn in _btns)
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        NetworkEventDispatcher.GetInstance().UpdateMaxDevelopBuildingCountEvent += new NetworkEventDispatcher.UpdateMaxDevelopBuildingCountEventDelegate(AddBuildingWaittingSlot);
        NetworkEventDispatcher.GetInstance().ScAddTrainingSlotEvent += new NetworkEventDispatcher.ScAddTrainingSlotDelegate(OnAddTrainingSlotEvent);

		// Every trade event ends in refreshTradeSlot; where two handlers share a name, the
		// delegate type's signature picks the overload.
		NetworkEventDispatcher.GetInstance().ScTradeInfor += new NetworkEventDispatcher.ScTradeInforDelegate (OnTradeInfo);
		NetworkEventDispatcher.GetInstance().ScTradeSendResult += new NetworkEventDispatcher.ScTradeSendResultDelegate (OnSendTrade);
		NetworkEventDispatcher.GetInstance().ScTradeSendCancel += new NetworkEventDispatcher.ScTradeSendCancelDelegate (OnSendCancelTrade);
		NetworkEventDispatcher.GetInstance().ScTradeReceive += new NetworkEventDispatcher.ScTradeReceiveDelegate (OnReceiveTrade);
		NetworkEventDispatcher.GetInstance().ScTradeReceiveCancel += new NetworkEventDispatcher.ScTradeReceiveCancelDelegate (OnReceiveTradeCancel);
		NetworkEventDispatcher.GetInstance().ScTradeReceiveRefuse += new NetworkEventDispatcher.ScTradeReceiveRefuseDelegate (OnReceiveTradeCancel);
		NetworkEventDispatcher.GetInstance().ScTradeReciveAccept += new NetworkEventDispatcher.ScTradeReciveAcceptDelegate (OnReceiveTradeCancel);
		NetworkEventDispatcher.GetInstance().ScTradeSendAccept += new NetworkEventDispatcher.ScTradeSendAcceptDelegate (OnSendAccept);
		NetworkEventDispatcher.GetInstance().ScTradeSendRefuse += new NetworkEventDispatcher.ScTradeSendRefuseDelegate (OnSendAccept);
		NetworkEventDispatcher.GetInstance().ScTradeForceTrade += new NetworkEventDispatcher.ScTradeForceTradeDelegate (OnSendCancelTrade);

        // Any building level-up rebuilds the whole panel through InitButton.
        EventDispatcher.CityEventDispatcher.GetInstance().BLevelUpEvent += new EventDispatcher.CityEventDispatcher.BuildingLevelupEventDelegate(LevelUpBuilding);
    
    }

    /// <summary>
    /// The building index is not used; the whole panel is rebuilt.
    /// </summary>
    private void LevelUpBuilding(int idx)
    {
        InitButton();
    }

	private void OnTradeInfo()
	{
		refreshTradeSlot ();
	}	

	private void OnSendAccept()
	{		
		refreshTradeSlot ();
	}

	private void OnSendAccept(int coin, int dnt)
	{
		refreshTradeSlot ();
	}

	private void OnReceiveTradeCancel()
	{
		refreshTradeSlot ();
	}

	private void OnReceiveTradeCancel(int coin, int dnt)
	{
		refreshTradeSlot ();
	}

	private void OnReceiveTrade()
	{
		refreshTradeSlot ();
	}

	private void OnSendCancelTrade()
	{
		refreshTradeSlot ();
	}

	private void OnSendTrade()
	{
		refreshTradeSlot ();
	}

	/// <summary>
	/// Recomputes the trade state first, then sets the trade button's text for that state. Unlike
	/// InitButton it does not check the user level, so each branch activates the button, and any
	/// state not matched above falls into the NORMAL text.
	/// </summary>
	private void refreshTradeSlot()
	{
		UserDataManager.GetInstance().Trade.SetTradeState ();

		if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.SEND) 
		{
            Debug.Log("UserTradeState.SEND");
            _btnTrade.GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_APPLYED");
			_btnTrade.gameObject.SetActive(true);
			_btnTrade.GetComponent<VBtnWaitting>().VisibleArrow(false);
		}
		else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.RECEIVED)
		{
		    Debug.Log("UserTradeState.RECEIVED");
        _btnTrade.GetComponent<VBtnWaitting>().GetMsgLabel().text =	    GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_APPLY");
			_btnTrade.gameObject.SetActive(true);
			_btnTrade.GetComponent<VBtnWaitting>().VisibleArrow(false);
		}
		else if (UserDataManager.GetInstance().Trade.GetTradeState() == global::Model.UserData.Dao.DaoUdTrade.UserTradeState.IMPOSSIBLE) 
		{
		    Debug.Log("UserTradeState.IMPOSSIBLE");
        _btnTrade.GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_END");
			_btnTrade.gameObject.SetActive(true);
			_btnTrade.GetComponent<VBtnWaitting>().VisibleArrow(false);
		}
		else
		{
		    Debug.Log("UserTradeState.NORMAL");
        _btnTrade.GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_CAN");			
			_btnTrade.gameObject.SetActive(true);
			_btnTrade.GetComponent<VBtnWaitting>().VisibleArrow(false);
		}
	}

    /// <summary>
    /// Runs when the maximum building count changes; only the building slots are rebuilt, then
    /// Reposition closes the gaps left by slots whose active state changed.
    /// </summary>
    private void AddBuildingWaittingSlot()
    {
        SetBuildingWaittingBtn();
        _grid.Reposition();
    }

    /// <summary>
    /// Public handler for the training-slot event; it rebuilds every button so the training counts
    /// in the template are current.
    /// </summary>
    public void OnAddTrainingSlotEvent()
    {
        InitButton();
    }

    /// <summary>
    /// Dispatches on the clicked object's name. A timed button whose Data has a positive RemainTime
    /// passes its entry to a Check method and returns; otherwise it opens a large popup by id and
    /// closes the waiting panel.
    /// </summary>
    private void OnClickEvent(GameObject go)
    {
        if (go.name == "VbtnUIWaitClose")
        {
            UIEventDispatcher.GetInstance().CloseWaitingPopAction();
            return;
        }

        if (go.name == "VWaitBuildBtn1")
        {
            VoUdWaittingTime vo = go.GetComponent<VBtnWaitting>().Data;
            if (vo != null && vo.RemainTime > 0)
            {
                Check.GetInstance().CheckTaxRecive(vo);
                return;
            }
            else
            {
                PopupEventDispatcher.GetInstance().OpenLargePopAction(1);
                UIEventDispatcher.GetInstance().CloseWaitingPopAction();

            }
        }

        // The trade button always opens the large popup with id 5 and closes the panel, whatever
        // the trade state.
        if (go.name == "VWaitBuildBtn2")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(5);
            UIEventDispatcher.GetInstance().CloseWaitingPopAction();
        }

        if (go.name == "VWaitBuildBtn3")
        {
            VoUdWaittingTime vo = go.GetComponent<VBtnWaitting>().Data;
            if (vo != null && vo.RemainTime > 0)
            {
                Check.GetInstance().CheckTechTimeAcc();
                return;
            }
            else
            {
                PopupEventDispatcher.GetInstance().OpenLargePopAction(14);
                UIEventDispatcher.GetInstance().CloseWaitingPopAction();
            }
        }

        if (go.name == "VWaitBuildBtn4")
        {
            VoUdWaittingTime vo = go.GetComponent<VBtnWaitting>().Data;
            if (vo != null && vo.RemainTime > 0)
            {
                Check.GetInstance().CheckExpAccTraining(vo);
                return;
            }
            else
            {

                PopupEventDispatcher.GetInstance().OpenLargePopAction(11);
                UIEventDispatcher.GetInstance().CloseWaitingPopAction();
            }
        }

        if (go.name == "VWaitBuildBtn5")
        {
            VoUdWaittingTime vo = go.GetComponent<VBtnWaitting>().Data;
            if (vo != null && vo.RemainTime > 0)
            {
                Check.GetInstance().CheckStrengthTimeAcc();
                return;
            }
            else
            {
                PopupEventDispatcher.GetInstance().OpenLargePopAction(8);
                UIEventDispatcher.GetInstance().CloseWaitingPopAction();
            }
        }

        // These two buttons only call Check to add a building or training slot and stop here.
        if (go.name == "VBtnUIBuild")
        {
            Check.GetInstance().CheckBuildingWaittingAdd();
            return;
        }

        if (go.name == "VBtnUITraining")
        {
            Check.GetInstance().CheckAddTrainingSlot();
            return;
        }

        // Any other button with a VBtnWaitting and Data is treated as a building slot. The prefix
        // VWaitBuildBtn has 13 characters, so Substring(13) keeps only the number; VWaitBuildBtn9
        // gives 9, which is passed along with the entry.
        if (go.GetComponent<VBtnWaitting>() != null)
        {
            VoUdWaittingTime vo = null;
            vo = go.GetComponent<VBtnWaitting>().Data;
            if (vo != null)
            {
                Check.GetInstance().CheckBuildingWaittingAcc(vo, Int32.Parse(go.name.Substring(13)));
            }
        }

    }

    /// <summary>
    /// Runs every frame while the panel is open. It writes the season and clock labels, then
    /// refreshes every button carrying Data, and clears that Data once RemainTime is no longer
    /// positive, which returns the button to its ready text.
    /// </summary>
    void Update()
    {
        if (_isOpen == false)
            return;

        // A season id n shows UI_SEASON[n - 1]; id 2, for example, shows the string loaded from
        // UI_SEASON_2, followed by BattleArmyResetTime formatted as HH:mm.
        if (UserDataManager.GetInstance().Player.GetETempSeasonID() > 0)
        {
            DateTime convertTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime2(GameDataManager.GetInstance().BattleArmyResetTime);
            _lb_season.text = str_UI_LEFTMSG_NPC + " " + UI_SEASON[UserDataManager.GetInstance().Player.GetETempSeasonID()-1] + " " + convertTime.ToString("HH:mm");
        }

        if (UserDataManager.GetInstance().Player.GetESeasonID() > 0)
        {
            // Same lookup for the current season, with the clock taken from
            // GameDataManager.MilliSecond and merged into the UI_TIME_CLOCK template.
            DateTime convertTime = GameTime.GetInstance().ConvertJavaMiliSecondToDateTime(GameDataManager.GetInstance().MilliSecond);
            _lb_UI_TIME_CLOCK.text = CommonUtil.GetInstance().ConvTagMsg(str_UI_TIME_CLOCK, UI_SEASON[UserDataManager.GetInstance().Player.GetESeasonID() - 1], convertTime.ToString("HH:mm"));

            
        }

        for (int i = 0; i < _btns.Length; i++)
        {

            if (_btns[i].GetComponent<VBtnWaitting>() == null)
                continue;
            VoUdWaittingTime vo = _btns[i].GetComponent<VBtnWaitting>().Data;
            
            // Only type ids 1, 3, 4 and 5 are handled here; entries of other types are left
            // untouched, and building slots are refreshed by the second loop.
            if (vo != null)
            {
                if (vo.EWaittingTimeTypeID == 1)
                {
                    // While counting, type 1 updates only the time; its message was set by
                    // InitButton.
                    if (vo.RemainTime > 0)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = GameTime.GetInstance().ConvertSecToMin(vo.RemainTime);
                    }
                    else
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = str_UI_LEFTMSG_LEVY_CAN;
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                    }
                }

                if (vo.EWaittingTimeTypeID == 3)
                {
                    if (vo.RemainTime > 0)
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = str_UI_LEFTMSG_TECH_COOLING;
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = GameTime.GetInstance().ConvertSecToMin(vo.RemainTime);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                    }
                    else
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = str_UI_LEFTMSG_TECH_CAN;
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                    }
                }

                if (vo.EWaittingTimeTypeID == 4)
                {
                    if (vo.RemainTime > 0)
                    {
                        int maxInt = UserDataManager.GetInstance().Player.GetMaxHeroTrainingCount();
                        int userInt = UserDataManager.GetInstance().Hero.GetCountTrainHero();
                        string sTime = GameTime.GetInstance().ConvertSecToMin(vo.RemainTime);
                        string[] param = { userInt + string.Empty, maxInt + string.Empty };
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = CommonUtil.GetInstance().ConvTagMsg(str_UI_LEFTMSG_TRAIN_COODING, param);
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = sTime;
                    }
                    else
                    {
                        int maxInt = UserDataManager.GetInstance().Player.GetMaxHeroTrainingCount();
                        int userInt = UserDataManager.GetInstance().Hero.GetCountTrainHero();
                        string[] param = { userInt + string.Empty, maxInt + string.Empty };
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = CommonUtil.GetInstance().ConvTagMsg(str_UI_LEFTMSG_TRAIN_COODING, param);
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                    }
                }

                if (vo.EWaittingTimeTypeID == 5)
                {
                    if (vo.RemainTime > 0)
                    {
                        // IsWait equal to 1 prefixes an NGUI red color tag to both labels; any
                        // other value adds no prefix.
                        if (vo.IsWait == 1) msgColor = "[FF0000]";
                        else msgColor = string.Empty;
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = msgColor + GameDataManager.GetInstance().GetLang("UI_LEFTMSG_WEAPONUP_COOLING");
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = msgColor + GameTime.GetInstance().ConvertSecToMin(vo.RemainTime);
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                    }
                    else
                    {
                        _btns[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_WEAPONUP_CAN");
                        _btns[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                        _btns[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                        _btns[i].GetComponent<VBtnWaitting>().Data = null;
                    }
                }
            }
        }

        for (int i = 0; i < _buildingWaittingBtn.Length; i++)
        {
            VoUdWaittingTime vo = _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().Data;
            // Inactive slots are skipped entirely, including their Data. An active slot without a
            // positive RemainTime loses its Data, time text and arrow, so it reads as idle.
            if (_buildingWaittingBtn[i].gameObject.activeSelf)
                if (vo != null && vo.RemainTime > 0)
                {
                    if (vo.IsWait == 1) msgColor = "[FF0000]";
                    else msgColor = string.Empty;
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().GetMsgLabel().text = msgColor + GameDataManager.GetInstance().GetLang("UI_LEFTMSG_BUILDING_COOLING");
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = msgColor + GameTime.GetInstance().ConvertSecToMin(_buildingWaittingBtn[i].GetComponent<VBtnWaitting>().Data.RemainTime);
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().VisibleArrow(true);
                }
                else
                {
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().Data = null;
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().GetTimeLabel().text = string.Empty;
                    _buildingWaittingBtn[i].GetComponent<VBtnWaitting>().VisibleArrow(false);
                }
        }

        
        
    }

    /// <summary>
    /// Rotates the VbtnUIWaiting object back to zero if it exists, stops Update's refresh, slides
    /// the panel to y 300 over 0.3 seconds, and has the tween call TweenFinish, which parks the
    /// grid.
    /// </summary>
    public void Close()
    {
        if(GameObject.Find("VbtnUIWaiting"))
            TweenRotation.Begin(GameObject.Find("VbtnUIWaiting"), 0.3f, Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f)));

        _isOpen = false;
        TweenPosition pos = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(379, 300, 0));
        pos.eventReceiver = this.gameObject;
        pos.callWhenFinished = "TweenFinish";
    }

    /// <summary>
    /// Rebuilds the buttons before sliding in to y -320, so the panel opens on current data; the
    /// grid is put back at its start position, undoing BtnWaitHidden.
    /// </summary>
    public void Open()
    {
        _isOpen = true;
        InitButton();
        _grid.transform.localPosition = new Vector3(_initGridX, _initgridY, _initgridZ); 
        TweenPosition pos = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(379, -320, 0));
        pos.eventReceiver = this.gameObject;
        
        

    }

    /// <summary>
    /// Called by name through the tween's callWhenFinished, set in Close.
    /// </summary>
    public void TweenFinish()
    {
        BtnWaitHidden();
    }

    /// <summary>
    /// Moves the grid 600 units above its start, so a start y of -50 becomes 550; Open is the only
    /// place that moves it back.
    /// </summary>
    private void BtnWaitHidden()
    {
        _grid.transform.localPosition = new Vector3(_initGridX, _initgridY + 600, _initgridZ);
    }

}
