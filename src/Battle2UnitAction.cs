/*
 * Drives one battle unit's current action. Each verb method replaces the unit's uact with a fresh
 * action object of the matching kind and starts it by calling its ACTION with the unit and this
 * component, so starting a new action drops the previous one. The paired _isDone methods let a
 * caller poll for completion: they report true for any unit that is no longer alive, and otherwise
 * they read the bDone flag of the action held in uact. HIDE works on the unit's visible control
 * directly rather than through an action object.
 */
using UnityEngine;

public class Battle2UnitAction:MonoBehaviour
{
	/// <summary>
	/// Forwards the cancel to the action the unit currently holds; a null unit or a unit with no
	/// action is ignored.
	/// </summary>
	public void	CANCEL( Battle2AI.BattleUnit	ud )
	{
		if( ud    != null &&
			ud.uact != null     )
		{
			ud.uact.CANCEL( ud, this );
		}
	}
	
	public void	IDLE( Battle2AI.BattleUnit	ud	)
	{
		// Assigning uact before starting means any later _isDone poll reads this new action rather
		// than the one it replaced.
		ud.uact = new Battle2.UnitIdle();
		ud.uact.ACTION( ud, this );
	}

	public void	FORWARD( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitForward();
		ud.uact.ACTION( ud, this );
	}
	/// <summary>
	/// A unit that is not alive gives true without touching uact. For a living unit, uact must
	/// already be set, normally by the FORWARD call, and the result is that action's bDone flag.
	/// Every other _isDone method below follows the same rule for its own action.
	/// </summary>
	public bool	FORWARD_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	BACKWARD( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitBackward();
		ud.uact.ACTION( ud, this );
	}
	public bool	BACKWARD_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}


	public void	ATTACKPOSITION( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitAttackPosition();
		ud.uact.ACTION( ud, this );
	}
	public bool	ATTACKPOSITION_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	WAITPOSITION( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitWaitPosition();
		ud.uact.ACTION( ud, this );
	}
	public bool	WAITPOSITION_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	WIN( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitWin();
		ud.uact.ACTION( ud, this );
	}
	public void	LOSE( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitLose();
		ud.uact.ACTION( ud, this );
	}

	public void	ATTACK( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitAttack();
		ud.uact.ACTION( ud, this );
	}
	public bool	ATTACK_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}
	
	public void	ITEM( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitItem();
		ud.uact.ACTION( ud, this );
	}
	public bool	ITEM_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	SKILL( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitSkill();
		ud.uact.ACTION( ud, this );
	}
	public bool	SKILL_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}
	
	
	public void	GUARD( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitGuard();
		ud.uact.ACTION( ud, this );
	}
	public bool	GUARD_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	DAMAGE( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitDamage();
		ud.uact.ACTION( ud, this );
	}
	public bool	DAMAGE_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	DEAD( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitDead();
		ud.uact.ACTION( ud, this );
	}
	public bool	DEAD_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}
	
	public void	KILLED( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitKilled();
		ud.uact.ACTION( ud, this );
	}
	public bool	KILLED_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	RUN( Battle2AI.BattleUnit	ud	)
	{
		ud.uact = new Battle2.UnitRun();
		ud.uact.ACTION( ud, this );
	}
	public bool	RUN_isDone( Battle2AI.BattleUnit	ud	)
	{
		return( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone );
	}

	public void	ANIMAL( Battle2AI.BattleUnit	ud, bool bSuccess = true)
	{
		ud.uact = new Battle2.UnitAnimal();
		// Unlike the other verbs, a success flag is passed through to the action's ACTION
		// overload; it defaults to true when the caller leaves it out.
		ud.uact.ACTION( ud, bSuccess, this );
	}
	public bool ANIMAL_isDone( Battle2AI.BattleUnit ud)
	{
		return (ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone);
	}

	public void OTHER(Battle2AI.BattleUnit ud)
	{
		ud.uact = new Battle2.UnitOther();
		ud.uact.ACTION(ud, this);
	}

	public bool OTHER_isDone(Battle2AI.BattleUnit ud)
	{
		return (ud.m_alive != Battle2.ALIVEDEAD.ALIVE ? true : ud.uact.bDone);
	}


    /// <summary>
    /// Hides at most one control, checked in this order: the character's own control when the unit
    /// is not in a tank, the tank's control when it is, and otherwise the monster's control. If the
    /// branch matching the unit's state meets a null link, the chain falls through to the monster
    /// check, and when nothing matches nothing is hidden.
    /// </summary>
    public void HIDE(Battle2AI.BattleUnit ud)
    {
        if (ud.m_charaData != null && !ud.m_bGetInTank && ud.m_charaData.control != null)
        {
            ud.m_charaData.control.HIDE();
        }
        else if (ud.m_charaData != null && ud.m_bGetInTank && ud.m_charaData.tankData != null && ud.m_charaData.tankData.control != null)
        {
            ud.m_charaData.tankData.control.HIDE();
        }
        else if (ud.m_monsterData != null && ud.m_monsterData.control != null)
        {
            ud.m_monsterData.control.HIDE();
        }
    }
}
