/*
 * Static facade over one AIFightEngineControl held in m_fightCntl. Init creates it, and Destroy
 * hands it back and clears the field. Every other member forwards to that controller. Some members
 * check for a null controller and return a fixed value or do nothing, so they can be called before
 * Init or after Destroy. The rest use the field directly and need Init to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle2AI;

namespace Battle2 {
public class AIFightQuery
{
	/// <summary>
	/// Shared by every static member; null until Init and again after Destroy.
	/// </summary>
	static	AIFightEngineControl	m_fightCntl = null;
	
	
	
	/// <summary>
	/// Only the fresh path calls Initialize. The recovery path builds the controller from
	/// Battle2Restore.m_loadedFightEngineControl instead.
	/// </summary>
	public static void	Init( bool bRecovery = false )
	{
		if( bRecovery ) {
			m_fightCntl = AIFightEngineControl.Create( Battle2Restore.m_loadedFightEngineControl );
		} else {
			m_fightCntl = AIFightEngineControl.Create();
			m_fightCntl.Initialize();
		}
	}
	
	
	public static void UpdateParameters()
	{
		m_fightCntl.UpdateAllUnitsParametersFromEngine();
	}
	
	public static void CopyPamaterToEngine( BattleUnit ud )
	{
		m_fightCntl.CopyParameterToEngine( ud );
	}
	
	
	/// <summary>
	/// Releases the controller through AIFightEngineControl.Destory and nulls the field, so the
	/// null-checked members below return their defaults afterwards.
	/// </summary>
	public static void	Destroy()
	{
		AIFightEngineControl.Destory( m_fightCntl );
		m_fightCntl = null;
	}
	
	
	/// <summary>
	/// Reads two flags straight off the controller: the return value says whether a surprise
	/// happened, and the out value says which side it belongs to.
	/// </summary>
	public static bool	CheckSupprise( out bool bPlayerOrEnemy )
	{
		bPlayerOrEnemy = false;
		bPlayerOrEnemy = m_fightCntl.m_bSupprize_PlayerOrEnemy;
		return m_fightCntl.m_bSupprise;
	}
	
	
	public static bool Fight_check( out EngineLogParser scenario, int actioncount )
	{
		scenario = null;
		return ( m_fightCntl.Fight_check( out scenario, actioncount) );
	}
	
	public static EngineLogParser	Fight()
	{
		return m_fightCntl.Fight();
	}


	/// <summary>
	/// Battle end is answered by the controller's IsRoundEnd, and IsRoundEnd below is answered by
	/// its IsTurnEnd, so these names sit one level above the controller's.
	/// </summary>
	public static bool	IsBattleEnd()
	{
		return m_fightCntl.IsRoundEnd();
	}
	public static bool	IsRoundEnd()
	{
		return m_fightCntl.IsTurnEnd();
	}
	
	public static WINLOSE	CheckWinLose()
	{
		return m_fightCntl.CheckWinOrLose();
	}
	
	/// <summary>
	/// Returns false, not an exception, when no controller exists.
	/// </summary>
	public static bool CheckAllPlayerDied()
	{
		return ( m_fightCntl != null && m_fightCntl.CheckAllPlayerDied() );
	}
	
	public static void UpdatePlayerRideInfo()
	{
		m_fightCntl.UpdatePlayerRideInfo();
	}

	public static List<int>	GetOrder()
	{
		return m_fightCntl.GetOrderList();
	}
	
	
	public static BattleUnit	GetCurUnit()
	{
		return m_fightCntl.GetCurUnit();
	}
	public static BattleUnit	GetNowUnit()
	{
		return m_fightCntl.GetNowUnit();
	}
	
	
	public static int GetGoalHp( BattleUnit ud )
	{
		return m_fightCntl.GetGoalHp( ud );
	}
	public static int GetCurHp( BattleUnit ud )
	{
		return m_fightCntl.GetCurHp( ud );
	}
	public static int GetGoalSp( BattleUnit ud )
	{
		return m_fightCntl.GetGoalSp( ud );
	}
	
	
	/// <summary>
	/// A unit counts as dying when the controller's goal HP is exactly 0. For example, goal HP 0
	/// with current HP 12 already returns true.
	/// </summary>
	public static bool IsGoingToDie( BattleUnit ud )
	{
		return ( GetGoalHp( ud ) == 0 );
	}
	
	/// <summary>
	/// Units without chara data or tank data are never treated as a dying tank. For tanks, the test
	/// is goal SP reaching 0.
	/// </summary>
	public static bool IsTankGoingToDie( BattleUnit ud )
	{
		if( ud.m_charaData == null || ud.m_charaData.tankData == null ) return false;
		
		return ( GetGoalSp( ud ) == 0 );
	}
	
	
	public static void	Renew()
	{
		m_fightCntl.Renew();
	}


	public static int	RESULT_GetTotalGold()
	{
		return m_fightCntl.RESULT_GetTotalGold();
	}
	public static int	RESULT_GetTotalExp()
	{
		return m_fightCntl.RESULT_GetTotalExp();
	}
	public static void	RESULT_GetTotalDrop()
	{
		m_fightCntl.RESULT_GetTotalDrop();
	}
	
	
	public static string RESULT_GetJSON_ENEMY()
	{
		return m_fightCntl.RESULT_GetJSON_ENEMY();
	}
	
	
	public static string	RESULT_GetJSON_CHARA()
	{
		return m_fightCntl.RESULT_GetJSON_CHARA();
	}
	public static string	RESULT_GetJSON_TANK()
	{
		return m_fightCntl.RESULT_GetJSON_TANK();
	}
	public static string	RESULT_GetJSON_TANKSHELL()
	{
		return m_fightCntl.RESULT_GetJSON_TANKSHELL();
	}
	public static string	RESULT_GetJSON_TANKPARTS()
	{
		return m_fightCntl.RESULT_GetJSON_TANKPARTS();
	}
	public static string	RESULT_GetJSON_TOOL()
	{
		return m_fightCntl.RESULT_GetJSON_TOOL();
	}
	public static string	RESULT_GetJSON_TANKOTHER()
	{
		return m_fightCntl.RESULT_GetJSON_TANKOTHER();
	}
	
	
	public static void Ride( BattleUnit ud, bool bRide )
	{
		if( m_fightCntl != null ) {
			m_fightCntl.Ride( ud, bRide );
		}
	}
	public static bool IsRide( BattleUnit ud )
	{
		return ( m_fightCntl != null && m_fightCntl.IsRide( ud ) );
	}
	
	/// <summary>
	/// With no controller yet, the flags go straight to AIFightEngine.setTutorial. This variant
	/// passes true, true, true, Set_Tutorial_2 passes true, false, false, and Reset_Tutorial passes
	/// all false.
	/// </summary>
	public static void	Set_Tutorial_1()
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetTutorial_1();
		} else {
			// クエストから直接飛んでくる場合
			AIFightEngine.setTutorial( true, true, true );
		}
	}
	public static void	Set_Tutorial_2()
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetTutorial_2();
		} else {
			// クエストから直接飛んでくる場合
			AIFightEngine.setTutorial( true, false, false );
		}
	}
	public static void	Reset_Tutorial()
	{
		if( m_fightCntl != null ) {
			m_fightCntl.ResetTutorial();
		} else {
			// クエストから直接飛んでくる場合
			AIFightEngine.setTutorial( false, false, false );
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Returns null when no controller exists, so callers must handle a null dictionary.
	/// </summary>
	public static	Dictionary<string,int>	Get_TankShellList( BattleUnit ud )
	{
		return m_fightCntl == null ? null : m_fightCntl.Get_TankShellList( ud );
	}
	
	
	
	public static void UpdateNumOfSkillToolShellToLocalFromEngine()
	{
		m_fightCntl.UpdateNumOfSkillToolShellToLocal();
	}
	/// <summary>
	/// The return type is nullable, so a missing controller (null) can be told apart from a real
	/// count of 0. The shell, weapon and item counts below return 0 in that case instead.
	/// </summary>
	public static int? GetSkillCount( BattleUnit ud, long user_skill_id )
	{
		if( m_fightCntl == null ) return null;
		
		return m_fightCntl.GetSkillCount( ud, user_skill_id );
	}
	public static int GetShellCount( BattleUnit ud, string shell_id )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetShellCount( ud, shell_id );
	}
	public static int GetWeaponCount( BattleUnit ud, long user_weapon_id, bool bTank = false )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetWeaponCount( ud, user_weapon_id, bTank );
	}

	public static int GetItemCount( string item_id )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetItemCount( item_id );
	}
	
	
	
	/// <summary>
	/// Returns 0 for no selection when there is no controller; the overloads below do the same.
	/// </summary>
	public static long GetSelectWeapon( BattleUnit ud )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetSelectWeapon( ud );
	}
	public static long GetSelectWeapon( BattleUnit ud, int index )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetSelectWeapon( ud, index );
	}
	public static long GetSelectTankWeapon( BattleUnit ud )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetSelectTankWeapon( ud );
	}
	public static long GetSelectCharaWeapon( BattleUnit ud )
	{
		if( m_fightCntl == null ) return 0;
		
		return m_fightCntl.GetSelectCharaWeapon( ud );
	}
	
	
	
	
	/// <summary>
	/// Order matters: the controller's continue state is set first, then UpdateParameters pulls
	/// fresh unit values from the engine, and only then are player charas with hp above 0 set back
	/// to ALIVE and IDLE. Charas with hp 0 or without unitParam are left as they were.
	/// </summary>
	public static void	SetContinue()
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetContinue();
		}
		// 継続すると味方が復活しちゃうので
		UpdateParameters();
		Battle2Info.plyrData.charas.ForEach( i=>{
			if( i.unitParam != null && i.unitParam.hp > 0 ) {
				i.charaAlive = ALIVEDEAD.ALIVE;
				i.motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
			}
		});
	}
	
	
	public static void	SetDbgEscape( bool bOK )
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetDbgEscape( bOK );
		}
	}


	public static bool HasAnyMonsterBeKilled()
	{
		return ( m_fightCntl != null && m_fightCntl.HasAnyMonsterBeKilled() );
	}

	public static void	SetAddMonsterMode( Battle2DbgGUI.ADDMONSTERMODE mode )
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetAddMonstermode( mode );
		}
	}


	public static void	SetDigTest( bool b )
	{
		if( m_fightCntl != null ) {
			m_fightCntl.SetDigTest( b );
		}
	}


	public static BattleUnit	GetUnitDataForAddingMonster( int engineIndex )
	{
		if( m_fightCntl != null ) {
			return m_fightCntl.GetUnitDataForAddingMonster( engineIndex );
		} else {
			return null;
		}
	}

	
	
	
	/// <summary>
	/// The MonoBehaviour is passed through to the controller's Fight_Skip; completion is polled
	/// with IsDone_Fight_Skip.
	/// </summary>
	public static void Fight_Skip( MonoBehaviour mono )
	{
		if( m_fightCntl != null ) {
			m_fightCntl.Fight_Skip( mono );
		}
	}
	
	
	
	/// <summary>
	/// Reports done when there is no controller.
	/// </summary>
	public static bool IsDone_Fight_Skip()
	{
		return ( m_fightCntl == null || m_fightCntl.IsDone_Fight_Skip() );
	}




	public static bool CheckIfAllEnemiesEscaped()
	{
		return ( m_fightCntl != null && m_fightCntl.CheckIfAllEnemiesEscaped() );
	}


	/// <summary>
	/// Both outputs default to 0 and stay 0 when no controller exists.
	/// </summary>
	public static void GetContinueParameters( out float defenceRate, out int monsterAve )
	{
		defenceRate = 0;
		monsterAve = 0;
		if( m_fightCntl != null ) {
			m_fightCntl.GetContinueParameters( out defenceRate, out monsterAve );
		}
	}

}
}
