using UnityEngine;
using EventDispatcher;

namespace EventDispatcher
{
    /// <summary>
    /// Unlike the other hubs this class has no GetInstance. Handlers fire only when attached to the
    /// same instance that calls NpcAtkAction or NpcDefenseAction.
    /// </summary>
    public class BattleGroupEventDispatcher
    {
        //  packet event sent from npc attack service structure.
        public delegate void NpcAtkDelegate();
        public event NpcAtkDelegate NpcAtkEvent;

        //  Packet event sent from npc defense service structure.
        public delegate void NpcDefenseDelegate();
        public event NpcDefenseDelegate NpcDefenseEvent;

        //  event action from npc attack service.
        public void NpcAtkAction()
        {
            if( NpcAtkEvent != null )
            {
                NpcAtkEvent();
            }
        }

        //  Event action from the npc defense service.
        public void NpcDefenseAction()
        {
            if( NpcDefenseEvent != null )
            {
                NpcDefenseEvent();
            }
        }


    }
}
