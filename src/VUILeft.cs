using UnityEngine;

public class VUILeft : MonoBehaviour
{
    private UIButton[] _btn;
    private GameObject clauseWV;
    private string _url;

    private WebViewObject webViewObject;

    void Awake()
    {
        _btn = this.gameObject.GetComponentsInChildren<UIButton>();
        for (int i = 0; i < _btn.Length; i++) UIEventListener.Get(_btn[i].gameObject).onClick += OnClickEvent;

        for (int i = 0; i < _btn.Length; i++)
        {
            if (_btn[i].name == "VBtnRoulette")
                if (GameDataManager.GetInstance().isRoulette == 0)
                {
                    _btn[i].gameObject.SetActive(false);
                }
            if (_btn[i].name == "VBtnFacebook")
                if (UserDataManager.GetInstance().IsGameMaster > 0)
                {
                    _btn[i].gameObject.SetActive(false);
                }
        }

        UIEventDispatcher.GetInstance().OnWebviewDestroy += DeactivateWebView;
    }

    void OnDestroy()
    {
        for (int i = 0; i < _btn.Length; i++) UIEventListener.Get(_btn[i].gameObject).onClick -= OnClickEvent;

        _btn = null;

        UIEventDispatcher.GetInstance().OnWebviewDestroy -= DeactivateWebView;
    }

    public void OnClickEvent(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
        switch (go.name)
        {
            case "VBtnTaskbox":
                PopupEventDispatcher.GetInstance().OpenLargePopAction(60);
                break;
            case "VBtnChatting":
                PopupEventDispatcher.GetInstance().OpenLargePopAction(43);
                break;
            case "VBtnCorps":
                if (UserDataManager.GetInstance().Player.GetOwnerGuildID() == -1)
                    PopupEventDispatcher.GetInstance().OpenLargePopAction(19);
                else
                    PopupEventDispatcher.GetInstance().OpenLargePopAction(57);
                break;
            case "VBtnMail":
                PopupEventDispatcher.GetInstance().OpenLargePopAction(29);
                break;
            case "VBtnRanking":
                PopupEventDispatcher.GetInstance().OpenLargePopAction(45);
                break;
            case "VBtnOption":
                PopupEventDispatcher.GetInstance().OpenOptionPopClickAction();
                break;
            case "VBtnHelp":
                WebView(Config.HelpURL + (Enums.LanguageType)GameConfig.GetInstance().LType);
                break;
            case "VBtnRoulette":
                PopupEventDispatcher.GetInstance().OpenLargePopAction(46);
                break;
            case "VBtnWebBoard":
                {
                    if (IsFBAppInstalled())
                    {
                        Application.OpenURL(Config.CommunityURL2_Android);
                    }
                    else
                    {
                        Application.OpenURL(Config.CommunityURL);
                    }
                }
                break;

            case "VBtnFacebook":
                GameObject.Find("VMController").GetComponent<VMController>().startPopup(true);
                break;

        }
    }

    bool IsFBAppInstalled()
    {
        if (Application.platform != RuntimePlatform.Android) return false;
        string uriString = "com.facebook.katana";
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject packages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        for (int i = 0; i < packages.Call<int>("size"); i++)
        {
            AndroidJavaObject packageInfo = packages.Call<AndroidJavaObject>("get", i);
            if (packageInfo.Get<string>("packageName") == uriString)
            {
                return true;
            }
        }

        return false;
    }


    public void WebView(string url)
    {
        _url = url;
        if (clauseWV == null)
        {
            clauseWV = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Popup/LargePopup/WebViewPopup"));
            clauseWV.name = "WebViewPopup";
            clauseWV.transform.parent = this.transform;
            clauseWV.transform.localScale = new Vector3(1f, 1f, 1f);
            clauseWV.transform.localPosition = new Vector3(0, 0, -110);
            clauseWV.transform.Find("SlicedSprite (syspopup)").localScale = new Vector3((float)Screen.width / (float)Screen.height * 677.53f * 0.98f, 677.53f, 1);
        }
        ActivateWebView();
    }

    public void Close()
    {
        TweenPosition.Begin(transform.Find("Anchor").gameObject, 0.2f, new Vector3(0, 0, -1));
    }

    public void Open()
    {
        TweenPosition.Begin(transform.Find("Anchor").gameObject, 0.3f, new Vector3(0, 610, -1));
    }

    void ActivateWebView()
    {
        if (webViewObject == null)
        {
            webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            webViewObject.Init(
                (msg) =>
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                }, false);

        }
        int leftM = (int)(Screen.height * 0.080);
        int topM = (int)(Screen.height * 0.020);
        int rightM = (int)(Screen.height * 0.020);

        webViewObject.LoadURL(_url);
        webViewObject.SetMargins(rightM, leftM, rightM, topM);
        webViewObject.SetVisibility(true);

#if UNITY_WEBPLAYER || UNITY_WEBGL
        webViewObject.EvaluateJS(
@"window.addEventListener('load', function() {
	window.Unity = {
		call:function(msg) {
			window.parent.unityWebView.sendMessage('WebViewObject', msg);
		}
	}}, false);");
#else
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.IPhonePlayer:
                webViewObject.EvaluateJS("window.addEventListener('load', function() {"
                    + "\twindow.Unity = {"
                    + "\t\tcall:function(msg) {"
                    + "\t\t\tvar iframe = document.createElement('IFRAME');"
                    + "\t\t\tiframe.setAttribute('src', 'unity:' + msg);"
                    + "\t\t\tdocument.documentElement.appendChild(iframe);"
                    + "\t\t\tiframe.parentNode.removeChild(iframe);"
                    + "\t\t\tiframe = null;"
                    + "\t\t}"
                    + "\t}}, false);");
                break;
        }
#endif
        webViewObject.EvaluateJS(
            "window.addEventListener('load', function() {"
            + "\twindow.addEventListener('click', function() {"
            + "\t\tUnity.call('clicked');"
            + "\t}, false);"
            + "}, false);");
    }

    void DeactivateWebView()
    {
        Destroy(clauseWV);
        clauseWV = null;
        if (webViewObject != null)
        {
            webViewObject.SetVisibility(false);
            Destroy(webViewObject.gameObject);
            webViewObject = null;
        }
    }
}
