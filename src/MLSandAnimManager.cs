/*
 * Drives a movie clip's alpha through a random cycle of hidden, appearing, shown and fading
 * phases, using a state machine and a timer. Initialize stores the clip, starts it at alpha 0 and
 * enters _stepExe, which picks the next AnimState through _lotteryNextStep and sets up that phase.
 * The fading phases record a start alpha, target and random duration in the shared
 * m_T/m_B/m_C/m_D/m_E fields. _updateSandAnim then eases the alpha each frame until it reaches the
 * target and returns to _stepExe. The STOP phase hides the clip and idles until the timer callback
 * re-enters _stepExe, unless Stop was called.
 */
using UnityEngine;

public class MLSandAnimManager : MonoBehaviour
{
	//-----------------------------------------------.
	//	Inner Class.
	//-----------------------------------------------.
	public enum AnimState
	{
		NORMAL ,
		STOP ,
		APPEAREACE ,
		GO_OUT ,
		
	}
	
	//-----------------------------------------------.
	//	Member Value.
	//-----------------------------------------------.
	private UIMovieClipBehaviour m_McSandAnim;
	private SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	/// <summary>
	/// Starting in STOP means the first _stepExe either stays hidden and waits on the timer or
	/// switches to APPEAREACE.
	/// </summary>
	private AnimState m_AnimState = AnimState.STOP;
	
	private MLTimer m_Timer = new MLTimer();
	private bool m_bStopped = false;
	
	
	
	//	Update Anim.
	private float m_T;
	/// <summary>
	/// m_B is the start alpha, m_E the target, m_C their difference, m_D the duration in seconds
	/// and m_T the elapsed seconds.
	/// </summary>
	private float m_B;
	private float m_C;
	private float m_D;
	private float m_E;
	
	//-----------------------------------------------.
	private float _cubicInOut(float i_t, float i_b, float i_c, float i_d)
	{
		// Cubic ease-in-out. With b=0, c=1 and d=4: t=2 becomes 1, which is not below 1, so t
		// becomes -1 and the result is 0.5*(-1+2)=0.5, the midpoint. At t=4 it returns 1, and at
		// t=6 it returns 1.5, so values past d keep growing.
		i_t /= i_d / 2.0f;
		if(i_t < 1)
		{
			return i_c / 2.0f * i_t * i_t * i_t + i_b;
		}
		i_t -= 2.0f;
		return i_c / 2.0f * (i_t * i_t * i_t + 2.0f) + i_b;
	}
	
	//-----------------------------------------------.
	public void Initialize(UIMovieClipBehaviour i_McSandAnim)
	{
		// A null clip leaves the manager unset and the state machine never enters _stepExe.
		if (null == i_McSandAnim) return;
		
		m_McSandAnim = i_McSandAnim;
		
		m_AnimState = AnimState.STOP;
		m_bStopped = false;
		m_StateMachine.Goto(_stepExe);
		
		m_Timer = new MLTimer();
		// No Interval is set here; _stopStep sets one before each start.
		m_Timer.TimerAction = _onTimer;
		
		m_McSandAnim.Play();
		m_McSandAnim.alpha = 0.0f;
	}
	
	//-----------------------------------------------.
	public void Stop()
	{
		// m_bStopped makes _onTimer ignore later firings, and _wait does nothing, so the alpha
		// freezes at its current value.
		m_bStopped = true;
		m_StateMachine.Goto(_wait);
	}
	
	//-----------------------------------------------.
	private void Update()
	{
		if (null != m_StateMachine)
		{
			m_StateMachine.Update();
		}
		if (null != m_Timer)
		{
			m_Timer.Update(Time.deltaTime);
		}
		
	}
	
	//-----------------------------------------------.
	//	WATI.
	private void _wait(bool i_bFirst)
	{
		
	}
	
	//-----------------------------------------------.
	private void _stepExe(bool i_bFirst)
	{
		
		// The state is chosen first, so the switch runs the setup for the new state, or repeats
		// the current state's setup when the lottery keeps it.
		_lotteryNextStep();
		
		switch (m_AnimState)
		{
			
		case AnimState.NORMAL:
			{
				_normalStep();
				
				break;
			}
			
		case AnimState.STOP:
			{
				_stopStep();
				
				break;
			}
			
		case AnimState.APPEAREACE:
			{
				_appeareaceStep();
				
				break;
			}
			
		case AnimState.GO_OUT:
			{
				_goOutStep();
				
				break;
			}
			
		}
		
	}
	
	//-----------------------------------------------.
	//	NORMAL.
	private void _normalStep()
	{
		m_T = 0.0f;
		m_B = m_McSandAnim.alpha;
		// Each NORMAL phase drifts toward a new random alpha from 0.3 to 1 over 5 to 15 seconds.
		m_E = UnityEngine.Random.Range(0.3f, 1.0f);
		m_C = m_E - m_B;
		m_D = UnityEngine.Random.Range(5f, 15f);
		m_StateMachine.Goto(_updateSandAnim);
	}
	
	//-----------------------------------------------.
	//	STOP.
	private void _stopStep()
	{
		if (null == m_McSandAnim)
		{
			return;
		}
		m_McSandAnim.alpha = 0.0f;
		
		// The integer overload of Range excludes its maximum, so the hidden wait is 1000 to 4999
		// before _onTimer reruns _stepExe.
		m_Timer.Interval = UnityEngine.Random.Range( 1000 , 5000 );
		m_Timer.Start( true );
		m_StateMachine.Goto(_wait);
	}
	
	//-----------------------------------------------.
	//	APPEAREACE.
	private void _appeareaceStep()
	{
		m_T = 0.0f;
		m_B = m_McSandAnim.alpha;
		m_E = 1.0f;
		m_C = m_E - m_B;
		m_D = UnityEngine.Random.Range(3f, 10f);
		m_StateMachine.Goto(_updateSandAnim);
	}
	
	//-----------------------------------------------.
	//	GO_OUT.
	private void _goOutStep()
	{
		m_T = 0.0f;
		m_B = m_McSandAnim.alpha;
		m_E = 0.0f;
		m_C = m_E - m_B;
		m_D = UnityEngine.Random.Range(3f, 10f);
		m_StateMachine.Goto(_updateSandAnim);
	}
	
	//-----------------------------------------------.
	//	Lottery Next Step.
	private void _lotteryNextStep()
	{
		
		// APPEAREACE always leads to NORMAL and GO_OUT always leads to STOP, with no lottery.
		if( m_AnimState == AnimState.APPEAREACE )
		{
			m_AnimState = AnimState.NORMAL;
			return;
		}
		if( m_AnimState == AnimState.GO_OUT )
		{
			m_AnimState = AnimState.STOP;
			return;
		}
		
		//	Wait Lo.
		bool bLot = false;
		if( m_AnimState == AnimState.NORMAL )
		{
			// NORMAL passes _lottery(20) on 81 of 101 rolls; STOP passes _lottery(40) on 61 of 101
			// rolls.
			bLot = _lottery( 20 );
		}
		if( m_AnimState == AnimState.STOP )
		{
			bLot = _lottery( 40 );
		}
		
		if( !bLot )
		{
			return;
		}
		
		//	APPAREACE or GO_OUT .
		bool bGone = false;
		bool bSken = false;

		// Range(0, 11) gives 0 to 10: 9 outcomes choose appearing and 2 choose going out. Each
		// choice applies only when it changes the state, so NORMAL can only move to GO_OUT and
		// STOP can only move to APPEAREACE.
		int random = UnityEngine.Random.Range( 0 , 11 );
		switch ( random ) {
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				bSken = true;
				break;
			case 9:
			case 10:
				bGone = true;
				break;
		}

		if( bSken && m_AnimState != AnimState.NORMAL )
		{
			m_AnimState = AnimState.APPEAREACE;
		}
		if( bGone && m_AnimState != AnimState.STOP )
		{
			m_AnimState = AnimState.GO_OUT;
		}
		
	}

	//-----------------------------------------------.
	//	S.Anim.
	private void _updateSandAnim(bool i_bFirst)
	{
		
		if (null == m_McSandAnim)
		{
			return;
		}
		
		float t = _cubicInOut(m_T, m_B, m_C, m_D);             
		// The clamp is needed because the easing overshoots once m_T passes m_D.
		if (0.0f > t)
		{
			m_McSandAnim.alpha = 0.0f;
		}
		else if (1.0f < t)
		{
			m_McSandAnim.alpha = 1.0f;
		}
		else
		{
			m_McSandAnim.alpha = t;
		}
		// Time advances after sampling, so the first frame shows exactly the start alpha.
		m_T += Time.deltaTime;

		bool bEnd = false;
		// Completion is tested on the clamped alpha from the direction of travel; for example, a
		// fade from 0.8 to 0.0 ends on the frame the alpha reaches 0. Equal start and target
		// values end at once.
		if( m_B > m_E )
		{
			if( m_McSandAnim.alpha <= m_E )
			{
				bEnd = true;
			}
		}
		else if( m_B < m_E )
		{
			if( m_McSandAnim.alpha >= m_E )
			{
				bEnd = true;
			}
		}
		else
		{
			bEnd = true;
		}

		if (bEnd)
		{
			m_StateMachine.Goto(_stepExe);
		}
		
	}
	
	//-----------------------------------------------.
	//	Lottery.
	private bool _lottery( int i_Parcent )
	{
		bool bRes = false;
		
		// Rolls 0 to 100 and succeeds when the roll is at least i_Parcent, so 0 always succeeds
		// and 101 never does.
		int Rtn = UnityEngine.Random.Range(0, 101);
		if (Rtn >= i_Parcent)
		{
			bRes = true;
		}
		
		return bRes;
	}
	
	//-----------------------------------------------.
	//	On Timer.
	private void _onTimer( object i_obj )
	{
		// Once Stop is called, timer firings no longer restart the cycle.
		if (m_bStopped) return;
		m_StateMachine.Goto(_stepExe);
	}
}
