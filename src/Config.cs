/*
 * Holds the game's global settings as public static fields: login and game server endpoints, zone
 * names, store and login choices, feature and event switches, merge-channel indices, store and
 * community links, and ad-network identifiers. No field is readonly or const, so these
 * initializers are only starting values that any code can overwrite at runtime. Fields with no
 * initializer start at the language defaults: false, 0 or null.
 */
using System.Collections.Generic;
using UnityEngine;

//============================================================================================================
public class Config
{
    public static string UnityVersion = "4.3.4";

    //live
    public static string LoginServerName = "www.gameservice.example";
    /// <summary>
    /// The login host names and the two numeric login addresses are fixed starting values, not
    /// derived from each other.
    /// </summary>
    public static string ABServerName = "admin.gameservice.example";
    public static string LoginServer1 = "203.0.113.10";
    public static string LoginServer2 = "203.0.113.11";
    public static string LoginZoneName = "LoginGlobalExtension";
    public static int LoginServerPort = 9933;

    /// <summary>
    /// Game server host and port start equal to fixed defaults and, being writable statics, can be
    /// replaced once a channel is chosen.
    /// </summary>
    public static string GameZoneName = "RomeExtension";
    public static string GameServerName = "127.0.0.1";
    public static int GameServerPort = 9933;

    /// <summary>
    /// Starts as an empty string rather than null, so string operations on it work before it is
    /// assigned.
    /// </summary>
    public static string ChannelKey = string.Empty;
    //------------------------------------------------------------------------------
    public static bool isTutorial;

    //해외
    public static bool isGlobal;

    /// <summary>
    /// These four have no initializer: the flags start false, GPID starts null and
    /// ClientChannelVersion starts 0.
    /// </summary>
    public static bool isGooglePlusLogin;
    public static string GPID;
    public static bool isGoogleLoginClick;
    public static int ClientChannelVersion;

    ////////////////////////////////////////////////////////////////////////////////////////////
    public enum AndroidStoreTypes
    {
        /// <summary>
        /// Members take the implicit values 0 and 1.
        /// </summary>
        GooglPlay,
        TStore,
    }

    /// <summary>
    /// GameConfig.LoginType: 0 when no Facebook (1) or Google Play (2) login is in use, as VLogin
    /// sets it.
    /// </summary>
    public enum LoginType
    {
        LOGINTYPE_NONE = 0,
    }

    /// <summary>
    /// Channel status from the login zone's channel list (VoGdChannelInfo.Status). 0 is open; 1 and 3
    /// are listed but their buttons are disabled (VBtnServer: 3 is maintenance); 2 is not listed for
    /// players who are not game masters.
    /// </summary>
    public enum ServerStatus
    {
        /// <summary>
        /// No member has the value 0, so default(ServerStatus) and the open status have no name
        /// here.
        /// </summary>
        SERVER_STATUS_MANYUSER = 1,
        SERVER_STATUS_PREPARING = 2,
        SERVER_STATUS_MAINTENANCE = 3,
    }

    /// <summary>
    /// AndroidStoreType is a plain int, not the AndroidStoreTypes enum, and its default of 0
    /// matches GooglPlay's implicit value.
    /// </summary>
    public static int AndroidStoreType;
    public static bool isLB;

    /// <summary>
    /// Build-level switches that start as fixed values in the initializers.
    /// </summary>
    public static bool IsDebug = false;
    public static bool IsCBT = false;
    public static bool IsNewBattleMap = true;

    /// <summary>
    /// Feature switches: only Update_LimitJewelryLv6 and Update_Bar start true; Special_Event is an
    /// int defaulting to 0.
    /// </summary>
    public static bool Update_LimitJewelryLv6 = true;
    public static bool Update_Jewelry = false;
    public static bool Update_Colosseum = false;
    public static int Special_Event;
    public static bool Login_Event = false;
    public static bool Update_Awaken = false;
    public static bool Update_SetItem = false;
    public static bool Update_Highroulette = false;
    public static bool Update_HardLevelMap = false;
    public static bool Update_Bar = true;
    public static int TimeDifference = 0;
    public static int NationalIndex = 0;
    /// <summary>
    /// Both merge indices start at -1 rather than 0.
    /// </summary>
    public static int MergeDestinationChannel = -1;
    public static int MergeSourceChannel = -1;
    public static bool Event_mine = false;
    public static bool Event_farm = false;
    public static bool Event_colonyPlunder = false;
    public static bool Event_ConfederationDropItem = false;
    public static bool Event_BuildingBroken = false;
    public static bool Event_SoldierLost = false;

    public static bool Event_Connect = false;
    public static bool Event_Gm = false;

    //Constants
    public static string TAID = "YOUR_TSTORE_APP_ID";

    /// <summary>
    /// Store, help, terms and community links used as fixed strings; TStoreMarketURL starts empty.
    /// </summary>
    public static string GoogleMarketURL = "https://play.google.com/store/apps/details?id=com.example.game";
    public static string AppleMarketURL = "https://itunes.apple.com/app/YOUR_APPLE_APP_ID";
    public static string TStoreMarketURL = string.Empty;
    public static string HelpURL = "http://help.gameservice.example/";
    public static string TermsURL = "http://www.publisher.example/policykr.html";
    public static string CallShopURL_icon = "http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    public static string CallShopURL_popup = "market://search?q=pub:ExamplePublisher";
    public static string CommunityURL = "https://www.facebook.com/examplegame";
    public static string CommunityURL2_Android = "fb://page/YOUR_FACEBOOK_PAGE_ID";
    public static string CommunityURL2_iOS = "fb://profile/YOUR_FACEBOOK_PAGE_ID";

    /// <summary>
    /// Ad-network identifiers kept as plain strings alongside the other settings.
    /// </summary>
    public static string TabjoyAndroidAppID = "YOUR_TAPJOY_ANDROID_APP_ID";

    public static string TabjoyAndroidAppSecretKey = "YOUR_TAPJOY_ANDROID_SECRET_KEY";
    public static string TabjoyIOSAppID = "YOUR_TAPJOY_IOS_APP_ID";
    public static string TabjoyIOSAppSecretKey = "YOUR_TAPJOY_IOS_SECRET_KEY";

    public static string GSponsorPayAppId = "YOUR_SPONSORPAY_GOOGLE_APP_ID";
    /// <summary>
    /// The SponsorPay user IDs start empty rather than null.
    /// </summary>
    public static string GSponsorPayUserId = string.Empty;
    public static string GSponsorPaySecurityToken = "YOUR_SPONSORPAY_GOOGLE_SECURITY_TOKEN";

    public static string ASponsorPayAppId = "YOUR_SPONSORPAY_APPLE_APP_ID";
    public static string ASponsorPayUserId = string.Empty;
    public static string ASponsorPaySecurityToken = "YOUR_SPONSORPAY_APPLE_SECURITY_TOKEN";

    //전투 시 최대 결판낼수 있는 턴의 숫자
    public static int BattleTurnCnt = 200;
    public static bool IsMergeChannel;

    public static string SPToken = string.Empty;

    /// <summary>
    /// Stays null until some code assigns a list, so readers must not assume it exists.
    /// </summary>
    public static List<int> MergeServerIdx;
    public static bool MoreGameFlag = false;
}
