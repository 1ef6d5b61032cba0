/*
 * Builds the hero-related client requests. Each public method packs its arguments into a fresh
 * SFSObject under positional keys H1 to H4. It then passes that object, with a "Hero." command
 * name, to NetWorkManager.GetInstance.RequestMessage. No state is kept between calls, so the
 * methods can be called in any order, and none of them returns a value. Hero identifiers travel as
 * doubles via PutDouble, while type ids, counts and paging values travel as ints.
 */
using Sfs2X.Entities.Data;

public class NetSendHero : NetSendBase
{
    public NetSendHero()
    {
    }

    /// <summary>
    /// Paging request: isrecruit goes under H1, offset under H2 and limitcount under H3, so a call
    /// with (0, 20, 10) sends H1=0, H2=20 and H3=10; the key order must match what the receiver
    /// reads for Hero.LIST.
    /// </summary>
    public void CsHeroList(int isrecruit, int offset, int limitcount)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("H1", isrecruit);
        sfsObject.PutInt ("H2", offset);
        sfsObject.PutInt ("H3", limitcount);

        NetWorkManager.GetInstance.RequestMessage("Hero.LIST", sfsObject);
    }

    /// <summary>
    /// The hero id is sent as a double under H1 and the training time id as an int under H2;
    /// CsChangeTrainingType uses the same layout with a type id in H2 instead.
    /// </summary>
    public void CsTrainingStart(double ownerheroid, int etrainingtimeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);
        sfsObject.PutInt ("H2"  , etrainingtimeid);

        NetWorkManager.GetInstance.RequestMessage("Hero.START", sfsObject);
    }

    public void CsTrainingEnd(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage("Hero.END", sfsObject);
    }

    public void CsChangeTrainingType(double ownerheroid, int etrainingtypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);
        sfsObject.PutInt ("H2"  , etrainingtypeid);

        NetWorkManager.GetInstance.RequestMessage("Hero.TYPE", sfsObject);
    }

    public void CsExploitAddExp(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage("Hero.ADDEXPLOIT", sfsObject);
    }

    /// <summary>
    /// Unlike CsExploitAddExp, which sends only the hero id, this also adds the point amount as an
    /// int under H2.
    /// </summary>
    public void CsPointAddExp(double ownerheroid, int point)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);
        sfsObject.PutInt ("H2"  , point);

        NetWorkManager.GetInstance.RequestMessage("Hero.ADDPOINT", sfsObject);
    }

    public void CsHeroRecruit(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage("Hero.RECRUIT", sfsObject);
    }

    public void CsHeroFire(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage("Hero.FIRE", sfsObject);
    }

    public void CsHeroCheck(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage ("Hero.CHECK", sfsObject);
    }

    public void CsHeroRebirth(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage ("Hero.REBIRTH", sfsObject);
    }

    public void CsResetStat(double ownerheroid, int eheroresetstatid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);
        sfsObject.PutInt ("H2"  , eheroresetstatid);

        NetWorkManager.GetInstance.RequestMessage ("Hero.RESETSTAT", sfsObject);
    }

    public void CsChangeStat(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage ("Hero.CHANGESTAT", sfsObject);
    }

    /// <summary>
    /// Sends an empty SFSObject, so the command name alone identifies the request.
    /// </summary>
    public void CsAwakeningList()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Hero.AWAKENING_LIST", sfsObject);
    }

    /// <summary>
    /// The three counts go under H2, H3 and H4 in the order acount, bcount, ccount, so swapping
    /// arguments changes which count ends up under each key.
    /// </summary>
    public void CsAwakeningCount(double ownerheroid, int acount, int bcount, int ccount)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        sfsObject.PutInt ("H2", acount);
        sfsObject.PutInt ("H3", bcount);
        sfsObject.PutInt ("H4", ccount);

        NetWorkManager.GetInstance.RequestMessage ("Hero.AWAKENING_COUNT", sfsObject);
    }

    public void CsAwakeningHero(double ownerheroid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("H1", ownerheroid);

        NetWorkManager.GetInstance.RequestMessage ("Hero.AWAKENING", sfsObject);
    }

    /// <summary>
    /// This is the only hero request keyed by a tutorial index rather than a hero id; tutoidx is
    /// sent as an int under H1.
    /// </summary>
    public void CsFirstHero(int tutoidx)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("H1", tutoidx);

        NetWorkManager.GetInstance.RequestMessage ("Hero.FIRSTHERO", sfsObject);
    }
}
