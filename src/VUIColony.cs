/*
 * Drives the colony screen HUD: it caches child labels and localized templates once in Awake, then
 * fills the labels from UserDataManager's colony data when the component is enabled or a colony or
 * network event fires. OnEnable and OnDisable add and remove the same event handlers, so data
 * refreshes happen only while the HUD is active, but button clicks are wired once in Awake and
 * stay attached. SetColonyInfo writes the player's own counts, while SetCPointInfo writes the
 * three forces' daily and total points and builds a ranking line from the totals. Two panels slide
 * between fixed positions on click, tracked by public toggle flags.
 */
using UnityEngine;
using EventDispatcher;
using Util;

public class VUIColony : MonoBehaviour
{

    /// <summary>
    /// Filled once in Awake from this object's children, including inactive-state-independent
    /// lookups only as GetComponentsInChildren allows; label fields below are picked out of _lbs by
    /// name.
    /// </summary>
    private UIButton[] _btns;
    private UILabel[] _lbs;

    /// <summary>
    /// Both panels are located with a scene-wide GameObject.Find in Awake, so they must exist when
    /// this component wakes; they are the targets of the slide tweens.
    /// </summary>
    private GameObject _leftInfo ;
	private GameObject _topLeftInfo ;

    /// <summary>
    /// Toggle flags read and flipped by OpenLeftUI and OpenTopLeftUI; Start resets both to false,
    /// so the first click always takes the else branch of each toggle.
    /// </summary>
    public bool IsCloseLeftUI = false;
	public bool IsCloseTopLeftUI = false;

    /// <summary>
    /// Labels for the player's own colony counts, written by SetColonyInfo.
    /// </summary>
    private UILabel _lb_UI_SETTLEMENT_ATTACK_HAVE;
    private UILabel _lb_UI_SETTLEMENT_CARRIAGE_HAVE;
    private UILabel _lb_UI_SETTLEMENT_DEFENSE_HAVE;
    private UILabel _lb_UI_SETTLEMENT_TEAM_MADELCOUNT;
    private UILabel _lb_UI_SETTLEMENT_TEAM_SCORECOUNT;
    private UILabel _lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE;
    private UILabel _lb_UI_SETTLEMENT_TEAM_TOKEN2_HAVE;
    private UILabel _lb_UI_SETTLEMENT_TEAM_TOKEN3_HAVE;

    /// <summary>
    /// Localized templates matching the labels above, fetched once in Awake and combined with
    /// numbers through ConvTagMsg.
    /// </summary>
    private string _str_UI_SETTLEMENT_ATTACK_HAVE;
    private string _str_UI_SETTLEMENT_CARRIAGE_HAVE;
    private string _str_UI_SETTLEMENT_DEFENSE_HAVE;
    private string _str_UI_SETTLEMENT_TEAM_MADELCOUNT;
    private string _str_UI_SETTLEMENT_TEAM_SCORECOUNT;
    private string _str_UI_SETTLEMENT_TEAM_TOKEN1_HAVE;
    private string _str_UI_SETTLEMENT_TEAM_TOKEN2_HAVE;
    private string _str_UI_SETTLEMENT_TEAM_TOKEN3_HAVE;

    /// <summary>
    /// Labels for the three forces' points and the ranking line, written by SetCPointInfo.
    /// </summary>
    private UILabel _lb_UI_SETTLEMENT_COUNTRYRANK;
    private UILabel _lb_UI_SETTLEMENT_BCOLONYPOINT ;
    private UILabel _lb_UI_SETTLEMENT_BCOUNTRYPOINT ;
    private UILabel _lb_UI_SETTLEMENT_SCOLONYPOINT ;
    private UILabel _lb_UI_SETTLEMENT_SCOUNTRYPOINT ;
    private UILabel _lb_UI_SETTLEMENT_YCOLONYPOINT ;
    private UILabel _lb_UI_SETTLEMENT_YCOUNTRYPOINT ;

    private string _str_UI_SETTLEMENT_COUNTRYRANK ;
    private string _str_UI_SETTLEMENT_BCOLONYPOINT ;
    private string _str_UI_SETTLEMENT_BCOUNTRYPOINT ;
    private string _str_UI_SETTLEMENT_SCOLONYPOINT ;
    private string _str_UI_SETTLEMENT_SCOUNTRYPOINT ;
    private string _str_UI_SETTLEMENT_YCOLONYPOINT ;
    private string _str_UI_SETTLEMENT_YCOUNTRYPOINT ;

	/// <summary>
	/// Suffixes 1, 2 and 3 match the force index passed to GetDayPoint and GetTotalPoint and the
	/// FORCE_0001 to FORCE_0003 name keys.
	/// </summary>
	private int _cDayPoint1 ;
	private int _cDayPoint2 ;
	private int _cDayPoint3 ;
	private int _cTotalPoint1 ;
    private int _cTotalPoint2 ;
    private int _cTotalPoint3 ;

    void Awake()
    {
        // Adds a TweenPosition to this object; the slide calls below run TweenPosition.Begin on
        // the two panels instead.
        gameObject.AddComponent<TweenPosition>();

        _btns = GetComponentsInChildren<UIButton>();
        // Both arrays must be filled before the GetLabel lookups and AddEvent below, which read
        // them.
        _lbs = GetComponentsInChildren<UILabel>();

        _leftInfo = GameObject.Find("UIColonyLeft");
        _topLeftInfo = GameObject.Find("PointPanel");

        _str_UI_SETTLEMENT_ATTACK_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_ATTACK_HAVE");
        _str_UI_SETTLEMENT_CARRIAGE_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_CARRIAGE_HAVE");
        _str_UI_SETTLEMENT_DEFENSE_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_DEFENSE_HAVE");
        _str_UI_SETTLEMENT_TEAM_MADELCOUNT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_MADELCOUNT");
        _str_UI_SETTLEMENT_TEAM_SCORECOUNT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_SCORECOUNT");
        _str_UI_SETTLEMENT_TEAM_TOKEN1_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN1_HAVE");
        _str_UI_SETTLEMENT_TEAM_TOKEN2_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN2_HAVE");
        _str_UI_SETTLEMENT_TEAM_TOKEN3_HAVE = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_TEAM_TOKEN3_HAVE");

        _lb_UI_SETTLEMENT_ATTACK_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_ATTACK_HAVE");
        _lb_UI_SETTLEMENT_CARRIAGE_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_CARRIAGE_HAVE");
        _lb_UI_SETTLEMENT_DEFENSE_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_DEFENSE_HAVE");
        _lb_UI_SETTLEMENT_TEAM_MADELCOUNT = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_MADELCOUNT");
        _lb_UI_SETTLEMENT_TEAM_SCORECOUNT = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_SCORECOUNT");
        _lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE");
        _lb_UI_SETTLEMENT_TEAM_TOKEN2_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_TOKEN2_HAVE");
        _lb_UI_SETTLEMENT_TEAM_TOKEN3_HAVE = CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SETTLEMENT_TEAM_TOKEN3_HAVE");

        _lb_UI_SETTLEMENT_COUNTRYRANK = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_COUNTRYRANK");
        // Keeps the ranking label's x and y and only sets its local z to -0.5.
        _lb_UI_SETTLEMENT_COUNTRYRANK.gameObject.transform.localPosition = new Vector3(_lb_UI_SETTLEMENT_COUNTRYRANK.gameObject.transform.localPosition.x, _lb_UI_SETTLEMENT_COUNTRYRANK.transform.localPosition.y, -0.5f);
        _lb_UI_SETTLEMENT_BCOLONYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_BCOLONYPOINT");
        _lb_UI_SETTLEMENT_BCOUNTRYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_BCOUNTRYPOINT");
        _lb_UI_SETTLEMENT_SCOLONYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_SCOLONYPOINT");
        _lb_UI_SETTLEMENT_SCOUNTRYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_SCOUNTRYPOINT");
        _lb_UI_SETTLEMENT_YCOLONYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_YCOLONYPOINT");
        _lb_UI_SETTLEMENT_YCOUNTRYPOINT = CommonUtil.GetInstance().GetLabel(_lbs , "lb_UI_SETTLEMENT_YCOUNTRYPOINT");

        _str_UI_SETTLEMENT_COUNTRYRANK = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_COUNTRYRANK");
        _str_UI_SETTLEMENT_BCOLONYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BCOLONYPOINT");
        _str_UI_SETTLEMENT_BCOUNTRYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_BCOUNTRYPOINT");
        _str_UI_SETTLEMENT_SCOLONYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_SCOLONYPOINT");
        _str_UI_SETTLEMENT_SCOUNTRYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_SCOUNTRYPOINT");
        _str_UI_SETTLEMENT_YCOLONYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_YCOLONYPOINT");
        _str_UI_SETTLEMENT_YCOUNTRYPOINT = GameDataManager.GetInstance().GetLang("UI_SETTLEMENT_YCOUNTRYPOINT");

        // Point caches start at zero; SetCPointInfo overwrites them from UserDataManager on every
        // call.
        _cDayPoint1 = 0;
        _cDayPoint2 = 0;
        _cDayPoint3 = 0;
        _cTotalPoint1 = 0;
        _cTotalPoint2 = 0;
        _cTotalPoint3 = 0;

        // Click handlers are attached here, once per component lifetime, not in OnEnable, so
        // disabling the HUD does not detach them.
        AddEvent();
    }

    void OnDisable()
    {
        // Mirrors the registrations in OnEnable so a disabled HUD stops reacting to colony and
        // network events; OnReciveAttacked is attached to both the normal and the bomb attack
        // events.
        ColonyEventDispatcher.GetInstance().OnReciveColonyUpdate -= OnReciveColonyUpdate;
        ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked -= OnReciveAttacked;
        ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked -= OnReciveAttacked;
        
        NetworkEventDispatcher.GetInstance().ScBuyColonyItemEvent -= OnScBuyColonyItemEvent;
        ColonyEventDispatcher.GetInstance().OnReciveColonyMove -= OnMoveComplete;
        // 국가 about points 가 OFF 되면 이벤트 제거
        NetworkEventDispatcher.GetInstance().ScColonyPointUpdateEvent -= OnCPointUpdateEvent;
    }

    void OnEnable()
    {
        // Labels are filled before subscribing, so the view shows current data even if no event
        // arrives while enabled.
        SetColonyInfo();
        SetCPointInfo();

        GameObject colony = GameObject.Find("Colony(Clone)");
        if (colony != null)
        {
            // Runs only when an object named Colony(Clone) is present in the scene; otherwise the
            // timer update is skipped.
            colony.GetComponent<VMColony>().updateTimer();
        }
        // about points update event
      
        ColonyEventDispatcher.GetInstance().OnReciveColonyUpdate += OnReciveColonyUpdate;
        ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked += OnReciveAttacked;
        ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked += OnReciveAttacked;
        
        NetworkEventDispatcher.GetInstance().ScBuyColonyItemEvent += OnScBuyColonyItemEvent;
        ColonyEventDispatcher.GetInstance().OnReciveColonyMove += OnMoveComplete;
        // 국가 about points 가 ON 되면 이벤트 등록
        NetworkEventDispatcher.GetInstance().ScColonyPointUpdateEvent += OnCPointUpdateEvent;
    }

    /// <summary>
    /// Network point updates simply rerun the full point and ranking refresh.
    /// </summary>
    private void OnCPointUpdateEvent()
    {
        SetCPointInfo();
    }

    /// <summary>
    /// Reads each force's daily and total points, writes them into six labels, then writes one
    /// ranking line ordered by total points.
    /// </summary>
    private void SetCPointInfo()
    {
       
        _cDayPoint1 = UserDataManager.GetInstance().Colony.GetDayPoint(1);
        _cDayPoint2 = UserDataManager.GetInstance().Colony.GetDayPoint(2);
        _cDayPoint3 = UserDataManager.GetInstance().Colony.GetDayPoint(3);
        _cTotalPoint1 = UserDataManager.GetInstance().Colony.GetTotalPoint(1);
        _cTotalPoint2 = UserDataManager.GetInstance().Colony.GetTotalPoint(2);
        _cTotalPoint3 = UserDataManager.GetInstance().Colony.GetTotalPoint(3);

        // Daily points for forces 1, 2 and 3 go to the B, Y and S labels respectively; each number
        // is formatted by ConvNumToStr before being placed in the template.
        _lb_UI_SETTLEMENT_BCOUNTRYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_BCOLONYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cDayPoint1));
        _lb_UI_SETTLEMENT_YCOUNTRYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_YCOLONYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cDayPoint2));
        _lb_UI_SETTLEMENT_SCOUNTRYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_SCOLONYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cDayPoint3));

        // Total points follow the same 1 to B, 2 to Y, 3 to S mapping; these totals also decide
        // the ranking below.
        _lb_UI_SETTLEMENT_BCOLONYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_BCOUNTRYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint1));
        _lb_UI_SETTLEMENT_YCOLONYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_YCOUNTRYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint2));
        _lb_UI_SETTLEMENT_SCOLONYPOINT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_SCOUNTRYPOINT, CommonUtil.GetInstance().ConvNumToStr(_cTotalPoint3));

        // Force names are looked up from the language data on every call rather than cached in
        // Awake.
        string one = GameDataManager.GetInstance().GetLang("FORCE_0001_NAME");
        string two = GameDataManager.GetInstance().GetLang("FORCE_0002_NAME");
        string three = GameDataManager.GetInstance().GetLang("FORCE_0003_NAME");
        // ConvTagMsg receives three rank/name pairs, first place first; each name carries its
        // force's fixed NGUI color tag. When all three totals are equal every force gets rank 3.
        if (_cTotalPoint1 == _cTotalPoint2 && _cTotalPoint2 == _cTotalPoint3) // 1 = 2 = 3 
        {
            _lb_UI_SETTLEMENT_COUNTRYRANK.text =  CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "3", "[A9E719]"+one, "3","[FF4141]"+two, "3", "[007FFF]"+three); 
            return;
        }

        // Two-way ties: since the all-equal case already returned, one of the two inner strict
        // comparisons is always true and returns, so the code after these blocks runs only with
        // three distinct totals.
        if (_cTotalPoint1 == _cTotalPoint2)
        {
            // When the tied pair is ahead, both get rank 2 and the third force rank 3; when the
            // pair is behind, the leader gets rank 1 and both tied forces rank 3.
            if (_cTotalPoint2 > _cTotalPoint3) // 1 = 2
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "2", "[A9E719]"+one, "2","[FF4141]"+two, "3", "[007FFF]"+three); 
                return;
            }

            if (_cTotalPoint2 < _cTotalPoint3) // 3 1 2 
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK,"1", "[007FFF]"+three, "3", "[A9E719]"+one, "3","[FF4141]"+two);
                return;
            }
        }
        else if (_cTotalPoint1 == _cTotalPoint3)
        {
            if (_cTotalPoint3 > _cTotalPoint2) // 1 = 3
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "2", "[A9E719]"+one, "2","[007FFF]"+three, "3", "[FF4141]"+two);  
                return;
            }
            if (_cTotalPoint3 < _cTotalPoint2) // 2 1 3 
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1", "[FF4141]"+two, "3","[A9E719]"+one, "3","[007FFF]"+three);
                return;
            }
            
        }
        else if (_cTotalPoint2 == _cTotalPoint3)
        {
            if (_cTotalPoint3 > _cTotalPoint1) // 2 = 3  
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "2", "[FF4141]"+two, "2", "[007FFF]"+three, "3", "[A9E719]"+one);
                return;
            }
            if (_cTotalPoint3 < _cTotalPoint1) // 1 2 3
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1","[A9E719]"+one, "3","[FF4141]"+two, "3","[007FFF]"+three );
                return;
            }   
        }

        // With three distinct totals exactly one of these three blocks matches, because exactly
        // one total is the strict minimum; that force is ranked 3 and comparing the other two
        // picks first and second.
        if(_cTotalPoint1 < _cTotalPoint3 && _cTotalPoint1 < _cTotalPoint2)
        {   
            if (_cTotalPoint3 < _cTotalPoint2) // 2 3 1
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1", "[FF4141]"+two, "2","[007FFF]"+three, "3", "[A9E719]"+one );
            }
            else{// 3 2 1

                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1","[007FFF]"+three, "2","[FF4141]"+two, "3", "[A9E719]"+one );
            }
        }

        if(_cTotalPoint2 < _cTotalPoint3 && _cTotalPoint2 < _cTotalPoint1)
        {
            if (_cTotalPoint3 < _cTotalPoint1) // 1 3 2
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1","[A9E719]"+one, "2","[007FFF]"+three, "3", "[FF4141]"+two);
            }
            else   // 3 1 2
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1","[007FFF]"+three, "2","[A9E719]"+one, "3", "[FF4141]"+two); 
            }
        }

        // Example: totals 10, 20 and 5 pass none of the tie checks or the first two blocks; here 5
        // is the minimum and 10 < 20, so the line reads force 2 first, force 1 second, force 3
        // third.
        if(_cTotalPoint3 < _cTotalPoint1 && _cTotalPoint3 < _cTotalPoint2)
        {
            if (_cTotalPoint1 < _cTotalPoint2) // 2 1 3 
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1", "[FF4141]"+two, "2", "[A9E719]"+one, "3", "[007FFF]"+three);
            }
            else // 1 2 3 
            {
                _lb_UI_SETTLEMENT_COUNTRYRANK.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_COUNTRYRANK, "1", "[A9E719]"+one, "2","[FF4141]"+two, "3", "[007FFF]"+three);
            }
        }
    }

    /// <summary>
    /// Moving within the colony can change the player's counts, so the player labels are refreshed.
    /// </summary>
    private void OnMoveComplete()
    {
        SetColonyInfo();
    }

    /// <summary>
    /// Start runs after Awake and the first OnEnable, resetting both panel flags to false.
    /// </summary>
    void Start()
    {
        IsCloseLeftUI = false;
        IsCloseTopLeftUI = false;
    }

    void AddEvent()
    {
        // Only buttons present under this object when Awake runs receive the click handler.
        foreach (UIButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
        }
    }

    void OnClickEvent(GameObject go)
    {
        // The button sound plays for every click, before the name checks.
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        // Clicks are routed by the clicked GameObject's name; the names are all different, so at
        // most one branch acts per click.
        if (go.name == "VBtnCountryRanking") //팝업 오픈
        {
             PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.COLONY_RANKING);
        }

        if (go.name == "VBtnCity")
        {
			// Asks the server to leave the colony, then switches the screen state to the world
			// view.
			SMSendManager.GetInstance().RequestColonyExit();	
			GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.World;

		}

        if (go.name == "ColonyLeftBtn")
        {
            OpenLeftUI();
        }

		// PointPanel is also the name used to find _topLeftInfo in Awake.
		if (go.name == "PointPanel")
		{
			OpenTopLeftUI();
		}

        if (go.name == "VBtnRanking")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.RANKING);
        }



        if (go.name == "VBtnChat")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.CHAT);
        }

        if (go.name == "VBtnColonyShop")
        {
            PopupEventDispatcher.GetInstance().OpenLargePopAction(Enums.LARGE_POPUP_EVENT.COLONY_STORE);
        }
    }

    /// <summary>
    /// A colony item purchase can change the counts shown, so the player labels are refreshed.
    /// </summary>
    public void OnScBuyColonyItemEvent()
    {
        SetColonyInfo();
    }

    public void OnReciveColonyUpdate()
    {
        SetColonyInfo();
    }

    private void OnReciveColonyInforData()
    {
        SetColonyInfo();        
    }

    /// <summary>
    /// Writes the player's bugle, cart, defence, medal, colony point and explosive counts into
    /// their labels.
    /// </summary>
    void SetColonyInfo()
    {
        // Without a player colony the method returns before touching any label, so they keep their
        // earlier text.
        if (UserDataManager.GetInstance().Colony._playercolony == null)
        {
            return;
        }

        _lb_UI_SETTLEMENT_ATTACK_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_ATTACK_HAVE, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerBugle()));
        _lb_UI_SETTLEMENT_CARRIAGE_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_CARRIAGE_HAVE, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerCart()));
        _lb_UI_SETTLEMENT_DEFENSE_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_DEFENSE_HAVE, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerDefence()));
        _lb_UI_SETTLEMENT_TEAM_MADELCOUNT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_MADELCOUNT, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerMedal()));
        _lb_UI_SETTLEMENT_TEAM_SCORECOUNT.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_SCORECOUNT, CommonUtil.GetInstance().ConvNumToStr(UserDataManager.GetInstance().Colony.GetPlayerColonyPoint()));
        // Token 1's template passes through ConvNewLine first and receives two values, the
        // explosive count at index 0 and MaxEExplosiveID1 from the colony config; tokens 2 and 3
        // get their counts at indexes 1 and 2 without ConvNumToStr.
        _lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(CommonUtil.GetInstance().ConvNewLine(_str_UI_SETTLEMENT_TEAM_TOKEN1_HAVE), UserDataManager.GetInstance().Colony.GetExplosiveCount(0), GameDataManager.GetInstance().GetColonyConfig().MaxEExplosiveID1);
        _lb_UI_SETTLEMENT_TEAM_TOKEN2_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_TOKEN2_HAVE, UserDataManager.GetInstance().Colony.GetExplosiveCount(1));
        _lb_UI_SETTLEMENT_TEAM_TOKEN3_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_TEAM_TOKEN3_HAVE, UserDataManager.GetInstance().Colony.GetExplosiveCount(2));
    }

    /// <summary>
    /// Example: after Start the flag is false, so the first click tweens the panel to (228, -62,
    /// -1) over 0.3 seconds and sets the flag; the next click tweens it to (470, -62, -1) and
    /// clears it.
    /// </summary>
    void OpenLeftUI()
    {
        if (IsCloseLeftUI == true)
        {
            TweenPosition.Begin (_leftInfo , 0.3f , new Vector3 (470,-62, -1f));
        }
        else
        {
            TweenPosition.Begin (_leftInfo , 0.3f , new Vector3 (228, -62, -1f));
        }
        // The flag flips after the tween starts, so it always records the target of the last
        // click.
        IsCloseLeftUI = !IsCloseLeftUI;
    }

	/// <summary>
	/// Same toggle for the top panel, switching its y between 15 on the first click and 124 on the
	/// next, with x fixed at -2 and z at -5.
	/// </summary>
	void OpenTopLeftUI()
	{
		if (IsCloseTopLeftUI == true)
		{
			TweenPosition.Begin (_topLeftInfo , 0.3f , new Vector3 (-2 , 124 , -5f));
		}
		else
		{
			TweenPosition.Begin (_topLeftInfo , 0.3f , new Vector3 (-2 , 15 , -5f));
		}
		IsCloseTopLeftUI = !IsCloseTopLeftUI ;
	}

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Called for both normal and bomb attacks; the attacker name, def and flag arguments are not
    /// read here.
    /// </summary>
    public void OnReciveAttacked(string userName, int def, int flag)
    {
        // The defence label is rewritten immediately only while the screen state is the colony;
        // the full refresh below then runs in every case.
        if(GameDataManager.GetInstance().ScreenChange == (int)Enums.ScType.Colony)
            _lb_UI_SETTLEMENT_DEFENSE_HAVE.text = CommonUtil.GetInstance().ConvTagMsg(_str_UI_SETTLEMENT_DEFENSE_HAVE, UserDataManager.GetInstance().Colony.GetPlayerDefence());

        SetColonyInfo();
    }

    /// <summary>
    /// Drops cached references and detaches event handlers when the component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        _btns = null;
        _lbs = null;
        _leftInfo = null;

        _lb_UI_SETTLEMENT_ATTACK_HAVE = null;
        _lb_UI_SETTLEMENT_CARRIAGE_HAVE = null;
        _lb_UI_SETTLEMENT_DEFENSE_HAVE = null;
        _lb_UI_SETTLEMENT_TEAM_MADELCOUNT = null;
        _lb_UI_SETTLEMENT_TEAM_SCORECOUNT = null;
        _lb_UI_SETTLEMENT_TEAM_TOKEN1_HAVE = null;
        _lb_UI_SETTLEMENT_TEAM_TOKEN2_HAVE = null;
        _lb_UI_SETTLEMENT_TEAM_TOKEN3_HAVE = null;

        ColonyEventDispatcher.GetInstance().OnReciveColonyInfor -= OnReciveColonyInforData;
        ColonyEventDispatcher.GetInstance().OnReciveColonyUpdate -= OnReciveColonyUpdate;
        ColonyEventDispatcher.GetInstance().OnReciveColonyAttacked -= OnReciveAttacked;
        ColonyEventDispatcher.GetInstance().OnReciveColonyBombAttacked -= OnReciveAttacked;        
        NetworkEventDispatcher.GetInstance().ScBuyColonyItemEvent -= OnScBuyColonyItemEvent;
    }
}
