using UnityEngine;

public class VStartPanel : MonoBehaviour {
    //======================================================================
    // Variables
    //======================================================================
    UIImageButton[] _imgBtns;
    private GameObject _LangSelect;
    //======================================================================
    // Handler Functions
    //======================================================================
    void Awake () {
        transform.Find("Image/Sprite (loginbg)").localScale = new Vector3(640 * ((float)Screen.width / Screen.height), 640, 1);
        GameDataManager.IsPasswordChange = false;
        _imgBtns = gameObject.GetComponentsInChildren<UIImageButton>();
        AddEvent();
    }

    private void AddEvent() {
        foreach (UIImageButton btn in _imgBtns) {
            UIEventListener.Get (btn.gameObject).onClick += OnClickEvent;
        }
        UIEventListener.Get (transform.Find ("Language").gameObject).onClick += OnClickEvent;
    }

    private void OnClickEvent(GameObject go) {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
        if(go.name == "Language") {
            if(_LangSelect != null) {
                _LangSelect.SetActive(true);
            } else {
                _LangSelect = (GameObject)Instantiate(Resources.Load("Prefabs/login/SelectLanguagePopup"));

                _LangSelect.transform.parent = transform;
                _LangSelect.transform.localPosition = new Vector3(0, 0, -10);
                _LangSelect.transform.localScale = new Vector3(1, 1, 1);
            }
        } else if (go.name == "StartBtn") {

            if (SmartFoxConnection_Login.iLoginState == SmartFoxConnection_Login.LOGIN_STATE.LOGIN) {
                // Offline Login -> Login2
                GameDataManager.GetInstance().ScreenChange = 11;
                return;
            }

            if (!string.IsNullOrEmpty(Config.GPID) && Config.isGooglePlusLogin && GameConfig.GetInstance().LoginType != 0)
            {
                string osType = "";
                #if UNITY_IOS
                    osType = "ios";
                #else
                    osType = "android";
                #endif

                GameConfig.GetInstance().Email = string.Empty;
                UserDataManager.GetInstance().LoginUserPwd = Config.GPID + VLogin.athn;
                GameDataManager.GetInstance().IsAutoPwd = false;
                SmartFoxConnection_Login.getInstance().SetLoginInfo(Config.GPID, Config.GPID + VLogin.athn, string.Empty);
                SmartFoxConnection_Login.getInstance().SetAdress(Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
                SmartFoxConnection_Login.getInstance().SetDeviceInfo(SystemInfo.deviceUniqueIdentifier, string.Empty, osType, string.Empty);
                SmartFoxConnection_Login.getInstance().GoogleAccountLogin();
            }
            else
            {
                if (!string.IsNullOrEmpty(GameConfig.GetInstance().Email) && !string.IsNullOrEmpty(GameConfig.GetInstance().Passwd))
                {
                    UserDataManager.GetInstance().LoginUserPwd = GameConfig.GetInstance().Passwd;

                    SmartFoxConnection_Login.getInstance().SetLoginInfo(GameConfig.GetInstance().Email, GameConfig.GetInstance().Passwd, string.Empty);
                    SmartFoxConnection_Login.getInstance().SetAdress(Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
                    EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction ();
                    //send begin						
                    SmartFoxConnection_Login.getInstance().Send (null);
                }
            }
        }
    }

    // Use this for initialization
    void Start () {
        EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
    }

    void OnDestroy () {
        _imgBtns = null;
    }
}
