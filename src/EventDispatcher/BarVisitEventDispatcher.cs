using UnityEngine;

using Model.UserData.vo;


namespace EventDispatcher
{
    /// <summary>
    /// Singleton hub for tavern popups. Handlers a screen subscribes stay referenced by the static
    /// instance until they are removed with -=.
    /// </summary>
    public class BarVisitEventDispatcher
    {

        //  The event packet sent from the tavern popup opening service in the form of event.
        public delegate void OpenBarVisitPopupDelegate();
        public event OpenBarVisitPopupDelegate OpenBarVisitPopupEvent;

        //  Event packet sent from the tavern popup closing service in the form of event.
        public delegate void CloseBarVisitPopupDelegate();
        public event CloseBarVisitPopupDelegate CloseBarVisitPopupEvent;

        //  Event packet sent from the tavern refresh service in the structure of event.
        public delegate void RefreshBarVisitPopupDelegate();
        public event RefreshBarVisitPopupDelegate RefreshBarVisitEvent;

        //  Event packet sent from the tavern event service in the form of event.
        public delegate void TalkBarVisitPopupDelegate(int[] arrInvenData, int[] arrItemData, VoUdHero heroData);
        /// <summary>
        /// arrItemData and heroData may arrive as null because TalkBarPopupAction defaults both, so
        /// handlers must check them before use.
        /// </summary>
        public event TalkBarVisitPopupDelegate TalkBarVisitEvent;

        private static BarVisitEventDispatcher instance;
        /// <summary>
        /// The constructor is public, and an instance made with new does not share subscribers with
        /// the one returned by GetInstance.
        /// </summary>
        public BarVisitEventDispatcher()
        {
        }

        public static BarVisitEventDispatcher GetInstance()
        {
            if( instance == null ) 
            {
                instance = new BarVisitEventDispatcher();
            }
            return instance;
        }

        //  Event action at tavern popup opening.
        public void OpenBarVisitPopupAction()
        {
            if( OpenBarVisitPopupEvent != null ) 
            {
                OpenBarVisitPopupEvent();
            }
        }

        //  Event action upon closing tavern popup.
        public void CloseBarVisitPopupAction()
        {
            if( CloseBarVisitPopupEvent != null ) 
            {
                CloseBarVisitPopupEvent();
            }
        }

        //  Event action during tavern refresh.
        public void RefreshBarVisitAction()
        {
            if( RefreshBarVisitEvent != null ) 
            {
                RefreshBarVisitEvent();
            }
        }

        //  event action when calling another tavern popup.
        public void TalkBarPopupAction(int[] arrInvenData, int[] arrItemData = null, VoUdHero heroData = null)
        {
            // A caller that passes only arrInvenData delivers null for the other two arguments.
            if( TalkBarVisitEvent != null ) 
            {
                TalkBarVisitEvent(arrInvenData, arrItemData, heroData);
            }
        }
    }
}
