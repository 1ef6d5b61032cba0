namespace DataEnum
{
    /// <summary>
    /// Values for resource sites held by the NPC.
    /// </summary>
    public enum ModelPVE
    {
        // RemainTime of a farm or mine that has gone back to the NPC: no production timer runs.
        PVP_DEFAULT_VALUE = 0
    }
}
