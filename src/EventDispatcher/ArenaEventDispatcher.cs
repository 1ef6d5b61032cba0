using UnityEngine;
using Model.UserData.vo;
namespace EventDispatcher
{
    /// <summary>
    /// Process-wide hub for arena screens. Screens attach handlers with += and must detach them
    /// with -= before being destroyed. The static instance keeps every subscribed target reachable
    /// and would still call it.
    /// </summary>
    public class ArenaEventDispatcher
    {
        //  Event packet sent from the arena item purchase service, in the structure of event.
        public delegate void OnBuyArenaItemDelegate(int type, int id);
        /// <summary>
        /// Outside this class the event can only be subscribed to or unsubscribed from. Raising it
        /// goes through OnBuyArenaItemAction. Subscribing the same handler twice makes it run twice
        /// per raise, and -= removes one copy.
        /// </summary>
        public event OnBuyArenaItemDelegate OnBuyArenaItemEvent;

        //  Event packet sent from the arena battle information service in the structure of event.
        public delegate void OnBattleArenaIinfoDelegate();
        public event OnBattleArenaIinfoDelegate OnBattleArenaIinfoEvent;

        //  Event packet sent from the Arena battle set information service in the structure of event.
        public delegate void OnArenaSettingInfoDelegate();
        public event OnArenaSettingInfoDelegate OnArenaSettingInfoEvent;

        //  Event packet sent from hero tab service of arena battle setting in the structure of event.
        public delegate void OnArenaSettingTabDelegate(int heroid);
        public event OnArenaSettingTabDelegate OnArenaSettingTabEvent;

        //  Event packet sent from arena battle setting application service in the structure of event.
        public delegate void OnArenaSettingApplyDelegate(double heroid);
        public event OnArenaSettingApplyDelegate OnArenaSettingApplyEvent;

        //  Event packet sent from the arena battle set return service, in the structure of event.
        public delegate void OnArenaSettingReturnDelegate(double ownercolosseumheroid);
        public event OnArenaSettingReturnDelegate OnArenaSettingReturnEvent;

        //  Event packet sent from the arena battle setting item service in the structure of event.
        public delegate void OnArenaSettingItemDelegate(int itemid);
        public event OnArenaSettingItemDelegate OnArenaSettingItemEvent;

        //  Event packet sent from arena battle setting status apply service in the structure of event.
        public delegate void OnArenaSettingStatDelegate(double heroid, int[] statlist);
        /// <summary>
        /// statlist is one array passed by reference to each handler in turn. A handler that
        /// changes its elements changes what later handlers see.
        /// </summary>
        public event OnArenaSettingStatDelegate OnArenaSettingStatEvent;

        //  Event packet sent from the arena battle set up random status service in the structure of the event.
        public delegate void OnArenaSettingRandomDelegate(double heroid);
        public event OnArenaSettingRandomDelegate OnArenaSettingRandomEvent;

        //  Event packet sent from the arena battle service in the structure of event.
        public delegate void OnColosseumBattleDelegate(bool scActive);
        public event OnColosseumBattleDelegate OnColosseumBattle;

        //  The event packet sent from the arena battle reversal service in the form of event.
        public delegate void OnColosseumRequitalDelegate();
        public event OnColosseumRequitalDelegate OnColosseumRequital;

        //  The event packet sent from the arena battle update time service in the structure of event.
        public delegate void OnColosseumInitTimeDelegate();
        public event OnColosseumInitTimeDelegate OnColosseumInitTime;

        //  The event packet sent from the arena battle item equipment service in the structure of the event.
        public delegate void OnColosseumItemEquipmentDelegate(int sNo, int itemNo);
        public event OnColosseumItemEquipmentDelegate OnColosseumItemEquipment;

        //  The event packet sent from arena battle item equipment service in the structure of the event.
        public delegate void OnScColosseumEquipItemDelegate();
        public event OnScColosseumEquipItemDelegate OnScColosseumEquipItem;

        //  The event packet sent from the arena battle item equipment popup closing service in the form of event.
        public delegate void OnScColosseumEquipItemPopupCloseDelegate();
        public event OnScColosseumEquipItemPopupCloseDelegate OnScColosseumEquipItemPopupClose;

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards; nothing here clears it.
        /// </summary>
        private static ArenaEventDispatcher Instance;

        /// <summary>
        /// This constructor is public, so an instance made with new keeps its own subscriber lists.
        /// Events raised through GetInstance never reach handlers attached to such an instance.
        /// </summary>
        public ArenaEventDispatcher()
        {
        }

        public static ArenaEventDispatcher GetInstance()
        {
            if( Instance == null ) 
            {
                Instance = new ArenaEventDispatcher();
            }
            return Instance;
        }

        //  event action when purchasing arena item.
        public void OnBuyArenaItemAction(int type, int id)
        {
            // Raising an event that has no subscribers would throw NullReferenceException, so the
            // check turns that case into a no-op. Handlers run synchronously in subscription
            // order. One that throws stops the rest, and the exception reaches the caller.
            if( OnBuyArenaItemEvent != null ) 
            {
                OnBuyArenaItemEvent(type, id);
            }
        }

        //  event action when collecting arena battle information.
        public void OnBattleArenaIinfoAction()
        {
            if( OnBattleArenaIinfoEvent != null ) 
            {
                OnBattleArenaIinfoEvent();
            }
        }

        //  event action when collecting arena battle setting information.
        public void OnArenaSettingInfoAction()
        {
            if( OnArenaSettingInfoEvent != null ) 
            {
                OnArenaSettingInfoEvent();
            }
        }

        //  event action when receiving hero tab information setting on arena battle.
        public void OnArenaSettingTabAction(int heroid)
        {
            if( OnArenaSettingTabEvent != null ) 
            {
                OnArenaSettingTabEvent(heroid);
            }
        }

        //  event action upon receipt of arena battle settings.
        public void OnArenaSettingApplyAction(double heroid)
        {
            // heroid is a double here but an int in OnArenaSettingTabAction. A double holds whole
            // numbers exactly only up to 2^53, which is 9,007,199,254,740,992.
            if( OnArenaSettingApplyEvent != null ) 
            {
                OnArenaSettingApplyEvent(heroid);
            }
        }

        //  Event action upon receipt of return setting for arena battle.
        public void OnArenaSettingReturnAction(double ownercolosseumheroid)
        {
            if( OnArenaSettingReturnEvent != null ) 
            {
                OnArenaSettingReturnEvent(ownercolosseumheroid);
            }
        }

        //  event action for receiving item equipment information for arena battle settings.
        public void OnArenaSettingItemAction(int itemid)
        {
            if( OnArenaSettingItemEvent != null ) 
            {
                OnArenaSettingItemEvent(itemid);
            }
        }

        //  Event action upon receipt of status-up information for arena battle settings.
        public void OnArenaSettingStatAction(double heroid, int[] statlist)
        {
            if( OnArenaSettingStatEvent != null ) 
            {
                OnArenaSettingStatEvent(heroid, statlist);
            }
        }

        //  event action for receiving stat randomization information for arena battle setting.
        public void OnArenaSettingRandomAction(double heroid)
        {
            if( OnArenaSettingRandomEvent != null ) 
            {
                // A handler that subscribes or unsubscribes while this runs affects only later
                // raises, because the delegate being invoked does not change.
                OnArenaSettingRandomEvent( heroid );
            }
        }

        //  Event action when receiving arena battle information.
        public void OnColosseumBattleAction(bool scActive)
        {
            if( OnColosseumBattle != null ) 
            {
                OnColosseumBattle( scActive );
            }
        }

        //  Event action upon receipt of arena battle returns.
        public void OnColosseumRequitalAction()
        {
            if( OnColosseumRequital != null ) 
            {
                OnColosseumRequital();
            }
        }

        //  Event action upon receipt of information for arena battle update time.
        public void OnColosseumInitTimeAction()
        {
            if( OnColosseumInitTime != null ) 
            {
                OnColosseumInitTime();
            }
        }

        //  Event action when receiving arena battle item equipment information.
        public void OnColosseumItemEquipmentAction(int sNo, int itemNo)
        {
            if( OnColosseumItemEquipment != null ) 
            {
                OnColosseumItemEquipment(sNo, itemNo);
            }
        }

        /// <summary>
        /// Raises OnScColosseumEquipItem and does nothing when no handler is attached.
        /// </summary>
        public void OnScColosseumEquipItemtAction()
        {
            if ( OnScColosseumEquipItem != null)
            {
                OnScColosseumEquipItem();
            }
        }

        public void OnScColosseumEquipItemPopupCloseAction()
        {
            if ( OnScColosseumEquipItemPopupClose != null)
            {
                OnScColosseumEquipItemPopupClose();
            }
        }
    }
}
