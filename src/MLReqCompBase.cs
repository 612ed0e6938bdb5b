using UnityEngine;
using UniLinq;

/// <summary>
/// Base for one-shot server requests driven by a state machine stepped each frame. Subclasses read
/// m_bIsDone and m_bError.
/// </summary>
public class MLReqCompBase : MonoBehaviour
{
	protected SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	
	public bool m_bIsDone{get;protected set;}
	
	public bool m_bError{get;protected set;}
	
	/// <summary>
	/// Idle state entered after each request finishes.
	/// </summary>
	protected void _wait (bool i_bFirst){}

	// Use this for initialization
	private void Awake () {
		m_bError = false;
		m_StateMachine.Goto(_wait);
	}
	
	// Update is called once per frame
	private void Update () {
		if(null != m_StateMachine)
		{
			m_StateMachine.Update();
		}
	}
}
