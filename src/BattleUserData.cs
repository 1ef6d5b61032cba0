/*
 * Holds one player's battle setup: name, level, title, random seed, formation, numbered research
 * values, buffs, combat rates and a list of per-hero battle data. Clon builds a separate copy with
 * fresh hero objects. SetBattleUserData overwrites this object's scalar fields from another and
 * merges heroes by id through GetBattleHeroData and SetBattleHeroData. The hero list is created in
 * the constructor and is never replaced by the merge, so heroes must already be present to receive
 * updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleUserData 
{
    public double OwnerPlayerID;

    public string PlayerName;
    public bool IsBattlePlayData;
    public int PlayerLevel;

    public int EPlayerTitleID;

    public int RandomSeed;
    public int FormationId;

    /// <summary>
    /// Clon and SetBattleUserData each copy all nine research values, so a new one must be added in
    /// both.
    /// </summary>
    public int Research11;
    public int Research15;
    public int Research16;
    public int Research17;
    public int Research18;
    public int Research19;
    public int Research20;
    public int Research21;
    public int Research22;

    public int WinCount;
    public double AttBuff;
    public double DefBuff;
    public List<BattleHeroData> HeroDataList;

    /// <summary>
    /// Player-level combat rates, copied by both Clon and SetBattleUserData; heroes carry their own
    /// fields with the same names.
    /// </summary>
    public float CounterAttack;
    public float Resist;
    public float Critical;
    public float Evasion;
     

    /// <summary>
    /// Starts with an empty hero list so lookups and SetBattleUserData can iterate it without a
    /// null check; the other fields keep their default values.
    /// </summary>
    public BattleUserData()
    {
        OwnerPlayerID = 0;
        IsBattlePlayData = false;
        WinCount =0;
        HeroDataList =new List<BattleHeroData>();
    }

    /// <summary>
    /// Each hero becomes a new BattleHeroData built from its HeroId with its stats copied field by
    /// field, so later changes to the copy's heroes leave the original's heroes untouched. A field
    /// added to BattleHeroData must be added to this loop to survive cloning.
    /// </summary>
    public BattleUserData Clon()
    {
        BattleUserData newdata = new BattleUserData();
        newdata.PlayerName = this.PlayerName;
        newdata.IsBattlePlayData = this.IsBattlePlayData;
        newdata.PlayerLevel = this.PlayerLevel;
        newdata.EPlayerTitleID = this.EPlayerTitleID;
        newdata.RandomSeed = this.RandomSeed;
        newdata.FormationId = this.FormationId;
        newdata.Research11 = this.Research11;
        newdata.Research15 = this.Research15;
        newdata.Research18 = this.Research18;
        newdata.Research19 = this.Research19;
        newdata.Research21 = this.Research21;
        newdata.Research16 = this.Research16;
        newdata.Research17 = this.Research17;
        newdata.Research20 = this.Research20;
        newdata.Research22 = this.Research22;
        newdata.CounterAttack = this.CounterAttack;
        newdata.Resist = this.Resist;
        newdata.Critical = this.Critical;
        newdata.Evasion = this.Evasion;
        newdata.WinCount = this.WinCount;        
        newdata.HeroDataList = new List<BattleHeroData>();
        BattleHeroData heroD = null;
        for (int i = 0; i < this.HeroDataList.Count; i++ ) {

            heroD = new BattleHeroData(this.HeroDataList[i].HeroId);
            heroD.FormationIndex = this.HeroDataList[i].FormationIndex;
            heroD.HeroLevel = this.HeroDataList[i].HeroLevel;
            heroD.HeroId = this.HeroDataList[i].HeroId;
            heroD.SolderCount = this.HeroDataList[i].SolderCount;
            heroD.MaxSolderCount = this.HeroDataList[i].MaxSolderCount;
            heroD.SoldierTitleID = this.HeroDataList[i].SoldierTitleID;
            heroD.SoldierID = this.HeroDataList[i].SoldierID;
            heroD.SumLeaderShip = this.HeroDataList[i].SumLeaderShip;
            heroD.SumBrave = this.HeroDataList[i].SumBrave;
            heroD.SumIntellect = this.HeroDataList[i].SumIntellect;

            heroD.BaseLeaderShip = this.HeroDataList[i].BaseLeaderShip;
            heroD.BaseBrave = this.HeroDataList[i].BaseBrave;
            heroD.BaseIntellect = this.HeroDataList[i].BaseIntellect;
            heroD.FightingSpirit = this.HeroDataList[i].FightingSpirit;

            heroD.SumNormalAttack = this.HeroDataList[i].SumNormalAttack;
            heroD.SumNormalDefence = this.HeroDataList[i].SumNormalDefence;
            heroD.SumSkillAttack = this.HeroDataList[i].SumSkillAttack;
            heroD.SumSkillDefence = this.HeroDataList[i].SumSkillDefence;
            heroD.SumMagicAttack = this.HeroDataList[i].SumMagicAttack;
            heroD.SumMagicDefence = this.HeroDataList[i].SumMagicDefence;
            heroD.PercentAttack = this.HeroDataList[i].PercentAttack;
            heroD.PercentDefence = this.HeroDataList[i].PercentDefence;
            heroD.DecreaseDamage = this.HeroDataList[i].DecreaseDamage;
            heroD.Evasion = this.HeroDataList[i].Evasion;
            heroD.Critical = this.HeroDataList[i].Critical;
            heroD.CounterAttack = this.HeroDataList[i].CounterAttack;
            heroD.Resist = this.HeroDataList[i].Resist;
            newdata.HeroDataList.Add(heroD);
        }

        return newdata;

    }


    /// <summary>
    /// Requires a non-null obj with a non-null HeroDataList; scalar fields are overwritten first,
    /// then heroes are merged.
    /// </summary>
    public void SetBattleUserData( BattleUserData obj )
    {
        this.OwnerPlayerID = obj.OwnerPlayerID;
        this.PlayerName = obj.PlayerName;
        this.IsBattlePlayData = obj.IsBattlePlayData;
        this.PlayerLevel = obj.PlayerLevel;
        this.EPlayerTitleID = obj.EPlayerTitleID;

        this.RandomSeed = obj.RandomSeed;
        this.FormationId = obj.FormationId;
        this.Research11 = obj.Research11;
        this.Research15 = obj.Research15;
        this.Research16 = obj.Research16;
        this.Research17 = obj.Research17;
        this.Research18 = obj.Research18;
        this.Research19 = obj.Research19;
        this.Research20 = obj.Research20;
        this.Research21 = obj.Research21;
        this.Research22 = obj.Research22;
        this.WinCount = obj.WinCount;
        this.AttBuff = obj.AttBuff;
        this.DefBuff = obj.DefBuff;
        this.CounterAttack = obj.CounterAttack;
        this.Resist = obj.Resist;
        this.Critical = obj.Critical;
        this.Evasion = obj.Evasion;

        // Heroes are matched by HeroId. Incoming heroes with no match here are dropped, and heroes
        // here with no match in obj keep their values. If this object holds heroes 1 and 2 and obj
        // holds 2 and 3, only hero 2 is updated and the list still has 1 and 2.
        foreach( BattleHeroData BattleHeroData  in obj.HeroDataList )
        {
            this.SetBattleHeroData(BattleHeroData );
        }

    }

    /// <summary>
    /// Linear search for the first hero with the given id, so with duplicate ids only the first can
    /// be reached; null when none matches.
    /// </summary>
    public BattleHeroData GetBattleHeroData(int eheroid)
    {
        foreach (BattleHeroData heroData in this.HeroDataList )
        {
            if (heroData.HeroId == eheroid)
            {
                return heroData;
            }
        }

        return null;
    }

	/// <summary>
	/// Updates an existing hero in place and returns silently when no hero has obj.HeroId; it never
	/// adds a hero to the list.
	/// </summary>
	public void SetBattleHeroData( BattleHeroData obj )
    {
		BattleHeroData findHeroData = this.GetBattleHeroData(obj.HeroId);
        if (findHeroData == null)
        {
            return;
        }


		findHeroData.SetBattleHeroData (obj );
    }
}
