/*
 * Base class that forwards Unity's lifecycle messages to protected virtual hooks. Each forward is
 * wrapped in try/catch and passes any exception to MLSceneBase.ErrorProcess with
 * SYSTEM_ML_MONOBEHAVIOUR, so a failing hook leads to the error scene instead of an unhandled
 * exception. ScenePause sets a flag that skips _Update and _LateUpdate; Awake, Start and OnDestroy
 * run whether or not it is set.
 */
using UnityEngine;

public abstract class MLMonoBehaviour : MonoBehaviour {

	protected MLMonoBehaviour()
	{
	}

	protected virtual void _Awake()
	{
	}

	protected virtual void _Start()
	{
	}

	protected virtual void _Update(float i_deltaTime)
	{
	}
	
	protected virtual void _LateUpdate(float i_deltaTime)
	{
	}
	
	protected virtual void _OnDestroy()
	{
	}
	
	protected virtual void _OnPause(bool i_bPause)
	{
	}

	public void ScenePause(bool i_bPause)
	{
		// 呼び出された
		mPaused = i_bPause;
		
		// 独自のコールバック作ろうシリーズ
		_OnPause(mPaused);
	}

	/// <summary>
	/// Only direct children are affected, because enumerating a Transform yields its immediate
	/// children.
	/// </summary>
	public void SetActiveChild(bool bActive)
	{
		foreach(Transform child in gameObject.transform)
		{
			child.gameObject.SetActive(bActive);
		}
	}

	/// <summary>
	/// The flag is stored before the hierarchy is updated, so SetVisibleSwitch can toggle from it;
	/// it starts true, which means the first switch hides the object.
	/// </summary>
	public virtual void SetVisible(bool iVisible)
	{
		mVisibility = iVisible;
		HierarchyUtility.TraverseVisibility(gameObject.transform, iVisible);
	}

	public void SetVisibleSwitch()
	{
		mVisibility = !mVisibility;
		SetVisible(mVisibility);
	}

    private void Awake()
    {
        try
        {
            _Awake();
        }
        catch (System.Exception e)
        {
            MLSceneBase.ErrorProcess(e,ERROR.SYSTEM_ML_MONOBEHAVIOUR);
            return;
        }
    }

    private void Start()
    {
		try
		{
			_Start();
		}
		catch (System.Exception e)
		{
			MLSceneBase.ErrorProcess(e,ERROR.SYSTEM_ML_MONOBEHAVIOUR);
			return;
		}
    }

    private void Update()
    {
		if( mPaused )
		{
			return;
		}

		try
		{
			// The hook receives the frame's Time.deltaTime, so overrides don't need to read Time
			// themselves.
			_Update(Time.deltaTime);
		}
		catch (System.Exception e)
		{
			MLSceneBase.ErrorProcess(e,ERROR.SYSTEM_ML_MONOBEHAVIOUR);
			return;
		}
    }

	private void LateUpdate()
	{
		if( mPaused )
		{
			return;
		}

		try
		{
			_LateUpdate(Time.deltaTime);
		}
		catch (System.Exception e)
		{
			MLSceneBase.ErrorProcess(e,ERROR.SYSTEM_ML_MONOBEHAVIOUR);
			return;
		}
	}

    private void OnDestroy()
	{
		try
		{
			_OnDestroy();
		}
		catch (System.Exception e)
		{
			MLSceneBase.ErrorProcess(e,ERROR.SYSTEM_ML_MONOBEHAVIOUR);
			return;
		}
    }

	private bool mPaused;

	bool mVisibility			= true;
}
