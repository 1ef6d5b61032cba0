using UnityEngine;
using Model.UserData.vo;

/// <summary>
/// Singleton hub for timed event battles. Events can be raised only by the Action methods below,
/// while outside code can only add or remove handlers.
/// </summary>
public class EventBattleEventDispatcher
{
	//  packet event sent from battle structure join service.
	public delegate void OnReceiveEventBattleJoinDelegate();
	public event OnReceiveEventBattleJoinDelegate OnReceiveEventBattleJoin;

	//  packet event sent from battle structure exit service.
	public delegate void OnReceiveEventBattleExitDelegate();
	public event OnReceiveEventBattleExitDelegate OnReceiveEventBattleExit;

	//  packet event sent from battle structure update service.
	public delegate void OnReceiveEventBattleUpdateDelegate();
	public event OnReceiveEventBattleUpdateDelegate OnReceiveEventBattleUpdate;

	//  The event packet sent from the battle structure movement service.
	public delegate void OnReceiveEventBattleMoveDelegate();
	public event OnReceiveEventBattleMoveDelegate OnReceiveEventBattleMove;

	//  The event packet sent from the battle structure attack service.
	public delegate void OnReceiveEventBattleAttackDelegate(string user, bool flag);
	/// <summary>
	/// Same user-and-flag shape as OnReceiveEventBattleAttacked, so one handler method can serve
	/// both events.
	/// </summary>
	public event OnReceiveEventBattleAttackDelegate OnReceiveEventBattleAttack;

	//  packet event sent from the collision service structure in battle.
	public delegate void OnReceiveEventBattleAttackedDelegate(string user, bool flag);
	public event OnReceiveEventBattleAttackedDelegate OnReceiveEventBattleAttacked;

	//  packet event sent from the battle result service structure.
	public delegate void OnReceiveEventBattlePlunderDelegate(int coin, int food, int exploit);
	public event OnReceiveEventBattlePlunderDelegate OnReceiveEventBattlePlunder;

	//  event packet sent from the soldier subtraction skill service structure in battle.
	public delegate void OnReceiveEventBattleSoldierCountSkillDelegate();
	public event OnReceiveEventBattleSoldierCountSkillDelegate OnReceiveEventBattleSoldierCountSkill;

	//  event packet sent from the structure of the movement skill service in battle.
	public delegate void OnReceiveEventBattleMoveSkillDelegate();
	public event OnReceiveEventBattleMoveSkillDelegate OnReceiveEventBattleMoveSkill;

	//  event packet sent from the collection skill service structure in battle.
	public delegate void OnReceiveEventBattlePlunderTimeSkillDelegate(string user);
	public event OnReceiveEventBattlePlunderTimeSkillDelegate OnReceiveEventBattlePlunderTimeSkill;

	//  event packet sent from the attack skill service structure in battle.
	public delegate void OnReceiveEventBattleAttackSkillDelegate(int skillId, bool flag, string name);
	/// <summary>
	/// OnReceiveEventBattleAttackSkilllAction forwards skillId, flag, name in that order. Callers
	/// and handlers must use the same order.
	/// </summary>
	public event OnReceiveEventBattleAttackSkillDelegate OnReceiveEventBattleAttackSkill;

	//  event packet sent from the overall unit buff service structure in battle.
	public delegate void OnReceiveEventBattleBuffDelegate(bool value);
	public event OnReceiveEventBattleBuffDelegate OnReceiveEventBattleBuff;

	//  event packet sent from the skill collision service structure in battle.
	public delegate void OnReceiveEventBattleAttackedSkillDelegate(string name);
	public event OnReceiveEventBattleAttackedSkillDelegate OnReceiveEventBattleAttackedSkill;

	//  event packet sent from the battle structure end service.
	public delegate void OnReceiveEventBattleEndDelegate();
	public event OnReceiveEventBattleEndDelegate OnReceiveEventBattleEnd;

	//  The event packet sent from the battle structure UI click service.
	public delegate void OnClickEventBattleUIDelegate(string btnName);
	/// <summary>
	/// btnName is forwarded unchanged. Comparing it with == in a handler is ordinal and
	/// case-sensitive.
	/// </summary>
	public event OnClickEventBattleUIDelegate OnClickEventBattleUI;

	//  The event packet sent from the battle structure UI refresh service.
	public delegate void OnRefreshEventBattleUIDelegate();
	public event OnRefreshEventBattleUIDelegate OnRefreshEventBattleUI;

	//  event packet sent from the scan service structure during battle.
	public delegate void OnReceiveEventScanDelegate();
	public event OnReceiveEventScanDelegate OnReceiveEventScan;

	//  The event packet sent from the battle structure skill change failure service.
	public delegate void OnReceiveScEventFailSkilDelegate();
	/// <summary>
	/// Subscribe by the event name OnReceiveScEventFailSkillEvent; its delegate type is
	/// OnReceiveScEventFailSkilDelegate.
	/// </summary>
	public event OnReceiveScEventFailSkilDelegate OnReceiveScEventFailSkillEvent;

	/// <summary>
	/// Created by the first GetInstance call and returned by every later one. The class still has
	/// C#'s default public constructor, and an instance made with new has its own separate
	/// handlers.
	/// </summary>
	private static EventBattleEventDispatcher _instance;

	public static EventBattleEventDispatcher GetInstance()
	{
		if (_instance == null)
		{
			_instance = new EventBattleEventDispatcher();
		}
		return _instance;
	}

	//  event action on battle structure join.
	public void OnReceiveEventBattleJoinAction()
	{
		// Skips the raise when nothing is subscribed. Handlers that add or remove subscriptions
		// while running affect only the next raise, because the delegate being invoked does not
		// change.
		if(OnReceiveEventBattleJoin != null)
		{
			OnReceiveEventBattleJoin();
		}
	}

	//  event action upon exit battle structure.
	public void OnReceiveEventBattleExitAction()
	{
		if(OnReceiveEventBattleExit != null)
		{
			OnReceiveEventBattleExit();
		}
	}

	//  event action during battle structure update.
	public void OnReceiveEventBattleUpdateAction()
	{
		if(OnReceiveEventBattleUpdate != null)
		{
			OnReceiveEventBattleUpdate();
		}
	}

	//  event action on battle structure movement.
	public void OnReceiveEventBattleMoveAction()
	{
		if(OnReceiveEventBattleMove != null)
		{
			OnReceiveEventBattleMove();
		}
	}

	//  Event action upon battle structure attack.
	public void OnReceiveEventBattleAttackAction(string user, bool flag)
	{
		if(OnReceiveEventBattleAttack != null)
		{
			OnReceiveEventBattleAttack(user, flag);
		}
	}

	//  Event action when colliding with battle structure.
	public void OnReceiveEventBattleAttackedAction(string user, bool flag)
	{
		if(OnReceiveEventBattleAttacked != null)
		{
			OnReceiveEventBattleAttacked(user, flag);
		}
	}

	//  event action upon receipt of battle structure battle results.
	public void OnReceiveEventBattlePlunderAction(int coin, int food, int exploit)
	{
		if(OnReceiveEventBattlePlunder != null)
		{
			// coin, food and exploit go to each handler by value, so no handler can change what
			// the next one receives.
			OnReceiveEventBattlePlunder(coin, food, exploit);
		}
	}

	//  Event action for reducing soldiers during battle structure skill.
	public void OnReceiveEventBattleSoldierCountSkillAction()
	{
		if(OnReceiveEventBattleSoldierCountSkill != null)
		{
			OnReceiveEventBattleSoldierCountSkill();
		}
	}

	//  event action upon battle structure movement skill.
	public void OnReceiveEventBattleMoveSkillAction()
	{
		if(OnReceiveEventBattleMoveSkill != null)
		{
			OnReceiveEventBattleMoveSkill();
		}
	}

	//  Event action for extending collection time during battle structure skill.
	public void OnReceiveEventBattlePlunderTimeSkillAction(string user)
	{
		if(OnReceiveEventBattlePlunderTimeSkill != null)
		{
			OnReceiveEventBattlePlunderTimeSkill(user);
		}
	}

	//  Event action for battle structure attack skill.
	public void OnReceiveEventBattleAttackSkilllAction(int skillId, bool flag, string name)
	{
		if(OnReceiveEventBattleAttackSkill != null)
		{
			OnReceiveEventBattleAttackSkill(skillId, flag, name);
		}
	}

	//  Event action for battle structure buff.
	public void OnReceiveEventBattleBuffAction(bool value)
	{
		if(OnReceiveEventBattleBuff != null)
		{
			OnReceiveEventBattleBuff(value);
		}
	}

	//  Event action for battle structure colliding skill.
	public void OnReceiveEventBattleAttackedSkilllAction(string name)
	{
		if(OnReceiveEventBattleAttackedSkill != null)
		{
			OnReceiveEventBattleAttackedSkill(name);
		}
	}

	//  event action upon completion of battle structure.
	public void OnReceiveEventBattleEndAction()
	{
		// Carries no arguments, so handlers cannot tell from the call itself which battle ended.
		if(OnReceiveEventBattleEnd != null)
		{
			OnReceiveEventBattleEnd();
		}
	}

	//  Event action for battle structure UI clicks.
	public void OnClickEventBattleUIAction(string btnName)
	{
		if(OnClickEventBattleUI != null)
		{
			OnClickEventBattleUI(btnName);
		}
	}

	//  Event action for battle structure UI refresh.
	public void OnRefreshEventBattleUIAction()
	{
		if(OnRefreshEventBattleUI != null)
		{
			OnRefreshEventBattleUI();
		}
	}

	//  Event action for scanning during battle structure.
	public void OnReceiveEventScanAction()
	{
		if(OnReceiveEventScan != null)
		{
			OnReceiveEventScan();
		}
	}

	//  Event action upon battle structure skill replacement failure.
	public void OnReceiveScEventFailSkillAction()
	{
		if(OnReceiveScEventFailSkillEvent != null)
		{
			OnReceiveScEventFailSkillEvent();
		}
	}
}
