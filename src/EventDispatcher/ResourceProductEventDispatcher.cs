/*
 * Passes farm and mine click data to handlers subscribed on one shared instance; each Action
 * method raises its event only when a handler is attached, and otherwise does nothing.
 */
using UnityEngine;

namespace EventDispatcher
{
	public class ResourceProductEventDispatcher
	{

		public delegate void FarmClickEventDelegate(VoUdFarm data);
		public event FarmClickEventDelegate FarmClickEvent;

		public delegate void MineClickEventDelegate(VoUdMine data);
		public event MineClickEventDelegate MineClickEvent;


		private static ResourceProductEventDispatcher _instance;

		public ResourceProductEventDispatcher()
		{
		}

		public static ResourceProductEventDispatcher GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ResourceProductEventDispatcher();
			}

			return _instance;
		}

		public void FarmClickAction(VoUdFarm data)
		{
			// Handlers run in the order they subscribed, and a handler added twice runs twice.
			if (FarmClickEvent != null)
			{
				FarmClickEvent(data);
			}
		}

		public void MineClickAction(VoUdMine data)
		{
			if (MineClickEvent != null)
			{
				MineClickEvent(data);
			}
		}
	}
}
