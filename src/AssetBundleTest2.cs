/*
 * Exercises SimpleStateMachineSequencer with three queued sequences, each of which waits out its
 * own cooldown timer and then reports its action finished. Update drives the sequencer every
 * frame. A context-menu entry calls Kick with an empty callback.
 */
using UnityEngine;

public class AssetBundleTest2 : MonoBehaviour {

	SimpleStateMachineSequencer m_seq_mgr = new SimpleStateMachineSequencer();
	

	// Use this for initialization
	void Start () 
	{
		m_seq_mgr.Init() ;
		
		// The three sequences are queued with 3, 1 and 2 as the second argument, not in the 1, 2,
		// 3 order of their names.
		m_seq_mgr.RequestSequence( new SimpleSequenceData( S_SEQ_TEST1 ) , 3 ) ;
		m_seq_mgr.RequestSequence( new SimpleSequenceData( S_SEQ_TEST2 ) , 1 ) ;
		m_seq_mgr.RequestSequence( new SimpleSequenceData( S_SEQ_TEST3 ) , 2 ) ;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_seq_mgr.Update() ;
	}

	///====================================================
	/// テスト用シーケンサー
	///====================================================
	void S_SEQ_TEST1( bool bFirst )
	{
		if( bFirst )
		{
			// On the first call a cooldown of one second is set. Each later call checks it, and
			// SetActionEnd runs once CheckCdTimer returns false. The two sequences below do the
			// same with two and three seconds.
			m_seq_mgr.GetSm().SetCdTimer( 1.0f ) ;
		}

		if( !m_seq_mgr.GetSm().CheckCdTimer() )
		{
			m_seq_mgr.SetActionEnd() ;
		}
	}

	void S_SEQ_TEST2( bool bFirst )
	{
		if( bFirst )
		{
			m_seq_mgr.GetSm().SetCdTimer( 2.0f ) ;
		}

		if( !m_seq_mgr.GetSm().CheckCdTimer() )
		{
			m_seq_mgr.SetActionEnd() ;
		}
	}

	void S_SEQ_TEST3( bool bFirst )
	{
		if( bFirst )
		{
			m_seq_mgr.GetSm().SetCdTimer( 3.0f ) ;
		}

		if( !m_seq_mgr.GetSm().CheckCdTimer() )
		{
			m_seq_mgr.SetActionEnd() ;
		}
	}

	[ContextMenu("簡易シーケンサーテスト")]
	void __dbg_test()
	{
		// Editor-only trigger, run from the component's context menu.
		m_seq_mgr.Kick( () => {
		} ) ;
	}
}
