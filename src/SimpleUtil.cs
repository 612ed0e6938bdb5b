/*
 * Runs per-frame callbacks from a Unity update loop. A dispatcher runs several timed callbacks
 * side by side, and the sequencers run queued callbacks one after another. Timed callbacks receive
 * a progress value: elapsed seconds divided by their duration, or raw elapsed seconds when the
 * duration is zero. The state machines treat methods as states, calling each with true once on
 * entry and with false on later updates. A state change requested with Goto takes effect on a
 * later Update, not at the call. The last sequencer feeds queued step data into the extended state
 * machine and advances when a step raises its action-end flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SimpleDispatcher
{
	[Serializable]
	public class Item
	{
		/// <summary>
		/// Set during the Update pass and removed at the end of that same Update.
		/// </summary>
		public bool bDone;
		public Action<float> func;
		/// <summary>
		/// Duration in seconds; 0 makes the callback receive raw elapsed seconds, so it ends once a
		/// second has passed.
		/// </summary>
		public float time;
		/// <summary>
		/// Refreshed after each call, so the first call always sees 0.
		/// </summary>
		public float elapsed;
		public float startTime;
		/// <summary>
		/// Number of calls already made; copied into m_frameCnt just before each call so the
		/// callback can read it through GetFrameCount.
		/// </summary>
		public int frame;
	}

	private List<Item> m_list;
	/// <summary>
	/// Reset before every callback, so RepeatSelf or TerminateSelf only affects the item whose
	/// callback is running.
	/// </summary>
	private bool m_repeatSelf;
	private bool m_terminateSelf;
	private int m_frameCnt;

	public SimpleDispatcher()
	{
		m_list = new List<Item>();
	}

	public void RepeatSelf(){	m_repeatSelf = true; }
	public void TerminateSelf(){	m_terminateSelf = true; }
	public bool IsDone(){	return m_list.Count == 0; }
	public int GetFrameCount(){	return m_frameCnt;}

	public void Update()
	{
		// A snapshot is iterated so callbacks may Run or Terminate items meanwhile; items added
		// now first run on the next Update, and the Contains check skips items removed by an
		// earlier callback in this pass.
		foreach( Item item in m_list.ToArray() ){
			if( m_list.Contains( item ) == false ){
				continue;
			}
			m_repeatSelf = false;
			m_terminateSelf = false;
			m_frameCnt = item.frame;
			// Example: time 2 and elapsed 1 give 0.5; time 0 and elapsed 1.3 give 1.3, which ends
			// the item.
			float time = ( item.time != 0 ? item.elapsed / item.time : item.elapsed );
			item.func( time );

			if( m_repeatSelf == false ){
				if( time >= 1 || m_terminateSelf ){
					item.bDone = true;
				}
			}
			// Elapsed is measured after the call, so the progress passed lags one update behind
			// the clock.
			item.elapsed = Time.time - item.startTime;
			item.frame++;
		}
		// Removing from a List inside foreach throws, so one done item is removed per pass and the
		// scan restarts; after 100 passes any remaining done items wait for the next Update.
		for( int i=0; i<100; i++ ){
			bool bRemove = false;
			foreach( Item item in m_list ){
				if( item.bDone ){
					m_list.Remove( item );
					bRemove = true;
					break;
				}
			}
			if( bRemove == false ){
				break;
			}
		}
	}
	public void Run( Action<float> func, float time )
	{
		Item item = new Item();
			item.bDone = false;
			item.func = func;
			item.time = time;
			item.elapsed = 0;
			item.startTime = Time.time;
			item.frame = 0;
		m_list.Add( item );
	}

	public void Run( Action<float> func )
	{
		Run( func, 0 );
	}
	/// <summary>
	/// Removes only the first item whose delegate is equal, meaning the same method and target.
	/// </summary>
	public void Terminate( Action<float> func )
	{
		Item item = m_list.Find ((Item obj) => {
			return obj.func == func;
		});
		if( item != null ){
			m_list.Remove( item );
		}
	}
	public void TerminateAll()
	{
		m_list.Clear();
	}
	/// <summary>
	/// Also true for a delegate that was never run.
	/// </summary>
	public bool IsDoneFunc( Action<float> func )
	{
		Item item = m_list.Find ((Item obj) => {
			return obj.func == func;
		});

		return item == null;
	}
}




public class SimpleSequencer
{
	public class Item
	{
		public Action<float> func;
		public float time;
	}
	/// <summary>
	/// Null means nothing is pending or running: Order creates it lazily and Update sets it back to
	/// null after the last item, which is what IsDone tests.
	/// </summary>
	private Queue<Item> m_queue;
	private Item m_curItem;
	private float m_startTime;
	private int m_frameCnt;
	private bool m_repeatSelf;
	private bool m_terminateSelf;

	public SimpleSequencer()
	{
	}
	public void RepeatSelf(){	m_repeatSelf = true; }
	public void TerminateSelf(){	m_terminateSelf = true; }
	public void SetTerminate( bool bTerminate ){
		if( bTerminate) m_terminateSelf = true;
		else m_repeatSelf = true;
	}
	public bool IsDone(){	return m_queue == null; }
	public int GetFrameCout(){	return m_frameCnt;}

	/// <summary>
	/// Matches by method name only, so delegates of the same method on different targets count
	/// alike.
	/// </summary>
	public bool IsDone( string name )
	{
		if( m_curItem != null && m_curItem.func != null && m_curItem.func.Method.Name == name ){
			return false;
		}
		if( m_queue == null ){
			return true;
		}
		foreach( var item in m_queue ){
			if( item.func != null && item.func.Method.Name == name ){
				return false;
			}
		}
		return true;
	}

	public void Update()
	{
		if( m_queue == null ){
			return;
		}
		// The start time is taken at dequeue, so time spent waiting in the queue does not count
		// toward the duration.
		if( m_curItem == null ){
			m_curItem = m_queue.Dequeue();
			m_startTime = Time.time;
			m_frameCnt = 0;
		}

		m_repeatSelf = false;
		m_terminateSelf = false;

		float elapsed = Time.time - m_startTime;
		// Example: duration 0.5 and 0.25 seconds since dequeue give 0.5.
		float time = ( m_curItem.time == 0 ? elapsed : elapsed / m_curItem.time );
		if (time == 0.0f) {	MLDebug.Action ( () => {} ); /* Do Nothing*/ }
		m_curItem.func( time );
		// The callback may have called CancelAll, which clears the current item, so the rest of
		// the step is skipped.
		if( m_curItem == null ){
			return;
		}
		m_frameCnt++;
		// A repeating item stays current even after progress passes 1, and its progress keeps
		// growing.
		if( m_repeatSelf ){
			return;
		}
		// A zero-duration item ends after its single call; with duration 1 begun at time 10, the
		// call at 11.0 receives 1 and ends it.
		if( time >= 1 || m_terminateSelf || m_curItem.time == 0 ){
			m_curItem = null;
			if( m_queue.Count == 0 ){
				m_queue = null;
			}
		}
	}
	/// <summary>
	/// A negative time throws; 0 makes a one-shot item.
	/// </summary>
	public void Order( Action<float> func, float time = 0 )
	{
		if( time < 0 ){
			throw new System.Exception();
		}

		var item = new Item();
			item.func = func;
			item.time = time;


		if( m_queue == null ){
			m_queue = new Queue<Item>();
		}
		m_queue.Enqueue( item );
	}

	public void OrderW( Action<float> func )
	{
		Order( func, 1 );
	}
	public void OrderI( Action<float> func )
	{
		Order( func, 0 );
	}
	/// <summary>
	/// Queues a do-nothing item that holds the sequence for the given seconds.
	/// </summary>
	public void OrderWait( float time )
	{
		Order( __ACT_IDLE, time );
	}
	public void CancelAll()
	{
		m_curItem = null;
		m_queue = null;
	}
	private void __ACT_IDLE( float t )
	{
	}
}



/// <summary>
/// Works like SimpleSequencer, but each item carries an object that is passed to its callback as
/// the second argument.
/// </summary>
public class SimpleSequencerWparam
{
	public class Item
	{
		public Action<float, object> func;
		public float time;
		public object param;
		public string dbgFuncName;
	}
	private Queue<Item> m_queue;
	private Item m_curItem;
	private float m_startTime;
	private int m_frameCnt;
	private bool m_repeatSelf;
	private bool m_terminateSelf;

	public SimpleSequencerWparam()
	{
	}
	public void RepeatSelf(){	m_repeatSelf = true; }
	public void TerminateSelf(){	m_terminateSelf = true; }
	public void SetTerminate( bool bTerminate ){
		if( bTerminate) m_terminateSelf = true;
		else m_repeatSelf = true;
	}
	public bool IsDone(){	return m_queue == null; }
	public int GetFrameCout(){	return m_frameCnt;}
	public int GetQueueCount(){ return m_queue == null ? 0 : m_queue.Count; }

	public void Update()
	{
		if( m_queue == null ){
			return;
		}
		if( m_curItem == null ){
			m_curItem = m_queue.Dequeue();
			m_startTime = Time.time;
			m_frameCnt = 0;
		}

		m_repeatSelf = false;
		m_terminateSelf = false;

		float elapsed = Time.time - m_startTime;
		float time = ( m_curItem.time == 0 ? elapsed : elapsed / m_curItem.time );
		if (time == 0.0f) {	MLDebug.Action ( () => {} ); /* Do Nothing*/ }
		m_curItem.func( time, m_curItem.param );
		if( m_curItem == null ){
			return;
		}
		m_frameCnt++;
		if( m_repeatSelf ){
			return;
		}
		if( time >= 1 || m_terminateSelf || m_curItem.time == 0 ){
			m_curItem = null;
			if( m_queue.Count == 0 ){
				m_queue = null;
			}
		}
	}
	public void Order( Action<float, object> func, float time, object param, string dbgfunc = null )
	{
		if( time < 0 ){
			throw new System.Exception();
		}

		var item = new Item();
			item.func = func;
			item.time = time;
			item.param = param;
			item.dbgFuncName = dbgfunc;


		if( m_queue == null ){
			m_queue = new Queue<Item>();
		}
		m_queue.Enqueue( item );
	}

	public void OrderW( Action<float, object> func, object param = null, string dbgname = null )
	{
		Order( func, 1, param, dbgname );
	}
	public void OrderI( Action<float, object> func, object param = null, string dbgname = null )
	{
		Order( func, 0, param, dbgname );
	}
	public void OrderWait( float time )
	{
		Order( __ACT_IDLE, time, null, null );
	}
	public void CancelAll()
	{
		m_curItem = null;
		m_queue = null;
	}

	/// <summary>
	/// The next Update dequeues the following item; with nothing queued the queue is cleared so
	/// IsDone turns true.
	/// </summary>
	public void CancelCurrent()
	{
		m_curItem = null;
		if( m_queue != null ){
			if ( m_queue.Count == 0) {
				m_queue = null;
			}
		}
	}

	private void __ACT_IDLE( float t, object param  )
	{
	}
}




public class SimpleSequencer_PreFunc
{
	public class Item
	{
		public Action<float> func;
		public float time;
	}
	private Queue<Item> m_queue;
	private Item m_curItem;
	private float m_startTime;
	private int m_frameCnt;
	private bool m_repeatSelf;
	private bool m_terminateSelf;
	/// <summary>
	/// When set, called just before each item's callback with the same progress value.
	/// </summary>
	public Action<float> m_preFunc;

	public SimpleSequencer_PreFunc()
	{
	}
	public void RepeatSelf(){	m_repeatSelf = true; }
	public void TerminateSelf(){	m_terminateSelf = true; }
	public void SetTerminate( bool bTerminate ){
		if( bTerminate) m_terminateSelf = true;
		else m_repeatSelf = true;
	}
	public bool IsDone(){	return m_queue == null; }
	public int GetFrameCout(){	return m_frameCnt;}

	public bool IsDone( string name )
	{
		if( m_curItem != null && m_curItem.func != null && m_curItem.func.Method.Name == name ){
			return false;
		}
		if( m_queue == null ){
			return true;
		}
		foreach( var item in m_queue ){
			if( item.func != null && item.func.Method.Name == name ){
				return false;
			}
		}
		return true;
	}

	public void Update()
	{
		if( m_queue == null ){
			return;
		}
		if( m_curItem == null ){
			m_curItem = m_queue.Dequeue();
			m_startTime = Time.time;
			m_frameCnt = 0;
		}

		m_repeatSelf = false;
		m_terminateSelf = false;

		float elapsed = Time.time - m_startTime;
		float time = ( m_curItem.time == 0 ? elapsed : elapsed / m_curItem.time );
		if (time == 0.0f) {	MLDebug.Action ( () => {} ); /* Do Nothing*/ }
		if( m_preFunc != null ){
			m_preFunc( time );
		}
		m_curItem.func( time );
		m_frameCnt++;
		if( m_repeatSelf ){
			return;
		}
		if( time >= 1 || m_terminateSelf || m_curItem.time == 0 ){
			m_curItem = null;
			if( m_queue.Count == 0 ){
				m_queue = null;
			}
		}
	}
	public void Order( Action<float> func, float time = 0 )
	{
		if( time < 0 ){
			throw new System.Exception();
		}

		var item = new Item();
			item.func = func;
			item.time = time;


		if( m_queue == null ){
			m_queue = new Queue<Item>();
		}
		m_queue.Enqueue( item );
	}

	public void OrderW( Action<float> func )
	{
		Order( func, 1 );
	}
	public void OrderI( Action<float> func )
	{
		Order( func, 0 );
	}
	public void OrderWait( float time )
	{
		Order( __ACT_IDLE, time );
	}
	private void __ACT_IDLE( float t )
	{
	}
}



public class SimpleStateMachine
{
	private Action<bool> m_curFunc;
	private Action<bool> m_nextFunc;

	public SimpleStateMachine()
	{
	}

	/// <summary>
	/// Entering calls the new state with true and, unless that call requested another Goto, calls
	/// it with false in the same Update; a chained Goto is entered on the next Update.
	/// </summary>
	public void Update()
	{
		if( m_nextFunc != null ){
			m_curFunc = m_nextFunc;
			m_nextFunc = null;
			m_curFunc(true);
			if( m_nextFunc != null ){
				return;
			}
		}
		if( m_curFunc != null ){
			m_curFunc(false);
		}
	}

	/// <summary>
	/// True when func is the state this machine is in, or the one it enters on the next Update.
	/// </summary>
	public bool CheckState( Action<bool> func )
	{
		return ( m_nextFunc != null ? m_nextFunc : m_curFunc ) == func;
	}
	public void Goto( Action<bool> nextFunc )
	{
		m_nextFunc = nextFunc;
	}
	public bool HasNextFunc()
	{
		return ( m_nextFunc != null );
	}
	public string GetNowFuncName()
	{
		return ( m_curFunc == null ? string.Empty : m_curFunc.Method.Name );
	}
}



public class SimpleStateMachineNonWait
{
	private Action<bool> m_curFunc;
	private Action<bool> m_nextFunc;
	private bool m_bRightNow;

	public SimpleStateMachineNonWait()
	{
	}

	public void Update()
	{
		// GotoNow or LoopNow sets m_bRightNow, which lets the loop run again within this Update:
		// if A(false) calls GotoNow(B), then B(true) and B(false) both run before returning. Each
		// pass consumes the flag, and the loop stops after 1000 passes.
		for( int i=0; i<1000; i++ ){
			if( m_nextFunc != null ){
				m_curFunc = m_nextFunc;
				m_nextFunc = null;
				m_curFunc(true);
				if( m_nextFunc != null ){
					if( m_bRightNow == false ){
						break;
					}
					m_bRightNow = false;
					continue;
				}
			}
			if( m_curFunc != null ){
				m_curFunc(false);
			}
			if( m_bRightNow == false ){
				break;
			}
			m_bRightNow = false;
		}
	}

	/// <summary>
	/// True when func is the state this machine is in, or the one it enters on the next Update.
	/// </summary>
	public bool CheckState( Action<bool> func )
	{
		return ( m_nextFunc != null ? m_nextFunc : m_curFunc ) == func;
	}
	public void Goto( Action<bool> nextFunc )
	{
		m_nextFunc = nextFunc;
	}
	public void GotoNow( Action<bool> nextFunc )
	{
		m_nextFunc = nextFunc;
		m_bRightNow = true;
	}
	public void LoopNow()
	{
		m_bRightNow = true;
	}
	public bool HasNextFunc()
	{
		return ( m_nextFunc != null );
	}

	public string GetNowFuncName()
	{
		return ( m_curFunc == null ? string.Empty : m_curFunc.Method.Name );
	}
}


//////////////////////////どうしても、1Fに一つしか処理を登録したくない場合下のソース//////////

public class SimpleStateMachine<T>
{
	private Action<bool,T> m_curFunc;
	private Action<bool,T> m_nextFunc;
	
	public SimpleStateMachine()
	{
	}
	
	/// <summary>
	/// The same value is passed to the entry call and to the regular call.
	/// </summary>
	public void Update(T value)
	{
		if( m_nextFunc != null ){
			m_curFunc = m_nextFunc;
			m_nextFunc = null;
			m_curFunc(true,value);
			if( m_nextFunc != null ){
				return;
			}
		}
		if( m_curFunc != null ){
			m_curFunc(false,value);
		}
	}
	
	public void Goto( Action<bool,T> nextFunc )
	{
		m_nextFunc = nextFunc;
	}
	public string GetNowFuncName()
	{
		return ( m_curFunc == null ? string.Empty : m_curFunc.Method.Name );
	}
}




public class SimpleStateMachineWaitCnt
{
	private Action<bool> m_curFunc;
	private Action<bool> m_nextFunc;
	private int m_cnt;
	private float m_elapsed;

	public SimpleStateMachineWaitCnt()
	{
	}

	public void Update()
	{
		// Skips whole Updates: Goto(f, 3) skips three Updates and enters f on the fourth.
		if( m_cnt > 0 ){
			m_cnt--;
			return;
		}

		if( m_nextFunc != null ){
			m_elapsed = 0.0f;
			m_curFunc = m_nextFunc;
			m_nextFunc = null;
			m_curFunc(true);
			if( m_nextFunc != null ){
				return;
			}
			// The entry call may set a wait count with SetWantCnt, which delays the first false
			// call until the count runs out.
			if( m_cnt > 0 ){
				return;
			}
		}
		if( m_curFunc != null ){
			m_curFunc(false);
		}
		m_elapsed += Time.deltaTime;
	}

	/// <summary>
	/// True when func is the state this machine is in, or the one it enters on the next Update.
	/// </summary>
	public bool CheckState( Action<bool> func )
	{
		return ( m_nextFunc != null ? m_nextFunc : m_curFunc ) == func;
	}
	public void Goto( Action<bool> nextFunc, int waitcnt = 0 )
	{
		m_nextFunc = nextFunc;
		m_cnt = waitcnt;
	}
	public void SetWantCnt(int c)
	{
		m_cnt = c;
	}

	public bool HasNextFunc()
	{
		return ( m_nextFunc != null );
	}
	public string GetNowFuncName()
	{
		return ( m_curFunc == null ? string.Empty : m_curFunc.Method.Name );
	}
}



public class SimpleStateMachineWaitTimer
{
	private Action<bool> m_curFunc;
	private Action<bool> m_nextFunc;
	private float m_timer;

	public SimpleStateMachineWaitTimer()
	{
	}

	public void Update()
	{
		_update(Time.deltaTime);
	}

	public void FixedUpdate()
	{
		_update(Time.fixedDeltaTime);		
	}

	private void _update(float diff)
	{
		// Example: Goto(f, 0.05) with diff 0.02 counts 0.03, 0.01 and -0.01 over three updates and
		// enters f on the fourth; the overshoot is not carried over.
		if( m_timer > 0 ){
			m_timer -= diff;
			return;
		}
		
		if( m_nextFunc != null ){
			m_curFunc = m_nextFunc;
			m_nextFunc = null;
			m_curFunc(true);
			if( m_nextFunc != null ){
				return;
			}
			if( m_timer > 0 ){
				return;
			}
		}
		if( m_curFunc != null ){
			m_curFunc(false);
		}
	}
	
	/// <summary>
	/// True when func is the state this machine is in, or the one it enters on the next Update.
	/// </summary>
	public bool CheckState( Action<bool> func )
	{
		return ( m_nextFunc != null ? m_nextFunc : m_curFunc ) == func;
	}
	public void Goto( Action<bool> nextFunc, float waitcnt = 0 )
	{
		m_nextFunc = nextFunc;
		m_timer = waitcnt;
	}
	public void SetWantCnt(float timer)
	{
		m_timer = timer;
	}
}








/// <summary>
/// Unlike the other machines, entering a state always ends that update, so the first false call
/// comes on the following update.
/// </summary>
[Serializable]
public class SimpleStateMachineExtend
{
	private string m_curFuncName = string.Empty;
	private Action<bool> m_curFunc;
	private Action<bool> m_nextFunc;
	private int m_cnt;
	private float m_timer;
	private float m_timer_old;
	private float m_cd_timer;
	private float m_cd_timer_old;
	/// <summary>
	/// Set by Goto and compared by CheckCategory.
	/// </summary>
	private int m_category;

	/// <summary>
	/// Bitmask for the current state, cleared by Goto.
	/// </summary>
	private int m_flag;
	private int m_value_int;
	private string m_value_string;
	private object m_object_param;

	public int value_int
	{
		get { return m_value_int;}
	}
	public string value_string
	{
		get { return m_value_string;}
	}
	
	public void SetValueInt( int i_val )
	{
		m_value_int = i_val;
	}
	
	public void ClearFlag()
	{
		m_flag = 0;
	}
	
	public void SetFlag( int i_val )
	{
		m_flag |= i_val;
	}
	public bool IsOnFlag( int i_val )
	{
		return (( m_flag & i_val ) != 0);
	}
	
	public bool IsOffFlag( int i_val )
	{
		return (( m_flag & i_val ) == 0);
	}
	
	public int GetFlag()
	{
		return m_flag;
	}
	
	public void SetValueStr( string i_val )
	{
		m_value_string = i_val;
	}
	

	public void SetObject( object i_val)
	{
		m_object_param = i_val;
	}

	public object GetObject()
	{
		return m_object_param;
	}

	public void FixedUpdate()
	{
		_update(Time.fixedDeltaTime);
	}
	public void Update()
	{
		_update(Time.deltaTime);
	}
	private void _update(float i_diff_time)
	{
		if( m_cnt > 0 )
		{
			m_cnt--;
			return;
		}
		
		if( m_nextFunc != null )
		{
			m_curFunc = m_nextFunc;
			m_curFuncName = m_curFunc.Method.Name;

			m_nextFunc = null;
			m_curFunc(true);
			//無条件で戻る
			return;
		}
		if( m_curFunc != null )
		{
			// Previous values are kept so the Trg checks can detect a threshold crossing during a
			// single update.
			m_cd_timer_old = m_cd_timer;
			if( m_cd_timer > 0 )
			{
				m_cd_timer -= i_diff_time;
				if( m_cd_timer < 0 ){
					m_cd_timer = 0;
				}
			}

			m_timer_old = m_timer;
			// The timer only advances on updates that make a false call; because Goto zeroes it,
			// the first false call sees one step's diff.
			m_timer += i_diff_time;
			m_curFunc(false);
		}
	}

	public void SetCdTimer( float i_cd_timer )
	{
		m_cd_timer = i_cd_timer;
	}

	public void SetWantCnt(int c)
	{
		m_cnt = c;
	}
	
	public bool CheckCdTimer()
	{
		return ( m_cd_timer > 0 );
	}

	/// <summary>
	/// Example: a cooldown of 1.0 with diff 0.3 falls to 0.7, so CheckCdTimerTrg(0.8) is true on
	/// that update only; since the cooldown stops at 0, a threshold of 0 fires on the update it
	/// reaches zero.
	/// </summary>
	public bool CheckCdTimerTrg( float i_cd_timer)
	{
		if( m_cd_timer <= i_cd_timer )
		{
			if( m_cd_timer_old > i_cd_timer )
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckTimer( float i_time )
	{
		return ( m_timer > i_time );
	}

	/// <summary>
	/// Example: with diff 0.4 the timer reads 0.4, 0.8 and 1.2, so CheckTimerTrg(1) is true on the
	/// third false call only.
	/// </summary>
	public bool CheckTimerTrg( float i_time)
	{
		if( m_timer >= i_time )
		{
			if( m_timer_old < i_time )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when func is the state this machine is in, or the one it enters on the next Update.
	/// </summary>
	public bool CheckState( Action<bool> func )
	{
		return ( m_nextFunc != null ? m_nextFunc : m_curFunc ) == func;
	}
	/// <summary>
	/// Values are reset at the time of the call, not on entry, so anything set between Goto and the
	/// next update is kept.
	/// </summary>
	public void Goto( Action<bool> nextFunc, int i_cnt = 0, int i_category = 0 )
	{
		m_nextFunc = nextFunc;
		m_cnt = i_cnt;
		m_cd_timer = 0;
		m_timer = 0;
		m_timer_old = 0;
		m_category = i_category;
		
		m_value_int = 0;
		m_flag = 0;
		m_object_param = null;
		m_value_string = null;
		
	}

	public bool CheckCategory(int i_category)
	{
		return (m_category == i_category);
	}

	public string GetNowFuncName()
	{
		return ( m_curFunc == null ? string.Empty : m_curFunc.Method.Name );
	}
}





/// <summary>
/// A state method plus the int and string values loaded into the state machine when that step
/// starts.
/// </summary>
public class SimpleSequenceData 
{
	public Action<bool> func;
	public int value_int;
	public string value_string;
	public int flag;
	public SimpleSequenceData( Action<bool> i_func )
	{
		func = i_func;
		value_int = 0;
		value_string = string.Empty;
		flag = 0;
	}
	public SimpleSequenceData( Action<bool> i_func, int i_value_int, string i_value_string, int i_flag )
	{
		func = i_func;
		value_int = i_value_int;
		value_string = i_value_string;
		flag = i_flag;
	}

}

[Serializable]
public class SimpleStateMachineSequencer 
{
	/// <summary>
	/// Top bit of the flag mask; a step raises it through SetActionEnd.
	/// </summary>
	private const int ACTION_END_FLAG = unchecked((int)0x80000000);
	private Action m_seq_end_callback;
	private SimpleStateMachineExtend m_sm = new SimpleStateMachineExtend();
	
	private ComplexedQueue<SimpleSequenceData> m_sequence_list = new ComplexedQueue<SimpleSequenceData>();
	[SerializeField] private string m_seq_name = string.Empty; 

	public SimpleStateMachineSequencer()
	{
	}
	
	/// <summary>
	/// Needed before Kick: it queues the wait state, and CheckState already reports a pending state
	/// before any Update.
	/// </summary>
	public void Init()
	{
		m_sequence_list.Clear();
		m_sm.Goto(___S_WAIT);
	}

	/// <summary>
	/// Ignored unless the machine is waiting, so a second Kick during a run, or a Kick after the
	/// end without Init, does nothing.
	/// </summary>
	public void Kick( Action i_seq_end_callback = null )
	{
		if(m_sm.CheckState(___S_WAIT) == false)
		{
			return;
		}
		m_seq_end_callback = i_seq_end_callback;
		NextGoto();
	}

	public SimpleStateMachineExtend GetSm()
	{
		return m_sm;
	}

	public bool IsSequenceEnd()
	{
		return m_sm.CheckState(___S_END);
	}

	public void RequestSequence( SimpleSequenceData i_data, int i_priority )
	{
		m_sequence_list.EnqueueWithPriority(i_data, i_priority);
	}
	
	public void SetActionEnd()
	{
		m_sm.SetFlag(ACTION_END_FLAG);
	}
	public void Update()
	{
		m_sm.Update();

		// Goto clears the flags, so this fires once per step; the next step is entered on the
		// following update.
		if( m_sm.IsOnFlag(ACTION_END_FLAG) )
		{
			NextGoto();
		}
	}
	
	public void FixedUpdate()
	{
		m_sm.FixedUpdate();
		
		if( m_sm.IsOnFlag(ACTION_END_FLAG) )
		{
			NextGoto();
		}
	}

	private void ___S_WAIT( bool bFirst )
	{
	}
	
	private void ___S_MOVE( bool bFirst )
	{
	}
		
	/// <summary>
	/// The remaining queue is cleared after the callback, so steps requested inside the callback
	/// are dropped.
	/// </summary>
	private void ___S_END( bool bFirst )
	{
		if (bFirst) {
			if (m_seq_end_callback != null) {
				m_seq_end_callback ();
			}
			m_sequence_list.Clear();
		}
	}

	private void NextGoto()
	{
		if( m_sequence_list.Count <= 0 )
		{
			//終了
			m_sm.Goto(___S_END);
			return;
		}
		
		SimpleSequenceData data = m_sequence_list.Dequeue();

		// Goto zeroes the int and string values, so the step's values must be set after it or they
		// would be lost.
		m_sm.Goto(data.func);
		m_sm.SetValueInt(data.value_int);
		m_sm.SetValueStr(data.value_string);
		m_sm.ClearFlag();
		//フラグは自由につかってよし
	}

}
