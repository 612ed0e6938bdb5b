/*
 * Helpers that each append one step to a SimpleSequencer. Most use OrderW with a callback that
 * gets t. On the first call (t == 0) the callback starts a request; on later calls it ends the
 * step through SetTerminate once its condition holds. The sequence therefore waits for
 * MLTutorialManager to stop being busy, a serif to finish, or a supplied predicate.
 */
using System;

public static class TutorialUtil
{
	//-------------------------------------------------
	public static void OrderReportProgress( SimpleSequencer seq, int n )
	{
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				MLTutorialManager.ReportTutorialProgress( n, null );
			}else{
				seq.SetTerminate( ! MLTutorialManager.IsBusy() );
			}
		});
	}

	//-------------------------------------------------
	public static void OrderCompleteStatus( SimpleSequencer seq )
	{
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				MLTutorialManager.CompleteStatus( null );
			}else{
				seq.SetTerminate( ! MLTutorialManager.IsBusy() );
			}
		});
	}
	//-------------------------------------------------
	public static void OrderSetStatus( SimpleSequencer seq, MLConstantEnum.Tutorial st )
	{
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				MLTutorialManager.SetStatus( st, null );
			}else{
				seq.SetTerminate( ! MLTutorialManager.IsBusy() );
			}
		});
	}


	//-------------------------------------------------
	static bool m_bDoneSerif = false;
	public static void OrderPlaySerif( SimpleSequencer seq, MLTutorialSerifEnum.Serial i, bool bWait = true )
	{
		var      serif = i;
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				// m_bDoneSerif is static and shared by every serif step in every sequencer, so
				// only one waiting serif step should run at a time. Each step clears it on start
				// and the PlaySerif callback sets it.
				m_bDoneSerif = false;
				MLTutorialGUI.PlaySerif( serif, ()=>{
					m_bDoneSerif = true;
				});
				if( ! bWait ){
					// Without waiting, the step ends right after starting the serif, and the
					// balloon is not removed by this step.
					seq.TerminateSelf();
				}
			}else{
				if( m_bDoneSerif ){
					MLTutorialGUI.RemoveBallon();
				}
				seq.SetTerminate( m_bDoneSerif );
			}
		});
	}

	//-------------------------------------------------
	public static void OrderSingleAction( SimpleSequencer seq,  Action iact )
	{
		var act = iact;
		seq.OrderI( (float t)=>{
			act();
		});
	}

	//-------------------------------------------------
	public static void OrderWaitIsDoneFunc( SimpleSequencer seq, Func<bool> isDoneFunc, string dbgmsg = null )
	{
		var func = isDoneFunc;
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				// 何もしない
			}else{
				// The predicate is first checked on the second call, so the step never ends on the
				// call that starts it.
				var isDone = func();
				seq.SetTerminate( isDone );
			}
		});
	}

	//-------------------------------------------------
	public static void OrderWaitSetInitAndIsDoneFunc( SimpleSequencer seq, Action initAct, Func<bool> isDoneFunc )
	{
		var act    = initAct;
		var func   = isDoneFunc;
		seq.OrderW( (float t)=>{
			if( t == 0 ){ // first
				act();
			}else{
				seq.SetTerminate( func() );
			}
		});
	}

	//-------------------------------------------------
	public static void OrderDebugLog( SimpleSequencer seq, string imsg )
	{
		var msg = imsg;
		OrderSingleAction( seq, ()=>{
		});
	}

}
