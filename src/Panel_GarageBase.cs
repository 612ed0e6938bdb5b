/*
 * Base for the garage panels: Awake creates the state machine and parks it in _wait, and Update
 * advances it once per frame.
 */
using UnityEngine;

public class Panel_GarageBase : ML_UIPanelBase
{
	public GarageScene m_scene;

	protected SimpleStateMachine m_StateMachine;

	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	private void Start()
	{
	}

	private void Update()
	{
		m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	[HideInInspector]
	public virtual void ShowWait()
	{
	}

}
