/*
 * Lets the player pick one of their characters on merge-source servers and request moving it
 * through the login server. Start caches the popup parts and three server buttons, hides them,
 * then SetData shows one button per matching channel. Clicking a server button checks every
 * channel's version and status, opens the confirmation popup and stores the selection in fields,
 * Config.MergeSourceChannel and UserDataManager. CloseBtn resets that selection. ServerChangeBtn
 * checks the agreement checkbox and the selection, and after confirmation ChannelChangeConform
 * sends the change request.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Util;

public class VServerChange : MonoBehaviour
{
    UILabel[] _lbs;
    private GameObject _CheckPopup;
    private GameObject _btnClose;
    private GameObject _btnServerChange;
    private GameObject _aCkBox;


    private GameObject _spCreateChar;


    private string _strRecommend_lb;
    private string _strSelectCharacterName;
    private string _strSelectServerName;

    /// <summary>
    /// Three server buttons, filled in order by SetData.
    /// </summary>
    List<GameObject> _sBtns;

    string _selServerName;
    int _selServerId;
    int _selUserId;
    double _selOwnerPlayerId;

    string _selNickName;
    void Start ()
    {
        _sBtns = new List<GameObject>();
        _lbs = gameObject.GetComponentsInChildren<UILabel>();
        _aCkBox = transform.Find("CheckPopup/agreecheckbox").gameObject;

        GameDataManager.GetInstance().SetLang(_lbs);
	    _btnClose = transform.Find("CheckPopup/CloseBtn").gameObject;
        UIEventListener.Get(_btnClose).onClick += OnClickEvent;

        _btnServerChange = transform.Find("CheckPopup/ServerChangeBtn").gameObject;
        UIEventListener.Get(_btnServerChange).onClick += OnClickEvent;

        _spCreateChar = transform.Find("CheckPopup/Image/spCreateChar").gameObject;


        _CheckPopup = transform.Find("CheckPopup").gameObject;
	    _CheckPopup.SetActive(false);


        _sBtns.Add(transform.Find("Panel/CharBtn/ServerBtn1").gameObject);
        _sBtns.Add(transform.Find("Panel/CharBtn/ServerBtn2").gameObject);
        _sBtns.Add(transform.Find("Panel/CharBtn/ServerBtn3").gameObject);

        _strRecommend_lb = GameDataManager.GetInstance().GetLang("Recommend_lb");
        _strSelectCharacterName = GameDataManager.GetInstance().GetLang("SelectCharacterName");
        _strSelectServerName = GameDataManager.GetInstance().GetLang("SelectServerName");


        _sBtns[0].gameObject.SetActive(false);
        _sBtns[1].gameObject.SetActive(false);
        _sBtns[2].gameObject.SetActive(false);

        SetData();
    }
    private void SetData()
    {
        List<VoUdChannle> uList= UserDataManager.GetInstance().UserChannel;
        
        // 220414 : SERVER CHANGE
        int loop = 0;
        // Buttons are filled in Config.MergeServerIdx order; each user channel whose ChannelId
        // matches takes the next button, shows it and receives the channel data that the click
        // handler reads back later.
        foreach (int mData in Config.MergeServerIdx)
        {
            foreach (VoUdChannle ch in uList)
            {
                if (mData == ch.ChannelId)
                {
                    _sBtns[loop].gameObject.SetActive(true);

                    // 210217 : 캐릭터 대표 이미지 추가
                    _sBtns[loop].GetComponent<VBtnServerChange>().SetData(ch);


                    UIEventListener.Get(_sBtns[loop].gameObject).onClick += OnClickEvent;

                    loop += 1;
                }
            }
        }
    }
    private void DownLoadApp()
    {
        Application.OpenURL(Config.GoogleMarketURL);
    }
    private void ChannelChangeConform()
    {
        // The close and confirm handlers are removed first, so the popup cannot send a second
        // request or reset the selection while this one is pending.
        UIEventListener.Get(_btnClose).onClick -= OnClickEvent;
        UIEventListener.Get(_btnServerChange).onClick -= OnClickEvent;

        SFSObject sfsObject = SFSObject.NewInstance();

        // uid, schid and opid carry the selected user id, source channel id and the owner's Idx,
        // sent as the "ChannelSelect.ChannelChange" extension through the login connection.
        sfsObject.PutInt("uid", _selUserId);
        sfsObject.PutInt("schid", _selServerId);
        sfsObject.PutDouble("opid", _selOwnerPlayerId);

        ExtensionRequest request = new ExtensionRequest("ChannelSelect.ChannelChange", sfsObject);
        SmartFoxConnection_Login.getInstance().Send(request);

        Debug.Log("UserID : " + _selUserId);
    }
    private void OnClickEvent(GameObject go)
    {
        Debug.Log(go.name);
        EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);

        if (go.name == "CloseBtn")
        {
            // -1 marks no selection; the ServerChangeBtn branch needs each of these above 0, so
            // after closing, a confirm is refused until a server is picked again.
            _selServerId = -1;
            _selUserId = -1;
            _selOwnerPlayerId = -1;
            UserDataManager.GetInstance().SelectHeroType = -1;
            UserDataManager.GetInstance().LoginUserNickName = null;

            _aCkBox.GetComponent<UICheckbox>().isChecked = false;

            _CheckPopup.SetActive(false);
        }

        if (go.name == "ServerChangeBtn")
        {
            if (_aCkBox.GetComponent<UICheckbox>().isChecked)
            {
                // All three selected ids and Config.MergeSourceChannel must be positive before the
                // OK/Cancel prompt appears; ChannelChangeConform runs only on its confirm.
                if(_selServerId > 0 && _selUserId >0 && _selOwnerPlayerId > 0 && Config.MergeSourceChannel > 0)
                {
                    string message = GameDataManager.GetInstance().GetLang("Serverchange_lb5");
                    message = CommonUtil.GetInstance().ConvTagMsg(message, _selServerName, _selNickName);
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, message, string.Empty, ChannelChangeConform);
                }
                else
                {
                    // The refusal message is the same language text with "_1" appended.
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("Serverchange_lb5")+"_1", string.Empty, null);
                }                
            }
            else
            {
                PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("Serverchange_lb7"), string.Empty, null);
            }
        }

        // 220414 : SERVER CHANGE
        if (go.GetComponent<VBtnServerChange>() != null)
        {
            // Any channel whose version differs from Config.ClientChannelVersion stops the
            // selection and offers DownLoadApp.
            for (int i = 0; i < GameDataManager.GetInstance().ChannelInfo.Count; i++)
            {
                if (GameDataManager.GetInstance().ChannelInfo[i].version != Config.ClientChannelVersion)
                {
                    string message = GameDataManager.GetInstance().GetLang("ERROR_APP_VERSION");
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK_CANCEL, message, string.Empty, DownLoadApp);
                    return;
                }
            }

            for (int i = 0; i < GameDataManager.GetInstance().ChannelInfo.Count; i++)
            {
                // Any channel with Status 1 also stops the selection, with a not-open message; the
                // popup opens only when both checks pass.
                if (GameDataManager.GetInstance().ChannelInfo[i].Status == 1)
                {
                    PopupEventDispatcher.GetInstance().OpenMsgPopupAction((int)VMMsgPopup.MsgPopupType.OK, GameDataManager.GetInstance().GetLang("ERR_SERVER_NOTOPEN"), string.Empty, null);
                    return;
                }
            }

            _CheckPopup.SetActive(true);

            VoUdChannle rInfo = go.GetComponent<VBtnServerChange>()._uChannelInfo;

            // 210217 : 캐릭터 대표 이미지 추가
            if (rInfo.herotype == 1) // ARES
            {
                _spCreateChar.GetComponent<UISprite>().spriteName = "Hero_397";
            }
            if (rInfo.herotype == 2) // ELEN
            {
                _spCreateChar.GetComponent<UISprite>().spriteName = "Hero_398";
            }
            if (rInfo.herotype == 3) // DIANA
            {
                _spCreateChar.GetComponent<UISprite>().spriteName = "Hero_400";
            }
            if (rInfo.herotype == 4) // GUY
            {
                _spCreateChar.GetComponent<UISprite>().spriteName = "Hero_396";
            }

            _selUserId = go.GetComponent<VBtnServerChange>()._uChannelInfo.userid;
            _selServerName = go.GetComponent<VBtnServerChange>().ServerName;
            _selServerId = go.GetComponent<VBtnServerChange>()._uChannelInfo.ChannelId;

            _selNickName = go.GetComponent<VBtnServerChange>()._uChannelInfo.NickName;

            _selOwnerPlayerId = go.GetComponent<VBtnServerChange>()._uChannelInfo.Idx;

            // 220414 : SERVER CHANGE
            Config.MergeSourceChannel = _selServerId;

            UserDataManager.GetInstance().SelectHeroType = rInfo.herotype;
            UserDataManager.GetInstance().LoginUserNickName = rInfo.NickName;

            // The cached templates get their tags filled with the server name and nickname.
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_Recommend_lb").text = CommonUtil.GetInstance().ConvTagMsg(_strRecommend_lb, _selServerName, rInfo.NickName);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SelectCharacterName").text = CommonUtil.GetInstance().ConvTagMsg(_strSelectCharacterName,rInfo.NickName);
            CommonUtil.GetInstance().GetLabel(_lbs, "lb_SelectServerName").text = CommonUtil.GetInstance().ConvTagMsg(_strSelectServerName, _selServerName); 
        }
    }
    void Update ()
    {
	
	}
    /// <summary>
    /// Drops the cached label array and the popup reference.
    /// </summary>
    void OnDestroy() {
        _lbs = null;
        _CheckPopup = null;
    }
}
