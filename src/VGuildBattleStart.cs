/*
 * Plays back a guild harbor battle on screen and shows the outcome. Awake instantiates the scene
 * prefabs, caches the UI widgets and 50 attacker and 50 defender roster slots, and fills in both
 * guilds' banners. Start then builds five battle lanes, each a VBattleGroup seeded with one member
 * per side and the battle-log entries whose No equals the lane index. Each frame, Update totals
 * survivors and HP, slides each lane by the HP balance, checks the end conditions, and refills any
 * lane that reports a winner with the opponent named by that lane's first unused log entry.
 * Members placed in a lane are flagged IsBattlePlayData, and SetWaittingNpc rebuilds the waiting
 * roster from those flags after every change; _isResult stops all of this once the result panel is
 * up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VGuildBattleStart : MonoBehaviour {
	/// <summary>
	/// Filled once in Awake, after the GuildWarStart prefab is attached but before the map and the
	/// lanes are created, so name lookups and AddEvent only see widgets that existed at that point.
	/// </summary>
	private UIButton[] _btns;
	private UILabel[] _lbs;
	private UIPanel[] _panels;
	private UIImageButton[] _imgBtns;
	private UISprite[] _sprites;

	/// <summary>
	/// Hidden in Awake and shown by SetResultPanel; BackKeyEvent reads its active state to choose
	/// between leaving the battle and skipping to the result.
	/// </summary>
	private UIPanel _resultPanel;
	private GameObject _battlePlayMap;
	private UIPanel _enemyInfoPanel;
	private UIPanel _myInfoPanel;
	/// <summary>
	/// Five lane roots created in SetNpc; Update returns early while any entry is still null, so it
	/// does nothing until all five exist.
	/// </summary>
	protected GameObject[] _battleUnitPanels;

	//NPC적 이미지
	private GameObject _redText; //적의 이름표시
	/// <summary>
	/// Each pass of the lane loop in SetNpc overwrites this pair, so only the last lane's labels
	/// stay referenced here; every lane also keeps its own pair through VBattleGroup.RedText and
	/// BlueText.
	/// </summary>
	private GameObject _blueText; //나의 이름표시

	/// <summary>
	/// Captions for a winning streak; Update picks the one matching a lane winner's WinCount from 1
	/// to 9, and _strUI_BATTLEGROUP_GO labels a fighter who has just entered a lane.
	/// </summary>
	private string _strUI_BATTLEGROUP_WIN_1;
	private string _strUI_BATTLEGROUP_WIN_2;
	private string _strUI_BATTLEGROUP_WIN_3;
	private string _strUI_BATTLEGROUP_WIN_4;
	private string _strUI_BATTLEGROUP_WIN_5;
	private string _strUI_BATTLEGROUP_WIN_6;
	private string _strUI_BATTLEGROUP_WIN_7;
	private string _strUI_BATTLEGROUP_WIN_8;
	private string _strUI_BATTLEGROUP_WIN_9;
	private string _strUI_BATTLEGROUP_WIN_10;
	private string _strUI_BATTLEGROUP_GO;
	private string _strUI_BATTLEGROUP_WIN_MAX;

	/// <summary>
	/// Set only at the end of BattleStart, after the lanes and the waiting roster exist; Update
	/// ignores every frame before that.
	/// </summary>
	private bool _isStart;

	/// <summary>
	/// Copied from UserDataManager.HarborBattleWin when the result panel opens; any value other
	/// than 1, 2 or 3 leaves the panel with its labels cleared and no win or lose image chosen.
	/// </summary>
	private int _isResultType; //전투 결과 판정. 1:승리 , 2:패배, 3:무승무패
	private UILabel _lbdefHp;
	private UILabel _lbAttHp;
	private UILabel _lbBattleMsg;
	private UILabel _lb_UI_SINGLEBATTLE_RESULT;
	private VoUdHarborBattleTeam _homeTeam;//수비하는팀
	private VoUdHarborBattleTeam _awayTeam;//공격하는팀
	/// <summary>
	/// Non-null exactly when the home owner guild ID is zero or below; Update tests it to decide
	/// whether replacement defenders come from _homeNpcList or _homeUserList.
	/// </summary>
	private BattleNpcData _homeNpcData;//디펜스 팀이 NPC일때만 필요
	/// <summary>
	/// Boss list built from the harbor NPC in SetNpc and assigned only in the NPC branch;
	/// SetWaittingNpc indexes ListBattleNPCID with the same position, so the two lists must line up
	/// entry for entry.
	/// </summary>
	private List<VoGdBattleNPC> _homeNpcList;
	/// <summary>
	/// Returned by the harbor data; an entry's IsBattlePlayData flag marks a member who has already
	/// been put into a lane, and SetWaittingNpc only shows unflagged members.
	/// </summary>
	private List<BattleUserData> _homeUserList;
	private List<BattleUserData> _awayUserList;

	private GameObject _rightTop;
	private GameObject _GuildPanel;

	/// <summary>
	/// Roster slots for waiting attackers and defenders; slot k shows the k-th member not yet in a
	/// lane, so at most 50 waiting members per side fit, matching the "/50" counters set in SetNpc.
	/// </summary>
	private VAUnit[] _aUnits;//50개 가 미리 생성되어있음.
	private VDUnit[] _dUnits;

	/// <summary>
	/// Both counts are recomputed from zero by every SetWaittingNpc call; a count of zero means
	/// that side has no reserves, which feeds the end checks and blocks replacements in Update.
	/// </summary>
	private int _attWaitCnt; //대기병사 수
	private int _defWaitCnt; //대기병사 수
	/// <summary>
	/// Scratch references reused by the loops in Update; they carry no meaning between frames.
	/// </summary>
	private VBattleGroup _tempBattleGroup;
	private VBattleGroup _tempChkBattleGroup;
	/// <summary>
	/// Once true, Update returns at once; it is set by the skip button and by the end checks so the
	/// result panel opens only once.
	/// </summary>
	private bool _isResult;

	/// <summary>
	/// These four totals are cleared and re-summed over all lanes every frame; "my" is the
	/// attacking side and "enemy" the defending side.
	/// </summary>
	private int _myNpcCnt; //나의 연맹원 살아남은 수
	private int _enNpcCnt; //적의 연맹원 살아남은 수
	private int _myHp; // 나의 현재 체력
	private int _enHp; //적의 현재 체력
	/// <summary>
	/// Streak limit checked before a lane winner receives a new opponent from the waiting roster;
	/// at 10 or more wins no replacement is drawn for that winner.
	/// </summary>
	private int _battleWinCount; //최대 연승제 수

	private int _isGroupBattleResult; //그룹배틀 결과 확인 변수
	/// <summary>
	/// Read once in SetNpc and passed unchanged to every lane's BattleStart, so all five lanes
	/// start from the same seed.
	/// </summary>
	private int _randSeed;

	/// <summary>
	/// The GuildWarStart prefab must be instantiated and parented before GetComponentsInChildren
	/// and the transform.Find calls run, because those paths begin at "GuildWarStart(Clone)", the
	/// name Unity gives an instantiated copy. Both teams and _rightTop must also be read before
	/// initGuildInfo runs at the end.
	/// </summary>
	private void Awake() {
		_battleWinCount = 10;
		// Forces a full collection and unloads assets that are no longer referenced before the
		// battle prefabs load; OnDestroy repeats the same three calls on the way out.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();

		_GuildPanel = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleScene/GuildWarStart"));
		_GuildPanel.transform.parent = gameObject.transform;
		_GuildPanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_GuildPanel.transform.localPosition = new Vector3(0.0f, 0.0f, -4);

		_homeTeam = UserDataManager.GetInstance().Harbor.GetHomeTeam();//수비하는팀
		_awayTeam = UserDataManager.GetInstance().Harbor.GetAwayTeam();//공격하는팀
		// GameObject.Find only returns an active object; initGuildInfo hides this one when the
		// defender is an NPC.
		_rightTop = GameObject.Find("GRightTop");
		_strUI_BATTLEGROUP_WIN_1 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_1");
		_strUI_BATTLEGROUP_WIN_2 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_2");
		_strUI_BATTLEGROUP_WIN_3 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_3");
		_strUI_BATTLEGROUP_WIN_4 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_4");
		_strUI_BATTLEGROUP_WIN_5 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_5");
		_strUI_BATTLEGROUP_WIN_6 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_6");
		_strUI_BATTLEGROUP_WIN_7 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_7");
		_strUI_BATTLEGROUP_WIN_8 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_8");
		_strUI_BATTLEGROUP_WIN_9 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_9");
		_strUI_BATTLEGROUP_WIN_10 = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_10");
		_strUI_BATTLEGROUP_WIN_MAX = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_WIN_MAX");
		_strUI_BATTLEGROUP_GO = GameDataManager.GetInstance().GetLang("UI_BATTLEGROUP_GO");

		// The button arrays collected here are the only buttons that AddEvent wires, so a button
		// added later to the map or the lane prefabs gets no click handler from this class.
		_btns = gameObject.GetComponentsInChildren<UIButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		GameDataManager.GetInstance().SetLang(_lbs);
		_panels = gameObject.GetComponentsInChildren<UIPanel>();
		_imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
		// The replay button is shrunk to a hundredth of its size instead of being deactivated, so
		// it stays in _imgBtns and still receives the click listener; OnClickEvent has no case for
		// its name, so a click on it does nothing here.
		GameObject ReplayBtn = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "ReplayBtn").gameObject;
		ReplayBtn.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		GameObject BattleOutBtn = Util.CommonUtil.GetInstance().GetImgButton(_imgBtns, "BattleOutBtn").gameObject;
		BattleOutBtn.transform.localPosition = new Vector3(-4, -182, 0);
		_sprites = gameObject.GetComponentsInChildren<UISprite>();

		// Each GetPanel and GetLabel call searches the arrays above by object name, so renaming
		// these children in the prefab breaks the lookup.
		_resultPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "ResultPopUp");
		_lbdefHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_EnemyUnitNumber");
		_lbAttHp = Util.CommonUtil.GetInstance().GetLabel(_lbs, "Lb_MyUnitNumber");
		_lbBattleMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_TYPE");
		_lb_UI_SINGLEBATTLE_RESULT = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_UI_SINGLEBATTLE_RESULT");
		// The result popup and both info panels start hidden; SetResultPanel is the only place in
		// this class that turns the popup back on.
		_resultPanel.gameObject.SetActive(false);

		_myInfoPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoMy");
		_enemyInfoPanel = Util.CommonUtil.GetInstance().GetPanel(_panels, "BattleUnitInfoEnemy");
		_myInfoPanel.gameObject.SetActive(false);
		_enemyInfoPanel.gameObject.SetActive(false);

		// Five lanes, matching the five Y positions and the fixed loop count in SetNpc; the slots
		// stay null until SetNpc fills them.
		_battleUnitPanels = new GameObject[5];

		_battlePlayMap = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Map/NPCMultiBattleBG"));
		_battlePlayMap.transform.parent = gameObject.transform;
		_battlePlayMap.transform.localScale = new Vector3(1200, 800, 1);
		_battlePlayMap.transform.localPosition = new Vector3(0, 52, 0);

		// Every slot is found by its exact child path and name; if a child is renamed or missing,
		// Find returns null and GetComponent throws a NullReferenceException during Awake.
		_aUnits = new VAUnit[50];
		_aUnits[0] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit1").GetComponent<VAUnit>();
		_aUnits[1] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit2").GetComponent<VAUnit>();
		_aUnits[2] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit3").GetComponent<VAUnit>();
		_aUnits[3] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit4").GetComponent<VAUnit>();
		_aUnits[4] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit5").GetComponent<VAUnit>();
		_aUnits[5] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit6").GetComponent<VAUnit>();
		_aUnits[6] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit7").GetComponent<VAUnit>();
		_aUnits[7] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit8").GetComponent<VAUnit>();
		_aUnits[8] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit9").GetComponent<VAUnit>();
		_aUnits[9] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit10").GetComponent<VAUnit>();
		_aUnits[10] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit11").GetComponent<VAUnit>();
		_aUnits[11] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit12").GetComponent<VAUnit>();
		_aUnits[12] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit13").GetComponent<VAUnit>();
		_aUnits[13] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit14").GetComponent<VAUnit>();
		_aUnits[14] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit15").GetComponent<VAUnit>();
		_aUnits[15] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit16").GetComponent<VAUnit>();
		_aUnits[16] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit17").GetComponent<VAUnit>();
		_aUnits[17] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit18").GetComponent<VAUnit>();
		_aUnits[18] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit19").GetComponent<VAUnit>();
		_aUnits[19] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit20").GetComponent<VAUnit>();
		_aUnits[20] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit21").GetComponent<VAUnit>();
		_aUnits[21] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit22").GetComponent<VAUnit>();
		_aUnits[22] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit23").GetComponent<VAUnit>();
		_aUnits[23] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit24").GetComponent<VAUnit>();
		_aUnits[24] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit25").GetComponent<VAUnit>();
		_aUnits[25] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit26").GetComponent<VAUnit>();
		_aUnits[26] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit27").GetComponent<VAUnit>();
		_aUnits[27] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit28").GetComponent<VAUnit>();
		_aUnits[28] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit29").GetComponent<VAUnit>();
		_aUnits[29] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit30").GetComponent<VAUnit>();
		_aUnits[30] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit31").GetComponent<VAUnit>();
		_aUnits[31] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit32").GetComponent<VAUnit>();
		_aUnits[32] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit33").GetComponent<VAUnit>();
		_aUnits[33] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit34").GetComponent<VAUnit>();
		_aUnits[34] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit35").GetComponent<VAUnit>();
		_aUnits[35] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit36").GetComponent<VAUnit>();
		_aUnits[36] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit37").GetComponent<VAUnit>();
		_aUnits[37] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit38").GetComponent<VAUnit>();
		_aUnits[38] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit39").GetComponent<VAUnit>();
		_aUnits[39] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit40").GetComponent<VAUnit>();
		_aUnits[40] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit41").GetComponent<VAUnit>();
		_aUnits[41] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit42").GetComponent<VAUnit>();
		_aUnits[42] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit43").GetComponent<VAUnit>();
		_aUnits[43] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit44").GetComponent<VAUnit>();
		_aUnits[44] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit45").GetComponent<VAUnit>();
		_aUnits[45] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit46").GetComponent<VAUnit>();
		_aUnits[46] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit47").GetComponent<VAUnit>();
		_aUnits[47] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit48").GetComponent<VAUnit>();
		_aUnits[48] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit49").GetComponent<VAUnit>();
		_aUnits[49] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/AGuild/Unit/AUnit50").GetComponent<VAUnit>();

		// Defender slots use the same numbering under DGuild, so _dUnits[k] is the child named
		// DUnit with the number k+1.
		_dUnits = new VDUnit[50];
		_dUnits[0] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit1").GetComponent<VDUnit>();
		_dUnits[1] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit2").GetComponent<VDUnit>();
		_dUnits[2] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit3").GetComponent<VDUnit>();
		_dUnits[3] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit4").GetComponent<VDUnit>();
		_dUnits[4] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit5").GetComponent<VDUnit>();
		_dUnits[5] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit6").GetComponent<VDUnit>();
		_dUnits[6] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit7").GetComponent<VDUnit>();
		_dUnits[7] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit8").GetComponent<VDUnit>();
		_dUnits[8] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit9").GetComponent<VDUnit>();
		_dUnits[9] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit10").GetComponent<VDUnit>();
		_dUnits[10] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit11").GetComponent<VDUnit>();
		_dUnits[11] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit12").GetComponent<VDUnit>();
		_dUnits[12] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit13").GetComponent<VDUnit>();
		_dUnits[13] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit14").GetComponent<VDUnit>();
		_dUnits[14] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit15").GetComponent<VDUnit>();
		_dUnits[15] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit16").GetComponent<VDUnit>();
		_dUnits[16] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit17").GetComponent<VDUnit>();
		_dUnits[17] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit18").GetComponent<VDUnit>();
		_dUnits[18] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit19").GetComponent<VDUnit>();
		_dUnits[19] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit20").GetComponent<VDUnit>();
		_dUnits[20] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit21").GetComponent<VDUnit>();
		_dUnits[21] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit22").GetComponent<VDUnit>();
		_dUnits[22] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit23").GetComponent<VDUnit>();
		_dUnits[23] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit24").GetComponent<VDUnit>();
		_dUnits[24] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit25").GetComponent<VDUnit>();
		_dUnits[25] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit26").GetComponent<VDUnit>();
		_dUnits[26] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit27").GetComponent<VDUnit>();
		_dUnits[27] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit28").GetComponent<VDUnit>();
		_dUnits[28] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit29").GetComponent<VDUnit>();
		_dUnits[29] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit30").GetComponent<VDUnit>();
		_dUnits[30] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit31").GetComponent<VDUnit>();
		_dUnits[31] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit32").GetComponent<VDUnit>();
		_dUnits[32] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit33").GetComponent<VDUnit>();
		_dUnits[33] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit34").GetComponent<VDUnit>();
		_dUnits[34] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit35").GetComponent<VDUnit>();
		_dUnits[35] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit36").GetComponent<VDUnit>();
		_dUnits[36] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit37").GetComponent<VDUnit>();
		_dUnits[37] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit38").GetComponent<VDUnit>();
		_dUnits[38] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit39").GetComponent<VDUnit>();
		_dUnits[39] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit40").GetComponent<VDUnit>();
		_dUnits[40] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit41").GetComponent<VDUnit>();
		_dUnits[41] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit42").GetComponent<VDUnit>();
		_dUnits[42] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit43").GetComponent<VDUnit>();
		_dUnits[43] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit44").GetComponent<VDUnit>();
		_dUnits[44] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit45").GetComponent<VDUnit>();
		_dUnits[45] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit46").GetComponent<VDUnit>();
		_dUnits[46] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit47").GetComponent<VDUnit>();
		_dUnits[47] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit48").GetComponent<VDUnit>();
		_dUnits[48] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit49").GetComponent<VDUnit>();
		_dUnits[49] = gameObject.transform.Find("GuildWarStart(Clone)/Guild/DGuild/Unit/DUnit50").GetComponent<VDUnit>();

		_isStart = false;

		// Needs _sprites, _lbs, _rightTop and both teams, all set above, which is why it runs
		// last.
		initGuildInfo();
	}

	private void OnBattleGroupEvent(int idx) {
		_isGroupBattleResult = idx;
	}

	/// <summary>
	/// Start runs after every Awake in the scene, so the lanes are built only once the widgets and
	/// the roster slots are cached.
	/// </summary>
	private void Start() {
		BattleStart();
	}

	/// <summary>
	/// Freezes the battle and fills the result popup. Every VBattleNpc under each lane stops
	/// animating and each lane is flagged IsOpenResultPanel before the popup appears. The four
	/// labels are cleared first, so a variant that sets fewer of them shows empty text rather than
	/// stale text. The outcome shown comes from the stored HarborBattleWin value, not from which
	/// end check in Update fired.
	/// </summary>
	private void SetResultPanel() {
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BATTLE_RESULT, false);
		_isResultType = UserDataManager.GetInstance().HarborBattleWin;
		// Assumes all five lanes exist; a null entry in _battleUnitPanels would throw here.
		foreach (GameObject go in _battleUnitPanels) {
			foreach (VBattleNpc battleNpc in go.GetComponentsInChildren<VBattleNpc>()) {
				battleNpc.StopAni();
			}
			go.GetComponent<VBattleGroup>().IsOpenResultPanel = true;
		}
		_resultPanel.gameObject.SetActive(true);
		_lbBattleMsg.text = string.Empty;
		_lb_UI_SINGLEBATTLE_RESULT.text = string.Empty;
		_lbAttHp.text = string.Empty;
		_lbdefHp.text = string.Empty;

		// A win shows the attack-success message built from the attacking guild's name and the win
		// image; 2 and 3 hide the star and win animations and show the lose image with different
		// result text.
		if (_isResultType == 1) {
			string format = GameDataManager.GetInstance().GetLang("UI_PORTWAR_ATT_SUCCESS");
			// The guild name itself is passed through GetLang before it is inserted into the
			// format string by ConvTagMsg.
			string arg1 = GameDataManager.GetInstance().GetLang(_awayTeam.GetGuildName());
			_lbBattleMsg.text = "[a9e719]" + Util.CommonUtil.GetInstance().ConvTagMsg(format, arg1);
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_8");
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(true);
		} else if (_isResultType == 2) {
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_4");
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		} else if (_isResultType == 3) {
			_lb_UI_SINGLEBATTLE_RESULT.text = GameDataManager.GetInstance().GetLang("UI_SINGLEBATTLE_RESULT_11");
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinStarAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "WinResultAni").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetPanel(_panels, "StarEffect").gameObject.SetActive(false);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultLoseImage").gameObject.SetActive(true);
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "ResultWinImage").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the two guild banners: the B sprites and the "2" labels belong to the defending home
	/// team, the A sprites and the "1" labels to the attacking away team. An owner guild ID of zero
	/// or below means the defender is an NPC, so only the harbor NPC's localized name is shown and
	/// _rightTop is hidden. The attacker is always treated as a guild.
	/// </summary>
	private void initGuildInfo() {
		//연맹멤버 초기화
		if (_homeTeam.GetOwnerGuildID() <= 0) //NPC
		{
			_rightTop.SetActive(false);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerName2").text = GameDataManager.GetInstance().GetLang(_homeTeam.GetHarborNpc().Name);
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerLevel2").text = string.Empty;
		} else {
			// The country sprite name is "GroupMARKBG0" followed by the country type ID; for
			// example ID 3 gives "GroupMARKBG03".
			string gpStr = "GroupMARKBG0" + _homeTeam.GetGuildCountryTypeID();
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "BCountryColor").spriteName = gpStr;
			Debug.Log("BCountryColor2: " + gpStr);
			// Marks are zero-padded to two digits: 7 becomes "em07" and 12 becomes "em12".
			if (_homeTeam.GetGuildMark() < 10) {
				Util.CommonUtil.GetInstance().GetSprite(_sprites, "BEmblem").spriteName = ("em0" + _homeTeam.GetGuildMark()).ToString();
			} else {
				Util.CommonUtil.GetInstance().GetSprite(_sprites, "BEmblem").spriteName = ("em" + _homeTeam.GetGuildMark()).ToString();
			}
			// Mark levels are padded to four digits: 3 becomes "GroupLevel_0003" and 15 becomes
			// "GroupLevel_0015".
			if (_homeTeam.GetGuildMarkLevel() < 10) {
				Util.CommonUtil.GetInstance().GetSprite(_sprites, "BMark").spriteName = ("GroupLevel_000" + _homeTeam.GetGuildMarkLevel()).ToString();
			} else {
				Util.CommonUtil.GetInstance().GetSprite(_sprites, "BMark").spriteName = ("GroupLevel_00" + _homeTeam.GetGuildMarkLevel()).ToString();
			}
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerName2").text = _homeTeam.GetGuildName();
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerLevel2").text = string.Empty + _homeTeam.GetGuildLevel();
		}

		// The attacker side uses the same sprite-naming rules as the guild defender above, without
		// an NPC branch.
		string gpStr2 = "GroupMARKBG0" + _awayTeam.GetGuildCountryTypeID();
		Util.CommonUtil.GetInstance().GetSprite(_sprites, "ACountryColor").spriteName = gpStr2;
		Debug.Log("ACountryColor2: " + gpStr2);
		if (_awayTeam.GetGuildMark() < 10) {
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "AEmblem").spriteName = ("em0" + _awayTeam.GetGuildMark()).ToString();
		} else {
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "AEmblem").spriteName = ("em" + _awayTeam.GetGuildMark()).ToString();
		}
		if (_awayTeam.GetGuildMarkLevel() < 10) {
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "AMark").spriteName = ("GroupLevel_000" + _awayTeam.GetGuildMarkLevel()).ToString();
		} else {
			Util.CommonUtil.GetInstance().GetSprite(_sprites, "AMark").spriteName = ("GroupLevel_00" + _awayTeam.GetGuildMarkLevel()).ToString();
		}
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerName1").text = _awayTeam.GetGuildName();
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "BattlePlayerLevel1").text = _awayTeam.GetGuildLevel() + string.Empty;
	}

	/// <summary>
	/// The order matters: lanes and the waiting roster must exist before _isStart lets Update run,
	/// and the handlers are attached only once, because += would fire OnClickEvent twice per click
	/// if AddEvent ran again.
	/// </summary>
	private void BattleStart() {
		SetNpc();

		AddEvent();

		_isStart = true;
	}

	/// <summary>
	/// Every button found in Awake gets the same handler; OnClickEvent tells them apart only by
	/// GameObject name.
	/// </summary>
	private void AddEvent() {
		foreach (UIButton btn in _btns) {
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}
		foreach (UIImageButton imbtn in _imgBtns) {
			UIEventListener.Get(imbtn.gameObject).onClick += OnClickEvent;
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's name, which lets BackKeyEvent pass in a temporary object
	/// with the same name. Skip deletes the harbor battle data and shows the result at once. Out
	/// deletes the data, sets ScreenChange to 0 and re-sends the player's current soldier count
	/// through UpdateSoldierCount.
	/// </summary>
	private void OnClickEvent(GameObject go) {
		if (go.name == "BattleSkipBtn") {
			//해당 전투판을 스킵한다,
			_isResult = true;
			UserDataManager.GetInstance().Harbor.DeleteHarborBattleData();
			SetResultPanel();
		}
		if (go.name == "BattleOutBtn") {
			UserDataManager.GetInstance().Harbor.DeleteHarborBattleData();
			GameDataManager.GetInstance().ScreenChange = 0;
			UserDataManager.GetInstance().Player.UpdateSoldierCount(UserDataManager.GetInstance().Player.GetSoldierCount());

		}
	}

	/// <summary>
	/// Rebuilds the waiting rosters from scratch. All 100 slots are hidden, then each member not
	/// yet flagged IsBattlePlayData is shown in the next free slot, in list order from slot 0, and
	/// counted. Example: with seven home users of whom the first five are in lanes, the sixth goes
	/// to _dUnits[0], the seventh to _dUnits[1], and _defWaitCnt ends at 2. It must run again after
	/// every change to those flags.
	/// </summary>
	private void SetWaittingNpc() {
		//대기중인 병사들 비활성화
		_defWaitCnt = 0; //방어병사들 전부 초기화
		_attWaitCnt = 0; //공격유닛들 전부 초기화

		foreach (VAUnit aUnit in _aUnits) {
			aUnit.gameObject.SetActive(false);
		}
		foreach (VDUnit dUnit in _dUnits) {
			dUnit.gameObject.SetActive(false);
		}

		int idx = 0;
		// Same guild-versus-NPC test as in initGuildInfo; only the guild branch stores
		// BattleUserData on the slot.
		if (_homeTeam.GetOwnerGuildID() > 0) {
			for (int i = 0; i < _homeUserList.Count; i++) {
				if (!_homeUserList[i].IsBattlePlayData) {
					_dUnits[idx].gameObject.SetActive(true);
					_dUnits[idx].SetNickName(_homeUserList[i].PlayerName);
					_dUnits[idx].SetAttBuff(_homeUserList[i].AttBuff);
					_dUnits[idx].SetDefBuff(_homeUserList[i].DefBuff);
					_dUnits[idx].BattleUserData = _homeUserList[i];
					idx++;
					_defWaitCnt++;
				}
			}
		} else {
			// _homeNpcList is set only in SetNpc's NPC branch, so SetNpc has to run before this
			// method.
			for (int i = 0; i < _homeNpcList.Count; i++) {
				if (!_homeNpcList[i].IsBattlePlayData) {
					_dUnits[idx].gameObject.SetActive(true);
					// The displayed name comes from ListBattleNPCID at the same position i, looked
					// up again in the NPC table, rather than from _homeNpcList[i] itself.
					int npcid = _homeTeam.GetHarborNpc().ListBattleNPCID[i];
					VoGdBattleNPC vo = GameDataManager.GetInstance().GetBattleNpc(npcid);
					_dUnits[idx].SetNickName(GameDataManager.GetInstance().GetLang(vo.Name));
					_dUnits[idx].SetAttBuff(0);
					_dUnits[idx].SetDefBuff(0);
					idx++;
					_defWaitCnt++;
				}
			}
		}
		// Attackers are always users, so this loop has no NPC case.
		idx = 0;
		for (int i = 0; i < _awayUserList.Count; i++) {
			if (!_awayUserList[i].IsBattlePlayData) {
				_aUnits[idx].gameObject.SetActive(true);
				_aUnits[idx].SetNickName(_awayUserList[i].PlayerName);
				_aUnits[idx].SetAttBuff(_awayUserList[i].AttBuff);
				_aUnits[idx].SetDefBuff(_awayUserList[i].DefBuff);
				idx++;
				_attWaitCnt++;
			}
		}
	}

	/// <summary>
	/// Builds the five lanes and seats each side's opening fighters. Lane i receives the i-th
	/// defender and the i-th attacker, each flagged IsBattlePlayData, plus the battle-log entries
	/// whose No equals i. A side with fewer than five members leaves the later lanes empty on that
	/// side, and its id for log matching stays 0. Everyone not seated is then placed in the waiting
	/// roster.
	/// </summary>
	private void SetNpc() {
		_randSeed = GameDataManager.GetInstance().RandomSeed;
		_homeUserList = UserDataManager.GetInstance().Harbor.GetHomeTeamBattleDataList();
		_awayUserList = UserDataManager.GetInstance().Harbor.GetAwayTeamBattleDataList();

		// An NPC defender's headcount comes from ListBattleNPCID, a guild's from its user list;
		// both are shown out of a fixed 50.
		if (_homeTeam.GetOwnerGuildID() <= 0) { //Npc라면 GDATA_BATTLE_NPC에서 NpcID로 찾는다
			VoGdHarborNPC npc = _homeTeam.GetHarborNpc();
			_homeNpcData = new BattleNpcData(npc);
			_homeNpcList = _homeNpcData.GetBossNpcList();
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DGuildNumber").text = _homeTeam.GetHarborNpc().ListBattleNPCID.Count + "/50";
		} else { //Guild라면 UserData
			Util.CommonUtil.GetInstance().GetLabel(_lbs, "DGuildNumber").text = _homeUserList.Count + "/50";
		}
		Util.CommonUtil.GetInstance().GetLabel(_lbs, "AGuildNumber").text = _awayUserList.Count + "/50";

		// Lanes are stacked from top to bottom at these Y values, which are about 85 units apart.
		int[] battlePositionY = new[] { 143, 57, -27, -110, -195 }; //배틀몹 출격포지션의 Y 포지션
		for (int i = 0; i < 5; i++) {
			//NPC들의 출현부분
			_battleUnitPanels[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleNPC/BattleUnit"));
			_battleUnitPanels[i].transform.parent = gameObject.transform;
			_battleUnitPanels[i].transform.localPosition = new Vector3(0, battlePositionY[i], -1);
			_battleUnitPanels[i].transform.localScale = new Vector3(0.4f, 0.4f, 1);
			// The VBattleGroup is added at runtime rather than taken from the prefab, so every
			// later access goes through GetComponent.
			_battleUnitPanels[i].gameObject.AddComponent<VBattleGroup>();

			// Each lane's log holds the same VoBattLog objects as UserDataManager.BattleLog;
			// VoBattLog is a reference type, so IsUse and WinCount changes made through either
			// list are seen by both.
			_battleUnitPanels[i].gameObject.GetComponent<VBattleGroup>().BattleLog = new List<VoBattLog>();
			for (int j = 0; j < UserDataManager.GetInstance().BattleLog.Count; j++) {
				if (UserDataManager.GetInstance().BattleLog[j].No == i) {
					_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog.Add(UserDataManager.GetInstance().BattleLog[j]);
				}
			}

			_redText = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleScene/RedText"));
			_blueText = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleScene/BlueText"));
			_blueText.transform.parent = _battleUnitPanels[i].transform;
			_blueText.transform.localPosition = new Vector3(-615, -90, -1);
			_blueText.transform.localScale = new Vector3(2.5f, 2.5f, 1);
			_redText.transform.parent = _battleUnitPanels[i].transform;
			_redText.transform.localPosition = new Vector3(615, -90, -1);
			_redText.transform.localScale = new Vector3(2.5f, 2.5f, 1);
			_battleUnitPanels[i].GetComponent<VBattleGroup>().RedText = _redText;
			_battleUnitPanels[i].GetComponent<VBattleGroup>().BlueText = _blueText;
			// Names are set after SetHiddenText, and only for the sides that actually have a
			// fighter in this lane.
			_battleUnitPanels[i].GetComponent<VBattleGroup>().SetHiddenText();
			_battleUnitPanels[i].GetComponent<VBattleGroup>().GroupNo = i;

			// These ids stay 0 when a side has no fighter for this lane, so the log search below
			// then matches an entry whose player number on that side is 0.
			int attackUserId = 0;
			int defenceUserId = 0;
			if (_homeNpcData != null) {
				if (_homeNpcList.Count > i) {
					VoGdBattleNPC npc0 = _homeNpcList[i];
					npc0.IsBattlePlayData = true;
					_battleUnitPanels[i].GetComponent<VBattleGroup>().SetDefanceHeroData(npc0);
					_battleUnitPanels[i].GetComponent<VBattleGroup>().SetRedText(GameDataManager.GetInstance().GetLang(npc0.Name), _strUI_BATTLEGROUP_GO);
					// NPC defenders are identified by idx and user defenders by OwnerPlayerID cast
					// to int; these are the values compared with the logs' DefPNo and AttackPNo
					// everywhere else.
					defenceUserId = _homeNpcList[i].idx;
				}
			} else {
				if (_homeUserList.Count > i) {
					BattleUserData user0 = _homeUserList[i];
					user0.IsBattlePlayData = true;
					_battleUnitPanels[i].GetComponent<VBattleGroup>().SetDefanceHeroData(user0);
					_battleUnitPanels[i].GetComponent<VBattleGroup>().SetRedText(user0.PlayerName, _strUI_BATTLEGROUP_GO);
					defenceUserId = (int)_homeUserList[i].OwnerPlayerID;
				}
			}

			if (_awayUserList.Count > i) {
				BattleUserData user1 = _awayUserList[i];
				user1.IsBattlePlayData = true;
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetAttackHeroData(user1);
				_battleUnitPanels[i].GetComponent<VBattleGroup>().SetBlueText(user1.PlayerName, _strUI_BATTLEGROUP_GO);
				attackUserId = (int)_awayUserList[i].OwnerPlayerID;
			}
			// Searches the whole global log and marks only the first entry matching this opening
			// pair as used. That way Update's first-unused-entry scan picks the pairing that
			// follows, not the one already being shown.
			for (int j = 0; j < UserDataManager.GetInstance().BattleLog.Count; j++) {
				if (UserDataManager.GetInstance().BattleLog[j].AttackPNo == attackUserId
					&& UserDataManager.GetInstance().BattleLog[j].DefPNo == defenceUserId) {
					UserDataManager.GetInstance().BattleLog[j].IsUse = true;
					break;
				}
			}
			// All lanes get the same seed, so two lanes with identical fighters would play out the
			// same way.
			_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleStart(_randSeed); //유닛 정보를 주고 + 배틀 시작.
		}

		// Runs after all five lanes have flagged their opening fighters, so only members who were
		// not seated are shown in the waiting roster.
		SetWaittingNpc(); //대기병사 결정
	}

	/// <summary>
	/// Runs three phases each frame once _isStart is set and until _isResult is set. First it
	/// decides any lane past the turn limit and totals survivors and HP. Then it checks whether
	/// either side has run out entirely. Finally, for each lane with a winner, it brings in the
	/// next opponent named by the logs.
	/// </summary>
	private void Update() {
		if (!_isStart) {
			return;
		}

		if (_isResult) {
			return;
		}

		float attPer = 0;
		float defPer = 0;
		float per = 0;

		_myNpcCnt = 0; //나의 연맹원 살아남은 수 초기화
		_enNpcCnt = 0; //적의 연맹원 살아남은 수 초기화
		_myHp = 0; // 나의 현재 체력 초기화
		_enHp = 0; //적의 현재 체력 초기화
		// A lane whose _turnCount exceeds Config.BattleTurnCnt is decided by remaining HP: the
		// attacker must have strictly more to win, so a tie such as 300 to 300 sets Result 2 and
		// removes the attackers.
		for (int i = 0; i < _battleUnitPanels.Length; i++) {
			// Returning here skips the whole frame, end checks included, until every lane has been
			// created.
			if (_battleUnitPanels[i] == null) {
				return;
			}
			_tempChkBattleGroup = _battleUnitPanels[i].GetComponent<VBattleGroup>();
			if (_tempChkBattleGroup._turnCount > Config.BattleTurnCnt) {
				int defCur = _tempChkBattleGroup.CurrentDefanceHP;
				int attCur = _tempChkBattleGroup.CurrentAttackHP;
				if (attCur > defCur) { //공격측이 더 hp가 많을때
					_tempChkBattleGroup.Result = 1;
					_tempChkBattleGroup.DefanceNpcRemove(false);
				} else {
					_tempChkBattleGroup.Result = 2;
					_tempChkBattleGroup.AttackNpcRemove(false);
				}
			}
			_enNpcCnt += _tempChkBattleGroup.GetEnemyNpcList().Count;
			_myNpcCnt += _tempChkBattleGroup.GetMyNpcList().Count;
			_myHp += _tempChkBattleGroup.CurrentAttackHP;
			_enHp += _tempChkBattleGroup.CurrentDefanceHP;
			// Each side's HP becomes a percentage, and a 0/0 total, which yields NaN, counts as 0.
			// The lane is moved to x = attPer - defPer. Example: attack 60 of 100 gives 60,
			// defence 30 of 120 gives 25, so the lane moves to x = 35, toward the side that is
			// ahead.
			attPer = (float)_tempChkBattleGroup.CurrentAttackHP / (float)_tempChkBattleGroup.TotalAttackHP * 100.0f;
			if (float.IsNaN(attPer)) {
				attPer = 0.0f;
			}
			defPer = (float)_tempChkBattleGroup.CurrentDefanceHP / (float)_tempChkBattleGroup.TotalDefanceHP * 100.0f;
			if (float.IsNaN(defPer)) {
				defPer = 0.0f;
			}
			per = attPer - defPer;
			_battleUnitPanels[i].transform.localPosition = new Vector3(per, _battleUnitPanels[i].transform.localPosition.y, _battleUnitPanels[i].transform.localPosition.z);
		}

		//리절트 패널 출력할지 분기하는 부분
		if (_myNpcCnt == 0 && _attWaitCnt == 0) { //나의 연맹원이 모두 0명이라면, 공격병사가 존재하지 않고, 현재 연맹원이 0명일때
			// The attackers' check comes first, so if both sides empty out on the same frame this
			// branch is the one taken. Either way, SetResultPanel shows the stored
			// HarborBattleWin, not which check fired.
			Debug.Log("수비팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			SetResultPanel();
			_isResult = true;
			return;
		}

		// The defenders are out of both lanes and reserves; this check is reached only if the
		// attackers still have someone.
		if (_enNpcCnt == 0 && _defWaitCnt == 0) { //적의 연맹원이 모두 0명이라면, 수비병사가 존재하지 않고, 현재 연맹원이 0명일때
			Debug.Log("공격팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			SetResultPanel();
			_isResult = true;
			return;
		}

		if (_myNpcCnt == 0 && _attWaitCnt == 0 && _enNpcCnt == 0 && _defWaitCnt == 0) {
			Debug.Log("무승부로 수비팀 승리~");
			Debug.Log("AttackTotalHP = " + _myHp);
			Debug.Log("DefanceTotalHP = " + _enHp);
			SetResultPanel();
			_isResult = true;
			return;
		}
		//--end

		//공격팀/수비팀 순차적 개체 비교 루틴
		_tempBattleGroup = null;
		// isNpc is declared once per frame, outside the lane loop, so once one lane sets it, the
		// fallback searches of every later lane in the same frame are skipped too.
		bool isNpc = false;
		// Result 1 means the attacker won the lane and needs a new defender; Result 2 means the
		// defender won and needs a new attacker. Any other value leaves the lane alone.
		for (int i = 0; i < _battleUnitPanels.Length; i++) {
			_tempBattleGroup = _battleUnitPanels[i].GetComponent<VBattleGroup>();
			// The first unused log entry decides the next defender through its DefPNo. A used
			// entry already raised to WinCount 10 is set to 100 and the attacker is removed, so a
			// tenth win retires the attacker. With no unused entry, the lane is skipped for this
			// frame, and because _turnCount is already reset it stays at Result 1 until a later
			// frame.
			if (_tempBattleGroup.Result == 1) { //공격팀 승리 시
				_tempBattleGroup._turnCount = 0;
				VoBattLog log = null;
				int attack = -1;
				for (int j = 0; j < _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog.Count; j++) {
					if (!_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[j].IsUse) {
						log = _battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[j];//1번째 것만 들어옴
						attack = log.DefPNo;
						break;
					}
					if (_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[j].WinCount == 10) {
						_battleUnitPanels[i].GetComponent<VBattleGroup>().BattleLog[j].WinCount = 100;
						_battleUnitPanels[i].GetComponent<VBattleGroup>().AttackNpcRemove(false);
						break;
					}
				}
				if (log == null) {
					continue;
				}
				// The winning lane is re-centred before the next fight starts.
				_tempBattleGroup.transform.localPosition = new Vector3(0, _battleUnitPanels[i].transform.localPosition.y, _battleUnitPanels[i].transform.localPosition.z);

				//공격팀이 승리하면 기존방어자 puid 삭제 및 체력 처리, 공격자 hp 계속 표시해주면서 progressbar 처리해주는부분
				// 방어유저의 체력은 변경이 안됨 끝까지함

				//공격자 hp
				if (log.Result == 1) {
					// A log entry with Result 1 carries the attacker's streak. Captions are shown
					// for 1 to 9 wins, and at 9 the log's own WinCount is raised to 10, which the
					// used-entry scan above later turns into 100 and a retirement.
					_tempBattleGroup.BUserData.WinCount = log.WinCount;
				}
				if (_tempBattleGroup.BUserData.WinCount == 1) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_1);
				}
				if (_tempBattleGroup.BUserData.WinCount == 2) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_2);
				}
				if (_tempBattleGroup.BUserData.WinCount == 3) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_3);
				}
				if (_tempBattleGroup.BUserData.WinCount == 4) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_4);
				}
				if (_tempBattleGroup.BUserData.WinCount == 5) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_5);
				}
				if (_tempBattleGroup.BUserData.WinCount == 6) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_6);
				}
				if (_tempBattleGroup.BUserData.WinCount == 7) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_7);
				}
				if (_tempBattleGroup.BUserData.WinCount == 8) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_8);
				}
				if (_tempBattleGroup.BUserData.WinCount == 9) {
					_tempBattleGroup.SetBlueText(_tempBattleGroup.BUserData.PlayerName, _strUI_BATTLEGROUP_WIN_9);
					log.WinCount = 10;
				}

				//최대 연승제 횟수보다 낮고 , 수비팀에 대기맴버가 있을때
				if ((_tempBattleGroup.BUserData.WinCount < _battleWinCount) && _defWaitCnt > 0) {
					// Unlike the user branch below, this NPC branch leaves isNpc false, so the
					// fallback search after it still runs even when an NPC was seated here.
					if (_homeNpcData != null) { //홈의 팀이 NPC라면?
												//대기맴버에서 로그상의 반드시나와야할 pUid가 있는지 체크한다
						for (int k = 0; k < _homeNpcList.Count; k++) {
							if (!_homeNpcList[k].IsBattlePlayData && attack > 0 && attack == _homeNpcList[k].idx) {
								log.IsUse = true;

								_tempBattleGroup.SetDefanceHeroData(_homeNpcList[k]);
								_tempBattleGroup.DefanceDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.AttackDataReset(true); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.Attack();
								string Npc2Name = GameDataManager.GetInstance().GetLang(_homeNpcList[k].Name);
								_tempBattleGroup.SetRedText(Npc2Name, _strUI_BATTLEGROUP_GO);
								_homeNpcList[k].IsBattlePlayData = true;//이 유저정보의 presetFlg 를 on 시켜버림
								SetWaittingNpc(); //대기병사 결정
								break;
							}
						}
					} else { //홈의 팀이 유저라면?
							 //대기맴버에서 로그상의 반드시나와야할 pUid가 있는지 체크한다
						for (int k = 0; k < _homeUserList.Count; k++) {
							if (!_homeUserList[k].IsBattlePlayData && attack > 0 && attack == _homeUserList[k].OwnerPlayerID) {
								log.IsUse = true;
								isNpc = true;

								_tempBattleGroup.SetDefanceHeroData(_homeUserList[k]);
								_tempBattleGroup.DefanceDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.AttackDataReset(true); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.Attack();
								string str = _homeUserList[k].PlayerName;
								_tempBattleGroup.SetRedText(str, _strUI_BATTLEGROUP_GO);
								_homeUserList[k].IsBattlePlayData = true;//이 유저정보의 presetFlg 를 on 시켜버림
								SetWaittingNpc(); //대기병사 결정
								break;
							}
						}
					}
				}
				// Fallback when no waiting defender matched: it looks for another lane whose
				// attackers are gone while its defender still stands. If that lane still has an
				// unused log entry naming the same defender, log is cleared and the whole search
				// stops, because the defender is still owed a fight there. Otherwise, a defender
				// whose id matches is moved from that lane into this one.
				if (!isNpc) {
					//여기까지했을때는 메인 대기맴버에서 대기로그가 없는 경우가 있으므로, 다른 대전에 효과적용을 하지못한채 위 프로세스에 들어오지 못했음
					//그럴 경우 공격팀의 정보를 체크해서 대응되지 않는 값만 전측맨 전툴 체크 후 공격힘 교체
					int ocMyNpcCnt = 0; //나의 연맹원 살아남은 수 초기화
					int ocEnNpcCnt = 0; //적의 연맹원 살아남은 수 초기화
										//탐색
					VBattleGroup tempOcBattleGroup = null;
					for (int k = 0; k < _battleUnitPanels.Length; k++) {
						tempOcBattleGroup = _battleUnitPanels[k].GetComponent<VBattleGroup>();
						ocMyNpcCnt = tempOcBattleGroup.GetMyNpcList().Count;
						ocEnNpcCnt = tempOcBattleGroup.GetEnemyNpcList().Count;
						if (ocMyNpcCnt == 0 && ocEnNpcCnt > 0) {
							for (int m = 0; m < tempOcBattleGroup.BattleLog.Count; m++) {
								if (!tempOcBattleGroup.BattleLog[m].IsUse && attack == tempOcBattleGroup.BattleLog[m].DefPNo) {
									log = null;
									attack = -1;
									break;
								}
							}
							if (log == null) {
								break;
							}
							string str = string.Empty;
							if (_homeNpcData == null) { // 전파과정에서 넣어준 로그정보가 유저일때
								// A user defender is matched by OwnerPlayerID; the NPC branch
								// below matches by idx instead.
								if (attack > 0 && attack == tempOcBattleGroup.BUserEnemyData.OwnerPlayerID) {
									// The defender is removed from the lane it leaves before it is
									// seated here and flagged IsBattlePlayData, so it cannot be
									// placed again from the waiting roster.
									tempOcBattleGroup.DefanceNpcRemove(false);
									log.IsUse = true;

									_tempBattleGroup.SetDefanceHeroData(tempOcBattleGroup.BUserEnemyData);
									_tempBattleGroup.DefanceDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
									tempOcBattleGroup.BUserEnemyData.IsBattlePlayData = true;//이 유저정보의 presetFlg 를 on 시켜버림

									str = tempOcBattleGroup.BUserEnemyData.PlayerName;
									_tempBattleGroup.AttackDataReset(true); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
									_tempBattleGroup.Attack();
									_tempBattleGroup.SetRedText(str, _strUI_BATTLEGROUP_GO);
									break;
								}
							} else { // 전파과정에서 넣어준 로그정보가 NPC일때
								if (attack > 0 && attack == tempOcBattleGroup._BattleNpcData.idx) {
									tempOcBattleGroup.DefanceNpcRemove(false);
									log.IsUse = true;

									_tempBattleGroup.SetDefanceHeroData(tempOcBattleGroup._BattleNpcData);
									_tempBattleGroup.DefanceDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
									tempOcBattleGroup._BattleNpcData.IsBattlePlayData = true;//이 유저정보의 presetFlg 를 on 시켜버림

									str = GameDataManager.GetInstance().GetLang(tempOcBattleGroup._BattleNpcData.Name);
									_tempBattleGroup.AttackDataReset(true); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
									_tempBattleGroup.Attack();
									_tempBattleGroup.SetRedText(str, _strUI_BATTLEGROUP_GO);
									break;
								}
							}
						}
					}
				}
			}

			//수비팀 승리 시
			if (_tempBattleGroup.Result == 2) {
				_tempBattleGroup._turnCount = 0;
				VoBattLog log = null;
				int defence = -1;
				for (int j = 0; j < _tempBattleGroup.BattleLog.Count; j++) {
					if (!_tempBattleGroup.BattleLog[j].IsUse) {
						log = _tempBattleGroup.BattleLog[j];
						defence = log.AttackPNo;
						break;
					}
					if (_tempBattleGroup.BattleLog[j].WinCount == 10) {
						_tempBattleGroup.BattleLog[j].WinCount = 100;
						_tempBattleGroup.DefanceNpcRemove(false);
						break;
					}
				}
				if (log == null) {
					continue;
				}
				// The lane is re-centred before the streak caption and the next opponent are set.
				_battleUnitPanels[i].transform.localPosition = new Vector3(0, _battleUnitPanels[i].transform.localPosition.y, _battleUnitPanels[i].transform.localPosition.z);
				//=========================
				//NPC일때 처리
				//방어팀이 승리하면 공격자 puid값 삭제 및 방어체력처리, NPC일경우 NPC이름 방출 #Progressbar처리해주어야 됨 #방어팀체력 바 정상 작동여부 체크

				//방어자 hp
				string str = string.Empty;
				string str1 = string.Empty;
				// A log entry with Result 2 carries the defender's streak onto either the NPC data
				// or the user data, depending on who defends; the captions run from 1 to 9, and 9
				// raises the log to 10 as on the attacker side.
				if (_homeNpcData != null) {
					str = string.Empty;
					str1 = GameDataManager.GetInstance().GetLang(_tempBattleGroup._BattleNpcData.Name);
					if (log.Result == 2) {
						_tempBattleGroup._BattleNpcData.WinCount = log.WinCount;
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 1) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_1);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 2) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_2);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 3) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_3);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 4) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_4);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 5) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_5);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 6) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_6);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 7) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_7);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 8) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_8);
					}
					if (_tempBattleGroup._BattleNpcData.WinCount == 9) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_9);
						log.WinCount = 10;
					}
				} else { // npc가 아닐때
					str1 = _tempBattleGroup.BUserEnemyData.PlayerName;
					if (log.Result == 2) {
						_tempBattleGroup.BUserEnemyData.WinCount = log.WinCount;
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 1) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_1);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 2) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_2);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 3) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_3);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 4) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_4);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 5) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_5);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 6) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_6);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 7) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_7);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 8) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_8);
					}
					if (_tempBattleGroup.BUserEnemyData.WinCount == 9) {
						_tempBattleGroup.SetRedText(str1, _strUI_BATTLEGROUP_WIN_9);
						log.WinCount = 10;
					}
				}

				// Both branches look for a waiting attacker whose OwnerPlayerID equals the log's
				// AttackPNo; they differ only in which defender's WinCount is compared with the
				// limit. Both set isNpc, which skips the fallback below.
				if (_homeNpcData != null) { //방어팀이 승리후 , Npc일경우
					if (_tempBattleGroup._BattleNpcData.WinCount < _battleWinCount && _attWaitCnt > 0) {
						for (int k = 0; k < _awayUserList.Count; k++) {
							if (!_awayUserList[k].IsBattlePlayData && defence > 0 && defence == _awayUserList[k].OwnerPlayerID) {
								log.IsUse = true;
								isNpc = true;

								_awayUserList[k].IsBattlePlayData = true;

								_tempBattleGroup.SetAttackHeroData(_awayUserList[k]);
								_tempBattleGroup.AttackDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.DefanceDataReset(true);

								_tempBattleGroup.Attack();
								string _str1 = _awayUserList[k].PlayerName;
								_tempBattleGroup.SetBlueText(_str1, _strUI_BATTLEGROUP_GO);
								SetWaittingNpc(); //대기병사 결정
								break;
							}
						}
					}
				} else { // true 방어팀이 승리후 ,Npc가 아닐경우
					if (_tempBattleGroup.BUserEnemyData.WinCount < _battleWinCount && _attWaitCnt > 0) {
						for (int k = 0; k < _awayUserList.Count; k++) {
							if (!_awayUserList[k].IsBattlePlayData && defence > 0 && defence == _awayUserList[k].OwnerPlayerID) {
								log.IsUse = true;
								isNpc = true;
								_awayUserList[k].IsBattlePlayData = true;

								_tempBattleGroup.SetAttackHeroData(_awayUserList[k]);
								_tempBattleGroup.AttackDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.DefanceDataReset(true);
								_tempBattleGroup.Attack();
								string _str1 = _awayUserList[k].PlayerName;
								_tempBattleGroup.SetBlueText(_str1, _strUI_BATTLEGROUP_GO);
								SetWaittingNpc(); //대기병사 결정
								break;
							}
						}
					}
				}

				// Fallback mirror: it looks for a lane whose defenders are gone while its attacker
				// stands. An unused log entry there naming the same attacker clears log, but here
				// the search moves on to the next lane instead of stopping; a matching attacker is
				// then moved into this lane.
				if (!isNpc) {
					//여기까지했을때는 메인 대기맴버에서 대기로그가 없는 경우가 있으므로, 다른 대전에 효과적용을 하지못한채 위 프로세스에 들어오지 못했음
					//그럴 경우 수비팀의 정보를 체그해서 대응되지 않는 값만 전측맨 전툴 체크 후 공격템 교체

					int ocMyNpcCnt = 0; //나의 연맹원 살아남은 수 초기화
					int ocEnNpcCnt = 0; //적의 연맹원 살아남은 수 초기화
										//탐색
					VBattleGroup tempOcBattleGroup = null;
					for (int k = 0; k < _battleUnitPanels.Length; k++) {
						tempOcBattleGroup = _battleUnitPanels[k].GetComponent<VBattleGroup>();
						ocMyNpcCnt = tempOcBattleGroup.GetMyNpcList().Count;
						ocEnNpcCnt = tempOcBattleGroup.GetEnemyNpcList().Count;
						if (ocMyNpcCnt > 0 && ocEnNpcCnt == 0) {
							for (int m = 0; m < tempOcBattleGroup.BattleLog.Count; m++) {
								if (!tempOcBattleGroup.BattleLog[m].IsUse && defence == tempOcBattleGroup.BattleLog[m].AttackPNo) {
									log = null;
									defence = -1;
									break;
								}
							}
							if (log == null) {
								continue;
							}
							// Only user attackers exist, so the match always uses
							// BUserData.OwnerPlayerID.
							if (defence > 0 && defence == tempOcBattleGroup.BUserData.OwnerPlayerID) {
								tempOcBattleGroup.GetComponent<VBattleGroup>().AttackNpcRemove(false);
								log.IsUse = true;

								_tempBattleGroup.SetAttackHeroData(tempOcBattleGroup.BUserData);
								_tempBattleGroup.AttackDataReset(false); //이중포인터로 인한 유닛 오브젝트 끌어오기 기능
								_tempBattleGroup.DefanceDataReset(true);
								_tempBattleGroup.Attack();
								string _str1 = tempOcBattleGroup.BUserData.PlayerName;
								_tempBattleGroup.SetBlueText(_str1, _strUI_BATTLEGROUP_GO);
								tempOcBattleGroup.BUserData.IsBattlePlayData = true;

								SetWaittingNpc(); //대기병사 결정
								break;
							}
						}
					}
				}
			} //Task_for
		} //FOR Main
	}

	/// <summary>
	/// Drops every cached reference so those objects are no longer held by this component, then
	/// forces a collection and unloads unused assets, mirroring the clean-up at the start of Awake.
	/// </summary>
	private void OnDestroy() {
		_btns = null;
		_lbs = null;
		_panels = null;
		_imgBtns = null;
		_sprites = null;
		_resultPanel = null;
		_battlePlayMap = null;
		_enemyInfoPanel = null;
		_myInfoPanel = null;
		_battleUnitPanels = null;
		_redText = null;
		_blueText = null;
		_lbdefHp = null;
		_lbAttHp = null;
		_lbBattleMsg = null;
		_lb_UI_SINGLEBATTLE_RESULT = null;
		_homeTeam = null;
		_awayTeam = null;
		_homeNpcData = null;
		_homeNpcList = null;
		_homeUserList = null;
		_awayUserList = null;
		_rightTop = null;
		_GuildPanel = null;
		_aUnits = null;
		_dUnits = null;
		_tempBattleGroup = null;
		_tempChkBattleGroup = null;
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Acts as a click on the back key: with the result panel open it sends a "BattleOutBtn" click,
	/// otherwise a "BattleSkipBtn" click, using a temporary GameObject whose name is all
	/// OnClickEvent checks. The object is created in the active scene and destroyed right after the
	/// call.
	/// </summary>
	public void BackKeyEvent() {
		GameObject go;
		if (_resultPanel.gameObject.activeSelf) {
			go = new GameObject("BattleOutBtn");
		} else {
			go = new GameObject("BattleSkipBtn");
		}
		OnClickEvent(go);   // 버튼클릭이벤트 실행
		Destroy(go);

	}
}
