/*
 * Harbor NPC record whose ListBattleNPCID starts as an empty list on every new instance, so it can
 * be added to without a null check.
 */
using System.Collections.Generic;

public class VoGdHarborNPC
{
    public int idx;
    public string Name;
    public int MinPlayerCount;
    public int MaxPlayerCount;
    public int MaxWinCount;
    public List<int> ListBattleNPCID;

    public VoGdHarborNPC()
    {
        this.ListBattleNPCID = new List<int>();
    }
}
