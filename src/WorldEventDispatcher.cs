/*
 * Forwards world-map interactions to handlers subscribed on one shared instance: page switches,
 * city and port clicks, city investment and migration results, and port info, transport and
 * give-up results. Every Action method checks for a handler first, so calls with nobody listening
 * are dropped. Arguments reach each handler unchanged and in declaration order.
 */
using UnityEngine;

public class WorldEventDispatcher
{
	public delegate void SwitchWorldMapPageDelegate();
	public event SwitchWorldMapPageDelegate SwitchWorldMapPage;

	/// <summary>
	/// Delivers the VoGdCity and VoUdCity together in one call; WorldMapCityClickAction passes both
	/// on without checks.
	/// </summary>
	public delegate void WorldMapCityClickDelegate(VoGdCity data, VoUdCity userData);
	public event WorldMapCityClickDelegate WorldMapCityClick;

	public delegate void WorldMapPortClickDelegate(Model.GameData.vo.VoGdHarbor data);
	public event WorldMapPortClickDelegate WorldMapPortClick;

	public delegate void WorldMapCityInvestClickDelegate(VoUdCity userData);
	public event WorldMapCityInvestClickDelegate WorldMapCityInvestClick;

	public delegate void WorldMapCityInvestSuccessDelegate();
	public event WorldMapCityInvestSuccessDelegate WorldMapCityInvestSuccess;

	public delegate void WorldMapCityMigrationSuccessDelegate(int cityId);
	public event WorldMapCityMigrationSuccessDelegate WorldMapCityMigrationSuccess;

	public delegate void OnReceivePortInforDelegate();
	public event OnReceivePortInforDelegate OnReceivePortInfor;

	/// <summary>
	/// Five ints in food, coint, ex, fram, gold order. All share one type, so callers and handlers
	/// must keep this order exactly, since a swap compiles silently.
	/// </summary>
	public delegate void OnReceivePortTransPortDelegate(int food, int coint, int ex, int fram,int gold);
	public event OnReceivePortTransPortDelegate OnReceivePortTransPort;

	public delegate void OnReceivePortGiveUpDelegate();
	public event OnReceivePortGiveUpDelegate OnReceivePortGiveUp;

	private static WorldEventDispatcher _instance;

	public WorldEventDispatcher()
	{
	}

	/// <summary>
	/// Creates the instance on first use; objects from the public constructor have separate handler
	/// lists.
	/// </summary>
	public static WorldEventDispatcher GetInstance()
	{
		if (_instance == null)
		{
			_instance = new WorldEventDispatcher();
		}

		return _instance;
	}

	public void SwitchWorldMapPageAction()
	{
		if (SwitchWorldMapPage != null)
		{
			SwitchWorldMapPage();
		}
	}

	public void WorldMapCityClickAction(VoGdCity data, VoUdCity userData)
	{
		if (WorldMapCityClick != null)
		{
			WorldMapCityClick(data, userData);
		}
	}

	public void WorldMapPortClickAction(Model.GameData.vo.VoGdHarbor data)
	{
		if (WorldMapPortClick != null)
		{
			WorldMapPortClick(data);
		}
	}

	public void WorldMapCityInvestClickAction(VoUdCity userData)
	{
		if (WorldMapCityInvestClick != null)
		{
			WorldMapCityInvestClick(userData);
		}
	}

	public void WorldMapCityInvestSuccessAction()
	{
		if (WorldMapCityInvestSuccess != null)
		{
			WorldMapCityInvestSuccess();
		}
	}

	/// <summary>
	/// cityId is forwarded with no validation.
	/// </summary>
	public void WorldMapCityMigrationSuccessAction(int cityId)
	{
		if (WorldMapCityMigrationSuccess != null)
		{
			WorldMapCityMigrationSuccess(cityId);
		}
	}


	public void OnReceivePortInforAction()
	{
		if (OnReceivePortInfor != null)
		{
			OnReceivePortInfor();
		}
	}

	public void OnReceivePortTransPortAction(int food, int coint, int ex, int fram,int gold)
	{
		if (OnReceivePortTransPort != null)
		{
			OnReceivePortTransPort(food, coint, ex, fram, gold);
		}
	}

	public void OnReceivePortGiveUpAction()
	{
		if (OnReceivePortGiveUp != null)
		{
			OnReceivePortGiveUp();
		}
	}
}
