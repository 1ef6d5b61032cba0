/*
 * Holds one ship worker level row: an idx, a name and an icon name.
 */
using System;

public class VoGdShipWorkerLevel
{
    public int idx;
    public String Name;
    public String IconName;
    
    public VoGdShipWorkerLevel()
    {
    }
}
