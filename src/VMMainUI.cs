/*
 * Drives the main screen's overlay UI. Awake caches panels by scene path and label name, localises
 * labels and subscribes to UI, network and sign-in events; OnDestroy removes those subscriptions.
 * Screen-change events then decide which set of panels is active: the common panels, the colony
 * panels or the event battle panels. Panels slide in or out with 0.3 s tweens, and each slide-out
 * deactivates its root only when the tween's finish callback runs. Every frame the cooldown list
 * is redrawn into two labels and a battle timer, and a quest tutorial message scrolls across the
 * screen in a loop built from a coroutine and a tween callback.
 */
using UnityEngine;
using System.Collections;
using EventDispatcher;
using Model.UserData.vo;
using System.Collections.Generic;

public class VMMainUI : MonoBehaviour
{
    /// <summary>
    /// Holds every UILabel found under this object at Awake. Fields below are looked up in it by
    /// name, and ConvertBtnName localises each one by its name.
    /// </summary>
    UILabel[] _lbBtnNames;

    UIPanel _uILeftPanel;
    UIPanel _uIRightPanel;
    UIPanel _uIWaitingTimePanel;
    UIPanel _uICommonPanel;
    UIPanel _uICommunityPanel;
    UIPanel _uIAreaTitle;
    UIPanel _uiFooter;
    GameObject _goTopRight;
    GameObject _goBottomRight;

    GameObject _uiColonyUI;

    //정착지 전용 UI
    UIPanel _uiColonyFooter;
    GameObject _uIColonyLeft;
    GameObject _uIColonyLeftBottom;
    GameObject _uIColonyRight;
    GameObject _uIColonyLeftTop;

    GameObject _uiSummerBattleUI;
    UIPanel _uiSummerBattleUIFooter;
    GameObject _uiSummerBattleUILeft;
    UIPanel _uiSummerBattleUIRight;

    // 건설 쿨타임 UI MSG
    UILabel _lbWaitingTime1;
    UILabel _lbWaitingTime2;
    UILabel _lbWaitingTimeMsg1;
    UILabel _lbWaitingTimeMsg2;

    UILabel _lb_UIBattleWaitingTime;

    /// <summary>
    /// Timer group that OnScreenChangeEvent slides up or down depending on whether the screen value
    /// is 0.
    /// </summary>
    GameObject _goWT;

    /// <summary>
    /// Quest slide object. Destroyed, and set to null in QuestTutorial, when no quest has a
    /// positive TutorialOrderId; RecursiveSQ, OnEnable and OnDisable check it before touching the
    /// slide coroutine.
    /// </summary>
    GameObject _goQS;
    /// <summary>
    /// True while at least one quest with a positive TutorialOrderId is known; ChkQS clears it once
    /// no such quest is left.
    /// </summary>
    bool _qsEnable;
    GameObject _goAchiv;
    UILabel _lb_Chat;
    /// <summary>
    /// Chat bar parts: 0 is the clickable button, 1 and 2 are decorations, 3 is the chat label and
    /// 4 is the sliced background. The colony layout resizes and moves these parts.
    /// </summary>
    GameObject[] _chat;
    /// <summary>
    /// Set when the achievements button has to sign in first, so that a successful sign-in opens
    /// the achievements screen.
    /// </summary>
    bool _achiveChk;
    /// <summary>
    /// Tween currently scrolling the quest label. SlideQuestTuto destroys it before it starts the
    /// next pass.
    /// </summary>
    TweenPosition _tween;

    void Awake()
    {
        // Without includeInactive, only labels that are active at this point are collected, so
        // labels under an inactive parent cannot be found by GetLabel.
        _lbBtnNames = gameObject.GetComponentsInChildren<UILabel>();
        // GameObject.Find only returns active objects, so every Find must run before the title,
        // colony and event battle roots are deactivated further down.
        _uILeftPanel = GameObject.Find("VMMainUI/UILeft").GetComponent<UIPanel>();
        _uIRightPanel = GameObject.Find("VMMainUI/UIRight").GetComponent<UIPanel>();
        _uIWaitingTimePanel = GameObject.Find("UIWaitingTime").GetComponent<UIPanel>();
        _uICommonPanel = GameObject.Find("UICommon").GetComponent<UIPanel>();
        _uICommunityPanel = GameObject.Find("UICommunity").GetComponent<UIPanel>();
		_uIAreaTitle = GameObject.Find("UITitle").GetComponent<UIPanel>();

        _uiFooter = GameObject.Find("UIFooter").GetComponent<UIPanel>();

        _goTopRight = GameObject.Find("UIRightTop");
        _goBottomRight = GameObject.Find("UIChat");


		_goWT = GameObject.Find("lb_timergroup");
		
        //정착지 전용
        _uiColonyUI = GameObject.Find("ColonyUI");
        _uiColonyFooter = GameObject.Find("UIColonyFooter").GetComponent<UIPanel>();
        _uIColonyLeft = GameObject.Find("UIColonyLeft");
        _uIColonyLeftBottom = GameObject.Find("UIColonyLeftBottom");
        _uIColonyRight = GameObject.Find("RightPanel");
        _uIColonyLeftTop = GameObject.Find("PointPanel");

        //썸머전 UI
        _uiSummerBattleUI = GameObject.Find("EventBattleUI");
        _uiSummerBattleUIFooter = GameObject.Find("EventBattleUIFooter").GetComponent<UIPanel>();
        _uiSummerBattleUILeft = GameObject.Find("EventBattleUILeft");
        _uiSummerBattleUIRight = GameObject.Find("EventBattleUIRight").GetComponent<UIPanel>();

        _lbWaitingTime1 = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_UIWaitingTime1");
        _lbWaitingTime2 = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_UIWaitingTime2");
        _lbWaitingTimeMsg1 = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_UIWaitingTimeMsg1");
        _lbWaitingTimeMsg2 = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_UIWaitingTimeMsg2");
        
        // Both cooldown message labels start with the same text; WaittingTimer overwrites them on
        // the first frame.
        _lbWaitingTimeMsg1.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_BUILDING_CAN");
        _lbWaitingTimeMsg2.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_BUILDING_CAN");

        _lb_UIBattleWaitingTime = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_UIBattleWaitingTime");

        _lb_Chat = Util.CommonUtil.GetInstance().GetLabel(_lbBtnNames, "lb_chat");

        // Five slots, filled in the index order described at the _chat field.
        _chat = new GameObject[5];

        _chat[0] = transform.Find("UIChat/ChatLabel/ChatBtn").gameObject;
        UIEventListener.Get(_chat[0].gameObject).onClick += OnClickEvent;

        _chat[1] = transform.Find("UIChat/ChatLabel/deco1").gameObject;
        _chat[2] = transform.Find("UIChat/ChatLabel/deco2").gameObject;
        _chat[3] = transform.Find("UIChat/ChatLabel/lb_chat").gameObject;
        _chat[4] = transform.Find("UIChat/ChatLabel/SlicedSprite (chat_1)").gameObject;

        // These three roots are hidden only after every lookup under them is done;
        // OnScreenChangeEvent turns them back on for the screens that use them.
        _uIAreaTitle.gameObject.SetActive(false);
        _uiColonyUI.SetActive(false);
        _uiSummerBattleUI.SetActive(false);

        AddEvent();
        ConvertBtnName();

        QuestTutorial();

        // The sign-in events are wired only for store type 0, and OnDestroy unsubscribes under the
        // same condition.
        if (Config.AndroidStoreType == 0)
        {
            GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent += authenticationFailedEvent;
            GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
            GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
            GPGManager.finishedSharingEvent += finishedSharingEvent;
            GPGManager.userSignedOutEvent += userSignedOutEvent;
        }

        _goAchiv = GameObject.Find("Achivement");
        // The achievements button is kept only when the sign-in flag is set and the store type is
        // 0; otherwise it is destroyed.
        if (_goAchiv)
        {
            if (Config.isGooglePlusLogin && Config.AndroidStoreType == 0)
            {
                // Removing the handler before adding it keeps a single goAchive subscription even
                // if this code runs again on the same collider.
                UIEventListener.Get(_goAchiv.GetComponentInChildren<BoxCollider>().gameObject).onClick -= new UIEventListener.VoidDelegate(goAchive);
                UIEventListener.Get(_goAchiv.GetComponentInChildren<BoxCollider>().gameObject).onClick += new UIEventListener.VoidDelegate(goAchive);
            }
            else
            {
                Destroy(_goAchiv);
            }
        }
    }

    /// <summary>
    /// Opens the achievements screen at once when signed in. Otherwise it shows the loading
    /// overlay, marks _achiveChk and starts sign-in; authenticationSucceededEvent later closes the
    /// overlay and opens the screen.
    /// </summary>
    void goAchive(GameObject go)
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else
        {
            NetworkEventDispatcher.GetInstance().LoadingOpenAction();
            _achiveChk = true;
            PlayGameServices.authenticate();
        }
    }

    /// <summary>
    /// Decides once whether the quest slide is needed. It stays only when some quest has a positive
    /// TutorialOrderId, and its text is cleared until ChkQS fills it in.
    /// </summary>
    void QuestTutorial()
    {
        _goQS = GameObject.Find("UIQuestSlide");
        if (_goQS)
        {
            _qsEnable = false;
            foreach (var quest in UserDataManager.GetInstance().Quest._quest._questList)
            {
                if (quest.eobj.TutorialOrderId > 0)
                {
                    _qsEnable = true;
                    break;
                }
            }

            if (_qsEnable)
            {
                _goQS.GetComponentInChildren<UILabel>().text = string.Empty;
            }
            else
            {
                Destroy(_goQS);
                _goQS = null;
            }
        }
    }

    private void AddEvent()
    {
        UIEventDispatcher.GetInstance().CloseCommunityEvent += CloseCommunityUi;
        UIEventDispatcher.GetInstance().OpenCommunityEvent += OpenCommunityUi;
        UIEventDispatcher.GetInstance().CloseWaitingPopEvent += CloseWaitingPopup;
        UIEventDispatcher.GetInstance().OpenWaitingPopEvent += OpenWaitingPopup;

        UIEventDispatcher.GetInstance().ChangeScreenEvent += OnScreenChangeEvent;

        UIEventDispatcher.GetInstance().OpenRightUIEvent += OnOpenRightUIEvent;
        UIEventDispatcher.GetInstance().ClosenRightUIEvent += OnClosenRightUIEvent;
    }

    /// <summary>
    /// When the SystemMessage setting is on, every received message replaces the chat bar text.
    /// When it is off, only the IsSystem values listed below are shown, and any other message
    /// leaves the previous text in place.
    /// </summary>
    private void OnScReceiveChatMsgEvent(VoUdChatMsg obj)
    {
        if (GameConfig.GetInstance().SystemMessage)
        {
            _lb_Chat.text = GameDataManager.GetInstance().MakeMessage(obj, true);
        }
        else
        {
            if (obj.IsSystem == 0 || obj.IsSystem == -1 ||
                obj.IsSystem == 301 || obj.IsSystem == 302 ||
                obj.IsSystem == 600 || obj.IsSystem == 700)
            {
                _lb_Chat.text = GameDataManager.GetInstance().MakeMessage(obj, true);
            }
        }
    }

    /// <summary>
    /// The chat subscription is made here rather than in Awake. ChkQS runs after all Awake calls,
    /// so quest data can be read.
    /// </summary>
    void Start()
    {
        NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent += OnScReceiveChatMsgEvent;
        ChkQS();
    }

    /// <summary>
    /// Picks the text for the quest slide and restarts the scroll. With isComp, or when any quest
    /// in the list is complete, it shows the completion text. Otherwise it shows the title of the
    /// quest with the smallest positive TutorialOrderId; for example, ids 3, 0 and 2 select the
    /// title of the quest with id 2.
    /// </summary>
    public void ChkQS(bool isComp = false)
    {
        if (!_goQS)
        {
            return;
        }
        UILabel lbl = _goQS.GetComponentInChildren<UILabel>();
        if (!lbl)
        {
            return;
        }

        if (isComp)
        {
            // The running scroll is stopped before the text changes, so that only one
            // SlideQuestTuto instance drives the label.
            StopCoroutine("SlideQuestTuto");
            lbl.text = GameDataManager.GetInstance().GetLang("UI_QuestSlide_Complete");
            StartCoroutine("SlideQuestTuto");
            return;
        }

        if (_qsEnable)
        {
            StopCoroutine("SlideQuestTuto");
            // 999 serves as "none found". An id of 999 or more never replaces it, so such quests
            // are treated as if they had no tutorial order.
            int order = 999;
            string tutoMsg = string.Empty;
            foreach (var quest in UserDataManager.GetInstance().Quest._quest._questList)
            {
                // A complete quest anywhere in the list takes priority: the method shows the
                // completion text and returns without looking at tutorial order.
                if (quest.IsComplete)
                {
                    lbl.text = GameDataManager.GetInstance().GetLang("UI_QuestSlide_Complete");
                    StartCoroutine("SlideQuestTuto");
                    return;
                }
                if (quest.eobj.TutorialOrderId > 0 && order > quest.eobj.TutorialOrderId)
                {
                    order = quest.eobj.TutorialOrderId;
                    tutoMsg = GameDataManager.GetInstance().GetLang(quest.eobj.Title);
                }
            }
            if (order != 999)
            {
                lbl.text = tutoMsg;
                StartCoroutine("SlideQuestTuto");
            }
            else
            {
                // No tutorial quest is left, so the slide is removed and later calls return early
                // at the null check.
                _qsEnable = false;
                Destroy(_goQS);
            }
        }
    }

    /// <summary>
    /// Runs one scroll pass. It places the label at x 500 and tweens it to 80 minus the text width,
    /// over 4.2 s plus 0.01 s per unit of width. For example, a width of 200 gives a 6.2 s tween
    /// ending at x -120. When the tween finishes it calls RecursiveSQ, which starts the next pass.
    /// </summary>
    IEnumerator SlideQuestTuto()
    {
        // Destroy is deferred until the end of the frame. The yield lets the old tween component
        // go away, so that TweenPosition.Begin adds a new one instead of reusing the old one.
        Destroy(_tween);
        yield return new WaitForSeconds(0f);

        while (true)
        {
            UILabel lbl = _goQS.GetComponentInChildren<UILabel>();
            // While the slide has no label, it checks again every half second instead of starting
            // a tween.
            if (lbl == null)
            {
                yield return new WaitForSeconds(0.5f);
                continue;
            }
            lbl.transform.localPosition = new Vector3(500, -147, 1);
            // The width is the label's relative size multiplied by its x scale, so the end point
            // and the duration both grow with longer text.
            float txtLength = lbl.relativeSize.x * lbl.transform.localScale.x;
            _tween = TweenPosition.Begin(lbl.gameObject, 4.2f + 0.01f * txtLength, new Vector3(80 - txtLength, -147, 1));
            _tween.eventReceiver = gameObject;
            _tween.callWhenFinished = "RecursiveSQ";
            break;
        }
    }

    /// <summary>
    /// Tween finish callback, reached by name through callWhenFinished. It keeps the scroll looping
    /// until _goQS is destroyed.
    /// </summary>
    void RecursiveSQ()
    {
        if (_goQS)
        {
            StartCoroutine("SlideQuestTuto");
        }
    }

    /// <summary>
    /// Re-enabling the object restarts the scroll from its start position, because coroutines stop
    /// when the object is disabled.
    /// </summary>
    void OnEnable()
    {
        if(_goQS)
        {
            StartCoroutine("SlideQuestTuto");
        }
    }

    void OnDisable()
    {
        if (_goQS)
        {
            StopCoroutine("SlideQuestTuto");
        }
    }

	void Update () {
        WaittingTimer();
	}

    /// <summary>
    /// Rebuilt from scratch every frame: all four cooldown labels are cleared, the battle timer is
    /// reset to 00:00:00 and then refilled from the current wait list.
    /// </summary>
    private void WaittingTimer()
    {
        _lbWaitingTime2.text = string.Empty;
        _lbWaitingTimeMsg2.text = string.Empty;
        _lbWaitingTime1.text = string.Empty;
        _lbWaitingTimeMsg1.text = string.Empty;

        var waitList = UserDataManager.GetInstance().WaittingTime.GetAllWaittingTimeList();

        _lb_UIBattleWaitingTime.text = "00:00:00";

        foreach (VoUdWaittingTime data in waitList)
        {
            // If the list has more than one Battle entry, the last one decides the battle timer
            // text. The [FF0000] prefix is a color tag that draws the time in red while IsWait is
            // 1.
            if (data.EWaittingTimeTypeID == (int)Enums.WaittingTimeType.Battle)
            {
                if (data.RemainTime == 0)
                {
                    _lb_UIBattleWaitingTime.text = "00:00:00";
                }
                else if (data.IsWait == 1)
                {
                    _lb_UIBattleWaitingTime.text = "[FF0000]" + GameTime.GetInstance().ConvertSecToMin(data.RemainTime);
                }
                else
                {
                    _lb_UIBattleWaitingTime.text = GameTime.GetInstance().ConvertSecToMin(data.RemainTime);
                }
            }
        }

        int MaxCount = 0;
        if (waitList != null)
        {
            MaxCount = waitList.Count;
        }

        // Only the last two entries of the list are shown: the second to last in slot 1 and the
        // last in slot 2. With one entry, slot 1 is used. For example, remaining times 30, 0 and
        // 90 leave slot 1 empty and show 90 in slot 2. Entries with no time left stay blank.
        if (MaxCount > 0)
        {
            if (MaxCount > 1)
            {
                int time1 = waitList[MaxCount - 2].RemainTime;
                int time2 = waitList[MaxCount - 1].RemainTime;
                if (time1 > 0)
                {
                    SetTimeLabel(_lbWaitingTimeMsg1, waitList[MaxCount - 2].EWaittingTimeTypeID);
                    _lbWaitingTime1.text = GameTime.GetInstance().ConvertSecToMin(waitList[MaxCount - 2].RemainTime);
                }
                if (time2 > 0)
                {
                    SetTimeLabel(_lbWaitingTimeMsg2, waitList[MaxCount - 1].EWaittingTimeTypeID);
                    _lbWaitingTime2.text = GameTime.GetInstance().ConvertSecToMin(waitList[MaxCount - 1].RemainTime);
                }
            }
            else
            {
                if (waitList[MaxCount - 1].RemainTime > 0)
                {
                    SetTimeLabel(_lbWaitingTimeMsg1, waitList[MaxCount - 1].EWaittingTimeTypeID);
                    _lbWaitingTime1.text = GameTime.GetInstance().ConvertSecToMin(waitList[MaxCount - 1].RemainTime);
                }
            }
        }

        waitList = null;
    }

    /// <summary>
    /// Sets the cooldown caption for a wait type. A type not listed here leaves the label as
    /// WaittingTimer cleared it, so only the time shows.
    /// </summary>
    void SetTimeLabel(UILabel lb, int type)
    {
        if (type == (int)Enums.WaittingTimeType.Build)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_BUILDING_COOLING");
        }

        if (type == (int)Enums.WaittingTimeType.Levy)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_LEVY_COOLING");
        }

        if (type == (int)Enums.WaittingTimeType.Battle)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_TIPS_MAIN_BATTLE_CD");
        }

        if (type == (int)Enums.WaittingTimeType.Technical)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_TECH_COOLING");
        }

        if (type == (int)Enums.WaittingTimeType.Dispatch)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_CARAVAN_CAN");
        }

        if (type == (int)Enums.WaittingTimeType.Strength)
        {
            lb.text = GameDataManager.GetInstance().GetLang("UI_LEFTMSG_WEAPONUP_COOLING");
        }

        if (type == (int)Enums.WaittingTimeType.Training)
        {
            lb.text = GameDataManager.GetInstance().GetLang("ERROR_110308");
        }

    }

    private void OnOpenRightUIEvent()
    {
        _uIRightPanel.GetComponent<VUIRight>().Open();
    }

    /// <summary>
    /// Closing the right UI also closes the community panel and the waiting popup, so none of them
    /// stays open without the others.
    /// </summary>
    private void OnClosenRightUIEvent()
    {
        _uIRightPanel.GetComponent<VUIRight>().Close();
        CloseCommunityUi();
        CloseWaitingPopup();
    }

    /// <summary>
    /// The waiting popup and the IsWaitingPopOpen flag on the common panel are always changed
    /// together, here and in OpenWaitingPopup.
    /// </summary>
    private void CloseWaitingPopup()
    {
        _uIWaitingTimePanel.GetComponent<VUIWaitingTime>().Close();
        _uICommonPanel.GetComponent<VUICommon>().IsWaitingPopOpen = false;
    }

    private void OpenWaitingPopup()
    {
        _uIWaitingTimePanel.GetComponent<VUIWaitingTime>().Open();
        _uICommonPanel.GetComponent<VUICommon>().IsWaitingPopOpen = true;
    }

    /// <summary>
    /// Keeps the left panel's open state and the community panel's IsOpen flag in step, as
    /// OpenCommunityUi does.
    /// </summary>
    private void CloseCommunityUi()
    {
        _uILeftPanel.GetComponent<VUILeft>().Close();
        _uICommunityPanel.GetComponent<VUICommunity>().IsOpen = false;
    }

    private void OpenCommunityUi()
    {
        _uILeftPanel.GetComponent<VUILeft>().Open();
        _uICommunityPanel.GetComponent<VUICommunity>().IsOpen = true;
    }

    /// <summary>
    /// Showing activates the four common panels first, so their tweens can run, then slides them
    /// into place. Hiding slides them off screen; when the right panel's anchor tween finishes,
    /// mainUIFalse deactivates all four.
    /// </summary>
    void VisibleCommonUI(bool flg)
    {
        if (flg)
        {
            _uICommunityPanel.gameObject.SetActive(true);
            _uiFooter.gameObject.SetActive(true);
            _uILeftPanel.gameObject.SetActive(true);
            _uIRightPanel.gameObject.SetActive(true);
            TweenPosition.Begin(_uICommunityPanel.transform.Find("VBtnCommunity").gameObject, 0.3f, new Vector3(60, 58, -4));
            TweenPosition.Begin(_uiFooter.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, 0, -1));
            TweenPosition.Begin(_uILeftPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, 0, -1));
            TweenPosition.Begin(_uIRightPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, -22, -1));
        }
        else
        {
            TweenPosition.Begin(_uICommunityPanel.transform.Find("VBtnCommunity").gameObject, 0.3f, new Vector3(-120, 58, -4));

            TweenPosition.Begin(_uiFooter.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, -240, -1));
            TweenPosition.Begin(_uILeftPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(-160, 0, -1));
            TweenPosition.Begin(_uIRightPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(180, -22, -1));

            // TweenPosition.Begin leaves a TweenPosition component on the anchor, so it can be
            // fetched here to attach the finish callback.
            var btween = _uIRightPanel.transform.Find("Anchor").gameObject.GetComponent<TweenPosition>();
            btween.eventReceiver = gameObject;
            btween.callWhenFinished = "mainUIFalse";
        }
    }

    /// <summary>
    /// Hiding slides the colony panels off screen, deactivates the colony root through
    /// colonyUiFalse when the left panel's tween ends, and restores the wide chat bar: a 700-wide
    /// collider, the decorations shown and the background scaled to 820. Showing does the reverse,
    /// giving a 280-wide collider, a 186 line width and a background scaled to 400.
    /// </summary>
    void VisibleColonyUI(bool flg)
    {
        if (!flg)
        {
            TweenPosition.Begin(_uiColonyFooter.gameObject, 0.3f, new Vector3(-481, 87, -1));
            TweenPosition.Begin(_uIColonyLeft.gameObject, 0.3f, new Vector3(0, -62, -1));
            TweenPosition.Begin(_uIColonyLeftBottom.gameObject, 0.3f, new Vector3(30, 0, -1));
            TweenPosition.Begin(_uIColonyRight.gameObject, 0.3f, new Vector3(90, 0, -1));
            TweenPosition.Begin(_uIColonyLeftTop.gameObject, 0.3f, new Vector3(-2, 400f, -5f));
            var btween = _uIColonyLeft.gameObject.GetComponent<TweenPosition>();
            btween.eventReceiver = gameObject;
            btween.callWhenFinished = "colonyUiFalse";
            _chat[0].GetComponent<BoxCollider>().center = new Vector3(310, _chat[0].GetComponent<BoxCollider>().center.y, _chat[0].GetComponent<BoxCollider>().center.z);
            _chat[0].GetComponent<BoxCollider>().size = new Vector3(700, _chat[0].GetComponent<BoxCollider>().size.y, _chat[0].GetComponent<BoxCollider>().size.z);
            _chat[1].SetActive(true);
            _chat[2].SetActive(true);
            TweenPosition.Begin(_chat[0], 0.3f, new Vector3(-334f, _chat[0].transform.localPosition.y, _chat[0].transform.localPosition.z));
            TweenPosition.Begin(_chat[3], 0.3f, new Vector3(-307f, _chat[3].transform.localPosition.y, _chat[3].transform.localPosition.z));
            TweenScale.Begin(_chat[4], 0.3f, new Vector3(820f, _chat[4].transform.localScale.y, _chat[4].transform.localScale.z));
        }
        else
        {
            _uiColonyUI.SetActive(true);
            TweenPosition.Begin(_uiColonyFooter.gameObject, 0.3f, new Vector3(-481, 324, -1));
            // The IsCloseLeftUI and IsCloseTopLeftUI flags on VUIColony select the collapsed or
            // expanded target positions, so the colony layout reopens in the state it had before.
            if (_uiColonyUI.GetComponent<VUIColony>().IsCloseLeftUI)
            {
                TweenPosition.Begin(_uIColonyLeft.gameObject, 0.3f, new Vector3(228, -62, -1));
            }
            else
            {
                TweenPosition.Begin(_uIColonyLeft.gameObject, 0.3f, new Vector3(470, -62, -1));
            }

            TweenPosition.Begin(_uIColonyLeftBottom.gameObject, 0.3f, new Vector3(30, 240, -1));

            if (_uiColonyUI.GetComponent<VUIColony>().IsCloseTopLeftUI)
            {
                TweenPosition.Begin(_uIColonyLeftTop.gameObject, 0.3f, new Vector3(-2, 15f, -5f));
            }
            else
            {
                TweenPosition.Begin(_uIColonyLeftTop.gameObject, 0.3f, new Vector3(-2, 124f, -5f));
            }

            TweenPosition.Begin(_uIColonyRight.gameObject, 0.3f, new Vector3(-90, 0, -1));
            _chat[0].GetComponent<BoxCollider>().center = new Vector3(100, _chat[0].GetComponent<BoxCollider>().center.y, _chat[0].GetComponent<BoxCollider>().center.z);
            _chat[0].GetComponent<BoxCollider>().size = new Vector3(280, _chat[0].GetComponent<BoxCollider>().size.y, _chat[0].GetComponent<BoxCollider>().size.z);
            _chat[1].SetActive(false);
            _chat[2].SetActive(false);
            _chat[3].GetComponent<UILabel>().lineWidth = 186;
            TweenPosition.Begin(_chat[0], 0.3f, new Vector3(86f, _chat[0].transform.localPosition.y, _chat[0].transform.localPosition.z));
            TweenPosition.Begin(_chat[3], 0.3f, new Vector3(113f, _chat[3].transform.localPosition.y, _chat[3].transform.localPosition.z));
            TweenScale.Begin(_chat[4], 0.3f, new Vector3(400f, _chat[4].transform.localScale.y, _chat[4].transform.localScale.z));
        }
    }
    /// <summary>
    /// Only the hide case is handled: the event battle panels slide away, and EventBattleUiFalse
    /// deactivates their root when the right panel's tween ends. Showing is done by eventBattleUi.
    /// </summary>
    void VisibleEventBattleUI(bool flg)
    {
        if (!flg)
        {
            TweenPosition.Begin(_uiSummerBattleUIFooter.gameObject, 0.3f, new Vector3(-480, 85, -1));
            TweenPosition.Begin(_uiSummerBattleUILeft.gameObject, 0.3f, new Vector3(130, 0, -1));
            TweenPosition.Begin(_uiSummerBattleUIRight.gameObject, 0.3f, new Vector3(-300, -22, -1));
            var btween = _uiSummerBattleUIRight.gameObject.GetComponent<TweenPosition>();
            btween.eventReceiver = gameObject;
            btween.callWhenFinished = "EventBattleUiFalse";
        }
    }

   /// <summary>
   /// Every screen change first closes the community panel and the waiting popup. Screen value 0
   /// places the timer group lower than any other value does.
   /// </summary>
   private void OnScreenChangeEvent(int val)
    {
        CloseCommunityUi();
        CloseWaitingPopup();

        if (val == 0)
        {
            TweenPosition.Begin(_goWT, 0.3f, new Vector3(387f, -276f, 4f));
			// During the tutorial, a player above level 1 with fewer than two heroes makes this
			// method return here. That skips the panel layout below and leaves the area title as
			// it was. With two or more heroes, the tutorial flag is cleared and the season popup
			// is shown.
			if (Config.isTutorial)
			{
				if (UserDataManager.GetInstance().Player.GetLevel() > 1)
				{
					if (UserDataManager.GetInstance().Hero.GetAllHero().Count < 2)
						return;
					Config.isTutorial = false;
					var _PopupSeason = GameObject.Find("VMController").GetComponent<VMController>().GoSeasonPopup;
					if (_PopupSeason)
					{
						_PopupSeason.SetActive(true);
					}
				}
			}
		}
        else
        {
            TweenPosition.Begin(_goWT, 0.3f, new Vector3(387f, -200f, 4f));
        }

        // Values 1, 7 and 8 only show the area title and return, so the other panels keep their
        // current state.
        if (val == 1 || val == 7 || val == 8)
        {
            _uIAreaTitle.gameObject.SetActive(true);
            return;
        }
        else if (val == 13)
        {
            _uICommonPanel.gameObject.SetActive(true);
            _uIWaitingTimePanel.gameObject.SetActive(true);
            _goTopRight.SetActive(true);
            _goBottomRight.SetActive(true);

            OnReciveColonyInforData();
            VisibleColonyUI(true);
        }
        else if (val == 16)
        {
            _uICommonPanel.gameObject.SetActive(true);
            _uIWaitingTimePanel.gameObject.SetActive(true);
            eventBattleUi();
            _goTopRight.SetActive(true);
            _goBottomRight.SetActive(true);
        }
        else if (val == 14)
        {
            VisibleCommonUI(false);
            _uICommonPanel.gameObject.SetActive(false);
            _uIWaitingTimePanel.gameObject.SetActive(false);
            VisibleColonyUI(false);
            _goTopRight.SetActive(false);
            _goBottomRight.SetActive(false);
        }
        else
        {
            _uICommonPanel.gameObject.SetActive(true);
            _uIWaitingTimePanel.gameObject.SetActive(true);
            VisibleCommonUI(true);
            VisibleColonyUI(false);
            VisibleEventBattleUI(false);
            _goTopRight.SetActive(true);
            _goBottomRight.SetActive(true);
        }

        _uIAreaTitle.gameObject.SetActive(false);
    }

    /// <summary>
    /// A label is relabelled only when GetLang returns a non-null text for the label's object name;
    /// otherwise it keeps the text it has in the scene.
    /// </summary>
    private void ConvertBtnName()
    {
        foreach (var label in _lbBtnNames)
        {
            string lang = GameDataManager.GetInstance().GetLang(label.name);
            if (lang != null)
            {
                label.text = lang;
            }
        }
    }

    /// <summary>
    /// Shows the colony root and slides its panels in, with the same targets as
    /// VisibleColonyUI(true). It also slides the four common panels out and deactivates them
    /// through mainUIFalse, and narrows the chat bar for the colony layout.
    /// </summary>
    private void OnReciveColonyInforData()
    {
        _uiColonyUI.SetActive(true);
        TweenPosition.Begin(_uiColonyFooter.gameObject, 0.3f, new Vector3(-481, 324, -1));
        if (_uiColonyUI.GetComponent<VUIColony>().IsCloseLeftUI)
        {
            TweenPosition.Begin(_uIColonyLeft.gameObject, 0.3f, new Vector3(228, -62, -1));
        }
        else
        {
            TweenPosition.Begin(_uIColonyLeft.gameObject, 0.3f, new Vector3(470, -62, -1));
        }

        TweenPosition.Begin(_uIColonyLeftBottom.gameObject, 0.3f, new Vector3(30, 240, -1));

        if (_uiColonyUI.GetComponent<VUIColony>().IsCloseTopLeftUI)
        {
            TweenPosition.Begin(_uIColonyLeftTop.gameObject, 0.3f, new Vector3(-2, 15f, -5f));
        }
        else
        {
            TweenPosition.Begin(_uIColonyLeftTop.gameObject, 0.3f, new Vector3(-2, 124f, -5f));
        }

        TweenPosition.Begin(_uIColonyRight.gameObject, 0.3f, new Vector3(-90, 0, -1));
        TweenPosition.Begin(_uICommunityPanel.transform.Find("VBtnCommunity").gameObject, 0.3f, new Vector3(-120, 58, -4));

        TweenPosition.Begin(_uiFooter.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, -240, -1));
        TweenPosition.Begin(_uILeftPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(-160, 0, -1));
        TweenPosition.Begin(_uIRightPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(180, -22, -1));

        var btween = _uIRightPanel.transform.Find("Anchor").gameObject.GetComponent<TweenPosition>();
        btween.eventReceiver = gameObject;
        btween.callWhenFinished = "mainUIFalse";

        _chat[0].GetComponent<BoxCollider>().center = new Vector3(100, _chat[0].GetComponent<BoxCollider>().center.y, _chat[0].GetComponent<BoxCollider>().center.z);
        _chat[0].GetComponent<BoxCollider>().size = new Vector3(280, _chat[0].GetComponent<BoxCollider>().size.y, _chat[0].GetComponent<BoxCollider>().size.z);
        _chat[1].SetActive(false);
        _chat[2].SetActive(false);
        _chat[3].GetComponent<UILabel>().lineWidth = 186;
        TweenPosition.Begin(_chat[0], 0.3f, new Vector3(86f, _chat[0].transform.localPosition.y, _chat[0].transform.localPosition.z));
        TweenPosition.Begin(_chat[3], 0.3f, new Vector3(113f, _chat[3].transform.localPosition.y, _chat[3].transform.localPosition.z));
        TweenScale.Begin(_chat[4], 0.3f, new Vector3(400f, _chat[4].transform.localScale.y, _chat[4].transform.localScale.z));
    }

    /// <summary>
    /// Activates the event battle root and slides its panels in. VUIEventBattle.IsCloseLeftUI
    /// chooses x 315 or 475 for the left panel. The common panels slide out and are deactivated
    /// through mainUIFalse.
    /// </summary>
    private void eventBattleUi()
    {
        _uiSummerBattleUI.SetActive(true);
        TweenPosition.Begin(_uiSummerBattleUIFooter.gameObject, 0.3f, new Vector3(-480, 320, -1));
        if (_uiSummerBattleUI.GetComponent<VUIEventBattle>().IsCloseLeftUI)
        {
            TweenPosition.Begin(_uiSummerBattleUILeft.gameObject, 0.3f, new Vector3(315, 0, -1));
        }
        else
        {
            TweenPosition.Begin(_uiSummerBattleUILeft.gameObject, 0.3f, new Vector3(475, 0, -1));
        }

        TweenPosition.Begin(_uiSummerBattleUIRight.gameObject, 0.3f, new Vector3(-480, -22, -1));
        TweenPosition.Begin(_uICommunityPanel.transform.Find("VBtnCommunity").gameObject, 0.3f, new Vector3(-120, 58, -4));

        TweenPosition.Begin(_uiFooter.transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, -240, -1));
        TweenPosition.Begin(_uILeftPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(-160, 0, -1));
        TweenPosition.Begin(_uIRightPanel.transform.Find("Anchor").gameObject, 0.3f, new Vector3(180, -22, -1));

        var btween = _uIRightPanel.transform.Find("Anchor").gameObject.GetComponent<TweenPosition>();
        btween.eventReceiver = gameObject;
        btween.callWhenFinished = "mainUIFalse";
    }

    /// <summary>
    /// Tween finish callback that deactivates the four common panels after they have slid out.
    /// </summary>
    void mainUIFalse()
    {
        _uICommunityPanel.gameObject.SetActive(false);
        _uiFooter.gameObject.SetActive(false);
        _uILeftPanel.gameObject.SetActive(false);
        _uIRightPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the 611 chat line width that the colony layout narrowed to 186, then deactivates
    /// the colony root.
    /// </summary>
    void colonyUiFalse()
    {
        _chat[3].GetComponent<UILabel>().lineWidth = 611;
        _uiColonyUI.SetActive(false);
    }

    void EventBattleUiFalse()
    {
        _uiSummerBattleUI.SetActive(false);
    }

    /// <summary>
    /// Only the chat button uses this handler. It plays the button sound and opens the chat popup.
    /// </summary>
    void OnClickEvent(GameObject go)
    {
        if (go.name == "ChatBtn")
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.CHAT);
        }
    }

    /// <summary>
    /// Removes every subscription made in Awake, AddEvent and Start, so the singleton dispatchers
    /// do not call into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        UIEventListener.Get(_chat[0]).onClick -= OnClickEvent;

        UIEventDispatcher.GetInstance().CloseCommunityEvent -= CloseCommunityUi;
        UIEventDispatcher.GetInstance().OpenCommunityEvent -= OpenCommunityUi;
        UIEventDispatcher.GetInstance().CloseWaitingPopEvent -= CloseWaitingPopup;
        UIEventDispatcher.GetInstance().OpenWaitingPopEvent -= OpenWaitingPopup;

        UIEventDispatcher.GetInstance().ChangeScreenEvent -= OnScreenChangeEvent;

        UIEventDispatcher.GetInstance().OpenRightUIEvent -= OnOpenRightUIEvent;
        UIEventDispatcher.GetInstance().ClosenRightUIEvent -= OnClosenRightUIEvent;

        NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent -= OnScReceiveChatMsgEvent;

        _lbBtnNames = null;

        _uILeftPanel = null;
        _uIWaitingTimePanel = null;
        _uICommonPanel = null;
        _uICommunityPanel = null;

        _lbWaitingTime1 = null;
        _lbWaitingTime2 = null;
        _lbWaitingTimeMsg1 = null;
        _lbWaitingTimeMsg2 = null;

        _lbBtnNames = null;

        if (Config.AndroidStoreType == 0)
        {
            GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
            GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
            GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
            GPGManager.finishedSharingEvent -= finishedSharingEvent;
            GPGManager.userSignedOutEvent -= userSignedOutEvent;
        }
    }

    /// <summary>
    /// Each sign-in callback closes the loading overlay opened by goAchive. Only a success that
    /// follows a goAchive request opens the achievements screen, and it clears the flag first.
    /// </summary>
    void authenticationSucceededEvent(string param)
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        if (_achiveChk)
        {
            _achiveChk = false;
            PlayGameServices.showAchievements();
        }
    }

    /// <summary>
    /// The remaining sign-in callbacks close the loading overlay and log what they received.
    /// </summary>
    void authenticationFailedEvent(string error)
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        Debug.Log("authenticationFailedEvent: " + error);
    }

    void licenseCheckFailedEvent()
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        Debug.Log("licenseCheckFailedEvent");
    }

    void profileImageLoadedAtPathEvent(string path)
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        Debug.Log("profileImageLoadedAtPathEvent: " + path);
    }

    void finishedSharingEvent(string errorOrNull)
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        Debug.Log("finishedSharingEvent. errorOrNull param: " + errorOrNull);
    }

    void userSignedOutEvent()
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();
        Debug.Log("userSignedOutEvent");
    }
}
