/*
 * Drives a three-part ranking popup: a paged ranking list under Tap1, the selected player's
 * details and heroes under Tap2, and a mail form under Tap3. Awake caches child widgets and wires
 * the buttons to OnClickEvent, and Start sends the first ranking request using the three filter
 * values in _sendVal. The public Tab1Init reads the ranking list cached in UserDataManager and
 * builds list buttons, while chkBtn fills the detail tab; clicking a list entry requests that
 * player's info. Scrolling past a threshold in Update fetches further pages, while changing a
 * filter or searching clears the cache and rebuilds from page zero. Disabling the object destroys
 * it, and OnDestroy clears all four cached rankings and removes the click and mail-sent handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VRankTab:MonoBehaviour
{
    /// <summary>
    /// Mail form root (Tap3); hidden in Start and shown only by the mail button.
    /// </summary>
    GameObject _mailTab;

    /// <summary>
    /// Open state of the rank-type dropdown; the arrow's rotation is kept in step with it.
    /// </summary>
    bool _rankActive = false;
    GameObject _sortRank;
    GameObject _sortRankArr;
    GameObject[] _sortRankBtn;
    UILabel[] _sortRankLbl;

    /// <summary>
    /// Open state of the level-filter dropdown, handled the same way as the rank one.
    /// </summary>
    bool _levelActive = false;
    GameObject _sortLevel;
    GameObject _sortLevelArr;
    GameObject[] _sortLevelBtn;
    UILabel[] _sortLevelLbl;

    GameObject _searchBtn;
    UILabel[] _searchLbl;

    GameObject _detailBtn;
    GameObject _moveBtn;
    UILabel[] _detailLbl;

    /// <summary>
    /// Filters passed to every ranking request: [0] is the level filter index chosen by a JumpLev
    /// option, [1] the ranking type 0 to 3 (total, green, red, blue, matching the Clear/Get calls),
    /// [2] the page index, which Update lets grow to 9.
    /// </summary>
    int[] _sendVal;
    int _pidx;
    /// <summary>
    /// Player whose details are shown; parsed from a list button's name and reused by the visit
    /// button.
    /// </summary>
    double _curPlayerid;

    /// <summary>
    /// Ranking list last read in Tab1Init for the requested type.
    /// </summary>
    List<VoUdMainRanking> _rList;

    /// <summary>
    /// _slot1 is the scrollable ranking panel, built only on page 0; _bPnl1 holds only the buttons
    /// of the most recent page, while earlier pages stay as children of _slot1 and go away when it
    /// is destroyed.
    /// </summary>
    GameObject _slot1;
    GameObject _slot2;
    GameObject[] _bPnl1;
    GameObject[] _bPnl2;


    GameObject _mailSend;
    GameObject _mailCancel;
    UILabel _mailName;
    UILabel _mailTitle;
    UILabel _mailText;
    /// <summary>
    /// Receiver used by the send request; set from the name passed to chkBtn, not read back from
    /// the editable name label.
    /// </summary>
    public string receiverName = string.Empty;


    /// <summary>
    /// Paging threshold for the list's drag target: set to 100 when page 0 is built and moved to
    /// the target plus 100 each time a new page is requested.
    /// </summary>
    float _tempY;
    bool _newDateFlg;

    void Awake()
    {
        // Looked up before the awake helpers because Start and the mail buttons toggle it.
        _mailTab = transform.Find( "Tap3" ).gameObject;
        _sendVal = new int[3];
        _sendVal[0] = 0;
        _sendVal[1] = 0;
        _sendVal[2] = 0;

        awakeRank();
        awakeLevel();
        awakeTab1();
        awakeTab2();
        awakeTab3();
    }

    void Start()
    {
        _mailTab.SetActive( false );

        _rankActive = false;
        _sortRank.SetActive( false );
        // Euler (0, 180, 180) is the closed-arrow pose used whenever a dropdown collapses; (0, 0,
        // 0) marks it open.
        _sortRankArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );

        _levelActive = false;
        _sortLevel.SetActive( false );
        _sortLevelArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );

        // First request: level filter 0, total ranking, page 0.
        SMSendManager.GetInstance().ReqeustRanking( _sendVal[0], _sendVal[1], _sendVal[2] );
    }

    void Update()
    {
        // _slot1 is null until Tab1Init first builds the panel, and Unity's null check also fails
        // once it has been destroyed, so paging waits for a live list.
        if( _slot1 != null )
        {
            // When the drag target passes the threshold, the next page is fetched. Example: after
            // page 0 _tempY is 100; a target y of 130 sets _tempY to 230 and requests page 1, so
            // the same drag does not fire again until the panel moves another 100.
            if( _slot1.GetComponent<SpringPanel>().target.y > _tempY && !_newDateFlg )
            {
                // Pages stop at index 9, so at most ten pages are fetched per filter.
                if( _sendVal[2] < 9 )
                {
                    _newDateFlg = true;
                    _tempY = _slot1.GetComponent<SpringPanel>().target.y + 100;
                    _newDateFlg = false;
                    _sendVal[2]++;

                    // With a nonzero page, tab1Destroy keeps the panel and Tab1Init appends to it.
                    tab1Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Single click handler for every wired button, dispatching on the clicked object's name; each
    /// click plays the button sound first.
    /// </summary>
    private void OnClickEvent( GameObject go )
    {
        EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1, false );

        if( go.name == "RankSortBtn" )
        {
            // Each click on the header opens or closes the dropdown and turns the arrow to match.
            _rankActive = !_rankActive;
            if( _rankActive )
            {
                _sortRank.SetActive( _rankActive );
                _sortRankArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
            }
            else
            {
                _sortRankArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );
                _sortRank.SetActive( _rankActive );
            }
        }
        else if( go.name == "LevelSortBtn" )
        {
            _levelActive = !_levelActive;
            if( _levelActive )
            {
                _sortLevel.SetActive( _levelActive );
                _sortLevelArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 0 ) );
            }
            else
            {
                _sortLevelArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );
                _sortLevel.SetActive( _levelActive );
            }
        }
        else if( go.name.IndexOf( "JumpRnk" ) == 0 )
        {
            // Option names are "JumpRnk" plus a digit, so Substring(7) is the digit, which indexes
            // _sortRankLbl directly because awakeRank put option n at index n. Example: JumpRnk3
            // copies label 3 to the header and sets ranking type 2.
            if( _sortRankLbl[0].text != _sortRankLbl[int.Parse( go.name.Substring( 7 ) )].text )
            {
                _sortRankLbl[0].text = _sortRankLbl[int.Parse( go.name.Substring( 7 ) )].text;
            }
            _sendVal[1] = int.Parse( go.name.Substring( 7 ) ) - 1;

            _sortRankArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );
            // Toggling here closes the dropdown, since an option can only be clicked while it is
            // open.
            _rankActive = !_rankActive;
            _sortRank.SetActive( _rankActive );

            // A filter change restarts at page 0 so tab1Destroy removes the old panel before
            // requesting.
            _sendVal[2] = 0;

            tab1Destroy();
        }
        else if( go.name.IndexOf( "JumpLev" ) == 0 )
        {
            // Same scheme for level options: JumpLev2 shows label 2 in the header and sets the
            // level filter to 1.
            if( _sortLevelLbl[0].text != _sortLevelLbl[int.Parse( go.name.Substring( 7 ) )].text )
            {
                _sortLevelLbl[0].text = _sortLevelLbl[int.Parse( go.name.Substring( 7 ) )].text;
            }
            _sendVal[0] = int.Parse( go.name.Substring( 7 ) ) - 1;

            _sortLevelArr.transform.localRotation = Quaternion.Euler( new Vector3( 0, 180f, 180f ) );
            _levelActive = !_levelActive;
            _sortLevel.SetActive( _levelActive );
            _sendVal[2] = 0;

            tab1Destroy();
        }
        else if( go.name.IndexOf( "RankingBtn" ) == 0 )
        {
            // List buttons are named "RankingBtn" plus the owner id in Tab1Init, so Substring(10)
            // recovers the id; "RankingBtn4512" gives 4512.
            _curPlayerid = double.Parse( go.name.Substring( 10 ) );
            SMSendManager.GetInstance().ReqeustRankingPlayerInfo( _curPlayerid );
        }
        else if( go.name == "SearchBtn" )
        {
            // An empty name field does nothing. A search forces the total ranking type and page 0,
            // clears that cache and removes the panel, keeping the current level filter.
            if( _searchLbl[0].text.Length > 0 )
            {
                _sendVal[1] = 0;
                _sendVal[2] = 0;
                UserDataManager.GetInstance().Player.ClearTotalRanking();
                foreach( GameObject b in _bPnl1 )
                {
                    GameObject.Destroy( b );
                }
                GameObject.Destroy( _slot1 );

                SMSendManager.GetInstance().ReqeustRankingPlayerResearch( _sendVal[0], _searchLbl[0].text );
            }
        }
        else if( go.name == "MailBtn" )
        {
            // Prefills the recipient from the detail tab's name label and the title and body with
            // placeholder texts, which the send checks treat as unfilled.
            _mailTab.SetActive( true );
            _mailName.text = _detailLbl[2].text;
            _mailTitle.text = GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS3" );
            _mailText.text = GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS6" );
        }
        else if( go.name == "VisitBtn" )
        {
            SMSendManager.GetInstance().RequestTradeSend( _curPlayerid );
        }
        else if( go.name == "MailCancelBtn" )
        {
            _mailTab.SetActive( false );
        }
        else if( go.name == "MailSendBtn" )
        {
            // Checks run in order and only the first failure shows a popup: empty name, title
            // empty or still the placeholder, body empty or still the placeholder, then limits of
            // 8, 25 and 150 characters for name, title and body.
            if( _mailName.text.Length == 0 )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS1" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else if( _mailTitle.text.Length == 0 || _mailTitle.text == GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS3" ) )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS3" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else if( _mailText.text.Length == 0 || _mailText.text == GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS6" ) )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS2" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else if( _mailName.text.Length > 8 )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS9" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else if( _mailTitle.text.Length > 25 )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS8" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else if( _mailText.text.Length > 150 )
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS4" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
            }
            else
            {
                // Sends to receiverName set by chkBtn, not to the text shown in _mailName.
                SMSendManager.GetInstance().RequestMailSend( receiverName, _mailTitle.text, _mailText.text, false );
            }
        }
    }

    /// <summary>
    /// Subscribed to MailEventDispatcher.OnSendMail in awakeTab3; closes the form and shows the
    /// confirmation popup.
    /// </summary>
    public void OnSucessSendMail()
    {
        _mailTab.SetActive(false);
        PopupEventDispatcher.GetInstance().OpenMsgPopupAction( (int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang( "UI_MAIL_SEND_TIPS5" ), GameDataManager.GetInstance().GetLang( "ERROR_TITLE1" ), null );
    }

    /// <summary>
    /// Clears the cached list for the current ranking type, then requests the page in _sendVal.
    /// Page 0 also destroys the list panel and its buttons so Tab1Init builds a fresh one; later
    /// pages leave it in place to be appended to.
    /// </summary>
    void tab1Destroy()
    {
        if( _sendVal[1] == 0 )
            UserDataManager.GetInstance().Player.ClearTotalRanking();
        else if( _sendVal[1] == 1 )
            UserDataManager.GetInstance().Player.ClearGreenRanking();
        else if( _sendVal[1] == 2 )
            UserDataManager.GetInstance().Player.ClearRedRanking();
        else if( _sendVal[1] == 3 )
            UserDataManager.GetInstance().Player.ClearBlueRanking();

        if( _sendVal[2] == 0 )
        {
            foreach( GameObject b in _bPnl1 )
            {
                GameObject.Destroy( b );
            }
            GameObject.Destroy( _slot1 );
        }
        SMSendManager.GetInstance().ReqeustRanking( _sendVal[0], _sendVal[1], _sendVal[2] );
    }

    /// <summary>
    /// Removes the hero panel and entries built by the previous chkBtn call; on first use _bPnl2 is
    /// null and nothing is removed.
    /// </summary>
    void deleteHeroList()
    {
        if( _bPnl2 != null )
        {
            if( _bPnl2.Length > 0 )
            {
                foreach( GameObject b in _bPnl2 )
                {
                    GameObject.Destroy( b );
                }
                GameObject.Destroy( _slot2 );
            }
        }
    }

    /// <summary>
    /// Shows the player's own rank line and adds one button per cached entry of the given type. A
    /// pRank below 0 or above 1000 shows the no-rank text instead.
    /// </summary>
    public void Tab1Init( double pRank, int type )
    {
        // For a colour ranking (type above 0) the own rank only counts if the player belongs to
        // that country; type 2 while the player's country id is 1 forces -1, shown as no rank.
        pRank = ((type > 0) && (UserDataManager.GetInstance().Player.GetEcountryTypeID() != type)) ? -1 : pRank;
        if( pRank < 0 || pRank > 1000 )
        {
            _searchLbl[2].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_SHOW_MY_RANK_NULL" );
        }
        else
        {
            // Example: pRank 57 replaces {1} with "57".
            _searchLbl[2].text = GameDataManager.GetInstance().GetLang( "UI_SETTLEMENT_TEAM_RANKING_MYRANKING" ).Replace( "{1}", pRank.ToString() );
        }

        // A type outside 0 to 3 leaves _rList holding the previous list.
        if( type == 0 )
            _rList = UserDataManager.GetInstance().Player.GetTotalRanking();
        else if( type == 1 )
            _rList = UserDataManager.GetInstance().Player.GetGreenRanking();
        else if( type == 2 )
            _rList = UserDataManager.GetInstance().Player.GetRedRanking();
        else if( type == 3 )
            _rList = UserDataManager.GetInstance().Player.GetBlueRanking();

        // Only page 0 creates the panel under Tap1 and resets the paging threshold; later pages
        // add to the existing grid.
        if( _sendVal[2] == 0 )
        {
            _slot1 = (GameObject)Instantiate( Resources.Load( "Prefabs/Popup/LargePopup/buttons/RankingPanel" ) );
            _slot1.transform.parent = GameObject.Find( "Tap1" ).transform;
            _slot1.transform.localScale = new Vector3( 1, 1, 1 );
            _slot1.transform.localPosition = new Vector3( -161f, -69f, -2f );

            _tempY = 100f;
        }

        _bPnl1 = new GameObject[_rList.Count];
        int i = 0;
        foreach( VoUdMainRanking v in _rList )
        {
            _bPnl1[i] = (GameObject)Instantiate( Resources.Load( "Prefabs/Popup/LargePopup/buttons/RankingBtn" ) );
            _bPnl1[i].transform.parent = _slot1.transform.Find( "Slot" );
            _bPnl1[i].transform.localScale = new Vector3( 1, 1, 1 );
            _bPnl1[i].transform.localPosition = new Vector3( 0, 0, 0 );
            // Sharing Slot as the radio root makes the list buttons act as one selection group.
            _bPnl1[i].GetComponent<UICheckbox>().radioButtonRoot = _slot1.transform.Find( "Slot" );
            _bPnl1[i].name = "RankingBtn" + v.OwnerPlayerID.ToString();
            // The first button of each page starts checked, but only on page 0 is its player also
            // selected and their info requested.
            if( i == 0 )
            {
                _bPnl1[i].GetComponent<UICheckbox>().startsChecked = true;
                if( _sendVal[2] == 0 )
                {
                    _curPlayerid = v.OwnerPlayerID;
                    SMSendManager.GetInstance().ReqeustRankingPlayerInfo( _curPlayerid );
                }
            }
            else
            {
                _bPnl1[i].GetComponent<UICheckbox>().startsChecked = false;
            }

            // The sprite name is built from the country id, so id 2 gives "areaplag02".
            _bPnl1[i].transform.Find( "Color" ).GetComponent<UISprite>().spriteName = "areaplag0" + v.ECountryTypeID;
            _bPnl1[i].transform.Find( "Level" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MSGBOX_COMMON_LEVEL" ).Replace( "{1}", v.Level.ToString() );
            _bPnl1[i].transform.Find( "UserName" ).GetComponent<UILabel>().text = v.NickName;
            _bPnl1[i].transform.Find( "Fame" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_LEVY_PRESTIGECHANGE" ) + " : " + v.Fame;

            // An empty guild name leaves the guild line blank rather than showing the prefix
            // alone.
            if( v.GuildName == string.Empty )
            {
                _bPnl1[i].transform.Find( "Guild" ).GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                _bPnl1[i].transform.Find( "Guild" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_RELATIONSHIP_MASTER_TFUNION" ) + v.GuildName;
            }
            _bPnl1[i].transform.Find( "Rank" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_SETTLEMENT_TEAM_RANKING_MYRANKING3" ).Replace( "{1}", v.Ranking.ToString() );

            // Removing before adding keeps a single handler on each button.
            UIEventListener.Get( _bPnl1[i] ).onClick -= OnClickEvent;
            UIEventListener.Get( _bPnl1[i] ).onClick += OnClickEvent;
            i++;
        }

        // Asks the grid to lay out the newly added children.
        _slot1.GetComponentInChildren<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Fills the detail tab for one player and rebuilds the hero list from hl. The name becomes the
    /// mail receiver, and pidx is shown after the city name.
    /// </summary>
    public void chkBtn( string name, int title, int city, int level, List<VoUdMainRankingHeroInfo> hl, int ecountrytypeid, int pidx )
    {
        _pidx = pidx;
        receiverName = name;
        // 자신 레벨 체크 30
        if( UserDataManager.GetInstance().Player.GetLevel() > 30 && ecountrytypeid == UserDataManager.GetInstance().Player.GetEcountryTypeID() && name != UserDataManager.GetInstance().Player.GetNickName() )
        {
            // Reached only when the own level exceeds 30, the country matches and the nickname
            // differs, so the visit button is hidden for one's own entry and for other countries.
            _moveBtn.SetActive( true );
        }
        else
        {
            _moveBtn.SetActive( false );
        }

        // Both sprite names come from the country id; id 3 gives "area_city03" and "areaplag03".
        transform.Find( "Tap2/UserInfor/Sprite (area_city00)" ).GetComponent<UISprite>().spriteName = "area_city0" + ecountrytypeid;
        transform.Find( "Tap2/UserInfor/Sprite (areaplag02)" ).GetComponent<UISprite>().spriteName = "areaplag0" + ecountrytypeid;
        _detailLbl[2].text = name;
        _detailLbl[3].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_DISPLAY_CONTEXT_p_2" ) + GameDataManager.GetInstance().GetLang( GameDataManager.GetInstance().GetPlayerTitleData( title ).Name );
         _detailLbl[4].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_DISPLAY_CONTEXT_p_3" ) + GameDataManager.GetInstance().GetLang( GameDataManager.GetInstance().GetCity( city ).Name ) + " " + pidx;
        _detailLbl[6].text = level.ToString();

        // The old hero panel is removed before the new one is made, so only one sits under Tap2.
        deleteHeroList();

        _slot2 = (GameObject)Instantiate( Resources.Load( "Prefabs/Popup/LargePopup/buttons/HeroPanel" ) );
        _slot2.transform.parent = GameObject.Find( "Tap2" ).transform;
        _slot2.transform.localScale = new Vector3( 1, 1, 1 );
        _slot2.transform.localPosition = new Vector3( 0, 0, 0 );

        _bPnl2 = new GameObject[hl.Count];
        int i = 0;
        foreach( VoUdMainRankingHeroInfo hero in hl )
        {
            _bPnl2[i] = (GameObject)Instantiate( Resources.Load( "Prefabs/Popup/LargePopup/buttons/Hero" ) );
            _bPnl2[i].transform.parent = _slot2.transform.Find( "HeroList" );
            _bPnl2[i].transform.localScale = new Vector3( 1, 1, 1 );
            _bPnl2[i].transform.localPosition = new Vector3( 0, 0, 0 );

            _bPnl2[i].transform.Find( "HeroName" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( hero.EHero.Name );
            _bPnl2[i].transform.Find( "HeroLevel" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MSGBOX_COMMON_LEVEL" ).Replace( "{1}", hero.level.ToString() );

            i++;
        }

        _slot2.GetComponentInChildren<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Caches the rank-type dropdown: index 0 is the header button and 1 to 4 the options JumpRnk1
    /// to JumpRnk4, so indices line up with the digit OnClickEvent parses from option names.
    /// </summary>
    void awakeRank()
    {
        _sortRank = transform.Find( "Tap1/Button/RankSortBtn/JumpBtn" ).gameObject;
        _sortRankArr = transform.Find( "Tap1/Button/RankSortBtn/Background" ).gameObject;

        _sortRankBtn = new GameObject[5];
        _sortRankBtn[0] = transform.Find( "Tap1/Button/RankSortBtn" ).gameObject;
        _sortRankBtn[1] = transform.Find( "Tap1/Button/RankSortBtn/JumpBtn/JumpRnk1" ).gameObject;
        _sortRankBtn[2] = transform.Find( "Tap1/Button/RankSortBtn/JumpBtn/JumpRnk2" ).gameObject;
        _sortRankBtn[3] = transform.Find( "Tap1/Button/RankSortBtn/JumpBtn/JumpRnk3" ).gameObject;
        _sortRankBtn[4] = transform.Find( "Tap1/Button/RankSortBtn/JumpBtn/JumpRnk4" ).gameObject;

        UIEventListener.Get( _sortRankBtn[0] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortRankBtn[1] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortRankBtn[2] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortRankBtn[3] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortRankBtn[4] ).onClick += OnClickEvent;
        
        _sortRankLbl = new UILabel[5];
        _sortRankLbl[0] = _sortRankBtn[0].transform.Find( "Label" ).GetComponent<UILabel>();
        _sortRankLbl[1] = _sortRankBtn[1].transform.Find( "UI_BILLBOARD_COMBOBOX_Limit_0" ).GetComponent<UILabel>();
        _sortRankLbl[2] = _sortRankBtn[2].transform.Find( "UI_BILLBOARD_COMBOBOX_Limit_1" ).GetComponent<UILabel>();
        _sortRankLbl[3] = _sortRankBtn[3].transform.Find( "UI_BILLBOARD_COMBOBOX_Limit_2" ).GetComponent<UILabel>();
        _sortRankLbl[4] = _sortRankBtn[4].transform.Find( "UI_BILLBOARD_COMBOBOX_Limit_3" ).GetComponent<UILabel>();

        // The header starts with the same text as option 1, matching ranking type 0 used by Start.
        _sortRankLbl[0].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Limit_0" );
        _sortRankLbl[1].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Limit_0" );
        _sortRankLbl[2].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Limit_1" );
        _sortRankLbl[3].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Limit_2" );
        _sortRankLbl[4].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Limit_3" );
    }

    /// <summary>
    /// Same layout for the level filter, with two options at indices 1 and 2.
    /// </summary>
    void awakeLevel()
    {
        _sortLevel = transform.Find( "Tap1/Button/LevelSortBtn/JumpBtn" ).gameObject;
        _sortLevelArr = transform.Find( "Tap1/Button/LevelSortBtn/Background" ).gameObject;

        _sortLevelBtn = new GameObject[3];
        _sortLevelBtn[0] = transform.Find( "Tap1/Button/LevelSortBtn" ).gameObject;
        _sortLevelBtn[1] = transform.Find( "Tap1/Button/LevelSortBtn/JumpBtn/JumpLev1" ).gameObject;
        _sortLevelBtn[2] = transform.Find( "Tap1/Button/LevelSortBtn/JumpBtn/JumpLev2" ).gameObject;

        UIEventListener.Get( _sortLevelBtn[0] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortLevelBtn[1] ).onClick += OnClickEvent;
        UIEventListener.Get( _sortLevelBtn[2] ).onClick += OnClickEvent;

        _sortLevelLbl = new UILabel[3];
        _sortLevelLbl[0] = _sortLevelBtn[0].transform.Find( "Label" ).GetComponent<UILabel>();
        _sortLevelLbl[1] = _sortLevelBtn[1].transform.Find( "UI_BILLBOARD_COMBOBOX_Type_0" ).GetComponent<UILabel>();
        _sortLevelLbl[2] = _sortLevelBtn[2].transform.Find( "UI_BILLBOARD_COMBOBOX_Type_1" ).GetComponent<UILabel>();

        _sortLevelLbl[0].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Type_0" );
        _sortLevelLbl[1].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Type_0" );
        _sortLevelLbl[2].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_COMBOBOX_Type_1" );
    }

    void awakeTab1()
    {
        _searchBtn = transform.Find( "Tap1/Button/SearchBtn" ).gameObject;
        UIEventListener.Get( _searchBtn ).onClick += OnClickEvent;

        // [0] is the name search input, [1] the search caption, [2] the own-rank line that
        // Tab1Init overwrites, [3] a fixed tip.
        _searchLbl = new UILabel[4];
        _searchLbl[0] = transform.Find( "Tap1/Button/UserNameSortBtn/Label" ).GetComponent<UILabel>();
        _searchLbl[1] = _searchBtn.transform.Find( "Label" ).GetComponent<UILabel>();
        _searchLbl[2] = transform.Find( "Tap1/LabelSystem/UI_SETTLEMENT_TEAM_RANKING_MYRANKING" ).GetComponent<UILabel>();
        _searchLbl[3] = transform.Find( "Tap1/LabelSystem/UI_BILLBOARD_UPDATE_RANK_TIPS" ).GetComponent<UILabel>();

        _searchLbl[0].text = string.Empty;
        _searchLbl[1].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_BTN_SEARCH" );
        _searchLbl[2].text = GameDataManager.GetInstance().GetLang( "UI_SETTLEMENT_TEAM_RANKING_MYRANKING2" );
        _searchLbl[3].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_UPDATE_RANK_TIPS" );
    }

    void awakeTab2()
    {
        _detailBtn = transform.Find( "Tap2/MailBtn" ).gameObject;
        _moveBtn = transform.Find( "Tap2/VisitBtn" ).gameObject;

        UIEventListener.Get( _detailBtn ).onClick += OnClickEvent;
        UIEventListener.Get( _moveBtn ).onClick += OnClickEvent;

        // [2] holds the shown player name, which the mail button copies into the form.
        _detailLbl = new UILabel[7];
        _detailLbl[0] = _detailBtn.GetComponentInChildren<UILabel>();
        // The visit caption uses its label object's own name as the language key.
        _moveBtn.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang( _moveBtn.GetComponentInChildren<UILabel>().name );
        _detailLbl[1] = transform.Find( "Tap2/LabelSystem/UI_BILLBOARD_SHOW_TITLE_PlayerInfo" ).GetComponent<UILabel>();
        _detailLbl[2] = transform.Find( "Tap2/LabelSystem/UserName" ).GetComponent<UILabel>();
        _detailLbl[3] = transform.Find( "Tap2/LabelSystem/UI_RELATIONSHIP_MASTER_TFOFFICER" ).GetComponent<UILabel>();
        _detailLbl[4] = transform.Find( "Tap2/LabelSystem/UI_RELATIONSHIP_MASTER_LOC" ).GetComponent<UILabel>();
        _detailLbl[5] = transform.Find( "Tap2/LabelSystem/UI_BILLBOARD_DISPLAY_CONTEXT_HERO_TITLE" ).GetComponent<UILabel>();
        _detailLbl[6] = transform.Find( "Tap2/UserInfor/UserLevel" ).GetComponent<UILabel>();
        _detailLbl[0].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_BTN_COMPOSE_MAIL" );
        _detailLbl[1].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_SHOW_TITLE_PlayerInfo" );
        _detailLbl[2].text = string.Empty;
        _detailLbl[3].text = string.Empty;
        _detailLbl[4].text = string.Empty;
        _detailLbl[5].text = GameDataManager.GetInstance().GetLang( "UI_BILLBOARD_DISPLAY_CONTEXT_HERO_TITLE" );
        _detailLbl[6].text = string.Empty;
    }

    void awakeTab3()
    {
        _mailCancel = transform.Find( "Tap3/Button/MailCancelBtn" ).gameObject;
        _mailSend = transform.Find( "Tap3/Button/MailSendBtn" ).gameObject;

        UIEventListener.Get( _mailCancel ).onClick += OnClickEvent;
        UIEventListener.Get( _mailSend ).onClick += OnClickEvent;

        // Balanced by the removal in OnDestroy, so the singleton dispatcher stops calling this
        // handler once the component is gone.
        MailEventDispatcher.GetInstance().OnSendMail += OnSucessSendMail;

        _mailName = transform.Find( "Tap3/Button/Input1" ).GetComponentInChildren<UILabel>();
        _mailTitle = transform.Find( "Tap3/Button/Input2" ).GetComponentInChildren<UILabel>();
        _mailText = transform.Find( "Tap3/Button/Input3" ).GetComponentInChildren<UILabel>();


        _mailCancel.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MAIL_BTN_CANCEL" );
        _mailSend.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MAIL_BTN_SEND" );
        transform.Find( "Tap3/LabelSystem/UI_MAIL_TO_TITLE" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MAIL_TO_TITLE" );
        transform.Find( "Tap3/LabelSystem/UI_MAIL_TO_USER" ).GetComponent<UILabel>().text = GameDataManager.GetInstance().GetLang( "UI_MAIL_TO_USER" );
    }

    /// <summary>
    /// Disabling the popup destroys its whole object, so OnDestroy runs the cleanup.
    /// </summary>
    void OnDisable()
    {
        GameObject.Destroy( gameObject );
    }

    void OnDestroy()
    {
        // All four caches are cleared since any ranking type may have been fetched.
        UserDataManager.GetInstance().Player.ClearTotalRanking();
        UserDataManager.GetInstance().Player.ClearGreenRanking();
        UserDataManager.GetInstance().Player.ClearRedRanking();
        UserDataManager.GetInstance().Player.ClearBlueRanking();

        UIEventListener.Get( _sortRankBtn[0] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortRankBtn[1] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortRankBtn[2] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortRankBtn[3] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortRankBtn[4] ).onClick -= OnClickEvent;

        UIEventListener.Get( _sortLevelBtn[0] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortLevelBtn[1] ).onClick -= OnClickEvent;
        UIEventListener.Get( _sortLevelBtn[2] ).onClick -= OnClickEvent;

        UIEventListener.Get( _searchBtn ).onClick -= OnClickEvent;

        UIEventListener.Get( _detailBtn ).onClick -= OnClickEvent;
        UIEventListener.Get( _moveBtn ).onClick -= OnClickEvent;

        UIEventListener.Get( _mailCancel ).onClick -= OnClickEvent;
        UIEventListener.Get( _mailSend ).onClick -= OnClickEvent;

        MailEventDispatcher.GetInstance().OnSendMail -= OnSucessSendMail;

        _rankActive = false;
        _levelActive = false;
        _mailTab = null;
        _sortRank = null;
        _sortRankArr = null;
        _sortLevel = null;
        _sortLevelArr = null;
        _searchBtn = null;
        _detailBtn = null;
        _moveBtn = null;
        _sortRankBtn = null;
        _sortLevelBtn = null;
        _sortRankLbl = null;
        _sortLevelLbl = null;
        _searchLbl = null;
        _detailLbl = null;
        _sendVal = null;
    }
}
