/*
 * Lets any caller ask for popups to open or close by raising events that subscribers attach to on
 * the single instance from GetInstance. Each Open and Close pair targets one popup kind, and Open
 * calls carry whatever the popup needs: an index, a message with a callback, a replay list or
 * point data. Some Action methods check for a handler first and do nothing without one. The others
 * invoke the event directly, so a handler must be attached beforehand or the call throws a
 * NullReferenceException.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupEventDispatcher
{
	public delegate void OpenLargePopDelegate(int idx);
	public event OpenLargePopDelegate OpenLargePopEvent;

	public delegate void CloseLargePopDelegate();
	public event CloseLargePopDelegate CloseLargePopEvent;

    /// <summary>
    /// Callback types carried through OpenMsgPopupAction and InputMsgPopupOpenAction. This class
    /// never invokes them, so when they run, and with what string, is up to the subscriber.
    /// </summary>
    public delegate void OnClickOK();
	public delegate void OnClickOKWithMsg(string msg);

	public delegate void OpenMsgPopupEventDelegate(int type, string msg, string title, OnClickOK onclick);
	public event OpenMsgPopupEventDelegate OpenMsgPopupEvent;

	public delegate void CloseMsgPopupEventDelegate();
	public event CloseMsgPopupEventDelegate CloseMsgPopupEvent;


	public delegate void OpenInputMsgPopupEventDelegate(string msg, string title,OnClickOKWithMsg onclick);
	public event OpenInputMsgPopupEventDelegate OpenInputMsgPopupEvent;

	public delegate void CloseInputMsgPopupEventDelegate();
	public event CloseInputMsgPopupEventDelegate CloseInputMsgPopupEvent;

	public delegate void OpenBReportPopEventDelegate(List<VoUdBattleReplayInfo> list);
	public event OpenBReportPopEventDelegate OpenBReportPopEvent;

	public delegate void CloseBReportPopEventDelegate();
	public event CloseBReportPopEventDelegate CloseBReportPopEvent;

	public delegate void OpenSmallPopEventDelegate();
	public event OpenSmallPopEventDelegate OpenSmallPopEvent;

	public delegate void CloseSmallPopEventDelegate();
	public event CloseSmallPopEventDelegate CloseSmallPopEvent;

	public delegate void OpenBuySolderDelegate();
	public event OpenBuySolderDelegate OpenSolderPoupEvent;

	public delegate void CloseBuySolderDelegate();
	public event CloseBuySolderDelegate CloseSolderPoupEvent;

	/// <summary>
	/// The default for flg applies only when the delegate is called directly;
	/// OpenAlarmPopEventAction always passes its own flg, which itself defaults to false.
	/// </summary>
	public delegate void OpenAlarmPopEventDelegate(string msg, bool flg = false);
	public event OpenAlarmPopEventDelegate OpenAlarmPopEvent;

	public delegate void CloseAlarmPopEventDelegate();
	public event CloseAlarmPopEventDelegate CloseAlarmPopEvent;

	public delegate void OpenOptionPopDelegate();
	public event OpenOptionPopDelegate OpenOptionPopEvent;

	public delegate void CloseOptionPopDelegate();
	public event CloseOptionPopDelegate CloseOptionPopEvent;

	public delegate void OpenHelpPopDelegate(int type);
	public event OpenHelpPopDelegate OpenHelpPopEvent;

	public delegate void CloseHelpPopDelegate();
	public event CloseHelpPopDelegate CloseHelpPopEvent;

	public delegate void OpenCongPopDelegate();
	public event OpenCongPopDelegate OpenCongPopEvent;

	public delegate void OpenEventPackageItemPopupDelegate(Model.GameData.vo.VoGdPoint pointData);
	public event OpenEventPackageItemPopupDelegate OpenEventPackageItemPopupEvent;

	public delegate void CloseEventPackageItemPopupDelegate();
	public event CloseEventPackageItemPopupDelegate CloseEventPackageItemPopupEvent;



	private static PopupEventDispatcher _instance;

	public PopupEventDispatcher()
	{
	}

	/// <summary>
	/// Creates the shared instance on first call. Subscribers and callers must both use this
	/// instance, since objects from the public constructor keep separate handler lists.
	/// </summary>
	public static PopupEventDispatcher GetInstance()
	{
		if (_instance == null)
		{
			_instance = new PopupEventDispatcher();
		}

		return _instance;
	}

	public void OpenLargePopAction(int idx)
	{
		// There is no null check, so with no handler attached this throws a
		// NullReferenceException; the subscriber must attach before any caller opens the large
		// popup.
		OpenLargePopEvent(idx);
	}

	public void CloseLargePopActiont()
	{
		CloseLargePopEvent();
	}

	/// <summary>
	/// The onclick callback is handed to the subscriber untouched, and this dispatcher never calls
	/// it. If no subscriber is attached, nothing shows and onclick never runs.
	/// Without a title the popup shows an empty title; without onclick its OK button only closes it.
	/// </summary>
	public void OpenMsgPopupAction(int type, string msg, string title = "", OnClickOK onclick = null)
	{
		if (OpenMsgPopupEvent != null)
		{
			OpenMsgPopupEvent(type, msg, title, onclick);
		}
	}

	public void MsgPopupCloseAction()
	{
		if (CloseMsgPopupEvent != null)
		{
			CloseMsgPopupEvent();
		}
	}

	/// <summary>
	/// Unlike OpenMsgPopupAction, title and onclick have no defaults here, and onclick is forwarded
	/// untouched rather than invoked.
	/// </summary>
	public void InputMsgPopupOpenAction(string msg, string title, OnClickOKWithMsg onclick)
	{
		if (OpenInputMsgPopupEvent != null)
		{
			OpenInputMsgPopupEvent(msg, title, onclick);
		}
	}

	public void InputMsgPopupCloseAction()
	{
		if (CloseInputMsgPopupEvent != null)
		{
			CloseInputMsgPopupEvent();
		}
	}

	public void OpenBReportPopEventAction(List<VoUdBattleReplayInfo> list)
	{
		// The list is handed over as the same object, so handlers see later changes the caller
		// makes to it; a null list is forwarded as is.
		OpenBReportPopEvent(list);
	}

	public void CloseBReportPopEventAction()
	{
		CloseBReportPopEvent();
	}

	public void OpenSmallPopEventAction()
	{
		// Like the other unguarded Open and Close calls in this class, this needs a handler
		// attached or it throws.
		OpenSmallPopEvent();
	}

	public void CloseSmallPopEventAction()
	{
		CloseSmallPopEvent();
	}

	public void OpenSolderPopupAction()
	{
		OpenSolderPoupEvent();
	}

	public void CloseSolderPopupAction()
	{
		CloseSolderPoupEvent();
	}
	public void OpenAlarmPopEventAction(string msg,bool flg = false)
	{
		// Invoked without a null check; msg and flg reach every handler unchanged.
		OpenAlarmPopEvent(msg,flg);
	}

	public void CloseAlarmPopEventAction()
	{
		CloseAlarmPopEvent();
	}

	public void OpenOptionPopClickAction()
	{
		if (OpenOptionPopEvent != null)
		{
			OpenOptionPopEvent();
		}
		
	}

	public void CloseOptionPopClickAction()
	{
		if (CloseOptionPopEvent != null)
		{
			CloseOptionPopEvent();
		}
	}

	public void OpenHelpPopClickAction(int type)
	{
		if (OpenHelpPopEvent != null)
		{
			OpenHelpPopEvent(type);
		}	
	}

	public void CloseHelpPopClickAction()
	{
		if (CloseHelpPopEvent != null)
		{
			CloseHelpPopEvent();
		}
	}

	public void OpenCongPopClickAction()
	{
		if (OpenCongPopEvent != null)
		{
			OpenCongPopEvent();
		}
	}

	/// <summary>
	/// pointData is forwarded as given, null included; nothing happens when no popup has
	/// subscribed.
	/// </summary>
	public void OpenEventPackageItemPopupAction(Model.GameData.vo.VoGdPoint pointData)
	{
		if (OpenEventPackageItemPopupEvent != null)
		{
			OpenEventPackageItemPopupEvent(pointData);
		}
	}

	public void CloseEventPackageItemPopupAction()
	{
		if (CloseEventPackageItemPopupEvent != null)
		{
			CloseEventPackageItemPopupEvent();
		}
	}
}
