/// <summary>
/// Hero training type (VoUdHero.ETrainingTypeID): 0 when the hero is not in training.
/// </summary>
public enum DefaultTrainingValue
{
    NONE = 0
}
