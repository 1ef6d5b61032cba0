/*
 * Passes three area notifications, a city touch with its popup type and occupation data, a city
 * refresh and an area-attacked signal, from callers to subscribers through one shared instance.
 * Each On or Action method checks its event for null first, so raising one with no subscribers
 * does nothing.
 */
using UnityEngine;

namespace EventDispatcher
{
    public class AreaEventDispatcher
    {
        private static AreaEventDispatcher _instance;
        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object, so
        /// subscribers and raisers must go through this method.
        /// </summary>
        public static AreaEventDispatcher GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AreaEventDispatcher();
            }
            return _instance;
        }

        ////////////////////////////////////////////////////////////////

        // 공간 클릭 했을 때 전달한다
        public delegate void CityClickEventDelegate(VAreaPopup.AreaPopupType type, Model.UserData.vo.VoUdOccupation data);
        public event CityClickEventDelegate CityClickEvent;

        /// <summary>
        /// Forwards the popup type and data unchanged to every handler attached to CityClickEvent.
        /// </summary>
        public void OnTouchCity(VAreaPopup.AreaPopupType type, Model.UserData.vo.VoUdOccupation data)
        {
            if (CityClickEvent != null)
            {
                CityClickEvent(type, data);
            }
        }

        ////////////////////////////////////////////////////////////////

        public delegate void CityRefreshEventDelegate();
        public event CityRefreshEventDelegate CityRefreshEvent;

        public void OnCityRefreshEventAction()
        {
            if (CityRefreshEvent != null)
            {
                CityRefreshEvent();
            }
        }

        ////////////////////////////////////////////////////////////////


        public delegate void ScAreaAttackedEventDelegate();
        public event ScAreaAttackedEventDelegate ScAreaAttackedEvent;

        /// <summary>
        /// Like the other raisers, this takes no arguments and only signals that the event
        /// occurred.
        /// </summary>
        public void ScAreaAttackedEventAction()
        {
            if (ScAreaAttackedEvent != null)
            {
                ScAreaAttackedEvent();
            }
        }
        ////////////////////////////////////////////////////////////////

    }
}
