/*
 * Shows the player's sent mail as a paged, scrollable list of buttons, with a detail pane for the
 * selected mail and controls to delete it or write a new one. Awake asks for page 0; each list
 * reply arrives through OnReciveData, which reads the shared mail data, adds buttons only for
 * entries not yet shown, and fills the detail pane. Dragging near the end of the list asks for the
 * next page. Delete and send replies destroy every button and rebuild the list from the shared
 * data. Disabling the object destroys it, so OnDestroy then removes the event subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class VSendMailTab : MonoBehaviour
{
    #region definition unity gameobject
    private UIImageButton[] _btns;
    private UILabel[] _lbs;

    private UILabel _txtBtn1;
    private UILabel _txtBtn2;

    private UIImageButton _btn1;
    private UIImageButton _btn2;

    private UILabel _txtSender;
    private UILabel _txtReciver;
    private UILabel _txtTitle;
    private UILabel _txtComment;

    public GameObject MailSendFormGO;
    private VFormSendMail _sendForm;
    public GameObject GoDragPanel;
    #endregion definition unity gameobject

    #region definition unity component
    /// <summary>
    /// Copy of the sent-mail list taken from UserDataManager in setListTab; entry i is shown by the
    /// button named BtnMailList plus i in _arrBtns.
    /// </summary>
    private List<VoUdMail> _dataList;
    private VoUdMail _currentData;
    private List<GameObject> _arrBtns;
    private UIDraggablePanel _panel;
    private UIGrid _grid;
    private int _maxPage;
    private double[] _arrNo;
    /// <summary>
    /// One-based page counter; the server request sends it minus one.
    /// </summary>
    private int _currentPage = 1;
    #endregion definition unity component

    #region life cycle
    private void Awake()
    {
        _arrBtns = new List<GameObject>();
        _btns = gameObject.GetComponentsInChildren<UIImageButton>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();

        // Localises every child label before the specific labels are picked out by their keys
        // below.
        GameDataManager.GetInstance().SetLang(_lbs);

        _txtBtn1 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_DEL");
        _txtBtn2 = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_BTN_NEW");

        _btn1 = CommonUtil.GetInstance().GetImgButton(_btns, "UI_MAIL_BTN_DEL");
        _btn2 = CommonUtil.GetInstance().GetImgButton(_btns, "UI_MAIL_BTN_NEW");

        _txtSender = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_SENDER");
        _txtReciver = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_USER_NAME");
        _txtTitle = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TITLE_24");
        _txtComment = CommonUtil.GetInstance().GetLabel(_lbs, "UI_MAIL_TEMPLATE_24");
        _txtComment.text = string.Empty;

        _grid = GoDragPanel.GetComponent<UIGrid>();
        _panel = GoDragPanel.GetComponent<UIDraggablePanel>();
        _panel.onDragFinished += OnFinised;

        _sendForm = MailSendFormGO.GetComponent<VFormSendMail>();

        MailEventDispatcher.GetInstance().OnSendMailList += OnReciveData;
        MailEventDispatcher.GetInstance().OnDeleteMail += OnDeleteMail;
        MailEventDispatcher.GetInstance().OnSendMail += OnResponse;



        // Every child image button shares one handler, and OnClickButton tells them apart by
        // GameObject name.
        foreach (UIImageButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick += OnClickButton;
        }

        MailSendFormGO.SetActive(false);
        // Starts the first list request; the reply comes back through OnReciveData.
        sendReqReciveList();
    }
    private void Start()
    {
    }

    private void Update()
    {
    }
    private void OnDestroy()
    {
        MailEventDispatcher.GetInstance().OnSendMailList -= OnReciveData;
        MailEventDispatcher.GetInstance().OnDeleteMail -= OnDeleteMail;
        MailEventDispatcher.GetInstance().OnSendMail -= OnResponse;

        foreach (UIImageButton btn in _btns)
        {
            UIEventListener.Get(btn.gameObject).onClick -= OnClickButton;
        }

        // GoDragPanel is cleared here, but removeItems only uses _arrBtns, so the list buttons can
        // still be destroyed.
        GoDragPanel = null;
        removeItems();
        _arrBtns = null;
        _btns = null;
        _lbs = null;
        _txtBtn1 = null;
        _txtBtn2 = null;

        _btn1 = null;
        _btn2 = null;

        _txtSender = null;
        _txtReciver = null;
        _txtTitle = null;
        _txtComment = null;

        _panel.onDragFinished -= OnFinised;
        _grid = null;
        _panel = null;

        _sendForm = null;
        DestroyImmediate(MailSendFormGO);
        MailSendFormGO = null;
    }
    #endregion life cycle

    #region event handler
    public void OnReciveData()
    {
        // Pages hold four mails each. For a count of 9, Ceiling(9 / 4f) gives 3 pages; a count of
        // 0 still gives 1 page.
        _maxPage = UserDataManager.GetInstance().Mail.GetMaxSendCount();
        _maxPage = _maxPage == 0 ? 1 : (int)Math.Ceiling((_maxPage / 4f));

        setListTab();
        setDetailTab();
    }

    public void OnDeleteMail()
    {
        // Clearing the buttons first makes setListTab start from zero, so the whole list is
        // rebuilt from the refreshed data.
        removeItems();

        _currentPage = 1;
        // With no selection, setDetailTab falls back to the first mail in the list.
        _currentData = null;

        setListTab();
        setDetailTab();
    }

    public void OnResponse()
    {
        removeItems();
        setListTab();
        // Clearing the selection here makes setDetailTab show the first mail of the rebuilt list.
        _currentData = null;
        setDetailTab();
    }
    #endregion event handler

    #region ui event handler
    public void OnFinised()
    {
        // Loads the next page only when the panel has been dragged past its content height minus
        // 283 and more pages remain. The next page's buttons are appended by setListTab when
        // OnReciveData fires.
        if (GoDragPanel.transform.localPosition.y > (_panel.bounds.size.y - 283) && _currentPage < _maxPage)
        {
            _currentPage++;
            sendReqReciveList();
        }
    }

    public void OnClickButton(GameObject go)
    {
        switch (go.name)
        {
            case "UI_MAIL_BTN_DEL":
                EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                // Deletion waits for the confirm popup; OnYes runs only if the player accepts.
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction(1, GameDataManager.GetInstance().GetLang("UI_MAIL_DELETE_CONFIRM"), string.Empty, OnYes);
                break;
            case "UI_MAIL_BTN_NEW":
                EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);
                _sendForm.Show();
                break;
        }
    }

    public void OnYes()
    {
        var totalcount = _dataList.Count;

        if (totalcount > 0)
        {
            // Deletes the mail that is selected in the detail pane, not one picked from the list.
            SMSendManager.GetInstance().RequestDeleteReceiveMail(_currentData.OwnerMailID, 2);
        }
    }

    public void OnClickListItem(GameObject go)
    {
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);

        _currentData = go.GetComponent<VBtnMailList>().GetData();
        setDetailTab();

        // Picking a mail closes any open compose form so the details are visible.
        _sendForm.Hide();
    }
    #endregion ui event handler

    #region implements
    private void sendReqReciveList()
    {
        SMSendManager.GetInstance().RequestSendMailList(_currentPage - 1);
    }

    private void setListTab()
    {
        // Counts the existing buttons, but only after a list has been loaded once; before that the
        // count stays 0.
        int dataSize = 0;
        if (_dataList != null)
        {
            dataSize = _arrBtns.Count;
        }

        _dataList = UserDataManager.GetInstance().Mail.GetSendMail();

        // No new entries means nothing to add. The data list has already been refreshed above, so
        // the detail pane still reads the new list.
        if (dataSize == _dataList.Count)
        {
            return;
        }

        // Creates buttons only for the entries past the existing ones. With 4 buttons and 8
        // entries, it creates BtnMailList4 to BtnMailList7, bound to entries 4 to 7.
        for (int i = 0; i < _dataList.Count - dataSize; i++)
        {
            GameObject btn = (GameObject)Instantiate(Resources.Load("Prefabs/Popup/LargePopup/buttons/MailBtn"));
            Transform t = btn.transform;
            t.parent = GoDragPanel.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;

            btn.layer = GoDragPanel.layer;
            // Using the drag panel as the radio root lets only one list button be checked at a
            // time.
            btn.GetComponent<UICheckbox>().radioButtonRoot = GoDragPanel.transform;
            btn.name = "BtnMailList" + (dataSize + i);
            VBtnMailList component = btn.AddComponent<VBtnMailList>();
            component.SetData(_dataList[dataSize + i]);
            UIEventListener.Get(btn).onClick += OnClickListItem;
            _arrBtns.Add(btn);
        }

        // The grid must be laid out again after children are added, or the new buttons stay
        // stacked at the origin.
        _grid.Reposition();
    }

    private void setDetailTab()
    {
        // Clears the labels first, so an empty list leaves a blank detail pane.
        _txtSender.text = string.Empty;
        _txtReciver.text = string.Empty;
        _txtTitle.text = string.Empty;
        _txtComment.text = string.Empty;

        if (_dataList != null && _dataList.Count > 0)
        {
            _currentData = _currentData ?? _dataList[0];

            _txtSender.text = UserDataManager.GetInstance().Player.GetNickName();
            _txtReciver.text = _currentData.ReceiverNickName;
            _txtTitle.text = _currentData.Title;

            string dateFormat = GameDataManager.GetInstance().GetLang("CONV_DATE_TIME");
            // ReceiveTime is held in Java epoch milliseconds. It is converted to a DateTime and
            // formatted with the localised CONV_DATE_TIME pattern under the mail body.
            string comment = (_currentData.Contents + "\n\n" + GameTime.GetInstance().ConvertJavaMiliSecondToDateTime((long)_currentData.ReceiveTime).ToString(dateFormat));
            _txtComment.text = comment;
        }
    }

    private void removeItems()
    {
        for (int i = 0; i < _arrBtns.Count; i++)
        {
            // Removes the listener before destroying the button, so no click handler stays
            // registered on it.
            UIEventListener.Get(_arrBtns[i]).onClick -= OnClickListItem;

            DestroyImmediate(_arrBtns[i]);
            _arrBtns[i] = null;
        }
        _arrBtns.Clear();
    }

    private void OnDisable()
    {
        // Closing the tab destroys it, so every reopen runs Awake again and fetches page 0 again.
        Destroy(gameObject);
    }
    #endregion implements
}
