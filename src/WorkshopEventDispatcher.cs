/*
 * Carries workshop results to subscribed handlers through events on one shared instance: artisan
 * info, artisan meetings and hires, ship-room list and membership changes, ship building, and mode
 * or tab switches. Most events carry no data and only signal that something happened. The ones
 * with arguments pass coin and mission numbers, ship data or a tab type straight through. Every
 * Action method checks for a handler and does nothing without one, so calls made before anyone
 * subscribes are lost rather than queued.
 */
using UnityEngine;

public class WorkshopEventDispatcher
{
	public delegate void OnReciveVisitArtisanInfoDelegate();
	public event OnReciveVisitArtisanInfoDelegate OnReciveVisitArtisanInfo;

	public delegate void OnReciveArtisanInfoDelegate();
	public event OnReciveArtisanInfoDelegate OnReciveArtisanInfo;

	public delegate void OnReciveMeetArtisanRefreshDelegate();
	public event OnReciveMeetArtisanRefreshDelegate OnReciveMeetArtisanRefresh;

	/// <summary>
	/// The four ints are forwarded by position. Callers and handlers must agree on the coin,
	/// mission1, mission2, mission3 order, since a swap still compiles.
	/// </summary>
	public delegate void OnReciveMeetArtisanDelegate(int coin,int mission1,int mission2,int mission3);
	public event OnReciveMeetArtisanDelegate OnReciveMeetArtisan;

	public delegate void OnReciveAddShipRoomDelegate();
	public event OnReciveAddShipRoomDelegate OnReciveAddShipRoom;

	public delegate void OnReciveUpdateShipRoomInfoDelegate();
	public event OnReciveUpdateShipRoomInfoDelegate OnReciveUpdateShipRoomInfo;

	public delegate void OnReciveDeleteShipRoomDelegate();
	public event OnReciveDeleteShipRoomDelegate OnReciveDeleteShipRoom;

	/// <summary>
	/// The same three mission values as the meet event, but without the coin.
	/// </summary>
	public delegate void OnReciveEmployArtisanDelegate(int mission1, int mission2, int mission3);
	public event OnReciveEmployArtisanDelegate OnReciveEmployArtisan;

	public delegate void OnReciveShipBuingingInfoDelegate();
	public event OnReciveShipBuingingInfoDelegate OnReciveShipBuingingInfo;

	public delegate void OnReciveWorkerReBornDelegate();
	public event OnReciveWorkerReBornDelegate OnReciveWorkerReBorn;

	public delegate void OnReciveMakeShipRoomDelegate();
	public event OnReciveMakeShipRoomDelegate OnReciveMakeShipRoom;

	public delegate void OnReciveMakeShipDelegate(BuildingShipData data);
	public event OnReciveMakeShipDelegate OnReciveMakeShip;

	public delegate void OnReciveShipRoomListDelegate();
	public event OnReciveShipRoomListDelegate OnReciveShipRoomList;

	public delegate void OnReciveShipRoomJoinDelegate();
	public event OnReciveShipRoomJoinDelegate OnReciveShipRoomJoin;

	public delegate void OnReciveShipRoomEnterUserDelegate();
	public event OnReciveShipRoomEnterUserDelegate OnReciveShipRoomEnterUser;

	public delegate void OnReciveShipRoomBreakeDelegate();
	public event OnReciveShipRoomBreakeDelegate OnReciveShipRoomBreake;

	public delegate void OnReciveShipRoomExitDelegate();
	public event OnReciveShipRoomExitDelegate OnReciveShipRoomExit;

	public delegate void OnReciveShipRoomCancleDelegate();
	public event OnReciveShipRoomCancleDelegate OnReciveShipRoomCancle;

	public delegate void OnReciveShipRoomLeaveDelegate();
	public event OnReciveShipRoomLeaveDelegate OnReciveShipRoomLeave;

	public delegate void OnReciveShipRoomExitUserDelegate();
	public event OnReciveShipRoomExitUserDelegate OnReciveShipRoomExitUser;

	public delegate void OnReciveShipRoomBanUserDelegate();
	public event OnReciveShipRoomBanUserDelegate OnReciveShipRoomBanUser;

	public delegate void OnReciveShipRoomBanedUserDelegate();
	public event OnReciveShipRoomBanedUserDelegate OnReciveShipRoomBanedUser;

	public delegate void OnReciveResetWaitTimeDelegate();
	public event OnReciveResetWaitTimeDelegate OnReciveResetWaitTime;

	public delegate void OnReciveSwitchMakeModeDelegate();
	/// <summary>
	/// The event field is named OnReciveswitchMakeMode, with a lower-case s unlike its delegate, so
	/// subscribers must use this exact name.
	/// </summary>
	public event OnReciveSwitchMakeModeDelegate OnReciveswitchMakeMode;

	public delegate void OnClickShipDelegate(Model.GameData.vo.VoGdShip data);
	public event OnClickShipDelegate OnClickShip;

	public delegate void OnSwitchFormDelegate(VShipBuildingTab.ShipBuildingTabType type, Model.GameData.vo.VoGdShip shipData);
	public event OnSwitchFormDelegate OnSwitchForm;

	/// <summary>
	/// Set on the first GetInstance call and kept for the life of the program, since nothing here
	/// clears it.
	/// </summary>
	private static WorkshopEventDispatcher _instance;

	public WorkshopEventDispatcher()
	{
	}

	/// <summary>
	/// Creates the shared instance on first use. Handlers and callers reach each other only if both
	/// go through here rather than the public constructor.
	/// </summary>
	public static WorkshopEventDispatcher GetInstance()
	{
		if (_instance == null)
		{
			_instance = new WorkshopEventDispatcher();
		}

		return _instance;
	}


	public void OnReciveVisitArtisanInfoAction()
	{
		// With no handler attached the call is dropped. With several, they run in subscription
		// order, and an exception in one stops the rest from running.
		if (OnReciveVisitArtisanInfo != null)
		{
			OnReciveVisitArtisanInfo();
		}
	}

	public void OnReciveArtisanInfoAction()
	{
		if (OnReciveArtisanInfo != null)
		{
			OnReciveArtisanInfo();
		}
	}

	public void OnReciveMeetArtisanRefreshAction()
	{
		if (OnReciveMeetArtisanRefresh != null)
		{
			OnReciveMeetArtisanRefresh();
		}
	}

	/// <summary>
	/// Coin and mission values are passed on unchanged, with no range checks.
	/// </summary>
	public void OnReciveMeetArtisanAction(int coin, int mission1, int mission2, int mission3)
	{
		if (OnReciveMeetArtisan != null)
		{
			OnReciveMeetArtisan(coin, mission1, mission2, mission3);
		}
	}

	public void OnReciveAddShipRoomAction()
	{
		if (OnReciveAddShipRoom != null)
		{
			OnReciveAddShipRoom();
		}
	}

	public void OnReciveUpdateShipRoomInfoAction()
	{
		if (OnReciveUpdateShipRoomInfo != null)
		{
			OnReciveUpdateShipRoomInfo();
		}
	}

	public void OnReciveDeleteShipRoomAction()
	{
		if (OnReciveDeleteShipRoom != null)
		{
			OnReciveDeleteShipRoom();
		}
	}

	/// <summary>
	/// Forwards the three mission values in the order OnReciveEmployArtisan declares them.
	/// </summary>
	public void OnReciveEmployArtisanAction(int mission1, int mission2, int mission3)
	{
		if (OnReciveEmployArtisan != null)
		{
			OnReciveEmployArtisan(mission1, mission2, mission3);
		}
	}

	public void OnReciveShipBuingingInfoAction()
	{
		if (OnReciveShipBuingingInfo != null)
		{
			OnReciveShipBuingingInfo();
		}
	}

	public void OnReciveWorkerReBornAction()
	{
		if (OnReciveWorkerReBorn != null)
		{
			OnReciveWorkerReBorn();
		}
	}

	public void OnReciveMakeShipRoomAction()
	{
		if (OnReciveMakeShipRoom != null)
		{
			OnReciveMakeShipRoom();
		}
	}

	/// <summary>
	/// Forwards data, without checks, to every handler in subscription order.
	/// </summary>
	public void OnReciveMakeShipAction(BuildingShipData data)
	{
		if (OnReciveMakeShip != null)
		{
			OnReciveMakeShip(data);
		}
	}

	public void OnReciveShipRoomListAction()
	{
		if (OnReciveShipRoomList != null)
		{
			OnReciveShipRoomList();
		}
	}

	public void OnReciveShipRoomJoinAction()
	{
		if (OnReciveShipRoomJoin != null)
		{
			OnReciveShipRoomJoin();
		}
	}

	public void OnReciveShipRoomEnterUserAction()
	{
		if (OnReciveShipRoomEnterUser != null)
		{
			OnReciveShipRoomEnterUser();
		}
	}

	public void OnReciveShipRoomBreakeAction()
	{
		if (OnReciveShipRoomBreake != null)
		{
			OnReciveShipRoomBreake();
		}
	}

	public void OnReciveShipRoomExitAction()
	{
		if (OnReciveShipRoomExit != null)
		{
			OnReciveShipRoomExit();
		}
	}

	public void OnReciveShipRoomCancleAction()
	{
		if (OnReciveShipRoomCancle != null)
		{
			OnReciveShipRoomCancle();
		}
	}

	public void OnReciveShipRoomLeaveAction()
	{
		if (OnReciveShipRoomLeave != null)
		{
			OnReciveShipRoomLeave();
		}
	}

	public void OnReciveShipRoomExitUserAction()
	{
		if (OnReciveShipRoomExitUser != null)
		{
			OnReciveShipRoomExitUser();
		}
	}

	public void OnReciveShipRoomBanUserAction()
	{
		if (OnReciveShipRoomBanUser != null)
		{
			OnReciveShipRoomBanUser();
		}
	}

	public void OnReciveShipRoomBanedUserAction()
	{
		if (OnReciveShipRoomBanedUser != null)
		{
			OnReciveShipRoomBanedUser();
		}
	}

	public void OnReciveResetWaitTimeAction()
	{
		if (OnReciveResetWaitTime != null)
		{
			OnReciveResetWaitTime();
		}
	}

	/// <summary>
	/// Raises the lower-case-s event field; this method's name mirrors that spelling.
	/// </summary>
	public void OnReciveswitchMakeModeAction()
	{
		if (OnReciveswitchMakeMode != null)
		{
			OnReciveswitchMakeMode();
		}
	}

	/// <summary>
	/// data is handed on unchanged, and a null ship reaches handlers as null.
	/// </summary>
	public void OnClickShipAction(Model.GameData.vo.VoGdShip data)
	{
		if (OnClickShip != null)
		{
			OnClickShip(data);
		}
	}

	/// <summary>
	/// Omitting shipData sends null, so OnSwitchForm handlers must allow a null ship alongside any
	/// tab type.
	/// </summary>
	public void OnSwitchFormAction(VShipBuildingTab.ShipBuildingTabType type, Model.GameData.vo.VoGdShip shipData = null)
	{
		if (OnSwitchForm != null)
		{
			OnSwitchForm(type, shipData);
		}
	}
}
