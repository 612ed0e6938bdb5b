/*
 * Lobby scene that waits for boot parameters, preloads the user's team avatars and tanks when a
 * team exists, and then changes to LogoScene. A SimpleStateMachineWaitTimer runs S_WAITREADY
 * first. From there it goes either through S_LOAD_TEAMMEMBERS and S_LOAD_DONE or straight to
 * S_LOGO, and ends in the empty S_END. The loading state and the coroutine share
 * _bBusy_Prepare_speeding_co: the coroutine clears it after its last model, and the state polls it
 * to move on. m_text shows which step is running.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

//======================================================================
// AC用ロビーシーン
//======================================================================
public class TGSMenuScene : MLSceneBase 
{
	private SimpleStateMachineWaitTimer  m_sm                              ;
	public  Text                         m_text                            ;
	public  TGSBg                        m_bg                              ;
	private bool                         _bBusy_Prepare_speeding_co = false ;

    protected override void _start()
    {
		m_sm = new SimpleStateMachineWaitTimer() ;
		m_sm.Goto( S_WAITREADY, 0.0f ) ;
	}

	protected override void _update( float i_DeltaTime )
	{
		m_sm.Update() ;
	}

	void S_WAITREADY( bool bFirst )
	{
		if( bFirst )
		{
			m_text.text = "receiving database" ;
		}

		// Each link of the user chain is null-checked, and a team ID of 0 means no team. Without a
		// team the preload is skipped and the scene goes straight to the logo.
		if( Boot.mst_bParamInitialize )
		{
			if( Global.param    != null &&
			    Global.param.user != null &&
				Global.param.user.user_detail != null &&
				Global.param.user.user_detail.user_team_id != 0 
			  )
			{
				m_sm.Goto( S_LOAD_TEAMMEMBERS, 0.0f ) ;
			}
			else
			{
				m_sm.Goto( S_LOGO, 0.0f ) ;
			}
		}
	}

	void S_LOAD_TEAMMEMBERS( bool bFirst )
	{
		if( bFirst )
		{
			// Set before the coroutine starts, so the flag is already true on the next poll of
			// this state.
			_bBusy_Prepare_speeding_co = true ;
			StartCoroutine( _prepare_speeding_access() ) ;
		}
		else
		if( _bBusy_Prepare_speeding_co == false )
		{
			m_sm.Goto( S_LOAD_DONE, 0.0f ) ;
		}
	}
	
	void S_LOAD_DONE( bool bFirst )
	{
		if( bFirst )
		{
			m_text.text = "" ;
			m_bg.FADEOUT() ;
			// The logo state is entered after the background fade time plus one second, so a fade
			// of 2 seconds gives a timer of 3.
			m_sm.Goto( S_LOGO, m_bg.m_timeForFadeOut + 1.0f ) ;
		}
	}
	
	void S_LOGO( bool bFirst )
	{
		if( bFirst )
		{
			// The scene change is requested once, on the first call. Any later call moves to the
			// empty S_END instead of requesting it again.
			MLSceneManager.ChangeScene( "LogoScene" ) ;
		}
		else
		{
			m_sm.Goto( S_END, 0.0f ) ;
		}
	}

	void S_END( bool bFirsT )
	{
	}

	private IEnumerator _prepare_speeding_access()
	{
		_bBusy_Prepare_speeding_co = true ;

		// キャラクターデータのロードを先にしておく
		NR_parts_user_team td = Global.param.user.GetUserTeamData( Global.param.user.user_detail.user_team_id, true ) ;

		// The helper character ID falls back to 0 when there is no helper data, and the avatar
		// loader treats 0 as nothing to load.
		long helper_id = ( Global.param.user.GetUserHelperData( false ) == null ) ? 0 : Global.param.user.GetUserHelperData( false ).user_character_id ;

		m_text.text = "building leader avatar" ;
		// Models are built one at a time in a fixed order, four avatars then four tanks. Each
		// waits for the previous one to finish.
		yield return StartCoroutine(__prepare_speeding_access_avatar( td.leader_user_character_id )) ;

		m_text.text = "building 1st member avatar" ;
		yield return StartCoroutine(__prepare_speeding_access_avatar( td.member1_user_character_id )) ;

		m_text.text = "building 2nd member avatar" ;
		yield return StartCoroutine(__prepare_speeding_access_avatar( td.member2_user_character_id )) ;

		m_text.text = "building helper avatar" ;
		yield return StartCoroutine(__prepare_speeding_access_avatar( helper_id )) ;

		m_text.text = "building leader tank" ;
		yield return StartCoroutine(__prepare_speeding_access_tank( td.leader_user_tank_id )) ;

		m_text.text = "building 1st member tank" ;
		yield return StartCoroutine(__prepare_speeding_access_tank( td.member1_user_tank_id )) ;

		m_text.text = "building 2nd member tank" ;
		yield return StartCoroutine(__prepare_speeding_access_tank( td.member2_user_tank_id )) ;

		m_text.text = "building helper tank" ;
		// The helper tank ID comes from the team record, unlike the helper avatar ID, which comes
		// from the helper data.
		yield return StartCoroutine(__prepare_speeding_access_tank( td.helper_user_tank_id )) ;

		// Clearing the flag is what lets S_LOAD_TEAMMEMBERS advance to S_LOAD_DONE.
		_bBusy_Prepare_speeding_co = false ;
	}

	private IEnumerator __prepare_speeding_access_avatar( long id )
	{
		// An ID of 0 marks an empty slot and ends the coroutine without loading anything.
		if( id == 0)
		{
			yield break ;
		}

		GameObject go = null ;
		AvatarAssemblerAPI.LoadData( id.ToString() , ( (GameObject o) => { go = o ; } ) , true ) ;

		// Polls once per frame until the load callback hands back a non-null object.
		while( go == null )
		{
			yield return null ;
		}

		// The model is handed back right after it is built. One frame then passes before a full
		// GC.Collect.
		AvatarAssemblerAPI.ReturnModel( go ) ;
		yield return null ;

		System.GC.Collect() ;
	}

	private IEnumerator __prepare_speeding_access_tank( long id )
	{
		if( id == 0)
		{
			yield break ;
		}

		GameObject go = null ;
		// Same pattern as the avatar loader, but using TankAssemblerAPI.
		TankAssemblerAPI.LoadData( id.ToString() , ( (GameObject o) => { go = o ; } ) , true ) ;
		while( go == null )
		{
			yield return null ;
		}

		TankAssemblerAPI.ReturnModel( go ) ;
		yield return null ;

		System.GC.Collect() ;
	}
}
