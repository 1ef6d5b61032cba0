/*
 * Mail-composition form that takes the place of the received-mail tab while it is open. Show hides
 * ReciveTab and clears the title and body, optionally prefilling the recipient, and Hide reverses
 * this. Send validates the three fields and passes them to SMSendManager. The form closes on
 * Cancel or when MailEventDispatcher raises OnSendMail, not when the send is issued.
 */
using UnityEngine;
using Util;
using Model.UserData.vo;
using Model.UserData;

public class VFormSendMail : MonoBehaviour 
{
    private UIImageButton[] _btns;
    private UILabel[] _lbs;
    public GameObject ReciveTab;
    private UIImageButton _btnSend = null;
    private UIImageButton _btnCancle = null;
    private UILabel _txtReciver = null;
    private UILabel _txtTitle = null;
    private UILabel _txtComment = null;

    private void Awake() 
    {
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();

        _btnSend= CommonUtil.GetInstance().GetImgButton(_btns, "MailSendBtn");
        _btnCancle= CommonUtil.GetInstance().GetImgButton(_btns, "MailCancelBtn");
        _txtReciver= CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS1");
        _txtTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS3");
        _txtComment = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SEND_TIPS2");

        // Every child image button is hooked, not only send and cancel. OnClickButton ignores
        // names it has no case for.
        foreach (UIImageButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickButton;
        }
        // After a send, the form stays open until this event fires and OnResponse hides it.
        MailEventDispatcher.GetInstance().OnSendMail += OnResponse;
    }

    // Use this for initialization
    void Start() {
     
    }
	
    // Update is called once per frame
    void Update() {
	
    }

    private void OnDestroy()
    {
        foreach (UIImageButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick -=OnClickButton;
        }
        MailEventDispatcher.GetInstance().OnSendMail -=OnResponse;

        _btns = null;
        _btnSend = null;
        _btnCancle = null;
        _txtReciver = null;
        _txtTitle = null;
        _txtComment = null;
        ReciveTab = null;
    }

    public void OnClickButton(GameObject go)
    {
        switch (go.name)
        {
            case "MailSendBtn":
                if (checkSendMail()) {
                    // The sound plays only when validation passes. A rejected mail shows its popup
                    // silently.
                    EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                    sendReq();
                }
                break;
            case "MailCancelBtn":
                EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                Hide();
                break;
        }
    }

    public void OnResponse()
    {
        Hide();
    }


    public void Show()
    {
        ReciveTab.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // Without a given name, the recipient label starts out holding the UI_MAIL_SEND_TIPS1
        // prompt text.
        _txtReciver.text = GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS1");
        _txtTitle.text = string.Empty;
        _txtComment.text = string.Empty;
    }

    public void Hide()
    {
        ReciveTab.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Same as Show() except that the recipient is prefilled, for replying to a known sender.
    /// </summary>
    public void Show(string reciver)
    {
        ReciveTab.gameObject.SetActive(false);
        gameObject.SetActive(true);
        _txtReciver.text = reciver;
        _txtTitle.text = string.Empty;
        _txtComment.text = string.Empty;
    }

    private void sendReq()
    {
        // The raw label texts are sent as they are, untrimmed, with false as the last argument.
        SMSendManager.GetInstance().RequestMailSend(_txtReciver.text, _txtTitle.text, _txtComment.text,false);
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, each with its own popup. Whitespace-only
    /// recipient, title or body is rejected first, then lengths over 8, 25 and 150 characters.
    /// Emptiness is judged after Trim, but lengths count the untrimmed text, so an 8-character name
    /// with a trailing space fails the recipient limit.
    /// </summary>
    private bool checkSendMail()
    {
        if (_txtReciver.text.Trim().Length == 0)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS1"), string.Empty, null);
            return false;
        }
        else if (_txtTitle.text.Trim().Length == 0)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS3"), string.Empty, null);
            return false;
        }
        else if (_txtComment.text.Trim().Length == 0)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS2"), string.Empty, null);
            return false;
        }
        else if (_txtReciver.text.Length>8)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS9"), string.Empty, null);
            return false;
        }

        else if (_txtTitle.text.Length > 25)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS8"), string.Empty, null);
            return false;
        }

        else if (_txtComment.text.Length > 150)
        {
            PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, GameDataManager.GetInstance().GetLang("UI_MAIL_SEND_TIPS4"), string.Empty, null);
            return false;
        }

        return true;
    }
}
