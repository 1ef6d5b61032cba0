/*
 * Builds occupation requests. Each method sends a new SFSObject with an "Occupation." command name
 * via NetWorkManager.GetInstance.RequestMessage. Where a target player id is needed, it is carried
 * as a double under O1.
 */
using Sfs2X.Entities.Data;

public class NetSendOccupation : NetSendBase
{
    public NetSendOccupation()
    {
    }

    public void CsOccupationInfo()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Occupation.INFO", sfsObject);
    }

    public void CsOccupationLiberation(double ownerplayerid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("O1", ownerplayerid);

        NetWorkManager.GetInstance.RequestMessage ("Occupation.LIBERATION", sfsObject);
    }

    public void CsSelectProtectPlayer(double ownerplayerid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("O1", ownerplayerid);

        NetWorkManager.GetInstance.RequestMessage ("Occupation.SELECT", sfsObject);
    }

    /// <summary>
    /// Takes no player id, so the release request goes out with an empty object.
    /// </summary>
    public void CsReleaseProtectPlayer()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Occupation.RELEASE", sfsObject);
    }
}
