/// <summary>
/// Holds one summer event configuration row in which every field is an int, including the
/// PN-suffixed ones.
/// </summary>
public class VoGdSummerEventConfig
{
    public int idx;
    public int ESeasonID;
    public int StartTime;
    public int EndTime;
    public int JoinMinLevel;
    public int MoveWaitTime;
    public int PlunderWaitTime;
    /// <summary>
    /// Attack success and attack failure each change plunder and move times through their own
    /// fields, while defence failure has only a move-time field.
    /// </summary>
    public int AttackSuccessDecreasePlunderTime;
    public int AttackSuccessIncreaseMoveTime;
    public int AttackFailDecreasePlunderTime;
    public int AttackFailIncreaseMoveTime;
    public int DefenceFailIncreaseMoveTime;
    public int MaxDefenceLevel;
    public int MaxAttackLevel;
    public int DefaultAttackCount;
    public int LevelPN;
    public int BuffExploitPN;
    public int ScanPrice;
    public int BounsWaitTime;
    public int IncreasePlunderSkillTime;
    public int NeedBuffGold;
    public int ScanTime;
    public int FoodPN;
    public int ExploitPN;
    public int MaxRequitalTime;
    /// <summary>
    /// The four skill prices are separate fields, not an array.
    /// </summary>
    public int SkillPrice1;
    public int SkillPrice2;
    public int SkillPrice3;
    public int SkillPrice4;

    public VoGdSummerEventConfig()
    {
        
    }
}
