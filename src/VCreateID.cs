using UnityEngine;
using System.Globalization;
using System.Text.RegularExpressions;
using Util;

public class VCreateID : MonoBehaviour
{
	private UILabel[] _lbs;
	private UIImageButton[] _imgBtns;
	
	private string _strEmail;
	private string _strpwd;
	private string _strCkPwd;
	
	private string _strUI_SIGNUP_Message1;
	private string _strUI_SIGNUP_Message2;
	private string _strUI_SIGNUP_Message5;
	private string _strUI_SIGNUP_Message6;
	private string _strUI_SIGNUP_Message8;

	void Awake ()
	{
		_lbs = gameObject.GetComponentsInChildren <UILabel> ();
		_imgBtns = gameObject.GetComponentsInChildren <UIImageButton> ();
		
		GameDataManager.GetInstance ().SetLang (_lbs);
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
		
		AddEvent ();
		
		EventDispatcher.NetworkEventDispatcher.GetInstance().LoadingCloseAction();
	}
	
	private void AddEvent ()
	{
		foreach (UIImageButton imgBtn in _imgBtns) {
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

			GameDataManager.IsPasswordChange = false;
			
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
			if (_strCkPwd == string.Empty) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message8, string.Empty, null);
				return;
			} else if (_strpwd != _strCkPwd) {
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _strUI_SIGNUP_Message2, string.Empty, null);
				return;
			}
			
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
	
	void OnDestroy ()
	{
		_lbs = null;
		_imgBtns = null;
	}
}
