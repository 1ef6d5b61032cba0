using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using EventDispatcher;

public class VMStartController : MonoBehaviour
{
    public GameObject GoVmCreatePanel;

    public GameObject GoVmMsgPopup;
    public GameObject GoVmLoading;
    public GameObject GoVmLogin;
    public GameObject GoVmCreate;
    public GameObject GoVmChannelSelect;
    public GameObject GoVmNick;
    public GameObject GoStartPanel;
    public GameObject GoIntro;

    private string path;

    public SortedList TextAssetList; //AssetBundle Text

    private SortedList _slVersion;
    private WWW _abVersion;
    private WWW _abData;
    private WWW _abLang;
    private WWW _abBattleMap;
    private bool _versionChk = false;
    private bool _dataChk = false;
    private bool _langChk = false;
    private bool _battleMapChk = false;

    private GameObject _loadObject;
    private UISlider _loadbar;
    private UILabel _loadval;

    public static bool IsAppleLoginProc; //어플이 꺼졌다가 다시 켜졌을때 애플로그인 프로세스 처리

    private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
    private static string ENABLE_LOGGING_ANDROID = "enable_logging";

    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }

    void OnDisable()
    {
        Debug.Log("C#: Disabling and removing Tapjoy Events");
    }

    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("SponsorPayExceptionMessage : " + message);
    }

    void Awake()
    {
        if (Config.isLB == true)
        {
            System.Random rand = new System.Random((int)DateTime.Now.Ticks);
            int RandomServerName = rand.Next(0, 2);

            if (RandomServerName == 0)
            {
                Config.LoginServerName = Config.LoginServer1;
            }
            else
            {
                Config.LoginServerName = Config.LoginServer2;
            }
        }

        path = "http://" + Config.ABServerName + "/upload_ab/{1}.unity3d";

        gameObject.AddComponent<AudioListener>().enabled = true;

        EffectSoundManager.GetInstance();
        BGMSoundManager.GetInstance();


        InitGameObject();
        AddEvent();

        //Loading
        _loadObject = Instantiate(Resources.Load("Prefabs/login/AssetBundle")) as GameObject;
        _loadObject.transform.parent = this.transform;
        _loadObject.transform.localScale = new Vector3(1, 1, 1);
        _loadObject.transform.localPosition = new Vector3(0, 0, 0);
        _loadbar = _loadObject.transform.Find("AssetBundleLodingBar").GetComponent<UISlider>();
        _loadval = _loadObject.transform.Find("AssetBundleLodingBar/AssetBundleNumber").GetComponent<UILabel>();
    }

    private void authenticationSucceededEvent(string param)
    {
        Config.isGooglePlusLogin = true;
        Config.GPID = param;

        if (Config.isGoogleLoginClick && !string.IsNullOrEmpty(Config.GPID) && Config.isGooglePlusLogin)
        {
            string deviceType = string.Empty;

#if (UNITY_IOS&&!UNITY_EDITOR)
            deviceType = "iPhone";
#elif (UNITY_ANDROID&&!UNITY_EDITOR)
            deviceType = "android";
#endif
            GameConfig.GetInstance().Email = string.Empty;
            UserDataManager.GetInstance().LoginUserPwd = Config.GPID + VLogin.athn;
            GameDataManager.GetInstance().IsAutoPwd = false;

            SmartFoxConnection_Login.getInstance().SetLoginInfo(Config.GPID, Config.GPID + VLogin.athn, string.Empty);
            SmartFoxConnection_Login.getInstance().SetAdress(Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
            SmartFoxConnection_Login.getInstance().SetDeviceInfo(SystemInfo.deviceUniqueIdentifier, string.Empty, deviceType, string.Empty);
            SmartFoxConnection_Login.getInstance().GoogleAccountLogin();
        }
    }

    private void authenticationFailedEvent(string error)
    {
        Debug.Log("authenticationFailedEvent: " + error);
        Config.isGoogleLoginClick = false;
        OnCloseLoadingEvent();
    }

    private void licenseCheckFailedEvent()
    {
        Debug.Log("licenseCheckFailedEvent");
    }

    private void profileImageLoadedAtPathEvent(string path)
    {
        Debug.Log("profileImageLoadedAtPathEvent: " + path);
    }

    private void finishedSharingEvent(string errorOrNull)
    {
        Debug.Log("finishedSharingEvent. errorOrNull param: " + errorOrNull);
    }

    private void userSignedOutEvent()
    {
        Debug.Log("userSignedOutEvent");
    }

    void Start()
    {
#if (UNITY_IOS&&!UNITY_EDITOR)
		Application.ExternalCall("hideSplash");
		Application.ExternalCall("hideAgree");
#endif
        //Android쓰레드로 StartActivity시 로그출력
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJNI.AttachCurrentThread();
        }

        Dictionary<string, object> tConfig = new Dictionary<string, object>();

        //로그 출력
        if (Application.platform == RuntimePlatform.Android)
        {
            tConfig.Add(ENABLE_LOGGING_ANDROID, true);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            tConfig.Add(ENABLE_LOGGING_IOS, true);
        }

        _loadObject.transform.Find("Sprite (loginbg)").localScale = new Vector3(640f * ((float)Screen.width / (float)Screen.height), 640, 1);

        TextAssetList = new SortedList();
        _slVersion = new SortedList();
        StartCoroutine(OffIntro());
    }

    IEnumerator abVersion()
    {
        _versionChk = true;

        bool _netError = false;
        using (_abVersion = new WWW(path.Replace("{1}", "version")))
        {
            yield return _abVersion;
            if (_abVersion.error != null)
            {
                _netError = true;
                wwwError();
            }
            else
            {
                TextAsset taVersion = _abVersion.assetBundle.mainAsset as TextAsset;
                CSVReader reader = new CSVReader(taVersion.text);
                reader.ReadHeader();
                while (reader.Read())
			    {
                    _slVersion.Add("dataversion", int.Parse(reader.GetString("dataversion")));
                    _slVersion.Add("langversion", int.Parse(reader.GetString("langversion")));
                    break;
			    }
                _abVersion.assetBundle.Unload(false);
            }
            _versionChk = false;
        }

        if(_netError == false)
        {
            StartCoroutine(abData());
            StartCoroutine(loadProg1(_abData));
        }
        
    }

    IEnumerator abData()
    {
        while (!Caching.ready)
            yield return null;

        _dataChk = true;

        bool _netError = false;
        using (_abData = WWW.LoadFromCacheOrDownload(path.Replace("{1}", "data"), (int)_slVersion["dataversion"]))
        {
            yield return _abData;

            if (_abData.error != null)
            {
                _netError = true;
                wwwError();
            }
            else
            {
                string[] assetName = new string[] { "evip", "worldconfig", "espendtable", "ebattlearmy", "ebattleboss", "eresourceproduct", "etaxevent", "etrainingtype"
                                                    , "ecashshopitem", "eshopitem", "edispatchdealer", "etreasureboxitem", "enormalitem", "epartsitem"
                                                    , "esenatequest", "treasureboxconfig", "eship", "eplundertype", "ecolonybattle", "emedalshopitem", "ecolonycity"
                                                    , "eroulette", "esummereventcity", "ecolonyitem", "prohibited words", "ebattlenpc", "ebossarmy", "eeventa"
                                                    , "eeventb", "ehero", "equest", "eseason", "eskill", "esoldier", "summereventconfig", "taxconfig", "uilargepopup"
                                                    , "ejewelry", "ejewelrygrade", "soldierstatconfig", "shipconfig", "questconfig", "investmentconfig", "etuto", "etrainingtime"
                                                    , "etrainingneedresource", "etrainingexp", "etrade", "esoldiertype", "esoldiertitle", "esoldierconsume", "eskilltype"
                                                    , "eshipworkerskilltype", "eshipworkerlevel", "eshipworkerexp", "eshipworkeraddskill", "eshipmakemode", "esavelimit", "eresearchtype"
                                                    , "eresearchdeveloptime", "eresearchdevelopexploit", "eresearch", "ereinforcement", "erandomtable", "equestgroup"
                                                    , "equestcleartype", "eplayertitle", "epartstype", "epartssubstat", "epartsmainstat", "emarket", "emaileventtype"
                                                    , "eitemstattype", "ehostility", "eheroresetstat", "eheroexp", "eharbornpc", "eharbor", "eguildtitle"
                                                    , "eguildresearchdevelopcoin", "eguildresearch", "eguildmarklevel", "eexplosive", "eeventrequitalpn", "ecolonytype"
                                                    , "ecitytype", "ecity", "ebuildingdeveloptime", "ebuildingdevelopcoin", "ebuilding", "ebattleformation", "ebattlecity"
                                                    , "eartisanevent", "eartisan", "colonyconfig", "battleconfig", "artisanconfig", "colosseumconfig", "ecolosseumitem"
                                                    , "ecolosseumrandom", "ecolosseumrequital", "ecolosseumrequitaltype", "ecolosseumreturntype", "ecolosseumshopitem"
                                                    , "eitemgrade", "ehighroulette", "esuspension", "efameranking", "ecolonyranking", "ejartable", "esetitem", "eitemaddabilitytype", "playerconfig", "ebarvisit" };

                for (int i = 0; i < assetName.Length; ++i)
                {
                    TextAsset txtFile = _abData.assetBundle.Load(assetName[i], typeof(TextAsset)) as TextAsset;
                    TextAssetList.Add(assetName[i], txtFile);
                }

                _abData.assetBundle.Unload(false);
            }
            _dataChk = false;
        }

        if (_netError == false)
        {
            StartCoroutine(abLang());
            StartCoroutine(loadProg2(_abLang));
        }
        
    }

    IEnumerator abLang()
    {
        _langChk = true;

        bool _netError = false;
        using (_abLang = WWW.LoadFromCacheOrDownload(path.Replace("{1}", "lang"), (int)_slVersion[("langversion")]))
        {
            yield return _abLang;

            if (_abLang.error != null)
            {
                _netError = true;
                wwwError();
            }
            else
            {
                string[] assetName = new string[] {"lang_en", "lang_ja", "lang_es", "lang_de", "lang_ru", "lang_pt_br", "lang_fr", "lang_it", "lang_id", "lang_th", "lang_vi", "lang_cn_s", "lang_cn_t", "lang_kr", "agree_k" };

                for (int i = 0; i < assetName.Length; ++i)
                {
                    TextAsset txtFile = _abLang.assetBundle.Load(assetName[i], typeof(TextAsset)) as TextAsset;
                    TextAssetList.Add(assetName[i], txtFile);
                }

                _abLang.assetBundle.Unload(false);
            }
            _langChk = false;
        }

        if (_netError == false)
        {
            StartCoroutine(abBattleMap());
            StartCoroutine(loadProg3(_abBattleMap));   
        }
        
    }

    IEnumerator abBattleMap()
    {
        _battleMapChk = true;

        bool _netError = false;
        using (_abBattleMap = WWW.LoadFromCacheOrDownload(path.Replace("{1}", "battlemap"), Config.ClientChannelVersion))
        {
            yield return _abBattleMap;
            if (_abBattleMap.error != null)
            {
                _netError = true;
                wwwError();
            }
            else
            {
                Dictionary<string, GameObject> bm = GameDataManager.GetInstance().GetBattleMap();
                for (int i = 2001; i <= 2010; ++i)
                {
                    GameObject prefab = _abBattleMap.assetBundle.Load(i.ToString(), typeof(GameObject)) as GameObject;
                    bm.Add(i.ToString(), prefab);
                }
                _abBattleMap.assetBundle.Unload(false);

            }
            _battleMapChk = false;
        }

        if (_netError == false)
            gameStart();
    }

    private void wwwError()
    {
        OnMsgPopOpenEvent(0, GameDataManager.GetInstance().GetLang("NETWORK_Unstable3"), GameDataManager.GetInstance().GetLang("NETWORK_Unstable2"), appEnd);
        GoVmMsgPopup.transform.Find("Button/Okbtn").GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_APP_END_MESSAGE");
    }

    IEnumerator loadProg0(WWW www)
    {
        if (_versionChk)
        {
            if (www.progress < 1)
            {
                float tempProg;
                tempProg = www.progress;
                _loadbar.sliderValue = tempProg * 0.1f;
                _loadval.text = ((int)(tempProg * 10)).ToString();
                yield return new WaitForSeconds(0.1f);
                if (_versionChk)
                    StartCoroutine(loadProg0(www));
            }
        }
    }

    IEnumerator loadProg1(WWW www)
    {
        if (_dataChk)
        {
            if (www.progress < 1)
            {
                float tempProg;
                tempProg = www.progress;
                _loadbar.sliderValue = 0.1f + tempProg * 0.2f;
                _loadval.text = (10 + (int)(tempProg * 20)).ToString();
                yield return new WaitForSeconds(0.1f);
                if (_dataChk)
                    StartCoroutine(loadProg1(www));
            }
        }
    }

    IEnumerator loadProg2(WWW www)
    {
        if (_langChk)
        {
            if (www.progress < 1)
            {
                float tempProg;
                tempProg = www.progress;
                _loadbar.sliderValue = 0.3f + tempProg * 0.3f;
                _loadval.text = (30 + (int)(tempProg * 30)).ToString();
                yield return new WaitForSeconds(0.1f);
                if (_langChk)
                    StartCoroutine(loadProg2(www));
            }
        }
    }

    IEnumerator loadProg3(WWW www)
    {
        if (_battleMapChk)
        {
            if (www.progress < 1)
            {
                float tempProg;
                tempProg = www.progress;
                _loadbar.sliderValue = 0.6f + tempProg * 0.4f;
                _loadval.text = (60 + (int)(tempProg * 40)).ToString();
                yield return new WaitForSeconds(0.1f);
                if (_battleMapChk)
                    StartCoroutine(loadProg3(www));
            }
        }
    }

    private int tempCnt = 0;
    IEnumerator CheckGPID()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            tempCnt++;

            if (!string.IsNullOrEmpty(Config.GPID))
            {
                GameDataManager.GetInstance().ScreenChange = 15;
                Destroy(_loadObject);
                break;
            }

            if (tempCnt == 50)
            {
                GameConfig.GetInstance().IsGooglePlayLogin = false;
                GameDataManager.GetInstance().ScreenChange = 9;
                Destroy(_loadObject);
                tempCnt = 0;
                break;
            }
        }
    }

    private bool tokenSent = false;
    private void gameStart()
    {
        tempCnt = 0;
        UserDataManager userDataManager = UserDataManager.GetInstance();
        GameDataManager gameDataManager = GameDataManager.GetInstance();

        BGMSoundManager.GetInstance().PlayBGMSound(BGMSoundManager.BGM_SOUND.BATTLE);

        //구글플러스 자동로그인

        if (PlayGameServices.isSignedIn() && Config.AndroidStoreType == 0 && GameConfig.GetInstance().LoginType == 2)
        {
            GameConfig.GetInstance().Email = string.Empty;
            GameConfig.GetInstance().IsAutoLogin = false;
            GameDataManager.GetInstance().IsAutoPwd = false;

            Config.GPID = PlayGameServices.getLocalPlayerInfo().playerId;

            if (!string.IsNullOrEmpty(Config.GPID))
            {
                Config.isGooglePlusLogin = true;
                GameDataManager.GetInstance().ScreenChange = 15;
                Destroy(_loadObject);
            }
            else
            {
                StartCoroutine(CheckGPID());
            }
        }
        else if (GameConfig.GetInstance().LoginType == 1)
        {
            if (FB.IsLoggedIn)
            {
                onInitComplete();
            }
            else
            {
                NetworkEventDispatcher.GetInstance().LoadingOpenAction();
                FB.Init(onInitComplete);
            }
        }
        else if (GameConfig.GetInstance().IsAutoLogin && !string.IsNullOrEmpty(GameConfig.GetInstance().Email) && !string.IsNullOrEmpty(GameConfig.GetInstance().Passwd))
        {
            GameDataManager.GetInstance().IsAutoPwd = true;
            GameDataManager.GetInstance().ScreenChange = 15;
            Destroy(_loadObject);
        }
        else
        {
            GameDataManager.GetInstance().IsAutoPwd = false;
            GameDataManager.GetInstance().ScreenChange = 9;
            Destroy(_loadObject);
        }

        endLoading = true;

        if (GameConfig.GetInstance().AgreeType == false && Application.systemLanguage == SystemLanguage.Korean)
        {
            GameObject TermsPopup;

            TermsPopup = Instantiate(Resources.Load("Prefabs/Popup/MediumPopup/TermsPopup")) as GameObject;
            TermsPopup.transform.parent = this.transform;
            TermsPopup.transform.localPosition = new Vector3(0, 0, -50);
            TermsPopup.transform.localScale = Vector3.one;
        }

        AndroidBridge.Instance.activity.Call("GetGCMRegID", new object[] { "YOUR_GCM_SENDER_ID" });
    }

    private void onInitComplete()
    {
        NetworkEventDispatcher.GetInstance().LoadingCloseAction();

        if (GameConfig.GetInstance().LoginType == 1 && FB.IsLoggedIn)
        {
            Config.isGoogleLoginClick = false;
            GameConfig.GetInstance().IsGooglePlayLogin = false;

            Config.isGooglePlusLogin = true;
            Config.GPID = FB.UserId;
            GameDataManager.GetInstance().IsAutoPwd = true;

            GameConfig.GetInstance().Email = string.Empty;
            GameDataManager.GetInstance().ScreenChange = 15;
            Destroy(_loadObject);
        }
        else
        {
            GameDataManager.GetInstance().IsAutoPwd = false;
            GameConfig.GetInstance().IsGooglePlayLogin = false;
            GameDataManager.GetInstance().ScreenChange = 9;
            Destroy(_loadObject);
        }
    }

    void InitGameObject()
    {
        GoVmMsgPopup = GameObject.Find("VMMsgPopup");
        GoVmLoading = GameObject.Find("VMLoading");
        GoIntro = GameObject.Find("Intro");
        GoVmMsgPopup.SetActive(false);
        GoVmLoading.SetActive(false);
    }

    IEnumerator OffIntro() {
        yield return new WaitForSeconds(2.5f);

        GoIntro.SetActive(false);

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            string title = "Connection error";
            string msg = "Unable to connect with the server.\nCheck your internet connection and try again.";

            OnMsgPopOpenEvent(0, msg, title, appEnd);
            GoVmMsgPopup.transform.Find("Button/Okbtn").GetComponentInChildren<UILabel>().text = "Confirm";
        } 
        else {

            GAnalytics.Instance.StartAnalytics("login");

            if (Config.AndroidStoreType == 0)
            {
                PlayGameServices.enableDebugLog(true);
                PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
                GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;   //로그인성공
                GPGManager.authenticationFailedEvent += authenticationFailedEvent;     //로그인실패
                GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;     
                GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;     
                GPGManager.finishedSharingEvent += finishedSharingEvent;     
                GPGManager.userSignedOutEvent += userSignedOutEvent;
            }
            StartCoroutine(abVersion());
            StartCoroutine(loadProg0(_abVersion));
        }
    }

    void AddEvent() {
        PopupEventDispatcher.GetInstance().OpenMsgPopupEvent += new PopupEventDispatcher.OpenMsgPopupEventDelegate(OnMsgPopOpenEvent);
        PopupEventDispatcher.GetInstance().CloseMsgPopupEvent += new PopupEventDispatcher.CloseMsgPopupEventDelegate(OnMsgPopCloseEvent);

        NetworkEventDispatcher.GetInstance().LoadingOpenEvent += new NetworkEventDispatcher.LoadingOpenDelegate(OnOpenLoadingEvent);
        NetworkEventDispatcher.GetInstance().LoadingCloseEvent += new NetworkEventDispatcher.LoadingCloseDelegate(OnCloseLoadingEvent);

         UIEventDispatcher.GetInstance().ChangeScreenEvent += new UIEventDispatcher.ChangeScreenDelegate(OnChangeScreenEvent);
    }

    void OnChangeScreenEvent(int idx)
    {
        NetworkEventDispatcher.GetInstance().LoadingOpenAction();

        ClearViewManager();

        if (idx == 9)
        {
            GoVmLogin = (GameObject)Instantiate(Resources.Load("Prefabs/login/LoginPanel"));
            GoVmLogin.transform.parent = transform;
            GoVmLogin.transform.localScale = new Vector3(1, 1, 1);
            GoVmLogin.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (idx == 10) {
            GoVmCreate = (GameObject)Instantiate(Resources.Load("Prefabs/login/CreateID"));
            GoVmCreate.transform.parent = transform;
            GoVmCreate.transform.localScale = new Vector3(1, 1, 1);
            GoVmCreate.transform.localPosition = new Vector3(0, 0, 0);
            //backgroundimg 드래그 진행... 스케일 값 조정
            GoVmCreate.transform.Find("backgroundimg").localScale = new Vector3(((float)Screen.width / (float)Screen.height) / 1.5f, 1, 1);
        }

        if (idx == 11)
        {
            GoVmChannelSelect = (GameObject)Instantiate(Resources.Load("Prefabs/login/ServerSelectPopup"));
            GoVmChannelSelect.transform.parent = transform;
            GoVmChannelSelect.transform.localScale = new Vector3(1, 1, 1);
            GoVmChannelSelect.transform.localPosition = new Vector3(0, 0, 0);
            GoVmChannelSelect.transform.Find("backgroundimg").localScale = new Vector3(((float)Screen.width / (float)Screen.height) / 1.5f, 1, 1);
        }

        if (idx == 12)
        {
            GoVmNick = (GameObject)Instantiate(Resources.Load("Prefabs/login/CreateName"));
            GoVmNick.transform.parent = transform;
            GoVmNick.transform.localScale = new Vector3(1, 1, 1);
            GoVmNick.transform.localPosition = new Vector3(0, 0, 0);
            GoVmNick.transform.Find("backgroundimg").localScale = new Vector3(((float)Screen.width / (float)Screen.height)/ 1.5f, 1, 1);
        }
        if (idx == 15) {
            GoStartPanel = (GameObject)Instantiate(Resources.Load("Prefabs/login/StartPanel"));
            GoStartPanel.transform.parent = transform;
            GoStartPanel.transform.localScale = new Vector3(1, 1, 1);
            GoStartPanel.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (idx == 17)
        {
            GoVmNick = (GameObject)Instantiate(Resources.Load("Prefabs/login/Changepassword"));
            GoVmNick.transform.parent = transform;
            GoVmNick.transform.localScale = new Vector3(1, 1, 1);
            GoVmNick.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    void ClearViewManager()
    {
        if(GoVmLogin != null)
        {
            Destroy(GoVmLogin);
            GoVmLogin = null;
        }

        if(GoVmCreate != null)
        {
            Destroy(GoVmCreate);
            GoVmCreate = null;
        }

        if(GoVmChannelSelect != null)
        {
            Destroy(GoVmChannelSelect);
            GoVmChannelSelect = null;
        }

        if (GoVmNick != null)
        {
            Destroy(GoVmNick);
            GoVmNick = null;
        }

        if (GoStartPanel != null)
        {
            Destroy(GoStartPanel);
            GoStartPanel = null;
        }
    }

    void OnOpenLoadingEvent() {
        GoVmLoading.GetComponent<VMLoading>().OpenLoading();
    }

    void OnCloseLoadingEvent() {
        GoVmLoading.GetComponent<VMLoading>().CloseLoading();
    }

    void OnMsgPopOpenEvent(int type, string msg, string title, PopupEventDispatcher.OnClickOK func) {
        GoVmMsgPopup.GetComponent<VMMsgPopup>().OpenMsgPopup();

        GoVmMsgPopup.GetComponent<VMMsgPopup>().CallBackFunc = func;
        GoVmMsgPopup.GetComponent<VMMsgPopup>().SetButtonType(type);
        GoVmMsgPopup.GetComponent<VMMsgPopup>().SetMessage(msg);
        GoVmMsgPopup.GetComponent<VMMsgPopup>().SetTitle(title);
    }

    void OnMsgPopCloseEvent() {
        GoVmMsgPopup.GetComponent<VMMsgPopup>().CloseMsgPopup();
    }

    private void backKeyEvt()
    {
        if (endLoading == false)
            return;

        if (GoVmLoading.GetComponent<VMLoading>().IsLoading())
            return;

        int popCount = UIEventDispatcher.GetInstance().PopupList.Count;

        if (popCount > 0)
        {
            UIEventDispatcher.GetInstance().PopupList[popCount - 1].SetActive(false);
        }
        else
        {
            if (GameDataManager.GetInstance().ScreenChange == 15 || GameDataManager.GetInstance().ScreenChange == 9)
            {
                endPopupOpen();
			}
            else if (GameDataManager.GetInstance().ScreenChange == 12)
            {
                GameDataManager.GetInstance().ScreenChange = 11;
            }
            else if (GameDataManager.GetInstance().ScreenChange == 11)
            {
                GameDataManager.GetInstance().ScreenChange = 15;
            }
            else
            {
                GameDataManager.GetInstance().ScreenChange = 9;
            }
        }
    }

    private void endPopupOpen()
    {
        if(endPopup != null)
        {
            UIEventDispatcher.GetInstance().endPopOpened = !UIEventDispatcher.GetInstance().endPopOpened;
            endPopup.SetActive(UIEventDispatcher.GetInstance().endPopOpened);
        }
        else
        {
            endPopup = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/SysPopup/EndMsgPopup"));
            endPopup.transform.parent = transform;
            endPopup.transform.localScale = new Vector3(1, 1, 1);
			endPopup.transform.localPosition = new Vector3(0, 0, -175);
            endPopup.GetComponent<EndMsgPopup>().SetType(true);
		    UIEventDispatcher.GetInstance().endPopOpened = true;
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				backKeyEvt ();
			}
		} else {
			if (Input.GetMouseButtonDown (1)) {
				backKeyEvt ();
			}
		}
    }

    private GameObject endPopup = null;
    private bool endLoading = false;

    void OnDestroy() {
        if (Config.AndroidStoreType == 0)
        {
            GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;   //로그인성공
            GPGManager.authenticationFailedEvent -= authenticationFailedEvent;     //로그인실패
            GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;     
            GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;     
            GPGManager.finishedSharingEvent -= finishedSharingEvent;     
            GPGManager.userSignedOutEvent -= userSignedOutEvent;
        }

        PopupEventDispatcher.GetInstance().OpenMsgPopupEvent -= OnMsgPopOpenEvent;
        PopupEventDispatcher.GetInstance().CloseMsgPopupEvent -= OnMsgPopCloseEvent;

        NetworkEventDispatcher.GetInstance().LoadingOpenEvent -= OnOpenLoadingEvent;
        NetworkEventDispatcher.GetInstance().LoadingCloseEvent -= OnCloseLoadingEvent;

        UIEventDispatcher.GetInstance().ChangeScreenEvent -= OnChangeScreenEvent;
    }

    void appEnd() {
        StartCoroutine(endChk());    
    }

    IEnumerator endChk() {
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }
}
