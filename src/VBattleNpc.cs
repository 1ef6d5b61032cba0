/*
 * Drives one battle unit on screen. It loads the hero, skill and soldier values for its slot,
 * shows a row of unit sprites sized to the remaining soldiers, and plays attack, defense,
 * hit-effect and death animations. Each turn arrives through DoNpcAction, which reads result
 * fields set by other code (NPCAttackStatus, NPCDefanceStatus, Damag, Heal, SkillAttackName) and
 * hands control back through BGroupEventDispatcher. The steps are chained by tk2d
 * animation-complete delegates that count finished sprites before starting the next step.
 * SetHeroData must run after the data fields, IsEnemy and Index are assigned, and before
 * DoNpcAction, which does nothing while hero is null.
 */
using UnityEngine;
using Model.GameData.vo;
using Util;

/// <summary>
/// Other code assigns the public data fields, IsEnemy, Index and BGroupEventDispatcher. Awake
/// resets IsEnemy to false, so a caller has to set it after the component has woken, or SetHeroData
/// takes the own-army branch.
/// </summary>
public class VBattleNpc :MonoBehaviour {


	/// <summary>
	/// Clip names played on child sprites whose names contain BattleUnit. PlayAni stores the name
	/// in _AniType, and CompleteDoing compares it against ATTACK and DEFENSE to choose what follows
	/// the motion.
	/// </summary>
	private const string ATTACK 					= "BattleUnit_Atk" ;
	private const string DEFENSE 					= "BattleUnit_Defense" ;
	private const string DIE 						= "BattleUnit_Die" ;

	/*************************************************
	 * variables
	 *************************************************/
	private tk2dAnimatedSprite[]				_anis 					= null;
	/// <summary>
	/// Legacy Animation components found under this object in Awake. Only StopAni uses them.
	/// </summary>
	private Animation[]							_anis1 					= null;
	/// <summary>
	/// Holds the single transient effect created by PlayNpcEffect, DoNpcAction or
	/// CompleteEffect12_1. The completion delegates destroy it and clear the field. _effectAni1 is
	/// a second layer that only the SkillEffect_19_2 branch creates.
	/// </summary>
	private GameObject							_effectAni				= null;
	private GameObject							_effectAni1				= null;
	/// <summary>
	/// These five objects are instantiated once in Awake from the same prefab. Afterwards they are
	/// only repositioned, shown and hidden; this code never destroys them. They mark the
	/// damage-over-time, stun, protection, close-formation and full-spirit states.
	/// </summary>
	private GameObject							_effectDotAni			= null;
	private GameObject							_stunAni				= null;
	private GameObject							_skEff5					= null;
	private GameObject							_skEff8					= null;
	private GameObject							_skEff50				= null;
	/// <summary>
	/// Scene objects looked up by name in Awake, not children of this unit. The status message is
	/// mirrored for enemies each time it is shown.
	/// </summary>
	private GameObject							_npcStatusMsg			= null;
	private GameObject							_npcTarget				= null;
	public BattleUserData 						BattleUserData 			= null;
	public BattleUserData 						BattleEnemyUserData 	= null;
	public VoGdBattleNPCInfo					BattleNpcHeroData		= null;
	public BattleHeroData						BattleHeroData			= null;
	public VoGdHero								hero					= null;
	public VoGdSkill							heroSkill				= null;
	public VoGdSkill							heroSkillSp				= null;
	public VoGdSoldier							heroSolder				= null;
	/// <summary>
	/// Selects which data source SetHeroData reads. It also mirrors the status message
	/// horizontally.
	/// </summary>
	public bool                 				IsEnemy 				= false;
	/// <summary>
	/// Compared with BattleHeroData.FormationIndex to pick this unit's hero out of the user's hero
	/// list.
	/// </summary>
	public int									Index 					= 0;
	/// <summary>
	/// Number of unit sprites currently standing. SetNpcCount sets it from the soldier count, and
	/// UnityDieCheck lowers it as sprites die.
	/// </summary>
	public int									LiveArmyCnt 			= 0;
	public bool									IsDie 					= false;
	/// <summary>
	/// Added to CurSolderCount in the defender path of DoNpcAction, so a hit is expected to be
	/// negative. The damage label shows the value as it is.
	/// </summary>
	public int									Damag					= 0;
	/// <summary>
	/// Read only when NPCDefanceStatus is 5. A positive value goes to the heal label with a plus
	/// sign; a negative value goes to the damage label.
	/// </summary>
	public int									Heal					= 0;
	public int									MaxSolderCount			= 0;
	public int									CurSolderCount			= 0;
	public string								HeroName				= null; 
	public int									Level 					= 0;
	public string 								HeroImgName				= null;
	public int 									SumNormalAttack			= 0;
	public int 									SumSkillAttack			= 0;
	public int 									SumMagicAttack			= 0;
	public int									TitelLevel				= 0;
	public int 									NormalDefence			= 0;
	public int 									SkillDefence			= 0;
	public int 									MagicDefence			= 0;
	public int									SumLeaderShip			= 0;
	public int									SumBrave				= 0;
	public int									SumInt					= 0;
	public int									DefaultLeaderShip		= 0;
	public int									DefaultBrave			= 0;
	public int									DefaultInt				= 0;
	/// <summary>
	/// Copied from the soldier table in SetHeroData. Within this class they are only stored, never
	/// read.
	/// </summary>
	public float 								NormalAttacIncreaseRate	= 0;
	public float 								NormalDefenceDecreaseRate = 0;
	public float								SkillAttacIncreaseRate	= 0;
	public float								SkillDefenceDecreaseRate= 0;
	public float								MagicAttacIncreaseRate	= 0;
	public float								MagicDefenceDecreaseRate= 0;
	/// <summary>
	/// Each ResearchN pair holds a level taken from the user data and a rate taken from research
	/// table entry N. Both are zeroed for plain NPC enemies.
	/// </summary>
	public int									Research16				= 0;
	public float 								Research16NormalAttackRate	= 0;
	public int									Research17				= 0;	
	public float								Research17SkillAttackRate= 0;
	public int									Research20				= 0;
	public float 								Research20MagicAttackRate= 0;
	public int									Research11				= 0;
	public float								Research11DamageDecreaseRate= 0;
	public int									Research22				= 0;
	public float 								Research22DefenceRate	= 0;
	public int									Research15				= 0;
	public float 								Research15NormalDefenceRate= 0;
	public int									Research19				= 0;
	public float								Research19SkillDefenceRate= 0;
	public int									Research21				= 0;
	public float 								Research21MagicDefenceRate= 0;	
	public float								SkillDamage				= 0f;
	/// <summary>
	/// Taken from the owning player's title entry. All six are zero for plain NPC enemies.
	/// </summary>
	public float								AttPlayTitleLvDemageRate		= 0f;
	public float								DefPlayTitleLvDemageRate		= 0f;
	public float								AttSkillPlayTitleLvDemageRate	= 0f;
	public float								DefSkillPlayTitleLvDemageRate	= 0f;
	public float								AttMagicPlayTitleLvDemageRate	= 0f;
	public float								DefMagicPlayTitleLvDemageRate	= 0f;
	public string								SkillName				= null;
	/// <summary>
	/// Chooses between the attacker and defender branches of DoNpcAction.
	/// </summary>
	public bool									IsAttackNpc				= false;
    /// <summary>
    /// At 100 or more, the next attack takes SkillDamage from heroSkill instead of heroSkillSp, and
    /// CompleteEffect shows the _skEff50 aura when no stun is active.
    /// </summary>
    public int									FightingSpirit			= 0;
	public int									DecFightingSpirit		= 0;
	public int									IncFightingSpirit		= 0;
	/// <summary>
	/// Defender outcome read by DoNpcAction: 2 and 4 apply Damag and play the hit, 3 only idles, 5
	/// shows Heal, and 0 shows the fail message.
	/// </summary>
	public int 									NPCDefanceStatus		= 0;
	//공격)0:평범1:회피2:저항3:치명타4:반격
	public int 									NPCAttackStatus			= 0;
	/// <summary>
	/// A value of 2 suppresses several PlayNpcEffect visuals, and 3 makes CompleteEffect show the
	/// damage-over-time visual. 0 makes SetStatus show fail unless the skill was SkillEffect_2.
	/// Each timed state resets it to 1 when it expires.
	/// </summary>
	public int 									NPCAddEffect			= 1;
	/// <summary>
	/// Close formation scales damage of types 1 and 2; protection scales damage of types 1 to 3.
	/// </summary>
	public int 									DamageType				= 0;
	public bool									IsCloseFormation		= false;
	public bool									IsProtection			= false;
	public int 									FormationId				= 0;
	/// <summary>
	/// Copied from heroSolder.IsSpirits at the end of SetHeroData.
	/// </summary>
	public int 									IsSprite				= 0;
	/// <summary>
	/// Effect name of the incoming skill. It picks the hit effect in DoNpcAction and also decides
	/// later follow-ups: the stun on SkillEffect_46, the fail message on SkillEffect_14, and the
	/// spirit-loss text on 9, 15 and 18.
	/// </summary>
	public string 								SkillAttackName			= null;
	/// <summary>
	/// Checked only for the value 1 in CompleteEffect1_03, which then adds the stun visual and
	/// clears the field.
	/// </summary>
	public int 									AttSkillId				= 0; 
	public EventDispatcher.BattleGroupEventDispatcher 	BGroupEventDispatcher 	= null;


	//사용
	private UILabel[]							_lbs					        = null;
	/// <summary>
	/// Looked up by name among the child labels in Awake. ScrollEffect moves and fades each one,
	/// and OnScrollEffectComplate resets all three together.
	/// </summary>
	private UILabel								_lbAtt				            = null;
	private UILabel								_lbHeal					        = null;
	private UILabel								_lbSp					        = null;

	/// <summary>
	/// How many unit sprites a full army is split into. One sprite stands for MaxSolderCount /
	/// _armyIntCnt soldiers.
	/// </summary>
	private int									_armyIntCnt				        = 0;
	/// <summary>
	/// Turns left for each timed state. The attacker branch of DoNpcAction lowers them by one per
	/// action and, at zero, clears the matching flag and visual and sets NPCAddEffect back to 1.
	/// </summary>
	public int									DotCount				        = 0;
	public int									StunCount				        = 0;
	public int									CFormationCount			        = 0;
	public int									ProtectionCount			        = 0;
	/// <summary>
	/// Set only in the two user-data branches of SetHeroData, from the hero record.
	/// </summary>
	public float								DecreaseDamage			        = 0;
	/// <summary>
	/// The soldier's base rate plus the hero's bonus. Plain NPC enemies get the soldier value
	/// alone.
	/// </summary>
	public float								ResistRate				        = 0;
	public float								EvasionRate				        = 0;
	public float								CountAttackRate			        = 0;
	public float								CriticalRate			        = 0;
	/// <summary>
	/// When true, DoNpcAction and CompleteDoing add the skill's own animations before or after the
	/// attack motion.
	/// </summary>
	public bool									IsSkillAttack			        = false;

	public double								AttBuff					        = 0f;
	public double								DefBuff					        = 0f;
	public bool									isAvartAttack			        = false;
	/// <summary>
	/// Localized prefix written in front of a fighting-spirit change on _lbSp.
	/// </summary>
	private string								_strBATTLE_TEXT_EFF_MESSAAGE     = null;

	/// <summary>
	/// Type 3 costs 15 percent and type 7 costs 10 percent of MaxSolderCount per turn. Any other
	/// value keeps DotCount ticking with no loss.
	/// </summary>
	public int 									DotType					= 0;

	/// <summary>
	/// cnt0 counts the sprites started by PlayAni, and cnt counts their completions. CompleteDoing
	/// runs its follow-up only when the two match.
	/// </summary>
	private int									cnt0					= 0;
	/// <summary>
	/// Clip last started by PlayAni, so CompleteDoing knows whether an attack or a defense has just
	/// finished.
	/// </summary>
	private string								_AniType				= null;
	/// <summary>
	/// Set when FightingSpirit reached 100 for the current attack. CompleteDoing then keeps
	/// _skEff50 hidden as sprites finish.
	/// </summary>
	private bool								_isSpAttack				= false;
	/// <summary>
	/// Round counter and per-round started and finished counts for the repeated defense loop in
	/// PlayDefAni.
	/// </summary>
	private int									eff2Cnt					= 0;
	private int									eff2Cnt1				= 0;
	private int									eff2Cnt2				= 0;
	private int									cnt						= 0;
	/// <summary>
	/// cnt2 counts death clips started by the current UnityDieCheck, and cnt3 counts those
	/// finished. CompleteDieDoing acts when they match.
	/// </summary>
	private int									cnt2					= 0;
	private int									cnt3					= 0;

	/*************************************************
	 * function
	 *************************************************/
	void Awake()
	{
		DotType					= 0;
		isAvartAttack 			= false;
		NPCAddEffect 			= 1;
		NPCDefanceStatus 		= 0;
		NPCAttackStatus 		= 0;
		IsEnemy 				= false;
		FightingSpirit  		= 0;
		// Children are gathered before the effect objects below are instantiated, so those effects
		// are not part of _anis or _armyIntCnt.
		_lbs 					= gameObject.GetComponentsInChildren<UILabel>();
		_anis 					= gameObject.GetComponentsInChildren<tk2dAnimatedSprite>();
		_anis1 					= gameObject.GetComponentsInChildren<Animation>();

		// All child sprites except two count as unit slots. For example, 7 sprites give 5 slots.
		_armyIntCnt 			= _anis.Length-2;

		// The labels go through the language setup first; their text is blanked further down.
		GameDataManager.GetInstance().SetLang(_lbs);

		_strBATTLE_TEXT_EFF_MESSAAGE		 	= GameDataManager.GetInstance().GetLang("BATTLE_TEXT_EFF_MESSAAGE");

		// Each persistent effect comes from the same prefab and differs only in name, position,
		// scale and the clip later played on it. All five start hidden.
		_effectDotAni							= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_effectDotAni.transform.parent 			= transform;
		_effectDotAni.transform.localPosition 	= new Vector3(0, 0, -5);
		_effectDotAni.transform.localScale		= new Vector3(400, 400, 1);
		_effectDotAni.name = "effectDotAni";

		_stunAni								= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_stunAni.transform.parent 				= transform;
		_stunAni.transform.localPosition 		= new Vector3(-70, -30, -5);
		_stunAni.transform.localScale			= new Vector3(250, 250, 1);
		_stunAni.name = "stunAni";

		_skEff5									= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_skEff5.transform.parent 				= transform;
		_skEff5.transform.localPosition 		= new Vector3(-70, -35, -5);
		_skEff5.transform.localScale			= new Vector3(350, 350, 1);
		_skEff5.name = "skEff5";

		_skEff8									= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_skEff8.transform.parent 				= transform;
		_skEff8.transform.localPosition 		= new Vector3(-20, -40, -5);
		_skEff8.transform.localScale			= new Vector3(300, 300, 1);
		_skEff8.name = "skEff8";

		_skEff50								= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_skEff50.transform.parent 				= transform;
		_skEff50.transform.localPosition 		= new Vector3(-70, -40, -5);
		_skEff50.transform.localScale			= new Vector3(250, 250, 1);
		_skEff50.name = "skEff50";

		_lbHeal 				= CommonUtil.GetInstance().GetLabel( _lbs, "HaelLabel" );        
		_lbAtt 					= CommonUtil.GetInstance().GetLabel( _lbs, "AtkLabel" );
		_lbSp 					= CommonUtil.GetInstance().GetLabel( _lbs, "ChargeLabel" );

		// Only the sprite named "1" stays visible. SetNpcCount later turns on as many
		// BattleUnit_UnitN sprites as the soldier count needs.
		for(int i = 0;i < _anis.Length;i++){
			if(_anis[i].name == "1")
				continue;
			_anis[i].gameObject.SetActive(false);
		}

		// Labels start empty, so nothing shows until ScrollEffect writes a value.
		for(int i = 0;i < _lbs.Length;i++){
			_lbs[i].text  = string.Empty;
		}
		_effectDotAni.gameObject.SetActive(false);
		_stunAni.gameObject.SetActive(false);
		_skEff5.gameObject.SetActive(false);
		_skEff8.gameObject.SetActive(false);
		_skEff50.gameObject.SetActive(false);

		// Shared scene objects, hidden until a status message or the target cursor is needed.
		_npcStatusMsg 	 = GameObject.Find("UnitStatus");
		_npcTarget 		 = GameObject.Find("battle_cusor");

		_npcStatusMsg.gameObject.SetActive(false);
		_npcTarget.gameObject.SetActive(false);
	}

	void Start()
	{
		// Clears the timed states and the death flag once, before the first frame. Awake has
		// already run at this point.
		DotCount 			= 0;
		StunCount 			= 0;
		CFormationCount 	= 0;
		ProtectionCount 	= 0;
		IsDie               = false;
	}


	/// <summary>
	/// Lets other code show or hide the full-spirit aura directly.
	/// </summary>
	public void SFEffectVisible(bool flg){
		_skEff50.gameObject.SetActive(flg);
	}

	/**
	 * Update
	 */
	void Update()
	{}

	/// <summary>
	/// Any previous transient effects are destroyed first, so a new effect replaces the old one,
	/// and the old one's completion delegate does not run.
	/// </summary>
	public void PlayNpcEffect(string name)
	{
		if( _effectAni != null )
			Destroy(_effectAni);
		_effectAni = null;
		if( _effectAni1 != null )
			Destroy(_effectAni1);
		_effectAni1 = null;


		// The names tested below are all distinct, so at most one branch runs, and an unknown name
		// only clears the old effects. A negative x scale mirrors the effect. Branches that test
		// NPCAddEffect != 2 are skipped while that value is 2.
		if( name == "SkillEffect_0" && NPCAddEffect != 2 ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(250, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}
		// Plays the SkillEffect_1_03 clip. Its delegate adds the stun when AttSkillId is 1 and
		// then starts the defense motion.
		if( name == "SkillEffect_1" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect1_03;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_1_03");
		}

		if( name == "SkillEffect_3" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect3;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_3");
		}

		if( name == "SkillEffect_4" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-500, 500, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect4;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_4");
		}

		if( name == "SkillEffect_6" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -20, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect6;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_6");
		}

		if( name == "SkillEffect_7" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -20, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect7;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_7");
		}
		
		if( name == "SkillEffect_9" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -30, -5);
			_effectAni.transform.localScale 			= new Vector3(-300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect9_1;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_common02");
		}

		if( name == "SkillEffect_10" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-85, 10, -5);
			_effectAni.transform.localScale 			= new Vector3(-300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect10;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_10");
			// The effect slides from y 10 down to y -40 over 0.3 seconds while the units begin the
			// defense loop.
			TweenPosition.Begin (_effectAni.gameObject, 0.3f, new Vector3 (-85, -40, -5));
			// Branches that call PlayDefAni reset eff2Cnt first, so the loop plays its full eight
			// defense rounds before the damage number appears.
			eff2Cnt = 0;
			PlayDefAni();
		}

		if( name == "SkillEffect_common02" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -42, -5);
			_effectAni.transform.localScale 			= new Vector3(-300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect9_1;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_common02");
		}

		if( name == "SkillEffect_12_02" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect10;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_12_02");
			eff2Cnt = 0;
			PlayDefAni();
		}

		if( name == "SkillEffect_12_03" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect10;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_12_03");
			eff2Cnt = 0;
			PlayDefAni();
		}

		if( name == "SkillEffect_13" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-500, 500, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect13;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_13_1");
		}

		if( name == "SkillEffect_16" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-80, -65, -5);
			_effectAni.transform.localScale 			= new Vector3(-600, 600, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect10;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}
		if( name == "SkillEffect_17" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -30, -5);
			_effectAni.transform.localScale 			= new Vector3(-600, 600, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect13;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_17_2");
		}
		
		if( name == "SkillEffect_18" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, -70, -5);
			_effectAni.transform.localScale 			= new Vector3(-600, 600, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect9_1;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_18");
		}
		
		if( name == "SkillEffect_19_2" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.transform.localPosition 			= new Vector3(-60, 0, -5);
			_effectAni.transform.localScale 			= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect10;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_19_2");

			// A second, much larger layer with no delegate. CompleteEffect10, fired by the first
			// layer, destroys it.
			_effectAni1							= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni1.transform.parent 		= transform;
			_effectAni1.transform.localPosition = new Vector3(-60, 0, -10);
			_effectAni1.transform.localScale	= new Vector3(6000, 6000, 1);
			_effectAni1.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_19_3");
			eff2Cnt = 0;
			PlayDefAni();
		}

		if( name == "SkillEffect_2" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-60, -40, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(-400, 400, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect2;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
			eff2Cnt = 0;
			PlayDefAni();
		}

		if( name == "SkillEffect_20_2" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-75, -20, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(300,300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect12_02;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_20_2");
		}
		if( name == "SkillEffect_21_2" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, 47, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(300,300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_36");
		}

		if( name == "SkillEffect_51" ){
			// Stun, buffs and the aura reuse the persistent objects from Awake instead of
			// instantiating, so they stay visible until they are explicitly hidden.
			_stunAni.gameObject.transform.localPosition 	= new Vector3(-70, -30, -5);
			_stunAni.gameObject.transform.localScale 		= new Vector3(300,300, 1);
			_stunAni.gameObject.SetActive(true);
			_stunAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_8" && NPCAddEffect != 2){
			_skEff8.gameObject.SetActive(true);
			_skEff8.transform.localPosition 	= new Vector3(-20, -40, -5);
			_skEff8.transform.localScale 		= new Vector3(-300,300, 1);
			_skEff8.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_5");
		}

		if( name == "SkillEffect_5" && NPCAddEffect != 2){
			_skEff5.gameObject.SetActive(true);
			_skEff5.gameObject.transform.localPosition 	= new Vector3(-70, -35, -5);
			_skEff5.gameObject.transform.localScale 	= new Vector3(350,350, 1);
			_skEff5.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_8");
		}


		if( name == "SkillEffect_31" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, 0, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(350, 350, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_32" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-73, 12, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(250, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_34" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-73, 45, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(200, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}
 
		if( name == "SkillEffect_36" ){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, 47, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_40" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, 0, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(250, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_41" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, -23, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_43" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, -38, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(250, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}
		if( name == "SkillEffect_44" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, -23, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(300, 300, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_47" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, -23, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(250, 250, 1);
			_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect;
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		// No completion delegate is set, so its own animation never removes it. It goes away only
		// when code that destroys _effectAni runs.
		if( name == "SkillEffect_52" && NPCAddEffect != 2){
			_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
			_effectAni.transform.parent 	= transform;
			_effectAni.gameObject.transform.localPosition 	= new Vector3(-70, 0, -5);
			_effectAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);
			_effectAni.gameObject.SetActive(true);
			_effectAni.GetComponent<tk2dAnimatedSprite>().Play(name);
		}

		if( name == "SkillEffect_50" && NPCAddEffect != 2){
			_skEff50.gameObject.transform.localPosition 	= new Vector3(-70, -40, -5);
			_skEff50.gameObject.transform.localScale 		= new Vector3(250,250, 1);
			_skEff50.gameObject.SetActive(true);
			_skEff50.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_50");
		}
	}

	/// <summary>
	/// Three sources: a plain NPC enemy, another user's hero, or one of the player's own heroes.
	/// The tail reads hero, heroSkill and heroSolder, so in the user branches the list must hold a
	/// hero whose FormationIndex equals Index.
	/// </summary>
	public void SetHeroData()
	{
		//적
		if( IsEnemy && BattleEnemyUserData == null )
		{
			FormationId			= -1;
			MaxSolderCount		= BattleNpcHeroData.MaxSolderCount;
			CurSolderCount 		= BattleNpcHeroData.CurSolderCount;				
			hero 				= GameDataManager.GetInstance().GetHeroData( BattleNpcHeroData.EHeroID );
			// A skill id of 0 is replaced by 28 and written back into the NPC record, so later
			// reads of that record also see 28.
			if( BattleNpcHeroData.ESkillID == 0 )
			{
				BattleNpcHeroData.ESkillID = 28;
			}
			heroSkill			= GameDataManager.GetInstance().GetSkillData( BattleNpcHeroData.ESkillID );
			heroSolder			= GameDataManager.GetInstance().GetSolderData( BattleNpcHeroData.ESoldierID );
			// The soldier's own skill supplies SkillDamage for ordinary attacks. heroSkill is used
			// once fighting spirit reaches 100.
			heroSkillSp			= GameDataManager.GetInstance().GetSkillData( heroSolder.ESkillID );
			Level 				= BattleNpcHeroData.NPCLevel;
			TitelLevel 			= BattleNpcHeroData.ESoldierTitleID;
			HeroImgName			= hero.ImageName;
			SumSkillAttack		= BattleNpcHeroData.SumSkillAttack;
			SumNormalAttack 	= BattleNpcHeroData.SumNormalAttack;
			SumMagicAttack 		= BattleNpcHeroData.SumMagicAttack;
			NormalDefence 		= BattleNpcHeroData.SumNormalDefence;
			SkillDefence 		= BattleNpcHeroData.SumSkillDefence;
			MagicDefence 		= BattleNpcHeroData.SumMagicDefence;
			// NPC totals are built here from base plus addition. User heroes arrive with their
			// totals already computed.
			SumLeaderShip 		= BattleNpcHeroData.DefaultLeaderShip + BattleNpcHeroData.AddLeaderShip;
			DefaultLeaderShip 	= BattleNpcHeroData.DefaultLeaderShip;
			SumBrave 			= BattleNpcHeroData.DefaultBrave + BattleNpcHeroData.AddBrave;
			DefaultBrave 		= BattleNpcHeroData.DefaultBrave;
			SumInt 				= BattleNpcHeroData.DefaultIntellect + BattleNpcHeroData.AddIntellect;
			DefaultInt 			= BattleNpcHeroData.DefaultIntellect;
			NormalAttacIncreaseRate = heroSolder.NormalAttacIncreaseRate;
			NormalDefenceDecreaseRate = heroSolder.NormalDefenceDecreaseRate;
			SkillAttacIncreaseRate = heroSolder.SkillAttacIncreaseRate;
			SkillDefenceDecreaseRate = heroSolder.SkillDefenceDecreaseRate;
			MagicAttacIncreaseRate = heroSolder.MagicAttacIncreaseRate;
			MagicDefenceDecreaseRate = heroSolder.MagicDefenceDecreaseRate;
			// Plain NPCs get no research or title bonuses.
			Research16 				= 0;
			Research16NormalAttackRate = 0;
			Research17 				= 0;	
			Research17SkillAttackRate = 0;
			Research20 				= 0;
			Research20MagicAttackRate = 0;
			Research11 				= 0;
			Research11DamageDecreaseRate = 0;
			Research22 				= 0;
			Research22DefenceRate 	= 0;
			Research15 				= 0;
			Research15NormalDefenceRate = 0;
			Research19 				= 0;
			Research19SkillDefenceRate = 0;
			Research21 				= 0;
			Research21MagicDefenceRate = 0;	
			AttPlayTitleLvDemageRate = 0;
			DefPlayTitleLvDemageRate = 0;
			AttSkillPlayTitleLvDemageRate = 0;
			DefSkillPlayTitleLvDemageRate = 0;
			AttMagicPlayTitleLvDemageRate = 0;
			DefMagicPlayTitleLvDemageRate = 0;		
			// Plain NPCs take the soldier's rates alone, with no hero bonus.
			ResistRate				 = heroSolder.Resist;
			EvasionRate				 = heroSolder.Evasion;
			CountAttackRate			 = heroSolder.CounterAttack;
			CriticalRate			 = heroSolder.Critical;
		}
		//타 유저일교우
		if( IsEnemy && BattleEnemyUserData != null )
		{
			FormationId				= BattleEnemyUserData.FormationId;	
			// The loop does not stop at a match, so if several entries share the Index, the last
			// one wins.
			foreach( BattleHeroData vo in BattleEnemyUserData.HeroDataList )
			{
				if( vo.FormationIndex == Index )
				{
					BattleHeroData	 		= vo;							
					MaxSolderCount			= BattleHeroData.MaxSolderCount;
					CurSolderCount			= BattleHeroData.SolderCount;
					hero 					= GameDataManager.GetInstance().GetHeroData( BattleHeroData.HeroId );
					heroSkill 				= BattleHeroData.SkillData;
					heroSolder				= GameDataManager.GetInstance().GetSolderData( BattleHeroData.SoldierID );
					heroSkillSp				= GameDataManager.GetInstance().GetSkillData( heroSolder.ESkillID );
					TitelLevel				= BattleHeroData.SoldierTitleID;
					Level 					= BattleHeroData.HeroLevel;
					HeroImgName				= hero.ImageName;
					SumSkillAttack			= BattleHeroData.SumSkillAttack;
					SumNormalAttack 		= BattleHeroData.SumNormalAttack;
					SumMagicAttack 			= BattleHeroData.SumMagicAttack;
					NormalDefence 			= BattleHeroData.SumNormalDefence;
					SkillDefence 			= BattleHeroData.SumSkillDefence;
					MagicDefence 			= BattleHeroData.SumMagicDefence;
					SumLeaderShip 			= BattleHeroData.SumLeaderShip;
					DefaultLeaderShip 		= BattleHeroData.BaseLeaderShip;
					SumBrave 				= BattleHeroData.SumBrave;
					DefaultBrave 			= BattleHeroData.BaseBrave;
					SumInt 					= BattleHeroData.SumIntellect;
					DefaultInt 				= BattleHeroData.BaseIntellect;
					NormalAttacIncreaseRate = heroSolder.NormalAttacIncreaseRate;
					NormalDefenceDecreaseRate = heroSolder.NormalDefenceDecreaseRate;
					SkillAttacIncreaseRate = heroSolder.SkillAttacIncreaseRate;
					SkillDefenceDecreaseRate = heroSolder.SkillDefenceDecreaseRate;
					MagicAttacIncreaseRate = heroSolder.MagicAttacIncreaseRate;
					MagicDefenceDecreaseRate = heroSolder.MagicDefenceDecreaseRate;
					Research16 				= BattleEnemyUserData.Research16;	
					// The level comes from the user, and the rate comes from the research entry
					// with the same number. Entries 15, 19 and 21 supply their DefaultResist,
					// DefaultEavsion and DefaultCounterAttack fields.
					Research16NormalAttackRate = GameDataManager.GetInstance().GetResearchData(16).NormalAttackRate;
					Research17 				= BattleEnemyUserData.Research17;	
					Research17SkillAttackRate = GameDataManager.GetInstance().GetResearchData(17).SkillAttackRate;
					Research20 				= BattleEnemyUserData.Research20;	
					Research20MagicAttackRate = GameDataManager.GetInstance().GetResearchData(20).MagicAttackRate;
					Research11 				= BattleEnemyUserData.Research11;	
					Research11DamageDecreaseRate = GameDataManager.GetInstance().GetResearchData(11).DamageDecreaseRate;
					Research22 				= BattleEnemyUserData.Research22;	
					Research22DefenceRate = GameDataManager.GetInstance().GetResearchData(22).DefenceRate;
					Research15 				= BattleEnemyUserData.Research15;	
					Research15NormalDefenceRate = GameDataManager.GetInstance().GetResearchData(15).DefaultResist;
					Research19 				= BattleEnemyUserData.Research19;	
					Research19SkillDefenceRate = GameDataManager.GetInstance().GetResearchData(19).DefaultEavsion;
					Research21 				= BattleEnemyUserData.Research21;	
					Research21MagicDefenceRate = GameDataManager.GetInstance().GetResearchData(21).DefaultCounterAttack;
					VoGdPlayerTitle vo1 = GameDataManager.GetInstance().GetPlayerTitleData(BattleEnemyUserData.EPlayerTitleID);
					AttPlayTitleLvDemageRate = vo1.NormalDamageIncreaseRate;
					DefPlayTitleLvDemageRate = vo1.NormalDamageDecreaseRate;
					AttSkillPlayTitleLvDemageRate = vo1.SkillDamageIncreaseRate;
					DefSkillPlayTitleLvDemageRate = vo1.SkillDamageDecreaseRate;
					AttMagicPlayTitleLvDemageRate = vo1.MagicDamageIncreaseRate;
					DefMagicPlayTitleLvDemageRate = vo1.MagicDamageDecreaseRate;				
									
					// Hero bonuses are added to the soldier's base rates. For example, soldier
					// Resist 5 plus hero Resist 3 gives ResistRate 8.
					DecreaseDamage			 = (float)BattleHeroData.DecreaseDamage;
					ResistRate				 = (float)(heroSolder.Resist + BattleHeroData.Resist);
					EvasionRate				 = (float)(heroSolder.Evasion + BattleHeroData.Evasion);
					CountAttackRate			 = (float)(heroSolder.CounterAttack + BattleHeroData.CounterAttack);
					CriticalRate			 = (float)(heroSolder.Critical + BattleHeroData.Critical);
				}
			}
		}
		//자군.
		if( IsEnemy == false ){						
			// Same assignments as the enemy-user branch, but read from BattleUserData.
			FormationId				= BattleUserData.FormationId;	
			foreach( BattleHeroData vo in BattleUserData.HeroDataList )
			{
				if( vo.FormationIndex == Index )
				{
					BattleHeroData	 		= vo;							
					MaxSolderCount			= BattleHeroData.MaxSolderCount;
					CurSolderCount			= BattleHeroData.SolderCount;
					hero 					= GameDataManager.GetInstance().GetHeroData( BattleHeroData.HeroId );
					heroSkill 				= BattleHeroData.SkillData;
					heroSolder				= GameDataManager.GetInstance().GetSolderData( BattleHeroData.SoldierID );
					heroSkillSp				= GameDataManager.GetInstance().GetSkillData( heroSolder.ESkillID );
					TitelLevel				= BattleHeroData.SoldierTitleID;
					Level 					= BattleHeroData.HeroLevel;
					HeroImgName				= hero.ImageName;
					SumSkillAttack			= BattleHeroData.SumSkillAttack;
					SumNormalAttack 		= BattleHeroData.SumNormalAttack;
					SumMagicAttack 			= BattleHeroData.SumMagicAttack;
					NormalDefence 			= BattleHeroData.SumNormalDefence;
					SkillDefence 			= BattleHeroData.SumSkillDefence;
					MagicDefence 			= BattleHeroData.SumMagicDefence;
					SumLeaderShip 			= BattleHeroData.SumLeaderShip;
					DefaultLeaderShip 		= BattleHeroData.BaseLeaderShip;
					SumBrave 				= BattleHeroData.SumBrave;
					DefaultBrave 			= BattleHeroData.BaseBrave;
					SumInt 					= BattleHeroData.SumIntellect;
					DefaultInt 				= BattleHeroData.BaseIntellect;
					NormalAttacIncreaseRate = heroSolder.NormalAttacIncreaseRate;
					NormalDefenceDecreaseRate = heroSolder.NormalDefenceDecreaseRate;
					SkillAttacIncreaseRate = heroSolder.SkillAttacIncreaseRate;
					SkillDefenceDecreaseRate = heroSolder.SkillDefenceDecreaseRate;
					MagicAttacIncreaseRate = heroSolder.MagicAttacIncreaseRate;
					MagicDefenceDecreaseRate = heroSolder.MagicDefenceDecreaseRate;
					Research16 				= BattleUserData.Research16;	
					Research16NormalAttackRate = GameDataManager.GetInstance().GetResearchData(16).NormalAttackRate;
					Research17 				= BattleUserData.Research17;	
					Research17SkillAttackRate = GameDataManager.GetInstance().GetResearchData(17).SkillAttackRate;
					Research20 				= BattleUserData.Research20;	
					Research20MagicAttackRate = GameDataManager.GetInstance().GetResearchData(20).MagicAttackRate;
					Research11 				= BattleUserData.Research11;	
					Research11DamageDecreaseRate = GameDataManager.GetInstance().GetResearchData(11).DamageDecreaseRate;
					Research22 				= BattleUserData.Research22;	
					Research22DefenceRate = GameDataManager.GetInstance().GetResearchData(22).DefenceRate;
					Research15 				= BattleUserData.Research15;	
					Research15NormalDefenceRate = GameDataManager.GetInstance().GetResearchData(15).DefaultResist;
					Research19 				= BattleUserData.Research19;	
					Research19SkillDefenceRate = GameDataManager.GetInstance().GetResearchData(19).DefaultEavsion;
					Research21 				= BattleUserData.Research21;	
					Research21MagicDefenceRate = GameDataManager.GetInstance().GetResearchData(21).DefaultCounterAttack;
					VoGdPlayerTitle vo1 = GameDataManager.GetInstance().GetPlayerTitleData(BattleUserData.EPlayerTitleID);
					AttPlayTitleLvDemageRate = vo1.NormalDamageIncreaseRate;
					DefPlayTitleLvDemageRate = vo1.NormalDamageDecreaseRate;
					AttSkillPlayTitleLvDemageRate = vo1.SkillDamageIncreaseRate;
					DefSkillPlayTitleLvDemageRate = vo1.SkillDamageDecreaseRate;
					AttMagicPlayTitleLvDemageRate = vo1.MagicDamageIncreaseRate;
					DefMagicPlayTitleLvDemageRate = vo1.MagicDamageDecreaseRate;				

					DecreaseDamage			 = (float)BattleHeroData.DecreaseDamage;
					ResistRate				 = (float)(heroSolder.Resist + BattleHeroData.Resist);
					EvasionRate				 = (float)(heroSolder.Evasion + BattleHeroData.Evasion);
					CountAttackRate			 = (float)(heroSolder.CounterAttack + BattleHeroData.CounterAttack);
					CriticalRate			 = (float)(heroSolder.Critical + BattleHeroData.Critical);
				}
			}			
		}
		// The shared tail sets names through the language table, then shows the sprites for the
		// current count and starts the idle motion.
		IsSprite				= heroSolder.IsSpirits;
		HeroName 				= GameDataManager.GetInstance().GetLang( hero.Name );
		SkillName				= GameDataManager.GetInstance().GetLang( heroSkill.Name );

		SetNpcCount();
		PlayWaitAni();
	}

	/// <summary>
	/// Turns on one BattleUnit_UnitN sprite per started share of soldiers. Example: MaxSolderCount
	/// 1000 over 5 slots is 200 per sprite, and 450 soldiers give 2.25, rounded up to 3, so Unit1
	/// to Unit3 show. With zero soldiers nothing changes, including LiveArmyCnt.
	/// </summary>
	public void SetNpcCount()
	{
		if( CurSolderCount > 0 )
		{
			float	cnt1		= (float)CurSolderCount / ((float)MaxSolderCount/(float)_armyIntCnt);
			int 	cnt2		= 0;
			LiveArmyCnt 		= Mathf.CeilToInt (cnt1);

			for( int i=0; i < LiveArmyCnt; i++ )
			{
				// cnt2 equals i before this test, so it always advances, and the names run from
				// Unit1 to Unit and LiveArmyCnt.
				if( cnt2 <= LiveArmyCnt )
					cnt2++;
				// Sprites are only switched on here. Reductions go through UnityDieCheck, which
				// plays the death clip and removes the sprite.
				foreach( tk2dAnimatedSprite ani in _anis )
				{
					if( ani.name == "BattleUnit_Unit"+cnt2+"" )
					{
						ani.gameObject.SetActive( true );
					}
				}
			}
		}
	}

	/// <summary>
	/// Stops every legacy Animation child. After OnDestroy has cleared _anis, the loop skips all
	/// entries.
	/// </summary>
	public void StopAni()
	{
		foreach( Animation ani in _anis1 )
		{
			if(_anis == null)
			continue;
			ani.Stop();
		}
	}

	/// <summary>
	/// Stops the legacy Animation on the shared status object, which PlayDefAni starts for
	/// SkillEffect_14.
	/// </summary>
	public void StopEffect()
	{
			_npcStatusMsg.GetComponent<Animation>().Stop ();
	}

	public void SetStatus()
	{
		// Nothing is shown when ScreenChange is 19 or a multi-user NPC battle is running.
		// VisibleStatusMsg and VisibleTargetNpc use the same guard, and DoNpcAction clears
		// SkillAttackName under it.
		if(GameDataManager.GetInstance().ScreenChange == 19 || UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData != null)
			return;

		_npcStatusMsg.gameObject.SetActive(false);

		// LType 0 selects the clips with the _cn suffix; any other value uses the plain names.
		if(GameConfig.GetInstance().LType == 0)
		{
			// These are separate ifs that replay one sprite, so the last match is what stays. With
			// NPCAttackStatus 3 and NPCDefanceStatus 0, critical starts and fail replaces it.
			if( NPCAttackStatus == 3 ) {
				VisibleStatusMsg ("critical_cn");
			}
			if( NPCAttackStatus == 1 ){
				VisibleStatusMsg ("avoid_cn");
			}
			if( NPCAttackStatus == 4 ){
				VisibleStatusMsg ("counterattack_cn");
			}
			if( NPCAttackStatus == 2){
				VisibleStatusMsg ("resistance_cn");
			}
			// A failed added effect shows fail, except after SkillEffect_2.
			if( ( NPCAddEffect == 0 && SkillAttackName != "SkillEffect_2") ) {
				VisibleStatusMsg ("fail_cn");
			}

			if( NPCDefanceStatus == 0) {
				VisibleStatusMsg ("fail_cn");
			}
		}
		else
		{
			if( NPCAttackStatus == 3 ) {
				VisibleStatusMsg ("critical");
			}
			if( NPCAttackStatus == 1 ){
				VisibleStatusMsg ("avoid");
			}
			if( NPCAttackStatus == 4 ){
				VisibleStatusMsg ("counterattack");
			}
			if( NPCAttackStatus == 2){
				VisibleStatusMsg ("resistance");
			}
			if( ( NPCAddEffect == 0 && SkillAttackName != "SkillEffect_2") ) {
				VisibleStatusMsg ("fail");
			}

			if( NPCDefanceStatus == 0) {
				VisibleStatusMsg ("fail");
			}
		}
	}

	public void VisibleStatusMsg(string name)
	{
		if(GameDataManager.GetInstance().ScreenChange == 19 || UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData != null)
			return;

		_npcStatusMsg.gameObject.SetActive(true);
		// Automatic play is switched off so that only the clip named here plays.
		_npcStatusMsg.gameObject.GetComponentInChildren<tk2dAnimatedSprite>().playAutomatically = false;

		// Enemies face the other way, so the message is mirrored with a negative x scale of the
		// same size.
		if(IsEnemy)
			_npcStatusMsg.gameObject.transform.localScale = new Vector3(-300, 300, 1);
		else
			_npcStatusMsg.gameObject.transform.localScale = new Vector3(300, 300, 1);

		_npcStatusMsg.gameObject.GetComponentInChildren<tk2dAnimatedSprite>().Play(name);
	}

	public void VisibleTargetNpc(bool flg)
	{
		if(GameDataManager.GetInstance().ScreenChange == 19 || UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData != null)
			return;

		// Showing the target cursor hides the full-spirit aura; hiding the cursor does not bring
		// the aura back.
		if(flg)
			_skEff50.gameObject.SetActive(false);

		_npcTarget.gameObject.SetActive(flg);
	}

	/// <summary>
	/// Runs one turn for this unit. First come the attack-result shortcuts, then either the
	/// attacker path, which ticks timed states and starts the attack motion, or the defender path,
	/// which applies Damag and plays the hit. The turn goes back through NpcAtkAction or
	/// NpcDefenseAction, either directly or from an animation callback.
	/// </summary>
	public void DoNpcAction()
	{
		// hero stays null until SetHeroData has run, so a unit that was never set up does nothing.
		if( hero == null ) {
			return;
		}
		_isSpAttack = false;
		// A critical only adds its message and carries on. Evade, resist and counter (1, 2, 4)
		// show their message, idle and end the turn at once.
		if(NPCAttackStatus == 3){
		SetStatus();
		}
		if( NPCAttackStatus == 1 ){
		SetStatus();
		PlayWaitAni();
		BGroupEventDispatcher.NpcDefenseAction();
		return;
		}
		if( NPCAttackStatus == 4 ){
			SetStatus();
			PlayWaitAni();
			BGroupEventDispatcher.NpcDefenseAction();
			return;
		}
		
		if( NPCAttackStatus == 2 ){
			SetStatus();
			PlayWaitAni();
			BGroupEventDispatcher.NpcDefenseAction();
			return;
		}

		if( IsAttackNpc )
		{
			// A stunned attacker skips its attack, but damage over time, close formation and
			// protection still tick before the turn passes.
			if( StunCount > 0 )
			{
				StunCount--;
				if( StunCount == 0 )
				{
					NPCAddEffect = 1;
					_stunAni.gameObject.SetActive(false);
				}

				if( DotCount > 0 )
				{
					DotCount--;
					if( DotCount == 0 ) 
					{
						NPCAddEffect = 1;
						_effectDotAni.gameObject.SetActive(false);
					}
					int dotNum = 0;
					// Example: MaxSolderCount 1000 gives -150 per turn for DotType 3 and -100 for
					// type 7. The cast truncates toward zero.
					if( DotType == 3 )
						dotNum = -(int)(MaxSolderCount * 0.15f);
					if( DotType == 7 )
						dotNum = -(int)(MaxSolderCount * 0.1f);

					CurSolderCount          += dotNum;
					_lbAtt.text				= dotNum.ToString();
					ScrollEffect( _lbAtt );    
					if( DotCount == 0 ) DotType = 0;
					// The count is floored at zero and copied into whichever source record exists,
					// so the loss persists in the battle data.
					if( CurSolderCount <= 0 )
						CurSolderCount = 0;

					if( BattleNpcHeroData != null )
						BattleNpcHeroData.CurSolderCount = CurSolderCount;					
					if( BattleHeroData != null )
						BattleHeroData.SolderCount = CurSolderCount;					

					// Death ends the turn here. UnityDieCheck plays the death motions and reports
					// to the dispatcher.
					if( CurSolderCount <= 0 )
					{
						UnityDieCheck();
						return;
					}		
				}
				if( CFormationCount > 0 )
				{
					CFormationCount--;
					if( CFormationCount == 0 )
					{
						IsCloseFormation = false;
						NPCAddEffect = 1;
						_skEff8.gameObject.SetActive(false);
					}
				}
				if( ProtectionCount > 0 )
				{
					ProtectionCount--;
					if( ProtectionCount == 0 ) 
					{
						IsProtection = false;
						NPCAddEffect = 1;
						_skEff5.gameObject.SetActive(false);
					}
				}
				BGroupEventDispatcher.NpcDefenseAction();
				return;
			}
			// With full spirit, the hero's own skill supplies SkillDamage and the aura is hidden
			// as the special attack starts. Otherwise the soldier skill is used if one was loaded.
			if( FightingSpirit >= 100 )
			{
				SkillDamage	= heroSkill.SkillDamage;
				_isSpAttack = true;
				_skEff50.gameObject.SetActive(false);
			}
			else if( heroSkillSp != null )
			{
				SkillDamage	= heroSkillSp.SkillDamage;
			}
			
			// The same damage-over-time step as in the stunned path, for an attacker that can act.
			if( DotCount > 0 )
			{
				DotCount--;
				if( DotCount == 0 ) 
				{
					NPCAddEffect = 1;
					_effectDotAni.gameObject.SetActive(false);
				}
				int dotNum = 0;
				if( DotType == 3 )
					dotNum = -(int)(MaxSolderCount * 0.15f);
				if( DotType == 7 )
					dotNum = -(int)(MaxSolderCount * 0.1f);
                CurSolderCount          += dotNum;
				
				_lbAtt.text				= dotNum.ToString();
				ScrollEffect( _lbAtt );    
				if( DotCount == 0 ) DotType = 0;
				if( CurSolderCount <= 0 )
					CurSolderCount = 0;
				if( BattleNpcHeroData != null )
					BattleNpcHeroData.CurSolderCount = CurSolderCount;
				if( BattleHeroData != null )
					BattleHeroData.SolderCount = CurSolderCount;
				if( CurSolderCount <= 0 )
				{
					UnityDieCheck();
					return;
				}		
			}
			if( CFormationCount > 0 )
			{
				CFormationCount--;
				if( CFormationCount == 0 )
				{
					IsCloseFormation = false;
					NPCAddEffect = 1;
					_skEff8.gameObject.SetActive(false);
				}
			}
			if( ProtectionCount > 0 )
			{
				ProtectionCount--;
				if( ProtectionCount == 0 ) 
				{
					IsProtection = false;
					NPCAddEffect = 1;
					_skEff5.gameObject.SetActive(false);
				}
			}

			//스킬 이펙트
			if( UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null && IsSkillAttack == true )
			{
				// These three skills first play a pre-attack clip. Its delegate starts the attack
				// motion, so this path returns without calling PlayAni.
				if( heroSkill.EffectName == "SkillEffect_1" ||  heroSkill.EffectName == "SkillEffect_11" || heroSkill.EffectName == "SkillEffect_12" )
				{
					if( heroSkill.EffectName == "SkillEffect_1" )
					{
						_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
						_effectAni.transform.parent 	= transform;
						_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -5);
						_effectAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);
						_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect1_1;
						_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_1_01");
					}
					if( heroSkill.EffectName == "SkillEffect_11" )
					{
						_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
						_effectAni.transform.parent 	= transform;
						_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -5);
						_effectAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);
						_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect11_1;
						_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_11_01");
					}
					if( heroSkill.EffectName == "SkillEffect_12" )
					{
						_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
						_effectAni.transform.parent 	= transform;
						_effectAni.gameObject.transform.localPosition 		= new Vector3(-65, -40, -5);
						_effectAni.gameObject.transform.localScale 			= new Vector3(400, 400, 1);
						_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect12_1;
						_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_12_01");
					}
					return;
				}
			}
			if( heroSkill.EffectName == "SkillEffect_19" && IsSkillAttack==true && UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData == null )
			{
				// A legacy Animation prefab played alongside the attack motion; nothing waits for
				// it.
				_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffectAni_19_1"));
				_effectAni.transform.parent 	= transform;
				_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -15);
				_effectAni.gameObject.transform.localScale 		= new Vector3(500, 500, 1);
				_effectAni.GetComponent<Animation>().Play();
			}

			PlayAni( ATTACK );
		}
		else
		{
			// On defense, the aura stays only while spirit is still 100 or more.
			if(FightingSpirit < 100) 
				_skEff50.gameObject.SetActive(false);
			if( (NPCDefanceStatus == 2 || NPCDefanceStatus == 4))
			{
				// Close formation example: Damag -5000 times 0.00001 is -0.05, which truncates to
				// 0 and is then forced to -1, so the hit still counts as one soldier.
				if( IsCloseFormation ) 
				{
					if( DamageType == 2 || DamageType ==1 ) 
					{
						int cnt = (int)(Damag * 0.00001f);
						Damag = cnt;
						if (Damag == 0) {
							Damag = -1;
						}
					}
				}
				// Protection keeps 40 percent, so -500 becomes -200. It stacks with close
				// formation when both flags are on.
				if( IsProtection )
				{
					if( DamageType == 1 || DamageType ==2 ||DamageType ==3)
					{
						int cnt = (int)(Damag * 0.4f);
						Damag = cnt;
						if (Damag == 0) {
							Damag = -1;
						}
					}
				}
				// Damag is added, so a negative hit lowers the count, and the result is floored at
				// zero.
				int maxHp = CurSolderCount + Damag;
				if( maxHp < 0 )
					CurSolderCount = 0;
				else					
					CurSolderCount = maxHp;

				if( BattleNpcHeroData != null )
				BattleNpcHeroData.CurSolderCount = CurSolderCount;
				if( BattleHeroData != null )
					BattleHeroData.SolderCount = CurSolderCount;

				// Under this guard the effect name is cleared, so the hit falls through to the
				// last else and just plays the defense motion.
				if(GameDataManager.GetInstance().ScreenChange == 19 || UserDataManager.GetInstance().BattleInfo.NPCBattleMultiUserData != null)
					SkillAttackName = string.Empty;

				// Effects in this chain do not start the defense motion here; their completion
				// delegates or the PlayDefAni loop start it later. SkillEffect_14 reuses the
				// SkillEffect_2 visual.
				if( SkillAttackName == "SkillEffect_1" ) {
					PlayNpcEffect( "SkillEffect_1" );
				}
				else if( SkillAttackName == "SkillEffect_7" ) {
					PlayNpcEffect( "SkillEffect_7" );
				}
				else if( SkillAttackName == "SkillEffect_2" ) {
					PlayNpcEffect( "SkillEffect_2" );
				}
				else if( SkillAttackName == "SkillEffect_14" ) {
					PlayNpcEffect( "SkillEffect_2" );
				}
				else if( SkillAttackName == "SkillEffect_9" ) {
					PlayNpcEffect( "SkillEffect_9" );
				}
				else if( SkillAttackName == "SkillEffect_10" ) {
					PlayNpcEffect( "SkillEffect_10" );
				}
				else if( SkillAttackName == "SkillEffect_12" ) {
					PlayNpcEffect( "SkillEffect_12_02" );
				}
				else if( SkillAttackName == "SkillEffect_17" ) {
					PlayNpcEffect( "SkillEffect_17" );
				}
				else if( SkillAttackName == "SkillEffect_18" ) {
					PlayNpcEffect( "SkillEffect_18" );
				}
				else if( SkillAttackName == "SkillEffect_19" ) {
					PlayNpcEffect( "SkillEffect_19_2" );
				}
				else 
				{
					// These effects play beside the defense motion started below. Skills 20 and 21
					// use their _2 variants.
					if( SkillAttackName == "SkillEffect_4" ) {
						PlayNpcEffect( "SkillEffect_4" );
					}
					else if( SkillAttackName == "SkillEffect_3" ) {
						PlayNpcEffect( "SkillEffect_3" );
					}
					else if( SkillAttackName == "SkillEffect_6" ) {
						PlayNpcEffect( "SkillEffect_6" );
					}
					else if( SkillAttackName == "SkillEffect_13" ) {
						PlayNpcEffect( "SkillEffect_13" );
					}
					else if( SkillAttackName == "SkillEffect_16" ) {
						PlayNpcEffect( "SkillEffect_16" );
					}
					if( SkillAttackName == "SkillEffect_20" ) {
						PlayNpcEffect( "SkillEffect_20_2" );
					}
					if( SkillAttackName == "SkillEffect_21" ) {
						PlayNpcEffect( "SkillEffect_21_2" );
					}
					PlayAni( DEFENSE );
				}
			}

			// Status 3 shows no hit. The unit just idles and passes the turn.
			if( NPCDefanceStatus == 3 )
			{
				PlayWaitAni();
				BGroupEventDispatcher.NpcDefenseAction();
			}
			if( NPCDefanceStatus == 5 )
			{                
				// Example: Heal 120 shows " + 120" on the heal label, Heal -30 shows "-30" on the
				// damage label, and 0 shows nothing.
				if(Heal > 0)
				{
					_lbHeal.text	= " + " + Heal.ToString();
					ScrollEffect(_lbHeal);
				}
				if(Heal < 0)
				{
					_lbAtt.text = Heal.ToString();
					ScrollEffect(_lbAtt);
				}
				PlayWaitAni();
				BGroupEventDispatcher.NpcDefenseAction();
			}	
			if( NPCDefanceStatus == 0 )
			{
				SetStatus();
				PlayWaitAni();
				BGroupEventDispatcher.NpcDefenseAction();
			}
		}    
	}

	/// <summary>
	/// The pre-attack clip has finished, so the effect is removed and the attack motion starts.
	/// </summary>
	private void CompleteEffect1_1(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		PlayAni( ATTACK );
	}

	/// <summary>
	/// Same finish as CompleteEffect1_1, here for the SkillEffect_11_01 clip.
	/// </summary>
	private void CompleteEffect11_1(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		PlayAni( ATTACK );
	}

	/// <summary>
	/// Same body as CompleteEffect11_1.
	/// </summary>
	private void CompleteEffect11_2(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		PlayAni( ATTACK );
	}
	
	/// <summary>
	/// Starts the attack motion and, at the same moment, a follow-up SkillEffect_12_03 clip whose
	/// delegate only removes it.
	/// </summary>
	private void CompleteEffect12_1(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		PlayAni( ATTACK );

		_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffect_0"));
		_effectAni.transform.parent 	= transform;
		_effectAni.transform.localPosition 	= new Vector3(-60, 0, -5);
		_effectAni.transform.localScale 	= new Vector3(-400, 400, 1);
		_effectAni.GetComponent<tk2dAnimatedSprite>().animationCompleteDelegate = CompleteEffect12_02;
		_effectAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_12_03");	
	}

	private void CompleteEffect12_02(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
	}
	
	/// <summary>
	/// AttSkillId 1 adds the stun visual before the defense motion. The id is then cleared so the
	/// stun is added only once.
	/// </summary>
	private void CompleteEffect1_03(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		if( AttSkillId == 1 )
		{
			PlayNpcEffect( "SkillEffect_51" );
		}
		PlayAni( DEFENSE );
		AttSkillId	= 0;
	}

	/// <summary>
	/// Effects that play beside an already running defense motion only need to remove themselves.
	/// CompleteEffect4 and CompleteEffect6 do the same.
	/// </summary>
	private void CompleteEffect3(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
	}
	
	private void CompleteEffect4(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
	}
	
	/// <summary>
	/// The stun visual shows only while StunCount is positive and NPCAddEffect is not 0; then the
	/// defense motion starts.
	/// </summary>
	private void CompleteEffect7(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;

		if( StunCount > 0 && NPCAddEffect != 0){
			PlayNpcEffect( "SkillEffect_51" );
		}
		PlayAni( DEFENSE );
	}
	
	/// <summary>
	/// Removes both layers and starts the defense motion. SkillEffect_9, SkillEffect_common02 and
	/// SkillEffect_18 end here.
	/// </summary>
	private void CompleteEffect9_1(tk2dAnimatedSprite ani, int index)
	{
		if( _effectAni1 != null )
			Destroy (_effectAni1);
		Destroy (_effectAni);
		_effectAni = null;
		PlayAni( DEFENSE );
	}	

	/// <summary>
	/// Removes both layers only. The PlayDefAni loop or an already running defense motion handles
	/// what follows.
	/// </summary>
	private void CompleteEffect10(tk2dAnimatedSprite ani, int index)
	{
		if( _effectAni1 != null )
			Destroy (_effectAni1);
		Destroy (_effectAni);
		_effectAni = null;
	}

	/// <summary>
	/// For SkillEffect_17 the finish chains into SkillEffect_common02, whose delegate then starts
	/// the defense motion. SkillEffect_13 stops here.
	/// </summary>
	private void CompleteEffect13(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		Destroy (_effectAni1);
		_effectAni1 = null;
		if( SkillAttackName == "SkillEffect_17" )
		{
			PlayNpcEffect( "SkillEffect_common02" );
			
		}
	}

	/// <summary>
	/// After the SkillEffect_2 hit, the damage-over-time and stun visuals are switched on if their
	/// counters are set. The PlayDefAni loop started alongside shows the damage.
	/// </summary>
	private void CompleteEffect2(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		if( DotCount > 0 )
		{
			_effectDotAni.gameObject.transform.localPosition 	= new Vector3(-70, 0, -5);
			_effectDotAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);

			_effectDotAni.gameObject.SetActive(true);
			_effectDotAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_52");
		}
		if( StunCount > 0 )
		{
			PlayNpcEffect( "SkillEffect_51" );
		}
	}

	private void CompleteEffect6(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
	}

	/// <summary>
	/// Idle pose for every active unit sprite: the stop clip while stunned, otherwise the wait
	/// clip. Automatic play is turned back on because PlayAni switches it off.
	/// </summary>
	public void PlayWaitAni()
	{
		if( StunCount > 0 )
		{
			foreach ( tk2dAnimatedSprite ani in _anis )
			{
				if( ani != null )
				{
					if( ani.name.Contains("BattleUnit")  &&  ani.gameObject.activeSelf )
					{
						ani.playAutomatically = true;
						ani.Play( "BattleUnit_Stop" );
					}
				}
			}
		}
		else
		{
			foreach ( tk2dAnimatedSprite ani in _anis )
			{
				if( ani != null )
				{
					if( ani.name.Contains("BattleUnit")  && ani.gameObject.activeSelf )
					{
						ani.playAutomatically = true;
						ani.Play( "BattleUnit_Wait" );
					}
				}				
			}
		}
	}

	/// <summary>
	/// Replays the defense clip on all active unit sprites for eight rounds; CompletePlayDefAni
	/// starts the next round once eff2Cnt2 reaches eff2Cnt1. The ninth call shows the damage, idles
	/// and runs the death check instead. With no active sprite no completion arrives, so no further
	/// round starts.
	/// </summary>
	public void PlayDefAni()
	{
		eff2Cnt++;
		eff2Cnt1=0;
		eff2Cnt2=0;
		if(eff2Cnt<9){
			foreach ( tk2dAnimatedSprite ani in _anis )
			{
				if( ani != null )
				{
					if( ani.name.Contains("BattleUnit")  && ani.gameObject.activeSelf )
					{
						ani.playAutomatically = true;
						ani.animationCompleteDelegate = CompletePlayDefAni;
						ani.Play(DEFENSE);
						eff2Cnt1++;
					}
				}
			}
		}else{
			_lbAtt.text				= Damag.ToString();
			ScrollEffect( _lbAtt );
				PlayWaitAni();
				UnityDieCheck();

				// After the loop, a stun gets its visual. Otherwise SkillEffect_14 shows the plain
				// "fail" clip, whatever the LType, and plays the legacy animation on the status
				// object.
				if( StunCount > 0 && NPCAddEffect != 0 ){
					PlayNpcEffect( "SkillEffect_51" );
				}
				else if( SkillAttackName == "SkillEffect_14" ){
					if(IsEnemy)
						_npcStatusMsg.gameObject.transform.localScale = new Vector3(-300, 300, 1);
					else
						_npcStatusMsg.gameObject.transform.localScale = new Vector3(300, 300, 1);
					_npcStatusMsg.gameObject.SetActive( true );
					_npcStatusMsg.gameObject.GetComponent<Animation>().Play();
					_npcStatusMsg.gameObject.GetComponentInChildren<tk2dAnimatedSprite>().Play ("fail");
				}
		}
	}
	/// <summary>
	/// Rewinds each finished sprite and counts it. The next round starts once every sprite started
	/// this round is done.
	/// </summary>
	private void CompletePlayDefAni(tk2dAnimatedSprite ani, int index)
	{
		ani.SetFrame(0);
		eff2Cnt2++;
		if(eff2Cnt1 == eff2Cnt2){
			PlayDefAni();
		}	
	}

	/// <summary>
	/// Puts every active unit sprite on the stop clip, as PlayWaitAni does while stunned.
	/// </summary>
	public void PlayStopAni()
	{
		foreach ( tk2dAnimatedSprite ani in _anis )
		{
			if( ani != null )
			{
				if( ani.name.Contains("BattleUnit")  && ani.gameObject.activeSelf )
				{
					ani.playAutomatically = true;
					ani.Play( "BattleUnit_Stop" );
				}
			}
		}
	}

	/// <summary>
	/// Plays one clip on every BattleUnit sprite and counts them in cnt0. The list is fetched again
	/// first, so sprites hidden or destroyed by CompleteDieDoing drop out and the count matches the
	/// sprites actually playing. This also replaces the _anis that the other methods use.
	/// </summary>
	private void PlayAni( string name )
	{
		cnt	= 0;
		cnt0	= 0;
		_AniType	= name;
		_anis = gameObject.GetComponentsInChildren<tk2dAnimatedSprite>();
		foreach ( tk2dAnimatedSprite ani in _anis )
		{
			if( ani != null )
			{
				if( ani.name.Contains("BattleUnit") )
				{
					ani.playAutomatically = false;
					ani.animationCompleteDelegate = CompleteDoing;
					ani.Play( name );
					cnt0++;
				}
			}

		}
	}
	/// <summary>
	/// Runs once per sprite. The follow-up runs only after the last of the cnt0 sprites has
	/// finished.
	/// </summary>
	public void CompleteDoing(tk2dAnimatedSprite ani, int index)
	{
		ani.SetFrame(0);
		cnt++;
		if( _isSpAttack )
		{
			_skEff50.gameObject.SetActive(false);
		}
		if( cnt0 == cnt )
		{
			// After the attack: an optional SkillEffect_20 animation, then the dispatcher's attack
			// callback and the idle pose.
			if( _AniType == ATTACK )
			{
				if( IsSkillAttack == true && heroSkill.EffectName == "SkillEffect_20" )
				{
					_effectAni						= (GameObject)Instantiate(Resources.Load("Prefabs/Battle/Effect/SkillEffectAni_20_1"));
					_effectAni.transform.parent 	= transform;
					_effectAni.gameObject.transform.localPosition 	= new Vector3(-65, -40, -5);
					_effectAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);
					_effectAni.GetComponent<Animation>().Play();
				}
				BGroupEventDispatcher.NpcAtkAction();
				PlayWaitAni();
			}
			else if( _AniType == DEFENSE )//수비모션
			{
				// After the defense: hit sound, a stun visual only for SkillEffect_46, the
				// damage-over-time visual, the damage number, the idle pose, then the death check,
				// which reports the turn.
				EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.NORMAL_ATTACK, false);
				if( StunCount > 0 && NPCAddEffect != 0 && SkillAttackName == "SkillEffect_46"){
					PlayNpcEffect( "SkillEffect_51" );
				}
				if( DotCount > 0)
				{
					PlayNpcEffect( "SkillEffect_47" );
				}

				_lbAtt.text				= Damag.ToString();
				ScrollEffect( _lbAtt );
				PlayWaitAni();
				UnityDieCheck();
			}
		}
	}

	/// <summary>
	/// Compares the standing sprites with what CurSolderCount now supports and plays the death clip
	/// on the highest-numbered extras. Example: Max 1000 over 5 slots, 3 standing, 150 left gives
	/// 0.75, rounded up to 1, so Unit2 and Unit3 die and LiveArmyCnt becomes 1. With no deaths it
	/// reports at once; otherwise CompleteDieDoing reports later.
	/// </summary>
	public void UnityDieCheck()
	{
		if(_anis == null)
		return;
		cnt2 = 0;
		cnt3 = 0;
		
		float	cnt1		= (float)CurSolderCount / ((float)MaxSolderCount/(float)_armyIntCnt);
		// Negative counts are treated as zero, and dieCnt is floored at zero, so LiveArmyCnt never
		// rises here.
		if( cnt1 <= 0 ) cnt1 = 0;
		int 	aliveCnt	= Mathf.CeilToInt (cnt1);
		
		int		dieCnt	= LiveArmyCnt - aliveCnt;
		if( dieCnt < 0 ) dieCnt = 0;
		LiveArmyCnt -= dieCnt;
		if( dieCnt > 0 )
		{
			// j + 1 turns the zero-based loop index into the sprite number. Only sprites that are
			// still active are started and counted in cnt2.
			for( int j=LiveArmyCnt; j<(LiveArmyCnt+dieCnt); j++ )
			{
				for( int k=0; k < _anis.Length; k++ )
				{
					if( _anis[k].name == "BattleUnit_Unit"+(j+1)+"" && _anis[k].gameObject.activeSelf )
					{
						cnt2++;
						_anis[k].playAutomatically = true;
						_anis[k].animationCompleteDelegate = CompleteDieDoing;
						_anis[k].Play( DIE );							
						break;
					}
				}
			}
		}
		else
		{
			BGroupEventDispatcher.NpcDefenseAction();
		}
	}

	public void StunAniDisable()
	{
		if(_stunAni != null)
			_stunAni.gameObject.SetActive(false);
	}

	public void DotAniDisable()
	{
		if(_effectDotAni != null)
			_effectDotAni.gameObject.SetActive(false);
	}

	//유닛 죽이기
	public void CompleteDieDoing(tk2dAnimatedSprite ani, int index)
	{
		// Each finished death clip hides its sprite and destroys the sprite component. After the
		// last one, the survivors idle; if none are left, every persistent effect is hidden and
		// IsDie is set before the turn is reported.
		cnt3++;
		ani.SetFrame(0);
		ani.gameObject.SetActive( false );
		Destroy( ani );
		if( cnt2 == cnt3 )
		{
			PlayWaitAni();
			if( LiveArmyCnt <= 0 )
			{
				_effectDotAni.gameObject.SetActive(false);
				_stunAni.gameObject.SetActive(false);
				_skEff5.gameObject.SetActive(false);
				_skEff8.gameObject.SetActive(false);
				_skEff50.gameObject.SetActive(false);
				IsDie	= true;
			}		
			BGroupEventDispatcher.NpcDefenseAction();		
		}
	}
	/// <summary>
	/// Shared finish for buff and status effects: remove them, show any fighting-spirit gain, then
	/// restore the ongoing visuals. Stun takes priority over the full-spirit aura.
	/// </summary>
	private void CompleteEffect(tk2dAnimatedSprite ani, int index)
	{
		Destroy (_effectAni);
		_effectAni = null;
		if( _effectAni1 != null )
			Destroy (_effectAni1);

		if( IncFightingSpirit > 0 )
		{
			_lbSp.text	= _strBATTLE_TEXT_EFF_MESSAAGE + IncFightingSpirit.ToString();
			ScrollEffect( _lbSp );    
		}

		if( NPCAddEffect == 3 )
		{
			_effectDotAni.gameObject.transform.localPosition 	= new Vector3(-70, 0, -5);
			_effectDotAni.gameObject.transform.localScale 		= new Vector3(400, 400, 1);
			_effectDotAni.gameObject.SetActive(true);
			_effectDotAni.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_52");
		}

		if( StunCount > 0 )
		{
			PlayNpcEffect( "SkillEffect_51" );
		}
		else if( FightingSpirit >= 100 ) {
			_skEff50.gameObject.transform.localPosition 	= new Vector3(-70, -40, -5);
			_skEff50.gameObject.transform.localScale 		= new Vector3(250,250, 1);
			_skEff50.gameObject.SetActive(true);
			_skEff50.GetComponent<tk2dAnimatedSprite>().Play("SkillEffect_50");
		}
	}

	private void ScrollEffect( UILabel lb )
	{
		// A "0" is shown as an empty label.
		if(lb.text == "0")
		{
			lb.text = string.Empty;
		}
		// The label rises 45 units over 0.7 seconds and fades out over 0.71 seconds. When the fade
		// finishes, NGUI calls OnScrollEffectComplate by name on this object.
		TweenPosition.Begin (lb.gameObject, 0.7f, new Vector3(lb.gameObject.transform.localPosition.x, lb.gameObject.transform.localPosition.y + 45, lb.gameObject.transform.localPosition.z));
		TweenAlpha.Begin (lb.gameObject, 0.71f, 0.0f).eventReceiver = gameObject;
		
		TweenAlpha tweenAlpha = lb.gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.callWhenFinished = "OnScrollEffectComplate";
	}
	
	/// <summary>
	/// Resets all three labels, not only the one that finished, to y -32 and full opacity. A
	/// pending spirit decrease from SkillEffect_9, 15 or 18 then scrolls as a second message.
	/// DecFightingSpirit is zeroed, so the next callback does not repeat it.
	/// </summary>
	private void OnScrollEffectComplate()
	{
		_lbHeal.text	= string.Empty;
		_lbHeal.gameObject.transform.localPosition 	= new Vector3(_lbHeal.gameObject.transform.localPosition.x, -32, _lbHeal.gameObject.transform.localPosition.z);
		_lbHeal.color	= new Color(1,1,1,1);	

		_lbAtt.text		= string.Empty;
		_lbAtt.gameObject.transform.localPosition 	= new Vector3(_lbAtt.gameObject.transform.localPosition.x, -32, _lbAtt.gameObject.transform.localPosition.z);
		_lbAtt.color	= new Color(1,1,1,1);	

		_lbSp.text		= string.Empty;
		_lbSp.gameObject.transform.localPosition 	= new Vector3(_lbSp.gameObject.transform.localPosition.x, -32, _lbSp.gameObject.transform.localPosition.z);
		_lbSp.color		= new Color(1,1,1,1);	

		IncFightingSpirit = 0;
		if( DecFightingSpirit != 0 && ( SkillAttackName == "SkillEffect_9" || SkillAttackName == "SkillEffect_18" || SkillAttackName == "SkillEffect_15" ) ) {
			_lbSp.text	= _strBATTLE_TEXT_EFF_MESSAAGE +  DecFightingSpirit.ToString();
			ScrollEffect( _lbSp );    
			DecFightingSpirit	= 0;
		}
	}
	
	/// <summary>
	/// Scales the label to 45, mirrored for enemies, over 0.4 seconds and fades it over 0.8
	/// seconds. Its callback does nothing.
	/// </summary>
	private void Scaleffect( UILabel lb )
	{
		if(IsEnemy)
			TweenScale.Begin (lb.gameObject, 0.4f, new Vector3(-45, 45, 1));
		else
			TweenScale.Begin (lb.gameObject, 0.4f, new Vector3(45, 45, 1));
		TweenAlpha.Begin (lb.gameObject, 0.8f, 0.0f).eventReceiver = gameObject;
		
		TweenAlpha tweenAlpha = lb.gameObject.GetComponent<TweenAlpha>();
		tweenAlpha.callWhenFinished = "OnScaleEffectComplate";
	}

	private void OnScaleEffectComplate()
	{
		
	}

	/// <summary>
	/// Rewinds every sprite in _anis. After PlayAni, that list holds only the sprites that were
	/// active then.
	/// </summary>
	public void ResetAnimation()
	{
		foreach ( tk2dAnimatedSprite ani in _anis )
		{
			ani.SetFrame(0);
		}
	}

	/// <summary>
	/// Drops references. StopAni and UnityDieCheck test _anis for null afterwards.
	/// </summary>
	private void OnDestroy()
	{
		_anis1	= null;
		_anis	= null;
		_effectAni						= null;
		_effectDotAni					= null;
		_stunAni						= null;
		_skEff5							= null;
		_skEff8							= null;
		_skEff50						= null;
		_npcStatusMsg					= null;
		_npcTarget						= null;
		
		BattleUserData 			= null;
		BattleEnemyUserData 	= null;
		BattleNpcHeroData		= null;
		BattleHeroData			= null;
		hero					= null;
		heroSkill				= null;
		heroSkillSp				= null;
		heroSolder				= null;
		BGroupEventDispatcher	= null;
		
		_lbs					= null;
		_lbAtt					= null;
		_lbHeal					= null;
		_lbSp					= null;
	}
}
