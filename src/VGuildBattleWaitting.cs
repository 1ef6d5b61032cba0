/*
 * Runs the waiting screen before a guild harbor battle. Awake loads the guild UI prefab and the
 * map, caches widgets and 50 slots for each side, fills both guild banners, subscribes to harbor
 * dispatcher events and draws the rosters. setNpc is the shared redraw: Awake, harbor enter, leave
 * and buff-update events, a successful buff result and OnHBattleTestEvent all call it, and it
 * reloads both team lists and puts entry i into slot i. Clicks go through OnClickEvent by object
 * name, and confirmed requests reach SMSendManager through popup callbacks. Update polls the
 * remaining time, and OnDestroy removes the dispatcher subscriptions made in Awake and Start.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using EventDispatcher;
using Util;

public class VGuildBattleWaitting : MonoBehaviour
{
	/// <summary>
	/// Component caches filled once in Awake from this object's children, after the guild prefab is
	/// parented, so they include that prefab's widgets; named lookups through CommonUtil search
	/// these arrays.
	/// </summary>
	private UIButton[] _btns;
	private UILabel[] _lbs;
	private UIPanel[] _panels;
	private UIImageButton[] _imgBtns;
	private UIFilledSprite[] _fSprites;
	private UISprite[] _sprites;
	
	private UIPanel _resultPanel;
	
	private GameObject _battlePlayMap;

	private UIPanel _enemyInfoPanel;
	private UIPanel _myInfoPanel;
	
	/// <summary>
	/// Team descriptors read once in Awake; initGuildInfo and setNpc branch on the home team's
	/// owner guild ID.
	/// </summary>
	private VoUdHarborBattleTeam _homeTeam;
	private VoUdHarborBattleTeam _awayTeam;
	
	private GameObject _leftTop;
	private GameObject _rightTop;

	private GameObject _GuildPanel;
	
	/// <summary>
	/// Fixed pools of 50 unit views per side, where index i holds the object named with suffix i+1.
	/// setNpc enables one slot per roster entry, so each roster must fit in 50.
	/// </summary>
	private VAUnit[] _aUnits;
	private VDUnit[] _dUnits;

	/// <summary>
	/// Rosters reloaded from the harbor data on every setNpc call; either may be null, and then no
	/// slot is shown.
	/// </summary>
	private List<BattleUserData> _homeUserList;
	private List<BattleUserData> _awayUserList;
	
	private string _strUI_BATTLEGROUP_BUFF;
	
	private UILabel _lb_UI_BATTLEGROUP_BUFF;
	private UILabel _lb_UI_BATTLEGROUP_TIME;
	
	/// <summary>
	/// Localized texts fetched once in Awake for the popups opened by OnClickEvent and for the skip
	/// confirmation.
	/// </summary>
	private string _strEventBattleMessag2 ;
	private string _strEventBattleMessag3 ;
	private string _strEventBattleMessag20 ;
	private string _strERROR_210001 ;
	private string _strERROR_20001;
	private string _strBattleMessage ;

	private UILabel _lb_Chat;
	
	private UIButton _nBuffBtn;
	private UIButton _gBuffBtn;
	private UIButton _BattleSkipBtn;


	/// <summary>
	/// Sets up the whole screen. The order matters: the prefab is parented before the component
	/// arrays are gathered, and the teams, labels, sprites and corner objects are cached before
	/// initGuildInfo and setNpc read them.
	/// </summary>
	private void Awake()
	{
		// Forces a garbage collection and unloads unreferenced assets before the prefabs of this
		// screen are loaded.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
		
		// Starts the 60 second remaining-time poll interval measured in Update from screen
		// creation.
		_timeA = Time.time;

		_strEventBattleMessag2 = GameDataManager.GetInstance().GetLang( "EventBattleMessag2"  );
		_strEventBattleMessag3 = GameDataManager.GetInstance().GetLang( "EventBattleMessag3"  );
		_strEventBattleMessag20 = GameDataManager.GetInstance().GetLang( "EventBattleMessag20"  );
		_strERROR_210001 = GameDataManager.GetInstance().GetLang( "ERROR_210001"  );
		_strERROR_20001 = GameDataManager.GetInstance().GetLang( "ERROR_20001"  );
		_strBattleMessage = GameDataManager.GetInstance().GetLang( "BattleMessage" );

		
		// The guild war UI goes under this object at z -4 with unit scale, so the
		// GetComponentsInChildren calls below also return its buttons, labels and sprites.
		_GuildPanel = (GameObject)Instantiate( Resources.Load("Prefabs/Battle/BattleScene/GuildWar") );
		_GuildPanel.transform.parent = this.gameObject.transform;
		_GuildPanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_GuildPanel.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);
		
		_btns = this.gameObject.GetComponentsInChildren<UIButton>();
		_lbs = this.gameObject.GetComponentsInChildren<UILabel>();

		// Applies localized text to every cached label; it runs again at the end of Awake.
		GameDataManager.GetInstance().SetLang(_lbs);
		
		_panels = this.gameObject.GetComponentsInChildren<UIPanel>();
		_imgBtns = this.gameObject.GetComponentsInChildren<UIImageButton>();
		
		// The replay button is kept but shrunk to a hundredth of its size, and the exit button is
		// moved into place.
		CommonUtil.GetInstance().GetImgButton( _imgBtns, "ReplayBtn" ).gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		CommonUtil.GetInstance().GetImgButton( _imgBtns, "BattleOutBtn" ).gameObject.transform.localPosition = new Vector3(-4.0f, -182.0f, 0.0f);
		
		
		_fSprites = this.gameObject.GetComponentsInChildren<UIFilledSprite>();
		_sprites = this.gameObject.GetComponentsInChildren<UISprite>();
		
		// Result and unit-info panels start hidden on this screen.
		_resultPanel = CommonUtil.GetInstance().GetPanel( _panels, "ResultPopUp"  );
		_resultPanel.gameObject.SetActive( false );

		_myInfoPanel = CommonUtil.GetInstance().GetPanel( _panels, "BattleUnitInfoMy"  );
		_enemyInfoPanel = CommonUtil.GetInstance().GetPanel( _panels, "BattleUnitInfoEnemy"  );
		
		_myInfoPanel.gameObject.SetActive( false );
		_enemyInfoPanel.gameObject.SetActive( false );
		
		
		
		
		
		// The background map is scaled in world units to 1200 by 800 and raised 52 units.
		_battlePlayMap = (GameObject)Instantiate( Resources.Load("Prefabs/Battle/Map/NPCMultiBattleBG") );
		_battlePlayMap.transform.parent = this.gameObject.transform;
		_battlePlayMap.transform.localScale = new Vector3(1200.0f, 800.0f, 1.0f);
		_battlePlayMap.transform.localPosition = new Vector3(0.0f, 52.0f, 0.0f);


		_homeTeam = UserDataManager.GetInstance().Harbor.GetHomeTeam();
		_awayTeam = UserDataManager.GetInstance().Harbor.GetAwayTeam();
		
		
		// GameObject.Find returns only active objects, so every slot is looked up here while still
		// active. setNpc deactivates them later, and a lookup after that would not find them.
		_aUnits = new VAUnit[50];
		
		_aUnits[0] = GameObject.Find("AUnit1").GetComponent<VAUnit>();
		_aUnits[1] = GameObject.Find("AUnit2").GetComponent<VAUnit>();
		_aUnits[2] = GameObject.Find("AUnit3").GetComponent<VAUnit>();
		_aUnits[3] = GameObject.Find("AUnit4").GetComponent<VAUnit>();
		_aUnits[4] = GameObject.Find("AUnit5").GetComponent<VAUnit>();
		_aUnits[5] = GameObject.Find("AUnit6").GetComponent<VAUnit>();
		_aUnits[6] = GameObject.Find("AUnit7").GetComponent<VAUnit>();
		_aUnits[7] = GameObject.Find("AUnit8").GetComponent<VAUnit>();
		_aUnits[8] = GameObject.Find("AUnit9").GetComponent<VAUnit>();
		_aUnits[9] = GameObject.Find("AUnit10").GetComponent<VAUnit>();

		_aUnits[10] = GameObject.Find("AUnit11").GetComponent<VAUnit>();
		_aUnits[11] = GameObject.Find("AUnit12").GetComponent<VAUnit>();
		_aUnits[12] = GameObject.Find("AUnit13").GetComponent<VAUnit>();
		_aUnits[13] = GameObject.Find("AUnit14").GetComponent<VAUnit>();
		_aUnits[14] = GameObject.Find("AUnit15").GetComponent<VAUnit>();
		_aUnits[15] = GameObject.Find("AUnit16").GetComponent<VAUnit>();
		_aUnits[16] = GameObject.Find("AUnit17").GetComponent<VAUnit>();
		_aUnits[17] = GameObject.Find("AUnit18").GetComponent<VAUnit>();
		_aUnits[18] = GameObject.Find("AUnit19").GetComponent<VAUnit>();
		_aUnits[19] = GameObject.Find("AUnit20").GetComponent<VAUnit>();
		
		_aUnits[20] = GameObject.Find("AUnit21").GetComponent<VAUnit>();
		_aUnits[21] = GameObject.Find("AUnit22").GetComponent<VAUnit>();
		_aUnits[22] = GameObject.Find("AUnit23").GetComponent<VAUnit>();
		_aUnits[23] = GameObject.Find("AUnit24").GetComponent<VAUnit>();
		_aUnits[24] = GameObject.Find("AUnit25").GetComponent<VAUnit>();
		_aUnits[25] = GameObject.Find("AUnit26").GetComponent<VAUnit>();
		_aUnits[26] = GameObject.Find("AUnit27").GetComponent<VAUnit>();
		_aUnits[27] = GameObject.Find("AUnit28").GetComponent<VAUnit>();
		_aUnits[28] = GameObject.Find("AUnit29").GetComponent<VAUnit>();
		_aUnits[29] = GameObject.Find("AUnit30").GetComponent<VAUnit>();
		
		_aUnits[30] = GameObject.Find("AUnit31").GetComponent<VAUnit>();
		_aUnits[31] = GameObject.Find("AUnit32").GetComponent<VAUnit>();
		_aUnits[32] = GameObject.Find("AUnit33").GetComponent<VAUnit>();
		_aUnits[33] = GameObject.Find("AUnit34").GetComponent<VAUnit>();
		_aUnits[34] = GameObject.Find("AUnit35").GetComponent<VAUnit>();
		_aUnits[35] = GameObject.Find("AUnit36").GetComponent<VAUnit>();
		_aUnits[36] = GameObject.Find("AUnit37").GetComponent<VAUnit>();
		_aUnits[37] = GameObject.Find("AUnit38").GetComponent<VAUnit>();
		_aUnits[38] = GameObject.Find("AUnit39").GetComponent<VAUnit>();
		_aUnits[39] = GameObject.Find("AUnit40").GetComponent<VAUnit>();

		_aUnits[40] = GameObject.Find("AUnit41").GetComponent<VAUnit>();
		_aUnits[41] = GameObject.Find("AUnit42").GetComponent<VAUnit>();
		_aUnits[42] = GameObject.Find("AUnit43").GetComponent<VAUnit>();
		_aUnits[43] = GameObject.Find("AUnit44").GetComponent<VAUnit>();
		_aUnits[44] = GameObject.Find("AUnit45").GetComponent<VAUnit>();
		_aUnits[45] = GameObject.Find("AUnit46").GetComponent<VAUnit>();
		_aUnits[46] = GameObject.Find("AUnit47").GetComponent<VAUnit>();
		_aUnits[47] = GameObject.Find("AUnit48").GetComponent<VAUnit>();
		_aUnits[48] = GameObject.Find("AUnit49").GetComponent<VAUnit>();
		_aUnits[49] = GameObject.Find("AUnit50").GetComponent<VAUnit>();
		
		
		
		
		// Same lookup for the home side: DUnit1 through DUnit50 fill indices 0 to 49.
		_dUnits = new VDUnit[50];
		
		_dUnits[0] = GameObject.Find("DUnit1").GetComponent<VDUnit>();
		_dUnits[1] = GameObject.Find("DUnit2").GetComponent<VDUnit>();
		_dUnits[2] = GameObject.Find("DUnit3").GetComponent<VDUnit>();
		_dUnits[3] = GameObject.Find("DUnit4").GetComponent<VDUnit>();
		_dUnits[4] = GameObject.Find("DUnit5").GetComponent<VDUnit>();
		_dUnits[5] = GameObject.Find("DUnit6").GetComponent<VDUnit>();
		_dUnits[6] = GameObject.Find("DUnit7").GetComponent<VDUnit>();
		_dUnits[7] = GameObject.Find("DUnit8").GetComponent<VDUnit>();
		_dUnits[8] = GameObject.Find("DUnit9").GetComponent<VDUnit>();
		_dUnits[9] = GameObject.Find("DUnit10").GetComponent<VDUnit>();
		
		_dUnits[10] = GameObject.Find("DUnit11").GetComponent<VDUnit>();
		_dUnits[11] = GameObject.Find("DUnit12").GetComponent<VDUnit>();
		_dUnits[12] = GameObject.Find("DUnit13").GetComponent<VDUnit>();
		_dUnits[13] = GameObject.Find("DUnit14").GetComponent<VDUnit>();
		_dUnits[14] = GameObject.Find("DUnit15").GetComponent<VDUnit>();
		_dUnits[15] = GameObject.Find("DUnit16").GetComponent<VDUnit>();
		_dUnits[16] = GameObject.Find("DUnit17").GetComponent<VDUnit>();
		_dUnits[17] = GameObject.Find("DUnit18").GetComponent<VDUnit>();
		_dUnits[18] = GameObject.Find("DUnit19").GetComponent<VDUnit>();
		_dUnits[19] = GameObject.Find("DUnit20").GetComponent<VDUnit>();
		
		_dUnits[20] = GameObject.Find("DUnit21").GetComponent<VDUnit>();
		_dUnits[21] = GameObject.Find("DUnit22").GetComponent<VDUnit>();
		_dUnits[22] = GameObject.Find("DUnit23").GetComponent<VDUnit>();
		_dUnits[23] = GameObject.Find("DUnit24").GetComponent<VDUnit>();
		_dUnits[24] = GameObject.Find("DUnit25").GetComponent<VDUnit>();
		_dUnits[25] = GameObject.Find("DUnit26").GetComponent<VDUnit>();
		_dUnits[26] = GameObject.Find("DUnit27").GetComponent<VDUnit>();
		_dUnits[27] = GameObject.Find("DUnit28").GetComponent<VDUnit>();
		_dUnits[28] = GameObject.Find("DUnit29").GetComponent<VDUnit>();
		_dUnits[29] = GameObject.Find("DUnit30").GetComponent<VDUnit>();
		
		_dUnits[30] = GameObject.Find("DUnit31").GetComponent<VDUnit>();
		_dUnits[31] = GameObject.Find("DUnit32").GetComponent<VDUnit>();
		_dUnits[32] = GameObject.Find("DUnit33").GetComponent<VDUnit>();
		_dUnits[33] = GameObject.Find("DUnit34").GetComponent<VDUnit>();
		_dUnits[34] = GameObject.Find("DUnit35").GetComponent<VDUnit>();
		_dUnits[35] = GameObject.Find("DUnit36").GetComponent<VDUnit>();
		_dUnits[36] = GameObject.Find("DUnit37").GetComponent<VDUnit>();
		_dUnits[37] = GameObject.Find("DUnit38").GetComponent<VDUnit>();
		_dUnits[38] = GameObject.Find("DUnit39").GetComponent<VDUnit>();
		_dUnits[39] = GameObject.Find("DUnit40").GetComponent<VDUnit>();
		
		_dUnits[40] = GameObject.Find("DUnit41").GetComponent<VDUnit>();
		_dUnits[41] = GameObject.Find("DUnit42").GetComponent<VDUnit>();
		_dUnits[42] = GameObject.Find("DUnit43").GetComponent<VDUnit>();
		_dUnits[43] = GameObject.Find("DUnit44").GetComponent<VDUnit>();
		_dUnits[44] = GameObject.Find("DUnit45").GetComponent<VDUnit>();
		_dUnits[45] = GameObject.Find("DUnit46").GetComponent<VDUnit>();
		_dUnits[46] = GameObject.Find("DUnit47").GetComponent<VDUnit>();
		_dUnits[47] = GameObject.Find("DUnit48").GetComponent<VDUnit>();
		_dUnits[48] = GameObject.Find("DUnit49").GetComponent<VDUnit>();
		_dUnits[49] = GameObject.Find("DUnit50").GetComponent<VDUnit>();

		
		// The buff label keeps its raw template in _strUI_BATTLEGROUP_BUFF because setNpc rebuilds
		// the text from it with the current buff values.
		_lb_UI_BATTLEGROUP_BUFF = CommonUtil.GetInstance().GetLabel( _lbs, "lb_UI_BATTLEGROUP_BUFF"  );
		_strUI_BATTLEGROUP_BUFF = GameDataManager.GetInstance().GetLang( "UI_BATTLEGROUP_BUFF"  );
		_lb_UI_BATTLEGROUP_TIME = CommonUtil.GetInstance().GetLabel(_lbs, "UI_BATTLEGROUP_TIME"  );
		
		_lb_Chat = CommonUtil.GetInstance().GetLabel( _lbs, "lb_chat"  );


		GameDataManager.GetInstance().SetLang(_lbs);

		
		// Enter, leave and buff-update events all redraw the rosters through setNpc; the buff
		// result goes through setNpcBuff so a failure can show an alarm instead.
		NetworkEventDispatcher.GetInstance().ScHarborEnterEvent += new NetworkEventDispatcher.ScHarborEnterDelegate(setNpc);	
		NetworkEventDispatcher.GetInstance().ScHarborLeaveEvent += new NetworkEventDispatcher.ScHarborLeaveDelegate(setNpc);
		NetworkEventDispatcher.GetInstance().ScHarborBuffEvent += new NetworkEventDispatcher.ScHarborBuffDelegate(setNpcBuff);
		NetworkEventDispatcher.GetInstance().ScHarborBuffUpdateEvent += new NetworkEventDispatcher.ScHarborBuffUpdateDelegate(setNpc);
		BattleEventDispatcher.GetInstance().HBattleTestEvent += new BattleEventDispatcher.HBattleTestEventDelegate(OnHBattleTestEvent);
		
		

		// Every button and image button shares one click handler that tells them apart by
		// GameObject name.
		foreach (UIButton btn in _btns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}
		
		foreach (UIImageButton btn in _imgBtns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}
		
		_nBuffBtn = CommonUtil.GetInstance().GetButton( _btns, "NbuffBtn" );
		_gBuffBtn = CommonUtil.GetInstance().GetButton( _btns, "GbuffBtn" );
		_BattleSkipBtn = CommonUtil.GetInstance().GetButton( _btns, "BattleSkipBtn" );
		
		// The quit label is given a second localized text, replacing what SetLang set.
		CommonUtil.GetInstance().GetLabel( _lbs, "UI_BATTLEGROUP_BTN_QUIT" ).text = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_BTN_QUIT2");

		_leftTop = GameObject.Find("GLeftTop");
		_rightTop = GameObject.Find("GRightTop");
		
		// Banners are filled once; only setNpc runs again on later events.
		initGuildInfo();
		
		setNpc();
	}
	
	
	/// <summary>
	/// Grows the away roster by cloning its first entry and appending the running counter to the
	/// clone's name, then redraws. The list must already hold at least one entry. After three calls
	/// the names end in 1, 2 and 3.
	/// </summary>
	private void OnHBattleTestEvent()
	{
		tempCnt++;

		_awayUserList = UserDataManager.GetInstance().Harbor.GetAwayTeamBattleDataList();
		BattleUserData bud = _awayUserList[0].Clon();

		bud.PlayerName = bud.PlayerName + tempCnt;
		_awayUserList.Add(bud);
		
		setNpc();
	}

	/// <summary>
	/// Shows the newest chat line. When the SystemMessage setting is on every message is shown;
	/// otherwise only messages whose IsSystem value is in the fixed list below replace the label
	/// text.
	/// </summary>
	private void OnScReceiveChatMsgEvent( VoUdChatMsg obj )
	{
		if(GameConfig.GetInstance().SystemMessage == true)
		{
			_lb_Chat.text = GameDataManager.GetInstance().MakeMessage( obj, true );
		}
		else
		{
			if( (obj.IsSystem == 0) || (obj.IsSystem == -1) || (obj.IsSystem == 301) || (obj.IsSystem == 302) || (obj.IsSystem == 600) || (obj.IsSystem == 700))
			{
				_lb_Chat.text = GameDataManager.GetInstance().MakeMessage( obj, true );
			}

		}
	}
	
	
	/// <summary>
	/// Confirm callbacks for the buff popups; each sends a harbor buff request with its own
	/// argument, and the outcome returns through ScHarborBuffEvent to setNpcBuff.
	/// </summary>
	private void gBuffBtnClick()
	{
		SMSendManager.GetInstance().RequestHarborBuff(0);
	}
	
	private void nBuffBtnClick()
	{
		SMSendManager.GetInstance().RequestHarborBuff(1);
	}
	
	/// <summary>
	/// Confirm callback for the skip popup; asks the server to leave the harbor.
	/// </summary>
	private void harborExit()
	{
		SMSendManager.GetInstance().RequestHarborExit();
	}
	
	/// <summary>
	/// Callback of the not-enough-points popup; opens large popup 36.
	/// </summary>
	private void buyGold()
	{
		PopupEventDispatcher.GetInstance().OpenLargePopAction( 36 );
	}
	
	
	
	/// <summary>
	/// Dispatches on the clicked object's name. Each branch checks a distinct name, so at most one
	/// runs per click; BackKeyEvent reuses the close branch.
	/// </summary>
	private void OnClickEvent( GameObject go )
	{
		if( go.name == "GbuffBtn" )
		{
			EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_2 , false );
			
			double attBuff = UserDataManager.GetInstance().Player.AttBuff;
			double defBuff = UserDataManager.GetInstance().Player.DefBuff;
			
			// Both buff values at exactly 10 stop either buff purchase with an info popup and no
			// request.
			if( attBuff == 10.0f && defBuff == 10.0f)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 0, _strEventBattleMessag20, string.Empty, null );
			}
			else
			{
				string sendMsg = string.Empty;
				
				// The G buff needs at least 5 points. With 3 points an error popup offers buyGold;
				// with 120 points the confirm text gets "5" for its tag and "{2}" replaced by the
				// formatted 120.
				if( UserDataManager.GetInstance().Player.GetPoint() < 5 )
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1 , _strERROR_20001 , string.Empty , buyGold );
				}
				else
				{
					sendMsg = CommonUtil.GetInstance().ConvTagMsg( _strEventBattleMessag2, "5" ).Replace
					(
						"{2}", CommonUtil.GetInstance().ConvNumToStr( UserDataManager.GetInstance().Player.GetPoint() )
					);

					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1 , sendMsg , string.Empty , gBuffBtnClick );	
				}
				
			}
		}
		if( go.name == "NbuffBtn" )
		{
			double attBuff = UserDataManager.GetInstance().Player.AttBuff;
			double defBuff = UserDataManager.GetInstance().Player.DefBuff;
			
			if( attBuff == 10.0f && defBuff == 10.0f)
			{
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 0, _strEventBattleMessag20, string.Empty, null );
			}
			else
			{
				// Unlike the G buff branch, the click sound here plays only after the cap check
				// passes.
				EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1 , false );
				
				// The N buff costs five exploit per player level: at level 12 the cost is 60, so
				// 50 exploit shows the error popup and 60 or more opens the confirm popup with
				// cost and balance.
				int num = 5 * UserDataManager.GetInstance().Player.GetLevel();
				
				string sendMsg = string.Empty;

				if(  UserDataManager.GetInstance().Player.GetExploit() < num )
				{
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 0 , _strERROR_210001 , string.Empty, null );
				}
				else
				{
					sendMsg = CommonUtil.GetInstance().ConvTagMsg( _strEventBattleMessag3, num.ToString(), UserDataManager.GetInstance().Player.GetExploit().ToString()+"" );
					PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1 , sendMsg , string.Empty, nBuffBtnClick); 	
				}
				
			}
		}		

		if( go.name == "CloseBtn" )
		{
			EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1 , false );
			// Closing returns to the screen index stored in OldScreenIndex.
			GameDataManager.GetInstance().ScreenChange = GameDataManager.GetInstance().OldScreenIndex;
		}
		
		if (go.name == "ChatBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1 , false );
			PopupEventDispatcher.GetInstance().OpenLargePopAction( 43 );
		}		
		
		if( go.name == "BattleSkipBtn" )
		{
			EffectSoundManager.GetInstance().PlayEffectSound( EffectSoundManager.EFFECT_SOUND.BTN_1 , false );
			
			
			// Skipping first asks for confirmation; only the confirm callback sends the exit
			// request.
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction( 1 , _strBattleMessage , string.Empty, harborExit );	
		}
	}
	
	
	
	
	/// <summary>
	/// Fills the two guild banners. A home team whose owner guild ID is zero or less is shown as
	/// its harbor NPC: the right corner is hidden, the name comes from the NPC's language key and
	/// the level is blank. The away team is always drawn from guild data.
	/// </summary>
	private void initGuildInfo()
	{
		string ggcountryType;

		if( _homeTeam.GetOwnerGuildID() <= 0 )
		{
			_rightTop.SetActive(false);
			
			CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerName2" ).text = GameDataManager.GetInstance().GetLang( _homeTeam.GetHarborNpc().Name);
			CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerLevel2" ).text = "";
		}
		else
		{
			string aaa = "GroupMARKBG0";
			int bbb = _homeTeam.GetGuildCountryTypeID();

			// Country background sprite name is the fixed prefix plus the country type ID, for
			// example type 2 gives "GroupMARKBG02".
			ggcountryType = aaa + bbb.ToString();

			CommonUtil.GetInstance().GetSprite( _sprites, "BCountryColor").spriteName = ggcountryType;
			Debug.Log("BCountryColor1: " + ggcountryType);

			// Pads the emblem number to two digits: mark 7 gives "em07", mark 12 gives "em12".
			if( _homeTeam.GetGuildMark() < 10 )
			{

				CommonUtil.GetInstance().GetSprite( _sprites, "BEmblem").spriteName = "em0" + _homeTeam.GetGuildMark();
			}
			else
			{

				CommonUtil.GetInstance().GetSprite( _sprites, "BEmblem").spriteName = "em" + _homeTeam.GetGuildMark();
			}



			// Pads the mark level to four digits: level 3 gives "GroupLevel_0003", level 15 gives
			// "GroupLevel_0015".
			if( _homeTeam.GetGuildMarkLevel() < 10 )
			{

				CommonUtil.GetInstance().GetSprite( _sprites, "BMark").spriteName = "GroupLevel_000" + _homeTeam.GetGuildMarkLevel();
			}
			else
			{

				CommonUtil.GetInstance().GetSprite( _sprites, "BMark").spriteName = "GroupLevel_00" + _homeTeam.GetGuildMarkLevel();
			}



			CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerName2" ).text = _homeTeam.GetGuildName();
			CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerLevel2" ).text = _homeTeam.GetGuildLevel()+"";
		
		}



		string acountryType;
		string aacountryType;

		acountryType = "GroupMARKBG0";
		int aaccountryType = _awayTeam.GetGuildCountryTypeID();

		aacountryType = acountryType + aaccountryType.ToString();

		CommonUtil.GetInstance().GetSprite( _sprites, "ACountryColor").spriteName = aacountryType;


		if( _awayTeam.GetGuildMark() < 10 )
		{

			CommonUtil.GetInstance().GetSprite( _sprites, "AEmblem").spriteName = "em0" + _awayTeam.GetGuildMark();
		}
		else
		{

			CommonUtil.GetInstance().GetSprite( _sprites, "AEmblem").spriteName = "em" + _awayTeam.GetGuildMark();
		}



		if( _awayTeam.GetGuildMarkLevel() < 10 )
		{

			CommonUtil.GetInstance().GetSprite( _sprites, "AMark").spriteName = "GroupLevel_000" + _awayTeam.GetGuildMarkLevel();
		}
		else
		{

			CommonUtil.GetInstance().GetSprite( _sprites, "AMark").spriteName = "GroupLevel_00" + _awayTeam.GetGuildMarkLevel();
		}



		CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerName1" ).text = _awayTeam.GetGuildName();
		CommonUtil.GetInstance().GetLabel( _lbs,  "BattlePlayerLevel1" ).text = _awayTeam.GetGuildLevel()+"";

		// Appends "soldiers/max" to the label's current text, so the label must still hold only
		// its localized prefix; a second call would append the count again.
		UILabel aa = CommonUtil.GetInstance().GetLabel( _lbs , "UI_BATTLEGROUP_CUR_ARMY");
		string sss = aa.text;
		aa.text = sss+ UserDataManager.GetInstance().Player.GetSoldierCount() + "/"+UserDataManager.GetInstance().Player.GetMaxSolderCount();
	}
	
	
	
	/// <summary>
	/// Handles the server's buff result: success redraws the rosters and the buff label with the
	/// new values, failure shows an alarm popup.
	/// </summary>
	private void setNpcBuff( bool issuccessbuff )
	{
		if( issuccessbuff == true )
		{
			setNpc();
		}
		else
		{
			PopupEventDispatcher.GetInstance().OpenAlarmPopEventAction( GameDataManager.GetInstance().GetLang("EventBattleMessag22"), false );
		}
	}
	
	
	
	/// <summary>
	/// Rebuilds the buff label and both rosters from the current harbor data. All 100 slots are
	/// hidden first, so entries removed since the last call disappear, and a null list leaves both
	/// sides empty.
	/// </summary>
	private void setNpc()
	{
		_homeUserList = UserDataManager.GetInstance().Harbor.GetHomeTeamBattleDataList();
		_awayUserList = UserDataManager.GetInstance().Harbor.GetAwayTeamBattleDataList();
		
		double attbuff = UserDataManager.GetInstance().Player.AttBuff;
		double defbuff = UserDataManager.GetInstance().Player.DefBuff;
		
		_lb_UI_BATTLEGROUP_BUFF.text = CommonUtil.GetInstance().ConvTagMsg (_strUI_BATTLEGROUP_BUFF, attbuff.ToString(), defbuff.ToString() );

		
		foreach(VAUnit a in _aUnits)
		{
			a.gameObject.SetActive(false);
		}
		
		foreach(VDUnit a in _dUnits)
		{
			a.gameObject.SetActive(false);
		}
		
		if( _homeUserList == null || _awayUserList == null )
		{
			return;
		}

		// A guild-held harbor lists real defenders with their buffs. Otherwise slots come from the
		// harbor NPC's battle NPC IDs, named through their language key and shown with zero buffs.
		if( _homeTeam.GetOwnerGuildID() > 0 )
		{
			for(int i = 0 ; i<_homeUserList.Count ; i++)
			{
				_dUnits[i].gameObject.SetActive(true);
				_dUnits[i].SetNickName(_homeUserList[i].PlayerName);
				_dUnits[i].SetAttBuff(_homeUserList[i].AttBuff);
				_dUnits[i].SetDefBuff(_homeUserList[i].DefBuff);
			}
			// Count labels show entries against the fixed capacity of 50, for example 12 defenders
			// give "12/50".
			CommonUtil.GetInstance().GetLabel(_lbs, "DGuildNumber").text = _homeUserList.Count + "/50";
		}
		else
		{
			for(int i = 0 ; i< _homeTeam.GetHarborNpc().ListBattleNPCID.Count ; i++)
			{
				_dUnits[i].gameObject.SetActive(true);
				
				int unitID = _homeTeam.GetHarborNpc().ListBattleNPCID[i];
				
				VoGdBattleNPC tempNPCData = GameDataManager.GetInstance().GetBattleNpc(unitID);
				
				_dUnits[i].SetNickName(GameDataManager.GetInstance().GetLang( tempNPCData.Name ) );
				_dUnits[i].SetAttBuff(0);
				_dUnits[i].SetDefBuff(0);
			}
			CommonUtil.GetInstance().GetLabel(_lbs, "DGuildNumber").text = _homeTeam.GetHarborNpc().ListBattleNPCID.Count + "/50";
		}
		
		for(int i = 0 ; i<_awayUserList.Count ; i++)
		{
			_aUnits[i].gameObject.SetActive(true);
			_aUnits[i].SetNickName(_awayUserList[i].PlayerName);
			_aUnits[i].SetAttBuff(_awayUserList[i].AttBuff);
			_aUnits[i].SetDefBuff(_awayUserList[i].DefBuff);
		}
		CommonUtil.GetInstance().GetLabel(_lbs, "AGuildNumber").text = _awayUserList.Count + "/50";
	}
	
	
	// Use this for initialization
	private void Start()
	{
		
		// The chat subscription is added here rather than in Awake; OnDestroy removes it along
		// with the others.
		NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent += new NetworkEventDispatcher.ScReceiveChatMsgDelegate(OnScReceiveChatMsgEvent);
	}
	
	
	/// <summary>
	/// Time.time of the last remaining-time request, reset after each request.
	/// </summary>
	private float _timeA;
	/// <summary>
	/// Running suffix for names cloned in OnHBattleTestEvent; it starts at zero, so the first clone
	/// gets 1.
	/// </summary>
	private int tempCnt;
	
	// Update is called once per frame
	private void Update()
	{
		// A remaining time of zero stops all per-frame work: no more polling, and the time label
		// keeps its last value.
		if( UserDataManager.GetInstance().Harbor.remaintime == 0)
		{
			
			return;
		}
		
		
		// Refresh waiting time every 60 seconds. 
		if( Time.time - _timeA >= 60.0f )
		{
			// Asks the server for a fresh remaining time every 60 seconds; between replies the
			// label shows the last value received.
			SMSendManager.GetInstance().SendHarbor.CsHarborRemainTime();
			
			_timeA = Time.time;
		}
		
		
		_lb_UI_BATTLEGROUP_TIME.text = "" +UserDataManager.GetInstance().Harbor.remaintime;
		
		// War ongoing 
		if( UserDataManager.GetInstance().Harbor.remaintime < 31 )
		{
			
			_gBuffBtn.gameObject.SetActive( false );
			_nBuffBtn.gameObject.SetActive( false );
			_BattleSkipBtn.gameObject.SetActive( false );
		}
	}
	
	
	/// <summary>
	/// Clears the battle data this screen left in UserDataManager, drops cached references and
	/// removes dispatcher handlers so none of them call into the destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData = null;
		UserDataManager.GetInstance().Player.SetPlayBattleEArmyData(null);
		
		_btns = null;
		_lbs = null;
		_panels = null;
		_imgBtns = null;
		_fSprites = null;
		_sprites = null;
		
		
		_resultPanel = null;
		
		_battlePlayMap = null;

		_enemyInfoPanel = null;
		_myInfoPanel = null;
		
		_homeTeam = null;
		_awayTeam = null;
		
		_leftTop = null;
		_rightTop = null;

		_GuildPanel = null;
		
		_aUnits = null;
		_dUnits = null;

		_homeUserList = null;
		_awayUserList = null;

		_lb_UI_BATTLEGROUP_BUFF = null;
		_lb_Chat = null;


		// Removing a newly created delegate works because delegates compare equal when they share
		// target and method.
		NetworkEventDispatcher.GetInstance().ScHarborEnterEvent -= new NetworkEventDispatcher.ScHarborEnterDelegate(setNpc);	
		NetworkEventDispatcher.GetInstance().ScHarborLeaveEvent -= new NetworkEventDispatcher.ScHarborLeaveDelegate(setNpc);
		NetworkEventDispatcher.GetInstance().ScHarborBuffEvent -= new NetworkEventDispatcher.ScHarborBuffDelegate(setNpcBuff);
		NetworkEventDispatcher.GetInstance().ScHarborBuffUpdateEvent -= new NetworkEventDispatcher.ScHarborBuffUpdateDelegate(setNpc);

        NetworkEventDispatcher.GetInstance().ScReceiveChatMsgEvent -= OnScReceiveChatMsgEvent;

		BattleEventDispatcher.GetInstance().HBattleTestEvent -= new BattleEventDispatcher.HBattleTestEventDelegate(OnHBattleTestEvent);



		// Collects and unloads again so the prefabs and map of this screen can be freed.
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Treats the hardware back key as a close click by passing a temporary object named "CloseBtn"
	/// to OnClickEvent, then destroys that object.
	/// </summary>
	public void BackKeyEvent()
	{

		GameObject aa = new GameObject("CloseBtn");
		
		OnClickEvent( aa );

		Destroy( aa );
	}
	
}
