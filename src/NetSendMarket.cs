/*
 * Builds market requests, sending a new SFSObject with a "Market." command name through
 * NetWorkManager.GetInstance.RequestMessage. Where a food amount is needed, it goes under M1 as an
 * int.
 */
using Sfs2X.Entities.Data;

public class NetSendMarket : NetSendBase
{
    public NetSendMarket()
    {
    }

    public void CsMarketInfo()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Market.INFO", sfsObject);
    }
    public void CsMarketBuy(int food)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt ("M1", food);
        NetWorkManager.GetInstance.RequestMessage ("Market.BUY", sfsObject);
    }

    public void CsMarketSell(int food)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt ("M1", food);
        NetWorkManager.GetInstance.RequestMessage ("Market.SELL", sfsObject);
    }

    /// <summary>
    /// Adds a type id under M2 alongside the food amount in M1.
    /// </summary>
    public void CsMarketBlack(int food, int typeid)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutInt ("M1", food);
        sfsObject.PutInt ("M2", typeid);
        NetWorkManager.GetInstance.RequestMessage ("Market.BLACK", sfsObject);
    }
}
