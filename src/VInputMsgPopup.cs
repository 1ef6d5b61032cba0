/*
 * Popup that lets the user enter a message under a title and hands the text to CallBackFunc when
 * OK is pressed. Callers set the title, message and callback, then call OpenMsgPopup. Awake wires
 * every child image button to OnClickEvent, and the popup joins the shared PopupList while shown.
 */
using UnityEngine;
using System;

public class VInputMsgPopup : MonoBehaviour {

	private UIImageButton[] _btns = null;
	private UILabel[] _lbs = null;
	private UILabel _lbTitle = null;
	private UILabel _lbMsg =null;
	public PopupEventDispatcher.OnClickOKWithMsg CallBackFunc;

	void Awake ()
	{
		_btns = gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs = gameObject.GetComponentsInChildren<UILabel>();
		_lbTitle = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MsgTitle");
		_lbMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MsgText");
		
		GameDataManager.GetInstance().SetLang(_lbs);
		AddEvent ();
	}

	void OnEnable ()
	{
		// Language texts are reapplied on every show, not only once in Awake.
		GameDataManager.GetInstance().SetLang(_lbs);
		if(!UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(gameObject);
		}
	}
	
	void OnDisable ()
	{
		if(UIEventDispatcher.GetInstance().PopupList.Contains(gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(gameObject);
		}
	}

	#region User Events
	private void OnClickEvent(GameObject go)
	{
		if(go.name == "Okbtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
			// Text over 100 characters is refused with an error while this popup stays open;
			// exactly 100 passes. The popup closes before the callback runs, and the callback
			// receives the label's text.
			if(_lbMsg.text.Length>100){
				string _str=GameDataManager.GetInstance().GetLang("UI_GUILD_MESSAGE_LEN_ERR");
				PopupEventDispatcher.GetInstance().OpenMsgPopupAction(0, _str, string.Empty, null);
				return;
			}
			CloseMsgPopup();
			if(CallBackFunc!=null)
				CallBackFunc(this._lbMsg.text);
		}
		else if(go.name == "CancelBtn")
		{
			EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1, false);
			CloseMsgPopup();
		}
	}
	#endregion

	public void SetTitle(string str)
	{
		_lbTitle.text = str;
	}

	public void SetMsg(string msg)
	{
		_lbMsg.text = msg;
	}

	private void AddEvent()
	{
		foreach(UIImageButton btn in _btns)
		{
			UIEventListener.Get(btn.gameObject).onClick += OnClickEvent;
		}
	}
	
	public void OpenMsgPopup()
	{
		gameObject.SetActive(true);
	}
	
	public void CloseMsgPopup()
	{
		gameObject.SetActive(false);
	}
}
