/*
 * Mail composing popup that starts hidden and is opened through the OnShowSendMailPopup event,
 * with an optional recipient. The send button validates the three text labels and sends a mail
 * request. The send-success event, subscribed on each show and removed on close, shows a
 * confirmation and hides the popup again. While enabled, the object is listed in the shared
 * PopupList.
 */
using UnityEngine;
using Util;

public class VSendMailPopup : MonoBehaviour
{
	private UILabel[] _lbs;

	private UIImageButton[] _btns;

	/// <summary>
	/// Labels whose text is read as the recipient, title and body when sending. OnShowPopup clears
	/// the title and body each time it runs.
	/// </summary>
	private UILabel _txtTo;

	private UILabel _txtTitle;

	private UILabel _txtContent;

	private UIImageButton _btnSend;

	private UIImageButton _btnCancle;

	private void Awake()
	{
		_lbs = base.gameObject.GetComponentsInChildren<UILabel>();
		_btns = base.gameObject.GetComponentsInChildren<UIImageButton>();
		_txtTo = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS1");
		_txtTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS3");
		_txtContent = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS2");
		_btnSend = CommonUtil.GetInstance().GetImgButton(_btns, "MailSendBtn");
		_btnCancle = CommonUtil.GetInstance().GetImgButton(_btns, "MailCancelBtn");
		UIEventListener.Get(_btnSend.gameObject).onClick += OnClickBtn;
		UIEventListener.Get(_btnCancle.gameObject).onClick += OnClickBtn;
		UIEventDispatcher.GetInstance().OnShowSendMailPopup += OnShowPopup;
		// The popup is hidden right after its wiring is done, so it appears only when OnShowPopup
		// runs.
		base.gameObject.SetActive(value: false);
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TO_TITLE").text = GameDataManager.GetInstance().GetLang("UI_MAIL_TO_TITLE");
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TO_USER").text = GameDataManager.GetInstance().GetLang("UI_MAIL_TO_USER");
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_CANCEL").text = GameDataManager.GetInstance().GetLang("UI_MAIL_BTN_CANCEL");
		CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_SEND").text = GameDataManager.GetInstance().GetLang("UI_MAIL_BTN_SEND");
	}

	private void OnEnable()
	{
		if (!UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(base.gameObject);
		}
	}

	private void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(base.gameObject);
		}
	}

	private void OnDestroy()
	{
		UIEventListener.Get(_btnSend.gameObject).onClick -= OnClickBtn;
		UIEventListener.Get(_btnCancle.gameObject).onClick -= OnClickBtn;
		UIEventDispatcher.GetInstance().OnShowSendMailPopup -= OnShowPopup;
		// Also removed here because the popup can be destroyed while shown, between the subscribe
		// in OnShowPopup and the unsubscribe in closePopup.
		MailEventDispatcher.GetInstance().OnSendMail -= OnSucessSendMail;
		_lbs = null;
		_btns = null;
		_txtTo = null;
		_txtTitle = null;
		_txtContent = null;
		_btnSend = null;
		_btnCancle = null;
	}

	public void OnClickBtn(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
		switch (go.name)
		{
		case "MailSendBtn":
			if (checkMail())
			{
				SMSendManager.GetInstance().RequestMailSend(_txtTo.text, _txtTitle.text, _txtContent.text, false);
			}
			break;
		case "MailCancelBtn":
			closePopup();
			break;
		}
	}

	public void OnSucessSendMail()
	{
		PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS5"));
		closePopup();
	}

	public void OnShowPopup(string to, string title, string msg)
	{
		base.gameObject.SetActive(value: true);
		MailEventDispatcher.GetInstance().OnSendMail += OnSucessSendMail;
		// An empty recipient leaves the label's current text in place.
		if (to != string.Empty)
		{
			_txtTo.text = to;
		}
		_txtTitle.text = string.Empty;
		_txtContent.text = string.Empty;
	}

	private void closePopup()
	{
		MailEventDispatcher.GetInstance().OnSendMail -= OnSucessSendMail;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure, each with its own message. First
	/// come empty checks on recipient, title and body after trimming. Then come length limits of 8,
	/// 25 and 150 characters, measured on the untrimmed text. For example, a 26-character title
	/// fails with UI_MAIL_SEND_TIPS8, and a recipient made only of spaces fails the first check.
	/// </summary>
	private bool checkMail()
	{
		if (_txtTo.text.Trim().Length == 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS1"));
			return false;
		}
		if (_txtTitle.text.Trim().Length == 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS3"));
			return false;
		}
		if (_txtContent.text.Trim().Length == 0)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS2"));
			return false;
		}
		if (_txtTo.text.Length > 8)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS9"));
			return false;
		}
		if (_txtTitle.text.Length > 25)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS8"));
			return false;
		}
		if (_txtContent.text.Length > 150)
		{
			PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS4"));
			return false;
		}
		return true;
	}
}
