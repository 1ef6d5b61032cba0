using UnityEngine;
using EventDispatcher;


namespace EventDispatcher
{
    /// <summary>
    /// Singleton hub for city buildings. idx is forwarded unchanged, so click and level-up handlers
    /// must agree with the caller on what it indexes.
    /// </summary>
    public class CityEventDispatcher
    {
        //  event packet sent from the building click service structure.
        public delegate void BuildingClickEventDelegate(int idx);
        public event BuildingClickEventDelegate BClickEvent;

        //  event packet sent from the building upgrade service structure.
        public delegate void BuildingLevelupEventDelegate(int idx);
        public event BuildingLevelupEventDelegate BLevelUpEvent;

        private static CityEventDispatcher _instance;

        public static CityEventDispatcher GetInstance()
        {
            if( _instance == null ) {
                _instance = new CityEventDispatcher();
            }
            return _instance;
        }

        //  Event action upon building click.
        public void BuildingClickAction(int idx)
        {
            // Does nothing when no handler is subscribed.
            if( BClickEvent != null ) {
                BClickEvent(idx);
            }
        }

        //  Event action at building level-up.
        public void BLevelUpAction(int idx)
        {
            if( BLevelUpEvent != null ) {
                BLevelUpEvent(idx);
            }
        }
    }
}
