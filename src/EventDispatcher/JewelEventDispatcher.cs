/*
 * Gives jewel code one shared object for publishing and subscribing to item slot refresh, jewel
 * compose and jewel change notifications. GetInstance creates it on first use and returns that
 * same object afterwards, so subscribers and raisers meet only if both go through it.
 */
using UnityEngine;

namespace EventDispatcher
{
    public class JewelEventDispatcher
    {
        private static JewelEventDispatcher Instance;

        public static JewelEventDispatcher GetInstance()
        {
            if(Instance == null)
            {
                Instance = new JewelEventDispatcher();
            }
            return Instance;
        }
        
        public delegate void OnItemSlotRefreshDelegate();
        public event OnItemSlotRefreshDelegate OnItemSlotRefreshEvent;

        /// <summary>
        /// Raising with no subscribers does nothing, because the null check keeps an empty event
        /// from being invoked. Otherwise every attached handler runs before this returns.
        /// </summary>
        public void OnItemSlotRefreshAction()
        {
            if (OnItemSlotRefreshEvent != null)
            {
                OnItemSlotRefreshEvent();
            }
        }


        public delegate void OnJewelComposeDelegate();
        public event OnJewelComposeDelegate OnJewelComposeEvent;

        public void OnJewelComposeAction()
        {
            if (OnJewelComposeEvent != null)
            {
                OnJewelComposeEvent();
            }
        }

        public delegate void OnJewelChangeDelegate();
        public event OnJewelChangeDelegate OnJewelChangeEvent;

        public void OnJewelChangeAction()
        {
            if(OnJewelChangeEvent != null)
            {
                OnJewelChangeEvent();
            }
        }


    }
}
