/// <summary>
/// Battle tuning record in public fields. It holds increase rates with int caps and decrease rates
/// with float caps for normal, skill and magic, plus a default stat value. It also holds six HP
/// damage and decrease rates, low and high damage limits, and a SkillTrigger value.
/// </summary>
public class VoGdBattleConfig
{
    public int idx;
    public float IncreaseNormalRate;
    public int MaxIncreaseNormalValue;
    public float IncreaseSkillRate;
    public int MaxIncreaseSkillValue;
    public float IncreaseMagicRate;
    public int MaxIncreaseMagicValue;

    public float DecreaseNormalRate;
    public float MaxDecreaseNormalValue;
    public float DecreaseSkillRate;
    public float MaxDecreaseSkillValue;
    public float DecreaseMagicRate;
    public float MaxDecreaseMagicValue;

    public int DefaultStatValue;

    public float HPNormalDamageRate;
    public float HPSkillDamageRate;
    public float HPMagicDamageRate;
    public float HPNormalDecreaseRate;
    public float HPSkillDecreaseRate;
    public float HPMagicDecreaseRate;
    public float DamageLowLimit;
    public float DamagHighLimit;
    public int SkillTrigger;
}
