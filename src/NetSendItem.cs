/*
 * Builds item, equipment and cash-item requests. Each method fills a new SFSObject and hands it,
 * with an "Item." or "CashItem." command name, to NetWorkManager.GetInstance.RequestMessage. Key
 * names are not uniform across methods: some use per-request keys such as It3_a and It3_b, others
 * reuse I1 and I2, and the cash list uses Ci1_a. Each key set therefore has to match the reader
 * for its own command. Item and hero ids go as doubles, type ids and counts as ints.
 */
using Sfs2X.Entities.Data;

public class NetSendItem : NetSendBase
{
    public NetSendItem()
    {
    }

    /// <summary>
    /// Offset, limit and parts type id go under It1_a, It1_b and It1_c respectively.
    /// </summary>
    public void CsItemPartsList(int offset, int limitcount, int epartstypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("It1_a", offset);
        sfsObject.PutInt ("It1_b", limitcount);
        sfsObject.PutInt ("It1_c", epartstypeid);

        NetWorkManager.GetInstance.RequestMessage ("Item.PARTSLIST", sfsObject);
    }

    public void CsEquipItemList(int offset, int limitcount)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt ("I1", offset);
        sfsObject.PutInt ("I2", limitcount);
        NetWorkManager.GetInstance.RequestMessage ("Item.EQUIPLIST", sfsObject);
    }

    public void CsItemAllDismount(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It2_a", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage ("Item.ALLDISMOUNT", sfsObject);
    }

    /// <summary>
    /// The hero id goes first under It3_a and the item id under It3_b; CsItemDismount sends only
    /// the item id, under It4_a.
    /// </summary>
    public void CsItemEquip(double ownerheroid, double owneritemid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It3_a", ownerheroid);
        sfsObject.PutDouble ("It3_b", owneritemid);

        NetWorkManager.GetInstance.RequestMessage ("Item.EQUIP", sfsObject);
    }

    public void CsItemDismount(double owneritemid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It4_a", owneritemid);

        NetWorkManager.GetInstance.RequestMessage ("Item.DISMOUNT", sfsObject);
    }

    public void CsItemSell(double owneritemid, int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It5_a", owneritemid);
        sfsObject.PutInt    ("It5_b", count);

        NetWorkManager.GetInstance.RequestMessage ("Item.SELL", sfsObject);
    }

    public void CsItemBuy(int eitemid, int shoptypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("It6_a", eitemid);
        sfsObject.PutInt ("It6_b", shoptypeid);

        NetWorkManager.GetInstance.RequestMessage ("Item.BUY", sfsObject);
    }

    /// <summary>
    /// iscash is passed as an int under I2, while CsItemDowngrade sends its flag under the same key
    /// name as a bool.
    /// </summary>
    public void CsItemUpgrade(double owneritemid, int iscash)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("I1", owneritemid);
        sfsObject.PutInt ("I2", iscash);

        NetWorkManager.GetInstance.RequestMessage ("Item.UPGRADE", sfsObject);
    }

    public void CsItemDowngrade(double owneritemid, bool isinitlevel)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("I1", owneritemid);
        sfsObject.PutBool ("I2", isinitlevel);

        NetWorkManager.GetInstance.RequestMessage ("Item.DOWNGRADE", sfsObject);
    }

    /// <summary>
    /// Because loadrecruitherolist defaults to false, I2 is written on every call and holds false
    /// when the caller omits the argument.
    /// </summary>
    public void CsItemList(int eitemtypeid, bool loadrecruitherolist = false)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt("I1", eitemtypeid);
        sfsObject.PutBool("I2", loadrecruitherolist);


        NetWorkManager.GetInstance.RequestMessage ("Item.ITEMLIST", sfsObject);
    }

    public void CsItemRegister(double owneritemid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It10_a", owneritemid);

        NetWorkManager.GetInstance.RequestMessage ("Item.REGISTER", sfsObject);
    }

    public void CsItemOpen(double owneritemid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("It11_a", owneritemid);

        NetWorkManager.GetInstance.RequestMessage ("Item.OPEN", sfsObject);
    }

    /// <summary>
    /// Two independent bool flags go under I1 and I2, and both are sent on every call whatever
    /// their values.
    /// </summary>
    public void CsReinforcememtInfo(bool loaditem, bool loadhero)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutBool ("I1", loaditem);
        sfsObject.PutBool ("I2", loadhero);

        NetWorkManager.GetInstance.RequestMessage ("Item.REINFORCEMENT", sfsObject);
    }

    public void CsItemResetAddAbility(double owneritemid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("I1", owneritemid);

        NetWorkManager.GetInstance.RequestMessage ("Item.RESETABILITY", sfsObject);
    }

    public void CsCashItemList(int eitemtypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("Ci1_a", eitemtypeid);

        NetWorkManager.GetInstance.RequestMessage ("CashItem.LIST", sfsObject);
    }

    /// <summary>
    /// The source hero id goes under I1 and the target hero id under I2, so the argument order
    /// decides which hero is read as the source.
    /// </summary>
    public void CsChangeAllItem(double srcheroid, double targetheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("I1", srcheroid);
        sfsObject.PutDouble ("I2", targetheroid);

        NetWorkManager.GetInstance.RequestMessage ("Item.CHANGEITEM", sfsObject);
    }

}
