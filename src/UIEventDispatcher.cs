/*
 * Acts as a shared hub through which UI code raises and listens for UI events: opening and closing
 * popups, screen changes, title page buttons, tutorial popups, a mail popup, scene loading and
 * webview teardown. Each event is paired with a public Action method that invokes its subscribers
 * only when at least one is attached. Callers normally reach one shared object through
 * GetInstance, which creates it on first use. The public constructor still allows separate
 * instances, whose events and fields are independent of the shared one. The class also carries
 * loose UI state fields that callers read and write directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEventDispatcher
{
	public delegate void OpenCommunityDelegate();
	public event OpenCommunityDelegate OpenCommunityEvent;

	public delegate void CloseCommunityDelegate();
	public event CloseCommunityDelegate CloseCommunityEvent;

	public delegate void CloseWaitingPopDelegate();
	public event CloseWaitingPopDelegate CloseWaitingPopEvent;

	public delegate void OpenWaitingPopDelegate();
	public event OpenWaitingPopDelegate OpenWaitingPopEvent;

	/// <summary>
	/// Subscribers receive val unchanged; this class gives its values no meaning.
	/// </summary>
	public delegate void ChangeScreenDelegate(int val);
	public event ChangeScreenDelegate ChangeScreenEvent;

	public delegate void OpenRightUIDelegate();
	public event OpenRightUIDelegate OpenRightUIEvent;

	public delegate void ClosenRightUIDelegate();
	public event ClosenRightUIDelegate ClosenRightUIEvent;

	public delegate void TitleUINextPageBtnClickEventDelegate(int page);
	public event TitleUINextPageBtnClickEventDelegate TitleUINextPageBtnClickEvent;

	public delegate void TitleUIBackPageBtnClickEventDelegate(int page);
	public event TitleUIBackPageBtnClickEventDelegate TitleUIBackPageBtnClickEvent;

	public delegate void OpenTutoPopDelegate(int idx);
	public event OpenTutoPopDelegate OpenTutoPopEvent;

	public delegate void CloseTutoPopDelegate();
	public event CloseTutoPopDelegate CloseTutoPopEvent;

	public delegate void OnRefreshLargePopupBtnDelegate(int idx);
	public event OnRefreshLargePopupBtnDelegate OnRefreshLargePopupBtn;

	public delegate void OnShowSendMailPopupDelegate(string to, string title, string msg);
	public event OnShowSendMailPopupDelegate OnShowSendMailPopup;

	public delegate void OnShowLoadChangeSceneDelegate(int sceneId);
	public event OnShowLoadChangeSceneDelegate OnShowLoadChangeScene;

	public delegate void OnWebviewDestroyDelegate();
	public event OnWebviewDestroyDelegate OnWebviewDestroy;

	/// <summary>
	/// Starts empty; nothing in this class adds or removes entries, so callers own its contents.
	/// </summary>
	public System.Collections.Generic.List<GameObject> PopupList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// Holds the lazily created shared instance returned by GetInstance.
	/// </summary>
	private static UIEventDispatcher _instance;

	public UIEventDispatcher()
	{
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static UIEventDispatcher GetInstance()
	{
		if (_instance == null)
		{
			_instance = new UIEventDispatcher();
		}

		return _instance;
	}

	/// <summary>
	/// Every Action method follows this pattern: raise the event only when a subscriber is
	/// attached, because invoking a null delegate would throw NullReferenceException.
	/// </summary>
	public void OpenCommunityEventAction()
	{
		// The screen-change action below is not null-checked and
		// throws if its event has no subscriber.
		if (OpenCommunityEvent != null)
		{
			OpenCommunityEvent();
		}
	}

	public void CloseCommunityEventAction()
	{
		if (CloseCommunityEvent != null)
		{
			CloseCommunityEvent();
		}
	}

	public void CloseWaitingPopAction()
	{
		if (CloseWaitingPopEvent != null)
		{
			CloseWaitingPopEvent();
		}
	}

	public void OpenWaitingPopAction()
	{
		if (OpenWaitingPopEvent != null)
		{
			OpenWaitingPopEvent();
		}
	}

	public void ChangeScreenAction(int val)
	{
		if (ChangeScreenEvent != null)
		{
			ChangeScreenEvent(val);
		}
	}

	public void OpenRightUIAction()
	{
		if (OpenRightUIEvent != null)
		{
			OpenRightUIEvent();
		}
	}

	public void ClosenRightUIAction()
	{
		if (ClosenRightUIEvent != null)
		{
			ClosenRightUIEvent();
		}
	}

	public void TitleUINextPageBtnClickAction(int page)
	{
		if (TitleUINextPageBtnClickEvent != null)
		{
			TitleUINextPageBtnClickEvent(page);
		}
	}

	public void TitleUIBackPageBtnClickAction(int page)
	{
		if (TitleUIBackPageBtnClickEvent != null)
		{
			TitleUIBackPageBtnClickEvent(page);
		}
	}

	public void OpenTutoPopClickAction(int idx)
	{
		if (OpenTutoPopEvent != null)
		{
			OpenTutoPopEvent(idx);
		}
	}

	public void CloseTutoPopClickAction()
	{
		if (CloseTutoPopEvent != null)
		{
			CloseTutoPopEvent();
		}
	}

	public void OnRefreshLargePopupBtnAction(int idx)
	{
		if (OnRefreshLargePopupBtn != null)
		{
			OnRefreshLargePopupBtn(idx);
		}
	}

	/// <summary>
	/// The three strings are forwarded to subscribers unchanged, in the same order.
	/// </summary>
	public void OnShowSendMailPopupAction(string to,string title,string msg)
	{
		if (OnShowSendMailPopup != null)
		{
			OnShowSendMailPopup(to,title,msg);
		}
	}

	/// <summary>
	/// Subscribers receive sceneId unchanged; no range is checked here.
	/// </summary>
	public void OnShowLoadChangeSceneAction(int sceneId)
	{
		if (OnShowLoadChangeScene != null)
		{
			OnShowLoadChangeScene(sceneId);
		}
	}

	public void OnWebviewDestroyAction()
	{
		if (OnWebviewDestroy != null)
		{
			OnWebviewDestroy();
		}
	}

	public int tutoIdxTemp;
	/// <summary>
	/// These start as empty strings rather than null.
	/// </summary>
	public string clearHeroName = string.Empty;
	public string getItemMsg = string.Empty;
	/// <summary>
	/// Both flags start false until a caller sets them.
	/// </summary>
	public bool endPopOpened;
	public bool singleBattleChk;

	/// <summary>
	/// Starts at 1 rather than 0, unlike tutoIdxTemp.
	/// </summary>
	public int colonyPage = 1;
}
