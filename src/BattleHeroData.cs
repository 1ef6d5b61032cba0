/*
 * Holds one hero's battle stats. The constructor fills the base attributes, soldier type and skill
 * from game data, and callers set the level, counts and summed combat values afterwards.
 * SetBattleHeroData overwrites every field from another instance, which BattleUserData uses to
 * refresh heroes it already holds, matched by HeroId.
 */
using Model.GameData.vo;

public class BattleHeroData 
{

    public int FormationIndex;
    public int HeroLevel;
    public int HeroId;
    public int SolderCount;
	public int MaxSolderCount;
    public int SoldierTitleID;
    public int SoldierID;


    public int SumLeaderShip;
    public int SumBrave;
    public int SumIntellect;

    public int BaseLeaderShip;
    public int BaseBrave;
    public int BaseIntellect;
    public int FightingSpirit;

    public int SumNormalAttack;
    public int SumNormalDefence;
    public int SumSkillAttack;
    public int SumSkillDefence;
    public int SumMagicAttack;
    public int SumMagicDefence;
    public double PercentAttack;
    public double PercentDefence;
    public double DecreaseDamage;
    public double Evasion;
    public double Critical;
    public double CounterAttack;
    public double Resist;

	
	public VoGdSkill SkillData ;

    /// <summary>
    /// Loads the game hero by id. SolderCount, HeroLevel, FormationIndex, SoldierTitleID and the
    /// Sum and Percent fields stay 0 until a caller assigns them.
    /// </summary>
    public BattleHeroData(int eHeroId )
    {
        
		VoGdHero heroData = GameDataManager.GetInstance().GetHeroData(eHeroId );
        SoldierID = heroData.ESoldierID;
        BaseLeaderShip = heroData.LeaderShip;
        BaseBrave = heroData.Brave;
        BaseIntellect = heroData.Intellect;
        FightingSpirit = 0;

        HeroId = eHeroId;
        SkillData = GameDataManager.GetInstance().GetSkillData(heroData.ESkillID);
	}



	/// <summary>
	/// Copies every field from obj, including HeroId, so this instance takes on obj's identity.
	/// SkillData is assigned from obj rather than reloaded from game data.
	/// </summary>
	public void SetBattleHeroData( BattleHeroData obj )
    {
		this.FormationIndex =obj.FormationIndex;
		this.HeroLevel = obj.HeroLevel;
		this.HeroId = obj.HeroId;
		this.SolderCount = obj.SolderCount;
		this.MaxSolderCount = obj.MaxSolderCount;
		this.SoldierTitleID = obj.SoldierTitleID;
		this.SoldierID = obj.SoldierID;
		this.SumLeaderShip = obj.SumLeaderShip;
		this.SumBrave = obj.SumBrave;
		this.SumIntellect = obj.SumIntellect;

		this.BaseLeaderShip = obj.BaseLeaderShip;
		this.BaseBrave = obj.BaseBrave;
		this.BaseIntellect = obj.BaseIntellect;
		this.FightingSpirit = obj.FightingSpirit;

		this.SumNormalAttack = obj.SumNormalAttack;
		this.SumNormalDefence = obj.SumNormalDefence;
		this.SumSkillAttack = obj.SumSkillAttack;
		this.SumSkillDefence = obj.SumSkillDefence;
		this.SumMagicAttack = obj.SumMagicAttack;
		this.SumMagicDefence = obj.SumMagicDefence;
		this.PercentAttack = obj.PercentAttack;
		this.PercentDefence = obj.PercentDefence;
		this.DecreaseDamage = obj.DecreaseDamage;
		this.Evasion = obj.Evasion;
		this.Critical = obj.Critical;
		this.CounterAttack = obj.CounterAttack;
		this.Resist = obj.Resist;


		this.SkillData = obj.SkillData ;
    }


}
