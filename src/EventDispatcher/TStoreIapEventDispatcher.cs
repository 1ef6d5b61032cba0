/*
 * Carries payment success and failure messages as strings to handlers on one shared instance; each
 * Action method forwards the string untouched and skips the call when no handler is attached.
 */
using UnityEngine;

namespace EventDispatcher
{
	public class TStoreIapEventDispatcher
	{
		public delegate void TIapRequestPaymentSuccessDelegate(string str);
		public delegate void TIapRequestPaymentFailDelegate(string str);

        public event TIapRequestPaymentSuccessDelegate TIapRequestPaymentSuccessEvent;

        public event TIapRequestPaymentSuccessDelegate TIapRequestPaymentFailEvent;


		private static TStoreIapEventDispatcher _instance;

		public TStoreIapEventDispatcher()
		{
		}

		/// <summary>
		/// Creates the shared instance on first use. Handlers added to an object made with the
		/// public constructor never hear calls made on this one.
		/// </summary>
		public static TStoreIapEventDispatcher GetInstance()
		{
			if (_instance == null)
			{
				_instance = new TStoreIapEventDispatcher();
			}

			return _instance;
		}


		public void TIapRequestPaymentSuccessAction(string str)
		{
            if (TIapRequestPaymentSuccessEvent != null)
            {
                TIapRequestPaymentSuccessEvent(str);
            }
		}

        public void TIapRequestPaymentFailAction(string str)
        {
            if (TIapRequestPaymentFailEvent != null)
            {
                TIapRequestPaymentFailEvent(str);
            }
        }


	}
}
