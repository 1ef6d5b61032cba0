/*
 * Runs a turn-based battle between two sides of up to nine units each, placed on slots 1-9, and
 * moves it forward only through callbacks and coroutines. BattleStart builds the units from the
 * stored attacker and defender data. MyAttack and EnemyAttack then take turns walking each side's
 * slot array. The chosen unit plays its attack and the dispatcher raises NpcAtkEvent, which makes
 * OnNpcAtkComplateEvent call DoAction: it picks targets, rolls outcomes from the indexed random
 * sequence and writes damage, heals and statuses into the targets. Each target then reacts and
 * raises NpcDefenseEvent; once OnNpcDefenseComplateEvent has seen one event per target, it checks
 * for a result and starts the next attack or a counterattack. The acting unit, skill, targets and
 * _turnFlg are fields shared by all these steps, so the steps assume one action at a time, in this
 * order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model.GameData.vo;

/// <summary>
/// Needs SetAttackHeroData and one SetDefanceHeroData overload before BattleStart. After that the
/// battle advances only through the dispatcher callbacks and coroutines below, and the chain of
/// attacks stops once Result has been set to 1, 2 or 3.
/// </summary>
public class VBattleGroup : MonoBehaviour
{
    /// <summary>
    /// Used as the x and y local scale of the skill-name label in PlaySkillTitle; the defending
    /// side's branch negates the x value.
    /// </summary>
    private const int skillNameLabelSize = 75;

    public List<VoBattLog> BattleLog;

    #region ---------- service ---------- 
    /// <summary>
    /// Main effect object created by PlayEffect. It is destroyed by the tk2d completion callback,
    /// by the TweenPosition finish methods, by the next PlayEffect call, or when units are removed.
    /// </summary>
    private GameObject _gEffectAni;
    /// <summary>
    /// Secondary effect object, used only by SkillEffect_21 and SkillEffect_46. It is destroyed
    /// together with _gEffectAni in EffectPlayCompleteDoing and at the start of PlayEffect.
    /// </summary>
    private GameObject _gEffectAni1;

    /// <summary>
    /// Found by name in Awake and hidden at once; PlaySkillTitle shows it, scales it and plays its
    /// Animation.
    /// </summary>
    private GameObject _skillNameAction;
    /// <summary>
    /// The first UILabel found under this object in Awake; PlaySkillTitle writes the skill title
    /// into it.
    /// </summary>
    private UILabel _lbSkillName;

    /// <summary>
    /// Living units of the attacking side, kept sorted by Index. CheckResult removes dead ones, and
    /// the target searches take the first match in list order, which is the lowest slot.
    /// </summary>
    private List<VBattleNpc> MyNpcList;    
    /// <summary>
    /// Living units of the defending side, with the same ordering and removal rules as MyNpcList.
    /// </summary>
    private List<VBattleNpc> EnemyNpcList;
    /// <summary>
    /// Main target of the current action. GetSkillRangeNpc sets it through GetTurnTargetNpc, or
    /// DoAction sets it to the original attacker during a counterattack. DoAction runs its success,
    /// resistance, counter and evasion rolls only when it is non-null.
    /// </summary>
    private VBattleNpc _attTargetNpc;
    /// <summary>
    /// NPC defender data from SetDefanceHeroData(VoGdBattleNPC); entry i becomes the unit in slot
    /// i+1.
    /// </summary>
    public VoGdBattleNPCInfo[] BattleArmyData;
    /// <summary>
    /// Attacking side's data. While it is null, BattleStart and Attack start no turn, and
    /// SetAttackHero builds no units.
    /// </summary>
    public BattleUserData BUserData = null;
    /// <summary>
    /// Defender data used when set through SetDefanceHeroData(BattleUserData); the defenders then
    /// come from it instead of BattleArmyData.
    /// </summary>
    public BattleUserData BUserEnemyData = null;

    public VoGdBattleNPC _BattleNpcData;
    /// <summary>
    /// Acting order of the attacking side. Entry k holds k+1 while a living unit stands in slot
    /// k+1, and 0 otherwise. MyAttack walks it cyclically, and CheckResult zeroes the entries of
    /// units that die.
    /// </summary>
    private int[] _myNpcIndex;
    /// <summary>
    /// Acting order of the defending side, with the same layout; EnemyAttack walks it and
    /// CheckResult zeroes the entries of dead units.
    /// </summary>
    private int[] _enNpcIndex;
    /// <summary>
    /// Slot order 1,4,7,2,5,8,3,6,9: the groups {c, c+3, c+6} for c = 1, 2, 3 in turn. It serves as
    /// the fallback search order and as the table CheckNpcVLine scans.
    /// </summary>
    private int[] _vLineIndex;
    /// <summary>
    /// The same groups, each walked from its highest slot down; the fallback order for
    /// GetSkill6RangeNpc and GetSkill16RangeNpc.
    /// </summary>
    private int[] _vLineRevIndex;
    /// <summary>
    /// Search order that starts with the group c = 3. It is used instead of _vLineIndex when the
    /// acting unit stands in that group, so the search begins on its own side.
    /// </summary>
    private int[] _vLineIndex1;
    /// <summary>
    /// Reverse variant of _vLineIndex1, used by the rear-target ranges when the actor stands in
    /// group 3.
    /// </summary>
    private int[] _vLineRevIndex1;
    /// <summary>
    /// Entry k lists slot k+1 and the slots next to it on a 3x3 grid with rows 1-3, 4-6 and 7-9.
    /// GetSkill4RangeNpc uses it for cross-shaped ranges; e.g. entry 4 (slot 5) is 2,4,5,6,8 and
    /// entry 0 (slot 1) is 1,2,4.
    /// </summary>
    private List<int[]> _cLineIndex;

    /// <summary>
    /// Position in _myNpcIndex of the attacking side's next actor; MyAttack wraps it to 0 after the
    /// ninth slot.
    /// </summary>
    private int _myAttTrunCount;
    /// <summary>
    /// Position in _enNpcIndex of the defending side's next actor; it wraps the same way.
    /// </summary>
    private int _enAttTrunCount;
    /// <summary>
    /// 1 while the attacking side acts, 2 while the defending side acts, and 0 after InitData.
    /// During a counterattack it is flipped, so that target lists and DoActionSetting's side test
    /// follow the unit actually striking.
    /// </summary>
    private int _turnFlg;

    /// <summary>
    /// Number of units of each side that have died so far. CheckResult compares these counts with
    /// the unit counts taken at setup to detect a wiped-out side.
    /// </summary>
    private int _enDieCnt;
    private int _myDieCnt;
    /// <summary>
    /// Unit counts captured right after the units are built; they are not lowered when units die.
    /// </summary>
    private int _enUnitCnt;
    private int _myUnitCnt;

    /// <summary>
    /// While true, MyAttack and EnemyAttack return at once without picking an actor.
    /// </summary>
    private bool _isResult;
    /// <summary>
    /// Unit whose action is being resolved. DoAction, the range helpers, PlayEffect and the marker
    /// calls read its Index and position.
    /// </summary>
    private VBattleNpc _attNpc;
    /// <summary>
    /// A target that resisted or countered. Once its defense event completes,
    /// OnNpcDefenseComplateEvent lets it strike back.
    /// </summary>
    private VBattleNpc _countAttNpc;
    /// <summary>
    /// Original attacker, saved while a counterattack runs; DoAction makes it the counter's only
    /// target.
    /// </summary>
    private VBattleNpc _tempNpc;
    /// <summary>
    /// Targets of the current action. OnNpcDefenseComplateEvent waits for as many defense events as
    /// this list holds before it continues.
    /// </summary>
    private List<VBattleNpc> _skillTargetNpcList;
    /// <summary>
    /// Soldier-count change that the allied branch of DoActionSetting applies: positive values
    /// heal, negative values remove soldiers.
    /// </summary>
    private int _myAddHp;
    /// <summary>
    /// Spirit added to allied targets. _enDownSP is added to opposing targets' spirit, so a
    /// negative value lowers it.
    /// </summary>
    private int _myAddSP;
    private int _enDownSP;
    /// <summary>
    /// Damage for the current target, recomputed per target for skill types 1-3. A zero result is
    /// stored as -1 so the hit still counts.
    /// </summary>
    private int _damage;
    /// <summary>
    /// Success chance. A roll passes when this rate is at least the drawn value.
    /// </summary>
    private float _skillSuccessRate;
    /// <summary>
    /// Chance of the stun or damage-over-time effect, rolled per opposing target in
    /// DoActionSetting.
    /// </summary>
    private float _sRate;
    /// <summary>
    /// Rounds of stun or damage-over-time put on opposing targets; _myRound is the length of close
    /// formation and protection on allies.
    /// </summary>
    private int _eRound;
    private int _myRound;

    /// <summary>
    /// Hero, skill and soldier of the acting unit, loaded by SetHeroSkill. DoAction replaces
    /// _heroSkill with the soldier's basic skill when the unit's spirit is below 100.
    /// </summary>
    private VoGdHero _hero;
    private VoGdSkill _heroSkill;
    private VoGdSoldier _heroSolder;

    /// <summary>
    /// Attacks started by either side since the last reset; counterattacks are not counted. Once it
    /// exceeds Config.BattleTurnCnt, the next defense event ends the battle with Result 3.
    /// </summary>
    public int _turnCount;
    /// <summary>
    /// True from the start of a counterattack until its defense event completes. It tells
    /// OnNpcAtkComplateEvent and OnNpcDefenseComplateEvent to flip _turnFlg.
    /// </summary>
    private bool _isCountAttack;
    /// <summary>
    /// Set when a counterattack starts, and cleared by MyAttack, EnemyAttack and the end of
    /// DoAction. While it is set, the resistance and counter rolls are skipped and no +34 spirit is
    /// granted.
    /// </summary>
    private bool _isCountAttackSp;

    /// <summary>
    /// Created in Awake and handed to every unit built. Units raise NpcAtkEvent when their attack
    /// ends and NpcDefenseEvent when their reaction ends.
    /// </summary>
    private EventDispatcher.BattleGroupEventDispatcher _bgEventDispatcher;

    /// <summary>
    /// Sums of soldier counts. The totals are added up while units are built; the current values
    /// are recomputed by every CheckResult.
    /// </summary>
    public int TotalAttackHP = 0;
    public int TotalDefanceHP = 0;
    public int CurrentAttackHP = 0;
    public int CurrentDefanceHP = 0;

    /// <summary>
    /// Name panels. SetRedText and DefanceNpcRemove use RedText for the defending side; SetBlueText
    /// and AttackNpcRemove use BlueText for the attacking side. CheckResult hides the panel of a
    /// side that has been wiped out.
    /// </summary>
    public GameObject RedText;
    public GameObject BlueText;

    /// <summary>
    /// Becomes true when SetDefanceHeroData(BattleUserData) is called; it then selects
    /// SetDefanceUserHero over SetDefanceHero in every later setup.
    /// </summary>
    private bool _isEnemyUserHero;
    /// <summary>
    /// Index for the next random draw. Every draw passes this index and then increments it, so the
    /// number and order of draws decide which index every later draw receives.
    /// </summary>
    private int _rndSeedIndex = 0;
    #endregion


    public int GroupNo;  // 그룹번호
    /// <summary>
    /// While true, the attack coroutines and PlaySkillTitle end without letting the unit act, which
    /// stops the chain of turns.
    /// </summary>
    public bool IsOpenResultPanel;

    /// <summary>
    /// Defense events received for the current action; OnNpcAtkComplateEvent resets it before
    /// DoAction.
    /// </summary>
    private int _defenceCnt = 0;

	/// <summary>
	/// Awake leaves it at -1, and InitData sets it to 0 while a battle runs.
	/// </summary>
	public int Result = -1;   // Attacker(1) defenser(2) Draw(3) 
	
	/// <summary>
	/// Whether the current action uses the hero skill (spirit at least 100) rather than the
	/// soldier's basic skill; it decides the spirit reset and the +34 gain.
	/// </summary>
	private bool _isSkillAttack;
    /// <summary>
    /// Set by the critical roll in DoAction; DoActionSetting then adds half of the damage,
    /// truncated.
    /// </summary>
    private bool _isCritical;
    /// <summary>
    /// Set by NpcEffect when the acting unit is among its own targets; such an action gives it no
    /// +34 spirit.
    /// </summary>
    private bool _isTargetNpcOwnMyNpc;
    
    #region ---------- initialization ----------
	
    /// <summary>
    /// Collects garbage and unloads unused assets before the battle objects are set up.
    /// GameObject.Find only returns active objects, so skillname_action_re has to be active when
    /// this runs; it is hidden right after. Result ends at -1 because it is set after InitData has
    /// set it to 0.
    /// </summary>
    private void Awake()
    {
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        Resources.UnloadUnusedAssets();


        GameDataManager.GetInstance().IsOpenNpcClearAlarm = false;


        _isEnemyUserHero = false;

        // Att, Def Hp Init 
        TotalAttackHP = 0;
        TotalDefanceHP = 0;
        CurrentAttackHP = 0;
        CurrentDefanceHP = 0;

        // Temporary arrays; the unit builders replace them with fresh nine-slot arrays.
        _myNpcIndex = new int[9];
        _enNpcIndex = new int[9];

        InitData();

        // GetComponentInChildren returns the first UILabel in the hierarchy, so the skill title is
        // written to whichever label comes first under this object.
        _lbSkillName = gameObject.GetComponentInChildren<UILabel>();
        _skillNameAction = GameObject.Find("skillname_action_re");
        _skillNameAction.SetActive(false);

        // Handlers are added once here and removed in OnDestroy; every unit built later gets this
        // dispatcher.
        _bgEventDispatcher = new EventDispatcher.BattleGroupEventDispatcher();
        _bgEventDispatcher.NpcAtkEvent += OnNpcAtkComplateEvent;
        _bgEventDispatcher.NpcDefenseEvent += OnNpcDefenseComplateEvent;

       Result = -1;
    }

    /// <summary>
    /// Sorts by Index in ascending order. The range helpers rely on this, since their first list
    /// match is then the lowest slot.
    /// </summary>
    public void SortNpcList(List<VBattleNpc> list)
    {
        list.Sort(new System.Comparison<VBattleNpc>((x, y) =>
        {
            return (x.Index == y.Index) ? 0 : (x.Index > y.Index) ? 1 : -1;
        }));
    }

    /// <summary>
    /// Returns the live list itself, so callers see the removals CheckResult makes.
    /// </summary>
    public List<VBattleNpc> GetEnemyNpcList()
    {
        return EnemyNpcList;
    }

    public List<VBattleNpc> GetMyNpcList()
    {
        return MyNpcList;
    }

    // 텍스트 설정
    public void SetHiddenText()
    {
        // Hides both name panels; SetRedText and SetBlueText show them again.
        RedText.gameObject.SetActive(false);
        BlueText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the defending side's panel and passes the name and message to its VNpcText component.
    /// </summary>
    public void SetRedText(string name, string msg)
    {
        RedText.gameObject.SetActive(true);
        RedText.GetComponent<VNpcText>().SetText(name, msg);
    }

    public void SetBlueText(string name, string msg)
    {
        BlueText.gameObject.SetActive(true);
        BlueText.GetComponent<VNpcText>().SetText(name, msg);
    }
    
    // 초기화
    public void Replay()
    {
        // Destroys every active unit under this object, then the units still held in both lists,
        // so the rebuilt battle starts from empty lists.
        VBattleNpc[] _myNpc = this.gameObject.GetComponentsInChildren<VBattleNpc>();
        for (int i = 0; i < _myNpc.Length; i++)
        {
            _myNpc[i].gameObject.SetActive(false);
            Destroy(_myNpc[i].gameObject);
        }

        _myNpc = null;

        foreach (VBattleNpc npc in MyNpcList)
        {
            npc.gameObject.SetActive(false);
            Destroy(npc.gameObject);
        }

        foreach (VBattleNpc npc in EnemyNpcList)
        {
            npc.gameObject.SetActive(false);
            Destroy(npc.gameObject);
        }

        MyNpcList.Clear();
        EnemyNpcList.Clear();

        MyNpcList = null;
        EnemyNpcList = null;

        if (_gEffectAni != null)
        {
            Destroy(_gEffectAni);
        }

        // InitData resets the counters, Result and lookup tables. BattleStart then rebuilds both
        // sides from the stored data and lets the attacking side move first.
        InitData();

        // Starting again from GameDataManager's RandomSeed gives the draws the same index sequence
        // as a battle started with that seed.
        BattleStart(GameDataManager.GetInstance().RandomSeed);
    }

    /// <summary>
    /// Resets per-battle counters and rebuilds the slot tables. It does not touch the unit lists or
    /// _myNpcIndex and _enNpcIndex; the unit builders recreate those.
    /// </summary>
    private void InitData()
    {
        // 0 marks a battle in progress; the turn limit and CheckResult outcomes later set 3, 1 or
        // 2.
        Result = 0;

        _turnCount = 0;

        _myAttTrunCount = 0;
        _enAttTrunCount = 0;
        _turnFlg = 0;

        _enDieCnt = 0;
        _myDieCnt = 0;
        _enUnitCnt = 0;
        _myUnitCnt = 0;

        _isCountAttackSp = false;
        _isCountAttack = false;

        // Group of a slot is (slot + 9) % 3, with 0 read as 3; e.g. slot 5 gives 14 % 3 = 2, so it
        // sits between 2 and 8 in this order.
        _vLineIndex = new int[] { 1, 4, 7, 2, 5, 8, 3, 6, 9 };
        _vLineRevIndex = new int[] { 7, 4, 1, 8, 5, 2, 9, 6, 3 };

        // Visits group 3 first, then 2, then 1, each from its lowest slot.
        _vLineIndex1 = new int[] { 3, 6, 9, 2, 5, 8, 1, 4, 7 };
        _vLineRevIndex1 = new int[] { 9, 6, 3, 8, 5, 2, 7, 4, 1 };

        // Cross table, indexed by slot minus one.
        _cLineIndex = new List<int[]>();
        _cLineIndex.Add(new int[] { 1, 2, 4 });
        _cLineIndex.Add(new int[] { 1, 2, 3, 5 });
        _cLineIndex.Add(new int[] { 2, 3, 6 });
        _cLineIndex.Add(new int[] { 1, 4, 5, 7 });
        _cLineIndex.Add(new int[] { 2, 4, 5, 6, 8 });
        _cLineIndex.Add(new int[] { 3, 5, 6, 9 });
        _cLineIndex.Add(new int[] { 4, 7, 8 });
        _cLineIndex.Add(new int[] { 5, 7, 8, 9 });
        _cLineIndex.Add(new int[] { 6, 8, 9 });
    }
    #endregion

    #region ---------- initialize data ----------


    // 스킬 타이틀 보이기
    public void SetVisibleSkillTitle(bool flg)
    {
        // Plays the skill sound only when showing the title; hiding it is silent.
        if (flg)
        {
            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.SKILL, false);
        }
        
        _skillNameAction.gameObject.SetActive(flg);    
    }

    /// <summary>
    /// Stored only; it takes effect at the next BattleStart, Replay or AttackDataReset.
    /// </summary>
    public void SetAttackHeroData(BattleUserData attdata)
    {
        BUserData = attdata;
    }

    /// <summary>
    /// Switches the defender data to NPC army data. _isEnemyUserHero is not cleared here, so after
    /// the user overload has run, the user data still decides the defenders.
    /// </summary>
    public void SetDefanceHeroData(VoGdBattleNPC defdata)
    {
        _BattleNpcData = defdata;
        BattleArmyData = _BattleNpcData.ListBattleNPCInfo;
    }

    /// <summary>
    /// From now on, every defender setup uses SetDefanceUserHero with this data.
    /// </summary>
    public void SetDefanceHeroData(BattleUserData defdata)
    {
        _isEnemyUserHero = true;
        BUserEnemyData = defdata;
    }

    /// <summary>
    /// Destroys the attacking side's units and leaves an empty MyNpcList; the defending side stays
    /// as it is. AttackDataReset calls this before rebuilding.
    /// </summary>
    public void AttackNpcRemove(bool isViewText)
    {
        // Attacking-side units have IsEnemy false, so only those are destroyed in this pass.
        VBattleNpc[] _myNpc = this.gameObject.GetComponentsInChildren<VBattleNpc>();        
        for (int i = 0; i < _myNpc.Length; i++)
        {
            if (!_myNpc[i].IsEnemy)
            {
                _myNpc[i].gameObject.SetActive(false);
                Destroy(_myNpc[i].gameObject);
            }
        }

        _myNpc = null;

        foreach (VBattleNpc npc in MyNpcList)
        {
            npc.gameObject.SetActive(false);
            Destroy(npc.gameObject);
        }

        MyNpcList.Clear();
        MyNpcList = null;

        // Any effect still playing is destroyed along with the units.
        if (_gEffectAni != null)
        {
            Destroy(_gEffectAni);
        }

        // A fresh empty list, so code that iterates MyNpcList before the rebuild finds no units.
        MyNpcList = new List<VBattleNpc>();

        // Shows or hides the attacking side's name panel as the caller asks.
        BlueText.gameObject.SetActive(isViewText);       
    }

    /// <summary>
    /// Defending-side counterpart of AttackNpcRemove: it destroys the IsEnemy units, leaves an
    /// empty EnemyNpcList and sets the visibility of RedText.
    /// </summary>
    public void DefanceNpcRemove(bool isViewText)
    {
        VBattleNpc[] _myNpc = this.gameObject.GetComponentsInChildren<VBattleNpc>();
        for (int i = 0; i < _myNpc.Length; i++)
        {
            if (_myNpc[i].IsEnemy)
            {
                _myNpc[i].gameObject.SetActive(false);
                Destroy(_myNpc[i].gameObject);
            }
        }

        _myNpc = null;

        foreach (VBattleNpc npc in EnemyNpcList)
        {
            npc.gameObject.SetActive(false);
            Destroy(npc.gameObject);
        }

        EnemyNpcList.Clear();
        EnemyNpcList = null;

        if (_gEffectAni != null)
        {
            Destroy(_gEffectAni);
        }

        EnemyNpcList = new List<VBattleNpc>();

        RedText.gameObject.SetActive(isViewText);
    }

    /// <summary>
    /// Rebuilds only the attacking side from BUserData and keeps the surviving defenders. InitData
    /// also resets the death counts, so _enUnitCnt is recounted from the survivors to stay
    /// consistent with _enDieCnt starting again at 0. No turn starts here; Attack does that.
    /// </summary>
    public void AttackDataReset(bool isViewText = false)
    {
        AttackNpcRemove(isViewText);       
        InitData();

        SetAttackHero();   
        
        _enUnitCnt = EnemyNpcList.Count;
        _myUnitCnt = MyNpcList.Count;
       
        if (BattleArmyData != null || BUserEnemyData != null)
        {
            if (BUserData != null)
            {
                _turnCount = 0;
                _myAttTrunCount = 0;
                _enAttTrunCount = 0;
            }
        }      
    }

    /// <summary>
    /// Starts a turn with the attacking side without rebuilding units or resetting the random
    /// index. It needs BUserData and one of the two defender sources.
    /// </summary>
    public void Attack()
    {
        if (BattleArmyData != null || BUserEnemyData != null)
        {
            if (BUserData != null)
            {
                MyAttack();
            }
        }
    }

    /// <summary>
    /// Rebuilds only the defending side, with the user or NPC builder chosen by _isEnemyUserHero.
    /// Both unit counts are taken again, so CheckResult compares against the new units.
    /// </summary>
    public void DefanceDataReset(bool isViewText = false)
    {
        DefanceNpcRemove(isViewText);
        InitData();

        if (_isEnemyUserHero)
        {
            SetDefanceUserHero();
        }
        else
        {
            SetDefanceHero();
        }

        _enUnitCnt = EnemyNpcList.Count;
        _myUnitCnt = MyNpcList.Count;

        if (BattleArmyData != null || BUserEnemyData != null)
        {
            if (BUserData != null)
            {
                _turnCount = 0;
                _myAttTrunCount = 0;
                _enAttTrunCount = 0;
            }
        }
    }

    // 결과 검사
    private int CheckResult()
    {
        // Recomputes the current soldier sums, removes dead units from both lists and slot arrays,
        // and returns 1 when every defender has died, 2 when every attacker has died, else 0. If
        // both sides are wiped out in the same check, 2 is returned because it is assigned last.
        int dieIdx = 0;

        CurrentDefanceHP = 0;
        CurrentAttackHP = 0;

        for (int i = 0 ; i < EnemyNpcList.Count ; i++)
		{
            // The count is added before the death test, so a dead unit's remaining count is still
            // included in this sum.
            CurrentDefanceHP += EnemyNpcList[i].CurSolderCount;

            if (EnemyNpcList[i].IsDie)
			{
                // Each dead unit is counted only once, because it is removed from the list right
                // after.
                _enDieCnt++;

                dieIdx = EnemyNpcList[i].Index;

                // Zeroing this slot makes EnemyAttack skip it from now on, handing that turn to
                // the other side.
                for (int k = 0 ; k < _myNpcIndex.Length ; k++)
				{
                    if (dieIdx == _enNpcIndex[k])
					{
                        _enNpcIndex[k] = 0;
                    }
                }

                Destroy(EnemyNpcList[i].gameObject);
                EnemyNpcList.Remove(EnemyNpcList[i]);
                // Steps back because Remove shifted the next unit into position i.
                i--;
            }
        }

        for (int i = 0 ; i < MyNpcList.Count ; i++)
		{
            CurrentAttackHP += MyNpcList[i].CurSolderCount;

            if (MyNpcList[i].IsDie)
			{
                _myDieCnt++;

                dieIdx = MyNpcList[i].Index;

                for (int k = 0 ; k < _myNpcIndex.Length ; k++)
				{
                    if (dieIdx == _myNpcIndex[k])
					{
                        _myNpcIndex[k] = 0;
                    }
                }

                Destroy(MyNpcList[i].gameObject);
                MyNpcList.Remove(MyNpcList[i]);
                i--;
            }
        }

        int retFlg = 0;

        // Compared with the count taken at setup; e.g. 4 defenders built and 4 deaths counted give
        // 1.
        if (_enDieCnt == _enUnitCnt)
		{
		    retFlg = 1;

            if (RedText != null)
            {
                RedText.gameObject.SetActive(false);
            }
        }

        if (_myDieCnt == _myUnitCnt)
		{
		    retFlg = 2; // 공격패배
            if (BlueText != null)
            {
                BlueText.gameObject.SetActive(false);
            }
        }

        return retFlg;
    }
    #endregion

    #region ---------- battle action ---------- 
    // defense complate
    private void OnNpcDefenseComplateEvent()
    {
        // Runs once per target, after that target's reaction ends. It checks the turn limit, then
        // deaths, then whether all targets have reported. Only then does it start the next attack
        // or a counterattack, so setting a result ends the battle simply by starting nothing.
        _attNpc.VisibleTargetNpc(false);

         // #### ----  시간 체크 
        if (_turnCount > Config.BattleTurnCnt)
		{
            // Checked before CheckResult, so once the limit is passed the result is 3, even if
            // this action has just wiped out a side.
            foreach (VBattleNpc npc in EnemyNpcList)
			{
                if (npc == null)
					continue;
                npc.StopAni();
            }

            foreach (VBattleNpc npc in MyNpcList)
			{
                if (npc == null)
					continue;
                npc.StopAni();
            }

            // Draw; returning without starting another attack ends the chain.
            Result = 3;
            return;
        }

        // deffenser count
        _defenceCnt++;

        // check battle is end
        int resultFlg = 0;
        // Runs on every defense event, not only the last one, so a side wiped out by any target
        // ends the battle at once.
        resultFlg = CheckResult();
        
		// 1. 수비팀 패배
		if (resultFlg == 1)
		{
            // All defenders are dead: every animation stops and the attacking side wins with
            // Result 1.
            foreach (VBattleNpc npc in EnemyNpcList)
			{
                if (npc == null) 
					continue;
                npc.StopAni();
            }

            foreach (VBattleNpc npc in MyNpcList)
			{
                if (npc == null) 
					continue;
                npc.StopAni();
            }

            Result = 1;
            return;
        }

		// 2. 공격팀 패배
		if (resultFlg == 2)
		{
            // All attackers are dead: every animation stops and the defending side wins with
            // Result 2.
            foreach (VBattleNpc npc in EnemyNpcList)
			{
                if (npc == null) 
					continue;
                npc.StopAni();
            }

            foreach (VBattleNpc npc in MyNpcList)
			{
                if (npc == null) 
					continue;
                npc.StopAni();
            }

            Result = 2;
            return;
        }
        
        // Continues only once every target has reported; e.g. for a three-target skill the first
        // two events return here without effect, and the third one proceeds.
        if (_skillTargetNpcList == null || _skillTargetNpcList.Count == _defenceCnt)
		{
            // count attack 이면 턴을 바꿈
            if (_isCountAttack)
			{
                // End of a counterattack: _turnFlg goes back to the side that struck first, and
                // the counter state is cleared.
                if (_turnFlg == 1)
				{
                    _turnFlg = 2;
                }
                else if (_turnFlg == 2)
				{
                    _turnFlg = 1;
                }

                _tempNpc = null;
                _countAttNpc = null;

                _isCountAttack = false;
            }

            // A target that resisted or countered and is still alive strikes back. The original
            // attacker is kept in _tempNpc and becomes the counter's only target in DoAction;
            // _turnFlg is flipped later, in OnNpcAtkComplateEvent.
            if (_skillTargetNpcList != null && _countAttNpc != null && !_countAttNpc.IsDie)
            {
                InitNpc();

                _isCountAttackSp = true;
                _isCountAttack = true;
                _tempNpc = _attNpc;
                _attNpc = _countAttNpc;
                _attNpc.IsAttackNpc = true;
                // The counter unit's attack raises NpcAtkEvent, which leads back into DoAction.
                _attNpc.DoNpcAction();
            }
            else if (_turnFlg == 2)
            {
                // The side that did not just act goes next: _turnFlg 2 means the defending side
                // acted, so the attacking side follows.
                MyAttack();
            }
            else if (_turnFlg == 1)
            {
                EnemyAttack();
            }
        }
    }

    // attack complate
    private void OnNpcAtkComplateEvent()
    {
        // Runs when the acting unit's attack animation ends. For SkillEffect_16, and only when
        // NPCBattleMultiUserData is null and ScreenChange is not 19, it plays the Animation on the
        // object named battlePlayMap.
        if (_heroSkill.EffectName == "SkillEffect_16" &&
            UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null &&
            GameDataManager.GetInstance().ScreenChange != 19)
        {
            GameObject.Find("battlePlayMap").GetComponent<Animation>().Play();
        }

        // During a counterattack the striking unit belongs to the other side, so _turnFlg is
        // flipped for target selection and damage; OnNpcDefenseComplateEvent flips it back.
        if (_isCountAttack)
		{
            if (_turnFlg == 1)
			{
                _turnFlg = 2;
            }
            else if (_turnFlg == 2)
			{
                _turnFlg = 1;
            }
        }

        // Clears the defense counter and target list before DoAction builds the new list.
        _defenceCnt = 0;
        _skillTargetNpcList = null;
        DoAction(_attNpc);
    }

    /// <summary>
    /// BattleStart
    /// </summary>
    public void BattleStart(int rand)
    {
        // Sets the first random index; every roll in this battle uses consecutive indices from
        // here.
        _rndSeedIndex = rand;  // Seed 

        // Builds both sides, so the data setters have to run before this call.
        SetNPC();

        // Without attacker data, or without any defender data, no turn starts and the units just
        // stand.
        if (BattleArmyData != null || BUserEnemyData != null)
        {
            if (BUserData != null)
            {
                _turnCount = 0;
                _myAttTrunCount = 0;
                _enAttTrunCount = 0;
                // The attacking side always moves first, starting from slot 1 of its order.
                MyAttack();
            }
        }
    }

    private void InitNpc()
    {
        // Clears the per-action values on every unit of both sides: damage, heal, statuses, the
        // attacker flag and the skill name. NPCAddEffect is reset only when it is already 0, so
        // any non-zero add-effect stays in place.
        foreach (VBattleNpc npc in MyNpcList)
        {
            npc.Damag = 0;
            npc.Heal = 0;
            npc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.None;
            npc.NPCAttackStatus = (int)Enums.NPCAttackStatus.None;

            if (npc.NPCAddEffect == 0)
            {
                npc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
            }

            npc.IsAttackNpc = false;
            npc.SkillAttackName = string.Empty;
        }

        foreach (VBattleNpc npc in EnemyNpcList)
        {
            npc.Damag = 0;
            npc.Heal = 0;
            npc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.None;
            npc.NPCAttackStatus = (int)Enums.NPCAttackStatus.None;

            if (npc.NPCAddEffect == 0)
            {
                npc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
            }

            npc.IsAttackNpc = false;
            npc.SkillAttackName = string.Empty;
        }
    }

    private void MyAttack()
    {
        // Picks the next slot of the attacking side and starts its attack. Each call uses up one
        // slot, even an empty one.
        if (_isResult)
		{
            return;
        }

        _isCountAttackSp = false;
        _skillTargetNpcList = null;

        // Wraps around after the ninth slot.
        if (_myAttTrunCount == _myNpcIndex.Length)
		{
            _myAttTrunCount = 0;
        }

        // An empty slot passes the turn to the defending side. E.g. with units only in slots 1 and
        // 3, the attacking side gives up its move whenever the counter reaches slot 2.
        if (_myNpcIndex[_myAttTrunCount] == 0)
		{
            _myAttTrunCount++;
            EnemyAttack();
            return;
        }

        if (_myNpcIndex[_myAttTrunCount] > 0)
		{
            // Marks the attacking side as acting; the range helpers and DoActionSetting read this.
            _turnFlg = 1;

            foreach (VBattleNpc npc in MyNpcList)
			{
                if (npc.Index == _myNpcIndex[_myAttTrunCount])
				{
                    // Loads the hero, skill and soldier first, so that DoAction and PlaySkillTitle
                    // read this unit's data.
                    SetHeroSkill(npc);
                    npc.VisibleTargetNpc(true);
                    StartCoroutine(mAttack(npc));
                    break;
                }
            }
        }
    }

    private IEnumerator mAttack(VBattleNpc npc)
    { 		
		// Waits 0.3 s, then clears per-action values, advances the shared turn count and this
		// side's counter, and lets the unit act. If the result panel is open, nothing happens and
		// the chain stops.
		if (!IsOpenResultPanel)
		{
            yield return new WaitForSeconds(0.3f);
            InitNpc();

            _turnCount++;
            _myAttTrunCount++;

            _attNpc = npc;
            npc.IsAttackNpc = true;

            // sp 
            if (GameDataManager.GetInstance().ScreenChange != 19 &&
                    UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null &&
                    npc.FightingSpirit >= 100 &&
                    npc.StunCount == 0)
            {
                // A full bar (spirit at least 100) and no stun trigger the hero skill, which shows
                // the title before acting. When NPCBattleMultiUserData is set or ScreenChange is
                // 19, the unit always makes a normal action.
                npc.IsSkillAttack = true;
                StartCoroutine(PlaySkillTitle(npc));
            }
            else
            {
                npc.IsSkillAttack = false;

                npc.DoNpcAction();
            }

        }
    }

    private void EnemyAttack()
    {
        // Mirror of MyAttack for the defending side; empty slots hand the turn back to MyAttack.
        if (_isResult)
		{
            return;
        }

        _isCountAttackSp = false;
        _skillTargetNpcList = null;

        if (_enAttTrunCount == _enNpcIndex.Length)
		{
            _enAttTrunCount = 0;
        }

        if (_enNpcIndex[_enAttTrunCount] == 0)
		{
            _enAttTrunCount++;
            MyAttack();
            return;
        }

        if (_enNpcIndex[_enAttTrunCount] > 0)
		{
            // Marks the defending side as acting, so the range helpers pick targets from
            // MyNpcList.
            _turnFlg = 2;

            foreach (VBattleNpc npc in EnemyNpcList)
			{
                if (npc.Index == _enNpcIndex[_enAttTrunCount])
				{
                    SetHeroSkill(npc);
                    npc.VisibleTargetNpc(true);
                    StartCoroutine(eAttack(npc));
                    break;
                }
            }
        }
    }

    private IEnumerator eAttack(VBattleNpc npc)
    {
		// Mirror of mAttack, advancing the defending side's counter.
		if (!IsOpenResultPanel)
		{
            yield return new WaitForSeconds(0.3f);
            InitNpc();

            _turnCount++;
            _enAttTrunCount++;

            _attNpc = npc;
            npc.IsAttackNpc = true;

            if (GameDataManager.GetInstance().ScreenChange != 19 &&
                    UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null && 
                    npc.FightingSpirit >= 100 &&
                    npc.StunCount == 0)
			{
                
                npc.IsSkillAttack = true;

                StartCoroutine(PlaySkillTitle(npc));
            }
            else
            {
                 npc.IsSkillAttack = false;

                npc.DoNpcAction();
            }
        }
    }

    private IEnumerator SetInterval(float time, VBattleNpc mNpc)
    {
        // Delayed form of the immediate branch at the end of DoAction. After the wait, it shows
        // the per-target effects, lets each target react, grants spirit and triggers the full-bar
        // effect, using _skillTargetNpcList as it is at that moment.
        yield return new WaitForSeconds(time);

        _isTargetNpcOwnMyNpc = false;
        foreach (VBattleNpc npc in _skillTargetNpcList)
        {
            if (npc != null)
            {
                NpcEffect(npc, mNpc);

                npc.DoNpcAction();
            }
        }

        if (!_isTargetNpcOwnMyNpc && !_isSkillAttack && mNpc.IsSprite == 1 && !_isCountAttackSp)
        {
            // A normal attack that did not include its own unit adds 34 spirit to a unit that has
            // spirit; from 0, three such attacks reach 102 and unlock the skill.
            mNpc.FightingSpirit += 34;
        }

        if (mNpc.FightingSpirit >= 100)
        {
            _attNpc.VisibleTargetNpc(false);

            // Full bar: the target marker is hidden and the ready effect plays on the acting unit.
            mNpc.PlayNpcEffect("SkillEffect_50");
        }
    }

    private void SetHeroSkill(VBattleNpc mNpc)
    {
        // Three data sources: enemy user heroes and attacking-side heroes read BattleHeroData,
        // while NPC defenders read BattleNpcHeroData.
        if (mNpc.IsEnemy)
        {
            if (BUserEnemyData != null)
            {
                _hero = GameDataManager.GetInstance().GetHeroData(mNpc.BattleHeroData.HeroId);
                _heroSkill = mNpc.BattleHeroData.SkillData;
                _heroSolder = GameDataManager.GetInstance().GetSolderData(mNpc.BattleHeroData.SoldierID);
            }
            else
            {
                _hero = GameDataManager.GetInstance().GetHeroData(mNpc.BattleNpcHeroData.EHeroID);
                // A skill id of 0 is replaced with 28 and written back into the unit's data, so
                // later turns read 28 directly.
                if (mNpc.BattleNpcHeroData.ESkillID == 0)
                {
                    mNpc.BattleNpcHeroData.ESkillID = 28;
                }
                _heroSkill = GameDataManager.GetInstance().GetSkillData(mNpc.BattleNpcHeroData.ESkillID);
                _heroSolder = GameDataManager.GetInstance().GetSolderData(mNpc.BattleNpcHeroData.ESoldierID);
            }
        }
        else
        {
            _hero = GameDataManager.GetInstance().GetHeroData(mNpc.BattleHeroData.HeroId);
            _heroSkill = mNpc.BattleHeroData.SkillData;
            _heroSolder = GameDataManager.GetInstance().GetSolderData(mNpc.BattleHeroData.SoldierID);
        }
    }

    private void DoAction(VBattleNpc mNpc)
    {
        // Resolves one action of mNpc. It picks the skill and targets, plays the effect, rolls
        // critical and avoidance, fills in damage and heals through DoActionSetting, then lets
        // targets react, at once or after SetInterval. Every exit either starts a target's
        // reaction or, with no targets, the next attack, because the turn continues only from
        // those.
        _attTargetNpc = null;
        _countAttNpc = null;

        InitNpc();

        // Below 100 spirit, the soldier's basic skill replaces the hero skill; it reads
        // _heroSolder as left by the last SetHeroSkill call.
        if (mNpc.FightingSpirit < 100)
        {
            _heroSkill = GameDataManager.GetInstance().GetSkillData(_heroSolder.ESkillID);
            _isSkillAttack = false;
        }
        else
        {
            _isSkillAttack = true;
        }

        mNpc.IsSkillAttack = _isSkillAttack;

        int myRangeId = 0;
        int eRangeId = 0;

        eRangeId = _heroSkill.EnemyRangeID;
        myRangeId = _heroSkill.ArmyRange;

        // During a counterattack, the only target is the unit that struck first.
        if (_isCountAttack)
		{
            _skillTargetNpcList = null;
            _skillTargetNpcList = new List<VBattleNpc>();
            _skillTargetNpcList.Add(_tempNpc);
            _attTargetNpc = _tempNpc;
        }
		else
		{
            // GetSkillRangeNpc also sets _attTargetNpc for ranges that have a main target.
            _skillTargetNpcList = GetSkillRangeNpc(eRangeId, myRangeId, mNpc);
        }
		
        // Visual effects run for hero skills, type-2 skills, skill idx 46 and a few named effects.
        // PlayEffect has to come after the targets are chosen, because it reads _attTargetNpc and
        // _skillTargetNpcList.
        if (_isSkillAttack ||
            _heroSkill.ESkillTypeID == 2 ||
            _heroSkill.idx == 46 ||
            _heroSkill.EffectName == "SkillEffect_46" ||
            (_heroSkill.ESkillTypeID == 3 && _heroSkill.EffectName =="SkillEffect_9"))
		{		
            if (UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null &&
                GameDataManager.GetInstance().ScreenChange != 19)
			{
                PlayEffect();
            }
        }

        _myAddHp = 0;
        _myAddSP = 0;
        _enDownSP = 0;
        _damage = 0;

        // Per-action values copied from the skill before the per-target settings read them.
        _skillSuccessRate = _heroSkill.SuccessRate; // 스킬 발동 확률
        _sRate = _heroSkill.EnemyAddEffectRate; // 스킬 추가 효과 발동 확률
        _eRound = _heroSkill.EnemyRoundCount;
        _myRound = _heroSkill.ArmyRoundCount;
        _myAddSP = (int)_heroSkill.ArmySpiritUpValue;
        _enDownSP = (int)_heroSkill.EnemySpiritDownValue;

        // ArmySpiritUpID 13 sets the spirit gain to the main target's current spirit;
        // DoActionSetting then writes that value to the acting unit.
        if (_heroSkill.ArmySpiritUpID == 13)
        {
            if (_attTargetNpc != null)
            {
                _myAddSP = _attTargetNpc.FightingSpirit;
            }
        }

        // Config objects used in the heal formula below.
        VoGdSoldierStatConfig solderConfig = GameDataManager.GetInstance().GetSolderStatConfig();
        VoGdBattleConfig battleConfig = GameDataManager.GetInstance().GetBattleConfig();        

        // 자신의 체력회복, 자신의 보병체력회복, 자신의 궁병체력회복, 자신의 기병체력회복
        if (_heroSkill.ArmySoldierCountUpID == 1 || 
            _heroSkill.ArmySoldierCountUpID == 2 ||
            _heroSkill.ArmySoldierCountUpID == 12)
        {
            // Heal for ArmySoldierCountUpID 1, 2 or 12: (SumMagicAttack + TitelLevel*MagicAttack)
            // * (1 + 0.01*AttBuff) * 0.2 * (DefaultInt + 0.1*SumInt) * 0.01, times (1 + title
            // damage rate), (1 + magic increase rate), (1 + FightingSpirit*IncreaseMagicRate*0.1)
            // and (1 + research term), truncated. The three branches differ only in where
            // SumMagicAttack is read.
            int resarch20 = 0;
            float resarch20Val = 0f;
            // The research term applies only to formation 6, and a negative Research20 counts as
            // 0.
            if (mNpc.FormationId == 6)
            {
                resarch20 = mNpc.Research20;

                if (resarch20 < 0)
                {
                    resarch20 = 0;
                }

                resarch20Val = mNpc.Research20MagicAttackRate;
            }

            if (mNpc.IsEnemy)
            {
                if (BUserEnemyData != null)
                {
                    // E.g. SumMagicAttack 100, TitelLevel 0, AttBuff 0, DefaultInt 100, SumInt 0,
                    // with all rates and spirit at 0: 100 * 1 * 0.2 * 1 = 20 soldiers healed.
                    _myAddHp = (int)(((mNpc.BattleHeroData.SumMagicAttack + mNpc.TitelLevel * solderConfig.MagicAttack) * (1d + 0.01 * mNpc.AttBuff) * 
                        0.2 * ((mNpc.DefaultInt + mNpc.SumInt * 0.1) * 0.01)) * 
                        (1 + mNpc.AttMagicPlayTitleLvDemageRate) * (1 + mNpc.MagicAttacIncreaseRate) * 
                        (1d + mNpc.FightingSpirit * battleConfig.IncreaseMagicRate * 0.1) * (1 + resarch20 * resarch20Val));
                }
                else
                {
                    _myAddHp = (int)(((mNpc.BattleNpcHeroData.SumMagicAttack + mNpc.TitelLevel * solderConfig.MagicAttack) * (1d + 0.01 * mNpc.AttBuff) *
                        0.2 * ((mNpc.DefaultInt + mNpc.SumInt * 0.1) * 0.01)) * 
                        (1 + mNpc.AttMagicPlayTitleLvDemageRate) * (1 + mNpc.MagicAttacIncreaseRate) * 
                        (1d + mNpc.FightingSpirit * battleConfig.IncreaseMagicRate * 0.1) * (1 + resarch20 * resarch20Val));
                }
            }
            else
            {
                _myAddHp = (int)(((mNpc.BattleHeroData.SumMagicAttack + mNpc.TitelLevel * solderConfig.MagicAttack) * (1d + 0.01 * mNpc.AttBuff) *
                    0.2 * ((mNpc.DefaultInt + mNpc.SumInt * 0.1) * 0.01)) *
                    (1 + mNpc.AttMagicPlayTitleLvDemageRate) * (1 + mNpc.MagicAttacIncreaseRate) * 
                    (1d + mNpc.FightingSpirit * battleConfig.IncreaseMagicRate * 0.1) * (1 + resarch20 * resarch20Val));
            }
        }

        // IDs 11, 13 and 14 make _myAddHp a loss of 15%, 20% or 30% of the acting unit's current
        // count, truncated, which the allied branch applies; e.g. 1000 soldiers with ID 13 gives
        // -200.
        if (_heroSkill.ArmySoldierCountUpID == 11)
        {
            _myAddHp = -(int)(mNpc.CurSolderCount * 0.15);
        }

        if (_heroSkill.ArmySoldierCountUpID == 13)
        {
            _myAddHp = -(int)(mNpc.CurSolderCount * 0.20);
        }

        if (_heroSkill.ArmySoldierCountUpID == 14)
        {
            _myAddHp = -(int)(mNpc.CurSolderCount * 0.3);
        }

        // critical
        _isCritical = false;
        float rnd = 0.0f;

        // Critical roll, drawn for every action before any avoidance roll.
        rnd = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);

        if (mNpc.CriticalRate >= rnd)
        {
            mNpc.NPCAttackStatus = (int)Enums.NPCAttackStatus.Critical;
            mNpc.SetStatus();

            _isCritical = true;
        }
        // ==================== critical 

        // 공격스킬일때만..
        if (_heroSkill.ESkillTypeID == 1 || _heroSkill.ESkillTypeID == 2) 
        {
            // For skill types 1 and 2 with a main target, one success roll covers the whole
            // action. Type 2 may then be resisted or countered, and both types may be evaded. Each
            // of these outcomes cuts the targets down to the main target, lets it react and
            // returns without applying damage.
            if (_attTargetNpc != null)
            {
                bool isSkillPlay = false;
                
                rnd = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);

                if (_skillSuccessRate >= rnd)
                {
                    isSkillPlay = true;
                }

                // A failed success roll leaves the acting unit's spirit untouched, unlike
                // resistance, counter and evasion below.
                if (!isSkillPlay)
                {
                    _skillTargetNpcList = new List<VBattleNpc>();
                    _skillTargetNpcList.Add(_attTargetNpc);
                    _attTargetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.SkillAttackFail;
                    _attTargetNpc.DoNpcAction();
                    return;
                }
            
                // Resistance and counter apply only outside a counterattack and to a target
                // without damage-over-time; a stunned target neither resists nor counters.
                if (_heroSkill.ESkillTypeID == 2 && !_isCountAttackSp &&
                        _attTargetNpc.DotCount == 0)
                {
                    // 적패시브 : 저항
                    rnd = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
                    if (_attTargetNpc.ResistRate >= rnd && _attTargetNpc.StunCount == 0) // 스턴상태이면 저항하지 않는다.
					{
                        if (_isSkillAttack)
						{
                            // A blocked hero skill still empties the acting unit's spirit bar.
                            mNpc.FightingSpirit = 0;
                            mNpc.SFEffectVisible(false);
                        }

                        _skillTargetNpcList = null;
                        _skillTargetNpcList = new List<VBattleNpc>();
                        _skillTargetNpcList.Add(_attTargetNpc);
                        _attTargetNpc.NPCAttackStatus = (int)Enums.NPCAttackStatus.Resistance;
                        // Setting _countAttNpc makes OnNpcDefenseComplateEvent start a
                        // counterattack by this unit once it has reacted.
                        _countAttNpc = _attTargetNpc;
                        _attTargetNpc.SkillAttackName = string.Empty;

                        // Active close-formation and protection counts grow by one; counts at 0
                        // stay at 0.
                        if (_countAttNpc.CFormationCount > 0)
                        {
                            _countAttNpc.CFormationCount += 1;
                        }

                        if (_countAttNpc.ProtectionCount > 0)
                        {
                            _countAttNpc.ProtectionCount += 1;
                        }

                        _attTargetNpc.DoNpcAction();

                        return;
                    }
                    // 적패시브 : 반격 
                    rnd = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
                    // The counter roll is drawn only when resistance failed. A counter also marks
                    // the acting unit with isAvartAttack.
                    if (_attTargetNpc.CountAttackRate >= rnd && _attTargetNpc.StunCount == 0)
					{
                        if (_isSkillAttack)
						{
                            mNpc.FightingSpirit = 0;
                            mNpc.SFEffectVisible(false);
                        }

                        mNpc.isAvartAttack = true;

                        _skillTargetNpcList = null;                        
                        _skillTargetNpcList = new List<VBattleNpc>();
                        _skillTargetNpcList.Add(_attTargetNpc);
                        _attTargetNpc.NPCAttackStatus = (int)Enums.NPCAttackStatus.Counterattack;
                        _attTargetNpc.SkillAttackName = string.Empty;
                        _countAttNpc = _attTargetNpc;

                        if (_countAttNpc.CFormationCount > 0)
                        {
                            _countAttNpc.CFormationCount += 1;
                        }

                        if (_countAttNpc.ProtectionCount > 0)
                        {
                            _countAttNpc.ProtectionCount += 1;
                        }

                        _attTargetNpc.DoNpcAction();
                        return;
                    }
                }

                // 적패시브 : 회피
                rnd = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
                // Evasion applies to skill types 1 and 2 and does not set _countAttNpc, so no
                // counterattack follows.
                if (_attTargetNpc.EvasionRate >= rnd && _attTargetNpc.StunCount == 0)
				{
                    if (_isSkillAttack)
					{
                        mNpc.FightingSpirit = 0;
                        mNpc.SFEffectVisible(false);
                    }

                    _skillTargetNpcList = null;
                    _skillTargetNpcList = new List<VBattleNpc>();
                    _skillTargetNpcList.Add(_attTargetNpc);
                    _attTargetNpc.SkillAttackName = string.Empty;
                    _attTargetNpc.NPCAttackStatus = (int)Enums.NPCAttackStatus.Avert;

                    _attTargetNpc.DoNpcAction();

                    return;
                }
            }
        }

        // Opposing targets are handled before allied ones, because the damage branch may set
        // _myAddHp (drain, ArmySoldierCountUpID 9) and _enDownSP, which the allied branch then
        // reads. With _turnFlg 1 the opposing units are the IsEnemy ones; with 2 they are not.
        if (_turnFlg == 1)
		{
            foreach (VBattleNpc npc in _skillTargetNpcList)
			{
                if (npc != null && npc.IsEnemy)
				{
                    DoActionSetting(npc, mNpc);    
                }
            }

            foreach (VBattleNpc npc in _skillTargetNpcList)
            {
                if (npc != null && !npc.IsEnemy)
                {
                    DoActionSetting(npc, mNpc);
                }
            }
        }

        if (_turnFlg == 2)
        {
            if (_skillTargetNpcList == null)
                return;

            foreach (VBattleNpc npc in _skillTargetNpcList)
            {
                if (npc != null && !npc.IsEnemy)
				{
                    DoActionSetting(npc, mNpc);
                }
            }

            foreach (VBattleNpc npc in _skillTargetNpcList)
			{
                if (npc != null && npc.IsEnemy)
				{
                    DoActionSetting(npc, mNpc);
                }
            }
        }

		// sp        
		if (_isSkillAttack)
		{
			if (!_isCountAttack)
			{				
				// A hero skill empties the spirit bar unless ArmySpiritUpID is 7, 13, 23 or 24.
				// For those IDs, DoActionSetting sets the unit's spirit to _myAddSP when the unit
				// is among its own targets.
				if (!(_heroSkill.ArmySpiritUpID == 7 ||
					_heroSkill.ArmySpiritUpID == 13 ||
					_heroSkill.ArmySpiritUpID == 23 ||
					_heroSkill.ArmySpiritUpID == 24))
				{
					mNpc.FightingSpirit = 0;
				}
			}
		}

        // target Npc is empty
        if (_skillTargetNpcList != null)
        {
            // With no targets no defense event will arrive, so the next attack is started here
            // directly.
            if (_skillTargetNpcList.Count == 0)
			{
                _attNpc.VisibleTargetNpc(false);

                if (_turnFlg == 1)
				{
                    EnemyAttack();
                    return;
                }
                else if (_turnFlg == 2)
				{
                    MyAttack();
                    return;
                }
            }
             
            // hp post
            if (_heroSkill.EffectName == "SkillEffect_1" || _heroSkill.EffectName == "SkillEffect_9")
            {
                // Effects with travel time delay the reactions: 0.14 s for SkillEffect_1 and
                // SkillEffect_9, 1.3 s for SkillEffect_21, 0.3 s for SkillEffect_15.
                StartCoroutine(SetInterval(0.14f, mNpc));
            }
            else if (_heroSkill.EffectName == "SkillEffect_21")
            {
                StartCoroutine(SetInterval(1.3f, mNpc));
            }
            else if (_heroSkill.EffectName == "SkillEffect_15")
            {
                StartCoroutine(SetInterval(0.3f, mNpc));
            }
            else
            {
                // Immediate path; it does the same steps as SetInterval without the wait.
                _isTargetNpcOwnMyNpc = false;
            	
				foreach (VBattleNpc npc in _skillTargetNpcList)
				{
				    if (npc != null)
					{
				        NpcEffect(npc, mNpc);
				        npc.DoNpcAction();
				    }
				}		
            	
                if (!_isTargetNpcOwnMyNpc && !_isSkillAttack && mNpc.IsSprite == 1 && !_isCountAttackSp)
                {
                    mNpc.FightingSpirit += 34;
                }
					    
                // 자신에게 특기 시전
                if (mNpc.FightingSpirit >= 100)
				{
                    _attNpc.VisibleTargetNpc(false);

                    mNpc.PlayNpcEffect("SkillEffect_50");
                }
            }
        }

        // Counter mode ends with this action; the early returns above leave it for MyAttack or
        // EnemyAttack to clear.
        _isCountAttackSp = false;
    }

    // 이펙트 타이밍
    private void NpcEffect(VBattleNpc npc, VBattleNpc mNpc)
    {
        // Adds per-target extra effects after DoActionSetting has written the statuses. It also
        // sets _isTargetNpcOwnMyNpc when the target is the acting unit on its own side.
        if (_turnFlg == 1 && !npc.IsEnemy)
        {
            // SkillEffect_41 plays on allied targets that have a non-zero defense status, an
            // attack status of 0 and a non-zero add-effect.
            if (_heroSkill.EffectName == "SkillEffect_41" && 
                    npc.NPCDefanceStatus != 0 && 
                    npc.NPCAttackStatus == 0 && 
                    npc.NPCAddEffect != 0 && 
                    UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null)
            {
                npc.PlayNpcEffect("SkillEffect_41");
            }

            if (npc.Index == mNpc.Index)
            {
                _isTargetNpcOwnMyNpc = true;
            }
        }

        if (_turnFlg == 1 && !npc.IsEnemy && npc.Index != mNpc.Index )
        {
            // SkillEffect_11 plays SkillEffect_43 on such allied targets.
            if (_heroSkill.EffectName == "SkillEffect_11" && 
                    npc.NPCDefanceStatus != 0 && 
                    npc.NPCAttackStatus == 0 &&
                    npc.NPCAddEffect != 0 &&
                    UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null)
            {
                npc.PlayNpcEffect("SkillEffect_43");
            }

            if (npc.Index == mNpc.Index)
            {
                _isTargetNpcOwnMyNpc = true;
            }
        }

        if (_turnFlg == 2 && npc.IsEnemy)
        {
            if (_heroSkill.EffectName == "SkillEffect_41" && 
                    npc.NPCDefanceStatus != 0 && 
                    npc.NPCAttackStatus == 0 &&
                    npc.NPCAddEffect != 0 &&
                    UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null)
            {
                npc.PlayNpcEffect("SkillEffect_41");
            }

            if (npc.Index == mNpc.Index)
            {
                _isTargetNpcOwnMyNpc = true;
            }
        }

        // The remaining effects are skipped while BattleInfo.NPCBattleMultiUserData is set.
        if (UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData != null)
        {
            return;
        }
        
        // Each of these named effects repeats on a target that has a non-zero defense status and
        // an attack status of 0; SkillEffect_44 also needs an add-effect, and SkillEffect_47 needs
        // a DotCount above 0.
        if (_heroSkill.EffectName == "SkillEffect_31" && 
                npc.NPCDefanceStatus != 0 &&
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_31");
        }

        if (_heroSkill.EffectName == "SkillEffect_32" && 
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_32");
        }

        if (_heroSkill.EffectName == "SkillEffect_34" && 
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_34");
        }

        if (_heroSkill.EffectName == "SkillEffect_36" && 
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_36");
        }

        if (_heroSkill.EffectName == "SkillEffect_40" && 
                npc.NPCDefanceStatus != 0 &&
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_40");
        }

        if (_heroSkill.EffectName == "SkillEffect_43" && 
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0)
        {
            npc.PlayNpcEffect("SkillEffect_43");
        }

        if (_heroSkill.EffectName == "SkillEffect_44" &&
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0 && 
                npc.NPCAddEffect != 0)
        {
            npc.PlayNpcEffect("SkillEffect_44");
        }

        if (_heroSkill.EffectName == "SkillEffect_47" &&
                npc.NPCDefanceStatus != 0 && 
                npc.NPCAttackStatus == 0 &&
                npc.DotCount > 0)
        {
            npc.PlayNpcEffect("SkillEffect_47");
        }

        // Ongoing add-effects get their own markers: protection, close formation and stun, with
        // the stun marker skipped for SkillEffect_36 and SkillEffect_7.
        if (npc.NPCAddEffect == (int)Enums.NPCAddEffect.Protection)
        {
            npc.PlayNpcEffect("SkillEffect_5");
        }
        
        if (npc.NPCAddEffect == (int)Enums.NPCAddEffect.CloseFormation)
        {
            npc.PlayNpcEffect("SkillEffect_8");
        }
        
        if (npc.NPCAddEffect == (int)Enums.NPCAddEffect.Stun &&
                _heroSkill.EffectName != "SkillEffect_36" &&
                _heroSkill.EffectName != "SkillEffect_7" &&
                npc.NPCAddEffect != 0)
        {
            npc.PlayNpcEffect("SkillEffect_51");
        }

        // SkillEffect_28, or skill idx 28, plays SkillEffect_0 on every target.
        if(_heroSkill.EffectName == "SkillEffect_28" || _heroSkill.idx == 28)
        {
            npc.PlayNpcEffect("SkillEffect_0");
        }

    }

    private void DoActionSetting(VBattleNpc targetNpc, VBattleNpc mNpc)
    {
        // Writes the outcome of the current action into one target. setNpcFlg is true while the
        // attacking side acts, so targetNpc.IsEnemy == setNpcFlg picks out opposing targets, which
        // get damage, stun, damage-over-time and spirit loss. Allied targets, the acting unit
        // included, get buffs, cleanses, spirit and _myAddHp.
        bool setNpcFlg = false;
        float rndNo = 0.0f;

        targetNpc.AttSkillId = _heroSkill.idx;

        // 공격이면...
        if (_heroSkill.ESkillTypeID == 3 || _heroSkill.ESkillTypeID == 4)
        {
            // Skill types 3 and 4 roll success once per target, allies included, whereas DoAction
            // rolls once per action for types 1 and 2.
            bool isSkillPlay = false;
            
            rndNo = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
            if (_skillSuccessRate >= rndNo)
            {
                isSkillPlay = true;
            }

            if (!isSkillPlay)
            {
                targetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.SkillAttackFail;// 리얼타임
                return;
            }
        }

        if (_turnFlg == 1)
        {
            setNpcFlg = true;
        }

        // target == mynpc
        if (targetNpc.IsEnemy == setNpcFlg)
        {
            // 리얼타임
            if (_heroSkill != null)
            {
                // SkillEffect_2 is shown as SkillEffect_14 when it carries a stun.
                if (_heroSkill.EffectName == "SkillEffect_2" && _heroSkill.EnemyAddEffectID == 1)
                {
                    targetNpc.SkillAttackName = "SkillEffect_14";
                }
                else if (_heroSkill.EffectName == "SkillEffect_2" && _heroSkill.EnemyAddEffectID == 0)
                {
                    targetNpc.SkillAttackName = "SkillEffect_2";
                }
                else
                {
                    targetNpc.SkillAttackName = _heroSkill.EffectName;
                }
            }

            // stun
            if (_heroSkill.EnemyAddEffectID == 1) 
            {
                // Stun roll. Success sets StunCount to the skill's enemy round count; failure
                // clears the add-effect, and for SkillEffect_1 also the skill name.
                rndNo = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
                if (_sRate >= rndNo)
                {
                    targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.Stun;
                    targetNpc.StunCount = _eRound;
                    targetNpc.SkillAttackName = _heroSkill.EffectName;
                }
                else
                {
                    targetNpc.NPCAddEffect = 0;

                    if (_heroSkill.EffectName == "SkillEffect_1") // 지진
                    {
                        targetNpc.SkillAttackName = string.Empty;
                    }
                }
            }
            // burning, poison
            if (_heroSkill.EnemyAddEffectID == 3 || _heroSkill.EnemyAddEffectID == 7) 
            {
                // Roll for burning or poison (add-effect 3 or 7). Success records the type and
                // sets DotCount to the enemy round count.
                rndNo = GameDataManager.GetInstance().GetRandom(_rndSeedIndex ++);
                if (_sRate >= rndNo)
                {
                    targetNpc.DotType = _heroSkill.EnemyAddEffectID;
                    targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.Dot;
                    targetNpc.DotCount = _eRound;
                }
                else
				{
                    targetNpc.NPCAddEffect = 0;
                }
            }

            // real time
            // 진형공격, 일반공격, 마법공격
            if (_heroSkill.ESkillTypeID == 1 || _heroSkill.ESkillTypeID == 2 || _heroSkill.ESkillTypeID == 3) 
            {
                targetNpc.DamageType = _heroSkill.ESkillTypeID;
                
				// Three components, each drawn with its own random index, weighted by the skill's
				// BattleFormationDamage, NormalDamage and MagicDamage. The order of the three
				// calls fixes which index each one gets.
				int skillAtt = SingleBattleLogic.GetInstance().GetSkillAttDemage(mNpc, targetNpc, _rndSeedIndex ++);
                int physicAtt = SingleBattleLogic.GetInstance().GetPhysicalAttDemage(mNpc, targetNpc, _rndSeedIndex ++);
                int elementAtt = SingleBattleLogic.GetInstance().GetElementAttDemage(mNpc, targetNpc, _rndSeedIndex ++);

                _damage = (int)(skillAtt * _heroSkill.BattleFormationDamage + physicAtt * _heroSkill.NormalDamage + elementAtt * _heroSkill.MagicDamage);

                // 0 is turned into -1 because the block below applies the damage only when it is
                // non-zero.
                if (_damage == 0) // skill damag가 0이면 공격이 안되는 버그 해결
				{
                    _damage = -1;
                }
            }

            // 독공격
            if (_heroSkill.ESkillTypeID == 4)
            {
                targetNpc.DamageType = 4;
            }

            // 반감
            if (_heroSkill.EnemyDamageID == 19) 
            {
                // Halving truncates toward zero; e.g. -1 gives 0, which is again replaced by -1.
                _damage = (int)(_damage * 0.5f);

                if (_damage == 0)
				{
                    _damage = -1;
                }
            }

            // 크리티컬
            if (_isCritical)
            {
                // Critical adds half the damage, truncated: 101 becomes 151, and -1 stays -1
                // because half of it truncates to 0.
                int crt = (int)(_damage * 0.5f);
                _damage += crt;
            }

            // sp 다운 
            targetNpc.DecFightingSpirit = 0; // 리얼타임

            // SpiritDownID 14 removes all of the target's spirit; _enDownSP is set to minus its
            // current value, so the block below takes it to 0.
            if (_heroSkill.EnemySpiritDownID == 14) 
            {
                targetNpc.DecFightingSpirit = -targetNpc.FightingSpirit;
                _enDownSP = -targetNpc.FightingSpirit;
            }

            // 데미지가 있으면...
            if (_damage != 0)
			{
                // sp 수동스킬
                if (_heroSkill.ArmySpiritUpID != 13 &&
                    targetNpc.IsSprite == 1 &&
                    _heroSkill.ESkillTypeID == 2 &&
                    !_isCountAttackSp &&
                    _attTargetNpc.Index == targetNpc.Index)
                {
                    // The main target of a type-2 hit gains 34 spirit if it has spirit, except
                    // during counterattacks and with ArmySpiritUpID 13.
                    targetNpc.FightingSpirit += 34;
                }

                // A skill whose SkillDamage is 0 still records a normal defense, but with 0
                // damage.
                if (_heroSkill.SkillDamage == 0.0f)
				{
                    _damage = 0;
                }

                targetNpc.Damag = _damage;
                targetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.NormalDefance;
            }

            // ArmySoldierCountUpID 9 turns the damage into _myAddHp for the allied targets handled
            // afterwards. If the target's count plus the damage is 0 or less, the gain is the
            // target's whole count; otherwise it is the damage with its sign flipped. E.g. 300
            // soldiers and -120 damage give +120; -500 gives +300.
            if (_heroSkill.ArmySoldierCountUpID == 9)
            {
                // Active Skill
                if (targetNpc.IsProtection)
                {
                    // Protection reduces the drained amount to 40% of the recorded damage.
                    int dmg = (int)(targetNpc.Damag * 0.4f);
                    
                    if ((targetNpc.CurSolderCount + dmg) <= 0)
                    {
                        _myAddHp = targetNpc.CurSolderCount;
                    }
                    else
                    {
                        _myAddHp = -dmg;
                    }
                }                
                else if (targetNpc.IsCloseFormation)
                {
                    if (targetNpc.DamageType == 1 || targetNpc.DamageType == 2)
                    {
                        // Close formation scales damage types 1 and 2 by 0.00001 before draining;
                        // other damage types leave _myAddHp as it was.
                        int clfDmg = (int)(targetNpc.Damag * 0.00001f);

                        if ((targetNpc.CurSolderCount + clfDmg) <= 0)
                        {
                            _myAddHp = targetNpc.CurSolderCount;
                        }
                        else
                        {
                            _myAddHp = -clfDmg;
                        }
                    }
                }
                else
                {
                    if ((targetNpc.CurSolderCount + _damage) <= 0)
                    {
                        _myAddHp = targetNpc.CurSolderCount;
                    }
                    else
                    {
                        _myAddHp = -_damage;
                    }                
                }

                // A gain of 0 is raised to 1.
                if (_myAddHp == 0)
                {
                    _myAddHp = 1;
                }
            }

            // sp ----
            if (_enDownSP != 0)
			{
                // 리얼타임
                targetNpc.DecFightingSpirit = _enDownSP;

                // The spirit change is added and floored at 0; e.g. spirit 50 with -30 leaves 20,
                // and with -80 leaves 0. Units without spirit only get the status.
                if (targetNpc.IsSprite == 1)
				{
                    int sp = (targetNpc.FightingSpirit + _enDownSP);

                    if (sp <= 0)
					{
                        targetNpc.FightingSpirit = 0;
                    }
					else
					{
                        targetNpc.FightingSpirit = sp;
                    }
                }

                targetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.MagicDefance;
            }

            // defence panic
            if (_damage != 0 && _enDownSP != 0)
			{
                // Damage together with spirit loss gets the combined status, replacing the
                // statuses set above.
                targetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.MagicPlusNormalDefance;
            }
        }
		// mynpc heal
		else
        {
            // close formation
            if (_heroSkill.ArmyAddEffect == 4)
			{
                // Allied branch. ArmyAddEffect 4 and 5 start close formation or protection for the
                // skill's ally round count; 8, 9 and 10 remove stun, damage-over-time or both, and
                // stop their animations.
                targetNpc.IsCloseFormation = true;
                targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.CloseFormation;
                targetNpc.CFormationCount = _myRound;
            }

            // protection
            if (_heroSkill.ArmyAddEffect == 5)
			{
                targetNpc.IsProtection = true;
                targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.Protection;
                targetNpc.ProtectionCount = _myRound;
            }

            if (_heroSkill.ArmyAddEffect == 8 && targetNpc.StunCount > 0)
			{
                targetNpc.StunCount = 0;
                targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
                targetNpc.StunAniDisable();
            }

            if (_heroSkill.ArmyAddEffect == 9 && targetNpc.DotCount > 0)
			{
                targetNpc.DotCount = 0;
                targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
                targetNpc.DotAniDisable();
            }

            if (_heroSkill.ArmyAddEffect == 10) // 무력상태해제
            {
                if (targetNpc.StunCount > 0)
				{
                    targetNpc.StunCount = 0;
                    targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
                    targetNpc.StunAniDisable();
                }
                if (targetNpc.DotCount > 0)
				{
                    targetNpc.DotCount = 0;
                    targetNpc.NPCAddEffect = (int)Enums.NPCAddEffect.None;
                    targetNpc.DotAniDisable();
                }
            }

            // === spririt addition
            if (targetNpc.Index == mNpc.Index)
            {
                // Acting unit. For ArmySpiritUpID 13, 7 or 23 (and 24 below), a hero skill sets
                // spirit to _myAddSP instead of emptying it; a normal type-2 attack adds 34.
                if (targetNpc.IsSprite == 1) // sp calc
				{
                    if (_heroSkill.ArmySpiritUpID == 13 || // sp reset
                       _heroSkill.ArmySpiritUpID == 7 ||
                       _heroSkill.ArmySpiritUpID == 23)
                    {
                        if (targetNpc.IsSkillAttack)
						{
                            targetNpc.FightingSpirit = 0;
                            // Spirit is set to _myAddSP, not added to, and IncFightingSpirit
                            // records the same value.
                            targetNpc.FightingSpirit = _myAddSP; 
                            targetNpc.IncFightingSpirit = _myAddSP;
                        }
                    }
                    else
                    {
                        // sp 수동스킬
                        if (!_isSkillAttack && _heroSkill.ESkillTypeID == 2 && !_isCountAttackSp)
                        {
                            targetNpc.FightingSpirit += 34;
                        }

                        if (_heroSkill.ArmySpiritUpID == 24)
                        {
                            if (targetNpc.IsSkillAttack)
                            {
                                targetNpc.FightingSpirit = 0;
                                targetNpc.FightingSpirit = _myAddSP;
                                targetNpc.IncFightingSpirit = _myAddSP;
                            }
                        }
                    }                    
                }
            }
            else // sp calc
            {
                // Other allies with spirit gain _myAddSP unless ArmySpiritUpID is 13, 7 or 23.
                targetNpc.IncFightingSpirit = 0;

                if (targetNpc.IsSprite == 1)
				{
                    if (_heroSkill.ArmySpiritUpID != 13 && 
                            _heroSkill.ArmySpiritUpID != 7 && 
                            _heroSkill.ArmySpiritUpID != 23)
                    {
                        targetNpc.FightingSpirit += _myAddSP;
                        targetNpc.IncFightingSpirit = _myAddSP;
                    }                      
                }
            }

            // == heal or curehp
            targetNpc.Heal = _myAddHp; // setstatus

            // The soldier count is clamped to 0..MaxSolderCount; e.g. 900 of 1000 healed by 250
            // gives 1000, and 100 with -200 gives 0.
            int t = targetNpc.CurSolderCount + _myAddHp;

            if (t > targetNpc.MaxSolderCount)
			{
                targetNpc.CurSolderCount = targetNpc.MaxSolderCount;
            }
			else if (t < 0)
			{
                targetNpc.CurSolderCount = 0;
            }
			else
			{
                targetNpc.CurSolderCount = t;
            }

            // heal
            targetNpc.NPCDefanceStatus = (int)Enums.NPCDefanceStatus.Heal;
        }
    }

    private IEnumerator PlaySkillTitle(VBattleNpc npc)
    {  
		// Shows the skill title, waits for it, then lets the unit act. If the result panel opens
		// during the 1.2 s wait, the unit does not act and the chain stops.
		if (!IsOpenResultPanel)
		{
            yield return new WaitForSeconds(0.1f);

            // Reads the _heroSkill that SetHeroSkill loaded for this unit.
            string skillName = GetSkillName(_heroSkill.Name);

            if (_turnFlg == 1)
			{
                _lbSkillName.text = skillName;
                _skillNameAction.SetActive(true);
                // The panel's scale follows the screen aspect ratio divided by 1.5; e.g. 1920x1080
                // gives 1.778 / 1.5 ≈ 1.185.
                _skillNameAction.transform.localScale = new Vector3((float)(Screen.width) / Screen.height / 1.5f, (float)(Screen.width) / Screen.height / 1.5f, 1.0f);
                _lbSkillName.transform.localScale = new Vector3(skillNameLabelSize, skillNameLabelSize, 1.0f);
                _skillNameAction.gameObject.GetComponent<Animation>().Play();
            }
            else // 대조군
			{
                _lbSkillName.text = skillName;
                _skillNameAction.SetActive(true);
                // For the defending side, both the panel and the label are mirrored in x, so the
                // label's two flips cancel and its text is not mirrored.
                _skillNameAction.transform.localScale = new Vector3(-((float)(Screen.width) / Screen.height / 1.5f), (float)(Screen.width) / Screen.height / 1.5f, 1.0f);
                _lbSkillName.transform.localScale = new Vector3(-skillNameLabelSize, skillNameLabelSize, 1.0f);
                _skillNameAction.gameObject.GetComponent<Animation>().Play();
            }

            EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.SKILL, false);

            yield return new WaitForSeconds(1.2f);

            if (!IsOpenResultPanel)
			{
                npc.DoNpcAction();
            }
        }
    }

    private string GetSkillName(string name)
    {
        // Fixed lookup from skill name keys to display titles; any key that is not listed shows
        // Default Skill.
        switch (name)
        {
            case "MAG_0001" : return "Assault"; 
            case "MAG_0002" : return "Total Assault"; 
            case "MAG_0003" : return "Horizontal Slash"; 
            case "MAG_0004" : return "Raging Blow"; 
            case "MAG_0005" : return "Invincible Defense"; 
            case "MAG_0006" : return "Piercing Attack"; 
            case "MAG_0007" : return "Rear Ambush"; 
            case "MAG_0008" : return "Super Defense"; 
            case "MAG_0009" : return "Savage Assault"; 
            case "MAG_0010" : return "Crushing Blow"; 
            case "MAG_0011" : return "Morale Boost"; 
            case "MAG_0012" : return "Enemy Conversion Tactic"; 
            case "MAG_0013" : return "Standard Attack"; 
            case "MAG_0014" : return "Total Assault 2"; 
            case "MAG_0015" : return "Thunderous Cry"; 
            case "MAG_0016" : return "Fierce Blow"; 
            case "MAG_0017" : return "Full-Scale Attack"; 
            case "MAG_0018" : return "Spread Rumors"; 
            case "MAG_0019" : return "Wrath of Sacrifice"; 
            case "MAG_0020" : return "Bitter Assault"; 
            case "MAG_0021" : return "Judgment of the Heavens"; 
            case "MAG_0022" : return "Continuous Piercing Attack"; 
            case "MAG_0023" : return "Continuous Assault"; 
            case "MAG_0024" : return "Continuous Enemy Conversion Attack"; 
            case "MAG_0025" : return "Continuous Wrath of Sacrifice"; 
            case "MAG_0026" : return "Continuous Full-Scale Attack"; 
            case "MAG_0027" : return "Continuous Fierce Blow"; 
            case "MAG_0038" : return "Powerful Piercing Attack"; 
            case "MAG_0040" : return "Powerful Assault"; 
            case "MAG_0048" : return "City Wall Attack"; 
            case "MAG_0049" : return "Cry of the Heavens"; 
            case "MAG_0050" : return "Super Defense 2"; 
            case "MAG_0051" : return "Invincible Defense 2"; 
            case "MAG_0052" : return "Total Assault 3"; 
            case "MAG_0053" : return "Enemy Conversion Attack 2"; 
            case "MAG_0055" : return "Judgment of the Heavens 2"; 
            case "MAG_0058" : return "Holy Aid"; 
            case "MAG_0072" : return "Piercing Attack 2"; 
            case "MAG_0074" : return "Continuous Piercing Attack 2"; 
            case "MAG_0075" : return "Continuous Horizontal Slash"; 
            case "MAG_0076" : return "Continuous Total Assault"; 
            case "MAG_0077" : return "Continuous Total Assault 2"; 
            case "MAG_0078" : return "Continuous Total Assault 3"; 
            case "MAG_0079" : return "Continuous Super Defense"; 
            case "MAG_0080" : return "Continuous Spread Rumors"; 
            case "MAG_0081" : return "Bitter Assault 2";    
            case "MAG_0082" : return "Continuous Super Defense 2"; 
            case "MAG_0083" : return "Horizontal Spread of Rumors"; 
            case "MAG_0084" : return "Rampant Spread of Rumors"; 
            case "MAG_0085" : return "Spread Rumors 2"; 
            case "MAG_0086" : return "Continuous Invincible Defense 2"; 
            case "MAG_0087" : return "Deadly Poison Attack"; 
            case "MAG_0088" : return "Continuous Deadly Poison Attack"; 
            case "MAG_0089" : return "Deadly Poison Attack 2"; 
            case "MAG_0090" : return "Continuous Deadly Poison Attack"; 
            case "MAG_0095" : return "Cry of the Heavens 2"; 
            case "MAG_0097" : return "Continuous Morale Boost 2"; 
            case "MAG_0099" : return "Continuous Enhanced Piercing Attack"; 
            case "MAG_0100" : return "Continuous Enhanced Assault"; 
            case "MAG_0101" : return "Continuous Enhanced Enemy Conversion"; 
            case "MAG_0102" : return "Continuous Sacrifice 2"; 
            case "MAG_0103" : return "Continuous Full-Scale Attack 2"; 
            case "MAG_0104" : return "Continuous Fierce Blow 2"; 
            case "MAG_0105" : return "City Wall Attack 2"; 
            default : return "Default Skill";
        }
    }   
    #endregion

    #region ---------- effect ---------- 
    private void PlayEffect()
    {
        // Creates the visual for _heroSkill.EffectName after removing any previous effect objects.
        // Most effects start at the acting unit's slot position and, when the main target is on
        // the opposing side, tween toward it; x scale is negated while the defending side acts.
        // Effects 1, 9, 15, 17 and 21 create nothing without a main target.
        if (_gEffectAni1 != null)
        {
            Destroy(_gEffectAni1);
            _gEffectAni1 = null;
        }

        Destroy(_gEffectAni);
        _gEffectAni = null;

        // attVcp keeps this near-zero default when no branch sets a destination.
        int[] attPos = null;
        Vector3 attVcp = new Vector3(0.01f, 0.01f, 0.01f);

        if (_heroSkill.EffectName == "SkillEffect_1")
        {
            if (_attTargetNpc == null)
            {
                return;
            }

            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);
            // Offset from the acting unit's slot position by -50 in x and -40 in y, at z -6.
            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            // Whichever finishes first, the tk2d animation callback or the tween callback,
            // destroys the effect object.
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_1_02");

            if (_turnFlg == 1)
			{
                _gEffectAni.transform.localScale = new Vector3(300f, 300f, 1f);

                // Enemy battled
                if (_attTargetNpc.IsEnemy)
				{
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x + 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    // TweenPosition calls the method named in callWhenFinished on eventReceiver,
                    // which is this object; the string must match one of the Oneffect_ methods
                    // below.
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_1_2EffectComplate1";
                }
            }

            if (_turnFlg == 2)
			{
                _gEffectAni.transform.localScale = new Vector3(-300f, 300f, 1f);

                // My battled
                if (!_attTargetNpc.IsEnemy)
				{
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x - 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_1_2EffectComplate2";
                }
            }
        }
        if (_heroSkill.EffectName == "SkillEffect_9")
        {
            if (_attTargetNpc == null)
            {
                return;
            }

            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);

            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_9");

            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(300f, 300f, 1f);

                if (_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x + 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_9EffectComplate1";
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(-300f, 300f, 1f);

                if (!_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x - 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_9EffectComplate2";
                }
            }
        }
        if (_heroSkill.EffectName == "SkillEffect_11")
        {
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffectAni_11_02"));
            _gEffectAni.transform.parent = this.transform;
            // SkillEffect_11 uses a fixed spot that does not depend on side or target.
            _gEffectAni.gameObject.transform.localPosition = new Vector3(-60f, 0f, -6.0f);
            _gEffectAni.gameObject.transform.localScale = new Vector3(300f, 300f, 1f);
            _gEffectAni.GetComponentInChildren<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.GetComponentInChildren<tk2dAnimatedSprite>().Play("SkillEffect_11_02");
        }

        if (_heroSkill.EffectName == "SkillEffect_15")
        {
            if (_attTargetNpc == null)
            {
                return;
            }

            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);

            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_15_1");

            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(300f, 300f, 1f);

                if (_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x + 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_9EffectComplate1";
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(-300f, 300f, 1f);

                if (!_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x - 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_9EffectComplate2";
                }
            }
        }

        if (_heroSkill.EffectName == "SkillEffect_17")
        {
            if (_attTargetNpc == null)
            {
                return;
            }

            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);
            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_17_1");

            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(300f, 600f, 1f);

                // Enemy battled
                if (_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x + 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_1_2EffectComplate1";
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(-300f, 600f, 1f);

                // My battled
                if (!_attTargetNpc.IsEnemy)
                {
                    attVcp = new Vector3(_attTargetNpc.transform.localPosition.x - 40f, _attTargetNpc.transform.localPosition.y - 40f, -6f);
                    TweenPosition.Begin(_gEffectAni.gameObject, 0.2f, attVcp).eventReceiver = this.gameObject;
                    _gEffectAni.gameObject.SetActive(true);
                    TweenPosition _gEffectAni1TW = _gEffectAni.gameObject.GetComponent<TweenPosition>();
                    _gEffectAni1TW.callWhenFinished = "Oneffect_1_2EffectComplate2";
                }
            }
        }

        if (_heroSkill.EffectName == "SkillEffect_21")
        {
            if (_attTargetNpc == null)
            {
                return;
            }

            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            // SkillEffect_21 appears on the main target itself, with a full-size overlay in
            // _gEffectAni1 that EffectPlayCompleteDoing removes together with it.
            attVcp = new Vector3(_attTargetNpc.transform.localPosition.x - 40f, _attTargetNpc.transform.localPosition.y - 40f, -7f);
            
            _gEffectAni.gameObject.transform.localPosition = attVcp;

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_21_1");
            _gEffectAni.transform.localScale = new Vector3(400f, 400f, 1f);

            _gEffectAni1 = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffectAni_21_2"));
            _gEffectAni1.transform.parent = this.transform;
            _gEffectAni1.transform.localPosition = new Vector3(0, 0, -10f);            
            _gEffectAni1.transform.localScale = new Vector3(3500f, 3500f, 1f);
            _gEffectAni1.GetComponent<Animation>().Play();
        }

        if (_heroSkill.EffectName == "SkillEffect_29")
        {
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_29");

            // SkillEffect_29 starts at x ±115, on the y of the first opposing target's slot, and
            // tweens over 0.4 s to x ±400.
            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(250f, 250f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (npc.IsEnemy)
                    {
                        attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, npc.Index);
                        attVcp = new Vector3(400, npc.transform.localPosition.y - 40f, -6f);
                        _gEffectAni.gameObject.transform.localPosition = new Vector3(115, attPos[1] - 40, -6.0f);
                        break;
                    }
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(-250f, 250f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (!npc.IsEnemy)
                    {
                        attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, npc.Index);
                        attVcp = new Vector3(-400f, npc.transform.localPosition.y - 40f, -6f);
                        _gEffectAni.gameObject.transform.localPosition = new Vector3(-115, attPos[1] - 40, -6.0f);
                        break;
                    }
                }
            }

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.SetActive(true);
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play(_heroSkill.EffectName);
            TweenPosition.Begin(_gEffectAni.gameObject, 0.4f, attVcp);
        }

        if (_heroSkill.EffectName == "SkillEffect_30")
        {
            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_30");

            // SkillEffect_30 tweens over 0.3 s toward each opposing target in list order, 50 units
            // past its x, at y -56.
            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(-350f, 350f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (npc.IsEnemy)
                    {
                        attVcp = new Vector3(npc.transform.localPosition.x + 50f, -56.0f, -6.0f);
                        TweenPosition.Begin(_gEffectAni.gameObject, 0.3f, attVcp);
                        _gEffectAni.gameObject.SetActive(true);
                        _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play(_heroSkill.EffectName);
                    }
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(350f, 350f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (!npc.IsEnemy)
                    {
                        attVcp = new Vector3(npc.transform.localPosition.x - 50f, -56.0f, -6.0f);
                        TweenPosition.Begin(_gEffectAni.gameObject, 0.3f, attVcp);
                        _gEffectAni.gameObject.SetActive(true);
                        _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play(_heroSkill.EffectName);
                    }
                }
            }
        }

        if (_heroSkill.EffectName == "SkillEffect_53")
        {
            attPos = GameDataManager.GetInstance().GetBattlePlayNpcPos(_turnFlg, _attNpc.Index);
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni.gameObject.transform.localPosition = new Vector3(attPos[0] + -50, attPos[1] - 40, -6.0f);

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_53");

            // Same pattern as SkillEffect_30, with a scale of 120.
            if (_turnFlg == 1)
            {
                _gEffectAni.transform.localScale = new Vector3(-120f, 120f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (npc.IsEnemy)
                    {
                        attVcp = new Vector3(npc.transform.localPosition.x + 50f, -56.0f, -6.0f);
                        TweenPosition.Begin(_gEffectAni.gameObject, 0.3f, attVcp);
                        _gEffectAni.gameObject.SetActive(true);
                        _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play(_heroSkill.EffectName);
                    }
                }
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.transform.localScale = new Vector3(120f, 120f, 1f);

                foreach (VBattleNpc npc in _skillTargetNpcList)
                {
                    if (!npc.IsEnemy)
                    {
                        attVcp = new Vector3(npc.transform.localPosition.x - 50f, -56.0f, -6.0f);
                        TweenPosition.Begin(_gEffectAni.gameObject, 0.3f, attVcp);
                        _gEffectAni.gameObject.SetActive(true);
                        _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play(_heroSkill.EffectName);
                    }
                }
            }
        }
        
        // SkillEffect_46 uses two objects at the same point; only the first has the completion
        // callback, which destroys both.
        if (_heroSkill.EffectName == "SkillEffect_46")
        {
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;

            _gEffectAni1 = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni1.transform.parent = this.transform;

            if (_turnFlg == 1)
            {
                _gEffectAni.gameObject.transform.localPosition = new Vector3(227f, -80f, -6.0f);
                _gEffectAni.gameObject.transform.localPosition = new Vector3(227f, -80f, -6.0f);
                _gEffectAni1.gameObject.transform.localPosition = new Vector3(227f, -80f, -6.0f);
                _gEffectAni1.gameObject.transform.localPosition = new Vector3(227f, -80f, -6.0f);
            }

            if (_turnFlg == 2)
            {
                _gEffectAni.gameObject.transform.localPosition = new Vector3(-227, -80f, -6.0f);
                _gEffectAni.gameObject.transform.localPosition = new Vector3(-227, -80f, -6.0f);
                _gEffectAni1.gameObject.transform.localPosition = new Vector3(-227, -80f, -6.0f);
                _gEffectAni1.gameObject.transform.localPosition = new Vector3(-227, -80f, -6.0f);
            }

            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_46");
            _gEffectAni1.gameObject.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_46_1");
        }
        
        if (_heroSkill.EffectName == "SkillEffect_13")
        {
            // SkillEffect_13 is a full-size effect centered on this object.
            _gEffectAni = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
            _gEffectAni.transform.parent = this.transform;
            _gEffectAni.transform.localPosition = new Vector3(0, 0, -10f);
            _gEffectAni.transform.localScale = new Vector3(3500f, 3500f, 1f);
            _gEffectAni.gameObject.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = EffectPlayCompleteDoing;
            _gEffectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_13_2");
        }
    }

    /// <summary>
    /// Reached only through the callWhenFinished string set in PlayEffect, so renaming it breaks
    /// the cleanup without any compile error.
    /// </summary>
    private void Oneffect_1_2EffectComplate1()
    {
        Destroy(_gEffectAni);
        _gEffectAni = null;
    }

    private void Oneffect_1_2EffectComplate2()
    {
        Destroy(_gEffectAni);
        _gEffectAni = null;
    }
    
    /// <summary>
    /// Also reached only by name, from the SkillEffect_9 and SkillEffect_15 tweens.
    /// </summary>
    private void Oneffect_9EffectComplate1()
    {
        Destroy(_gEffectAni);
        _gEffectAni = null;
    }

    private void Oneffect_9EffectComplate2()
    {
        Destroy(_gEffectAni);
        _gEffectAni = null;
    }  
    
    // 종료
    private void EffectPlayCompleteDoing(tk2dAnimatedSprite ani, int index)
    {
        // tk2d completion callback for the main effect. It also removes the secondary object,
        // which has no callback of its own.
        if (_gEffectAni1 != null)
        {
            Destroy(_gEffectAni1);
            _gEffectAni1 = null;
        }

        Destroy(_gEffectAni);
        _gEffectAni = null;
    }
    #endregion
    
    #region ---------- main action ---------- 
    /**
     * 타겟 찾기
     */ 
    private VBattleNpc GetTurnTargetNpc(VBattleNpc npc)
    {        
        // Finds the main target on the opposing side: first the lowest slot in the acting unit's
        // group {c, c+3, c+6}; if that group is empty, the first opposing unit in the fallback
        // order, which starts at group 3 for an actor in group 3 and at group 1 otherwise. Returns
        // null when the opposing side is empty. E.g. an actor in slot 5 checks 2, 5, 8, then 1, 4,
        // 7, 3, 6, 9.
        int lineIdx = 0;

        // 적 찾기
        if (_turnFlg == 1)
        {            
            for (int i = 0 ; i < _vLineIndex.Length ; i++)
            {
                if (npc.Index == _vLineIndex[i])
                {
                    // (Index + 9) % 3 maps slots 1, 4, 7 to 1 and 2, 5, 8 to 2; slots 3, 6, 9 give
                    // 0, which is read as 3.
                    lineIdx = (_vLineIndex[i] + 9) % 3;

                    if (lineIdx == 0)
					{
                        lineIdx = 3;                        
                    }

                    for (int j = 0 ; j < EnemyNpcList.Count ; j++)
					{
                        if (EnemyNpcList[j].Index == lineIdx)
                        {
                            return EnemyNpcList[j];
                        }
                    }
                    for (int j = 0 ; j < EnemyNpcList.Count ; j++)
                    {
                        if (EnemyNpcList[j].Index == (lineIdx + 3))
                        {
                            return EnemyNpcList[j];
                        }
                    }
                    for (int j = 0 ; j < EnemyNpcList.Count ; j++)
                    {
                        if (EnemyNpcList[j].Index == (lineIdx + 6))
                        {
                            return EnemyNpcList[j];
                        }
                    }
                }
            }

            // lineIdx still holds the actor's group here, and it selects the fallback order.
            int[] tmpIndex = null;
            
            if (lineIdx == 3)
            {
                tmpIndex = _vLineIndex1;
            }
            else
            {
                tmpIndex = _vLineIndex;
            }

            for (int i = 0 ; i < tmpIndex.Length ; i++)
            {             
                for (int j = 0 ; j < EnemyNpcList.Count ; j++)
                {
                    if (EnemyNpcList[j].Index == tmpIndex[i])
                    {
                        // The inner searches return the lowest present slot of that group, which
                        // is the unit just found, because the order visits each group from its
                        // lowest slot.
                        lineIdx = (tmpIndex[i] + 9) % 3;

                        if (lineIdx == 0)
                        {
                            lineIdx = 3;
                        }

                        for (int k = 0 ; k < EnemyNpcList.Count ; k++)
                        {
                            if (EnemyNpcList[k].Index == lineIdx)
                            {
                                return EnemyNpcList[k];
                            }
                        }
                        for (int k = 0 ; k < EnemyNpcList.Count ; k++)
                        {
                            if (EnemyNpcList[k].Index == (lineIdx + 3))
                            {
                                return EnemyNpcList[k];
                            }
                        }
                        for (int k = 0 ; k < EnemyNpcList.Count ; k++)
                        {
                            if (EnemyNpcList[k].Index == (lineIdx + 6))
                            {
                                return EnemyNpcList[k];
                            }
                        }
                    }
                }
            }
        }

        // 내 유닛
        lineIdx = 0;
        // The same search over the attacking side, used while the defending side acts.
        if (_turnFlg == 2)
        {            
            for (int i = 0 ; i < 9 ; i++)
            {
                if (npc.Index == _vLineIndex[i])
                {
                    lineIdx = (_vLineIndex[i] + 9) % 3;

                    if (lineIdx == 0)
                    {
                        lineIdx = 3;
                    }

                    for (int j = 0 ; j < MyNpcList.Count ; j++)
                    {
                        if (MyNpcList[j].Index == lineIdx)
                        {
                            return MyNpcList[j];
                        }
                    }
                    for (int j = 0 ; j < MyNpcList.Count ; j++)
                    {
                        if (MyNpcList[j].Index == (lineIdx + 3))
                        {
                            return MyNpcList[j];
                        }
                    }
                    for (int j = 0 ; j < MyNpcList.Count ; j++)
                    {
                        if (MyNpcList[j].Index == (lineIdx + 6))
                        {
                            return MyNpcList[j];
                        }
                    }
                }
            }

            int[] tmpIndex = null;

            if (lineIdx == 3)
            {
                tmpIndex = _vLineIndex1;
            }
            else
            {
                tmpIndex = _vLineIndex;
            }

            for (int i = 0 ; i < tmpIndex.Length ; i++)
            {
                for (int j = 0 ; j < MyNpcList.Count ; j++)
                {
                    if (MyNpcList[j].Index == tmpIndex[i])
                    {
                        lineIdx = (tmpIndex[i] + 9) % 3;

                        if (lineIdx == 0)
                        {                            
                            lineIdx = 3;
                        }

                        for (int k = 0 ; k < MyNpcList.Count ; k++)
                        {
                            if (MyNpcList[k].Index == lineIdx)
                            {
                                return MyNpcList[k];
                            }
                        }
                        for (int k = 0 ; k < MyNpcList.Count ; k++)
                        {
                            if (MyNpcList[k].Index == (lineIdx + 3))
                            {
                                return MyNpcList[k];
                            }
                        }
                        for (int k = 0 ; k < MyNpcList.Count ; k++)
                        {
                            if (MyNpcList[k].Index == (lineIdx + 6))
                            {
                                return MyNpcList[k];
                            }
                        }                            
                    }
                }
            }
        }

        return null;
    }

    // 2검사 
    private void SkillRangeID2Check(List<VBattleNpc> ret, int ln)
    {
        // enemy
        if (_turnFlg == 1)
        {
            // Adds every opposing unit in group ln (slots ln, ln+3, ln+6) in list order.
            for (int j = 0 ; j < EnemyNpcList.Count ; j++)
			{
                if (EnemyNpcList[j].Index == ln ||
                    EnemyNpcList[j].Index == (ln + 3) ||
                    EnemyNpcList[j].Index == (ln + 6))
                {
                    ret.Add(EnemyNpcList[j]);
                }
            }            
        }

        // my
        if (_turnFlg == 2)
        {
            for (int j = 0 ; j < MyNpcList.Count ; j++)
            {
                if (MyNpcList[j].Index == ln || 
                    MyNpcList[j].Index == (ln + 3) ||
                    MyNpcList[j].Index == (ln + 6))
                {
                    ret.Add(MyNpcList[j]);
                }
            }
        }
    }

    private void GetSkill2RangeNpc(List<VBattleNpc> ret)
    {
        // Group range: the whole opposing group that matches the actor's group or, if that one is
        // empty, the group of the first opposing unit in the fallback order.
        int lineIdx = 0;
        lineIdx = CheckNpcVLine(_attNpc);

        int[] tmpIndex = null;

        if (lineIdx == 3)
        {
            tmpIndex = _vLineIndex1;
        }
        else 
        {
            tmpIndex = _vLineIndex;
        }

        if (lineIdx > 0)
        {
            SkillRangeID2Check(ret, lineIdx);
        }

        // Targets were found in the actor's group, so the fallback is not needed.
        if (ret.Count > 0)
        {
            return;
        }
        
        List<VBattleNpc> vNpcList = null;

        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }
        else
        {
            vNpcList = MyNpcList;
        }

        for (int i = 0 ; i < tmpIndex.Length ; i++)
        {
            // Stops adding once one group has been taken; the outer loop keeps running but does
            // nothing more.
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == tmpIndex[i])
                    {
                        lineIdx = (tmpIndex[i] + 9) % 3;

                        if (lineIdx == 0)
                        {
                            lineIdx = 3;
                        }
                        
                        SkillRangeID2Check(ret, lineIdx);                        
                        break;
                    }
                }
            }
        }
    }
    
    private void GetSkill3RangeNpc(List<VBattleNpc> ret)
    {
        // Row range: the first opposing unit in the actor's group decides the row (slots 1-3, 4-6
        // or 7-9), and every opposing unit in that row is added. E.g. an actor in slot 2 with
        // opponents in 5 and 6: group 2 first gives slot 5, row 2, so 5 and 6 are added.
        List<VBattleNpc> vNpcList;
        
        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }
        else
        {
            vNpcList = MyNpcList;
        }

        int lineIdx = CheckNpcVLine(_attNpc);
        int hLineIdx = 0;

        if (lineIdx == 1)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 1 || npc.Index == 4 || npc.Index == 7)
                {
                    // For group 1, (Index + 2) / 3 turns slots 1, 4, 7 into rows 1, 2, 3; the
                    // other groups use +1 and +0 to the same end.
                    hLineIdx = ((npc.Index + 2) / 3);
                    break;
                }
            }        
        }
        
        if (lineIdx == 2)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 2 || npc.Index == 5 || npc.Index == 8)
                {
                    hLineIdx = ((npc.Index + 1) / 3);
                    break;
                }
            }        
        }
        
        if (lineIdx == 3)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 3 || npc.Index == 6 || npc.Index == 9)
                {
                    hLineIdx = (npc.Index / 3);
                    break;
                }
            }        
        }
        
        if (hLineIdx == 1)
        {            
            for (int i = 0; i < vNpcList.Count; i++)
            {
                if (vNpcList[i].Index == 1 || vNpcList[i].Index == 2 || vNpcList[i].Index == 3)
                {
                    ret.Add (vNpcList[i]);
                }
            }
        }
        if (hLineIdx == 2)
        {
            for (int i = 0 ; i < vNpcList.Count ; i++)
            {
                if (vNpcList[i].Index == 4 || vNpcList[i].Index == 5 || vNpcList[i].Index == 6)
                {
                    ret.Add(vNpcList[i]);
                }
            }
        }
        if (hLineIdx == 3)
        {
            for (int i = 0 ; i < vNpcList.Count ; i++)
            {
                if (vNpcList[i].Index == 7 || vNpcList[i].Index == 8 || vNpcList[i].Index == 9)
                {
                    ret.Add(vNpcList[i]);
                }
            }
        }

        int[] tmpIndex = null;

        if (lineIdx == 3)
        {
            tmpIndex = _vLineIndex1;
        }
        else
        {
            tmpIndex = _vLineIndex;
        }

        // Fallback when the actor's group held no opponent: the first opponent in search order
        // decides the row.
        for (int i = 0 ; i < tmpIndex.Length ; i++)
        {
            if (ret.Count > 0)
            {
                break;
            }

            // line index
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == tmpIndex[i])
                {
                    lineIdx = (tmpIndex[i] + 9) % 3;

                    if (lineIdx == 0)
                    {                        
                        lineIdx = 3;
                    }
                    if (lineIdx == 1)
                    {
                        hLineIdx = ((tmpIndex[i] + 2) / 3);
                    }
                    if (lineIdx == 2)
                    {
                        hLineIdx = ((tmpIndex[i] + 1) / 3);
                    }
                    if (lineIdx == 3)
                    {
                        hLineIdx = (tmpIndex[i] / 3);
                    }
                    
                    if (hLineIdx == 1)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 1 || vNpcList[j].Index == 2 || vNpcList[j].Index == 3)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    
                    if (hLineIdx == 2)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 4 || vNpcList[j].Index == 5 || vNpcList[j].Index == 6)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    
                    if (hLineIdx == 3)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 7 || vNpcList[j].Index == 8 || vNpcList[j].Index == 9)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    private void GetSkill4RangeNpc(List<VBattleNpc> ret)
    {
        // Cross range: the first opposing unit in the actor's group is the center, and the units
        // on its _cLineIndex entry are added. E.g. an actor in slot 3 with opponents in 5, 6 and
        // 9: group 3 gives slot 6, and entry {3, 5, 6, 9} adds 5, 6 and 9.
        List<VBattleNpc> vNpcList;
        
        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }
        else
        {
            vNpcList = MyNpcList;
        }

        int lineIdx = CheckNpcVLine(_attNpc);
        int cLineIdx = 0;

        if (lineIdx == 1)
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 1 || npc.Index == 4 || npc.Index == 7)
                {
                    cLineIdx = npc.Index;                    
                    break;
                }
            }
        }

        if (lineIdx == 2)
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 2 || npc.Index == 5 || npc.Index == 8)
                {
                    cLineIdx = npc.Index;
                    break;
                }
            }
        }

        if (lineIdx == 3)
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 3 || npc.Index == 6 || npc.Index == 9)
                {
                    cLineIdx = npc.Index;
                    break;
                }
            }
        }

        if (cLineIdx > 0)
        {
            foreach (int j in _cLineIndex[cLineIdx - 1])
			{
                foreach (VBattleNpc npc in vNpcList)
				{
                    if (j == npc.Index)
					{
                        ret.Add(npc);
                    }
                }
            }
        }

        // 두번쨰 공격
        if (ret.Count == 0)
        {
            // Reached only when the actor's group held no opponent, since a center that is found
            // always adds itself. The center is then the first opponent in search order.
            int[] tmpIndex = null;

            if (lineIdx == 3)
            {
                tmpIndex = _vLineIndex1;
            }
            else
            {
                tmpIndex = _vLineIndex;
            }

            for (int i = 0 ; i < tmpIndex.Length ; i++)
            {
                if (cLineIdx == 0)
                {
                    foreach (VBattleNpc npc in vNpcList)
                    {
                        if (npc.Index == tmpIndex[i])
                        {
                            cLineIdx = npc.Index;
                            break;
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            foreach (int j in _cLineIndex[cLineIdx - 1])
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (j == npc.Index)
                    {
                        ret.Add(npc);
                    }
                }
            }
        }
    }

    private void GetSkill5RangeNpc(List<VBattleNpc> ret)
    {
        // Every unit of the opposing side.
        List<VBattleNpc> vNpcList = null;

        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }

        if (_turnFlg == 2)
        {
            vNpcList = MyNpcList;
        }

        foreach (VBattleNpc npc in vNpcList)
        {
            ret.Add(npc);
        }
    }

    private void GetSkill5RangeNpc2(List<VBattleNpc> ret)
    {
        // Every unit of the acting side, the actor included.
        List<VBattleNpc> vNpcList = null;

        if (_turnFlg == 2)
        {
            vNpcList = EnemyNpcList;
        }

        if (_turnFlg == 1)
        {
            vNpcList = MyNpcList;
        }

        foreach (VBattleNpc npc in vNpcList)
        {
            ret.Add(npc);
        }
    }

    private void GetSkill6RangeNpc(List<VBattleNpc> ret)
    {
        // Rear-row range: like the row range, but the row comes from the highest-numbered opposing
        // unit in the actor's group, tried 7-4-1, 8-5-2 or 9-6-3, and the fallback walks the
        // reverse orders. E.g. an actor in slot 1 with opponents in 2, 4 and 5: slot 7 is empty,
        // slot 4 gives row 2, so 4 and 5 are added.
        List<VBattleNpc> vNpcList;

        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }
        else
        {
            vNpcList = MyNpcList;
        }

        int lineIdx = CheckNpcVLine(_attNpc);
        int hLineIdx = 0;

        if (lineIdx == 1)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 7)
                {
                    hLineIdx = ((npc.Index + 2) / 3);
                    break;
                }
            }        
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 4)
                    {
                        hLineIdx = ((npc.Index + 2) / 3);
                        break;
                    }
                }        
            }
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 1)
                    {
                        hLineIdx = ((npc.Index + 2) / 3);
                        break;
                    }
                }        
            }
        }
        
        if (lineIdx == 2)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 8)
                {
                    hLineIdx = ((npc.Index + 1) / 3);
                    break;
                }
            }        
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 5)
                    {
                        hLineIdx = ((npc.Index + 1) / 3);
                        break;
                    }
                }        
            }
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 2)
                    {
                        hLineIdx = ((npc.Index + 1) / 3);
                        break;
                    }
                }        
            }
        }
        
        if (lineIdx == 3)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 9)
                {
                    hLineIdx = (npc.Index / 3);
                    break;
                }
            }        
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 6)
                    {
                        hLineIdx = (npc.Index / 3);
                        break;
                    }
                }        
            }
            
            if (hLineIdx == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 3)
                    {
                        hLineIdx = (npc.Index / 3);
                        break;
                    }
                }        
            }
        }
        
        if (hLineIdx == 1)
        {            
            for (int i = 0; i < vNpcList.Count; i++)
            {
                if (vNpcList[i].Index == 1 || vNpcList[i].Index == 2 || vNpcList[i].Index == 3)
                {
                    ret.Add (vNpcList[i]);
                }
            }
        }
        if (hLineIdx == 2)
        {
            for (int i = 0 ; i < vNpcList.Count ; i++)
            {
                if (vNpcList[i].Index == 4 || vNpcList[i].Index == 5 || vNpcList[i].Index == 6)
                {
                    ret.Add(vNpcList[i]);
                }
            }
        }
        if (hLineIdx == 3)
        {
            for (int i = 0 ; i < vNpcList.Count ; i++)
            {
                if (vNpcList[i].Index == 7 || vNpcList[i].Index == 8 || vNpcList[i].Index == 9)
                {
                    ret.Add(vNpcList[i]);
                }
            }
        }

        int[] tmpIndex = null;
        
        if (lineIdx == 3)
        {
            tmpIndex = _vLineRevIndex1;
        }
        else
        {
            tmpIndex = _vLineRevIndex;
        }

        for (int i = 0; i < tmpIndex.Length; i++)
        {
            if (ret.Count > 0)
            {
                break;
            }

            // line index
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == tmpIndex[i])
                {
                    lineIdx = (tmpIndex[i] + 9) % 3;

                    if (lineIdx == 0)
                    {                        
                        lineIdx = 3;
                    }

                    if (lineIdx == 1)
                    {
                        hLineIdx = ((tmpIndex[i] + 2) / 3);
                    }
                    if (lineIdx == 2)
                    {
                        hLineIdx = ((tmpIndex[i] + 1) / 3);
                    }
                    if (lineIdx == 3)
                    {
                        hLineIdx = (tmpIndex[i] / 3);
                    }
                    
                    if (hLineIdx == 1)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 1 || vNpcList[j].Index == 2 || vNpcList[j].Index == 3)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    
                    if (hLineIdx == 2)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 4 || vNpcList[j].Index == 5 || vNpcList[j].Index == 6)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    
                    if (hLineIdx == 3)
                    {
                        for (int j = 0 ; j < vNpcList.Count ; j++)
                        {
                            if (vNpcList[j].Index == 7 || vNpcList[j].Index == 8 || vNpcList[j].Index == 9)
                            {
                                ret.Add(vNpcList[j]);
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    private void GetSkill16RangeNpc(List<VBattleNpc> ret)
    {
        // Single rear target: the highest-numbered opposing unit in the actor's group, else the
        // first opponent in the reverse fallback order.
        List<VBattleNpc> vNpcList;
        
        if (_turnFlg == 1)
        {
            vNpcList = EnemyNpcList;
        }
        else
        {
            vNpcList = MyNpcList;
        }

        int lineIdx = CheckNpcVLine(_attNpc);

        if (lineIdx == 1)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 7)
                {
                    ret.Add(npc);
                    break;
                }
            }        
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 4)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 1)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
        }
        
        if (lineIdx == 2)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 8)
                {
                    ret.Add(npc);
                    break;
                }
            }        
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 5)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 2)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
        }
        
        if (lineIdx == 3)        
        {
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == 9)
                {
                    ret.Add(npc);
                    break;
                }
            }        
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 6)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
            
            if (ret.Count == 0)
            {
                foreach (VBattleNpc npc in vNpcList)
                {
                    if (npc.Index == 3)
                    {
                        ret.Add(npc);
                        break;
                    }
                }        
            }
        }

        int[] tmpIndex = null;
        
        if (lineIdx == 3)
        {
            tmpIndex = _vLineRevIndex1;
        }
        else
        {
            tmpIndex = _vLineRevIndex;
        }

        for (int i = 0; i < tmpIndex.Length; i++)
        {
            if (ret.Count > 0)
            {
                break;
            }

            // line index
            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.Index == tmpIndex[i])
                {
                    ret.Add(npc);
                    break;
                }
            }
        }
    }

    private int CheckNpcVLine(VBattleNpc npc)
    {
        // Returns the group 1-3 of the unit's slot, or 0 when its Index is not in 1-9.
        int lineIdx = 0;
        int npcIndex = 0;
        npcIndex = npc.Index;

        for (int i = 0 ; i < _vLineIndex.Length ; i++)
        {
            if (npcIndex == _vLineIndex[i])
            {
                lineIdx = (_vLineIndex[i] + 9) % 3;

                if (lineIdx == 0)
                {                    
                    lineIdx = 3;
                }

                return lineIdx;
            }
        }

        return lineIdx;
    }

    private List<VBattleNpc> GetSkillRangeNpc(int eRangeId, int myRangeId, VBattleNpc mNpc)
    {
        // Builds the target list from the skill's enemy range id and ally range id, appending
        // targets in the order of the checks below. Enemy ranges also set _attTargetNpc. Ids 10
        // and 11 reuse the group and row ranges, and 13 takes every opponent.
        List<VBattleNpc> ret = new List<VBattleNpc>();

        // 적 유닛
        _attTargetNpc = null;

        if (eRangeId == 2)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill2RangeNpc(ret);
        }
        if (eRangeId == 3)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill3RangeNpc(ret);
        }
        if (eRangeId == 4)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill4RangeNpc(ret);
        }
        
        if (eRangeId == 5)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill5RangeNpc(ret);
        }

        if (eRangeId == 6)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill6RangeNpc(ret);
        }

        if (eRangeId == 16)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill16RangeNpc(ret);
        }

        // 내 자신
        if (myRangeId == 7)
        {
            // Ally range 7: the acting unit alone.
            if (_turnFlg == 1)
            {   
                List<VBattleNpc> npcl = MyNpcList;

                foreach (VBattleNpc npc in npcl)
                {
                    if (npc.Index == mNpc.Index)
                    {
                        ret.Add(npc);
                    }
                }
            }
            else
            {             
                List<VBattleNpc> npcl = EnemyNpcList;

                foreach(VBattleNpc npc in npcl)
                {
                    if (npc.Index == mNpc.Index)
                    {
                        ret.Add(npc);
                    }
                }
            }
        }

        // 혼자제외한 나머지
        if (myRangeId == 8)
        {
            // Ally range 8: one random ally other than the actor, chosen from those with spirit
            // below 100. The draw is split into equal bands; e.g. with 3 candidates, 3300 or less
            // picks the first, up to 6600 the second, and anything higher the third. With more
            // than five candidates, none is added.
            List<VBattleNpc> n = new List<VBattleNpc>();
            List<VBattleNpc> npcl = null;

            if (_turnFlg == 1)
            {
                npcl = MyNpcList;
            }
            else
            {
                npcl = EnemyNpcList;
            }

            if (npcl.Count > 0)
            {
                foreach (VBattleNpc npc in npcl)
                {
                    if (npc.IsSprite == 1 && npc.FightingSpirit < 100 && npc.Index != mNpc.Index)
                    {
                        n.Add(npc);
                    }
                }
            }

            if (n.Count > 0)
            {
                // One draw is made whenever there is a candidate, even a single one, so the index
                // advances in that case too.
                int rndVal = GameDataManager.GetInstance().GetRandomIntVal(_rndSeedIndex ++);

                if (n.Count == 1)
                {
                    ret.Add(n[0]);                    
                }
                if (n.Count == 2)
                {
                    if (rndVal <= 5000)
                    {                        
                        ret.Add(n[0]);
                    }
                    else
                    {
                        ret.Add(n[1]);
                    }
                }
                if (n.Count == 3)
                {
                    if (rndVal <= 3300)
                    {
                        ret.Add(n[0]);
                    }
                    else if (rndVal <= 6600)
                    {
                        ret.Add(n[1]);
                    }
                    else
                    {
                        ret.Add(n[2]);
                    }
                }
                if (n.Count == 4)
                {
                    if (rndVal <= 2500)
                    {
                        ret.Add(n[0]);
                    }
                    else if (rndVal <= 5000)
                    {
                        ret.Add(n[1]);
                    }
                    else if (rndVal <= 7500)
                    {
                        ret.Add(n[2]);
                    }
                    else
                    {
                        ret.Add(n[3]);
                    }
                }
                if (n.Count == 5)
                {
                    if (rndVal <= 2000)
                    {
                        ret.Add(n[0]);
                    }
                    else if (rndVal <= 4000)
                    {
                        ret.Add(n[1]);
                    }
                    else if (rndVal <= 6000)
                    {
                        ret.Add(n[2]);
                    }
                    else if (rndVal <= 8000)
                    {
                        ret.Add(n[3]);
                    }
                    else
                    {
                        ret.Add(n[4]);
                    }
                }                
            }            
        }

        //id==2
        if (eRangeId == 10)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill2RangeNpc(ret);
        }

        //id==3
        if (eRangeId == 11)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill3RangeNpc(ret);
        }

        if (eRangeId == 13)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            GetSkill5RangeNpc(ret);
        }

        // Ally range 13: every unit of the acting side.
        if (myRangeId == 13)
        {
            GetSkill5RangeNpc2(ret);
        }
        
        // Enemy range 14: every opposing unit that has spirit; the main target is set only if at
        // least one was found.
        if (eRangeId == 14)
        {
            List<VBattleNpc> vNpcList;
            
            if (_turnFlg == 1)
            {
                vNpcList = EnemyNpcList;
            }
            else
            {
                vNpcList = MyNpcList;
            }

            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.IsSprite == 1)
                {
                    ret.Add(npc);
                }
            }

            // 체크
            if (ret != null && ret.Count > 0)
            {
                _attTargetNpc = GetTurnTargetNpc(_attNpc);
            }
        }

        // Ally range 15: acting-side units whose soldier data has IsSpirits == 1.
        if (myRangeId == 15)
        {
            List<VBattleNpc> vNpcList;
            
            if (_turnFlg == 1)
            {
                vNpcList = MyNpcList;
            }
            else
            {
                vNpcList = EnemyNpcList;
            }

            VoGdSoldier solder = null;

            foreach (VBattleNpc npc in vNpcList)
            {
                if (npc.IsEnemy)
                {
                    if (BUserEnemyData != null)
                    {
                        solder = GameDataManager.GetInstance().GetSolderData(npc.BattleHeroData.SoldierID);
                    }
                    else {
                        solder = GameDataManager.GetInstance().GetSolderData(npc.BattleNpcHeroData.ESoldierID);
                    }
                }
                else
                {
                    solder = GameDataManager.GetInstance().GetSolderData(npc.BattleHeroData.SoldierID);
                }

                if (solder.IsSpirits == 1)
                {
                    ret.Add(npc);
                }
            }
        }
        
        // Enemy range 1: the main target alone. null is added when the opposing side is empty; the
        // resolution loops in DoAction and SetInterval skip null entries.
        if (eRangeId == 1)
        {
            _attTargetNpc = GetTurnTargetNpc(_attNpc);
            ret.Add(_attTargetNpc);
        }

        return ret;
    }
    #endregion

    #region ---------- set npc ----------
    private void SetDefanceHero()
    {
        // Builds NPC defenders from BattleArmyData: entry i becomes a unit in slot i+1 when it has
        // a soldier id and soldiers. Units are mirrored with x scale -0.8, their labels are
        // flipped back, and _enNpcIndex and TotalDefanceHP are filled.
        int[] mLoc;
        GameObject mEnemyHero;
        VBattleNpc newEnemy;

        TotalDefanceHP = 0;

        // A fresh list and slot array are created even without data, so later code sees an empty
        // side.
        EnemyNpcList = new List<VBattleNpc>();
        _enNpcIndex = new int[9];

        if (BattleArmyData == null)
        {
            return;
        }

        for (int i = 0 ; i < BattleArmyData.Length ; i++)
        {
            int solderID = BattleArmyData[i].ESoldierID;

            if (solderID > 0 && BattleArmyData[i].CurSolderCount > 0)
            {
                mLoc = GameDataManager.GetInstance().GetBattlePlayNpcPos(2, i + 1);
                // The prefab path is built from the soldier id, so each soldier id needs a
                // matching BattleUnit_ prefab under Resources.
                mEnemyHero = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleUnit/BattleUnit_" + solderID + string.Empty));
                newEnemy = mEnemyHero.AddComponent<VBattleNpc>();

                newEnemy.BGroupEventDispatcher = _bgEventDispatcher;
                newEnemy.IsEnemy = true;
                newEnemy.BattleNpcHeroData = BattleArmyData[i];

                newEnemy.Index = (i + 1);
                mEnemyHero.transform.parent = this.transform;
                mEnemyHero.transform.localScale = new Vector3(-0.8f, 0.8f, 1f);

                // Reverse Label
                UILabel[] _uiLabeList = mEnemyHero.gameObject.GetComponentsInChildren<UILabel>();
                foreach (UILabel uiLabel in _uiLabeList)
                {
                    // Negating each label's x cancels the parent's mirroring, so the text is not
                    // shown reversed.
                    uiLabel.transform.localScale = new Vector3(-uiLabel.transform.localScale.x, uiLabel.transform.localScale.y, uiLabel.transform.localScale.z);
                }

                mEnemyHero.transform.localPosition = new Vector3(mLoc[0], mLoc[1], mLoc[2]);

                EnemyNpcList.Add(newEnemy);
                _enNpcIndex[i] = newEnemy.Index;
                // CurSolderCount is read only after SetHeroData, which runs once the data and
                // Index have been assigned.
                newEnemy.SetHeroData();
                
                TotalDefanceHP += newEnemy.CurSolderCount;
            }
        }

        SortNpcList(EnemyNpcList);
    }

    private void SetDefanceUserHero()
    {
        // Builds defenders from BUserEnemyData. Each hero with soldiers goes to its
        // FormationIndex, which has to be 1-9 because it indexes _enNpcIndex at FormationIndex -
        // 1.
        int[] mLoc;
        GameObject mEnemyHero;
        VBattleNpc newEnemy;

        TotalDefanceHP = 0;

        this.EnemyNpcList = new List<VBattleNpc>();

        this._enNpcIndex = new int[9];

        if (BUserEnemyData == null)
        {
            return;
        }

        for (int i = 0 ; i < BUserEnemyData.HeroDataList.Count ; i++)
        {
            if (BUserEnemyData.HeroDataList[i].SolderCount > 0)
            {
                int formationIdx = BUserEnemyData.HeroDataList[i].FormationIndex;

                mLoc = GameDataManager.GetInstance().GetBattlePlayNpcPos(2, formationIdx);
                mEnemyHero = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleUnit/BattleUnit_" + BUserEnemyData.HeroDataList[i].SoldierID + string.Empty));
                newEnemy = mEnemyHero.AddComponent<VBattleNpc>();

                newEnemy.BGroupEventDispatcher = _bgEventDispatcher;
                newEnemy.IsEnemy = true;
                newEnemy.BattleEnemyUserData = BUserEnemyData;
                newEnemy.Index = formationIdx;
                // Each buff is the side's buff level times 5 plus the hero's own percent; e.g.
                // AttBuff 2 and PercentAttack 10 give 20.
                newEnemy.AttBuff = BUserEnemyData.AttBuff * 5d + BUserEnemyData.HeroDataList[i].PercentAttack;
                newEnemy.DefBuff = BUserEnemyData.DefBuff * 5d + BUserEnemyData.HeroDataList[i].PercentDefence;
                mEnemyHero.transform.parent = this.transform;
                mEnemyHero.transform.localScale = new Vector3(-0.8f, 0.8f, 1f);
                mEnemyHero.transform.localPosition = new Vector3(mLoc[0], mLoc[1], mLoc[2]);

                // Reverse Label
                UILabel[] _uiLabeList = mEnemyHero.gameObject.GetComponentsInChildren<UILabel>();
                
				foreach (UILabel _uiLabel in _uiLabeList)
				{
                    _uiLabel.transform.localScale = new Vector3(-_uiLabel.transform.localScale.x, _uiLabel.transform.localScale.y, _uiLabel.transform.localScale.z);
                }

                EnemyNpcList.Add(newEnemy);
                _enNpcIndex[formationIdx - 1] = formationIdx;
                newEnemy.SetHeroData();
                
                TotalDefanceHP += newEnemy.CurSolderCount;
            }
        }

        SortNpcList(EnemyNpcList);
    }

    private void SetAttackHero()
    {
        // Attacking-side counterpart: units face forward with scale 0.8 and keep their labels as
        // they are.
        int[] mLoc;
        GameObject mMyHero;
        VBattleNpc newMyNpc = null;

        TotalAttackHP = 0;

        MyNpcList = new List<VBattleNpc>();

        _myNpcIndex = new int[9];

        if (BUserData == null)
        {
            return;
        }

        for (int i = 0; i < BUserData.HeroDataList.Count ; i++)
        {
            if (BUserData.HeroDataList[i].SolderCount > 0)
            {
                int formationIdx = BUserData.HeroDataList[i].FormationIndex;

                mLoc = GameDataManager.GetInstance().GetBattlePlayNpcPos(1, formationIdx);
                mMyHero = (GameObject)Instantiate(Resources.Load("Prefabs/Battle/BattleUnit/BattleUnit_" + BUserData.HeroDataList[i].SoldierID + string.Empty));
                newMyNpc = mMyHero.AddComponent<VBattleNpc>();
                
                newMyNpc.BGroupEventDispatcher = _bgEventDispatcher;
                newMyNpc.IsEnemy = false;
                newMyNpc.BattleUserData = BUserData;
                newMyNpc.Index = formationIdx;
                newMyNpc.AttBuff = BUserData.AttBuff * 5d + BUserData.HeroDataList[i].PercentAttack;
                newMyNpc.DefBuff = BUserData.DefBuff * 5d + BUserData.HeroDataList[i].PercentDefence;
                mMyHero.transform.parent = this.transform;
                mMyHero.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                mMyHero.transform.localPosition = new Vector3(mLoc[0], mLoc[1], mLoc[2]);
                
                MyNpcList.Add(newMyNpc);
                _myNpcIndex[formationIdx - 1] = formationIdx;
                newMyNpc.SetHeroData();
                
                TotalAttackHP += newMyNpc.CurSolderCount;
            }
        }

        SortNpcList(MyNpcList);
    }

    private void SetNPC()
    {
        // Defenders are built first, then attackers. The unit counts taken afterwards are what
        // CheckResult compares the death counts with.
        if (_isEnemyUserHero)
        {
            SetDefanceUserHero();
        }
        else
        {
            SetDefanceHero();
        }
        
        SetAttackHero();       

        _enUnitCnt = EnemyNpcList.Count;
        _myUnitCnt = MyNpcList.Count;
    }
    #endregion

    #region ---------- destroy ----------
    private void OnDisable()
    {
        // Disabling the battle object destroys it, so it cannot be enabled again later.
        Destroy(this.gameObject);
    }
    private void OnDestroy()
    {
        // Drops references, removes the handlers added in Awake, and again collects garbage and
        // unloads unused assets.
        _gEffectAni = null;
        _gEffectAni1 = null;

        _skillNameAction = null;
        _lbSkillName = null;
                
        MyNpcList = null;
        EnemyNpcList = null;
        _attTargetNpc = null;
        BattleArmyData = null;
        BUserData = null;
        BUserEnemyData = null;
        _BattleNpcData = null;
        _myNpcIndex = null;
        _enNpcIndex = null;
        _vLineIndex = null;
        _vLineIndex1 = null;
        _cLineIndex = null;
        _attNpc = null;
        _countAttNpc = null;
        _tempNpc = null;
        _skillTargetNpcList = null;
        _hero = null;
        _heroSkill = null;
        _heroSolder = null;

        RedText = null;
        BlueText = null;

        _bgEventDispatcher.NpcAtkEvent -= OnNpcAtkComplateEvent;
        _bgEventDispatcher.NpcDefenseEvent -= OnNpcDefenseComplateEvent;
        _bgEventDispatcher = null;


        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        Resources.UnloadUnusedAssets();
    }    
    #endregion
}
