using UnityEngine;
using EventDispatcher;


namespace EventDispatcher
{
    /// <summary>
    /// Singleton hub for battle map and battle result events. C# gives this class a public
    /// parameterless constructor by default, so new BattleEventDispatcher() still yields an
    /// instance with separate subscriber lists.
    /// </summary>
    public class BattleEventDispatcher
    {
        //  event packet sent from the move service structure of the battle map.
        public delegate void BattleMapOpenEventDelegate(int idx);
        public event BattleMapOpenEventDelegate BattleMapOpenEvent;

        //  event packet sent from battle map npc select service structure.
        public delegate void BattleNpcSelectEventDelegate(VNpc data);
        public event BattleNpcSelectEventDelegate BattleNpcSelectEvent;

        //  event packet sent from the single battle service structure.
        public delegate void SingleBattlePlayEventDelegate();
        public event SingleBattlePlayEventDelegate SingleBattlePlayEvent;

        //  event packet sent from the battle map movement service structure.
        public delegate void OpenBattleMapMovePopDelegate();
        public event OpenBattleMapMovePopDelegate OpenBattleMapMoveEvent;

        //  event packet sent from the battle map move service structure.
        public delegate void CloseBattleMapMovePopDelegate();
        public event CloseBattleMapMovePopDelegate CloseBattleMapMoveEvent;

        //  event packet sent from the battle result service structure.
        public delegate void ScBattleResultDelegate(int iswin, int attHp, int defHp);
        /// <summary>
        /// iswin is an int rather than a bool. It is forwarded unchanged, so handlers decide what
        /// each value means.
        /// </summary>
        public event ScBattleResultDelegate ScBattleResultEvent;

        //  event packet sent from the group battle result service structure.
        public delegate void BattleGroupResultDelegate(int rType);
        public event BattleGroupResultDelegate BattleGroupResultEvent;

        //  event packet sent from the group battle start service structure.
        public delegate void ScConfederationBattleStartDelegate();
        public event ScConfederationBattleStartDelegate ScConfederationBattleStartEvent;

        /// <summary>
        /// Carries no data and is raised only through HBattleTestAction.
        /// </summary>
        public delegate void HBattleTestEventDelegate();
        public event HBattleTestEventDelegate HBattleTestEvent;

        //  event packet sent from the rank-in service structure displaying Fame Point.
        public delegate void OnShowFameRankingDelegate(int fp);
        public event OnShowFameRankingDelegate OnShowFameRankingEvent;

        //  The event packet sent from the reward service structure of Fame Point.
        public delegate void OnShowFameRequitalDelegate();
        public event OnShowFameRequitalDelegate OnShowFameRequitalEvent;

        /// <summary>
        /// Created by the first GetInstance call; every later call returns this same object.
        /// </summary>
        private static BattleEventDispatcher _instance;

        public static BattleEventDispatcher GetInstance()
        {
            if( _instance == null )
            {
                _instance = new BattleEventDispatcher();
            }
            return _instance;
        }

        //  Event action upon opening battle map.
        public void BattleMapOpenAction(int idx)
        {
            // Skipped when no handler is attached. Otherwise handlers run in subscription order
            // before this method returns.
            if( BattleMapOpenEvent != null )
            {
                BattleMapOpenEvent(idx);
            }
        }

        //  Event action upon selecting battle map npc.
        public void BattleNpcSelectAction(VNpc data)
        {
            if( BattleNpcSelectEvent != null )
            {
                BattleNpcSelectEvent(data);
            }
        }

        //  event action upon single battle play.
        public void SingleBattlePlayAction()
        {
            if( SingleBattlePlayEvent != null )
            {
                SingleBattlePlayEvent();
            }
        }

        //  event action upon opening battle map move popup.
        public void OpenBattleMapMoveAction()
        {
            if( OpenBattleMapMoveEvent != null )
            {
                OpenBattleMapMoveEvent();
            }
        }

        //  event action when closing battle map movement popup.
        public void ClosenBattleMapMoveAction()
        {
            // Raises CloseBattleMapMoveEvent, the counterpart of OpenBattleMapMoveEvent raised
            // just above.
            if( CloseBattleMapMoveEvent != null )
            {
                CloseBattleMapMoveEvent();
            }
        }

        //  event action upon battle outcome.
        public void ScBattleResultAction(int iswin, int attHp, int defHp)
        {
            if( ScBattleResultEvent != null )
            {
                ScBattleResultEvent(iswin, attHp, defHp);
            }
        }

        //  event action upon receipt of group battle results.
        public void ScBattleGroupResultAction(int rType)
        {
            if( BattleGroupResultEvent != null )
            {
                BattleGroupResultEvent(rType);
            }
        }

        //  event action upon acceptance of group battle start.
        public void ScConfederationBattleStartAction()
        {
            if( ScConfederationBattleStartEvent != null )
            {
                ScConfederationBattleStartEvent();
            }
        }

        public void HBattleTestAction()
        {
            if( HBattleTestEvent != null )
            {
                HBattleTestEvent();
            }
        }

        //  event action when receiving an event to rank-in.
        public void OnShowFameRankingAction(int fp)
        {
            // fp is an int passed by value, so no handler can alter the value later handlers
            // receive.
            if( OnShowFameRankingEvent != null )
            {
                OnShowFameRankingEvent(fp);
            }
        }

        //  event action upon receipt of event for receiving Fame Point rewards.
        public void OnShowFameRequitalAction()
        {
            if( OnShowFameRequitalEvent != null )
            {
                OnShowFameRequitalEvent();
            }
        }
    }
}
