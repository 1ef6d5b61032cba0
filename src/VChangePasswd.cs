/*
 * Runs a form that takes an email and a password typed twice, checks them, and on success stores
 * the credentials and asks the login connection to create an account. Awake gathers the child
 * labels and buttons, applies language text and fills in any saved email. Start caches the message
 * texts and hooks every button to OnClickEvent. Each click rereads the three labels, and the first
 * failed check shows a message popup and stops.
 */
using UnityEngine;
using System.Globalization;
using System.Text.RegularExpressions;
using Util;

public class VChangePasswd : MonoBehaviour
{
	/// <summary>
	/// OnClickEvent reads input from the labels named lbEmail, lbPwd and lbCheckPwd.
	/// </summary>
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	
	private string _strEmail;
	private string _strpwd;
	private string _strCkPwd;
	
	/// <summary>
	/// Message texts looked up once in Start and shown by the checks in OnClickEvent.
	/// </summary>
	private string _strUI_SIGNUP_Message1;
	private string _strUI_SIGNUP_Message2;
	private string _strUI_SIGNUP_Message5;
	private string _strUI_SIGNUP_Message6;
	private string _strUI_SIGNUP_Message8;

	// True for this screen; the sign-up screen (VCreateID) runs the same form to create an account.
	protected virtual bool PasswordChange { get { return true; } }

	void Awake ()
	{
		_lbs = gameObject.GetComponentsInChildren <UILabel> ();
		_imgBtns = gameObject.GetComponentsInChildren <UIImageButton> ();
		
		GameDataManager.GetInstance ().SetLang (_lbs);
		
		// Widens the background by aspect ratio over 1.5, e.g. 1920x1080 gives 1.778/1.5 ≈ 1.19.
		transform.Find("backgroundimg").localScale = 
			new Vector3(((float)Screen.width/Screen.height)/1.5f, 1, 1);

		// Without a saved email, the label keeps its default text.
		if (!string.IsNullOrEmpty (GameConfig.GetInstance ().Email)) {
			CommonUtil.GetInstance().GetLabel(_lbs, "lbEmail").text = GameConfig.GetInstance().Email;				
		}
	}
	
	void Start ()
	{

		_strEmail = string.Empty;
		_strpwd = string.Empty;
		_strCkPwd = string.Empty;

		_strUI_SIGNUP_Message1 = GameDataManager.GetInstance ().GetLang ("UI_SIGNUP_Message1"); 
		_strUI_SIGNUP_Message2 = GameDataManager.GetInstance ().GetLang ("UI_SIGNUP_Message2");
		_strUI_SIGNUP_Message5 = GameDataManager.GetInstance ().GetLang ("UI_SIGNUP_Message5");
		_strUI_SIGNUP_Message6 = GameDataManager.GetInstance ().GetLang ("UI_SIGNUP_Message6");
		_strUI_SIGNUP_Message8 = GameDataManager.GetInstance ().GetLang ("UI_SIGNUP_Message8");
		
		// Handlers are attached only after the messages are cached, so no click runs the checks
		// before they are set.
		AddEvent ();
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	private void AddEvent ()
	{
		foreach (UIImageButton imgBtn in _imgBtns) {
			// All buttons share one handler that tells them apart by GameObject name; any other
			// name only plays the sound and reads the labels.
			UIEventListener.Get (imgBtn.gameObject).onClick += OnClickEvent;
		}

	}
	
	private void OnClickEvent (GameObject go)
	{
		
		EffectSoundManager.GetInstance().PlayEffectSound (EffectSoundManager.EFFECT_SOUND.BTN_1, false);

		_strEmail = CommonUtil.GetInstance ().GetLabel (_lbs, "lbEmail").text;
		_strpwd = CommonUtil.GetInstance ().GetLabel (_lbs, "lbPwd").text;
		_strCkPwd = CommonUtil.GetInstance ().GetLabel (_lbs, "lbCheckPwd").text;
		
		if (go.name == "BackBtn") {
			GameDataManager.GetInstance().ScreenChange = (int)Enums.ScType.Login;
		} else if (go.name == "btnCreate") {

			// The flag is set before validation, so it stays set even when a check below rejects
			// the input.
			GameDataManager.IsPasswordChange = PasswordChange;
			
			if (_strEmail == string.Empty) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message5, string.Empty, null);
				return;
			} else if (!IsValidEmail (_strEmail)) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message1, string.Empty, null);
				return;
			} else if (_strpwd == string.Empty) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message6, string.Empty, null);
				return;
			} else if (_strpwd.Length < 6 || _strpwd.Length > 14) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_SIGNUP_LABEL1_2"),
				                                                      GameDataManager.GetInstance().GetLang("ERROR_TITLE2"), null);
				return;
			} else {
				// Each character must be a decimal digit or a lower- or uppercase letter, so
				// "abc123" passes and "abc 123" fails on the space.
				char[] ar = _strpwd.ToCharArray ();
				foreach (char c in ar) {
					if (char.GetUnicodeCategory (c) != UnicodeCategory.DecimalDigitNumber
					    && char.GetUnicodeCategory (c) != UnicodeCategory.LowercaseLetter
					    && char.GetUnicodeCategory (c) != UnicodeCategory.UppercaseLetter) {
						PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_SIGNUP_LABEL1_2"),
						                                                      GameDataManager.GetInstance().GetLang("ERROR_TITLE2"), null);
						return;
					}
				}
			}
			// The confirmation is checked only after the password passes, and must match it
			// exactly, case included.
			if (_strCkPwd == string.Empty) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message8, string.Empty, null);
				return;
			} else if (_strpwd != _strCkPwd) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message2, string.Empty, null);
				return;
			}
			
			// On success the credentials are stored, then the connection gets login info, server
			// address and device id before Create_Account is called.
			GameConfig.GetInstance().Email = _strEmail;
			UserDataManager.GetInstance().LoginUserPwd = _strpwd;
			GameDataManager.GetInstance().IsAutoPwd = false;
			
			SmartFoxConnection_Login.getInstance ().SetLoginInfo (_strEmail, _strpwd, "");
			SmartFoxConnection_Login.getInstance ().SetAdress (Config.LoginServerName, Config.LoginServerPort, Config.LoginZoneName);
			SmartFoxConnection_Login.getInstance ().SetDeviceInfo(SystemInfo.deviceUniqueIdentifier, "", "", "");
			SmartFoxConnection_Login.getInstance ().Create_Account ();
		}
	}

	public bool IsValidEmail(string strIn)

	{

		return Regex.IsMatch(strIn,

			@"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");

	}
	
	void Update ()
	{
		
	}
	
	void OnDestroy ()
	{
		_lbs = null;
		_imgBtns = null;
	}
}
