/*
 * Sends a screen index to handlers subscribed on the instance from GetInstance; the index is
 * passed on unchanged, and with no handler attached the call does nothing.
 */
using UnityEngine;

namespace EventDispatcher
{
	public class ScreenChangeEventDispatcher
	{
		public delegate void ScreenChangeEventDelegate(int idx);
		public event ScreenChangeEventDelegate ScreenChangeEvent;

		private static ScreenChangeEventDispatcher _instance;

		public ScreenChangeEventDispatcher()
		{
		}

		public static ScreenChangeEventDispatcher GetInstance()
		{
			if (_instance == null)
			{
				_instance = new ScreenChangeEventDispatcher();
			}

			return _instance;
		}


		public void ScreenChangeAction(int idx)
		{
			if (ScreenChangeEvent != null)
			{
				ScreenChangeEvent(idx);
			}
		}
	}
}
