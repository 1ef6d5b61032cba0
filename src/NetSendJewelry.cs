/*
 * Builds jewelry requests. Each method puts its arguments into a new SFSObject under keys J1 to J3
 * and sends it with a "Jewelry." command name through NetWorkManager.GetInstance.RequestMessage.
 * The item id is a double; jewelry ids, positions and counts are ints.
 */
using Sfs2X.Entities.Data;

public class NetSendJewelry : NetSendBase
{
    public NetSendJewelry()
    {
    }

    /// <summary>
    /// Takes no parameters, so an empty SFSObject is sent.
    /// </summary>
    public void CsJewelryList()
    {
        var sfsObject = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage ("Jewelry.LIST", sfsObject);
    }

    /// <summary>
    /// Item id, jewelry id and slot position go under J1, J2 and J3; CsJewelryDismount uses the
    /// same first two keys and omits the position.
    /// </summary>
    public void CsJewelryEquip(double owneritemid, int ejewelryid, int positionid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("J1", owneritemid);
        sfsObject.PutInt ("J2", ejewelryid);
        sfsObject.PutInt ("J3", positionid);

        NetWorkManager.GetInstance.RequestMessage ("Jewelry.EQUIP", sfsObject);
    }

    public void CsJewelryDismount(double owneritemid, int ejewelryid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("J1", owneritemid);
        sfsObject.PutInt ("J2", ejewelryid);

        NetWorkManager.GetInstance.RequestMessage ("Jewelry.DISMOUNT", sfsObject);
    }

    public void CsJewelryComposition(int ejewelryid)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt ("J1", ejewelryid);
        NetWorkManager.GetInstance.RequestMessage ("Jewelry.COMPOSITION", sfsObject);
    }

    /// <summary>
    /// src, target and count fill J1, J2 and J3 in that order, all as ints.
    /// </summary>
    public void CsJewelryChange(int src, int target, int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("J1", src);
        sfsObject.PutInt ("J2", target);
        sfsObject.PutInt ("J3", count);

        NetWorkManager.GetInstance.RequestMessage ("Jewelry.CHANGE", sfsObject);
    }
    

    public void CsJewelryBuy(int ejewelryid, int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("J1", ejewelryid);
        sfsObject.PutInt ("J2", count);

        NetWorkManager.GetInstance.RequestMessage ("Jewelry.BUY", sfsObject);
    }

    public void CsJewelryOpen(double owneritemid, int positionid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("J1", owneritemid);
        sfsObject.PutInt ("J2", positionid);

        NetWorkManager.GetInstance.RequestMessage ("Jewelry.OPEN", sfsObject);
    }
}
