using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Collections;
using Facebook;

public class VLogin : MonoBehaviour
{
	public static string athn="YOUR_LOGIN_SUFFIX";
	
	UILabel[] _lb = null;
	UIInput[] _lbs = null;
	UIPanel[] _panels = null;
	UIImageButton[] _imgBtns = null;
	UIButton[] _btns = null;
	UIImageButton _btnLogin = null;
	UIImageButton _btnCreate = null;
	UIButton _btnPwdChange = null;
	UILabel _lbPwdFind = null;
	UICheckbox _autoLoginCkbox = null;
	
	string _id = "";
	string _pwd = "";
	
	GameObject _goLoginInput = null;
	
	UIButton _normalLoginBtn = null;
	UIButton _googleLoginBtn = null;
	UIButton _appleLoginBtn = null;
	UIButton _facebookLoginBtn = null;
	UIButton _pwdFindBtn = null;
	
	void Awake()
	{
		transform.Find ("Image/Sprite (loginbg)").localScale = new Vector3(640f * ((float)Screen.width / (float)Screen.height), 640f, 1f);

			// 구글, 페북 로그인 후 돌아왔을때
			Config.isGooglePlusLogin = false;	
		
		Config.isGoogleLoginClick = false;			
		
		_lb = base.gameObject.GetComponentsInChildren<UILabel> ();
		_lbs = base.gameObject.GetComponentsInChildren<UIInput> ();
		_imgBtns = base.gameObject.GetComponentsInChildren<UIImageButton> ();
		_panels = base.gameObject.GetComponentsInChildren<UIPanel> ();
		_autoLoginCkbox = base.gameObject.GetComponentInChildren<UICheckbox> ();
		_btns = base.gameObject.GetComponentsInChildren<UIButton>();
		
		UserDataManager.GetInstance ();
		GameDataManager.GetInstance ();
		
		_btnLogin = Util.CommonUtil.GetInstance ().GetImgButton (_imgBtns, "Connection");
		_btnCreate = Util.CommonUtil.GetInstance ().GetImgButton(_imgBtns, "JoinBtn");
		_btnPwdChange = Util.CommonUtil.GetInstance ().GetButton(_btns, "PWSearchBtn");
		
		_normalLoginBtn = Util.CommonUtil.GetInstance ().GetButton(_btns, "LorroviaLogin");
		_googleLoginBtn = Util.CommonUtil.GetInstance ().GetButton(_btns, "GoogleLogin");
		_appleLoginBtn = Util.CommonUtil.GetInstance ().GetButton(_btns, "AppleLogin");
		_facebookLoginBtn = Util.CommonUtil.GetInstance ().GetButton(_btns, "FacebookLogin");
		_pwdFindBtn = Util.CommonUtil.GetInstance ().GetButton(_btns, "PWSearchBtn");
		
		refreshText ();
		
		GameConfig.GetInstance ().IsGooglePlayLogin = false;	
		GameConfig.GetInstance().LoginType = 0;
		
		GameDataManager.GetInstance().SetLang (_lb);
		
		GameDataManager.IsPasswordChange = false;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		if (GameConfig.GetInstance ().Email != string.Empty)
		Util.CommonUtil.GetInstance ().GetInput (_lbs, "UserID").text = GameConfig.GetInstance ().Email;

		AddEventListener ();

        SetGameConfig();
		
		if( Config.AndroidStoreType == 0 )
		{
			// 구글빌드
			// 애플내시 삭제(사용안하기 때문에)
			_appleLoginBtn.gameObject.SetActive(false);
			_normalLoginBtn.gameObject.SetActive(true);
			
			// 구글스토어 정책에 의해서 자체 계정 로그인 추가함 (2020/02/28)
			// 자체 계정 로그인 게임 로그인 창 닫아놓기
			_goLoginInput = transform.Find("LoginInputPopup").gameObject;
			_goLoginInput.SetActive(false);
			
			// 비밀번호 찾기비활성화
			_pwdFindBtn.gameObject.SetActive(false);
		}
		else
		{
			// 원스토어빌드
			_appleLoginBtn.gameObject.SetActive(false);
			_normalLoginBtn.gameObject.SetActive(false);
			_googleLoginBtn.gameObject.SetActive(false);
			_facebookLoginBtn.gameObject.SetActive(false);
		}
		
		if (!GameConfig.GetInstance().LangChange)
		{
			GameConfig.GetInstance().LangChange = true;
			OnClickLang();
		}
		
		
	}
		
	public void refreshText()
	{
		if (_btnPwdChange && _btnPwdChange.GetComponentInChildren<UILabel>())
		{
			_btnPwdChange.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("UI_SIGNUP_TITLE_1");
		}
	}
    private void SetGameConfig()
    {
        GameConfig.GetInstance().Passwd = string.Empty;
        GameConfig.GetInstance().IsAutoLogin = _autoLoginCkbox.isChecked;
        GameConfig.GetInstance().LoginServerVersion = GameDataManager.GetInstance().LoginServerVersion;
    }
	
	void AddEventListener()
	{
		UIEventListener.Get (_autoLoginCkbox.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_btnLogin.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_btnCreate.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_btnPwdChange.gameObject).onClick += OnClickEvent;
		
		UIEventListener.Get (_normalLoginBtn.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_googleLoginBtn.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_appleLoginBtn.gameObject).onClick += OnClickEvent;
		UIEventListener.Get (_facebookLoginBtn.gameObject).onClick += OnClickEvent;	
		
		UIEventListener.Get(transform.Find("Image/RightBot/Language/text").gameObject).onClick += OnClickEvent;
	}
	
	GameObject _LangSelect = null;
	void OnClickLang()
	{
		if (_LangSelect != null)
		{
			_LangSelect.SetActive(true);
		}
		else 
		{
			_LangSelect = (GameObject)Instantiate(Resources.Load("Prefabs/login/SelectLanguagePopup"));
			_LangSelect.transform.parent = transform;
			_LangSelect.transform.localPosition = new Vector3(0, 0, -10f);
			_LangSelect.transform.localScale = new Vector3(1f, 1f, 1);
		}
	}
	
	void OnClickEvent( GameObject go )
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false );
		if( go.name == "text" ) {
			OnClickLang();
		} else if (go.name == "PWSearchBtn" ) {
			GameDataManager.GetInstance ().ScreenChange = 17;
		} else if( go.name == "Checkbox" ){
			GameConfig.GetInstance().IsAutoLogin = _autoLoginCkbox.isChecked;
		} else if( go.name.Equals ("Connection") ) {
			_id = Util.CommonUtil.GetInstance ().GetInput(_lbs, "UserID").text;
			_pwd = Util.CommonUtil.GetInstance ().GetInput(_lbs, "UserPW").text;
			
			if (_id == string.Empty) {
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance().GetLang("UI_SIGNUP_Message5"), GameDataManager.GetInstance().GetLang("ERROR_TITLE2"));
				return;
			}
			if (_pwd == string.Empty) {
				PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (0, GameDataManager.GetInstance().GetLang("UI_SIGNUP_Message6"), GameDataManager.GetInstance().GetLang("ERROR_TITLE2"));
				return;
			}
			
			if (_id != string.Empty && _pwd != string.Empty)
			{
				GameDataManager.GetInstance ().IsAutoPwd = false;
				
				UserDataManager.GetInstance().LoginUserPwd = _pwd;
				SmartFoxConnection_Login.getInstance ().SetLoginInfo (_id, _pwd, "");
	            SmartFoxConnection_Login.getInstance().SetAdress(Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
				
				EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
				
				SmartFoxConnection_Login.getInstance().Send(null);
			}
		} else if( go.name.Equals( "JoinBtn" ) ) {
			GameDataManager.GetInstance ().ScreenChange = 10;
		} else if( go.name.Equals( "LorroviaLogin" ) ) {
			// 2020, 1, 26
			// 새로 추가된 부분(구글계정으로만 가입 가능 했으나 자체 계정 로그인 추가 됨)
			
			// 아이디, 비번 입력창 활성화
			_goLoginInput.SetActive(true);	
			// 비밀번호 변경버튼 보이기
			_pwdFindBtn.gameObject.SetActive(true);
			
			// 버튼 감추기
			_normalLoginBtn.gameObject.SetActive(false);
			_googleLoginBtn.gameObject.SetActive(false);
			_appleLoginBtn.gameObject.SetActive(false);
			_facebookLoginBtn.gameObject.SetActive(false);
						
			Config.isGoogleLoginClick = false;
			GameConfig.GetInstance().IsGooglePlayLogin = false;	
		} else if( go.name.Equals( "FacebookLogin" ) ) {
			// 페이스북 로그인	
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (1, GameDataManager.GetInstance().GetLang("UI_FACEBOOK_LOGIN_MSG"), "", FBLogin);
		} else if( go.name.Equals( "GoogleLogin" ) ) {
			// 구글 로그인				
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (1, GameDataManager.GetInstance().GetLang("UI_GPLUS_LOGIN_MSG"), "", GPlusLogin);			
		} else if( go.name.Equals( "AppleLogin" ) ) {
			// 애플 로그인
			PopupEventDispatcher.GetInstance ().OpenMsgPopupAction (1, GameDataManager.GetInstance().GetLang("UI_APPLE_LOGIN_MSG"), "", AppleLogin);
		}
	}
	
	private void AppleLogin()
	{			
		Config.isGoogleLoginClick = true;	
		GameConfig.GetInstance().IsAutoLogin = false;	
	}	
	
	// 구글 로그인 버튼 클릭 시
	private void GPlusLogin()
	{
		//사용자 인증 요청		
		Config.isGoogleLoginClick = true;			
		GameConfig.GetInstance().IsAutoLogin = false;
		
		GameConfig.GetInstance ().IsGooglePlayLogin = true;
		GameConfig.GetInstance ().LoginType = 2;
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
		
		PlayGameServices.authenticate();
	}
	
	// 페북 로그인 버튼 클릭 시
	private void FBLogin() {
		if (FB.IsLoggedIn)
		{
			// 이미 로그인 되어 있다면 바로 패킷생성
			FBCreate();
		}
		else {
			EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingOpenAction();
			
			FB.Init(OnInitComplete);		
		}
	}
	
	private void OnInitComplete () {		
		StartCoroutine(FBDelay());
	}
	
	IEnumerator FBDelay() {
		yield return new WaitForSeconds(2.0F);
		
		FB.Login ("email,publish_actions", LoginCallback);
	}
	
	void LoginCallback(FBResult result)
	{
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
		
		// 각 분기 처리에 Logout 해준이유
		// LoginCallback() 쪽에서 페북 로그인 관련 성공처리를 하지만 FB SDK에서 로그인 획득한 정보 처리를 할수있도록 하기 위해 
		if( result.Error != null )
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, "Error Response:\n" + result.Error);
			
			FB.Logout();
		}
		else if( !FB.IsLoggedIn )
		{
			// Cancle 처리
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, "Login cancelled by Player");
			
			FB.Logout();
		}
		else
		{
			FBCreate();
		}
	}
		
	void FBCreate()
	{
		Config.isGoogleLoginClick = false;
		GameConfig.GetInstance ().IsGooglePlayLogin = false;
		GameConfig.GetInstance ().LoginType = 1;			
		
		string deviceType = string.Empty;

#if UNITY_IPHONE
		deviceType = "ios";			
#elif UNITY_ANDROID
		deviceType = "android";
#else
		deviceType = "pc";			
#endif
		
		Config.GPID = FB.UserId;		
		GameConfig.GetInstance().Email = string.Empty;
		UserDataManager.GetInstance().LoginUserPwd = Config.GPID + athn;
		GameDataManager.GetInstance().IsAutoPwd = false;
		
		SmartFoxConnection_Login.getInstance().SetLoginInfo(Config.GPID, Config.GPID + athn, "");
		
		SmartFoxConnection_Login.getInstance().SetAdress(Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
		SmartFoxConnection_Login.getInstance().SetDeviceInfo(SystemInfo.deviceUniqueIdentifier, "", deviceType, "");
		
		SmartFoxConnection_Login.getInstance().GoogleAccountLogin();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		UIEventListener.Get (_btnLogin.gameObject).onClick -= OnClickEvent;
		UIEventListener.Get (_btnCreate.gameObject).onClick -= OnClickEvent;
		
		_btnLogin = null;
		_btnCreate = null;
		_imgBtns = null;
		_lbs = null;
		_panels = null;
		
		
		
	}
}
