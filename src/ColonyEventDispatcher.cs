using UnityEngine;
using Model.UserData.vo;

/// <summary>
/// Singleton hub for colony map, attack and plunder events, declared outside any namespace.
/// Subscribers attach through GetInstance and must detach before they are destroyed, since the
/// static instance keeps them reachable.
/// </summary>
public class ColonyEventDispatcher
{
	//  event packet sent from junction service structure.
	public delegate void OnClickColonyDelegate(VoUdPlayerColony data);
	public event OnClickColonyDelegate OnClickColony;

	//  event packet sent from the service relationship city structure.
	public delegate void OnClickColonyCityDelegate(VoUdColonyCity data);
	public event OnClickColonyCityDelegate OnClickColonyCity;

	//  packet events sent from the service structure of the relationship bomb.
	public delegate void OnClickColonyBombDelegate(int id, double userId, string userName);
	/// <summary>
	/// id, userId and userName are forwarded unchanged, and nothing here checks userName for null.
	/// </summary>
	public event OnClickColonyBombDelegate OnClickColonyBomb;

	//  The event packet sent from the bond acquisition service structure.
	public delegate void OnClickColonyGetDelegate(VoUdColonyCity data);
	public event OnClickColonyGetDelegate OnClickColonyGet;

	//  The event packet sent from the Alliance Information Service structure.
	public delegate void OnReciveColonyInforDelegate();
	public event OnReciveColonyInforDelegate OnReciveColonyInfor;

	//  packet for event sent from the union list service structure.
	public delegate void OnReciveColonyListDelegate();
	public event OnReciveColonyListDelegate OnReciveColonyList;

	//  The event packet sent from the Union Move service structure.
	public delegate void OnReciveInitColonyMoveTimeDelegate();
	/// <summary>
	/// This is raised by OnReciveInitColonyMoveTimeAction. The delegate type carries "Init" in its
	/// name while the event does not.
	/// </summary>
	public event OnReciveInitColonyMoveTimeDelegate OnReciveColonyMoveTime;

	//  Event packet sent from the alliance movement command service structure.
	public delegate void OnReciveColonyMoveDelegate();
	public event OnReciveColonyMoveDelegate OnReciveColonyMove;

	//  Event packet sent from the alliance battle plundered service structure.
	public delegate void OnReciveColonyPlunderDelegate(int point, int exploit, int coin, int item, int itemcount, int ebook, int pType);
	/// <summary>
	/// Seven ints are passed by position, so two swapped at a call site would still compile. Keep
	/// the order point, exploit, coin, item, itemcount, ebook, pType the same at both ends.
	/// </summary>
	public event OnReciveColonyPlunderDelegate OnReciveColonyPlunder;

	//  packet events sent from the Alliance Search service structure.
	public delegate void OnReciveColonyScanDelegate();
	public event OnReciveColonyScanDelegate OnReciveColonyScan;

	//  event packet sent from the Alliance attack attack service structure.
	public delegate void OnReciveColonyAttackDelegate();
	public event OnReciveColonyAttackDelegate OnReciveColonyAttack;

	//  The event packet sent from the attack warning service structure in the bond.
	public delegate void OnReciveColonyAttackedDelegate(string user, int defence, int flag);
	/// <summary>
	/// Same signature as OnReciveColonyBombAttackedDelegate but a distinct type. One handler method
	/// can be attached to both events, yet a delegate value of one type cannot be assigned to the
	/// other.
	/// </summary>
	public event OnReciveColonyAttackedDelegate OnReciveColonyAttacked;

	//  packet events sent from junction bombing attack service structure.
	public delegate void OnReciveColonyBombAttackDelegate(int type);
	public event OnReciveColonyBombAttackDelegate OnReciveColonyBombAttack;

	//  event packet sent from the service in relation to bomb surprise attack.
	public delegate void OnReciveColonyBombAttackedDelegate(string user, int defence, int flag);
	public event OnReciveColonyBombAttackedDelegate OnReciveColonyBombAttacked;

	//  event packet sent from the union battle result service structure.
	public delegate void OnReciveColonyBattleResultDelegate();
	public event OnReciveColonyBattleResultDelegate OnReciveColonyBattleResult;

	//  event packet sent from the bond battle failure service structure.
	public delegate void OnReciveColonyBattleFailedDelegate();
	public event OnReciveColonyBattleFailedDelegate OnReciveColonyBattleFailed;

	//  event packet sent from the junction update service structure.
	public delegate void OnReciveColonyUpdateDelegate();
	public event OnReciveColonyUpdateDelegate OnReciveColonyUpdate;

	/// <summary>
	/// Created by the first GetInstance call; nothing here ever clears it.
	/// </summary>
	private static ColonyEventDispatcher Instance;
	/// <summary>
	/// Public fields on the shared instance, so any caller can read or overwrite them. They start
	/// at 0 and keep their values between events until set again.
	/// </summary>
	public int WinType;
	public int Medal;
	public int Point;

	public static ColonyEventDispatcher GetInstance()
	{
		if (Instance == null) 
		{
			Instance = new ColonyEventDispatcher();
		}
		return Instance;
	}

	//  Event action on junction click.
	public void OnClickColonyAction(VoUdPlayerColony data)
	{
		// Without this check, raising an event with no handlers would throw
		// NullReferenceException.
		if (OnClickColony != null)
		{
			OnClickColony(data);
		}
	}

	//  Event action upon union city click.
	public void OnClickColonyCityAction(VoUdColonyCity data)
	{
		if( OnClickColonyCity != null )
		{
			OnClickColonyCity(data);
		}
	}

	//  event action upon clicking bomb in the union.
	public void OnClickColonyBombAction(int id, double userId, string userName)
	{
		if( OnClickColonyBomb != null )
		{
			OnClickColonyBomb(id, userId, userName);
		}
	}

	//  event action for union acquisition.
	public void OnClickColonyGetAction(VoUdColonyCity data)
	{
		if( OnClickColonyGet != null )
		{
			OnClickColonyGet(data);
		}
	}

	//  Event action for union-reated information acquisition.
	public void OnReciveColonyInforAction()
	{
		if (OnReciveColonyInfor != null)
		{
			OnReciveColonyInfor();
		}
	}

	//  event action upon union list acquisition.
	public void OnReciveColonyListAction()
	{
		if( OnReciveColonyList != null)
		{
			OnReciveColonyList();
		}
	}

	//  event action for union movement time received.
	public void OnReciveInitColonyMoveTimeAction()
	{
		if( OnReciveColonyMoveTime != null)
		{
			OnReciveColonyMoveTime();
		}
	}

	//  event action for union movement instruction received.
	public void OnReciveColonyMoveAction()
	{
		if( OnReciveColonyMove != null)
		{
			OnReciveColonyMove();
		}
	}

	//  event action upon receipt of union battle plunder.
	public void OnReciveColonyPlunderAction(int point, int exploit, int coin, int item, int itemcount, int ebook, int pType)
	{
		if( OnReciveColonyPlunder != null )
		{
			// Handlers run in subscription order. An exception in one stops the later ones and
			// propagates to the caller.
			OnReciveColonyPlunder(point, exploit, coin, item, itemcount, ebook, pType);
		}
	}

	//  event action for union search received.
	public void OnReciveColonyScanAction()
	{
		if( OnReciveColonyScan != null )
		{
			OnReciveColonyScan();
		}
	}

	//  Event action upon union attack.
	public void OnReciveColonyAttackAction()
	{
		if( OnReciveColonyAttack != null )
		{
			OnReciveColonyAttack();
		}
	}

	//  event action for union attack warning received.
	public void OnReciveColonyAttackedAction(string user, int defence, int flag)
	{
		if( OnReciveColonyAttacked != null )
		{
			OnReciveColonyAttacked(user, defence, flag);
		}
	}

	//  Event action upon union bomb attack
	public void OnReciveColonyBombAttackAction(int type)
	{
		if( OnReciveColonyBombAttack != null )
		{
			OnReciveColonyBombAttack(type);
		}
	}

	//  event action for union bomb attack warning received.
	public void OnReciveColonyBombAttackedAction(string user, int defence, int flag)
	{
		if( OnReciveColonyBombAttacked != null )
		{
			OnReciveColonyBombAttacked(user, defence, flag);
		}
	}

	//  event action for receipt of allied battle outcome.
	public void OnReciveColonyBattleResultAction()
	{
		if( OnReciveColonyBattleResult != null )
		{
			OnReciveColonyBattleResult();
		}
	}

	//  event action upon receipt of bond battle failure.
	public void OnReciveColonyBattleFailedAction()
	{
		if( OnReciveColonyBattleFailed != null )
		{
			OnReciveColonyBattleFailed();
		}
	}

	//  event action during junction update.
	public void OnReciveColonyUpdateAction()
	{
		if(OnReciveColonyUpdate != null )
		{
			OnReciveColonyUpdate();
		}
	}
}
