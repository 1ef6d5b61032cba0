namespace Model.Static
{
    /// <summary>
    /// Guild research ids 1 to 10: the idx of the eguildresearch table, the ResearchN column of
    /// eguildresearchdevelopcoin and the index into VoUdGuild._levelList/_DonationList (index 0 is
    /// unused). The server sends the ten level/donation pairs in this order.
    /// </summary>
    public enum EGuildResearchTypeItem
    {
        ATTACK = 1,
        DEFENCE,
        HP,
        CRITICAL,
        AVOID,
        MOVE,
        SHIELD,
        SHIELDATTACK,
        SHIELDDEFENCE,
        SHIELDHP
    }
}
