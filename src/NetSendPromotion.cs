/*
 * Builds promotion requests that take no arguments. Each method creates an empty object through
 * SFSObject.NewInstance and sends it with a "Promotion." command name via
 * NetWorkManager.GetInstance.RequestMessage.
 */
using Sfs2X.Entities.Data;

public class NetSendPromotion : NetSendBase
{
    public NetSendPromotion()
    {
    }

    public void CsPromotionInfo()
    {
        ISFSObject sfsObject = SFSObject.NewInstance();

        NetWorkManager.GetInstance.RequestMessage("Promotion.INFO", sfsObject);
    }

    public void CsReceivePay()
    {
        ISFSObject sfsObject = SFSObject.NewInstance();

        NetWorkManager.GetInstance.RequestMessage("Promotion.PAY", sfsObject);
    }

    public void CsDonation()
    {
        ISFSObject sfsObject = SFSObject.NewInstance();

        NetWorkManager.GetInstance.RequestMessage("Promotion.DONATION", sfsObject);
    }
}
