/*
 * Builds player, point-purchase and jar-event requests. Each method fills a new SFSObject and
 * passes it, with a command name, to NetWorkManager.GetInstance.RequestMessage. Most requests are
 * small and keyed P1 to P3. CsPlayerLogin instead gathers its payload from the UserDataManager,
 * GameDataManager, GameConfig and Config singletons, so those must hold their values before it is
 * called. Requests with the "Player.", "Point." and "Event." prefixes are all sent from this
 * class.
 */
using UnityEngine;

using Sfs2X.Entities.Data;
using Sfs2X.Util;
using Util;

public class NetSendPlayer : NetSendBase
{
    public NetSendPlayer()
    {
    }

    /// <summary>
    /// The player id is converted to a string and sent with PutUtfString under PlayerID, whereas
    /// CsPlayerLogin sends the same key as a double.
    /// </summary>
    public void CsGameStart(double playerid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString ("PlayerID", playerid.ToString ());

        NetWorkManager.GetInstance.RequestMessage ("Player.START", sfsObject);
    }

    public void CsPlayerLogin(double playerid, string playerpw)
    {
        string ostype = string.Empty;
         ostype = "android";

        // The OS type is stored on UserDataManager as well as being sent under the os key further
        // down.
        UserDataManager.GetInstance ().OSType = ostype;

        var sfsObject = new SFSObject();

        // The password is sent only as the string returned by GetMD5Hash, never in the form the
        // caller passed in.
        string strCryPlayerPW = CommonUtil.GetInstance ().GetMD5Hash(playerpw);

        sfsObject.PutDouble ("PlayerID", playerid);
        sfsObject.PutUtfString ("PlayerPW", strCryPlayerPW);
        sfsObject.PutInt ("htype", UserDataManager.GetInstance().SelectHeroType);
        sfsObject.PutUtfString ("nick", UserDataManager.GetInstance().LoginUserNickName);
        sfsObject.PutInt ("oldIdx", Config.MergeSourceChannel);
        Debug.Log("oldIdx: " + Config.MergeSourceChannel);
        // When the stored push id is null or empty, the literal text "pid" is sent under the pid
        // key, so the key is present on every login.
        if(string.IsNullOrEmpty(UserDataManager.GetInstance().push_id))
        {
            sfsObject.PutUtfString ("pid", "pid"); ;
        }
        else
        {
            sfsObject.PutUtfString ("pid", UserDataManager.GetInstance().push_id); ;
        }


        
        
        sfsObject.PutUtfString ("os", ostype);
        sfsObject.PutInt ("isgm", UserDataManager.GetInstance().IsGameMaster);
        // The bool login flag is turned into an int: 1 under isGC when IsGooglePlayLogin is true,
        // otherwise 0.
        if (GameConfig.GetInstance().IsGooglePlayLogin)
        {
            sfsObject.PutInt ("isGC",1);
        }
        else
        {
            sfsObject.PutInt ("isGC",0);
        }

        sfsObject.PutInt("langtype", GameConfig.GetInstance().LType);
        Debug.Log("GameConfig.GetInstance().IsGooglePlayLogin : " + GameConfig.GetInstance().IsGooglePlayLogin);
        // An F-code user sends fu=1 plus the owner player id as a double under fopid; otherwise
        // only fu=0 is sent and fopid is absent from the payload.
        if (GameDataManager.GetInstance().isFCodeUser)
        {
            sfsObject.PutInt("fu", 1);
            sfsObject.PutDouble("fopid", GameDataManager.GetInstance().FCodeUserOwnerPlayerId);
        }
        else
        {
            sfsObject.PutInt("fu", 0);
        }
        NetWorkManager.GetInstance.RequestMessage ("Player.LOGIN", sfsObject);
    }

    public void CsAddWaittingTimeSlot(int ewaittingtimetypeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", ewaittingtimetypeid);

        NetWorkManager.GetInstance.RequestMessage ("Player.ADDSLOT", sfsObject);
    }

    public void CsChangeNickName(string nickname)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString ("P1", nickname);

        NetWorkManager.GetInstance.RequestMessage ("Player.NICKNAME", sfsObject);
    }

    public void CsChangeMessage(string msg)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString ("P1", msg);

        NetWorkManager.GetInstance.RequestMessage ("Player.MESSAGE", sfsObject);
    }


    public void CsSuspension(int typeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", typeid);

        NetWorkManager.GetInstance.RequestMessage ("Player.SUSPENSION", sfsObject);
    }

    public void CsTutorialIndex(int index)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", index);

        NetWorkManager.GetInstance.RequestMessage ("Player.TUTORIAL", sfsObject);
    }

    public void CsBuyTreasureBox(int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", count);

        NetWorkManager.GetInstance.RequestMessage ("Player.BUYTBOX", sfsObject);
    }

    public void CsOpenTreasureBox()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.OPENTBOX", sfsObject);
    }

    /// <summary>
    /// The product id and the two payment ids go under lowercase keys p1 to p3 and the OS type
    /// under p4, and the request uses the "Point." prefix.
    /// </summary>
    public void CsBuyPoint(string productId, string devpayment, string paymentId1, string paymentId2, string ostype)
    {
        var sfsObject = new SFSObject();
        sfsObject.PutUtfString("p1", productId);
        sfsObject.PutUtfString("p2", paymentId1);
        sfsObject.PutUtfString("p3", paymentId2);
        sfsObject.PutUtfString("p4", ostype);
        NetWorkManager.GetInstance.RequestMessage("Point.BuyPt", sfsObject);
    }

    /// <summary>
    /// The point list, summed point and billing key requests carry no fields, so the command name
    /// alone selects each one.
    /// </summary>
    public void CsPointList()
    {
        ISFSObject sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Point.PtList", sfsObject);
    }

    public void CsSumPoint()
    {
        ISFSObject sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Point.SPoint", sfsObject);
    }

    public void CsBillingKey()
    {
        ISFSObject sfsObject = new SFSObject();
        NetWorkManager.GetInstance.RequestMessage("Point.BillingKey", sfsObject);
    }

    public void CsSavePushOption(int Option)
    {
        ISFSObject sfsObject = new SFSObject();
        sfsObject.PutInt("P1", Option);
        NetWorkManager.GetInstance.RequestMessage("Player.OPTION", sfsObject);
    }

    /// <summary>
    /// Sends the fixed value 1 under P1 on every call, because the method takes no count.
    /// </summary>
    public void CsBuyMilitaryCommand()
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", 1);

        NetWorkManager.GetInstance.RequestMessage ("Player.BUYMC", sfsObject);
    }

    public void CsServerTime()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.SERVERTIME", sfsObject);
    }

    /// <summary>
    /// Ranking type, country type and page go under P1, P2 and P3, all as ints.
    /// </summary>
    public void CsPlayerRanking(int rankingtypeid, int ecountrytypeid, int page)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", rankingtypeid);
        sfsObject.PutInt ("P2", ecountrytypeid);
        sfsObject.PutInt ("P3", page);

        NetWorkManager.GetInstance.RequestMessage ("Player.RANKING", sfsObject);
    }

    public void CsRankingPlayerInfo(double ownerplayerid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("P1", ownerplayerid);

        NetWorkManager.GetInstance.RequestMessage ("Player.RINFO", sfsObject);
    }

    /// <summary>
    /// The ranking type goes as an int under P1 and the searched nickname as a UTF string under P2.
    /// </summary>
    public void CsRankingPlayerResearch(int rakingtypeid, string nickname)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", rakingtypeid);
        sfsObject.PutUtfString ("P2", nickname);


        NetWorkManager.GetInstance.RequestMessage ("Player.RRESEARCH", sfsObject);
    }

    /// <summary>
    /// The roulette info and spin requests, plain and high, all send empty objects, so they differ
    /// only by command name.
    /// </summary>
    public void CsRouletteInfo()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.ROULETTEINFO", sfsObject);
    }

    public void CsRouletteStart()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.ROULETTE", sfsObject);
    }

    /// <summary>
    /// CsBuyOffering and CsBuyHighOffering share the same P1 count layout and differ only in
    /// command name.
    /// </summary>
    public void CsBuyOffering(int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", count);

        NetWorkManager.GetInstance.RequestMessage ("Player.BUYOFFERING", sfsObject);
    }

    public void CsHighRouletteInfo()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Player.HIGHROULETTEINFO", sfsObject);
    }

    public void CsHighRouletteStart()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage("Player.HIGHROULETTE", sfsObject);
    }

    public void CsBuyHighOffering(int count)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("P1", count);

        NetWorkManager.GetInstance.RequestMessage ("Player.BUYHIGHOFFERING", sfsObject);
    }

    public void CsIncreaseInventorySlot()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.INCREASESLOT", sfsObject);
    }

    public void CsSelectECountryTypeID(int typeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt("P1", typeid);

        NetWorkManager.GetInstance.RequestMessage ("Player.ECOUNTRYTYPEID", sfsObject);
    }

    public void CsReceiveCoupon(string num)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutUtfString ("P1", num);

        NetWorkManager.GetInstance.RequestMessage ("Player.COUPON", sfsObject);
    }

    public void CsGoogleReview()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.REVIEW", sfsObject);
    }

    public void CsFameRanking(int typeid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt("P1", typeid);
        NetWorkManager.GetInstance.RequestMessage ("Player.FAMERANKING", sfsObject);
    }

    public void CsFameRankingRequital()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.RANKINGREQUITAL", sfsObject);
    }

    /// <summary>
    /// The jar requests use the "Event." prefix and J keys, even though they are sent from this
    /// player class.
    /// </summary>
    public void CsJarInfo()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Event.JARINFO", sfsObject);
    }

    /// <summary>
    /// The jar index goes under J1 as an int and the cash choice as a bool under J2.
    /// </summary>
    public void CsJarOpen(int idx, bool iscash)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutInt ("J1", idx);
        sfsObject.PutBool ("J2", iscash);

        NetWorkManager.GetInstance.RequestMessage ("Event.JAROPEN", sfsObject);
    }

    public void CsInitJarTable()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Event.JARINIT", sfsObject);
    }

    /// <summary>
    /// The owner player id goes under P1 as a double, and P2 carries the fixed value 1 on every
    /// call.
    /// </summary>
    public void CsTransMigrate(double ownerplayerid)
    {
        var sfsObject = new SFSObject();

        sfsObject.PutDouble ("P1", ownerplayerid);
        sfsObject.PutInt ("P2", 1);
        NetWorkManager.GetInstance.RequestMessage ("Player.TRANSFERSERVER", sfsObject);
    }

    public void CsReloadPoint()
    {
        var sfsObject = new SFSObject();

        NetWorkManager.GetInstance.RequestMessage ("Player.RELOADPOINT", sfsObject);
    }
}
