using EventDispatcher;
using UnityEngine;

/// <summary>
/// Bridges native Android plugins to Unity; the Java side sends its callbacks to methods here by
/// the GameObject name passed to Init.
/// </summary>
public class AndroidBridge : MonoBehaviour
{
    private static AndroidBridge _instance;

    // Play 스토어 관련
    public AndroidJavaClass AndroidJavaClass;
    public AndroidJavaObject activity;

    /// <summary>
    /// 인앱결제 스토어 별
    /// </summary>
    public AndroidJavaClass TIapAndroidJavaClass;
    public AndroidJavaObject TIapactivity;

    // ADBrix 연동
    public AndroidJavaClass ADBrixJavaClass;
    public AndroidJavaObject ADBrixActivity;


    // Use this for initialization
    private void Awake()
    {
        // Store type 1 creates both the in-app payment plugin and the store plugin; any other
        // value than 0 or 1 leaves activity and TIapactivity null, so every later Call would
        // throw.
        if (Config.AndroidStoreType == 1)
        {
            // Play 버전에서 필수로 들어가야할 1차 인자값
            TIapAndroidJavaClass = new AndroidJavaClass("com.quaronia.tstore.iap.plugin.TStoreIapPlugin");
            // Only store type 1 sets TIapactivity, so the payment and command methods below need
            // store type 1.
            TIapactivity = TIapAndroidJavaClass.CallStatic<AndroidJavaObject>("Instance");

            AndroidJavaClass = new AndroidJavaClass("com.quaronia.tstore.rome2.UnityAndroidPlugIn");
            activity = AndroidJavaClass.CallStatic<AndroidJavaObject>("Instance");
            // The object name is what the plugin uses to send messages back, so renaming this
            // GameObject breaks SetRegistrationId and the payment callbacks.
            activity.Call("Init", gameObject.name);
        }

        if (Config.AndroidStoreType == 0)
        {
            // Play 버전에서 필수로 들어가야할 1차 인자값
            AndroidJavaClass = new AndroidJavaClass("com.velrovo.cydabex.UnityAndroidPlugIn");
            activity = AndroidJavaClass.CallStatic<AndroidJavaObject>("Instance");
            activity.Call("Init", gameObject.name);
        }
    }

    // Use this for initialization
    private void Start()
    {
    }


    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Looks for an existing bridge first and creates a new GameObject only when none is found; a
    /// created one runs Awake, and with it the plugin Init, on AddComponent.
    /// </summary>
    public static AndroidBridge Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof (AndroidBridge)) as AndroidBridge;
                if (_instance == null)
                {
                    _instance = new GameObject("AndroidBridge").AddComponent<AndroidBridge>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// GCM 이벤트 발생
    /// </summary>
    /// <param name="id"></param>
	public void SetRegistrationId(string id)
	{
		// Called from native code with the push registration id; it overwrites any earlier id.
		UserDataManager.GetInstance().push_id = id;
	}

    /// <summary>
    /// GCM 에러 반환
    /// </summary>
    public void OnErrorGCMMessage()
    {
        // An error is stored as this fixed marker string in push_id instead of an id, so readers
        // of push_id must check for it.
        UserDataManager.GetInstance().push_id = "GCM_REGISTRATION_ERROR";
    }



    public void GoGooglePlayStore(string url)
    {
		activity.Call ("GoGooglePlayStore", url);	
    }
     
	public void GoTstore(string pID, string appId)
	{
        // pID 는 유저 => ClientCode
        activity.Call("GoTstore", pID, appId);
	}

    public void GoTestVersion(string url)
	{
		activity.Call ("GoTestVersion", url);
	}

    /// <summary>
    /// 티스토어 통신 서비스 실행 (초기 1회)
    /// </summary>
    public void InitPlugin()
    {
        // The callback target is the fixed string "AndroidBridge", not gameObject.name, so it only
        // reaches this object when the bridge keeps that name.
        TIapactivity.Call("InitPlugin", "AndroidBridge"); 
    }

    /// <summary>
    /// 티스토어 인앱 초기화
    /// </summary>
    /// <param name="aid"></param>
    public void InitTStoreIap(string aid)
    {
        // 인앱 UI Activity Init 하기 전에 
        // TIapFrameWork 하위 객체 부터 Init를 해야 됩니다.
        TIapactivity.Call("InitTStoreIap", aid);
    }

    public void DestroyTStoreIap()
    {
        TIapactivity.Call("DestroyTStoreIap");
    }


    public void TIapCommandResult(string data)  
    {   
        Debug.Log("TIapCommandResult : " + data);
    }

    public void TIapCommandResultFail(string error)
    {   
        Debug.Log("TIapCommandResultFail : " + error);
    }

    public void TIapRequestPaymentSuccess(string data)
    {
        Debug.Log("TIapRequestPaymentSuccess : " + data);
        // Payment results are only logged here and passed on to the dispatcher, which handles
        // them.
        TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentSuccessAction(data);
    }

    public void TIapRequestPaymentFail(string error)
    {
        Debug.Log("TIapRequestPaymentFail : " + error);
        TStoreIapEventDispatcher.GetInstance().TIapRequestPaymentFailAction(error);
    }

    /// <summary>
    /// 티스토어 인앱 커맨드 요청 (pid 없이 요청시 아이템 리스트)
    /// </summary>
    /// <param name="pId"></param>
    public void DoCommane(string pId, string cType, string aCommand)
    {
        // The method name "DoCommane" has to match the Java method exactly, so it stays spelled
        // this way.
        TIapactivity.Call("DoCommane", pId, cType, aCommand);
    }

    public void DoPayment(string pId)
    {
        TIapactivity.Call("DoPayment", pId);
    }

}
