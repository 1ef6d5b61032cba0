/*
 * Runs a reusable message box with a title, a message and OK/Cancel buttons. Awake caches the
 * labels, the buttons and the OK button's starting x. SetButtonType lays the buttons out as
 * OK-only, OK with Cancel, or tutorial continue/stop, and SetTitle and SetMessage fill in the
 * text. While enabled, the box is listed in the dispatcher's PopupList. Closing it hides it, takes
 * the next pending time-event message and asks the dispatcher to open it as an OK popup.
 */
using UnityEngine;

public class VMMsgPopup : MonoBehaviour {

	public enum MsgPopupType
	{
		OK,
		OK_CANCEL,
		TUTORIAL
	}


	private UIImageButton[]		_btns;
	private UILabel[]			_lbs;
	
	private UILabel				_lbTitle;
	private UILabel				_lbMsg;

	/// <summary>
	/// Original x of Okbtn, read in Awake so that layouts 1 and 2 can move it back after layout 0
	/// has centred it at x = 0.
	/// </summary>
	private float _posX;

	public PopupEventDispatcher.OnClickOK CallBackFunc;
	void Awake()
	{
		_btns				= base.gameObject.GetComponentsInChildren<UIImageButton>();
		_lbs				= base.gameObject.GetComponentsInChildren<UILabel>();

		_lbTitle = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MsgTitle");
		_lbMsg = Util.CommonUtil.GetInstance().GetLabel(_lbs, "lb_MsgText");

		_posX = Util.CommonUtil.GetInstance().GetImgButton(_btns, "Okbtn").transform.localPosition.x;
	}

	void OnEnable()
	{		
		// Labels are localised again on every enable, and the Contains check keeps only one
		// PopupList entry however often the box is shown.
		GameDataManager.GetInstance().SetLang(_lbs);


		if (!UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Add(base.gameObject);
		}
	}

	void OnDisable()
	{
		if (UIEventDispatcher.GetInstance().PopupList.Contains(base.gameObject))
		{
			UIEventDispatcher.GetInstance().PopupList.Remove(base.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		// Start runs once per component, so the click handlers are subscribed only once.
		AddEvent();
	}
	
	void AddEvent()
	{
		foreach(UIImageButton obj in _btns)
		{
			UIEventListener.Get(obj.gameObject).onClick += OnClickEvent;	
				
		}
		
	}
	
	void OnClickEvent(GameObject go)
	{
		EffectSoundManager.GetInstance().PlayEffectSound(EffectSoundManager.EFFECT_SOUND.BTN_1);	
		
		if(go.name == "Okbtn") 
		{
			// The box is hidden, and the next queued message is requested, before the callback
			// runs.
			CloseMsgPopup();
			if (CallBackFunc != null)
			{
				CallBackFunc();
			}
		}
		
		
		if(go.name == "CancelBtn") 
		{
			CloseMsgPopup();
			// Only Cancel clears the dispatcher's endPopOpened flag, and OK leaves it unchanged.
			UIEventDispatcher.GetInstance().endPopOpened = false;
		}
		
	}
	
	//--------------------------------	
#region Msg Popup Util

	void Update()
	{
	}

	public void SetButtonType(int type)
	{
		if (type == 0)
		{
			foreach(UIImageButton obj in _btns)
			{
				if (obj.name == "Okbtn") obj.transform.localPosition = new Vector3(0f, obj.transform.localPosition.y, obj.transform.localPosition.z);
				// Cancel is hidden by shrinking it to 0.01 scale, not by deactivating it.
				if (obj.name == "CancelBtn") obj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			}
		}
		if (type == 1)
		{
			foreach(UIImageButton obj in _btns)
			{
				if (obj.name == "Okbtn") obj.transform.localPosition = new Vector3(_posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				if (obj.name == "CancelBtn") obj.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		if (type == 2)	// Tutorial
		{
			foreach(UIImageButton obj in _btns)
			{
				if (obj.name == "Okbtn")
				{
					// Button texts are set only in the tutorial layout.
					obj.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("Continue_tutorial_option");
					obj.transform.localPosition = new Vector3(_posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
				}
				if (obj.name == "CancelBtn")
				{
					obj.GetComponentInChildren<UILabel>().text = GameDataManager.GetInstance().GetLang("Stop_tutorial_option");
					obj.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
	}

	public void SetTitle(string str)
	{
		_lbTitle.text = str;	
	}

	public void SetMessage(string str)
	{
		_lbMsg.text = str;	
	}
	
	public void OpenMsgPopup()
	{
		base.gameObject.SetActive(true);
	}
	
	public void CloseMsgPopup()
	{	

		base.gameObject.SetActive(false);

		NextPopupOpen();

	}
	
	
	public void NextPopupOpen()
	{
		if (null == UserDataManager.GetInstance().Player.GetTimeEventMsgList()) return;
		
		if (UserDataManager.GetInstance().Player.GetTimeEventMsgList().Count <= 0)
		{
			return;
		}
		
		// Pop removes one message from the player's list. An empty string is used up without
		// opening anything. Example: a message "X" replaces {1} in TIMEEVENTMESSAGE with X.
		string msg = UserDataManager.GetInstance().Player.GetTimeEventMsgList().Pop();
		
		if (0 < msg.Length)
		{
			string popAddMsg = GameDataManager.GetInstance().GetLang("TIMEEVENTMESSAGE").Replace("{1}", msg );
			string popTitle = GameDataManager.GetInstance().GetLang("TIMEEVENTTITLE");

			PopupEventDispatcher.GetInstance().OpenMsgPopupAction ((int)MsgPopupType.OK, popAddMsg, popTitle);
		}
	}

	#endregion	
	
}
