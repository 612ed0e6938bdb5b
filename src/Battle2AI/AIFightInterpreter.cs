/*
 * Helpers that read the fight engine's static lists and log entries and map between BattleUnit
 * objects and engine indexes. ListLog renders log entries as text, and IsSupprise scans them for
 * the surprise marker. GetOrderList turns a speed-ordered list of engine indexes into round unit
 * indexes for units still alive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Battle2AI;

namespace Battle2AI {
public static class AIFightInterpreter
{
	public static void	DumpLog( List<AIFightEngine.LOG_LIST> l )
	{
		if( l == null ) return;
		
		MLDebug.Action( ()=>{
			foreach( var i in l ){
			}
		});
	}
	/// <summary>
	/// Returns null for a null or empty list; otherwise each entry becomes one newline-ended line.
	/// </summary>
	public static string	ListLog( List<AIFightEngine.LOG_LIST> l )
	{
		string s=null;
		if( l == null ) return s;
		
		foreach( var i in l ) {
			s += "unit:" + i.unit_id;
			s += "  param:" + i.param;
			s += "  p1:" + i.p1;
			s += "  p2:" + i.p2;
			s += "  p3:" + i.p3;
			s += "  s1:" + i.s1;
			s += "\n";
		}
		
		return s;
	}
	

	/// <summary>
	/// Only the first UNEXPECTEDLY entry counts. p1 of 0 means no surprise, 1 sets bPlayerOrEnemy
	/// true, and any other non-zero value returns true with it false.
	/// </summary>
	public static bool	IsSupprise( List<AIFightEngine.LOG_LIST> l, out bool bPlayerOrEnemy )
	{
		bPlayerOrEnemy = false;
		var sv = l.Find(i=>{
			return i.param == AIFightEngine.LP.UNEXPECTEDLY;
		});
		if( sv == null || sv.p1 == 0 ) return false;
		bPlayerOrEnemy = ( sv.p1 == 1 );
		return true;
	}


	public static BattleUnit	GetUnitByEngineIndex( int eid )
	{
		return Battle2Info.roundData.units.Find( i=>{
			return i.engine_index == eid;
		});
	}
	public static int	GetEngineIndexByUnit( BattleUnit ud )
	{
		return ud == null ? -1 : ud.engine_index;
	}
	public static AIFightEngine.CHARADATA_AI	GetEngineCharaDataByUnit( BattleUnit ud, bool bTank=false )
	{
		if( ud == null ) return null;
		
		if( bTank ) {
			return ud.engine_tankdata;
		} else {
			return ud.engine_charadata;
		}
	}
	/// <summary>
	/// Indexes below 10 are treated as positions in playerList. Indexes of 10 and up are matched
	/// against each enemy's own index field.
	/// </summary>
	public static AIFightEngine.CHARADATA_AI	GetEngineCharaDataByEngineIndex( int eindex )
	{
		if( eindex < 10 ) {
			return ListUtil.IsValidIndex( AIFightEngine.playerList, eindex ) ? AIFightEngine.playerList[eindex] : null;
		} else {
			return AIFightEngine.enemyList.Find( i=>{
				return i.index == eindex;
			});
		}
	}
	
	
	
	
	
	

	public static void	Dump_speedList()
	{
		MLDebug.Action( ()=>{
			if( AIFightEngine.speedList == null || AIFightEngine.speedList.Count==0 ) return;
			
			string s=null;
			AIFightEngine.speedList.ForEach( i=>{
				if( s!= null ) s+=",";
				s += i.ToString();
			});
		});
	}

	/// <summary>
	/// Starts at position turnCount in speedIndexes and skips units that are not found or are
	/// marked dead. For example, turnCount 2 over [4,1,12,3] considers only 12 and 3. A negative
	/// turnCount yields an empty list.
	/// </summary>
	public static List<int>	GetOrderList( int turnCount, List<int> speedIndexes )
	{
		List<int>	l = new List<int>();
		if( turnCount >= 0 ) {
			for( int i=turnCount; i<speedIndexes.Count; i++ ) {
				BattleUnit	ud    = GetUnitByEngineIndex( speedIndexes[i] );
				AIFightEngine.CHARADATA_AI	cda = GetEngineCharaDataByUnit( ud );
				if( cda == null ) continue;
				if( cda.dead ) continue;
				l.Add( ud.index );
			}
		}
		return l;
	}
}
}
